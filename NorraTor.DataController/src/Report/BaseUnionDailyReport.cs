/*
 * Downloads a daily report into one local csv and then passes that csv to AGReportDataController
 * for import. The base class's GetAllJobId returns the server jobs, and the job-level
 * DownLoadReportFile overload polls them until each is ready. For each ready job, the object
 * overload downloads a merged csv listing per-account, per-day zip files, downloads and unzips
 * every one of them, and appends each csv to the shared target through WriteDataToFile. State
 * inherited from ReportDownloadUtils ties the steps together: writer, isHeaderWritten,
 * progressStep, downloadProgress and DOWNLOAD_FILE_NAME. Progress is set to 2 before downloading,
 * to 5 after the job ids arrive, and then grows by progressStep per finished job.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using NorraTor.Common;
using NorraTor.Controls;
using NorraTor.DDL;
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.Interface;
namespace NorraTor.DataController.Report
{
    public class BaseUnionDailyReport : ReportDownloadUtils, IAGReport
    {
        /// <summary>
        /// Import runs only after every job has downloaded; any exception during download or import
        /// is logged.
        /// </summary>
        public bool DownLoadReport(AGReportDownloadTask agTask, BindingList<AGReportDownloadTask> dataSourceList, ref string msg)
        {
            try
            {
                // Increase Progress
                SetDownloadProgress(agTask, dataSourceList, 2);
                #region Report的下载
                bool isSuccessed = DownLoadReportFile(agTask, dataSourceList, ref msg);
                if (!isSuccessed) return false;
                #endregion End
                #region 把数据插入数据库中
                AGReportDataController dataController = new AGReportDataController();
                dataController.GetAGReport(agTask, agTask.ReportName, agTask.ReportName,
                    DOWNLOAD_FILE_NAME, DOWNLOAD_FILE_NAME);
                #endregion End
            }
            catch (Exception e)
            {
                CLLog.Error("执行网盟报表下载DownLoadReport()时出错，错误原因为：", e);
                return false;
            }
            // Returns false when the download fails or an exception is logged.
            return true;
        }

        /// <summary>
        /// Polls the jobs until all are downloaded or one fails. k counts finished jobs and handled
        /// holds their keys, so each pass only revisits pending jobs.
        /// </summary>
        private bool DownLoadReportFile(AGReportDownloadTask agTask, BindingList<AGReportDownloadTask> dataSourceList, ref string msg)
        {
            List<AGReportDownloadTask> failedList = new List<AGReportDownloadTask>();
            #region 调用方法 得到所有的jobId
            Dictionary<int, AGReportDownloadTask> downloadTask = GetAllJobId(agTask, failedList, ref msg);
            // Increase Progress
            SetDownloadProgress(agTask, dataSourceList, 5);
            #endregion End
            #region 处理组合文件并开启下载
            // A failure while creating the jobs aborts before any polling.
            if (failedList.Count > 0) return false;
            progressStep = GetProgressStep(downloadTask);
            int k = 0;
            int count = downloadTask.Keys.Count;
            if (count > 0)
            {
                List<int> handled = new List<int>();
                // Ends when every job is handled or, through the checks below, as soon as
                // failedList gains an entry.
                while (k < count)
                {
                    bool wait = true;
                    if (failedList.Count > 0)
                    {
                        break;
                    }
                    foreach (int key in downloadTask.Keys)
                    {
                        if (handled.Contains(key))
                        {
                            continue;
                        }
                        if (failedList.Count > 0)
                        {
                            break;
                        }
                        // Only jobs for which CheckJobStatus returns true are downloaded in this
                        // pass; the rest are checked again on the next pass.
                        if (CheckJobStatus(key, downloadTask[key], failedList, ref msg))
                        {
                            // The order key, job task, overall task must match the positional
                            // casts in the object overload.
                            ArrayList param = new ArrayList();
                            param.Add(key);
                            param.Add(downloadTask[key]);
                            param.Add(agTask);
                            if (DownLoadReportFile(param))
                            {
                                wait = false;
                                handled.Add(key);
                                k++;
                                // Increase Progress
                                downloadProgress += progressStep;
                                SetDownloadProgress(agTask, dataSourceList, downloadProgress);
                            }
                            else
                            {
                                failedList.Add(downloadTask[key]);
                                msg = "下载失败原因：服务器下载失败";
                            }
                        }
                    }
                    // Sleeps only when no job finished in this pass; with three pending jobs and
                    // none ready, the thread waits 2000 ms before checking again.
                    if (wait)
                    {
                        Thread.Sleep(2000);
                    }
                }
            }
            // The shared writer stays open across jobs so that all csv files are appended to one
            // target; it is closed once at the end.
            if (writer != null)
            {
                writer.Flush();
                writer.Close();
                writer.Dispose();
            }
            return failedList.Count == 0;
            #endregion End
        }

        /// <summary>
        /// Downloads one job's merged csv, then each zip it lists; isSuccessed keeps the result of
        /// the latest step and is returned.
        /// </summary>
        private bool DownLoadReportFile(object param)
        {
            bool isSuccessed = true;
            ArrayList paramList = (ArrayList)param;
            int key = (int)paramList[0];
            AGReportDownloadTask value = (AGReportDownloadTask)paramList[1];
            AGReportDownloadTask curDownloadTask = (AGReportDownloadTask)paramList[2];
            // All downloaded and extracted files go into the AGReport folder under the user's data
            // path.
            string path = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\AGReport\\";
            DataReader dataReader = new DataReader();
            string jobUrl = dataReader.GetAGReportUrl(key);
            string mergerFile = path + key + ".csv";
            if (isSuccessed = DownloadFile(jobUrl, mergerFile))
            {
                List<AGDownLoadInfo> agDownloadInfoList = GetDownloadInfoFromFile(mergerFile);
                // A merged file with no entries, or one that cannot be read into a list, counts as
                // a failed job.
                if (isSuccessed = (agDownloadInfoList != null && agDownloadInfoList.Count > 0))
                {
                    string sourcePath = string.Empty;
                    // Every entry of every job is appended to this same target file named after
                    // the overall task.
                    string targetPath = DOWNLOAD_FILE_NAME + curDownloadTask.ReportName + ".csv";
                    foreach (AGDownLoadInfo agDownloadInfo in agDownloadInfoList)
                    {
                        // accid_yyyyMMdd.zip;accid_yyyyMMdd.csv
                        string zipFileName = path + agDownloadInfo.Accid + "_" + agDownloadInfo.RptDate.ToString("yyyyMMdd") + ".zip";
                        // A failed entry stops the loop, so the job is reported as failed.
                        if (!isSuccessed) break;
                        if (isSuccessed = DownloadFile(agDownloadInfo.FileName, zipFileName))
                        {
                            if (isSuccessed = UnZipFile(zipFileName))
                            {
                                // The csv is expected under the same accid_yyyyMMdd name as its
                                // zip.
                                sourcePath = path + agDownloadInfo.Accid + "_" + agDownloadInfo.RptDate.ToString("yyyyMMdd") + ".csv";
                                //单读写
                                WriteDataToFile(sourcePath, targetPath, ref writer, ref isHeaderWritten);
                            }
                        }
                    }
                }
            }
            return isSuccessed;
        }
    }
}
