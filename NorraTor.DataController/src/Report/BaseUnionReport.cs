/*
 * Downloads a report whose server jobs each produce a single zip, merges the extracted csv files
 * into one local csv, and hands it to AGReportDataController for import. The job-level
 * DownLoadReportFile overload polls the jobs from GetAllJobId every 2 seconds until each one is
 * ready or one fails. The object overload downloads and unzips a ready job and appends its csv
 * through the writer and isHeaderWritten state inherited from ReportDownloadUtils.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using NorraTor.Common;
using NorraTor.Controls;
using NorraTor.DDL;
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.Interface;
namespace NorraTor.DataController.Report
{
    public class BaseUnionReport : ReportDownloadUtils, IAGReport
    {
        /// <summary>
        /// The result reflects the download step; import runs only after a successful download.
        /// </summary>
        public bool DownLoadReport(AGReportDownloadTask agTask, BindingList<AGReportDownloadTask> dataSourceList, ref string msg)
        {
            // Declared outside try so the catch block can tell whether the download had already
            // succeeded.
            bool isSuccessed = false;
            try
            {
                // Increase Progress
                SetDownloadProgress(agTask, dataSourceList, 2);
                #region Report的下载
                isSuccessed = DownLoadReportFile(agTask, dataSourceList, ref msg);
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
                // An exception thrown by the import after a successful download is logged, and the
                // method still returns true.
                if (!isSuccessed) return false;
            }
            return true;
        }

        /// <summary>
        /// k counts finished jobs and handled holds their keys; any entry in failedList ends both
        /// loops.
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
            // A failure while creating the jobs aborts before polling.
            if (failedList.Count > 0) return false;
            progressStep = GetProgressStep(downloadTask);
            int k = 0;
            int count = downloadTask.Keys.Count;
            if (count > 0)
            {
                List<int> handled = new List<int>();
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
                        // Jobs not yet reported ready by CheckJobStatus stay pending for the next
                        // pass.
                        if (CheckJobStatus(key, downloadTask[key], failedList, ref msg))
                        {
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
                    // Pauses 2000 ms only when no job finished in this pass.
                    if (wait)
                    {
                        Thread.Sleep(2000);
                    }
                }
            }
            // Closed once after all jobs, because every job appends to the same target through
            // this writer.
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
        /// Files are named after the job task's ReportName, while the merge target is named after
        /// the overall task.
        /// </summary>
        private bool DownLoadReportFile(object param)
        {
            bool isSuccessed = true;
            ArrayList paramList = (ArrayList)param;
            int key = (int)paramList[0];
            AGReportDownloadTask value = (AGReportDownloadTask)paramList[1];
            AGReportDownloadTask curDownloadTask = (AGReportDownloadTask)paramList[2];
            string path = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\AGReport\\";
            DataReader dataReader = new DataReader();
            string jobUrl = dataReader.GetAGReportUrl(key);
            // Leftover files from an earlier run are removed so they cannot stand in for this
            // download; File.Delete does not throw when the file is absent.
            File.Delete(path + value.ReportName + ".zip");
            File.Delete(path + value.ReportName + ".csv");
            if (isSuccessed = DownloadFile(jobUrl, path + value.ReportName + ".zip"))
            {
                if (isSuccessed = UnZipFile(path + value.ReportName + ".zip"))
                {
                    string sourcePath = path + value.ReportName + ".csv";
                    // Shared target: each job's csv is appended to the same file.
                    string targetPath = DOWNLOAD_FILE_NAME + curDownloadTask.ReportName + ".csv";
                    //单读写
                    WriteDataToFile(sourcePath, targetPath,ref writer,ref isHeaderWritten); 
                }
            }
            return isSuccessed;
        }
    }
}
