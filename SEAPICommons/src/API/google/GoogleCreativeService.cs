/*
 * Reads, adds, updates and disables text ads in one AdWords ad group through the v201306
 * AdGroupAdService, converting between SECreative and AdGroupAd in both directions. The
 * constructor builds the AdWords user, the service proxy and an info service that turns error
 * field paths into operation indexes and error strings into messages. Fetches and adds feed two
 * in-memory caches held by the instance: unit ids, and a key of unit id plus normalized title
 * mapped to creative id. GetCreativeIdByTitle reads only that key map, so it finds only creatives
 * this instance has already fetched or added. Batch methods build one operation per input, in
 * input order, and send all of them in a single mutate call; each reported failure position is
 * then used as an index into the caller's array.
 */
#region
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Google.Api.Ads.AdWords.Lib;
using Google.Api.Ads.AdWords.v201306;

using SEAPICommons.common;
using SEAPICommons.common.Entity;
using log4net;
#endregion
namespace SEAPICommons.API.google
{
    /// <summary>
    /// [Google.Creative]推广创意服务类实现.
    /// </summary>
    public class GoogleCreativeService : BaseService, ICreativeService
    {
        /// <summary>
        /// Built from the auth header in the constructor; the service proxy below is obtained from
        /// it.
        /// </summary>
        private AdWordsUser _user = null;
        //保存UnitId和CampaignId映射
        private Dictionary<long, long> _unitMap = new Dictionary<long, long>();
        //Save pair of 'UnitId_Title' and 'CreativeId'
        private Dictionary<string, long> _creativeMap = new Dictionary<string, long>();
        /// <summary>
        /// Every fetch and mutate in this class goes through this one proxy instance.
        /// </summary>
        AdGroupAdService adGroupAdService = null;
        /// <summary>
        /// Used in every failure path: GetFailurePosition turns an ApiError field path into an
        /// operation index, or -1 when none can be found, and GetErrorMessge turns an error string
        /// into a message for OperFailure.
        /// </summary>
        IAPIInfoService apiInfoService = null;

        /// <summary>
        /// Google.Creative.构造函数
        /// </summary>
        /// <param name="header">AdWords帐户信息</param>
        public GoogleCreativeService(SEAuthHeader header)
            : base()
        {
            // The user has to exist before the service can be requested from it, so these two
            // lines cannot swap order.
            _user = buildAdWordsUser_Google(header);
            adGroupAdService = (AdGroupAdService)_user.GetService(AdWordsService.v201306.AdGroupAdService);
            apiInfoService = new GoogleAPIInfoService();
        }


        #region Cache
        /// <summary>
        /// The getter hands out the live dictionary, so changes made through it change the cache.
        /// The setter replaces the dictionary, and ClearCache then empties whatever dictionary was
        /// assigned.
        /// </summary>
        public Dictionary<long, long> UnitMap
        {
            get { return _unitMap; }
            set { _unitMap = value; }
        }
        /// <summary>
        /// Keys have the form "unitId_normalizedTitle" as produced by buildKey. A dictionary
        /// assigned from outside must use the same form, or GetCreativeIdByTitle will not find its
        /// entries.
        /// </summary>
        public Dictionary<string, long> CreativeMap {
            get { return _creativeMap; }
            set { _creativeMap = value; }
        }
        /// <summary>
        /// Both dictionaries are emptied in place. Until creatives are fetched or added again,
        /// GetCreativeIdByTitle returns 0 for every title.
        /// </summary>
        public void ClearCache()
        {
            _unitMap.Clear();
            _creativeMap.Clear();
        }

        #endregion

        #region ICreativeService 成员

        /// <summary>
        /// [Google.Creative]通过CreativeId获取创意.
        /// </summary>
        /// <param name="id">长整形数组，每一项代表创意Id</param>
        /// <returns>SEAPICommons.common.SECreative[]</returns>
        public SECreative[] GetCreativeByCreativeId(long[] id)
        {
            // Returns null, not an empty array, and makes no service call, so callers must check
            // for null.
            return null;
        }

        /// <summary>
        /// [Google.Creative]通过AdgroupId获取创意.
        /// </summary>
        /// <param name="adgroupId">长整形，代表推广组的ID</param>
        /// <returns>SEAPICommons.common.SECreative[]</returns>
        public SECreative[] GetCreativeByAdgroupId(long adgroupId)
        {
            // Fetches the ad group's ads whose status is ENABLED, PAUSED or DISABLED, ordered by
            // ascending id, and converts each one to SECreative. Service errors are logged and not
            // rethrown, so an empty array can mean either no ads or a failed call. The caches are
            // updated after the call in both cases.
            log.Debug("Creative--GetCreativeByCreativeId--Start--" + DateTime.Now.ToString());
            List<SECreative> sCreatives = new List<SECreative>();
            long actualAdGroupId = adgroupId;

            //每次调用Creative API GET 的步骤
            Selector selector = new Selector()
            {
                fields = new string[] { "Id", "AdGroupId", "Status", "Headline", "Description1", "Description2", "Url", "DisplayUrl" },
                ordering = new OrderBy[] { new OrderBy() { field = "Id", sortOrder = SortOrder.ASCENDING } },
                predicates = new Predicate[] {
                    new Predicate() { field = "AdGroupId", @operator = PredicateOperator.EQUALS, values = new string[] {  actualAdGroupId.ToString() } },
                    new Predicate() { field = "Status", @operator = PredicateOperator.IN, values = new string[] {  AdGroupAdStatus.ENABLED.ToString (), AdGroupAdStatus.PAUSED.ToString (), AdGroupAdStatus.DISABLED.ToString () } }
                }
            };
            // Stays null when the call throws or returns no entries. adjustCreativeMap then
            // returns without changing the cache.
            AdGroupAd[] adGroupAdArray = null;
            try
            {
                // The selector requests exactly the fields that buildSECreative reads: id, group,
                // status, headline, both descriptions and both URLs.
                AdGroupAdPage page = adGroupAdService.get(selector);
                log.Debug("Creative--GetCreativeByCreativeId--End--" + DateTime.Now.ToString());
                if (page != null && page.entries != null)
                {
                    //get validatedAdGroupAd is array of AdGroupAd that all the properties user set are captured
                    adGroupAdArray = page.entries;
                    foreach (AdGroupAd adGroupAd in page.entries)
                    {
                        // buildSECreative casts each ad to TextAd, so an entry of another ad type
                        // throws here and the catch below logs it. Creatives added before that
                        // point stay in the list.
                        sCreatives.Add(buildSECreative(adGroupAd));
                        log.Debug(string.Format("Ad id is {0} and status is {1}", adGroupAd.ad.id, adGroupAd.status));
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("Failed to get Ad(s).", e);
            }

            // Runs even when the fetch failed. The unit id is recorded whenever it is positive and
            // not yet present.
            adjustUnitMap(adgroupId);
            // For a title already in the cache, only a non-DISABLED ad replaces the stored id, so
            // an enabled or paused ad takes precedence over a disabled ad with the same title.
            adjustCreativeMap(adGroupAdArray);

            return sCreatives.ToArray();
        }

        public long[] GetCreativeIdByAdgroupId(long adgroupId)
        {
            // Returns only the ids from GetCreativeByAdgroupId, in the same ascending order. It
            // fills both caches as a side effect, and a failed fetch gives an empty array.
            log.Debug("Creative--GetCreativeByAdgroupId--Start--" + DateTime.Now.ToString());
            List<long> creativeIds = new List<long>();
            SECreative[] sCreatives = GetCreativeByAdgroupId(adgroupId);
            log.Debug("Creative--GetCreativeByAdgroupId--End--" + DateTime.Now.ToString());
            foreach (SECreative sc in sCreatives)
            {
                creativeIds.Add(sc.CreativeId);
            }
            return creativeIds.ToArray();
        }

        /// <summary>
        /// [Google.Creative]通过AdgroupId添加创意.
        /// </summary>
        /// <param name="creative">SEAPICommons.common.SECreative</param>
        /// <returns>SEAPICommons.common.OperResult</returns>
        public OperResult AddCreative(SECreative creative)
        {
            // Wraps the single creative in a one-element array, so the result has the same form as
            // a batch of one.
            return AddCreative(new SECreative []{creative});
        }

        /// <summary>
        /// [Google.Creative]通过AdgroupId添加创意.
        /// </summary>
        /// <param name="creatives">SEAPICommons.common.SECreative[]</param>
        /// <returns>SEAPICommons.common.OperResult</returns>
        public OperResult AddCreative(SECreative[] creatives)
        {
            //Google - AddCreative			Main			< -开始创建创意
            log.Debug("Creative--AddCreative--Start--" + DateTime.Now.ToString());
            // Builds one ADD operation per creative and sends all of them in one mutate call. Code
            // is set to SUCESS, PARTIAL_FAIL or FAIL, and Obj holds the input creatives matched to
            // the returned ads, with their new ids written in. For null or empty input it returns
            // a fresh OperResult and makes no call.
            OperResult result = new OperResult();
            List<AdGroupAdOperation> operations = null;

            // failures joins the error descriptions with "|" and ends up in Message. resultIds
            // joins the created ids with ", " and is used only in the log line.
            string failures = string.Empty;
            string resultIds = string.Empty;

            List<SECreative> seCreatives = new List<SECreative>();
            List<long> resultCreatives = new List<long>();

            if (creatives != null && creatives.Length > 0)
            {
                // Operation i is built from creatives[i]. The failure handling below depends on
                // this to map a reported position back to the caller's creative.
                operations = new List<AdGroupAdOperation>();

                //每次调用Creative API ADD 的步骤 -(修改 - < -调节 - 1)
                foreach (SECreative creative in creatives)
                {
                    long adgroupId = creative.AdgroupId;
                    //没有办法取消字段，只能设定为空--title, description, target_url, display_url
                    //1.设置应Creative  (修改 - > -调节 - 2)
                    TextAd textAd = new TextAd();
                    textAd.headline = creative.Title;
                    textAd.description1 = creative.Description1;
                    textAd.description2 = creative.Description2;
                    textAd.displayUrl = creative.DisplayUrl;
                    textAd.url = creative.DestinationUrl;

                    //2.将Creative 应用到AdGroup
                    AdGroupAd adGroupAd = new AdGroupAd();
                    adGroupAd.adGroupId = adgroupId;
                    adGroupAd.ad = textAd;
                    // A new ad is created either PAUSED or ENABLED, never DISABLED.
                    if (creative.Pause)
                        adGroupAd.status = AdGroupAdStatus.PAUSED;
                    else
                        adGroupAd.status = AdGroupAdStatus.ENABLED;

                    //3.Create operation.此处的'ADD', 表示应用到AdGroup
                    AdGroupAdOperation operation = new AdGroupAdOperation();
                    // No id is set on the TextAd, so the id comes back from the server in the
                    // returned value.
                    operation.@operator = Google.Api.Ads.AdWords.v201306.Operator.ADD;
                    operation.operand = adGroupAd;

                    operations.Add(operation);
                }

                //Google - AddCreative			Action			< - Google对象请求
                AdGroupAdReturnValue retval = null;
                try
                {
                    // Create the ads on the server.								
                    retval = adGroupAdService.mutate(operations.ToArray());
                    log.Debug("Creative--AddCreative--End--" + DateTime.Now.ToString());
                    // Each created ad is matched back to an input creative so that the caller's
                    // object receives the new id.
                    if (retval != null && retval.value != null && retval.value.Length > 0)
                    {
                        foreach (AdGroupAd newAdGroupAd in retval.value)
                        {
                            // The match uses the ad group id and the trimmed, lowercased headline,
                            // and only inputs that still have no id can match. For example, two
                            // inputs in group 5 titled "Shoes" and "shoes ": the first returned
                            // "Shoes" ad claims the first input and sets its id, so the next
                            // matching ad claims the second.
                            SECreative seCreative = getCreative(newAdGroupAd.adGroupId, newAdGroupAd.ad.id, ((TextAd)newAdGroupAd.ad).headline, creatives);
                            if (seCreative != null) seCreatives.Add(seCreative);
                            if (!string.IsNullOrEmpty(resultIds)) resultIds += ", ";
                            resultIds += newAdGroupAd.ad.id;
                            resultCreatives.Add(newAdGroupAd.ad.id);
                            log.Debug(string.Format("New ad with id = \"{0}\" and displayUrl = \"{1}\" was created.", newAdGroupAd.ad.id,
                                newAdGroupAd.ad.displayUrl));
                        }
                    }

                    // Partial-failure errors come back together with the successful values. Each
                    // error becomes one OperFailure.
                    if (retval != null && retval.partialFailureErrors != null)
                    {
                        foreach (ApiError error in retval.partialFailureErrors)
                        {
                            OperFailure failure = new OperFailure();
                            // A position of -1 means the field path names no operation. That
                            // failure is still recorded, but without FailureObj or
                            // FailurePosition.
                            int failurePosition = apiInfoService.GetFailurePosition(error.fieldPath);
                            AdGroupAd adGroupAd = failurePosition != -1 ? operations[failurePosition].operand : null;
                            if (!string.IsNullOrEmpty(failures)) failures += "|";
                            failures += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}", error.ApiErrorType,
                                error.fieldPath, error.trigger, error.errorString);
                            failure.FailureCode = error.errorString;
                            // FailureCode keeps the raw error string, and FailureMessage holds the
                            // text that the info service maps it to.
                            failure.FailureMessage = apiInfoService.GetErrorMessge(error.errorString);
                            if (failurePosition != -1)
                            {
                                failure.FailureObj = creatives[failurePosition];
                                failure.FailurePosition = failurePosition;
                            }
                            else
                            {
                                log.Debug(string.Format("A failure for the following reason: '{0}' has occurred.\n", error.errorString));
                            }
                            result.FailureCollection.Add(failure);
                        }
                    }

                    string logText = "[Google.AddCreative] - result={" + resultIds + "}, failures=" + failures;
                    // The outcome follows from the reply: a null value gives FAIL, values together
                    // with partial errors give PARTIAL_FAIL, and values alone give SUCESS. Message
                    // and Obj are filled in all three cases.
                    if (retval.value == null)
                    {
                        log.Error(logText);
                        result.Code = AGSTATUS.FAIL;
                    }
                    else
                    {
                        if (retval.partialFailureErrors != null)
                        {
                            result.Code = AGSTATUS.PARTIAL_FAIL;
                        } 
                        else
                        {
                            result.Code = AGSTATUS.SUCESS;
                        }
                        log.Debug(logText);
                    }

                    // Only creatives that were matched and given an id are added to the title
                    // cache. An existing key is kept rather than replaced.
                    if (retval.value != null && retval.value.Length > 0) adjustCreativeMap(seCreatives.ToArray());
                    result.Message = failures;
                    result.Obj = seCreatives.ToArray();
                }
                catch (AdWordsApiException ex)
                {
                    // The whole batch was rejected. Each error whose position resolves is recorded
                    // against that input, and errors at -1 are left out. resetFailures then adds a
                    // generic entry for every other input. For example, with four creatives and
                    // errors at positions 1 and 3, detailed entries go to 1 and 3 and generic
                    // entries to 0 and 2. When ApiException is null, nothing is recorded and Code
                    // keeps its default.
                    if (ex.ApiException != null)
                    {
                        List<int> failurePositions = new List<int>();
                        foreach (ApiError error in ex.ApiException.errors)
                        {
                            int failurePosition = apiInfoService.GetFailurePosition(error.fieldPath);
                            if (failurePosition != -1)
                            {
                                failurePositions.Add(failurePosition);
                                if (!string.IsNullOrEmpty(failures)) failures += "|";
                                failures += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}", error.ApiErrorType,
                                    error.fieldPath, error.trigger, error.errorString);
                                OperFailure failure = new OperFailure();
                                failure.FailureCode = error.errorString;  
                                failure.FailureObj = creatives[failurePosition];
                                failure.FailurePosition = failurePosition;
                                failure.FailureMessage = apiInfoService.GetErrorMessge(error.errorString);
                                result.FailureCollection.Add(failure);
                                result.Message = failures;
                            }
                        }
                        resetFailures(result, failurePositions, creatives);
                        result.Code = AGSTATUS.FAIL;
                    }
                }
                catch (Exception e)
                {
                    // Any other exception is logged, and every creative is reported as failed.
                    log.Error("Failed to create Ad(s).", e);
                    // Passing an empty index list makes resetFailures record a failure for every
                    // creative in the batch.
                    resetFailures(result, new List<int>(), creatives);
                    result.Code = AGSTATUS.FAIL;
                }
            }

            return result;
        }

        /// <summary>
        /// [Google.Creative]通过AdgroupId删除创意.
        /// </summary>
        /// <param name="creatives">SEAPICommons.common.SECreative[]</param>
        /// <returns>SEAPICommons.common.OperResult</returns>
        public OperResult DeleteCreative(SECreative[] creatives)
        {
            //Google - DeleteCreative			Main
            log.Debug("Creative--DeleteCreative--Start--" + DateTime.Now.ToString());
            // Does not remove ads. It sends a SET that changes each ad's status to DISABLED,
            // identifying the ad by ad group id and creative id. Obj is set to the List of
            // returned ids, whereas AddCreative and UpdateCreative set an SECreative array.
            OperResult result = new OperResult();
            List<AdGroupAdOperation> operations = null;

            string failures = string.Empty;
            string resultIds = string.Empty;
            List<long> resultCreatives = new List<long>();

            if (creatives != null && creatives.Length > 0)
            {
                operations = new List<AdGroupAdOperation>();

                foreach (SECreative creative in creatives)
                {
                    long adgroupId = creative.AdgroupId;
                    long creativeId = creative.CreativeId;

                    //2.将Creative 应用到AdGroup
                    Ad ad = new Ad();
                    ad.id = creativeId;
                    AdGroupAd adGroupAd = new AdGroupAd();
                    adGroupAd.adGroupId = adgroupId;
                    adGroupAd.status = AdGroupAdStatus.DISABLED;
                    adGroupAd.ad = ad;

                    //3.Create operation.此处的'SET', 表示应用到AdGroup
                    AdGroupAdOperation operation = new AdGroupAdOperation();
                    operation.operand = adGroupAd;
                    // SET modifies an existing ad group ad, and here the new status is the only
                    // thing it changes.
                    operation.@operator = Google.Api.Ads.AdWords.v201306.Operator.SET;

                    operations.Add(operation);
                }

                AdGroupAdReturnValue retval = null;
                try
                {
                    retval = adGroupAdService.mutate(operations.ToArray());
                    log.Debug("Creative--DeleteCreative--End--" + DateTime.Now.ToString());
                    if (retval != null && retval.value != null && retval.value.Length > 0)
                    {
                        foreach (AdGroupAd newAdGroupAd in retval.value)
                        {
                            if (!string.IsNullOrEmpty(resultIds)) resultIds += ", ";
                            resultIds += newAdGroupAd.ad.id;
                            resultCreatives.Add(newAdGroupAd.ad.id);
                            log.Debug(string.Format("New ad with id = \"{0}\" and displayUrl = \"{1}\" was created.", newAdGroupAd.ad.id,
                                newAdGroupAd.ad.displayUrl));
                        }
                    }

                    if (retval != null && retval.partialFailureErrors != null)
                    {
                        foreach (ApiError error in retval.partialFailureErrors)
                        {
                            OperFailure failure = new OperFailure(); 
                            // Follows the same position rule as in AddCreative: -1 gives a failure
                            // with no input object attached.
                            int failurePosition = apiInfoService.GetFailurePosition(error.fieldPath);
                            AdGroupAd adGroupAd = failurePosition != -1 ? operations[failurePosition].operand : null;
                            if (!string.IsNullOrEmpty(failures)) failures += "|";
                            failures += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}", error.ApiErrorType,
                                error.fieldPath, error.trigger, error.errorString);

                            failure.FailureCode = error.errorString;
                            failure.FailureMessage = apiInfoService.GetErrorMessge(error.errorString);
                            if (failurePosition != -1)
                            {
                                failure.FailurePosition = failurePosition;
                                failure.FailureObj = creatives[failurePosition];
                            }
                            else
                            {
                                log.Debug(string.Format("A failure for the following reason: '{0}' has occurred.\n", error.errorString));
                            }
                            result.FailureCollection.Add(failure);
                        }
                    }

                    string logText = "[Google.AddCreative] - result={" + resultIds + "}, failures=" + failures;
                    if (retval.value == null)
                    {
                        log.Error(logText);
                        result.Code = AGSTATUS.FAIL;
                    }
                    else
                    {
                        // Same rule as in AddCreative: a null value gives FAIL, values with
                        // partial errors give PARTIAL_FAIL, and values alone give SUCESS.
                        if (retval.partialFailureErrors == null) result.Code = AGSTATUS.SUCESS;
                        else result.Code = AGSTATUS.PARTIAL_FAIL;
                        log.Debug(logText);
                    }

                    result.Message = failures;
                    // This is the List<long> itself, not an array of creatives.
                    result.Obj = resultCreatives;
                }
                catch (AdWordsApiException ex)
                {
                    // Unlike AddCreative, errors at position -1 are still added to
                    // FailureCollection here, with no object or position. resetFailures then marks
                    // every input that no error named, and Code is FAIL.
                    if (ex.ApiException != null)
                    {
                        List<int> failurePositions = new List<int>();
                        foreach (ApiError error in ex.ApiException.errors)
                        {
                            if (!string.IsNullOrEmpty(failures)) failures += "|";
                            failures += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}", error.ApiErrorType,
                                error.fieldPath, error.trigger, error.errorString);
                            OperFailure failure = new OperFailure();
                            failure.FailureCode = error.errorString;
                            failure.FailureMessage = apiInfoService.GetErrorMessge(error.errorString);
                            int failurePosition = apiInfoService.GetFailurePosition(error.fieldPath);
                            if (failurePosition != -1)
                            {
                                failurePositions.Add(failurePosition);
                                failure.FailureObj = creatives[failurePosition];
                                failure.FailurePosition = failurePosition;
                            }
                            result.FailureCollection.Add(failure);
                            result.Message = failures;
                        }
                        resetFailures(result, failurePositions, creatives);
                        result.Code = AGSTATUS.FAIL;
                    }
                }
                catch (Exception e)
                {
                    log.Error("Failed to create Ad(s). Exception says \"{0}\"", e);
                    // With an empty index list, every creative gets a generic failure entry.
                    resetFailures(result, new List<int>(), creatives);
                    result.Code = AGSTATUS.FAIL;
                }
            }

            return result;
        }

        /// <summary>
        /// [Google.Creative]通过AdgroupId更新创意.
        /// </summary>
        /// <param name="creative">SEAPICommons.common.SECreative</param>
        /// <returns>SEAPICommons.common.OperResult</returns>
        public OperResult UpdateCreative(SECreative creative)
        {
            return UpdateCreative(new SECreative[] { creative });
        }

        /// <summary>
        /// [Google.Creative]通过AdgroupId更新创意.
        /// </summary>
        /// <param name="creatives">SEAPICommons.common.SECreative[]</param>
        /// <returns>SEAPICommons.common.OperResult</returns>
        public OperResult UpdateCreative(SECreative[] creatives)
        {
            // Sends one SET per creative that rewrites the status (PAUSED or ENABLED, from Pause)
            // and all text fields of the ad with the given id. Returned ads are matched back to
            // inputs by id alone, so Obj holds the inputs whose ids came back.
            log.Debug("Creative--UpdateCreative--Start--" + DateTime.Now.ToString());
            OperResult result = new OperResult();
            List<AdGroupAdOperation> operations = null;

            string failures = string.Empty;
            string resultIds = string.Empty;

            List<SECreative> seCreatives = new List<SECreative>();
            List<long> resultCreatives = new List<long>();

            if (creatives != null && creatives.Length > 0)
            {
                operations = new List<AdGroupAdOperation>();

                foreach (SECreative creative in creatives)
                {
                    long adgroupId = creative.AdgroupId;
                    long creativeId = creative.CreativeId; //没有办法取消字段，只能设定为空--title, description, target_url, display_url
                    AdGroupAd adGroupAd = new AdGroupAd();

                    if (creative.Pause)
                        adGroupAd.status = AdGroupAdStatus.PAUSED;
                    else
                        adGroupAd.status = AdGroupAdStatus.ENABLED;
                    adGroupAd.adGroupId = adgroupId;

                    //1.设置应Creative  (修改 - > -调节 - 2)
                    TextAd textAd = new TextAd();
                    // The id selects which existing ad is rewritten. The headline, descriptions
                    // and URLs are all sent, even when empty.
                    textAd.id = creativeId;
                    textAd.headline = creative.Title;
                    textAd.description1 = creative.Description1;
                    textAd.description2 = creative.Description2;
                    textAd.url = creative.DestinationUrl;
                    textAd.displayUrl = creative.DisplayUrl;

                    //2.将Creative 应用到AdGroup
                    adGroupAd.ad = textAd;

                    //3.Create operation.此处的'SET', 表示应用到AdGroup
                    AdGroupAdOperation operation = new AdGroupAdOperation();
                    operation.@operator = Google.Api.Ads.AdWords.v201306.Operator.SET;
                    operation.operand = adGroupAd;

                    operations.Add(operation);
                }

                AdGroupAdReturnValue retval = null;
                try
                {
                    retval = adGroupAdService.mutate(operations.ToArray());
                    log.Debug("Creative--UpdateCreative--End--" + DateTime.Now.ToString());
                    if (retval != null && retval.value != null && retval.value.Length > 0)
                    {
                        foreach (AdGroupAd newAdGroupAd in retval.value)
                        {
                            // Returns the first input carrying that id. If two inputs share an id,
                            // the same object is added once for each returned ad with that id.
                            SECreative seCreative = getCreative(newAdGroupAd.ad.id, creatives);
                            if (seCreative != null) seCreatives.Add(seCreative);
                            if (!string.IsNullOrEmpty(resultIds)) resultIds += ", ";
                            resultIds += newAdGroupAd.ad.id;
                            resultCreatives.Add(newAdGroupAd.ad.id);
                            log.Debug(string.Format("New ad with id = \"{0}\" and displayUrl = \"{1}\" was created.", newAdGroupAd.ad.id,
                                newAdGroupAd.ad.displayUrl));
                        }
                    }

                    if (retval != null && retval.partialFailureErrors != null)
                    {
                        foreach (ApiError error in retval.partialFailureErrors)
                        {
                            OperFailure failure = new OperFailure();
                            int failurePosition = apiInfoService.GetFailurePosition(error.fieldPath);
                            AdGroupAd adGroupAd = failurePosition != -1 ? operations[failurePosition].operand : null;
                            if (!string.IsNullOrEmpty(failures)) failures += "|";
                            failures += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}", error.ApiErrorType,
                                error.fieldPath, error.trigger, error.errorString);
                            failure.FailureCode = error.errorString;
                            failure.FailureMessage = apiInfoService.GetErrorMessge(error.errorString);
                            if (failurePosition != -1)
                            {
                                failure.FailureObj = creatives[failurePosition];
                                failure.FailurePosition = failurePosition;
                            }
                            else
                            {
                                log.Debug(string.Format("A failure for the following reason: '{0}' has occurred.\n", error.errorString));
                            }
                            result.FailureCollection.Add(failure);
                        }
                    }

                    string logText = "[Google.AddCreative] - result={" + resultIds + "}, failures=" + failures;
                    if (retval.value == null)
                    {
                        log.Error(logText);
                        result.Code = AGSTATUS.FAIL;
                    }
                    else
                    {
                        if (retval.partialFailureErrors == null) result.Code = AGSTATUS.SUCESS;
                        else result.Code = AGSTATUS.PARTIAL_FAIL;
                        log.Debug(logText);
                    }
                    result.Message = failures;
                    // An update does not touch the title cache, so CreativeMap keeps whatever key
                    // it already held for the ad.
                    result.Obj = seCreatives.ToArray();
                }
                catch (AdWordsApiException ex)
                {
                    // Follows the same rules as the DeleteCreative rejection path: errors at -1
                    // are recorded without an object, positioned inputs are recorded with their
                    // creative, and all other inputs get a generic entry.
                    if (ex.ApiException != null)
                    {
                        List<int> failurePositions = new List<int>();
                        foreach (ApiError error in ex.ApiException.errors)
                        {
                            int failurePosition = apiInfoService.GetFailurePosition(error.fieldPath);
                            AdGroupAd adGroupAd = failurePosition != -1 ? operations[failurePosition].operand : null;
                            if (!string.IsNullOrEmpty(failures)) failures += "|";
                            failures += string.Format("Error type is '{0}' and fieldPath is '{1}' and trigger is {2} and error string is {3}", error.ApiErrorType,
                                error.fieldPath, error.trigger, error.errorString);
                            OperFailure failure = new OperFailure();
                            failure.FailureCode = error.errorString;
                            failure.FailureMessage = apiInfoService.GetErrorMessge(error.errorString);
                            if (failurePosition != -1)
                            {
                                failurePositions.Add(failurePosition);
                                failure.FailureObj = creatives[failurePosition];
                                failure.FailurePosition = failurePosition;
                            }
                            result.FailureCollection.Add(failure);
                            result.Message = failures;
                        }
                        resetFailures(result, failurePositions, creatives);
                        result.Code = AGSTATUS.FAIL;
                    }
                }
                catch (Exception e)
                {
                    log.Error("Failed to create Ad(s).", e);
                    resetFailures(result, new List<int>(), creatives);
                    result.Code = AGSTATUS.FAIL;
                }
            }

            return result;
        }

        /// <summary>
        /// [Google.Creative]通过AdgroupId获取创意.
        /// </summary>
        /// <param name="unitId">长整形，代表推广组的ID</param>
        /// <param name="title">创意标题</param>
        /// <returns>long</returns>
        public long GetCreativeIdByTitle(long unitId, string title)
        {
            //根据creative title获取creativeId
            long creativeId = 0;
            // Reads only the cache and makes no service call, returning 0 on a miss. The title is
            // normalized the same way as on insert, so unit 7 and title " Shoes " look up
            // "7_shoes". A null title throws inside buildKey.
            string key = buildKey(unitId, title);
            if (_creativeMap.ContainsKey(key))
            {
                _creativeMap.TryGetValue(key, out creativeId);
                return creativeId;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// [Google.Creative]通过AdgroupId复制创意.
        /// </summary>
        /// <param name="unitID">长整形数组，代表推广组的ID</param>
        /// <param name="creativeID">长整形数组，代表创意的Id</param>
        /// <returns>SEAPICommons.common.OperResult</returns>
        public OperResult CopyCreative(long[] unitID, long[] creativeID)
        {
            // Returns a new OperResult without calling the service, and neither argument is read.
            OperResult result = new OperResult();
            return result;
        }

        /// <summary>
        /// [Google.Creative]复制创意并且删除Origional.
        /// </summary>
        /// <param name="creativeIDs">长整形数组，代表创意的ID</param>
        /// <param name="creativeID">长整形，代表创意的ID</param>
        /// <returns>SEAPICommons.common.OperResult</returns>
        public OperResult ReplaceCreative(long[] creativeIDs, long creativeID)
        {
            // Returns a new OperResult without calling the service, and neither argument is read.
            OperResult result = new OperResult();
            return result;
        }

        public OperResult setCreativeStatus(SEStatus[] seStatusType)
        {
            // Returns a new OperResult without calling the service, and the status array is not
            // read.
            OperResult result = new OperResult();
            return result;
        }

        #endregion




        #region private
        private void resetFailures(OperResult or, List<int> failureIndexs, SECreative[] creatives)
        {
            // Adds a failure for each input index that is not in failureIndexs, with a fixed
            // message, the creative and its position, but no FailureCode. For example, with three
            // creatives and the list {1}, entries are added for 0 and 2. Repeated indexes in the
            // list have no extra effect.
            if (creatives == null || creatives.Length == 0) return;
            for(int i = 0; i < creatives.Length; i++)
            {
                if(!failureIndexs.Contains(i)) 
                {
                    OperFailure failure = new  OperFailure();
                    failure.FailurePosition = i;
                    failure.FailureObj = creatives[i];
                    failure.FailureMessage = "操作已中止";
                    or.FailureCollection.Add(failure);
                }
            }
        }
        /// <summary>
        /// 将Creative 转化成 SECreative
        /// </summary>
        /// <param name="adGroupAd"></param>
        /// <returns></returns>
        private SECreative[] transCreative(AdGroupAd[] adGroupAd)
        {
            // Converts each ad with buildSECreative and returns an array of the same length and
            // order.
            SECreative[] seCreative = new SECreative[adGroupAd.Length];
            if (adGroupAd != null)
            {
                for (int i = 0; i < adGroupAd.Length; i++)
                {
                    seCreative[i] = buildSECreative(adGroupAd[i]);
                }
            }
            return seCreative;
        }
        private SECreative buildSECreative(AdGroupAd adGroupAd)
        {
            // The cast requires a TextAd. Pause is true only for PAUSED, so ENABLED and DISABLED
            // ads both give false.
            SECreative seCreative = new SECreative();
            seCreative.CreativeId = adGroupAd.ad.id;
            seCreative.AdgroupId = adGroupAd.adGroupId;
            TextAd textAd = (TextAd)adGroupAd.ad;
            seCreative.Title = textAd.headline;
            seCreative.Description1 = textAd.description1;
            seCreative.Description2 = textAd.description2;
            seCreative.DestinationUrl = adGroupAd.ad.url;
            seCreative.DisplayUrl = adGroupAd.ad.displayUrl;
            seCreative.Pause = adGroupAd.status.Equals(AdGroupAdStatus.PAUSED);
            return seCreative;
        }
        private void adjustUnitMap(long unitId)
        {
            //保存GetByPage获取的UnitId和CampaignId映射
            if (!_unitMap.ContainsKey(unitId) && unitId > 0)
            {
                // The unit id is stored as both key and value. Ids that are not positive, and ids
                // already present, are ignored.
                _unitMap.Add(unitId, unitId);
            }
        }
        private void adjustCreativeMap(AdGroupAd[] adGroupAdArray)
        {
            //保存GetByPage获取的Creative Title和Creative Id映射
            if (adGroupAdArray == null) return;
            foreach (AdGroupAd adGroupAd in adGroupAdArray)
            {
                // Ads without a positive id are skipped.
                if (adGroupAd.ad.id > 0)
                {
                    // Example: ad group 12 with headline "Summer Sale " gives the key "12_summer
                    // sale".
                    string x1 = buildKey(adGroupAd.adGroupId, ((TextAd)adGroupAd.ad).headline);
                    if(!_creativeMap.ContainsKey(x1)) {
                        _creativeMap.Add(x1, adGroupAd.ad.id);
                    }
                    else
                    {
                        // The first ad seen for a key is always stored, whatever its status. A
                        // later ad with the same key replaces it only if that ad is not DISABLED.
                        // For example, disabled 100 then enabled 200 stores 200, while enabled 100
                        // then disabled 200 keeps 100.
                        if(!adGroupAd.status.Equals(AdGroupAdStatus.DISABLED)){
                            _creativeMap[x1] = adGroupAd.ad.id;
                        }
                    }
                }
            }
        }
        private void adjustCreativeMap(SECreative[] creatives)
        {
            //保存GetByPage获取的Creative Title和Creative Id映射
            foreach (SECreative creative in creatives)
            {
                // Unlike the AdGroupAd overload, this never replaces an existing key, whatever the
                // status.
                if (creative.CreativeId > 0)
                {
                    if(!_creativeMap.ContainsKey(buildKey(creative.AdgroupId, creative.Title))) {
                        _creativeMap.Add(buildKey(creative.AdgroupId, creative.Title), creative.CreativeId);
                    }
                }
            }
        }
        private string buildKey(long unitid, string creative)
        {
            // The key is the unit id, an underscore, and the title lowercased with current-culture
            // rules and then trimmed.
            return unitid + "_" + creative.ToLower().Trim();
        }
        private SECreative getCreative(long creativeId, SECreative[] creatives)
        {
            // Returns null for a non-positive id or empty input. Otherwise it returns the first
            // input with an equal CreativeId, or null if there is none.
            if (creativeId <= 0 || creatives == null || creatives.Length == 0) return null;
            foreach (SECreative creative in creatives)
            {
                if (creative.CreativeId == creativeId)
                {
                    return creative;
                }
            }
            return null;
        }
        private SECreative getCreative(long unitId, long creativeId, string title, SECreative[] creatives)
        {
            // Only inputs whose CreativeId is still 0 or less can match, and a match has the new
            // id written into the caller's object. Each input is therefore claimed at most once
            // across AddCreative's loop. Titles on both sides are trimmed and then lowercased
            // before comparison.
            if (creativeId <= 0 || creatives == null || creatives.Length == 0) return null;
            foreach (SECreative creative in creatives)
            {
                if (creative.CreativeId <= 0
                    && creative.AdgroupId == unitId && creative.Title.Trim().ToLower() == title.Trim().ToLower())
                {
                    creative.CreativeId = creativeId;
                    return creative;
                }
            }
            return null;
        }
        #endregion
    }
}
