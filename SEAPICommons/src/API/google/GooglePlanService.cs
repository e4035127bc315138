/*
 * Manages AdWords campaigns, which the rest of the program sees as SEPlan objects, through the
 * v201306 CampaignService and BudgetService. Reads build a Selector and convert each returned
 * Campaign with buildSEPlan. Writes turn each SEPlan into a CampaignOperation, first creating a
 * daily budget on the server when one is needed, and send all operations in a single mutate call.
 * Successful reads, adds and updates merge their plans into _planMap, a cache from lowercased name
 * to id that GetPlanIdByName reads and ClearCache drops. Write failures are reported through
 * OperResult: API errors are mapped back to input plans by operation index, and every other input
 * plan is recorded as aborted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SEAPICommons.common;
using Google.Api.Ads.AdWords.Lib;
using Google.Api.Ads.AdWords.v201306;
using SEAPICommons.common.Entity;

namespace SEAPICommons.API.google
{
    /// <summary>
    /// Holds one AdWords user and its service clients for its whole life, so an instance serves
    /// only the account described by the header given to the constructor. The name cache is also
    /// per instance, so two instances for the same account do not share it.
    /// </summary>
    public class GooglePlanService : BaseService, IPlanService
    {
        /// <summary>
        /// Built once in the constructor; both service clients below are obtained from it and act
        /// for the same account.
        /// </summary>
        AdWordsUser _user;
        /// <summary>
        /// Cache from lowercased, trimmed plan name to campaign id. It is null until the first
        /// adjustPlanMap call and again after ClearCache, and entries are only ever added, never
        /// replaced or removed.
        /// </summary>
        private Dictionary<string, long> _planMap = null;
        private CampaignService campaignService = null;
        private BudgetService budgetService = null;
        /// <summary>
        /// Used to turn an error field path into an operation index, an error string into a
        /// message, and a serving status value into an AGSTATUS code.
        /// </summary>
        IAPIInfoService apiInfoService = null;
        /// <summary>
        /// AdWords Money amounts are in micros, one million per currency unit. A budget of 12.5 is
        /// sent as 12500000, and a microAmount of 3000000 reads back as 3.
        /// </summary>
        private long _moneyAdjustValue = 1000000;

        public GooglePlanService(SEAPICommons.common.SEAuthHeader header)
        {
            // The service clients must come from this user, so it is built before either
            // GetService call.
            this._user = this.buildAdWordsUser_Google(header);
            this.campaignService = (CampaignService)this._user.GetService(AdWordsService.v201306.CampaignService);
            this.budgetService = (BudgetService)this._user.GetService(AdWordsService.v201306.BudgetService);
            this.apiInfoService = new GoogleAPIInfoService();
        }

        /// <summary>
        /// Exposes the cache object itself. Setting it replaces the map that GetPlanIdByName reads
        /// and that adjustPlanMap adds to, and any change a caller makes to the returned map is
        /// seen by this instance.
        /// </summary>
        public Dictionary<string, long> PlanMap
        {
            get { return _planMap; }
            set { _planMap = value; }
        }

        public void ClearCache()
        {
            // With the map null, GetPlanIdByName returns 0 for every name until a later read, add
            // or update fills it again.
            _planMap = null;
        }

        /// <summary>
        /// 重载方法，获取指定推广组。
        /// </summary>
        /// <param name="planId">推广组ID集合</param>
        /// <returns></returns>
        public SEAPICommons.common.SEPlan[] GetPlanById(long[] planId)
        {
            log.Debug("Plan--GetPlanById--Start--" + DateTime.Now.ToString());

            List<SEAPICommons.common.SEPlan> allPlan = new List<SEPlan>();

            // Get all campaigns.
            Selector selector = new Selector();
            // Only Id, Name and Status are requested, so buildSEPlan sets Budget only if a budget
            // amount comes back anyway.
            selector.fields = new string[] { "Id", "Name", "Status" };
            Predicate predicate = new Predicate();
            predicate.field = "CampaignId";
            predicate.@operator = PredicateOperator.IN;
            // The predicate takes its values as strings, so each id is converted: ids 5 and 7
            // become "5" and "7", and the IN operator matches campaigns with either id.
            string[] values = new string[planId.Length];
            for (int i = 0; i < planId.Length; i++)
            {
                values[i] = planId[i].ToString();
            }
            predicate.values = values;
            selector.predicates = new Predicate[] { predicate };

            // Any failure of the call or of the conversion is logged and gives a null return. A
            // successful query with no match gives an empty array instead, so callers can tell the
            // two apart.
            try
            {
                // Retrieve the campaign.
                CampaignPage page = campaignService.get(selector);


                log.Debug("Plan--GetPlanById--End--" + DateTime.Now.ToString());

                // Display the results.
                if (page != null && page.entries != null && page.entries.Length > 0)
                {
                    foreach (Campaign campaign in page.entries)
                    {
                        allPlan.Add(buildSEPlan(campaign));
                        log.Debug(string.Format("Campaign with id = '{0}', name = '{1}' and status = '{2}' was " +
                                "found.", campaign.id, campaign.name, campaign.status));
                    }
                }
                else
                {
                    log.Debug("No campaigns were found.");
                }
                // Found plans are merged into the name cache before returning, so GetPlanIdByName
                // can resolve them afterwards.
                adjustPlanMap(allPlan);
                return allPlan.ToArray();

            }
            catch (Exception ex)
            {
                log.Error("Failed to retrieve Campaign(s).", ex);
            }
            return null;
        }

        /// <summary>
        /// 获取账户下所有推广组
        /// </summary>
        /// <returns>所有标准推广组</returns>
        public SEAPICommons.common.SEPlan[] GetAllPlan()
        {
            log.Debug("Plan--GetAllPlan--Start--" + DateTime.Now.ToString());

            List<SEAPICommons.common.SEPlan> allPlan = new List<SEPlan>();

            // Get all campaigns.
            Selector selector = new Selector();
            // No predicate is set, so the selector matches every campaign of the account. No
            // paging is set either, so only the entries of the one returned page are collected.
            selector.fields = new string[] { "Id", "Name", "Status" };

            try
            {
                // Retrieve the campaign.
                CampaignPage page = campaignService.get(selector);


                log.Debug("Plan--GetAllPlan--End--" + DateTime.Now.ToString());

                // Display the results.
                if (page != null && page.entries != null && page.entries.Length > 0)
                {
                    foreach (Campaign campaign in page.entries)
                    {
                        allPlan.Add(buildSEPlan(campaign));
                        log.Debug(string.Format("Campaign with id = '{0}', name = '{1}' and status = '{2}' was " +
                                "found.", campaign.id, campaign.name, campaign.status));
                    }
                }
                else
                {
                    log.Debug("No campaigns were found.");
                }
                // As in GetPlanById, null means the call failed and an empty array means no
                // campaigns were returned.
                adjustPlanMap(allPlan);
                return allPlan.ToArray();

            }
            catch (Exception ex)
            {
                log.Error("Failed to retrieve Campaign(s).", ex);
            }
            return null;
        }


        /// <summary>
        /// Creates a new daily budget with standard delivery on the server and returns the stored
        /// Budget, whose budgetId the caller then puts on a campaign. Each call creates another
        /// budget, even for the same plan.
        /// </summary>
        public Budget GetPlanBudget(SEPlan seplan)
        {
            Budget budget = new Budget();
            // The name joins the plan name, a new GUID and a timestamp with fractional seconds, so
            // repeated calls for the same plan never reuse a budget name.
            budget.name = seplan.PlanName + Guid.NewGuid().ToString() + DateTime.Now.ToString("yyyy-M-d H-m-s.ffffff");
            budget.period = BudgetBudgetPeriod.DAILY;
            budget.deliveryMethod = BudgetBudgetDeliveryMethod.STANDARD;
            budget.amount = new Money();
            // Example: a Budget of 20.5 gives 20500000 micros. Convert.ToInt64 rounds to the
            // nearest whole number instead of truncating.
            budget.amount.microAmount = Convert.ToInt64(seplan.Budget* _moneyAdjustValue);

            // Create operation.
            BudgetOperation budgetOperation = new BudgetOperation();
            budgetOperation.@operator = Operator.ADD;
            budgetOperation.operand = budget;

            try
            {
                // Add the budget.
                BudgetReturnValue retVal = budgetService.mutate(new BudgetOperation[] { budgetOperation });
                // Only one operation is sent, so the first returned value is the budget just
                // created.
                budget = retVal.value[0];
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as ApplicationException. Both callers call this outside
                // their try blocks, so the exception leaves AddPlan or UpdatePlan instead of
                // becoming an OperResult.
                throw new ApplicationException("Failed to add shared budget.", ex);
            }
            return budget;
        }

        /// <summary>
        /// 添加推广组
        /// </summary>
        /// <param name="plan">待添加的推广组</param>
        /// <returns>推广组操作结果</returns>
        public SEAPICommons.common.OperResult AddPlan(SEAPICommons.common.SEPlan plan)
        {
            // Wraps the single plan so that both overloads share one code path.
            return AddPlan(new SEPlan[] { plan });
        }

        /// <summary>
        /// 重载方法，添加推广组
        /// </summary>
        /// <param name="plan">待添加的推广组集合</param>
        /// <returns>推广组操作结果</returns>
        public SEAPICommons.common.OperResult AddPlan(SEPlan[] plan)
        {
            log.Debug("Plan--AddPlan--Start--" + DateTime.Now.ToString());

            SEAPICommons.common.OperResult operResult = new SEAPICommons.common.OperResult();

            string operResultMessage = string.Empty;
            string tmpResultPlan = string.Empty;
            List<long> resultPlanId = new List<long>();

            List<SEPlan> allPlan = new List<SEPlan>();

            // A null or empty array sends nothing and returns the new OperResult untouched.
            if (plan != null && plan.Length > 0)
            {
                List<CampaignOperation> operations = new List<CampaignOperation>();

                // Operations are built in input order. Error field paths refer to that order, and
                // that is how plan[planIndex] finds the failing input later.
                foreach (SEAPICommons.common.SEPlan seplan in plan)
                {
                    // Create campaign.
                    Campaign campaign = new Campaign();
                    campaign.name = seplan.PlanName;

                    // Set status.
                    if (seplan.Pause)
                    {
                        campaign.status = CampaignStatus.PAUSED;
                    }
                    else
                    {
                        campaign.status = CampaignStatus.ACTIVE;
                    }

                    // Set bidding strategy (required).
                    BiddingStrategyConfiguration biddingStrategyConfiguration =
                    new BiddingStrategyConfiguration();
                    // Each new campaign uses manual CPC bidding with enhanced CPC turned on.
                    biddingStrategyConfiguration.biddingStrategyType = BiddingStrategyType.MANUAL_CPC;

                    ManualCpcBiddingScheme manualCpcBiddingScheme = new ManualCpcBiddingScheme();
                    manualCpcBiddingScheme.enhancedCpcEnabled = true;
                    biddingStrategyConfiguration.biddingScheme = manualCpcBiddingScheme;
                    campaign.biddingStrategyConfiguration = biddingStrategyConfiguration;

                    // Set budget (required).
                    Budget budget = new Budget();
                    // The budget is created on the server here, one call per plan, before any
                    // campaign is sent; the campaign itself only carries the new budgetId.
                    budget = this.GetPlanBudget(seplan);
                    campaign.budget = new Budget();
                    campaign.budget.budgetId = budget.budgetId;

                    // Set network targeting (recommended).
                    campaign.networkSetting = new NetworkSetting();
                    // Targets Google search and the search network, but not the content or partner
                    // search networks.
                    campaign.networkSetting.targetGoogleSearch = true;
                    campaign.networkSetting.targetSearchNetwork = true;
                    campaign.networkSetting.targetContentNetwork = false;
                    campaign.networkSetting.targetPartnerSearchNetwork = false;

                    //add opt in for the  keyword we add is one word variants
                    KeywordMatchSetting keywordMatchSetting = new KeywordMatchSetting();
                    keywordMatchSetting.optIn = true;
                    // Set additional settings (optional).
                    campaign.settings = new Setting[] { keywordMatchSetting };

                    CampaignOperation operation = new CampaignOperation();
                    operation.@operator = Operator.ADD;
                    operation.operand = campaign;

                    operations.Add(operation);
                }
                // All operations go in one mutate call, so a single API exception covers the whole
                // batch and is handled by the catch blocks below.
                try
                {
                    // Add campaign.
                    CampaignReturnValue retVal = campaignService.mutate(operations.ToArray());

                    // Display campaigns.
                    log.Debug("Plan--AddPlan--End--" + DateTime.Now.ToString());
                    if (retVal != null && retVal.value != null && retVal.value.Length > 0)
                    {
                        foreach (Campaign retCampaign in retVal.value)
                        {
                            // Returned campaigns are converted and gathered for the cache and for
                            // operResult.Obj. Their ids are joined into a list such as "101, 102"
                            // for the log line.
                            allPlan.Add(buildSEPlan(retCampaign));
                            if (!string.IsNullOrEmpty(tmpResultPlan))
                                tmpResultPlan += ", ";
                            tmpResultPlan = tmpResultPlan + retCampaign.id;
                            resultPlanId.Add(retCampaign.id);

                            log.Debug(string.Format("New ad with id = \"{0}\"  was created.", retCampaign.id));
                        }
                    }
                    string logContent = "[Google.Plan] Add - result={" + tmpResultPlan + "}";
                    // This is only reached when retVal is not null. A null retVal throws here, and
                    // the general catch below reports that exception as a failure.
                    if (retVal.value == null)
                    {
                        log.Error(logContent);
                        operResult.Code = AGSTATUS.FAIL;
                    }
                    else
                    {
                        operResult.Code = AGSTATUS.SUCESS;
                        log.Debug(logContent);
                    }

                    // Obj receives the List itself here, while UpdatePlan stores an array.
                    adjustPlanMap(allPlan);
                    operResult.Message = operResultMessage;
                    operResult.Obj = allPlan;
                }

                catch (Google.Api.Ads.AdWords.Lib.AdWordsApiException ex)
                {
                    // Only the typed API exception carries per-operation errors. Each error
                    // becomes one OperFailure and one "|"-separated part of Message, so two errors
                    // give a Message of two parts.
                    if (ex.ApiException != null)
                    {
                        List<int> failIndex = new List<int>();
                        foreach (Google.Api.Ads.AdWords.v201306.ApiError error in ((Google.Api.Ads.AdWords.v201306.ApiException)ex.ApiException).errors)
                        {
                            if (!string.IsNullOrEmpty(operResultMessage))
                                operResultMessage += "|";
                            operResultMessage = operResultMessage + string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}",
                                error.ApiErrorType,
                                error.fieldPath,
                                error.trigger,
                                error.errorString
                                );

                            OperFailure operFailure = new OperFailure();
                            operFailure.FailureCode = error.errorString;
                            // GetFailurePosition gives the index of the failing operation from the
                            // field path, or -1 when it cannot find one. With -1 the failure
                            // carries no plan, and that plan is later also added as aborted.
                            int planIndex = apiInfoService.GetFailurePosition(error.fieldPath);
                            if (planIndex != -1)
                            {
                                failIndex.Add(planIndex);
                                operFailure.FailureObj = plan[planIndex];
                            }

                            operFailure.FailureMessage = apiInfoService.GetErrorMessge(error.errorString);
                            operResult.FailureCollection.Add(operFailure);
                            operResult.Message = operResultMessage;
                        }

                        // Plans with no error of their own are then added as aborted, so each
                        // input plan appears in FailureCollection. For three plans with an error
                        // at index 1, indexes 0 and 2 are added as aborted.
                        resetFailures(operResult, failIndex, plan);
                        operResult.Code = SEAPICommons.common.Entity.AGSTATUS.FAIL;
                    }

                }
                catch (Exception ex)
                {
                    // Other exceptions cannot be tied to any one plan, so every plan is reported
                    // as aborted and Message holds the exception text.
                    log.Error("Failed to create ad group criteria.", ex);
                    resetFailures(operResult, new List<int>(), plan);
                    operResult.Code = AGSTATUS.FAIL;
                    operResult.Message = ex.Message;
                }
            }
            return operResult;
        }

        /// <summary>
        /// Adds an aborted failure for each plan index not in failureIndexs. Repeated indexes in
        /// that list make no difference, and a null or empty plan array adds nothing.
        /// </summary>
        private void resetFailures(SEAPICommons.common.OperResult or, List<int> failureIndexs, SEPlan[] plans)
        {
            if (plans == null || plans.Length == 0) return;
            for (int i = 0; i < plans.Length; i++)
            {
                if (!failureIndexs.Contains(i))
                {
                    OperFailure fai = new OperFailure();
                    fai.FailureObj = plans[i];
                    // This fixed message marks a plan as aborted rather than rejected by the API,
                    // and no FailureCode is set for it.
                    fai.FailureMessage = "操作已中止";
                    or.FailureCollection.Add(fai);
                }
            }
        }

        /// <summary>
        /// 删除多个推广组
        /// </summary>
        /// <param name="plans">待删除的推广组的实体数组</param>
        /// <returns></returns>
        public SEAPICommons.common.OperResult DeletePlan(SEAPICommons.common.SEPlan[] plans)
        {
            log.Debug("Plan--DeletePlan--Start--" + DateTime.Now.ToString());

            SEAPICommons.common.OperResult oresult = new SEAPICommons.common.OperResult();
            string operResultMessage = string.Empty;
            string tmpResultPlan = string.Empty;
            // Only PlanId is read from each plan; the name, budget and pause state are not sent.
            long[] planIds = new long[plans.Length];
            for (int i = 0; i < plans.Length; i++)
            {
                planIds[i] = plans[i].PlanId;
            }
            List<long> resultPlanId = new List<long>();

            if (planIds.Length > 0 && planIds != null)
            {
                List<CampaignOperation> operations = new List<CampaignOperation>();
                foreach (long campaignId in planIds)
                {
                    long campaignIdTmp = campaignId;
                    // Create campaign.
                    Campaign campaign = new Campaign();
                    campaign.id = campaignIdTmp;
                    // Deletion is sent as a SET operation that changes the status to DELETED.
                    campaign.status = CampaignStatus.DELETED;

                    CampaignOperation operation = new CampaignOperation();
                    operation.operand = campaign;
                    operation.@operator = Operator.SET;
                    operations.Add(operation);
                }
                try
                {
                    // Update the campaign on the server.
                    CampaignReturnValue retVal = campaignService.mutate(operations.ToArray());

                    // Display the results.
                    log.Debug("Plan--DeletePlan--End--" + DateTime.Now.ToString());
                    // The returned campaigns are only logged. DeletePlan does not change _planMap
                    // and sets no Obj, so the names of deleted plans stay in the cache until
                    // ClearCache.
                    if (retVal != null && retVal.value != null && retVal.value.Length > 0)
                    {
                        foreach (Campaign campaign in retVal.value)
                        {
                            if (!string.IsNullOrEmpty(tmpResultPlan))
                                tmpResultPlan += ", ";
                            tmpResultPlan = tmpResultPlan + campaign.id;
                            resultPlanId.Add(campaign.id);
                            log.Debug(string.Format("New ad with id = \"{0}\"  was deleted.", campaign.id));
                        }
                    }
                    string logContent = "[Google.Plan] Add - result={" + tmpResultPlan + "}";
                    if (retVal.value == null)
                    {
                        log.Error(logContent);
                        oresult.Code = AGSTATUS.FAIL;
                    }
                    else
                    {
                        oresult.Code = AGSTATUS.SUCESS;
                        log.Debug(logContent);
                    }
                    oresult.Message = operResultMessage;

                }
                catch (Google.Api.Ads.AdWords.Lib.AdWordsApiException ex)
                {
                    // Error handling follows AddPlan: each API error becomes an OperFailure tied
                    // to plans[planIndex] when the field path yields an index, and the rest are
                    // added as aborted.
                    if (ex.ApiException != null)
                    {
                        List<int> failIndex = new List<int>();
                        foreach (Google.Api.Ads.AdWords.v201306.ApiError error in ((Google.Api.Ads.AdWords.v201306.ApiException)ex.ApiException).errors)
                        {
                            int planIndex = apiInfoService.GetFailurePosition(error.fieldPath);
                            if (!string.IsNullOrEmpty(operResultMessage))
                                operResultMessage += "|";
                            operResultMessage = operResultMessage + string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}",
                                error.ApiErrorType,
                                error.fieldPath,
                                error.trigger,
                                error.errorString
                                );

                            SEAPICommons.common.Entity.OperFailure operFailure = new SEAPICommons.common.Entity.OperFailure();
                            operFailure.FailureCode = error.errorString;
                            if (planIndex != -1)
                            {
                                failIndex.Add(planIndex);
                                operFailure.FailureObj = plans[planIndex];
                            }

                            operFailure.FailureMessage = apiInfoService.GetErrorMessge(error.errorString);
                            oresult.FailureCollection.Add(operFailure);
                            oresult.Message = operResultMessage;
                        }
                        resetFailures(oresult, failIndex, plans);

                        oresult.Code = AGSTATUS.FAIL;
                    }
                }
                catch (Exception ex)
                {
                    log.Error("Failed to delete ad group criteria.", ex);
                    // An exception that is not an API error marks every plan as aborted, with the
                    // exception text as Message.
                    resetFailures(oresult, new List<int>(), plans);
                    oresult.Code = AGSTATUS.FAIL;
                    oresult.Message = ex.Message;
                }
            }
            return oresult;
        }

        /// <summary>
        /// 更新推广组
        /// </summary>
        /// <param name="plan">待更新的推广组实体</param>
        /// <returns>更新结果</returns>
        public SEAPICommons.common.OperResult UpdatePlan(SEAPICommons.common.SEPlan plan)
        {
            SEAPICommons.common.SEPlan[] plans = new SEAPICommons.common.SEPlan[1];
            plans[0] = plan;
            // Wraps the single plan in an array for the batch overload.
            return UpdatePlan(plans);
        }

        /// <summary>
        /// 重载方法，更新多个推广组
        /// </summary>
        /// <param name="plan">待更新推广组的实体数组</param>
        /// <returns>更新结果</returns>
        public SEAPICommons.common.OperResult UpdatePlan(SEAPICommons.common.SEPlan[] plan)
        {
            log.Debug("Plan--UpdatePlan--Start--" + DateTime.Now.ToString());
            SEAPICommons.common.OperResult operResult = new SEAPICommons.common.OperResult();

            string operResultMessage = string.Empty;
            string tmpResultPlan = string.Empty;
            List<SEPlan> resultPlan = new List<SEPlan>();
            List<long> resultPlanId = new List<long>();

            if (plan != null && plan.Length > 0)
            {
                List<CampaignOperation> operations = new List<CampaignOperation>();

                foreach (SEAPICommons.common.SEPlan seplan in plan)
                {
                    // Create campaign.
                    Campaign campaign = new Campaign();
                    // Only the id, an optional budget and the status are sent, so an update does
                    // not change the plan name.
                    campaign.id = seplan.PlanId;
                    // A budget of zero or less leaves the campaign's current budget alone. A
                    // positive one creates a new budget through GetPlanBudget and points the
                    // campaign at it.
                    if (seplan.Budget > 0)
                    {
                        //budget
                        Budget budget = new Budget();
                        budget = this.GetPlanBudget(seplan); 
                        campaign.budget = new Budget();
                        campaign.budget.budgetId = budget.budgetId;
                    }
                    // Set status.
                    if (seplan.Pause)
                    {
                        // Status is sent on every update and is taken from Pause.
                        campaign.status = CampaignStatus.PAUSED;
                    }
                    else
                    {
                        campaign.status = CampaignStatus.ACTIVE;
                    }

                    CampaignOperation operation = new CampaignOperation();
                    operation.operand = campaign;
                    operation.@operator = Operator.SET;
                    operations.Add(operation);
                }

                try
                {
                    // Update the campaign on the server.
                    CampaignReturnValue retVal
                        = campaignService.mutate(operations.ToArray());

                    // Display the results.
                    log.Debug("Plan--UpdatePlan--End--" + DateTime.Now.ToString());
                    if (retVal != null && retVal.value != null && retVal.value.Length > 0)
                    {
                        foreach (Campaign campaign in retVal.value)
                        {
                            // Converted results go into the cache and are returned as an array in
                            // Obj.
                            resultPlan.Add(buildSEPlan(campaign));

                            if (!string.IsNullOrEmpty(tmpResultPlan))
                                tmpResultPlan += ", ";
                            tmpResultPlan = tmpResultPlan + campaign.id;
                            resultPlanId.Add(campaign.id);

                            log.Debug(string.Format("New ad with id = \"{0}\"  was created.", campaign.id));
                        }
                    }
                    string logContent = "[Google.Plan] Add - result={" + tmpResultPlan + "}";
                    if (retVal.value == null)
                    {
                        log.Error(logContent);
                        operResult.Code = AGSTATUS.FAIL;
                    }
                    else
                    {
                        operResult.Code = AGSTATUS.SUCESS;
                        log.Debug(logContent);
                    }

                    adjustPlanMap(resultPlan);
                    operResult.Message = operResultMessage;
                    operResult.Obj = resultPlan.ToArray();
                }
                catch (Google.Api.Ads.AdWords.Lib.AdWordsApiException ex)
                {
                    // Same error mapping as AddPlan and DeletePlan, with failures tied to
                    // plan[planIndex].
                    if (ex.ApiException != null)
                    {
                        List<int> failIndex = new List<int>();
                        foreach (Google.Api.Ads.AdWords.v201306.ApiError error in ((Google.Api.Ads.AdWords.v201306.ApiException)ex.ApiException).errors)
                        {
                            int planIndex = apiInfoService.GetFailurePosition(error.fieldPath);
                            if (!string.IsNullOrEmpty(operResultMessage))
                                operResultMessage += "|";
                            operResultMessage = operResultMessage + string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}",
                                error.ApiErrorType,
                                error.fieldPath,
                                error.trigger,
                                error.errorString
                                );

                            OperFailure operFailure = new OperFailure();
                            operFailure.FailureCode = error.errorString;
                            if (planIndex != -1)
                            {
                                failIndex.Add(planIndex);
                                operFailure.FailureObj = plan[planIndex];
                            }

                            operFailure.FailureMessage = apiInfoService.GetErrorMessge(error.errorString);
                            operResult.FailureCollection.Add(operFailure);
                            operResult.Message = operResultMessage;
                        }
                        resetFailures(operResult, failIndex, plan);

                        operResult.Code = SEAPICommons.common.Entity.AGSTATUS.FAIL;
                    }

                }
                catch (Exception ex)
                {
                    log.Error("Failed to update ad group criteria. ", ex);
                    resetFailures(operResult, new List<int>(), plan);
                    operResult.Code = AGSTATUS.FAIL;
                    operResult.Message = ex.Message;
                }
            }
            return operResult;
        }

        /// <summary>
        /// 重载方法，根据推广组名称获取推广组ID
        /// </summary>
        /// <param name="planname">推广组名称</param>
        /// <returns>推广组ID</returns>
        public long GetPlanIdByName(string planname)
        {
            long planId = 0;
            // Keys are stored lowercased and trimmed, so lookups use the same form. A name that is
            // not found, or a map not filled yet (the initial state and ClearCache leave it null),
            // returns 0.
            if (_planMap != null && _planMap.ContainsKey(planname.ToLower().Trim()))
            {
                _planMap.TryGetValue(planname.ToLower().Trim(), out planId);
                return planId;
            }
            return 0;
        }


        #region 内部方法
        /// <summary>
        /// Converts a Campaign array one element at a time. Null input gives null, and an empty
        /// array gives an empty array.
        /// </summary>
        private SEPlan[] transPlan(Campaign[] campaignArray)
        {
            if (campaignArray == null) return null;
            SEPlan[] seplanArray = new SEPlan[campaignArray.Length];
            for (int i = 0; i < campaignArray.Length; i++)
            {
                seplanArray[i] = buildSEPlan(campaignArray[i]);
            }
            return seplanArray;
        }

        private SEPlan buildSEPlan(Campaign campaign)
        {
            SEPlan tmpSEPlan = new SEPlan();
            tmpSEPlan.PlanId = campaign.id;
            tmpSEPlan.PlanName = campaign.name;
            if (campaign.budget != null && campaign.budget.amount != null)
            {
                // Micros are turned back into currency units: 7500000 becomes 7.5. Without a
                // budget amount, Budget keeps the value a new SEPlan starts with.
                tmpSEPlan.Budget = (double)campaign.budget.amount.microAmount / (double)_moneyAdjustValue;
            }
            // Pause is true only for PAUSED. Any other status gives false, and the serving status
            // is mapped separately into Status.
            tmpSEPlan.Pause = campaign.status == CampaignStatus.PAUSED;
            // servingStatus is passed to GetAGStatus as its integer enum value.
            tmpSEPlan.Status = apiInfoService.GetAGStatus((int)campaign.servingStatus);
            return tmpSEPlan;
        }

        /// <summary>
        /// Adds plans to the cache and creates the map on first use. A name already present keeps
        /// its first id, and plans with an id of 0 or less are skipped. For example, a plan named
        /// "Shoes " with id 42 is stored under "shoes" only if that key is not there yet.
        /// </summary>
        private void adjustPlanMap(List<SEPlan> allPlans)
        {
            if (allPlans == null) return;
            if (_planMap == null)
            {
                _planMap = new Dictionary<string, long>();
            }
            foreach (SEPlan seplan in allPlans)
            {
                if (!_planMap.ContainsKey(seplan.PlanName.ToLower().Trim()) && seplan.PlanId > 0)
                {
                    _planMap.Add(seplan.PlanName.ToLower().Trim(), seplan.PlanId);
                }
            }
        }

        #endregion
    }
}
