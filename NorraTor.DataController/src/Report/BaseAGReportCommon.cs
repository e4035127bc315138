namespace NorraTor.DataController.Report
{
    /// <summary>
    /// State shared by every report download. Clearing ContinueDownloadFlag makes running
    /// downloads stop at their next check.
    /// </summary>
    public class BaseAGReportCommon
    {
        private static bool continueDownloadFlag = true;

        public static bool ContinueDownloadFlag
        {
            get { return continueDownloadFlag; }
            set { continueDownloadFlag = value; }
        }
    }
}
