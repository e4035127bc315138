/*
 * Wraps the AdWords v201306 AdGroupService so callers can list, add, update and delete ad groups
 * as SEUnit objects and get OperResult reports back. The constructor builds one AdWordsUser from
 * the auth header and gets the ad group service once, and every public call reuses it. Add, update
 * and delete each turn the input array into one batched mutate request whose operations keep the
 * input order. That order lets an error's field path be mapped back to an input index, and the
 * remaining units are then reported as aborted. Listing, adding and updating fill _unitMap, a
 * cache keyed by plan id and lowercased name, which GetUnitIdByName reads without calling the
 * service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Api.Ads.AdWords.Lib;
using Google.Api.Ads.AdWords.Util.Reports;
using Google.Api.Ads.Common.Lib;
using Google.Api.Ads.AdWords.v201306;
using Google.Api.Ads.Common.Util;
using SEAPICommons.common;
using log4net;
using Entity = SEAPICommons.common.Entity;

namespace SEAPICommons.API.google
{
    /// <summary>
    /// Google 广告组服务

    /// </summary>
    public class GoogleUnitService : BaseService, IUnitService
    {
        /// <summary>
        /// 与平台密切相关字段,Google时为广告账户
        /// </summary>
        private AdWordsUser _user;

        /// <summary>
        /// 广告计划列表缓存
        /// </summary>
        private Dictionary<long, long> _planMap = new Dictionary<long, long>();

        /// <summary>
        /// 广告组列表缓存
        /// </summary>
        private Dictionary<string, long> _unitMap = new Dictionary<string, long>();

        /// <summary>
        /// Google广告组服务

        /// </summary>
        AdGroupService adGroupService = null;

        /// <summary>
        /// 获取错误信息服务
        /// </summary>
        private IAPIInfoService apiInfoService=null;

        /// <summary>
        /// Scale from currency units to AdWords micro units, used for every bid written here; a
        /// MaxPrice of 1.25 becomes 1,250,000 micros. Convert.ToInt64 rounds the product to the
        /// nearest integer rather than truncating it.
        /// </summary>
        private long _moneyAdjustValue = 1000000;

        /// <summary>
        /// Google广告组服务
        /// </summary>
        /// <param name="header">授权对象</param>
        public GoogleUnitService(SEAuthHeader header)
            : base()
        {
            // The user and the service are obtained once here and shared by all later calls, so
            // one instance works against a single authorised user for its whole life.
            _user = buildAdWordsUser_Google(header);
            adGroupService = (AdGroupService)_user.GetService(AdWordsService.v201306.AdGroupService);
            // Used only by the add, update and delete error handlers, to turn an error's field
            // path into an operation index and an error string into a message.
            apiInfoService = new GoogleAPIInfoService();
        }

        /// <summary>
        /// 广告计划列表缓存

        /// </summary>
        public Dictionary<long, long> PlanMap
        {
            get { return _planMap; }
            // The setter replaces the dictionary itself, so a dictionary assigned here is shared
            // with the caller, and ClearCache empties it in place.
            set { _planMap = value; }
        }

        /// <summary>
        /// 广告组列表缓存

        /// </summary>
        public Dictionary<string, long> UnitMap
        {
            get { return _unitMap; }
            // Keys must have the buildKey form (plan id, underscore, lowercased trimmed name), or
            // GetUnitIdByName will not find them.
            set { _unitMap = value; }
        }

        #region IUnitService Members

        /// <summary>
        /// 清除缓存
        /// </summary>
        public void ClearCache()
        {
            // Both caches are emptied in place. GetUnitIdByName then returns 0 for every name
            // until GetUnitByPlan, AddUnit or UpdateUnit fill the cache again.
            _planMap.Clear();
            _unitMap.Clear();
        }

        /// <summary>
        /// 根据广告组编号获取广告组

        /// </summary>
        /// <param name="id">广告组编号列表</param>
        /// <returns></returns>
        public SEUnit[] GetUnitById(long[] id)
        {
            return null;        
        }

        /// <summary>
        /// 根据计划编号获取广告组

        /// </summary>
        /// <param name="planId">计划编号</param>
        /// <returns></returns>
        public SEUnit[] GetUnitByPlan(long planId)
        {
            log.Debug("Unit--GetUnitByPlan--Start--" + DateTime.Now.ToString());
            List<SEUnit> data = new List<SEUnit>();
            long campaignId = planId;
            // The plan id is used directly as the AdWords campaign id, and only groups whose
            // CampaignId equals it are selected.
            Selector selector = new Selector()
            {
                fields = new string[] { "Id", "Name", "CampaignId", "CampaignName", "Status" },
                predicates = new Predicate[] {
                          new Predicate() {
                              field = "CampaignId",
                              @operator =  PredicateOperator.EQUALS ,
                              values = new string[] { campaignId.ToString() }
                            }
                      }
            };

            try
            {
                // No paging is set on the selector, so the groups in this one returned page are
                // all that this method yields.
                AdGroupPage page = adGroupService.get(selector);
                log.Debug("Unit--GetUnitByPlan--End--" + DateTime.Now.ToString());
                if (page != null && page.entries != null)
                {
                    log.Debug(string.Format("Campaign #{0} has {1} ad group(s).", campaignId, page.entries.Length));
                    foreach (AdGroup adGroup in page.entries)
                    {
                        data.Add(buildSEUnit(adGroup));
                        log.Debug(string.Format("  Ad group name is '{0} and id is {1}.", adGroup.name, adGroup.id));
                    }
                }
                else
                {
                    log.Debug(string.Format("No ad groups found for campaign #{0}.", campaignId));
                }

            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so a failed request returns an empty array,
                // the same result as a campaign with no ad groups.
                log.Error("Failed to retrieve ad group(s).", ex);
            }

            // The caches are updated even after a failure: the plan id is recorded, and whatever
            // units were read are added to _unitMap.
            adjustPlanMap(planId);
            adjustUnitMap(data.ToArray());
            return data.ToArray();
        }

        /// <summary>
        /// 根据计划编号获取广告组编号
        /// </summary>
        /// <param name="planId">计划编号</param>
        /// <returns></returns>
        public long[] GetUnitIdByPlan(long planId)
        {
            log.Debug("Unit--GetUnitIdByPlan--Start--" + DateTime.Now.ToString());
            List<long> adGroupIds = new List<long>();
            // This runs the full GetUnitByPlan fetch, so it also refreshes both caches and returns
            // an empty array when the request fails.
            SEUnit[] unitArray = GetUnitByPlan(planId);
            log.Debug("Unit--GetUnitIdByPlan--End--" + DateTime.Now.ToString());
            foreach (SEUnit unit in unitArray)
            {
                adGroupIds.Add(unit.UnitId);
            }
            return adGroupIds.ToArray();
        }

        /// <summary>
        /// 增加广告组
        /// </summary>
        /// <param name="unit">广告组对象</param>
        /// <returns></returns>
        public OperResult AddUnit(SEUnit unit)
        {
            // The single unit is wrapped in a one-element array so it takes the batch path, where
            // any failure position is index 0.
            SEUnit[] units = new SEUnit[] { unit };
            return AddUnit(units);
        }

        /// <summary>
        /// 批量增加广告组
        /// </summary>
        /// <param name="unitArray">广告组对象数组</param>
        /// <returns></returns>
        public OperResult AddUnit(SEUnit[] unitArray)
        {
            log.Debug("Unit--AddUnit--Start--"+DateTime.Now.ToString());
            OperResult or = new OperResult();
            string message = string.Empty;
            string ids = string.Empty;
            List<long> idLst = new List<long>();
            List<SEUnit> units = new List<SEUnit>();
            // A null or empty array sends no request and returns the fresh OperResult untouched.
            if (unitArray != null && unitArray.Length > 0)
            {
                List<AdGroupOperation> adGroupOperations = new List<AdGroupOperation>();
                foreach (SEUnit unit in unitArray)
                {
                    long planId = unit.PlanId;

                    AdGroup adGroup = new AdGroup();
                    adGroup.name = unit.UnitName;
                    // Pause maps to PAUSED and anything else to ENABLED; no other status is set on
                    // creation here.
                    if (unit.Pause)
                    {
                        adGroup.status = AdGroupStatus.PAUSED;
                    }
                    else
                    {
                        adGroup.status = AdGroupStatus.ENABLED;
                    }
                    adGroup.campaignId = planId;

                    BiddingStrategyConfiguration biddingConfig = new BiddingStrategyConfiguration();

                    CpcBid bid = new CpcBid();
                    bid.bid = new Money();
                    // The same MaxPrice is written as both the search bid and the content bid,
                    // scaled to micros.
                    bid.bid.microAmount = System.Convert.ToInt64(unit.MaxPrice *_moneyAdjustValue);

                    bid.contentBid = new Money();
                    bid.contentBid.microAmount = System.Convert.ToInt64(unit.MaxPrice * _moneyAdjustValue);

                    biddingConfig.bids = new Bids[] { bid };
                    adGroup.biddingStrategyConfiguration = biddingConfig;

                    AdGroupOperation adGroupOperation = new AdGroupOperation();
                    adGroupOperation.@operator = Operator.ADD;
                    adGroupOperation.operand = adGroup;
                    // Operations are appended in input order, which is what lets an error position
                    // from the service be used as an index into unitArray.
                    adGroupOperations.Add(adGroupOperation);
                }

                try
                {
                    // All units go in one mutate call; a rejected request ends up in the catch
                    // blocks below instead of returning values.
                    AdGroupReturnValue retVal = adGroupService.mutate(adGroupOperations.ToArray());
                    log.Debug("Unit--AddUnit--End--" + DateTime.Now.ToString());

                    if (retVal != null && retVal.value != null && retVal.value.Length > 0)
                    {
                        foreach (AdGroup adGroupNew in retVal.value)
                        {
                            units.Add(buildSEUnit(adGroupNew));
                            // ids collects the returned ids as a comma-separated list for the log
                            // line, for example "101, 102".
                            if (!string.IsNullOrEmpty(ids)) ids += ", ";
                            ids += adGroupNew.id;
                            idLst.Add(adGroupNew.id);
                            log.Debug(string.Format("New ad with id = \"{0}\"  was created.", adGroupNew.id));
                        }
                    }

                    string msg = "[Google.AdGroup] Add - result={" + ids + "}";
                    // The call counts as a success whenever the service returned a value array;
                    // only a null array is logged as an error and marked FAIL.
                    if (retVal.value == null)
                    {
                        log.Error(msg);
                        or.Code = Entity.AGSTATUS.FAIL;
                    }
                    else
                    {
                        or.Code = Entity.AGSTATUS.SUCESS;
                        log.Debug(msg);
                    }
                    // Newly created groups are added to _unitMap, so GetUnitIdByName can find them
                    // without a fetch.
                    adjustUnitMap(units.ToArray());
                    // message is still empty at this point, so a successful call carries an empty
                    // Message and the created units in Obj.
                    or.Message = message;
                    or.Obj = units.ToArray();
                }
                catch (AdWordsApiException apiException)
                {
                    if (apiException.ApiException != null)
                    {
                        List<int> failureIndexs = new List<int>();
                        // Each ApiError is mapped to an operation index through its field path. In
                        // this method an error that maps to -1 is skipped and leaves no failure
                        // entry.
                        foreach (ApiError error in ((ApiException)apiException.ApiException).errors)
                        {
                            int errorPostion = apiInfoService.GetFailurePosition(error.fieldPath);
                            if (errorPostion != -1)
                            {
                                failureIndexs.Add(errorPostion);
                                if (!string.IsNullOrEmpty(message)) message += "|";
                                message += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}",
                                    error.ApiErrorType, error.fieldPath, error.trigger, error.errorString);

                                Entity.OperFailure failure = new Entity.OperFailure();
                                failure.FailureCode = error.errorString;
                                // errorPostion indexes unitArray directly, which relies on the
                                // operations having been built one per unit in input order.
                                failure.FailureObj = unitArray[errorPostion];
                                failure.FailureMessage = apiInfoService.GetErrorMessge(error.errorString);
                                or.FailureCollection.Add(failure);
                                or.Message = message;
                            }

                           
                        }
                        // Every unit whose index no error named is then added with the
                        // aborted-operation message, so each input unit appears in
                        // FailureCollection.
                        resetFailures(or, failureIndexs, unitArray);
                        or.Code = Entity.AGSTATUS.FAIL;
                    }

                }
                catch (Exception e)
                {
                    // Other exceptions are logged, and every unit is reported as failed.
                    log.Error("Failed to create ad group.", e);
                    resetFailures(or, new List<int>(), unitArray);
                    or.Code = Entity.AGSTATUS.FAIL;
                }
            }
            return or;
        }


        /// <summary>
        /// 更新广告组
        /// </summary>
        /// <param name="unit">广告组对象</param>
        /// <returns></returns>
        public OperResult UpdateUnit(SEUnit unit)
        {
            // The single unit becomes a one-element batch, so any reported failure position is 0.
            SEUnit[] units = new SEUnit[] { unit };
            return UpdateUnit(units);
        }


        /// <summary>
        /// 批量更新广告组
        /// </summary>
        /// <param name="unitArray">广告组对象数组</param>
        /// <returns></returns>
        public OperResult UpdateUnit(SEUnit[] unitArray)
        {
            log.Debug("Unit--UpdateUnit--Start--" + DateTime.Now.ToString());
            OperResult or = new OperResult();
            string message = string.Empty;
            string ids = string.Empty;
            List<long> idLst = new List<long>();
            List<SEUnit> units = new List<SEUnit>();
            if (unitArray != null && unitArray.Length > 0)
            {
                List<AdGroupOperation> adGroupOperations = new List<AdGroupOperation>();
                foreach (SEUnit unit in unitArray)
                {
                    AdGroup greq = new AdGroup();
                    // The group is targeted by UnitId. Name, status and campaign id are always
                    // sent from the SEUnit, so they overwrite the stored values even when the
                    // caller means to change only one of them.
                    greq.id = unit.UnitId;

                    if (unit.Pause)
                    {
                        greq.status = AdGroupStatus.PAUSED;
                    }
                    else
                    {
                        greq.status = AdGroupStatus.ENABLED;
                    }

                    greq.campaignId = unit.PlanId;
                    greq.name = unit.UnitName;
                    // A MaxPrice of zero or below sends no bidding configuration, so this update
                    // does not set bids; a MaxPrice of 0.5 writes 500,000 micros to both bids.
                    if (unit.MaxPrice > 0)
                    {
                        BiddingStrategyConfiguration biddingConfig = new BiddingStrategyConfiguration();
                        CpcBid bid = new CpcBid();
                        bid.bid = new Money();
                        bid.bid.microAmount = System.Convert.ToInt64(unit.MaxPrice * _moneyAdjustValue);

                        bid.contentBid = new Money();
                        bid.contentBid.microAmount = System.Convert.ToInt64(unit.MaxPrice * _moneyAdjustValue);

                        biddingConfig.bids = new Bids[] { bid };
                        greq.biddingStrategyConfiguration = biddingConfig;
                    }

                    AdGroupOperation adGroupOperation = new AdGroupOperation();
                    adGroupOperation.operand = greq;
                    // SET changes the existing group identified by id rather than creating a new
                    // one.
                    adGroupOperation.@operator = Operator.SET;
                    adGroupOperations.Add(adGroupOperation);
                }

                try
                {
                    AdGroupReturnValue retVal = adGroupService.mutate(adGroupOperations.ToArray());
                    log.Debug("Unit--UpdateUnit--End--" + DateTime.Now.ToString());

                    if (retVal != null && retVal.value != null && retVal.value.Length > 0)
                    {
                        foreach (AdGroup adGroupNew in retVal.value)
                        {
                            units.Add(buildSEUnit(adGroupNew));
                            if (!string.IsNullOrEmpty(ids)) ids += ", ";
                            ids += adGroupNew.id;
                            idLst.Add(adGroupNew.id);
                            log.Debug(string.Format("Ad Group with id = \"{0}\"  was updated.", adGroupNew.id));
                        }
                    }
                    string msg = "[Google.AdGroup] Update - result={" + ids + "}";
                    if (retVal.value == null)
                    {
                        log.Error(msg);
                        or.Code = Entity.AGSTATUS.FAIL;
                    }
                    else
                    {
                        or.Code = Entity.AGSTATUS.SUCESS;
                        log.Debug(msg);
                    }
                    // A key already present keeps its first id, so a renamed group is cached under
                    // its new name while its old key also stays.
                    adjustUnitMap(units.ToArray());
                    or.Message = message;
                    or.Obj = units.ToArray();
                }
                catch (AdWordsApiException apiException)
                {
                    if (apiException.ApiException != null)
                    {
                        List<int> failureIndexs = new List<int>();
                        // Unlike AddUnit, every error produces a failure entry here; one whose
                        // field path maps to no operation keeps a null FailureObj.
                        foreach (ApiError error in ((ApiException)apiException.ApiException).errors)
                        {
                            if (!string.IsNullOrEmpty(message)) message += "|";
                            message += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}",
                                error.ApiErrorType, error.fieldPath, error.trigger, error.errorString);

                            Entity.OperFailure  failure=new Entity.OperFailure();
                            failure.FailureCode = error.errorString;
                            int errorPostion = apiInfoService.GetFailurePosition(error.fieldPath);
                            if (errorPostion != -1)
                            {
                                failureIndexs.Add(errorPostion);
                                failure.FailureObj = unitArray[errorPostion];
                            }
                            failure.FailureMessage = apiInfoService.GetErrorMessge(error.errorString);
                            or.FailureCollection.Add(failure);
                            or.Message = message;
                        }
                        // Units that no error named are appended as aborted, as in AddUnit.
                        resetFailures(or, failureIndexs, unitArray);
                        or.Code = Entity.AGSTATUS.FAIL;
                    }
                }
                catch (Exception e)
                {
                    log.Error("Failed to update ad group.", e);
                    resetFailures(or, new List<int>(), unitArray);
                    or.Code = Entity.AGSTATUS.FAIL;
                }
            }
            return or;
        }

        /// <summary>
        /// 删除广告组
        /// </summary>
        /// <param name="unit">广告组对象数组</param>
        /// <returns></returns>
        public OperResult DeleteUnit(SEUnit[] unit)
        {
            log.Debug("Unit--DeleteUnit--Start--" + DateTime.Now.ToString());
            OperResult or = new OperResult();

            // Only the UnitId of each SEUnit is used. The array is read before any check, so it
            // must not be null.
            long[] unitId = new long[unit.Length];
            for (int i = 0; i < unit.Length; i++)
            {
                unitId[i] = unit[i].UnitId;
            }

            string message = string.Empty;
            string ids = string.Empty;
            List<long> idLst = new List<long>();
            if (unitId.Length > 0 && unitId != null)
            {
                List<AdGroupOperation> adGroupOperations = new List<AdGroupOperation>();
                foreach (long unitIdCur in unitId)
                {
                    AdGroup adGroup = new AdGroup();
                    adGroup.id = unitIdCur;
                    // Deletion is sent as a SET that changes the status to DELETED, not as a
                    // separate remove operation.
                    adGroup.status = AdGroupStatus.DELETED;

                    AdGroupOperation adGroupOperation = new AdGroupOperation();
                    adGroupOperation.operand = adGroup;
                    adGroupOperation.@operator = Operator.SET;
                    adGroupOperations.Add(adGroupOperation);
                }

                try
                {
                    AdGroupReturnValue retVal = adGroupService.mutate(adGroupOperations.ToArray());
                    log.Debug("Unit--DeleteUnit--End--" + DateTime.Now.ToString());
                 
                    // Returned groups are only logged and their ids collected. _unitMap is left
                    // unchanged, so GetUnitIdByName keeps returning a deleted group's id until
                    // ClearCache.
                    if (retVal != null && retVal.value != null && retVal.value.Length > 0)
                    {
                        foreach (AdGroup adGroupNew in retVal.value)
                        {
                            if (!string.IsNullOrEmpty(ids)) ids += ", ";
                            ids += adGroupNew.id;
                            idLst.Add(adGroupNew.id);
                            log.Debug(string.Format("Ad Group with id = \"{0}\"  was deleted.", adGroupNew.id));
                        }
                    }
                    string msg = "[Google.AdGroup] Delete - result={" + ids + "}";
                    if (retVal.value == null)
                    {
                        log.Error(msg);
                        or.Code = Entity.AGSTATUS.FAIL;
                    }
                    else
                    {
                        or.Code = Entity.AGSTATUS.SUCESS;
                        log.Debug(msg);
                    }
                    or.Message = message;
                    // Here Obj holds the returned ids as a long[], not SEUnit objects as in add
                    // and update.
                    or.Obj = idLst.ToArray();
                }
                catch (AdWordsApiException apiException)
                {
                    if (apiException.ApiException != null)
                    {
                        List<int> failureIndexs = new List<int>();
                        foreach (ApiError error in ((ApiException)apiException.ApiException).errors)
                        {
                            if (!string.IsNullOrEmpty(message)) message += "|";
                            message += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}",
                                error.ApiErrorType, error.fieldPath, error.trigger, error.errorString);

                            Entity.OperFailure failure = new Entity.OperFailure();
                            failure.FailureCode = error.errorString;
                            int errorPostion = apiInfoService.GetFailurePosition(error.fieldPath);
                            if (errorPostion != -1)
                            {
                                failureIndexs.Add(errorPostion);
                                // FailureObj is the input SEUnit at the operation's index.
                                failure.FailureObj = unit[errorPostion];
                            }
                            failure.FailureMessage = apiInfoService.GetErrorMessge(error.errorString);
                            or.FailureCollection.Add(failure);
                            or.Message = message;
                        }
                        resetFailures(or, failureIndexs, unit);
                        or.Code = Entity.AGSTATUS.FAIL;
                    }

                }
                catch (Exception e)
                {
                    log.Error("Failed to delete ad group.", e);
                    resetFailures(or, new List<int>(), unit);
                    or.Code = Entity.AGSTATUS.FAIL;
                }
            }
            return or;
        }

        /// <summary>
        /// 根据计划编号及广告位名称获取广告组编号

        /// </summary>
        /// <param name="planId">计划编号</param>
        /// <param name="unitName">广告组名称</param>
        /// <returns></returns>
        public long GetUnitIdByName(long planId, string unitName)
        {
            long unitId = 0;
            // The lookup ignores case and surrounding spaces because buildKey lowercases and
            // trims. The service is never called, so a name that no earlier fetch, add or update
            // cached returns 0.
            string key = buildKey(planId, unitName);
            if (_unitMap.ContainsKey(key))
            {
                _unitMap.TryGetValue(key, out unitId);
                return unitId;
            }
            else
            {
                return 0;
            }
        }

        #endregion

        /// <summary>
        /// 清理对象数组中广告组错误列表
        /// </summary>
        /// <param name="or">批量操作结果</param>
        /// <param name="failureIndexs">广告组失败原因列表</param>
        /// <param name="units">广告组对象数组</param>
        private void resetFailures(OperResult or, List<int> failureIndexs, SEUnit[] units)
        {
            // With no units there is nothing to mark, and FailureCollection is left as the caller
            // built it.
            if (units == null || units.Length == 0) return;

            for (int i = 0; i < units.Length; i++)
            {
              // Contains only tests for presence, so duplicate indexes in failureIndexs do no harm
              // and each unnamed index gets exactly one entry; for 3 units with failures at [1],
              // indexes 0 and 2 are added.
              if(!failureIndexs.Contains(i))
              {
                  Entity.OperFailure failure = new Entity.OperFailure();
                  failure.FailureObj = units[i];
                  // FailureCode stays null on these entries, which tells them apart from failures
                  // the service reported.
                  failure.FailureMessage = "操作已中止";
                  or.FailureCollection.Add(failure);
              }
            }
        }

        /// <summary>
        /// 将Google广告组对象转换为SEAPICommons广告组对象
        /// </summary>
        /// <param name="adGroup">Google广告组对象</param>
        /// <returns></returns>
        private SEUnit buildSEUnit(AdGroup adGroup)
        {
            SEUnit unit = new SEUnit();
            unit.UnitId = adGroup.id;
            unit.UnitName = adGroup.name;
            unit.PlanId = adGroup.campaignId;
            // Pause is true only for PAUSED; ENABLED and DELETED both give false. MaxPrice is not
            // read back from the group's bids.
            unit.Pause = adGroup.status.Equals(AdGroupStatus.PAUSED);
            return unit;
        }

        /// <summary>
        /// 将Google广告组对象数组转换为SEAPICommons广告组对象数组
        /// </summary>
        /// <param name="adGroup">Google广告组对象数组</param>
        /// <returns></returns>
        private SEUnit[] buildSEUnit(AdGroup[] adGroup)
        {
            SEUnit[] unitArray = new SEUnit[adGroup.Length];
            if (adGroup != null)
            {
                for (int i = 0; i < adGroup.Length; i++)
                {
                    // Each AdGroup becomes the SEUnit at the same index.
                    unitArray[i] = buildSEUnit(adGroup[i]);
                }
            }
            return unitArray;
        }

        /// <summary>
        /// 将planid及unitname组成成标识符

        /// </summary>
        /// <param name="planid">计划编号</param>
        /// <param name="unitname">广告组名称</param>
        /// <returns></returns>
        private string buildKey(long planid, string unitname)
        {
            // Plan 42 with name " Shoes " gives "42_shoes". The name must not be null, and ToLower
            // uses the current culture.
            return planid + "_" + unitname.ToLower().Trim();
        }

        /// <summary>
        /// 将计划编号列表与计划对象进行匹配

        /// </summary>
        /// <param name="planId">计划编号</param>
        private void adjustPlanMap(long planId)
        {
            // The plan id maps to itself. Ids of zero or below, and ids already present, are
            // ignored.
            if (!_planMap.ContainsKey(planId) && planId > 0)
            {
                _planMap.Add(planId, planId);
            }
        }

        /// <summary>
        /// 将广告组编号列表与广告组对象进行匹配
        /// </summary>
        /// <param name="uns">广告组对象</param>
        private void adjustUnitMap(SEUnit[] uns)
        {
            foreach (SEUnit un in uns)
            {
                // Adding only when the key is absent keeps the first id seen for a plan and name.
                // A later group with the same name in the same plan does not replace it, and units
                // with ids of zero or below are skipped.
                if (!_unitMap.ContainsKey(buildKey(un.PlanId, un.UnitName)) && un.UnitId > 0)
                {
                    _unitMap.Add(buildKey(un.PlanId, un.UnitName), un.UnitId);
                }
            }
        }

    }
}
