/*
 * Wraps the campaign service of the Baidu SEM v3 API behind IPlanService, converting between the
 * shared SEPlan model and the service's CampaignType in both directions. Each public call builds a
 * fresh CampaignServiceClient and sends the AuthHeader assembled once in the constructor. It logs
 * the reply's status and quota at Debug when status is 0 and at Error otherwise, and maps per-item
 * failures back onto the caller's input array. Read, add and update calls also feed a name-to-id
 * cache in _planMap, which GetPlanIdByName consults without calling the service. Outgoing objects
 * come from buildPlanType2 or are built inline in UpdatePlan, and replies are converted through
 * transPlan and buildSEPlan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using log4net;
using com.baidu.api.sem.pro.v3.campaignV3;
namespace SEAPICommons.API.baiduV3
{
    class BaiduV3PlanService : BaseService, IPlanService
    {
        /// <summary>
        /// Built once from the caller's credentials and sent unchanged with every request; the
        /// local variable named header in UpdatePlan shadows it, which is why that method passes
        /// this.header.
        /// </summary>
        private AuthHeader header = null;
        /// <summary>
        /// Cache keyed by campaign name lower-cased and trimmed, valued by campaign id; null until
        /// the first read, add or update creates it, and entries are only ever added, so the first
        /// id seen for a name stays until ClearCache or the setter replaces the dictionary.
        /// </summary>
        private Dictionary<string, long> _planMap = null;
        /// <summary>
        /// Translates service error codes into messages, failure positions into input indexes, and
        /// status values between the two models.
        /// </summary>
        private IAPIInfoService apiInfoService = null;

        public BaiduV3PlanService(SEAPICommons.common.SEAuthHeader seheader)
        {
            header = buildBaiduHeader(seheader);
            apiInfoService = new BaiduV3APIInfoService();
        }

        /// <summary>
        /// Copies user, password and token into the service's header type; no other header field is
        /// set.
        /// </summary>
        private AuthHeader buildBaiduHeader(SEAuthHeader seheader)
        {
            AuthHeader header = new AuthHeader();
            header.username = seheader.User;
            header.password = seheader.Password;
            header.token = seheader.Token;
            return header;
        }

        /// <summary>
        /// Exposes the cache directly, so a caller can preload or share a map; setting null has the
        /// same effect as ClearCache.
        /// </summary>
        public Dictionary<string, long> PlanMap
        {
            get { return _planMap; }
            set { _planMap = value; }
        }

        /// <summary>
        /// After this, GetPlanIdByName returns 0 for every name until another fetch, add or update
        /// builds a new map.
        /// </summary>
        public void ClearCache()
        {
            _planMap = null;
        }

        public SEPlan[] GetPlanById(long[] planId)
        {
            // Start and end timestamps bracket the service call only when Debug logging is on.
            if (log.IsDebugEnabled)
                log.Debug("Plan--GetPlanById--Start--" + DateTime.Now.ToString());
            CampaignServiceClient campaignService = new CampaignServiceClient();
            CampaignType[] planTypes = null;
            // The ids go to the service as given; planTypes comes back through the out parameter
            // and may be null, which transPlan turns into a null result.
            ResHeader resHeader = campaignService.getCampaignByCampaignId(header, planId, out planTypes);
            if (log.IsDebugEnabled)
                log.Debug("Plan--GetPlanById--End--" + DateTime.Now.ToString());
            String msg = "[Baidu.GetPlanById] - status=" + resHeader.status +
                        ", desc=" + resHeader.desc +
                        ", quota=" + resHeader.quota +
                        ", rquota=" + resHeader.rquota;
            // Status 0 is logged at Debug and anything else at Error, but the method goes on to
            // cache and convert whatever came back either way.
            if (0 == resHeader.status)
                log.Debug(msg);
            else
                log.Error(msg);

            // Each campaign is cached under its normalised name, e.g. " Spring Sale " becomes
            // "spring sale"; names already present and ids of 0 or less are skipped.
            if (null == _planMap)
                _planMap = new Dictionary<string, long>();
            if (null != planTypes)
            {
                foreach (CampaignType planType in planTypes)
                {
                    if (!_planMap.ContainsKey(planType.campaignName.ToLower().Trim()) && planType.campaignId > 0)
                    {
                        _planMap.Add(planType.campaignName.ToLower().Trim(), planType.campaignId);
                    }
                }
            }

            // Conversion keeps the reply's order, one SEPlan per returned campaign.
            return transPlan(planTypes);
        }

        public SEPlan[] GetAllPlan()
        {
            log.Debug("Plan--GetAllPlan--Start--" + DateTime.Now.ToString());
            CampaignServiceClient campaignService = new CampaignServiceClient();
            CampaignType[] planTypes;
            ResHeader resHeader = campaignService.getAllCampaign(header, out planTypes);
            log.Debug("Plan--GetAllPlan--End--" + DateTime.Now.ToString());
            String msg = "[Baidu.GetAllPlan] - status=" + resHeader.status +
                        ", desc=" + resHeader.desc +
                        ", quota=" + resHeader.quota +
                        ", rquota=" + resHeader.rquota;
            if (0 == resHeader.status)
                log.Debug(msg);
            else
                log.Error(msg);

            // Unlike GetPlanById, the cache is filled from the converted SEPlan objects, which
            // carry the same id and name as the CampaignType they came from.
            SEPlan[] retPlans = transPlan(planTypes);
            if (null == _planMap)
                _planMap = new Dictionary<string, long>();
            if (null != retPlans)
            {
                foreach (SEPlan sePlan in retPlans)
                {
                    if (!_planMap.ContainsKey(sePlan.PlanName.ToLower().Trim()) && sePlan.PlanId > 0)
                    {
                        _planMap.Add(sePlan.PlanName.ToLower().Trim(), sePlan.PlanId);
                    }
                }
            }
            return retPlans;
        }

        public OperResult AddPlan(SEPlan plan)
        {
            // Wraps the single plan in a one-element array so both overloads share the batch path
            // and result handling.
            SEPlan[] plans = new SEPlan[1];
            plans[0] = plan;
            return AddPlan(plans);
        }

        public OperResult AddPlan(SEPlan[] plan)
        {
            if (log.IsDebugEnabled)
                log.Debug("Plan--AddPlan--Start--" + DateTime.Now.ToString());
            OperResult result = new OperResult();
            CampaignServiceClient campaignService = new CampaignServiceClient();
            String planids = "";
            String failureString = "";
            // Each SEPlan becomes a CampaignType with campaignIdSpecified false, so no id is sent
            // for the new campaigns.
            CampaignType[] planTypes = new CampaignType[plan.Length];
            for (int i = 0 ; i < planTypes.Length ; i++)
            {
                planTypes[i] = buildPlanType2(plan[i]);
            }
            // planTypes is passed by ref and replaced with the service's reply, so the loops below
            // read the ids in that reply rather than the ones sent.
            ResHeader Resheader = campaignService.addCampaign(header, ref planTypes);
            if (log.IsDebugEnabled)
                log.Debug("Plan--AddPlan--End--" + DateTime.Now.ToString());

            // Builds a comma-separated id list for the log, e.g. ids 11 and 12 give "11, 12".
            for (int i = 0 ; i < planTypes.Length ; i++)
            {
                if (!string.IsNullOrEmpty(planids)) planids += ", ";
                planids += planTypes[i].campaignId;
            }

            // Each failure is joined into failureString as message(content), separated by "|", and
            // also recorded as an OperFailure whose FailureObj is the caller's plan at the
            // reported position when GetFailurePosition returns 0 or more.
            if (null != Resheader.failures && Resheader.failures.Length > 0)
            {
                foreach (Failure f in Resheader.failures)
                {
                    if (!string.IsNullOrEmpty(failureString)) failureString += "|";
                    failureString += f.message + "(" + f.content + ")";
                    OperFailure fail = new OperFailure();
                    fail.FailureCode = f.code;
                    fail.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    int pos = apiInfoService.GetFailurePosition(f.position);
                    if (pos > -1)
                        fail.FailureObj = plan[pos];
                    result.FailureCollection.Add(fail);
                }
            }

            String msg = "[Baidu.AddPlan] - result={" + planids +
                        "}, status=" + Resheader.status +
                        ", desc=" + Resheader.desc +
                        ", quota=" + Resheader.quota +
                        ", rquota=" + Resheader.rquota +
                        ", failures=" + failureString;
            if (0 == Resheader.status)
                log.Debug(msg);
            else
                log.Error(msg);

            if (null == _planMap)
                _planMap = new Dictionary<string, long>();
            // Caching happens after the call so the keys pair names with the ids the service
            // returned.
            foreach (CampaignType planType in planTypes)
            {
                if (!_planMap.ContainsKey(planType.campaignName.ToLower().Trim()) && planType.campaignId > 0)
                {
                    _planMap.Add(planType.campaignName.ToLower().Trim(), planType.campaignId);
                }
            }
            SEPlan[] retPlans = transPlan(planTypes);
            // The numeric status is cast straight to AGSTATUS; Obj holds the converted reply and
            // Rquota the remaining quota.
            result.Code = (AGSTATUS)Resheader.status;
            if (planTypes[0].campaignId != 0) // for baidu adgroup to set the campaignId
                result.Ivalue = planTypes[0].campaignId;
            result.Rquota = Resheader.rquota;
            result.Message = failureString;
            result.Obj = retPlans;
            return result;
        }

        public OperResult DeletePlan(SEPlan[] plans)
        {
            if (log.IsDebugEnabled)
                log.Debug("Plan--DeletePlan--Start--" + DateTime.Now.ToString());
            OperResult result = new OperResult();
            // Only PlanId is read from each plan; names and other fields play no part in the
            // delete.
            long[] planIdArry = new long[plans.Length];
            for (int i = 0 ; i < plans.Length ; i++)
            {
                planIdArry[i] = plans[i].PlanId;
            }
            CampaignServiceClient campaignService = new CampaignServiceClient();
            int cnt = -1;
            // cnt receives the count reported by the service and is returned as result.Ivalue.
            ResHeader resHeader = campaignService.deleteCampaign(header, planIdArry, out cnt);
            if (log.IsDebugEnabled)
                log.Debug("Plan--DeletePlan--End--" + DateTime.Now.ToString());
            String failureString = "";
            // Failure handling matches AddPlan, with positions indexing into plans.
            if (null != resHeader.failures && resHeader.failures.Length > 0)
            {
                foreach (Failure f in resHeader.failures)
                {
                    if (!string.IsNullOrEmpty(failureString)) failureString += "|";
                    failureString += f.message + "(" + f.content + ")";
                    OperFailure fail = new OperFailure();
                    fail.FailureCode = f.code;
                    fail.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    int pos = apiInfoService.GetFailurePosition(f.position);
                    if (pos > -1)
                        fail.FailureObj = plans[pos];
                    result.FailureCollection.Add(fail);
                }
            }

            String msg = "[Baidu.DeletePlan] - result={" + cnt +
                         "}, status=" + resHeader.status +
                         ", desc=" + resHeader.desc +
                         ", quota=" + resHeader.quota +
                         ", rquota=" + resHeader.rquota +
                         ", failures=" + failureString;
            if (0 == resHeader.status)
                log.Debug(msg);
            else
                log.Error(msg);

            result.Rquota = resHeader.rquota;
            // Code reflects the overall status; individual failures are reported in
            // FailureCollection and Message.
            result.Code = (AGSTATUS)resHeader.status;
            result.Ivalue = cnt;
            result.Message = failureString;
            return result;
        }

        public OperResult UpdatePlan(SEPlan plan)
        {
            SEPlan[] plans = new SEPlan[1];
            plans[0] = plan;
            return UpdatePlan(plans);
        }

        public OperResult UpdatePlan(SEPlan[] plan)
        {
            if (log.IsDebugEnabled)
                log.Debug("Plan--UpdatePlan--Start--" + DateTime.Now.ToString());
            OperResult result = new OperResult();
            CampaignServiceClient CampaignService = new CampaignServiceClient();            
            String failureString = "";
            // The request is built field by field instead of through buildPlanType2, so only name,
            // pause, id, budget and the two negative word lists are sent.
            updateCampaignRequest req = new updateCampaignRequest();
            req.campaignTypes = new CampaignType[plan.Length];
            for (int i = 0 ; i < plan.Length ; i++)
            {
                req.campaignTypes[i] = new CampaignType();
                req.campaignTypes[i].campaignName = plan[i].PlanName;
                req.campaignTypes[i].pauseSpecified = (plan[i].PauseStatus == 1); //外围传入int值，用-1值默认当前值
                // pause is copied even when pauseSpecified is false; the Specified flag decides
                // whether it goes out in the request.
                req.campaignTypes[i].pause = plan[i].Pause;
                req.campaignTypes[i].campaignIdSpecified = true;
                req.campaignTypes[i].campaignId = plan[i].PlanId;
                // A budget of 0 or less, such as the -1 that buildSEPlan gives an unset budget,
                // leaves budgetSpecified false so no budget is sent.
                req.campaignTypes[i].budgetSpecified = plan[i].Budget > 0;
                req.campaignTypes[i].budget = plan[i].Budget;
                string[] nagativekeywords = plan[i].NegativeWords;
                string[] exactnagativekeywords = plan[i].ExactNegativeWords;
                // A null list passes through as null, while an empty non-null list is sent as the
                // single entry "$" instead of an empty array; the exact list below gets the same
                // treatment.
                if (nagativekeywords != null && nagativekeywords.Length == 0)
                    req.campaignTypes[i].negativeWords = new string[] { "$" };
                else
                    req.campaignTypes[i].negativeWords = nagativekeywords;
                if (exactnagativekeywords != null && exactnagativekeywords.Length == 0)
                    req.campaignTypes[i].exactNegativeWords = new string[] { "$" };
                else
                    req.campaignTypes[i].exactNegativeWords = exactnagativekeywords;
            }
            // this.header carries the credentials and the local header holds the response;
            // req.campaignTypes is passed by ref and replaced with the reply.
            ResHeader header = CampaignService.updateCampaign(this.header, ref req.campaignTypes);
            if (log.IsDebugEnabled)
                log.Debug("Plan--UpdatePlan--End--" + DateTime.Now.ToString());
            if (null != header.failures && header.failures.Length > 0)
            {
                foreach (Failure f in header.failures)
                {
                    if (!string.IsNullOrEmpty(failureString)) failureString += "|";
                    failureString += f.message + "(" + f.content + ")";
                    OperFailure fail = new OperFailure();
                    fail.FailureCode = f.code;
                    fail.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    int pos = apiInfoService.GetFailurePosition(f.position);
                    if (pos > -1)
                        fail.FailureObj = plan[pos];
                    result.FailureCollection.Add(fail);
                }
            }

            // The update reports no id list, so the result part of the log is a fixed placeholder.
            String msg = "[Baidu.UpdatePlan] - result={ " + "---" + " }" +
                         ", status=" + header.status +
                         ", desc=" + header.desc +
                         ", quota=" + header.quota +
                         ", rquota=" + header.rquota +
                         ", failures=" + failureString;
            if (0 == header.status)
                log.Debug(msg);
            else
                log.Error(msg);

            // The cache is filled from the reply, so a renamed plan gains an entry under its new
            // name while any entry under the old name stays.
            if (null == _planMap)
                _planMap = new Dictionary<string, long>();
            if (null != req.campaignTypes && req.campaignTypes.Length > 0)
            {
                foreach (CampaignType planType in req.campaignTypes)
                {
                    if (!_planMap.ContainsKey(planType.campaignName.ToLower().Trim()) && planType.campaignId > 0)
                    {
                        _planMap.Add(planType.campaignName.ToLower().Trim(), planType.campaignId);
                    }
                }
            }
            SEPlan[] retPlans = transPlan(req.campaignTypes);
            result.Obj = retPlans;
            result.Code = (AGSTATUS)header.status;
            result.Rquota = header.rquota;
            result.Svalue = String.Empty;
            result.Message = failureString;
            return result;
        }

        /// <summary>
        /// Answers from the cache only; 0 means the map is null or has no entry for the
        /// lower-cased, trimmed name.
        /// </summary>
        public long GetPlanIdByName(string planname)
        {
            long planId = 0;
            if (null == _planMap)
                return 0;
            if (_planMap.ContainsKey(planname.ToLower().Trim()))
            {
                _planMap.TryGetValue(planname.ToLower().Trim(), out planId);
                return planId;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Keeps length and order, so index i of the result matches index i of the input; a null
        /// array gives null and a null element gives a null SEPlan.
        /// </summary>
        private SEPlan[] transPlan(CampaignType[] planType)
        {
            if (null == planType) return null;
            SEPlan[] plans = new SEPlan[planType.Length];
            for (int i = 0; i < planType.Length; i++) 
            {
                plans[i] = buildSEPlan(planType[i]);
            }

            return plans;
        }

        private SEPlan buildSEPlan(CampaignType planType2)
        {
            if (null == planType2) return null;
            SEPlan sePlan = new SEPlan();
            sePlan.PlanId = planType2.campaignId;
            sePlan.PlanName = planType2.campaignName;
            // Budgets of 0 or less become -1, e.g. 0 gives -1 and 150.0 gives 150.
            sePlan.Budget = planType2.budget > 0 ? (float)planType2.budget : -1;
            // Region codes are converted from the v2 form to v1 by CLFuncation; buildPlanType2
            // does the reverse.
            sePlan.RegionTarget = CLFuncation.RegionV2ToV1(planType2.regionTarget);
            sePlan.Pause = planType2.pause;
            sePlan.Schedule = buildSchedules(planType2.schedule);
            sePlan.OfflineTime = buildOfflineTimes(planType2.budgetOfflineTime);
            // The service status is mapped to the shared status by apiInfoService, and GetSEStatus
            // maps it back on the way out.
            sePlan.Status = apiInfoService.GetAGStatus(planType2.status);
            sePlan.NegativeWords = planType2.negativeWords;
            sePlan.ExactNegativeWords = planType2.exactNegativeWords;
            sePlan.ExcludeIp = planType2.excludeIp;
            sePlan.ShowProb = planType2.showProb;
            sePlan.PriceRatio = (float)planType2.priceRatio;
            sePlan.Device = planType2.device;
            return sePlan;
        }

        private CampaignType buildPlanType2(SEPlan seplan)
        {
            if (null == seplan) return null;
            CampaignType planType2 = new CampaignType();
            planType2.campaignName = seplan.PlanName;
            planType2.regionTarget = CLFuncation.RegionV1ToV2(seplan.RegionTarget);
            planType2.budget = seplan.Budget;
            // These flags decide what is sent: the budget only when positive, the id never, and
            // pause always.
            planType2.budgetSpecified = (seplan.Budget > 0);
            planType2.pause = seplan.Pause;
            planType2.pauseSpecified = true;
            planType2.campaignId = seplan.PlanId;
            planType2.campaignIdSpecified = false;
            planType2.priceRatio = seplan.PriceRatio;
            planType2.device = seplan.Device;
            planType2.excludeIp = seplan.ExcludeIp;
            planType2.showProb = seplan.ShowProb;
            planType2.schedule = buildScheduleTypes(seplan.Schedule);
            planType2.budgetOfflineTime = buildOfflineTimeTypes(seplan.OfflineTime);
            planType2.status = apiInfoService.GetSEStatus(seplan.Status);
            planType2.negativeWords = seplan.NegativeWords;
            planType2.exactNegativeWords = seplan.ExactNegativeWords;
            return planType2;
        }

        /// <summary>
        /// This and the three converters below copy field for field and keep order; null gives null
        /// and an empty array gives an empty one.
        /// </summary>
        private ScheduleType[] buildScheduleTypes(SEAPICommons.common.Schedule[] schedules)
        {
            if (null == schedules) return null;
            List<ScheduleType> scheduleTypes = new List<ScheduleType>();
            foreach (SEAPICommons.common.Schedule schedule in schedules)
            {
                ScheduleType scheduleType = new ScheduleType();
                scheduleType.weekDay = schedule.WeekDay;
                scheduleType.startHour = schedule.StartHour;
                scheduleType.endHour = schedule.EndHour;
                scheduleTypes.Add(scheduleType);
            }
            return scheduleTypes.ToArray();
        }

        private SEAPICommons.common.Schedule[] buildSchedules(ScheduleType[] scheduleTypes)
        {
            if (null == scheduleTypes) return null;
            List<SEAPICommons.common.Schedule> schedules = new List<SEAPICommons.common.Schedule>();
            foreach (ScheduleType scheduleType in scheduleTypes)
            {
                SEAPICommons.common.Schedule schedule = new SEAPICommons.common.Schedule();
                schedule.WeekDay = scheduleType.weekDay;
                schedule.StartHour = scheduleType.startHour;
                schedule.EndHour = scheduleType.endHour;
                schedules.Add(schedule);
            }
            return schedules.ToArray();
        }

        private OfflineTime[] buildOfflineTimes(OfflineTimeType[] offlineTimeTypes)
        {
            if (null == offlineTimeTypes) return null;
            List<OfflineTime> offlineTimes = new List<OfflineTime>();
            foreach (OfflineTimeType offlineTimeType in offlineTimeTypes)
            {
                OfflineTime offlineTime = new OfflineTime();
                offlineTime.Flag = offlineTimeType.flag;
                offlineTime.Time = offlineTimeType.time;
                offlineTimes.Add(offlineTime);
            }
            return offlineTimes.ToArray();
        }

        private OfflineTimeType[] buildOfflineTimeTypes(OfflineTime[] offlineTimes)
        {
            if (null == offlineTimes) return null;
            List<OfflineTimeType> offlineTimeTypes = new List<OfflineTimeType>();
            foreach (OfflineTime offlineTime in offlineTimes)
            {
                OfflineTimeType offlineTimeType = new OfflineTimeType();
                offlineTimeType.flag = offlineTime.Flag;
                offlineTimeType.time = offlineTime.Time;
                offlineTimeTypes.Add(offlineTimeType);
            }
            return offlineTimeTypes.ToArray();
        }
    }
}
