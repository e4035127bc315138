/*
 * Converts an AGTask's schedule settings to a cron expression and parses one back into those
 * settings. CronSchedule chooses the trigger kind and builds the expression through CronHelper
 * with minute 0 and the hour of ExcuteTime, so minutes are not kept. UnCronexp has CronHelper
 * describe the stored expression, then the matching UnCronToDate overload rewrites the schedule
 * type, run time and recurrence. It uses the first hour, weekday or day listed. OnceExcute sets a
 * schedule to run once at its start date.
 */
using System;
using System.Collections.Generic;
using NorraTor.Entity.TaskManager;
using AGSchedComm;

namespace NorraTor.DataController.TaskManager
{
    public class CronAndUncron
    {
        /// <summary>
        /// 将计划的类型转化为CRON表达式
        /// </summary>
        /// <param name="task"></param>
        public static void CronSchedule(AGTask task)
        {
            string cronexp = string.Empty;
            #region 一次执行
            // Once gets Specific_Date and an empty expression; daily, weekly and monthly get
            // SimpleTrigger and a built expression. Any other type leaves CronType unchanged and
            // stores an empty expression.
            if (task.TaskSchedule.ScheduleType == Schedule_Type.Once)
            {
                task.CronType = AGTask.scheduleType.Specific_Date;
                cronexp = string.Empty;
            }
            #endregion
            #region 每天执行
            else if (task.TaskSchedule.ScheduleType == Schedule_Type.Daily)
            {
                task.CronType = AGTask.scheduleType.SimpleTrigger;
                cronexp = CronHelper.BuildDayCronString("0", task.TaskSchedule.ExcuteTime.Hour.ToString());
            }
            #endregion
            #region 每周执行
            else if (task.TaskSchedule.ScheduleType == Schedule_Type.Weekly)
            {
                task.CronType = AGTask.scheduleType.SimpleTrigger;
                cronexp = CronHelper.BuildWeekCronString("0", task.TaskSchedule.ExcuteTime.Hour.ToString(), task.TaskSchedule.ReccurringDate);
            }
            #endregion
            #region 每月执行
            else if (task.TaskSchedule.ScheduleType == Schedule_Type.Monthly)
            {
                task.CronType = AGTask.scheduleType.SimpleTrigger;
                cronexp = CronHelper.BuildMonthCronString("0", task.TaskSchedule.ExcuteTime.Hour.ToString(), task.TaskSchedule.ReccurringDate);
            }
             #endregion
            task.Cronexp = cronexp;
        }
        //decomposite cronExpression

        /// <summary>
        /// 一次执行
        /// </summary>
        /// <param name="task"></param>
        public void OnceExcute(AGTask task)
        {
            AGTaskSchedule schedule = task.TaskSchedule;
            schedule.ScheduleType = Schedule_Type.Once;
            schedule.ExcuteTime = task.TaskSchedule.StartDate;
            schedule.ReccurringDate = "1";
            schedule.StartDate = task.TaskSchedule.StartDate;
            schedule.EndDate = task.TaskSchedule.EndDate;
        }

        public void UnCronexp(AGTask task)
        {
            string cronexp = task.Cronexp;
            AGTaskSchedule schedule = task.TaskSchedule;
            // Trigger types other than daily, weekly and monthly leave the schedule unchanged.
            CronDescripton describe = CronHelper.CronToCronDescription(cronexp);
            CronTriggerType type = describe.Type;
            if (type == CronTriggerType.DailyTrigger)
            {
                List<int> ints = describe.Hours;
                List<int> days = describe.Day;
                UnCronToDate(task, schedule, ints, days);
            }
            else if (type == CronTriggerType.WeeklyTrigger)
            {
                List<int> ints = describe.Hours;
                List<int> days = describe.Day;
                List<DayOfWeek> weeks = describe.Week;
                UnCronToDate(task, schedule, ints, days, weeks);
            }
            else if (type == CronTriggerType.MonthlyTrigger)
            {
                List<int> ints = describe.Hours;
                List<int> days = describe.Day;
                List<int> months = describe.Month;
                UnCronToDate(task, schedule, ints, days,months);
            }
        }

        #region 通过Cron解析计划类型对象
        /// <summary>
        /// With at least one hour, ExcuteTime becomes the first hour on the hour. For example, 7
        /// gives "07:00", which Convert.ToDateTime reads as 07:00 on the current date. Other hours
        /// and the day list are not used.
        /// </summary>
        private void UnCronToDate(AGTask task, AGTaskSchedule schedule, List<int> hours, List<int> day)
        {
            schedule.ScheduleType = Schedule_Type.Daily;
            if (hours.Count != 0)
            {
                schedule.ExcuteTime = Convert.ToDateTime(hours[0].ToString("D2") + ":00");
                schedule.StartDate = task.TaskSchedule.StartDate;
                schedule.EndDate = task.TaskSchedule.EndDate;
            }
        }

        /// <summary>
        /// Needs both an hour and a weekday; otherwise only the type changes. The first weekday is
        /// stored as its weekEnToCh number, so Monday becomes "2".
        /// </summary>
        private void UnCronToDate(AGTask task, AGTaskSchedule schedule, List<int> hours, List<int> day, List<DayOfWeek> week)
        {
            schedule.ScheduleType = Schedule_Type.Weekly;
            if (hours.Count != 0 && week.Count != 0)
            {
                schedule.ExcuteTime = Convert.ToDateTime(hours[0].ToString("D2") + ":00");
                schedule.ReccurringDate = weekEnToCh(week[0].ToString()).ToString();
                schedule.StartDate = task.TaskSchedule.StartDate;
                schedule.EndDate = task.TaskSchedule.EndDate;
            }
        }
        /// <summary>
        /// hours and day must each hold at least one entry, as both are indexed directly. The first
        /// day becomes ReccurringDate, and the month list is not read.
        /// </summary>
        private void UnCronToDate(AGTask task, AGTaskSchedule schedule, List<int> hours, List<int> day, List<int> month)
        {
            schedule.ScheduleType = Schedule_Type.Monthly;
            schedule.ExcuteTime = Convert.ToDateTime(hours[0].ToString("D2") + ":00");
            schedule.ReccurringDate = day[0].ToString();
            schedule.StartDate = task.TaskSchedule.StartDate;
            schedule.EndDate = task.TaskSchedule.EndDate;
        }
        /// <summary>
        /// Numbers the English weekday names that DayOfWeek.ToString yields, Sunday as 1 through
        /// Saturday as 7; any other text gives 0.
        /// </summary>
        private int weekEnToCh(string a)
        {
            int result = 0;
            if (a == "Monday")
            {
                result = 2;
            }
            else if (a == "Tuesday")
            {
                result = 3;
            }
            else if (a == "Wednesday")
            {
                result = 4;
            }
            else if (a == "Thursday")
            {
                result = 5;
            }
            else if (a == "Friday")
            {
                result = 6;
            }
            else if (a == "Saturday")
            {
                result = 7;
            }
            else if (a == "Sunday")
            {
                result = 1;
            }
            return result;
        }
        #endregion
    }
}
