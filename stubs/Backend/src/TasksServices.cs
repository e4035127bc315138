// Stand-in for the product's own backend web services: the task operations.
// - taskService (AGTaskService): task groups, task infos and their schedules, kept per customer; the
//   zipped answers are GZip(BinaryFormatter) of the AGTaskWebService.entity types, made by FennoRix's ZipOperator.
// - TaskConfAndTrigger and Task: client task configs with their triggers, and their runs. The backend's
//   scheduler runs tasks on other machines; here a trigger only gives its run waiting (status 1) at its start time.
// - optSettingService (OptService): optimisation groups, their attributes, keywords and ideas; the keywords
//   and ideas are read through FennoRix's KeywordOperator and IdeaOperator.
// - planService, unitService, keywordService, ideaService: the backend's copy of the account tree in MariaDB,
//   through FennoRix where it holds the operation.
// - the task file server: an upload to /UpLoad.aspx (the address GetInputUrl gives) is kept per customer and
//   answered with its download address; /DownLoad.aspx/?cid=..&filename=.. gives it back.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using FennoRix.Operation;
using MySql.Data.MySqlClient;
using MySQLPackage;
using NorraTor.DDL.TaskConfAndTrigger;
using Entity = AGTaskWebService.entity;
using TS = NorraTor.DDL.taskService;
using Opt = NorraTor.DDL.optSettingService;
using KW = NorraTor.DDL.keywordService;
using ID = NorraTor.DDL.ideaService;

namespace Backend
{
    public partial class BackendServer
    {
        private readonly object taskLock = new object();
        private readonly List<TS.AGTaskGroup> taskGroups = new List<TS.AGTaskGroup>();
        private readonly List<TS.AGTaskInfo> taskInfos = new List<TS.AGTaskInfo>();
        private readonly List<Entity.AGTaskResult> taskResults = new List<Entity.AGTaskResult>();
        private readonly List<TaskConfWithTriggerList> taskConfs = new List<TaskConfWithTriggerList>();
        private readonly List<NorraTor.DDL.Task.TaskItem> taskRuns = new List<NorraTor.DDL.Task.TaskItem>();
        private readonly List<Opt.OptimizingGroup> opts = new List<Opt.OptimizingGroup>();
        private readonly Dictionary<int, List<FennoRix.Entity.Keyword>> optKeywords = new Dictionary<int, List<FennoRix.Entity.Keyword>>();
        private readonly Dictionary<int, List<FennoRix.Entity.Idea>> optIdeas = new Dictionary<int, List<FennoRix.Entity.Idea>>();
        private int lastId;
        private static readonly Dictionary<string, XmlSerializer> argSerializers = new Dictionary<string, XmlSerializer>();

        private bool TryTasks(string operation, string userName, string password, XElement wrapper, out object result)
        {
            result = null;
            if (!TaskOperations.Contains(operation))
                return false;
            SignedIn(userName, password);
            int cid = Arg<int>(wrapper, "cid");
            lock (taskLock)
                result = RunTask(operation, cid, wrapper);
            return true;
        }

        private static readonly string[] TaskOperations =
        {
            "AddTaskGroup", "AddTaskInfo", "AddTaskScheduleConfig", "DelTaskGroup", "DelTaskScheduleConfig", "GetAGTaskGroupZip",
            "GetAGTaskResultZip", "GetAllTaskInfoZip", "ReadRusultFileZip", "UpdateTaskGroup", "UpdateTaskGroupPause", "UpdateTaskInfo",
            "UpdateTaskScheduleConfig", "AddTaskConf", "GetInputUrl", "GetTaskConfWithTriggerList", "GetTaskConfigWithTriggerListListByCid",
            "TaskConfStatusChange", "UpdateTaskConf", "UpdateTrigger", "GetTaskItemList", "GetTheLastTask",
            "AddOpt", "AddOptAttrib", "AddOptIdea", "AddOptKw", "DelOpt", "DelOptAttrib", "DelOptIdea", "DelOptKw", "GetAllOpt",
            "GetIdeaByUid", "GetIdeaSrc3_Uid", "GetKeywordByUid", "GetKeywordSrc3_Uid", "GetOptAttrib",
            "GetPlanByAccid", "GetUnitByPlanId", "GetKeywordByUkey", "GetKeywordByUnitId", "GetSrc3ByKeyWord", "GetIdeaByUnitId", "GetSrc3ByIdea"
        };

        private object RunTask(string operation, int cid, XElement w)
        {
            switch (operation)
            {
                // taskService
                case "AddTaskGroup":
                    TS.AGTaskGroup group = Arg<TS.AGTaskGroup>(w, "agTaskGroup");
                    group.ID = ++lastId;
                    group.CID = cid;
                    taskGroups.Add(group);
                    return group.ID;
                case "UpdateTaskGroup":
                    TS.AGTaskGroup changed = Arg<TS.AGTaskGroup>(w, "agTaskGroup");
                    changed.CID = cid;
                    return Replace(taskGroups, g => g.CID == cid && g.ID == changed.ID, changed);
                case "UpdateTaskGroupPause":
                    TS.AGTaskGroup paused = taskGroups.FirstOrDefault(g => g.CID == cid && g.ID == Arg<int>(w, "id"));
                    if (paused == null)
                        return 0;
                    paused.Pause = Arg<int>(w, "pause");
                    return 1;
                case "DelTaskGroup":
                    string[] taskIds = (Arg<string>(w, "taskIDs") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    taskInfos.RemoveAll(t => t.CID == cid && taskIds.Contains(t.TaskID));
                    return taskGroups.RemoveAll(g => g.CID == cid && g.ID == Arg<int>(w, "id"));
                case "GetAGTaskGroupZip":
                    return Zipped(taskGroups.Where(g => g.CID == cid).Select(g => Copy<Entity.AGTaskGroup>(g)).ToList());
                case "AddTaskInfo":
                    TS.AGTaskInfo info = Arg<TS.AGTaskInfo>(w, "info");
                    info.ID = ++lastId;
                    info.CID = cid;
                    if (string.IsNullOrEmpty(info.TaskID))
                        info.TaskID = Guid.NewGuid().ToString("N");
                    foreach (TS.AGTaskScheduleConfig time in info.AllTaskTime ?? new TS.AGTaskScheduleConfig[0])
                    {
                        time.ID = ++lastId;
                        time.TaskID = info.TaskID;
                    }
                    taskInfos.Add(info);
                    return info.TaskID;
                case "UpdateTaskInfo":
                    TS.AGTaskInfo newInfo = Arg<TS.AGTaskInfo>(w, "info");
                    TS.AGTaskInfo oldInfo = taskInfos.FirstOrDefault(t => t.CID == cid && t.TaskID == newInfo.TaskID);
                    if (oldInfo == null)
                        return 0;
                    newInfo.CID = cid;
                    newInfo.AllTaskTime = newInfo.AllTaskTime ?? oldInfo.AllTaskTime;
                    return Replace(taskInfos, t => t == oldInfo, newInfo);
                case "GetAllTaskInfoZip":
                    TS.AGTaskInfo found = taskInfos.FirstOrDefault(t => t.CID == cid && t.TaskID == Arg<string>(w, "taskID"));
                    if (found == null)
                        return new TS.AGWebSerivceResponseOfByte { RetCode = TS.RetCode.FAIL, ErrorMessage = "no such task" };
                    Entity.AGTaskInfo entity = Copy<Entity.AGTaskInfo>(found);
                    entity.Detail = found.Detail == null ? null : found.Detail.ToList();
                    entity.AllTaskTime = (found.AllTaskTime ?? new TS.AGTaskScheduleConfig[0]).Select(t => Copy<Entity.AGTaskScheduleConfig>(t)).ToList();
                    return Zipped(entity);
                case "AddTaskScheduleConfig":
                    TS.AGTaskScheduleConfig config = Arg<TS.AGTaskScheduleConfig>(w, "agTaskScheduleConfig");
                    TS.AGTaskInfo owner = taskInfos.FirstOrDefault(t => t.CID == cid && t.TaskID == config.TaskID);
                    if (owner == null)
                        return -1;
                    config.ID = ++lastId;
                    owner.AllTaskTime = (owner.AllTaskTime ?? new TS.AGTaskScheduleConfig[0]).Concat(new[] { config }).ToArray();
                    return config.ID;
                case "UpdateTaskScheduleConfig":
                case "DelTaskScheduleConfig":
                    bool delete = operation == "DelTaskScheduleConfig";
                    TS.AGTaskScheduleConfig newConfig = delete ? null : Arg<TS.AGTaskScheduleConfig>(w, "agTaskScheduleConfig");
                    int configId = delete ? Arg<int>(w, "id") : newConfig.ID;
                    foreach (TS.AGTaskInfo t in taskInfos.Where(t => t.CID == cid && t.AllTaskTime != null))
                        if (t.AllTaskTime.Any(c => c.ID == configId))
                        {
                            t.AllTaskTime = t.AllTaskTime.Where(c => c.ID != configId).Concat(delete ? new TS.AGTaskScheduleConfig[0] : new[] { newConfig }).ToArray();
                            return 1;
                        }
                    return 0;
                case "GetAGTaskResultZip":
                    return Zipped(taskResults.Where(r => r.TaskID == Arg<string>(w, "taskID")).ToList());
                case "ReadRusultFileZip":
                    string resultFile = Path.Combine(FileFolder(cid), Path.GetFileName(Arg<string>(w, "fileName")));
                    return File.Exists(resultFile)
                        ? new TS.AGWebSerivceResponseOfByte { RetCode = TS.RetCode.SUCCESS, ResultByte = File.ReadAllBytes(resultFile) }
                        : new TS.AGWebSerivceResponseOfByte { RetCode = TS.RetCode.FAIL, ErrorMessage = "no such file" };

                // TaskConfAndTrigger and Task
                case "AddTaskConf":
                    TaskConfWithTriggerList conf = Copy<TaskConfWithTriggerList>(Arg<TaskConfigItem>(w, "taskConfigItem"));
                    conf.TaskConfKey.Cid = cid;
                    conf.TaskConfKey.KeyStr = Guid.NewGuid().ToString("N");
                    conf.Status = 1;
                    conf.triggerlist = Arg<TriggerItem[]>(w, "triggers") ?? new TriggerItem[0];
                    foreach (TriggerItem trigger in conf.triggerlist)
                        Schedule(conf, trigger);
                    taskConfs.Add(conf);
                    return 1;
                case "GetInputUrl":
                    return FileServer() + "UpLoad.aspx";
                case "GetTaskConfWithTriggerList":
                    return TaskConf(cid, Arg<string>(w, "taskKey"));
                case "GetTaskConfigWithTriggerListListByCid":
                    return taskConfs.Where(c => c.TaskConfKey.Cid == cid).ToArray();
                case "TaskConfStatusChange":
                    TaskConfWithTriggerList statusConf = TaskConf(cid, Arg<string>(w, "taskKey"));
                    if (statusConf == null)
                        return 0;
                    statusConf.Status = Arg<int>(w, "status");
                    if (statusConf.Status == -1)
                        taskConfs.Remove(statusConf);
                    return 1;
                case "UpdateTaskConf":
                    TaskConfigItem item = Arg<TaskConfigItem>(w, "taskConfigItem");
                    TaskConfWithTriggerList updated = item.TaskConfKey == null ? null : TaskConf(cid, item.TaskConfKey.KeyStr);
                    if (updated == null)
                        return 0;
                    updated.InputFileUrl = item.InputFileUrl;
                    updated.ParamStr = item.ParamStr;
                    updated.Timeout = item.Timeout;
                    return 1;
                case "UpdateTrigger":
                    TriggerItem newTrigger = Arg<TriggerItem>(w, "triggerItem");
                    TaskConfWithTriggerList triggerConf = newTrigger.Trkey == null ? null : TaskConf(cid, newTrigger.Trkey.KeyStr);
                    if (triggerConf == null)
                        return 0;
                    triggerConf.triggerlist = new[] { newTrigger };
                    taskRuns.RemoveAll(r => r.TaskKey.KeyStr == newTrigger.Trkey.KeyStr && r.Status == 1);
                    Schedule(triggerConf, newTrigger);
                    return 1;
                case "GetTaskItemList":
                    DateTime start = Arg<DateTime>(w, "startTime"), end = Arg<DateTime>(w, "endTime");
                    return Runs(cid, Arg<string>(w, "tckey")).Where(r => r.TargetTime >= start && r.TargetTime <= end).ToArray();
                case "GetTheLastTask":
                    return string.Concat(Runs(cid, Arg<string>(w, "tckey")).Reverse().Take(2).Reverse().Select(r => r.Status + ","));

                // optSettingService
                case "AddOpt":
                    Opt.OptimizingGroup opt = new Opt.OptimizingGroup { uid = ++lastId, cid = cid, paramname = "optname", paramvalue = Arg<string>(w, "optname"), createtime = DateTime.Now };
                    opts.Add(opt);
                    optKeywords[opt.uid] = new List<FennoRix.Entity.Keyword>();
                    optIdeas[opt.uid] = new List<FennoRix.Entity.Idea>();
                    return opt.uid;
                case "GetAllOpt":
                    return opts.Where(o => o.cid == cid && o.paramname == "optname").ToArray();
                case "DelOpt":
                    optKeywords.Remove(Arg<int>(w, "uid"));
                    optIdeas.Remove(Arg<int>(w, "uid"));
                    return opts.RemoveAll(o => o.cid == cid && o.uid == Arg<int>(w, "uid"));
                case "AddOptAttrib":
                case "DelOptAttrib":
                    Opt.OptAttrib attrib = Arg<Opt.OptAttrib>(w, "optAttrib");
                    int uid = Arg<int>(w, "uid");
                    if (!opts.Any(o => o.cid == cid && o.uid == uid))
                        return 0;
                    if (operation == "DelOptAttrib")
                        return opts.RemoveAll(o => o.uid == uid && o.paramname == attrib.paramname && o.paramvalue == attrib.paramvalue);
                    opts.Add(new Opt.OptimizingGroup { uid = uid, cid = cid, paramname = attrib.paramname, paramvalue = attrib.paramvalue, createtime = DateTime.Now });
                    return 1;
                case "GetOptAttrib":
                    return opts.Where(o => o.cid == cid && o.uid == Arg<int>(w, "uid") && o.paramname != "optname").ToArray();
                case "AddOptKw":
                case "DelOptKw":
                    List<FennoRix.Entity.Keyword> kwList;
                    if (!optKeywords.TryGetValue(Arg<int>(w, "uid"), out kwList))
                        return new Opt.AGWebSerivceResponseOfIntegerList { RetCode = Opt.RetCode.FAIL, ErrorMessage = "no such optimisation" };
                    return Results((Arg<Opt.Keyword[]>(w, "keyword") ?? new Opt.Keyword[0]).Select(k =>
                    {
                        FennoRix.Entity.Keyword kw = KeywordOf(cid, k.Accid, k.Des1, k.Des2, k.Des3);
                        if (kw == null)
                            return 0;
                        int removed = kwList.RemoveAll(x => x.Src3 == kw.Src3);
                        if (operation == "DelOptKw")
                            return removed > 0 ? 1 : 0;
                        kwList.Add(kw);
                        return 1;
                    }));
                case "AddOptIdea":
                case "DelOptIdea":
                    List<FennoRix.Entity.Idea> ideaList;
                    if (!optIdeas.TryGetValue(Arg<int>(w, "uid"), out ideaList))
                        return new Opt.AGWebSerivceResponseOfIntegerList { RetCode = Opt.RetCode.FAIL, ErrorMessage = "no such optimisation" };
                    return Results((Arg<Opt.Idea[]>(w, "idea") ?? new Opt.Idea[0]).Select(i =>
                    {
                        FennoRix.Entity.Idea idea = new IdeaOperator().GetIdeaBySeId(cid, i.Accid, i.SeId).FirstOrDefault();
                        if (idea == null)
                            return 0;
                        int removed = ideaList.RemoveAll(x => x.Src3 == idea.Src3);
                        if (operation == "DelOptIdea")
                            return removed > 0 ? 1 : 0;
                        ideaList.Add(idea);
                        return 1;
                    }));
                case "GetKeywordByUid":
                case "GetIdeaByUid":
                    int optUid = Arg<int>(w, "uid");
                    if (!opts.Any(o => o.cid == cid && o.uid == optUid))
                        return new Opt.AGWebSerivceResponseOfByte { RetCode = Opt.RetCode.FAIL, ErrorMessage = "no such optimisation" };
                    return new Opt.AGWebSerivceResponseOfByte
                    {
                        RetCode = Opt.RetCode.SUCCESS,
                        ResultByte = new ZipOperator().getZipData(operation == "GetKeywordByUid" ? (object)optKeywords[optUid] : optIdeas[optUid])
                    };
                case "GetKeywordSrc3_Uid":
                case "GetIdeaSrc3_Uid":
                    // the optimisation a keyword or idea (by its src3) is in, "" where none
                    return new Opt.AGWebSerivceResponseOfStringList
                    {
                        RetCode = Opt.RetCode.SUCCESS,
                        ResultList = (Arg<string[]>(w, "ukeys") ?? new string[0]).Select(src3 => string.Join(",",
                            opts.Where(o => o.cid == cid && o.paramname == "optname"
                                && (operation == "GetKeywordSrc3_Uid" ? optKeywords[o.uid].Any(k => k.Src3 == src3) : optIdeas[o.uid].Any(i => i.Src3 == src3)))
                                .Select(o => o.uid))).ToArray()
                    };

                // the account tree: plans and units are the names the keywords of an account carry
                case "GetPlanByAccid":
                    return new NorraTor.DDL.planService.AGWebSerivceResponseOfPlan
                    {
                        ResultList = Query(cid, "SELECT DISTINCT des1 FROM AD_BASE.AD3 WHERE cid=@cid AND accid=@accid AND pause<>-1",
                            new MySqlParameter("@accid", Arg<int>(w, "accid")))
                            .Select(r => new NorraTor.DDL.planService.Plan { Cid = cid, Accid = Arg<int>(w, "accid"), Des1 = r[0] }).ToArray()
                    };
                case "GetUnitByPlanId":
                    return new NorraTor.DDL.unitService.AGWebSerivceResponseOfUnit
                    {
                        ResultList = Query(cid, "SELECT DISTINCT des2 FROM AD_BASE.AD3 WHERE cid=@cid AND accid=@accid AND des1=@plan AND pause<>-1",
                            new MySqlParameter("@accid", Arg<int>(w, "accid")), new MySqlParameter("@plan", Arg<string>(w, "plan")))
                            .Select(r => new NorraTor.DDL.unitService.Unit { Cid = cid, Accid = Arg<int>(w, "accid"), Des2 = r[0] }).ToArray()
                    };
                case "GetKeywordByUnitId":
                    return new KW.AGWebSerivceResponseOfKeyword
                    {
                        ResultList = new KeywordOperator().GetKeywordByUnitId(cid, Arg<int>(w, "accid"), Arg<string>(w, "plan"), Arg<string>(w, "group"))
                            .Select(k => Copy<KW.Keyword>(k)).ToArray()
                    };
                case "GetKeywordByUkey":
                    return new KW.AGWebSerivceResponseOfKeyword
                    {
                        ResultList = (Arg<string[]>(w, "ukeys") ?? new string[0]).Select(u => new KeywordOperator().GetKeywordInfoBySrc3(cid, u))
                            .Where(k => k != null).Select(k => Copy<KW.Keyword>(k)).ToArray()
                    };
                case "GetSrc3ByKeyWord":
                    return new KW.AGWebSerivceResponseOfStringList
                    {
                        ResultList = (Arg<KW.Keyword[]>(w, "keyWordArr") ?? new KW.Keyword[0])
                            .Select(k => (KeywordOf(cid, k.Accid, k.Des1, k.Des2, k.Des3) ?? new FennoRix.Entity.Keyword { Src3 = "" }).Src3).ToArray()
                    };
                case "GetIdeaByUnitId":
                    return new ID.AGWebSerivceResponseOfIdea
                    {
                        ResultList = new IdeaOperator().GetIdeaByUnitId(cid, Arg<int>(w, "accid"), Arg<string>(w, "src1"), Arg<string>(w, "src2"))
                            .Select(i => Copy<ID.Idea>(i)).ToArray()
                    };
                case "GetSrc3ByIdea":
                    return new ID.AGWebSerivceResponseOfStringList
                    {
                        ResultList = (Arg<ID.Idea[]>(w, "ideaArray") ?? new ID.Idea[0])
                            .Select(i => new IdeaOperator().GetIdeaBySeId(cid, i.Accid, i.SeId).Select(x => x.Src3).FirstOrDefault() ?? "").ToArray()
                    };
            }
            throw new NotSupportedException(operation);
        }

        private TaskConfWithTriggerList TaskConf(int cid, string key)
        {
            return taskConfs.FirstOrDefault(c => c.TaskConfKey.Cid == cid && c.TaskConfKey.KeyStr == key);
        }

        private IEnumerable<NorraTor.DDL.Task.TaskItem> Runs(int cid, string key)
        {
            return TaskConf(cid, key) == null ? new NorraTor.DDL.Task.TaskItem[0] : taskRuns.Where(r => r.TaskKey.KeyStr == key).OrderBy(r => r.TargetTime);
        }

        /// <summary>The trigger's next run: waiting (status 1) at its start time.</summary>
        private void Schedule(TaskConfWithTriggerList conf, TriggerItem trigger)
        {
            trigger.Trkey = conf.TaskConfKey;
            trigger.NextFireTime = trigger.StartTime;
            taskRuns.Add(new NorraTor.DDL.Task.TaskItem
            {
                Status = 1, TargetTime = trigger.StartTime, TaskKey = new NorraTor.DDL.Task.SchedKey { KeyStr = conf.TaskConfKey.KeyStr },
                Result = new NorraTor.DDL.Task.TaskResult()
            });
        }

        /// <summary>The keyword of an account by its plan, unit and keyword names, through FennoRix.</summary>
        private static FennoRix.Entity.Keyword KeywordOf(int cid, int accid, string plan, string unit, string keyword)
        {
            string src3 = Query(cid, "SELECT src3 FROM AD_BASE.AD3 WHERE cid=@cid AND accid=@accid AND des1=@des1 AND des2=@des2 AND des3=@des3 AND pause<>-1",
                new MySqlParameter("@accid", accid), new MySqlParameter("@des1", plan), new MySqlParameter("@des2", unit), new MySqlParameter("@des3", keyword))
                .Select(r => r[0]).FirstOrDefault();
            return src3 == null ? null : new KeywordOperator().GetKeywordInfoBySrc3(cid, src3);
        }

        private static List<string[]> Query(int cid, string sql, params MySqlParameter[] parameters)
        {
            using (MySqlConnection conn = ConnectionFactory.GetInstance().CreateCidConnection(cid))
            {
                DataView view = MySqlHelperBase.QueryDataView(conn, CommandType.Text, sql, parameters.Concat(new[] { new MySqlParameter("@cid", cid) }).ToArray());
                return view.Cast<DataRowView>().Select(r => r.Row.ItemArray.Select(v => Convert.ToString(v)).ToArray()).ToList();
            }
        }

        private static Opt.AGWebSerivceResponseOfIntegerList Results(IEnumerable<int> results)
        {
            int[] list = results.ToArray();
            return new Opt.AGWebSerivceResponseOfIntegerList { RetCode = list.All(r => r == 1) ? Opt.RetCode.SUCCESS : Opt.RetCode.FAIL, ResultList = list };
        }

        private static TS.AGWebSerivceResponseOfByte Zipped(object value)
        {
            return new TS.AGWebSerivceResponseOfByte { RetCode = TS.RetCode.SUCCESS, ResultByte = new ZipOperator().getZipData(value) };
        }

        private static int Replace<T>(List<T> list, Func<T, bool> match, T value)
        {
            int i = list.FindIndex(x => match(x));
            if (i < 0)
                return 0;
            list[i] = value;
            return 1;
        }

        /// <summary>A new T with the properties of the same name copied from source (enums by name, numbers converted).</summary>
        private static T Copy<T>(object source) where T : new()
        {
            T copy = new T();
            foreach (var to in typeof(T).GetProperties().Where(p => p.CanWrite))
            {
                var from = source.GetType().GetProperty(to.Name);
                object value = from == null ? null : from.GetValue(source, null);
                if (value == null || to.PropertyType.IsArray || value is System.Collections.ICollection && !(value is string))
                    continue;
                if (to.PropertyType.IsEnum)
                    value = Enum.IsDefined(to.PropertyType, value.ToString()) ? Enum.Parse(to.PropertyType, value.ToString()) : null;
                else if (!to.PropertyType.IsInstanceOfType(value))
                    value = value is IConvertible ? Convert.ChangeType(value, to.PropertyType) : null;
                if (value != null)
                    to.SetValue(copy, value, null);
            }
            return copy;
        }

        /// <summary>An argument of the operation's request wrapper, read with XmlSerializer as the client wrote it.</summary>
        private static T Arg<T>(XElement wrapper, string name)
        {
            XElement e = Child(wrapper, name);
            if (e == null || (string)e.Attribute(XName.Get("nil", "http://www.w3.org/2001/XMLSchema-instance")) == "true")
                return default(T);
            XmlSerializer serializer;
            lock (argSerializers)
            {
                string key = typeof(T).FullName + "/" + name;
                if (!argSerializers.TryGetValue(key, out serializer))
                    argSerializers[key] = serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(name) { Namespace = ServiceNs });
            }
            using (var reader = e.CreateReader())
                return (T)serializer.Deserialize(reader);
        }

        private string FileServer()
        {
            return listener.Prefixes.First();
        }

        private static string FileFolder(int cid)
        {
            string folder = Path.Combine(Path.GetTempPath(), "backend-files", cid.ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The task file server: uploads to /UpLoad.aspx, downloads from /DownLoad.aspx/. False for other paths.</summary>
        private bool ServeTaskFile(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            if (path != "/UpLoad.aspx" && path != "/DownLoad.aspx")
                return false;
            int cid = int.Parse(context.Request.QueryString["cid"] ?? "0");
            byte[] reply;
            if (path == "/UpLoad.aspx")
            {
                // multipart/form-data with one file: its name from the part's header, its bytes up to the closing boundary
                byte[] body;
                using (MemoryStream all = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(all);
                    body = all.ToArray();
                }
                string boundary = "--" + context.Request.ContentType.Split(new[] { "boundary=" }, StringSplitOptions.None)[1].Trim('"');
                string text = Encoding.GetEncoding("ISO-8859-1").GetString(body);
                int headerEnd = text.IndexOf("\r\n\r\n", StringComparison.Ordinal) + 4;
                string header = text.Substring(0, headerEnd);
                int nameAt = header.IndexOf("filename=\"", StringComparison.Ordinal) + 10;
                string fileName = Path.GetFileName(header.Substring(nameAt, header.IndexOf('"', nameAt) - nameAt));
                int end = text.IndexOf("\r\n" + boundary, headerEnd, StringComparison.Ordinal);
                File.WriteAllBytes(Path.Combine(FileFolder(cid), fileName), body.Skip(headerEnd).Take(end - headerEnd).ToArray());
                reply = Encoding.UTF8.GetBytes(FileServer() + "DownLoad.aspx/?cid=" + cid + "&InOrOut=IN&filename=" + Uri.EscapeDataString(fileName));
            }
            else
            {
                string file = Path.Combine(FileFolder(cid), Path.GetFileName(context.Request.QueryString["filename"] ?? ""));
                if (!File.Exists(file))
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    return true;
                }
                reply = File.ReadAllBytes(file);
            }
            context.Response.ContentLength64 = reply.Length;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
            return true;
        }
    }
}
