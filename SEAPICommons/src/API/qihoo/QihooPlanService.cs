/*
 * Creates, reads, updates and deletes plans (campaigns in the API paths) through a remote HTTP API
 * that replies in XML. Each remote call builds a parameter dictionary and sends it through
 * HTTPBase with system parameters derived from the stored SEAuthHeader. It treats result code
 * 10000 as success and reads the reply with XmlDocument. The batch add, update and delete run the
 * single-plan versions one after another and fold their outcomes into SUCESS, PARTIAL_FAIL or
 * FAIL. A name-to-id cache is filled as plans are read or added, pruned on delete and emptied by
 * ClearCache, and GetPlanIdByName answers only from it.
 */
using SEAPICommons.common;
using System.Xml;
using System.Collections.Generic;
using System;
using System.Linq;
using SEAPICommons.common.Entity;
namespace SEAPICommons.API.qihoo
{
    public class QihooPlanService : BaseService, IPlanService
    {
        /// <summary>
        /// Maps a plan name, lower-cased and trimmed, to its plan id. It stays null until
        /// RefreshPlanMap first runs, or again after ClearCache. A map assigned through PlanMap
        /// must use the same key form, or GetPlanIdByName will not find its entries.
        /// </summary>
        private Dictionary<string, long> _planMap = null;
        public Dictionary<string, long> PlanMap
        {
            get { return _planMap; } 
            set { _planMap = value; }
        }

        private IAPIInfoService apiInfoService = null;
        private SEAuthHeader _seheader = null;
        /// <summary>
        /// Each parse method assigns a new XmlDocument here, so the field only holds the last
        /// response parsed.
        /// </summary>
        private XmlDocument xmlDoc = null;
        public QihooPlanService(SEAuthHeader seheader)
        {
            _seheader = seheader;
            apiInfoService = new QihooAPIInfoService();
        }

        /// <summary>
        /// Only drops the cached names; the map is rebuilt lazily as plans are read or added again.
        /// </summary>
        public void ClearCache()
        {
            _planMap = null;
        }

        #region Get
        /// <summary>
        /// Issues one request per id. Ids whose request or parsing fails are dropped, so the result
        /// can be shorter than the input without saying which ids are missing. A null array yields
        /// null rather than an empty array.
        /// </summary>
        public SEPlan[] GetPlanById(long[] planIds)
        {
            if (planIds == null) return null;

            List<SEPlan> plans = new List<SEPlan>();
            SEPlan plan = null;
            foreach (long planId in planIds)
            {
                plan = GetPlanById(planId);
                if (plan != null)
                {
                    plans.Add(plan);
                }
            }
            return plans.ToArray();
        }

        /// <summary>
        /// Works in two stages: one request for the id list, then one request per id. Returns null
        /// if the list request fails or its reply cannot be parsed. As a side effect, every plan
        /// read is registered in the name map.
        /// </summary>
        public SEPlan[] GetAllPlan()
        {
            SEPlan[] plans = null;
            List<long> planlist = GetAllPlanID();
            if (planlist != null)
            {
                plans = GetPlanById(planlist.ToArray());
            }
            return plans;
        }

        /// <summary>
        /// Returns FAIL with a looked-up message when the result code is not 10000. Returns SUCESS,
        /// with the new id written back into the plan, when an id above zero is parsed. Returns
        /// null when the code is 10000 but no id could be read.
        /// </summary>
        public OperResult AddPlan(SEPlan plan)
        {
            log.Debug("Plan--AddPlan--Start--" + DateTime.Now.ToString()); 
            OperResult result = null;
            string actionFormat = host_qihoo + "/campaign/add";
            // Only the fields the plan actually sets are sent; GetQueryParams decides what counts
            // as set.
            Dictionary<string, string> queryParams = GetQueryParams(plan);
            HTTPBase httpReq = new HTTPBase();
            httpReq.SystemParams = GetSystemParams_Qihoo(_seheader);
            string response = httpReq.Post(actionFormat, queryParams);
            log.Debug("Plan--AddPlan--End--" + DateTime.Now.ToString()); 
            log.Debug(response);

            string strLog = "[Qihoo.AddPlan] - resultCode=" + httpReq.ResultCode
                 + ", quotaCost=" + httpReq.QuotaCost + ", quotaRemain=" + httpReq.QuotaRemain;
            if (10000 == httpReq.ResultCode)
            {
                log.Debug(strLog);
                // TransResponseToID returns 0 for a malformed reply or when the first child is not
                // an id node, and that leaves result null.
                long planId = TransResponseToID(response, "campaign_add_response");
                if (planId > 0)
                {
                    // PlanName must not be null here, because RefreshPlanMap lower-cases it. If
                    // the name is already mapped, the old id is kept.
                    RefreshPlanMap(plan.PlanName, planId);
                    plan.PlanId = planId;
                    result = new OperResult();
                    result.Code = AGSTATUS.SUCESS;
                    result.Obj = plan;
                }
            }
            else
            {
                log.Error(strLog + ",details=" + response);
                result = new OperResult();
                result.Code = AGSTATUS.FAIL;
                // The message comes from the lookup keyed by the numeric result code as a string.
                result.Message = apiInfoService.GetErrorMessge(httpReq.ResultCode.ToString());
                result.Obj = plan;
            }
            return result;
        }

        /// <summary>
        /// Adds the plans one after another, each in its own request, and folds the single results
        /// together. All succeeding gives SUCESS, none gives FAIL, and a mix gives PARTIAL_FAIL
        /// with both lists. For example, three plans with two successes and one failure give
        /// PARTIAL_FAIL, with two plans in Obj and one entry in FailureCollection. A null single
        /// result counts in neither list, so one plan whose reply had no readable id gives FAIL
        /// with an empty collection. An empty array gives SUCESS with an empty array. plans must
        /// not be null.
        /// </summary>
        public OperResult AddPlan(SEPlan[] plans)
        {
            OperResult result = null;
            OperResult batchResult = new OperResult();
            List<SEPlan> successList = new List<SEPlan>();
            OperFailureCollection failures = new OperFailureCollection();
            foreach (SEPlan plan in plans)
            {
                result = AddPlan(plan);

                SEPlan failurePlan = null;
                if (result != null)
                {
                    // failurePlan holds the plan echoed back in Obj on both branches, so the
                    // success list gets the plan carrying its new PlanId.
                    failurePlan = result.Obj as SEPlan;
                    if (result.Code == AGSTATUS.SUCESS)
                    {
                        successList.Add(failurePlan);
                    }
                    else
                    {
                        OperFailure failure = new OperFailure();
                        failure.FailureMessage = result.Message;
                        failure.FailureObj = failurePlan;
                        failures.Add(failure);
                    }
                }                
            }

            if (successList.Count == plans.Count())
            {
                batchResult.Code = AGSTATUS.SUCESS;
                batchResult.Obj = successList.ToArray();
            }
            else
            {
                if (successList.Count == 0)
                {
                    batchResult.Code = AGSTATUS.FAIL;
                    batchResult.FailureCollection = failures;
                }
                else
                {
                    batchResult.Code = AGSTATUS.PARTIAL_FAIL;
                    batchResult.FailureCollection = failures;
                    batchResult.Obj = successList.ToArray();
                }
            }
            return batchResult;
        }

        /// <summary>
        /// Succeeds only when the reply reports exactly one affected record. A reply of 0, or one
        /// that cannot be parsed, leaves result null, and the batch caller then counts it in
        /// neither list.
        /// </summary>
        private OperResult DeletePlan(SEPlan plan)
        {
            log.Debug("Plan--DeletePlan--Start--" + DateTime.Now.ToString()); 
            OperResult result = null;
            string actionFormat = host_qihoo + "/campaign/deleteById";
            Dictionary<string, string> queryParams = new Dictionary<string, string>();
            queryParams.Add("format", "xml");
            queryParams.Add("id", plan.PlanId.ToString());
            HTTPBase httpReq = new HTTPBase();
            httpReq.SystemParams = GetSystemParams_Qihoo(_seheader);
            string response = httpReq.Post(actionFormat, queryParams);
            log.Debug("Plan--DeletePlan--End--" + DateTime.Now.ToString()); 
            string strLog = "[Qihoo.DeletePlan] - resultCode=" + httpReq.ResultCode
                 + ", quotaCost=" + httpReq.QuotaCost + ", quotaRemain=" + httpReq.QuotaRemain;
            if (10000 == httpReq.ResultCode)
            {
                log.Debug(strLog);
                int affectRows = TransResponseToDeleteRecords(response);
                if (affectRows == 1)
                {
                    if (_planMap != null)
                    {
                        // ToList collects the keys before any removal, because removing entries
                        // from the dictionary while its query is still enumerating it would throw
                        // InvalidOperationException. Every name mapped to this id is removed, not
                        // only the plan's current name.
                        foreach (string key in _planMap.Where(p => p.Value == plan.PlanId).Select(p => p.Key).ToList())
                        {
                            _planMap.Remove(key);
                        }
                    }
                    result = new OperResult();
                    result.Code = AGSTATUS.SUCESS;
                    result.Obj = plan;
                }
            }
            else
            {
                log.Error(strLog);
                result = new OperResult();
                result.Code = AGSTATUS.FAIL;
                result.Message = apiInfoService.GetErrorMessge(httpReq.ResultCode.ToString());
                result.Obj = plan;
            }
            return result;
        }

        /// <summary>
        /// Sends the same optional fields as AddPlan plus the id. The call counts as a success only
        /// when the reply echoes that same id. A changed name is added to the map, but any entry
        /// under the previous name stays in place.
        /// </summary>
        public OperResult UpdatePlan(SEPlan plan)
        {
            log.Debug("Plan--UpdatePlan--Start--" + DateTime.Now.ToString()); 
            OperResult result = null;
            string actionFormat = host_qihoo + "/campaign/update";
            Dictionary<string, string> queryParams = GetQueryParams(plan);
            // GetQueryParams never adds an id key, so this Add cannot hit a duplicate key.
            queryParams.Add("id", plan.PlanId.ToString());
            HTTPBase httpReq = new HTTPBase();
            httpReq.SystemParams = GetSystemParams_Qihoo(_seheader);
            string response = httpReq.Post(actionFormat, queryParams);
            log.Debug("Plan--UpdatePlan--End--" + DateTime.Now.ToString());
            string strLog = "[Qihoo.UpdatePlan] - resultCode=" + httpReq.ResultCode
                 + ", quotaCost=" + httpReq.QuotaCost + ", quotaRemain=" + httpReq.QuotaRemain;

            if (10000 == httpReq.ResultCode)
            {
                log.Debug(strLog);
                long tplanId = TransResponseToID(response, "campaign_update_response");
                // A reply that names another id, or no id, leaves result null.
                if (tplanId > 0 && plan.PlanId == tplanId)
                {
                    if (!string.IsNullOrEmpty(plan.PlanName))
                    {
                        RefreshPlanMap(plan.PlanName, tplanId);
                    }
                    result = new OperResult();
                    result.Code = AGSTATUS.SUCESS;
                    result.Obj = plan;
                }
            }
            else
            {
                log.Error(strLog);
                result = new OperResult();
                result.Code = AGSTATUS.FAIL;
                result.Message = apiInfoService.GetErrorMessge(httpReq.ResultCode.ToString());
                result.Obj = plan;
            }
            return result;
        }

        /// <summary>
        /// Uses the same aggregation as the batch AddPlan: SUCESS, FAIL or PARTIAL_FAIL depending
        /// on how many single updates succeeded. Null single results count in neither list.
        /// </summary>
        public OperResult UpdatePlan(SEPlan[] plans)
        {
            OperResult result = null;
            OperResult batchResult = new OperResult();
            List<SEPlan> successList = new List<SEPlan>();
            OperFailureCollection failures = new OperFailureCollection();
            foreach (SEPlan plan in plans)
            {
                result = UpdatePlan(plan);

                SEPlan failurePlan = null;
                if (result != null)
                {
                    failurePlan = result.Obj as SEPlan;
                    if (result.Code == AGSTATUS.SUCESS)
                    {
                        successList.Add(failurePlan);
                    }
                    else
                    {
                        OperFailure failure = new OperFailure();
                        failure.FailureMessage = result.Message;
                        failure.FailureObj = failurePlan;
                        failures.Add(failure);
                    }
                }
            }

            if (successList.Count == plans.Count())
            {
                batchResult.Code = AGSTATUS.SUCESS;
                batchResult.Obj = successList.ToArray();
            }
            else
            {
                if (successList.Count == 0)
                {
                    batchResult.Code = AGSTATUS.FAIL;
                    batchResult.FailureCollection = failures;
                }
                else
                {
                    batchResult.Code = AGSTATUS.PARTIAL_FAIL;
                    batchResult.FailureCollection = failures;
                    batchResult.Obj = successList.ToArray();
                }
            }
            return batchResult;
        }
        #endregion

        #region Get Methods


        /// <summary>
        /// The single-plan DeletePlan is private, so callers outside the class delete through this
        /// batch method. It follows the same SUCESS, FAIL or PARTIAL_FAIL folding as the other
        /// batches.
        /// </summary>
        public OperResult DeletePlan(SEPlan[] plans)
        {
            OperResult result = null;
            OperResult batchResult = new OperResult();
            List<SEPlan> successList = new List<SEPlan>();
            OperFailureCollection failures = new OperFailureCollection();
            foreach (SEPlan plan in plans)
            {
                result = DeletePlan(plan);

                SEPlan failurePlan = null;
                if (result != null)
                {
                    failurePlan = result.Obj as SEPlan;
                    if (result.Code == AGSTATUS.SUCESS)
                    {
                        successList.Add(failurePlan);
                    }
                    else
                    {
                        OperFailure failure = new OperFailure();
                        failure.FailureMessage = result.Message;
                        failure.FailureObj = failurePlan;
                        failures.Add(failure);
                    }
                }
            }

            if (successList.Count == plans.Count())
            {
                batchResult.Code = AGSTATUS.SUCESS;
                batchResult.Obj = successList.ToArray();
            }
            else
            {
                if (successList.Count == 0)
                {
                    batchResult.Code = AGSTATUS.FAIL;
                    batchResult.FailureCollection = failures;
                }
                else
                {
                    batchResult.Code = AGSTATUS.PARTIAL_FAIL;
                    batchResult.FailureCollection = failures;
                    batchResult.Obj = successList.ToArray();
                }
            }
            return batchResult;
        }

        #endregion

        /// <summary>
        /// Answers only from the cached map and makes no remote call. It returns 0 until
        /// GetAllPlan, GetPlanById or AddPlan has registered the name. The name is lower-cased and
        /// trimmed like the keys, so " My Plan" finds "my plan". A null name throws.
        /// </summary>
        public long GetPlanIdByName(string planname)
        {
            long id = 0;
            if (_planMap != null && _planMap.ContainsKey(planname.ToLower().Trim()))
            {
                _planMap.TryGetValue(planname.ToLower().Trim(), out id);
                return id;
            }
            return 0;
        }

        #region Private methods

        #region Get
        /// <summary>
        /// Makes one GET to the getInfoById endpoint. Returns null when the result code is not
        /// 10000 or when the reply cannot be turned into a plan.
        /// </summary>
        private SEPlan GetPlanById(long planId)
        {
            string actionFormat = host_qihoo + "/campaign/getInfoById";
            Dictionary<string, string> queryParams = new Dictionary<string, string>();
            queryParams.Add("format", "xml");
            queryParams.Add("id", planId.ToString());
            HTTPBase httpReq = new HTTPBase();
            httpReq.SystemParams = GetSystemParams_Qihoo(_seheader);
            string response = httpReq.Get(actionFormat, queryParams);
            string strLog = "[Qihoo.GetPlanById] - resultCode=" + httpReq.ResultCode
                 + ", quotaCost=" + httpReq.QuotaCost + ", quotaRemain=" + httpReq.QuotaRemain;
            if (10000 == httpReq.ResultCode)
            {
                log.Debug(strLog);
                SEPlan plan = TransResponseToPlanByID(response);
                return plan;
            }
            else
            {
                log.Error(strLog); 
                return null;
            }
        }

        /// <summary>
        /// Walks the children of campaign_getInfoById_response, matching element names
        /// case-insensitively and ignoring names it does not know. Numbers and dates that fail to
        /// parse become 0 or DateTime.MinValue, because TryParse writes the default to its out
        /// argument on failure. Absent elements leave the SEPlan defaults. Any exception, from
        /// malformed XML to bad schedule JSON, is logged and results in null.
        /// </summary>
        private SEPlan TransResponseToPlanByID(string response)
        {
            string node_name = null;
            long li_planId = 0;
            double ld_planBudget = 0;
            DateTime date_strarTime = DateTime.MinValue;
            DateTime date_endTime = DateTime.MinValue;
            SEPlan plan = null;

            xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.LoadXml(response);

                XmlNode root = xmlDoc.SelectSingleNode("campaign_getInfoById_response");
                // A reply without this root falls through to null without anything being logged.
                if (root != null)
                {
                    XmlNodeList xnList = root.ChildNodes;
                    if (xnList != null)
                    {
                        plan = new SEPlan();

                        foreach (XmlNode xn in xnList)
                        {
                            node_name = xn.Name.ToLower();

                            switch (node_name)
                            {
                                case "id":
                                    long.TryParse(xn.InnerText, out li_planId);
                                    plan.PlanId = li_planId;
                                    break;
                                case "name":
                                    plan.PlanName = xn.InnerText;
                                    break;
                                case "budget":
                                    double.TryParse(xn.InnerText, out ld_planBudget);
                                    plan.Budget = ld_planBudget;
                                    break;
                                case "status":
                                    // Only the exact lower-case text pause marks the plan as
                                    // paused; any other status reads as not paused.
                                    plan.Pause = xn.InnerText == "pause" ? true : false;
                                    break;
                                case "startdate":
                                    // DateTime.TryParse uses the current culture, so the reply's
                                    // date text must be readable under that culture.
                                    DateTime.TryParse(xn.InnerText, out date_strarTime);
                                    plan.StartDate = date_strarTime;
                                    break;
                                case "enddate":
                                    DateTime.TryParse(xn.InnerText, out date_endTime);
                                    plan.EndDate = date_endTime;
                                    break;
                                case "region":
                                    plan.RegionTarget = TransResponseToRegionTarget(xn.InnerText);
                                    break;
                                case "schedule":
                                    plan.Schedule = TransResponseToSchedule(xn.InnerText);
                                    break;
                            }
                        }

                        // Registers the name read from the reply so GetPlanIdByName can find it.
                        // An exception thrown here is caught below like any parse error.
                        RefreshPlanMap(plan.PlanName, plan.PlanId);

                        return plan;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("TransResponseToPlanByID() ", e);
            }
            return null;
        }

        /// <summary>
        /// Each hourly flag equal to 1 becomes its own Schedule, with StartHour equal to EndHour.
        /// Runs of hours are not merged, and other values are skipped. For the sample above, week 1
        /// yields 24 entries and week 2 yields 11 + 9 = 20, so 44 in all. Returns null when no flag
        /// is 1. Throws, and the caller's catch handles it, if the text is not a JSON array of
        /// objects with week and hour.
        /// </summary>
        private static Schedule[] TransResponseToSchedule(string responseSchedule)
        {
            //[{"week":1,"hour":[1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1]},
            //{"week":2,"hour":[1,1,1,1,1,1,1,1,1,1,1,0,0,0,0,1,1,1,1,1,1,1,1,1]}]
            if (string.IsNullOrEmpty(responseSchedule)) return null;

            Schedule[] schedules = null;
            List<Schedule> ListSchedule = new List<Schedule>();
            Newtonsoft.Json.Linq.JArray jSchedules = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(responseSchedule);
            Schedule schedule = null;
            Newtonsoft.Json.Linq.JArray jHours = null;
            int value = -1;
            for (int i = 0; i < jSchedules.Count; i++)
            {
                jHours = (Newtonsoft.Json.Linq.JArray)jSchedules[i]["hour"];
                for (int j = 0; j < jHours.Count; j++)
                {
                    // The cast throws if a flag is not numeric.
                    value = (int)jHours[j];
                    if (value == 1)
                    {
                        schedule = new Schedule();
                        schedule.WeekDay = (int)jSchedules[i]["week"];
                        schedule.StartHour = j;
                        schedule.EndHour = j;
                        ListSchedule.Add(schedule);
                    }
                }
            }
            if (ListSchedule.Count > 0)
            {
                schedules = ListSchedule.ToArray();
            }
            return schedules;
        }

        /// <summary>
        /// Strips the outer brackets and splits on commas without parsing, so "[0,110000,120000]"
        /// becomes the strings "0", "110000" and "120000". Spaces after commas stay in the values,
        /// and "[]" gives a single empty string.
        /// </summary>
        private string[] TransResponseToRegionTarget(string responseRegionTarget)
        {
            //region: [0,110000,120000]
            if (string.IsNullOrEmpty(responseRegionTarget)) return null;

            responseRegionTarget = responseRegionTarget.TrimStart('[');
            responseRegionTarget = responseRegionTarget.TrimEnd(']');
            string[] regionTarget = responseRegionTarget.Split(',');

            return regionTarget;

        }

        #endregion

        /// <summary>
        /// GETs the account's plan id list. Returns null when the result code is not 10000 or when
        /// parsing fails. The error-message lookup runs even on success, only to fill the log line.
        /// </summary>
        private List<long> GetAllPlanID()
        {
            log.Debug("Plan--GetAllPlanID--Start--" + DateTime.Now.ToString()); 
            string actionFormat = host_qihoo + "/account/getCampaignIdList";
            Dictionary<string, string> queryParams = new Dictionary<string, string>();
            queryParams.Add("format", "xml");
            HTTPBase httpReq = new HTTPBase();
            httpReq.SystemParams = GetSystemParams_Qihoo(_seheader);
            string response = httpReq.Get(actionFormat, queryParams);
            log.Debug("Plan--GetAllPlanID--End--" + DateTime.Now.ToString()); 
            string strLog = "[Qihoo.GetAllPlanID] - resultCode=" + httpReq.ResultCode
                 + " - resultMsg=" + apiInfoService.GetErrorMessge(httpReq.ResultCode.ToString())
                 + ", quotaCost=" + httpReq.QuotaCost + ", quotaRemain=" + httpReq.QuotaRemain;
            if (10000 == httpReq.ResultCode)
            {
                log.Debug(strLog);
                List<long> plans = TransResponseToIdList(response);
                return plans;
            }
            else
            {
                log.Error(strLog);  
                return null;
            }
        }

        /// <summary>
        /// Reads every child of the first element under account_getCampaignIdList_response as one
        /// id. An entry that does not parse is added as 0, because TryParse resets the shared
        /// variable. A missing root throws NullReferenceException, which is logged, and the method
        /// returns null.
        /// </summary>
        private List<long> TransResponseToIdList(string response)
        {
            long tplanId = 0;
            List<long> planList = new List<long>();

            xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.LoadXml(response);

                XmlNode root = xmlDoc.SelectSingleNode("account_getCampaignIdList_response");
                XmlNode parentNode = root.FirstChild;
                foreach (XmlNode node in parentNode.ChildNodes)
                {
                    long.TryParse(node.InnerText.ToString(), out tplanId);
                    planList.Add(tplanId);
                }
                return planList;
            }
            catch (Exception e)
            {
                log.Error("TransResponseToIdList()", e);
            }
            return null;
        }

        /// <summary>
        /// Looks only at the first child of the element named by path, and returns its value when
        /// that child is named id in any letter case. Returns 0 when the child has another name,
        /// the value does not parse, or the XML or root is missing. Callers therefore treat
        /// anything not above zero as failure.
        /// </summary>
        private long TransResponseToID(string response, string path)
        {
            long id = 0;
            xmlDoc = new XmlDocument();
            try
            {

                xmlDoc.LoadXml(response);

                XmlNode root = xmlDoc.SelectSingleNode(path);
                XmlNode parentNode = root.FirstChild;
                if (parentNode.Name.ToLower() == "id")
                {
                    long.TryParse(parentNode.InnerText.ToString(), out id);
                    return id;
                }

            }
            catch (Exception e)
            {
                log.Error("TransResponseToID()", e);
            }
            return 0;
        }

        /// <summary>
        /// Follows the same pattern as TransResponseToID for the delete reply: the first child must
        /// be affectedRecords in any letter case, and every other outcome yields 0.
        /// </summary>
        private int TransResponseToDeleteRecords(string response)
        {
            int affectRows = 0;
            xmlDoc = new XmlDocument();
            try
            {

                xmlDoc.LoadXml(response);

                XmlNode root = xmlDoc.SelectSingleNode("campaign_deleteById_response");
                XmlNode parentNode = root.FirstChild;
                if (parentNode.Name.ToLower() == "affectedrecords")
                {
                    int.TryParse(parentNode.InnerText.ToString(), out affectRows);
                    return affectRows;
                }

            }
            catch (Exception e)
            {
                log.Error("TransResponseToDeleteRecords()", e);
            }
            return 0;
        }

        /// <summary>
        /// Builds the add and update form fields, adding a key only for what the plan sets. That
        /// means a non-empty name, a budget of at least 0, and dates other than DateTime.MinValue.
        /// It also covers a status when PauseStatus is 1, and region or schedule when their
        /// Specified flags are true.
        /// </summary>
        private Dictionary<string, string> GetQueryParams(SEPlan plan)
        {
            Dictionary<string, string> queryParams = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(plan.PlanName))
            {
                queryParams.Add("name", plan.PlanName);
            }
            if (plan.Budget >= 0)
            {
                // The cast truncates toward zero, so a budget of 99.9 is sent as 99.
                queryParams.Add("budget", ((int)plan.Budget).ToString());
            }
            if (plan.StartDate != DateTime.MinValue)
            {
                queryParams.Add("startDate", plan.StartDate.ToString("yyyy-MM-dd"));
            }
            if (plan.EndDate != DateTime.MinValue)
            {
                queryParams.Add("endDate", plan.EndDate.ToString("yyyy-MM-dd"));
            }
            if (plan.PauseStatus == 1)
            {
                queryParams.Add("status", plan.Pause ? "pause" : "enable");
            }
            if (plan.RegionTargetSpecified)
            {
                if (plan.RegionTarget != null && plan.RegionTarget.Length > 0)
                {
                    queryParams.Add("region", TransRegionTargetsToJson(plan.RegionTarget));
                }
                else
                {
                    // A region flagged as specified but empty or null is still sent, as [0],
                    // rather than left out.
                    queryParams.Add("region", "[0]");
                }
            }
            if (plan.ScheduleSpecified)
            {
                queryParams.Add("schedule", TransSchedulesToJson(plan.Schedule));
            }
            return queryParams;
        }

        /// <summary>
        /// Emits seven objects, one per weekday key 1 to 7, each with 24 flags. For example, one
        /// Schedule with WeekDay 2, StartHour 11 and EndHour 14 gives all zeros except hours 11 to
        /// 14 of day 2. A null or empty array gives every hour of every day set to 1.
        /// </summary>
        private string TransSchedulesToJson(Schedule[] planSchedules)
        {
            //schedule: [{"week":1,"hour":[1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1]},
            //{"week":2,"hour":[1,1,1,1,1,1,1,1,1,1,1,0,0,0,0,1,1,1,1,1,1,1,1,1]}]
            string requestSchedule = string.Empty;
            requestSchedule = "[";
            Dictionary<int, List<int>> dicDetails = InitSchedule(planSchedules);

            string oneWeekDaySchedule = string.Empty;
            foreach (int week in dicDetails.Keys)
            {
                oneWeekDaySchedule = TransOneWeekDayScheduleToJson(week, dicDetails[week]);
                if (!string.IsNullOrEmpty(oneWeekDaySchedule))
                {
                    requestSchedule += oneWeekDaySchedule + ",";
                }
            }
            requestSchedule = requestSchedule.TrimEnd(',');
            requestSchedule += "]";
            return requestSchedule;
        }
        //周1到周7
        private Dictionary<int, List<int>> InitSchedule(Schedule[] planSchedules)
        {
            //24小时，全部为一样的值
            int initValue = 1;
            //外部传入请求值，值默认为0
            if (planSchedules != null && planSchedules.Length > 0)
            {
                initValue = 0;
            }

            // Starting at 1 makes a null or empty schedule mean the whole week. Starting at 0 lets
            // SetSchedule switch on only the listed ranges.
            Dictionary<int, List<int>> dicDetails = InitSchedule(initValue);

            if (planSchedules != null && planSchedules.Length > 0)
            {
                for (int i = 0; i < planSchedules.Length; i++)
                {
                    SetSchedule(planSchedules[i], dicDetails);
                }
            }
            return dicDetails;
        }

        //周1到周7
        private Dictionary<int, List<int>> InitSchedule(int initValue)
        {

            // Keys run from 1 to 7, and each list holds 24 entries indexed by hour 0 to 23, 168
            // flags in all.
            Dictionary<int, List<int>> dicDetails = new Dictionary<int, List<int>>();
            for (int i = 0; i < 7; i++)
            {
                dicDetails.Add(i + 1, new List<int>());
                for (int j = 0; j < 24; j++)
                {
                    dicDetails[i + 1].Add(initValue);
                }
            }
            return dicDetails;
        }

        /// <summary>
        /// Sets hours StartHour through EndHour, inclusive, to 1 for the given day. Days outside 1
        /// to 7 are ignored. The start is raised to 0 and the end lowered to 23, so StartHour 22
        /// with EndHour 30 marks hours 22 and 23. A start after the end marks nothing, and the
        /// clamping keeps every index inside the 24-entry list.
        /// </summary>
        private void SetSchedule(Schedule schedule, Dictionary<int, List<int>> dicDetails)
        {
            if (schedule == null) return;
            int weekDay = (int)schedule.WeekDay;
            if (dicDetails.ContainsKey(weekDay))
            {
                int startHour = (int)schedule.StartHour;
                int endHour = (int)schedule.EndHour;
                if (startHour < 0) startHour = 0;
                if (endHour > 23) endHour = 23;
                for (int hour = startHour; hour <= endHour; hour++)
                {
                    dicDetails[weekDay][hour] = 1;
                }
            }
        }

        /// <summary>
        /// Writes one day as JSON by hand; week 3 with all zeros gives
        /// {"week":3,"hour":[0,0,...,0]}. TrimEnd removes the comma after the last flag.
        /// </summary>
        private string TransOneWeekDayScheduleToJson(int weekDay, List<int> details)
        {
            string value = "{\"week\":" + weekDay.ToString() + ",\"hour\":[";
            foreach (int detail in details)
            {
                value += detail.ToString() + ",";
            }
            value = value.TrimEnd(',');
            value += "]}";
            return value;
        }

        /// <summary>
        /// Values are written unquoted, so {"110000","120000"} becomes [110000,120000]. The result
        /// holds valid JSON numbers only if each string is numeric text. Null or empty input gives
        /// an empty string.
        /// </summary>
        private string TransRegionTargetsToJson(string[] regionTargets)
        {
            string regionTargetsValue = string.Empty;
            if (regionTargets != null && regionTargets.Length > 0)
            {
                regionTargetsValue = "[";
                for (int i = 0; i < regionTargets.Length; i++)
                {
                    regionTargetsValue += regionTargets[i].ToString() + ",";
                }
                regionTargetsValue = regionTargetsValue.TrimEnd(',');
                regionTargetsValue += "]";
            }
            return regionTargetsValue;
        }

        /// <summary>
        /// Creates the map on first use. It adds a name only when the normalized key is new and the
        /// id is above zero, so an existing entry is never overwritten. A null planName throws
        /// NullReferenceException.
        /// </summary>
        private void RefreshPlanMap(string planName, long planID)
        {
            if (_planMap == null)
            {
                _planMap = new Dictionary<string, long>();
            }
            if (!_planMap.ContainsKey(planName.ToLower().Trim()) && planID > 0)
            {
                _planMap.Add(planName.ToLower().Trim(), planID);
            }
        }
        #endregion
    }

}
