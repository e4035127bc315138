/*
 * Translates between the program's SEPlan objects and the CpcPlanType objects of the Sogou
 * CpcPlanService client, and runs plan get, add, update and delete calls through that client. Each
 * call builds a new client and attaches the AuthHeader built once in the constructor. It then
 * reads the response header, logging status 0 at Debug and any other status at Error, and for
 * writes turns each reported failure into an OperFailure. A name-to-ID dictionary shared by all
 * methods of an instance is filled by the get, add and update calls and trimmed of deleted IDs by
 * DeletePlan. GetPlanIdByName reads that dictionary, so it only finds names that an earlier call
 * has seen.
 */
#region

using System;
using System.Collections.Generic;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using SogouCpcPlanServiceClient;

#endregion

namespace SEAPICommons.API.sogou
{
    public class SogouPlanService : BaseService, IPlanService
    {
        /// <summary>
        /// Built once from the caller's credentials and attached to every client this instance
        /// creates; nothing in this class changes it after construction.
        /// </summary>
        private AuthHeader header = null;
        /// <summary>
        /// Cache from trimmed plan name to plan ID, null until the first get, add or update call
        /// creates it. Entries are only added for names not yet present and IDs above zero, so a
        /// name keeps its first ID until DeletePlan removes that ID or the cache is cleared.
        /// </summary>
        private Dictionary<string, long> _planMap = null;
        /// <summary>
        /// Maps failure codes to messages, and failure positions to array indexes, when write calls
        /// report failures.
        /// </summary>
        private IAPIInfoService apiInfoService = null;
        /// <summary>
        /// A null seheader throws here, since buildSogouHeader reads its properties directly.
        /// </summary>
        public SogouPlanService(SEAuthHeader seheader)
        {
            header = buildSogouHeader(seheader);
            apiInfoService = new SogouAPIInfoService();
        }

        /// <summary>
        /// Copies the five credential fields one to one; no field is checked, so empty values reach
        /// the service unchanged.
        /// </summary>
        private AuthHeader buildSogouHeader(SEAuthHeader seheader)
        {
            AuthHeader header = new AuthHeader();
            header.username = seheader.User;
            header.password = seheader.Password;
            header.token = seheader.Token;
            header.agentusername = seheader.AgentUserName;
            header.agentpassword = seheader.AgentPassword;
            return header;
        }

        /// <summary>
        /// Exposes the live cache; assigning a dictionary replaces it for every later call, and
        /// assigning null has the same effect as ClearCache.
        /// </summary>
        public Dictionary<string, long> PlanMap { get { return _planMap; } set { _planMap = value; } }

        /// <summary>
        /// After this, GetPlanIdByName returns 0 for every name until a get, add or update call
        /// refills the cache.
        /// </summary>
        public void ClearCache()
        {
            _planMap = null;
        }

        #region IPlanService 成员
        /// <summary>
        /// 根据计划ID获取计划信息
        /// </summary>
        /// <param name="planIds">大于等于1</param>
        public SEPlan[] GetPlanById(long[] planIds)
        {
            log.Debug("Plan--GetPlanById--Start--" + DateTime.Now.ToString());
            CpcPlanService client = new CpcPlanService();
            client.AuthHeaderValue = header;
            SEPlan[] re = null;
            // The outcome is only read from ResHeaderValue below; a non-zero status is logged, but
            // whatever plans came back are still returned, and a null response gives a null
            // result.
            CpcPlanType[] cpcplanTypes = client.getCpcPlanByCpcPlanId(planIds);
            re = BatchTransfer(cpcplanTypes);
            ResHeader resheader = client.ResHeaderValue;
            log.Debug("Plan--GetPlanById--End--" + DateTime.Now.ToString());
            var logmessage = "[Sogou.GetPlanById] - status=" + resheader.status + ", desc=" + resheader.desc + ", quota=" + resheader.quota + ", rquota=" + resheader.rquota;
            if (0 == resheader.status)
            {
                log.Debug(logmessage);
            }
            else
            {
                log.Error(logmessage);
            }
            if (_planMap == null)
            {
                _planMap = new Dictionary<string, long>();
            }
            if (cpcplanTypes != null)
            {
                foreach (CpcPlanType cpc in cpcplanTypes)
                {
                    // Names are trimmed before use as keys, so "Plan A " and "Plan A" share one
                    // entry, and the first ID seen for a name wins.
                    if (!_planMap.ContainsKey(cpc.cpcPlanName.Trim()) && cpc.cpcPlanId > 0)
                    {
                        _planMap.Add(cpc.cpcPlanName.Trim(), cpc.cpcPlanId);
                    }
                }
            }
            return re;
        }
        public SEPlan[] GetAllPlan()
        {
            log.Debug("Plan--GetAllPlan--Start--" + DateTime.Now.ToString());
            CpcPlanService client = new CpcPlanService();
            client.AuthHeaderValue = header;
            CpcPlanType[] cpcplanTypes = client.getAllCpcPlan();
            ResHeader resheader = client.ResHeaderValue;
            log.Debug("Plan--GetAllPlan--End--" + DateTime.Now.ToString());
            var logmessage = "[Sogou.GetAllPlan] - status=" + resheader.status + ", desc=" + resheader.desc + ", quota=" + resheader.quota + ", rquota=" + resheader.rquota;
            if (0 == resheader.status)
            {
                log.Debug(logmessage);
            }
            else
            {
                log.Error(logmessage);
            }
            // Unlike GetPlanById, the cache is filled from the converted SEPlans, which carry the
            // same name and ID, so both paths produce the same keys.
            SEPlan[] re = BatchTransfer(cpcplanTypes);
            if (_planMap == null)
            {
                _planMap = new Dictionary<string, long>();
            }
            if (null != re)
            {
                foreach (SEPlan sep in re)
                {
                    if (!_planMap.ContainsKey(sep.PlanName.Trim()) && sep.PlanId > 0)
                    {
                        _planMap.Add(sep.PlanName.Trim(), sep.PlanId);
                    }
                }
            }
            return re;
        }

        /// <summary>
        /// Wraps the plan in a one-element array, so any failure position the service reports maps
        /// to index 0 of that array.
        /// </summary>
        public OperResult AddPlan(SEPlan plan)
        {
            SEPlan[] seplans = new SEPlan[1];
            seplans[0] = plan;
            return AddPlan(seplans);
        }

        public OperResult AddPlan(SEPlan[] plan)
        {
            log.Debug("Plan--AddPlan--Start--" + DateTime.Now.ToString());
            OperResult operResult = new OperResult();
            string result = "";
            string message = "";
            CpcPlanService client = new CpcPlanService();
            client.AuthHeaderValue = header;
            CpcPlanType[] cpcplanTypes = TransferSEPlan(plan);
            // The array is passed by ref, so after the call it holds what the service sent back;
            // the ID list, the cache update and the returned plans below all read that response,
            // not the input.
            client.addCpcPlan(ref cpcplanTypes);
            ResHeader resheader = client.ResHeaderValue;
            log.Debug("Plan--AddPlan--End--" + DateTime.Now.ToString());
            // Joins the returned IDs with commas for the log, e.g. IDs 11 and 12 give "11, 12".
            if (null != cpcplanTypes)
            {
                for (int i = 0; i < cpcplanTypes.Length; i++)
                {
                    if (!string.IsNullOrEmpty(result)) result += ", ";
                    result += cpcplanTypes[i].cpcPlanId;
                }
            }
            // Each failure appends "message(content)" to the message, separated by "|", so two
            // failures give "m1(c1)|m2(c2)". Each also becomes one OperFailure whose text comes
            // from the code lookup rather than from the service's message.
            if (resheader.failures != null && resheader.failures.Length > 0)
            {
                foreach (Failure fl in resheader.failures)
                {
                    if (!string.IsNullOrEmpty(message)) message += "|";
                    message += fl.message + "(" + fl.content + ")";
                    OperFailure operfatlure = new OperFailure();
                    operfatlure.FailureCode = fl.code;
                    operfatlure.FailureMessage = apiInfoService.GetErrorMessge(fl.code.ToString());
                    // A position that maps to -1 leaves FailureObj unset; any other value indexes
                    // the caller's input array, so it must lie within plan.
                    int position = apiInfoService.GetFailurePosition(fl.position);
                    if (position > -1)
                    {
                        operfatlure.FailureObj = plan[position];
                    }
                    operResult.FailureCollection.Add(operfatlure);
                }
            }
            var logmessage = "[Sogou.AddPlan] - result={" + result + "}, status=" + resheader.status + ", desc=" + resheader.desc + ", quota=" + resheader.quota + ", rquota=" + resheader.rquota + ", failures=" + message;
            if (0 == resheader.status)
            {
                log.Debug(logmessage);
            }
            else
            {
                log.Error(logmessage);
            }
            if (_planMap == null)
            {
                _planMap = new Dictionary<string, long>();
            }
            // Only plans that came back with an ID above zero are cached, so plans whose add
            // yielded no ID stay out of the lookup.
            if (null != cpcplanTypes)
            {
                foreach (CpcPlanType cpc in cpcplanTypes)
                {
                    if (!_planMap.ContainsKey(cpc.cpcPlanName.Trim()) && cpc.cpcPlanId > 0)
                    {
                        _planMap.Add(cpc.cpcPlanName.Trim(), cpc.cpcPlanId);
                    }
                }
            }
            SEPlan[] sp = BatchTransfer(cpcplanTypes);
            // The numeric status is cast straight to AGSTATUS without any mapping.
            operResult.Code = (AGSTATUS)resheader.status;
            operResult.Rquota = resheader.rquota;
            operResult.Message = message;
            operResult.Obj = sp;
            return operResult;
        }

        public OperResult UpdatePlan(SEPlan plan)
        {
            SEPlan[] seplans = new SEPlan[1];
            seplans[0] = plan;
            return UpdatePlan(seplans);
        }

        public OperResult UpdatePlan(SEPlan[] plan)
        {
            log.Debug("Plan--UpdatePlan--Start--" + DateTime.Now.ToString());
            string message = "";
            OperResult operResult = new OperResult();
            CpcPlanService client = new CpcPlanService();
            client.AuthHeaderValue = header;
            CpcPlanType[] cpcplanTypes = TransferSEPlan(plan);
            // Every field TransferSEPlan fills is sent, including pause and ID, and as in AddPlan
            // the response replaces cpcplanTypes.
            client.updateCpcPlan(ref cpcplanTypes);
            ResHeader resheader = client.ResHeaderValue;
            log.Debug("Plan--UpdatePlan--End--" + DateTime.Now.ToString());
            if (resheader.failures != null && resheader.failures.Length > 0)
            {
                foreach (Failure fl in resheader.failures)
                {
                    if (!string.IsNullOrEmpty(message)) message += "|";
                    message += fl.message + "(" + fl.content + ")";
                    OperFailure operfatlure = new OperFailure();
                    operfatlure.FailureCode = fl.code;
                    operfatlure.FailureMessage = apiInfoService.GetErrorMessge(fl.code.ToString());
                    int position = apiInfoService.GetFailurePosition(fl.position);
                    if (position > -1)
                    {
                        operfatlure.FailureObj = plan[position];
                    }
                    operResult.FailureCollection.Add(operfatlure);
                }
            }
            var logmessage = "[Sogou.UpdatePlan] - result={ --- }" + ", status=" + resheader.status + ", desc=" + resheader.desc + ", quota=" + resheader.quota + ", rquota=" + resheader.rquota + ", failures=" + message;
            if (0 == resheader.status)
            {
                log.Debug(logmessage);
            }
            else
            {
                log.Error(logmessage);
            }
            if (_planMap == null)
            {
                _planMap = new Dictionary<string, long>();
            }
            // Existing names are never overwritten, so a plan updated under a new name gets a
            // second entry. Its old name still points to the same ID until DeletePlan or
            // ClearCache.
            if (null != cpcplanTypes && cpcplanTypes.Length > 0)
            {
                foreach (CpcPlanType cpc in cpcplanTypes)
                {
                    if (!_planMap.ContainsKey(cpc.cpcPlanName.Trim()) && cpc.cpcPlanId > 0)
                    {
                        _planMap.Add(cpc.cpcPlanName.Trim(), cpc.cpcPlanId);
                    }
                }
            }
            SEPlan[] splan = BatchTransfer(cpcplanTypes);
            operResult.Obj = splan;
            operResult.Code = (AGSTATUS)resheader.status;
            operResult.Svalue = string.Empty;
            operResult.Message = message;
            operResult.Rquota = resheader.rquota;
            return operResult;
        }

        /// <summary>
        /// The plans sent are removed from the name cache, so a later lookup reloads it from the
        /// service. A null array or a null plan entry throws before any request is sent.
        /// </summary>
        public OperResult DeletePlan(SEPlan[] plans)
        {
            log.Debug("Plan--DeletePlan--Start--" + DateTime.Now.ToString());
            string message = "";
            OperResult operResult = new OperResult();
            // IDs are taken in input order, so index i of planIds matches plans[i] when failure
            // positions are resolved below.
            long[] planIds = new long[plans.Length];
            for (int i = 0; i < plans.Length; i++)
            {
                planIds[i] = plans[i].PlanId;
            }
            CpcPlanService client = new CpcPlanService();
            client.AuthHeaderValue = header;
            client.deleteCpcPlan(planIds);
            ResHeader resheader = client.ResHeaderValue;
            // Cache entries for the sent IDs are removed right after the call, before failures are
            // read, so they go even for plans the service reports as failed. GetPlanIdByName then
            // returns 0 for them until a get call adds them again.
            if (_planMap != null)
            {
                // The keys are copied to a list first because removing from a Dictionary while
                // enumerating its own Keys throws InvalidOperationException.
                foreach (string key in new List<string>(_planMap.Keys))
                {
                    if (Array.IndexOf(planIds, _planMap[key]) >= 0) _planMap.Remove(key);
                }
            }
            log.Debug("Plan--DeletePlan--End--" + DateTime.Now.ToString());
            if (resheader.failures != null && resheader.failures.Length > 0)
            {
                foreach (Failure fl in resheader.failures)
                {
                    if (!string.IsNullOrEmpty(message)) message += "|";
                    message += fl.message + "(" + fl.content + ")";
                    OperFailure operfatlure = new OperFailure();
                    operfatlure.FailureCode = fl.code;
                    operfatlure.FailureMessage = apiInfoService.GetErrorMessge(fl.code.ToString());
                    int position = apiInfoService.GetFailurePosition(fl.position);
                    if (position > -1)
                    {
                        operfatlure.FailureObj = plans[position];
                    }
                    operResult.FailureCollection.Add(operfatlure);
                }
            }
            var logmessage = "[Sogou.DeletePlan] - status=" + resheader.status + ", desc=" + resheader.desc + ", quota=" + resheader.quota + ", rquota=" + resheader.rquota + ", failures=" + message;
            if (0 == resheader.status)
            {
                log.Debug(logmessage);
            }
            else
            {
                log.Error(logmessage);
            }
            operResult.Rquota = resheader.rquota;
            operResult.Code = (AGSTATUS)resheader.status;
            operResult.Svalue = string.Empty;
            operResult.Message = message;
            return operResult;
        }
        #endregion

        /// <summary>
        /// Returns 0 when the cache is null or lacks the trimmed name, so 0 means unknown rather
        /// than a real ID; a null name throws on Trim.
        /// </summary>
        public long GetPlanIdByName(string planname)
        {
            long planId = 0;
            if (_planMap != null && _planMap.ContainsKey(planname.Trim()))
            {
                _planMap.TryGetValue(planname.Trim(), out planId);
                return planId;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Keeps length and order, so result[i] corresponds to cpcplanTypes[i]; null elements stay
        /// null through BuildSEplan.
        /// </summary>
        private SEPlan[] BatchTransfer(CpcPlanType[] cpcplanTypes)
        {
            if (cpcplanTypes == null)
                return null;

            SEPlan[] result = new SEPlan[cpcplanTypes.Length];

            for (int i = 0; i < cpcplanTypes.Length; i++)
            {
                result[i] = BuildSEplan(cpcplanTypes[i]);
            }

            return result;
        }

        private SEPlan BuildSEplan(CpcPlanType cpcplan)
        {
            if (cpcplan == null)
                return null;
            SEPlan plan = new SEPlan();
            plan.PlanId = cpcplan.cpcPlanId;
            plan.PlanName = cpcplan.cpcPlanName;
            // Any budget of zero or less becomes -1, e.g. 0 gives -1 and 150 stays 150, so callers
            // see one value for every non-positive budget.
            plan.Budget = cpcplan.budget > 0 ? cpcplan.budget : -1;
            plan.RegionTarget = CLFuncation.RegionV2ToV1(cpcplan.regions);
            plan.Pause = cpcplan.pause;
            plan.Status = cpcplan.status;
            plan.NegativeWords = cpcplan.negativeWords;
            plan.ExactNegativeWords = cpcplan.exactNegativeWords;
            return plan;
        }

        /// <summary>
        /// Builds the request object for add and update; a null plan yields a null element in the
        /// request array.
        /// </summary>
        private CpcPlanType TransferSEPlan(SEPlan seplan)
        {
            if (seplan == null)
                return null;
            string[] NegativeWords = seplan.NegativeWords;
            string[] ExactNegativeWords = seplan.ExactNegativeWords;
            CpcPlanType cpcplanType = new CpcPlanType();
            cpcplanType.cpcPlanName = seplan.PlanName;
            cpcplanType.regions = CLFuncation.RegionV1ToV2(seplan.RegionTarget);
            // A budget of zero or less is sent as 0 with budgetSpecified false, so the serializer
            // leaves the budget out of the request. A -1 from BuildSEplan therefore comes back to
            // the service as an omitted budget.
            cpcplanType.budget = seplan.Budget > 0 ? seplan.Budget : 0;
            cpcplanType.budgetSpecified = seplan.Budget > 0;
            cpcplanType.pause = seplan.Pause;
            // Pause and ID are always marked as specified, so both are always sent, with an ID of
            // 0 for a plan that has none; joinUnion is always sent as false.
            cpcplanType.pauseSpecified = true;
            cpcplanType.cpcPlanId = seplan.PlanId;
            cpcplanType.cpcPlanIdSpecified = true;
            cpcplanType.joinUnion = false;
            cpcplanType.joinUnionSpecified = true;
            // An empty negative-word array is replaced by the single entry "$", while null passes
            // through as null; exact negative words follow the same rule below.
            if (NegativeWords != null && NegativeWords.Length == 0)
            {
                cpcplanType.negativeWords = new string[] { "$" };
            }
            else
            {
                cpcplanType.negativeWords = NegativeWords;
            }
            if (ExactNegativeWords != null && ExactNegativeWords.Length == 0)
            {
                cpcplanType.exactNegativeWords = new string[] { "$" };
            }
            else
            {
                cpcplanType.exactNegativeWords = seplan.ExactNegativeWords;
            }
            return cpcplanType;
        }

        /// <summary>
        /// Keeps the input order, so failure positions from the service index back into the
        /// caller's array; null input gives null.
        /// </summary>
        private CpcPlanType[] TransferSEPlan(SEPlan[] seplans)
        {
            if (seplans == null)
                return null;
            List<CpcPlanType> cpcplanTypes = new List<CpcPlanType>();
            foreach (SEPlan seplan in seplans)
            {
                cpcplanTypes.Add(TransferSEPlan(seplan));
            }
            return cpcplanTypes.ToArray();
        }
    }
}
