/*
 * Converts tasks between the list entity AGTaskListClass and the AGTask item, field by field, in
 * both directions. The list overload applies the single conversion to each element in order.
 */
using System.Collections.Generic;
using NorraTor.Entity.TaskManager;
using NorraTor.Common;

namespace NorraTor.DataController.TaskManager
{
    /// <summary>
    /// 任务列表类，转化为任务项的类
    /// </summary>
    public class TaskListClassToAGTask
    {

        /// <summary>
        /// 将任务列表类，转化为任务项的类
        /// </summary>
        /// <param name="taskInfo"></param>
        /// <returns></returns>
        public static AGTask TaskInfoToTask(AGTaskListClass taskInfo)
        {
            AGTask task = new AGTask();
            task.AppId = taskInfo.Appid;
            // Cid comes from UserInfoHelper's current account, not from the source object.
            task.Cid = UserInfoHelper.GetInstance().Account.UserCID;
            task.EmailAddress = taskInfo.EmailAddress;
            task.Pause = taskInfo.Pause;
            task.TaskKey = taskInfo.TaskKey;
            task.SendEmail = taskInfo.SenEmail;
            task.TaskName = taskInfo.Name;
            task.TaskSchedule = taskInfo.Schedule;
            task.TaskType = taskInfo.Groupid;
            task.CronType = taskInfo.CronType;
            task.Cronexp = taskInfo.Cronexp;
            // TriggerUrl is carried over as ScopeUrl.
            task.ScopeUrl = taskInfo.TriggerUrl;
            return task;
        }
        /// <summary>
        /// 将任务列表类，转化为任务项的类List
        /// </summary>
        /// <param name="taskInfoList"></param>
        /// <returns></returns>
        public static List<AGTask> TaskInfoListToTaskList(List<AGTaskListClass> taskInfoList)
        {
            List<AGTask> tasks = new List<AGTask>();
            // A null list throws on enumeration; an empty list gives an empty result.
            foreach (AGTaskListClass list in taskInfoList)
            {
                AGTask task = TaskInfoToTask(list);
                tasks.Add(task);
            }
            return tasks;
        }
        /// <summary>
        /// 将任务项的类转任务列表类
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public static AGTaskListClass TaskToTaskList(AGTask task)
        {
            // The reverse copy sets neither a Cid nor a TriggerUrl, so those keep whatever a new
            // AGTaskListClass starts with.
            AGTaskListClass tasklist = new AGTaskListClass();
            tasklist.Appid = task.AppId;
            tasklist.EmailAddress = task.EmailAddress;
            tasklist.Pause = task.Pause;
            tasklist.TaskKey = task.TaskKey;
            tasklist.SenEmail = task.SendEmail;
            tasklist.Name = task.TaskName;
            tasklist.Schedule = task.TaskSchedule;
            tasklist.Groupid = task.TaskType;
            tasklist.CronType = task.CronType;
            tasklist.Cronexp = task.Cronexp;
            return tasklist;
        }
    }
}
