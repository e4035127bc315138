/*
 * Wraps two SOAP task services for the client's task screens: one holds task configurations with
 * their triggers, and the other holds executed task items. Every public call first attaches a SOAP
 * header with the current account's user ID and password from the UserInfoHelper singleton. The
 * header goes either onto the two shared proxy fields through the Connect methods, or onto fresh
 * proxies from the getAuthorized methods. Listing keeps only configurations with AppId 2 and
 * GroupId 2, 8 or 9, and works out each task's display status from the comma-separated string of
 * recent run statuses the task service returns. Create, update, pause and delete report success
 * only when the service returns a positive number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using NorraTor.DDL.TaskConfAndTrigger;
using NorraTor.Entity.TaskManager;
using NorraTor.Common;
using NorraTor.DDL.Task;
using System.Data.SqlTypes;

namespace NorraTor.DDL
{
    public class AGTaskConfDataSource
    {
        /// <summary>
        /// Shared configuration proxy; ConnectTaskConfigWeb must run before each use so that its
        /// header carries the current account's credentials.
        /// </summary>
        TaskConfAndTrigger.TaskConfAndTrigger taskConfig = new TaskConfAndTrigger.TaskConfAndTrigger();
        /// <summary>
        /// Shared task proxy; ConnectTaskWeb sets its header before each use.
        /// </summary>
        NorraTor.DDL.Task.Task taskData = new Task.Task();
        #region ConnectTask

        /// <summary>
        /// 连接taskconfigweb
        /// </summary>
        private void ConnectTaskConfigWeb()
        {
            // The header is rebuilt on every call, so a change of logged-in account is picked up
            // by the next request.
            TaskConfAndTrigger.MySoapHeader TaskConfigHeader = new TaskConfAndTrigger.MySoapHeader();
            TaskConfigHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
            TaskConfigHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
            taskConfig.MySoapHeaderValue = TaskConfigHeader;
        }
        private NorraTor.DDL.TaskConfAndTrigger.TaskConfAndTrigger getAuthorizedTaskConfAndTrigger()
        {
            // Returns a separate proxy instead of touching the shared field, so GetTaskList leaves
            // the shared proxies' headers as they were.
            TaskConfAndTrigger.TaskConfAndTrigger myWebService = new TaskConfAndTrigger.TaskConfAndTrigger();
            NorraTor.DDL.TaskConfAndTrigger.MySoapHeader TaskConfigHeader = new NorraTor.DDL.TaskConfAndTrigger.MySoapHeader();
            TaskConfigHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
            TaskConfigHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
            myWebService.MySoapHeaderValue = TaskConfigHeader;
            return myWebService;
        }
        private void ConnectTaskWeb()
        {
            Task.MySoapHeader TaskConfigHeader = new Task.MySoapHeader();
            TaskConfigHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
            TaskConfigHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
            taskData.MySoapHeaderValue = TaskConfigHeader;
        }
        private NorraTor.DDL.Task.Task getAuthorizedTask()
        {
            Task.Task myTaskServices = new Task.Task();
            NorraTor.DDL.Task.MySoapHeader TaskConfigHeader = new Task.MySoapHeader();
            TaskConfigHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
            TaskConfigHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
            myTaskServices.MySoapHeaderValue = TaskConfigHeader;
            return myTaskServices;
        }
        #endregion
        #region  检索任务运行结果

        /// <summary>
        /// 检索任务运行结果
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public BindingList<AGTaskExcuteResult> CheckTaskResult(AGTask task)
        {
            #region  连接task表
            ConnectTaskWeb();
            BindingList<AGTaskExcuteResult> bindingList = new BindingList<AGTaskExcuteResult>();
            DDL.Task.TaskItem[] taskItemList = null;
            // new DateTime() is DateTime.MinValue and the end is the far-future marker date, so
            // the query spans every item regardless of time; Convert.ToDateTime parses with the
            // current culture, so month and day order follow that setting.
            DateTime startTime = new DateTime();
            DateTime endTime = Convert.ToDateTime("11/2/3333");

            taskItemList = taskData.GetTaskItemList(task.TaskKey, startTime, endTime, task.Cid);

            #endregion
            AGTaskExcuteResult tmp = null;
            foreach (DDL.Task.TaskItem item in taskItemList)
            {
                tmp = new AGTaskExcuteResult();

                tmp.Status = item.Status;
                tmp.TaskResultUrl = item.Result.FileUrl;
                tmp.ResultDetail = item.Result.RetMsg;
                // Default label and URL, kept only for statuses other than the four handled below.
                tmp.DownLoad = "下载";
                tmp.ExcuteTime = item.ActualTime.ToString();
                // -1 shows the error message, -2 a timeout text, 1 a waiting text and 5 a running
                // text; each of these clears DownLoad, so only finished rows offer a download.
                if (tmp.Status == -1)
                {
                    tmp.ResultDetail = item.Result.ErrMsg;
                    tmp.DownLoad = null;
                }
                else if (tmp.Status == -2)
                {
                    tmp.ResultDetail = "运行超时；";
                    tmp.DownLoad = null;
                }
                else if (tmp.Status == 1)
                {
                    // A waiting item has not run yet, so its scheduled target time is shown
                    // instead of ActualTime.
                    tmp.ExcuteTime = item.TargetTime.ToString();
                    tmp.ResultDetail = "正在等待；";
                    tmp.DownLoad = null;
                }
                else if (tmp.Status == 5)
                {
                    tmp.ResultDetail = "正在运行；";
                    tmp.DownLoad = null;
                }
                tmp.ResultKey = item.TaskKey.KeyStr;

                bindingList.Add(tmp);
            }
            return bindingList;
        }
        #endregion
        #region  获取任务列表 ，获取最后两次的任务字符串，转换为列表，得到最严重的状态
        /// <summary>
        /// 获取最后两次的任务字符串，转换为列表
        /// </summary>
        /// <param name="taskStatusStr"></param>
        /// <returns></returns>
        private List<int> getLastTaskStatus(string taskStatusStr)
        {
            List<int> lastResult = new List<int>();
            // Cuts everything from the last comma on, then splits the rest: "10-14,1,5,," becomes
            // "10-14,1,5," and splits into "10-14", "1", "5" and "". The input must contain a
            // comma, because Substring is given LastIndexOf's result.
            string tmpStr = taskStatusStr.Substring(0, taskStatusStr.LastIndexOf(','));
            string[] lastTasks = tmpStr.Split(new char[] { ',' });
            foreach (string taskStatus in lastTasks)
            {
                int tmpInt = -1;
                // TryParse sets tmpInt to 0 when parsing fails, so the -1 above never survives:
                // "10-14" and "" both become 0, which gives [0, 1, 5, 0] for the example.
                int.TryParse(taskStatus, out tmpInt);
                lastResult.Add(tmpInt);
            }
            return lastResult;
        }
        /// <summary>
        /// 从整型的list中得到最大的值
        /// </summary>
        /// <param name="list"></param>
        /// <returns>list中最大的状态</returns>
        private int getMaxValueFromIntList(List<int> list)
        {
            // An empty list returns this -10 seed; otherwise the result is the largest element, so
            // [0, 1, 5, 0] gives 5.
            int maxValue = -10;
            for (int k = 0; k < list.Count; k++)
            {
                if (list[k] > maxValue)
                {
                    maxValue = list[k];
                }
            }
            return maxValue;
        }
        #endregion
        #region 使用binding list  显示任务列表
        /// <summary>
        /// 获取当前用户下的所有任务，因为没有进行翻页加载，所以任务多时会显示慢
        /// </summary>
        /// <returns></returns>
        public List<AGTaskListClass> GetTaskList()
        {
            List<AGTaskListClass> resultList = new List<AGTaskListClass>();
            // 连接配置表
            NorraTor.DDL.TaskConfAndTrigger.TaskConfAndTrigger taskConf = getAuthorizedTaskConfAndTrigger();
            // 连接任务表
            NorraTor.DDL.Task.Task taskService = getAuthorizedTask();
            // All configurations for the current user's CID; a null reply yields an empty list.
            DDL.TaskConfAndTrigger.TaskConfWithTriggerList[] workTaskList = taskConf.GetTaskConfigWithTriggerListListByCid(UserInfoHelper.GetInstance().Account.UserCID);
            if (workTaskList != null)
            {
                AGTaskListClass tmp = null;
                foreach (TaskConfWithTriggerList item in workTaskList)
                {

                    #region 过滤掉非客户端任务

                    TaskConfAndTrigger.SchedKey schedKey = item.TaskConfKey;
                    int appid = schedKey.AppId;
                    int groupId = schedKey.GroupId;
                    tmp = new AGTaskListClass();
                    // Only AppId 2 with GroupId 2, 8 or 9 is listed; every other configuration is
                    // skipped.
                    if (appid == 2 && (groupId == 2 || groupId == 8 || groupId == 9))
                    {
                        TriggerItem[] triggerarr = item.triggerlist;
                        // Entries with no triggers are left out here, whereas BindingTaskConfList
                        // still adds them; only the first trigger is read.
                        if (triggerarr != null && triggerarr.Length != 0)
                        {
                            string triggerkey = triggerarr[0].Trkey.KeyStr;
                            tmp.PreTime = triggerarr[0].PrevFireTime;
                            tmp.NextTime = triggerarr[0].NextFireTime;
                            tmp.Cronexp = triggerarr[0].Cronexp;
                            tmp.Schedule.StartDate = triggerarr[0].StartTime;
                            tmp.Schedule.EndDate = triggerarr[0].EndTime;
                            //如果start与end是11/2/3333，就是从不开始，从不结束
                            tmp.TriggerUrl = item.InputFileUrl;
                            tmp.Appid = appid;
                            tmp.TaskKey = schedKey.KeyStr;
                            // Pause is the negation of Convert.ToBoolean(item.Status), so a Status
                            // that converts to false marks the task as paused.
                            tmp.Pause = !Convert.ToBoolean(item.Status);
                            tmp.Result = "查看";
                            tmp.Groupid = (AGTask.groupid)schedKey.GroupId;
                            tmp.Name = schedKey.Name;
                            int crontype = triggerarr[0].Type;

                            // Recent run statuses for this task as one comma-separated string,
                            // parsed below according to the trigger type.
                            string tmpstr = taskService.GetTheLastTask(schedKey.KeyStr, UserInfoHelper.GetInstance().Account.UserCID);

                            if (crontype == 2)
                            {
                                tmp.CronType = (AGTask.scheduleType)2;
                                if (!string.IsNullOrEmpty(tmpstr))
                                {
                                    // Type 2 cuts the last segment, trims trailing commas and
                                    // appends one comma, then shows the last parsed value:
                                    // "10-14,1,5,," becomes "10-14,1,5,", which parses to [0, 1,
                                    // 5], so the status is 5; the trim keeps an empty final
                                    // segment from being picked.
                                    List<int> lastTaskResult = getLastTaskStatus(tmpstr.Substring(0, tmpstr.LastIndexOf(',')).TrimEnd(',') + ",");
                                    tmp.Status = lastTaskResult[lastTaskResult.Count - 1];
                                }
                                else
                                {
                                    // No run history yet is shown as status 1.
                                    tmp.Status = 1;
                                }

                            }
                            else if (crontype == 1)
                            {
                                tmp.CronType = (AGTask.scheduleType)1;
                                if (!string.IsNullOrEmpty(tmpstr))
                                {
                                    // Type 1 parses the whole string and shows the largest value:
                                    // "10-14,1,5,," gives [0, 1, 5, 0], so the status is 5.
                                    List<int> lastTaskResult = getLastTaskStatus(tmpstr);
                                    int statu = getMaxValueFromIntList(lastTaskResult);
                                    tmp.Status = statu;
                                }
                                else
                                {
                                    tmp.Status = 1;
                                }

                            }
                            // Added whatever the trigger type; for types other than 1 and 2,
                            // CronType and Status keep the values a new AGTaskListClass starts
                            // with.
                            resultList.Add(tmp);
                        }

                    }
                    #endregion
                }

            }
            return resultList;
        }
        /// <summary>
        /// 获取客户端显示的任务bindlist
        /// </summary>
        /// <returns></returns>
        public BindingList<AGTaskListClass> getClientTaskBindingList()
        {
            BindingList<AGTaskListClass> resultList = new BindingList<AGTaskListClass>();
            // The list is rebuilt from both services on every call and copied one by one into a
            // BindingList for data binding.
            List<AGTaskListClass> listTask = GetTaskList();

            for (int i = 0; i < listTask.Count; i++)
            {
                resultList.Add(listTask[i]);
            }
            return resultList;
        }
        /// <summary>
        /// Appends rows to the caller's list rather than returning a new one; rows already in it
        /// are left in place. Uses the shared proxies, not fresh ones.
        /// </summary>
        public void BindingTaskConfList(BindingList<AGTaskListClass> listTask)
        {
            // 连接配置表
            ConnectTaskConfigWeb();
            // 连接任务表
            ConnectTaskWeb();
            DDL.TaskConfAndTrigger.TaskConfWithTriggerList[] workTaskList = taskConfig.GetTaskConfigWithTriggerListListByCid(UserInfoHelper.GetInstance().Account.UserCID);
            if (workTaskList != null)
            {
                foreach (TaskConfWithTriggerList item in workTaskList)
                {

                    #region 过滤掉非客户端任务

                    TaskConfAndTrigger.SchedKey schedKey = item.TaskConfKey;
                    int appid = schedKey.AppId;
                    int groupId = schedKey.GroupId;
                    AGTaskListClass tmp = new AGTaskListClass();
                    if (appid == 2 && (groupId == 2 || groupId == 8 || groupId == 9))
                    {
                        TriggerItem[] triggerarr = item.triggerlist;

                        // Schedule, cron type and status are filled in only when a trigger exists;
                        // only the first trigger is read.
                        if (triggerarr != null && triggerarr.Length != 0)
                        {
                            string triggerkey = triggerarr[0].Trkey.KeyStr;
                            tmp.PreTime = triggerarr[0].PrevFireTime;
                            tmp.NextTime = triggerarr[0].NextFireTime;
                            tmp.Cronexp = triggerarr[0].Cronexp;
                            tmp.Schedule.StartDate = triggerarr[0].StartTime;
                            tmp.Schedule.EndDate = triggerarr[0].EndTime;
                            //如果start与end是11/2/3333，就是从不开始，从不结束
                            int crontype = triggerarr[0].Type;

                            if (crontype == 2)
                            {
                                tmp.CronType = (AGTask.scheduleType)2;
                            }
                            else if (crontype == 1)
                            {
                                tmp.CronType = (AGTask.scheduleType)1;
                            }

                            string tmpstr = taskData.GetTheLastTask(schedKey.KeyStr, UserInfoHelper.GetInstance().Account.UserCID);
                            if (!string.IsNullOrEmpty(tmpstr))
                            {
                                //10-14,1,5,,
                                tmpstr = tmpstr.Substring(0, tmpstr.LastIndexOf(','));
                                string[] lastTasks = tmpstr.Split(new char[] { ',' });
                                foreach (string taskStatus in lastTasks)
                                {
                                    // Segments rank 10 above 5, 5 above 1 and 1 above -1. A "10"
                                    // ends the scan at once; "5" overrides anything; "1" replaces
                                    // only a non-5; "-1" replaces only a status that is neither 5
                                    // nor 1; other text such as "10-14" or "" changes nothing. For
                                    // "10-14,1,5,," the status goes to 1, then 5.
                                    if (taskStatus == "10")
                                    {
                                        tmp.Status = 10;
                                        break;
                                    }
                                    if (taskStatus == "5")
                                    {
                                        tmp.Status = 5;
                                    }
                                    else if (taskStatus == "1" && tmp.Status != 5)
                                    {
                                        tmp.Status = 1;
                                    }
                                    else if (taskStatus == "-1" && (tmp.Status != 5 && tmp.Status != 1))
                                    {
                                        tmp.Status = -1;
                                    }
                                }
                            }
                            else
                            {
                                // An empty history shows -1 here, while GetTaskList shows 1 for
                                // the same case.
                                tmp.Status = -1;
                            }

                        }
                        // These fields and the Add run for every matching configuration, including
                        // one with no triggers, which then lacks schedule, cron and status data.
                        tmp.TriggerUrl = item.InputFileUrl;
                        tmp.Appid = appid;
                        tmp.TaskKey = schedKey.KeyStr;
                        tmp.Pause = !Convert.ToBoolean(item.Status);
                        tmp.Result = "查看";
                        tmp.Groupid = (AGTask.groupid)schedKey.GroupId;
                        tmp.Name = schedKey.Name;

                        listTask.Add(tmp);
                    }

                    #endregion
                }

            }
        }

        #endregion
        #region  修改任务配置信息
        /// <summary>
        /// 修改任务状态，暂停or启动
        /// </summary>
        /// <param name="tasklist"></param>
        /// <param name="pause"></param>
        /// <returns></returns>
        public bool UpdateTaskConfigStatus(AGTaskListClass tasklist, bool pause)
        {
            //Status控制任务的暂停、启动

            ConnectTaskConfigWeb();

            int pau = 0;
            int status = 0;
            if (pause == true)
            {
                pau = 0;         //0：暂停     1：启动；   -1：删除
            }
            else
            {
                pau = 1;
            }
            // A null task skips the service call, so status stays 0 and the result is false.
            if (tasklist != null)
            {
                status = taskConfig.TaskConfStatusChange(tasklist.TaskKey, UserInfoHelper.GetInstance().Account.UserCID, pau);
            }
            if (status > 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// 删除当前配置任务信息，将status设为－1
        /// </summary>
        /// <param name="tasklist"></param>
        public bool DeleteTaskConfig(AGTaskListClass tasklist)
        {
            // 连接配置表
            ConnectTaskConfigWeb();
            int status = 0;

            bool result = false;
            if (tasklist != null)
            {
                int cid = UserInfoHelper.GetInstance().Account.UserCID;
                // Deletion is sent as status code -1 through the same call that pauses and starts
                // tasks.
                status = taskConfig.TaskConfStatusChange(tasklist.TaskKey, cid, -1);
            }

            if (status > 0)
            {
                result = true;

            }

            return result;



        }
        /// <summary>
        /// 修改任务
        /// </summary>
        /// <returns></returns>
        public bool UpdateTaskConfig(AGTask task)
        {
            // 连接配置表
            ConnectTaskConfigWeb();
            bool result = false;
            TriggerItem triggerItem = new TriggerItem();
            // Fetches the stored configuration with its triggers; null means there is nothing to
            // update, and false is returned.
            NorraTor.DDL.TaskConfAndTrigger.TaskConfWithTriggerList taskConfigWithTrigger = taskConfig.GetTaskConfWithTriggerList(task.TaskKey, task.Cid);
            NorraTor.DDL.TaskConfAndTrigger.TaskConfigItem taskConfigItem;
            if (taskConfigWithTrigger == null)
            {
                return result;
            }
            // Assigned without a cast, so the fetched record is what UpdateTaskConf receives,
            // carrying its stored fields along with the new InputFileUrl.
            taskConfigItem = taskConfigWithTrigger;

            // Only the first trigger is edited; with none, the blank TriggerItem created above is
            // filled in and sent instead.
            if (taskConfigWithTrigger.triggerlist != null && taskConfigWithTrigger.triggerlist.Length > 0 && taskConfigWithTrigger.triggerlist[0] != null)
            {
                triggerItem = taskConfigWithTrigger.triggerlist[0];
            }
            taskConfigItem.InputFileUrl = task.ScopeUrl;

            triggerItem.StartTime = task.TaskSchedule.StartDate;
            if (task.TaskSchedule.Never == true)
            {
                // The Never flag stores the far-future marker date as the end.
                triggerItem.EndTime = Convert.ToDateTime("11/2/3333");
            }
            else
            {
                triggerItem.EndTime = task.TaskSchedule.EndDate;
            }
            triggerItem.Type = (int)task.CronType;
            triggerItem.Cronexp = task.Cronexp;
            // Both updates are sent in turn even if the first one returns a non-positive value;
            // the result is true only when both are positive.
            int taskstatus = taskConfig.UpdateTaskConf(taskConfigItem, task.Cid);
            int tiggerstatus = taskConfig.UpdateTrigger(triggerItem, task.Cid);
            if (taskstatus > 0 && tiggerstatus > 0)
            {
                result = true;
            }
            return result;


        }
        #endregion
        #region 新建任务
        /// <summary>
        /// 新建任务
        /// </summary>
        /// <returns></returns>
        public bool AddTaskConfig(AGTask task)
        {
            bool result = false;
            // 连接配置表
            ConnectTaskConfigWeb();
            NorraTor.DDL.TaskConfAndTrigger.TaskConfigItem taskConfigItem = new NorraTor.DDL.TaskConfAndTrigger.TaskConfigItem();

            taskConfigItem.TaskConfKey = new NorraTor.DDL.TaskConfAndTrigger.SchedKey();
            List<TriggerItem> triggerlist = new List<TriggerItem>();
            TriggerItem triggerItem = new TriggerItem();
            taskConfigItem.TaskConfKey.Name = task.TaskName;
            taskConfigItem.TaskConfKey.AppId = task.AppId;

            taskConfigItem.TaskConfKey.Cid = task.Cid;
            // The group id comes straight from the task type's enum value.
            taskConfigItem.TaskConfKey.GroupId = (int)task.TaskType;
            taskConfigItem.InputFileUrl = task.ScopeUrl;
            // The {tkey} placeholder is left literal here; only the cid is filled in.
            taskConfigItem.ParamStr = "tkey={tkey} cid=" + task.Cid;
            // Only RankMonitor and the two pause-related types get an executable name and folder
            // in CusP1 and CusP2; other types leave both unset.
            if (task.TaskType == AGTask.groupid.RankMonitor)
            {
                taskConfigItem.CusP1 = "AG_RankMonitor.exe";
                taskConfigItem.CusP2 = "D:\\SEM\\apps\\NorraTorTask\\RankMonitor";
            }
            else if (task.TaskType == AGTask.groupid.accountPause || task.TaskType == AGTask.groupid.AutoSetPauseStatus)
            {
                taskConfigItem.CusP1 = "AutoSetPauseStatusTask.exe";
                taskConfigItem.CusP2 = "D:\\SEM\\apps\\NorraTorTask\\AutoSetPauseStatusTask";
            }
            // Evaluates to 18,000,000.
            taskConfigItem.Timeout = 3000 * 60 * 100;
            taskConfigItem.Jobkey = task.JobKey.ToString();

            triggerItem.Type = (int)task.CronType;
            triggerItem.Cronexp = task.Cronexp;
            triggerItem.Misfireinstruction = 1;

            // The trigger shares the same SchedKey object as the configuration, so both carry the
            // name, AppId, Cid and GroupId set above.
            triggerItem.Trkey = taskConfigItem.TaskConfKey;

            triggerItem.StartTime = task.TaskSchedule.StartDate;
            // The Never flag is not checked here, unlike UpdateTaskConfig; EndDate is sent as
            // given.
            triggerItem.EndTime = task.TaskSchedule.EndDate;
            triggerlist.Add(triggerItem);

            TriggerItem[] temparr = triggerlist.ToArray();

            // The configuration and its single trigger are created in one call; a positive return
            // means success.
            int taskresult = taskConfig.AddTaskConf(taskConfigItem, temparr, task.Cid);
            if (taskresult > 0)
            {
                result = true;
            }
            return result;
        }
        #endregion
        #region 获取inputintrffileurl
        /// <summary>
        /// 获取客户端配置信息中的InputIntrffileUrl
        /// </summary>
        /// <returns></returns>
        public string GetInputFileUrl()
        {
            ConnectTaskConfigWeb();
            string inputintrffileurl = string.Empty;
            inputintrffileurl = taskConfig.GetInputUrl(UserInfoHelper.GetInstance().Account.UserCID);
            // A null reply becomes an empty string, so callers never receive null.
            if (inputintrffileurl == null)
            {
                inputintrffileurl = string.Empty;
            }
            return inputintrffileurl;
        }
        
        #endregion
    }
}
