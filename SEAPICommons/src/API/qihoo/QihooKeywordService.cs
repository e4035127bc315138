/*
 * Wraps a remote keyword API for reading, adding, updating and deleting keywords, using the auth
 * header passed to the constructor. Each public call builds a parameter dictionary, sends it
 * through a new HTTPBase with system parameters built from that header, then turns the response
 * into SEKeyword objects or an OperResult. Reads and adds feed two in-memory caches: unit ids, and
 * keyword ids keyed by unit plus normalised word. GetKeywordIdByName looks only at those caches,
 * so it finds ids only for keywords already loaded or added through this instance. Id lookups go
 * out in batches whose size comes from the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
namespace SEAPICommons.API.qihoo
{
    /// <summary>
    /// Holds per-instance caches and is not synchronised, so one instance should serve one caller
    /// at a time. The caches live until ClearCache or a setter replaces them.
    /// </summary>
    public class QihooKeywordService : BaseService, IKeywordService
    {
        /// <summary>
        /// Auth header captured once in the constructor and turned into system parameters on every
        /// request.
        /// </summary>
        SEAuthHeader _seheader = null;
        /// <summary>
        /// 记录账户中的unitid
        /// </summary>
        private Dictionary<long, long> _unitMap = new Dictionary<long, long>();
        /// <summary>
        /// 记录账户中的keyword keywordid
        /// </summary>
        private Dictionary<string, long> _keywordMap = new Dictionary<string, long>();

        /// <summary>
        /// Turns API error codes into messages, maps match-type text to an index into matchTypes,
        /// and converts status text to AGStatus values.
        /// </summary>
        IAPIInfoService apiInfoService = null;
        #region IKeywordService 成员
        /// <summary>
        /// GetSEMatchType returns an index into this array, so its order (exact, phrase, broad)
        /// must match that service's numbering. The chosen string becomes both the JSON group name
        /// for adds and the matchType value for updates.
        /// </summary>
        string[] matchTypes = new string[]{"exact","phrase","broad"};
        /// <summary>
        /// Only stores the header and creates the info service; no network call happens until a
        /// method is invoked.
        /// </summary>
        public QihooKeywordService(SEAuthHeader seheader)
        {
            _seheader = seheader;
            apiInfoService = new QihooAPIInfoService();
        }
        /// <summary>
        /// 记录账户中所有的unit
        /// </summary>
        public Dictionary<long, long> UnitMap
        {
            // Returns the live dictionary, not a copy, so callers who change it change the cache.
            get
            {
                return _unitMap;
            }
            // Replaces the cache object; later ClearCache calls clear the new dictionary, not the
            // old one.
            set
            {
                _unitMap = value;
            }
        }
        /// <summary>
        /// 记录账户中所有的keyword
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
        /// 清空所有缓存
        /// </summary>
        public void ClearCache()
        {
            // Empties both caches, so GetKeywordIdByName returns 0 until keywords are read or
            // added again.
            _unitMap.Clear();
            _keywordMap.Clear();
        }        
        /// <summary>
        /// 根据keywordId返回OpenKeyword信息，仅依照传入顺序返还信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public SEKeyword[] GetKeywordById(long[] id)
        {
            // Splits the ids into batches and calls GetKeywordById_Once for each, so one request
            // never exceeds the per-call limit. Returns null for null or empty input, and also
            // when every batch comes back null.
            if (id == null || id.Length == 0)
                return null;
            SEKeyword[] seKWArry = null;
            SEKeyword[] seOneAccount = null;
            int idCount = id.Length;
            int i = 0;
            int s = 0;
            int e = 0;
            // Ceiling division for the number of rounds. With a batch size of 100 and 250 ids:
            // 250/100 = 2, the remainder 50 adds 1, so 3 rounds covering positions 0–100, 100–200
            // and 200–250.
            int sumRds = idCount / countPerOperation_qihoo + (idCount % countPerOperation_qihoo == 0 ? 0 : 1);
            long[] perIds=null;
            while (i < sumRds)
            {
                s = countPerOperation_qihoo * i;
                e = Math.Min(countPerOperation_qihoo * (i + 1), idCount);
                // s is inclusive and e is capped at idCount, so the last round takes only the ids
                // that remain.
                perIds =  GetPerOperateID(id, s, e);
                seOneAccount = GetKeywordById_Once(perIds);
                if (seOneAccount != null)
                {
                    if (seKWArry == null)
                    {
                        seKWArry = seOneAccount;
                    }
                    else
                    {
                        // Union merges with set semantics under SEKeyword's equality, and results
                        // keep the order they came back in, batch by batch.
                        seKWArry = seKWArry.Union(seOneAccount).ToArray();
                    }
                }
                i++;
            }
            return seKWArry;
        }
        /// <summary>
        /// Makes one request for one batch of ids. The ids are sent as JSON array text, and the
        /// JSON reply is parsed only when the result code is 10000. Any keywords returned are added
        /// to the keyword cache.
        /// </summary>
        private SEKeyword[] GetKeywordById_Once(long[] id)
        {
            if (id == null || id.Length == 0)
                return null;
            SEKeyword[] keywordArr = null;
            // Builds the id list as text; ids 5, 7 and 9 give "[5,7,9]".
            string sId = "[";
            string failures = string.Empty;
            for (int i = 0; i < id.Length; i++)
            {
                sId += id[i].ToString() + ",";
            }
            // Removes the separator after the last id before the bracket is closed.
            sId = sId.TrimEnd(',');
            sId += "]";
            log.Debug("Keyword--GetKeywordById(" + sId + ")--Start--" + DateTime.Now.ToString());
            string path = host_qihoo + "/keyword/getInfoByIdList";
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("format", "json");
            dic.Add("idList", sId);
            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            string responseJson = http.Get(path, dic);
            log.Debug("Keyword--GetKeywordById(" + sId + ")--End--" + DateTime.Now.ToString());
            string respMsg = "[Qihoo.GetKeywordById] - ResultCode=" + http.ResultCode + ", quotacost=" + http.QuotaCost + ", rquota=" + http.QuotaRemain + ",failures=" + failures;
            // Any other code logs an error and leaves keywordArr null, which the caller treats as
            // an empty batch.
            if (10000 == (int)http.ResultCode)
            {
                keywordArr = TransInfoListResponse_Json(responseJson);
                log.Debug(respMsg);
            }
            else
            {
                log.Error(respMsg);
            }
            // Safe when keywordArr is null, because adjustKeywordMap returns at once on null.
            this.adjustKeywordMap(keywordArr);
            return keywordArr;
        }
        /// <summary>
        /// 根据单元Id获取单元下所有关键词
        /// </summary>
        /// <param name="unitId"></param>
        /// <returns></returns>
        public SEKeyword[] GetKeywordByUnit(long unitId)
        {
            // Makes two round trips: first the ids under the unit, then the details in batches.
            // The unit is cached even when the unit holds no keywords.
            SEKeyword[] seKeywordItemArry = null;
            log.Debug("Keyword--GetKeywordByUnit--Start--" + DateTime.Now.ToString());
            long[] idArray = this.GetKeywordIdByUnit(unitId);
            seKeywordItemArry = GetKeywordById(idArray);
            log.Debug("Keyword--GetKeywordByUnit--End--" + DateTime.Now.ToString());
            // Runs after the fetch; adjustUnitMap ignores ids of 0 or less and ids already cached.
            this.adjustUnitMap(unitId);
            this.adjustKeywordMap(seKeywordItemArry);
            return seKeywordItemArry;
        }
        /// <summary>
        /// 根据单元Id获取单元下所有关键词的Id
        /// </summary>
        /// <param name="unitId"></param>
        /// <returns></returns>
        public long[] GetKeywordIdByUnit(long unitId)
        {
            // Asks for the ids of keywords in one group. The reply is parsed as XML, and null is
            // returned when the root element is missing or no numeric id is found.
            long[] idArray = null;
            log.Debug("Keyword--GetKeywordIdByUnit--Start--" + DateTime.Now.ToString());
            string path = host_qihoo + "/keyword/getIdListByGroupId";

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("groupId", unitId.ToString());
            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            string responeseXML = http.Get(path, dic);
            log.Debug("Keyword--GetKeywordIdByUnit--End--" + DateTime.Now.ToString());
            idArray = TransResponseToIdList(responeseXML);
            // Joins the ids with ", " for the log only; ids 3 and 4 give "3, 4".
            string x = "";
            if(null!=idArray){
                for (int i = 0; i < idArray.Length; i++)
                {
                    if (!string.IsNullOrEmpty(x))
                        x += ", ";
                    x += idArray[i].ToString();
                }
            }
            string respMsg = "[Qihoo.GetKeywordIdByUnit] - unitId=" + unitId + ", result={" + x + "}, ResultCode=" + http.ResultCode + ", quotacost=" + http.QuotaCost + ", rquota=" + http.QuotaRemain;
            // The result code only picks the log level; the parsed ids are returned either way.
            if (10000 == (int)http.ResultCode)
            {
                log.Debug(respMsg);
            }
            else
            {
                log.Error(respMsg);
            }
            return idArray;
        }
        /// <summary>
        /// 新增关键词（同步操作单次调用api处理列表中所有关键词）
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public OperResult AddKeyword(SEKeyword keyword)
        {
            // Adds one keyword by wrapping it in a one-item list and reusing the batch builder. On
            // success it writes the new id into the keyword passed in.
            log.Debug("Keyword--AddKeyword(groupid:" + keyword.UnitId.ToString() + ",keyword:" + keyword.Keyword + ")--Start--" + DateTime.Now.ToString());
            OperResult operRet = null;
            string path = host_qihoo + "/keyword/add";
            Dictionary<string, List<SEKeywordParams>> kwMap = new Dictionary<string, List<SEKeywordParams>>();
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("groupId", keyword.UnitId.ToString());
            List<SEKeyword> tempKWList = new List<SEKeyword>();
            tempKWList.Add(keyword);
            // Fills kwMap with the keyword grouped under its match type; the single-item path
            // never reads the map afterwards.
            string keywordJson = this.buildAddKeywordParams(tempKWList, ref kwMap);
            dic.Add("keywords", keywordJson);
            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            string responeseJson = http.Post(path, dic);
            log.Debug("Keyword--AddKeyword(groupid:" + keyword.UnitId.ToString() + ",keyword:" + keyword.Keyword + ")--End--" + DateTime.Now.ToString());
            string respMsg = "[Qihoo.AddKeyword] - resultCode=" + http.ResultCode + ", quotaCost=" + http.QuotaCost + ", quotaRemain=" + http.QuotaRemain;
            string failures = string.Empty;
            Dictionary<string, List<SEKeywordFailure>> failureCodeDic = null;
            // The reply is parsed before the result code is checked, so failureCodeDic is filled
            // for both branches.
            List<long> respKWIdArr = TransKeywordAddResponse(responeseJson, out failureCodeDic);
            if (10000 == (int)http.ResultCode)
            {
                log.Debug(respMsg);
                // A code of 10000 without a positive first id creates no OperResult, so null is
                // returned.
                if (respKWIdArr != null && respKWIdArr.Count > 0 && respKWIdArr[0] > 0)
                {
                    keyword.KeywordId = respKWIdArr[0];
                    operRet = new OperResult();
                    operRet.Code = AGSTATUS.SUCESS;
                    operRet.Obj = keyword;
                }
            }
            else
            {
                log.Error(respMsg);
                operRet = new OperResult();
                operRet.Code = AGSTATUS.FAIL;
                // Each match type's first failure code is turned into a message, and every pass
                // overwrites Message, so the last key read wins.
                foreach (string matchT in failureCodeDic.Keys)
                {
                    operRet.Message = apiInfoService.GetErrorMessge(failureCodeDic[matchT][0].code);
                }
                operRet.Obj = keyword;
            }
            return operRet;
        }
        /// <summary>
        /// Maps a position in the flattened add reply back to its keyword. It walks the match-type
        /// groups in kwMap's enumeration order, which is the same order buildAddKeywordParams wrote
        /// them. Example: {exact:[a,b], broad:[c]} with index 2 skips exact (beginCount becomes 2),
        /// then 2 &lt; 1+2 picks broad[0], which is c. Returns null when the index is past the end.
        /// </summary>
        private SEKeyword FindKeywordByIndex(Dictionary<string, List<SEKeywordParams>> kwMap, int indexOfAll)
        {
            SEKeyword targetKW = null;
            int beginCount = 0;
            foreach (string matchT in kwMap.Keys)
            {
                if (indexOfAll < kwMap[matchT].Count + beginCount)
                {
                    targetKW = kwMap[matchT][indexOfAll - beginCount].kw;
                    break;
                }
                else
                {
                    beginCount += kwMap[matchT].Count;
                }
            }
            return targetKW;
        }
        /// <summary>
        /// Adds many keywords in one request. Every keyword is sent under the group of keyword[0],
        /// so callers must pass keywords of one unit and at least one element. New ids are written
        /// onto the passed-in objects, and per-keyword failures go into the failure collection.
        /// </summary>
        public OperResult AddKeyword(SEKeyword[] keyword)
        {
            log.Debug("Keyword--AddKeyword(groupid:" + keyword[0].UnitId.ToString() + ",keywordCount:" + keyword.Length + ")--Begin--" + DateTime.Now.ToString());
            OperResult operResult = new OperResult();
            List<SEKeyword> successList = new List<SEKeyword>();
            Dictionary<string, List<SEKeywordParams>> kwMap = new Dictionary<string, List<SEKeywordParams>>();

            OperFailureCollection OFC = new OperFailureCollection();

            string path = host_qihoo + "/keyword/add";
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("groupId", keyword[0].UnitId.ToString());

            // kwMap records which keyword sits at which place in each match-type group; both index
            // lookups below depend on it.
            string keywordJson = this.buildAddKeywordParams(keyword.ToList(), ref kwMap);
            dic.Add("keywords", keywordJson);

            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            string responeseJson = http.Post(path, dic);
            log.Debug("Keyword--AddKeyword(groupid:" + keyword[0].UnitId.ToString() + ",keywordCount:" + keyword.Length + ")--End--" + DateTime.Now.ToString());
            log.Debug(responeseJson);
            string respMsg = "[Qihoo.AddKeyword] - resultCode=" + http.ResultCode + ", quotaCost=" + http.QuotaCost + ", quotaRemain=" + http.QuotaRemain;
            Dictionary<string, List<SEKeywordFailure>> failureCodeDic = null;
            List<long> respKWIdArr = TransKeywordAddResponse(responeseJson, out failureCodeDic);
            // Codes 10000 and 10001 both go through per-keyword parsing; any other code fails the
            // whole batch.
            if (10000 == (int)http.ResultCode || 10001 == (int)http.ResultCode)
            {
                log.Debug(respMsg);
                if (respKWIdArr != null && respKWIdArr.Count > 0)
                {
                    SEKeyword tempKW = null;
                    // The id list runs in the same flattened order as the request, so position i
                    // goes through FindKeywordByIndex. Ids of 0 or less are skipped.
                    for (int i = 0; i < respKWIdArr.Count; i++)
                    {
                        if (respKWIdArr[i] > 0)
                        {
                            tempKW = FindKeywordByIndex(kwMap, i);
                            if (tempKW != null)
                            {
                                tempKW.KeywordId = respKWIdArr[i];
                                successList.Add(tempKW);
                            }
                        }
                    }
                    OperFailure tempOF = null;
                    // A failure carries its match-type group and its index within that group, so
                    // it is resolved directly in kwMap[matchT].
                    foreach (string matchT in failureCodeDic.Keys)
                    {
                        foreach (SEKeywordFailure kwf in failureCodeDic[matchT])
                        {
                            tempOF = new OperFailure();
                            tempOF.FailureMessage = apiInfoService.GetErrorMessge(kwf.code);
                            tempOF.FailureObj = kwMap[matchT][kwf.index].kw;
                            OFC.Add(tempOF);
                        }
                    }
                }
                // Success only when every input keyword got a positive id. Otherwise the result is
                // FAIL if none did and PARTIAL_FAIL if some did, and both keep the failures.
                if (successList.Count == keyword.Count())
                {
                    operResult.Code = AGSTATUS.SUCESS;
                    operResult.Obj = successList.ToArray();
                }
                else
                {
                    if (successList.Count == 0)
                    {
                        operResult.Code = AGSTATUS.FAIL;
                        operResult.FailureCollection = OFC;
                    }
                    else
                    {
                        operResult.Code = AGSTATUS.PARTIAL_FAIL;
                        operResult.FailureCollection = OFC;
                        operResult.Obj = successList.ToArray();
                    }
                }
            }
            else
            {
                // Every keyword gets a failure carrying the message for the overall result code,
                // because the reply is not trusted per keyword.
                log.Error(respMsg);
                operResult = new OperResult();
                operResult.Code = AGSTATUS.FAIL;
                OperFailure tempOF = null;
                SEKeyword tempKW = null;
                foreach (SEKeyword kw in keyword)
                {
                    tempKW = (SEKeyword)kw;
                    tempOF = new OperFailure();
                    tempOF.FailureMessage = apiInfoService.GetErrorMessge(http.ResultCode.ToString());
                    tempOF.FailureObj = tempKW;
                    OFC.Add(tempOF);
                }
                operResult.FailureCollection = OFC;
            }
            return operResult;
        }

        /// <summary>
        /// 更新关键词（同步操作）
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public OperResult UpdateKeyword(SEKeyword keyword)
        {
            // When a status change comes with other field changes, two requests are sent: the
            // field update first, then a status-only request, and the second is sent only if the
            // first succeeds. The result of the last request made is returned.
            OperResult operResult = null;
            Dictionary<string, string> queryParams = this.buildUpdateKeywordParams(keyword);
            // buildUpdateKeywordParams always adds id, so more than two entries means status plus
            // at least one other field.
            if (queryParams.ContainsKey("status") && queryParams.Count > 2)
            {
                // 这里一定是首先执行update action，再执行pause/enable
                queryParams.Remove("status");
                operResult = UpdateKeyword(keyword, queryParams);
                if (operResult.Code == AGSTATUS.SUCESS)
                {
                    queryParams = new Dictionary<string, string>();
                    queryParams.Add("id", keyword.KeywordId.ToString());
                    // The second request carries only id and status, built from Pause.
                    queryParams.Add("status", keyword.Pause?"pause": "enable");
                    operResult = UpdateKeyword(keyword, queryParams);
                }
            }
            else
            {
                operResult = UpdateKeyword(keyword, queryParams);
            }
            return operResult;
        }
        /// <summary>
        /// Sends one update request with the given parameters. On code 10000 it takes the id from
        /// the reply and writes it back onto the keyword; any other code records one failure for
        /// the keyword.
        /// </summary>
        private OperResult UpdateKeyword(SEKeyword keyword, Dictionary<string, string> queryParams)
        {
            log.Debug("Keyword--UpdateKeyword(id:" + keyword.KeywordId.ToString() + ")--Start--" + DateTime.Now.ToString());
            OperResult operResult = new OperResult();
            string respMsg = "";
            string path = host_qihoo + "/keyword/update";
            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            string responeseJson = http.Post(path, queryParams);
            log.Debug("Keyword--UpdateKeyword(id:" + keyword.KeywordId.ToString() + ")--Start--" + DateTime.Now.ToString());
            // Nothing fills the failures text here, so the log line ends with an empty value.
            respMsg = "[Qihoo.UpdateKeyword] - ResultCode=" + http.ResultCode + ", QuotaCost=" + http.QuotaCost + ", QuotaRemain=" + http.QuotaRemain + ", failures=" + respMsg;
            if (10000 == (int)http.ResultCode)
            {
                // A reply whose first child is not numeric gives 0, which then replaces KeywordId.
                long respKWId = TransKeywordUpdateResponse(responeseJson);
                log.Debug(respMsg);
                operResult.Code = AGSTATUS.SUCESS;
                keyword.KeywordId = respKWId;
                operResult.Obj = keyword;
            }
            else
            {
                log.Error(respMsg);
                operResult.Code = AGSTATUS.FAIL;
                OperFailure OF = new OperFailure();
                OF.FailureCode = http.ResultCode;
                OF.FailureMessage = apiInfoService.GetErrorMessge(http.ResultCode.ToString());
                OF.FailureObj = keyword;
                operResult.FailureCollection.Add(OF);
            }
            return operResult;
        }
        /// <summary>
        /// 更新关键词（同步操作）
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public OperResult UpdateKeyword(SEKeyword[] keyword)
        {
            // Sends one request, or two, per keyword in sequence, with no batching. It gathers the
            // keywords that succeeded and the first failure of each one that did not.
            log.Debug("Keyword--UpdateKeyword--Start--" + DateTime.Now.ToString());
            OperResult operResult = new OperResult();
            List<SEKeyword> opKWSArry = new List<SEKeyword>();
            OperResult operField = null;
            for (int i = 0; i < keyword.Length; i++)
            {
                operField = UpdateKeyword(keyword[i]);
                if (operField.Code == AGSTATUS.SUCESS)
                {
                    opKWSArry.Add(keyword[i]);
                }
                else
                {
                    // A failed single update adds exactly one failure, so index 0 is the one for
                    // that keyword.
                    operResult.FailureCollection.Add(operField.FailureCollection[0]);
                }
            }
            log.Debug("Keyword--UpdateKeyword--End--" + DateTime.Now.ToString());

            // All succeeded gives SUCESS, some gives PARTIAL_FAIL, none gives FAIL; an empty input
            // counts as SUCESS with an empty array.
            if (keyword.Length == opKWSArry.Count)
            {
                operResult.Code = AGSTATUS.SUCESS;
            }
            else if (opKWSArry.Count > 0)
            {
                operResult.Code = AGSTATUS.PARTIAL_FAIL;
            }
            else
            {
                operResult.Code = AGSTATUS.FAIL;
            }
            // Obj is set in every outcome and holds only the keywords updated successfully.
            SEKeyword[] tmpKWArr = opKWSArry.ToArray();
            operResult.Obj = tmpKWArr;
            return operResult;
        }
        /// <summary>
        /// 删除关键词（同步操作）
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public OperResult DeleteKeyword(SEKeyword[] keyword)
        {
            // Deletes in one request by id. Keywords with an id of 0 or less are left out of the
            // list, so ids 4, 0 and 9 give "[4,9]", and an input with no valid ids sends "[]".
            log.Debug("Keyword--DeleteKeyword--Start--" + DateTime.Now.ToString());
            OperResult operResult = new OperResult();
            string sKeywordId = "[";
            for (int i = 0; i < keyword.Length; i++)
            {
                if (keyword[i].KeywordId > 0)
                {
                    sKeywordId += keyword[i].KeywordId.ToString() + ",";
                }
            }
            sKeywordId = sKeywordId.TrimEnd(',');
            sKeywordId += "]";

            string path = host_qihoo + "/keyword/deleteByIdList";
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("idList", sKeywordId);

            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            string responeseJson = http.Post(path, dic);
            log.Debug("Keyword--DeleteKeyword(" + sKeywordId + ")--End--" + DateTime.Now.ToString());
            // Cache entries whose value matches each keyword's id are removed before the reply is
            // examined. The key list is copied with ToList before removing, because a dictionary
            // cannot change while it is being enumerated.
            foreach (SEKeyword kw in keyword)
            {
                foreach (string key in _keywordMap.Where(k => k.Value == kw.KeywordId).Select(k => k.Key).ToList())
                {
                    _keywordMap.Remove(key);
                }
            }
            // The affected count is only logged; the outcome depends on the result code alone.
            int affecedRecords = TransDeleteKeywordResponse(responeseJson);
            log.Debug(responeseJson);
            string respMsg = "[Qihoo.DeleteKeyword] - ResultCode=" + http.ResultCode + ", quotacost=" + http.QuotaCost + ", rquota=" + http.QuotaRemain + ",affectedRecords=" + affecedRecords.ToString();
            if (10000 == (int)http.ResultCode)
            {
                log.Debug(respMsg);
                operResult.Code = AGSTATUS.SUCESS;
            }
            else
            {
                log.Error(respMsg); 
                operResult.Code = AGSTATUS.FAIL;
            }
            return operResult;
        }

        /// <summary>
        /// Reads only the local cache and makes no request. It returns 0 when the unit and word
        /// pair has not been loaded or added through this instance, and the name is normalised by
        /// buildKey.
        /// </summary>
        public long GetKeywordIdByName(long unitId, string keywordName)
        {
            long kwId=0;
            string kwKey = buildKey(unitId, keywordName);
            if (this._keywordMap.ContainsKey(kwKey))
            {
                this._keywordMap.TryGetValue(kwKey, out kwId);
                return kwId;
            }
            return 0;
        }

        #region Trans
        /// <summary>
        /// 将返回的结果集合转为id数组
        /// </summary>
        /// <param name="responeseXML"></param>
        /// <returns></returns>
        private long[] TransResponseToIdList(string responeseXML)
        {
            // Reads the id-list XML: numeric children of keywordIdList under the named root
            // element.
            List<long> idList = new List<long>();
            long tId = -1;

            XmlDocument xmlDoc = new XmlDocument();
            // With a null resolver, XmlDocument does not fetch external DTDs or entities named in
            // the reply.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(responeseXML);
            XmlNode node = xmlDoc.SelectSingleNode("keyword_getIdListByGroupId_response");
            // A reply without the expected root element gives null instead of an empty array.
            if (node == null) return null;
            foreach (XmlNode childNode1 in node.ChildNodes)
            {
                if (childNode1.Name.ToLower() == "keywordidlist")
                {
                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                    {
                        // Children that do not parse as long are skipped, so the list can be
                        // shorter than the node count.
                        if (long.TryParse(childNode2.InnerText, out tId))
                        {
                            idList.Add(tId);
                        }
                    }
                }
            }
            // An empty list becomes null, the same as a missing root, which GetKeywordById treats
            // as no input.
            if (idList.Count > 0)
            {
                return idList.ToArray();
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 将返回的结果集合转为KeywordInfo对象数组
        /// </summary>
        /// <param name="responeseJson"></param>
        /// <returns></returns>
        private SEKeyword[] TransInfoListResponse_Json(string responeseJson)
        {
            // Maps each keywordList entry of a JSON reply to an SEKeyword. A field that is absent
            // keeps SEKeyword's default value, and null is returned for empty text or when the
            // list is missing or empty.
            if (string.IsNullOrEmpty(responeseJson))
                return null;
            SEKeyword[] tKeywordArr = null;
            long tId = -1;
            double tDouble = 0.0d;
            // The cast requires a JSON object at the top level; a top-level array would fail the
            // cast.
            JObject jo = (JObject)JsonConvert.DeserializeObject(responeseJson);
            if (jo != null && jo["keywordList"] != null && jo["keywordList"].Count() > 0)
            {
                int count = jo["keywordList"].Count();
                tKeywordArr = new SEKeyword[count];
                for (int i = 0; i < count; i++)
                {
                    tKeywordArr[i] = new SEKeyword();

                    if (jo["keywordList"][i]["id"] != null)
                    {
                        // tId is shared, and long.TryParse sets it to 0 on failure, so an
                        // unparseable id is stored as 0.
                        long.TryParse(jo["keywordList"][i]["id"].ToString(), out tId);
                        tKeywordArr[i].KeywordId = tId;
                    }
                    if (jo["keywordList"][i]["groupId"] != null)
                    {
                        long.TryParse(jo["keywordList"][i]["groupId"].ToString(), out tId);
                        tKeywordArr[i].UnitId = tId;
                    }
                    if (jo["keywordList"][i]["word"] != null)
                    {
                        tKeywordArr[i].Keyword = jo["keywordList"][i]["word"].ToString();
                        tKeywordArr[i].Keyword = ReplaceSpecialChar(tKeywordArr[i].Keyword);
                    }
                    if (jo["keywordList"][i]["price"] != null)
                    {
                        // Price is only set when it parses; otherwise it keeps its default.
                        if (double.TryParse(jo["keywordList"][i]["price"].ToString(), out tDouble))
                        {
                            tKeywordArr[i].Price = tDouble;
                        }
                    }
                    if (jo["keywordList"][i]["matchType"] != null)
                    {
                        // Stored as the raw text from the reply, with no mapping through
                        // matchTypes.
                        tKeywordArr[i].MatchType = jo["keywordList"][i]["matchType"].ToString();
                    }
                    if (jo["keywordList"][i]["destinationUrl"] != null)
                    {
                        tKeywordArr[i].PcDestinationUrl = jo["keywordList"][i]["destinationUrl"].ToString();
                        tKeywordArr[i].PcDestinationUrl = ReplaceSpecialChar(tKeywordArr[i].PcDestinationUrl);
                    }
                    if (jo["keywordList"][i]["status"] != null)
                    {
                        // Pause is true only for the exact text "pause"; Status is mapped
                        // separately through the info service.
                        tKeywordArr[i].Pause = (jo["keywordList"][i]["status"].ToString() == "pause");
                        tKeywordArr[i].Status = apiInfoService.GetAGStatus(TransStatus_360(jo["keywordList"][i]["status"].ToString()));
                    }
                }
            }
            return tKeywordArr;
        }
        /// <summary>
        /// XML form of the detail reply, following the same field mapping as the JSON parser but
        /// without special-character replacement or Status. Tag names are matched
        /// case-insensitively, and null is returned when no entry is found.
        /// </summary>
        private SEKeyword[] TransInfoListResponse_Xml(string responeseXML)
        {
            List<SEKeyword> kwKeywordList = new List<SEKeyword>();
            SEKeyword item = null;
            long tId = -1;
            float tFloat = 0.0f;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(responeseXML);
            XmlNode node = xmlDoc.SelectSingleNode("keyword_getInfoByIdList_response");
            foreach (XmlNode childNode1 in node.ChildNodes)
            {
                if (childNode1.Name.ToLower() == "keywordlist")
                {
                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                    {
                        item = new SEKeyword();
                        foreach (XmlNode childNode3 in childNode2.ChildNodes)
                        {
                            if (childNode3.Name.ToLower() == "id")
                            {
                                long.TryParse(childNode3.InnerText, out tId);
                                item.KeywordId = tId;
                            }
                            else if (childNode3.Name.ToLower() == "groupid")
                            {
                                long.TryParse(childNode3.InnerText, out tId);
                                item.UnitId = tId;
                            }
                            else if (childNode3.Name.ToLower() == "word")
                            {
                                item.Keyword = childNode3.InnerText;
                            }
                            else if (childNode3.Name.ToLower() == "price")
                            {
                                // Price is parsed as float here, while the JSON parser uses
                                // double.
                                if (float.TryParse(childNode3.InnerText, out tFloat))
                                {
                                    item.Price = tFloat;
                                }
                            }
                            else if (childNode3.Name.ToLower() == "matchtype")
                            {
                                item.MatchType = childNode3.InnerText;
                            }
                            else if (childNode3.Name.ToLower() == "destinationurl")
                            {
                                item.PcDestinationUrl = childNode3.InnerText;
                            }
                            else if (childNode3.Name.ToLower() == "status")
                            {
                                item.Pause = (childNode3.InnerText == "pause");
                            }
                        }
                        kwKeywordList.Add(item);
                    }
                }
            }
            if (kwKeywordList.Count > 0)
            {
                return kwKeywordList.ToArray();
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 关键词新增响应转换为id列表
        /// </summary>
        /// <param name="responeseXML"></param>
        /// <returns></returns>
        private List<long> TransKeywordAddResponse(string responeseXML, out Dictionary<string, List<SEKeywordFailure>> failureCodeDic)
        {
            List<long> keywordIds = new List<long>();
            failureCodeDic = new Dictionary<string, List<SEKeywordFailure>>();
            long tId = -1;

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(responeseXML);
            XmlNode node = xmlDoc.SelectSingleNode("keyword_add_response");
            if (node == null) return keywordIds;
            foreach (XmlNode childNode1 in node.ChildNodes)
            {
                if (childNode1.Name.ToLower() == "keywordidlist")
                {
                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                    {
                        // A failed parse still adds 0, so every position stays lined up with the
                        // request order that FindKeywordByIndex relies on.
                        long.TryParse(childNode2.InnerText, out tId);
                        keywordIds.Add(tId);
                    }
                }
                else if (childNode1.Name.ToLower() == "failures")
                {
                    string tempError = string.Empty;
                    string tempM = string.Empty;
                    string[] resultArr = null;
                    int tempI = -1;
                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                    {
                        SEKeywordFailure kwFailure = null;
                        foreach (XmlNode childNode3 in childNode2.ChildNodes)
                        {
                            // The code must come before the description inside a failure element,
                            // because the failure is built when the description is read, using the
                            // last code seen.
                            if (childNode3.Name.ToLower() == "code")
                            {
                                tempError = childNode3.InnerText;
                            }
                            else if (childNode3.Name.ToLower() == "description")
                            {
                                // The description is split on '.': the third piece is read as the
                                // match-type group and the fourth as the index in it. Example:
                                // "a.b.exact.3" gives group "exact" and index 3.
                                resultArr = childNode3.InnerText.Split(new char[] { '.' });
                                tempM = resultArr[2];
                                // A failure is recorded only when the fourth piece is an integer.
                                if (int.TryParse(resultArr[3], out tempI))
                                {
                                    if (!failureCodeDic.ContainsKey(tempM))
                                        failureCodeDic.Add(tempM, new List<SEKeywordFailure>());
                                    kwFailure = new SEKeywordFailure();
                                    kwFailure.index = tempI;
                                    kwFailure.code = tempError;
                                    kwFailure.matchType = tempM;
                                    failureCodeDic[tempM].Add(kwFailure);
                                }
                            }
                        }
                    }
                }
            }
            return keywordIds;
        }
        /// <summary>
        /// 关键词更新操作响应转换为long
        /// </summary>
        /// <param name="responeseXML"></param>
        /// <returns></returns>
        private long TransKeywordUpdateResponse(string responeseXML)
        {
            long tempL = -1;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(responeseXML);
            XmlNode node = xmlDoc.SelectSingleNode("keyword_update_response");
            foreach (XmlNode childNode1 in node.ChildNodes)
            {
                long.TryParse(childNode1.InnerText, out tempL);
                break;
            }
            return tempL;
        }
        /// <summary>
        /// 转换关键词删除操作响应为整型
        /// </summary>
        /// <param name="responeseXML"></param>
        /// <returns></returns>
        private int TransDeleteKeywordResponse(string responeseXML)
        {
            // Returns the number in the first child of the delete root element, or -1 when the
            // root or its children are missing.
            int tempI = -1;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(responeseXML);
            XmlNode node = xmlDoc.SelectSingleNode("keyword_deleteByIdList_response");
            if (node == null) return tempI;
            foreach (XmlNode childNode1 in node.ChildNodes)
            {
                int.TryParse(childNode1.InnerText, out tempI);
                break;
            }
            return tempI;
        }
        #endregion
        #region 辅助方法
        /// <summary>
        /// Always includes id and adds only the fields set on the keyword: a non-empty URL, a match
        /// type, a price above 0, and status only when PauseStatus is 1. Returns null for a null
        /// keyword.
        /// </summary>
        private Dictionary<string, string> buildUpdateKeywordParams(SEKeyword seKeyword)
        {
            if (seKeyword == null)
                return null;
            Dictionary<string, string> dicParam = new Dictionary<string, string>();
            dicParam.Add("id", seKeyword.KeywordId.ToString());
            if (!string.IsNullOrEmpty(seKeyword.PcDestinationUrl))
            {
                dicParam.Add("url", seKeyword.PcDestinationUrl);
            }
            if (!string.IsNullOrEmpty(seKeyword.MatchType))
            {
                // The match type is translated through the info service to the index into
                // matchTypes, so any text it accepts is sent as exact, phrase or broad.
                dicParam.Add("matchType", matchTypes[this.apiInfoService.GetSEMatchType(seKeyword.MatchType)]);
            }
            if (seKeyword.Price > 0)
            {
                // F2 keeps two decimals, so 1.5 is sent as "1.50"; the separator follows the
                // current culture.
                dicParam.Add("price", seKeyword.Price.ToString("F2"));
            }
            if (1 == seKeyword.PauseStatus)
            {
                dicParam.Add("status", seKeyword.Pause ? "pause" : "enable");
            }
            return dicParam;
        }
        /// <summary>
        /// Groups keywords by UnitId, keeping input order within each group; returns null for null
        /// or empty input.
        /// </summary>
        private Dictionary<long, List<SEKeyword>> rebuildKeywords(SEKeyword[] kws)
        {
            if (kws == null || kws.Length == 0)
                return null;
            Dictionary<long, List<SEKeyword>> rebuldDic = new Dictionary<long, List<SEKeyword>>();
            for (int i = 0; i < kws.Length; i++)
            {
                if (!rebuldDic.ContainsKey(kws[i].UnitId))
                {
                    rebuldDic.Add(kws[i].UnitId, new List<SEKeyword>());
                }
                rebuldDic[kws[i].UnitId].Add(kws[i]);
            }
            return rebuldDic;
        }
        /// <summary>
        /// Builds the keywords JSON for an add, grouped by match type, and replaces kwMap with a
        /// fresh dictionary holding the same grouping. Example: two exact keywords and one broad
        /// give {"exact":[{…},{…}],"broad":[{…}]}. Returns null and leaves kwMap unchanged for an
        /// empty list.
        /// </summary>
        private string buildAddKeywordParams(List<SEKeyword> kwList, ref Dictionary<string, List<SEKeywordParams>> kwMap)
        {
            if (kwList == null || kwList.Count == 0)
            {
                return null;
            }
            kwMap = new Dictionary<string, List<SEKeywordParams>>();
            SEKeywordParams kwCP = null;
            foreach (SEKeyword kw in kwList)
            {
                kwCP = buildAddKeywordParams(kw);
                if (kwCP != null)
                {
                    if (!kwMap.ContainsKey(kwCP.matchType))
                    {
                        kwMap.Add(kwCP.matchType, new List<SEKeywordParams>());
                    }
                    kwMap[kwCP.matchType].Add(kwCP);
                }
            }
            string xmlMain = string.Empty;
            string tmpXML = string.Empty;
            foreach (string mt in kwMap.Keys)
            {
                // Groups come out in kwMap's enumeration order, the same order FindKeywordByIndex
                // later walks.
                tmpXML += "\"" + mt + "\":[";
                foreach (SEKeywordParams kwP in kwMap[mt])
                {
                    tmpXML += kwP.jsonParams+",";
                }
                // Removes the comma after the last item, then closes the group and adds the comma
                // between groups.
                tmpXML = tmpXML.TrimEnd(',');
                tmpXML += "],";
            }
            tmpXML = tmpXML.TrimEnd(',');
            tmpXML = "{" + tmpXML + "}";
            return tmpXML;
        }
        /// <summary>
        /// Pairs a keyword with its match-type group name and its JSON text, so reply positions can
        /// be traced back to the object.
        /// </summary>
        private SEKeywordParams buildAddKeywordParams(SEKeyword seKeyword)
        {
            if (seKeyword == null)
                return null;
            SEKeywordParams kwpRet = new SEKeywordParams();
            // MatchType goes through GetSEMatchType with no empty check here, unlike the update
            // path.
            kwpRet.matchType = matchTypes[this.apiInfoService.GetSEMatchType(seKeyword.MatchType)];
            kwpRet.kw = seKeyword;
            kwpRet.jsonParams = buildOneAddKeywordParams(seKeyword);
            return kwpRet; 
        }
        /// <summary>
        /// Writes one keyword as JSON text: word always, price only above 0, url only when set.
        /// Example: word shoes at price 1.5 without url gives {"word":"shoes","price":1.50}.
        /// </summary>
        private string buildOneAddKeywordParams(SEKeyword seKeyword)
        {
            if (seKeyword == null)
                return null;
            string xmlMain = "{\"word\":\"" + seKeyword.Keyword + "\"";
            if (seKeyword.Price > 0)
            {
                xmlMain += ",\"price\":" + seKeyword.Price.ToString("F2");
            }
            if (!string.IsNullOrEmpty(seKeyword.PcDestinationUrl))
            {
                xmlMain += ",\"url\":\"" + seKeyword.PcDestinationUrl + "\"";
            }
            xmlMain += "}";
            return xmlMain;
        }
        
        /// <summary>
        /// 缓存所有的单元id
        /// </summary>
        /// <param name="unitId"></param>
        private void adjustUnitMap(long unitId)
        {
            // Values mirror keys, so the dictionary serves only as a set of unit ids above 0.
            if (!_unitMap.ContainsKey(unitId) && unitId > 0)
            {
                _unitMap.Add(unitId, unitId);
            }
        }
        /// <summary>
        /// Adds keywords with a positive id under their unit and word key; when two keywords share
        /// a key, the first id cached is kept.
        /// </summary>
        private void adjustKeywordMap(SEKeyword[] kws)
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
        private string buildKey(long unitid, string keyword)
        {
            // Normalises by lower-casing and trimming, so unit 12 with " Shoes " gives "12_shoes".
            // A null keyword throws here.
            return unitid + "_" + keyword.ToLower().Trim();
        }
        #endregion
        #endregion
    }
}
