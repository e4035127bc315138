/*
 * Downloads a tab-separated tracking-event report and loads it into the local SQLite tracking
 * database. DownLoadReport passes the download to ReportDownloadFileManager and pauses the
 * background process manager while it runs. AddTrackingEventDataToDB then works in a fixed order.
 * It deletes the rows already stored under the download's ckey, parses "<FileName>.csv" into one
 * event per data line, and writes the events and their click routes in two batched transactions.
 * Last, it sets the download info row to status 2. Each database helper opens and closes its own
 * connection, and logs exceptions instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorraTor.Interface;
using System.ComponentModel;
using NorraTor.Entity;
using System.IO;
using System.Data.SQLite;
using NorraTor.DataController.Report.ReportDownloadFile;
using NorraTor.DataController.BackGroundPro;
using NorraTor.Common;
using NorraTor.Function;


namespace NorraTor.DataController.Report
{
    /// <summary>
    /// Report handler used through IAGReport. The header lookups it relies on (GetValue,
    /// BuildHeaderIndexMap, FormatArrayLength) are not declared here and come from
    /// ReportDownloadUtils. GetValue's -1 result is read everywhere as "column not in the header".
    /// </summary>
    public class BaseTransDetailReport : ReportDownloadUtils, IAGReport
    {
        /// <summary>
        /// Entry point for a queued download. It returns the file manager's success flag unchanged,
        /// and msg carries whatever message the manager writes back to the caller.
        /// </summary>
        public Boolean DownLoadReport(AGReportDownloadTask agTask, BindingList<AGReportDownloadTask> dataSourceList, ref String msg)
        {
            return GetTransDetailReportAsync(agTask, dataSourceList, ref msg);
        }

        /// <summary>
        /// Runs synchronously despite its name: it blocks until DoDownLoadReportFile returns, then
        /// returns that result. The condition dictionary starts empty and is passed by reference
        /// for the manager to fill, but nothing here reads it afterwards.
        /// </summary>
        private bool GetTransDetailReportAsync(AGReportDownloadTask curDownloadTask, BindingList<AGReportDownloadTask> dataSourceList, ref String msg)
        {
            // Background processing is switched off for the length of the download. It is switched
            // back on only after the manager call returns.
            BackGroundProManager.GetInstance().IsActive = false;
            Dictionary<String, List<String>> reportIdConditionDic = new Dictionary<String, List<String>>();

            // The task and the whole task list go to the manager, so it can act on the other
            // queued downloads as well as this one.
            bool result = ReportDownloadFileManager.GetInstance().DoDownLoadReportFile(curDownloadTask, dataSourceList, ref reportIdConditionDic, ref msg);

            // Restores the flag cleared before the download. This line is reached only when the
            // manager call returns normally.
            BackGroundProManager.GetInstance().IsActive = true;
            return result;
        }

        /// <summary>
        /// Imports one downloaded report file. The order of steps matters. Old rows for the ckey
        /// are removed first, so importing the same ckey twice replaces its rows instead of
        /// duplicating them. The status update comes last, after both insert batches have run. A
        /// null info object does nothing.
        /// </summary>
        public void AddTrackingEventDataToDB(AGDownLoadInfo downloadInfo)
        {
            if (downloadInfo == null)
            {
                return;
            }

            List<String> ckeyList = new List<string>();
            ckeyList.Add(downloadInfo.CKey);
            // Passing false clears only the event and route tables. The TrackingDownLoadInfoAsync
            // row for this ckey must survive, because UpdateDownLoadInfoStatusToDB updates it at
            // the end.
            DeleteOutdateDataInDB(ckeyList, false);

            // The file name is built by appending ".csv", for example FileName "report" becomes
            // "report.csv". A relative name is resolved against the process's current directory by
            // File.Exists and StreamReader.
            String fileName = downloadInfo.FileName + ".csv";
            // Comes back null when the file does not exist, when it has only a header line, or
            // when reading throws. The insert step then does nothing.
            Dictionary<int, AGTrackingEvt> reportDataDic = GetReportDataDic(fileName);

            AddTrackingEventReportDataDicToDB(reportDataDic, downloadInfo.CKey);

            // Status 2 is written whatever happened above. It is also set when the file was
            // missing or no rows were inserted, because the helpers log their failures rather than
            // report them.
            downloadInfo.Status = 2;
            UpdateDownLoadInfoStatusToDB(downloadInfo);
            GC.Collect();
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal. For example,
        /// a'b becomes a''b. A null input stays null, and string concatenation then turns it into
        /// an empty literal ''.
        /// </summary>
        private static String EscapeSqlValue(String value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Deletes all rows whose ckey matches any entry in the list. Info rows are deleted only
        /// when ifDeleteInfoData is true. A null or empty list returns before the database is
        /// opened.
        /// </summary>
        private void DeleteOutdateDataInDB(List<String> deleteCkeyList, Boolean ifDeleteInfoData)
        {
            if (deleteCkeyList == null || deleteCkeyList.Count == 0)
            {
                return;
            }

            NorraTor.SQLite.SQLite db = new NorraTor.SQLite.SQLite();
            db.OpenDB(Const.DB_AGTRACKINGDATA, Const.DB_PASSWORD);

            try
            {
                // Builds an OR chain with no trailing "or". For example, the keys {"a", "b"} give:
                // ckey = 'a' or ckey = 'b'. A single key gives a single comparison.
                String whereClause = String.Empty;
                for (Int32 i = 0; i < deleteCkeyList.Count; i++)
                {
                    if (i == deleteCkeyList.Count-1)
                    {
                        whereClause += "ckey = '" + EscapeSqlValue(deleteCkeyList[i]) + "'";
                    }
                    else
                    {
                        whereClause += "ckey = '" + EscapeSqlValue(deleteCkeyList[i]) + "' or ";
                    }
                }

                String sql = String.Empty;
                // Only callers that want the whole download gone pass true. The import path passes
                // false so its status row can still be updated.
                if (ifDeleteInfoData)
                {
                    sql = String.Format("DELETE FROM TrackingDownLoadInfoAsync WHERE {0}", whereClause);
                    db.ExecuteNonQuery(sql);
                }

                // Events are deleted before routes. Both statements share one try block, so an
                // exception in an earlier delete skips the later ones and is only logged.
                sql = String.Format("DELETE FROM TrackingEventAsync WHERE {0}", whereClause);
                db.ExecuteNonQuery(sql);

                sql = String.Format("DELETE FROM TrackingEventRouteAsync WHERE {0}", whereClause);
                db.ExecuteNonQuery(sql);
            }
            catch (Exception e)
            {
                CLLog.Error("DeleteTrackingDataInDB() : ", e);
            }
            finally
            {
                // Closing happens in finally, so the connection is released on success and after a
                // logged failure alike.
                db.CloseDB(Const.DB_AGTRACKINGDATA, Const.DB_PASSWORD);
            }
        }

        /// <summary>
        /// Writes downloadInfo.Status into the info row matching its ckey. A null argument returns
        /// before the database is opened, and failures are logged, not thrown.
        /// </summary>
        private void UpdateDownLoadInfoStatusToDB(AGDownLoadInfo downloadInfo)
        {
            if (downloadInfo == null)
            {
                return;
            }

            NorraTor.SQLite.SQLite db = new NorraTor.SQLite.SQLite();
            db.OpenDB(Const.DB_AGTRACKINGDATA, Const.DB_PASSWORD);

            try
            {
                // Status is inserted as a bare number and ckey as a quoted, quote-doubled literal.
                // If no row has that ckey, the UPDATE simply changes nothing.
                db.ExecuteNonQuery(String.Format("UPDATE TrackingDownLoadInfoAsync SET status={0} WHERE ckey='{1}'",
                    downloadInfo.Status, EscapeSqlValue(downloadInfo.CKey)));
            }
            catch (Exception e)
            {
                CLLog.Error("UpdateDownLoadInfoStatusToDB() : ", e);
            }
            finally
            {
                db.CloseDB(Const.DB_AGTRACKINGDATA, Const.DB_PASSWORD);
            }
        }

        /// <summary>
        /// Flattens the parsed events into two lists, one of events and one of all their click
        /// routes, then hands each list to its own insert helper. A null or empty dictionary, which
        /// is what a missing or header-only file produces, returns at once.
        /// </summary>
        private void AddTrackingEventReportDataDicToDB(Dictionary<int, AGTrackingEvt> reportDataDic, String ckey )
        {
            if (reportDataDic == null || reportDataDic.Count == 0)
            {
                return;
            }

            List<AGTrackingEvt> trackingEvtDataList = new List<AGTrackingEvt>();
            List<ClickLevel> trackingEvtRouteDataList = new List<ClickLevel>();
            AGTrackingEvt agTrackingEvt;
            foreach (int key in reportDataDic.Keys)
            {
                agTrackingEvt = reportDataDic[key];
                trackingEvtDataList.Add(agTrackingEvt);
                // ClickLevelList must not be null here. Events built by GetReportDataDic always
                // carry a one-element list, so each event contributes exactly one ClickLevel.
                trackingEvtRouteDataList.AddRange(agTrackingEvt.ClickLevelList);
            }

            // Events are written before routes, each on its own connection and in its own
            // transaction. A failure in one batch is logged inside that helper and does not stop
            // or undo the other.
            AddTrackingEventDataToDB(trackingEvtDataList, ckey);
            AddTrackingEventRouteDataToDB(trackingEvtRouteDataList, ckey);

            trackingEvtDataList = null;
            trackingEvtRouteDataList = null;
        }

        /// <summary>
        /// Builds one parameterised INSERT per event and runs them all in a single db.Transaction
        /// call. The statement list and the parameter list are filled in step, so entry k of each
        /// belongs to the same event.
        /// </summary>
        private void AddTrackingEventDataToDB(List<AGTrackingEvt> trackingEvtDataList, String ckey)
        {
            if (trackingEvtDataList == null || trackingEvtDataList.Count == 0)
            {
                return;
            }

            NorraTor.SQLite.SQLite db = new NorraTor.SQLite.SQLite();
            db.OpenDB(Const.DB_AGTRACKINGDATA, Const.DB_PASSWORD);

            try
            {
                List<String> sqlList = new List<string>();
                List<SQLiteParameter[]> paramList = new List<SQLiteParameter[]>();

                DateTime evtDateTime;
                String rkey;
                int cid;
                int accid;
                String accName;
                String des1;
                String des2;
                String des3;
                int eventid;
                DateTime indateTime;
                String evtp1;
                String evtp2;
                String evtp3;
                String evtp4;
                String inURL;
                int matchType;
                double orev;
                double rev1;
                double rev2;
                double rev3;
                double rev4;
                double rev5;
                double rev6;
                double rev7;
                double rev8;
                double rev9;
                double rev10;
                double rev11;
                double rev12;
                String param;
                String refURL;
                String refWebsite;
                int region1;
                int region2;
                int region3;
                String searchWord;
                String tid;
                int uid;
                String uname;
                String userid;
                String userip;
                String src3;
                String channel;
                String media;

                String sql;
                SQLiteParameter[] param1;

                // Values are first copied into locals and then wrapped in parameters. Only the REV
                // handling changes anything on the way.
                foreach (AGTrackingEvt data in trackingEvtDataList)
                {
                    evtDateTime = data.EvtDateTime;
                    rkey = data.Rkey;
                    // The cid column always takes the logged-in account's UserCID, which is the
                    // same for every row, rather than the Cid parsed from the file.
                    cid = UserInfoHelper.GetInstance().Account.UserCID;
                    accid = data.Accid;
                    accName = data.AccName;
                    des1 = data.Des1;
                    des2 = data.Des2;
                    des3 = data.Des3;
                    eventid = data.EvenTid;
                    indateTime = data.IndateTime;
                    evtp1 = data.Evtp1;
                    evtp2 = data.Evtp2;
                    evtp3 = data.Evtp3;
                    evtp4 = data.Evtp4;
                    inURL = data.InURL;
                    matchType = data.MatchType;
                    orev = data.Orev;

                    // Each rev defaults to -1 before REV is checked. An event whose REV is null
                    // therefore stores NULL in all twelve rev columns.
                    rev1 = -1;
                    rev2 = -1;
                    rev3 = -1;
                    rev4 = -1;
                    rev5 = -1;
                    rev6 = -1;
                    rev7 = -1;
                    rev8 = -1;
                    rev9 = -1;
                    rev10 = -1;
                    rev11 = -1;
                    rev12 = -1;
                    // REV must hold at least twelve values, or indexing throws and the whole batch
                    // is abandoned in the catch. Arrays built by GetReportDataDic always have
                    // exactly twelve.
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
                    param = data.Param;
                    refURL = data.RefURL;
                    refWebsite = data.RefWebsite;
                    region1 = data.Region1;
                    region2 = data.Region2;
                    region3 = data.Region3;
                    searchWord = data.SearchWord;
                    tid = data.Tid;
                    uid = data.Uid;
                    uname = data.Uname;
                    userid = data.UserId;
                    userip = data.UserIp;
                    src3 = data.Src3;

                    channel = data.Channel;
                    media = data.Media;
                    // The text is identical for every row. The first column receives a literal
                    // NULL, followed by 45 named placeholders in column order.
                    sql = "INSERT INTO TrackingEventAsync " +
                        "VALUES (null,@ckey,@rkey,@cid,@accid,@accname,@des1,@des2,@des3,@eventid,@evtdatetime,@indatetime,@evtp1,@evtp2,@evtp3,@evtp4,@inurl,@matchType,@orev,@rev1,@rev2,@rev3,@rev4,@rev5,@rev6,@rev7,@rev8,@rev9,@rev10,@rev11,@rev12,@param,@refurl,@refwebsite,@region1,@region2,@region3,@searchword,@tid,@uid,@uname,@userid,@userip,@src3,@channel,@media)";
                    sqlList.Add(sql);

                    // The array size has to match the 45 placeholders. Names are given without the
                    // @ prefix and bind to the placeholders by name.
                    param1 = new SQLiteParameter[45];
                    param1[0] = new SQLiteParameter("ckey", ckey);
                    param1[1] = new SQLiteParameter("rkey", rkey);
                    param1[2] = new SQLiteParameter("cid", cid);
                    param1[3] = new SQLiteParameter("accid", accid);
                    param1[4] = new SQLiteParameter("accname", accName);
                    param1[5] = new SQLiteParameter("des1", des1);
                    param1[6] = new SQLiteParameter("des2", des2);
                    param1[7] = new SQLiteParameter("des3", des3);
                    param1[8] = new SQLiteParameter("eventid", eventid);
                    // Dates are stored as text in the sortable "s" pattern, yyyy-MM-ddTHH:mm:ss,
                    // with no fractional seconds or offset.
                    param1[9] = new SQLiteParameter("evtdatetime", evtDateTime.ToString("s"));
                    param1[10] = new SQLiteParameter("indatetime", indateTime.ToString("s"));
                    param1[11] = new SQLiteParameter("evtp1", evtp1);
                    param1[12] = new SQLiteParameter("evtp2", evtp2);
                    param1[13] = new SQLiteParameter("evtp3", evtp3);
                    param1[14] = new SQLiteParameter("evtp4", evtp4);
                    param1[15] = new SQLiteParameter("inurl", inURL);
                    param1[16] = new SQLiteParameter("matchType", matchType);
                    param1[17] = new SQLiteParameter("orev", orev);
                    // Any negative rev becomes SQL NULL, while zero and positive values are kept.
                    // For example, a file with no rev3 column gives -1 and stores NULL, but an
                    // empty or unparseable rev3 cell gives TryParse's 0 and stores 0. orev gets no
                    // such mapping, so its -1 is stored as -1.
                    if (rev1 < 0)
                    {
                        param1[18] = new SQLiteParameter("rev1", null);
                    }
                    else
                    {
                        param1[18] = new SQLiteParameter("rev1", rev1);
                    }

                    if (rev2 < 0)
                    {
                        param1[19] = new SQLiteParameter("rev2", null);
                    }
                    else
                    {
                        param1[19] = new SQLiteParameter("rev2", rev2);
                    }
                    if (rev3 < 0)
                    {
                        param1[20] = new SQLiteParameter("rev3", null);
                    }
                    else
                    {
                        param1[20] = new SQLiteParameter("rev3", rev3);
                    }
                    if (rev4 < 0)
                    {
                        param1[21] = new SQLiteParameter("rev4", null);
                    }
                    else
                    {
                        param1[21] = new SQLiteParameter("rev4", rev4);
                    }
                    if (rev5 < 0)
                    {
                        param1[22] = new SQLiteParameter("rev5", null);
                    }
                    else
                    {
                        param1[22] = new SQLiteParameter("rev5", rev5);
                    }
                    if (rev6 < 0)
                    {
                        param1[23] = new SQLiteParameter("rev6", null);
                    }
                    else
                    {
                        param1[23] = new SQLiteParameter("rev6", rev6);
                    }
                    if (rev7 < 0)
                    {
                        param1[24] = new SQLiteParameter("rev7", null);
                    }
                    else
                    {
                        param1[24] = new SQLiteParameter("rev7", rev7);
                    }
                    if (rev8 < 0)
                    {
                        param1[25] = new SQLiteParameter("rev8", null);
                    }
                    else
                    {
                        param1[25] = new SQLiteParameter("rev8", rev8);
                    }
                    if (rev9 < 0)
                    {
                        param1[26] = new SQLiteParameter("rev9", null);
                    }
                    else
                    {
                        param1[26] = new SQLiteParameter("rev9", rev9);
                    }
                    if (rev10 < 0)
                    {
                        param1[27] = new SQLiteParameter("rev10", null);
                    }
                    else
                    {
                        param1[27] = new SQLiteParameter("rev10", rev10);
                    }
                    if (rev11 < 0)
                    {
                        param1[28] = new SQLiteParameter("rev11", null);
                    }
                    else
                    {
                        param1[28] = new SQLiteParameter("rev11", rev11);
                    }
                    if (rev12 < 0)
                    {
                        param1[29] = new SQLiteParameter("rev12", null);
                    }
                    else
                    {
                        param1[29] = new SQLiteParameter("rev12", rev12);
                    }
                    // These string fields are bound as they came from the parser. A column missing
                    // from the file header arrives here as null.
                    param1[30] = new SQLiteParameter("param", param);
                    param1[31] = new SQLiteParameter("refurl", refURL);
                    param1[32] = new SQLiteParameter("refwebsite", refWebsite);
                    param1[33] = new SQLiteParameter("region1", region1);
                    param1[34] = new SQLiteParameter("region2", region2);
                    param1[35] = new SQLiteParameter("region3", region3);
                    param1[36] = new SQLiteParameter("searchword", searchWord);
                    param1[37] = new SQLiteParameter("tid", tid);
                    param1[38] = new SQLiteParameter("uid", uid);
                    param1[39] = new SQLiteParameter("uname", uname);
                    param1[40] = new SQLiteParameter("userid", userid);
                    param1[41] = new SQLiteParameter("userip", userip);
                    param1[42] = new SQLiteParameter("src3", src3);
                    param1[43] = new SQLiteParameter("channel", channel);
                    param1[44] = new SQLiteParameter("media", media);
                    paramList.Add(param1);
                }

                // Every event is written in one call, so the batch is meant to succeed or fail as
                // a unit. Any exception is logged by the catch below.
                db.Transaction(sqlList.ToArray(), paramList.ToArray());
                sqlList = null;
                paramList = null;

            }
            catch (Exception e)
            {
                CLLog.Error("AddTrackingEventDataToDB(): ", e);
            }
            finally
            {
                db.CloseDB(Const.DB_AGTRACKINGDATA, Const.DB_PASSWORD);
                GC.Collect();
            }
        }

        /// <summary>
        /// Writes one TrackingEventRouteAsync row per LevelClick, across all ClickLevel entries, in
        /// a single transaction. The row count is the total number of levels, not the number of
        /// events.
        /// </summary>
        private void AddTrackingEventRouteDataToDB(List<ClickLevel> trackingEvtRouteDataList, String ckey)
        {

            if (trackingEvtRouteDataList == null || trackingEvtRouteDataList.Count == 0)
            {
                return;
            }

            NorraTor.SQLite.SQLite db = new NorraTor.SQLite.SQLite();
            db.OpenDB(Const.DB_AGTRACKINGDATA, Const.DB_PASSWORD);

            try
            {
                List<String> sqlList = new List<string>();
                List<SQLiteParameter[]> paramList = new List<SQLiteParameter[]>();

                String rkey;
                int cid;
                int accid;
                String accName;
                String des1;
                String des2;
                String des3;
                int ideaId;
                DateTime indateTime;
                int level;
                int matchType;
                String refURL;
                String searchWord;
                int uid;
                String uname;
                String src3;
                String channel;
                String media;

                String sql;
                SQLiteParameter[] param1;

                foreach (ClickLevel data in trackingEvtRouteDataList)
                {
                    rkey = data.Rkey;
                    // Rows are built only when ckey is non-null and non-empty. Otherwise every
                    // route is skipped and the transaction receives empty arrays.
                    if (string.IsNullOrEmpty(ckey))
                        continue;
                    // As with events, cid comes from the logged-in account, not from the route
                    // data.
                    cid = NorraTor.Common.UserInfoHelper.GetInstance().Account.UserCID;
                    // A ClickLevel from GetClickLevelData holds zero to four levels, so one event
                    // yields zero to four route rows.
                    foreach (LevelClick levelClickClick in data.LevelClickList)
                    {
                        accid = levelClickClick.Accid;
                        accName = levelClickClick.AccName;
                        des1 = levelClickClick.Des1;
                        des2 = levelClickClick.Des2;
                        des3 = levelClickClick.Des3;
                        ideaId = levelClickClick.IdeaId;
                        indateTime = levelClickClick.IndateTime;
                        level = levelClickClick.Level;
                        matchType = levelClickClick.MatchType;
                        refURL = levelClickClick.RefURL;
                        searchWord = levelClickClick.SearchWord;
                        uid = levelClickClick.Uid;
                        uname = levelClickClick.Uname;
                        src3 = levelClickClick.Src3;
                        channel = levelClickClick.Channel;
                        media = levelClickClick.Media;


                        // The first column receives NULL, followed by 19 named placeholders. Their
                        // order must match the column order of TrackingEventRouteAsync.
                        sql = "INSERT INTO TrackingEventRouteAsync " +
                                                "VALUES (null,@ckey,@rkey,@cid,@accid,@accname,@des1,@des2,@des3,@ideaid,@indatetime,@level,@matchtype,@refurl,@searchword,@uid,@uname,@src3,@channel,@media)";
                        sqlList.Add(sql);

                        // The array size has to match the 19 placeholders. Parameter names such as
                        // "ideaid" and "matchtype" must match the placeholder spelling in the SQL
                        // text.
                        param1 = new SQLiteParameter[19];
                        param1[0] = new SQLiteParameter("ckey", ckey);
                        param1[1] = new SQLiteParameter("rkey", rkey);
                        param1[2] = new SQLiteParameter("cid", cid);
                        param1[3] = new SQLiteParameter("accid", accid);
                        param1[4] = new SQLiteParameter("accname", accName);
                        param1[5] = new SQLiteParameter("des1", des1);
                        param1[6] = new SQLiteParameter("des2", des2);
                        param1[7] = new SQLiteParameter("des3", des3);
                        param1[8] = new SQLiteParameter("ideaid", ideaId);
                        param1[9] = new SQLiteParameter("indatetime", indateTime.ToString("s"));
                        param1[10] = new SQLiteParameter("level", level);
                        param1[11] = new SQLiteParameter("matchtype", matchType);
                        param1[12] = new SQLiteParameter("refurl", refURL);
                        param1[13] = new SQLiteParameter("searchword", searchWord);
                        param1[14] = new SQLiteParameter("uid", uid);
                        param1[15] = new SQLiteParameter("uname", uname);
                        param1[16] = new SQLiteParameter("src3", src3);
                        param1[17] = new SQLiteParameter("channel", channel);
                        param1[18] = new SQLiteParameter("media", media);
                        paramList.Add(param1);
                    }
                }

                // All route rows for the import go through one transaction call, paired by
                // position with their statements.
                db.Transaction(sqlList.ToArray(), paramList.ToArray());
                sqlList = null;
                paramList = null;
            }
            catch (Exception e)
            {
                CLLog.Error("AddTrackingEventRouteDataToDB() : ", e);
            }
            finally
            {
                db.CloseDB(Const.DB_AGTRACKINGDATA, Const.DB_PASSWORD);
                GC.Collect();
            }
        }

        /// <summary>
        /// Parses the tab-separated file into events keyed by their line number. The first line is
        /// the header. Fields are found by column name, not by position, so the columns may come in
        /// any order and may be missing. Returns null for a missing file, for a header-only file,
        /// or after any exception.
        /// </summary>
        private Dictionary<int, AGTrackingEvt> GetReportDataDic(String fileName)
        {
            if (!System.IO.File.Exists(fileName))
            {
                return null;
            }

            Dictionary<int, AGTrackingEvt> reportDataDic = null;
            try
            {
                // The file is decoded as GB2312. The using block disposes the reader even when
                // parsing throws.
                StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding("GB2312"));
                using (sr)
                {
                    Int32 lineCount = 0;
                    Int32 headCount = 0;
                    String lineString = String.Empty;
                    String[] headArr;
                    String[] dataArr;

                    AGTrackingEvt agTrackingEvt = null;
                    Dictionary<String, int> headerDic = null;
                    while ((lineString = sr.ReadLine()) != null)
                    {
                        if (lineCount == 0)
                        {
                            headArr = lineString.Split('\t');
                            headCount = headArr.Length;
                            headerDic = BuildHeaderIndexMap(headArr);

                            lineCount++;
                            continue;
                        }

                        // The dictionary is created only when a data line appears. That is why a
                        // header-only file returns null instead of an empty dictionary.
                        if (reportDataDic == null)
                        {
                            reportDataDic = new Dictionary<int, AGTrackingEvt>();
                        }

                        // Splitting is a plain tab split with no quoting. A tab inside a value
                        // therefore shifts every later field of that line.
                        dataArr = lineString.Split('\t');
                        // Each data row is passed through FormatArrayLength with the header's
                        // column count before any header index is applied to it.
                        dataArr = FormatArrayLength(dataArr, headCount);

                        // These temporaries are reused for every field. TryParse overwrites them
                        // on every call, including calls that fail.
                        Int32 index = -1;
                        Int32 intorTempSub = 0;
                        Double doubleTempSub = 0;
                        DateTime datetimeTempSub = DateTime.MinValue;

                        agTrackingEvt = new AGTrackingEvt();

                        // Numeric fields follow one rule. A missing column gives -1, while a
                        // present but empty or unparseable cell gives TryParse's 0. For example,
                        // an accid cell of "abc" becomes 0, not -1.
                        index = GetValue("cid", headerDic);
                        if (index != -1)
                        {
                            Int32.TryParse(dataArr[index], out intorTempSub);
                            agTrackingEvt.Cid = intorTempSub;
                        }
                        else
                        {
                            agTrackingEvt.Cid = -1;
                        }

                        index = GetValue("accid", headerDic);
                        if (index != -1)
                        {
                            Int32.TryParse(dataArr[index], out intorTempSub);
                            agTrackingEvt.Accid = intorTempSub;
                        }
                        else
                        {
                            agTrackingEvt.Accid = -1;
                        }

                        index = GetValue("accname", headerDic);
                        if (index != -1)
                        {
                            // Text fields keep the raw cell text, which may be empty. Only an
                            // absent column gives null.
                            agTrackingEvt.AccName = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.AccName = null;
                        }

                        index = GetValue("uid", headerDic);
                        if (index != -1)
                        {
                            Int32.TryParse(dataArr[index], out intorTempSub);
                            agTrackingEvt.Uid = intorTempSub;
                        }
                        else
                        {
                            agTrackingEvt.Uid = -1;
                        }

                        index = GetValue("uname", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.Uname = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.Uname = null;
                        }

                        // DateTime.TryParse uses the current culture. An absent column and an
                        // unparseable cell both give DateTime.MinValue.
                        index = GetValue("evtdatetime", headerDic);
                        if (index != -1)
                        {
                            DateTime.TryParse(dataArr[index], out datetimeTempSub);
                            agTrackingEvt.EvtDateTime = datetimeTempSub;
                        }
                        else
                        {
                            agTrackingEvt.EvtDateTime = DateTime.MinValue;
                        }

                        index = GetValue("indatetime", headerDic);
                        if (index != -1)
                        {
                            DateTime.TryParse(dataArr[index], out datetimeTempSub);
                            agTrackingEvt.IndateTime = datetimeTempSub;
                        }
                        else
                        {
                            agTrackingEvt.IndateTime = DateTime.MinValue;
                        }

                        index = GetValue("tid", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.Tid = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.Tid = null;
                        }

                        index = GetValue("src3", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.Src3 = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.Src3 = null;
                        }

                        index = GetValue("rkey", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.Rkey = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.Rkey = null;
                        }

                        index = GetValue("userid", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.UserId = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.UserId = null;
                        }

                        index = GetValue("userip", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.UserIp = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.UserIp = null;
                        }

                        index = GetValue("refurl", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.RefURL = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.RefURL = null;
                        }

                        index = GetValue("refwebsite", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.RefWebsite = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.RefWebsite = null;
                        }

                        index = GetValue("region1", headerDic);
                        if (index != -1)
                        {
                            Int32.TryParse(dataArr[index], out intorTempSub);
                            agTrackingEvt.Region1 = intorTempSub;
                        }
                        else
                        {
                            agTrackingEvt.Region1 = -1;
                        }

                        index = GetValue("region2", headerDic);
                        if (index != -1)
                        {
                            Int32.TryParse(dataArr[index], out intorTempSub);
                            agTrackingEvt.Region2 = intorTempSub;
                        }
                        else
                        {
                            agTrackingEvt.Region2 = -1;
                        }

                        index = GetValue("region3", headerDic);
                        if (index != -1)
                        {
                            Int32.TryParse(dataArr[index], out intorTempSub);
                            agTrackingEvt.Region3 = intorTempSub;
                        }
                        else
                        {
                            agTrackingEvt.Region3 = -1;
                        }

                        index = GetValue("eventid", headerDic);
                        if (index != -1)
                        {
                            Int32.TryParse(dataArr[index], out intorTempSub);
                            agTrackingEvt.EvenTid = intorTempSub;
                        }
                        else
                        {
                            agTrackingEvt.EvenTid = -1;
                        }

                        index = GetValue("param", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.Param = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.Param = null;
                        }

                        index = GetValue("evtp1", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.Evtp1 = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.Evtp1 = null;
                        }

                        index = GetValue("evtp2", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.Evtp2 = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.Evtp2 = null;
                        }

                        index = GetValue("evtp3", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.Evtp3 = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.Evtp3 = null;
                        }

                        index = GetValue("evtp4", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.Evtp4 = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.Evtp4 = null;
                        }

                        index = GetValue("inurl", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.InURL = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.InURL = null;
                        }

                        index = GetValue("des1", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.Des1 = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.Des1 = null;
                        }

                        index = GetValue("des2", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.Des2 = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.Des2 = null;
                        }

                        index = GetValue("des3", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.Des3 = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.Des3 = null;
                        }

                        index = GetValue("media", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.Media = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.Media = null;
                        }

                        index = GetValue("channel", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.Channel = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.Channel = null;
                        }

                        index = GetValue("matchtype", headerDic);
                        if (index != -1)
                        {
                            Int32.TryParse(dataArr[index], out intorTempSub);
                            agTrackingEvt.MatchType = intorTempSub;
                        }
                        else
                        {
                            agTrackingEvt.MatchType = -1;
                        }

                        index = GetValue("searchword", headerDic);
                        if (index != -1)
                        {
                            agTrackingEvt.SearchWord = dataArr[index];
                        }
                        else
                        {
                            agTrackingEvt.SearchWord = null;
                        }

                        // A missing orev column gives -1. The insert helper stores that -1
                        // unchanged, because only the rev1 to rev12 values are turned into NULL.
                        index = GetValue("orev", headerDic);
                        if (index != -1)
                        {
                            Double.TryParse(dataArr[index], out doubleTempSub);
                            agTrackingEvt.Orev = doubleTempSub;
                        }
                        else
                        {
                            agTrackingEvt.Orev = -1;
                        }

                        // Reads columns rev1 to rev12 into slots 0 to 11. For example, column
                        // "rev5" lands in tempArr[4], and a missing column leaves -1 in its slot.
                        double[] tempArr = new double[12];
                        for (int i = 1; i <= 12; i++)
                        {
                            index = GetValue("rev" + i, headerDic);
                            if (index != -1)
                            {
                                Double.TryParse(dataArr[index], out doubleTempSub);
                                tempArr[i - 1] = doubleTempSub;
                            }
                            else
                            {
                                tempArr[i - 1] = -1;
                            }
                        }

                        agTrackingEvt.REV = tempArr;

                        // Each event gets a one-element route list, built from the same row and
                        // header.
                        List<ClickLevel> levelClickList = new List<ClickLevel>();
                        levelClickList.Add(GetClickLevelData(dataArr, headerDic));

                        agTrackingEvt.ClickLevelList = levelClickList;
                        if (!reportDataDic.ContainsKey(lineCount))
                        {
                            reportDataDic.Add(lineCount, agTrackingEvt);
                        }
                        lineCount++;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as an index outside the row, throws away everything parsed
                // so far and returns null.
                reportDataDic = null;
                CLLog.Error("GetReportDataDic() : ", e);
            }
            return reportDataDic;
        }

        /// <summary>
        /// Reads the route columns of one row into a ClickLevel. Level columns use the suffixes _2
        /// to _5, and reading stops at the first level without a usable indatetime.
        /// </summary>
        private ClickLevel GetClickLevelData(String[] dataArr, Dictionary<String, int> headerDic)
        {
            ClickLevel clickLevel = new ClickLevel();
            List<LevelClick> levelClickList = new List<LevelClick>();
            Int32 intTemp = 0;
            DateTime datetimeTemp = DateTime.MinValue;

            // The route carries the same rkey value as its event, taken from the same "rkey"
            // column.
            Int32 index = GetValue("rkey", headerDic);
            if (index != -1)
            {
                clickLevel.Rkey = dataArr[index];
            }
            else
            {
                clickLevel.Rkey = null;
            }

            // Visits suffixes 2, 3, 4 and 5, which gives at most four LevelClick entries per row.
            for (int i = 2; i <= 5; i++)
            {
                LevelClick levelClick = new LevelClick();

                index = GetValue("level_" + i, headerDic);
                if (index != -1)
                {
                    Int32.TryParse(dataArr[index], out intTemp);
                    levelClick.Level = intTemp;
                }
                else
                {
                    levelClick.Level = -1;
                }

                // Level fields use the same defaults as the event fields. A missing column gives
                // -1 or null, and an unparseable number gives 0.
                index = GetValue("accid_" + i, headerDic);
                if (index != -1)
                {
                    Int32.TryParse(dataArr[index], out intTemp);
                    levelClick.Accid = intTemp;
                }
                else
                {
                    levelClick.Accid = -1;
                }

                index = GetValue("accname_" + i, headerDic);
                if (index != -1)
                {
                    levelClick.AccName = dataArr[index];
                }
                else
                {
                    levelClick.AccName = null;
                }

                index = GetValue("uid_" + i, headerDic);
                if (index != -1)
                {
                    Int32.TryParse(dataArr[index], out intTemp);
                    levelClick.Uid = intTemp;
                }
                else
                {
                    levelClick.Uid = -1;
                }

                index = GetValue("uname_" + i, headerDic);
                if (index != -1)
                {
                    levelClick.Uname = dataArr[index];
                }
                else
                {
                    levelClick.Uname = null;
                }


                index = GetValue("indatetime_" + i, headerDic);
                if (index != -1)
                {
                    DateTime.TryParse(dataArr[index], out datetimeTemp);
                    levelClick.IndateTime = datetimeTemp;
                }
                else
                {
                    levelClick.IndateTime = DateTime.MinValue;
                }

                // A level whose indatetime is missing or unparseable ends the loop and is not
                // added. Later levels are not read either. For example, if indatetime_2 and
                // indatetime_3 parse but indatetime_4 is empty, the list holds levels 2 and 3
                // only.
                if (levelClick.IndateTime == DateTime.MinValue)
                {
                    break;
                }

                // Two header spellings are accepted for des1: "des1 _" + i and "des1_" + i. When
                // both are present, "des1_" + i wins because it is checked second.
                index = -1;
                if (GetValue("des1 _" + i, headerDic) != -1)
                {
                    index = GetValue("des1 _" + i, headerDic);
                }

                if (GetValue("des1_" + i, headerDic) != -1)
                {
                    index = GetValue("des1_" + i, headerDic);
                }

                if (index != -1)
                {
                    levelClick.Des1 = dataArr[index];
                }
                else
                {
                    levelClick.Des1 = null;
                }

                index = GetValue("des2_" + i, headerDic);
                if (index != -1)
                {
                    levelClick.Des2 = dataArr[index];
                }
                else
                {
                    levelClick.Des2 = null;
                }

                index = GetValue("des3_" + i, headerDic);
                if (index != -1)
                {
                    levelClick.Des3 = dataArr[index];
                }
                else
                {
                    levelClick.Des3 = null;
                }

                index = GetValue("media_" + i, headerDic);
                if (index != -1)
                {
                    levelClick.Media = dataArr[index];
                }
                else
                {
                    levelClick.Media = null;
                }

                index = GetValue("channel_" + i, headerDic);
                if (index != -1)
                {
                    levelClick.Channel = dataArr[index];
                }
                else
                {
                    levelClick.Channel = null;
                }

                index = GetValue("matchtype_" + i, headerDic);
                if (index != -1)
                {
                    Int32.TryParse(dataArr[index], out intTemp);
                    levelClick.MatchType = intTemp;
                }
                else
                {
                    levelClick.MatchType = -1;
                }

                index = GetValue("refurl_" + i, headerDic);
                if (index != -1)
                {
                    levelClick.RefURL = dataArr[index];
                }
                else
                {
                    levelClick.RefURL = null;
                }

                // The header name is "seachword_" + i, as written. The event-level column is
                // "searchword", so the two lookups use different names.
                index = GetValue("seachword_" + i, headerDic);
                if (index != -1)
                {
                    levelClick.SearchWord = dataArr[index];
                }
                else
                {
                    levelClick.SearchWord = null;
                }

                index = GetValue("src3_" + i, headerDic);
                if (index != -1)
                {
                    levelClick.Src3 = dataArr[index];
                }
                else
                {
                    levelClick.Src3 = null;
                }

                index = GetValue("ideaid_" + i, headerDic);
                if (index != -1)
                {
                    Int32.TryParse(dataArr[index], out intTemp);
                    levelClick.IdeaId = intTemp;
                }
                else
                {
                    levelClick.IdeaId = -1;
                }
                // Only levels that passed the indatetime check reach this line. The list order
                // therefore follows the suffixes, 2 before 3 and so on.
                levelClickList.Add(levelClick);
            }

            // The returned list may be empty when indatetime_2 is missing or unparseable. The
            // route insert then writes no rows for that event.
            clickLevel.LevelClickList = levelClickList;
            return clickLevel;
        }
    }
}
