/*
 * Reads, adds, updates and removes the keyword criteria of an ad group (a unit here) through the
 * AdWords v201306 AdGroupCriterionService, converting between SEKeyword objects and the library's
 * BiddableAdGroupCriterion. The unit queries make one filtered get call. The write methods turn
 * each SEKeyword into one operation, send the whole batch in one mutate call, and fold the
 * returned values and errors into an OperResult with a SUCESS, PARTIAL_FAIL or FAIL code plus a
 * FailureCollection. Prices move between currency units and micro units through _moneyAdjustValue.
 * Two in-memory dictionaries cache seen unit ids and a unit, keyword and match type to keyword id
 * cross reference: GetKeywordByUnit and AddKeyword fill them, GetKeywordIdByName reads them and
 * ClearCache empties them.
 */
using Google.Api.Ads.AdWords.Lib;
using Google.Api.Ads.AdWords.v201306;
using Google.Api.Ads.Common.Lib;
using Google.Api.Ads.Common.Util.Reports;
using SEAPICommons.common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace SEAPICommons.API.google
{
    /// <summary>
    /// Each instance is bound to the SEAuthHeader given to its constructor and keeps its own user,
    /// service proxy and caches, so cached ids from one instance are not seen by another.
    /// </summary>
    public class GoogleKeywordService:BaseService,IKeywordService
    {
        /// <summary>
        /// Every query and mutation in this class goes through this proxy's get or mutate method.
        /// </summary>
        private AdGroupCriterionService adGroupCriterionService;
        private AdWordsUser _user = null;

        /// <summary>
        /// 推广单元ID缓存
        /// </summary>
        private Dictionary<Int64, Int64> _unitMap = new Dictionary<long, long>();
        /// <summary>
        /// SE关键字ID——语句关键字+匹配方式缓存
        /// </summary>
        private Dictionary<String, Int64> _keywordMap = new Dictionary<string, long>();

        /// <summary>
        /// Maps match-type codes in both directions and maps error strings to messages. It also
        /// turns an error's fieldPath into the index of the failing operation; the callers treat -1
        /// as no index.
        /// </summary>
        private IAPIInfoService apiInfoService = null;
        /// <summary>
        /// For example, a price of 1.25 is sent as 1250000 micro units, and a returned microAmount
        /// of 1250000 is read back as 1.25.
        /// </summary>
        private long _moneyAdjustValue = 1000000L;//单价需要做数据转换,谷歌目前为微分,转换成元需要除以1000000
        public GoogleKeywordService(SEAuthHeader header)
        {
            // The user must exist before the next line, because the service proxy is obtained from
            // it.
            this._user = buildAdWordsUser_Google(header);
            // GetService returns a general service object for the requested signature, so it is
            // cast to the concrete proxy type used by every method below.
            this.adGroupCriterionService = (AdGroupCriterionService)this._user.GetService(AdWordsService.v201306.AdGroupCriterionService);

            // Created here once and shared by every read and write method for match-type,
            // error-message and position lookups.
            this.apiInfoService = new GoogleAPIInfoService();
        }

        #region 缓存相关
        /// <summary>
        /// The getter hands out the live dictionary, not a copy, and the setter replaces it
        /// outright. Changes made through either are therefore seen by adjustUnitMap and
        /// ClearCache.
        /// </summary>
        public Dictionary<long, long> UnitMap
        {
            get
            {
                return _unitMap;
            }
            set
            {
                _unitMap = value;
            }
        }

        /// <summary>
        /// Keys come from buildKey over the unit id and the keyword text joined to its match type;
        /// values are keyword ids. The getter returns the live dictionary, as with UnitMap.
        /// </summary>
        public Dictionary<string, long> KeywordMap
        {
            get
            {
                return _keywordMap;
            }
            set
            {
                _keywordMap = value;
            }
        }

        /// <summary>
        /// 清空缓存
        /// </summary>
        public void ClearCache()
        {
            // Both maps are emptied in place, so a dictionary a caller obtained through UnitMap or
            // KeywordMap is emptied too.
            this._unitMap.Clear();
            this._keywordMap.Clear();
        }
        #endregion

        #region 关键字查询
        public SEKeyword[] GetKeywordById(long[] id)
        {
            SEKeyword[] kws = null;
            return kws;
        }

        /// <summary>
        /// 根据推广单元ID获取关键字列表     
        /// </summary>
        /// <param name="unitId"></param>
        /// <returns></returns>
        public SEKeyword[] GetKeywordByUnit(long unitId)
        {
            BaseService.log.Debug("Keyword--GetKeywordByUnit--Start--" + DateTime.Now.ToString());
            List<SEKeyword> kws = new List<SEKeyword>();

            // Only the fields read below are requested. The single predicate limits results to the
            // given ad group, but the page can still hold negative and non-keyword criteria, which
            // the loop filters out.
            Selector ads = new Selector()
            {
                fields = new string[] { 
                    "Id", 
                    "AdGroupId", 
                    "KeywordText",
                    "PlacementUrl",
                    "MaxCpc",
                    "DestinationUrl",
                    },
                    predicates = new Predicate[] {
                        new Predicate() {
                            field = "AdGroupId",
                            @operator = PredicateOperator.EQUALS,
                            values = new string[] { unitId.ToString() }
                        }
                }
            };
            try
            {
                // One get call is made, and only the entries of the page it returns are read.
                AdGroupCriterionPage page = this.adGroupCriterionService.get(ads);
                BaseService.log.Debug("Keyword--GetKeywordByUnit--End--" + DateTime.Now.ToString());
                if (page != null && page.entries != null)
                {
                    foreach (AdGroupCriterion adGroupCriterion in page.entries)
                    {
                        // Negative criteria are only logged; they are never returned or cached.
                        bool isNegative = adGroupCriterion is NegativeAdGroupCriterion;
                        // Criteria of any type other than Keyword are skipped without logging.
                        if (adGroupCriterion.criterion is Keyword)
                        {
                            Keyword keyword = (Keyword)adGroupCriterion.criterion;
                            if (isNegative)
                            {
                                BaseService.log.Debug(string.Format("Negative keyword ad group criterion with ad group ID = '{0}', criterion ID = '{1}', and text = '{2}' was found.", adGroupCriterion.adGroupId, keyword.id, keyword.text));
                            }
                            else
                            {
                                SEKeyword kw = new SEKeyword();
                                kw.Keyword = keyword.text;
                                kw.KeywordId = keyword.id;
                                // The library enum is cast to its integer and mapped to this
                                // program's match-type code. AddKeyword and UpdateKeyword map the
                                // other way with GetSEMatchType.
                                kw.MatchType = this.apiInfoService.GetAGMatchType((Int32)keyword.matchType);

                                BiddableAdGroupCriterion bagCriterion = (BiddableAdGroupCriterion)adGroupCriterion;
                                kw.PcDestinationUrl = bagCriterion.destinationUrl;
                                kw.UnitId = bagCriterion.adGroupId;
                                kw.Pause = bagCriterion.userStatus == UserStatus.PAUSED;//（ENABLED=0, PAUSED=2,REMOVED=1）
                                // Non-negative criteria are assumed to be
                                // BiddableAdGroupCriterion. A criterion with no
                                // biddingStrategyConfiguration is kept without a price.
                                Bids[] bids = bagCriterion.biddingStrategyConfiguration != null ? bagCriterion.biddingStrategyConfiguration.bids : null;
                                if (bids != null)
                                {
                                    // Only the first CpcBid sets Price, and the loop stops there.
                                    // For example, a microAmount of 350000 gives 0.35. If no
                                    // CpcBid is present, Price is not assigned.
                                    foreach (Bids bid in bids.ToList())
                                    {
                                        if (bid is CpcBid)
                                        {
                                            kw.Price = (Double)(bid as CpcBid).bid.microAmount / (Double)_moneyAdjustValue;
                                            break;
                                        }
                                    }//foreach
                                }
                             
                                kws.Add(kw);

                                BaseService.log.Debug(string.Format("Keyword ad group criterion with ad group ID = '{0}', criterion ID = '{1}', text = '{2}' and matchType = '{3} was found.",
                                    adGroupCriterion.adGroupId, keyword.id, keyword.text, keyword.matchType));
                            }
                        }
                    }
                }
                else
                {
                    BaseService.log.Debug("No ad group criteria found.");
                }
            }
            catch (Exception e)
            {
                BaseService.log.Error("Failed to retrieve criteria. Exception says \"{0}\"",e);
                // Rethrowing after logging means callers see the failure and no partial list is
                // returned.
                throw;
            }
            // The cache is updated only after a successful call.
            adjustUnitMap(unitId);
            // The keys stored here use the match type from GetAGMatchType. This is the same form
            // AddKeyword writes after getKeyword normalises its inputs, so both paths build
            // matching keys.
            adjustKeywordMap(kws.ToArray());
            return kws.ToArray();
        }

        /// <summary>
        /// 根据推广单元ID获取关键字ID列表
        /// </summary>
        /// <param name="unitId"></param>
        /// <returns></returns>
        public long[] GetKeywordIdByUnit(long unitId)
        {
            BaseService.log.Debug("Keyword--GetKeywordIdByUnit--Start--" + DateTime.Now.ToString());
            List<long> kwIds = new List<long>();
            // Only Id is requested, because nothing but the ids is collected.
            Selector ads = new Selector()
            {
                fields = new String[] { "Id" },
                predicates = new Predicate[]{
                    new Predicate()
                    {
                        field="AdGroupId",
                        @operator=PredicateOperator.EQUALS,
                        values=new string[]{unitId.ToString()}
                    }
                }
            };

            try
            {
                AdGroupCriterionPage page = this.adGroupCriterionService.get(ads);
                BaseService.log.Debug("Keyword--GetKeywordIdByUnit--End--" + DateTime.Now.ToString());
                if (page != null && page.entries != null)
                {
                    foreach (AdGroupCriterion adGroupCriterion in page.entries)
                    {
                        bool isNegative = adGroupCriterion is NegativeAdGroupCriterion;
                        if (adGroupCriterion.criterion is Keyword)
                        {
                            Keyword keyword = (Keyword)adGroupCriterion.criterion;
                            if (isNegative)
                            {
                                BaseService.log.Debug(string.Format("Negative keyword ad group criterion with ad group ID = '{0}', criterion ID = '{1}', and text = '{2}' was found.", adGroupCriterion.adGroupId, keyword.id, keyword.text));
                            }
                            else
                            {
                                // Only non-negative keyword criteria contribute ids. Unlike
                                // GetKeywordByUnit, this method leaves both caches as they are.
                                kwIds.Add(keyword.id);
                                BaseService.log.Debug(string.Format("Keyword ad group criterion with ad group ID = '{0}', criterion ID = '{1}', was found.", adGroupCriterion.adGroupId, keyword.id));
                            }
                        }
                    }
                }
                else
                {
                    BaseService.log.Debug("No ad group criteria found.");
                }
            }
            catch (Exception e)
            {
                // The error is logged and not rethrown. The caller receives whatever ids were
                // gathered before the exception, possibly none.
                BaseService.log.Error("Failed to retrieve criteria.", e);
            }
            
            return kwIds.ToArray();
        }

        #endregion

        #region 关键字操作
        /// <summary>
        /// The single keyword is wrapped in a one-element array so the batch path handles it,
        /// including the failure bookkeeping.
        /// </summary>
        public OperResult AddKeyword(SEKeyword sekeyword)
        {
            SEKeyword[] kws = new SEKeyword[1];
            kws[0] = sekeyword;
            return AddKeyword(kws);
        }

        /// <summary>
        /// 添加关键字
        /// </summary>
        /// <param name="kwArray"></param>
        /// <returns></returns>
        public OperResult AddKeyword(SEKeyword[] kwArray)
        {
            BaseService.log.Debug("Keyword--AddKeyword--Start--" + DateTime.Now.ToString());
            // If kwArray is null or empty, no call is made and this result is returned with its
            // default Code and an empty FailureCollection.
            OperResult result = new OperResult();
            string failures = string.Empty;
            string keywordIds = string.Empty;
            List<SEKeyword> addedKeywords = new List<SEKeyword>();
            List<long> addedKeywordIds = new List<long>();

            if (kwArray != null && kwArray.Length > 0)
            {
                List<AdGroupCriterionOperation> aList = new List<AdGroupCriterionOperation>();
                foreach (SEKeyword kw in kwArray)
                {
                    // Each SEKeyword must already carry the UnitId of the ad group that should
                    // receive it.
                    long adGroupId = kw.UnitId;
                    Keyword keyword = new Keyword();
                    keyword.text = kw.Keyword;
                    // The program's match-type code is converted to the library enum. getKeyword
                    // later maps it back so the cached key agrees with the one GetKeywordByUnit
                    // builds.
                    keyword.matchType = (KeywordMatchType)this.apiInfoService.GetSEMatchType(kw.MatchType);
                    BiddableAdGroupCriterion biddableAdGroupCriterion = new BiddableAdGroupCriterion();
                    biddableAdGroupCriterion.adGroupId = adGroupId;
                    biddableAdGroupCriterion.criterion = keyword;
                    biddableAdGroupCriterion.destinationUrl = kw.PcDestinationUrl;
                    //ENABLED,PAUSED,REMOVED           
                    if (kw.Pause)
                    {
                        biddableAdGroupCriterion.userStatus = UserStatus.PAUSED;
                    }
                    else
                    {
                        biddableAdGroupCriterion.userStatus = UserStatus.ENABLED;
                    }

                    //最大CPC出价（广告展现一次您愿意支付的最高金额）。这是每次点击的费用上限，
                    BiddingStrategyConfiguration biddingStrategyConfiguration = new BiddingStrategyConfiguration();
                    CpcBid cpcBid = new CpcBid();
                    cpcBid.bid = new Money();                
                    // A bid is always sent when adding, even for a price of zero. Convert.ToInt64
                    // rounds rather than truncates, so a product of 123456.7 is sent as 123457.
                    cpcBid.bid.microAmount = Convert.ToInt64(kw.Price* _moneyAdjustValue);
                    biddingStrategyConfiguration.bids = new Bids[] { cpcBid };
                    biddableAdGroupCriterion.biddingStrategyConfiguration = biddingStrategyConfiguration;

                    // Exactly one operation is made per input, in input order. This is what lets
                    // an error index from GetFailurePosition be used directly as an index into
                    // kwArray.
                    AdGroupCriterionOperation operation = new AdGroupCriterionOperation();
                    operation.@operator = Operator.ADD;
                    operation.operand = biddableAdGroupCriterion;
                    aList.Add(operation);
                }
                try
                {
                    // The whole batch goes out in one call. Its outcome is then read from value,
                    // from partialFailureErrors, or from the exception caught below.
                    AdGroupCriterionReturnValue retVal = this.adGroupCriterionService.mutate(aList.ToArray());//实务过程中，通常处理批处理中的错误操作
                    BaseService.log.Debug("Keyword--AddKeyword--End--" + DateTime.Now.ToString());
                    if (retVal != null && retVal.value != null && retVal.value.Length > 0)
                    {

                        // Each returned criterion is matched back to its input by unit id and
                        // text. The match writes the new id into that input object, so kwArray
                        // itself is modified.
                        foreach (AdGroupCriterion newCriterion in retVal.value)
                        {
                            // The cast to Keyword holds because every operand built above carries
                            // a Keyword criterion.
                            SEKeyword addedKw = getKeyword(newCriterion.adGroupId, newCriterion.criterion.id, ((Keyword)newCriterion.criterion).text, kwArray);
                            if (addedKw != null)
                            {
                                addedKeywords.Add(addedKw);
                            }
                            // keywordIds feeds only the log line; for example, ids 11 and 12 give
                            // "11, 12".
                            if (!string.IsNullOrEmpty(keywordIds))
                                keywordIds += ", ";
                            keywordIds = keywordIds + (newCriterion.criterion.id);
                            addedKeywordIds.Add(newCriterion.criterion.id);
                            BaseService.log.Debug(string.Format("New ad with id = \"{0}\"  was created.", newCriterion.criterion.id));
                        }
                    }

                    // Each partial error becomes one OperFailure and one entry in failures, with
                    // entries separated by '|'.
                    if (retVal != null && retVal.partialFailureErrors != null)
                    {

                        foreach (ApiError error in retVal.partialFailureErrors)
                        {
                            if (!string.IsNullOrEmpty(failures))
                                failures += '|';

                            failures += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}",
                                error.ApiErrorType, error.fieldPath, error.trigger, error.errorString);

                            SEAPICommons.common.Entity.OperFailure failure = new SEAPICommons.common.Entity.OperFailure();

                            failure.FailureCode = error.errorString;                        
                            failure.FailureMessage = this.apiInfoService.GetErrorMessge(error.errorString);                      
                            // When the position is -1, the failure is still recorded but has no
                            // FailureObj or FailurePosition.
                            int position = this.apiInfoService.GetFailurePosition(error.fieldPath);
                            if (position != -1)
                            {
                                failure.FailureObj = kwArray[position];
                                failure.FailurePosition = position;                            
                            }
                            else
                            {
                                BaseService.log.Debug(string.Format("A failure for the following reason: '{0}' has occurred.\n", error.errorString));
                            }
                            result.FailureCollection.Add(failure);
                        }
                    }
                    string logInfo = "[Google.KeyWord] Add - result={" + keywordIds + "}, failures=" + failures;
                    // When partial failure is reported, a null value list is treated as total
                    // failure. If retVal itself is null, this line throws, and the general catch
                    // below reports every keyword as failed.
                    if (retVal.value == null)
                    {
                        BaseService.log.Error(logInfo);
                        result.Code = SEAPICommons.common.Entity.AGSTATUS.FAIL;
                    }                       
                    else
                    {
                        // A non-null value list with no partial errors gives SUCESS. With partial
                        // errors present the result is PARTIAL_FAIL, whatever value holds.
                        if(retVal.partialFailureErrors == null)
                            result.Code = SEAPICommons.common.Entity.AGSTATUS.SUCESS;   ////成功
                        else
                            result.Code = SEAPICommons.common.Entity.AGSTATUS.PARTIAL_FAIL;  //部分成功
                        BaseService.log.Debug(logInfo);
                    }

                    //将新增的关键字添加到缓存
                    if (retVal.value != null && retVal.value.Length>0)
                    {
                        // Only inputs that getKeyword matched are cached, under the ids it wrote
                        // into them.
                        adjustKeywordMap(addedKeywords.ToArray());
                    }
                    result.Message = failures;
                    // Obj holds the matched input objects, now carrying their new ids, not the
                    // criteria the API returned.
                    result.Obj = addedKeywords.ToArray();
                }

                catch (Google.Api.Ads.AdWords.Lib.AdWordsApiException e)
                {                                     
                    // When mutate throws an API exception, each listed error is recorded as in the
                    // partial case. Its index is also remembered so resetFailures does not add a
                    // second entry for that keyword.
                    if (e.ApiException != null)
                    {
                        List<int> failureIndexs = new List<int>();
                        foreach (ApiError error in e.ApiException.errors)
                        {
                            if (!string.IsNullOrEmpty(failures))
                                failures += '|';

                            failures += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}",
                                error.ApiErrorType, error.fieldPath, error.trigger, error.errorString);
                            SEAPICommons.common.Entity.OperFailure failure = new SEAPICommons.common.Entity.OperFailure();
                            failure.FailureCode = error.errorString;
                            int position = this.apiInfoService.GetFailurePosition(error.fieldPath);
                            failure.FailureMessage = this.apiInfoService.GetErrorMessge(error.errorString);
                            if (position != -1)
                            {
                                 // Only errors with a known position are excluded from the entries
                                 // resetFailures adds.
                                 failureIndexs.Add(position);
                                failure.FailureObj = kwArray[position];
                                failure.FailurePosition = position;
                            }
                            result.FailureCollection.Add(failure);
                            result.Message = failures;
                        }
                        //如果出错则删除值对象
                        resetFailures(result, failureIndexs, kwArray);
                        result.Code = SEAPICommons.common.Entity.AGSTATUS.FAIL;
                    }
                }
                catch (Exception e)
                {
                    BaseService.log.Error("Failed to create ad group criteria.",e);
                    // With an empty index list, resetFailures adds an entry for every input
                    // keyword, because no API error names any of them.
                    resetFailures(result, new List<int>(), kwArray);
                    result.Code = SEAPICommons.common.Entity.AGSTATUS.FAIL;
                }
            }
            return result;
        }

        /// <summary>
        /// The single keyword is wrapped in a one-element array and goes through the batch update.
        /// </summary>
        public OperResult UpdateKeyword(SEKeyword keyword)
        {
            SEKeyword[] kws = new SEKeyword[1];
            kws[0] = keyword;
            return UpdateKeyword(kws);
        }

        /// <summary>
        /// Follows the same batch flow as AddKeyword but uses SET operations keyed by KeywordId.
        /// The caches are not changed, and Obj holds the inputs whose ids came back.
        /// </summary>
        public OperResult UpdateKeyword(SEKeyword[] kwArray)
        {
            BaseService.log.Debug("Keyword--UpdateKeyword--Start--" + DateTime.Now.ToString());
            OperResult result = new OperResult();
            string failures = string.Empty;
            string keywordIds = string.Empty;
            List<long> updatedKwIds = new List<long>();
            List<SEKeyword> updatedKws = new List<SEKeyword>();
            if (kwArray != null && kwArray.Length > 0)
            {
                List<AdGroupCriterionOperation> aList = new List<AdGroupCriterionOperation>();
                foreach (SEKeyword kw in kwArray)
                {
                    long adGroupId = kw.UnitId;
                    Keyword Keyword = new Keyword();
                    Keyword.text = kw.Keyword;
                    // The id selects the existing criterion. The text, match type, URL and status
                    // are sent with it.
                    Keyword.id = kw.KeywordId;
                    Keyword.matchType = (KeywordMatchType)this.apiInfoService.GetSEMatchType(kw.MatchType);

                    BiddableAdGroupCriterion biddableAdGroupCriterion = new BiddableAdGroupCriterion();
                    biddableAdGroupCriterion.adGroupId = adGroupId;
                    biddableAdGroupCriterion.criterion = Keyword;
                    biddableAdGroupCriterion.destinationUrl = kw.PcDestinationUrl;
                    //ENABLED,PAUSED,REMOVED           
                    if (kw.Pause)
                    {
                        biddableAdGroupCriterion.userStatus = UserStatus.PAUSED;
                    }
                    else
                    {
                        biddableAdGroupCriterion.userStatus = UserStatus.ENABLED;
                    }

                    //最大CPC出价（广告展现一次您愿意支付的最高金额）。这是每次点击的费用上限，
                    if (kw.Price > 0)
                    {
                        BiddingStrategyConfiguration biddingStrategyConfiguration = new BiddingStrategyConfiguration();
                        CpcBid cpcBid = new CpcBid();
                        cpcBid.bid = new Money();
                        cpcBid.bid.microAmount = Convert.ToInt64(kw.Price* _moneyAdjustValue);
                        biddingStrategyConfiguration.bids = new Bids[] { cpcBid };
                        biddableAdGroupCriterion.biddingStrategyConfiguration = biddingStrategyConfiguration;
                    }

                    AdGroupCriterionOperation operation = new AdGroupCriterionOperation();
                    // SET targets an existing criterion, unlike the ADD used when creating
                    // keywords.
                    operation.@operator = Operator.SET;
                    operation.operand = biddableAdGroupCriterion;
                    aList.Add(operation);
                }
                try
                {
                    AdGroupCriterionReturnValue retVal = this.adGroupCriterionService.mutate(aList.ToArray());
                    BaseService.log.Debug("Keyword--UpdateKeyword--End--" + DateTime.Now.ToString());
                    if (retVal != null && retVal.value != null)
                    {

                        foreach (AdGroupCriterion newCriterion in retVal.value)
                        {
                            // Inputs are matched by id alone. Inputs whose id is not in the
                            // returned list are left out of Obj.
                            SEKeyword updatedKw = getKeyword(newCriterion.criterion.id, kwArray);
                            if (updatedKw != null)
                            {
                                updatedKws.Add(updatedKw);
                            }
                            if (!string.IsNullOrEmpty(keywordIds))
                                keywordIds += ", ";
                            keywordIds = keywordIds + (newCriterion.criterion.id);
                            updatedKwIds.Add(newCriterion.criterion.id);
                            BaseService.log.Debug(string.Format("Ad group criterion (keyword) with ad group id = '{0}, criterion id = '{1} and type = '{2}' was updated.", newCriterion.adGroupId, newCriterion.criterion.id, newCriterion.criterion.CriterionType));
                        }//foreach
                    }//if

                    if (retVal != null && retVal.partialFailureErrors != null)
                    {

                        foreach (ApiError error in retVal.partialFailureErrors)
                        {
                            if (!string.IsNullOrEmpty(failures))
                                failures += '|';

                            failures += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}",
                                error.ApiErrorType, error.fieldPath, error.trigger, error.errorString);
                            SEAPICommons.common.Entity.OperFailure failure = new SEAPICommons.common.Entity.OperFailure();
                            failure.FailureCode = error.errorString;

                            int position = this.apiInfoService.GetFailurePosition(error.fieldPath);
                            failure.FailureMessage = this.apiInfoService.GetErrorMessge(error.errorString);
                            // When the position is -1, the error is kept without a link to any
                            // input keyword.
                            if (position != -1)
                            {
                                failure.FailureObj = kwArray[position];
                                failure.FailurePosition = position;
                            }
                            else
                            {
                                BaseService.log.Debug(string.Format("A failure for the following reason: '{0}' has occurred.\n", error.errorString));
                            }
                            result.FailureCollection.Add(failure);
                        }//foreach
                    }//if

                    string logInfo = "[Google.KeyWord] update - result={" + keywordIds + "}, failures=" + failures;
                    // A null value list means FAIL. A null retVal makes this check throw, and the
                    // general catch below then fails every keyword.
                    if (retVal.value==null)
                    {
                        BaseService.log.Error(logInfo);
                        result.Code = SEAPICommons.common.Entity.AGSTATUS.FAIL;
                    }                        
                    else
                    {
                        // The code depends only on whether partialFailureErrors is null, not on
                        // how many criteria came back.
                        if(retVal.partialFailureErrors == null)
                            result.Code = SEAPICommons.common.Entity.AGSTATUS.SUCESS;   ////成功
                        else
                            result.Code = SEAPICommons.common.Entity.AGSTATUS.PARTIAL_FAIL;  //部分成功
                        BaseService.log.Debug(logInfo);
                    }
                    
                    result.Message = failures;
                    result.Obj = updatedKws.ToArray();

                }
                catch (Google.Api.Ads.AdWords.Lib.AdWordsApiException e)
                {                  
                    if (e.ApiException != null)
                    {
                        List<int> failureIndexs = new List<int>();
                        // Each error is recorded with its input when a position is found. The
                        // found positions are collected for resetFailures.
                        foreach (ApiError error in e.ApiException.errors)
                        {
                            if (!string.IsNullOrEmpty(failures))
                                failures += '|';

                            failures += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}",
                                error.ApiErrorType, error.fieldPath, error.trigger, error.errorString);
                            SEAPICommons.common.Entity.OperFailure failure = new SEAPICommons.common.Entity.OperFailure();
                            failure.FailureCode = error.errorString;
                            

                            int position = this.apiInfoService.GetFailurePosition(error.fieldPath);
                            failure.FailureMessage = this.apiInfoService.GetErrorMessge(error.errorString);
                            if (position != -1)
                            {
                                 // Remembering the index keeps resetFailures from adding a
                                 // duplicate aborted entry for this keyword.
                                 failureIndexs.Add(position);
                                failure.FailureObj = kwArray[position];
                                failure.FailurePosition = position;
                            }
                            result.FailureCollection.Add(failure);
                            result.Message = failures;
                        }
                        //如果出错则删除值对象
                        resetFailures(result, failureIndexs, kwArray);

                        result.Code = SEAPICommons.common.Entity.AGSTATUS.FAIL;
                    }
                }
                catch (Exception e)
                {
                    BaseService.log.Error("Failed to update ad group criteria. Exception says \"{0}\"",e);
                    // Every input keyword gets an aborted entry, since the failure is not tied to
                    // any operation.
                    resetFailures(result, new List<int>(), kwArray);
                    result.Code = SEAPICommons.common.Entity.AGSTATUS.FAIL;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds REMOVE operations carrying only the unit id and KeywordId. Unlike add and update,
        /// Obj is a long[] of the ids the API returned.
        /// </summary>
        public OperResult DeleteKeyword(SEKeyword[] kwArray)
        {
            BaseService.log.Debug("Keyword--DeleteKeyword--Start--" + DateTime.Now.ToString());
            OperResult result = new OperResult();
            string failures = string.Empty;
            string keywordIds = string.Empty;
            List<long> deletedKwIds = new List<long>();
            if (kwArray != null && kwArray.Length > 0)
            {
                List<AdGroupCriterionOperation> aList = new List<AdGroupCriterionOperation>();
                foreach (SEKeyword kw in kwArray)
                {
                    long adGroupId = kw.UnitId;
                    Keyword Keyword = new Keyword();
                    // Only the id is set on the criterion; the text, match type, price and status
                    // are not sent for a removal.
                    Keyword.id = kw.KeywordId;

                    BiddableAdGroupCriterion biddableAdGroupCriterion = new BiddableAdGroupCriterion();
                    biddableAdGroupCriterion.adGroupId = adGroupId;
                    biddableAdGroupCriterion.criterion = Keyword;

                    AdGroupCriterionOperation operation = new AdGroupCriterionOperation();
                    operation.@operator = Operator.REMOVE;
                    operation.operand = biddableAdGroupCriterion;
                    aList.Add(operation);
                }
                try
                {
                    AdGroupCriterionReturnValue retVal = this.adGroupCriterionService.mutate(aList.ToArray());
                    BaseService.log.Debug("Keyword--DeleteKeyword--End--" + DateTime.Now.ToString());
                    if (retVal != null && retVal.value != null)
                    {

                        // The returned criteria are used only for their ids, and no input object
                        // is modified.
                        foreach (AdGroupCriterion newCriterion in retVal.value)
                        {
                            if (!string.IsNullOrEmpty(keywordIds))
                                keywordIds += ", ";
                            keywordIds = keywordIds + (newCriterion.criterion.id);
                            deletedKwIds.Add(newCriterion.criterion.id);
                            BaseService.log.Debug(string.Format("Ad group criterion (keyword) with ad group id = '{0}, criterion id = '{1} and type = '{2}' was updated.", newCriterion.adGroupId, newCriterion.criterion.id, newCriterion.criterion.CriterionType));
                        }
                    }

                    if (retVal != null && retVal.partialFailureErrors != null)
                    {

                        foreach (ApiError error in retVal.partialFailureErrors)
                        {
                            if (!string.IsNullOrEmpty(failures))
                                failures += '|';

                            failures += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}",
                                error.ApiErrorType, error.fieldPath, error.trigger, error.errorString);
                            int position = this.apiInfoService.GetFailurePosition(error.fieldPath);
                            SEAPICommons.common.Entity.OperFailure failure = new SEAPICommons.common.Entity.OperFailure();
                            failure.FailureCode = error.errorString;
                            failure.FailureMessage = this.apiInfoService.GetErrorMessge(error.errorString);
                            if (position != -1)
                            {
                                failure.FailureObj = kwArray[position];
                                failure.FailurePosition = position;
                            }
                            else
                            {
                                BaseService.log.Debug(string.Format("A failure for the following reason: '{0}' has occurred.\n", error.errorString));
                            }
                            result.FailureCollection.Add(failure);
                        }
                    }
                    string logInfo = "[Google.KeyWord] delete - result={" + keywordIds + "}, failures=" + failures;
                    // As in the other write methods, a null value list gives FAIL, and a null
                    // retVal throws into the general catch.
                    if (retVal.value == null)
                    {
                        BaseService.log.Error(logInfo);
                        result.Code = SEAPICommons.common.Entity.AGSTATUS.FAIL;
                    }                          
                    else
                    {
                        if(retVal.partialFailureErrors == null)
                            result.Code = SEAPICommons.common.Entity.AGSTATUS.SUCESS;   ////成功
                        else
                            result.Code = SEAPICommons.common.Entity.AGSTATUS.PARTIAL_FAIL;  //部分成功
                        BaseService.log.Debug(logInfo);
                    }                        
                    result.Message = failures;
                    result.Obj = deletedKwIds.ToArray();
                }
                catch (Google.Api.Ads.AdWords.Lib.AdWordsApiException e)
                {
                    if (e.ApiException != null)
                    {
                        List<int> failureIndexs = new List<int>();
                        foreach (ApiError error in e.ApiException.errors)
                        {
                            // The position is computed before formatting but is used the same way:
                            // a known index ties the failure to its input and is excluded from
                            // resetFailures.
                            int position = this.apiInfoService.GetFailurePosition(error.fieldPath);
                            if (!string.IsNullOrEmpty(failures))
                                failures += '|';

                            failures += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}",
                                error.ApiErrorType, error.fieldPath, error.trigger, error.errorString);
                            SEAPICommons.common.Entity.OperFailure failure = new SEAPICommons.common.Entity.OperFailure();
                            failure.FailureCode = error.errorString;
                            if (position != -1)
                            {
                                failureIndexs.Add(position);
                                failure.FailureObj = kwArray[position];
                                failure.FailurePosition = position;
                            }
                            failure.FailureMessage = this.apiInfoService.GetErrorMessge(error.errorString);
                            result.FailureCollection.Add(failure);
                            result.Message = failures;
                        }
                        //如果出错则删除值对象
                        resetFailures(result, failureIndexs, kwArray);
                        result.Code = SEAPICommons.common.Entity.AGSTATUS.FAIL;
                    }
                }
                catch (Exception e)
                {
                    BaseService.log.Error("Failed to delete ad group criteria.", e);
                    // With no known positions, every input keyword is reported as aborted.
                    resetFailures(result, new List<int>(), kwArray);
                    result.Code = SEAPICommons.common.Entity.AGSTATUS.FAIL;
                }
            }
            return result;
        }

        /// <summary>
        /// 根据推广单元ID及关键字名称从缓存中获取关键字ID
        /// </summary>
        /// <param name="unitId"></param>
        /// <param name="keywordName"></param>
        /// <returns></returns>
        public long GetKeywordIdByName(long unitId, string keywordName)
        {
            // Answers from the cache only, never from the API, and 0 means not cached. Because
            // adjustKeywordMap stores keys as the text joined to "_" and the match type,
            // keywordName must carry that suffix. For example, unit 7, text "Shoes" and match type
            // 2 are stored under "7_shoes_2", so the lookup needs "Shoes_2".
            long keywordId = 0L;
            string key = buildKey(unitId, keywordName);
            if (_keywordMap.ContainsKey(key))
            {
                _keywordMap.TryGetValue(key, out keywordId);
                return keywordId;
            }
            else
            {
                return 0L;
            }
        }

        /// <summary>
        /// 执行操作时，成功的操作返回service失败的返回失败异常。
        /// service对于执行失败的操作，有时是直接抛异常（如全是重复操作），有时在结果集中返回null
        /// 方法判断返回结果中不返回的实体，从提交的实体集合中进行对比，如果在失败列表中没有则重建操作失败实体并进行反馈
        /// </summary>
        /// <param name="or"></param>
        /// <param name="failureIndexs"></param>
        /// <param name="keywords"></param>
        private void resetFailures(OperResult or, List<int> failureIndexs, SEKeyword[] keywords)
        {

           // Adds a failure for every input index not in failureIndexs, with a fixed aborted
           // message and no code or position. For example, 3 inputs with an API error at index 1
           // keep that error's entry and gain added entries for 0 and 2, so each keyword appears
           // at least once.
           if(keywords==null || keywords.Length==0)
               return;

           for (int i = 0; i < keywords.Length; i++)
           {
               if (!failureIndexs.Contains(i))
               {
                   SEAPICommons.common.Entity.OperFailure failure = new SEAPICommons.common.Entity.OperFailure();
                   failure.FailureObj = keywords[i];
                   failure.FailureMessage = "操作已中止";
                   or.FailureCollection.Add(failure);
               }
           }
        }

        /// <summary>
        /// 调整推广单元缓存
        /// </summary>
        /// <param name="unitId"></param>
        private void adjustUnitMap(long unitId)
        {

            // The map works as a set of seen unit ids, with each key equal to its value. Ids of
            // zero or below are ignored, and an existing entry is left as is.
            if (!_unitMap.ContainsKey(unitId) && unitId > 0)
            {
                _unitMap.Add(unitId, unitId);
            }
        }

        /// <summary>
        /// 缓存推广单元ID+关键字+匹配方式——关键字ID交叉引用
        /// </summary>
        /// <param name="kws"></param>
        private void adjustKeywordMap(SEKeyword[] kws)
        {
            // Only keywords with a positive id are cached. An existing key keeps its first id, so
            // a later id for the same unit, text and match type is ignored until ClearCache runs.
            foreach (SEKeyword kw in kws)
            {
                String key = buildKey(kw.UnitId, kw.Keyword+"_"+kw.MatchType);
                if (!_keywordMap.ContainsKey(key) && kw.KeywordId > 0)
                {
                    _keywordMap.Add(key, kw.KeywordId);
                }
            }
        }

        private String buildKey(long unitid, string keyword)
        {
            // Lowercasing makes lookups case-insensitive. Trim applies to the whole string, not to
            // the text alone, so an inner trailing space survives. For example, unit 7 with "
            // Shoes _2" gives "7_shoes _2".
            return unitid + "_" + keyword.ToLower().Trim();
        }

        /// <summary>
        /// 根据谷歌关键字ID在SEKeyword[]对象中查找关键字
        /// </summary>
        /// <param name="keywordId">谷歌关键字ID</param>
        /// <param name="kws"></param>
        /// <returns></returns>
        private SEKeyword getKeyword(long keywordId,SEKeyword[] kws)
        {
            // Returns the first input carrying that id. A non-positive id never matches.
            if (keywordId <= 0 || kws == null || kws.Length == 0)
                return null;

            foreach (SEKeyword kw in kws)
            {
                if (kw.KeywordId == keywordId)
                {
                    return kw;
                }
            }//foreach
            return null;
        }

         /// <summary>
        /// 根据推广单元ID、谷歌关键字ID及关键字查询，在SEKeyword[]对象中查找关键字
        /// </summary>
         /// <param name="unitId">推广单元ID</param>
        /// <param name="keywordId">谷歌关键字ID</param>
        /// <param name="keyword">关键字字符串</param>
        /// <param name="kws"></param>
        /// <returns></returns>
        private SEKeyword getKeyword(long unitId,long keywordId, string keyword, SEKeyword[] kws)
        {
            if (unitId <= 0 || string.IsNullOrEmpty(keyword) || kws == null || kws.Length == 0)
                return null;

            foreach (SEKeyword kw in kws)
            {
                // Only inputs still without an id are candidates, and the first one in the same
                // unit whose text matches, ignoring case and outer spaces, wins. Because it
                // receives the id here, a second returned criterion with the same text goes to the
                // next such input.
                if (kw.KeywordId <= 0 && kw.UnitId ==unitId && kw.Keyword.Trim().ToLower() == keyword.Trim().ToLower())
                {
                    kw.KeywordId = keywordId;
                    // The match type is passed through both mappings so it has the same form as
                    // the values GetKeywordByUnit produces, which keeps cache keys consistent
                    // between the two paths.
                    kw.MatchType = this.apiInfoService.GetAGMatchType(this.apiInfoService.GetSEMatchType(kw.MatchType));
                    return kw;
                }
            }//foreach
            return null;
        }
        #endregion
    }
}
