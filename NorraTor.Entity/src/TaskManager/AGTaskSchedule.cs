using System;

namespace NorraTor.Entity.TaskManager
{
    /// <summary>
    /// When a task runs: once, daily, weekly or monthly at a time, between a start and an end date (Never: no end).
    /// </summary>
    public class AGTaskSchedule
    {
        private Schedule_Type scheduleType;
        private DateTime excuteTime;
        private string reccurringDate;
        private DateTime startDate;
        private DateTime endDate;
        private bool never;

        /// <summary>
        /// 执行周期
        /// </summary>
        public Schedule_Type ScheduleType
        {
            get { return scheduleType; }
            set { scheduleType = value; }
        }

        /// <summary>
        /// 执行时间
        /// </summary>
        public DateTime ExcuteTime
        {
            get { return excuteTime; }
            set { excuteTime = value; }
        }

        /// <summary>
        /// 重复日期 (星期或日)
        /// </summary>
        public string ReccurringDate
        {
            get { return reccurringDate; }
            set { reccurringDate = value; }
        }

        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        /// <summary>
        /// 从不结束
        /// </summary>
        public bool Never
        {
            get { return never; }
            set { never = value; }
        }
    }
}
