/*
 * Holds one task as a task-list row: its identity, group, trigger kind with cron expression or
 * schedule, last and next run times, pause flag, status, result text, scope-file address and mail
 * settings. Each field is read and written only through its matching property, with no checks or
 * derived values.
 */
using System;

namespace NorraTor.Entity.TaskManager
{
    /// <summary>
    /// A task as the task list shows it: schedule, last and next run, state and result.
    /// </summary>
    public class AGTaskListClass
    {
        private int appid;
        private string taskKey;
        private string name;
        /// <summary>
        /// Typed by AGTask's nested enum; left unset it holds 0, which none of AGTask.groupid's
        /// named members uses, since they start at 1.
        /// </summary>
        private AGTask.groupid groupid;
        /// <summary>
        /// Left unset it also holds 0, which is neither SimpleTrigger (1) nor Specific_Date (2).
        /// </summary>
        private AGTask.scheduleType cronType;
        private string cronexp;
        /// <summary>
        /// Starts as a new AGTaskSchedule, so Schedule is not null unless a caller assigns null.
        /// </summary>
        private AGTaskSchedule schedule = new AGTaskSchedule();
        /// <summary>
        /// DateTime is a value type, so both run times read DateTime.MinValue until set rather than
        /// null.
        /// </summary>
        private DateTime preTime;
        private DateTime nextTime;
        private bool pause;
        private int status;
        private string result;
        /// <summary>
        /// Exposed as TriggerUrl, though its property comment calls it the scope file URL, like
        /// AGTask.ScopeUrl.
        /// </summary>
        private string triggerUrl;
        /// <summary>
        /// Set independently of emailAddress; nothing here requires an address when this flag is
        /// true.
        /// </summary>
        private bool senEmail;
        private string emailAddress;

        /// <summary>
        /// 应用ID
        /// </summary>
        public int Appid
        {
            get { return appid; }
            set { appid = value; }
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
        /// 任务名
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 任务分组
        /// </summary>
        public AGTask.groupid Groupid
        {
            get { return groupid; }
            set { groupid = value; }
        }

        /// <summary>
        /// 触发方式
        /// </summary>
        public AGTask.scheduleType CronType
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
        public AGTaskSchedule Schedule
        {
            get { return schedule; }
            set { schedule = value; }
        }

        /// <summary>
        /// 上次执行
        /// </summary>
        public DateTime PreTime
        {
            get { return preTime; }
            set { preTime = value; }
        }

        /// <summary>
        /// 下次执行
        /// </summary>
        public DateTime NextTime
        {
            get { return nextTime; }
            set { nextTime = value; }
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
        /// 状态
        /// </summary>
        public int Status
        {
            get { return status; }
            set { status = value; }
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
        /// 范围文件URL
        /// </summary>
        public string TriggerUrl
        {
            get { return triggerUrl; }
            set { triggerUrl = value; }
        }

        /// <summary>
        /// 发送邮件
        /// </summary>
        public bool SenEmail
        {
            get { return senEmail; }
            set { senEmail = value; }
        }

        /// <summary>
        /// 邮件地址
        /// </summary>
        public string EmailAddress
        {
            get { return emailAddress; }
            set { emailAddress = value; }
        }
    }
}
