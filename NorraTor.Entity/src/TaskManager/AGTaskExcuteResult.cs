namespace NorraTor.Entity.TaskManager
{
    /// <summary>
    /// One run of a task: when, its state, the result text and its file.
    /// </summary>
    public class AGTaskExcuteResult
    {
        private string resultKey;
        private int status;
        private string excuteTime;
        private string resultDetail;
        private string taskResultUrl;
        private string downLoad;

        /// <summary>
        /// 任务Key
        /// </summary>
        public string ResultKey
        {
            get { return resultKey; }
            set { resultKey = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 执行时间
        /// </summary>
        public string ExcuteTime
        {
            get { return excuteTime; }
            set { excuteTime = value; }
        }

        /// <summary>
        /// 结果
        /// </summary>
        public string ResultDetail
        {
            get { return resultDetail; }
            set { resultDetail = value; }
        }

        /// <summary>
        /// 结果文件URL
        /// </summary>
        public string TaskResultUrl
        {
            get { return taskResultUrl; }
            set { taskResultUrl = value; }
        }

        /// <summary>
        /// 下载
        /// </summary>
        public string DownLoad
        {
            get { return downLoad; }
            set { downLoad = value; }
        }
    }
}
