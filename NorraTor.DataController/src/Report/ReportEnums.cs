namespace NorraTor.DataController.Report
{
    /// <summary>
    /// State of a downloaded report day in TrackingREVDownLoadInfo.
    /// </summary>
    public enum DownloadStatus
    {
        None = 0,
        ToBeUnZip = 1,
        Saved = 2
    }

    /// <summary>
    /// Revenue levels of a click path; level n fills the orev{n} / rev*-{n} columns.
    /// </summary>
    public enum RevenueLevelType
    {
        FirstLevel = 1,
        SecondLevel = 2,
        ThirdLevel = 3,
        ForthLevel = 4,
        FifthLevel = 5
    }

    public class BaseTask
    {
        /// <summary>
        /// Background job of a downloaded report (BackGroundProFactory type).
        /// </summary>
        public enum eTaskType
        {
            GetRPT = 0
        }
    }
}
