/*
 * Wraps a SOAP task web service, AGTaskService, for the data layer. Each public method builds a
 * fresh service proxy and attaches a MySoapHeader holding the signed-in account's UserID and
 * PassWord from the UserInfoHelper singleton. It then passes that account's UserCID as the first
 * argument of the remote call. Outgoing NorraTor.Entity objects are copied field by field into the
 * proxy types of the taskService namespace, while read methods unpack a compressed byte payload
 * with CLFunction.UnzipResult into AGTaskWebService.entity objects and map those back into
 * NorraTor.Entity types. No state is kept between calls, and every method catches all exceptions,
 * logs them through CLLog.Error and returns -1 for int results or null otherwise.
 */
namespace NorraTor.DDL
{
    using NorraTor.Common;
    using NorraTor.DDL.taskService;
    using NorraTor.Function;
    using AGTaskWebService.entity;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Holds no fields, so its methods can be called in any order. The private trans* helpers
    /// convert between the client model and the two service-side models. transAGTaskScheduleConfig
    /// maps service to client, while transAGTaskScheduleConfigData maps client to service. The
    /// single-object transAGTaskGroupData goes client to service, and its list overload goes the
    /// other way; overload resolution picks between them by argument type alone.
    /// </summary>
    internal class TaskServiceDataSource
    {
        /// <summary>
        /// Sends a new task and returns the string the service answers with. Null means the
        /// conversion or the remote call threw, and nothing else about the failure reaches the
        /// caller.
        /// </summary>
        public string AddTaskInfo(NorraTor.Entity.AGTaskInfo agTaskInfo)
        {
            try
            {
                // A new proxy and header are built on every call, so a change of account in
                // UserInfoHelper applies to the next call without any reset.
                AGTaskService service = new AGTaskService();
                MySoapHeader header = new MySoapHeader();
                // If Account or its AuthHeader is null, the NullReferenceException raised here is
                // caught below and the method returns its failure value.
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = header;
                // A null agTaskInfo makes the converter return null, and that null is what gets
                // sent to the service.
                taskService.AGTaskInfo info = this.transAGTaskInfoServiceData(agTaskInfo);
                return service.AddTaskInfo(UserInfoHelper.GetInstance().Account.UserCID, info);
            }
            catch (Exception exception)
            {
                CLLog.Error("执行AddTaskInfo()时发生错误！", exception);
            }
            // Reached only after an exception has been caught and logged.
            return null;
        }

        /// <summary>
        /// Adds a task group; the service's int answer is passed through unchanged, and -1 stands
        /// for a local failure.
        /// </summary>
        public int AddTaskGroup(NorraTor.Entity.AGTaskGroup agTaskGroup)
        {
            try
            {
                AGTaskService service = new AGTaskService();
                MySoapHeader header = new MySoapHeader();
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = header;
                // Uses the single-object overload, the client-to-service direction, because the
                // argument is a NorraTor.Entity.AGTaskGroup.
                taskService.AGTaskGroup agTaskGroup2 = this.transAGTaskGroupData(agTaskGroup);
                return service.AddTaskGroup(UserInfoHelper.GetInstance().Account.UserCID, agTaskGroup2);
            }
            catch (Exception exception)
            {
                CLLog.Error("执行AddTaskGroup()时发生错误！", exception);
            }
            return -1;
        }

        /// <summary>
        /// Adds one schedule entry, converting it with the client-to-service helper, and returns
        /// the service's int or -1 on any exception.
        /// </summary>
        public int AddTaskScheduleConfig(NorraTor.Entity.AGTaskScheduleConfig agTaskScheduleConfig)
        {
            try
            {
                AGTaskService service = new AGTaskService();
                MySoapHeader header = new MySoapHeader();
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = header;
                taskService.AGTaskScheduleConfig agTaskScheduleConfig2 = this.transAGTaskScheduleConfigData(agTaskScheduleConfig);
                return service.AddTaskScheduleConfig(UserInfoHelper.GetInstance().Account.UserCID, agTaskScheduleConfig2);
            }
            catch (Exception exception)
            {
                CLLog.Error("执行AddTaskScheduleConfig()时发生错误！", exception);
            }
            return -1;
        }

        /// <summary>
        /// Deletes the group with the given id. taskIDs is forwarded as one string exactly as
        /// received, so any joining of several IDs has to happen in the caller.
        /// </summary>
        public int DelTaskGroup(int id, string taskIDs)
        {
            try
            {
                AGTaskService service = new AGTaskService();
                MySoapHeader header = new MySoapHeader();
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = header;
                return service.DelTaskGroup(UserInfoHelper.GetInstance().Account.UserCID, id, taskIDs);
            }
            catch (Exception exception)
            {
                CLLog.Error("执行DelTaskGroup()时发生错误！", exception);
            }
            return -1;
        }

        /// <summary>
        /// Deletes one schedule entry by id with no local conversion; the service result is
        /// returned as is, or -1 if the call throws.
        /// </summary>
        public int DelTaskScheduleConfig(int id)
        {
            try
            {
                AGTaskService service = new AGTaskService();
                MySoapHeader header = new MySoapHeader();
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = header;
                return service.DelTaskScheduleConfig(UserInfoHelper.GetInstance().Account.UserCID, id);
            }
            catch (Exception exception)
            {
                CLLog.Error("执行DelTaskScheduleConfig()时发生错误！", exception);
            }
            return -1;
        }

        /// <summary>
        /// Fetches every task group of the current account and returns them as client entities. It
        /// returns null when the call throws, RetCode is nonzero, no bytes came back, or the
        /// payload is not a list of service groups.
        /// </summary>
        public List<NorraTor.Entity.AGTaskGroup> GetAGTaskGroupData()
        {
            try
            {
                AGTaskService service = new AGTaskService();
                MySoapHeader header = new MySoapHeader();
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = header;
                // The service returns a response wrapper holding a return code, messages and
                // compressed bytes instead of the objects themselves.
                AGWebSerivceResponseOfByte byte2 = service.GetAGTaskGroupZip(UserInfoHelper.GetInstance().Account.UserCID);
                // Logged before the RetCode check so that failing responses are also visible in
                // the debug log; a null response would throw here and end in the catch.
                CLLog.Debug("[TaskServiceDataSource.GetAGTaskGroupData] - RetCode=" + byte2.RetCode.ToString() + ", RetMessage=" + byte2.RetMessage + ", ErrorMessage=" + byte2.ErrorMessage);
                // Only a RetCode of zero counts as success. Any other value falls through to the
                // null return without an error being logged.
                if ((int) byte2.RetCode == 0)
                {
                    byte[] resultByte = byte2.ResultByte;
                    if (resultByte != null)
                    {
                        // The as cast yields null instead of throwing when the unzipped object is
                        // another type, and the list overload of transAGTaskGroupData then returns
                        // null for it.
                        List<AGTaskWebService.entity.AGTaskGroup> allTaskset = CLFunction.UnzipResult(resultByte) as List<AGTaskWebService.entity.AGTaskGroup>;
                        return this.transAGTaskGroupData(allTaskset);
                    }
                }
            }
            catch (Exception exception)
            {
                CLLog.Error("执行GetAGTaskGroupData()时发生错误！", exception);
            }
            return null;
        }

        /// <summary>
        /// Loads one task by taskID together with its schedule entries; failures and nonzero
        /// RetCode values give null.
        /// </summary>
        public NorraTor.Entity.AGTaskInfo GetAllTaskInfoData(string taskID)
        {
            try
            {
                AGTaskService service = new AGTaskService();
                MySoapHeader header = new MySoapHeader();
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = header;
                AGWebSerivceResponseOfByte byte2 = service.GetAllTaskInfoZip(UserInfoHelper.GetInstance().Account.UserCID, taskID);
                // Same debug line as the other read methods, tagged with this method's name so
                // responses can be told apart in the log.
                CLLog.Debug("[TaskServiceDataSource.GetAllTaskInfoData] - RetCode=" + byte2.RetCode.ToString() + ", RetMessage=" + byte2.RetMessage + ", ErrorMessage=" + byte2.ErrorMessage);
                if ((int) byte2.RetCode == 0)
                {
                    byte[] resultByte = byte2.ResultByte;
                    if (resultByte != null)
                    {
                        // Unlike the group read, this is a direct cast, so a payload of another
                        // type throws InvalidCastException, which is logged and turns into null.
                        AGTaskWebService.entity.AGTaskInfo agTaskInfoService = (AGTaskWebService.entity.AGTaskInfo) CLFunction.UnzipResult(resultByte);
                        return this.transAGTaskInfoData(agTaskInfoService);
                    }
                }
            }
            catch (Exception exception)
            {
                CLLog.Error("执行GetAllTaskInfoData()时发生错误！", exception);
            }
            return null;
        }

        /// <summary>
        /// Returns the result records of one task as client entities, or null on failure, nonzero
        /// RetCode, missing bytes or an unzipped null.
        /// </summary>
        public List<NorraTor.Entity.AGTaskResult> GetAGTaskResultData(string taskID)
        {
            try
            {
                AGTaskService service = new AGTaskService();
                MySoapHeader header = new MySoapHeader();
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = header;
                AGWebSerivceResponseOfByte byte2 = service.GetAGTaskResultZip(UserInfoHelper.GetInstance().Account.UserCID, taskID);
                CLLog.Debug("[TaskServiceDataSource.GetAGTaskResultData] - RetCode=" + byte2.RetCode.ToString() + ", RetMessage=" + byte2.RetMessage + ", ErrorMessage=" + byte2.ErrorMessage);
                if ((int) byte2.RetCode == 0)
                {
                    byte[] resultByte = byte2.ResultByte;
                    if (resultByte != null)
                    {
                        // An unzipped null passes this cast and is stopped by the check below,
                        // which then falls through to the null return.
                        List<AGTaskWebService.entity.AGTaskResult> list = (List<AGTaskWebService.entity.AGTaskResult>) CLFunction.UnzipResult(resultByte);
                        List<NorraTor.Entity.AGTaskResult> list2 = new List<NorraTor.Entity.AGTaskResult>();
                        if (list != null)
                        {
                            // Each entry is converted in order and added even when the conversion
                            // gives null, so the count is kept. For three entries with a null
                            // second one, the returned list has three items with null at index 1.
                            for (int i = 0; i < list.Count; i++)
                            {
                                NorraTor.Entity.AGTaskResult item = this.transGetKWData(list[i]);
                                list2.Add(item);
                            }
                            return list2;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                CLLog.Error("执行GetAGTaskResultData()时发生错误！", exception);
            }
            return null;
        }

        /// <summary>
        /// Returns ResultByte as received, with no RetCode check and without passing it through
        /// UnzipResult. The caller gets whatever bytes, or null, the service placed in the
        /// response.
        /// </summary>
        public byte[] ReadRusultFileData(string fileName)
        {
            try
            {
                AGTaskService service = new AGTaskService();
                MySoapHeader header = new MySoapHeader();
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = header;
                // The fileName is sent unchanged; how it is resolved is up to the service.
                AGWebSerivceResponseOfByte byte2 = service.ReadRusultFileZip(UserInfoHelper.GetInstance().Account.UserCID, fileName);
                CLLog.Debug("[TaskServiceDataSource.ReadRusultFileData] - RetCode=" + byte2.RetCode.ToString() + ", RetMessage=" + byte2.RetMessage + ", ErrorMessage=" + byte2.ErrorMessage);
                return byte2.ResultByte;
            }
            catch (Exception exception)
            {
                CLLog.Error("执行ReadRusultFileData()时发生错误！", exception);
            }
            return null;
        }

        /// <summary>
        /// Uses the same mapping as AddTaskGroup, so every mapped field, OprType and Pause
        /// included, is sent as set on the entity. Returns the service's int answer or -1.
        /// </summary>
        public int UpdateTaskGroup(NorraTor.Entity.AGTaskGroup agTaskGroup)
        {
            try
            {
                AGTaskService service = new AGTaskService();
                MySoapHeader header = new MySoapHeader();
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = header;
                taskService.AGTaskGroup agTaskGroup2 = this.transAGTaskGroupData(agTaskGroup);
                return service.UpdateTaskGroup(UserInfoHelper.GetInstance().Account.UserCID, agTaskGroup2);
            }
            catch (Exception exception)
            {
                CLLog.Error("执行UpdateTaskGroup()时发生错误！", exception);
            }
            return -1;
        }

        /// <summary>
        /// Changes only the pause value of group id. pause is passed through as an int with no
        /// range check here.
        /// </summary>
        public int UpdateTaskGroupPause(int id, int pause)
        {
            try
            {
                AGTaskService service = new AGTaskService();
                MySoapHeader header = new MySoapHeader();
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = header;
                return service.UpdateTaskGroupPause(UserInfoHelper.GetInstance().Account.UserCID, id, pause);
            }
            catch (Exception exception)
            {
                CLLog.Error("执行UpdateTaskGroupPause()时发生错误！", exception);
            }
            return -1;
        }

        /// <summary>
        /// Uses the same client-to-service conversion as AddTaskInfo, but here the service answers
        /// with an int instead of a string.
        /// </summary>
        public int UpdateTaskInfo(NorraTor.Entity.AGTaskInfo agTaskInfo)
        {
            try
            {
                AGTaskService service = new AGTaskService();
                MySoapHeader header = new MySoapHeader();
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = header;
                taskService.AGTaskInfo info = this.transAGTaskInfoServiceData(agTaskInfo);
                return service.UpdateTaskInfo(UserInfoHelper.GetInstance().Account.UserCID, info);
            }
            catch (Exception exception)
            {
                CLLog.Error("执行UpdateTaskInfo()时发生错误！", exception);
            }
            return -1;
        }

        /// <summary>
        /// Mirrors AddTaskScheduleConfig with the update call; the service presumably matches the
        /// entry by the ID copied into the proxy object.
        /// </summary>
        public int UpdateTaskScheduleConfig(NorraTor.Entity.AGTaskScheduleConfig agTaskScheduleConfig)
        {
            try
            {
                AGTaskService service = new AGTaskService();
                MySoapHeader header = new MySoapHeader();
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = header;
                taskService.AGTaskScheduleConfig agTaskScheduleConfig2 = this.transAGTaskScheduleConfigData(agTaskScheduleConfig);
                return service.UpdateTaskScheduleConfig(UserInfoHelper.GetInstance().Account.UserCID, agTaskScheduleConfig2);
            }
            catch (Exception exception)
            {
                CLLog.Error("执行UpdateTaskScheduleConfig()时发生错误！", exception);
            }
            return -1;
        }

        /// <summary>
        /// Client-to-service conversion of one group. It copies the nine shared fields one to one
        /// and returns null for a null input or after a logged exception.
        /// </summary>
        private taskService.AGTaskGroup transAGTaskGroupData(NorraTor.Entity.AGTaskGroup agTaskGroup)
        {
            try
            {
                if (agTaskGroup != null)
                {
                    taskService.AGTaskGroup group2 = new taskService.AGTaskGroup();
                    group2.BeginTime = agTaskGroup.BeginTime;
                    group2.CID = agTaskGroup.CID;
                    group2.EndTime = agTaskGroup.EndTime;
                    group2.GroupNames = agTaskGroup.GroupNames;
                    group2.ID = agTaskGroup.ID;
                    group2.OprType = agTaskGroup.OprType;
                    group2.Pause = agTaskGroup.Pause;
                    group2.TaskIDs = agTaskGroup.TaskIDs;
                    group2.TaskName = agTaskGroup.TaskName;
                    return group2;
                }
            }
            catch (Exception exception)
            {
                CLLog.Error("执行transAGTaskGroupData()时发生错误！", exception);
            }
            return null;
        }

        /// <summary>
        /// Service-to-client conversion of a whole list. A null list gives null and an empty list
        /// gives an empty list. Null entries are skipped, so three entries with a null in the
        /// middle produce two groups.
        /// </summary>
        private List<NorraTor.Entity.AGTaskGroup> transAGTaskGroupData(List<AGTaskWebService.entity.AGTaskGroup> allTaskset)
        {
            try
            {
                List<NorraTor.Entity.AGTaskGroup> list = new List<NorraTor.Entity.AGTaskGroup>();
                if (allTaskset != null)
                {
                    for (int i = 0; i < allTaskset.Count; i++)
                    {
                        NorraTor.Entity.AGTaskGroup item = new NorraTor.Entity.AGTaskGroup();
                        if (allTaskset[i] != null)
                        {
                            item.BeginTime = allTaskset[i].BeginTime;
                            item.CID = allTaskset[i].CID;
                            item.EndTime = allTaskset[i].EndTime;
                            item.GroupNames = allTaskset[i].GroupNames;
                            item.ID = allTaskset[i].ID;
                            item.OprType = allTaskset[i].OprType;
                            item.Pause = allTaskset[i].Pause;
                            item.TaskIDs = allTaskset[i].TaskIDs;
                            item.TaskName = allTaskset[i].TaskName;
                            list.Add(item);
                        }
                    }
                    // Returned only on the non-null path; a null allTaskset reaches the final null
                    // return instead.
                    return list;
                }
            }
            catch (Exception exception)
            {
                CLLog.Error("执行transAGTaskGroupData()时发生错误！", exception);
            }
            return null;
        }

        /// <summary>
        /// Service-to-client conversion of one task, used by GetAllTaskInfoData; a null input gives
        /// null.
        /// </summary>
        private NorraTor.Entity.AGTaskInfo transAGTaskInfoData(AGTaskWebService.entity.AGTaskInfo agTaskInfoService)
        {
            try
            {
                if (agTaskInfoService != null)
                {
                    NorraTor.Entity.AGTaskInfo info = new NorraTor.Entity.AGTaskInfo();
                    info.TaskType = agTaskInfoService.TaskType;
                    info.TaskName = agTaskInfoService.TaskName;
                    info.TaskID = agTaskInfoService.TaskID;
                    info.Status = agTaskInfoService.Status;
                    info.Pause = agTaskInfoService.Pause;
                    info.ID = agTaskInfoService.ID;
                    // Detail is turned into an array with ToArray only when present; otherwise it
                    // keeps the value it has after construction.
                    if (agTaskInfoService.Detail != null)
                    {
                        info.Detail = agTaskInfoService.Detail.ToArray();
                    }
                    info.CID = agTaskInfoService.CID;
                    // AllTaskTime stays unset when the service sent none, so callers can tell a
                    // missing schedule list from an empty one. Null schedule entries are dropped,
                    // so the client list may be shorter than the service list.
                    if (agTaskInfoService.AllTaskTime != null)
                    {
                        int count = agTaskInfoService.AllTaskTime.Count;
                        info.AllTaskTime = new List<NorraTor.Entity.AGTaskScheduleConfig>();
                        for (int i = 0; i < count; i++)
                        {
                            if (agTaskInfoService.AllTaskTime[i] != null)
                            {
                                NorraTor.Entity.AGTaskScheduleConfig item = this.transAGTaskScheduleConfig(agTaskInfoService.AllTaskTime[i]);
                                info.AllTaskTime.Add(item);
                            }
                        }
                    }
                    return info;
                }
            }
            catch (Exception exception)
            {
                CLLog.Error("执行transAGTaskInfoData()时发生错误！", exception);
            }
            return null;
        }

        /// <summary>
        /// Client-to-service conversion of one task, shared by AddTaskInfo and UpdateTaskInfo; a
        /// null input gives null.
        /// </summary>
        private taskService.AGTaskInfo transAGTaskInfoServiceData(NorraTor.Entity.AGTaskInfo agTaskInfo)
        {
            try
            {
                if (agTaskInfo != null)
                {
                    taskService.AGTaskInfo info = new taskService.AGTaskInfo();
                    List<NorraTor.Entity.AGTaskScheduleConfig> allTaskTime = agTaskInfo.AllTaskTime;
                    if (allTaskTime != null)
                    {
                        int num = allTaskTime.Count;
                        // The array is sized to the list count and filled by index, so a null
                        // schedule entry becomes a null slot instead of being dropped. A list of
                        // two with a null first entry yields an array of length two with null at
                        // index 0.
                        taskService.AGTaskScheduleConfig[] configArray = new taskService.AGTaskScheduleConfig[num];
                        for (int i = 0; i < num; i++)
                        {
                            taskService.AGTaskScheduleConfig config = this.transAGTaskScheduleConfigData(allTaskTime[i]);
                            configArray[i] = config;
                        }
                        // Left unassigned when the client list is null, so the proxy's AllTaskTime
                        // keeps the value it has after construction.
                        info.AllTaskTime = configArray;
                    }
                    info.CID = agTaskInfo.CID;
                    // Detail is assigned directly here, whereas the reverse conversion copies the
                    // service's Detail into an array.
                    info.Detail = agTaskInfo.Detail;
                    info.ID = agTaskInfo.ID;
                    info.Pause = agTaskInfo.Pause;
                    info.Status = agTaskInfo.Status;
                    info.TaskID = agTaskInfo.TaskID;
                    info.TaskName = agTaskInfo.TaskName;
                    info.TaskType = agTaskInfo.TaskType;
                    return info;
                }
            }
            catch (Exception exception)
            {
                CLLog.Error("执行transAGTaskInfoServiceData时发生错误！", exception);
            }
            return null;
        }

        /// <summary>
        /// Service-to-client conversion of one schedule entry, called only from
        /// transAGTaskInfoData, which already skips null entries; the null check still returns null
        /// for a null input.
        /// </summary>
        private NorraTor.Entity.AGTaskScheduleConfig transAGTaskScheduleConfig(AGTaskWebService.entity.AGTaskScheduleConfig agTaskScheduleConfigService)
        {
            try
            {
                if (agTaskScheduleConfigService != null)
                {
                    NorraTor.Entity.AGTaskScheduleConfig config = new NorraTor.Entity.AGTaskScheduleConfig();
                    config.TaskID = agTaskScheduleConfigService.TaskID;
                    config.TaskEnd = agTaskScheduleConfigService.TaskEnd;
                    config.TaskBegin = agTaskScheduleConfigService.TaskBegin;
                    config.RunType = agTaskScheduleConfigService.RunType;
                    config.RecurringTimeLevel = agTaskScheduleConfigService.RecurringTimeLevel;
                    config.RecurringDate = agTaskScheduleConfigService.RecurringDate;
                    config.OneTimeEndDate = agTaskScheduleConfigService.OneTimeEndDate;
                    config.OneTimeBeginDate = agTaskScheduleConfigService.OneTimeBeginDate;
                    config.ID = agTaskScheduleConfigService.ID;
                    return config;
                }
            }
            catch (Exception exception)
            {
                CLLog.Error("执行transAGTaskInfoData()时发生错误！", exception);
            }
            return null;
        }

        /// <summary>
        /// Client-to-service conversion of one schedule entry, shared by AddTaskScheduleConfig,
        /// UpdateTaskScheduleConfig and transAGTaskInfoServiceData. It copies the nine schedule
        /// fields and returns null for a null input.
        /// </summary>
        private taskService.AGTaskScheduleConfig transAGTaskScheduleConfigData(NorraTor.Entity.AGTaskScheduleConfig agTaskScheduleConfig)
        {
            try
            {
                if (agTaskScheduleConfig != null)
                {
                    taskService.AGTaskScheduleConfig config2 = new taskService.AGTaskScheduleConfig();
                    config2.ID = agTaskScheduleConfig.ID;
                    config2.OneTimeBeginDate = agTaskScheduleConfig.OneTimeBeginDate;
                    config2.OneTimeEndDate = agTaskScheduleConfig.OneTimeEndDate;
                    config2.RecurringDate = agTaskScheduleConfig.RecurringDate;
                    config2.RecurringTimeLevel = agTaskScheduleConfig.RecurringTimeLevel;
                    config2.RunType = agTaskScheduleConfig.RunType;
                    config2.TaskBegin = agTaskScheduleConfig.TaskBegin;
                    config2.TaskEnd = agTaskScheduleConfig.TaskEnd;
                    config2.TaskID = agTaskScheduleConfig.TaskID;
                    return config2;
                }
            }
            catch (Exception exception)
            {
                CLLog.Error("执行transAGTaskScheduleConfigData()时发生错误！", exception);
            }
            return null;
        }

        /// <summary>
        /// Converts one service result record into the client type by copying FileName, ID, Result,
        /// TaskID and UpdateTime. A null record gives null, which GetAGTaskResultData still adds to
        /// its list.
        /// </summary>
        private NorraTor.Entity.AGTaskResult transGetKWData(AGTaskWebService.entity.AGTaskResult taskResult)
        {
            try
            {
                if (taskResult != null)
                {
                    NorraTor.Entity.AGTaskResult result = new NorraTor.Entity.AGTaskResult();
                    result.FileName = taskResult.FileName;
                    result.ID = taskResult.ID;
                    result.Result = taskResult.Result;
                    result.TaskID = taskResult.TaskID;
                    result.UpdateTime = taskResult.UpdateTime;
                    return result;
                }
            }
            catch (Exception exception)
            {
                CLLog.Error("执行transGetKWData()时发生错误！", exception);
            }
            return null;
        }
    }
}
