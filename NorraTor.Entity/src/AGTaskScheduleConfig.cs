/*
 * Holds one schedule entry of a task as plain properties over private fields, and AGTaskInfo keeps
 * a list of these in AllTaskTime. No setter checks or converts its value. Dates left unset stay
 * DateTime.MinValue, strings stay null and numbers stay 0.
 */
using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// When a task runs: once between two dates, or recurring.
    /// </summary>
    public class AGTaskScheduleConfig
    {
        private int id;
        private string taskID;
        /// <summary>
        /// RunType and RecurringTimeLevel are bare ints with no enum or range check here. Nothing
        /// in this class chooses between the one-time dates and the recurring fields by their
        /// value.
        /// </summary>
        private int runType;
        private int recurringTimeLevel;
        /// <summary>
        /// Kept as text and not parsed here, so its format is whatever the caller stores.
        /// </summary>
        private string recurringDate;
        private DateTime oneTimeBeginDate;
        private DateTime oneTimeEndDate;
        /// <summary>
        /// TaskBegin and TaskEnd are set apart from the one-time dates. No order between any begin
        /// and end pair is enforced, so an end before its begin is kept as given.
        /// </summary>
        private DateTime taskBegin;
        private DateTime taskEnd;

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
        /// 执行方式
        /// </summary>
        public int RunType
        {
            get { return runType; }
            set { runType = value; }
        }

        /// <summary>
        /// 重复周期
        /// </summary>
        public int RecurringTimeLevel
        {
            get { return recurringTimeLevel; }
            set { recurringTimeLevel = value; }
        }

        /// <summary>
        /// 重复日期
        /// </summary>
        public string RecurringDate
        {
            get { return recurringDate; }
            set { recurringDate = value; }
        }

        /// <summary>
        /// 单次开始日期
        /// </summary>
        public DateTime OneTimeBeginDate
        {
            get { return oneTimeBeginDate; }
            set { oneTimeBeginDate = value; }
        }

        /// <summary>
        /// 单次结束日期
        /// </summary>
        public DateTime OneTimeEndDate
        {
            get { return oneTimeEndDate; }
            set { oneTimeEndDate = value; }
        }

        /// <summary>
        /// 任务开始
        /// </summary>
        public DateTime TaskBegin
        {
            get { return taskBegin; }
            set { taskBegin = value; }
        }

        /// <summary>
        /// 任务结束
        /// </summary>
        public DateTime TaskEnd
        {
            get { return taskEnd; }
            set { taskEnd = value; }
        }
    }
}
