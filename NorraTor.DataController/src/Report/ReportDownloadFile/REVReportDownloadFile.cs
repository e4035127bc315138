/*
 * Downloads REV tracking reports for a set of accounts and days, deciding for each account-day
 * whether to fetch fresh data from the server or reuse what is already stored locally in SQLite,
 * and renders the result into the report output folder. GetAllJobId compares server update times
 * with the TrackingREVDownLoadInfo records, merges the days that need fetching into ranges of up
 * to seven days, and submits one server job per range. PrepareDownload then records those jobs,
 * removes superseded rows, creates the per-month tables and renders the reusable data. Download
 * polls the jobs and fetches, unzips and renders each one as it finishes. The calls share instance
 * state: destReportName is set by GetAllJobId and read by every rendering step, and the
 * dictionaries that GetAllJobId fills through ref parameters are passed into the later two calls;
 * every account-day is keyed as accid_yyyyMMdd, and month groupings use the yyyyMM suffix that
 * also names the monthly tables.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NorraTor.RENTETIX;
using NorraTor.Common;
using NorraTor.Common.Config;
using NorraTor.DataController.BackGroundPro;
using NorraTor.DDL;
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.Interface;
using SQLite;

#endregion

namespace NorraTor.DataController.Report.ReportDownloadFile
{
    /// <summary>
    /// Implements IReportDownloadFile for REV tracking data. It relies on ReportDownloadUtils for
    /// job submission, status checks, file downloads, unzipping, progress reporting and per-day
    /// file parsing, and it keeps in its fields the SQL templates and file names that its methods
    /// hand to each other.
    /// </summary>
    internal class REVReportDownloadFile : ReportDownloadUtils, IReportDownloadFile
    {
        private string path = Application.StartupPath + "\\BaiduReport\\";

        /// <summary>
        /// Create-table SQL template for the monthly TrackingREVReport tables, with {0} standing
        /// for the table name; it stays null until getCreateTableSql runs, which CreateDataTable
        /// does before building any table.
        /// </summary>
        private string sqlREVReport = null;
        /// <summary>
        /// Index definitions for the same table; each entry supplies a name template and an SQL
        /// template, both formatted with the table name.
        /// </summary>
        private List<AGDB> sqlREVReportIndex = null;
        /// <summary>
        /// Create-table SQL template for the monthly TrackingLevelInfo tables, filled by
        /// getCreateTableSql together with the field above.
        /// </summary>
        private string sqlLevelInfo = null;
        /// <summary>
        /// Index definitions for the level-info tables, formatted the same way as the REV report
        /// indexes.
        /// </summary>
        private List<AGDB> sqlLevelInfoIndex = null;
        private string rptFileName = null;
        /// <summary>
        /// Name, without extension, of the CSV in sourceFileName that the renderer reads;
        /// WriteDataFromDBToFile and WriteDataFromFileToFile overwrite it just before each render.
        /// </summary>
        private string sourceReportName = null;
        /// <summary>
        /// Output report name taken from the task in GetAllJobId; every render call reads it, so
        /// GetAllJobId has to run before PrepareDownload and Download on the same instance.
        /// </summary>
        private string destReportName = null;
        /// <summary>
        /// Working folder under the user's data path for downloaded job files, per-day zips and
        /// CSVs, and the temporary export; the renderer reads its source files from here.
        /// </summary>
        private string sourceFileName = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\AGReport\\";
        /// <summary>
        /// Folder under the user's data path that receives the rendered report; it is passed to the
        /// renderer as the destination.
        /// </summary>
        private string destFileName = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\BaiduReport\\";

        /// <summary>
        /// 查询所有作业及任务ID
        /// </summary>
        /// <param name="curDownloadTask"></param>
        /// <param name="failJobList"></param>
        /// <param name="downloadInfoDic"></param>
        /// <returns></returns>
        public Dictionary<int, AGReportDownloadTask> GetAllJobId(AGReportDownloadTask curDownloadTask, List<AGReportDownloadTask> failJobList, ref Dictionary<string, AGDownLoadInfo> downloadInfoDic, ref Dictionary<string, List<string>> historyInfoDic, ref Dictionary<string, List<string>> delInfoDic, ref Dictionary<string, AGDownLoadInfo> nonSaveToDBInfoDic, ref string msg,
            BindingList<AGReportDownloadTask> dataSourceList, ref List<string> deleteCkeyList, ref List<string> existCkeyList)
        {
            // A null task yields null rather than an empty map, so callers have to handle both.
            if (curDownloadTask == null) return null;
            destReportName = curDownloadTask.ReportName;
            Dictionary<Int32, AGReportDownloadTask> taskDic = new Dictionary<Int32, AGReportDownloadTask>();
            // The ref dictionaries are replaced with fresh instances so nothing from a previous
            // task carries over; GetNeededDownloadInfo replaces them once more and fills them.
            delInfoDic = new Dictionary<string, List<string>>();
            historyInfoDic = new Dictionary<string, List<string>>();
            downloadInfoDic = new Dictionary<string, AGDownLoadInfo>();
            nonSaveToDBInfoDic = new Dictionary<string, AGDownLoadInfo>();
            Dictionary<String, List<AGDownLoadInfo>> dowloadDic = new Dictionary<String, List<AGDownLoadInfo>>();
            List<DateTime> dateList = null;
            Dictionary<DateTime, DateTime> dateDic = null;
            List<string> tempList = new List<string>();

            // Decides which account-days to fetch, grouped by account name, and sorts every other
            // day into the delete, reuse-from-DB and reuse-from-file dictionaries that
            // PrepareDownload consumes.
            dowloadDic = GetNeededDownloadInfo(curDownloadTask, ref downloadInfoDic, ref historyInfoDic, ref delInfoDic, ref nonSaveToDBInfoDic, ref tempList, ref tempList);
            if (dowloadDic == null) return null;

            AGReportDownloadTask newDownloadTask = null;
            int jobId = -1;
            foreach (var accName in dowloadDic.Keys)
            {
                // Clearing the cancel flag makes the whole call return null, which discards any
                // jobs already submitted in this loop from the returned map.
                if (!BaseAGReportCommon.ContinueDownloadFlag) return null;
                // Each account's needed days are collapsed into ranges; for days 1, 2, 3 and 5
                // this yields 1→3 and 5→5, so two jobs are submitted instead of four.
                dateList = this.getDateList(dowloadDic[accName]);
                dateDic = this.getDownloadDate(dateList);
                foreach (var bDate in dateDic.Keys)
                {
                    if (!BaseAGReportCommon.ContinueDownloadFlag) return null;
                    // Submits one server job covering bDate through the end of its range and fills
                    // newDownloadTask with the task that describes it; a non-positive id means no
                    // job was created, and it is not tracked.
                    jobId = SubmitReportTaskToServer(curDownloadTask, accName, bDate, dateDic[bDate],failJobList, ref newDownloadTask, ref msg);
                    // If the server hands back an id already in the map, the first task stays and
                    // the later one is dropped.
                    if (jobId > 0 && !taskDic.ContainsKey(jobId))
                    {
                        taskDic.Add(jobId, newDownloadTask);
                    }
                }
            }
            // Maps each job id to the task describing its accounts and date range; the map is
            // empty when every day can be served locally.
            return taskDic;
        }

        /// <summary>
        /// 准备下载及写入本地文件
        /// </summary>
        /// <param name="curDownloadTask"></param>
        /// <param name="downloadInfoDic"></param>
        /// <param name="historyInfoDic"></param>
        /// <param name="delInfoDic"></param>
        /// <param name="headerDic"></param>
        /// <param name="nonSaveToDBInfoDic"></param>
        /// <param name="dataSourceList"></param>
        /// <returns></returns>
        public Boolean PrepareDownload(AGReportDownloadTask curDownloadTask, ref Dictionary<string, AGDownLoadInfo> downloadInfoDic, ref Dictionary<string, List<string>> historyInfoDic, ref Dictionary<string, List<string>> delInfoDic, ref Dictionary<string, Int32> headerDic, ref Dictionary<string, AGDownLoadInfo> nonSaveToDBInfoDic, ref List<string> deleteCkeyList, ref List<string> existCkeyList, ref Dictionary<Int32, List<String>> eidDic, ref Dictionary<Int32, String> transItemDic, ref String evtpHeader ,Dictionary<int, AGReportDownloadTask> jobsDic, BindingList<AGReportDownloadTask> dataSourceList)
        {
            // The value returned reflects only the last file-based entry rendered below; the
            // database-based rendering does not change it.
            Boolean isSuccess = true;
            // Inserts a status-0 TrackingREVDownLoadInfo row for every account-day of every
            // submitted job, using the ckeys created in GetNeededDownloadInfo; this has to come
            // before Download, which later updates those rows by ckey.
            AddDownLoadInfoToDB(jobsDic, downloadInfoDic);
            // Progress is set to 5 percent once the job records exist.
            SetDownloadProgress(curDownloadTask, dataSourceList, 5);

            CLLog.Info("GetAllJobId() --  End -- " + DateTime.Now);

            // Computes the increment added after each later unit of work, based on how many stored
            // entries will be reused and how many jobs will be fetched.
            progressStep = GetProgressStep(historyInfoDic, jobsDic);

            if (!BaseAGReportCommon.ContinueDownloadFlag) return false;

            // Removes superseded records and their monthly data rows before new data is written,
            // so a report day does not keep two stored versions.
            DeleteOutdateDataInDB(delInfoDic, deleteCkeyList, true);

            // Makes sure a monthly table pair exists for every month that a new download will
            // write into.
            CreateDataTable(downloadInfoDic);

            if (!BaseAGReportCommon.ContinueDownloadFlag) return false;

            // Renders every account-day whose data is already held in the monthly tables (status
            // 2) into one combined report.
            WriteDataFromDBToFile(curDownloadTask, dataSourceList, historyInfoDic, existCkeyList, eidDic, transItemDic);

            // Entries whose server data is unchanged but that were kept only as downloaded files
            // are rendered again from those files and queued for background processing, with no
            // new download.
            if (nonSaveToDBInfoDic != null && nonSaveToDBInfoDic.Count > 0)
            {
                foreach (var ckey in nonSaveToDBInfoDic.Keys)
                {
                    if (!BaseAGReportCommon.ContinueDownloadFlag) return false;
                    CLLog.Info(String.Format("WriteDataToFile() begins. cid:{0} accid:{1} reportDate:{2} ckey:{3}", nonSaveToDBInfoDic[ckey].Cid, nonSaveToDBInfoDic[ckey].Accid, nonSaveToDBInfoDic[ckey].RptDate, nonSaveToDBInfoDic[ckey].CKey));
                    // The result of each render is assigned to isSuccess and also decides whether
                    // the entry is queued.
                    if (isSuccess = this.WriteDataFromFileToFile(nonSaveToDBInfoDic[ckey], nonSaveToDBInfoDic[ckey].FileName + ".csv", curDownloadTask,ref headerDic, eidDic, transItemDic))
                    {
                        BackGroundProManager.GetInstance().AddWaitingTaskInfo(nonSaveToDBInfoDic[ckey]);
                        CLLog.Info(String.Format("WriteDataToFile() ends. cid:{0} accid:{1} reportDate:{2} ckey:{3}", nonSaveToDBInfoDic[ckey].Cid, nonSaveToDBInfoDic[ckey].Accid, nonSaveToDBInfoDic[ckey].RptDate, nonSaveToDBInfoDic[ckey].CKey));
                    }
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Returns the fileName column of the first record with this ckey, or null when the lookup
        /// throws; single quotes in the key are doubled before it is placed in the SQL text.
        /// </summary>
        private string GetLocalFileNameByCkey(String ckey){
            String sql = null;
            String fileName = null;
            SQLite.SQLite sqlite = new SQLite.SQLite();
            sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            try
            {
                sql = string.Format("SELECT * FROM TrackingREVDownLoadInfo WHERE ckey = '{0}'", EscapeSqlText(ckey));
                DataTable dt = sqlite.GetDataTable(sql);
                if (dt != null)
                {
                    fileName = dt.Rows[0]["fileName"].ToString();
                }
            }
            catch (Exception e)
            {
                CLLog.Error(e.Message, e);
            }
            finally
            {
                sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
            return fileName;
        }

      

        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="jobsDic"></param>
        /// <param name="failJobList"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public Boolean Download(Dictionary<Int32, AGReportDownloadTask> jobsDic, List<AGReportDownloadTask> failJobList, ref String msg, ref Dictionary<string, Int32> headerDic, ref Dictionary<Int32, List<String>> eidDic, ref Dictionary<Int32, String> transItemDic, AGReportDownloadTask curDownloadTask, ref Dictionary<string, AGDownLoadInfo> downloadInfoDic, ref Dictionary<string, List<string>> historyInfoDic, BindingList<AGReportDownloadTask> dataSourceList)
        {
            // With a null job map nothing is polled and the method reports success.
            Boolean isSuccess = true;
            if (jobsDic != null)
            {
                // downloadedNum counts finished jobs and is compared with allCount both to end the
                // loop and to produce the result.
                var downloadedNum = 0;
                var allCount = jobsDic.Keys.Count;
                if (allCount > 0)
                {
                    List<int> downloadedList = new List<int>();
                    // Polls until every job is fetched, a failure is recorded or the cancel flag
                    // is cleared; there is no time limit on waiting.
                    while (downloadedNum < allCount)
                    {
                        if (!BaseAGReportCommon.ContinueDownloadFlag) return false;
                        Boolean isExit = true;
                        CLLog.Debug("LoopJobStatus ---- " + DateTime.Now);
                        // A failure recorded anywhere, including one added by CheckJobStatus in an
                        // earlier pass, ends polling.
                        if (failJobList.Count > 0)
                        {
                            break;
                        }

                        foreach (int jobId in jobsDic.Keys)
                        {
                            if (!BaseAGReportCommon.ContinueDownloadFlag) return false;
                            // Jobs already fetched are skipped in later passes.
                            if (downloadedList.Contains(jobId)) continue;
                            // CheckJobStatus returns true once the server reports the job as
                            // finished; it may also add the task to failJobList and set msg.
                            if (CheckJobStatus(jobId, jobsDic[jobId], failJobList,ref msg))
                            {
                                // If a finished job cannot be downloaded, the pass stops here, and
                                // the failure check at the top of the loop then ends the wait.
                                if (!DownloadRptFile(jobsDic[jobId], jobId, downloadInfoDic, curDownloadTask, ref headerDic, eidDic, transItemDic))
                                {
                                    failJobList.Add(jobsDic[jobId]);
                                    msg = "下载失败原因：服务器下载失败";
                                    break;
                                }

                                // Files the job's account-days under their months in
                                // historyInfoDic as stored data.
                                AdjustHistoryInfo(jobsDic[jobId], downloadInfoDic, ref historyInfoDic);
                                downloadedList.Add(jobId);
                                downloadedNum++;
                                isExit = false;
                                // Progress advances by the precomputed step for each job fetched.
                                downloadProgress = downloadProgress + progressStep;
                                SetDownloadProgress(curDownloadTask, dataSourceList, downloadProgress);
                            }
                            if (failJobList.Count > 0)
                            {
                                break;
                            }
                        }

                        // isExit is still true when no job finished during this pass, so the loop
                        // waits two seconds before polling again; after a productive pass it polls
                        // again at once.
                        if (isExit)
                        {
                            Thread.Sleep(2000);
                        }

                    }
                }
                // Success requires every job to be fetched; an empty map counts as success, while
                // a failure, a break or an early stop leaves the count short.
                isSuccess = (downloadedNum == allCount);
            }
            return isSuccess;
        }

        /// <summary>
        /// 获取需要下载的数据，并按账户名分类ret
        /// </summary>
        /// <param name="curDownloadTask"></param>
        /// <param name="downloadInfoDic"></param>
        /// <param name="historyData"></param>
        /// <param name="delData"></param>
        /// <returns></returns>
        public Dictionary<String, List<AGDownLoadInfo>> GetNeededDownloadInfo(AGReportDownloadTask curDownloadTask, ref Dictionary<String, AGDownLoadInfo> downloadInfoDic, ref Dictionary<String, List<String>> historyData, ref Dictionary<String, List<String>> delData, ref Dictionary<string, AGDownLoadInfo> nonSaveToDBInfoDic, ref List<string> deleteCkeyList, ref List<string> existCkeyList)
        {
            // A null task yields null; otherwise the result maps account names to the new download
            // records that need a server job.
            if (curDownloadTask == null) return null;
            Dictionary<String, List<AGDownLoadInfo>> ret = new Dictionary<String, List<AGDownLoadInfo>>();
            downloadInfoDic = new Dictionary<string, AGDownLoadInfo>();
            historyData = new Dictionary<string, List<String>>();
            delData = new Dictionary<string, List<String>>();
            nonSaveToDBInfoDic = new Dictionary<string, AGDownLoadInfo>();
            try
            {
                // Pairs every account of the task with every day from StartDate through EndDate
                // inclusive.
                Dictionary<String, List<DateTime>> allAccNameAndDate = this.GetAllAccNameAndDate(curDownloadTask);
                // Server update times keyed accid_yyyyMMdd; days the server does not report are
                // simply absent from this map.
                Dictionary<String, AGUpdateTimeInfo> updateTimeInfoDic = this.GetUpdateTimeInfoFromServer(curDownloadTask, null);
                // Local download records keyed the same way, read from TrackingREVDownLoadInfo.
                Dictionary<String, AGDownLoadInfo> existUpdateTimeInfoDic = this.GetExistDownloadInfoFromDB(null);

                if (existUpdateTimeInfoDic != null)
                {
                    AGDownLoadInfo newDownloadInfo = null;
                    string key = null;
                    Int32 accId = -1;
                    List<string> ckeyList;
                    foreach (var accName in allAccNameAndDate.Keys)
                    {
                        if (!BaseAGReportCommon.ContinueDownloadFlag) return null;
                        foreach (DateTime rptDate in allAccNameAndDate[accName])
                        {
                            if (!BaseAGReportCommon.ContinueDownloadFlag) return null;
                            // The account id comes from the cache, and the key joins it with the
                            // day, so account 5 gives "5_" followed by the date as yyyyMMdd.
                            accId = RENTETIXCache.GetAccID(accName);
                            key = String.Format("{0}_{1}", accId, rptDate.ToString("yyyyMMdd"));
                            ckeyList = new List<string>();
                            // True means this account-day needs fetching; otherwise IsNeedDownLoad
                            // has already filed the existing ckey as history or as a file-only
                            // entry.
                            if (this.IsNeedDownLoad(curDownloadTask.HaveRouteData, key, updateTimeInfoDic, existUpdateTimeInfoDic,ref historyData, ref delData, ref nonSaveToDBInfoDic, ref ckeyList, ref ckeyList))
                            {
                                if (!ret.ContainsKey(accName))
                                {
                                    ret.Add(accName, new List<AGDownLoadInfo>());
                                }
                                newDownloadInfo = new AGDownLoadInfo();
                                newDownloadInfo.TaskType = 0;
                                // A day the server did not return is still downloaded, with the
                                // user's cid and no update time, so any later server update time
                                // is newer and fetches it again.
                                AGUpdateTimeInfo timeInfo = null;
                                updateTimeInfoDic.TryGetValue(key, out timeInfo);
                                newDownloadInfo.Cid = timeInfo != null ? timeInfo.Cid : UserInfoHelper.GetInstance().Account.UserCID;
                                newDownloadInfo.AccName = accName;
                                newDownloadInfo.Accid = accId;
                                newDownloadInfo.RptDate = rptDate;
                                newDownloadInfo.UpdateTime = timeInfo != null ? timeInfo.UpdateTime : DateTime.MinValue;
                                // A new GUID identifies the fresh record in
                                // TrackingREVDownLoadInfo and its rows in the monthly tables; any
                                // older ckey for the same day is already queued in delData.
                                newDownloadInfo.CKey = System.Guid.NewGuid().ToString();
                                newDownloadInfo.IsContainsRouteData = curDownloadTask.HaveRouteData;
                                ret[accName].Add(newDownloadInfo);
                                // If the same key comes up twice, the first record stays in
                                // downloadInfoDic, although both are added to ret.
                                if (!downloadInfoDic.ContainsKey(key))
                                {
                                    downloadInfoDic.Add(key, newDownloadInfo);
                                }
                                CLLog.Info("GetNeedUpdateData() --  accName -- " + accName + " -- rptDate --" + rptDate);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // On an error the method logs it and returns whatever was gathered up to that
                // point.
                CLLog.Error("GetNeedUpdateData() Error.", e);
            }
            return ret;
        }

        /// <summary>
        /// 从服务器获取UpdateTime和Ckey
        /// </summary>
        /// <param name="curDownloadTask"></param>
        /// <param name="dateList"></param>
        /// <returns></returns>
        public Dictionary<string, AGUpdateTimeInfo> GetUpdateTimeInfoFromServer(AGReportDownloadTask curDownloadTask, List<DateTime> dateList)
        {
            // The result maps accid_yyyyMMdd keys to the update times the server reports.
            Dictionary<string, AGUpdateTimeInfo> ret = new Dictionary<string, AGUpdateTimeInfo>();
            try
            {
                // A null task yields null; any other failure returns the map built so far,
                // possibly empty.
                if (curDownloadTask == null) return null;
                DataReader dr = new DataReader();
                List<AGUpdateTimeInfo> keyList = new List<AGUpdateTimeInfo>();
                int accid;
                // The request holds one entry per account per day, with both ends of the range
                // included; two accounts over three days send six entries.
                for (int i = 0; i < curDownloadTask.AccName.Count; i++)
                {
                    accid = RENTETIXCache.GetAccID(curDownloadTask.AccName[i]);
                    for (DateTime rptDate = curDownloadTask.StartDate; rptDate <= curDownloadTask.EndDate; rptDate = rptDate.AddDays(1))
                    {
                        AGUpdateTimeInfo info = new AGUpdateTimeInfo();
                        // Every entry carries the current user's cid.
                        info.Cid = UserInfoHelper.GetInstance().Account.UserCID;
                        info.Accid = accid;
                        info.RptDate = rptDate.Date;
                        keyList.Add(info);
                    }
                }

                // A single server call answers for all requested account-days at once.
                AGUpdateTimeInfo[] list = dr.GetUpdateTime(keyList.ToArray());

                String key = null;
                AGUpdateTimeInfo uptInfo = null;
                AGUpdateTimeInfo retUpdateInfo = null;
                foreach (AGUpdateTimeInfo item in list)
                {
                    uptInfo = item;
                    retUpdateInfo = new AGUpdateTimeInfo();
                    retUpdateInfo.Cid = uptInfo.Cid;
                    retUpdateInfo.Accid = uptInfo.Accid;
                    retUpdateInfo.RptDate = uptInfo.RptDate;
                    retUpdateInfo.UpdateTime = uptInfo.UpdateTime;
                    // Built in the same accid_yyyyMMdd form as the other lookups; when the server
                    // repeats a day, the first answer wins.
                    key = uptInfo.Accid + "_" + uptInfo.RptDate.ToString("yyyyMMdd");

                    if (!ret.ContainsKey(key))
                    {
                        ret.Add(key, retUpdateInfo);
                    }
                }
            }
            catch (Exception e)
            {
                // On an error the method logs it and returns what was collected, so any missing
                // days look to the caller as if the server had not reported them.
                CLLog.Error("getUpdateTime() : ", e);
            }
            return ret;
        }

        /// <summary>
        /// 从本地数据库获取UpdateTime和Ckey
        /// </summary>
        /// <param name="dateList"></param>
        /// <returns></returns>
        public Dictionary<String, AGDownLoadInfo> GetExistDownloadInfoFromDB(List<DateTime> dateList)
        {
            // Reads every stored download record regardless of account or date and keys each one
            // as accid_yyyyMMdd.
            Dictionary<String, AGDownLoadInfo> ret = new Dictionary<string, AGDownLoadInfo>();
            string sql = null;
            string key = null;
            DataTable dt = null;
            SQLite.SQLite sqlite = new SQLite.SQLite();
            // The connection is opened before the try block and closed in finally, whatever the
            // outcome.
            sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            try
            {
                sql = @"SELECT * FROM TrackingREVDownLoadInfo";
                dt = sqlite.GetDataTable(sql);
                if (dt != null)
                {
                    DateTime rptDate = DateTime.MinValue;
                    DateTime updateTime = DateTime.MinValue;
                    Int32 cid = -1;
                    Int32 accid = 0;
                    Int32 haveRouteData = 0;
                    Int32 status = 0;
                    AGDownLoadInfo downLoadInfo = null;
                    foreach (DataRow dr in dt.Rows)
                    {
                        // When parsing fails, TryParse sets the value to 0, or to
                        // DateTime.MinValue for dates, instead of keeping the initial values
                        // above.
                        Int32.TryParse(dr["cid"].ToString(), out cid);
                        Int32.TryParse(dr["accid"].ToString(), out accid);
                        Int32.TryParse(dr["haveRouteData"].ToString(), out haveRouteData);
                        Int32.TryParse(dr["status"].ToString(), out status);
                        DateTime.TryParse(dr["reportDate"].ToString(), out rptDate);
                        DateTime.TryParse(dr["updateTime"].ToString(), out updateTime);
                        key = accid + "_" + rptDate.ToString("yyyyMMdd");
                        downLoadInfo = new AGDownLoadInfo();
                        downLoadInfo.TaskType = 0;
                        downLoadInfo.Cid = cid;
                        downLoadInfo.Accid = accid;
                        // The account name is looked up from the id, so accounts unknown to the
                        // cache get whatever GetAccName returns for them.
                        downLoadInfo.AccName = RENTETIXCache.GetAccName(accid);
                        downLoadInfo.CKey = dr["ckey"].ToString();
                        downLoadInfo.RptDate = rptDate;
                        downLoadInfo.UpdateTime = updateTime;
                        // Route data is stored as an integer flag, where 1 means the stored copy
                        // includes it.
                        downLoadInfo.IsContainsRouteData = haveRouteData == 1;
                        downLoadInfo.Status = status;
                        downLoadInfo.FileName = dr["fileName"].ToString();

                        // When several records share an account-day, only the first row read is
                        // kept.
                        if (!ret.ContainsKey(key))
                        {
                            ret.Add(key, downLoadInfo);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // On an error the method logs it and returns the partial map; it never returns
                // null.
                CLLog.Error("GetExistDownloadInfoFromDB() :  ", e);
            }
            finally
            {
                sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
            return ret;
        }

        /// <summary>
        /// 判断数据是否需要更新
        /// </summary>
        /// <param name="key"></param>
        /// <param name="updateTimeInfoDic"></param>
        /// <param name="existDownloadInfoDic"></param>
        /// <param name="historyInfo">有效为最新的ckey,未被更新的ckey</param>
        /// <param name="delInfo">无效需更新的ckey</param>
        /// <param name="nonSaveToDBInfoDic">合格但没有存入数据库的Ckey</param>
        /// <returns></returns>
        public Boolean IsNeedDownLoad(Boolean haveRouteData,String key, Dictionary<String, AGUpdateTimeInfo> updateTimeInfoDic, Dictionary<String, AGDownLoadInfo> existDownloadInfoDic, ref Dictionary<String, List<String>> historyInfo, ref Dictionary<String, List<String>> delInfo, ref Dictionary<string, AGDownLoadInfo> nonSaveToDBInfoDic, ref List<string> deleteCkeyList, ref List<string> existCkeyList)
        {
            Boolean ret = false;
            String fix =string.Empty;
            // An account-day with no local record always needs downloading.
            if (existDownloadInfoDic.ContainsKey(key))
            {
                // The yyyyMM suffix of the stored day groups ckeys by the monthly table that holds
                // their data.
                fix = existDownloadInfoDic[key].RptDate.ToString("yyyyMM");
                // A record with no server entry is never marked for download here and falls
                // through to the history and file-only branches below.
                if (updateTimeInfoDic.ContainsKey(key))
                {
                    // Fetch again when the server's data is newer than the stored copy.
                    if (existDownloadInfoDic[key].UpdateTime < updateTimeInfoDic[key].UpdateTime)
                    {
                        ret = true;
                    }
                    else if (haveRouteData && !existDownloadInfoDic[key].IsContainsRouteData)
                    {
                        ret = true;
                    }
                    else if (existDownloadInfoDic[key].Status == 0 || (existDownloadInfoDic[key].Status == 1 && (String.IsNullOrEmpty(existDownloadInfoDic[key].FileName) || !File.Exists(existDownloadInfoDic[key].FileName))))
                    {
                        ret = true;
                    }
                }
                
                // The old ckey is queued for deletion from the record table and from that month's
                // data tables.
                if (ret)
                {
                    if (!delInfo.ContainsKey(fix))
                    {
                        delInfo.Add(fix, new List<String>());
                    }
                    delInfo[fix].Add(existDownloadInfoDic[key].CKey);
                }
                else if (existDownloadInfoDic[key].Status == 2)
                {
                    if (!historyInfo.ContainsKey(fix))
                    {
                        historyInfo.Add(fix, new List<String>());
                    }
                    historyInfo[fix].Add(existDownloadInfoDic[key].CKey);
                }
                else
                {
                    // Any other case, such as a status-1 record whose file still exists, is reused
                    // from its file by PrepareDownload.
                    if (!nonSaveToDBInfoDic.ContainsKey(key))
                    {
                        nonSaveToDBInfoDic.Add(key, existDownloadInfoDic[key]);
                    }
                }
            }
            else
            {
                // A day with no local record is always fetched, whatever the server reports.
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 删除本地数据库过时数据
        /// </summary>
        /// <param name="delDataDic"></param>
        /// <param name="deleteCkeyList"></param>
        /// <param name="ifDeleteInfoData"></param>
        /// <returns></returns>
        public Boolean DeleteOutdateDataInDB(Dictionary<String, List<String>> delDataDic, List<string> deleteCkeyList, Boolean ifDeleteInfoData)
        {
            // A null map means there is nothing to delete, which counts as success.
            if (delDataDic == null) return true;
            Boolean ret = true;
            SQLite.SQLite sqlite = new SQLite.SQLite();
            sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            List<string> sqlList = new List<string>();
            string ckeys = null;
            try
            {
                foreach (String key in delDataDic.Keys)
                {
                    // Builds an OR condition over the month's ckeys, for example (ckey = 'a' or
                    // ckey = 'b').
                    ckeys = this.GetCkeys(delDataDic[key]);
                    if (!string.IsNullOrEmpty(ckeys))
                    {
                        // Each month gets three deletes: the download records plus that month's
                        // REV report and level-info rows.
                        sqlList.Add("DELETE FROM TrackingREVDownLoadInfo WHERE " + ckeys);

                        sqlList.Add("DELETE FROM TrackingREVReport_" + key + " WHERE " + ckeys);

                        sqlList.Add("DELETE FROM TrackingLevelInfo_" + key + " WHERE " + ckeys);
                    }

                }
                // All statements for all months go to the database in a single Transaction call.
                sqlite.Transaction(sqlList.ToArray(), null);
                ret = true;
            }
            catch (Exception e)
            {
                CLLog.Error("DeleteTrackingREVDataFromDB() : ", e);
                // Failures are logged and reported as false; the connection is closed in every
                // case.
                ret = false;
            }
            finally
            {
                sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
            return ret;
        }

        /// <summary>
        /// 在下载任务提交后，将下载文件信息保存入库
        /// </summary>
        /// <param name="jobsDic"></param>
        /// <param name="downloadInfoDic"></param>
        public void AddDownLoadInfoToDB(Dictionary<int, AGReportDownloadTask> jobsDic, Dictionary<string, AGDownLoadInfo> downloadInfoDic)
        {
            // One connection serves the inserts for all jobs.
            SQLite.SQLite sqlite = new SQLite.SQLite();
            sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);

            // Each job gets one multi-row insert covering all of its account-days.
            foreach (Int32 jobId in jobsDic.Keys)
            {
                this.addTrackingREVDownLoadInfoDataToDB(sqlite, jobsDic[jobId], downloadInfoDic);
            }

            sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
        }

        /// <summary>
        /// 写入表头文件信息
        /// </summary>
        /// <param name="curDownloadTask"></param>
        /// <param name="evtpHeader"></param>
        public void WriteFileHeader(AGReportDownloadTask curDownloadTask,String evtpHeader)
        {
        }

        /// <summary>
        /// 将数据库数据写入对应文件
        /// </summary>
        /// <param name="curDownloadTask"></param>
        /// <param name="dataSourceList"></param>
        /// <param name="historyInfoDic"></param>
        /// <param name="existCkeyList"></param>
        public void WriteDataFromDBToFile(AGReportDownloadTask curDownloadTask, BindingList<AGReportDownloadTask> dataSourceList, Dictionary<String, List<String>> historyInfoDic, List<string> existCkeyList, Dictionary<Int32, List<String>> eidDic, Dictionary<Int32, String> transItemDic)
        {
            // Nothing is written once the download has been cancelled.
            if (!BaseAGReportCommon.ContinueDownloadFlag) return;
            try
            {
                
                // With no history entries, no file is created and nothing is rendered.
                if (historyInfoDic != null && historyInfoDic.Keys.Count > 0)
                {
                    DataTable dt = null;
                    AGDownLoadInfo downloadInfo = null;
                    String str = null;
                    String fileName = null;
                    // The temporary export is named after the user's id, followed by _DataFromDB.
                    sourceReportName = UserInfoHelper.GetInstance().Account.AuthHeader.UserID + "_DataFromDB";
                    TextWriter tw = null;
                    foreach (String key in historyInfoDic.Keys)
                    {
                        if (!BaseAGReportCommon.ContinueDownloadFlag) return;
                        foreach (String ckey in historyInfoDic[key])
                        {
                            if (!BaseAGReportCommon.ContinueDownloadFlag) return;
                            CLLog.Info("WriteKeywordDailyReportToFile() --" + ckey + " -- Start -- " + DateTime.Now);
                            // Reads the stored rows for this ckey from its month's table; when
                            // route data is requested, the level columns are added and filled.
                            dt = GetKeywordDailyReportDataFromDB(key, ckey, curDownloadTask.HaveRouteData);
                            if (dt != null)
                            {
                                // The ID column is dropped so it does not appear in the export.
                                if (dt.Columns.Contains("ID"))
                                {
                                    dt.Columns.Remove("ID");
                                }
                                // The file is created when the first table with data arrives, and
                                // its header comes from that table's columns, so later tables are
                                // written as though they share the same column order.
                                if (tw == null)
                                {
                                    // The file is overwritten rather than appended and is encoded
                                    // as GB2312.
                                    tw = new StreamWriter(sourceFileName + sourceReportName + ".csv", false, System.Text.Encoding.GetEncoding("GB2312"));
                                    foreach (DataColumn dc in dt.Columns)
                                    {
                                        // Each column name is followed by a tab, matching the tab
                                        // after every value written by WriteDataTableToFile.
                                        str = str + dc.ColumnName + "\t";
                                    }
                                    tw.WriteLine(str);
                                }
                                WriteDataTableToFile(tw, dt);
                            }
                            CLLog.Info("WriteKeywordDailyReportToFile() --" + ckey + " -- " + (dt != null ? dt.Rows.Count : 0) + " -- End -- " + DateTime.Now);
                            dt = null;
                            // Progress advances once for each ckey, even when it returns no data.
                            downloadProgress = downloadProgress + progressStep;
                            SetDownloadProgress(curDownloadTask, dataSourceList, downloadProgress);
                        }
                    }
                    if (tw != null)
                    {
                        tw.Flush();
                        tw.Close();
                        tw.Dispose();
                    }
                    // The render only runs if at least one table produced the file.
                    if (File.Exists(sourceFileName + sourceReportName + ".csv"))
                    {
                        AGReportDataController renderController = new AGReportDataController();
                        // The renderer reads the temporary export from sourceFileName and writes
                        // destReportName into destFileName.
                        renderController.GetAGReport(curDownloadTask, sourceReportName , destReportName, sourceFileName, destFileName);
                        // The temporary export is deleted once rendering is done.
                        File.Delete(sourceFileName + sourceReportName + ".csv");
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not passed on, so the caller carries on with the remaining
                // steps.
                CLLog.Error(e.Message, e);
            }
        }

        /// <summary>
        /// 写数据到文件
        /// </summary>
        /// <param name="downloadInfo"></param>
        /// <param name="srcFileName"></param>
        /// <param name="curDownloadTask"></param>
        /// <param name="eidDic"></param>
        /// <param name="transItemDic"></param>
        /// <param name="headerDic"></param>
        /// <returns></returns>
        public Boolean WriteDataFromFileToFile(AGDownLoadInfo downloadInfo,String srcFileName, AGReportDownloadTask curDownloadTask, ref Dictionary<String, Int32> headerDic, Dictionary<Int32, List<String>> eidDic, Dictionary<Int32, String> transItemDic)
        {
            // Always returns true; a failure inside the renderer surfaces as an exception instead.
            Boolean isSuccess = true;
                
            CLLog.Info("GetReportData() begins.");
            // The source name is the record's file name without folder or extension, so a file
            // named DataFromServer_5_yyyyMMdd.csv gives DataFromServer_5_yyyyMMdd; the renderer
            // looks for it in sourceFileName.
            sourceReportName = Path.GetFileNameWithoutExtension(downloadInfo.FileName);
            AGReportDataController renderController = new AGReportDataController();
            renderController.GetAGReport(curDownloadTask, sourceReportName, destReportName, sourceFileName, destFileName);
            CLLog.Info("GetReportData() ends.");
            CLLog.Info("WriteDataToFile() begins.");
            // A full collection is forced after each render.
            GC.Collect();
            return isSuccess;
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="job"></param>
        /// <param name="jobId"></param>
        /// <param name="downloadInfoDic"></param>
        /// <param name="curDownloadTask"></param>
        /// <param name="transItemDic"></param>
        /// <param name="eidDic"></param>
        /// <param name="headerDic"></param>
        /// <returns></returns>
        public Boolean DownloadRptFile(AGReportDownloadTask job, Int32 jobId, Dictionary<String, AGDownLoadInfo> downloadInfoDic, AGReportDownloadTask curDownloadTask, ref Dictionary<String, Int32> headerDic, Dictionary<Int32, List<String>> eidDic, Dictionary<Int32, String> transItemDic)
        {
            Boolean isSuccess = true;
            String downloadTempPath = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\AGReport\\";
            DataReader dr = new DataReader();
            // Asks the server for the address of the finished job's result file.
            String url = dr.GetAGReportUrl(jobId);
            // The job result is saved as the job id plus .csv in the working folder.
            string fileName = sourceFileName + jobId+".csv";
            
            if (isSuccess = this.DownloadFile(url, fileName))
            {
                String sourceCsv =null;
                // Parses the job result into one entry per account-day; each entry's FileName
                // holds the address of that day's zip.
                List<AGDownLoadInfo> downloadInfoList = GetDownloadInfoFromFile(fileName);
                // allDaysOk records whether any day failed, because isSuccess is reassigned for
                // each day.
                Boolean allDaysOk = true;
                foreach (AGDownLoadInfo info in downloadInfoList)
                {

                    // File names are per account-day; account 5 gives
                    // DataFromServer_5_yyyyMMdd.zip and .csv.
                    sourceCsv = sourceFileName + "DataFromServer_" + info.Accid + "_" + info.RptDate.ToString("yyyyMMdd") + ".zip";
                    fileName = sourceFileName + "DataFromServer_" + info.Accid + "_" + info.RptDate.ToString("yyyyMMdd") + ".csv";
                    // Files left from an earlier run for the same day are removed before the new
                    // download.
                    File.Delete(sourceCsv);
                    File.Delete(fileName);
                    // Matches the day to the record created in GetNeededDownloadInfo; a day
                    // without a matching record counts as a failure.
                    AGDownLoadInfo newDownLoadInfo = GetAGDownloadInfo(info.Accid, info.RptDate, downloadInfoDic);
                    if (isSuccess = (newDownLoadInfo != null))
                    {
                        // Downloads the day's zip, then unzips it; the CSV path is recorded on the
                        // record below.
                        if (isSuccess = this.DownloadFile(info.FileName, sourceCsv))
                        {
                            if (isSuccess = UnZipFile(sourceCsv))
                            {
                                newDownLoadInfo.IsContainsRouteData = job.HaveRouteData;
                                // Status 1 and the CSV path are saved so a later run can reuse the
                                // file, which IsNeedDownLoad checks with File.Exists.
                                newDownLoadInfo.Status = 1;
                                newDownLoadInfo.FileName = fileName;
                                this.UpdateDownLoadInfoData(newDownLoadInfo);
                                CLLog.Info("WriteDataToFile() -- " + info.Accid + " -- " + info.RptDate + " -- Start  -- " + DateTime.Now);
                                // Renders the day's file into the report and, on success, queues
                                // the record for background processing.
                                if (isSuccess = this.WriteDataFromFileToFile(newDownLoadInfo, "", job, ref headerDic, eidDic, transItemDic))
                                {
                                    BackGroundProManager.GetInstance().AddWaitingTaskInfo(newDownLoadInfo);
                                    CLLog.Info("WriteDataToFile() -- "+ info.Accid + " -- " + info.RptDate + " -- End -- " + DateTime.Now);
                                }
                            }
                        }
                    }
                    // One failed day makes the whole job fail, but the remaining days are still
                    // processed.
                    allDaysOk = allDaysOk && isSuccess;
                }
                isSuccess = isSuccess && allDaysOk;
            }
            // The result is false if the result file or any listed day failed.
            return isSuccess;
        }

        /// <summary>
        /// 修改下载记录状态
        /// </summary>
        /// <param name="downloadInfo"></param>
        public void UpdateDownLoadInfoData(AGDownLoadInfo downloadInfo)
        {
            try
            {
                // A null record is ignored.
                if (downloadInfo == null) return;
                SQLite.SQLite sql = new SQLite.SQLite();
                sql.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
                List<string> sqlList = new List<string>();
                List<SQLiteParameter[]> paraList = new List<SQLiteParameter[]>();
                // A parameterized update that changes only status and fileName on the record
                // matching the ckey.
                String sqlText = "UPDATE TrackingREVDownLoadInfo SET status=@status,fileName=@fileName WHERE ckey=@ckey";
                sqlList.Add(sqlText);
                SQLiteParameter[] parasUp = new SQLiteParameter[3];
                parasUp[0] = new SQLiteParameter("ckey", downloadInfo.CKey);
                parasUp[1] = new SQLiteParameter("status", downloadInfo.Status);
                parasUp[2] = new SQLiteParameter("fileName", downloadInfo.FileName);
                paraList.Add(parasUp);
                sql.Transaction(sqlList.ToArray(), paraList.ToArray());
                sqlList = null;
                paraList = null;
                sql.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
                GC.Collect();
            }
            catch (Exception e)
            {
                // Errors are logged and not reported to the caller.
                CLLog.Error("UpdateTrackingREVDownLoadInfoData() : ", e);
            }
        }

        /// <summary>
        /// 创立以月份为区分的表
        /// </summary>
        /// <param name="downloadInfoDic"></param>
        public void CreateDataTable(Dictionary<String, AGDownLoadInfo> downloadInfoDic)
        {
            // Collects distinct months; several days within one month produce a single suffix.
            List<string> reportMothList = new List<string>();
            String reportMoth = string.Empty;
            foreach (AGDownLoadInfo dlInfo in downloadInfoDic.Values)
            {
                reportMoth = dlInfo.RptDate.ToString("yyyyMM");
                if (!reportMothList.Contains(reportMoth))
                {
                    reportMothList.Add(reportMoth);
                }
            }
            if (reportMothList.Count > 0)
            {
                // The templates have to be loaded before BuildDateTable formats them.
                this.getCreateTableSql();
                SQLite.SQLite sqlite = new SQLite.SQLite();
                sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
                // One connection creates the table pair for each month.
                foreach (String datefix in reportMothList)
                {
                    this.BuildDateTable(sqlite, datefix);
                }
                sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
        }

        /// <summary>
        /// 调整historyInfoDic,将最新该作业id和该时间段内的数据标记为history
        /// </summary>
        /// <param name="jobTask"></param>
        /// <param name="downloadInfoDic"></param>
        /// <param name="historyInfoDic"></param>
        public void AdjustHistoryInfo(AGReportDownloadTask jobTask, Dictionary<String, AGDownLoadInfo> downloadInfoDic, ref Dictionary<String, List<String>> historyInfoDic)
        {
            Int32 accId = -1;
            String rptMonth = null;
            String ckey = null;
            // Times of day are dropped so that the generated keys match the yyyyMMdd keys.
            DateTime beginDate = jobTask.StartDate.Date;
            DateTime endDate = jobTask.EndDate.Date;
            for (int i = 0; i < jobTask.AccName.Count; i++)
            {
                accId = RENTETIXCache.GetAccID(jobTask.AccName[i]);
                for (; beginDate <= endDate; beginDate = beginDate.AddDays(1))
                {
                    rptMonth = beginDate.ToString("yyyyMM");
                    // The ckey comes from downloadInfoDic and is an empty string when that
                    // account-day has no record; GetKeywordDailyReportDataFromDB returns null for
                    // such keys.
                    ckey = GetCkey(accId, beginDate, downloadInfoDic);
                    if (!historyInfoDic.ContainsKey(rptMonth))
                    {
                        historyInfoDic.Add(rptMonth, new List<String>());
                    }
                    // Each account-day's ckey is added to the list of the month it falls in.
                    historyInfoDic[rptMonth].Add(ckey);
                }
            }

        }
        #region private method

        /// <summary>
        /// Returns the record's ckey, or an empty string when no record exists for that
        /// account-day.
        /// </summary>
        private string GetCkey(int accid, DateTime rptDate, Dictionary<string, AGDownLoadInfo> downloadInfoDic)
        {
            AGDownLoadInfo downloadInfo = GetAGDownloadInfo(accid,rptDate,downloadInfoDic);
            if (downloadInfo == null) return string.Empty;
            return downloadInfo.CKey;
        }

        /// <summary>
        /// Builds the same accid_yyyyMMdd key used elsewhere and returns null when the map is null
        /// or the key is missing.
        /// </summary>
        private AGDownLoadInfo GetAGDownloadInfo(int accid, DateTime rptDate, Dictionary<string, AGDownLoadInfo> downloadInfoDic)
        {
            AGDownLoadInfo downloadInfo = null;
            String key = String.Format("{0}_{1}", accid, rptDate.ToString("yyyyMMdd"));
            if (downloadInfoDic != null && downloadInfoDic.ContainsKey(key))
            {
                downloadInfo = downloadInfoDic[key];
            }
            return downloadInfo;
        }

             /// <summary>
        /// 获取下载信息中的统计日期列表
        /// </summary>
        /// <param name="downLoadInfoList"></param>
        /// <returns></returns>
        private List<DateTime> getDateList(List<AGDownLoadInfo> downLoadInfoList)
        {
            // A null or empty list yields null.
            if (downLoadInfoList == null || downLoadInfoList.Count == 0) return null;
            List<DateTime> ret = new List<DateTime>();
            foreach (AGDownLoadInfo downLoadInfo in downLoadInfoList)
            {
                ret.Add(downLoadInfo.RptDate);
            }
            return ret;
        }

        /// <summary>
        /// 获取动态日期,将多个日期合并成日期段
        /// </summary>
        /// <param name="updateDateList"></param>
        /// <returns></returns>
        private Dictionary<DateTime, DateTime> getDownloadDate(List<DateTime> updateDateList)
        {
            // A null or empty list yields null; otherwise the map sends each range's first day to
            // its last day.
            if (updateDateList == null || updateDateList.Count == 0) return null;
            Dictionary<DateTime, DateTime> ret = new Dictionary<DateTime, DateTime>();
            // Sorts the caller's list in place.
            updateDateList.Sort();
            DateTime firstDate = updateDateList[0].Date;
            DateTime lastDate;
            DateTime nextDate;
            for (int i = 0; i < updateDateList.Count; i++)
            {
                lastDate = updateDateList[i].Date;
                // DateTime.MaxValue after the last element forces the final range to close.
                nextDate = DateTime.MaxValue;
                if (i < updateDateList.Count - 1)
                {
                    nextDate = updateDateList[i + 1].Date;
                }
                // A range closes when a gap follows or when it already spans seven days; days 1
                // through 8 give 1→7 and 8→8.
                if (lastDate.AddDays(1) < nextDate || firstDate.AddDays(6) == lastDate)
                {
                    if (!ret.ContainsKey(firstDate))
                    {
                        ret.Add(firstDate, lastDate);
                    }
                    // The next range starts at the following date; after the last element this
                    // becomes MaxValue and is no longer used.
                    firstDate = nextDate;
                }
            }
            return ret;
        }

        private Dictionary<string, List<DateTime>> GetAllAccNameAndDate(AGReportDownloadTask agTask)
        {
            // The map sends each account name to every day from StartDate through EndDate
            // inclusive, keeping StartDate's time of day.
            if (agTask == null) return null;
            Dictionary<string, List<DateTime>> ret = new Dictionary<string, List<DateTime>>();
            Int32 accId;
            foreach (String accName in agTask.AccName)
            {
                if (!ret.ContainsKey(accName))
                {
                    ret.Add(accName, new List<DateTime>());
                }
                accId = RENTETIXCache.GetAccID(accName);
                for (var rptDate = agTask.StartDate; rptDate.CompareTo(agTask.EndDate) <= 0; rptDate = rptDate.AddDays(1))
                {
                    if (ret.ContainsKey(accName))
                    {
                        ret[accName].Add(rptDate);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Joins the ckeys into a bracketed OR condition, such as (ckey = 'a' or ckey = 'b'); an
        /// empty list gives an empty string, which DeleteOutdateDataInDB treats as nothing to
        /// delete.
        /// </summary>
        private String GetCkeys(List<String> ckeyList)
        {
            String ret = string.Empty;
            foreach (String ckey in ckeyList)
            {
                ret = ret + "ckey = " + "'" + EscapeSqlText(ckey) + "'" + " or ";
            }
            if (!string.IsNullOrEmpty(ret))
            {
                // Removes the final " or ", which is four characters long.
                ret = ret.Remove(ret.Length - 4);
                ret = "(" + ret + ")";
            }
            return ret;
        }

        private String EscapeSqlText(String value)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal, turning O'Neil
            // into O''Neil; null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        private void getCreateTableSql()
        {
            try
            {
                // Reads the REV report and level-info definitions from the agreportdata entry of
                // the database configuration; any error is logged and leaves the fields unchanged.
                AGDBConfig agDBConfig = new AGDBConfig();
                AGDataBase sqliteInfo = agDBConfig.AGDBs["agreportdata"];
                sqlREVReport = sqliteInfo.Tables["trackingrevreport"].SQLText;
                sqlREVReportIndex = sqliteInfo.Tables["trackingrevreport"].Indexs;
                sqlLevelInfo = sqliteInfo.Tables["trackinglevelinfo"].SQLText;
                sqlLevelInfoIndex = sqliteInfo.Tables["trackinglevelinfo"].Indexs;
            }
            catch (Exception e)
            {
                CLLog.Error("getCreativeTableSql() : ", e);
            }
        }

        /// <summary>
        /// Creates each of the month's two tables from its template when it is missing; indexes are
        /// considered only for a table created here, and each one is skipped if it already exists.
        /// </summary>
        private void BuildDateTable(SQLite.SQLite sqlite, String datefix)
        {
            String sql = null;
            String tableName = null;
            String indexName = null;
            try
            {
                if (!sqlite.IsTableExisted("TrackingREVReport_" + datefix))
                {
                    tableName = "TrackingREVReport_" + datefix;
                    indexName = "";
                    sql = string.Format(this.sqlREVReport, tableName);
                    sqlite.ExecuteNonQuery(sql);
                    foreach (AGDB tempDB in this.sqlREVReportIndex)
                    {
                        indexName = string.Format(tempDB.Name, tableName);
                        // The index SQL template receives the table name for both of its
                        // placeholders.
                        sql = string.Format(tempDB.SQLText, tableName, tableName);
                        if (!sqlite.IsIndexExisted(indexName))
                        {
                            sqlite.ExecuteNonQuery(sql);
                        }
                    }
                }

                if (!sqlite.IsTableExisted("TrackingLevelInfo_" + datefix))
                {
                    tableName = "TrackingLevelInfo_" + datefix;
                    indexName = "";
                    sql = string.Format(this.sqlLevelInfo, tableName);
                    sqlite.ExecuteNonQuery(sql);
                    foreach (AGDB tempDB in this.sqlLevelInfoIndex)
                    {
                        indexName = string.Format(tempDB.Name, tableName);
                        sql = string.Format(tempDB.SQLText, tableName, tableName);
                        if (!sqlite.IsIndexExisted(indexName))
                        {
                            sqlite.ExecuteNonQuery(sql);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CLLog.Error("BuildDateTable() : ", e);
            }
        }

        private void addTrackingREVDownLoadInfoDataToDB(SQLite.SQLite sqlite, AGReportDownloadTask jobTask, Dictionary<string, AGDownLoadInfo> downloadInfoDic)
        {
            // Builds a single multi-row INSERT for all account-days of the job; three days produce
            // three value groups whose parameters end in 0, 1 and 2.
            if (jobTask == null) return;
            try
            {
                string sql = "INSERT INTO TrackingREVDownLoadInfo VALUES ";
                string key = null;
                Int32 haveRouteData = jobTask.HaveRouteData ? 1 : 0;
                Int32 accid = -1;
                Int32 index = 0;
                DateTime beginDate = jobTask.StartDate.Date;
                DateTime endDate = jobTask.EndDate;
                AGDownLoadInfo downLoadInfo = null;
                List<SQLiteParameter> parasList = new List<SQLiteParameter>();
                String[] sqlArray = new String[1];
                String sqlValues = string.Empty;
                foreach (string accName in jobTask.AccName)
                {
                    accid = RENTETIXCache.GetAccID(accName);
                    while (beginDate <= endDate)
                    {
                        key = string.Format("{0}_{1}", accid, beginDate.ToString("yyyyMMdd"));
                        // A day with no record throws KeyNotFoundException, which is caught below,
                        // so none of the job's rows are inserted.
                        downLoadInfo = downloadInfoDic[key];
                        sqlValues += GetDownLoadInfoValues(index);
                        parasList.AddRange(GetDownLoadInfoParas(index.ToString(), downLoadInfo, haveRouteData));
                        beginDate = beginDate.AddDays(1);
                        index++;
                    }
                }
                // The trailing comma left by the last value group is trimmed off.
                sqlArray[0] = sql + sqlValues.TrimEnd(',');
                sqlite.Transaction(sqlArray, new SQLiteParameter[][] { parasList.ToArray() });
                sqlArray = null;
                GC.Collect();
            }
            catch (Exception e)
            {
                CLLog.Error("AddTrackingREVDownLoadInfoDataToDB() : ", e);
            }
        }

        private void WriteDataTableToFile(TextWriter tw, DataTable dataDT)
        {
            // Each row becomes one line with a tab after every field, the last one included.
            if (dataDT == null) return;
            String temp = null;
            DateTime tempValue = DateTime.MinValue;
            foreach (DataRow dr in dataDT.Rows)
            {
                // Cancelling stops the export partway through a table.
                if (!BaseAGReportCommon.ContinueDownloadFlag) return;
                temp = string.Empty;
                for (Int32 i = 0; i < dataDT.Columns.Count; i++)
                {
                    // DateTime columns are written as yyyy/MM/dd HH:mm:ss; a value that cannot be
                    // parsed comes out as 0001/01/01 00:00:00.
                    if (dataDT.Columns[i].DataType.Name.Trim().ToLower() == "datetime")
                    {
                        tempValue = DateTime.MinValue;
                        DateTime.TryParse(dr[i].ToString(), out tempValue);
                        temp = temp + tempValue.ToString("yyyy/MM/dd HH:mm:ss") + "\t";
                    }
                    else
                    {
                        temp = temp + dr[i].ToString() + "\t";
                    }
                }
                tw.WriteLine(temp);
            }
        }

        /// <summary>
        /// Returns null for an empty ckey or on an error; otherwise it returns the ckey's rows from
        /// the given month's table.
        /// </summary>
        private DataTable GetKeywordDailyReportDataFromDB(String dateFix, String ckey, Boolean isContainsRouteData)
        {
            SQLite.SQLite sql = new SQLite.SQLite();
            sql.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            try
            {
                if (!String.IsNullOrEmpty(ckey))
                {
                    String sqlText = @"SELECT * FROM TrackingREVReport_" + dateFix + " WHERE ckey = '{0}'";
                    sqlText = String.Format(sqlText, EscapeSqlText(ckey));
                    DataTable dt = sql.GetDataTable(sqlText);
                    if (dt != null && isContainsRouteData)
                    {
                        Int32 level = -1;
                        String src3 = null;
                        // The level columns are added before any of them are filled.
                        this.AddColumns(dt);
                        sqlText = @"SELECT * FROM TrackingLevelInfo_" + dateFix + " WHERE ckey = '{0}'";
                        sqlText = String.Format(sqlText, EscapeSqlText(ckey));
                        // Level-info rows for the same ckey are matched to each report row by
                        // src3, with quotes doubled in the filter.
                        DataTable dtCopy = sql.GetDataTable(sqlText);
                        DataRow[] drs = null;
                        foreach (DataRow dr in dt.Rows)
                        {
                            src3 = dr["src3"].ToString();
                            drs = dtCopy.Select("src3 = '" + EscapeSqlText(src3) + "'");
                            foreach (DataRow dcopy in drs)
                            {
                                Int32.TryParse(dcopy["level"].ToString(), out level);
                                // Rows with a level of zero or less, or one that cannot be parsed,
                                // are ignored.
                                if (level > 0)
                                {
                                    this.AddRows(dr, level, dcopy);
                                }
                            }
                        }
                    }
                    sql.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
                    return dt;
                }
            }
            catch (Exception e)
            {
                CLLog.Error("GetKeywordDailyReportDataFromDB() : ", e);
                sql.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
            sql.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            return null;
        }

        private String GetDownLoadInfoValues(int index)
        {
            // A value group for the nine-column record table, with null in the first and last
            // columns; index 2 gives @ckey2, @cid2 and so on, followed by a trailing comma.
            return String.Format("(null,@ckey{0},@cid{0},@accid{0},@updateTime{0},@reportDate{0},@haveRouteData{0},@status{0},null),", index);
        }
        
        private void AddRows(DataRow dr, Int32 level, DataRow row)
        {
            // Copies one level's values into columns suffixed with that level, with the source
            // shifted by one; for level 2, orev goes to orev2, rev1 to rev0-2 and rev12 to
            // rev11-2.
            dr["orev" + level] = row["orev"];
            dr["rev0-" + level] = row["rev1"];
            dr["rev1-" + level] = row["rev2"];
            dr["rev2-" + level] = row["rev3"];
            dr["rev3-" + level] = row["rev4"];
            dr["rev4-" + level] = row["rev5"];
            dr["rev5-" + level] = row["rev6"];
            dr["rev6-" + level] = row["rev7"];
            dr["rev7-" + level] = row["rev8"];
            dr["rev8-" + level] = row["rev9"];
            dr["rev9-" + level] = row["rev10"];
            dr["rev10-" + level] = row["rev11"];
            dr["rev11-" + level] = row["rev12"];
        }

        private SQLiteParameter[] GetDownLoadInfoParas(String index, AGDownLoadInfo downLoadInfo, Int32 haveRouteData)
        {
            // Seven parameters whose names end in the row index, matching GetDownLoadInfoValues.
            SQLiteParameter[] newPars = new SQLiteParameter[7];
            newPars[0] = new SQLiteParameter("ckey" + index, downLoadInfo.CKey);
            newPars[1] = new SQLiteParameter();
            newPars[1].ParameterName = "cid" + index;
            newPars[1].DbType = DbType.Int32;
            // The cid comes from the current user, not from the record.
            newPars[1].Value = UserInfoHelper.GetInstance().Account.UserCID;
            newPars[2] = new SQLiteParameter();
            newPars[2].ParameterName = "accid" + index;
            newPars[2].DbType = DbType.Int32;
            newPars[2].Value = downLoadInfo.Accid;
            // Dates are stored in the sortable "s" format, yyyy-MM-ddTHH:mm:ss, which
            // GetExistDownloadInfoFromDB reads back with DateTime.TryParse.
            newPars[3] = new SQLiteParameter("updateTime" + index, downLoadInfo.UpdateTime.ToString("s"));
            newPars[4] = new SQLiteParameter("reportDate" + index, downLoadInfo.RptDate.ToString("s"));
            newPars[5] = new SQLiteParameter();
            newPars[5].ParameterName = "haveRouteData" + index;
            newPars[5].DbType = DbType.Int32;
            newPars[5].Value = haveRouteData;
            newPars[6] = new SQLiteParameter();
            newPars[6].ParameterName = "status" + index;
            newPars[6].DbType = DbType.Int32;
            // New records start at status 0, which IsNeedDownLoad treats as not yet downloaded.
            newPars[6].Value = 0;
            return newPars;
        }

        #endregion

       
    }
}
