using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// The result file of one run of a task.
    /// </summary>
    public class AGTaskResult
    {
        private int id;
        private string taskID;
        private string result;
        private string fileName;
        private DateTime updateTime;

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 任务ID
        /// </summary>
        public string TaskID
        {
            get { return taskID; }
            set { taskID = value; }
        }

        /// <summary>
        /// 结果
        /// </summary>
        public string Result
        {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// 结果文件
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }
    }
}
