using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// A task of the task manager, its details and its schedules.
    /// </summary>
    public class AGTaskInfo
    {
        private int id;
        private int cid;
        private string taskID;
        private string taskName;
        private int taskType;
        private int status;
        private int pause;
        private string[] detail;
        private List<AGTaskScheduleConfig> allTaskTime;

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 客户ID
        /// </summary>
        public int CID
        {
            get { return cid; }
            set { cid = value; }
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
        /// 任务名
        /// </summary>
        public string TaskName
        {
            get { return taskName; }
            set { taskName = value; }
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
        /// 状态
        /// </summary>
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 是否暂停
        /// </summary>
        public int Pause
        {
            get { return pause; }
            set { pause = value; }
        }

        /// <summary>
        /// 任务明细
        /// </summary>
        public string[] Detail
        {
            get { return detail; }
            set { detail = value; }
        }

        /// <summary>
        /// 执行计划
        /// </summary>
        public List<AGTaskScheduleConfig> AllTaskTime
        {
            get { return allTaskTime; }
            set { allTaskTime = value; }
        }
    }
}
