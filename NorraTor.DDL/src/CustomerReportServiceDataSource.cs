/*
 * Wraps two SOAP service proxies: AGAuthorityService for a customer's domain permissions, and
 * CustomerReportService for report, keyword-analysis and update-time data. Each call builds a new
 * proxy, attaches credentials from the account held by Common.UserInfoHelper, and passes that
 * account's UserCID. Report calls receive a byte array that Function.CLFunction.UnzipResult turns
 * into a list of service entities. The private trans* methods then copy those objects field by
 * field into the program's Entity types. Every public method catches all exceptions, logs them
 * through Function.CLLog.Error and returns null or -1; only the two private report fetchers retry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorraTor.Entity;
using NorraTor.DDL.customerReportService;
using System.Threading;
using NorraTor.DDL.authorityService;

using CustomerReportWebServiceV2.entity;

namespace NorraTor.DDL
{
    /// <summary>
    /// 接口WebService的数据访问类
    /// </summary>
    class CustomerReportServiceDataSource
    {
        /// <summary>
        /// 根据客户id获取所属的域名（权限）
        /// </summary>
        /// <returns>权限域名数组</returns>
        public Entity.AGDomainInfo[] GetAGDomain()
        {
            try
            {
                // A new proxy is created for each call. This service takes credentials as an
                // AuthHeader argument, while CustomerReportService below takes them as a SOAP
                // header property.
                AGAuthorityService service = new AGAuthorityService();
                AuthHeader ah = new AuthHeader();
                // Credentials are read again from the current account on every call. If Account or
                // its AuthHeader is null, the exception is caught below and the method returns
                // null.
                ah.password = Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                ah.userName = Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                // The current account's UserCID selects whose domains are returned.
                authorityService.AGDomainInfo[] agDomainInfo = service.GetAGDomain(ah, Common.UserInfoHelper.GetInstance().Account.UserCID);
                // Service objects are converted to Entity.AGDomainInfo so that callers work with
                // the program's own type instead of the proxy type.
                return transAGDomainData(agDomainInfo);
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so the caller only sees the null returned
                // below.
                Function.CLLog.Error("执行GetAGDomain()时发生错误！", ex);
            }            
            // Reached only after an exception, so callers must treat null as failure.
            return null;
        }

        /// <summary>
        /// Copies id and url of each service record into a new Entity.AGDomainInfo, keeping length
        /// and order: two input records give a two-element array whose result[0] comes from
        /// agDomainInfo[0]. A null input returns null and an empty array returns an empty array.
        /// </summary>
        Entity.AGDomainInfo[] transAGDomainData(authorityService.AGDomainInfo[] agDomainInfo)
        {
            try
            {
                if (agDomainInfo != null)
                {
                    Entity.AGDomainInfo[] result = new Entity.AGDomainInfo[agDomainInfo.Length];

                    // If any element is null, reading its id throws. The whole conversion then
                    // logs and returns null instead of a partly filled array.
                    for (int i = 0; i < agDomainInfo.Length; i++)
                    {
                        Entity.AGDomainInfo temp = new Entity.AGDomainInfo();
                        temp.ID = agDomainInfo[i].id;
                        temp.URL = agDomainInfo[i].url;

                        result[i] = temp;
                    }
                    return result;
                }
            }
            catch (Exception ex)
            {
                Function.CLLog.Error("执行transAGDomainData()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 获取客户域名最大个数
        /// </summary>
        /// <param name="domainLimit"></param>
        public int GetAuthorityLimit(string domainLimit)
        {
            try
            {
                AGAuthorityService service = new AGAuthorityService();
                AuthHeader ah = new AuthHeader();
                ah.password = Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                ah.userName = Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                // domainLimit is passed through unchanged, and the service's integer is returned
                // as is.
                int limit = service.GetAuthorityLimit(ah, Common.UserInfoHelper.GetInstance().Account.UserCID, domainLimit);
                return limit;
            }
            catch (Exception ex)
            {
                Function.CLLog.Error("执行GetAuthorityLimit()时发生错误！", ex);
            }
            // -1 is returned when the call threw. A value returned by the service itself,
            // including -1, passes through unchanged.
            return -1;
        }

        /// <summary>
        /// 批量添加域名权限
        /// </summary>
        /// <param name="urls"></param>
        public int AddAGDomainBatch(string[] urls)
        {
            try
            {
                AGAuthorityService service = new AGAuthorityService();
                AuthHeader ah = new AuthHeader();
                ah.password = Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                ah.userName = Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                // urls are sent to the service as given, with no check here for null, empty or
                // duplicate entries.
                int result = service.AddAGDomainBatch(ah, Common.UserInfoHelper.GetInstance().Account.UserCID, urls);
                return result;
            }
            catch (Exception ex)
            {
                Function.CLLog.Error("执行AddAGDomainBatch()时发生错误！", ex);
            }
            // Same failure value as GetAuthorityLimit: -1 after a logged exception.
            return -1;
        }

        /// <summary>
        /// 批量更新域名权限
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="urls"></param>
        public int UpdateAGDomainBatch(string[] ids, string[] urls)
        {
            try
            {
                AGAuthorityService service = new AGAuthorityService();
                AuthHeader ah = new AuthHeader();
                ah.password = Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                ah.userName = Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                // ids and urls are sent as two parallel arrays. Their lengths are not compared
                // here, so how they are paired is left to the service.
                int result = service.UpdateAGDomainBatch(ah, Common.UserInfoHelper.GetInstance().Account.UserCID, ids, urls);
                return result;
            }
            catch (Exception ex)
            {
                Function.CLLog.Error("执行UpdateAGDomainBatch()时发生错误！", ex);
            }
            // -1 after a logged exception; otherwise the service's result passes through.
            return -1;
        }

        /// <summary>
        /// 获取广点通的消费和展现数据（耗费脚本）
        /// </summary>
        /// <param name="accids">账户列表</param>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">截至时间</param>
        /// <param name="grainName">粒度名称</param>
        /// <param name="rptType">数据时间粒度</param>
        /// <param name="statisticsType">统计类型</param>
        /// <returns></returns>
        public List<AGReportData> GetAGCostAndRevData(int[] accids, DateTime startDate, DateTime endDate, String grainName, string rptType, int statisticsType)
        {
            try
            {
                // Fetching and converting are split. getAGCostAndRev handles retries and returns
                // the raw service list, and transAGReportData maps it. A null from the fetch stays
                // null.
                List<NewReportDataRes> resultList = getAGCostAndRev(accids, startDate, endDate, grainName, rptType, statisticsType);
                return transAGReportData(resultList);
            }
            catch (Exception ex)
            {
                Function.CLLog.Error("执行GetAGCostAndRevData()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// Makes at most three attempts. An exception logs, increments count, sleeps one second and
        /// loops again. A call that completes but returns a null byte array breaks out at once
        /// without retrying. For example, three exceptions in a row leave count at 3 after about
        /// three seconds of sleeping, and null is returned.
        /// </summary>
        private List<NewReportDataRes> getAGCostAndRev(int[] accids, DateTime startDate, DateTime endDate, String grainName, string rptType, int statisticsType)
        {
            int count = 0;
            while (count < 3)
            {
                try
                {
                    List<NewReportDataRes> resultList = null;
                    CustomerReportService service = new CustomerReportService();
                    ReportOption option = new ReportOption();

                    // The four Chinese grain labels map to AD1, AD2, AD3 and IDEA. Any other
                    // grainName, including null, matches no case and leaves reportStatLevel as
                    // ReportOption was constructed.
                    switch (grainName)
                    {
                        case "计划":
                            option.reportStatLevel = STAT_LEVEL.AD1;
                            break;
                        case "单元":
                            option.reportStatLevel = STAT_LEVEL.AD2;
                            break;
                        case "关键词":
                            option.reportStatLevel = STAT_LEVEL.AD3;
                            break;
                        case "创意":
                            option.reportStatLevel = STAT_LEVEL.IDEA;
                            break;
                    }

                    // rptType codes: "5" day, "4" week, "3" month, "8" sum. Any other string
                    // leaves reportTimeLevel as constructed.
                    switch (rptType)
                    {
                        case "5":
                            option.reportTimeLevel = TIME_LEVEL.DAY;
                            break;
                        case "4":
                            option.reportTimeLevel = TIME_LEVEL.WEEK;
                            break;
                        case "3":
                            option.reportTimeLevel = TIME_LEVEL.MONTH;
                            break;
                        case "8":
                            option.reportTimeLevel = TIME_LEVEL.SUM;
                            break;
                    }

                    option.accidList = accids;
                    option.startDate = startDate;
                    option.endDate = endDate;
                    // statisticsType is sent as revDateMode. Of the report requests in this class,
                    // only this one sets it.
                    option.revDateMode = statisticsType;

                    MySoapHeader msh = new MySoapHeader();
                    msh.Username = Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                    msh.Password = Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                    // The header is assigned to the proxy before the call so that the request
                    // carries the credentials.
                    service.MySoapHeaderValue = msh;

                    // The proxy, option and header are rebuilt on every loop pass, so each retry
                    // sends a freshly built request.
                    byte[] value = service.GetZipCostAndRev(option, Common.UserInfoHelper.GetInstance().Account.UserCID);
                    if (value != null)
                    {
                        // The cast expects UnzipResult to yield a List<NewReportDataRes>. Any
                        // other type throws InvalidCastException, which counts as a failed attempt
                        // and leads to a retry.
                        resultList = (List<NewReportDataRes>)Function.CLFunction.UnzipResult(value);
                        return resultList;
                    }

                }
                catch(Exception ex)
                {
                    Function.CLLog.Error("执行GetAGCostAndRev()时发生错误！", ex);
                    count++;
                    // The sleep also runs after the third failure, so a call that fails every time
                    // takes about three seconds beyond the service time.
                    Thread.Sleep(1000);
                    continue;
                }
                // Reached only when the call succeeded but returned null bytes, which ends the
                // loop without further attempts.
                break;
            }
            return null;
        }

        /// <summary>
        /// Maps each NewReportDataRes to an AGReportData in list order. Null input gives null, and
        /// an empty list gives an empty list. A null element makes a property read throw, so the
        /// whole method logs and returns null.
        /// </summary>
        List<AGReportData> transAGReportData(List<NewReportDataRes> newReportDataList)
        {
            try
            {
                if (newReportDataList != null)
                {
                    List<AGReportData> list = new List<AGReportData>();
                    foreach (var newReportData in newReportDataList)
                    {
                        AGReportData temp = new AGReportData();
                        temp.Accid = newReportData.accid;
                        temp.Cid = newReportData.cid;
                        temp.AccName = newReportData.accname;
                        // The level breakdown list is not filled here, so consumers receive null
                        // in AGRevLevelDataList.
                        temp.AGRevLevelDataList = null;
                        temp.Arrive = newReportData.arrive;
                        temp.Bid = newReportData.bid;
                        temp.Click = newReportData.click;
                        temp.Cost = newReportData.cost;
                        temp.CPC = newReportData.cpc;
                        temp.CreateTime = newReportData.createTime;
                        temp.CTR = newReportData.ctr;
                        // The description fields are shifted: Des1 and Des2 take the media and
                        // channel names, and Des3 through Des7 take des1 through des5 from the
                        // service.
                        temp.Des1 = newReportData.medianame;
                        temp.Des2 = newReportData.channelname;
                        temp.Des3 = newReportData.des1;
                        temp.Des4 = newReportData.des2;
                        temp.Des5 = newReportData.des3;
                        temp.Des6 = newReportData.des4;
                        temp.Des7 = newReportData.des5;
                        temp.EndDate = newReportData.endDate;
                        temp.EndDiff = newReportData.endDiff;
                        temp.IdeaURL = newReportData.ideaurl;
                        temp.IMP = newReportData.imp;
                        temp.KWTrackingURL = newReportData.kwtrackingurl;
                        temp.KWURL = newReportData.kwurl;
                        temp.MatchType = newReportData.matchType;
                        temp.Orev = newReportData.orev;
                        temp.Pause = newReportData.pause;
                        temp.Position = newReportData.position;
                        temp.QS = newReportData.qs;
                        // Enum values are cast to their underlying integers, so AGReportData
                        // stores numbers rather than TIME_LEVEL or STAT_LEVEL values.
                        temp.ReportTimeLevel = (int)newReportData.reportTimeLevel;
                        temp.REV = newReportData.rev;
                        temp.REVSrcId = newReportData.revSrcId;
                        temp.ROI = newReportData.roi;
                        temp.SearchWord = newReportData.searchword;
                        temp.Seid = newReportData.seid;
                        temp.StartDate = newReportData.startDate;
                        temp.StartDiff = newReportData.startDiff;
                        // The service's statLevel is stored in the property named StartLevel.
                        temp.StartLevel = (int)newReportData.statLevel;
                        temp.Status = newReportData.status;
                        temp.Tag = newReportData.tag;
                        temp.Uid = newReportData.uid;
                        // Ukey is filled from the service's src3 field.
                        temp.Ukey = newReportData.src3;
                        temp.Uname = newReportData.uname;
                        temp.UV = newReportData.uv;
                        list.Add(temp);
                    }
                    return list;
                }
            }
            catch (Exception ex)
            {
                Function.CLLog.Error("执行transAGReportData()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 获取广点通搜索词数据
        /// </summary>
        /// <param name="accids"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="rptType"></param>
        /// <returns></returns>
        public List<AGReportData> GetAGSearchWordData(int[] accids, DateTime startDate, DateTime endDate, string rptType)
        {
            try
            {
                // Same split as GetAGCostAndRevData: getAGSearchWord retries, and
                // transAGReportData converts into the same AGReportData shape.
                List<NewReportDataRes> resultList = getAGSearchWord(accids, startDate, endDate, rptType);
                return transAGReportData(resultList);
            }
            catch (Exception ex)
            {
                Function.CLLog.Error("执行GetAGSearchWordData()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// Uses the same three-attempt loop as getAGCostAndRev. The statistic level is fixed to
        /// SEARCHWORD, and no grain or revDateMode is taken.
        /// </summary>
        private List<NewReportDataRes> getAGSearchWord(int[] accids, DateTime startDate, DateTime endDate, string rptType)
        {
            int count = 0;
            while (count < 3)
            {
                try
                {
                    List<NewReportDataRes> resultList = null;
                    CustomerReportService service = new CustomerReportService();
                    ReportOption option = new ReportOption();
                    option.startDate = startDate;
                    option.endDate = endDate;

                    // Same rptType codes as in getAGCostAndRev; unknown codes leave
                    // reportTimeLevel as constructed.
                    switch (rptType)
                    {
                        case "5":
                            option.reportTimeLevel = TIME_LEVEL.DAY;
                            break;
                        case "4":
                            option.reportTimeLevel = TIME_LEVEL.WEEK;
                            break;
                        case "3":
                            option.reportTimeLevel = TIME_LEVEL.MONTH;
                            break;
                        case "8":
                            option.reportTimeLevel = TIME_LEVEL.SUM;
                            break;
                    }

                    option.accidList = accids;
                    option.reportStatLevel = STAT_LEVEL.SEARCHWORD;

                    MySoapHeader msh = new MySoapHeader();
                    msh.Username = Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                    msh.Password = Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                    service.MySoapHeaderValue = msh;
                    // Search-word data comes from GetZipSearchWord instead of GetZipCostAndRev,
                    // but its decoded result is treated the same way.
                    byte[] value = service.GetZipSearchWord(option, Common.UserInfoHelper.GetInstance().Account.UserCID);
                    if (value != null)
                    {
                        // A failed cast counts as a failed attempt here too and triggers a retry.
                        resultList = (List<NewReportDataRes>)Function.CLFunction.UnzipResult(value); ;
                        return resultList;
                    }

                }
                catch (Exception ex)
                {
                    Function.CLLog.Error("执行GetAGSearchWord()时发生错误！", ex);
                    count++;
                    Thread.Sleep(1000);
                    continue;
                }
                // A completed call with null bytes stops the loop, and the method returns null.
                break;
            }
            return null;
        }

        /// <summary>
        /// 获取消费和展现信息
        /// </summary>
        /// <param name="key">粒度名称</param>
        /// <param name="accids"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="timeLevel">时间粒度</param>
        /// <returns></returns>
        public List<AGReportData> GetCostAndRev(string key, int[] accids, DateTime startDate, DateTime endDate, TIME_LEVEL timeLevel)
        {
            try 
            {
                // This method makes a single attempt with no retry. timeLevel arrives as a
                // TIME_LEVEL value instead of a code string.
                CustomerReportService service = new CustomerReportService();
                MySoapHeader msh = new MySoapHeader();
                msh.Username = Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                msh.Password = Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = msh;
                ReportOption option = new ReportOption();
                option.reportTimeLevel = timeLevel;
                option.accidList = accids;
                option.startDate = startDate;
                option.endDate = endDate;

                // A null key skips the service call entirely, and the method returns null.
                if (key != null)
                {
                    // ToLower makes the key case-insensitive, so "Plan" and "PLAN" both select
                    // AD1. "all" and "account" both select ACCID. An unknown key leaves the
                    // statistic level as constructed, but the request is still sent.
                    switch (key.ToLower())
                    {
                        case "all":
                            option.reportStatLevel = STAT_LEVEL.ACCID;
                            break;
                        case "account":
                            option.reportStatLevel = STAT_LEVEL.ACCID;
                            break;
                        case "plan":
                            option.reportStatLevel = STAT_LEVEL.AD1;
                            break;
                        case "unit":
                            option.reportStatLevel = STAT_LEVEL.AD2;
                            break;
                        case "keyword":
                            option.reportStatLevel = STAT_LEVEL.AD3;
                            break;
                        case "creative":
                            option.reportStatLevel = STAT_LEVEL.IDEA;
                            break;
                    }

                    // revDateMode is not set here, unlike in getAGCostAndRev.
                    byte[] value = service.GetZipCostAndRev(option, Common.UserInfoHelper.GetInstance().Account.UserCID);
                    if (value != null)
                    {
                       List<NewReportDataRes> datas = (List<NewReportDataRes>)Function.CLFunction.UnzipResult(value);
                       // The result goes through the same transAGReportData as the other report
                       // methods, so all of them produce the same AGReportData mapping.
                       return transAGReportData(datas);
                    }
                }
            }
               catch (Exception ex)
            {
                Function.CLLog.Error("执行GetCostAndRev()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// Sends the account ids and date range directly to GetKWValidData, without an options
        /// object, then converts the result with transAGAnalysisData. It makes one attempt and
        /// returns null on any exception or a null reply.
        /// </summary>
        public List<Entity.AnalysisDataRes> GetKWValidData(int[] accidint, DateTime startDate, DateTime endDate)
        {
            try
            {
                CustomerReportService service = new CustomerReportService();
                MySoapHeader msh = new MySoapHeader();
                msh.Username = Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                msh.Password = Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = msh;
                byte[] value = service.GetKWValidData(accidint, startDate, endDate, Common.UserInfoHelper.GetInstance().Account.UserCID);
                if (value != null)
                {
                    List<CustomerReportWebServiceV2.entity.AnalysisDataRes> datas = (List<CustomerReportWebServiceV2.entity.AnalysisDataRes>)Function.CLFunction.UnzipResult(value);
                    return transAGAnalysisData(datas);
                }
            }
            catch (Exception ex)
            {
                Function.CLLog.Error("执行GetKWValidData()时发生错误！", ex);
            }

            return null;
        }

        /// <summary>
        /// Maps each service AnalysisDataRes to Entity.AnalysisDataRes; the two types share a
        /// simple name and differ only by namespace. Null in gives null out, and empty in gives
        /// empty out. A null element fails the whole conversion, which then returns null.
        /// </summary>
        List<Entity.AnalysisDataRes> transAGAnalysisData(List<CustomerReportWebServiceV2.entity.AnalysisDataRes> datas)
        {
            try
            {
                if (datas != null)
                {
                    List<Entity.AnalysisDataRes> list = new List<Entity.AnalysisDataRes>();
                    foreach (var data in datas)
                    {
                        Entity.AnalysisDataRes temp = new Entity.AnalysisDataRes();
                        temp.AccID = data.accid;
                        temp.CID = data.cid;
                        temp.Click = data.click;
                        temp.ClickKW = data.clickkw;
                        temp.Cost = data.cost;
                        temp.CostKW = data.costkw;
                        temp.DateLine = data.dateline;
                        temp.IMP = data.imp;
                        temp.IMPKW = data.impkw;
                        temp.Intvalid = data.intvalid;
                        temp.MatchType = data.matchtype;
                        // The match-type and quality fields map one to one, numbered suffix to
                        // numbered suffix.
                        temp.MatchType1 = data.matchtype1;
                        temp.MatchType2 = data.matchtype2;
                        temp.MatchType3 = data.matchtype3;
                        temp.OREV = data.orev;
                        temp.OREVKW = data.orevkw;
                        temp.QS = data.qs;
                        temp.Quality1 = data.quality1;
                        temp.Quality2 = data.quality2;
                        temp.Quality3 = data.quality3;
                        temp.Valid = data.valid;
                        list.Add(temp);
                    }
                    return list;
                }
            }
            catch (Exception ex)
            {
                Function.CLLog.Error("执行transAGAnalysisData()时发生错误！", ex);
            }
            return null;
        }
        
        /// <summary>
        /// 根据 统计类型 和 统计时间 获取数据
        /// </summary>
        /// <param name="accidint"></param>
        /// <param name="timeBegin"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<Entity.AnalysisDataRes> GetKWAnalysisData(int[] accidint, DateTime timeBegin, STAT_TYPE type)
        {
            try
            {
                CustomerReportService service = new CustomerReportService();
                MySoapHeader msh = new MySoapHeader();
                msh.Username = Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                msh.Password = Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = msh;
                AnalysisOption option = new AnalysisOption();
                option.isgroupbyaccid = false;//是否按账户分组
                option.accidList = accidint;
                // type is sent as reportStatType and decides which analysis the service computes.
                option.reportStatType = type;
                // Start and end are both set to timeBegin, so the request covers that single date
                // only.
                option.startDate = timeBegin;
                option.endDate = timeBegin;
                // Like GetKWValidData, this method makes one attempt and shares
                // transAGAnalysisData for conversion.
                byte[] value = service.GetKWAnalysisData(option, Common.UserInfoHelper.GetInstance().Account.UserCID);
                if (value != null)
                {
                    List<CustomerReportWebServiceV2.entity.AnalysisDataRes> datas = (List<CustomerReportWebServiceV2.entity.AnalysisDataRes>)Function.CLFunction.UnzipResult(value);
                    return transAGAnalysisData(datas);
                }
            }
            catch (Exception ex)
            {
                Function.CLLog.Error("执行GetKWAnalysisData()时发生错误！", ex);
            }

            return null;
        }

        /// <summary>
        /// 获取广点通更新时间
        /// </summary>
        /// <returns></returns>
        public AGUpdateTimeInfo[] GetUpdateTime(AGUpdateTimeInfo[] agUpdateTime)//获取更新时间表
        {
            try
            {
                //先转化成List
                List<UpdateTimeInfo> tempList = new List<UpdateTimeInfo>();
                // A null agUpdateTime throws on Length, which is caught below, and null is
                // returned. Each input entry becomes a service UpdateTimeInfo with the same cid,
                // accid, rptDate and updateTime.
                for (int i = 0; i < agUpdateTime.Length; i++)
                {
                    UpdateTimeInfo tempTimeInfo = new UpdateTimeInfo();
                    tempTimeInfo.cid = agUpdateTime[i].Cid;
                    tempTimeInfo.accid = agUpdateTime[i].Accid;
                    tempTimeInfo.rptDate = agUpdateTime[i].RptDate;
                    tempTimeInfo.updateTime = agUpdateTime[i].UpdateTime;
                    tempList.Add(tempTimeInfo);
                }
                CustomerReportService crs = new CustomerReportService();
                MySoapHeader msh = new MySoapHeader();
                msh.Username = Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                msh.Password = Common.UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                crs.MySoapHeaderValue = msh;
                // The service returns its own array. If that array is null, reading uti.Length
                // throws, and the method logs and returns null.
                UpdateTimeInfo[] uti = crs.GetUpdateTime(tempList.ToArray(), Common.UserInfoHelper.GetInstance().Account.UserCID);

                List<AGUpdateTimeInfo> resultInfo = new List<AGUpdateTimeInfo>();
                for (int i = 0; i < uti.Length; i++)
                {
                    AGUpdateTimeInfo agUpdate = new AGUpdateTimeInfo();
                    agUpdate.Cid = uti[i].cid;
                    agUpdate.Accid = uti[i].accid;
                    agUpdate.RptDate = uti[i].rptDate;
                    agUpdate.UpdateTime = uti[i].updateTime;
                    resultInfo.Add(agUpdate);
                    // Each returned record is logged at Info level, one line per record.
                    Function.CLLog.Info(string.Format("cid:{0} accid:{1} rptDate:{2} updateTime:{3}", agUpdate.Cid, agUpdate.Accid, agUpdate.RptDate, agUpdate.UpdateTime));
                }
                // The output follows the count and order of the service reply, which need not
                // match the input array.
                return resultInfo.ToArray();
            }
            catch (Exception ex)
            {
                Function.CLLog.Error("执行GetUpdateTime()时发生错误！", ex);
            }
            return null;
        }
    }
}
