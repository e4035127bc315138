using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// A task group of the task manager: its tasks, period and whether it is paused.
    /// </summary>
    public class AGTaskGroup
    {
        private int id;
        private int cid;
        private string taskName;
        private string taskIDs;
        private string groupNames;
        private int oprType;
        private int pause;
        private DateTime beginTime;
        private DateTime endTime;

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
        /// 任务名
        /// </summary>
        public string TaskName
        {
            get { return taskName; }
            set { taskName = value; }
        }

        /// <summary>
        /// 任务ID列表
        /// </summary>
        public string TaskIDs
        {
            get { return taskIDs; }
            set { taskIDs = value; }
        }

        /// <summary>
        /// 分组名
        /// </summary>
        public string GroupNames
        {
            get { return groupNames; }
            set { groupNames = value; }
        }

        /// <summary>
        /// 操作类型
        /// </summary>
        public int OprType
        {
            get { return oprType; }
            set { oprType = value; }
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
        /// 开始时间
        /// </summary>
        public DateTime BeginTime
        {
            get { return beginTime; }
            set { beginTime = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }
    }
}
