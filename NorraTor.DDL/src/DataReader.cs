/*
 * DataReader is the facade the client calls for remote data. Each public method builds a new
 * data-source object for one service area and returns that object's answer unchanged. The areas
 * are revenue and tracking events, customer reports, accounts and users, optimisation settings,
 * rules, word segmentation, tasks, async report jobs, crawl ranking and local task configs. The
 * class holds no fields, so its calls share no state and need no order. Two methods do more than
 * forward. GetAGDefaultAccount caches account lists per mediaId in the UserInfoHelper singleton.
 * ObmeZoUserValid runs two login checks and merges their role licenses through compareRoleLicense
 * and transRoleLicense.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorraTor.Entity;
using NorraTor.Entity.TaskManager;
using NorraTor.Function;
using NorraTor.Common;
using NorraTor.DDL.revService;
using NorraTor.DDL.customerReportService;
using ICSharpCode.SharpZipLib.Zip;
using System.ComponentModel;

namespace NorraTor.DDL
{
    public class DataReader
    {

        #region 获取即时报表数据

        /// <summary>
        /// 获取跟踪事件数据
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="eids"></param>
        /// <param name="preSymbol"></param>
        /// <returns></returns>
        public List<AGTrackingEvt> GetTrackingEventData(DateTime startDate, DateTime endDate, int[] eids, string preSymbol)
        {
            // The date range, event ids and preSymbol go to RevServiceDataSource as given; this
            // method does no checking of its own, and a new data source is built for this one
            // call.
            RevServiceDataSource service = new RevServiceDataSource();
            return service.GetTrackingEventData(startDate, endDate, eids, preSymbol);
        }

        /// <summary>
        /// 获得跨层级的跟踪事件数据
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="eids"></param>
        /// <param name="trackingEvtTimeLevel"></param>
        /// <returns></returns>
        public List<ClickLevel> GetTrackingEventRouteData(DateTime startDate, DateTime endDate, int[] eids, string trackingEvtTimeLevel)
        {
            // Uses the same RevServiceDataSource path as GetTrackingEventData. Here the string
            // trackingEvtTimeLevel is forwarded as-is, and the rows come back as ClickLevel
            // instead of AGTrackingEvt.
            RevServiceDataSource service = new RevServiceDataSource();
            return service.GetTrackingEventRouteData(startDate, endDate, eids, trackingEvtTimeLevel);
        }

        /// <summary>
        ///  获取汇报最新数据的更新时间
        /// </summary>
        /// <param name="agUpdateTime"></param>
        /// <returns></returns>
        public AGUpdateTimeInfo[] GetRevMinUpdateTimeByDate(AGUpdateTimeInfo[] agUpdateTime)
        {
            // The caller's array is sent, and the array the service returns is handed back.
            // Whether the input array itself is changed depends on the service, so callers should
            // read the returned one.
            RevServiceDataSource service = new RevServiceDataSource();
            return service.GetRevMinUpdateTimeByDate(agUpdateTime); ;
        }

        /// <summary>
        /// 获取投放端即时报表数据
        /// </summary>
        /// <param name="accids"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public List<AGReportData> GetAGSearchWordData(int[] accids, DateTime startDate, DateTime endDate, string rptType)
        {
            // rptType is forwarded as a plain string; this layer gives it no meaning and does not
            // check it against known values.
            CustomerReportServiceDataSource customerReportService = new CustomerReportServiceDataSource();
            return customerReportService.GetAGSearchWordData(accids, startDate, endDate, rptType);
        }

        /// <summary>
        /// 获取Src3
        /// </summary>
        /// <param name="kwList"></param>
        /// <returns></returns>
        public string[] GetSrc3ByKeyWord(List<AGDescription> kwList)
        {
            // GetSrc3ByKeyWord and GetSrc3ByIdea both go through ZallaBexServiceDataSource and
            // differ only in which service call receives the AGDescription list.
            ZallaBexServiceDataSource accountService = new ZallaBexServiceDataSource();
            return accountService.GetSrc3ByKeyWord(kwList);
        }

        public string[] GetSrc3ByIdea(List<AGDescription> ideaList)
        {
            ZallaBexServiceDataSource accountService = new ZallaBexServiceDataSource();
            return accountService.GetSrc3ByIdea(ideaList);
        }
        /// <summary>
        /// 根据UKey获取KWInfo信息
        /// </summary>
        /// <param name="ukeys"></param>
        /// <returns></returns>
        public AGDescription[] GetKWInfoByUkey(string[] ukeys)
        {
            // Sends a whole batch of ukeys in one call and returns AGDescription objects, unlike
            // GetUkeyKw further down, which returns plain strings from the optimisation service.
            ZallaBexServiceDataSource accountService = new ZallaBexServiceDataSource();
            return accountService.GetKWInfoByUkey( ukeys);
        }
        #endregion

        #region 优化设置
        /// <summary>
        /// 获取优化关键词数据
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public List<AGDescription> GetOptKwData(int uid)
        {
            // The three optimisation reads here (keywords, ideas, all optimisations) each use a
            // fresh OptSettingServiceDataSource and keep its result in a local only to return it.
            OptSettingServiceDataSource optSettingService = new OptSettingServiceDataSource();
            List<AGDescription> agDescriptionList = optSettingService.GetOptKwData(uid);
            return agDescriptionList;
        }

        /// <summary>
        /// 获取优化创意数据
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public List<AGDescription> GetOptIdeaData(int uid)
        {
            OptSettingServiceDataSource optSettingService = new OptSettingServiceDataSource();
            List<AGDescription> agDescriptionList = optSettingService.GetOptIdeaData(uid);
            return agDescriptionList;
        }

        /// <summary>
        /// 获取所有优化管理信息
        /// </summary>
        /// <returns></returns>
        public AGOptimizing[] GetAllOpt()
        {
            OptSettingServiceDataSource optSettingService = new OptSettingServiceDataSource();
            AGOptimizing[] agOptimizingList = optSettingService.GetAllOpt();
            return agOptimizingList;
        }

        #endregion

        #region 规则管理器数据
        /// <summary>
        /// 获取列表的规则数据
        /// </summary>
        /// <returns></returns>
        public List<AGSchema> GetAllAGSchema()
        {
            // AGRuleServiceDataSource also serves the rule calls further down: GetServiceVer,
            // GetName, DownLoadfileData, UpLoadfileData and AddAGSchema.
            AGRuleServiceDataSource agSchemaService = new AGRuleServiceDataSource();
            return agSchemaService.GetAllAGSchema();
        }

        /// <summary>
        /// 下载即时报表数据
        /// </summary>
        /// <param name="zallaBexInfo"></param>
        public string[] DownLoadAGData(ZallaBexInfo zallaBexInfo)
        {
            // This DownLoadAGData overload returns the service's string array. The overload below
            // takes a filepath and a downDate and returns nothing.
            AGReportDownloadWebServiceDataSource agReportDownloadWebService = new AGReportDownloadWebServiceDataSource();
            return agReportDownloadWebService.DownLoadAGData(zallaBexInfo);
        }

        /// <summary>
        /// 报表下载
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="curZallaBexInfo"></param>
        /// <param name="downDate"></param>
        public void DownLoadAGData(string filepath, ZallaBexInfo curZallaBexInfo, string downDate)
        {
            // downDate is a string, not a DateTime, and is passed on without parsing, so its
            // format must be the one the service expects.
            AGReportDownloadWebServiceDataSource agReportDownloadWebService = new AGReportDownloadWebServiceDataSource();
            agReportDownloadWebService.DownLoadAGData(filepath, curZallaBexInfo, downDate);
        }

        /// <summary>
        /// 添加优化设置
        /// </summary>
        /// <param name="optname"></param>
        /// <returns></returns>
        public int AddOpt(string optname)
        {
            // Returns the service's int result directly; this layer does not turn it into success
            // or failure.
            OptSettingServiceDataSource optSettingService = new OptSettingServiceDataSource();
            return optSettingService.AddOpt(optname);
        }

        /// <summary>
        /// 获取优化属性
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public AGOptimizing[] GetOptAttribData(int uid)
        {
            // uid selects the optimisation whose attributes are read; the result comes back as an
            // array, not as a List like GetOptKwData.
            OptSettingServiceDataSource optSettingService = new OptSettingServiceDataSource();//调用方法和接口
            AGOptimizing[] agOptimizingList = optSettingService.GetOptAttribData(uid);
            return agOptimizingList;
        }

        /// <summary>
        /// 删除属性数据
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="agAttrib"></param>
        /// <returns></returns>
        public int DelOptAttrib(int uid, AGOptAttrib agAttrib)
        {
            // DelOptAttrib and AddOptAttrib take the same uid and AGOptAttrib pair, and both
            // return the service's int code unchanged.
            OptSettingServiceDataSource optSettingService = new OptSettingServiceDataSource();//调用方法和接口
            return optSettingService.DelOptAttrib(uid, agAttrib);
        }

        /// <summary>
        /// 添加属性数据
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="agAttrib"></param>
        /// <returns></returns>
        public int AddOptAttrib(int uid, AGOptAttrib agAttrib)
        {

            OptSettingServiceDataSource optSettingService = new OptSettingServiceDataSource();//调用方法和接口
            return optSettingService.AddOptAttrib(uid, agAttrib);
        }

        /// <summary>
        /// 删除优化
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public int DelOpt(int uid)
        {
            // Only uid is sent. This method makes no separate calls for the keyword, idea or
            // attribute entries tied to that uid.
            OptSettingServiceDataSource optSettingService = new OptSettingServiceDataSource();//调用方法和接口
            return optSettingService.DelOpt(uid);
        }

        /// <summary>
        /// 通过ukey解析关键字
        /// </summary>
        /// <param name="ukeys"></param>
        /// <returns></returns>
        public string[] GetUkeyKw(string[] ukeys)
        {

            // GetUkeyKw and GetUkeyIdea turn ukeys into strings through the optimisation service,
            // while GetKWInfoByUkey uses ZallaBexServiceDataSource and returns AGDescription
            // objects.
            OptSettingServiceDataSource optSettingService = new OptSettingServiceDataSource();//调用方法和接口
            return optSettingService.GetUkeyKw(ukeys);
        }

        /// <summary>
        /// 通过ukey解析创意
        /// </summary>
        /// <param name="ukeys"></param>
        /// <returns></returns>
        public string[] GetUkeyIdea(string[] ukeys)
        {
            OptSettingServiceDataSource optSettingService = new OptSettingServiceDataSource();//调用方法和接口
            return optSettingService.GetUkeyIdea(ukeys);
        }

        /// <summary>
        /// 添加关键词优化数据
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="agDescriptionList"></param>
        /// <returns></returns>
        public int[] AddOptKw(int uid, List<AGDescription> agDescriptionList)
        {
            // The batch add and delete calls for keywords and ideas return the service's int array
            // as is; its length is not checked against agDescriptionList here.
            OptSettingServiceDataSource optSettingService = new OptSettingServiceDataSource();//调用方法和接口
            return optSettingService.AddOptKw(uid, agDescriptionList);
        }

        /// <summary>
        /// 删除优化关键词数据
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="agDescriptionList"></param>
        /// <returns></returns>
        public int[] DelOptKw(int uid, List<AGDescription> agDescriptionList)
        {

            OptSettingServiceDataSource optSettingService = new OptSettingServiceDataSource();//调用方法和接口
            return optSettingService.DelOptKw(uid, agDescriptionList);
        }

        /// <summary>
        /// 添加优化创意数据
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="agDescriptionList"></param>
        /// <returns></returns>
        public int[] AddOptIdea(int uid, List<AGDescription> agDescriptionList)
        {
            OptSettingServiceDataSource optSettingService = new OptSettingServiceDataSource();//调用方法和接口
            return optSettingService.AddOptIdea(uid, agDescriptionList);
        }

        /// <summary>
        /// 删除优化创意数据
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="agDescriptionList"></param>
        /// <returns></returns>
        public int[] DelOptIdea(int uid, List<AGDescription> agDescriptionList)
        {
            OptSettingServiceDataSource optSettingService = new OptSettingServiceDataSource();//调用方法和接口
            return optSettingService.DelOptIdea(uid, agDescriptionList);
        }

        /// <summary>
        /// 获取规则版本
        /// </summary>
        /// <param name="schemaKey"></param>
        /// <returns></returns>
        public float GetServiceVer(string schemaKey)
        {
            // schemaKey identifies the rule, and the version comes back as a float, so comparing
            // two versions for equality is exposed to float rounding.
            AGRuleServiceDataSource agSchemaService = new AGRuleServiceDataSource();
            return agSchemaService.GetServiceVer(schemaKey);
        }

        /// <summary>
        /// 获取规则名称
        /// </summary>
        /// <param name="schemaKey"></param>
        /// <returns></returns>
        public string GetName(string schemaKey)
        {
            AGRuleServiceDataSource agSchemaService = new AGRuleServiceDataSource();
            return agSchemaService.GetName(schemaKey);
        }

        /// <summary>
        /// 下载规则数据
        /// </summary>
        /// <param name="schemaKey"></param>
        /// <returns></returns>
        public byte[] DownLoadfileData(string schemaKey)
        {
            // Returns the rule file as raw bytes; UpLoadfileData below is the matching write,
            // taking the bytes and a file name and returning an int.
            AGRuleServiceDataSource agSchemaService = new AGRuleServiceDataSource();
            return agSchemaService.DownLoadfileData(schemaKey);
        }

        /// <summary>
        /// 上传规则数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public int UpLoadfileData(byte[] data, string fileName)
        {
            AGRuleServiceDataSource agSchemaService = new AGRuleServiceDataSource();
            return agSchemaService.UpLoadfileData(data, fileName);
        }

        /// <summary>
        /// 添加规则
        /// </summary>
        /// <param name="agSchema"></param>
        /// <returns></returns>
        public int AddAGSchema(AGSchema agSchema)
        {
            // Adds a rule through the same AGRuleServiceDataSource as the rule list read and
            // returns its int result unchanged.
            AGRuleServiceDataSource agSchemaService = new AGRuleServiceDataSource();
            return agSchemaService.AddAGSchema(agSchema);
        }
        #endregion

        #region 获取投放优化数据
        /// <summary>
        /// 获取投放优化数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="accids"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="timeLevel"></param>
        /// <returns></returns>
        public List<AGReportData> GetCostAndRev(string key, int[] accids, DateTime startDate, DateTime endDate, customerReportService.TIME_LEVEL timeLevel)
        {
            // timeLevel is the enum from the customerReportService proxy namespace, not an
            // NorraTor.Entity type, so callers must pass that generated type.
            CustomerReportServiceDataSource customerReportService = new CustomerReportServiceDataSource();
            return customerReportService.GetCostAndRev(key, accids, startDate, endDate, timeLevel);
        }
        #endregion

        #region 获取关键词质量度数据
        /// <summary>
        /// 获取关键词质量度数据
        /// </summary>
        /// <param name="accidint"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public List<AnalysisDataRes> GetKWValidData(int[] accidint, DateTime startDate, DateTime endDate)
        {
            // accidint is an account id array handed straight to the customer report service, as
            // in GetAGSearchWordData.
            CustomerReportServiceDataSource customerReportService = new CustomerReportServiceDataSource();
            return customerReportService.GetKWValidData(accidint, startDate, endDate);
        }
        #endregion

        #region 关键词排名-词类型分析
        /// <summary>
        /// 关键词排名-词类型分析
        /// </summary>
        /// <param name="accidint"></param>
        /// <param name="timeBegin"></param>
        /// <returns></returns>
        public List<AnalysisDataRes> GetKWAnalysisData(int[] accidint, DateTime timeBegin, customerReportService.STAT_TYPE type)
        {
            // Only a start time is taken. type is the STAT_TYPE enum from the
            // customerReportService proxy namespace, so callers must pass that generated type.
            CustomerReportServiceDataSource customerReportService = new CustomerReportServiceDataSource();
            return customerReportService.GetKWAnalysisData(accidint, timeBegin, type);
        }
        #endregion

        #region 查询关键词更新时间
        /// <summary>
        /// 查询关键词更新时间
        /// </summary>
        /// <param name="agUpdateList"></param>
        /// <returns></returns>
        public AGUpdateTimeInfo[] GetUpdateTime(AGUpdateTimeInfo[] agUpdateList)
        {
            // Has the same in-and-out shape as GetRevMinUpdateTimeByDate, but the customer report
            // service answers instead of the revenue service.
            CustomerReportServiceDataSource reportService = new CustomerReportServiceDataSource();
            return reportService.GetUpdateTime(agUpdateList);;
        }

        #endregion

        #region 分词相关
        public List<BaiduSearchKeyword> GetKeywordsByModeOrderLimit(string[] words, int mode, int limit, int orderby)
        {
            // words, mode, limit and orderby are forwarded unchanged; this method gives the int
            // arguments no meaning of its own.
            WordSegmentationServiceDataSource service = new WordSegmentationServiceDataSource();
            return service.GetKeywordsByModeOrderLimit(words, mode, limit, orderby);
        }

        public AGSegmention[] GetTokenizedWordByMode(string keyword, int mode, bool singelword, string[] wordtype)
        {
            // Single-keyword form returning one AGSegmention array. GetTokenizedWordsByMode below
            // takes a keyword array and returns a jagged array.
            WordSegmentationServiceDataSource service = new WordSegmentationServiceDataSource();
            return service.GetTokenizedWordByMode(keyword, mode, singelword, wordtype);
        }

        public AGSegmention[][] GetTokenizedWordsByMode(string[] keyword, int mode, bool singelword, string[] wordtype)
        {
            WordSegmentationServiceDataSource service = new WordSegmentationServiceDataSource();
            return service.GetTokenizedWordsByMode(keyword, mode, singelword, wordtype);
        }
        #endregion

        #region 任务管理
        /// <summary>
        /// 获取任务组数据
        /// </summary>
        /// <returns></returns>
        public List<AGTaskGroup> GetAGTaskGroupData()
        {
            // The task group and task configuration reads and writes below each use a new
            // TaskServiceDataSource and return its values unmodified. AddTaskInfo is the one that
            // returns a string rather than an int.
            TaskServiceDataSource taskService = new TaskServiceDataSource();
            return taskService.GetAGTaskGroupData();
        }

        /// <summary>
        /// 添加任务配置数据
        /// </summary>
        /// <param name="agTaskInfo"></param>
        /// <returns></returns>
        public string AddTaskInfo(AGTaskInfo agTaskInfo)
        {
            TaskServiceDataSource taskService = new TaskServiceDataSource();
            return taskService.AddTaskInfo(agTaskInfo);

        }

        /// <summary>
        /// 添加任务组数据
        /// </summary>
        /// <param name="agTaskGroup"></param>
        /// <returns></returns>
        public int AddTaskGroup(AGTaskGroup agTaskGroup)
        {
            TaskServiceDataSource taskService = new TaskServiceDataSource();
            return taskService.AddTaskGroup(agTaskGroup);
        }

        /// <summary>
        /// 修改任务配置数据
        /// </summary>
        /// <param name="agTaskInfo"></param>
        /// <returns></returns>
        public int UpdateTaskInfo(AGTaskInfo agTaskInfo)
        {
            TaskServiceDataSource taskService = new TaskServiceDataSource();
            return taskService.UpdateTaskInfo(agTaskInfo);

        }

        /// <summary>
        /// 修改任务组数据
        /// </summary>
        /// <param name="agTaskGroup"></param>
        /// <returns></returns>
        public int UpdateTaskGroup(AGTaskGroup agTaskGroup)
        {
            TaskServiceDataSource taskService = new TaskServiceDataSource();
            return taskService.UpdateTaskGroup(agTaskGroup);
        }


        /// <summary>
        /// 获取kw信息
        /// </summary>
        /// <param name="accid"></param>
        /// <param name="plan"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public AGDescription[] GetKW(int accid, string plan, string group)
        {
            // Parameters narrow from accid to plan to group: GetPlan takes accid alone, GetGroup
            // adds plan, and GetKW and GetIdea add group. All four use ZallaBexServiceDataSource.
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.GetKW(accid, plan, group);
        }

        /// <summary>
        /// 获取ideas
        /// </summary>
        /// <param name="accid"></param>
        /// <param name="plan"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public AGDescription[] GetIdea(int accid, string plan, string group)
        {
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.GetIdea(accid, plan, group);
        }

        /// <summary>
        /// 获取plan信息
        /// </summary>
        /// <param name="accid"></param>
        /// <returns></returns>
        public AGDescription[] GetPlan(int accid)
        {
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.GetPlan(accid);
        }

        /// <summary>
        /// 获取group信息
        /// </summary>
        /// <param name="accid"></param>
        /// <param name="plan"></param>
        /// <returns></returns>
        public AGDescription[] GetGroup(int accid, string plan)
        {
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.GetGroup(accid, plan);
        }
        /// <summary>
        /// 添加自动任务配置
        /// </summary>
        /// <param name="agTaskScheduleConfig"></param>
        /// <returns></returns>
        public int AddTaskScheduleConfig(AGTaskScheduleConfig agTaskScheduleConfig)
        {
            // Schedule configs are added and updated by passing the whole object, and deleted by
            // int id alone.
            TaskServiceDataSource taskService = new TaskServiceDataSource();
            return taskService.AddTaskScheduleConfig(agTaskScheduleConfig);

        }

        /// <summary>
        /// 修改自动任务配置
        /// </summary>
        /// <param name="agTaskScheduleConfig"></param>
        /// <returns></returns>
        public int UpdateTaskScheduleConfig(AGTaskScheduleConfig agTaskScheduleConfig)
        {
            TaskServiceDataSource taskService = new TaskServiceDataSource();
            return taskService.UpdateTaskScheduleConfig(agTaskScheduleConfig);

        }
        /// <summary>
        /// 删除自动任务配置
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int DelTaskScheduleConfig(int id)
        {
            TaskServiceDataSource taskService = new TaskServiceDataSource();
            return taskService.DelTaskScheduleConfig(id);

        }

        /// <summary>
        /// 获取任务结果数据
        /// </summary>
        /// <param name="taskID"></param>
        /// <returns></returns>
        public List<AGTaskResult> GetAGTaskResultData( string taskID)
        {
            // taskID is a string here, while schedule configs and task groups are removed by int
            // id.
            TaskServiceDataSource taskService = new TaskServiceDataSource();
            return taskService.GetAGTaskResultData(taskID);
        }
        #endregion

        #region 账户管理
        public UserCenterOperateResult CustomerUpdatePasswod(string passWord, string newpassWord)
        {
            // The account-management calls below pass straight to ZallaBexServiceDataSource.
            // GetUserInfo and GetCustomerInfo take no user argument, so the user they refer to
            // comes from state outside this class.
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.CustomerUpdatePasswod(passWord, newpassWord);
        }

        public AGUserInfo GetUserInfo()
        {
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.GetUserInfo();
        }

        public AGCustomerInfo GetCustomerInfo()
        {
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.GetCustomerInfo();
        }

        public UserCenterOperateResult CustomerInfoUpdate(AGCustomerInfo agCustomerInfo)
        {
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.CustomerInfoUpdate(agCustomerInfo);
        }

        /// <summary>
        /// 添加搜索账户数据
        /// </summary>
        /// <param name="zallaBexInfo"></param>
        /// <returns></returns>
        public ZallaBexInfo AddAccount(ZallaBexInfo zallaBexInfo)
        {
            // AddAccount and AddSearchAndNetWorkAccount return a ZallaBexInfo from the service
            // rather than the object passed in, so callers should keep the returned one.
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.AddAccount(zallaBexInfo);
        }

        public ZallaBexInfo AddSearchAndNetWorkAccount(ZallaBexInfo zallaBexInfo)
        {
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.AddSearchAndNetWorkAccount(zallaBexInfo); ;
        }

        /// <summary>
        /// 修改账户数据
        /// </summary>
        /// <param name="zallaBexInfo"></param>
        /// <returns></returns>
        public int UpdateAccountInfo(ZallaBexInfo zallaBexInfo)
        {
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.UpdateAccountInfo(zallaBexInfo);
        }

        /// <summary>
        /// 获取账户数据
        /// </summary>
        /// <param name="mediaId"></param>
        /// <param name="channelId"></param>
        /// <returns></returns>
        public List<ZallaBexInfo> GetAGDefaultAccount(int mediaId, int channelId)
        {
            // Account lists are cached per mediaId in the shared UserInfoHelper account data, so
            // only the first call for a mediaId reaches the service. A cached list whose accounts
            // belong to another channel is fetched again for the asked channel and replaces it.
            List<ZallaBexInfo> zallaBexInfoList = null;
            List<ZallaBexInfo> cached;
            // A refetch happens when mediaId has no entry, or when the cached list is non-empty
            // and its first account's ChannelId differs from channelId. Example: the cache holds
            // mediaId 1 with accounts on channel 2. A call for (1, 3) refetches, and a call for
            // (1, 2) reuses the list. An empty or null cached list is reused for any channelId,
            // and only the first account's channel is checked.
            if (!UserInfoHelper.GetInstance().Account.SuperAccoutInfo.TryGetValue(mediaId, out cached)
                || cached != null && cached.Count > 0 && cached[0].ChannelId != channelId)
            {
                ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
                zallaBexInfoList = dsa.GetAGDefaultAccount(mediaId,channelId);

                // A null answer is cached too, so later calls for that mediaId return null without
                // asking the service again.
                UserInfoHelper.GetInstance().Account.SuperAccoutInfo[mediaId] = zallaBexInfoList;
            }
            else
            {
                zallaBexInfoList = UserInfoHelper.GetInstance().Account.SuperAccoutInfo[mediaId];
            }


            if (zallaBexInfoList != null)
            {
                // Each account's Cid and Accid is written to the debug log, one line per account,
                // whether the list came from the cache or the service.
                foreach (ZallaBexInfo account in zallaBexInfoList)
                {
                    CLLog.Debug(string.Format("Account -- Cid {0},Accid:{1}", account.Cid, account.Accid));
                }
            }
            else
            {
                CLLog.Debug("zallaBexInfoList = null");
            }
            return zallaBexInfoList;
        }


        /// <summary>
        /// 账户删除
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public int AccountDelete(string userName)
        {
            // Delete and status update identify the account by userName, not by Accid; status is
            // an int forwarded unchanged.
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.AccountDelete(userName);
        }

        /// <summary>
        /// 账户状态修改
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public int AccountUpdateStatus(string userName, int status)
        {
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.AccountUpdateStatus(userName, status);
        }

        /// <summary>
        /// 读取任务结果文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public byte[] ReadRusultFileData(string fileName)
        {
            TaskServiceDataSource taskService = new TaskServiceDataSource();
            // fileName is passed as-is, and the result file comes back as a single byte array.
            return taskService.ReadRusultFileData(fileName); ;
        }
        #endregion


        /// <summary>
        /// 修改任务组暂停状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pause"></param>
        /// <returns></returns>
        public int UpdateTaskGroupPause(int id,int pause)
        {
            // pause is an int here, while the local UpdateTaskConfigStatus further down takes a
            // bool.
            TaskServiceDataSource taskService = new TaskServiceDataSource();
            return taskService.UpdateTaskGroupPause(id, pause);
        }

        /// <summary>
        /// 删除任务组数据
        /// </summary>
        /// <param name="id"></param>
        /// <param name="taskIDs"></param>
        /// <returns></returns>
        public int DelTaskGroup(int id, string taskIDs)
        {
            TaskServiceDataSource taskService = new TaskServiceDataSource();
            // taskIDs is one string, not an array, so a group's task ids must be encoded in that
            // string the way the service expects.
            return taskService.DelTaskGroup(id, taskIDs);
        }
        /// <summary>
        /// 获取任务数据
        /// </summary>
        /// <param name="taskID"></param>
        /// <returns></returns>
        public AGTaskInfo GetAllTaskInfoData(string taskID)
        {
            TaskServiceDataSource taskService = new TaskServiceDataSource();
            return taskService.GetAllTaskInfoData(taskID); 
        }

        /// <summary>
        /// 获取账户数据
        /// </summary>
        /// <returns></returns>
        public ZallaBexInfo[] GetAllAccount()
        {
            // Unlike GetAGDefaultAccount, this read is not cached and reaches the service on every
            // call.
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.GetAllAccount();
        }
        /// <summary>
        /// 客户端登录验证
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="systemID"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public LoginStatus AGUserValid(string userName,string password,int systemID,string version)
        {
            // Runs only the AGUserValid check. ObmeZoUserValid below runs this same check plus a
            // second one and merges the results.
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.AGUserValid(userName, password, systemID, version);
        }

        public LoginStatus ObmeZoUserValid(string userName, string password, int systemID, string version)
        {
            // One data-source object serves both checks. AGUserValid runs first and
            // ObmeZoUserValid second, and both calls are made even when the first fails.
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();

            LoginStatus status = dsa.AGUserValid(userName, password, systemID, version);
            LoginStatus SmbStatus = dsa.ObmeZoUserValid(userName, password, systemID, version);
            // If the ObmeZoUserValid check fails but the AGUserValid check succeeds, the status
            // code is overwritten to Successful. The returned object is still the second check's
            // status, so its other fields come from that check.
            if (SmbStatus.StatusCode != StatusCode.Successful
                &&  status.StatusCode == StatusCode.Successful)
            {
                SmbStatus.StatusCode = StatusCode.Successful;
            }

            // The second check's licenses are passed as license1. On a shared Cid, its entry is
            // kept and takes LicenseInfo from the AGUserValid entry only when its own is missing
            // or not effective.
            SmbStatus.CusRoleLicensList = compareRoleLicense(SmbStatus.CusRoleLicensList, status.CusRoleLicensList);
            return SmbStatus;
        }

        private CusRoleLicense[] compareRoleLicense(CusRoleLicense[] license1, CusRoleLicense[] license2)
        {
            // With license1 null or empty, license2 is returned as-is, even if it is null. With
            // license2 null or empty, license1 is returned. These early returns also make sure
            // both dictionaries built below are non-null, since transRoleLicense returns null for
            // null or empty input.
            if (license1 == null || license1.Length == 0)
                return license2;
            if (license2 == null || license2.Length == 0)
                return license1;
            // Duplicate Cids inside one array are dropped by transRoleLicense, which keeps the
            // first, so the merged result can be shorter than the two arrays combined.
            Dictionary<int, CusRoleLicense> dicLicense1 = transRoleLicense(license1);
            Dictionary<int, CusRoleLicense> dicLicense2 = transRoleLicense(license2);

            List<CusRoleLicense> lstLicenseTotal = new List<CusRoleLicense>();

            CusRoleLicense defaultLicense = null;
            CusRoleLicense SmbLicense = null;
            foreach (int cid in dicLicense1.Keys)
            {
                // defaultLicense always comes from license1 and SmbLicense from license2,
                // whichever login each array came from. In ObmeZoUserValid, license1 is the SMB
                // check's list.
                defaultLicense = dicLicense1[cid];
                // For a Cid in both arrays: if either LicenseInfo is effective, license1's entry
                // takes license2's info only when its own is null or not effective. Otherwise, if
                // either is present but not effective, it takes license2's only when its own is
                // null. Example: license1 not effective and license2 effective gives license2's
                // info. license1 null and license2 not effective gives license2's. Both effective
                // or both null leaves it unchanged.
                if (dicLicense2.ContainsKey(cid))
                {
                    SmbLicense = dicLicense2[cid];
                    //同时有值的情况下
                    if ((defaultLicense.LicenseInfo != null && defaultLicense.LicenseInfo.Effective)
                        || (SmbLicense.LicenseInfo != null && SmbLicense.LicenseInfo.Effective))
                    {
                        if (defaultLicense.LicenseInfo == null
                            || !defaultLicense.LicenseInfo.Effective)
                        {
                            // This assigns onto the license1 object itself, so the element in the
                            // caller's array is changed too, not a copy.
                            defaultLicense.LicenseInfo = SmbLicense.LicenseInfo;
                        }
                    }
                    else if ((defaultLicense.LicenseInfo != null && !defaultLicense.LicenseInfo.Effective)
                        || (SmbLicense.LicenseInfo != null && !SmbLicense.LicenseInfo.Effective))
                    {
                        if (defaultLicense.LicenseInfo == null)
                        {
                            defaultLicense.LicenseInfo = SmbLicense.LicenseInfo;
                        }
                    }
                }
                // Every Cid from license1 is added exactly once, merged or not, before any Cid
                // found only in license2.
                lstLicenseTotal.Add(defaultLicense);
            }
            //添加独有的
            foreach (int cid in dicLicense2.Keys)
            {
                if (dicLicense1.ContainsKey(cid))
                    continue;
                lstLicenseTotal.Add(dicLicense2[cid]);
            }
            return lstLicenseTotal.ToArray();
        }

        /// <summary>
        /// CusRoleLicense[]转成字典类
        /// </summary>
        /// <param name="license"></param>
        /// <returns></returns>
        private Dictionary<int, CusRoleLicense> transRoleLicense(CusRoleLicense[] license)
        {
            // Returns null for null or empty input, not an empty dictionary. compareRoleLicense
            // only calls this after ruling those cases out.
            Dictionary<int, CusRoleLicense> dicLicense = null;
            if (license != null && license.Length > 0)
            {
                dicLicense = new Dictionary<int, CusRoleLicense>();

                foreach (CusRoleLicense item in license)
                {
                    // When a Cid repeats, the first occurrence wins and later ones are skipped,
                    // which also keeps Add from throwing on a duplicate key.
                    if (dicLicense.ContainsKey(item.Cid))
                        continue;
                    dicLicense.Add(item.Cid, item);
                }
            }
            return dicLicense;
        }

        /// <summary>
        /// 获取客户设置
        /// </summary>
        /// <returns></returns>
        public AGCustomerSetting GetCustomerSettings()
        {
            // Customer settings come from the same ZallaBexServiceDataSource as user and customer
            // info and take no argument.
            ZallaBexServiceDataSource dsa = new ZallaBexServiceDataSource();
            return dsa.GetCustomerSettings();
        }


        /// <summary>
        /// 获取自定义顺序跟踪事件
        /// </summary>
        /// <returns></returns>
        public List<AGRevDef> GetCustomCols()
        {
            // GetCustomCols and GetEidColumns both read event column definitions from
            // RevServiceDataSource; they differ only in the row type returned.
            RevServiceDataSource service = new RevServiceDataSource();
            return service.GetCustomCols();
        }

        /// <summary>
        /// 获取跟踪事件顺序
        /// </summary>
        /// <returns></returns>
        public List<AGNewRevDetailDef> GetEidColumns()
        {
            RevServiceDataSource service = new RevServiceDataSource();
            return service.GetEidColumns();
        }


        #region 自定义报表下载
        /// <summary>
        /// 添加自定义报表下载任务
        /// </summary>
        /// <param name="agReportDownloadTask"></param>
        /// <returns></returns>
        public int AddAGReportDownloadTask(AGReportDownloadTask agReportDownloadTask)
        {
            // The add, status and URL calls share AsyncJobWebServiceDataSource, each through a
            // fresh instance. Status and URL are looked up by an int jobID, and the add call
            // returns an int.
            AsyncJobWebServiceDataSource agReportDownloadWebService = new AsyncJobWebServiceDataSource();
            return agReportDownloadWebService.AddAGReportDownloadTask(agReportDownloadTask);
        }

        /// <summary>
        /// 获取自定义报表下载任务状态
        /// </summary>
        /// <param name="jobID"></param>
        /// <returns></returns>
        public AGReportDownloadStatus GetAGReportDownloadTaskStatus(int jobID)
        {
            AsyncJobWebServiceDataSource agReportDownloadWebService = new AsyncJobWebServiceDataSource();
            return agReportDownloadWebService.GetAGReportDownloadTaskStatus(jobID);
        }

        /// <summary>
        /// 获取报表url
        /// </summary>
        /// <param name="jobID"></param>
        /// <returns></returns>
        public string GetAGReportUrl(int jobID)
        {
            AsyncJobWebServiceDataSource agReportDownloadWebService = new AsyncJobWebServiceDataSource();
            string agReportDownloadInfo = agReportDownloadWebService.GetAGReportUrl(jobID);
            return agReportDownloadInfo;
        }

        #endregion

        #region 关键字排名监控
        public string GetCrawlResult(KeywordRequest keywordRequest)
        {
            // GetCrawlResult and GetCrawlResultV2 take the same KeywordRequest and return a
            // string. V2 is served by AsyncCrawlTaskService instead of CrawTaskServiceDataSource.
            CrawTaskServiceDataSource crawlTaskService = new CrawTaskServiceDataSource();
            return crawlTaskService.GetCrawlResult(keywordRequest);
        }
        public string GetCrawlResultV2(KeywordRequest keywordRequest)
        {
            AsyncCrawlTaskService crawlTaskService = new AsyncCrawlTaskService();
            return crawlTaskService.GetCrawlResult(keywordRequest);
        }

        public List<string> GetCrawlResultId(List<KeywordRequest> keywordRequestList)
        {
            CrawTaskServiceDataSource crawlTaskService = new CrawTaskServiceDataSource();
            // Batch form: a list of requests goes in and a list of id strings comes out, in one
            // call.
            return crawlTaskService.GetCrawlResultId(keywordRequestList);
        }

        public Dictionary<string, NorraTor.Entity.Parser.ParserResult> GetCrawlResultByIds(ref List<string> result)
        {
            CrawTaskServiceDataSource crawlTaskService = new CrawTaskServiceDataSource();
            // result is passed by ref, so the data source may replace the caller's list variable
            // as well as change its contents. Parsed results come back in a dictionary keyed by
            // string.
            return crawlTaskService.GetCrawlResultByIds(ref result);
        }
        public NorraTor.Entity.Parser.ParserResult ParseXml(string xmlStr)
        {
            CrawTaskServiceDataSource crawlTaskService = new CrawTaskServiceDataSource();
            // Parses an XML string into a ParserResult with CrawTaskServiceDataSource. ParseXmlV2
            // at the end of the class does the same with AsyncCrawlTaskService.
            return crawlTaskService.ParseXml(xmlStr);
        }
        #endregion  


        #region  新关键字排名监控
        public List<string> getNewAsynchCrawlResultIdList(List<GarraVia.Entity.LocalKeywordRequest> keywordRequestList, GarraVia.Entity.MonitorType monitorType)
        {
            // The newer monitoring path uses GarraVia.Entity types and AsyncCrawlTaskService. This
            // call turns requests plus a MonitorType into an id list, and the next one maps an id
            // list to a string-keyed dictionary of PageRecord.
            AsyncCrawlTaskService asyncCrawlTaskService = new AsyncCrawlTaskService();
            return asyncCrawlTaskService.getNewAsynchCrawlResultIdList(keywordRequestList, monitorType);
        }

        public Dictionary<string, GarraVia.Entity.PageRecord> getAsnychPageRecordDicByIdList(List<string> idList)
        {
            AsyncCrawlTaskService asyncCrawlTaskService = new AsyncCrawlTaskService();
            return asyncCrawlTaskService.getAsnychPageRecordDicByIdList(idList);
        }
        #endregion
        #region 任务管理
        /// <summary>
        /// 加载taskBinding
        /// </summary>
        /// <param name="bindinglist"></param>
        /// <returns></returns>
        public void BindingTaskConfList(BindingList<AGTaskListClass> bindinglist)
        {
            // Takes the caller's BindingList and returns nothing, so any result shows only through
            // that list; GetClientTaskBindingList below returns a list instead.
            AGTaskConfDataSource taskConfDataSource = new AGTaskConfDataSource();
            taskConfDataSource.BindingTaskConfList(bindinglist);
        }

        public BindingList<AGTaskListClass> GetClientTaskBindingList()
        {
            AGTaskConfDataSource taskConfDataSource = new AGTaskConfDataSource();
            return taskConfDataSource.getClientTaskBindingList();
        }
        /// <summary>
        /// 任务新建、是否暂停状态
        /// </summary>
        /// <param name="tasklist"></param>
        /// <param name="pause"></param>
        /// <returns></returns>
        public bool UpdateTaskConfigStatus(AGTaskListClass tasklist, bool pause)
        {
            AGTaskConfDataSource taskConfDataSource = new AGTaskConfDataSource();
            // These local task-config calls report with a bool rather than the int codes of the
            // TaskServiceDataSource methods above.
            return taskConfDataSource.UpdateTaskConfigStatus(tasklist, pause);
        }
        /// <summary>
        /// 删除任务
        /// </summary>
        /// <param name="tasklist"></param>
        /// <returns></returns>
        public bool DeleteTaskConfig(AGTaskListClass tasklist)
        {
            AGTaskConfDataSource taskConfDataSource = new AGTaskConfDataSource();
            return taskConfDataSource.DeleteTaskConfig(tasklist);
        }
        /// <summary>
        /// 添加任务
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public bool AddTaskConifg(AGTask task)
        {
            AGTaskConfDataSource taskConfDataSource = new AGTaskConfDataSource();
            // Add and update take an AGTask, while status change and delete take an
            // AGTaskListClass row.
            return taskConfDataSource.AddTaskConfig(task);
        }


        /// <summary>
        /// 更新任务。
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public bool UpdateTaskConfig(AGTask task)
        {
            AGTaskConfDataSource taskConfDataSource = new AGTaskConfDataSource();
            return taskConfDataSource.UpdateTaskConfig(task);
        }
        /// <summary>
        /// 显示任务结果
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public BindingList<AGTaskExcuteResult> CheckTaskResult(AGTask task)
        {
            AGTaskConfDataSource taskConfDataSource = new AGTaskConfDataSource();
            // Results come back as a BindingList of AGTaskExcuteResult rather than a plain List.
            return taskConfDataSource.CheckTaskResult(task);
        }

        public string GetInputFileUrl()
        {
            AGTaskConfDataSource taskConfDataSource = new AGTaskConfDataSource();
            // Takes no argument; the URL comes from AGTaskConfDataSource alone.
            return taskConfDataSource.GetInputFileUrl();

        }

        internal NorraTor.Entity.Parser.ParserResult ParseXmlV2(string xml)
        {
            // Being internal, this can only be called from inside this assembly; it uses
            // AsyncCrawlTaskService, the same source as GetCrawlResultV2.
            AsyncCrawlTaskService crawlTaskService = new AsyncCrawlTaskService();
            return crawlTaskService.ParseXml(xml);
        }

        #endregion

    }
}
