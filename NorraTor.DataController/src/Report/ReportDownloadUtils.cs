/*
 * Holds shared helpers for a report download job. One copy of the task is made per account and
 * submitted to get a job id, and the job is polled until it succeeds or fails. Failures and a
 * user-facing message collect in lists and strings passed by reference. On success the file is
 * fetched over HTTP and unzipped. Its tab-separated lines are then either appended into one merged
 * output file, which writes the header once and keeps the writer and header flag open between
 * calls, or parsed into download-info records or a typed DataTable. The protected fields hold
 * progress and path state for derived classes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NorraTor.RENTETIX;
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.Common;
using NorraTor.DDL;

namespace NorraTor.DataController.Report
{
    /// <summary>
    /// 报告下载工具类，负责通过HTTP协议下载报告内容，并做相应的保存
    /// </summary>
    public class ReportDownloadUtils
    {
        /// <summary>
        /// 报表数据CSV文件解压压缩包
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        protected bool UnZipFile(string fileName)
        {
            // Starts true; any exception while building paths, extracting or deleting makes it
            // false and is logged instead of thrown.
            bool retVal = true;
            try
            {
                // Only the directory and base name of fileName are used, so "D:\r\a.csv" and
                // "D:\r\a" both lead to "D:\r\a.zip", which is extracted into "D:\r" with "a.csv"
                // as the third argument.
                string tmpDirectoryName = Path.GetDirectoryName(fileName);
                string localFileName = Path.GetFileNameWithoutExtension(fileName);
                string zipFileName = localFileName + ".zip";
                string zipFileFullName = tmpDirectoryName + "\\" + zipFileName;
                AGZip.Zip.UnZipFile(zipFileFullName, tmpDirectoryName, localFileName + ".csv");
                // Reached only if extraction did not throw, so a failed extraction leaves the
                // archive on disk.
                File.Delete(zipFileFullName);
            }
            catch (Exception ex)
            {
                retVal = false;
                CLLog.Error("执行UnZipFile()时发生错误，压缩包为：" + fileName + "，错误原因为：", ex);
            }
            return retVal;
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="url"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        protected bool DownloadFile(string url, string fileName)
        {
            // Follows the same pattern as UnZipFile: true unless an exception is caught and
            // logged.
            bool retVal = true;

            try
            {
                System.Net.HttpWebRequest hWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                // GetResponse throws a WebException for error status codes, so those land in the
                // catch block below.
                System.Net.HttpWebResponse hWebResponse = (System.Net.HttpWebResponse)hWebRequest.GetResponse();
                System.IO.Stream smWebRequest = hWebResponse.GetResponseStream();

                // FileMode.Create replaces any existing file of that name.
                System.IO.Stream smFile = new System.IO.FileStream(fileName, System.IO.FileMode.Create);

                byte[] btContent = new byte[1024];
                // Copies in 1024-byte chunks until Read returns 0 at end of stream, and writes
                // only intSize bytes each time because the last chunk is usually short; a
                // 2500-byte body is written as 1024, 1024 and 452.
                int intSize = smWebRequest.Read(btContent, 0, btContent.Length);
                while (intSize > 0)
                {
                    smFile.Write(btContent, 0, intSize);
                    intSize = smWebRequest.Read(btContent, 0, btContent.Length);
                }
                smFile.Close();
                smWebRequest.Close();
                hWebResponse.Close();
                hWebRequest.Abort();
            }
            catch (Exception ex)
            {
                // A bad URL, an HTTP error or a locked target file all end here with false.
                retVal = false;
                CLLog.Error("执行DownloadFile()时发生错误，文件名称为：" + fileName + "，下载URL为" + url + "，错误原因为：", ex);
            }
            return retVal;
        }

        /// <summary>
        /// 复制一个新的任务实体作为报告任务，用于向服务器提交下载任务
        /// </summary>
        /// <param name="task"></param>
        /// <param name="accName"></param>
        /// <returns></returns>
        protected AGReportDownloadTask CloneReportTask(AGReportDownloadTask task, string accName, DateTime startDate, DateTime endDate)
        {
            // AccName is narrowed to the single given account, and the dates come from the
            // arguments; the other fields are taken from the template task. ReportName joins the
            // current user id, the account and both dates in yyyyMMdd form with underscores.
            AGReportDownloadTask newTask = new AGReportDownloadTask
            {
                AccName = new List<string>() { accName },
                ReportName = UserInfoHelper.GetInstance().Account.AuthHeader.UserID + "_" + accName + "_" + startDate.ToString("yyyyMMdd") + "_" + endDate.ToString("yyyyMMdd"),
                ReportType = task.ReportType,
                ReportGrain = task.ReportGrain,
                StatementType = task.StatementType,
                StartDate = startDate,
                EndDate = endDate,
                MailBoxName = task.MailBoxName,
                NewBuiltDate = task.NewBuiltDate,
                DownloadStatus = task.DownloadStatus,
                DownloadTimeConsum = task.DownloadTimeConsum,
                IsTemplate = task.IsTemplate,
                SelectedDataItems = task.SelectedDataItems,
                HaveRouteData = task.HaveRouteData,
                // the job the backend runs is picked by the task type
                TaskType = task.TaskType
            };

            return newTask;
        }

        /// <summary>
        /// 检查任务状态
        /// </summary>
        /// <param name="jobId"></param>
        /// <param name="job"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        protected bool CheckJobStatus(int jobId, AGReportDownloadTask job, List<AGReportDownloadTask> failTaskList, ref string msg)
        {
            // Stays false for failure and for any status code other than fail, notExist and
            // success. Those other codes leave failTaskList and msg unchanged, so the job counts
            // as neither finished nor failed.
            bool isFinished = false;
            DataReader dataReader = new DataReader();
            // A new DataReader is created on every poll.
            AGReportDownloadStatus status = dataReader.GetAGReportDownloadTaskStatus(jobId);
            CLLog.Info("CheckJobStatus() -- " + job.AccNames + " -- " + jobId + " -- " + status.StatusCode + " -- End -- " + DateTime.Now);
            //任务下载失败则记录不再进行下面的流程，继续查询下一项
            if (status.StatusCode == DownLoadStatus.fail)
            {
                failTaskList.Add(job);
                // Both sides are upper-cased, so any casing of "time_out" counts as a timeout; a
                // null Error falls through to the generic failure message.
                if (status.Error != null && status.Error.ToUpper() == "time_out".ToUpper())
                {
                    msg = "下载失败原因：服务器下载超时";
                }
                else
                {
                    msg = "下载失败原因：服务器下载失败";
                }
            }
            else if (status.StatusCode == DownLoadStatus.notExist)
            {
                // A job the server has no record of is treated as failed, just like an explicit
                // failure.
                failTaskList.Add(job);
                msg = "下载失败原因：没有此报表记录";
            }
            else if (status.StatusCode == DownLoadStatus.success)
            {
                isFinished = true;
            }

            // A false return covers both failed and still-pending jobs; the caller tells them
            // apart by whether the job was added to failTaskList.
            return isFinished;
        }

        /// <summary>
        /// 设置下载进度
        /// </summary>
        /// <param name="task"></param>
        /// <param name="dataSourceList"></param>
        /// <param name="value"></param>
        protected void SetDownloadProgress(AGReportDownloadTask task, System.ComponentModel.BindingList<AGReportDownloadTask> dataSourceList, int value)
        {
            //如果当前进度值大于90，则按90计，任务完成后直接设置进度为100
            if (value > 90)
            {
                // Capping at 90 keeps the bar short of full until completion sets it to 100. An
                // oversized step cannot push it past that.
                value = 90;
            }
            // Progress is stored as text on the task.
            task.DownloadProgress = value.ToString();
            // ResetBindings raises a reset ListChanged event so bound controls redraw with the new
            // value.
            dataSourceList.ResetBindings();
        }

        /// <summary>
        /// 获取某进度值单个账户的进度值
        /// </summary>
        /// <param name="historyInfoDic"></param>
        /// <param name="jobsDic"></param>
        /// <returns></returns>
        protected int GetProgressStep(Dictionary<string, List<string>> historyInfoDic, Dictionary<int, AGReportDownloadTask> jobsDic)
        {
            // Counts submitted jobs plus every entry in every account's history list. The step is
            // 85 divided by that total with integer division, floored at 1. For 3 jobs plus 4
            // history entries, 85 / 7 = 12. For 100 items the quotient 0 becomes 1, and an empty
            // input also gives 1.
            int count = jobsDic.Keys.Count;
            foreach (string accName in historyInfoDic.Keys)
            {
                count += historyInfoDic[accName].Count;
            }
            return Math.Max(1, count == 0 ? 0 : 85 / count);
        }
        protected int GetProgressStep(Dictionary<int, AGReportDownloadTask> jobsDic)
        {
            // Counts jobs only, so 4 jobs give 85 / 4 = 21. The 85-point budget plus the starting
            // downloadProgress of 5 adds up to the 90 cap in SetDownloadProgress.
            int count = jobsDic.Keys.Count;
            return Math.Max(1, count == 0 ? 0 : 85 / count);
        }
        /// <summary>
        /// Both paths end with a backslash so a file name can be appended directly.
        /// </summary>
        protected string filePath = Application.StartupPath + "\\BaiduReport\\";
        /// <summary>
        /// Evaluated when the object is constructed, so the user info singleton must already have
        /// its Custom.AppInfo set; otherwise construction throws.
        /// </summary>
        protected string DOWNLOAD_FILE_NAME = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\BaiduReport\\";

        /// <summary>
        /// 写文件头
        /// </summary>
        /// <param name="readFileName"></param>
        /// <param name="writeFileName"></param>
        protected bool WriteFileheader(string readFileName, string writeFileName)
        {
            // Any old output is deleted first, so a stale file from an earlier run is gone even
            // when this source turns out to have no header.
            bool result = false;
            if (File.Exists(writeFileName))
            {
                File.Delete(writeFileName);
            }
            using (TextReader reader1 = new StreamReader(readFileName, Encoding.GetEncoding("GB2312")))
            {
                // Only the first line is read and copied.
                string header = reader1.ReadLine();
                // An empty source or an empty first line returns false and creates no output file.
                if (!string.IsNullOrEmpty(header))
                {
                    // Writes in overwrite mode and closes at once, which releases the file before
                    // WriteDataToFile reopens it for appending.
                    TextWriter writer0 = new StreamWriter(writeFileName, false, Encoding.GetEncoding("GB2312"));
                    writer0.WriteLine(header);
                    writer0.Flush();
                    writer0.Close();
                    writer0.Dispose();
                    result = true;
                }
            }
            return result;
        }


        /// <summary>
        /// Field counterpart of the ref parameter in WriteDataToFile; inside that method the
        /// parameter of the same name hides this field, so the caller can pass this field by ref.
        /// </summary>
        protected TextWriter writer = null;
        /// <summary>
        /// 从文件读取数据并写入
        /// </summary>
        /// <param name="readFileName"></param>
        /// <param name="writeFileName"></param>
        protected void WriteDataToFile(string readFileName, string writeFileName, ref TextWriter writer, ref bool isHeaderWritten)
        {
            // Only the first successful call writes the header and opens the append writer. Later
            // calls reuse the writer and flag the caller keeps. The writer is still open when this
            // method returns, and closing it is left to the caller.
            if (!isHeaderWritten)
            {
                isHeaderWritten = WriteFileheader(readFileName, writeFileName);
                if (isHeaderWritten)
                {
                    writer = new StreamWriter(writeFileName, true, Encoding.GetEncoding("GB2312"));
                }
                else
                {
                    // The flag stays false, nothing is appended, and the next call tries again
                    // using the next source file's header.
                    CLLog.Error("在执行WriteFileheader()时出现错误，源文件为：" + readFileName);
                }
            }

            if (isHeaderWritten)
            {
                // The first line of every source is skipped, including the first file, whose
                // header has already been written. Later headers are dropped without being
                // compared. Two files of one header and three rows each give one header plus six
                // rows.
                int i = 0;
                string temp = null;
                using (TextReader reader1 = new StreamReader(readFileName, Encoding.GetEncoding("GB2312")))
                {
                    while ((temp = reader1.ReadLine()) != null)
                    {
                        if (i != 0)
                        {
                            writer.WriteLine(temp);
                        }
                        else
                        {
                            i++;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 递交任务到服务器
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        protected int SubmitReportTaskToServer(AGReportDownloadTask agTask, string accName, DateTime startDate, DateTime endDate, List<AGReportDownloadTask> failTaskList, ref AGReportDownloadTask jobTask, ref string msg)
        {
            // Once any earlier submission has failed, the method returns -1 without cloning or
            // submitting. jobTask is left untouched, so the remaining accounts in GetAllJobId are
            // skipped.
            if (failTaskList.Count > 0) return -1;

            // jobTask is set through ref so the caller has the clone even when submission fails.
            jobTask = CloneReportTask(agTask, accName, startDate, endDate);
            DataReader dataAccess = new DataReader();
            int jobId = -1;
            jobId = dataAccess.AddAGReportDownloadTask(jobTask);

            // An id of zero or less means the server did not accept the job; the clone is recorded
            // as failed.
            if (jobId <= 0)
            {
                failTaskList.Add(jobTask);
                msg = "下载失败原因：服务器连接错误";
            }

            return jobId;
        }

        /// <summary>
        /// 获取所有job的id
        /// </summary>
        /// <param name="agTask"></param>
        /// <param name="failJobList"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        protected Dictionary<int, AGReportDownloadTask> GetAllJobId(AGReportDownloadTask agTask, List<AGReportDownloadTask> failJobList, ref string msg)
        {
            // A null task gives null, not an empty dictionary.
            if (agTask == null) return null;

            Dictionary<int, AGReportDownloadTask> retDic = new Dictionary<int, AGReportDownloadTask>();
            int jobId = -1;
            AGReportDownloadTask jobTask = null;

            // Submits one job per account. Because of the guard in SubmitReportTaskToServer, the
            // dictionary holds only jobs submitted before the first failure. A repeated id keeps
            // its first clone.
            foreach (string accName in agTask.AccName)
            {
                jobId = SubmitReportTaskToServer(agTask, accName, agTask.StartDate, agTask.EndDate, failJobList, ref jobTask, ref msg);
                if (jobId > 0 && !retDic.ContainsKey(jobId))
                {
                    retDic.Add(jobId, jobTask);
                }
            }
            return retDic;
        }

        /// <summary>
        /// Shared progress state for derived classes. Progress starts at 5 and each finished unit
        /// is meant to add progressStep.
        /// </summary>
        protected int progressStep = 0;
        protected int downloadProgress = 5;
        protected bool isHeaderWritten = false;

        /// <summary>
        /// 从文件中获取下载任务相关信息
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        protected List<AGDownLoadInfo> GetDownloadInfoFromFile(string fileName)
        {
            // A missing file gives null; an existing but empty file gives an empty list.
            if (!File.Exists(fileName)) return null;

            string[] arr = null;
            string temp = null;
            int rowIndex = 0;
            int hIndex = -1;
            int cid = -1;
            int accid = -1;
            int columnLength = 0;
            DateTime rptDate = DateTime.MinValue;
            DateTime updateTime = DateTime.MinValue;
            Dictionary<string, int> headerIndexDic = null;
            List<AGDownLoadInfo> retList = new List<AGDownLoadInfo>();

            using (StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding("GB2312")))
            {
                while ((temp = sr.ReadLine()) != null)
                {
                    // The first line becomes a lower-cased name-to-index map and sets the expected
                    // width; each later line is padded to that width, so every header index is
                    // valid for the row.
                    arr = temp.Split('\t');
                    if (rowIndex == 0)                   //对表头做处理
                    {
                        headerIndexDic = BuildHeaderIndexMap(arr);
                        columnLength = arr.Length;
                        rowIndex += 1;
                    }
                    else
                    {
                        //SpreadsheetGear的BUG，如果某Sheet的最后一行的所有列均为空时会导致记录数变少，最终导致CSV格式文件的内容记录数不齐，所以要补齐列，补"\t"
                        arr = FormatArrayLength(arr, columnLength);
                        AGDownLoadInfo newInfo = new AGDownLoadInfo();
                        // Each field is looked up by its lower-cased header name; a missing column
                        // leaves that property at its default.
                        hIndex = GetValue("cid", headerIndexDic);
                        if (hIndex >= 0)
                        {
                            // TryParse sets the output to 0 on failure, so an unparseable cell
                            // stores 0 instead of the previous row's value.
                            Int32.TryParse(arr[hIndex], out cid);
                            newInfo.Cid = cid;
                        }
                        hIndex = GetValue("accid", headerIndexDic);
                        if (hIndex >= 0)
                        {
                            Int32.TryParse(arr[hIndex], out accid);
                            newInfo.Accid = accid;
                        }
                        hIndex = GetValue("dateline", headerIndexDic);
                        if (hIndex >= 0)
                        {
                            // Parsed with the current culture; an unparseable date becomes
                            // DateTime.MinValue.
                            DateTime.TryParse(arr[hIndex], out rptDate);
                            newInfo.RptDate = rptDate;
                        }
                        hIndex = GetValue("updatetime", headerIndexDic);
                        if (hIndex >= 0)
                        {
                            DateTime.TryParse(arr[hIndex], out updateTime);
                            newInfo.UpdateTime = updateTime;
                        }
                        hIndex = GetValue("url", headerIndexDic);
                        if (hIndex >= 0)
                        {
                            // The url column is stored verbatim as the file name.
                            newInfo.FileName = arr[hIndex];
                        }
                        retList.Add(newInfo);
                    }
                }
            }
            return retList;
        }

        protected Dictionary<string, int> BuildHeaderIndexMap(string[] headerArr)
        {
            // Names are trimmed and lower-cased, and the first occurrence wins: a header " CID \t
            // cid" maps "cid" to 0. A blank header cell maps the empty string.
            Dictionary<string, int> retDic = new Dictionary<string, int>();
            string temp = string.Empty;
            for (int i = 0; i < headerArr.Length; i++)
            {
                temp = headerArr[i].Trim().ToLower();
                if (!retDic.ContainsKey(temp))
                {
                    retDic.Add(temp, i);
                }
            }
            return retDic;
        }

        protected string[] FormatArrayLength(string[] arr, int length)
        {
            // Pads with empty strings up to length: 3 fields with length 5 get two "" appended.
            // Longer or equal arrays are returned unchanged.
            int len = arr.Length;
            if (length > len)
            {
                List<string> list = arr.ToList();
                int flag = length - len;
                for (int i = 0; i < flag; i++)
                {
                    list.Add("");
                }
                arr = list.ToArray();
            }
            return arr;
        }

        protected int GetValue(string key, Dictionary<string, int> dic)
        {
            // -1 marks a missing name; callers only index when the result is 0 or more.
            if (dic.ContainsKey(key))
                return dic[key];
            else
                return -1;
        }
        /// <summary>
        /// 从报表数据CSV源文件里提取报表数据到DataTable对象中
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        protected DataTable GetReportData(bool haveRouteData, string filename,ref bool isSuc)
        {
            try
            {
                // A null, empty or missing file name sets isSuc to false. The method never sets
                // isSuc to true, so on success the caller's initial value stands.
                if (String.IsNullOrEmpty(filename) || !File.Exists(filename))
                {
                    isSuc = false;
                    return null;
                }

                string[] arr = null;
                string temp = null;
                int rowIndex = 0;
                int columnLength = 0;
                Dictionary<string, int> headerIndexDic = null;
                DataTable dt = initDT();
                if (haveRouteData)
                {
                    // Route columns are added before any line is read, so they take part in the
                    // matching inside GetDataTable.
                    AddColumns(dt);
                }
                using (StreamReader sr = new StreamReader(filename, Encoding.GetEncoding("GB2312")))
                {
                    while ((temp = sr.ReadLine()) != null)
                    {
                        // Lines are split on tabs, not commas.
                        arr = temp.Split('\t');
                        if (rowIndex == 0)                   //对表头做处理
                        {
                            headerIndexDic = BuildHeaderIndexMap(arr);
                            columnLength = arr.Length;
                            rowIndex += 1;
                        }
                        else
                        {
                            //SpreadsheetGear的BUG，如果某Sheet的最后一行的所有列均为空时会导致记录数变少，最终导致CSV格式文件的内容记录数不齐，所以要补齐列，补"\t"
                            arr = FormatArrayLength(arr, columnLength);
                            GetDataTable(headerIndexDic, arr, dt);
                        }
                    }
                }
                return dt;
            }
            catch (Exception ex)
            {
              
                // Rows read before the exception are discarded, and null is returned.
                isSuc = false;
                CLLog.Error("GetReportData() : ", ex);
            }
            return null;
        }

        private void GetDataTable(Dictionary<string, int> headerDic, string[] data, DataTable dt)
        {
            // An empty field array or a null table adds no row.
            if (data.Length == 0 || dt == null) return;

            string temp = null;
            int index = -1;
            DataRow dr = dt.NewRow();
            DataColumn column = null;
            Type dataType = null;

            // Goes over the table's columns, not the file's, so file columns with no matching
            // table column are ignored.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                column = dt.Columns[i];
                temp = column.ColumnName.ToLower();
                // The key and route-flag columns are never filled from the file and stay DBNull.
                if (temp == "ckey" || temp == "haveroutedata")
                {
                    continue;
                }

                index = GetValue(temp, headerDic);
                // Raw text is assigned for non-empty cells and for string columns. ADO.NET
                // converts it to the column type, and text that cannot be converted throws, which
                // ends GetReportData with null. The row is indexed by the lower-cased name, which
                // relies on DataTable's case-insensitive column lookup, so "totalCPC" matches the
                // header "totalcpc".
                if (index >= 0 && (data[index].Length > 0 || column.DataType == typeof(string)))
                {
                    dr[temp] = data[index];
                }
                else
                {
                    dataType = column.DataType;
                    // A column missing from the header, or an empty value in a non-string column,
                    // gets a typed default: 0 for int, 0.00 for
                    // double, DateTime.MinValue for dates. String columns and the untyped extra
                    // columns from AddColumns are left DBNull.
                    switch (dataType.Name.Trim().ToLower())
                    {
                        case "int32":
                            dr[temp] = 0;
                            break;
                        case "double":
                            dr[temp] = 0.00;
                            break;
                        case "datetime":
                            dr[temp] = DateTime.MinValue;
                            break;
                        case "string":
                            dr[temp] = null;
                            break;
                        default:
                            break;
                    }
                }
            }
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// 根据模板格式初始化表格
        /// </summary>
        protected DataTable initDT()
        {
            // Columns added without a type are strings, so values for those columns are copied as
            // text. The set of names decides which file columns are read.
            DataTable dt = new DataTable();
            dt.Columns.Add("ckey");
            dt.Columns.Add("haveRouteData", typeof(int));
            dt.Columns.Add("cid", typeof(int));
            dt.Columns.Add("accid", typeof(int));
            dt.Columns.Add("accname");
            dt.Columns.Add("ideaurl");
            dt.Columns.Add("uv", typeof(int));
            dt.Columns.Add("arrive", typeof(int));
            dt.Columns.Add("startdiff");
            dt.Columns.Add("enddiff");
            dt.Columns.Add("sumimp", typeof(Double));
            dt.Columns.Add("sumcost", typeof(Double));
            dt.Columns.Add("sumclick", typeof(Int32));
            dt.Columns.Add("totalCPC", typeof(Double));
            dt.Columns.Add("des1");
            dt.Columns.Add("des2");
            dt.Columns.Add("des3");
            dt.Columns.Add("des4");
            dt.Columns.Add("des5");
            dt.Columns.Add("src1");
            dt.Columns.Add("src2");
            dt.Columns.Add("src3");
            dt.Columns.Add("bid", typeof(Double));
            dt.Columns.Add("matchtype", typeof(Int32));
            dt.Columns.Add("pause", typeof(Int32));
            dt.Columns.Add("status", typeof(Int32));
            dt.Columns.Add("position", typeof(Double));
            dt.Columns.Add("qs", typeof(Int32));
            dt.Columns.Add("revsrcid", typeof(Int32));
            dt.Columns.Add("uid", typeof(Int32));
            dt.Columns.Add("ROI", typeof(Double));
            dt.Columns.Add("seid");
            dt.Columns.Add("tag", typeof(Int32));
            dt.Columns.Add("kwurl");
            dt.Columns.Add("kwtrackingurl");
            dt.Columns.Add("createtime", typeof(DateTime));
            dt.Columns.Add("updatetime", typeof(DateTime));
            dt.Columns.Add("uname");
            dt.Columns.Add("orev", typeof(Double));
            dt.Columns.Add("rev1", typeof(Double));
            dt.Columns.Add("rev2", typeof(Double));
            dt.Columns.Add("rev3", typeof(Double));
            dt.Columns.Add("rev4", typeof(Double));
            dt.Columns.Add("rev5", typeof(Double));
            dt.Columns.Add("rev6", typeof(Double));
            dt.Columns.Add("rev7", typeof(Double));
            dt.Columns.Add("rev8", typeof(Double));
            dt.Columns.Add("rev9", typeof(Double));
            dt.Columns.Add("rev10", typeof(Double));
            dt.Columns.Add("rev11", typeof(Double));
            dt.Columns.Add("rev12", typeof(Double));
            return dt;
        }

        protected void AddColumns(DataTable dt)
        {
            if (dt == null) return;

            // For i from 1 to 5 this adds "orev" + i and twelve columns "rev0-i" through
            // "rev11-i". That is 5 × 13 = 65 untyped string columns, such as "orev1" and "rev0-1".
            for (int i = 1; i < 6; i++)
            {
                dt.Columns.Add("orev" + i);
                for (int j = 0; j < 12; j++)
                {
                    dt.Columns.Add("rev" + j + "-" + i);
                }
            }
        }
    }
}
