/*
 * Forwards every public call to a per-medium service chosen from header.Se. Each service is
 * created on first use and kept for the life of this object, so its caches live as long as the
 * CLService instance. Name lookups ask the service's cache first; on a miss they list the parent
 * (all plans, a plan's units or a unit's creatives) and ask again. Before an add, update or
 * delete, the Resolve helpers fill missing ids from names in place, walking plan, then unit, then
 * keyword or creative, so the caller's objects come back with ids set. Media 2 and 10 route bulk
 * downloads through the account service instance.
 */
using System;
using System.Collections.Generic;
using SEAPICommons.API.baiduV3;
using SEAPICommons.API.google;
using SEAPICommons.API.qihoo;
using SEAPICommons.API.sogou;
using SEAPICommons.common.Interface;

namespace SEAPICommons.common
{
    /// <summary>
    /// 各媒体接口的统一入口。按凭据的媒体编号（1 百度V3，2 Google，3 搜狗，10 360）选择服务；
    /// 服务在第一次使用时创建，构造本身不访问网络。
    /// 名称查找先查各服务的缓存，查不到时读取上一级下的全部对象来填充缓存后再查。
    /// </summary>
    public partial class CLService
    {
        /// <summary>
        /// Shared by every service created here. The constructor guarantees it is non-null, and
        /// header.Se is read on each first access rather than at construction.
        /// </summary>
        private readonly SEAuthHeader header;
        /// <summary>
        /// Each service field stays null until its property is first read. An unknown Se throws at
        /// that point and leaves the field null, so every later access throws again.
        /// </summary>
        private IAccountService accountService;
        private IPlanService planService;
        private IUnitService unitService;
        private IKeywordService keywordService;
        private ICreativeService creativeService;
        private IBulkJobService bulkJobService;
        private IAPIInfoService apiInfoService;

        public CLService(SEAuthHeader seheader)
        {
            if (seheader == null) throw new ArgumentNullException("seheader");
            header = seheader;
        }

        #region 服务
        /// <summary>
        /// 构造时不检查媒体编号；使用未知媒体的服务时拒绝
        /// </summary>
        private NotSupportedException Unsupported()
        {
            return new NotSupportedException("不支持的媒体：" + header.Se);
        }

        /// <summary>
        /// Example: with Se 10 the first read builds the account service from header, and later
        /// reads return that same instance. The other service properties below follow the same
        /// switch.
        /// </summary>
        private IAccountService Account
        {
            get
            {
                if (accountService == null)
                {
                    switch (header.Se)
                    {
                        case 1: accountService = new BaiduV3AccountService(header); break;
                        case 2: accountService = new GoogleAccountService(header); break;
                        case 3: accountService = new SogouAccountService(header); break;
                        case 10: accountService = new QihooAccountService(header); break;
                        default: throw Unsupported();
                    }
                }
                return accountService;
            }
        }

        private IPlanService Plan
        {
            get
            {
                if (planService == null)
                {
                    switch (header.Se)
                    {
                        case 1: planService = new BaiduV3PlanService(header); break;
                        case 2: planService = new GooglePlanService(header); break;
                        case 3: planService = new SogouPlanService(header); break;
                        case 10: planService = new QihooPlanService(header); break;
                        default: throw Unsupported();
                    }
                }
                return planService;
            }
        }

        private IUnitService Unit
        {
            get
            {
                if (unitService == null)
                {
                    switch (header.Se)
                    {
                        case 1: unitService = new BaiduV3UnitService(header); break;
                        case 2: unitService = new GoogleUnitService(header); break;
                        case 3: unitService = new SogouUnitService(header); break;
                        case 10: unitService = new QihooUnitService(header); break;
                        default: throw Unsupported();
                    }
                }
                return unitService;
            }
        }

        private IKeywordService Keyword
        {
            get
            {
                if (keywordService == null)
                {
                    switch (header.Se)
                    {
                        case 1: keywordService = new BaiduV3KeywordService(header); break;
                        case 2: keywordService = new GoogleKeywordService(header); break;
                        case 3: keywordService = new SogouKeywordService(header); break;
                        case 10: keywordService = new QihooKeywordService(header); break;
                        default: throw Unsupported();
                    }
                }
                return keywordService;
            }
        }

        private ICreativeService Creative
        {
            get
            {
                if (creativeService == null)
                {
                    switch (header.Se)
                    {
                        case 1: creativeService = new BaiduV3CreativeService(header); break;
                        case 2: creativeService = new GoogleCreativeService(header); break;
                        case 3: creativeService = new SogouCreativeService(header); break;
                        case 10: creativeService = new QihooCreativeService(header); break;
                        default: throw Unsupported();
                    }
                }
                return creativeService;
            }
        }

        private IBulkJobService BulkJob
        {
            get
            {
                if (bulkJobService == null)
                {
                    switch (header.Se)
                    {
                        case 1: bulkJobService = new BaiduV3BulkJobService(header); break;
                        // Media 2 and 10 have no separate bulk service. The job wraps the Account
                        // property, which creates the account service if needed, so bulk downloads
                        // and GetAccountInfo share one instance.
                        case 2: bulkJobService = new AccountBulkJob(Account); break;
                        case 3: bulkJobService = new SogouBulkJobService(header); break;
                        case 10: bulkJobService = new AccountBulkJob(Account); break;
                        default: throw Unsupported();
                    }
                }
                return bulkJobService;
            }
        }

        private IAPIInfoService APIInfo
        {
            get
            {
                if (apiInfoService == null)
                {
                    switch (header.Se)
                    {
                        // The code-mapping services are built without the header; they are used
                        // here only to translate status and match-type codes.
                        case 1: apiInfoService = new BaiduV3APIInfoService(); break;
                        case 2: apiInfoService = new GoogleAPIInfoService(); break;
                        case 3: apiInfoService = new SogouAPIInfoService(); break;
                        case 10: apiInfoService = new QihooAPIInfoService(); break;
                        default: throw Unsupported();
                    }
                }
                return apiInfoService;
            }
        }

        /// <summary>
        /// Google 与 360 的账户下载写在各自的 AccountService 中
        /// </summary>
        private class AccountBulkJob : IBulkJobService
        {
            /// <summary>
            /// Built only for Se 2 and 10, so the account is one of the two types the methods below
            /// test for. The type test picks the Google call, and the Qihoo cast covers the
            /// remaining case.
            /// </summary>
            private readonly IAccountService account;
            public AccountBulkJob(IAccountService account) { this.account = account; }

            public OperResult GetAllStatusReportFile(string[] fileNames, DateTime startTime, DateTime endTime)
            {
                GoogleAccountService google = account as GoogleAccountService;
                if (google != null) return google.GetAllStatusReportFile(fileNames, startTime, endTime);
                return ((QihooAccountService)account).GetAllStatusReportFile(fileNames, startTime, endTime);
            }

            /// <summary>
            /// The ref overload passes the caller's array through, so the account service can hand
            /// back a replaced urls array.
            /// </summary>
            public OperResult GetAllStatusReportFile(ref string[] urls, DateTime startTime, DateTime endTime)
            {
                GoogleAccountService google = account as GoogleAccountService;
                if (google != null) return google.GetAllStatusReportFile(ref urls, startTime, endTime);
                return ((QihooAccountService)account).GetAllStatusReportFile(ref urls, startTime, endTime);
            }
        }
        #endregion

        #region 账户
        public SEAccountInfo GetAccountInfo()
        {
            return Account.GetAccountInfo();
        }

        /// <summary>
        /// 清除计划、单元、关键词、创意的名称缓存
        /// </summary>
        public void ClearCache()
        {
            // Only services that already exist are cleared. Testing the fields instead of the
            // properties avoids building a service, or throwing for an unknown Se, just to clear
            // it. The account, bulk-job and code-mapping services are not touched.
            if (planService != null) planService.ClearCache();
            if (unitService != null) unitService.ClearCache();
            if (keywordService != null) keywordService.ClearCache();
            if (creativeService != null) creativeService.ClearCache();
        }

        public OperResult GetAllStatusReportFile(ref string[] urls, DateTime startTime, DateTime endTime)
        {
            return BulkJob.GetAllStatusReportFile(ref urls, startTime, endTime);
        }

        public OperResult GetAllStatusReportFile(string[] fileNames, DateTime startTime, DateTime endTime)
        {
            return BulkJob.GetAllStatusReportFile(fileNames, startTime, endTime);
        }

        #endregion

        #region 代码映射
        public string GetAGMatchType(int seMatchType)
        {
            return APIInfo.GetAGMatchType(seMatchType);
        }

        public int GetAGStatus(int seStatus)
        {
            return APIInfo.GetAGStatus(seStatus);
        }
        #endregion

        #region 名称查找
        /// <summary>
        /// A result of zero or less counts as not found. On a miss, GetAllPlan is called only to
        /// refill the plan cache, its return value is discarded, and the lookup is retried.
        /// Example: a plan created since the last listing returns 0; the listing picks it up, and
        /// the retry returns its id. A name that still does not exist returns the second lookup's
        /// value.
        /// </summary>
        public long GetPlanIdByName(string planName)
        {
            long id = Plan.GetPlanIdByName(planName);
            if (id <= 0)
            {
                Plan.GetAllPlan();
                id = Plan.GetPlanIdByName(planName);
            }
            return id;
        }

        /// <summary>
        /// Always lists every plan rather than using the cache. The break adds each plan at most
        /// once, even if planNames repeats a name. The result keeps the order of the service's
        /// plans, not of planNames. A null plan list or null names give an empty array.
        /// </summary>
        public SEPlan[] GetPlanByName(string[] planNames)
        {
            List<SEPlan> result = new List<SEPlan>();
            SEPlan[] plans = Plan.GetAllPlan();
            if (plans == null || planNames == null) return result.ToArray();
            foreach (SEPlan plan in plans)
            {
                if (plan == null) continue;
                foreach (string name in planNames)
                {
                    if (SameName(plan.PlanName, name)) { result.Add(plan); break; }
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// The plan is resolved first, which may list all plans; a missing plan gives 0 without
        /// touching units. The unit lookup then follows the same pattern: cache, then list the
        /// plan's units, then retry.
        /// </summary>
        public long GetUnitIdByName(string planName, string unitName)
        {
            long planId = GetPlanIdByName(planName);
            if (planId <= 0) return 0;
            long id = Unit.GetUnitIdByName(planId, unitName);
            if (id <= 0)
            {
                Unit.GetUnitByPlan(planId);
                id = Unit.GetUnitIdByName(planId, unitName);
            }
            return id;
        }

        /// <summary>
        /// 按计划名、单元名读取单元的当前数据，找不到时返回null
        /// </summary>
        public SEUnit GetUnitByUnitName(string planName, string unitName)
        {
            // Unlike GetUnitIdByName, this always fetches the plan's units, so the returned object
            // holds current data rather than a cached id.
            long planId = GetPlanIdByName(planName);
            if (planId <= 0) return null;
            SEUnit[] units = Unit.GetUnitByPlan(planId);
            if (units == null) return null;
            foreach (SEUnit unit in units)
            {
                if (unit != null && SameName(unit.UnitName, unitName))
                {
                    // The first matching unit wins. It gets the resolved plan id and the caller's
                    // planName as given, which may differ in case or spacing from the stored name,
                    // because SameName trims and ignores case.
                    unit.PlanId = planId;
                    unit.PlanName = planName;
                    return unit;
                }
            }
            return null;
        }

        public SEKeyword GetKeywordByName(string planName, string unitName, string keyword)
        {
            // A null match type makes FindKeyword ignore match type, so the first keyword with
            // that text in the unit is returned.
            return GetKeywordByName(planName, unitName, keyword, null);
        }

        /// <summary>
        /// 按计划名、单元名、关键词（及匹配方式，为空时不比较）读取关键词的当前数据，找不到时返回null
        /// </summary>
        public SEKeyword GetKeywordByName(string planName, string unitName, string keyword, string matchType)
        {
            long unitId = GetUnitIdByName(planName, unitName);
            if (unitId <= 0) return null;
            SEKeyword found = FindKeyword(unitId, keyword, matchType);
            if (found != null)
            {
                found.PlanName = planName;
                found.UnitName = unitName;
                // Repeats the plan lookup already done inside GetUnitIdByName, whose plan id was
                // not kept.
                found.PlanId = GetPlanIdByName(planName);
            }
            return found;
        }

        public long GetKeywordIdByName(long unitId, string keyword, string matchType)
        {
            // The keyword cache lookup takes no match type, so it is tried only when none is
            // given. With a match type, or on a cache miss, the unit's full keyword list is
            // scanned instead.
            if (string.IsNullOrEmpty(matchType))
            {
                long id = Keyword.GetKeywordIdByName(unitId, keyword);
                if (id > 0) return id;
            }
            SEKeyword found = FindKeyword(unitId, keyword, matchType);
            // A keyword not found in the unit yields 0, the same not-found value the other lookups
            // use.
            return found == null ? 0 : found.KeywordId;
        }

        public long GetCreativeIdByTitle(long unitId, string title)
        {
            // Same cache, list and retry pattern as plans, keyed by unit id.
            // GetCreativeByAdgroupId is called only to refill the creative cache for that unit.
            long id = Creative.GetCreativeIdByTitle(unitId, title);
            if (id <= 0)
            {
                Creative.GetCreativeByAdgroupId(unitId);
                id = Creative.GetCreativeIdByTitle(unitId, title);
            }
            return id;
        }

        private SEKeyword FindKeyword(long unitId, string keyword, string matchType)
        {
            // Takes the first keyword whose text matches by SameName and, when matchType is given,
            // whose match type equals it ignoring case. Example: a stored " Shoes" with match type
            // "Exact" matches keyword "shoes" with matchType "exact".
            SEKeyword[] keywords = Keyword.GetKeywordByUnit(unitId);
            if (keywords == null) return null;
            foreach (SEKeyword kw in keywords)
            {
                if (kw == null || !SameName(kw.Keyword, keyword)) continue;
                if (!string.IsNullOrEmpty(matchType) && !string.Equals(kw.MatchType, matchType, StringComparison.OrdinalIgnoreCase)) continue;
                return kw;
            }
            return null;
        }

        private static bool SameName(string a, string b)
        {
            // A null on either side is never a match, even when both are null. Otherwise both
            // names are trimmed and compared ordinally ignoring case, so " Plan A" equals "plan
            // a". The collection classes compare without trimming.
            if (a == null || b == null) return false;
            return string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region 补全ID
        /// <summary>
        /// Fills PlanId only where it is zero or less and a name is given. A plan that still cannot
        /// be found keeps the non-positive lookup result. The array itself must not be null, since
        /// foreach over null throws NullReferenceException.
        /// </summary>
        private void ResolvePlans(SEPlan[] plans)
        {
            foreach (SEPlan plan in plans)
            {
                if (plan != null && plan.PlanId <= 0 && !string.IsNullOrEmpty(plan.PlanName))
                    plan.PlanId = GetPlanIdByName(plan.PlanName);
            }
        }

        /// <summary>
        /// Units without a plan name are skipped, even if their ids are missing. withId is false
        /// for adds, since a new unit has no id yet and needs only its plan id. Update and delete
        /// also resolve the unit id from the plan and unit names.
        /// </summary>
        private void ResolveUnits(SEUnit[] units, bool withId)
        {
            foreach (SEUnit unit in units)
            {
                if (unit == null || string.IsNullOrEmpty(unit.PlanName)) continue;
                if (unit.PlanId <= 0) unit.PlanId = GetPlanIdByName(unit.PlanName);
                if (withId && unit.UnitId <= 0 && !string.IsNullOrEmpty(unit.UnitName))
                    unit.UnitId = GetUnitIdByName(unit.PlanName, unit.UnitName);
            }
        }

        /// <summary>
        /// The unit id is resolved before the keyword id because the keyword lookup needs a
        /// positive unit id. A keyword whose unit cannot be found keeps KeywordId unset. The
        /// keyword's own MatchType narrows the lookup when present.
        /// </summary>
        private void ResolveKeywords(SEKeyword[] keywords, bool withId)
        {
            foreach (SEKeyword kw in keywords)
            {
                if (kw == null) continue;
                if (kw.UnitId <= 0 && !string.IsNullOrEmpty(kw.PlanName) && !string.IsNullOrEmpty(kw.UnitName))
                    kw.UnitId = GetUnitIdByName(kw.PlanName, kw.UnitName);
                if (withId && kw.KeywordId <= 0 && kw.UnitId > 0 && !string.IsNullOrEmpty(kw.Keyword))
                    kw.KeywordId = GetKeywordIdByName(kw.UnitId, kw.Keyword, kw.MatchType);
            }
        }

        /// <summary>
        /// AdgroupId and AdgroupName carry the unit. Creatives are matched to an existing one by
        /// Title within that unit, in the same unit-then-creative order as keywords.
        /// </summary>
        private void ResolveCreatives(SECreative[] creatives, bool withId)
        {
            foreach (SECreative cr in creatives)
            {
                if (cr == null) continue;
                if (cr.AdgroupId <= 0 && !string.IsNullOrEmpty(cr.PlanName) && !string.IsNullOrEmpty(cr.AdgroupName))
                    cr.AdgroupId = GetUnitIdByName(cr.PlanName, cr.AdgroupName);
                if (withId && cr.CreativeId <= 0 && cr.AdgroupId > 0 && !string.IsNullOrEmpty(cr.Title))
                    cr.CreativeId = GetCreativeIdByTitle(cr.AdgroupId, cr.Title);
            }
        }
        #endregion

        #region 增删改
        public OperResult AddPlan(SEPlan[] plans)
        {
            // Plans are top-level, so nothing needs resolving before an add.
            return Plan.AddPlan(plans);
        }

        public OperResult UpdatePlan(SEPlan[] plans)
        {
            // Ids are filled from names before the update, so plans given only by name reach the
            // service with ids.
            ResolvePlans(plans);
            return Plan.UpdatePlan(plans);
        }

        public OperResult DeletePlan(SEPlan[] plans)
        {
            ResolvePlans(plans);
            return Plan.DeletePlan(plans);
        }

        public OperResult AddUnit(SEUnit[] units)
        {
            // Only parent plan ids are resolved for new units. The same false flag is used for new
            // keywords and creatives below.
            ResolveUnits(units, false);
            return Unit.AddUnit(units);
        }

        public OperResult UpdateUnit(SEUnit[] units)
        {
            ResolveUnits(units, true);
            return Unit.UpdateUnit(units);
        }

        public OperResult DeleteUnit(SEUnit[] units)
        {
            ResolveUnits(units, true);
            return Unit.DeleteUnit(units);
        }

        public OperResult AddKeyword(SEKeyword[] keywords)
        {
            ResolveKeywords(keywords, false);
            return Keyword.AddKeyword(keywords);
        }

        /// <summary>
        /// 更新关键词；未给ID时按计划名、单元名、关键词补全。Obj 为与输入顺序一致的 SEKeyword[]
        /// </summary>
        public OperResult UpdateKeyword(SEKeyword[] keywords)
        {
            ResolveKeywords(keywords, true);
            return Keyword.UpdateKeyword(keywords);
        }

        public OperResult DeleteKeyword(SEKeyword[] keywords)
        {
            ResolveKeywords(keywords, true);
            return Keyword.DeleteKeyword(keywords);
        }

        public OperResult AddCreative(SECreative[] creatives)
        {
            ResolveCreatives(creatives, false);
            return Creative.AddCreative(creatives);
        }

        public OperResult UpdateCreative(SECreative[] creatives)
        {
            ResolveCreatives(creatives, true);
            return Creative.UpdateCreative(creatives);
        }

        public OperResult DeleteCreative(SECreative[] creatives)
        {
            ResolveCreatives(creatives, true);
            return Creative.DeleteCreative(creatives);
        }
        #endregion
    }
}
