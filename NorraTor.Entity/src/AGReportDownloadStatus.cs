namespace NorraTor.Entity
{
    /// <summary>
    /// State of a report download job on the server, with its error text when it failed.
    /// </summary>
    public class AGReportDownloadStatus
    {
        private DownLoadStatus statusCode;
        private string error;

        /// <summary>
        /// 状态
        /// </summary>
        public DownLoadStatus StatusCode
        {
            get { return statusCode; }
            set { statusCode = value; }
        }

        /// <summary>
        /// 错误
        /// </summary>
        public string Error
        {
            get { return error; }
            set { error = value; }
        }
    }
}
