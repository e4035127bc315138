/*
 * Adapts the V3 creative SOAP service to the common ICreativeService shape. Each call converts
 * SECreative arrays to CreativeType arrays and back, logs the reply header, and turns failures
 * into OperFailure entries that point back into the caller's array. Creatives that come back feed
 * two caches: the unit ids read through GetCreativeByAdgroupId, and a key made of unit id plus
 * lower-cased, trimmed title that maps to a creative id. GetCreativeIdByTitle reads that second
 * cache without a remote call. Both caches only grow until ClearCache runs or the setters replace
 * them.
 */
using System;
using System.Collections.Generic;
using SEAPICommons.common;
using SEAPICommons.common.Entity;

namespace SEAPICommons.API.baiduV3
{
    using com.baidu.api.sem.pro.v3.creativeV3;

    /// <summary>
    /// 百度V3创意服务。与关键词服务一样缓存访问过的单元和 单元+标题 到创意ID 的映射。
    /// </summary>
    internal class BaiduV3CreativeService : BaseService, ICreativeService
    {
        AuthHeader header = null;
        /// <summary>
        /// Stores each unit id as both key and value. Entries come only from GetCreativeByAdgroupId
        /// calls that built creatives.
        /// </summary>
        Dictionary<long, long> _unitMap = new Dictionary<long, long>();
        /// <summary>
        /// Keys come from buildKey: unit 12 with the title " Spring Sale " gives "12_spring sale".
        /// </summary>
        Dictionary<string, long> _creativeMap = new Dictionary<string, long>();
        IAPIInfoService apiInfoService = null;

        public BaiduV3CreativeService(SEAuthHeader seheader)
        {
            header = new AuthHeader();
            header.username = seheader.User;
            header.password = seheader.Password;
            header.token = seheader.Token;
            apiInfoService = new BaiduV3APIInfoService();
        }

        #region ICreativeService 成员
        /// <summary>
        /// The setters swap in the caller's dictionary object itself, so later caching writes into
        /// that object.
        /// </summary>
        public Dictionary<long, long> UnitMap
        {
            get { return _unitMap; }
            set { _unitMap = value; }
        }

        public Dictionary<string, long> CreativeMap
        {
            get { return _creativeMap; }
            set { _creativeMap = value; }
        }

        public void ClearCache()
        {
            _unitMap.Clear();
            _creativeMap.Clear();
        }

        public SECreative[] GetCreativeByCreativeId(long[] id)
        {
            CreativeServiceClient service = new CreativeServiceClient();
            CreativeType[] creativeTypes = null;
            ResHeader result = service.getCreativeByCreativeId(header, id, 0, out creativeTypes);
            // The log line ends with an empty failures field, because no failure text is built
            // here.
            logResult("[Baidu.GetCreativeByCreativeId]", result, null);
            SECreative[] creatives = buildSECreative(creativeTypes);
            // Caching is done whatever the reply status; only null entries, creatives without a
            // title and ids of 0 or less are skipped.
            adjustCreativeMap(creatives);
            return creatives;
        }

        public SECreative[] GetCreativeByAdgroupId(long id)
        {
            CreativeServiceClient service = new CreativeServiceClient();
            GroupCreative[] groupCreatives = null;
            ResHeader result = service.getCreativeByAdgroupId(header, new long[] { id }, 0, out groupCreatives);
            logResult("[Baidu.GetCreativeByAdgroupId]", result, null);
            // Only one unit id is sent, so only the first group is read. When no groups come back,
            // the result is null, not an empty array.
            if (groupCreatives == null || groupCreatives.Length == 0) return null;
            SECreative[] creatives = buildSECreative(groupCreatives[0].creativeTypes);
            if (creatives != null)
            {
                // The unit is recorded only when creatives were built, even if none of them has a
                // usable id.
                adjustUnitMap(id);
                adjustCreativeMap(creatives);
            }
            return creatives;
        }

        public long[] GetCreativeIdByAdgroupId(long id)
        {
            SECreative[] creatives = GetCreativeByAdgroupId(id);
            if (creatives == null) return null;
            List<long> ids = new List<long>();
            foreach (SECreative c in creatives)
            {
                // Null slots are skipped, so the id array can be shorter than the creative array.
                if (c != null) ids.Add(c.CreativeId);
            }
            return ids.ToArray();
        }

        public OperResult AddCreative(SECreative creative)
        {
            return AddCreative(new SECreative[] { creative });
        }

        public OperResult AddCreative(SECreative[] creatives)
        {
            CreativeType[] creativeTypes = buildCreativeType(creatives);
            // creativeTypes is passed by ref. The service's reply replaces it and goes to
            // buildOperResult, which caches it and returns it as Obj.
            ResHeader result = new CreativeServiceClient().addCreative(header, ref creativeTypes);
            return buildOperResult("[Baidu.AddCreative]", result, creatives, creativeTypes);
        }

        public OperResult UpdateCreative(SECreative creative)
        {
            return UpdateCreative(new SECreative[] { creative });
        }

        public OperResult UpdateCreative(SECreative[] creatives)
        {
            CreativeType[] creativeTypes = buildCreativeType(creatives);
            ResHeader result = new CreativeServiceClient().updateCreative(header, ref creativeTypes);
            return buildOperResult("[Baidu.UpdateCreative]", result, creatives, creativeTypes);
        }

        public OperResult DeleteCreative(SECreative[] creatives)
        {
            // Every entry must be non-null, because its id is read directly.
            long[] ids = new long[creatives.Length];
            for (int i = 0; i < creatives.Length; i++)
            {
                ids[i] = creatives[i].CreativeId;
            }
            int count = -1;
            ResHeader result = new CreativeServiceClient().deleteCreative(header, ids, out count);
            // Passing null for the returned array means no caching and no Obj. Deleted creatives
            // also stay in the title cache until ClearCache runs.
            OperResult operResult = buildOperResult("[Baidu.DeleteCreative]", result, creatives, null);
            // Ivalue carries the count that the service reports through its out parameter.
            operResult.Ivalue = count;
            return operResult;
        }

        /// <summary>
        /// 只查缓存，缓存由按单元取创意或新增创意填充；找不到时返回0
        /// </summary>
        public long GetCreativeIdByTitle(long unitId, string title)
        {
            long id = 0;
            // On a miss, TryGetValue sets id to 0. A null title throws in buildKey.
            _creativeMap.TryGetValue(buildKey(unitId, title), out id);
            return id;
        }

        /// <summary>
        /// 百度V3接口没有复制创意（未支持）
        /// </summary>
        public OperResult CopyCreative(long[] unitID, long[] creativeID)
        {
            OperResult result = new OperResult();
            return result;
        }

        /// <summary>
        /// 百度V3接口没有替换创意（未支持）
        /// </summary>
        public OperResult ReplaceCreative(long[] creativeIDs, long creativeID)
        {
            OperResult result = new OperResult();
            return result;
        }

        public OperResult setCreativeStatus(SEStatus[] seStatusType)
        {
            OperResult result = new OperResult();
            return result;
        }
        #endregion

        #region 内部方法
        private void logResult(string name, ResHeader result, string failures)
        {
            string message = name + " - status=" + result.status + ", desc=" + result.desc + ", quota=" + result.quota
                + ", rquota=" + result.rquota + ", failures=" + failures;
            // Status 0 is logged as debug, and any other status is logged as an error.
            if (0 == result.status) log.Debug(message);
            else log.Error(message);
        }

        /// <summary>
        /// 失败位置指回调用方数组，FailureObj 为调用方的创意；Obj 为返回的创意
        /// </summary>
        private OperResult buildOperResult(string name, ResHeader result, SECreative[] creatives, CreativeType[] returned)
        {
            OperResult operResult = new OperResult();
            string failures = "";
            if (result.failures != null && result.failures.Length > 0)
            {
                foreach (Failure f in result.failures)
                {
                    // Failures are joined with |, each as message(content); two failures give
                    // "m1(c1)|m2(c2)".
                    if (!string.IsNullOrEmpty(failures)) failures += "|";
                    failures += f.message + "(" + f.content + ")";
                    OperFailure s = new OperFailure();
                    s.FailureCode = f.code;
                    s.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    // The position string becomes an index into the caller's array. An index
                    // outside it, such as -1, leaves FailureObj unset, but the index is still
                    // stored.
                    int index = apiInfoService.GetFailurePosition(f.position);
                    if (index > -1 && index < creatives.Length) { s.FailureObj = creatives[index]; }
                    s.FailurePosition = index;
                    operResult.FailureCollection.Add(s);
                }
            }
            logResult(name, result, failures);
            if (returned != null)
            {
                SECreative[] seCreatives = buildSECreative(returned);
                adjustCreativeMap(seCreatives);
                operResult.Obj = seCreatives;
            }
            operResult.Rquota = result.rquota;
            // The code is the raw status cast to AGSTATUS, the same value that logResult treats as
            // success when it is 0.
            operResult.Code = (AGSTATUS)(result.status);
            operResult.Message = failures;
            return operResult;
        }

        private SECreative[] buildSECreative(CreativeType[] creativeTypes)
        {
            // A null input stays null, so callers cannot tell it apart from a failed fetch.
            if (creativeTypes == null) return null;
            SECreative[] creatives = new SECreative[creativeTypes.Length];
            for (int i = 0; i < creativeTypes.Length; i++)
            {
                CreativeType t = creativeTypes[i];
                // A null entry leaves a null slot at the same index, so positions still match the
                // input.
                if (t == null) continue;
                SECreative c = new SECreative();
                c.CreativeId = t.creativeId;
                c.AdgroupId = t.adgroupId;
                c.Title = t.title;
                c.Description1 = t.description1;
                c.Description2 = t.description2;
                c.PcDestinationUrl = t.pcDestinationUrl;
                c.PcDisplayUrl = t.pcDisplayUrl;
                c.MobileDestinationUrl = t.mobileDestinationUrl;
                c.MobileDisplayUrl = t.mobileDisplayUrl;
                // The generic URL fields copy the PC ones, so callers that read only
                // DestinationUrl and DisplayUrl see the PC addresses.
                c.DestinationUrl = t.pcDestinationUrl;
                c.DisplayUrl = t.pcDisplayUrl;
                c.Pause = t.pause;
                c.Status = t.status;
                creatives[i] = c;
            }
            return creatives;
        }

        /// <summary>
        /// 电脑端地址未给时用 DestinationUrl/DisplayUrl；暂停状态仅在 PauseStatus 为1时发送
        /// </summary>
        private CreativeType[] buildCreativeType(SECreative[] creatives)
        {
            CreativeType[] types = new CreativeType[creatives.Length];
            for (int i = 0; i < creatives.Length; i++)
            {
                SECreative c = creatives[i];
                if (c == null) continue;
                CreativeType t = new CreativeType();
                t.creativeId = c.CreativeId;
                // An id of 0 or less is marked unspecified and is not sent.
                t.creativeIdSpecified = c.CreativeId > 0;
                t.adgroupId = c.AdgroupId;
                // The ad group id is always marked as sent, even when it is 0.
                t.adgroupIdSpecified = true;
                t.title = c.Title;
                t.description1 = c.Description1;
                t.description2 = c.Description2;
                t.pcDestinationUrl = string.IsNullOrEmpty(c.PcDestinationUrl) ? c.DestinationUrl : c.PcDestinationUrl;
                t.pcDisplayUrl = string.IsNullOrEmpty(c.PcDisplayUrl) ? c.DisplayUrl : c.PcDisplayUrl;
                // Empty mobile addresses stay null instead of being sent as empty strings.
                if (!string.IsNullOrEmpty(c.MobileDestinationUrl)) t.mobileDestinationUrl = c.MobileDestinationUrl;
                if (!string.IsNullOrEmpty(c.MobileDisplayUrl)) t.mobileDisplayUrl = c.MobileDisplayUrl;
                t.pause = c.Pause;
                t.pauseSpecified = c.PauseStatus == 1;
                types[i] = t;
            }
            return types;
        }

        private void adjustUnitMap(long unitId)
        {
            // Ids of 0 or less are never stored, and an id already present is left alone.
            if (!_unitMap.ContainsKey(unitId) && unitId > 0) _unitMap.Add(unitId, unitId);
        }

        private void adjustCreativeMap(SECreative[] creatives)
        {
            if (creatives == null) return;
            foreach (SECreative c in creatives)
            {
                // Creatives without a title or a positive id could not be found by title, so they
                // are not cached.
                if (c == null || c.Title == null || c.CreativeId <= 0) continue;
                string key = buildKey(c.AdgroupId, c.Title);
                // The first id stored for a key stays, so a later creative with the same unit and
                // the same title, ignoring case and outer spaces, does not replace it.
                if (!_creativeMap.ContainsKey(key)) _creativeMap.Add(key, c.CreativeId);
            }
        }

        private string buildKey(long unitId, string title)
        {
            // ToLower uses the current culture, so lookups depend on the same culture that was in
            // effect when the key was added.
            return unitId + "_" + title.ToLower().Trim();
        }
        #endregion
    }
}
