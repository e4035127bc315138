/*
 * Splits a report-file download into three ordered calls: GetAllJobId, PrepareDownload, Download.
 * State passes between them through the caller's ref dictionaries and lists, so the same variables
 * must be handed to each call; ReportDownloadFileFactory supplies REVReportDownloadFile for task
 * type 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using NorraTor.Entity;

namespace NorraTor.DataController.Report.ReportDownloadFile
{
    /// <summary>
    /// The three stages of a report-file download: submit the jobs, prepare the local store,
    /// download and keep the files.
    /// </summary>
    public interface IReportDownloadFile
    {
        /// <summary>
        /// The returned map, keyed by int, is the jobsDic that both later calls take. Because the
        /// dictionaries are passed by ref, an implementation may replace them, so callers must read
        /// the variables after the call.
        /// </summary>
        Dictionary<int, AGReportDownloadTask> GetAllJobId(AGReportDownloadTask curDownloadTask, List<AGReportDownloadTask> failJobList, ref Dictionary<string, AGDownLoadInfo> downloadInfoDic, ref Dictionary<string, List<string>> historyInfoDic, ref Dictionary<string, List<string>> delInfoDic, ref Dictionary<string, AGDownLoadInfo> nonSaveToDBInfoDic, ref string msg,
            BindingList<AGReportDownloadTask> dataSourceList, ref List<string> deleteCkeyList, ref List<string> existCkeyList);

        /// <summary>
        /// Fills headerDic, eidDic, transItemDic and evtpHeader, which Download then takes.
        /// </summary>
        Boolean PrepareDownload(AGReportDownloadTask curDownloadTask, ref Dictionary<string, AGDownLoadInfo> downloadInfoDic, ref Dictionary<string, List<string>> historyInfoDic, ref Dictionary<string, List<string>> delInfoDic, ref Dictionary<string, Int32> headerDic, ref Dictionary<string, AGDownLoadInfo> nonSaveToDBInfoDic, ref List<string> deleteCkeyList, ref List<string> existCkeyList, ref Dictionary<Int32, List<String>> eidDic, ref Dictionary<Int32, String> transItemDic, ref String evtpHeader, Dictionary<int, AGReportDownloadTask> jobsDic, BindingList<AGReportDownloadTask> dataSourceList);

        Boolean Download(Dictionary<Int32, AGReportDownloadTask> jobsDic, List<AGReportDownloadTask> failJobList, ref String msg, ref Dictionary<string, Int32> headerDic, ref Dictionary<Int32, List<String>> eidDic, ref Dictionary<Int32, String> transItemDic, AGReportDownloadTask curDownloadTask, ref Dictionary<string, AGDownLoadInfo> downloadInfoDic, ref Dictionary<string, List<string>> historyInfoDic, BindingList<AGReportDownloadTask> dataSourceList);
    }
}
