/*
 * Plain data classes for rule schemas and scheduled tasks, with no behavior of their own. An
 * AGSchema holds AGRule items in AllRules, and each AGRule holds AGCondition items in
 * AllConditions. SchemaKey and RuleKey strings appear on both parent and child. AGTaskInfo holds
 * AGTaskScheduleConfig entries in AllTaskTime, and tasks, schedules and results each carry a
 * string TaskID. Because binary serialization matches type names and field names, the namespace,
 * the class names and the auto-property names (which fix the backing-field names) must stay
 * unchanged, or stored or received data will no longer load.
 */
using System;
using System.Collections.Generic;

namespace AGTaskWebService.entity
{
    // Data types of the backend that travel zipped in BinaryFormatter form (see CLFunction.UnzipResult).

    [Serializable]
    public class AGCondition
    {
        public int ID { get; set; }
        public string LogicSymbol { get; set; }
        public string RuleKey { get; set; }
        public string SchemaKey { get; set; }
        public string Target { get; set; }
        /// <summary>
        /// Condition values are plain strings; nothing here parses or checks them.
        /// </summary>
        public string TargetValue { get; set; }
        public string TimeLevel { get; set; }
    }

    [Serializable]
    public class AGRule
    {
        /// <summary>
        /// Null unless filled; an empty list and a null list are different values.
        /// </summary>
        public List<AGCondition> AllConditions { get; set; }
        public string BidType { get; set; }
        public string BidValue { get; set; }
        public string ConditionType { get; set; }
        public int ID { get; set; }
        public string Name { get; set; }
        public string OprType { get; set; }
        public string RuleKey { get; set; }
        public string SchemaKey { get; set; }
        /// <summary>
        /// Each entry is a string array whose length is not fixed by this class.
        /// </summary>
        public List<string[]> Scope { get; set; }
    }

    [Serializable]
    public class AGSchema
    {
        public List<AGRule> AllRules { get; set; }
        public int CID { get; set; }
        /// <summary>
        /// DateTime fields default to DateTime.MinValue when the sender leaves them unset.
        /// </summary>
        public DateTime CreateTime { get; set; }
        public int ID { get; set; }
        public bool Modified { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Stored separately from AllRules; nothing here keeps the two in step.
        /// </summary>
        public int RuleCount { get; set; }
        public string SchemaKey { get; set; }
        public List<string[]> Scope { get; set; }
        /// <summary>
        /// Stored separately from Scope; nothing here computes it from the list.
        /// </summary>
        public int ScopeCount { get; set; }
        public int Status { get; set; }
        public DateTime UpdateTime { get; set; }
        public int Version { get; set; }
    }

    [Serializable]
    public class AGTaskGroup
    {
        public DateTime BeginTime { get; set; }
        public int CID { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// A single string that this class does not split or check.
        /// </summary>
        public string GroupNames { get; set; }
        public int ID { get; set; }
        public int OprType { get; set; }
        public int Pause { get; set; }
        /// <summary>
        /// Kept as one string; any separator inside it is handled by the code that reads it.
        /// </summary>
        public string TaskIDs { get; set; }
        public string TaskName { get; set; }
    }

    [Serializable]
    public class AGTaskInfo
    {
        /// <summary>
        /// Null unless filled; it holds the schedule entries for this task.
        /// </summary>
        public List<AGTaskScheduleConfig> AllTaskTime { get; set; }
        public int CID { get; set; }
        /// <summary>
        /// A list of strings with no structure defined here.
        /// </summary>
        public List<string> Detail { get; set; }
        public int ID { get; set; }
        public int Pause { get; set; }
        public int Status { get; set; }
        public string TaskID { get; set; }
        public string TaskName { get; set; }
        public int TaskType { get; set; }
    }

    [Serializable]
    public class AGTaskResult
    {
        public string FileName { get; set; }
        public int ID { get; set; }
        public string Result { get; set; }
        public string TaskID { get; set; }
        public DateTime UpdateTime { get; set; }
    }

    [Serializable]
    public class AGTaskScheduleConfig
    {
        public int ID { get; set; }
        /// <summary>
        /// OneTime and Recurring fields coexist; nothing here decides which of them RunType
        /// selects.
        /// </summary>
        public DateTime OneTimeBeginDate { get; set; }
        public DateTime OneTimeEndDate { get; set; }
        public string RecurringDate { get; set; }
        /// <summary>
        /// An int level with no range check in this class.
        /// </summary>
        public int RecurringTimeLevel { get; set; }
        public int RunType { get; set; }
        public DateTime TaskBegin { get; set; }
        public DateTime TaskEnd { get; set; }
        /// <summary>
        /// The same string type as AGTaskInfo.TaskID and AGTaskResult.TaskID; nothing here enforces
        /// that they match.
        /// </summary>
        public string TaskID { get; set; }
    }
}
