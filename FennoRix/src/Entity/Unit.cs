/*
 * Holds one record with ids, two source strings, a description, flags, a float maxprice and two
 * negative-word strings. The empty constructor marks fields unset. The value constructor derives
 * src2 from cid and des2 through Utility.GenSrc instead of taking it as a parameter; src2 is set
 * only there, and the setters never recompute it.
 */
using System;
using FennoRix.Util;

namespace FennoRix.Entity
{
    [Serializable]
    public class Unit
    {
        private Int32 id;
        private Int32 cid;
        private Int32 accid;
        private String src1;
        private String src2;
        private String des2;
        private String seid;
        private Int32 pause;
        private Int32 status;
        /// <summary>
        /// A float holds prices in single precision, so a value such as 0.1 is stored as the
        /// nearest float, about 0.100000001.
        /// </summary>
        private float maxprice;
        /// <summary>
        /// Both word lists are single strings; nothing in this class splits them or checks their
        /// format.
        /// </summary>
        private String negativeWords;
        private string exactNegativeWords;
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

        public String Des2
        {
            get { return des2; }
            set { des2 = value; }
        }

        public String SeId
        {
            get { return seid; }
            set { seid = value; }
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

        public float MaxPrice
        {
            get { return maxprice; }
            set { maxprice = value; }
        }

        public String NegativeWords
        {
            get { return negativeWords; }
            set { negativeWords = value; }
        }

        public String ExactNegativeWords
        {
            get { return exactNegativeWords; }
            set { exactNegativeWords = value; }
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
        /// Unlike Channel and Idea, the timestamps start at DateTime.MinValue rather than the
        /// current time. pause starts at -1001, while status and the ids use -1, and maxprice
        /// starts at 0.
        /// </summary>
        public Unit()
        {
            id = -1;
            cid = -1;
            accid = -1;
            src1 = null;
            src2 = null;
            des2 = null;
            seid = null;
            pause = -1001;
            status = -1;
            maxprice = 0f;
            negativeWords = null;
            exactNegativeWords = null;
            createtime = DateTime.MinValue;
            updatetime = DateTime.MinValue;
        }

        /// <summary>
        /// id is set to -1 here, matching the empty constructor. src1 is stored as passed, while
        /// src2 is always computed.
        /// </summary>
        public Unit(Int32 cid, Int32 accid, String src1, String des2, String seid, Int32 pause, Int32 status, float maxprice, String negativeWords, String exactNegativeWords, DateTime createtime, DateTime updatetime)
        {
            id = -1;
            this.cid = cid;
            this.accid = accid;
            this.src1 = src1;
            this.des2 = des2;
            // Depends only on cid and des2, assigned just above. A later change to Cid or Des2
            // through the setters does not update src2.
            src2 = Utility.GenSrc(cid, des2);

            this.seid = seid;
            this.pause = pause;
            this.status = status;
            this.maxprice = maxprice;
            this.negativeWords = negativeWords;
            this.exactNegativeWords = exactNegativeWords;
            this.createtime = createtime;
            this.updatetime = updatetime;
        }
    }
}
