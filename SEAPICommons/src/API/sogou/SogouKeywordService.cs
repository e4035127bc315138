/*
 * Wraps the Sogou CPC web service for reading, adding, updating and deleting keywords, converting
 * between SEKeyword and the service's CpcType in both directions. Each public call creates a new
 * CpcService client, attaches the shared auth header, reads the ResHeader for status, quota and
 * failures, and logs at Debug when status is 0 and at Error otherwise; a non-zero status is
 * reported, never thrown. Two in-memory caches hold state across calls: unit ids seen by unit
 * reads, and a map from unit id plus trimmed keyword text to keyword id. Reads and adds fill the
 * keyword map, deletes prune it, ClearCache empties both, and GetKeywordIdByName answers only from
 * that map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
namespace SEAPICommons.API.sogou
{
    public class SogouKeywordService : BaseService, IKeywordService
    {
        #region variables
        /// <summary>
        /// Built once in the constructor and attached to every client this instance creates, so new
        /// credentials need a new instance.
        /// </summary>
        private SogouCpcServiceClient.AuthHeader header = null;

        /// <summary>
        /// Unit id stored as both key and value; only GetKeywordByUnit adds to it, and only for
        /// positive ids.
        /// </summary>
        private Dictionary<Int64, Int64> _unitMap = new Dictionary<Int64, Int64>();
        /// <summary>
        /// Keys have the form "unitId_trimmedText" from buildKey, for example "42_shoes", and
        /// values are keyword ids; the first positive id seen for a key is kept.
        /// </summary>
        private Dictionary<String, Int64> _keywordMap = new Dictionary<String, Int64>();

        /// <summary>
        /// Translates service error codes, failure positions, match types and statuses to and from
        /// the common types.
        /// </summary>
        private IAPIInfoService apiInfoService = null;
        #endregion

        #region Constructor
        public SogouKeywordService(SEAuthHeader seheader)
        {
            // The credentials are copied here only, so later changes to seheader do not reach the
            // service calls.
            header = buildSogouHeader(seheader);
            apiInfoService = new SogouAPIInfoService();
        }
        /// <summary>
        /// Copies the user, password and token plus the agent user name and password into the
        /// service's header type.
        /// </summary>
        private static SogouCpcServiceClient.AuthHeader buildSogouHeader(SEAuthHeader seheader)
        {
            SogouCpcServiceClient.AuthHeader sogouHeader = new SogouCpcServiceClient.AuthHeader();
            sogouHeader.username = seheader.User;
            sogouHeader.password = seheader.Password;
            sogouHeader.token = seheader.Token;
            //捞手用户验证信息
            sogouHeader.agentusername = seheader.AgentUserName;
            sogouHeader.agentpassword = seheader.AgentPassword;

            return sogouHeader;
        }
        #endregion

        #region IKeywordService Member

        /// <summary>
        /// The setter replaces the dictionary instance itself, so a dictionary assigned here
        /// becomes the live cache that later calls add to and clear.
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
        /// As with UnitMap, assigning here swaps the instance that AdjustKeywordMap, DeleteKeyword
        /// and GetKeywordIdByName all use.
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
        /// Clears in place, so dictionaries already handed out through the getters are emptied as
        /// well.
        /// </summary>
        public void ClearCache()
        {
            _unitMap.Clear();
            _keywordMap.Clear();
        }

        #region GetKeyword

        /// <summary>
        /// Makes two service calls, with getTemp 0 and then 1, and concatenates their results in
        /// that order without removing duplicates; a null or empty result from either call adds
        /// nothing.
        /// </summary>
        public SEKeyword[] GetKeywordById(Int64[] id)
        {
            List<SEKeyword> list = new List<SEKeyword>();
            SEKeyword[] kewSt = GetKeywordById(id, 0, true);
            if (kewSt != null && kewSt.Length > 0)
            {
                list.AddRange(kewSt);
            }

            SEKeyword[] kews = GetKeywordById(id, 1, true);
            if (kews != null && kews.Length > 0)
            {
                list.AddRange(kews);
            }

            return list.ToArray();
        }
        /// <summary>
        /// Keywords from the response enter the keyword cache before conversion; a null response
        /// gives a null result, which the public overloads turn into an empty array.
        /// </summary>
        private SEKeyword[] GetKeywordById(Int64[] id, int getTemp, bool getTempSpecified)
        {
            SEAPICommons.common.BaseService.log.Debug("Keyword--GetKeywordById--getTemp--" + getTemp.ToString() + "Start--" + DateTime.Now.ToString());
            SogouCpcServiceClient.CpcService ss = new SogouCpcServiceClient.CpcService();
            ss.AuthHeaderValue = header;
            SogouCpcServiceClient.CpcType[] keywords = ss.getCpcByCpcId(id, getTemp, getTempSpecified);
            SogouCpcServiceClient.ResHeader resHeader = ss.ResHeaderValue;
            SEAPICommons.common.BaseService.log.Debug("Keyword--GetKeywordById--getTemp--" + getTemp.ToString() + "End--" + DateTime.Now.ToString());
            string msg = "[Sogou.GetKeywordById] - status=" + resHeader.status + ", desc=" + resHeader.desc
                        + ", quota=" + resHeader.quota + ", rquota=" + resHeader.rquota;
            if (0 == resHeader.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }

            AdjustKeywordMap(keywords);

            return BuildSEKeyword(keywords);
        }

        /// <summary>
        /// Requests only getTemp 0 for the single unit; a null result becomes an empty array.
        /// </summary>
        public SEKeyword[] GetKeywordByUnit(Int64 id)
        {
            List<SEKeyword> list = new List<SEKeyword>();
            Int64[] ids = new Int64[] { id };
            SEKeyword[] kewSt = GetKeywordByUnit(ids, 0, true);
            if (kewSt != null && kewSt.Length > 0)
            {
                list.AddRange(kewSt);
            }
            return list.ToArray();
        }
        /// <summary>
        /// The service groups keywords by unit, and BuildCpcType flattens those groups into one
        /// array before caching and conversion.
        /// </summary>
        private SEKeyword[] GetKeywordByUnit(Int64[] id, int getTemp, bool getTempSpecified)
        {
            SEAPICommons.common.BaseService.log.Debug("Keyword--GetKeywordByUnit--getTemp--" + getTemp.ToString() + "Start--" + DateTime.Now.ToString());
            SogouCpcServiceClient.CpcService ss = new SogouCpcServiceClient.CpcService();
            ss.AuthHeaderValue = header;

            SogouCpcServiceClient.CpcType[] keywords = null;
            SogouCpcServiceClient.CpcGrpCpc[] keywordsTemp = ss.getCpcByCpcGrpId(id, getTemp, getTempSpecified);
            SogouCpcServiceClient.ResHeader resHeader = ss.ResHeaderValue;
            SEAPICommons.common.BaseService.log.Debug("Keyword--GetKeywordByUnit--getTemp--" + getTemp.ToString() + "End--" + DateTime.Now.ToString());
            string msg = "[Sogou.GetKeywordByUnit] - unitId=, status=" + resHeader.status + ", desc=" + resHeader.desc
                + ", quota=" + resHeader.quota + ", rquota=" + resHeader.rquota;
            if (0 == resHeader.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }

            // Every requested unit id is recorded whatever the status, and even when the response
            // is null.
            foreach (Int64 id_i in id)
                AdjustUnitMap(id_i);

            if (keywordsTemp == null)
            {
                keywords = null;
            }
            else
            {
                keywords = BuildCpcType(keywordsTemp);

                AdjustKeywordMap(keywords);
            }

            return BuildSEKeyword(keywords);
        }

        /// <summary>
        /// Returns ids only and touches neither cache; a null response becomes an empty array.
        /// </summary>
        public Int64[] GetKeywordIdByUnit(Int64 unitId)
        {
            List<Int64> list = new List<Int64>();
            Int64[] ids = new Int64[] { unitId };
            Int64[] kewSt = GetKeywordIdByUnit(ids, 0, true);
            if (kewSt != null && kewSt.Length > 0)
            {
                list.AddRange(kewSt);
            }

            return list.ToArray();
        }
        /// <summary>
        /// BuildCpcIds flattens the per-unit id groups and turns a null response into an empty
        /// array.
        /// </summary>
        private Int64[] GetKeywordIdByUnit(Int64[] unitId, int getTemp, bool getTempSpecified)
        {
            SEAPICommons.common.BaseService.log.Debug("Keyword--GetKeywordIdByUnit--getTemp--" + getTemp.ToString() + "Start--" + DateTime.Now.ToString());
            SogouCpcServiceClient.CpcService ss = new SogouCpcServiceClient.CpcService();
            ss.AuthHeaderValue = header;
            SogouCpcServiceClient.CpcGrpCpcId[] ids = ss.getCpcIdByCpcGrpId(unitId, getTemp, getTempSpecified);
            SogouCpcServiceClient.ResHeader resHeader = ss.ResHeaderValue;
            SEAPICommons.common.BaseService.log.Debug("Keyword--GetKeywordIdByUnit--getTemp--" + getTemp.ToString() + "End--" + DateTime.Now.ToString());
            string msg = "[Baidu.GetKeywordIdByUnit] - unitId=" + unitId + ", status=" + resHeader.status + ", desc=" + resHeader.desc
                        + ", quota=" + resHeader.quota + ", rquota=" + resHeader.rquota;
            if (0 == resHeader.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }
            return BuildCpcIds(ids);
        }

        
        #endregion
        #region 添加关键词方法

        /// <summary>
        /// Wraps the single keyword in a one-element array so failure positions index into it.
        /// </summary>
        public OperResult AddKeyword(SEKeyword keyword)
        {
            SEKeyword[] kws = new SEKeyword[] { keyword };
            return AddKeyword(kws);
        }

        /// <summary>
        /// The input array must not be null. Failure positions are mapped back to indexes in this
        /// input array, and Obj holds the keywords as the service returned them.
        /// </summary>
        public OperResult AddKeyword(SEKeyword[] keyword)
        {
            SEAPICommons.common.BaseService.log.Debug("Keyword--AddKeyword--Start--" + DateTime.Now.ToString());
            OperResult oresult = new OperResult();
            string result = "";
            string failures = "";
            long[] resultIds = new long[keyword.Length];

            SogouCpcServiceClient.CpcService ss = new SogouCpcServiceClient.CpcService();
            ss.AuthHeaderValue = header;
            SogouCpcServiceClient.CpcType[] keyWords = BuildCpcTypes(keyword);
            // Passed by ref, so keyWords is replaced with the service's response, which carries
            // the ids it assigned.
            ss.addCpc(ref keyWords);

            SogouCpcServiceClient.ResHeader resHeader = ss.ResHeaderValue;
            SEAPICommons.common.BaseService.log.Debug("Keyword--AddKeyword--End--" + DateTime.Now.ToString());

            // Builds a comma-separated id list used only in the log message, for example "101,
            // 102".
            if (null != keyWords)
            {
                for (int i = 0; i < keyWords.Length; i++)
                {
                    if (!string.IsNullOrEmpty(result)) result += ", ";
                    result = result + keyWords[i].cpcId;
                }
            }

            // Each failure adds "message(content)" to a "|"-joined string, for example
            // "a(x)|b(y)", and an OperFailure with its code and translated message.
            if (resHeader.failures != null && resHeader.failures.Length > 0)
            {
                foreach (SogouCpcServiceClient.Failure failure in resHeader.failures)
                {
                    if (!string.IsNullOrEmpty(failures)) failures += "|";
                    failures = failures + failure.message + "(" + failure.content + ")";

                    OperFailure of = new OperFailure();

                    of.FailureCode = failure.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(failure.code.ToString());
                    // A translated position of -1 or below leaves FailureObj unset; any other
                    // value indexes the caller's input array.
                    int position = apiInfoService.GetFailurePosition(failure.position);
                    if (position > -1)
                    {
                        of.FailureObj = keyword[position];
                    }

                    oresult.FailureCollection.Add(of);
                }
            }

            string msg = "[Sogou.AddKeyword] - result={" + result + "}, status=" + resHeader.status + ", desc=" + resHeader.desc
                        + ", quota=" + resHeader.quota + ", rquota=" + resHeader.rquota + ", failures=" + failures;
            if (0 == resHeader.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }

            // Only keywords with a positive id and an uncached unit and text key are cached, so
            // entries without an assigned id are skipped.
            if (keyWords != null && keyWords.Length > 0)
            {
                AdjustKeywordMap(keyWords);
            }

            // The raw status is cast straight to AGSTATUS, so its numbering must match the
            // service's status codes.
            oresult.Code = (AGSTATUS)resHeader.status;
            oresult.Rquota = resHeader.rquota;

            oresult.Obj = BuildSEKeyword(keyWords);
            oresult.Message = failures;

            return oresult;
        }
        #endregion

        #region 修改关键词方法
        public OperResult UpdateKeyword(SEKeyword keyword)
        {
            SEKeyword[] kws = new SEKeyword[] { keyword };
            return UpdateKeyword(kws);
        }

        /// <summary>
        /// Same flow as AddKeyword, but the keyword cache is not updated, so an entry cached under
        /// old text stays under that key until a delete or ClearCache.
        /// </summary>
        public OperResult UpdateKeyword(SEKeyword[] keyword)
        {
            SEAPICommons.common.BaseService.log.Debug("Keyword--UpdateKeyword--Start--" + DateTime.Now.ToString());
            OperResult oresult = new OperResult();
            string failures = "";
            SogouCpcServiceClient.CpcService ss = new SogouCpcServiceClient.CpcService();
            ss.AuthHeaderValue = header;
            SogouCpcServiceClient.CpcType[] keyWords = BuildCpcTypes(keyword);
            // Passed by ref, so Obj is built from the service's returned array, not from the
            // input.
            ss.updateCpc(ref keyWords);
            SogouCpcServiceClient.ResHeader resHeader = ss.ResHeaderValue;
            SEAPICommons.common.BaseService.log.Debug("Keyword--UpdateKeyword--End--" + DateTime.Now.ToString());

            if (resHeader.failures != null && resHeader.failures.Length > 0)
            {
                foreach (SogouCpcServiceClient.Failure failure in resHeader.failures)
                {
                    if (!string.IsNullOrEmpty(failures)) failures += "|";
                    failures = failures + failure.message + "(" + failure.content + ")";
                    OperFailure of = new OperFailure();

                    of.FailureCode = failure.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(failure.code.ToString());
                    int position = apiInfoService.GetFailurePosition(failure.position);
                    if (position > -1)
                    {
                        of.FailureObj = keyword[position];
                    }

                    oresult.FailureCollection.Add(of);
                }
            }

            string msg = "[Sogou.UpdateKeyword] - result={---}, status=" + resHeader.status + ", desc=" + resHeader.desc
                        + ", quota=" + resHeader.quota + ", rquota=" + resHeader.rquota + ", failures=" + failures;
            if (0 == resHeader.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }
            oresult.Rquota = resHeader.rquota;
            oresult.Code = (AGSTATUS)resHeader.status;
            // No id list is produced for updates, so Svalue is always empty here.
            oresult.Svalue = string.Empty;

            oresult.Obj = BuildSEKeyword(keyWords);
            oresult.Message = failures;

            return oresult;
        }
        #endregion
        #region 删除关键词方法
        /// <summary>
        /// Ids are gathered in input order, so failure positions index back into the keyword array;
        /// the array and its elements must not be null.
        /// </summary>
        public OperResult DeleteKeyword(SEKeyword[] keyword)
        {
            SEAPICommons.common.BaseService.log.Debug("Keyword--DeleteKeyword--Start--" + DateTime.Now.ToString());
            OperResult oresult = new OperResult();
            Int64[] kwIds = new Int64[keyword.Length];
            for (int i = 0; i < keyword.Length; i++)
                kwIds[i] = keyword[i].KeywordId;

            string failures = "";

            SogouCpcServiceClient.CpcService ss = new SogouCpcServiceClient.CpcService();
            ss.AuthHeaderValue = header;
            string retIds = ss.deleteCpc(kwIds);
            SogouCpcServiceClient.ResHeader resHeader = ss.ResHeaderValue;
            // Iterates over a copy of the keys because removing entries while enumerating Keys
            // directly would throw. Every cache entry whose id was sent is removed, whatever the
            // status or failures.
            foreach (string key in new List<string>(_keywordMap.Keys))
            {
                if (Array.IndexOf(kwIds, _keywordMap[key]) >= 0) _keywordMap.Remove(key);
            }
            SEAPICommons.common.BaseService.log.Debug("Keyword--DeleteKeyword--End--" + DateTime.Now.ToString());

            if (resHeader.failures != null && resHeader.failures.Length > 0)
            {
                foreach (SogouCpcServiceClient.Failure failure in resHeader.failures)
                {
                    if (!string.IsNullOrEmpty(failures)) failures += "|";
                    failures = failures + failure.message + "(" + failure.content + ")";
                    OperFailure of = new OperFailure();

                    of.FailureCode = failure.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(failure.code.ToString());
                    int position = apiInfoService.GetFailurePosition(failure.position);
                    if (position > -1)
                    {
                        of.FailureObj = keyword[position];
                    }

                    oresult.FailureCollection.Add(of);
                }
            }
            string msg = "[Baidu.DeleteKeyword] - result={" + retIds + "}, status=" + resHeader.status + ", desc=" + resHeader.desc
                        + ", quota=" + resHeader.quota + ", rquota=" + resHeader.rquota + ", failures=" + failures;
            if (0 == resHeader.status)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }
            oresult.Code = (AGSTATUS)resHeader.status;
            // Svalue carries the id string returned by deleteCpc unchanged; the deleted ids were
            // removed from the cache above.
            oresult.Svalue = retIds;
            oresult.Message = failures;
            oresult.Rquota = resHeader.rquota;

            return oresult;
        }
        #endregion

        /// <summary>
        /// Answers only from the keyword cache and makes no service call; it returns 0 when the key
        /// is absent. The text is trimmed in buildKey, so " shoes " and "shoes" in the same unit
        /// find the same entry.
        /// </summary>
        public Int64 GetKeywordIdByName(Int64 unitId, String keywordName)
        {
            Int64 kwId = 0;
            String key = buildKey(unitId, keywordName);
            if (_keywordMap.ContainsKey(key))
            {
                _keywordMap.TryGetValue(key, out kwId);
                return kwId;
            }

            return 0;
        }
        #endregion

        #region private methods

        //Build keyword service type
        private SEKeyword BuildSEKeyword(SogouCpcServiceClient.CpcType cpcKeyword)
        {
            // Null passes through as null, so a null element stays null at the same index of the
            // converted array.
            if (null == cpcKeyword)
                return null;
            SEKeyword keyword = new SEKeyword();
            keyword.KeywordId = cpcKeyword.cpcId;
            keyword.Keyword = cpcKeyword.cpc;
            keyword.PcDestinationUrl = cpcKeyword.visitUrl;
            keyword.MatchType = apiInfoService.GetAGMatchType(cpcKeyword.matchType);
            keyword.Pause = cpcKeyword.pause;

            keyword.Price = cpcKeyword.price;
            keyword.Status = apiInfoService.GetAGStatus(cpcKeyword.status);
            keyword.UnitId = cpcKeyword.cpcGrpId;
            return keyword;
        }
        /// <summary>
        /// Keeps length and order, so index i of the result matches index i of the input.
        /// </summary>
        private SEKeyword[] BuildSEKeyword(SogouCpcServiceClient.CpcType[] cpcKeyword)
        {
            if (null == cpcKeyword)
                return null;
            SEKeyword[] keywords = new SEKeyword[cpcKeyword.Length];
            for (int i = 0; i < cpcKeyword.Length; i++)
            {
                keywords[i] = BuildSEKeyword(cpcKeyword[i]);
            }
            return keywords;
        }

        //Build SogouCpcServiceClient type
        private SogouCpcServiceClient.CpcType BuildCpcType(SEKeyword seKeyword)
        {
            // Ids are always marked specified, while visitUrl, match type, pause and price are
            // sent only when they carry a value.
            if (seKeyword == null)
                return null;
            SogouCpcServiceClient.CpcType cpcKeyword = new SogouCpcServiceClient.CpcType();
            cpcKeyword.cpcId = seKeyword.KeywordId;
            cpcKeyword.cpcIdSpecified = true;
            cpcKeyword.cpcGrpId = seKeyword.UnitId;
            cpcKeyword.cpcGrpIdSpecified = true;
            cpcKeyword.cpc = seKeyword.Keyword;
            if (!string.IsNullOrEmpty(seKeyword.PcDestinationUrl))
            {
                cpcKeyword.visitUrl = seKeyword.PcDestinationUrl;
            }
            // An empty match type is left unspecified, so the service receives no match type for
            // that keyword.
            if (string.IsNullOrEmpty(seKeyword.MatchType))
            {
                cpcKeyword.matchTypeSpecified = false;
            }
            else
            {
                cpcKeyword.matchType = apiInfoService.GetSEMatchType(seKeyword.MatchType);
                cpcKeyword.matchTypeSpecified = true;
            }

            // Pause is sent only when PauseStatus is exactly 1; any other value leaves the pause
            // state unspecified.
            if (seKeyword.PauseStatus == 1)
            {
                cpcKeyword.pause = seKeyword.Pause;
                cpcKeyword.pauseSpecified = true;
            }

            cpcKeyword.price = seKeyword.Price;
            // Price is flagged only when positive, for example 0.5 is sent while 0 or a negative
            // value is left out.
            cpcKeyword.priceSpecified = seKeyword.Price > 0 ? true : false;

            return cpcKeyword;
        }
        /// <summary>
        /// Null inputs become null entries rather than being dropped, so positions still line up
        /// with the caller's array.
        /// </summary>
        private SogouCpcServiceClient.CpcType[] BuildCpcTypes(SEKeyword[] seKeyword)
        {
            if (seKeyword == null)
                return null;
            List<SogouCpcServiceClient.CpcType> cpcKws = new List<SogouCpcServiceClient.CpcType>();
            foreach (SEKeyword kw in seKeyword)
                cpcKws.Add(BuildCpcType(kw));
            return cpcKws.ToArray();
        }

        /// <summary>
        /// Flattens the grouped response in group order; groups whose cpcTypes is null add nothing,
        /// and an empty result is an empty array, not null.
        /// </summary>
        private SogouCpcServiceClient.CpcType[] BuildCpcType(SogouCpcServiceClient.CpcGrpCpc[] cpcUnitCpc)
        {
            if (cpcUnitCpc == null)
                return null;
            List<SogouCpcServiceClient.CpcType> list = new List<SogouCpcServiceClient.CpcType>();
            foreach (SogouCpcServiceClient.CpcGrpCpc cpcUC in cpcUnitCpc)
            {
                if (cpcUC.cpcTypes != null)
                {
                    list.AddRange(cpcUC.cpcTypes);
                }
            }
            return list.ToArray();
        }

        //Build cpc IDs from SogouCpcServiceClient type
        private Int64[] BuildCpcIds(SogouCpcServiceClient.CpcGrpCpcId[] cpcUnitCpc)
        {
            List<Int64> list = new List<Int64>();
            // A null response from the service gives an empty list.
            if (cpcUnitCpc == null) return list.ToArray();
            // Groups whose cpcIds is null add nothing, so ids from the other groups are still
            // returned.
            foreach (SogouCpcServiceClient.CpcGrpCpcId cpcUC in cpcUnitCpc)
            {
                if (cpcUC.cpcIds != null)
                {
                    list.AddRange(cpcUC.cpcIds);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Adds a unit once and only when its id is positive, so zero or negative ids and repeats
        /// are ignored.
        /// </summary>
        private void AdjustUnitMap(Int64 unitId)
        {
            if (!_unitMap.ContainsKey(unitId) && unitId > 0)
            {
                _unitMap.Add(unitId, unitId);
            }
        }
        private void AdjustKeywordMap(SogouCpcServiceClient.CpcType[] kws)
        {
            if (kws == null)
                return;
            foreach (SogouCpcServiceClient.CpcType kw in kws)
            {
                // A keyword is cached only when the unit+name pair is not cached yet and the id is
                // positive, so the first id seen for a pair stays until it is deleted or ClearCache
                // runs; later ids for the same pair are ignored.
                if (!_keywordMap.ContainsKey(buildKey(kw.cpcGrpId, kw.cpc)) && kw.cpcId > 0)
                {
                    _keywordMap.Add(buildKey(kw.cpcGrpId, kw.cpc), kw.cpcId);
                }
            }
        }
        /// <summary>
        /// Applies the same rule as the CpcType overload to common keywords: a positive id is
        /// cached only if its unit and trimmed text key is not cached yet.
        /// </summary>
        private void AdjustKeywordMap(SEKeyword[] kws)
        {
            if (kws == null)
                return;
            foreach (SEKeyword kw in kws)
            {
                if (!_keywordMap.ContainsKey(buildKey(kw.UnitId, kw.Keyword)) && kw.KeywordId > 0)
                {
                    _keywordMap.Add(buildKey(kw.UnitId, kw.Keyword), kw.KeywordId);
                }
            }
        }

        /// <summary>
        /// Joins the unit id and the trimmed text with an underscore, for example unit 42 and "
        /// shoes " give "42_shoes", so the same text in two units gets two entries.
        /// </summary>
        private String buildKey(Int64 unitid, String keyword)
        {
            return unitid + "_" + keyword.Trim();
        }
        #endregion

    }
}
