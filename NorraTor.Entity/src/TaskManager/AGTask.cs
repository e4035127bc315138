using System.Collections.Generic;

namespace NorraTor.Entity.TaskManager
{
    /// <summary>
    /// A task of the backend scheduler: what it works on (scope file), when it runs and whom it mails.
    /// </summary>
    public class AGTask
    {
        private int appId;
        private int cid;
        private string taskKey;
        private string jobKey;
        private string taskName;
        private groupid taskType;
        private scheduleType cronType;
        private string cronexp;
        private AGTaskSchedule taskSchedule = new AGTaskSchedule();
        private List<AGTaskScope> taskScope;
        private string scopeUrl;
        private bool pause;
        private bool sendEmail;
        private string emailAddress;

        /// <summary>
        /// 应用ID
        /// </summary>
        public int AppId
        {
            get { return appId; }
            set { appId = value; }
        }

        /// <summary>
        /// 客户ID
        /// </summary>
        public int Cid
        {
            get { return cid; }
            set { cid = value; }
        }

        /// <summary>
        /// 任务Key
        /// </summary>
        public string TaskKey
        {
            get { return taskKey; }
            set { taskKey = value; }
        }

        /// <summary>
        /// 作业Key
        /// </summary>
        public string JobKey
        {
            get { return jobKey; }
            set { jobKey = value; }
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
        /// 任务分组
        /// </summary>
        public groupid TaskType
        {
            get { return taskType; }
            set { taskType = value; }
        }

        /// <summary>
        /// 触发方式
        /// </summary>
        public scheduleType CronType
        {
            get { return cronType; }
            set { cronType = value; }
        }

        /// <summary>
        /// Cron表达式
        /// </summary>
        public string Cronexp
        {
            get { return cronexp; }
            set { cronexp = value; }
        }

        /// <summary>
        /// 执行计划
        /// </summary>
        public AGTaskSchedule TaskSchedule
        {
            get { return taskSchedule; }
            set { taskSchedule = value; }
        }

        /// <summary>
        /// 任务范围
        /// </summary>
        public List<AGTaskScope> TaskScope
        {
            get { return taskScope; }
            set { taskScope = value; }
        }

        /// <summary>
        /// 范围文件URL
        /// </summary>
        public string ScopeUrl
        {
            get { return scopeUrl; }
            set { scopeUrl = value; }
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public bool Pause
        {
            get { return pause; }
            set { pause = value; }
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        public bool SendEmail
        {
            get { return sendEmail; }
            set { sendEmail = value; }
        }

        /// <summary>
        /// 邮件地址
        /// </summary>
        public string EmailAddress
        {
            get { return emailAddress; }
            set { emailAddress = value; }
        }

        /// <summary>
        /// 任务分组
        /// </summary>
        public enum groupid
        {
            RankMonitor = 1,
            accountPause = 2,
            AutoSetPauseStatus = 3,
            RankMonitorTask = 4,
            SaveLocalTask = 5,
            SaveImportTask = 6
        }

        /// <summary>
        /// 触发方式: recurring (cron) or on a specific date.
        /// </summary>
        public enum scheduleType
        {
            SimpleTrigger = 1,
            Specific_Date = 2
        }
    }
}
