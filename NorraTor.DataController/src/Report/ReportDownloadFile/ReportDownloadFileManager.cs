/*
 * Runs one report download task through an IReportDownloadFile implementation chosen by the task's
 * TaskType. The three phases run in a fixed order: GetAllJobId, then PrepareDownload, then
 * Download. Results are passed between the phases through dictionaries and lists handed over by
 * ref. BaseAGReportCommon.ContinueDownloadFlag is checked before each phase, and a false value
 * makes the method return false at once.
 */
using NorraTor.Common;
using NorraTor.Entity;
using NorraTor.Function;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace NorraTor.DataController.Report.ReportDownloadFile
{
    public class ReportDownloadFileManager
    {
        private static ReportDownloadFileManager instance = null;
        /// <summary>
        /// A single shared manager, created on the first call.
        /// </summary>
        public static ReportDownloadFileManager GetInstance(){
            if (instance == null)
            {
                instance = new ReportDownloadFileManager();
            }
            return instance;
        }

        /// <summary>
        /// 下载网盟或者凤巢报表任务
        /// </summary>
        public bool DoDownLoadReportFile(AGReportDownloadTask curDownloadTask, BindingList<AGReportDownloadTask> dataSourceList, ref Dictionary<string, List<string>> historyInfoDic, ref string msg)
        {
            // 调用的时候要处理好异常
            // 将下载后的文件放在指定的目录下
            bool flag = true;
            // When the factory returns null for the task type, nothing is downloaded and the
            // method returns true, because flag starts true.
            IReportDownloadFile reportDownloadFile = ReportDownloadFileFactory.
                GetInstance().CreateReportDownloadFile(curDownloadTask.TaskType);
            if (reportDownloadFile != null)
            {
                List<AGReportDownloadTask> failedList = new List<AGReportDownloadTask>();
                Dictionary<string, List<string>> unionFilePathReportDic = new Dictionary<string, List<string>>();
                // The caller's dictionary is replaced with a new one, which the phases then fill.
                historyInfoDic = new Dictionary<string, List<string>>();
                Dictionary<string, AGDownLoadInfo> dailyUpdateDic = new Dictionary<string, AGDownLoadInfo>();
                Dictionary<string, AGDownLoadInfo> weeklyUpdateDic = new Dictionary<string, AGDownLoadInfo>();
                List<string> accountCountWithin30Days = null;
                List<string> accountCountWithin90Days = null;

                if (BaseAGReportCommon.ContinueDownloadFlag == false) return false;

                #region 调用方法 得到所有的jobId
                CLLog.Info("GetAllJobId() --  Start -- " + DateTime.Now);
                // Fills failedList and the update, history and union-file collections used by the
                // later phases.
                Dictionary<int, AGReportDownloadTask> downloadTask =
                    reportDownloadFile.GetAllJobId(curDownloadTask,
                        failedList, ref dailyUpdateDic, ref historyInfoDic,
                        ref unionFilePathReportDic, ref weeklyUpdateDic, ref msg, dataSourceList,
                        ref accountCountWithin30Days, ref accountCountWithin90Days);
                #endregion End
                // Left null here; PrepareDownload fills them by ref for Download to consume.
                Dictionary<string, int> accountCountDic = null;
                Dictionary<int, List<string>> unionService = null;
                Dictionary<int, string> jobIdFilesPathDic = null;
                string publicPromotionCategoryFilePath = string.Empty;

                #region 处理组合文件并开启下载
                if (BaseAGReportCommon.ContinueDownloadFlag == false) return false;
                // Download runs only when PrepareDownload returns true; otherwise its false result
                // becomes the return value.
                if (flag = 
                reportDownloadFile.PrepareDownload(curDownloadTask,
                    ref dailyUpdateDic, ref historyInfoDic, 
                    ref unionFilePathReportDic, ref accountCountDic,
                    ref weeklyUpdateDic, ref accountCountWithin30Days, 
                    ref accountCountWithin90Days,
                    ref unionService, ref jobIdFilesPathDic, 
                    ref publicPromotionCategoryFilePath,
                    downloadTask,dataSourceList))
                {
                    if (BaseAGReportCommon.ContinueDownloadFlag == false) return false;
                    flag = reportDownloadFile.Download(downloadTask, failedList, ref msg,
                    ref accountCountDic, ref unionService, ref jobIdFilesPathDic, curDownloadTask,
                    ref dailyUpdateDic, ref historyInfoDic, dataSourceList);
                }
                #endregion End
                // A generic message is used only when no phase has already set one.
                if (!flag && string.IsNullOrEmpty(msg))
                {
                    msg = "下载过程中出现错误！";
                }
            }
            return flag;

        }
    }
}
