/*
 * Keeps a per-day local SQLite cache of website tracking events and their click routes, and fills
 * a display DataTable from that cache. For each day in the requested range,
 * GetTrackingEventData(start, end, eids) looks up the day's cache key in TrackingDownLoadInfo and
 * compares the server's update time with the stored one. It deletes stale days, merges the days it
 * must fetch into contiguous ranges, downloads events and routes per range through DataReader, and
 * stores them under per-day keys. It then reads every day back from SQLite and attaches route
 * groups to events by rkey. The DataTable overload runs that for all configured eids, keeps the
 * selected ones, flattens each event into a list of cell strings in allBaseData, and copies those
 * lists into a clone of the caller's frame.
 */
using System.Collections.Generic;
using NorraTor.Common;
using NorraTor.DDL;
using NorraTor.Entity;
using NorraTor.Function;
using System.Data;
using FennoRix.Entity;
using System;
namespace NorraTor.DataController.Report
{
    /// <summary>
    /// Turns tracking data into grid rows and reports progress through AddProgressBarValue from
    /// ProgressbarMethod. allBaseData and allData are per-instance state that each DataTable load
    /// resets and then fills.
    /// </summary>
    public class BaseTrackingEvent : ProgressbarMethod
    {
        /// <summary>
        /// Prefix for synthetic rkeys given to events that arrive without one, and the value passed
        /// to DataReader.GetTrackingEventData when downloading.
        /// </summary>
        private const string preSymbol = "---AGTrackingEvent---";

        /// <summary>
        /// Time-window level as a string from "0" to "5"; getTime maps it to a look-back start, and
        /// getTrackingEventRouteData passes it to the server with every route download.
        /// </summary>
        private string trackingEvtTimeLevel = "0";
        /// <summary>
        /// Set this before loading, because the route download and getTime read the field at call
        /// time.
        /// </summary>
        public string TrackingEvtTimeLevel
        {
            get { return trackingEvtTimeLevel; }
            set { trackingEvtTimeLevel = value; }
        }

        /// <summary>
        /// Maps an event id to the text shown in the event column; an event whose id is missing
        /// here shows its number instead.
        /// </summary>
        private Dictionary<int, string> selectedEids = new Dictionary<int, string>();
        /// <summary>
        /// The setter replaces the whole map, so later loads use the new map by reference.
        /// </summary>
        public Dictionary<int, string> SelectedEidCols
        {
            get { return selectedEids; }
            set { selectedEids = value; }
        }

        /// <summary>
        /// One display row per key: the key is the event rkey (or a prefix-based substitute) and
        /// the value holds the row's cells in column order. transData copies these lists into
        /// allData as they are.
        /// </summary>
        private Dictionary<string, List<string>> allBaseData = new Dictionary<string, List<string>>();
        /// <summary>
        /// Cell count of the row built last; a row with no route block has 15 cells and each
        /// attached route group adds 28.
        /// </summary>
        private int baseDataLen = 0;

        /// <summary>
        /// Clone of the caller's frame (schema only, no rows) that transData fills and the
        /// DataTable overload returns.
        /// </summary>
        private DataTable allData = null;

        public BaseTrackingEvent()
        {
           
        }

        #region 把追踪事件数据添加到DB

        /// <summary>
        /// Records that one day's data is cached: keytimepair.Name is the day's ckey,
        /// keytimepair.Value its date, and updateTime the server update time seen for that day,
        /// which needupdateData compares against on the next load.
        /// </summary>
        private void addTrackingDownLoadInfoDataToDB(NameValuePair keytimepair,DateTime updateTime)
        {
            SQLite.SQLite sqlitedb = new SQLite.SQLite();
            sqlitedb.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            List<string> sqllist = new List<string>();
            List<System.Data.SQLite.SQLiteParameter[]> paramslist = new List<System.Data.SQLite.SQLiteParameter[]>();

            string ckey = keytimepair.Name;
            // The cache rows are scoped by the logged-in account's CID, which the lookup queries
            // filter on.
            int cid = UserInfoHelper.GetInstance().Account.UserCID; 
            int accId = 1; 
            // Value holds a boxed DateTime; it is turned into a current-culture string and parsed
            // back before being stored in the sortable "s" form (yyyy-MM-ddTHH:mm:ss).
            DateTime date = DateTime.Parse(keytimepair.Value.ToString()); 
            

            string sql = string.Empty;

            // Positional VALUES list: its order must match the table's column order, and the
            // leading null fills the first column.
            sql = "INSERT INTO TrackingDownLoadInfo VALUES (null,@ckey,@cid,@accid,@updateTime,@downLoadDate)";
            sqllist.Add(sql);
            System.Data.SQLite.SQLiteParameter[] esp = new System.Data.SQLite.SQLiteParameter[]
                {
                    new System.Data.SQLite.SQLiteParameter("ckey",ckey),
                    new System.Data.SQLite.SQLiteParameter("cid",cid),
                    new System.Data.SQLite.SQLiteParameter("accid",accId),
                    new System.Data.SQLite.SQLiteParameter("updateTime",updateTime.ToString("s")),
                    new System.Data.SQLite.SQLiteParameter("downLoadDate",date.ToString("s"))
                };

            paramslist.Add(esp);
            // Transaction receives the statements and parameter arrays paired by index, so both
            // lists must grow in step.
            int count = sqlitedb.Transaction(sqllist.ToArray(), paramslist.ToArray());
            sqllist = null;
            paramslist = null;
            GC.Collect();
        }

        /// <summary>
        /// Inserts each downloaded event into TrackingEvent under the ckey of the day it happened
        /// on, and returns an rkey→ckey map that addTrackingEventRouteDataToDB uses to file route
        /// rows under the same day. Returns null for an empty event list or a null ckeyList.
        /// </summary>
        private Dictionary<string, string> addTrackingEventDataToDB(List<AGTrackingEvt> datalist, List<NameValuePair> ckeyList)
        {
            // Because && binds tighter than ||, this reads (datalist != null && datalist.Count <=
            // 0) || ckeyList == null.
            if (datalist != null && datalist.Count <= 0 || ckeyList == null) return null;
            SQLite.SQLite sqlitedb = new SQLite.SQLite();
            sqlitedb.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            Dictionary<string, string> dic = new Dictionary<string, string>();

            List<string> sqllist = new List<string>();
            List<System.Data.SQLite.SQLiteParameter[]> paramslist = new List<System.Data.SQLite.SQLiteParameter[]>();

            foreach (AGTrackingEvt data in datalist)
            {
                DateTime evtDateTime = data.EvtDateTime;
                // Finds the ckey whose day matches the event's calendar day; an event outside
                // every listed day gets a null ckey.
                string ckey = getCkey(ckeyList, evtDateTime);

                string rkey = data.Rkey;

                // The rkey chosen here is the one written to the database, so rows read back later
                // always carry this value.
                if (string.IsNullOrEmpty(rkey))
                {
                    // Events with no rkey get the prefix plus a new GUID, so every keyless
                    // event gets its own rkey.
                    rkey = preSymbol + Guid.NewGuid().ToString();

                }

                // When two events share an rkey, the map keeps the first event's ckey, but both
                // events are still inserted.
                if (!dic.ContainsKey(rkey))
                {
                    dic.Add(rkey, ckey);
                }

                int eventId = data.EvenTid;
                // CID comes from the current account, not from the event, matching the filter used
                // by the read queries.
                int cid = UserInfoHelper.GetInstance().Account.UserCID;
                int accid = data.Accid;
                string accName = data.AccName;
                string des1 = data.Des1;
                string des2 = data.Des2;
                string des3 = data.Des3;
                string des4 = data.Des4;
                string des5 = data.Des5;
                DateTime indateTime = data.IndateTime;
                string evtp1 = data.Evtp1;
                string evtp2 = data.Evtp2;
                string evtp3 = data.Evtp3;
                string evtp4 = data.Evtp4;
                string inURL = data.InURL;
                int matchType = data.MatchType;
                double orev = data.Orev;

                // -1 marks "no value": every rev below zero, whether from this default or from a
                // negative entry in REV, is bound as NULL further down.
                double rev1 = -1;
                double rev2 = -1;
                double rev3 = -1;
                double rev4 = -1;
                double rev5 = -1;
                double rev6 = -1;
                double rev7 = -1;
                double rev8 = -1;
                double rev9 = -1;
                double rev10 = -1;
                double rev11 = -1;
                double rev12 = -1;

                // A non-null REV must hold at least 12 entries; a shorter array throws here, and
                // this method has no catch.
                if (data.REV != null)
                {
                    rev1 = data.REV[0];
                    rev2 = data.REV[1];
                    rev3 = data.REV[2];
                    rev4 = data.REV[3];
                    rev5 = data.REV[4];
                    rev6 = data.REV[5];
                    rev7 = data.REV[6];
                    rev8 = data.REV[7];
                    rev9 = data.REV[8];
                    rev10 = data.REV[9];
                    rev11 = data.REV[10];
                    rev12 = data.REV[11];
                }

                string param = data.Param;
                string refURL = data.RefURL;
                string refWebsite = data.RefWebsite;
                int region1 = data.Region1;
                int region2 = data.Region2;
                int region3 = data.Region3;
                string searchWord = data.SearchWord;
                string tid = data.Tid;
                int uid = data.Uid;
                string ukey = data.Ukey;
                string uname = data.Uname;
                string userId = data.UserId;
                string userIp = data.UserIp;
                string sql = string.Empty;

                // Column order must match the table; getTrackingEventDataFromDB reads these
                // columns back by the parameter names used here, such as "rev1" to "rev12" and
                // "matchType".
                sql = "INSERT INTO TrackingEvent VALUES (null,@ckey,@rkey,@cid,@accid,@accname,@des1,@des2,@des3,@des4,@des5,@eventid,@evtdatetime,@indatetime,@evtp1,@evtp2,@evtp3,@evtp4,@inurl,@matchType,@orev,@rev1,@rev2,@rev3,@rev4,@rev5,@rev6,@rev7,@rev8,@rev9,@rev10,@rev11,@rev12,@param,@refurl,@refwebsite,@region1,@region2,@region3,@searchword,@tid,@uid,@ukey,@uname,@userid,@userip)";
                sqllist.Add(sql);
                System.Data.SQLite.SQLiteParameter[] esp = new System.Data.SQLite.SQLiteParameter[]
                {
                    new System.Data.SQLite.SQLiteParameter("ckey",ckey),
                    new System.Data.SQLite.SQLiteParameter("rkey",rkey),
                    new System.Data.SQLite.SQLiteParameter("cid",cid),
                    new System.Data.SQLite.SQLiteParameter("accid",accid),
                    new System.Data.SQLite.SQLiteParameter("accname",accName),
                    new System.Data.SQLite.SQLiteParameter("des1",des1),
                    new System.Data.SQLite.SQLiteParameter("des2",des2),
                    new System.Data.SQLite.SQLiteParameter("des3",des3),
                    new System.Data.SQLite.SQLiteParameter("des4",des4),
                    new System.Data.SQLite.SQLiteParameter("des5",des5),
                    new System.Data.SQLite.SQLiteParameter("eventid",eventId),
                    new System.Data.SQLite.SQLiteParameter("evtdatetime",evtDateTime.ToString("s")),
                    new System.Data.SQLite.SQLiteParameter("indatetime",indateTime.ToString("s")),
                    new System.Data.SQLite.SQLiteParameter("evtp1",evtp1),
                    new System.Data.SQLite.SQLiteParameter("evtp2",evtp2),
                    new System.Data.SQLite.SQLiteParameter("evtp3",evtp3),
                    new System.Data.SQLite.SQLiteParameter("evtp4",evtp4),
                    new System.Data.SQLite.SQLiteParameter("inurl",inURL),
                    new System.Data.SQLite.SQLiteParameter("matchType",matchType),
                    new System.Data.SQLite.SQLiteParameter("orev",orev),
                    
                    new System.Data.SQLite.SQLiteParameter("rev1",rev1<0?null:(object)rev1),
                    new System.Data.SQLite.SQLiteParameter("rev2",rev2<0?null:(object)rev2),
                    new System.Data.SQLite.SQLiteParameter("rev3",rev3<0?null:(object)rev3),
                    new System.Data.SQLite.SQLiteParameter("rev4",rev4<0?null:(object)rev4),
                    new System.Data.SQLite.SQLiteParameter("rev5",rev5<0?null:(object)rev5),
                    new System.Data.SQLite.SQLiteParameter("rev6",rev6<0?null:(object)rev6),
                    new System.Data.SQLite.SQLiteParameter("rev7",rev7<0?null:(object)rev7),
                    new System.Data.SQLite.SQLiteParameter("rev8",rev8<0?null:(object)rev8),
                    new System.Data.SQLite.SQLiteParameter("rev9",rev9<0?null:(object)rev9),
                    new System.Data.SQLite.SQLiteParameter("rev10",rev10<0?null:(object)rev10),
                    new System.Data.SQLite.SQLiteParameter("rev11",rev11<0?null:(object)rev11),
                    new System.Data.SQLite.SQLiteParameter("rev12",rev12<0?null:(object)rev12),
                    new System.Data.SQLite.SQLiteParameter("param",param),
                    new System.Data.SQLite.SQLiteParameter("refurl",refURL),
                    new System.Data.SQLite.SQLiteParameter("refwebsite",refWebsite),
                    new System.Data.SQLite.SQLiteParameter("region1",region1),
                    new System.Data.SQLite.SQLiteParameter("region2",region2),
                    new System.Data.SQLite.SQLiteParameter("region3",region3),
                    new System.Data.SQLite.SQLiteParameter("searchword",searchWord),
                    new System.Data.SQLite.SQLiteParameter("tid",tid),
                    new System.Data.SQLite.SQLiteParameter("uid",uid),
                    new System.Data.SQLite.SQLiteParameter("ukey",ukey),
                    new System.Data.SQLite.SQLiteParameter("uname",uname),
                    new System.Data.SQLite.SQLiteParameter("userid",userId),
                    new System.Data.SQLite.SQLiteParameter("userip",userIp)
                };

                paramslist.Add(esp);
            }

            // All events from this download range are written through one Transaction call, each
            // with its own parameter array.
            int count = sqlitedb.Transaction(sqllist.ToArray(), paramslist.ToArray());
            sqllist = null;
            paramslist = null;
            GC.Collect();

            return dic;
        }

        /// <summary>
        /// Linear scan that returns the Name of the first pair whose date has the same yyyyMMdd
        /// string as date, or null. For example, an event at 14:30 on a day matches the pair whose
        /// Value is that day at midnight.
        /// </summary>
        private string getCkey(List<NameValuePair> ckeyList, DateTime date)
        {
            foreach (NameValuePair pair in ckeyList)
            {
                // pair.Value is a boxed DateTime, so it is turned into a string and parsed back
                // before the day is compared.
                if (DateTime.Parse(pair.Value.ToString()).ToString("yyyyMMdd") == date.ToString("yyyyMMdd"))
                {
                    return pair.Name;
                }
            }
            return null;
        }

        /// <summary>
        /// Inserts one TrackingEventRoute row per click of each route group, filed under the ckey
        /// of the event with the same rkey. Groups whose rkey is not in rkeyAndckey are skipped, so
        /// only routes of events stored in the same pass are kept.
        /// </summary>
        private void addTrackingEventRouteDataToDB(List<ClickLevel> datalist, Dictionary<string, string> rkeyAndckey)
        {
            if (datalist != null && datalist.Count <= 0 || rkeyAndckey == null) return;
            SQLite.SQLite sqlitedb = new SQLite.SQLite();
            sqlitedb.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);

            List<string> sqllist = new List<string>();
            List<System.Data.SQLite.SQLiteParameter[]> paramslist = new List<System.Data.SQLite.SQLiteParameter[]>();

            foreach (ClickLevel clk in datalist)
            {
                string rkey = clk.Rkey;

                // getRkey returns the ckey mapped to this rkey, or null.
                string ckey = getRkey(rkey, rkeyAndckey);

                if (string.IsNullOrEmpty(ckey))
                {
                    continue;
                }

                int cid = UserInfoHelper.GetInstance().Account.UserCID;

                // Each group needs a non-null LevelClickList; every click in it becomes its own
                // row, and all of them share the group's rkey and ckey.
                foreach (LevelClick click in clk.LevelClickList)
                {
                    int accid = click.Accid;
                    string accName = click.AccName;
                    string des1 = click.Des1;
                    string des2 = click.Des2;
                    string des3 = click.Des3;
                    string des4 = click.Des4;
                    string des5 = click.Des5;
                    int ideaId = click.IdeaId;
                    DateTime indateTime = click.IndateTime;
                    int level = click.Level;
                    int matchType = click.MatchType;
                    string refURL = click.RefURL;
                    string searchWord = click.SearchWord;
                    int uid = click.Uid;
                    string ukey = click.Ukey;
                    string uname = click.Uname;
                    string sql = string.Empty;

                    sql = "INSERT INTO TrackingEventRoute VALUES (null,@ckey,@rkey,@cid,@accid,@accname,@des1,@des2,@des3,@des4,@des5,@ideaid,@indatetime,@level,@matchtype,@refurl,@searchword,@uid,@ukey,@uname)";
                    sqllist.Add(sql);
                    System.Data.SQLite.SQLiteParameter[] esp = new System.Data.SQLite.SQLiteParameter[]
                {
                    new System.Data.SQLite.SQLiteParameter("ckey",ckey),
                    new System.Data.SQLite.SQLiteParameter("rkey",rkey),
                    new System.Data.SQLite.SQLiteParameter("cid",cid),
                    new System.Data.SQLite.SQLiteParameter("accid",accid),
                    new System.Data.SQLite.SQLiteParameter("accname",accName),
                    new System.Data.SQLite.SQLiteParameter("des1",des1),
                    new System.Data.SQLite.SQLiteParameter("des2",des2),
                    new System.Data.SQLite.SQLiteParameter("des3",des3),
                    new System.Data.SQLite.SQLiteParameter("des4",des4),
                    new System.Data.SQLite.SQLiteParameter("des5",des5),
                    new System.Data.SQLite.SQLiteParameter("ideaid",ideaId),
                    new System.Data.SQLite.SQLiteParameter("indatetime",indateTime.ToString("s")),
                    new System.Data.SQLite.SQLiteParameter("level",level),
                    new System.Data.SQLite.SQLiteParameter("matchtype",matchType),
                    new System.Data.SQLite.SQLiteParameter("refurl",refURL),
                    new System.Data.SQLite.SQLiteParameter("searchword",searchWord),
                    new System.Data.SQLite.SQLiteParameter("uid",uid),
                    new System.Data.SQLite.SQLiteParameter("ukey",ukey),
                    new System.Data.SQLite.SQLiteParameter("uname",uname)
                };

                    paramslist.Add(esp);
                }
            }

            // All route rows of this range are written in one Transaction call.
            int count = sqlitedb.Transaction(sqllist.ToArray(), paramslist.ToArray());
            sqllist = null;
            paramslist = null;
            GC.Collect();
        }

        /// <summary>
        /// Returns the value stored under rkey (the ckey), using an ordinal == match over the keys,
        /// or null when the map is null or has no such key.
        /// </summary>
        private string getRkey(string rkey, Dictionary<string, string> rkeyAndckey)
        {
            if (rkeyAndckey == null) return null;

            foreach (string key in rkeyAndckey.Keys)
            {
                if (key == rkey)
                {
                    return rkeyAndckey[key];
                }
            }
            
            return null;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' literal in the
        /// string.Format-built queries below; a null stays null, and string.Format writes it as an
        /// empty string.
        /// </summary>
        private static string escapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion 

        #region 从DB删除数据

        /// <summary>
        /// Removes a day's download-info, event and route rows for one ckey so the day can be
        /// fetched again. Each DELETE runs as its own statement, and a null or empty ckey deletes
        /// nothing.
        /// </summary>
        private void deleteTrackingDataToDB(string ckey)
        {
            SQLite.SQLite sqlitedb = new SQLite.SQLite();
            sqlitedb.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            try
            {
                if (!string.IsNullOrEmpty(ckey))
                {
                    string sql = string.Format("DELETE FROM TrackingDownLoadInfo WHERE ckey = '{0}'", escapeSql(ckey));
                    sqlitedb.ExecuteNonQuery(sql);

                    sql = string.Format("DELETE FROM TrackingEvent WHERE ckey = '{0}'", escapeSql(ckey));
                    sqlitedb.ExecuteNonQuery(sql);

                    sql = string.Format("DELETE FROM TrackingEventRoute  WHERE ckey = '{0}'", escapeSql(ckey));
                    sqlitedb.ExecuteNonQuery(sql);
                }

               
                // The database is closed on the success path here and in the catch block, so it is
                // closed on both paths.
                sqlitedb.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
            catch (Exception exp)
            {
                CLLog.Error("DeleteTrackingREVDataFromDB() : ", exp);
                sqlitedb.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
            
        }
        #endregion

        #region 从DB获取数据

        /// <summary>
        /// Rebuilds AGTrackingEvt objects from one day's TrackingEvent rows. Returns null when the
        /// day has no rows, and also when any row fails to parse, so one bad row drops the whole
        /// day.
        /// </summary>
        public List<AGTrackingEvt> getTrackingEventDataFromDB(string ckey)
        {
            
            DataTable dt = null;
            SQLite.SQLite sqlitedb = new SQLite.SQLite();
            sqlitedb.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            
            try
            {
                // The ckey is quoted as a literal after escapeSql; a null ckey is formatted as an
                // empty string.
                string sql = string.Format("SELECT * FROM TrackingEvent WHERE ckey = '{0}'", escapeSql(ckey));
                dt = sqlitedb.GetDataTable(sql);
            
                if (dt != null && dt.Rows.Count > 0)
                {
                    List<AGTrackingEvt> dataList = new List<AGTrackingEvt>();
                    Type type = typeof(AGTrackingEvt);
                    string evtName = string.Empty;

                    foreach (DataRow row in dt.Rows)
                    {
                        
                        AGTrackingEvt data = new AGTrackingEvt();
                        
                        data.Rkey = row["rkey"].ToString();
                        // CID is set from the current account, not read from the row.
                        data.Cid = UserInfoHelper.GetInstance().Account.UserCID;
                        // A NULL numeric column reads back as an empty string, which int.Parse
                        // rejects; the catch below then logs the error and the method returns
                        // null.
                        data.Accid = int.Parse(row["accid"].ToString());
                        data.AccName = row["accname"].ToString();
                        data.Des1 = row["des1"].ToString();
                        data.Des2 = row["des2"].ToString();
                        data.Des3 = row["des3"].ToString();
                        data.Des4 = row["des4"].ToString();
                        data.Des5 = row["des5"].ToString();
                        data.EvenTid = int.Parse(row["eventid"].ToString());
                        data.EvtDateTime = DateTime.Parse(row["evtdatetime"].ToString());
                        data.IndateTime = DateTime.Parse(row["indatetime"].ToString());
                        data.Evtp1 = row["evtp1"].ToString();
                        data.Evtp2 = row["evtp2"].ToString();
                        data.Evtp3 = row["evtp3"].ToString();
                        data.Evtp4 = row["evtp4"].ToString();
                        data.InURL = row["inurl"].ToString();
                        data.MatchType = int.Parse(row["matchType"].ToString());
                        data.Orev = double.Parse(row["orev"].ToString());

                        // REV is always 12 entries. A NULL rev column (stored for negative values)
                        // reads as an empty string and is left at 0, so a stored NULL comes back
                        // as 0 and not as -1.
                        data.REV = new double[12];

                        for (int i = 1; i < 13; i++)
                        {
                            if (row["rev" + i].ToString().Trim().Length > 0)
                            {
                                data.REV[i - 1] = double.Parse(row["rev" + i].ToString());
                            }
                        }

                        data.Param = row["param"].ToString();
                        data.RefURL = row["refurl"].ToString();
                        data.RefWebsite = row["refwebsite"].ToString();
                        data.Region1 = int.Parse(row["region1"].ToString());
                        data.Region2 = int.Parse(row["region2"].ToString());
                        data.Region3 = int.Parse(row["region3"].ToString());
                        data.SearchWord = row["searchword"].ToString();
                        data.Tid = row["tid"].ToString();
                        data.Uid = int.Parse(row["uid"].ToString());
                        data.Ukey = row["ukey"].ToString();
                        data.Uname = row["uname"].ToString();
                        data.UserId = row["userid"].ToString();
                        data.UserIp = row["userip"].ToString();

                        
                        dataList.Add(data);
                    }

                    return dataList;
                }
            }
            catch (Exception exp)
            {
              
                CLLog.Error("GetTrackingEventDataFromDB()", exp);
            }
           
            return null;
        }

        /// <summary>
        /// Reads one day's route rows and groups them by rkey into ClickLevel objects, keeping the
        /// clicks in row order. Returns null instead of an empty map when there are no rows or on
        /// error.
        /// </summary>
        private Dictionary<string, ClickLevel> getTrackingEventRouteDataFromDB(string ckey)
        {
            Dictionary<string, ClickLevel> dataList = new Dictionary<string, ClickLevel>();

            DataTable dt = null;
            SQLite.SQLite sqlitedb = new SQLite.SQLite();
            sqlitedb.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);

            try
            {
                string sql = string.Format("SELECT * FROM TrackingEventRoute WHERE ckey = '{0}'", escapeSql(ckey));
                dt = sqlitedb.GetDataTable(sql);

                if (dt != null && dt.Rows.Count > 0)
                {

                    foreach (DataRow row in dt.Rows)
                    {
                        // The first row seen for an rkey creates its group; later rows with the
                        // same rkey append clicks to that group.
                        string rkey = row["rkey"].ToString();
                        if (!dataList.ContainsKey(rkey))
                        {
                            dataList.Add(rkey, new ClickLevel());
                            dataList[rkey].Rkey = rkey;
                            dataList[rkey].LevelClickList = new List<LevelClick>();
                        }

                        ClickLevel clk = dataList[rkey];

                        LevelClick click = new LevelClick();
                        click.Accid = int.Parse(row["accid"].ToString());
                        click.AccName = row["accname"].ToString();
                        click.Des1 = row["des1"].ToString();
                        click.Des2 = row["des2"].ToString();
                        click.Des3 = row["des3"].ToString();
                        click.Des4 = row["des4"].ToString();
                        click.Des5 = row["des5"].ToString();
                        click.IdeaId = int.Parse(row["ideaid"].ToString());
                        click.IndateTime = DateTime.Parse(row["indatetime"].ToString());
                        click.Level = int.Parse(row["level"].ToString());
                        click.MatchType = int.Parse(row["matchtype"].ToString());
                        click.RefURL = row["refurl"].ToString();
                        click.SearchWord = row["searchword"].ToString();
                        click.Uid = int.Parse(row["uid"].ToString());
                        click.Ukey = row["ukey"].ToString();
                        click.Uname = row["uname"].ToString();
                        clk.LevelClickList.Add(click);

                     
                    }

                    return dataList;
                }
            }
            catch (Exception exp)
            {
                CLLog.Error("GetTrackingEventRouteDataFromDB()", exp);
            }

            return null;
        }

        /// <summary>
        /// Maps each cached downLoadDate of the current account to its ckey. Two rows with the same
        /// date make Dictionary.Add throw, and the catch then logs the error and returns null.
        /// </summary>
        private Dictionary<DateTime, string> getTrackingDownLoadInfoDataFromDB()
        {
            
          
            DataTable dt = null;
            SQLite.SQLite sqlitedb = new SQLite.SQLite();
            sqlitedb.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            

            try
            {
                // CID is numeric, so it is formatted unquoted.
                string sql = string.Format("SELECT * FROM TrackingDownLoadInfo WHERE cid = {0}",UserInfoHelper.GetInstance().Account.UserCID);
                dt = sqlitedb.GetDataTable(sql);
              
                if (dt != null && dt.Rows.Count > 0)
                {

                    Dictionary<DateTime, string> dic = new Dictionary<DateTime, string>();
                     

                    foreach (DataRow row in dt.Rows)
                    {
                       
                        dic.Add(DateTime.Parse(row["downLoadDate"].ToString()), row["ckey"].ToString());
                       
                    }

                    return dic;
                }
            }
            catch (Exception exp)
            {
                CLLog.Error("GetTrackingDownLoadInfoDataFromDB() Error.", exp);
            }

            return null;
        }

        /// <summary>
        /// Returns the ckey of the first download-info row of the current account whose date equals
        /// date, or an empty string when none matches or the query fails.
        /// </summary>
        private string isCkeyInTrackingDownLoadInfoDB(DateTime date)
        {
            string ckey = string.Empty;
       
            DataTable dt = null;
            SQLite.SQLite sqlitedb = new SQLite.SQLite();
            sqlitedb.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
           

            try
            {
                string sql = string.Format("SELECT * FROM TrackingDownLoadInfo WHERE cid = {0}", UserInfoHelper.GetInstance().Account.UserCID);
                dt = sqlitedb.GetDataTable(sql);
              
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow row in dt.Rows)
                    {

                        // CompareTo includes the time of day, so only a date whose time part
                        // equals the stored value matches; days written by this class are stored
                        // at midnight.
                        if (date.CompareTo(DateTime.Parse(row["downLoadDate"].ToString())) == 0)
                        {
                            ckey = row["ckey"].ToString();
                            break;
                        }
                        
                    }
                }
            }
            catch (Exception exp)
            {
                
                CLLog.Error("GetTrackingDownLoadInfoDataFromDB() Error.", exp);
            }

            return ckey;
        }

        /// <summary>
        /// Decides whether a cached day must be fetched again: true only when the first row for
        /// ckey has downLoadDate equal to date and updateTime is later than the stored update time.
        /// For example, stored T and server T plus one hour gives true, while equal times give
        /// false. Any error returns false.
        /// </summary>
        private bool needupdateData(string ckey, DateTime date, DateTime updateTime)
        {
            DataTable dt = null;
            SQLite.SQLite sqlitedb = new SQLite.SQLite();
            sqlitedb.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);

            try
            {
                string sql = string.Format("SELECT updateTime,downLoadDate  FROM TrackingDownLoadInfo WHERE ckey = '{0}'", escapeSql(ckey));
                dt = sqlitedb.GetDataTable(sql);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Only the first row for the ckey is examined.
                    DataRow row = dt.Rows[0];

                    if (date.CompareTo(DateTime.Parse(row["downLoadDate"].ToString())) == 0)
                    {
                        DateTime lastUpdateTime = DateTime.MinValue;

                        // If the stored time does not parse, lastUpdateTime stays MinValue, so any
                        // real server time counts as newer.
                        DateTime.TryParse(row["updateTime"].ToString(), out lastUpdateTime);

                        if (updateTime > lastUpdateTime)
                        {
                            sqlitedb.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
                            return true;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
               
                CLLog.Error("GetTrackingDownLoadInfoDataFromDB() Error.", exp);
                sqlitedb.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
            sqlitedb.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            return false;
        }

        #endregion

        /// <summary>
        /// 取回追踪事件数据
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="eids"></param>
        /// <returns></returns>
        public List<AGTrackingEvt> GetTrackingEventData(DateTime startDate, DateTime endDate, int[] eids)
        {
            // A null or empty eids returns null at once. Otherwise the result is always rebuilt
            // from the cache at the end; if an exception stops the method earlier, it returns
            // whatever had been collected up to then.
            if (eids == null || eids.Length <= 0) return null;
            List<AGTrackingEvt> dataList = new List<AGTrackingEvt>();
            List<ClickLevel> clickdataList = new List<ClickLevel>();

            // revMinDownTime holds the days to record in TrackingDownLoadInfo after downloading,
            // each with its server update time. ckeyList holds one pair per day with a new GUID
            // ckey and the day's midnight date. needgetList holds the days to fetch in ascending
            // order, and needupdateList maps each fetch range's start to its end.
            Dictionary<NameValuePair, DateTime> revMinDownTime = new Dictionary<NameValuePair, DateTime>();
            List<NameValuePair> ckeyList = new List<NameValuePair>();
            List<DateTime> needgetList = new List<DateTime>();
            Dictionary<DateTime, DateTime> needupdateList = new Dictionary<DateTime, DateTime>();

            try
            {
                // Clears the rows of any earlier load, since the keyless-rkey substitutes use
                // allBaseData.Count.
                allBaseData.Clear();
                // Steps one day at a time up to and including endDate, keeping startDate's time of
                // day.
                for (DateTime i = startDate; i.CompareTo(endDate) <= 0; i = i.AddDays(1))
                {
                   
                        NameValuePair pair = new NameValuePair();
                        // Every day gets a new GUID even if it is already cached; only days that
                        // end up in revMinDownTime have that GUID stored as their ckey.
                        pair.Name = Guid.NewGuid().ToString();
                        pair.Value = i.Date;
                        // One server call per day to get that day's update time.
                        DateTime revMinUpdateTime = GetRevMinUpdateTimeByDate(i.Date);
                        string ckey = isCkeyInTrackingDownLoadInfoDB(i);
                        if (!string.IsNullOrEmpty(ckey))
                        {
                            // A stale day loses its cached rows and is fetched again; a cached day
                            // that is still current is not fetched and is later read straight from
                            // SQLite.
                            if (needupdateData(ckey, i, revMinUpdateTime))
                            {
                                deleteTrackingDataToDB(ckey);
                                if (!revMinDownTime.ContainsKey(pair))
                                {
                                    revMinDownTime.Add(pair, revMinUpdateTime);
                                }
                                needgetList.Add(i);

                            }
                        }
                        else
                        {
                            if (!revMinDownTime.ContainsKey(pair))
                            {
                                revMinDownTime.Add(pair, revMinUpdateTime);
                            }
                            needgetList.Add(i);

                        }
                        ckeyList.Add(pair);
                    
                }

                // Merges the days to fetch into contiguous ranges. For example, days 1, 2, 3 and 5
                // give the ranges [day 1, day 3 23:59:59] and [day 5, day 5 23:59:59]: a range
                // closes when the next day is more than one day away.
                if (needgetList != null && needgetList.Count > 0)
                {
                    DateTime startTime = needgetList[0].Date;

                    for (int i = 0; i < needgetList.Count; i++)
                    {
                        DateTime tempDate = needgetList[i].Date;
                        // MaxValue for the last entry makes the gap test true, so the final range
                        // is always closed.
                        DateTime nextDate = DateTime.MaxValue;

                        if (i < needgetList.Count - 1)
                        {
                            nextDate = needgetList[i + 1].Date;
                        }

                        // A gap follows tempDate, so the range starting at startTime ends on
                        // tempDate.
                        if (tempDate.AddDays(1) < nextDate)
                        {
                            if (!needupdateList.ContainsKey(startTime))
                            {
                                // The end is moved to the last second of that day, so the whole
                                // final day is inside the range.
                                tempDate = tempDate.AddDays(1).AddSeconds(-1);
                                needupdateList.Add(startTime, tempDate);
                            }
                            // The next range starts at the day after the gap; after the last day
                            // this becomes MaxValue and is not used again.
                            startTime = nextDate;
                        }
                    }
                }


                if (needupdateList != null && needupdateList.Count > 0)
                {
                    foreach (DateTime startIndexDate in needupdateList.Keys)
                    {
                        DateTime start = startIndexDate;
                        DateTime end = needupdateList[startIndexDate];

                        // Downloads events and routes for the whole range in one call each.
                        List<AGTrackingEvt> tempDataList = getTrackingEventData(start, end, eids);
                        List<ClickLevel> tempClickdataList = getTrackingEventRouteData(start, end, eids);

                        // Route rows and download-info rows are written only when the event
                        // download returned a list, so a day whose download fails stays uncached
                        // and is tried again on the next load.
                        if (tempDataList != null)
                        {
                            dataList.AddRange(tempDataList);

                            // dic lets the route rows of this range be filed under the day of
                            // their matching event.
                            Dictionary<string, string> dic = addTrackingEventDataToDB(tempDataList, ckeyList);

                            if (tempClickdataList != null)
                            {
                                clickdataList.AddRange(tempClickdataList);

                                addTrackingEventRouteDataToDB(tempClickdataList, dic);

                            }

                            // Download-info rows are written for days that had no cache entry
                            // and for refetched days whose row was deleted above.
                            foreach (NameValuePair pair in revMinDownTime.Keys)
                            {
                                // The stored update time is the server's value for that day, which
                                // needupdateData compares against on the next load.
                                NameValuePair newPair = pair;
                                addTrackingDownLoadInfoDataToDB(newPair, revMinDownTime[newPair]);
                            }
                        }
                    }
                }
                
                    // The result is rebuilt from SQLite for every day, so fresh and cached days
                    // pass through the same read path, including NULL revs coming back as 0.
                    dataList = new List<AGTrackingEvt>();
                    Dictionary<string, ClickLevel> clickdatalist = new Dictionary<string, ClickLevel>();


                    for (DateTime i = startDate; i.CompareTo(endDate) <= 0; i = i.AddDays(1))
                    {
                        // A day without a download-info row gives an empty ckey, and its reads
                        // below return null and add nothing.
                        string ckey = isCkeyInTrackingDownLoadInfoDB(i);
                        List<AGTrackingEvt> tempDataList = getTrackingEventDataFromDB(ckey);
                        Dictionary<string, ClickLevel> temClickdataList = getTrackingEventRouteDataFromDB(ckey);

                        if (tempDataList != null)
                        {
                            dataList.AddRange(tempDataList);
                        }

                        if (temClickdataList != null)
                        {
                            foreach (string key in temClickdataList.Keys)
                            {
                                // When several days hold a group with the same rkey, the group
                                // from the earliest day is kept.
                                if (!clickdatalist.ContainsKey(key))
                                {
                                    clickdatalist.Add(key, temClickdataList[key]);
                                }

                            }
                        }
                    }

                    // Links each event to its route group before the list is returned.
                    transTrackingEventData(dataList, clickdatalist);
                
            }
            catch (Exception exp)
            {
                CLLog.Error("GetTrackingEventData() : ", exp);
            }

            return dataList;
        }

        /// <summary>
        /// Gives each event whose rkey has a route group a one-item ClickLevelList holding that
        /// group; other events keep their ClickLevelList unchanged. An empty rkey is looked up as
        /// the prefix plus the current allBaseData count.
        /// </summary>
        private void transTrackingEventData(List<AGTrackingEvt> trackEvtData, Dictionary<string, ClickLevel> clickLevelDataDic)
        {
            try
            {
                if (trackEvtData == null) return;

                foreach (AGTrackingEvt data in trackEvtData)
                {
                    string rkey = data.Rkey;
                    
                    if (string.IsNullOrEmpty(data.Rkey))
                    {
                        rkey = preSymbol + allBaseData.Count.ToString();
                    }

                    if (clickLevelDataDic.ContainsKey(rkey))
                    {
                        data.ClickLevelList = new List<ClickLevel>();
                        data.ClickLevelList.Add(clickLevelDataDic[rkey]);
                    }
                }
            }
            catch(Exception exp)
            {
                CLLog.Error("执行transTrackingEventData()时发生错误！", exp);
            }
        }
 

        /// <summary>
        /// 把网站追踪数据转换到页面上使用的数据
        /// </summary>
        /// <param name="dt">Grid 显示框架</param>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <param name="eids">用户所选的eids</param>
        /// <returns></returns>
        public DataTable GetTrackingEventData(DataTable dtFrame, DateTime startDate, DateTime endDate, int[] eids)
        {
            
            // Without a frame there is no schema to clone, so null is returned.
            if (dtFrame == null) return null;
            
            //复制框架
            allData = dtFrame.Clone();
            // GetTrackingEventData clears the map again; clearing here also empties it when that
            // call returns early.
            allBaseData.Clear();

            //取回全部网站追踪数据
            int[] allEids = getAllEids();
            //获取所有追踪事件
            Dictionary<string, AGTrackingEvt> agTrackingEvtList = new Dictionary<string, AGTrackingEvt>();


            // Loads every configured eid, so the cache holds all event types whatever the user
            // selected; eids then filters the list. If no eids are configured this returns null,
            // and the loop below throws.
            List<AGTrackingEvt> dataList = GetTrackingEventData(startDate, endDate, allEids);

            // Events are gathered one eid at a time in the order of eids, and the first event kept
            // for an rkey wins.
            foreach (int eid in eids)
            {
                foreach (AGTrackingEvt data in dataList)
                {
                    if (data.EvenTid == eid)
                    {
                        if (!agTrackingEvtList.ContainsKey(data.Rkey))
                        {
                            agTrackingEvtList.Add(data.Rkey, data);
                        }
                        
                    }
                }

            }
            
            //首先把追踪事件数据加到页面上
            AddProgressBarValue(30);
            // Builds one cell list per selected event, including its route block.
            transTrackingEventAndEventRouteData(agTrackingEvtList);

            AddProgressBarValue(20);
            // Copies the built lists into allData as rows.
            transData();

            AddProgressBarValue(10);

            return allData;
        }

        /// <summary>
        /// Copies the Eid of each configured column, in the configured order, into a new array.
        /// </summary>
        private int[] getAllEids()
        {
            int[] eids = new int[UserInfoHelper.GetInstance().Custom.EidCols.Count];

            for (int i = 0; i < UserInfoHelper.GetInstance().Custom.EidCols.Count; i++)
            {
                eids[i] = UserInfoHelper.GetInstance().Custom.EidCols[i].Eid;
            }

            return eids;
        }

        // 转换追踪事件数据和点击归因数据
        private void transTrackingEventAndEventRouteData(Dictionary<string, AGTrackingEvt> agTrackingEvtList)
        {
            // Builds each row as 15 base cells (key, ukey, event time, event name or id, evtp1 to
            // evtp4, in-time, account name, des2 to des5, uname) followed by a 28-cell block for
            // each attached route group. Any exception is logged and ends the pass, leaving the
            // rows built so far.
            try
            {
                if (agTrackingEvtList == null) return;

                Dictionary<string, List<string>> dataList = new Dictionary<string, List<string>>();

                List<string> revcols = new List<string>();
                 
                foreach (string key in agTrackingEvtList.Keys)
                {
                    AGTrackingEvt data = agTrackingEvtList[key];

                    List<string> dataRowStringList = new List<string>();

                    string timeDiff = getTimeDiff(data.EvtDateTime);

                    dataRowStringList.Add(key);
                    dataRowStringList.Add(data.Ukey);
                    dataRowStringList.Add(timeDiff);
                    // The display name from SelectedEidCols replaces the numeric event id when one
                    // is configured.
                    if (selectedEids.ContainsKey(data.EvenTid))
                    {
                        dataRowStringList.Add(selectedEids[data.EvenTid]);
                    }
                    else
                    {
                        dataRowStringList.Add(data.EvenTid.ToString());
                    }

                    dataRowStringList.Add(data.Evtp1);
                    dataRowStringList.Add(data.Evtp2);
                    dataRowStringList.Add(data.Evtp3);
                    dataRowStringList.Add(data.Evtp4);
                    dataRowStringList.Add(getTimeDiff(data.IndateTime));
                    dataRowStringList.Add(data.AccName);
                    dataRowStringList.Add(data.Des2);
                    dataRowStringList.Add(data.Des3);
                    dataRowStringList.Add(data.Des4);
                    dataRowStringList.Add(data.Des5);
                    dataRowStringList.Add(data.Uname);
                    if (data.ClickLevelList != null)
                    {
                        foreach (ClickLevel clk in data.ClickLevelList)
                        {
                            // The block holds 7 cells for each of levels 2 to 5: a click at level
                            // L fills cells (L-2)*7 to (L-2)*7+6, so level 4 uses cells 14 to 20
                            // and levels with no click stay null.
                            string[] temClInfo = new string[28];
                            
                            foreach (LevelClick click in clk.LevelClickList)
                            {
                                // Levels above 5 have no slot and are skipped; a level below 2
                                // gives a negative index, which throws and ends the pass through
                                // the catch.
                                if (click.Level > 5) continue;
                                int placeIndex = (click.Level - 2) * 7;

                                temClInfo[placeIndex] = getTimeDiff(click.IndateTime);
                                temClInfo[placeIndex + 1] = click.AccName;
                                temClInfo[placeIndex + 2] = click.Des2;
                                temClInfo[placeIndex + 3] = click.Des3;
                                temClInfo[placeIndex + 4] = click.Des4;
                                temClInfo[placeIndex + 5] = click.Des5;
                                temClInfo[placeIndex + 6] = click.Uname;
                            }


                            dataRowStringList.AddRange(temClInfo);
                        }

                    }
                    // Rows differ in length: 15 cells without a route group and 43 with one.
                    baseDataLen = dataRowStringList.Count;
                    // Keys come from a dictionary, so Add cannot meet a duplicate here.
                    allBaseData.Add(key, dataRowStringList);
                }
           }
            catch (Exception exp)
            {
                CLLog.Error("执行transTrackingEventAndEventRouteData()时发生错误！", exp);
            }
         }
        /// <summary>
        ///  从服务器获取追踪事件数据
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="eids"></param>
        /// <returns></returns>
        private List<AGTrackingEvt> getTrackingEventData(DateTime startDate, DateTime endDate, int[] eids)
        {
            
            // Server download of events for the range and eids; the prefix is passed along with
            // the request.
            DataReader reader = new DataReader();

            return reader.GetTrackingEventData(startDate, endDate, eids, preSymbol);
          

        }

        // 获取数据最后更新时间
        private DateTime GetRevMinUpdateTimeByDate(DateTime date)
        {
            // MinValue is returned when the server gives no info, and it never counts as newer
            // than a stored update time in needupdateData.
            DateTime minDate = DateTime.MinValue;
            List<DateTime> dateList = new List<DateTime>();

            dateList.Add(date);

            AGUpdateTimeInfo[] infos = GetRevMinUpdateTimeByDate(dateList);

            if (infos != null && infos.Length > 0)
            {
                minDate = infos[0].UpdateTime;
            }

            return minDate;
        }
        private AGUpdateTimeInfo[] GetRevMinUpdateTimeByDate(List<DateTime> dateList)
        {
            // One request entry per date, each tagged with the current account's CID and the
            // date's midnight.
            List<AGUpdateTimeInfo> infoList = new List<AGUpdateTimeInfo>();

            for (int i = 0; i < dateList.Count; i++)
            {
                AGUpdateTimeInfo info = new AGUpdateTimeInfo();
                info.Cid = UserInfoHelper.GetInstance().Account.UserCID;
                info.RptDate = dateList[i].Date;
                infoList.Add(info);
            }

            DataReader reader = new DataReader();
            return reader.GetRevMinUpdateTimeByDate(infoList.ToArray());
        }

        
        // 转换追踪时间数据
        private void transTrackingEventData(List<AGTrackingEvt> trackEvtData)
        {
            // Builds only the 15 base cells per event, with the same layout as
            // transTrackingEventAndEventRouteData. A keyless event gets the prefix plus the
            // current row count, which rises after each Add: with 3 rows present it becomes prefix
            // + "3", and the next keyless event gets prefix + "4".
            try
            {
                if (trackEvtData == null) return;

                foreach (AGTrackingEvt data in trackEvtData)
                {
                   
                    string rkey = data.Rkey;

                    if (string.IsNullOrEmpty(data.Rkey))
                    {
                        rkey = preSymbol + allBaseData.Count.ToString();
                    }

                    List<string> dataRowStringList = new List<string>();

                    string timeDiff = getTimeDiff(data.EvtDateTime);

                    dataRowStringList.Add(rkey);
                    dataRowStringList.Add(data.Ukey);
                    dataRowStringList.Add(timeDiff);
                    if (selectedEids.ContainsKey(data.EvenTid))
                    {
                        dataRowStringList.Add(selectedEids[data.EvenTid]);
                    }
                    else
                    {
                        dataRowStringList.Add(data.EvenTid.ToString());
                    }

                    dataRowStringList.Add(data.Evtp1);
                    dataRowStringList.Add(data.Evtp2);
                    dataRowStringList.Add(data.Evtp3);
                    dataRowStringList.Add(data.Evtp4);
                    dataRowStringList.Add(getTimeDiff(data.IndateTime));
                    dataRowStringList.Add(data.AccName);
                    dataRowStringList.Add(data.Des2);
                    dataRowStringList.Add(data.Des3);
                    dataRowStringList.Add(data.Des4);
                    dataRowStringList.Add(data.Des5);
                    dataRowStringList.Add(data.Uname);

                    baseDataLen = dataRowStringList.Count;
                    allBaseData.Add(rkey, dataRowStringList);
                }
            }
            catch(Exception exp)
            {
                CLLog.Error("执行getTrackingEventData()时发生错误！", exp);
            }
        }

        //从服务器获取追踪事件路线数据
        private List<ClickLevel> getTrackingEventRouteData(DateTime startDate, DateTime endDate, int[] eids)
        {
            
            // The time level is sent with the request so the server can apply the same window.
            DataReader reader = new DataReader();

            return reader.GetTrackingEventRouteData(startDate, endDate, eids, trackingEvtTimeLevel);
           

        }

        // 转换追踪事件路线数据
        private void transTrackingEventRouteData(List<ClickLevel> clickLevelData,DateTime startDate,DateTime endDate)
        {
            // Appends a 28-cell route block to the existing row of each group's rkey and skips
            // groups with no row. Clicks earlier than the start given by getTime are left out; for
            // example, with level "0" and startDate on day D, only clicks from day D-6 at midnight
            // onward are placed.
            try
            {
                if (clickLevelData == null) return;

                Dictionary<string, List<string>> dataList = new Dictionary<string, List<string>>();

                DateTime startTime = startDate.Date;
                DateTime endTime = DateTime.MinValue;

                getTime(ref startTime, ref endTime);

                List<string> revcols = new List<string>();

                foreach (ClickLevel clk in clickLevelData)
                {
                    if (!allBaseData.ContainsKey(clk.Rkey)) continue;

                    string[] temClInfo = new string[28];
                    

                                        
                    foreach (LevelClick click in clk.LevelClickList)
                    {
                        // No level cap here: a level outside 2 to 5 indexes outside the 28 cells,
                        // and the exception ends the pass through the catch.
                        if (click.IndateTime < startTime) continue;

                        int placeIndex = (click.Level - 2) * 7;

                        temClInfo[placeIndex] = getTimeDiff(click.IndateTime);
                        temClInfo[placeIndex + 1] = click.AccName;
                        temClInfo[placeIndex + 2] = click.Des2;
                        temClInfo[placeIndex + 3] = click.Des3;
                        temClInfo[placeIndex + 4] = click.Des4;
                        temClInfo[placeIndex + 5] = click.Des5;
                        temClInfo[placeIndex + 6] = click.Uname;
                    }


                    // The block is appended after the base cells, so it lines up with the route
                    // columns only if the row has exactly 15 cells.
                    allBaseData[clk.Rkey].AddRange(temClInfo);

                }
            }
            catch (Exception exp)
            {
                CLLog.Error("执行getTrackingEventRouteData()时发生错误！", exp);
            }
        }

        // 把所有数据加载到页面上
        private void transData()
        {
            // allData is set only by the DataTable overload; before that call this does nothing.
            if (allData == null) return;
            
            allData.Rows.Clear();

            foreach (string key in allBaseData.Keys)
            {
                // Rows.Add places list item i in column i; a shorter list leaves the remaining
                // columns at their defaults, and a list longer than the column count makes
                // Rows.Add throw.
                allData.Rows.Add(allBaseData[key].ToArray());
            }
        }

        /// <summary>
        /// Fetches keyword descriptions for the given ukeys and overwrites the first seven cells of
        /// each row keyed "ukey_time", for every time in listTimes; for example, ukey K and time T1
        /// address the row "K_T1". Cell 0 is cleared and cell 5 gets the translated match type.
        /// </summary>
        private void getKWInfo(List<string> listUkeys, List<string> listTimes)
        {
            DataReader reader = new DataReader();
            AGDescription[] descArray = reader.GetKWInfoByUkey(listUkeys.ToArray());
            if (descArray == null) return;

            Dictionary<string, List<string>> revKeysDataDic = new Dictionary<string, List<string>>();

            for (int i = 0; i < descArray.Length; i++)
            {
                foreach (string key in listTimes)
                {
                    string key2 = descArray[i].Ukey + "_" + key;

                    if (allBaseData.ContainsKey(key2))
                    {
                        allBaseData[key2][0] = string.Empty;
                        allBaseData[key2][1] = descArray[i].AccName;
                        allBaseData[key2][2] = descArray[i].Des3;
                        allBaseData[key2][3] = descArray[i].Des4;
                        allBaseData[key2][4] = descArray[i].Des5;
                        // The numeric MatchType is cast to Keyword.MATCH_TYPE and its enum name is
                        // passed to the translation helper.
                        allBaseData[key2][5] = CLFunction.TransAGMatchType(((Keyword.MATCH_TYPE)descArray[i].MatchType).ToString());
                        allBaseData[key2][6] = descArray[i].Uname;
                    }

                }
            }
        }

        /// <summary>
        /// Formats a timestamp for a grid cell. MinValue, used for unset times, shows as "-"; in
        /// this custom format the "/" is replaced by the current culture's date separator.
        /// </summary>
        private string getTimeDiff(DateTime date)
        {

            if (date == DateTime.MinValue) return "-";

            return date.ToString("yyyy/MM/dd HH:mm:ss");
        }

        /// <summary>
        /// Moves startTime back by the window of trackingEvtTimeLevel, counted from its midnight:
        /// "0" goes back 6 days (7 days including the start day), "1" 13 days, "2" to "5" one, two
        /// and six months and one year, each plus one day. Any other level leaves both values
        /// unchanged.
        /// </summary>
        private void getTime(ref DateTime startTime,ref DateTime endTime)
        {
            switch (trackingEvtTimeLevel)
            {
                case "0":
                    startTime = startTime.Date.AddDays(-6);
                    endTime = startTime.Date;
                    break;

                case "1":
                    startTime = startTime.Date.AddDays(-13);
                    endTime = startTime.Date;
                    break;

                case "2":
                    startTime = startTime.Date.AddMonths(-1).AddDays(1);
                    endTime = startTime.Date;
                    break;

                case "3":
                    startTime = startTime.Date.AddMonths(-2).AddDays(1);
                    endTime = startTime.Date;
                    break;
                
                case "4":
                    startTime = startTime.Date.AddMonths(-6).AddDays(1);
                    endTime = startTime.Date;
                    break;

                case "5":
                    startTime = startTime.Date.AddYears(-1).AddDays(1);
                    endTime = startTime.Date;
                    break;


            }
        }
    }
}
