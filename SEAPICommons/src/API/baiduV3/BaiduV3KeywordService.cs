/*
 * Adapts the Baidu V3 keyword web service to the shared keyword interface. Each method that calls
 * the service builds a new KeywordServiceClient and sends the credential header that the
 * constructor built. It logs the reply header at Debug when the status is 0 and at Error
 * otherwise, then converts the reply to SEKeyword objects. For add, update and delete, each
 * service failure becomes an OperFailure, and its position is mapped back to the caller's input
 * array through the API info service. Two dictionaries persist across calls: one marks unit ids
 * whose keywords were fetched, and the other maps a unit-plus-keyword key to a keyword id. Reads
 * and adds fill the second dictionary, deletes trim it, and GetKeywordIdByName reads it. Keyword
 * status arrives as a gzip-compressed, binary-serialized array, which is unpacked with a binder
 * that admits only StatusType types.
 */
using System;
using System.Collections.Generic;
using SEAPICommons.common;
using SEAPICommons.API.baiduV3;
using System.IO.Compression;
using System.IO;

using SEAPICommons.common.Entity;


namespace SEAPICommons.API.baiduV3
{
    using com.baidu.api.sem.pro.v3.keywordV3;

    /// <summary>
    /// For its whole lifetime, an instance keeps one fixed credential header and two caches that
    /// the caller can inspect or replace through UnitMap and KeywordMap. The caches are plain
    /// dictionaries, and no locking is applied when methods add to or remove from them.
    /// </summary>
    internal class BaiduV3KeywordService:BaseService,IKeywordService
    {
        /// <summary>
        /// 凭据头
        /// </summary>
        AuthHeader header = null;
        /// <summary>
        /// 计划Map
        /// </summary>
        Dictionary<long, long> _unitMap = new Dictionary<long, long>();
        /// <summary>
        /// 关键词Map
        /// </summary>
        Dictionary<string, long> _keywordMap = new Dictionary<string, long>();

        /// <summary>
        /// Translates between Baidu values and the shared ones: match types, statuses, error codes
        /// to messages, and failure position text to input indexes.
        /// </summary>
        IAPIInfoService apiInfoService = null;

        /// <summary>
        /// V3构造函数
        /// </summary>
        /// <param name="seheader"></param>
        public BaiduV3KeywordService(SEAuthHeader seheader)
        {
            // The header is built once here and passed unchanged to every service call, so
            // different credentials need a new instance.
            this.header = buildBaiduHeader(seheader);
            apiInfoService = new BaiduV3APIInfoService();
        }

        #region IKeywordService 成员
        /// <summary>
        /// 构建凭据
        /// </summary>
        /// <param name="seheader"></param>
        /// <returns></returns>
        private AuthHeader buildBaiduHeader(SEAuthHeader seheader)
        {
            // Copies user, password and token from the shared header into the Baidu header type;
            // the caller's SEAuthHeader is not kept.
            AuthHeader header = new AuthHeader();
            header.username = seheader.User;
            header.password = seheader.Password;
            header.token = seheader.Token;
            return header;
        }
        /// <summary>
        /// 关键词映射
        /// </summary>
        public Dictionary<long, long> UnitMap
        {
            get
            {
                return _unitMap;
            }
            // Assigning a dictionary makes every later read, add, delete and ClearCache work on
            // the caller's instance instead of the one created with the service.
            set
            {
                _unitMap = value;
            }
        }
        /// <summary>
        /// Keys come from buildKey (unit id, an underscore, then the lowercased and trimmed keyword
        /// text), and values are keyword ids greater than zero.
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
        /// 清除Cache
        /// </summary>
        public void ClearCache()
        {
            // Empties the current dictionaries in place rather than replacing them, so a caller
            // holding them through the properties sees them emptied too.
            _unitMap.Clear();
            _keywordMap.Clear();
        }
        /// <summary>
        /// 按ID取关键词
        /// </summary>
        /// <param name="id">关键词id</param>
        /// <returns></returns>
        public SEKeyword[] GetKeywordById(long[] id)
        {
            log.Debug("Keyword--GetKeywordById--Start--" + DateTime.Now.ToString());
            // A new client is created on each call; only the header is shared between requests.
            KeywordServiceClient service = new KeywordServiceClient();
            KeywordType[] seKws = null;
            // seKws is filled through the ref parameter. If it stays null, buildSEKeyword returns
            // null, and the cache step below is skipped.
            ResHeader result = service.getKeywordByKeywordId(header, id, 0, ref seKws);
            log.Debug("Keyword--GetKeywordById--End--" + DateTime.Now.ToString());

            string message = "[Baidu.GetKeywordById] - status=" + result.status +
                ", desc=" + result.desc + ", quota=" + result.quota + ", rquota=" + result.rquota;
            // A non-zero status is only logged and nothing is thrown, so callers learn of a
            // failure from the returned data alone.
            if (0 == result.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }
            // Conversion and caching run whatever the status, using whatever keywords the reply
            // held.
            SEKeyword[] kws = buildSEKeyword(seKws);
            if (kws != null) adjustKeywordMap(kws);
            return kws;
        }
        /// <summary>
        /// 按计划ID取关键词
        /// </summary>
        /// <param name="unitId">计划id</param>
        /// <returns></returns>
        public SEKeyword[] GetKeywordByUnit(long unitId)
        {
            log.Debug("Keyword--GetKeywordByUnit--Start--" + DateTime.Now.ToString());
            KeywordServiceClient service = new KeywordServiceClient();
            GroupKeyword[] seGKwds = null; //step 1
            // Exactly one unit id is sent, so only the first GroupKeyword of the reply is read
            // below.
            ResHeader result = service.getKeywordByAdgroupId(header, new long[] { unitId }, 0, ref seGKwds);
            log.Debug("Keyword--GetKeywordByUnit--End--" + DateTime.Now.ToString());

            string message = "[Baidu.GetKeywordByUnit] - unitId=" + unitId +
                ", status=" + result.status +
                ", desc=" + result.desc + ", quota=" + result.quota + ", rquota=" + result.rquota;
            if (0 == result.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }

            // The unit is recorded before the reply is examined, so it is marked as fetched even
            // when the call failed or returned no keywords.
            adjustUnitMap(unitId);
            // Null is returned when no group came back. A group whose keywordTypes is null yields
            // an empty array instead, so null and empty mean different things to the caller.
            if (seGKwds != null && seGKwds[0] != null)
            {
                SEKeyword[] kws = buildSEKeyword(seGKwds[0].keywordTypes ?? new KeywordType[0]);
                // Newly seen keywords go into the name-to-id cache, keyed by their own unit id and
                // text.
                adjustKeywordMap(kws);
                return kws;
            }
            return null;
        }
        /// <summary>
        /// 按计划ID取关键词ID
        /// </summary>
        /// <param name="unitId">计划id</param>
        /// <returns></returns>
        public long[] GetKeywordIdByUnit(long unitId)
        {
            log.Debug("Keyword--GetKeywordIdByUnit--Start--" + DateTime.Now.ToString());
            KeywordServiceClient service = new KeywordServiceClient();
            GroupKeywordId[] seGIds = null;
            // Makes the same one-unit request as GetKeywordByUnit, but only ids come back, and
            // neither cache is touched.
            ResHeader result = service.getKeywordIdByAdgroupId(header, new long[] { unitId }, 0, ref seGIds);
            log.Debug("Keyword--GetKeywordIdByUnit--End--" + DateTime.Now.ToString());

            string message = "[Baidu.GetKeywordIdByUnit] - unitId=" + unitId +
                 ", status=" + result.status +
                 ", desc=" + result.desc + ", quota=" + result.quota + ", rquota=" + result.rquota;
            if (0 == result.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }
            if (seGIds != null && seGIds[0] != null)
            {
                return seGIds[0].keywordIds;
            }
            return null;
        }
        /// <summary>
        /// 取关键词质量分
        /// </summary>
        /// <param name="ids">关键词标示列表</param>
        /// <param name="type">1,根据关键词id列表 2,根据推广计划ID列表，3,根据推广单元ID列表</param>
        /// <returns></returns>
        public SeKeywordQuality[] GetKeywordQuality(long[] ids, int type)
        {
            KeywordServiceClient service = new KeywordServiceClient();
            QualityType[] qualityTypes = null;

            // The service numbers the id kinds from 0 (keyword, plan, unit), one below type.
            ResHeader result = service.getKeywordQuality(header, ids, type - 1, ref qualityTypes);
            string message = "[Baidu.GetKeywordQuality] - result" + ", status=" + result.status +
                ", desc=" + result.desc + ", quota=" + result.quota + ", rquota=" + result.rquota;
            if (0 == result.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }
            // Returns null both when the service sent no list and when it sent an empty one, never
            // an empty array.
            return buildKeywordQuality(qualityTypes);
        }
        /// <summary>
        /// 增加关键词
        /// </summary>
        /// <param name="keyword">关键词</param>
        /// <returns></returns>
        public OperResult AddKeyword(SEKeyword keyword)
        {
            // Wraps the keyword in a one-element array so single and batch adds share one path and
            // one result shape.
            SEKeyword[] kws = new SEKeyword[1];
            kws[0] = keyword;
            return AddKeyword(kws);
        }
        /// <summary>
        /// 增加关键词集合
        /// </summary>
        /// <param name="keyword">关键词合集</param>
        /// <returns></returns>
        public OperResult AddKeyword(SEKeyword[] keyword)
        {
            log.Debug("Keyword--AddKeyword--Start--" + DateTime.Now.ToString());
            OperResult operResult = new OperResult();
            KeywordServiceClient service = new KeywordServiceClient();
            string message = "";
            string failures = "";
            long[] seKeywordIds = new long[keyword.Length]; //step 0 create
            KeywordType[] seKeywords = new KeywordType[keyword.Length]; //step 0 create
            for (int i = 0; i < keyword.Length; i++)             //step 1 adjust
            {
                seKeywords[i] = buildKeywordType(keyword[i]);
            }
            // seKeywords is sent, then replaced through ref by the service's reply. The returned
            // entries carry the keyword ids assigned by the service, which the log text and the
            // cache below use.
            ResHeader result = service.addKeyword(header, ref seKeywords);
            log.Debug("Keyword--AddKeyword--End--" + DateTime.Now.ToString());

            // Collects the returned ids for the log line; for example, ids 101 and 102 give "101,
            // 102".
            if (null != seKeywords)
            {
                for (int j = 0; j < seKeywords.Length; j++)
                {
                    if (!string.IsNullOrEmpty(message)) message += ", ";
                    message += seKeywords[j].keywordId;
                    seKeywordIds[j] = seKeywords[j].keywordId;
                }
            }
            // Each failure appends "message(content)" to the failure text, joined with "|". It
            // also adds an OperFailure holding the code, the message looked up for that code and,
            // when its position can be placed, the input keyword.
            if (result.failures!=null&&result.failures.Length>0)
            {
                foreach (Failure f in result.failures)
                {
                    if (!string.IsNullOrEmpty(failures)) failures += "|";
                    failures += f.message + "(" + f.content + ")";

                    OperFailure s = new OperFailure();
                    s.FailureCode = f.code;
                    s.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    // GetFailurePosition turns the service's position text into an index into the
                    // caller's array; a negative result leaves FailureObj unset.
                    int index = apiInfoService.GetFailurePosition(f.position);
                    if (index > -1) { s.FailureObj = keyword[index]; }
                    operResult.FailureCollection.Add(s);
                }
            }
            message = "[Baidu.AddKeyword] - result={" + message + "}, status=" + result.status +
                ", desc=" + result.desc + ", quota=" + result.quota + ", rquota=" + result.rquota +
                ", failures=" + failures;
            if (0 == result.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }
            // Only keywords with an id above zero and a key not yet cached are added, so the first
            // id stored for a key wins.
            if (seKeywords != null && seKeywords.Length > 0)
            {
                adjustKeywordMap(seKeywords);
            }
            SEKeyword[] kws = buildSEKeyword(seKeywords);
            operResult.Rquota = result.rquota;
            operResult.Code = (AGSTATUS)(result.status);
            operResult.Obj = kws;
            // Message carries only the joined failure text; the list of new ids goes to the log
            // alone.
            operResult.Message = failures;
            return operResult;
        }
        /// <summary>
        /// 修改关键词
        /// </summary>
        /// <param name="keyword">关键词</param>
        /// <returns></returns>
        public OperResult UpdateKeyword(SEKeyword keyword)
        {
            // Wraps the keyword in a one-element array so single and batch updates return the same
            // result shape.
            SEKeyword[] kws = new SEKeyword[1];
            kws[0] = keyword;
            return UpdateKeyword(kws);
        }
        /// <summary>
        /// 修改关键词集合
        /// </summary>
        /// <param name="keyword">关键词集合</param>
        /// <returns></returns>
        public OperResult UpdateKeyword(SEKeyword[] keyword)
        {
            log.Debug("Keyword--UpdateKeyword--Start--" + DateTime.Now.ToString());
            OperResult operResult = new OperResult();
            KeywordServiceClient service = new KeywordServiceClient();
            string failures = "";
            KeywordType[] seKeywords = new KeywordType[keyword.Length]; //step 0
            for (int i = 0; i < keyword.Length; i++)                       //step 1
            {
                seKeywords[i] = buildKeywordType(keyword[i]); //step 1.1
            }
            // The reply replaces seKeywords through ref and becomes Obj. Unlike AddKeyword,
            // neither cache is updated here, so a keyword whose text changes stays cached under
            // its old key.
            ResHeader result = service.updateKeyword(header, ref seKeywords); //step 2
            log.Debug("Keyword--UpdateKeyword--End--" + DateTime.Now.ToString());

            if (result.failures!=null&&result.failures.Length>0)
            {
                foreach (Failure f in result.failures)
                {
                    if (!string.IsNullOrEmpty(failures)) failures += "|";
                    failures += f.message + "(" + f.content + ")";

                    OperFailure s = new OperFailure();
                    s.FailureCode = f.code;
                    s.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    int index = apiInfoService.GetFailurePosition(f.position);
                    if (index > -1) { s.FailureObj = keyword[index]; }
                    operResult.FailureCollection.Add(s);
                }
            }
            string message = "[Baidu.UpdateKeyword] - result={---}, status=" + result.status +
                ", desc=" + result.desc + ", quota=" + result.quota + ", rquota=" + result.rquota +
                ", failures=" + failures;
            if (0 == result.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }

            SEKeyword[] kws = buildSEKeyword(seKeywords);
            operResult.Rquota = result.rquota;
            operResult.Code = (AGSTATUS)(result.status);
            operResult.Svalue = string.Empty;
            operResult.Message = failures;
            operResult.Obj = kws;
            return operResult;

        }
        /// <summary>
        /// 删除关键词集合
        /// </summary>
        /// <param name="keyword">关键词集合</param>
        /// <returns></returns>
        public OperResult DeleteKeyword(SEKeyword[] keyword)
        {
            log.Debug("Keyword--DeleteKeyword--Start--" + DateTime.Now.ToString());
            OperResult operResult = new OperResult();
            // Only KeywordId is read from each input keyword; the other fields do not affect the
            // request.
            long[] kwdIds = new long[keyword.Length]; //step 0
            for (int i = 0; i < keyword.Length; i++)     //step 1
            {
                kwdIds[i] = keyword[i].KeywordId; //step 1.1
            }
            KeywordServiceClient service = new KeywordServiceClient(); //step 2
            // Starts at -1; the service reports the deleted count through the ref parameter, and
            // that count is returned in Ivalue.
            int resultCount = -1;
            ResHeader result = service.deleteKeyword(header, kwdIds, ref resultCount); //step 3
            // The keys are copied to a list first, because removing from a Dictionary while
            // enumerating it throws. Every cached entry whose id was requested is dropped,
            // whatever status or failures the call returns.
            foreach (string key in new List<string>(_keywordMap.Keys))
            {
                // Array.IndexOf scans the whole id list for each cached key, so the work grows
                // with cache size times request size.
                if (Array.IndexOf(kwdIds, _keywordMap[key]) >= 0) _keywordMap.Remove(key);
            }
            log.Debug("Keyword--DeleteKeyword--End--" + DateTime.Now.ToString());

            string failures = "";
            if (result.failures!=null&&result.failures.Length>0)
            {
                foreach (Failure f in result.failures)
                {
                    if (!string.IsNullOrEmpty(failures)) failures += "|";
                    failures += f.message + "(" + f.content + ")";

                    OperFailure s = new OperFailure();
                    s.FailureCode = f.code;
                    s.FailureMessage = apiInfoService.GetErrorMessge(f.code.ToString());
                    int index = apiInfoService.GetFailurePosition(f.position);
                    if (index > -1) { s.FailureObj = keyword[index]; }
                    operResult.FailureCollection.Add(s);
                }
            }
            string message = "[Baidu.DeleteKeyword] - result={" + resultCount + "}, status=" + result.status +
               ", desc=" + result.desc + ", quota=" + result.quota + ", rquota=" + result.rquota +
               ", failures=" + failures;
            if (0 == result.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }

            operResult.Rquota = result.rquota;
            operResult.Code = (AGSTATUS)(result.status);
            operResult.Ivalue = resultCount;
            operResult.Message = failures;
            return operResult;
        }

        /// <summary>
        /// 通过关键词名称及计划id获取关键词id
        /// </summary>
        /// <param name="unitId"></param>
        /// <param name="keywordName"></param>
        /// <returns></returns>
        public long GetKeywordIdByName(long unitId, string keywordName)
        {
            // Answers from the cache only and never calls the service. A keyword is found only
            // after this instance has read or added it, and 0 means it was not cached. Because of
            // buildKey, "Shoes " finds an entry stored as "shoes".
            long id = 0;
            string key = buildKey(unitId, keywordName);
            if (_keywordMap.ContainsKey(key))
            {
                _keywordMap.TryGetValue(key, out id);
                return id;
            }
            else
                return 0;

        }

        /// <summary>
        /// 取关键词状态
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="type">0,根据关键词id列表 1,根据推广计划ID列表，2,根据推广单元ID列表</param>
        /// <returns></returns>
        public SEKeyword[] GetKeywordStatus(long[] ids, int type)
        {
            log.Debug("Keyword--GetKeywordStatus--Start--" + DateTime.Now.ToString());

            KeywordServiceClient kwService = new KeywordServiceClient();
            byte[] zipResult = null;

            // type is passed through unchanged, unlike GetKeywordQuality, which subtracts one. The
            // reply is a gzip byte array rather than typed objects.
            ResHeader result = kwService.getKeywordStatusZip(header, ids, type, ref zipResult);

            log.Debug("Keyword--GetKeywordStatus--End--" + DateTime.Now.ToString());

            string message = "[Baidu.GetKeywordStatus] - status=" + result.status +
                ", desc=" + result.desc + ", quota=" + result.quota + ", rquota=" + result.rquota;
            if (0 == result.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }

            if (zipResult != null)
            {
                // unzip returns a plain object, which is cast here to a StatusType array.
                StatusType[] statustypes = (StatusType[])unzip(zipResult);
                SEKeyword[] sekeywords = new SEKeyword[statustypes.Length];

                for (int i = 0; i < statustypes.Length; i++)
                {
                    // Only the ids and the mapped status are filled in; the text, price, match
                    // type and URLs keep SEKeyword's defaults.
                    sekeywords[i] = new SEKeyword();
                    sekeywords[i].KeywordId = statustypes[i].id;
                    sekeywords[i].UnitId = statustypes[i].adgroupId;
                    sekeywords[i].PlanId = statustypes[i].campaignId;
                    sekeywords[i].Status = apiInfoService.GetAGStatus(statustypes[i].status);
                }

                return sekeywords;
            }
            else
                return null;
        }

        /// <summary>
        /// 解压
        /// </summary>
        /// <param name="zipResult"></param>
        /// <returns></returns>
        private object unzip(byte[] zipResult)
        {
            // Copies the bytes into a stream and rewinds it so decompression starts at the first
            // byte.
            MemoryStream zipMemoryStream = new MemoryStream();

            zipMemoryStream.Write(zipResult, 0, zipResult.Length);
            zipMemoryStream.Position = 0;

            // leaveOpen is true, so closing the gzip stream leaves zipMemoryStream open; it is
            // closed separately below.
            GZipStream gZipStream = new GZipStream(zipMemoryStream, CompressionMode.Decompress, true);
            MemoryStream objMemoryStream = new MemoryStream();

            // Reads the decompressed data in 4096-byte chunks until Read returns 0 at the end of
            // the stream.
            byte[] tmpByte = new byte[4096];
            int nReadSize = -1;
            nReadSize = gZipStream.Read(tmpByte, 0, tmpByte.Length);
            while (nReadSize > 0)
            {
                objMemoryStream.Write(tmpByte, 0, nReadSize);
                nReadSize = gZipStream.Read(tmpByte, 0, tmpByte.Length);
            }

            gZipStream.Close();
            byte[] buf = objMemoryStream.ToArray();

            objMemoryStream.Close();
            zipMemoryStream.Close();

            // The whole decompressed payload is buffered first, and the binder set below limits
            // which types the formatter may create from it.
            MemoryStream objMs = new MemoryStream(buf);
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf.Binder = new StatusTypeBinder();

            object obj = bf.Deserialize(objMs);

            return obj;
        }

        /// <summary>
        /// 只允许反序列化关键词状态类型
        /// </summary>
        private sealed class StatusTypeBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Compares only the full type name and ignores the assembly name. Any name other than
            /// StatusType or its array stops deserialization with a SerializationException.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(StatusType).FullName)
                {
                    return typeof(StatusType);
                }
                if (typeName == typeof(StatusType[]).FullName)
                {
                    return typeof(StatusType[]);
                }
                throw new System.Runtime.Serialization.SerializationException("Unexpected type: " + typeName);
            }
        }
        #endregion IKeywordService 成员

        #region 内部方法
        /// <summary>
        /// SE关键词转SE关键词
        /// </summary>
        /// <param name="keywordType"></param>
        /// <returns></returns>
        private SEKeyword[] buildSEKeyword(KeywordType[] keywordType)
        {
            // A null input gives null; a null element stays null at the same position.
            if (null == keywordType) return null;
            SEKeyword[] kws = new SEKeyword[keywordType.Length];
            for (int i = 0; i < keywordType.Length; i++)
            {
                kws[i] = buildSEKeyword(keywordType[i]);
            }
            return kws;
        }
        /// <summary>
        /// SE关键词转SE关键词
        /// </summary>
        /// <param name="keywordType"></param>
        /// <returns></returns>
        private SEKeyword buildSEKeyword(KeywordType keywordType)
        {
            if (null == keywordType) return null;
            SEKeyword kw = new SEKeyword();
            kw.KeywordId = keywordType.keywordId;
            kw.Keyword = keywordType.keyword;
            kw.MatchType = apiInfoService.GetAGMatchType(keywordType.matchType);
            kw.Pause = keywordType.pause;
            // The service price is narrowed to float on the way in, while buildKeywordType widens
            // it back when sending.
            kw.Price = (float)keywordType.price;
            kw.Status = apiInfoService.GetAGStatus(keywordType.status);
            kw.UnitId = keywordType.adgroupId;
            kw.PcDestinationUrl = keywordType.pcDestinationUrl;
            kw.MobileDestinationUrl = keywordType.mobileDestinationUrl;
            // Logs one Debug line per converted keyword, so reading a large unit writes one line
            // per keyword.
            log.Debug("Keyword-" + keywordType.keyword + " -id-" + keywordType.keywordId + " -status-" + keywordType.status);
            return kw;
        }
        /// <summary>
        /// AG关键词转SE关键词
        /// </summary>
        /// <param name="seKeyword"></param>
        /// <returns></returns>
        private KeywordType buildKeywordType(SEKeyword seKeyword)
        {
            if (seKeyword == null) return null;
            KeywordType keywordType = new KeywordType();
            // The id and unit fields are always marked as specified, so they are sent on add and
            // on update alike.
            keywordType.keywordId = seKeyword.KeywordId;
            keywordType.keywordIdSpecified = true;
            keywordType.adgroupId = seKeyword.UnitId;
            keywordType.adgroupIdSpecified = true;
            keywordType.keyword = seKeyword.Keyword;
            // Empty URLs are left unset rather than set to empty strings.
            if (!string.IsNullOrEmpty(seKeyword.PcDestinationUrl))
            {
                keywordType.pcDestinationUrl = seKeyword.PcDestinationUrl;
            }
            if (!string.IsNullOrEmpty(seKeyword.MobileDestinationUrl))
            {
                keywordType.mobileDestinationUrl = seKeyword.MobileDestinationUrl;
            }
            // An empty match type leaves the field marked unspecified; otherwise the shared name
            // is translated to the service's number.
            if (string.IsNullOrEmpty(seKeyword.MatchType))
            {
                keywordType.matchTypeSpecified = false;
            }
            else
            {
                keywordType.matchType = apiInfoService.GetSEMatchType(seKeyword.MatchType);
                keywordType.matchTypeSpecified = true;
            }
            keywordType.pause = seKeyword.Pause;
            // pause is always copied, but it is marked as specified only when PauseStatus is 1.
            keywordType.pauseSpecified = (seKeyword.PauseStatus == 1) ? true : false;
            // A negative price such as -1 marks the field unspecified, while 0 and above are sent
            // as given.
            if (seKeyword.Price < 0)
            {
                keywordType.priceSpecified = false;
            }
            else
            {
                keywordType.price = seKeyword.Price;
                keywordType.priceSpecified = true;
            }
            return keywordType;
        }
        /// <summary>
        /// 关键词质量实体转换器
        /// </summary>
        /// <param name="qualityTypes"></param>
        /// <returns></returns>
        private SeKeywordQuality buildKeywordQuality(QualityType qualityTypes)
        {
            // Copies the id, unit, plan and both quality scores one to one.
            if (qualityTypes == null) return null;
            SeKeywordQuality qkeyword = new SeKeywordQuality();
            qkeyword.Id = qualityTypes.id;
            qkeyword.UnitId = qualityTypes.adgroupId;
            qkeyword.PlanId = qualityTypes.campaignId;
            qkeyword.Quality = qualityTypes.quality;
            qkeyword.MobileQuality = qualityTypes.mobileQuality;
            return qkeyword;
        }
        /// <summary>
        /// 关键词质量转换器
        /// </summary>
        /// <param name="qualityTypes"></param>
        /// <returns></returns>
        private SeKeywordQuality[] buildKeywordQuality(QualityType[] qualityTypes)
        {
            if (qualityTypes == null) return null;
            if (qualityTypes.Length == 0) return null;
            List<SeKeywordQuality> qkeywords = new List<SeKeywordQuality>();
            foreach (QualityType q in qualityTypes)
            {
                // A null entry in the input becomes a null entry in the result.
                qkeywords.Add(buildKeywordQuality(q));
            }
            return qkeywords.ToArray();
        }

        /// <summary>
        /// 关键词内部调整
        /// </summary>
        /// <param name="unitId"></param>
        private void adjustUnitMap(long unitId)
        {
            // Only positive ids are recorded, each once, with the unit id as both key and value.
            if (!_unitMap.ContainsKey(unitId) && unitId > 0)
            {
                _unitMap.Add(unitId, unitId);
            }
        }

        /// <summary>
        /// Entries whose key is already present are skipped, so a keyword re-read with a new id
        /// keeps its old cached id until it is deleted or the cache is cleared.
        /// </summary>
        private void adjustKeywordMap(KeywordType[] kws)
        {
            foreach (KeywordType kw in kws)
            {
                if (!_keywordMap.ContainsKey(buildKey(kw.adgroupId, kw.keyword))
                    && kw.keywordId > 0)
                {
                    _keywordMap.Add(buildKey(kw.adgroupId, kw.keyword), kw.keywordId);
                }
            }
        }
        /// <summary>
        /// Applies the same rule as the KeywordType overload, reading UnitId, Keyword and KeywordId
        /// instead.
        /// </summary>
        private void adjustKeywordMap(SEKeyword[] kws)
        {
            foreach (SEKeyword kw in kws)
            {
                if (!_keywordMap.ContainsKey(buildKey(kw.UnitId, kw.Keyword))
                    && kw.KeywordId > 0)
                {
                    _keywordMap.Add(buildKey(kw.UnitId, kw.Keyword), kw.KeywordId);
                }
            }
        }

        private string buildKey(long unitid, string keyword)
        {
            // Only the keyword text is normalised. For example, unit 12 with " Shoes " gives
            // "12_shoes", so texts that differ only in case or outer spaces share one key.
            return unitid + "_" + keyword.ToLower().Trim();
        }
        #endregion 内部方法
    }

}
