/*
 * Implements the plan (campaign) operations against the Baidu NMS campaign web service. It
 * converts between SEPlan/Schedule entities and the service's CampaignType/ScheduleType. The
 * constructor copies the caller's credentials into one AuthHeader, which every request reuses, and
 * each method opens its own CampaignServiceClient. Each service call logs the response header's
 * status, description and quotas, at Debug when status is 0 and at Error otherwise. GetPlanById,
 * GetAllPlan, AddPlan and UpdatePlan also fill a shared name-to-id cache that GetPlanIdByName
 * reads, so a name resolves only after one of those calls has returned it.
 */
using System;
using System.Collections.Generic;

using SEAPICommons.common;
using SEAPICommons.common.Entity;
using NMSAPIV2;
using NMSAPIV2.CampaignService;

namespace SEAPICommons.API.baidunms
{
    public class BaiduNmsPlanService : BaseService, IPlanService
    {
        /// <summary>
        /// Built once in the constructor and passed unchanged to every CampaignServiceClient call
        /// made by this instance.
        /// </summary>
        AuthHeader header = null;
        IAPIInfoService apiInfoService = null;

        #region member and initial
        /// <summary>
        /// Maps a lowercased, trimmed plan name to its campaign id; it stays null until the first
        /// method that records names runs, and the PlanMap setter can replace it wholesale.
        /// </summary>
        private Dictionary<string, long> _planMap = null;
        #endregion

        #region Constructor
        public BaiduNmsPlanService(SEAuthHeader seheader)
        {
            this.header = BuildNMSHeader(seheader);
            // Turns failure codes into messages and failure positions into indexes of the
            // submitted plan array.
            apiInfoService = new BaiduNmsAPIInfoService();
        }
        #endregion

        #region member method
        /// <summary>
        /// Copies user, password and token field by field; no other header fields are set.
        /// </summary>
        private AuthHeader BuildNMSHeader(SEAuthHeader seheader)
        {
            AuthHeader _header = new AuthHeader();

            _header.username = seheader.User;
            _header.password = seheader.Password;
            _header.token = seheader.Token;

            return _header;
        }

        /// <summary>
        /// BaiduNms计划名称和Id映射
        /// </summary>
        public Dictionary<string, long> PlanMap
        {
            get
            {
                return _planMap;
            }
            set
            {
                _planMap = value;
            }
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        public void ClearCache()
        {
            // Setting the map to null lets the next recording call create a fresh one; until then
            // GetPlanIdByName returns 0 for every name.
            _planMap = null;
        }

        /// <summary>
        /// 根据计划Id 获取计划类型
        /// </summary>
        /// <param name="id">计划Id</param>
        /// <returns>计划类型数组</returns>
        public SEPlan[] GetPlanById(long[] id)
        {
            SEPlan[] plan = new SEPlan[0];

            CampaignServiceClient csc = new CampaignServiceClient();
            CampaignType[] campaignType = null;
            // The ids are sent as given and the found campaigns come back through the ref array;
            // exceptions from the proxy are not caught here, unlike in GetAllPlan.
            ResHeader rHeader = csc.getCampaignByCampaignId(header, id, ref campaignType);

            string logString = "[Baidunms.GetPlanById] - " + "status=" + rHeader.status + ", desc=" + rHeader.desc + ", quota=" + rHeader.quota + ", rquota=" + rHeader.rquota;
            if (0 == rHeader.status)
            {
                log.Debug(logString);
            }
            else
            {
                log.Error(logString);
            }

            //记录Map关系
            if (_planMap == null)
            {
                _planMap = new Dictionary<string, long>();
            }
            if (campaignType != null)
            {
                foreach (CampaignType p in campaignType)
                {
                    // Keys are lowercased and trimmed, so " Shoes " and "shoes" share one entry;
                    // the first id seen for a key is kept, later ones are skipped, and ids of 0 or
                    // less are never stored.
                    if (!_planMap.ContainsKey(p.campaignName.ToLower().Trim()))
                    {
                        if (p.campaignId > 0)
                        {
                            _planMap.Add(p.campaignName.ToLower().Trim(), p.campaignId);
                        }
                    }
                }
            }

            // Returns null when the service sent no campaigns, otherwise one SEPlan per
            // CampaignType in the same order.
            return getSEPlan(campaignType);
        }

        /// <summary>
        /// 获取某个账户下的所有计划
        /// </summary>
        public SEPlan[] GetAllPlan()
        {
            CampaignServiceClient csc = new CampaignServiceClient();
            CampaignType[] campaignType = null;
            SEPlan[] plan = null;

            // Any exception is logged and swallowed, so callers get null both for a failed call
            // and for a response with no campaigns.
            try
            {
                ResHeader rHeader = csc.getCampaign(header, ref campaignType);

                string logString = "[Baidunms.GetAllPlan] - " + "status=" + rHeader.status + ", desc=" + rHeader.desc + ", quota=" + rHeader.quota + ", rquota=" + rHeader.rquota;
                if (0 == rHeader.status)
                {
                    log.Debug(logString);
                }
                else
                {
                    log.Error(logString);
                }

                // Converting first means the cache below reads PlanName and PlanId from SEPlan,
                // which hold the same values as campaignName and campaignId.
                plan = getSEPlan(campaignType);

                //记录Map关系
                if (_planMap == null)
                {
                    _planMap = new Dictionary<string, long>();
                }
                if (plan != null)
                {
                    foreach (SEPlan p in plan)
                    {
                        if (!_planMap.ContainsKey(p.PlanName.ToLower().Trim()))
                        {
                            if (p.PlanId > 0)
                            {
                                _planMap.Add(p.PlanName.ToLower().Trim(), p.PlanId);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                log.Error("BaiduNmsPlanService--GetAllPlan Exception:", exp);
            }

            return plan;
        }

        /// <summary>
        ///  获取某个账户下的所有计划ID
        /// </summary>
        public long[] GetAllPlanID()
        {
            CampaignServiceClient csc = new CampaignServiceClient();
            long[] campaignIds = null;
            // Returns ids only and leaves _planMap untouched; the array is null if the service
            // filled nothing.
            ResHeader rHeader = csc.getCampaignId(header, ref campaignIds);

            string logString = "[Baidunms.GetAllPlanID] - " + "status=" + rHeader.status + ", desc=" + rHeader.desc + ", quota=" + rHeader.quota + ", rquota=" + rHeader.rquota;
            if (0 == rHeader.status)
            {
                log.Debug(logString);
            }
            else
            {
                log.Error(logString);
            }

            return campaignIds;
        }

        /// <summary>
        /// 增加一个计划
        /// </summary>
        /// <param name="plan">计划类型范例</param>
        public OperResult AddPlan(SEPlan plan)
        {
            // Wraps the single plan in a one-element array so both overloads share one code path
            // and one result shape.
            SEPlan[] pl = new SEPlan[] { plan };
            return this.AddPlan(pl);
        }

        /// <summary>
        ///  增加计划（批量）
        /// </summary>
        /// <param name="plan">计划类型数组</param>
        /// <returns>返回操作结果及失败的计划列表</returns>
        public OperResult AddPlan(SEPlan[] sePlan)
        {
            OperResult opRes = new OperResult();

            CampaignServiceClient csc = new CampaignServiceClient();
            // A null sePlan gives a null request array.
            CampaignType[] campaignType = getCampaignType(sePlan);

            // Passed by ref so the service can replace the array with the created campaigns, whose
            // ids feed the id list, the cache and Ivalue below.
            ResHeader rHeader = csc.addCampaign(header, ref campaignType);

            string result = null;
            string failures = null;

            if (campaignType != null)
            {
                // Builds a comma-separated id list for the log; ids 11 and 12 give "11, 12".
                for (int i = 0; i < campaignType.Length; i++)
                {
                    if (!string.IsNullOrEmpty(result))
                        result += ", ";

                    result += campaignType[i].campaignId.ToString();
                }
            }

            if (rHeader.failures != null && rHeader.failures.Length > 0)
            {
                // Each failure appends "message(content)" to a "|"-joined string used for the log
                // and Message, and adds one OperFailure to the result.
                foreach (Failure f in rHeader.failures)
                {
                    if (!string.IsNullOrEmpty(failures))
                        failures += "|";

                    failures += f.message + "(" + f.content + ")";

                    OperFailure of = new OperFailure();
                    of.FailureCode = f.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    // GetFailurePosition maps the service's position to an index into sePlan; -1
                    // means no index, and the failure is then added without FailureObj.
                    int pos = apiInfoService.GetFailurePosition(f.position);
                    if (pos > -1)
                    {
                        of.FailureObj = sePlan[pos];
                    }
                    opRes.FailureCollection.Add(of);
                }
            }

            string logString = "[Baidunms.AddPlan] - " + "result={" + result + "}, status=" + rHeader.status + ", desc=" + rHeader.desc + ", quota=" + rHeader.quota + ", rquota=" + rHeader.rquota + ", failures=" + failures;
            if (0 == rHeader.status)
            {
                log.Debug(logString);
            }
            else
            {
                log.Error(logString);
            }

            //记录Map关系
            if (_planMap == null)
            {
                _planMap = new Dictionary<string, long>();
            }
            if (campaignType != null)
            {
                foreach (CampaignType p in campaignType)
                {
                    if (!_planMap.ContainsKey(p.campaignName.ToLower().Trim()))
                    {
                        if (p.campaignId > 0)
                        {
                            _planMap.Add(p.campaignName.ToLower().Trim(), p.campaignId);
                        }
                    }
                }
            }

            SEPlan[] plan = getSEPlan(campaignType);

            // The service status is cast straight into AGSTATUS, so both must use the same
            // numbers.
            opRes.Code = (AGSTATUS)rHeader.status;
            // Ivalue keeps OperResult's -1 default unless the first returned campaign has a
            // nonzero id; in a batch only that first id is exposed here, and the rest are in Obj.
            if (campaignType != null && campaignType.Length > 0 && campaignType[0].campaignId != 0)
            {
                opRes.Ivalue = campaignType[0].campaignId;
            }
            opRes.Rquota = rHeader.rquota;
            opRes.Message = failures;
            opRes.Obj = plan;

            return opRes;
        }

        /// <summary>
        /// 删除计划（批量）
        /// </summary>
        /// <param name="plan">返回操作结果及失败的计划列表</param>
        public OperResult DeletePlan(SEPlan[] plan)
        {
            OperResult opRes = new OperResult();

            return opRes;
        }

        /// <summary>
        /// 更新一个计划
        /// </summary>
        /// <param name="plan">更新计划范例</param>
        public OperResult UpdatePlan(SEPlan plan)
        {
            SEPlan[] pl = new SEPlan[] { plan };
            return this.UpdatePlan(pl);
        }

        /// <summary>
        /// 更新计划（批量）
        /// </summary>
        /// <param name="plan">更新计划数组</param>
        /// <returns>返回操作结果及失败的计划列表</returns>
        public OperResult UpdatePlan(SEPlan[] sePlan)
        {
            OperResult opRes = new OperResult();

            CampaignServiceClient csc = new CampaignServiceClient();
            updateCampaignRequest body = new updateCampaignRequest();

            // The update request carries only name, id and budget; dates, schedule and status are
            // not sent.
            body.campaignTypes = new CampaignType[sePlan.Length];
            for (int i = 0; i < sePlan.Length; i++)
            {
                body.campaignTypes[i] = new CampaignType();
                body.campaignTypes[i].campaignName = sePlan[i].PlanName;
                body.campaignTypes[i].campaignIdSpecified = true;
                body.campaignTypes[i].campaignId = sePlan[i].PlanId;
                // Budget is marked as sent only when it is above 0, so 0 or a negative value is
                // left out of the request.
                body.campaignTypes[i].budgetSpecified = sePlan[i].Budget > 0 ? true : false;
                body.campaignTypes[i].budget = (int)sePlan[i].Budget;
            }
            // After the call, body.campaignTypes holds what the service returned, and the cache
            // and Obj are built from that.
            ResHeader rHeader = csc.updateCampaign(header, ref body.campaignTypes);

            string failures = null;
            if (rHeader.failures != null && rHeader.failures.Length > 0)
            {
                foreach (Failure f in rHeader.failures)
                {
                    if (!string.IsNullOrEmpty(failures))
                        failures += "|";

                    failures += f.message + "(" + f.content + ")";

                    OperFailure of = new OperFailure();
                    of.FailureCode = f.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    int pos = apiInfoService.GetFailurePosition(f.position);
                    if (pos > -1)
                    {
                        of.FailureObj = sePlan[pos];
                    }
                    opRes.FailureCollection.Add(of);
                }
            }

            string logString = "[Baidunms.UpdatePlan] - " + "result={ --- }" + ", status=" + rHeader.status + ", desc=" + rHeader.desc + ", quota=" + rHeader.quota + ", rquota=" + rHeader.rquota + ", failures=" + failures;
            if (0 == rHeader.status)
            {
                log.Debug(logString);
            }
            else
            {
                log.Error(logString);
            }

            //记录Map关系
            if (_planMap == null)
            {
                _planMap = new Dictionary<string, long>();
            }
            // Uses the same cache rule as AddPlan, keyed on the names in the returned array.
            if (body.campaignTypes != null && body.campaignTypes.Length > 0)
            {
                foreach (CampaignType p in body.campaignTypes)
                {
                    if (!_planMap.ContainsKey(p.campaignName.ToLower().Trim()))
                    {
                        if (p.campaignId > 0)
                        {
                            _planMap.Add(p.campaignName.ToLower().Trim(), p.campaignId);
                        }
                    }
                }
            }

            // Obj carries the service's view of the updated campaigns; Ivalue is not set here and
            // stays -1.
            SEPlan[] plan = getSEPlan(body.campaignTypes);

            opRes.Obj = plan;
            opRes.Code = (AGSTATUS)rHeader.status;
            opRes.Rquota = rHeader.rquota;
            opRes.Message = failures;

            return opRes;

        }

        /// <summary>
        /// 根据计划名取计划Id
        /// </summary>
        /// <param name="planname">计划名</param>
        /// <returns>计划Id</returns>
        public long GetPlanIdByName(string planname)
        {
            long pid = 0;
            // Normalizes the name the same way as the cache keys, so lookups ignore case and
            // surrounding spaces; an unknown name or a null cache gives 0, which never equals an
            // id this class stores because only ids above 0 are added.
            if (_planMap != null && _planMap.ContainsKey(planname.ToLower().Trim()))
            {
                _planMap.TryGetValue(planname.ToLower().Trim(), out pid);

                return pid;
            }
            else
            {
                return 0;
            }
        }
        #endregion

        #region private method
        /// <summary>
        /// Copies field by field and converts schedules through getSchedule; a null array gives
        /// null and an empty one an empty array.
        /// </summary>
        private SEPlan[] getSEPlan(CampaignType[] planType)
        {
            if (planType == null)
                return null;

            SEPlan[] seplan = new SEPlan[planType.Length];
            for (int i = 0; i < planType.Length; i++)
            {
                seplan[i] = new SEPlan();

                seplan[i].Budget = planType[i].budget;
                seplan[i].PlanId = planType[i].campaignId;
                seplan[i].PlanName = planType[i].campaignName;
                seplan[i].EndDate = planType[i].endDate;
                seplan[i].Schedule = getSchedule(planType[i].schedule);
                seplan[i].StartDate = planType[i].startDate;
                seplan[i].Status = planType[i].status;
            }
            return seplan;
        }

        /// <summary>
        /// Copies start, end and weekday for each entry; null stays null.
        /// </summary>
        private Schedule[] getSchedule(ScheduleType[] scheduleType)
        {
            if (scheduleType == null)
                return null;

            Schedule[] schedule = new Schedule[scheduleType.Length];
            for (int i = 0; i < scheduleType.Length; i++)
            {
                schedule[i] = new Schedule();

                schedule[i].EndHour = scheduleType[i].endTime;
                schedule[i].StartHour = scheduleType[i].startTime;
                schedule[i].WeekDay = scheduleType[i].weekDay;
            }
            return schedule;
        }

        /// <summary>
        /// Reverse of getSEPlan, used to build the AddPlan request.
        /// </summary>
        private CampaignType[] getCampaignType(SEPlan[] sePlan)
        {
            if (sePlan == null)
                return null;

            CampaignType[] ctype = new CampaignType[sePlan.Length];
            for (int i = 0; i < sePlan.Length; i++)
            {
                ctype[i] = new CampaignType();

                ctype[i].budget = (int)sePlan[i].Budget;
                // The budget and status flags are always set, so a Budget of 0 or a default status
                // is still sent.
                ctype[i].budgetSpecified = true;
                ctype[i].campaignId = sePlan[i].PlanId;
                ctype[i].campaignName = sePlan[i].PlanName;
                ctype[i].endDate = sePlan[i].EndDate;
                ctype[i].schedule = getScheduleType(sePlan[i].Schedule);
                ctype[i].startDate = sePlan[i].StartDate;
                ctype[i].status = sePlan[i].Status;
                ctype[i].statusSpecified = true;
            }
            return ctype;
        }

        private ScheduleType[] getScheduleType(Schedule[] schedule)
        {
            if (schedule == null)
                return null;

            ScheduleType[] stype = new ScheduleType[schedule.Length];
            for (int i = 0; i < schedule.Length; i++)
            {
                stype[i] = new ScheduleType();

                // Each value is cast to int to fit the proxy's fields.
                stype[i].endTime = (int)schedule[i].EndHour;
                stype[i].startTime = (int)schedule[i].StartHour;
                stype[i].weekDay = (int)schedule[i].WeekDay;
            }
            return stype;
        }
        #endregion
    }
}
