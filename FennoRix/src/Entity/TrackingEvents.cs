/*
 * Carries one tracked visitor event for a cid and account. It holds the tid, ukey and src3 that
 * tie the event to an ad, the visitor's id, ip, referrer and landing url, three region ids, the
 * event id with its parameters, twelve revenue slots plus orev, and create and update times. The
 * constructor taking uuid does database and ip work before storing anything. It queries the cid's
 * AD3 table for the given src3, resolves the ip to region ids through IpParser and replaces a null
 * ukey with a marker. The constructor taking id and region ids stores its arguments as given. Both
 * route every assignment through the private Init.
 */
using System;
using FennoRix.Util;
using System.Data;
using MySQLPackage;
using MySql.Data.MySqlClient;
using log4net;    

namespace FennoRix.Entity
{
    [Serializable]
    public class TrackingEvents
    {
        #region Declarations
        /// <summary>
        /// -1 stays only for the parameterless constructor; the uuid constructor stores 0 and the
        /// other stores the id it is given.
        /// </summary>
        private int id = -1;

        private int cid;
        private int accid;
        private DateTime indatetime;
        private string tid;
        private string ukey;
        private string src3;
        private string userid;
        private string userip;
        private string refurl;
        private string refwebsite;
        private int region1;
        private int region2;
        private int region3;
        private DateTime evtdatetime;
        private int eventid;
        private string param;
        private string evtp1;
        private string evtp2;
        private string evtp3;
        private float rev1;
        private float rev2;
        private float rev3;
        private float rev4;
        private float rev5;
        private float rev6;
        private float rev7;
        private float rev8;
        private float rev9;
        private float rev10;
        private float rev11;
        private float rev12;
        private float orev;
        private DateTime createtime;
        private DateTime updatetime;

        /// <summary>
        /// destination url
        /// </summary>
        private string inurl;

        #region Properties

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public int Cid
        {
            get { return cid; }
            set { cid = value; }
        }

        public int Accid
        {
            get { return accid; }
            set { accid = value; }
        }

        public DateTime Indatetime
        {
            get { return indatetime; }
            set { indatetime = value; }
        }

        public string Tid
        {
            get { return tid; }
            set { tid = value; }
        }

        public string Ukey
        {
            get { return ukey; }
            set { ukey = value; }
        }

        public string Src3
        {
            get { return src3; }
            set { src3 = value; }
        }

        public string UserID
        {
            get { return userid; }
            set { userid = value; }
        }

        public string UserIP
        {
            get { return userip; }
            set { userip = value; }
        }

        public string Refurl
        {
            get { return refurl; }
            set { refurl = value; }
        }
        public string Refwebsite
        {
            get { return refwebsite; }
            set { refwebsite = value; }
        }
        /// <summary>
        /// ip to location /national id
        /// </summary>
        public int Region1
        {
            get { return region1; }
            set { region1 = value; }
        }
        /// <summary>
        /// l1 region id
        /// </summary>
        public int Region2
        {
            get { return region2; }
            set { region2 = value; }
        }
        /// <summary>
        /// l2 region id
        /// </summary>
        public int Region3
        {
            get { return region3; }
            set { region3 = value; }
        }

        public DateTime EvtDatetime
        {
            get { return evtdatetime; }
            set { evtdatetime = value; }
        }

        public int Eventid
        {
            get { return eventid; }
            set { eventid = value; }
        }

        public string Param
        {
            get { return param; }
            set { param = value; }
        }

        public string Evtp1
        {
            get { return evtp1; }
            set { evtp1 = value; }
        }

        public string Evtp2
        {
            get { return evtp2; }
            set { evtp2 = value; }
        }

        public string Evtp3
        {
            get { return evtp3; }
            set { evtp3 = value; }
        }

        public float Rev1
        {
            get { return rev1; }
            set { rev1 = value; }
        }

        public float Rev2
        {
            get { return rev2; }
            set { rev2 = value; }
        }

        public float Rev3
        {
            get { return rev3; }
            set { rev3 = value; }
        }

        public float Rev4
        {
            get { return rev4; }
            set { rev4 = value; }
        }

        public float Rev5
        {
            get { return rev5; }
            set { rev5 = value; }
        }

        public float Rev6
        {
            get { return rev6; }
            set { rev6 = value; }
        }

        public float Rev7
        {
            get { return rev7; }
            set { rev7 = value; }
        }

        public float Rev8
        {
            get { return rev8; }
            set { rev8 = value; }
        }

        public float Rev9
        {
            get { return rev9; }
            set { rev9 = value; }
        }

        public float Rev10
        {
            get { return rev10; }
            set { rev10 = value; }
        }

        public float Rev11
        {
            get { return rev11; }
            set { rev11 = value; }
        }

        public float Rev12
        {
            get { return rev12; }
            set { rev12 = value; }
        }

        public float Orev
        {
            get { return orev; }
            set { orev = value; }
        }

        public DateTime Updatetime
        {
            get { return updatetime; }
            set { updatetime = DateTime.Now; }
        }

        public DateTime Createtime
        {
            get { return createtime; }
            set { createtime = DateTime.Now; }
        }

        /// <summary>
        /// destination url for this event
        /// </summary>
        public string Inurl
        {
            get { return inurl; }
            set { inurl = value; }
        }
        #endregion
        #endregion
        public string suffix = "";

        public TrackingEvents()
        {
        }

        public TrackingEvents(int cid, int accid, DateTime indatetime, string tid, string ukey, string src3, String uuid,
           DateTime evtdatetime, string userID, string userIP, int eventid, string evt_p1, string evt_p2, string evt_p3,
           string param, string refurl, float rev1, float rev2, float rev3, float rev4, float rev5, float rev6, float rev7,
           float rev8, float rev9, float rev10, float rev11, float rev12, float orev, string inurl)
        {
            //根据src3到数据库里面去查找相应的数据，得到src1,src2
            string tableName = CidConfigHelper.GetTableName("AD_BASE.AD3", cid);
            // The connection is opened for the same cid as the table name, with
            // ReadFlag.TRIGGER_CACHE, so the query runs on the connection set up for that cid.
            MySqlConnection conn = ConnectionFactory.GetInstance().CreateCidConnection(ReadFlag.TRIGGER_CACHE, cid);

            // The table name is resolved per cid and the row alias d is used in the filter; src3
            // is bound as the @src3 parameter rather than placed in the SQL text.
            string sqlString = "select * from " + tableName + " d where d.src3=@src3";
            MySqlParameter[] sqlParams = new MySqlParameter[] { new MySqlParameter("@src3", src3) };
            DataView Cid_Src3_DataView = MySqlHelperBase.QueryDataView(conn, CommandType.Text, sqlString, sqlParams);

            //添加ip查找到的地理位置信息
            string src1 = "";
            string src2 = "";
            int region1 = 0;
            int region2 = 0;
            int region3 = 0;
            // The region ids start at 0 and are overwritten through the out parameters; these are
            // the values that reach Init, together with an empty refwebsite.
            IpParser.GetRegionID(userIP, out region1, out region2, out region3);

            // With zero rows src1 and src2 keep their empty strings; with several rows only the
            // first row is read.
            if (Cid_Src3_DataView.Count > 0)
            {
                //当找到匹配的字段的时候
                src1 = Cid_Src3_DataView[0]["src1"].ToString();
                src2 = Cid_Src3_DataView[0]["src2"].ToString();
            }

            // The marker is stored exactly as spelled here, "UNMATECHED", so any code that reads
            // stored events must compare against that spelling.
            if (ukey == null)
            {
                ukey = "UNMATECHED";
                uuid = "UNMATECHED";
            }

            // The record gets id 0 and an empty refwebsite, and both timestamps take the local
            // time at construction; tid, src3 and inurl pass through unchanged.
            Init(0, cid, accid, indatetime, tid, ukey, src3, userID, userIP, refurl, inurl, "", region1, region2, region3, evtdatetime,
                   eventid, param, evt_p1, evt_p2, evt_p3, rev1, rev2, rev3, rev4, rev5, rev6, rev7, rev8, rev9,
                   rev10, rev11, rev12, orev, DateTime.Now, DateTime.Now);


        }

        /// <summary>
        /// Unlike the uuid constructor, this one does no database or ip lookup: the region ids and
        /// refwebsite come from the caller, and only the timestamps are set here, to the current
        /// time.
        /// </summary>
        public TrackingEvents(int id, int cid, int accid, DateTime indatetime, string tid, string userID, string userIP,
            string refurl, string inurl, string refwebsite, int region1, int region2, int region3, DateTime evtdatetime,
            int eventid, string param, string evt_p1, string evt_p2, string evt_p3, float rev1,
            float rev2, float rev3, float rev4, float rev5, float rev6, float rev7, float rev8, float rev9, float rev10,
            float rev11, float rev12, float orev)
        {
            Init(id, cid, accid, indatetime, tid, ukey, src3, userID, userIP, refurl, inurl, refwebsite, region1, region2, region3, evtdatetime,
            eventid, param, evt_p1, evt_p2, evt_p3, rev1, rev2, rev3, rev4, rev5, rev6, rev7, rev8, rev9,
            rev10, rev11, rev12, orev, DateTime.Now, DateTime.Now);
        }

        /// <summary>
        /// private方法，用于统一初始化操作
        /// </summary>
        private void Init(int id, int cid, int accid, DateTime indatetime, string tid, string ukey, string src3, string userID, string userIP,
            string refurl, string inurl, string refwebsite, int region1, int region2, int region3, DateTime evtdatetime,
            int eventid, string param, string evtp1, string evtp2, string evtp3, float rev1,
            float rev2, float rev3, float rev4, float rev5, float rev6, float rev7, float rev8, float rev9, float rev10,
            float rev11, float rev12, float orev, DateTime createtime, DateTime updatetime)
        {
            // Init takes refurl, inurl and refwebsite in that order, which differs from the first
            // public constructor's argument order (param, refurl, then inurl last). Any new call
            // must match arguments to positions with care.
            this.id = id;
            this.cid = cid;
            this.accid = accid;
            this.indatetime = indatetime;
            this.tid = tid;
            this.ukey = ukey;
            this.src3 = src3;
            this.userid = userID;
            this.userip = userIP;
            this.refurl = refurl;
            this.inurl = inurl;
            this.refwebsite = refwebsite;
            this.region1 = region1;
            this.region2 = region2;
            this.region3 = region3;
            this.evtdatetime = evtdatetime;
            this.eventid = eventid;
            this.param = param;
            this.evtp1 = evtp1;
            this.evtp2 = evtp2;
            this.evtp3 = evtp3;
            this.rev1 = rev1;
            this.rev2 = rev2;
            this.rev3 = rev3;
            this.rev4 = rev4;
            this.rev5 = rev5;
            this.rev6 = rev6;
            this.rev7 = rev7;
            this.rev8 = rev8;
            this.rev9 = rev9;
            this.rev10 = rev10;
            this.rev11 = rev11;
            this.rev12 = rev12;
            this.orev = orev;
            this.createtime = createtime;
            this.updatetime = updatetime;
        }
    }
}
