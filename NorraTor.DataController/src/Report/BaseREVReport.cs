using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorraTor.Entity;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.IO;
using NorraTor.RENTETIX;
using System.Data.SQLite;
using SQLite;
using NorraTor.Common.DbReltOprt;
using NorraTor.Common;
using NorraTor.Common.Config;
using NorraTor.DDL;
using NorraTor.Function;
using NorraTor.DataController.BackGroundPro;
using System.Collections;
using NorraTor.DataController.Report.ReportDownloadFile;

namespace NorraTor.DataController.Report
{
    /// <summary>
    /// Implements IAGReport through DownLoadReport. GetKeywordReportData, AddREVDataToDB and
    /// GetTimeDiff are the other public entry points. The writer, filePath, downloadProgress and
    /// progressStep members used throughout are not declared in this class, and several methods
    /// read and change them in a fixed order during one download.
    /// </summary>
    public class BaseREVReport : ReportDownloadUtils, NorraTor.Interface.IAGReport
    {
        /// <summary>
        /// CREATE TABLE template for the monthly report tables. getCreateTableSql loads it, and
        /// BuildDateTable formats it with the table name. It stays null until getCreateTableSql has
        /// run once, which is why CreateDataTable calls that method before building any table.
        /// </summary>
        private string sqlREVReport = null;
        /// <summary>
        /// Index templates for the report tables. BuildDateTable formats each item's Name into an
        /// index name and its SQLText into the CREATE INDEX statement, passing the table name as
        /// the argument.
        /// </summary>
        private List<AGDB> sqlREVReportIndex = null;

        /// <summary>
        /// Template and index list for the monthly level tables, loaded and used in the same way as
        /// the report-table pair above.
        /// </summary>
        private string sqlLevelInfo = null;
        private List<AGDB> sqlLevelInfoIndex = null;

        /// <summary>
        /// Full path of the current report csv. WriteFileHeader sets it, and it is used to reopen
        /// the same file in append mode right after the header is written.
        /// </summary>
        private string rptFileName = null;
        /// <summary>
        /// Holds the report name of the task whose download began most recently in
        /// GetKeywordDailyReportDataAsync.
        /// </summary>
        private string reportName = null;

        #region IAGReport Members
        /// <summary>
        /// Interface entry point. The task, the progress list and the ref message are passed
        /// through unchanged, so a failure text set further down reaches the caller through msg.
        /// </summary>
        public bool DownLoadReport(AGReportDownloadTask agTask, BindingList<AGReportDownloadTask> dataSourceList, ref string msg)
        {
            return GetKeywordDailyReportDataAsync(agTask, dataSourceList, ref msg);
        }
        #endregion

        #region GetKeywordDailyReportDataAsync
        /// <summary>
        /// The background manager is paused while downloading and resumed when this method
        /// ends, whatever the outcome. The method returns false after a logged exception.
        /// </summary>
        private bool GetKeywordDailyReportDataAsync(AGReportDownloadTask agTask, BindingList<AGReportDownloadTask> dataSourceList, ref string msg)
        {
            try
            {
                reportName = agTask.ReportName;
                // The flag is set inside the try block, so the finally block restores it on every
                // early return below, including the cancellation checks.
                BackGroundProManager.GetInstance().IsActive = false;

                CLLog.Info("GetKeywordDailyReportDataAsync() -- Start-- " + DateTime.Now);

                List<AGReportDownloadTask> failJobList = new List<AGReportDownloadTask>();
                // Progress is set to 2 before any server work starts. The later stages report
                // their own progress values through the same task and list.
                SetDownloadProgress(agTask, dataSourceList, 2);

                // A cleared ContinueDownloadFlag stops the run before anything is submitted. The
                // same flag is checked again after the download, so a cancellation during the
                // download still makes this method return false even though the download itself
                // succeeded.
                if (!BaseAGReportCommon.ContinueDownloadFlag) return false;

                Dictionary<string, List<string>> historyInfoDic = null;

                // The download work is delegated to ReportDownloadFileManager, not to this class's
                // DownLoadReportFile. Its ref historyInfoDic and msg are filled by that call, and
                // a false result ends the method with false.
                bool result = ReportDownloadFileManager.GetInstance().DoDownLoadReportFile
                                        (agTask, dataSourceList, ref historyInfoDic, ref msg);

                if (!result) return false;

                if (failJobList.Count > 0)
                {
                    return false;
                }

                CLLog.Info("GetAGReport() -- Start -- " + DateTime.Now);
                //结束任务
                if (!BaseAGReportCommon.ContinueDownloadFlag) return false;
                CLLog.Info("GetAGReport() -- End --" + DateTime.Now);
                CLLog.Info("GetKeywordDailyReportDataAsync() -- End --" + DateTime.Now);
            }
            catch (Exception e)
            {
                CLLog.Error("GetKeywordDailyReportDataAsync() : ", e);
                return false;
            }
            finally
            {
                BackGroundProManager.GetInstance().IsActive = true;
            }

            return true;
        }
        #endregion

        #region GetKeywordReportData
        /// <summary>
        /// Ensures that every requested account/day is present in the database and then builds the
        /// result table that reportType asks for. Downloads here are always saved to the database
        /// and never written to a report file. The method returns null for an empty or null account
        /// list, a failed download, an unknown reportType, or any exception, which is logged. A
        /// null reportType throws at ToLower inside the try and also ends in null.
        /// </summary>
        public DataTable GetKeywordReportData(List<string> accNameList, DateTime startDate, DateTime endDate, string reportType, bool haveRouteData)
        {
            if (accNameList == null || accNameList.Count == 0) return null;

            CLLog.Info("GetKeywordReportData() -- Start-- " + DateTime.Now);
            DataTable dt = null;
            try
            {
                #region 1 修改报告中文件名,把报告类型名修改为目前使用信息

                string msg = "";
                List<AGReportDownloadTask> failJobList = new List<AGReportDownloadTask>();
                BindingList<AGReportDownloadTask> dataSourceList = new BindingList<AGReportDownloadTask>();
                // The report name combines the user ID and the requested range as yyyyMMdd. The
                // grain, statement type and report type values are passed to the server as given.
                AGReportDownloadTask agTask = new AGReportDownloadTask()
                    {
                        AccName = accNameList,
                        ReportName =  NorraTor.Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID + "__" + startDate.ToString("yyyyMMdd") + "_" + endDate.ToString("yyyyMMdd"),
                        ReportType = "costReport",
                        ReportGrain = "14",
                        StatementType = "5",
                        StartDate = startDate.Date,
                        EndDate = endDate.Date,
                        HaveRouteData = haveRouteData,
                        // the revenue report's job (type 1)
                        TaskType = 1
                    };
                #endregion
                // DownLoadReportFile replaces this with a dictionary from yyyyMM to ckey lists. It
                // holds days that were already Saved, days saved now from leftover files, and days
                // downloaded in this call. The daily path reads rows back through it.
                Dictionary<string, List<string>> historyInfoDic = null;
                // isSaveAsFile is false here, so downloaded days are saved to the database rather
                // than written to a file.
                bool result = DownLoadReportFile(agTask, dataSourceList, ref historyInfoDic, ref msg,false);

                // A failed download returns null without building a table, so the caller gets no
                // partly downloaded data.
                if (!result) return null;

                #region

                // "daily" returns per-day rows read through historyInfoDic, and "sum" aggregates
                // per keyword straight from the database. Any other value returns null.
                string s = reportType.ToLower();
                switch (s)
                {
                    case "daily":
                        dt = GetKeywordDailyReportData(historyInfoDic, haveRouteData);
                        break;

                    case "sum":
                        // The sum path does not use historyInfoDic. It finds each day's ckey again
                        // from the download-info table through GetExistDownloadInfoFromDB, so it
                        // sees the rows that DownLoadReportFile has just written.
                        dt = getKeywordSumReportData(agTask);
                        break;
                    default :
                        break;
                }

                #endregion
            }
            catch (Exception e)
            {
                // An exception is logged and dt keeps the value it had before, which is null
                // unless the switch has already assigned it.
                CLLog.Error("GetKeywordReportData() : ", e);
            }
            CLLog.Info("GetKeywordReportData() -- End-- " + DateTime.Now);
            return dt;
        }
        #endregion

        #region AddREVDataToDB
        /// <summary>
        /// Loads an unzipped report file into the monthly tables, marks it Saved, then deletes the
        /// file. Once saved, the data can only be read back from the database.
        /// </summary>
        public void AddREVDataToDB(AGDownLoadInfo downloadInfo)
        {
            bool result = true;
            // GetReportData parses the unzipped file named in downloadInfo into a table. When the
            // ref result comes back false, the method returns before anything is deleted, so the
            // rows already stored for this ckey stay as they were.
            DataTable dt = GetReportData(downloadInfo.IsContainsRouteData, downloadInfo.FileName, ref result);
            if (!result) return;
            // The delete uses the month of RptDate to pick its tables, while addREVReportToDB
            // picks the target table from each row's own startdiff month.
            DeleteREVDataFromDB(downloadInfo);
            // If the insert does not succeed, the status is not changed and the file is kept. The
            // download-info row then still says ToBeUnZip with this file name, so IsNeedDownLoad
            // reuses the file on the next run instead of downloading the day again.
            if (!addREVReportToDB(dt, downloadInfo.IsContainsRouteData,downloadInfo.CKey)) return;
            // Saved is written only after a successful insert. From then on, IsNeedDownLoad puts
            // this day into historyInfo and reads it from the database, unless the server reports
            // a newer update time.
            downloadInfo.Status = (int)DownloadStatus.Saved;
            UpdateTrackingREVDownLoadInfoStatus(downloadInfo);
            dt = null;

            // File.Delete does not throw when the file is already gone, but it does throw for a
            // null or empty FileName. The file is removed only after its rows and the Saved status
            // have both been written.
            File.Delete(downloadInfo.FileName);
            // Forces a collection right after the possibly large parsed table has been released by
            // setting dt to null.
            GC.Collect();
        }

        private void DeleteREVDataFromDB(AGDownLoadInfo downloadInfo)
        {
            try
            {
                SQLite.SQLite sqlite = new SQLite.SQLite();
                sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
                // The yyyyMM suffix of the report date selects which pair of monthly tables is
                // cleared for this ckey.
                string dateFix =  downloadInfo.RptDate.ToString("yyyyMM");
                string[] sqlArr = new string[2];
                // Existing rows for this ckey are cleared first, so saving the same download again
                // does not duplicate data. Both statements run in one transaction.
                sqlArr[0] = "DELETE FROM TrackingREVReport_" + dateFix + " WHERE ckey='" + EscapeSqlValue(downloadInfo.CKey) + "'";
                sqlArr[1] = "DELETE FROM TrackingLevelInfo_" + dateFix  + " WHERE ckey='" + EscapeSqlValue(downloadInfo.CKey) + "'";
                // Both statements inline the escaped ckey, so no parameter sets are passed and
                // null is given instead.
                sqlite.Transaction(sqlArr, null);
                sqlArr = null;
                sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
                GC.Collect();
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so AddREVDataToDB continues with the insert
                // after a failed delete.
                CLLog.Error("DeleteREVDataFromDB() : ", e);
            }
        }

        /// <summary>
        /// Doubles every single quote so that a value can sit inside a '...' literal, both in
        /// SQLite SQL and in DataTable Select and Compute expressions, which use the same escape.
        /// For example, a'b becomes a''b. A null value returns null, and concatenating null into a
        /// string adds nothing.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds an OR filter from ckeys. For example, ["a","b"] gives (ckey = 'a' or ckey = 'b').
        /// The Remove call strips the final " or " (4 characters). An empty list gives an empty
        /// string.
        /// </summary>
        private string GetCkeys(List<string> ckeyList)
        {
            string ckeys = string.Empty;
            // A null list throws here. The only caller passes lists that IsNeedDownLoad creates
            // and fills at the same time, so those lists always have at least one ckey.
            foreach (string ckey in ckeyList)
            {
                ckeys += "ckey = '" + EscapeSqlValue(ckey) + "' or ";
            }

            if (!string.IsNullOrEmpty(ckeys))
            {
                ckeys = ckeys.Remove(ckeys.Length - 4);
                ckeys = "(" + ckeys + ")";
            }

            return ckeys;
        }
        /// <summary>
        /// Each month's ckeys are removed from the download-info table and from that month's report
        /// and level tables, all in one transaction. A null dictionary counts as success.
        /// </summary>
        private bool DeleteOutdateDataInDB(Dictionary<string, List<string>> delDataDic)
        {
            if (delDataDic == null) return true;

            bool isSuccessOfRun = true;
            SQLite.SQLite sqlite = new SQLite.SQLite();
            // The database is opened before the try block, so an exception while opening reaches
            // DownLoadReportFile directly instead of being logged here.
            sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            List<string> sqlList = new List<string>();
            string ckeys = null;
            try
            {
                foreach (string dateFix in delDataDic.Keys)
                {
                    ckeys = GetCkeys(delDataDic[dateFix]);
                    if (!string.IsNullOrEmpty(ckeys))
                    {
                        // The download-info table is not split by month, so the same filter is
                        // applied to it for each month.
                        sqlList.Add("DELETE FROM TrackingREVDownLoadInfo WHERE "  + ckeys);
                        sqlList.Add("DELETE FROM TrackingREVReport_" + dateFix + " WHERE " + ckeys);
                        sqlList.Add("DELETE FROM TrackingLevelInfo_"  + dateFix + " WHERE " + ckeys);
                    }
                }
                // All deletes for all months go to SQLite in one Transaction call. When no month
                // has ckeys, an empty statement array is passed.
                sqlite.Transaction(sqlList.ToArray(), null);
                isSuccessOfRun = true;
            }
            catch (Exception e)
            {
                CLLog.Error("DeleteTrackingREVDataFromDB() : ", e);
                isSuccessOfRun = false;
            }
            finally
            {
                sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
            return isSuccessOfRun;
        }
        #endregion

        #region 解析csv格式文件写到csv文件中
        /// <summary>
        /// Starts a new report file. The header is written with overwrite, then the writer is
        /// reopened for appending so that all later rows go after it. The file uses GB2312 encoding
        /// and tab-separated columns.
        /// </summary>
        private void WriteFileHeader(AGReportDownloadTask curDownloadTask)
        {
            //初始化分表时，删除旧的Report文件
            if (File.Exists(filePath + curDownloadTask.ReportName + ".csv"))
            {
                // Only the csv file is checked for existence. The agrpt file with the same base
                // name is deleted together with it, and File.Delete does not throw if that file is
                // missing.
                File.Delete(filePath + curDownloadTask.ReportName + ".csv");
                File.Delete(filePath + curDownloadTask.ReportName + ".agrpt");
            }
            // initDT supplies the base column layout. Each column name is followed by a tab, so
            // the header line ends with a tab just like every data line that WriteDataToFile
            // writes.
            DataTable dt = initDT();
            // Route-data columns are added so that the header matches the rows produced with route
            // data.
            if (curDownloadTask.HaveRouteData)
            {
                AddColumns(dt);
            }

            var titleInfo = string.Empty;
            foreach (DataColumn item in dt.Columns)
            {
                titleInfo += item.ColumnName + "\t";
            }

            rptFileName = filePath + curDownloadTask.ReportName + ".csv";
            writer = new StreamWriter(rptFileName, false, Encoding.GetEncoding("GB2312"));
            writer.WriteLine(titleInfo);
            writer.Flush();
            writer.Close();
            writer.Dispose();
            // The append-mode writer is stored in the shared writer field and left open. Every
            // later row goes through it via WriteDataToFile until DownLoadReportFile closes it at
            // the end of the download.
            writer = new StreamWriter(rptFileName, true, Encoding.GetEncoding("GB2312"));
        }

        /// <summary>
        /// Writes days that are already stored in the database, in the order of historyInfoDic's
        /// months and then each month's ckeys. Every ckey counts as one progress step, whether or
        /// not it returns any rows.
        /// </summary>
        private void WriteDataFromDBToFile(AGReportDownloadTask curDownloadTask, BindingList<AGReportDownloadTask> dataSourceList, Dictionary<string, List<string>> historyInfoDic)
        {
            #region 把SQLite中的数据写到csv文件中
            DataTable dt = null;
            foreach (string dateFix in historyInfoDic.Keys)
            {
                foreach (string ckey in historyInfoDic[dateFix])
                {
                    CLLog.Info("WriteKeywordDailyReportToFile() --" + ckey + " -- Start -- " + DateTime.Now);
                    // The task's HaveRouteData decides whether level columns are added to the
                    // rows, so the rows have the same layout as the header that WriteFileHeader
                    // wrote.
                    dt = GetKeywordDailyReportDataFromDB(dateFix, ckey, curDownloadTask.HaveRouteData);
                    WriteDataToFile(dt);
                    CLLog.Info("WriteKeywordDailyReportToFile() --" + ckey + " -- " + dt.Rows.Count.ToString() + " -- End -- " + DateTime.Now);
                    dt = null;

                    // downloadProgress is shared with the polling loop in DownLoadReportFile,
                    // which keeps adding progressStep as jobs finish. GetProgressStep computed
                    // progressStep from the counts of saved days and submitted jobs.
                    downloadProgress += progressStep;
                    SetDownloadProgress(curDownloadTask, dataSourceList, downloadProgress);
                }
            }
            #endregion
        }

        /// <summary>
        /// Parses one unzipped day file and appends its rows to the open report without touching
        /// the database or deleting the file. A null table writes nothing and is logged as
        /// datacount 0.
        /// </summary>
        private void WriteDataFromFileToFile(AGDownLoadInfo downloadInfo)
        {
            CLLog.Info("GetReportData() begins.");
            bool result = true;
            DataTable dt = GetReportData(downloadInfo.IsContainsRouteData, downloadInfo.FileName, ref result);
            CLLog.Info("GetReportData() ends.");
            CLLog.Info("WriteDataToFile() begins.");
            WriteDataToFile(dt);
            CLLog.Info("WriteDataToFile() ends. datacount:" + (dt == null ? 0 : dt.Rows.Count).ToString());
            dt = null;
            GC.Collect();
        }
        #endregion

        #region 将DataTable中数据写入文本
        /// <summary>
        /// Writes rows through the shared writer, so WriteFileHeader must run first. The ID column
        /// is dropped from the passed table itself.
        /// </summary>
        private void WriteDataToFile(DataTable dataDT)
        {
            if (dataDT == null) return;
            // Because the column is removed from the caller's table, a table that has passed
            // through here no longer has an ID column.
            if (dataDT.Columns.Contains("ID"))
            {
                dataDT.Columns.Remove("ID");
            }
            string dataInfo = null;
            DateTime dt = DateTime.MinValue;
            foreach (DataRow item in dataDT.Rows)
            {
                dataInfo = string.Empty;
                for (int i = 0; i < dataDT.Columns.Count; i++)
                {
                    // Date columns are found by the name of their data type, so only real DateTime
                    // columns are reformatted to yyyy/MM/dd HH:mm:ss. Every other value is written
                    // with ToString, which follows the current culture.
                    if (dataDT.Columns[i].DataType.Name.Trim().ToLower() == "datetime")
                    {
                        dt = DateTime.MinValue;
                        // A date that fails to parse is written as 0001/01/01 00:00:00.
                        DateTime.TryParse(item[i].ToString(), out dt);
                        dataInfo += dt.ToString("yyyy/MM/dd HH:mm:ss") + "\t";
                    }
                    else
                    {
                        dataInfo += item[i].ToString() + "\t";
                    }
                }
                // WriteLine adds the line break after the trailing tab. Rows are not flushed one
                // by one, and the writer is flushed when DownLoadReportFile closes it.
                writer.WriteLine(dataInfo);
            }
        }
        #endregion

        #region 获取DataTable
        /// <summary>
        /// Reads one ckey's rows from a monthly table. With route data, each row is widened with
        /// level columns filled from the level table by src3. Only levels above 0 are applied. An
        /// empty ckey returns null.
        /// </summary>
        private DataTable GetKeywordDailyReportDataFromDB(string dateFix, string ckey, bool isContainsRouteData)
        {
            // The connection is opened before the try block, and each return path closes it before
            // returning.
            SQLite.SQLite sqlite = new SQLite.SQLite();
            sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            try
            {
                if (!string.IsNullOrEmpty(ckey))
                {
                    // The month suffix comes from the key the caller used in historyInfoDic, so
                    // the ckey is looked up only in that month's report table.
                    string sql = string.Format("SELECT * FROM TrackingREVReport_" + dateFix + " WHERE ckey = '{0}'", EscapeSqlValue(ckey));
                    DataTable dt = sqlite.GetDataTable(sql);

                    if (dt != null && isContainsRouteData)
                    {
                        int level = -1;
                        string src3 = null;
                        // AddColumns adds the per-level columns that AddRows fills. Without them,
                        // AddRows would throw, because the DataRow indexer rejects unknown column
                        // names.
                        AddColumns(dt);

                        sql = string.Format("SELECT * FROM TrackingLevelInfo_" + dateFix + " WHERE ckey = '{0}'", EscapeSqlValue(ckey));

                        // All level rows for this ckey are fetched in one query and then filtered
                        // in memory for each report row by src3.
                        DataTable levelDT = sqlite.GetDataTable(sql);
                        DataRow[] drs = null;
                          foreach (DataRow dr in dt.Rows)
                        {
                            src3 = dr["src3"].ToString();
                            // The src3 value is escaped because DataTable.Select uses quoted
                            // string literals.
                            drs = levelDT.Select("src3 = '" + EscapeSqlValue(src3) + "'");
                            foreach (DataRow row in drs)
                            {
                                // int.TryParse sets level to 0 when parsing fails, so an
                                // unreadable level is skipped by the test below.
                                int.TryParse(row["level"].ToString(), out level);
                                if (level > 0)
                                {
                                    // When several level rows share the same src3 and level, each
                                    // one overwrites the same columns, so the one read last wins.
                                    AddRows(dr, level, row);
                                }
                            }
                        }
                    }
                    sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
                    return dt;
                }

            }
            catch (Exception e)
            {
                CLLog.Error("GetKeywordDailyReportDataFromDB() : ", e);
                sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
            sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            return null;
        }
        #endregion

        /// <summary>
        /// Ensures the monthly tables exist for every month that will receive new downloads.
        /// </summary>
        private void CreateDataTable(Dictionary<string, AGDownLoadInfo> downloadInfoDic)
        {
            // Collects the distinct yyyyMM suffixes of the days that are about to be downloaded.
            // For example, days in two different months give two suffixes and two table pairs to
            // check.
            List<string> dateFixList = new List<string>();
            string tableKeySuffix = string.Empty;
            foreach (AGDownLoadInfo info in downloadInfoDic.Values)
            {
                tableKeySuffix = info.RptDate.ToString("yyyyMM");
                if (!dateFixList.Contains(tableKeySuffix))
                {
                    dateFixList.Add(tableKeySuffix);
                }
            }

            if (dateFixList.Count > 0)
            {
                // Loads the table and index templates that BuildDateTable needs. It must run
                // before any table is built.
                getCreateTableSql();
                // One connection serves every month. BuildDateTable skips any table that already
                // exists, so calling it for a month that is already built is harmless.
                SQLite.SQLite sqlite = new SQLite.SQLite();
                sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);

                foreach(string tableKeySuffixTmp in dateFixList)
                {
                    BuildDateTable(sqlite, tableKeySuffixTmp);
                }

                sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
        }

        #region 调整historyInfoDic
        /// <summary>
        /// Records the ckey of every account/day in the job range under its month. A day with no
        /// download info adds an empty ckey.
        /// </summary>
        private void AdjustHistoryInfo(AGReportDownloadTask jobTask, Dictionary<string, AGDownLoadInfo> downloadInfoDic, ref Dictionary<string, List<string>> historyInfoDic)
        {
            int accid = -1;
            string tableKeySuffix = null;
            string ckey = null;
            DateTime startDate = jobTask.StartDate.Date;
            DateTime endDate = jobTask.EndDate.Date;
            foreach (string accountname in jobTask.AccName)
            {
                // GetAccID turns the account name into the accid that is used in the
                // accid_yyyyMMdd keys of downloadInfoDic.
                accid = RENTETIXCache.GetAccID(accountname);
                for (; startDate <= endDate; startDate = startDate.AddDays(1))
                {
                    tableKeySuffix = startDate.ToString("yyyyMM");
                    // An empty ckey added here makes GetKeywordDailyReportDataFromDB return null
                    // for that entry instead of querying.
                    ckey = GetCkey(accid, startDate, downloadInfoDic);
                    if (!historyInfoDic.ContainsKey(tableKeySuffix))
                    {
                        historyInfoDic.Add(tableKeySuffix, new List<string>());
                    }
                    historyInfoDic[tableKeySuffix].Add(ckey);
                }
            }
        }
        #endregion

        #region 下载AGReport报告
        /// <summary>
        /// Runs one whole download. It decides which days to fetch, submits the jobs, writes their
        /// download-info rows, deletes outdated data, creates the month tables, then writes or
        /// saves what is already available locally, and finally polls the server jobs and processes
        /// each one as it finishes. historyInfoDic comes back mapping yyyyMM to ckeys. With
        /// isSaveAsFile set, a report file is produced, and otherwise every day ends up in the
        /// database.
        /// </summary>
        private bool DownLoadReportFile(AGReportDownloadTask curDownloadTask, BindingList<AGReportDownloadTask> dataSourceList, ref Dictionary<string, List<string>> historyInfoDic, ref string msg,bool isSaveAsFile)
        {
            // Passed to job submission and status checks, and filled here when a download fails.
            // Any entry stops the polling loop and makes the method return false.
            List<AGReportDownloadTask> failJobList = new List<AGReportDownloadTask>();
            Dictionary<string, List<string>> delInfoDic = new Dictionary<string, List<string>>();

            // Any dictionary the caller passed in is discarded. GetAllJobId, through
            // GetNeededDownloadInfo, assigns the final instance.
            historyInfoDic = new Dictionary<string, List<string>>();
            Dictionary<string, AGDownLoadInfo> downloadInfoDic = new Dictionary<string, AGDownLoadInfo>();
            // Will hold account/days whose earlier download is still on disk as an unzipped file
            // but has not been saved to the database.
            Dictionary<string, AGDownLoadInfo> needSaveDBInfoDic = new Dictionary<string, AGDownLoadInfo>();

            CLLog.Info("GetAllJobId() --  Start -- " + DateTime.Now);
            // Jobs are submitted and their download-info rows written before any waiting starts.
            // Later status and file-name updates find these rows by ckey.
            Dictionary<int, AGReportDownloadTask> jobsDic = GetAllJobId(curDownloadTask, failJobList, ref downloadInfoDic, ref historyInfoDic, ref delInfoDic, ref  needSaveDBInfoDic, ref msg);
            AddDownLoadInfoToDB(jobsDic, downloadInfoDic);

            SetDownloadProgress(curDownloadTask, dataSourceList, 5);

            CLLog.Info("GetAllJobId() --  End -- " + DateTime.Now);

            // progressStep is the amount added for each saved ckey written to the file and for
            // each completed job.
            progressStep = GetProgressStep(historyInfoDic, jobsDic);

            // Outdated rows are deleted before the monthly tables are created and before new data
            // is inserted.
            DeleteOutdateDataInDB(delInfoDic);
            CreateDataTable(downloadInfoDic);

            // With isSaveAsFile set, days already stored in the database are written first, then
            // days that only have an unzipped file. Freshly downloaded days are appended as each
            // job completes.
            if (isSaveAsFile)
            {
                WriteFileHeader(curDownloadTask);

                WriteDataFromDBToFile(curDownloadTask, dataSourceList, historyInfoDic);

                foreach (string accountCode in needSaveDBInfoDic.Keys)
                {
                    CLLog.Info(string.Format("WriteDataToFile() begins. cid:{0} accid:{1} reportDate:{2} ckey:{3}",
                        needSaveDBInfoDic[accountCode].Cid,
                        needSaveDBInfoDic[accountCode].Accid,
                        needSaveDBInfoDic[accountCode].RptDate,
                        needSaveDBInfoDic[accountCode].CKey));
                    // The file is left in place here, because only AddREVDataToDB deletes it, and
                    // it does so after saving.
                    WriteDataFromFileToFile(needSaveDBInfoDic[accountCode]);

                    // The file-only days are also handed to the background manager, which loads
                    // them into the database later.
                    BackGroundProManager.GetInstance().AddWaitingTaskInfo(needSaveDBInfoDic[accountCode]);
                    CLLog.Info(string.Format("WriteDataToFile() ends. cid:{0} accid:{1} reportDate:{2} ckey:{3}",
                        needSaveDBInfoDic[accountCode].Cid,
                        needSaveDBInfoDic[accountCode].Accid,
                        needSaveDBInfoDic[accountCode].RptDate,
                        needSaveDBInfoDic[accountCode].CKey));
                }
            }
            else
            {
                // Without a report file, days that exist only as files are loaded into the
                // database now. Each one that reaches Saved is added to historyInfoDic under its
                // month, so the daily read includes it. A day whose save fails is left out.
                foreach (AGDownLoadInfo fileInfo in needSaveDBInfoDic.Values)
                {
                    AddREVDataToDB(fileInfo);
                    if (fileInfo.Status == (int)DownloadStatus.Saved)
                    {
                        string fileDateFix = fileInfo.RptDate.ToString("yyyyMM");
                        if (!historyInfoDic.ContainsKey(fileDateFix))
                        {
                            historyInfoDic.Add(fileDateFix, new List<string>());
                        }
                        historyInfoDic[fileDateFix].Add(fileInfo.CKey);
                    }
                }
            }

            #region 等待服务器处理下载任务,并下载数据
            int runNum = 0;
            // One count per distinct job ID. The loop has no time limit, and it ends only when
            // every job has been processed or a failure has been recorded.
            int maxRunNum = jobsDic.Keys.Count;
            if (maxRunNum > 0)
            {
                List<int> hasDownLoadList = new List<int>();
                // Polls every three seconds. Each finished job is downloaded once
                // (hasDownLoadList), and the loop ends when all jobs are counted or any job fails.
                while (runNum < maxRunNum)
                {
                    // The sleep comes before the first status check, so even a job that has
                    // already finished waits three seconds.
                    Thread.Sleep(3000);
                    CLLog.Debug("LoopJobStatus ---- " + DateTime.Now);
                    if (failJobList.Count > 0) break;
                    foreach (int jobID in jobsDic.Keys)
                    {
                        if (hasDownLoadList.Contains(jobID))
                        {
                            continue;
                        }
                        if (failJobList.Count > 0)
                        {
                            break;
                        }

                        // A true result means the job is ready to download. A false result without
                        // a recorded failure leaves the job for the next round.
                        if (CheckJobStatus(jobID, jobsDic[jobID], failJobList, ref msg))
                        {
                            // DownloadRptFile takes a single ArrayList and casts its items back by
                            // position, so the order must stay job ID, task, downloadInfoDic,
                            // isSaveAsFile.
                            ArrayList param = new ArrayList();
                            param.Add(jobID);
                            param.Add(jobsDic[jobID]);
                            param.Add(downloadInfoDic);
                            param.Add(isSaveAsFile);
                            if (!DownloadRptFile(param))
                            {
                                failJobList.Add(jobsDic[jobID]);
                                msg = "下载失败原因：服务器下载失败";
                                // break leaves only the foreach loop. The while loop then sleeps
                                // once more and exits at its failJobList check.
                                break;
                            }

                            // Adds the new ckeys for this job's days to historyInfoDic. The daily
                            // report path reads data back through that dictionary.
                            AdjustHistoryInfo(jobsDic[jobID], downloadInfoDic, ref historyInfoDic);

                            hasDownLoadList.Add(jobID);
                            // runNum rises once for each job because hasDownLoadList stops a job
                            // from being counted twice, so reaching maxRunNum means every job has
                            // been downloaded.
                            runNum++;
                            downloadProgress += progressStep;
                            SetDownloadProgress(curDownloadTask, dataSourceList, downloadProgress);
                        }
                    }//for
                }//while (runNum < maxRunNum)
            }//if (maxRunNum > 0)

            // Closes the report writer opened by WriteFileHeader. It runs on success and on
            // failure.
            if (writer != null)
            {
                writer.Flush();
                writer.Close();
                writer.Dispose();
            }

            #endregion
            // The result is true only when no job failed. Zero submitted jobs also counts as
            // success.
            return (failJobList.Count == 0);
        }
        /// <summary>
        /// Writes the download-info rows for every day of every submitted job, all with status
        /// None, over one shared connection. This has to happen before polling, because
        /// UpdateDownLoadInfoData and UpdateTrackingREVDownLoadInfoStatus later update these rows
        /// by ckey.
        /// </summary>
        private void AddDownLoadInfoToDB(Dictionary<int, AGReportDownloadTask> jobsDic, Dictionary<string, AGDownLoadInfo> downloadInfoDic)
        {
            SQLite.SQLite sqlite = new SQLite.SQLite();
            sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            foreach (int jobID in jobsDic.Keys)
            {
                addTrackingREVDownLoadInfoDataToDB(sqlite, jobsDic[jobID], downloadInfoDic);
            }
            sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
        }
        #endregion

        #region 调用DDL生成任务 SubmitReportTask

        #region 获取ArrayList<AGTaskExecDetail>
        #region 获取JobId信息
        #region GetAllJobId()
        /// <summary>
        /// Works out which account/days must be downloaded and submits one server job per account
        /// for each contiguous range of up to seven days. It returns the accepted jobs keyed by
        /// server job ID and fills the four ref dictionaries through GetNeededDownloadInfo. A null
        /// task returns null.
        /// </summary>
        private Dictionary<int, AGReportDownloadTask> GetAllJobId(AGReportDownloadTask curDownloadTask, List<AGReportDownloadTask> failJobList
            , ref Dictionary<string, AGDownLoadInfo> downloadInfoDic, ref Dictionary<string, List<string>> historyInfoDic, ref Dictionary<string, List<string>> delInfoDic,
            ref Dictionary<string, AGDownLoadInfo> needSaveDBInfoDic, ref string msg)
        {
            if (curDownloadTask == null) return null;
            Dictionary<int, AGReportDownloadTask> jobsDic = new Dictionary<int, AGReportDownloadTask>();

            delInfoDic = new Dictionary<string, List<string>>();
            historyInfoDic = new Dictionary<string, List<string>>();
            downloadInfoDic = new Dictionary<string, AGDownLoadInfo>();
            needSaveDBInfoDic = new Dictionary<string, AGDownLoadInfo>();

            Dictionary<string, List<AGDownLoadInfo>> jobsTaskInfoDic = GetNeededDownloadInfo(curDownloadTask, ref downloadInfoDic, ref historyInfoDic, ref delInfoDic, ref  needSaveDBInfoDic);

            AGReportDownloadTask newDownLoadTask = null;
            int jobID = -1;
            List<DateTime> dateList = null;
            Dictionary<DateTime, DateTime> dateDic = null;
            foreach (string accountName in jobsTaskInfoDic.Keys)
            {
                // An account appears in jobsTaskInfoDic only together with its first day, so
                // neither helper gets an empty list here.
                dateList = getDateList(jobsTaskInfoDic[accountName]);
                dateDic = getDownloadDate(dateList);
                foreach (DateTime time in dateDic.Keys)
                {
                    // Only a positive jobID is kept. newDownLoadTask is filled by reference with
                    // the task for this single account and range, and that task is what jobsDic
                    // stores.
                    jobID = SubmitReportTaskToServer(curDownloadTask, accountName, time, dateDic[time], failJobList, ref newDownLoadTask, ref msg);
                    // Jobs are keyed by server job ID. A duplicate ID returned for another range
                    // keeps only the first task.
                    if (jobID > 0 && !jobsDic.ContainsKey(jobID))
                    {
                        jobsDic.Add(jobID, newDownLoadTask);
                    }
                }
            }

            return jobsDic;
        }

        /// <summary>
        /// Returns, for each account name, the days that must be downloaded, each with a new
        /// AGDownLoadInfo. As a side effect, every other day goes into historyData, delData or
        /// needSaveDBInfoDic through IsNeedDownLoad. After an exception, the partly filled result
        /// is returned.
        /// </summary>
        private Dictionary<string, List<AGDownLoadInfo>> GetNeededDownloadInfo(AGReportDownloadTask curDownloadTask, ref Dictionary<string, AGDownLoadInfo> downloadInfo, ref Dictionary<string, List<string>> historyData, ref Dictionary<string, List<string>> delData, ref Dictionary<string, AGDownLoadInfo> needSaveDBInfoDic)
        {
            if (curDownloadTask == null) return null;
            #region
            Dictionary<string, List<AGDownLoadInfo>> needUpdataInfo = new Dictionary<string, List<AGDownLoadInfo>>();
            downloadInfo = new Dictionary<string, AGDownLoadInfo>();
            historyData = new Dictionary<string, List<string>>();
            delData = new Dictionary<string, List<string>>();
            needSaveDBInfoDic = new Dictionary<string, AGDownLoadInfo>();
            #endregion
            try
            {
                #region
                Dictionary<string, List<DateTime>> accNameAndDate = GetAllAccNameAndDate(curDownloadTask);

                // On an error, GetUpdateTimeInfoFromServer logs it and returns what it had
                // collected. Days without a server time then keep their local entry if they have
                // one.
                Dictionary<string, AGUpdateTimeInfo> updateTimeInfo = GetUpdateTimeInfoFromServer(curDownloadTask);
                // GetExistDownloadInfoFromDB returns an empty dictionary after a database error,
                // and in that case every requested day counts as missing and is downloaded.
                Dictionary<string, AGDownLoadInfo> existDownloadInfo = GetExistDownloadInfoFromDB();
                #endregion
                if (existDownloadInfo != null)
                {
                    AGDownLoadInfo info = null;
                    string accNameDateKey = null;
                    int accid = -1;
                    #region
                    foreach (string accName in accNameAndDate.Keys)
                    {
                        foreach (DateTime rptdate in accNameAndDate[accName])
                        {
                            accid = RENTETIXCache.GetAccID(accName);
                            //获取key 即accid_rptdate(yyyyMMdd)
                            accNameDateKey = string.Format("{0}_{1}", accid, rptdate.ToString("yyyyMMdd"));
                            // The key format accid_yyyyMMdd must match
                            // GetUpdateTimeInfoFromServer, GetExistDownloadInfoFromDB and
                            // GetAGDownloadInfo.
                            if (IsNeedDownLoad(curDownloadTask.HaveRouteData, accNameDateKey, updateTimeInfo, existDownloadInfo, ref historyData, ref delData, ref needSaveDBInfoDic))
                            {
                                if (!needUpdataInfo.ContainsKey(accName))
                                {
                                    needUpdataInfo.Add(accName, new List<AGDownLoadInfo>());
                                }
                                info = new AGDownLoadInfo();
                                info.TaskType = (int)BaseTask.eTaskType.GetRPT;
                                AGUpdateTimeInfo timeInfo = null;
                                // When the server gave no time for this day, the current user's
                                // CID is used and UpdateTime stays MinValue. On a later run, any
                                // server time then compares as newer and triggers a download.
                                updateTimeInfo.TryGetValue(accNameDateKey, out timeInfo);
                                info.Cid = timeInfo != null ? timeInfo.Cid : NorraTor.Common.UserInfoHelper.GetInstance().Account.UserCID;
                                info.AccName = accName;
                                info.Accid = accid;
                                info.RptDate = rptdate;
                                info.UpdateTime = timeInfo != null ? timeInfo.UpdateTime : DateTime.MinValue;
                                // Each download gets a fresh GUID ckey. All rows stored for that
                                // account/day are tagged with it and deleted by it.
                                info.CKey = Guid.NewGuid().ToString();
                                info.IsContainsRouteData = curDownloadTask.HaveRouteData;
                                needUpdataInfo[accName].Add(info);

                                // Two account names that map to the same accid produce the same
                                // key. Only the first info is indexed, even though both are added
                                // to their account's list.
                                if (!downloadInfo.ContainsKey(accNameDateKey))
                                {
                                    downloadInfo.Add(accNameDateKey, info);
                                }

                                CLLog.Info("GetNeedUpdateData() --  accName -- " + accName + " -- rptDate --" + rptdate);
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                CLLog.Error("GetNeedUpdateData() Error.", e);
            }
            return needUpdataInfo;
        }

        /// <summary>
        /// Expands the task into every date from StartDate to EndDate inclusive for each account
        /// name, keeping StartDate's time of day. For example, a three-day range gives three dates.
        /// A name that appears twice in AccName reuses its list, so its dates are added twice.
        /// </summary>
        private Dictionary<string, List<DateTime>> GetAllAccNameAndDate(AGReportDownloadTask agTask)
        {
            if (agTask == null) return null;
            Dictionary<string, List<DateTime>> accNameAndDate = new Dictionary<string, List<DateTime>>();
            #region
            int accid = 0;
            foreach (string accName in agTask.AccName)
            {
                if (!accNameAndDate.ContainsKey(accName))
                {
                    accNameAndDate.Add(accName, new List<DateTime>());
                }
                accid = RENTETIXCache.GetAccID(accName);
                for (DateTime tempDate = agTask.StartDate; tempDate.CompareTo(agTask.EndDate) <= 0; tempDate = tempDate.AddDays(1))
                {
                    if (accNameAndDate.ContainsKey(accName))
                    {
                        accNameAndDate[accName].Add(tempDate);
                    }
                }
            }
            #endregion
            return accNameAndDate;
        }
        /// <summary>
        /// Loads every row of TrackingREVDownLoadInfo, with no filter, into a dictionary keyed by
        /// accid_yyyyMMdd. The result is returned even after a logged error, so it is never null.
        /// </summary>
        private Dictionary<string, AGDownLoadInfo> GetExistDownloadInfoFromDB()
        {
            Dictionary<string, AGDownLoadInfo> oldDowndloadInfos = new Dictionary<string, AGDownLoadInfo>();
            #region
            string sql = null;
            SQLite.SQLite db = null;
            string accNameDateKey = null;
            DataTable dt = null;
            #endregion

            db = new SQLite.SQLite();

            db.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            try
            {
                sql = string.Format("SELECT * FROM TrackingREVDownLoadInfo", NorraTor.Common.UserInfoHelper.GetInstance().Account.UserCID);
                dt = db.GetDataTable(sql);
                if (dt != null)
                {
                    DateTime rptDate = DateTime.MinValue;
                    DateTime updateTime = DateTime.MinValue;
                    int cid = -1;
                    int accid = 0;
                    int haveRouteData = 0;
                    int status = 0;
                    AGDownLoadInfo agDownLoadInfo = null;
                    #region
                    foreach (DataRow dr in dt.Rows)
                    {
                        // TryParse writes 0 for an unreadable number and MinValue for an
                        // unreadable date. A row with an unreadable report date therefore gets the
                        // key accid_00010101.
                        int.TryParse(dr["cid"].ToString(), out cid);
                        int.TryParse(dr["accid"].ToString(), out accid);
                        int.TryParse(dr["haveRouteData"].ToString(), out haveRouteData);
                        int.TryParse(dr["status"].ToString(), out status);

                        DateTime.TryParse(dr["reportDate"].ToString(), out rptDate);
                        DateTime.TryParse(dr["updateTime"].ToString(), out updateTime);

                        accNameDateKey = string.Format("{0}_{1}", accid, (rptDate.ToString("yyyyMMdd")));

                        agDownLoadInfo = new AGDownLoadInfo();
                        agDownLoadInfo.TaskType = (int)BaseTask.eTaskType.GetRPT;
                        agDownLoadInfo.Cid = cid;
                        agDownLoadInfo.Accid = accid;
                        agDownLoadInfo.AccName = RENTETIXCache.GetAccName(accid);
                        agDownLoadInfo.CKey = dr["ckey"].ToString();
                        agDownLoadInfo.RptDate = rptDate;
                        agDownLoadInfo.UpdateTime = updateTime;
                        // haveRouteData is stored as 1 or 0, and any other value reads as false.
                        agDownLoadInfo.IsContainsRouteData = (haveRouteData == 1);
                        agDownLoadInfo.Status = status;
                        agDownLoadInfo.FileName = dr["fileName"].ToString();
                        // When several rows share an account/day, the first row read is kept.
                        if (!oldDowndloadInfos.ContainsKey(accNameDateKey))
                        {
                            oldDowndloadInfos.Add(accNameDateKey, agDownLoadInfo);
                        }
                    }
                    #endregion
                }

            }
            catch (Exception e)
            {
                CLLog.Error("GetExistDownloadInfoFromDB() :  ", e);
            }
            finally
            {
                db.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
            return oldDowndloadInfos;
        }

        /// <summary>
        /// Sorts one account/day key into exactly one bucket. A key missing locally must be
        /// downloaded. A local key is downloaded again when the server update time is newer, when
        /// route data is now wanted but was stored without it, when the status is still None, or
        /// when the status is ToBeUnZip but its unzipped file is gone. Otherwise a Saved key is
        /// read back from the database (historyInfo), and any other status is rewritten from its
        /// existing file (needSaveDBInfoDic).
        /// </summary>
        private bool IsNeedDownLoad(bool haveRouteData, string key, Dictionary<string, AGUpdateTimeInfo> updateTimeInfoDic, Dictionary<string, AGDownLoadInfo> existDownloadInfoDic, ref Dictionary<string, List<string>> historyInfo, ref Dictionary<string, List<string>> delInfo, ref Dictionary<string, AGDownLoadInfo> needSaveDBInfoDic)
        {
            bool result = false;
            string dateFix = string.Empty;
            if (existDownloadInfoDic.ContainsKey(key))
            {
                // The month of the stored entry decides where its ckey is queued, whether for
                // deletion or for reading back.
                dateFix = existDownloadInfoDic[key].RptDate.ToString("yyyyMM");
                #region
                // If the server returned no update time for this key, result stays false, so an
                // existing local entry is reused rather than downloaded.
                if (updateTimeInfoDic.ContainsKey(key))
                {
                    // For example, an entry that is already Saved is still downloaded again when
                    // its stored UpdateTime is earlier than the server's.
                    if (existDownloadInfoDic[key].UpdateTime < updateTimeInfoDic[key].UpdateTime)
                    {
                        result = true;
                    }
                    else if (haveRouteData && !existDownloadInfoDic[key].IsContainsRouteData)
                    {
                        result = true;
                    }
                    else if (existDownloadInfoDic[key].Status == (int)DownloadStatus.None
                        || (existDownloadInfoDic[key].Status == (int)DownloadStatus.ToBeUnZip
                        && (string.IsNullOrEmpty(existDownloadInfoDic[key].FileName)
                        || !File.Exists(existDownloadInfoDic[key].FileName))))
                    {
                        result = true;
                    }
                }
                // A download replaces the old entry, so the old ckey is queued by month for
                // deletion from the download-info table and both monthly data tables.
                if (result)
                {
                    if (!delInfo.ContainsKey(dateFix))
                    {
                        delInfo.Add(dateFix, new List<string>());
                    }
                    delInfo[dateFix].Add(existDownloadInfoDic[key].CKey);
                }
                else if (existDownloadInfoDic[key].Status == (int)DownloadStatus.Saved)
                {
                    if (!historyInfo.ContainsKey(dateFix))
                    {
                        historyInfo.Add(dateFix, new List<string>());
                    }
                    historyInfo[dateFix].Add(existDownloadInfoDic[key].CKey);
                }
                else
                {
                    if (!needSaveDBInfoDic.ContainsKey(key))
                    {
                        needSaveDBInfoDic.Add(key, existDownloadInfoDic[key]);
                    }
                }
                #endregion
            }
            else
            {
                // A day with no local entry is always downloaded, whatever the server reported for
                // it.
                result = true;
            }
            return result;
        }

        //将rptTimeList中的时间转换成 date集合
        private List<DateTime> getDateList(List<AGDownLoadInfo> downLoadInfoList)
        {
            // Returns the report dates in the order they were added. getDownloadDate sorts them
            // afterwards.
            if (downLoadInfoList == null || downLoadInfoList.Count == 0) return null;
            List<DateTime> dateTimes = new List<DateTime>();
            foreach (AGDownLoadInfo downLoadInfo in downLoadInfoList)
            {
                dateTimes.Add(downLoadInfo.RptDate);
            }
            return dateTimes;
        }

        /// <summary>
        /// Groups the sorted report dates into download ranges, one server job per range. A range
        /// ends at a gap in the dates or once it spans seven days. For example, dates 1,2,3,5,6
        /// give {1→3, 5→6}, and ten consecutive days 1..10 give {1→7, 8→10}. The list is sorted in
        /// place, so the caller's list is reordered. An empty or null list returns null.
        /// </summary>
        private Dictionary<DateTime, DateTime> getDownloadDate(List<DateTime> updateDateList)
        {
            if (updateDateList == null || updateDateList.Count == 0) return null;

            Dictionary<DateTime, DateTime> downloadDateDic = new Dictionary<DateTime, DateTime>();
            updateDateList.Sort();

            #region
            DateTime tempDate1 = updateDateList[0].Date;
            for (int index = 0; index < updateDateList.Count; index++)
            {
                DateTime tempIndexDate = updateDateList[index].Date;
                DateTime tempIndexNewDate = DateTime.MaxValue;
                if (index < updateDateList.Count - 1)
                {
                    tempIndexNewDate = updateDateList[index + 1].Date;
                }
                // The first test closes the range when the next date is not the following day. For
                // the last element the next date is MaxValue, so the last range always closes. The
                // second test closes a range that has reached seven days (start + 6).
                if (tempIndexDate.AddDays(1) < tempIndexNewDate || tempDate1.AddDays(6) == tempIndexDate)
                {
                    // A start date that is already present keeps its first range and is not
                    // overwritten.
                    if (!downloadDateDic.ContainsKey(tempDate1))
                    {
                        downloadDateDic.Add(tempDate1, tempIndexDate);
                    }
                    // The next range starts at the following date. After the last element this
                    // becomes MaxValue, but the loop has ended by then.
                    tempDate1 = tempIndexNewDate;
                }
            }
            #endregion

            return downloadDateDic;
        }
        #endregion
        #endregion

        //下载AGReport文件
        private bool DownloadRptFile(object param)
        {
            // Processes one finished server job. It downloads the job's index file, then for each
            // day listed there downloads and unzips that day's archive, records the file in the
            // download-info row, and appends the rows to the report or saves them to the database.
            // It returns false at the first failed download, failed unzip or unrequested day, and
            // days handled before that stay processed.
            ArrayList paramArray = (ArrayList)param;
            int jobId = (int)paramArray[0];
            AGReportDownloadTask agTask = (AGReportDownloadTask)paramArray[1];
            Dictionary<string, AGDownLoadInfo> downloadInfoDic = (Dictionary<string, AGDownLoadInfo>)paramArray[2];
            bool isSaveAsFile = (bool)paramArray[3];

            string agReportDIR = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\AGReport\\";
            DataReader ddlAgent = new DataReader();
            // DataReader provides the download URL of the job's index file from the job ID alone.
            string url = ddlAgent.GetAGReportUrl(jobId);
            // The index file is named after the job ID. fileName is then reused in the loop for
            // each day's unzipped csv.
            string fileName = agReportDIR + jobId + ".csv";

            if (!DownloadFile(url, fileName))
            {
                return false;
            }

            string zipFileName = null;
            // Each entry read from the index file carries cid, accid and report date, and its
            // FileName is used as the URL of that day's archive in DownloadFile below.
            List<AGDownLoadInfo> infoList = GetDownloadInfoFromFile(fileName);
            AGDownLoadInfo info = null;
            foreach (AGDownLoadInfo rulInfo in infoList)
            {
                // Per-day files are named cid_accid_yyyyMMdd. The csv name built here is the one
                // recorded as the info's FileName after unzipping.
                zipFileName = agReportDIR + rulInfo.Cid + "_" + rulInfo.Accid + "_" + rulInfo.RptDate.ToString("yyyyMMdd") + ".zip";
                fileName = agReportDIR + rulInfo.Cid + "_" + rulInfo.Accid + "_" + rulInfo.RptDate.ToString("yyyyMMdd") + ".csv";
                // Leftover files from an earlier run for the same cid/account/day are removed
                // before downloading.
                File.Delete(zipFileName);
                File.Delete(fileName);
                // The day is matched by accid and date to the info created in this run, so its
                // rows get the ckey generated for that day in GetNeededDownloadInfo.
                info = GetAGDownloadInfo(rulInfo.Accid, rulInfo.RptDate, downloadInfoDic);
                // A day the server returned but that was not requested in this run fails the whole
                // job.
                if (info == null) return false;

                if (!DownloadFile(rulInfo.FileName, zipFileName) || !UnZipFile(zipFileName))
                {
                    return false;
                }

                // The route flag follows the task of this job and is stored with the rows, and
                // IsNeedDownLoad compares it on later runs.
                info.IsContainsRouteData = agTask.HaveRouteData;
                // ToBeUnZip with a file name marks a day whose data exists only as a file.
                // IsNeedDownLoad reuses the file while it still exists.
                info.Status = (int)DownloadStatus.ToBeUnZip;
                info.FileName = fileName;
                // The row inserted with status None now records ToBeUnZip and the file path, found
                // by ckey.
                UpdateDownLoadInfoData(info);
                // In file mode the rows go straight to the report and are loaded into the database
                // later by the background manager. Otherwise they are saved to the database now.
                if (isSaveAsFile)
                {
                    CLLog.Info("WriteDataToFile() -- " + rulInfo.Accid + " -- " + rulInfo.RptDate + " -- Start  -- " + DateTime.Now);
                    WriteDataFromFileToFile(info);
                    BackGroundProManager.GetInstance().AddWaitingTaskInfo(info);

                    CLLog.Info("WriteDataToFile() -- " + rulInfo.Accid + " -- " + rulInfo.RptDate + " -- End -- " + DateTime.Now);
                }
                else
                {
                    CLLog.Info("AddREVDataToDB() -- " + rulInfo.Accid + " -- " + rulInfo.RptDate + " -- Start -- " + DateTime.Now);
                    AddREVDataToDB(info);

                    CLLog.Info("AddREVDataToDB() -- " + rulInfo.Accid + " -- " + rulInfo.RptDate + " -- End -- " + DateTime.Now);
                }
            }

            return true;
        }
        #endregion
        #endregion
        #region 获取DataTable

        /// <summary>
        /// 将source中的行按target的列添加到target中
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        private void MergeDataTable(DataTable source, DataTable target)
        {
            // A null source throws at source.Rows. Rows are appended, not matched by key, so rows
            // that repeat in both tables appear twice.
            DataRow dr = null;
            // Only the target's columns are copied, so every target column must also exist in the
            // source.
            foreach (DataRow row in source.Rows)
            {
                dr = target.NewRow();
                foreach (DataColumn col in target.Columns)
                {
                    // Values are copied by column name. A source column that the target lacks is
                    // ignored, and a target column that the source lacks throws.
                    dr[col.ColumnName] = row[col.ColumnName];
                }
                target.Rows.Add(dr);
            }
        }
        #region get KeyWordDailyReportData
        /// <summary>
        /// 获取Keyword日报表数据
        /// </summary>
        /// <param name="historyInfoDic"></param>
        /// <param name="isContainsRouteData"></param>
        /// <returns></returns>
        private DataTable GetKeywordDailyReportData(Dictionary<string, List<string>> historyInfoDic, bool isContainsRouteData)
        {
            // Concatenates every ckey's rows in dictionary order. The first table becomes the
            // result, and later ones are copied into it by its columns.
            if (historyInfoDic == null) return null;
            DataTable dt = null;
            DataTable dtTemp = null;
            foreach (string dateFix in historyInfoDic.Keys)
            {
                foreach (string ckey in historyInfoDic[dateFix])
                {
                    dtTemp = GetKeywordDailyReportDataFromDB(dateFix, ckey, isContainsRouteData);
                    if (dt == null)
                    {
                        dt = dtTemp;
                    }
                    else
                    {
                        MergeDataTable(dtTemp, dt);
                    }
                }
            }

            return dt;
        }
        #endregion
        #region getKeywordSumReportData
        /// <summary>
        /// 获取Keyword汇总数据
        /// </summary>
        /// <param name="agTask"></param>
        /// <returns></returns>
        private DataTable getKeywordSumReportData(AGReportDownloadTask agTask)
        {
            if (agTask == null) return null;
            DataTable dt = null;
            try
            {
                DataTable allDt = null;
                DataTable recordDT = null;
                // Ckeys are looked up per account and day from the download-info table, so only
                // days that have an info row can contribute rows.
                Dictionary<string, AGDownLoadInfo> downLoadInfoDic = GetExistDownloadInfoFromDB();
                // Dates are split by yyyyMM because each month is stored in its own table.
                Dictionary<string, List<DateTime>> dateDic = GetDateDic(agTask.StartDate, agTask.EndDate);
                foreach (string accName in agTask.AccName)
                {
                    allDt = null;
                    // accid is needed both to build the accid_yyyyMMdd ckey lookups and as the
                    // filter in MoreMonthDataSum.
                    int accid = RENTETIXCache.GetAccID(accName);

                    foreach (string dateFix in dateDic.Keys)
                    {
                        List<DateTime> dateList = dateDic[dateFix];
                        // Each month's rows are already grouped by src1, src2 and src3 in SQL.
                        // Joining several months can leave several rows per src3, and
                        // MoreMonthDataSum groups them again.
                        recordDT = getKeywordSumReportDataFromDB(accid, dateList, downLoadInfoDic);
                        if (allDt == null)
                        {
                            allDt = recordDT;
                        }
                        else
                        {
                            MergeDataTable(recordDT, allDt);
                        }
                        recordDT = null;
                    }

                    //克隆dt结构
                    if (dt == null)
                    {
                        // The result schema is cloned from the first account's merged table. ip is
                        // removed because it only serves to derive position.
                        dt = allDt.Clone();
                        dt.Columns.Remove("ip");
                    }

                    // When the range spans several monthly tables, each account's rows are grouped
                    // again across months. A single month is already grouped by the SQL query.
                    if (dateDic.Keys.Count > 1 && allDt != null)
                    {
                        //跨月聚合
                        MoreMonthDataSum(accid, allDt, dt);
                    }
                    else
                    {
                        //单月聚合
                        if (allDt != null)
                        {
                            // Only the single-month path recomputes the ratios row by row. The
                            // multi-month path computes them from sums in getSumDataTable.
                            OneMonthDataSum(allDt, dt);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CLLog.Error("GetKeywordReportData() : ", e);
            }
            return dt;
        }
        //跨月聚合
        private void MoreMonthDataSum(int accid, DataTable allDt, DataTable sumDt)
        {
            // Groups only by accid and src3, not by src1 and src2, and matches the caller's accid
            // against the table's accid column. For each group, the sums come from every merged
            // month, and the descriptive columns come from the first row met.
            if (allDt == null || sumDt == null) return;
            DataRow dr = null;
            // Remembers the accid_src3 keys already summed. It is local, so grouping starts fresh
            // for each account.
            Dictionary<string, string> recordTemp = new Dictionary<string, string>();
            #region
            string src3 = null;
            string accountKey = null;
            string condition = null;
            double position = -1;
            double ip = 0;
            double rollUpPosition = -1;
            object sumimp = null;
            object sumcost = null;
            object sumIP = null;
            object sumclick = null;
            object sumorev = null;
            object sumrev1 = null;
            object sumrev2 = null;
            object sumrev3 = null;
            object sumrev4 = null;
            object sumrev5 = null;
            object sumrev6 = null;
            object sumrev7 = null;
            object sumrev8 = null;
            object sumrev9 = null;
            object sumrev10 = null;
            object sumrev11 = null;
            object sumrev12 = null;
            #endregion

            foreach (DataRow row in allDt.Rows)
            {
                src3 = row["src3"].ToString();
                accountKey = accid + "_" + src3;

                // Each accid_src3 is summed once over every month's rows. Later rows with the same
                // key are skipped, and the first row supplies the descriptive columns.
                if (!recordTemp.ContainsKey(accountKey))
                {
                    // This is DataTable expression syntax, where string literals take the same
                    // doubled-quote escaping as SQL.
                    condition = "accid =" + accid + " AND src3 = '" + EscapeSqlValue(src3) + "'";
                    #region
                    // Compute returns DBNull when no rows match. The later TryParse calls then
                    // fail and leave 0.
                    sumimp = allDt.Compute("SUM(sumimp)", condition);
                    sumcost = allDt.Compute("SUM(sumcost)", condition);
                    sumclick = allDt.Compute("SUM(sumclick)", condition);
                    sumorev = allDt.Compute("SUM(orev)", condition);
                    sumrev1 = allDt.Compute("SUM(rev1)", condition);
                    sumrev2 = allDt.Compute("SUM(rev2)", condition);
                    sumrev3 = allDt.Compute("SUM(rev3)", condition);
                    sumrev4 = allDt.Compute("SUM(rev4)", condition);
                    sumrev5 = allDt.Compute("SUM(rev5)", condition);
                    sumrev6 = allDt.Compute("SUM(rev6)", condition);
                    sumrev7 = allDt.Compute("SUM(rev7)", condition);
                    sumrev8 = allDt.Compute("SUM(rev8)", condition);
                    sumrev9 = allDt.Compute("SUM(rev9)", condition);
                    sumrev10 = allDt.Compute("SUM(rev10)", condition);
                    sumrev11 = allDt.Compute("SUM(rev11)", condition);
                    sumrev12 = allDt.Compute("SUM(rev12)", condition);
                    sumIP = allDt.Compute("SUM(ip)", condition);
                    // position here holds the summed impressions, not a position, and it is the
                    // divisor of the weighted average below.
                    double.TryParse(sumimp.ToString(), out position);
                    double.TryParse(sumIP.ToString(), out ip);
                    // Rebuilds the weighted average position over all months from the summed ip
                    // and impressions. It is 0 when either sum is 0, which avoids division by
                    // zero.
                    rollUpPosition = (ip == 0 || position == 0) ? 0 : ip / position;
                    #endregion

                    dr = sumDt.NewRow();
                    // getSumDataTable copies the descriptive columns from this first row and
                    // writes the sums and recomputed ratios into the new row.
                    getSumDataTable(dr, row, sumimp, sumcost, sumclick, rollUpPosition, sumorev,
                        sumrev1, sumrev2, sumrev3, sumrev4, sumrev5, sumrev6, sumrev7, sumrev8, sumrev9, sumrev10, sumrev11, sumrev12);
                    sumDt.Rows.Add(dr);

                    recordTemp.Add(accountKey, accountKey);
                }
            }
        }

        //单月聚合
        private void OneMonthDataSum(DataTable allDt, DataTable sumDt)
        {
            // The rows of allDt are changed in place before they are copied. For example, sumimp
            // 200 with ip 600 gives position 3.
            if (allDt == null || sumDt == null) return;
            double sumCost = -1;
            double orev = -1;
            double sumClick = -1;
            double sumimp = -1;
            double ip = -1;
            foreach (DataRow dr in allDt.Rows)
            {
                double.TryParse(dr["sumimp"].ToString(), out sumimp);
                double.TryParse(dr["ip"].ToString(), out ip);
                double.TryParse(dr["sumcost"].ToString(), out sumCost);
                double.TryParse(dr["sumclick"].ToString(), out sumClick);
                double.TryParse(dr["orev"].ToString(), out orev);

                // Derived ratios are recomputed from the row's own sums before merging. For
                // example, cost 50 and clicks 20 give totalCPC 2.5, and orev 200 with cost 50
                // gives ROI 4. A zero on either side gives 0.
                dr["position"] = (sumimp == 0 || ip == 0) ? 0 : ip / sumimp;
                dr["totalCPC"] = (sumCost == 0 || sumClick == 0) ? 0 : sumCost / sumClick;
                dr["ROI"] = (orev == 0 || sumCost == 0) ? 0 : orev / sumCost;
            }
            // sumDt has no ip column, so MergeDataTable copies only the target's columns and ip is
            // dropped.
            MergeDataTable(allDt, sumDt);
        }

        /// <summary>
        /// Splits the inclusive range startDate to endDate into yyyyMM buckets, keeping startDate's
        /// time of day. For example, the last two days of one month plus the first two of the next
        /// give two keys with two dates each. Each bucket matches one monthly table.
        /// </summary>
        private Dictionary<string, List<DateTime>> GetDateDic(DateTime startDate, DateTime endDate)
        {
            Dictionary<string, List<DateTime>> dateDic = new Dictionary<string, List<DateTime>>();
            #region
            DateTime tempDate = startDate;
            string tableKeySuffix = null;
            while (tempDate.CompareTo(endDate) <= 0)
            {
                tableKeySuffix = tempDate.ToString("yyyyMM");
                if (!dateDic.ContainsKey(tableKeySuffix))
                {
                    dateDic.Add(tableKeySuffix, new List<DateTime>());
                }
                if (dateDic.ContainsKey(tableKeySuffix))
                {
                    dateDic[tableKeySuffix].Add(tempDate);
                }
                tempDate = tempDate.AddDays(1);
            }
            #endregion
            return dateDic;
        }
        #endregion

        #region getKeywordSumReportDataFromDB
        //统计数据写到末行
        private void getSumDataTable(DataRow dr, DataRow row, object sumimp, object sumcost, object sumclick, double avgPosition,
            object sumorev, object sumrev1, object sumrev2, object sumrev3, object sumrev4, object sumrev5, object sumrev6,
            object sumrev7, object sumrev8, object sumrev9, object sumrev10, object sumrev11, object sumrev12)
        {
            // Every column named here must exist in both rows. dr belongs to the clone of the
            // merged table, whose columns come from the SQL select in
            // getKeywordSumReportDataFromDB, less ip.
            dr["id"] = row["id"];
            dr["ckey"] = row["ckey"];
            dr["haveRouteData"] = row["haveRouteData"];

            dr["cid"] = row["cid"];
            dr["accid"] = row["accid"];
            dr["accname"] = row["accname"];
            dr["ideaurl"] = row["ideaurl"];
            dr["uv"] = row["uv"];
            dr["arrive"] = row["arrive"];
            dr["startdiff"] = row["startdiff"];

            dr["enddiff"] = row["enddiff"];
            dr["des1"] = row["des1"];
            dr["des2"] = row["des2"];
            dr["des3"] = row["des3"];
            dr["des4"] = row["des4"];
            dr["des5"] = row["des5"];
            dr["src1"] = row["src1"];
            dr["src2"] = row["src2"];
            dr["src3"] = row["src3"];
            dr["bid"] = row["bid"];
            dr["matchtype"] = row["matchtype"];
            dr["pause"] = row["pause"];
            dr["status"] = row["status"];
            dr["qs"] = row["qs"];
            dr["revsrcid"] = row["revsrcid"];
            dr["uid"] = row["uid"];
            dr["tag"] = row["tag"];
            dr["kwurl"] = row["kwurl"];
            dr["kwtrackingurl"] = row["kwtrackingurl"];
            dr["createtime"] = row["createtime"];
            dr["updatetime"] = row["updatetime"];
            dr["uname"] = row["uname"];

            // sumimp is stored exactly as Compute returned it, which is DBNull when nothing
            // matched. Cost, clicks and orev are parsed into doubles first, and a failed parse
            // stores 0.
            dr["sumimp"] = sumimp;

            double sumCost = -1;
            double sumClick = -1;
            double.TryParse(sumcost.ToString(), out sumCost);
            dr["sumcost"] = sumCost;
            double.TryParse(sumclick.ToString(), out sumClick);
            dr["sumclick"] = sumClick;

            double orev = -1;
            double.TryParse(sumorev.ToString(), out orev);
            dr["orev"] = orev;
            // The ratios are computed from the summed values. For example, a cost of 30 over 12
            // clicks gives 2.5, and a zero on either side gives 0.
            dr["totalCPC"] = (sumCost == 0 || sumClick == 0) ? 0 : sumCost / sumClick;
            dr["ROI"] = (orev == 0 || sumCost == 0) ? 0 : orev / sumCost;
            dr["position"] = avgPosition;

            dr["rev1"] = sumrev1;
            dr["rev2"] = sumrev2;
            dr["rev3"] = sumrev3;
            dr["rev4"] = sumrev4;
            dr["rev5"] = sumrev5;
            dr["rev6"] = sumrev6;
            dr["rev7"] = sumrev7;
            dr["rev8"] = sumrev8;
            dr["rev9"] = sumrev9;
            dr["rev10"] = sumrev10;
            dr["rev11"] = sumrev11;
            dr["rev12"] = sumrev12;
        }
        #endregion

        #region GetAGInfo
        #region getUpdateTime

        /// <summary>
        /// Asks the server, in a single GetUpdateTime call, for the latest update time of every
        /// account/day in the task, always using the current user's CID. It returns a dictionary
        /// keyed by accid_yyyyMMdd. After an exception it returns what had been collected, and a
        /// null task returns null.
        /// </summary>
        private Dictionary<string, AGUpdateTimeInfo> GetUpdateTimeInfoFromServer(AGReportDownloadTask curDownloadTask)
        {
            Dictionary<string, AGUpdateTimeInfo> updateTimeInfos = new Dictionary<string, AGUpdateTimeInfo>();
            try
            {
                #region
                if (curDownloadTask == null) return null;

                DataReader ddlAgent = new DataReader();

                List<AGUpdateTimeInfo> updateTimeInfoRequests = new List<AGUpdateTimeInfo>();
                int accid = 0;
                #endregion

                #region
                foreach (string accName in curDownloadTask.AccName)
                {
                    accid = RENTETIXCache.GetAccID(accName);

                    for (DateTime tempDate = curDownloadTask.StartDate; tempDate.CompareTo(curDownloadTask.EndDate) <= 0; tempDate = tempDate.AddDays(1))
                    {
                        AGUpdateTimeInfo updateTimeInfo = new AGUpdateTimeInfo();
                        updateTimeInfo.Cid = NorraTor.Common.UserInfoHelper.GetInstance().Account.UserCID;
                        updateTimeInfo.Accid = accid;
                        updateTimeInfo.RptDate = tempDate.Date;
                        updateTimeInfoRequests.Add(updateTimeInfo);
                    }//for
                }
                #endregion

                string key = null;
                AGUpdateTimeInfo oldInfo = null;
                AGUpdateTimeInfo newInfo = null;
                // A null response array throws in the foreach below. The error is logged and an
                // empty dictionary is returned.
                AGUpdateTimeInfo[] updateTimeInfoResponses = ddlAgent.GetUpdateTime(updateTimeInfoRequests.ToArray());


                #region
                foreach (AGUpdateTimeInfo updateTimeInfoRespons in updateTimeInfoResponses)
                {
                    oldInfo = updateTimeInfoRespons;
                    newInfo = new AGUpdateTimeInfo();
                    newInfo.Cid = oldInfo.Cid;
                    newInfo.Accid = oldInfo.Accid;
                    newInfo.RptDate = oldInfo.RptDate;
                    newInfo.UpdateTime = oldInfo.UpdateTime;

                    // Responses are keyed the same way as local entries. Duplicate keys keep the
                    // first response.
                    key = oldInfo.Accid + "_" + oldInfo.RptDate.ToString("yyyyMMdd");
                    if (!updateTimeInfos.ContainsKey(key))
                    {
                        updateTimeInfos.Add(key, newInfo);
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                CLLog.Error("getUpdateTime() : ", e);
            }

            return updateTimeInfos;
        }
        /// <summary>
        /// Reads the table and index templates for both table types from the agreportdata entry of
        /// AGDBConfig into the four template fields. On an error it logs, and the fields keep their
        /// earlier values, which are null on first use.
        /// </summary>
        private void getCreateTableSql()
        {
            try
            {
                AGDBConfig dbConfig = new AGDBConfig();
                AGDataBase db = dbConfig.AGDBs["agreportdata"];
                sqlREVReport = ((NorraTor.Entity.AGDB)(db.Tables["trackingrevreport"])).SQLText;
                sqlREVReportIndex = db.Tables["trackingrevreport"].Indexs;

                sqlLevelInfo = ((NorraTor.Entity.AGDB)(db.Tables["trackinglevelinfo"])).SQLText;
                sqlLevelInfoIndex = db.Tables["trackinglevelinfo"].Indexs;
            }
            catch (Exception e)
            {
                CLLog.Error("getCreativeTableSql() : ", e);
            }
        }

        private AGDownLoadInfo GetAGDownloadInfo(string accName, DateTime rptDate, Dictionary<string, AGDownLoadInfo> downloadInfoDic)
        {
            int accid = RENTETIXCache.GetAccID(accName);
            return GetAGDownloadInfo(accid, rptDate, downloadInfoDic);
        }

        /// <summary>
        /// Returns an empty string rather than null when the day has no info. Callers place it into
        /// SQL conditions, where it matches no row.
        /// </summary>
        private string GetCkey(int accid, DateTime rptDate, Dictionary<string, AGDownLoadInfo> downloadInfoDic)
        {
            AGDownLoadInfo info = GetAGDownloadInfo(accid, rptDate, downloadInfoDic);
            if (info == null) return string.Empty;
            return info.CKey;
        }
        /// <summary>
        /// For example, accid 12 gives the key "12_" followed by the date as yyyyMMdd, the same
        /// form used by every other dictionary in this class.
        /// </summary>
        private AGDownLoadInfo GetAGDownloadInfo(int accid, DateTime rptDate, Dictionary<string, AGDownLoadInfo> downloadInfoDic)
        {
            AGDownLoadInfo info = null;
            string key = string.Format("{0}_{1}", accid, rptDate.ToString("yyyyMMdd"));
            if (downloadInfoDic != null && downloadInfoDic.ContainsKey(key))
            {
                info = downloadInfoDic[key];
            }
            return info;
        }
        #endregion

        #region addREVReportToDB
        /// <summary>
        /// Inserts every parsed row into the report table of its startdiff month, tagged with ckey
        /// and the route flag. With route data, it then inserts the matching level rows. A null
        /// table or an empty ckey counts as success without writing anything. Only an exception
        /// makes the method return false.
        /// </summary>
        private bool addREVReportToDB(DataTable dt, bool routeData,string ckey)
        {
            #region
            if (dt == null || string.IsNullOrEmpty(ckey))
            {
                return true;
            }
            #endregion

            try
            {
                #region
                SQLite.SQLite revReportSQLite = new SQLite.SQLite();
                revReportSQLite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
                List<string> sqlArrays = new List<string>();
                List<SQLiteParameter[]> parArray = new List<SQLiteParameter[]>();
                int haveRouteData = routeData ? 1 : 0;
                string sql = null;
                DateTime startdiff = DateTime.MinValue;
                string datafix = null;
                #endregion
                #region
                foreach (DataRow row in dt.Rows)
                {
                    sql = null;
                    DateTime.TryParse(row["startdiff"].ToString(), out startdiff);
                    // The target table follows each row's startdiff month. An unparsable date
                    // becomes MinValue and gives suffix 000101.
                    datafix = "TrackingREVReport_" + startdiff.ToString("yyyyMM");
                    // With no column list, the VALUES entries map to the table's columns by
                    // position, so their order must follow the table definition.
                    sql = "INSERT INTO " + datafix + " VALUES " + "(null,@ckey,@haveRouteData,@cid,@accid,@accname,@ideaurl,@uv,@arrive,@startdiff,@enddiff,@sumimp,@sumcost,@sumclick,@totalCPC,@des1,@des2,@des3,@des4,@des5,@src1,@src2,@src3,@bid,@matchtype,@pause,@status,@position,@qs,@revsrcid,@uid,@ROI,@seid,@tag,@kwurl,@kwtrackingurl,@createtime,@updatetime,@uname,@orev,@rev1,@rev2,@rev3,@rev4,@rev5,@rev6,@rev7,@rev8,@rev9,@rev10,@rev11,@rev12)";
                    sqlArrays.Add(sql);
                    // The 51 parameters must match the placeholders in the INSERT above one for
                    // one. The leading null is for the id column.
                    SQLiteParameter[] par = new SQLiteParameter[51];
                    #region
                    GetParameter(row, startdiff, par, haveRouteData, ckey);

                    #endregion
                    parArray.Add(par);
                }
                #endregion

                // Indexes are dropped only on the table of the last row processed, before the bulk
                // insert.
                NorraTor.Common.DbReltOprt.AGSqliteProps.DropIndex(revReportSQLite, datafix, new List<string> { "ckey" });
                NorraTor.Common.DbReltOprt.AGSqliteProps.DropIndex(revReportSQLite, datafix, new List<string> { "src3" });

                // Level rows are inserted only when the report insert returned 1 and route data
                // was requested.
                int res = revReportSQLite.Transaction(sqlArrays.ToArray(), parArray.ToArray());
                if (res == 1)
                {
                    res = -1;
                    if (routeData)
                    {
                        sqlArrays.Clear();
                        parArray.Clear();
                        // AddLevelInfo queues five inserts for each report row, one for each
                        // level, and they all run in a second Transaction call.
                        AddLevelInfo(dt, sqlArrays, parArray, ckey);
                        res = revReportSQLite.Transaction(sqlArrays.ToArray(), parArray.ToArray());
                    }
                }
                sqlArrays = null;
                parArray = null;
                revReportSQLite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);

                GC.Collect();
            }
            catch (Exception e)
            {
                CLLog.Error("AddREVReportToDB() : ", e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills par in the order of the placeholders in the INSERT. Dates are written as sortable
        /// strings with ToString("s"), so an unreadable date becomes 0001-01-01T00:00:00. accid is
        /// parsed to an int, and the other values are passed as the row's raw objects.
        /// </summary>
        private void GetParameter(DataRow row, DateTime startdiff, SQLiteParameter[] par, int haveRouteData, string ckey)
        {
            #region

            int accid = -1;
            DateTime enddiff = DateTime.MinValue;
            DateTime createtime = DateTime.MinValue;
            DateTime updateTime = DateTime.MinValue;
            #endregion

            DateTime.TryParse(row["enddiff"].ToString(), out enddiff);
            DateTime.TryParse(row["createtime"].ToString(), out createtime);
            DateTime.TryParse(row["updatetime"].ToString(), out updateTime);
            int.TryParse(row["accid"].ToString(), out accid);

            // The ckey comes from the caller and not from the row, so every row of one file gets
            // its download's ckey.
            par[0] = new SQLiteParameter("ckey", ckey);
            par[1] = new SQLiteParameter("haveRouteData", haveRouteData);
            par[2] = new SQLiteParameter("cid", row["cid"]);
            par[3] = new SQLiteParameter("accid", accid);
            par[4] = new SQLiteParameter("accname", row["accname"]);
            par[5] = new SQLiteParameter("ideaurl", row["ideaurl"]);
            par[6] = new SQLiteParameter("uv", row["uv"]);
            par[7] = new SQLiteParameter("arrive", row["arrive"]);
            par[8] = new SQLiteParameter("startdiff", startdiff.ToString("s"));
            par[9] = new SQLiteParameter("enddiff", enddiff.ToString("s"));
            par[10] = new SQLiteParameter("sumimp", row["sumimp"]);
            par[11] = new SQLiteParameter("sumcost", row["sumcost"]);
            par[12] = new SQLiteParameter("sumclick", row["sumclick"]);
            par[13] = new SQLiteParameter("totalCPC", row["totalCPC"]);
            par[14] = new SQLiteParameter("des1", row["des1"]);
            par[15] = new SQLiteParameter("des2", row["des2"]);
            par[16] = new SQLiteParameter("des3", row["des3"]);
            par[17] = new SQLiteParameter("des4", row["des4"]);
            par[18] = new SQLiteParameter("des5", row["des5"]);
            par[19] = new SQLiteParameter("src1", row["src1"]);
            par[20] = new SQLiteParameter("src2", row["src2"]);
            par[21] = new SQLiteParameter("src3", row["src3"]);
            par[22] = new SQLiteParameter("bid", row["bid"]);
            par[23] = new SQLiteParameter("matchtype", row["matchtype"]);
            par[24] = new SQLiteParameter("pause", row["pause"]);
            par[25] = new SQLiteParameter("status", row["status"]);
            par[26] = new SQLiteParameter("position", row["position"]);
            par[27] = new SQLiteParameter("qs", row["qs"]);
            par[28] = new SQLiteParameter("revsrcid", row["revsrcid"]);
            par[29] = new SQLiteParameter("uid", row["uid"]);
            par[30] = new SQLiteParameter("ROI", row["ROI"]);
            par[31] = new SQLiteParameter("seid", row["seid"]);
            par[32] = new SQLiteParameter("tag", row["tag"]);
            par[33] = new SQLiteParameter("kwurl", row["kwurl"]);
            par[34] = new SQLiteParameter("kwtrackingurl", row["kwtrackingurl"]);
            par[35] = new SQLiteParameter("createtime", createtime.ToString("s"));
            par[36] = new SQLiteParameter("updatetime", updateTime.ToString("s"));
            par[37] = new SQLiteParameter("uname", row["uname"]);

            par[38] = new SQLiteParameter("orev", row["orev"]);
            par[39] = new SQLiteParameter("rev1", row["rev1"]);
            par[40] = new SQLiteParameter("rev2", row["rev2"]);
            par[41] = new SQLiteParameter("rev3", row["rev3"]);
            par[42] = new SQLiteParameter("rev4", row["rev4"]);
            par[43] = new SQLiteParameter("rev5", row["rev5"]);
            par[44] = new SQLiteParameter("rev6", row["rev6"]);
            par[45] = new SQLiteParameter("rev7", row["rev7"]);
            par[46] = new SQLiteParameter("rev8", row["rev8"]);
            par[47] = new SQLiteParameter("rev9", row["rev9"]);
            par[48] = new SQLiteParameter("rev10", row["rev10"]);
            par[49] = new SQLiteParameter("rev11", row["rev11"]);
            par[50] = new SQLiteParameter("rev12", row["rev12"]);
        }
        /// <summary>
        /// Called only when route data was requested. Every row must have orev1 to orev5 and the
        /// rev columns for all five levels, or the DataRow indexer throws. A missing or unreadable
        /// value is stored as 0.
        /// </summary>
        private void AddLevelInfo(DataTable dt, List<string> sqls, List<SQLiteParameter[]> pars, string ckey)
        {
            DateTime startdiff = DateTime.MinValue;
            int accid = -1;
            string src3 = null;
            double orev0 = 0;
            double orev1 = 0;
            double orev2 = 0;
            double orev3 = 0;
            double orev4 = 0;
            foreach (DataRow row in dt.Rows)
            {
                src3 = row["src3"].ToString();
                DateTime.TryParse(row["startdiff"].ToString(), out startdiff);
                int.TryParse(row["accid"].ToString(), out accid);
                // Columns orev1..orev5 map to levels 1..5 in that order. Level info is read from
                // them and from the rev columns, and AddRows restores the same layout when reading
                // back.
                double.TryParse(row["orev1"].ToString(), out orev0);
                double.TryParse(row["orev2"].ToString(), out orev1);
                double.TryParse(row["orev3"].ToString(), out orev2);
                double.TryParse(row["orev4"].ToString(), out orev3);
                double.TryParse(row["orev5"].ToString(), out orev4);

                AddRevLevelInfoToDB(src3, startdiff, ckey, (int)RevenueLevelType.FirstLevel, sqls, pars, row, orev0);
                AddRevLevelInfoToDB(src3, startdiff, ckey, (int)RevenueLevelType.SecondLevel, sqls, pars, row, orev1);
                AddRevLevelInfoToDB(src3, startdiff, ckey, (int)RevenueLevelType.ThirdLevel, sqls, pars, row, orev2);
                AddRevLevelInfoToDB(src3, startdiff, ckey, (int)RevenueLevelType.ForthLevel, sqls, pars, row, orev3);
                AddRevLevelInfoToDB(src3, startdiff, ckey, (int)RevenueLevelType.FifthLevel, sqls, pars, row, orev4);
            }
        }

        /// <summary>
        /// Queues one level row holding ckey, src3, startdiff, the level, that level's orev and
        /// twelve rev values. The parameters are bound by name, so their order in par does not have
        /// to match the VALUES list.
        /// </summary>
        private void AddRevLevelInfoToDB(string src3, DateTime startdiff, string ckey, int level, List<string> sqls, List<SQLiteParameter[]> pars, DataRow dr, double orev)
        {
            double rev1 = 0;
            double rev2 = 0;
            double rev3 = 0;
            double rev4 = 0;
            double rev5 = 0;
            double rev6 = 0;
            double rev7 = 0;
            double rev8 = 0;
            double rev9 = 0;
            double rev10 = 0;
            double rev11 = 0;
            double rev12 = 0;
            // Source columns rev0-N..rev11-N map to stored rev1..rev12. AddRows reverses this
            // mapping.
            double.TryParse(dr["rev0-" + level].ToString(), out rev1);
            double.TryParse(dr["rev1-" + level].ToString(), out rev2);
            double.TryParse(dr["rev2-" + level].ToString(), out rev3);
            double.TryParse(dr["rev3-" + level].ToString(), out rev4);
            double.TryParse(dr["rev4-" + level].ToString(), out rev5);
            double.TryParse(dr["rev5-" + level].ToString(), out rev6);
            double.TryParse(dr["rev6-" + level].ToString(), out rev7);
            double.TryParse(dr["rev7-" + level].ToString(), out rev8);
            double.TryParse(dr["rev8-" + level].ToString(), out rev9);
            double.TryParse(dr["rev9-" + level].ToString(), out rev10);
            double.TryParse(dr["rev10-" + level].ToString(), out rev11);
            double.TryParse(dr["rev11-" + level].ToString(), out rev12);

            // The level table is chosen by this row's startdiff month, the same month used for its
            // report row.
            string sql = "INSERT INTO TrackingLevelInfo_" + startdiff.ToString("yyyyMM") +
                " VALUES (null,@ckey,@src3,@startdiff,@level,@orev,@rev1,@rev2,@rev3,@rev4,@rev5,@rev6,@rev7,@rev8,@rev9,@rev10,@rev11,@rev12)";

            sqls.Add(sql);

            SQLiteParameter[] par = new SQLiteParameter[17];
            par[0] = new SQLiteParameter("ckey", ckey);
            par[1] = new SQLiteParameter("src3", src3);
            par[2] = new SQLiteParameter("startdiff", startdiff);
            par[3] = new SQLiteParameter("level", level);
            par[4] = new SQLiteParameter("orev", orev);
            par[5] = new SQLiteParameter("rev1", rev1);
            par[6] = new SQLiteParameter("rev2", rev2);
            par[7] = new SQLiteParameter("rev3", rev3);
            par[8] = new SQLiteParameter("rev4", rev4);
            par[9] = new SQLiteParameter("rev5", rev5);
            par[10] = new SQLiteParameter("rev6", rev6);
            par[11] = new SQLiteParameter("rev7", rev7);
            par[12] = new SQLiteParameter("rev8", rev8);
            par[13] = new SQLiteParameter("rev9", rev9);
            par[14] = new SQLiteParameter("rev10", rev10);
            par[15] = new SQLiteParameter("rev11", rev11);
            par[16] = new SQLiteParameter("rev12", rev12);

            pars.Add(par);
        }
        #endregion

        #region
        /// <summary>
        /// 将任务时间，目标账户信息写入TrackingREVDownLoadInfo表中
        /// </summary>
        /// <param name="sqlite"></param>
        /// <param name="jobTask"></param>
        /// <param name="downloadInfoDic"></param>
        private void addTrackingREVDownLoadInfoDataToDB(SQLite.SQLite sqlite, AGReportDownloadTask jobTask, Dictionary<string, AGDownLoadInfo> downloadInfoDic)
        {
            // Builds one multi-row INSERT that covers each account and each day from StartDate's
            // date to EndDate, all tied to the ckeys in downloadInfoDic.
            if (jobTask == null) return;
            #region
            string sql = "INSERT INTO TrackingREVDownLoadInfo VALUES ";
            string key = null;
            int haveRouteData = jobTask.HaveRouteData ? 1 : 0;
            int accid = -1;
            int index = 0;
            DateTime startDate = jobTask.StartDate.Date;
            DateTime endDate = jobTask.EndDate;
            AGDownLoadInfo info = null;
            List<SQLiteParameter> parameterList = new List<SQLiteParameter>();
            string[] sqlArray = new string[1];
            string sqlText = string.Empty;
            #endregion

            try
            {
                foreach (string accName in jobTask.AccName)
                {
                    accid = RENTETIXCache.GetAccID(accName);
                    while (startDate <= endDate)
                    {
                        key = string.Format("{0}_{1}", accid, startDate.ToString("yyyyMMdd"));
                        // Every account/day in the task range must have an entry in
                        // downloadInfoDic, or the indexer throws and the whole insert is logged
                        // and skipped.
                        info = downloadInfoDic[key];
                        // index numbers each VALUES group and its seven parameters. For example,
                        // index 2 gives the names @ckey2 to @status2, so the parameters of
                        // different days never clash.
                        sqlText += GetDownLoadInfoValues(index);
                        parameterList.AddRange(GetDownLoadInfoParas(index.ToString(), info, haveRouteData));
                        startDate = startDate.AddDays(1);
                        index++;
                    }
                }

                // All days of the task go into one multi-row INSERT. Parameter names carry a
                // running index, for example (@ckey0,...),(@ckey1,...). TrimEnd removes the comma
                // after the last group.
                sqlArray[0] = sql + sqlText.TrimEnd(',');

                // One statement is sent together with one parameter array that holds seven
                // parameters per day.
                sqlite.Transaction(sqlArray, new SQLiteParameter[][] { parameterList.ToArray() });
                sqlArray = null;
                parameterList = null;

                GC.Collect();
            }
            catch (Exception e)
            {
                CLLog.Error("AddTrackingREVDownLoadInfoDataToDB() : ", e);
            }
        }

        private string GetDownLoadInfoValues(int index)
        {
            // The last null fills the fileName column. UpdateDownLoadInfoData sets it once the
            // file is unzipped.
            return string.Format("(null,@ckey{0},@cid{0},@accid{0},@updateTime{0},@reportDate{0},@haveRouteData{0},@status{0},null),", index);
        }

        private SQLiteParameter[] GetDownLoadInfoParas(string index, AGDownLoadInfo downLoadInfo, int haveRouteData)
        {
            SQLiteParameter[] paras = new SQLiteParameter[7];
            paras[0] = new SQLiteParameter("ckey" + index, downLoadInfo.CKey);
            // cid is always the current user's CID, not the info's Cid. Dates are stored as
            // ToString("s") strings, the same format that GetExistDownloadInfoFromDB parses back.
            paras[1] = new SQLiteParameter { ParameterName = "cid" + index, DbType = DbType.Int32, Value = UserInfoHelper.GetInstance().Account.UserCID };
            paras[2] = new SQLiteParameter { ParameterName = "accid" + index, DbType = DbType.Int32, Value = downLoadInfo.Accid };
            paras[3] = new SQLiteParameter("updateTime" + index, downLoadInfo.UpdateTime.ToString("s"));
            paras[4] = new SQLiteParameter("reportDate" + index, downLoadInfo.RptDate.ToString("s"));
            paras[5] = new SQLiteParameter { ParameterName = "haveRouteData" + index, DbType = DbType.Int32, Value = haveRouteData };
            // New rows always start as None. IsNeedDownLoad treats None as needing a download on
            // the next run.
            paras[6] = new SQLiteParameter { ParameterName = "status" + index, DbType = DbType.Int32, Value =  (int)DownloadStatus.None};
            return paras;
        }

        #endregion

        #region
        /// <summary>
        /// Changes only the status of the row with this ckey. AddREVDataToDB uses it to mark a day
        /// Saved after its rows are stored. Errors are logged and not rethrown.
        /// </summary>
        private void UpdateTrackingREVDownLoadInfoStatus(AGDownLoadInfo downloadInfo)
        {
            try
            {
                if (downloadInfo == null) return;
                SQLite.SQLite db = new SQLite.SQLite();
                db.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
                // The status is written by ckey, the same key that the download-info insert used.
                db.ExecuteNonQuery(string.Format("UPDATE TrackingREVDownLoadInfo SET status={0} WHERE ckey='{1}'", downloadInfo.Status, EscapeSqlValue(downloadInfo.CKey)));
                db.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
            catch (Exception e)
            {
                CLLog.Error("UpdateTrackingREVDownLoadInfoStatus() : ", e);
            }
        }

        /// <summary>
        /// Writes status and fileName together in one parameterised update matched by ckey.
        /// DownloadRptFile calls it once a day's archive has been unzipped.
        /// </summary>
        private void UpdateDownLoadInfoData(AGDownLoadInfo downloadInfo)
        {
            try
            {
                if (downloadInfo == null) return;
                SQLite.SQLite sqlite = new SQLite.SQLite();
                sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
                List<string> sqlList = new List<string>();
                List<SQLiteParameter[]> parametersList = new List<SQLiteParameter[]>();

                string sql = "UPDATE TrackingREVDownLoadInfo SET status=@status,fileName=@fileName WHERE ckey=@ckey";
                sqlList.Add(sql);

                SQLiteParameter[] parameters = new SQLiteParameter[3];
                parameters[0] = new SQLiteParameter("ckey", downloadInfo.CKey);
                parameters[1] = new SQLiteParameter("status", downloadInfo.Status);
                parameters[2] = new SQLiteParameter("fileName", downloadInfo.FileName);
                parametersList.Add(parameters);

                sqlite.Transaction(sqlList.ToArray(), parametersList.ToArray());
                sqlList = null;
                parametersList = null;
                sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
                GC.Collect();

            }
            catch (Exception e)
            {
                CLLog.Error("UpdateTrackingREVDownLoadInfoData() : ", e);
            }
        }
        #endregion

        #region 建表 BuildDateTable()
        /// <summary>
        /// Creates a month's report and level tables from configured SQL templates, where {0} is
        /// the table name. Indexes are created only together with a new table, and each one is
        /// skipped if it already exists.
        /// </summary>
        private void BuildDateTable(SQLite.SQLite sqlite, string datafix)
        {
            string sqlText = null;
            string tableName = null;
            string indexName = null;

            try
            {
                if (!sqlite.IsTableExisted("TrackingREVReport_" + datafix))
                {
                    tableName = "TrackingREVReport_" + datafix;
                    indexName = "";
                    sqlText = string.Format(sqlREVReport, tableName);

                    sqlite.ExecuteNonQuery(sqlText);
                    #region
                    foreach (AGDB item in sqlREVReportIndex)
                    {
                        AGDB AGDB = item;
                        indexName = string.Format(AGDB.Name, tableName);
                        // Both format arguments are the table name, so an index template can use
                        // {0} and {1}. The formatted Name is checked with IsIndexExisted before
                        // the index is created.
                        sqlText = string.Format(AGDB.SQLText, tableName, tableName);

                        if (!sqlite.IsIndexExisted(indexName))
                        {
                            sqlite.ExecuteNonQuery(sqlText);
                        }
                    }
                    #endregion
                }
                if (!sqlite.IsTableExisted("TrackingLevelInfo_" + datafix))
                {
                    tableName = "TrackingLevelInfo_" + datafix;
                    indexName = "";
                    sqlText = string.Format(sqlLevelInfo, tableName);

                    sqlite.ExecuteNonQuery(sqlText);
                    #region
                    foreach (AGDB item in sqlLevelInfoIndex)
                    {
                        AGDB AGDB = item;
                        indexName = string.Format(AGDB.Name, tableName);
                        sqlText = string.Format(AGDB.SQLText, tableName, tableName);

                        if (!sqlite.IsIndexExisted(indexName))
                        {
                            sqlite.ExecuteNonQuery(sqlText);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                // An error stops the remaining steps for this month only. CreateDataTable goes on
                // with the next month.
                CLLog.Error("BuildDateTable() : ", e);
            }
        }
        #endregion

        #region getKeywordSumReportDataFromDB()
        /// <summary>
        /// 从SQLite中获取Keyword汇总数据
        /// </summary>
        /// <param name="accid"></param>
        /// <param name="dateList"></param>
        /// <param name="downloadInfoDic"></param>
        /// <returns></returns>
        private DataTable getKeywordSumReportDataFromDB(int accid, List<DateTime> dateList, Dictionary<string, AGDownLoadInfo> downloadInfoDic)
        {
            // Sums one account's rows for one month. The table is picked from the first date's
            // month, so all dates must share that month, and GetDateDic's buckets make sure they
            // do. An empty or null list returns null.
            if (dateList == null || dateList.Count == 0) return null;

            SQLite.SQLite sqlite = new SQLite.SQLite();
            sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            try
            {
                #region
                // One ckey per day in the list. A day with no download info adds ckey = '', which
                // matches no stored row.
                string ckeyCond = "";
                for (int i = 0; i < dateList.Count; i++)
                {
                    // Adds one condition for each day, using the ckey that the download-info table
                    // holds for that account and day.
                    ckeyCond += "ckey = '" + EscapeSqlValue(GetCkey(accid, dateList[i], downloadInfoDic)) + "' or ";
                }
                #endregion

                if (!string.IsNullOrEmpty(ckeyCond))
                {
                    // Removes the trailing " or ". TrimEnd drops any run of 'o' and 'r'
                    // characters, but it stops at the closing quote of the last ckey value.
                    ckeyCond = ckeyCond.TrimEnd().TrimEnd(new char[] { 'o', 'r' });
                    DataTable dt = null;
                    #region
                    // Position is averaged by weighting each row by impressions. ip holds
                    // SUM(sumimp * position), and the callers divide it by SUM(sumimp). For
                    // example, 100 impressions at position 2 and 300 at position 4 give ip = 1400
                    // and 1400 / 400 = 3.5. Non-aggregated columns come from whichever row SQLite
                    // picks within each src1,src2,src3 group.
                    string sql = string.Format("SELECT id,ckey,haveRouteData,cid,accid,accname,ideaurl,uv,arrive,startdiff,enddiff,"
                                                    + "SUM(sumimp) AS sumimp,SUM(sumimp * position) AS ip,SUM(sumcost) AS sumcost,SUM(sumclick) AS sumclick,"
                                                    + "totalCPC,des1,des2,des3,des4,des5,src1,src2,src3,bid,matchtype,"
                                                    + "pause,status,"
                                                    + "position,qs,revsrcid,uid,ROI,seid,tag,kwurl,"
                                                    + "kwtrackingurl,createtime,updatetime,uname,"
                                                    + "SUM(orev) AS orev,SUM(rev1) AS rev1,SUM(rev2) AS rev2,SUM(rev3) AS rev3,SUM(rev4) AS rev4,SUM(rev5) AS rev5,SUM(rev6) AS rev6,"
                                                    + "SUM(rev7) AS rev7,SUM(rev8) AS rev8,SUM(rev9) AS rev9,SUM(rev10) AS rev10,SUM(rev11) AS rev11,SUM(rev12) AS rev12"
                                        + " FROM TrackingREVReport_" + dateList[0].ToString("yyyyMM") + " WHERE {0} group by src1,src2,src3", ckeyCond);
                    // The result may be an empty table when no ckey matched. It is returned after
                    // the connection is closed.
                    dt = sqlite.GetDataTable(sql);
                    #endregion
                    sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
                    return dt;
                }

            }
            catch (Exception e)
            {
                CLLog.Error("GetKeywordSumReportDataFrom() : ", e);
                sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
            sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            return null;
        }
        #endregion

        #region AddRows
        /// <summary>
        /// Spreads one stored level row back into the wide per-level columns of a report row. It is
        /// the inverse of AddRevLevelInfoToDB.
        /// </summary>
        private void AddRows(DataRow dr, int level, DataRow row)
        {
            // Column names are built from the level. For example, level 3 writes orev3 and rev0-3
            // to rev11-3.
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
        #endregion

        /// <summary>
        /// "5" formats as a single day and "3" as a month. Any other type gives a start-to-end
        /// range.
        /// </summary>
        public string GetTimeDiff(string rptType, DateTime startDiff, DateTime endDiff)
        {
            string tempTime = string.Empty;
            if (rptType == "5")
            {
                tempTime = startDiff.ToString("yyyy/MM/dd");
            }
            else if (rptType == "3")
            {
                tempTime = startDiff.ToString("yyyy/MM");
            }
            else
            {
                // endDiff is used only in this range case. The other two cases format only
                // startDiff.
                tempTime = startDiff.ToString("yyyy/MM/dd") + "至" + endDiff.ToString("yyyy/MM/dd");
            }
            return tempTime;
        }
        #endregion
        #endregion
    }
}
