/*
 * Carries one record of text fields, links, flags and image size. It is built either empty, with
 * -1 and null markers, or from values through one of two constructors that also derive two fields.
 * src3 comes from Utility.GenSrc on cid and des3, and ukey from Utility.MD5 on an
 * underscore-joined key. Both are worked out only during construction, so a later change to Cid,
 * Accid, Src1, Src2, SeId or Des3 through the setters leaves them as they were.
 */
using System;
using FennoRix.Util;

namespace FennoRix.Entity
{
    [Serializable]
    public class Idea
    {
        private Int32 id;
        private Int32 cid;
        private Int32 accid;
        private Int32 uid;
        private String seid;
        private String src1;
        private String src2;
        private String src3;
        private String des1;
        private String des2;
        private String des3;
        private String des4;
        private String des5;
        private String url;
        private String trackingurl;
        private String ukey;
        private Int32 pause;
        private Int32 status;
        private Int32 tag;
        private String tid;
        private Int32 adtype;
        private String imageurl;
        private int width;
        private int height;
        private DateTime createtime;
        private DateTime updatetime;

        public Int32 Id
        {
            get { return id; }
            set { id = value; }
        }

        public Int32 Cid
        {
            get { return cid; }
            set { cid = value; }
        }

        public Int32 Accid
        {
            get { return accid; }
            set { accid = value; }
        }

        public Int32 Uid
        {
            get { return uid; }
            set { uid = value; }
        }

        public String SeId
        {
            get { return seid; }
            set { seid = value; }
        }

        public String Src1
        {
            get { return src1; }
            set { src1 = value; }
        }

        public String Src2
        {
            get { return src2; }
            set { src2 = value; }
        }

        public String Src3
        {
            get { return src3; }
            set { src3 = value; }
        }

        public String Des1
        {
            get { return des1; }
            set { des1 = value; }
        }

        public String Des2
        {
            get { return des2; }
            set { des2 = value; }
        }

        public String Des3
        {
            get { return des3; }
            set { des3 = value; }
        }

        public String Des4
        {
            get { return des4; }
            set { des4 = value; }
        }

        public String Des5
        {
            get { return des5; }
            set { des5 = value; }
        }

        public String Url
        {
            get { return url; }
            set { url = value; }
        }

        public String TrackingUrl
        {
            get { return trackingurl; }
            set { trackingurl = value; }
        }

        public String Ukey
        {
            get { return ukey; }
            set { ukey = value; }
        }

        public Int32 Pause
        {
            get { return pause; }
            set { pause = value; }
        }

        public Int32 Status
        {
            get { return status; }
            set { status = value; }
        }

        public Int32 Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public String Tid
        {
            get { return tid; }
            set { tid = value; }
        }

        public Int32 Adtype
        {
            get { return adtype; }
            set { adtype = value; }
        }

        public String Imageurl
        {
            get { return imageurl; }
            set { imageurl = value; }
        }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public DateTime CreateTime
        {
            get { return createtime; }
            set { createtime = value; }
        }

        public DateTime UpdateTime
        {
            get { return updatetime; }
            set { updatetime = value; }
        }

        /// <summary>
        /// Integer fields start at -1 and strings at null, with these exceptions: width and height
        /// start at 0 and tid at the empty string. Both timestamps take the current local time.
        /// </summary>
        public Idea()
        {
            id = -1;
            cid = -1;
            accid = -1;
            uid = -1;
            seid = null;
            src1 = null;
            src2 = null;
            src3 = null;
            des1 = null;
            des2 = null;
            des3 = null;
            des4 = null;
            des5 = null;
            ukey = null;
            url = null;
            trackingurl = null;
            pause = -1;
            status = -1;
            tag = -1;
            tid = "";
            adtype = -1;
            width = 0;
            height = 0;
            imageurl = null;
            createtime = System.DateTime.Now;
            updatetime = System.DateTime.Now;
        }

        /// <summary>
        /// Shorter form for records without image data. id is never assigned, so it stays 0 rather
        /// than -1. tid, imageurl, adtype, width and height keep their type defaults of null and 0,
        /// unlike the empty constructor's "" for tid and -1 for adtype.
        /// </summary>
        public Idea(Int32 cid, Int32 accid, Int32 uid, String seid, String src1, String src2,
          String des1, String des2, String des3, String des4, String des5, String url, String trackingurl,
          Int32 pause, Int32 status, Int32 tag, DateTime createtime, DateTime updatetime)
        {
            this.cid = cid;
            this.accid = accid;
            this.uid = uid;
            this.seid = seid;
            this.src1 = src1;
            this.src2 = src2;
            // src3 has no parameter of its own; it is computed from the cid and des3 passed in
            // here.
            this.src3 = Utility.GenSrc(cid,des3);
            this.des1 = des1;
            this.des2 = des2;
            this.des3 = des3;
            this.des4 = des4;
            this.des5 = des5;
            this.url = url;
            this.trackingurl = trackingurl;
            this.pause = pause;
            this.status = status;
            // A null string joins as empty. For example, cid 5, accid 7, src1 "a", src2 "b" and a
            // null seid give "5_7_a_b_" before Utility.MD5 is applied. Two records with the same
            // five values get the same ukey, whatever their des fields or url.
            this.ukey = Utility.MD5(cid + "_" + accid + "_" + src1 + "_" + src2 + "_" + seid);
            this.tag = tag;
            this.createtime = createtime;
            this.updatetime = updatetime;
        }

        /// <summary>
        /// Full form that also takes tid, adtype, imageurl, width and height. Otherwise it assigns
        /// and derives the same fields as the shorter constructor, and id is likewise left at 0.
        /// </summary>
        public Idea(Int32 cid, Int32 accid, Int32 uid, String seid, String src1, String src2,
           String des1, String des2, String des3, String des4, String des5, String url, String trackingurl,
           Int32 pause, Int32 status, Int32 tag, String tid, Int32 adtype, String imageurl, int width, int height, DateTime createtime, DateTime updatetime)
        {
            this.cid = cid;
            this.accid = accid;
            this.uid = uid;
            this.seid = seid;
            this.src1 = src1;
            this.src2 = src2;
            this.src3 = Utility.GenSrc(cid, des3);
            this.des1 = des1;
            this.des2 = des2;
            this.des3 = des3;
            this.des4 = des4;
            this.des5 = des5;
            this.url = url;
            this.trackingurl = trackingurl;
            this.pause = pause;
            this.status = status;
            this.ukey = Utility.MD5(cid + "_" + accid + "_" + src1 + "_" + src2 + "_" + seid);
            this.tag = tag;
            this.tid = tid;
            this.adtype = adtype;
            this.imageurl = imageurl;
            this.width = width;
            this.height = height;
            this.createtime = createtime;
            this.updatetime = updatetime;
        }
    }
}
