namespace NorraTor.DataController.Report.ReportDownloadFile
{
    public class ReportDownloadFileFactory
    {
        private static ReportDownloadFileFactory instance = null;

        public static ReportDownloadFileFactory GetInstance()
        {
            if (instance == null)
            {
                instance = new ReportDownloadFileFactory();
            }
            return instance;
        }

        /// <summary>
        /// The downloader of a report task type: 1 (revenue) has one; any other type gives null.
        /// </summary>
        public IReportDownloadFile CreateReportDownloadFile(int taskType)
        {
            if (taskType == 1)
            {
                return new REVReportDownloadFile();
            }
            return null;
        }
    }
}
