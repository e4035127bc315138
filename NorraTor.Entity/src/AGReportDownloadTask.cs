/*
 * Describes one report download request and its progress as settable properties: the accounts, the
 * report's name, type, grain and kind, a date range, the chosen data items, two flags, a mailbox
 * and three progress strings. Only AccNames does any work, joining the account list into one
 * comma-separated string. Every other property stores and returns its field unchanged.
 */
using System;
using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// A report download of accounts: which report, grain and columns, for which dates, and its progress.
    /// </summary>
    public class AGReportDownloadTask
    {
        /// <summary>
        /// The list of account names is held by reference, so adding to the list returned by
        /// AccName changes what AccNames produces afterwards.
        /// </summary>
        private List<string> accName;
        private string reportName;
        private string reportType;
        private string reportGrain;
        private string statementType;
        private int taskType;
        /// <summary>
        /// Both dates are DateTime.MinValue until set, and nothing checks that StartDate comes
        /// before EndDate.
        /// </summary>
        private DateTime startDate;
        private DateTime endDate;
        private List<NameValuePair> selectedDataItems;
        private bool haveRouteData;
        private bool isTemplate;
        private string mailBoxName;
        private DateTime newBuiltDate;
        /// <summary>
        /// Status, progress and time taken are free strings rather than numbers or the
        /// DownLoadStatus type used by AGReportDownloadStatus, so no format or range is enforced
        /// here.
        /// </summary>
        private string downloadStatus;
        private string downloadProgress;
        private string downloadTimeConsum;

        /// <summary>
        /// 账户
        /// </summary>
        public List<string> AccName
        {
            get { return accName; }
            set { accName = value; }
        }

        /// <summary>
        /// 报表名
        /// </summary>
        public string ReportName
        {
            get { return reportName; }
            set { reportName = value; }
        }

        /// <summary>
        /// 报表类型
        /// </summary>
        public string ReportType
        {
            get { return reportType; }
            set { reportType = value; }
        }

        /// <summary>
        /// 报表粒度
        /// </summary>
        public string ReportGrain
        {
            get { return reportGrain; }
            set { reportGrain = value; }
        }

        /// <summary>
        /// 报表种类
        /// </summary>
        public string StatementType
        {
            get { return statementType; }
            set { statementType = value; }
        }

        /// <summary>
        /// 任务类型
        /// </summary>
        public int TaskType
        {
            get { return taskType; }
            set { taskType = value; }
        }

        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        /// <summary>
        /// 选择的数据项
        /// </summary>
        public List<NameValuePair> SelectedDataItems
        {
            // SelectedDataItems is null until assigned, and nothing here ties the items to
            // ReportType or ReportGrain.
            get { return selectedDataItems; }
            set { selectedDataItems = value; }
        }

        /// <summary>
        /// 含路径数据
        /// </summary>
        public bool HaveRouteData
        {
            get { return haveRouteData; }
            set { haveRouteData = value; }
        }

        /// <summary>
        /// 是否模板
        /// </summary>
        public bool IsTemplate
        {
            get { return isTemplate; }
            set { isTemplate = value; }
        }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string MailBoxName
        {
            get { return mailBoxName; }
            set { mailBoxName = value; }
        }

        /// <summary>
        /// 新建日期
        /// </summary>
        public DateTime NewBuiltDate
        {
            get { return newBuiltDate; }
            set { newBuiltDate = value; }
        }

        /// <summary>
        /// 下载状态
        /// </summary>
        public string DownloadStatus
        {
            get { return downloadStatus; }
            set { downloadStatus = value; }
        }

        /// <summary>
        /// 下载进度
        /// </summary>
        public string DownloadProgress
        {
            get { return downloadProgress; }
            set { downloadProgress = value; }
        }

        /// <summary>
        /// 下载耗时
        /// </summary>
        public string DownloadTimeConsum
        {
            get { return downloadTimeConsum; }
            set { downloadTimeConsum = value; }
        }

        /// <summary>
        /// The account names joined by commas.
        /// </summary>
        public string AccNames
        {
            // A null list gives an empty string. Otherwise items are joined with "," and no space:
            // ["a","b"] gives "a,b", an empty list gives "", and a null item becomes an empty
            // segment, so ["a",null,"b"] gives "a,,b". Commas inside names are not escaped.
            get { return accName == null ? string.Empty : string.Join(",", accName.ToArray()); }
        }
    }
}
