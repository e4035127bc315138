/*
 * Thin facade for the SEM task tool over a single DataReader. Every public method passes its
 * arguments unchanged to the DataReader method of the same name and returns that result as it
 * comes back. Task groups, task info, schedule configs, task results, result files, and the plan,
 * group, keyword and idea descriptions all go through that one reader. Nothing here checks, caches
 * or converts anything, so null or out-of-range arguments reach DataReader exactly as given.
 */
using System.Collections.Generic;
using NorraTor.DDL;
using NorraTor.Entity;

namespace NorraTor.DataController.SEMTool
{
    public class BaseAGTask
    {
        /// <summary>
        /// Created together with the instance and shared by every call on it; nothing in the class
        /// replaces it.
        /// </summary>
        private NorraTor.DDL.DataReader dataReader = new DataReader();

        public List<AGTaskGroup> GetAGTaskGroupData()
        {
            return dataReader.GetAGTaskGroupData();
        }

        public string AddTaskInfo(AGTaskInfo agTaskInfo)
        {
            return dataReader.AddTaskInfo(agTaskInfo);
        }

        public int AddTaskGroup(AGTaskGroup agTaskGroup)
        {
            return dataReader.AddTaskGroup(agTaskGroup);
        }

        public int UpdateTaskInfo(AGTaskInfo agTaskInfo)
        {
            return dataReader.UpdateTaskInfo(agTaskInfo);
        }

        public int UpdateTaskGroup(AGTaskGroup agTaskGroup)
        {
            return dataReader.UpdateTaskGroup(agTaskGroup);
        }

        public AGOptimizing[] GetAllOpt()
        {
            return dataReader.GetAllOpt();
        }

        /// <summary>
        /// GetPlan takes only the account id, GetGroup also takes a plan, and GetKW and GetIdea
        /// take a group as well; each passes these on in the same order.
        /// </summary>
        public AGDescription[] GetKW(int accid, string plan, string group)
        {
            return dataReader.GetKW(accid, plan, group);
        }

        public AGDescription[] GetIdea(int accid, string plan, string group)
        {
            return dataReader.GetIdea(accid, plan, group);
        }

        public AGDescription[] GetPlan(int accid)
        {
            return dataReader.GetPlan(accid);
        }

        public AGDescription[] GetGroup(int accid,string plan)
        {
            return dataReader.GetGroup(accid, plan);
        }

        public List<AGDescription> GetOptKwData(int uid)
        {
            return dataReader.GetOptKwData(uid);
        }

        public List<AGDescription> GetOptIdeaData(int uid)
        {
            return dataReader.GetOptIdeaData(uid);
        }

        public int AddTaskScheduleConfig(AGTaskScheduleConfig agTaskScheduleConfig)
        {
            return dataReader.AddTaskScheduleConfig(agTaskScheduleConfig);
        }

        public int UpdateTaskScheduleConfig(AGTaskScheduleConfig agTaskScheduleConfig)
        {
            return dataReader.UpdateTaskScheduleConfig(agTaskScheduleConfig);
        }

        public int DelTaskScheduleConfig(int id)
        {
            return dataReader.DelTaskScheduleConfig(id);
        }

        public List<AGTaskResult> GetAGTaskResultData(string taskID)
        {
            return dataReader.GetAGTaskResultData(taskID);
        }

        public byte[] ReadRusultFileData(string fileName)
        {
            return dataReader.ReadRusultFileData(fileName);
        }

        public int UpdateTaskGroupPause(int id,int pause)
        {
            return dataReader.UpdateTaskGroupPause(id, pause);
        }

        /// <summary>
        /// The group id and the taskIDs string both reach DataReader unchanged, so the expected
        /// taskIDs format is set there.
        /// </summary>
        public int DelTaskGroup(int id, string taskIDs)
        {
            return dataReader.DelTaskGroup(id, taskIDs);
        }

        public AGTaskInfo GetAllTaskInfoData(string taskID)
        {
            return dataReader.GetAllTaskInfoData(taskID);
        }
    }
}
