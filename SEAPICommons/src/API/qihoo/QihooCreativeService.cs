/*
 * Wraps the 360 creative HTTP endpoints. Each method that calls the API builds a parameter
 * dictionary, attaches system parameters derived from the stored auth header, sends it through a
 * new HTTPBase, and treats a ResultCode of 10000 as success. Creative details are requested and
 * parsed as JSON, while replies from the id-list, add, update and delete endpoints are parsed as
 * XML. Fetch, add and update calls record results in two in-memory dictionaries: a unit map and a
 * map keyed by unit id plus normalized title. GetCreativeIdByTitle reads that second map without
 * calling the API. The batch add and update methods loop over the single-item versions and fold
 * their outcomes into one SUCESS, PARTIAL_FAIL or FAIL result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;

using Newtonsoft.Json.Linq;
using SEAPICommons.common;
using System.Xml;
using SEAPICommons.common.Entity;

namespace SEAPICommons.API.qihoo
{
    /// <summary>
    /// 360创意服务类实现
    /// </summary>
    public class QihooCreativeService : BaseService, ICreativeService
    {
        /// <summary>
        /// Auth header given to the constructor; every request method turns it into system
        /// parameters through GetSystemParams_Qihoo before sending.
        /// </summary>
        private SEAuthHeader _seheader = null;
        /// <summary>
        /// Keyed by unit id. adjustUnitMap stores the unit id as its own value, while AddCreative
        /// and UpdateCreative store the id of the creative they just handled. Entries are only
        /// added when the key is absent, so the first value recorded for a unit stays.
        /// </summary>
        private Dictionary<long, long> _unitMap = new Dictionary<long, long>();
        /// <summary>
        /// Maps buildKey(unit id, title) to a creative id, e.g. "12_summer sale" to 345. The first
        /// id stored for a key wins, and GetCreativeIdByTitle answers only from this map.
        /// </summary>
        private Dictionary<string, long> _creativeMap = new Dictionary<string, long>();
        private IAPIInfoService apiInfoService = null;
        /// <summary>
        /// Scratch document that TransResponseToID and TransResponseToDeleteRecords reassign on
        /// each call; neither reads anything left in it from an earlier call.
        /// </summary>
        private XmlDocument xmlDoc = null;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="seheader">所需调用API的账号认证信息</param>
        public QihooCreativeService(SEAuthHeader seheader)
        {
            // Only stores the header; no request is made until a method is called.
            _seheader = seheader;
            // Used to look up error messages by result code and to turn 360 status text into the
            // common status value.
            apiInfoService = new QihooAPIInfoService();
        }

        /// <summary>
        /// 360推广单元与创意id关系集
        /// </summary>
        public Dictionary<long, long> UnitMap
        {
            get { return _unitMap; }
            // Replacing the dictionary changes the instance that the cache methods write to, so
            // later entries go into the caller's object.
            set { _unitMap = value; }
        }

        /// <summary>
        /// 360推广创意与创意id关系集
        /// </summary>
        public Dictionary<string, long> CreativeMap
        {
            get { return _creativeMap; }
            set { _creativeMap = value; }
        }
        /// <summary>
        /// 清空360创意缓存
        /// </summary>
        public void ClearCache()
        {
            // Empties both caches in place. Afterwards GetCreativeIdByTitle returns 0 for every
            // key until a fetch, add or update fills them again.
            _unitMap.Clear();
            _creativeMap.Clear();
        }
        /// <summary>
        /// 根据360创意ID获取创意
        /// </summary>
        /// <param name="id">360创意ID列表</param>
        /// <returns>360创意数组</returns>
        public SECreative[] GetCreativeByCreativeId(long[] id)
        {
            // A null or empty id list returns null without a request. This is also what
            // GetCreativeByAdgroupId gets back when the unit has no creative ids.
            if (id == null || id.Length == 0)
                return null;
            SECreative[] creatives = null;
            log.Debug("Creative--GetCreativeByCreativeId--Start--" + DateTime.Now.ToString());
            #region 构造创意ID列表
            // Builds a JSON-style array string from the ids; e.g. {5, 7} becomes "[5,7]" once the
            // trailing comma is trimmed.
            string queryParams = "[";
            string failures = string.Empty;
            for (int i = 0; i < id.Length; i++)
            {
                queryParams += id[i].ToString() + ",";
            }
            queryParams = queryParams.TrimEnd(',');
            queryParams += "]";
            #endregion

            string path = host_qihoo + "/creative/getInfoByIdList";
            Dictionary<string, string> httpParams = new Dictionary<string, string>();
            // Asks for a JSON reply, which is why the body goes to TransInfoListResponse_Json
            // rather than to an XML parser.
            httpParams.Add("format", "json");
            httpParams.Add("idList", queryParams);
            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            // Fetched with GET, while add, update and delete use POST.
            string response = http.Get(path, httpParams);
            log.Debug("Creative--GetCreativeByCreativeId--End--" + DateTime.Now.ToString());
            string logPoint = "[Qihoo.GetCreativeByCreativeId] - ResultCode="
                                + http.ResultCode + ", quotacost="
                                + http.QuotaCost + ", rquota="
                                + http.QuotaRemain + ",failures="
                                + failures;
            #region 构造创意类
            // Only a ResultCode of 10000 leads to parsing. Any other code leaves creatives null
            // and is logged as an error.
            if (10000 == http.ResultCode)
            {
                creatives = TransInfoListResponse_Json(response);
                log.Debug(logPoint);
            }
            else
            {
                log.Error(logPoint);
            }
            #endregion
            #region 填充创意缓存
            // Fetched creatives with a positive id are added to the title cache, so
            // GetCreativeIdByTitle can find them later.
            if (null != creatives && creatives.Length > 0)
            {
                adjustCreativeMap(creatives);
            }
            #endregion
            return creatives;
        }     
        /// <summary>
        /// 解析返回JSON类型的GetCreativeByCreativeId接口的结果集
        /// </summary>
        /// <param name="responeseJson">返回JSON串</param>
        /// <returns></returns>
        private SECreative[] TransInfoListResponse_Json(string responeseJson)
        {
            // Returns null for an empty body, and also when the JSON has no creativeList or an
            // empty one.
            if (string.IsNullOrEmpty(responeseJson))
                return null;
            SECreative[] creatives = null;
            // Shared parse target. long.TryParse writes 0 when the text is not a number, so an
            // unparsable id becomes 0 and adjustCreativeMap then leaves that creative out of the
            // cache.
            long result = -1;
            JObject jsonObj = (JObject)JsonConvert.DeserializeObject(responeseJson);
            // Each element of creativeList yields one SECreative at the same index; fields missing
            // from an element keep the SECreative defaults.
            if (jsonObj != null && jsonObj["creativeList"] != null && jsonObj["creativeList"].Count() > 0)
            {
                int count = jsonObj["creativeList"].Count();
                creatives = new SECreative[count];
                for (int i = 0; i < count; i++)
                {
                    creatives[i] = new SECreative();
                    if (jsonObj["creativeList"][i]["id"] != null)
                    {
                        long.TryParse(jsonObj["creativeList"][i]["id"].ToString(), out result);
                        creatives[i].CreativeId = result;
                    }
                    if (jsonObj["creativeList"][i]["groupId"] != null)
                    {
                        long.TryParse(jsonObj["creativeList"][i]["groupId"].ToString(), out result);
                        creatives[i].AdgroupId = result;
                    }
                    if (jsonObj["creativeList"][i]["title"] != null)
                    {
                        creatives[i].Title = jsonObj["creativeList"][i]["title"].ToString();
                        // The title, both descriptions and both URLs each go through
                        // ReplaceSpecialChar after being read.
                        creatives[i].Title = ReplaceSpecialChar(creatives[i].Title);
                    }
                    if (jsonObj["creativeList"][i]["description1"] != null)
                    {
                        creatives[i].Description1 = jsonObj["creativeList"][i]["description1"].ToString();
                        creatives[i].Description1 = ReplaceSpecialChar(creatives[i].Description1);
                    }
                    if (jsonObj["creativeList"][i]["description2"] != null)
                    {
                        creatives[i].Description2 = jsonObj["creativeList"][i]["description2"].ToString();
                        creatives[i].Description2 = ReplaceSpecialChar(creatives[i].Description2);
                    }
                    if (jsonObj["creativeList"][i]["destinationUrl"] != null)
                    {
                        creatives[i].DestinationUrl = jsonObj["creativeList"][i]["destinationUrl"].ToString();
                        creatives[i].DestinationUrl = ReplaceSpecialChar(creatives[i].DestinationUrl);
                    }
                    if (jsonObj["creativeList"][i]["displayUrl"] != null)
                    {
                        creatives[i].DisplayUrl = jsonObj["creativeList"][i]["displayUrl"].ToString();
                        creatives[i].DisplayUrl = ReplaceSpecialChar(creatives[i].DisplayUrl);
                    }
                    if (jsonObj["creativeList"][i]["status"] != null)
                    {
                        // Pause is true only for the exact status text "pause". Status is derived
                        // from the same text through TransStatus_360 and GetAGStatus.
                        creatives[i].Pause = jsonObj["creativeList"][i]["status"].ToString() == "pause";
                        creatives[i].Status = apiInfoService.GetAGStatus(TransStatus_360(jsonObj["creativeList"][i]["status"].ToString()));
                    }
                }
            }
            return creatives;
        }
        /// <summary>
        /// 解析返回XML类型的GetCreativeByCreativeId接口的结果集
        /// </summary>
        /// <param name="responeseXML">返回XML串</param>
        /// <returns></returns>
        private SECreative[] TransInfoListResponse_Xml(string responeseXML)
        {
            List<SECreative> creativeList = new List<SECreative>();
            SECreative creative = null;
            long result = -1;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(responeseXML);
            XmlNode rootNode = xmlDoc.SelectSingleNode("creative_getInfoByIdList_response");
            foreach (XmlNode rootChild in rootNode.ChildNodes)
            {
                if (rootChild.Name.ToLower() == "creativelist")
                {
                    foreach (XmlNode creativesNode in rootChild.ChildNodes)
                    {
                        creative = new SECreative();
                        foreach (XmlNode creativeNode in creativesNode.ChildNodes)
                        {
                            if (creativeNode.Name.ToLower() == "id")
                            {
                                long.TryParse(creativeNode.InnerText, out result);
                                creative.CreativeId = result;
                            }
                            else if (creativeNode.Name.ToLower() == "groupid")
                            {
                                long.TryParse(creativeNode.InnerText, out result);
                                creative.AdgroupId = result;
                            }
                            else if (creativeNode.Name.ToLower() == "title")
                            {
                                creative.Title = creativeNode.InnerText;
                            }
                            else if (creativeNode.Name.ToLower() == "description1")
                            {
                                creative.Description1 = creativeNode.InnerText;
                            }
                            else if (creativeNode.Name.ToLower() == "description2")
                            {
                                creative.Description2 = creativeNode.InnerText;
                            }
                            else if (creativeNode.Name.ToLower() == "destinationurl")
                            {
                                creative.DestinationUrl = creativeNode.InnerText;
                            }
                            else if (creativeNode.Name.ToLower() == "displayurl")
                            {
                                creative.DisplayUrl = creativeNode.InnerText;
                            }
                            else if (creativeNode.Name.ToLower() == "status")
                            {
                                creative.Pause = creativeNode.InnerText == "pause";
                            }
                        }
                        creativeList.Add(creative);
                    }
                }
            }

            if (creativeList.Count > 0)
                return creativeList.ToArray();
            return null;
        }
        /// <summary>
        /// 根据360推广单元ID获取创意
        /// </summary>
        /// <param name="adgroupId">360推广单元ID</param>
        /// <returns>360创意数组</returns>
        public SECreative[] GetCreativeByAdgroupId(long adgroupId)
        {
            SECreative[] creatives = null;
            log.Debug("Creative--GetCreativeByAdgroupId--Start--" + DateTime.Now.ToString());
            // Makes two requests: first the id list for the unit, then the details for those ids.
            // When the unit has no ids, the second call returns null without a request.
            long[] ids = GetCreativeIdByAdgroupId(adgroupId);            
            creatives = GetCreativeByCreativeId(ids);
            log.Debug("Creative--GetCreativeByAdgroupId--End--" + DateTime.Now.ToString());
            #region 填充推广单元缓存
            // Records the unit with itself as value even when no creatives came back; ids of 0 or
            // below are not recorded.
            adjustUnitMap(adgroupId);
            #endregion
            #region 填充创意缓存
            if (null != creatives && creatives.Length > 0)
            {
                adjustCreativeMap(creatives);
            }
            #endregion
            return creatives;
        }

        /// <summary>
        /// 根据360推广单元Id获取创意id集
        /// </summary>
        /// <param name="groupId">360推广单元Id</param>
        /// <returns>360创意Id集</returns>
        public long[] GetCreativeIdByAdgroupId(long groupId)  
        {
            long[] creativeIds = null;
            log.Debug("Creative--GetCreativeIdByAdgroupId--Start--" + DateTime.Now.ToString());
            // Sends only groupId, with no format parameter, and TransResponseToIdList reads the
            // reply as XML.
            string path = host_qihoo + "/creative/getIdListByGroupId";
            Dictionary<string, string> httpParams = new Dictionary<string, string>();

            httpParams.Add("groupId", groupId.ToString());
            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            string response = http.Get(path, httpParams);
            creativeIds = TransResponseToIdList(response);
            log.Debug("Creative--GetCreativeIdByAdgroupId--End--" + DateTime.Now.ToString());
            #region 构造创意Id字符串
            // Joins the ids for the log line, e.g. {5, 7} gives "5, 7"; a null list gives an empty
            // string.
            string creativeIdsStr = string.Empty;
            if (null != creativeIds)
                for (int i = 0; i < creativeIds.Length; i++)
                {
                    if (!string.IsNullOrEmpty(creativeIdsStr))
                        creativeIdsStr += ", ";
                    creativeIdsStr += creativeIds[i].ToString();
                }
            string logPoint = "[Qihoo.GetCreativeIdByAdgroupId] - unitId="
                                + groupId.ToString() + ", result={"
                                + creativeIdsStr + "}, ResultCode="
                                + http.ResultCode + ", quotacost="
                                + http.QuotaCost + ", rquota="
                                + http.QuotaRemain;
            #endregion
            // The result code only chooses the log level; the parsed ids are returned either way.
            if (10000 == http.ResultCode)
            {
                log.Debug(logPoint);
            }
            else
            {
                log.Error(logPoint);
            }
            return creativeIds;
        }
        /// <summary>
        /// 解析返回XML类型的GetCreativeIdByAdgroupId接口的结果集
        /// </summary>
        /// <param name="responeseXML">返回XML串</param>
        /// <returns></returns>
        private long[] TransResponseToIdList(string responeseXML)
        {
            List<long> idList = new List<long>();
            long result = -1;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(responeseXML);
            XmlNode rootNode = xmlDoc.SelectSingleNode("creative_getIdListByGroupId_response");
            // The root element must be creative_getIdListByGroupId_response; without it the method
            // returns null.
            if (rootNode == null) return null;
            foreach (XmlNode rootChild in rootNode.ChildNodes)
            {
                // Only children of creativeIdList are read, and nodes whose text is not a long are
                // skipped.
                if (rootChild.Name.ToLower() == "creativeidlist")
                {
                    foreach (XmlNode creativeidNodes in rootChild.ChildNodes)
                        if (long.TryParse(creativeidNodes.InnerText, out result))
                        {
                            idList.Add(result);
                        }
                }
            }
            // An empty list returns null, not an empty array, and GetCreativeByCreativeId treats
            // that as nothing to fetch.
            if (idList.Count > 0)
                return idList.ToArray();
            return null;
        }

        /// <summary>
        /// 增加360创意
        /// </summary>
        /// <param name="creative">360创意指针</param>
        /// <returns>操作结果</returns>
        public OperResult AddCreative(SECreative creative)
        {
            log.Debug("Creative--AddCreative(title:" + creative.Title + ")--Start--" + DateTime.Now.ToString());
            OperResult result = null;
            string path = host_qihoo + "/creative/add";
            // Body comes from buildAddCreativeParams: title, description1 and destinationUrl are
            // always sent, description2 and displayUrl only when non-empty.
            Dictionary<string, string> httpParams = buildAddCreativeParams(creative);
            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            string response = http.Post(path, httpParams);
            log.Debug("Creative--AddCreative(title:" + creative.Title + ")--End--" + DateTime.Now.ToString());
            string logPoint = "[Qihoo.AddCreative] - resultCode="
                                + http.ResultCode + ", quotaCost="
                                + http.QuotaCost + ", quotaRemain="
                                + http.QuotaRemain;
            if (10000 == http.ResultCode)
            {
                log.Debug(logPoint);
                // The new id is read from the XML reply; 0 means the reply had no leading id
                // element or could not be parsed.
                long id = TransResponseToID(response, "creative_add_response");
                // When the code is 10000 but no positive id came back, result stays null. The
                // batch AddCreative then counts this creative neither as a success nor as a
                // failure.
                if (id > 0)
                {
                    // Caches the unit with this creative id as value unless the unit is already
                    // present, then caches the title key; e.g. unit 12 with title " Summer Sale"
                    // becomes "12_summer sale".
                    if (!_unitMap.ContainsKey(creative.AdgroupId))
                    {
                        _unitMap.Add(creative.AdgroupId, id);
                    }
                    string key = buildKey(creative.AdgroupId, creative.Title);
                    if (!_creativeMap.ContainsKey(key))
                    {
                        _creativeMap.Add(key, id);
                    }
                    // The caller's own creative object receives the new id and is returned as Obj.
                    creative.CreativeId = id;
                    result = new OperResult();
                    result.Code = AGSTATUS.SUCESS;
                    result.Obj = creative;
                }
            }
            else
            {
                log.Error(logPoint);
                // On failure the message is looked up by result code, and the creative is returned
                // unchanged so the batch method can report it.
                result = new OperResult();
                result.Code = AGSTATUS.FAIL;
                result.Message = apiInfoService.GetErrorMessge(http.ResultCode.ToString());
                result.Obj = creative;
            }
            return result;
        }

        /// <summary>
        /// 通过创意Id激活360创意
        /// </summary>
        /// <param name="creativeIds">创意Id数组</param>
        /// <returns>360操作结果</returns>
        public OperResult ActivateCreative(long[] creativeIds)
        {
            OperResult result = new OperResult();
            return result;
        }

        /// <summary>
        /// 增加360创意
        /// </summary>
        /// <param name="creatives">创意数组</param>
        /// <returns>360操作结果</returns>
        public OperResult AddCreative(SECreative[] creatives)
        {
            log.Debug("Creative--AddCreative--Start--" + DateTime.Now.ToString());
            OperResult result = null;
            OperResult result2 = new OperResult();
            List<SECreative> list = new List<SECreative>();
            OperFailureCollection failureCollection = new OperFailureCollection();
            // Each creative is added with its own request, in order; one failure does not stop the
            // rest.
            foreach (SECreative creative in creatives)
            {    
                result = AddCreative(creative);
                // A null result (success code but no id) is dropped here, so that creative lands
                // in neither the success list nor the failures.
                if (null != result)
                {
                    SECreative creativeTop = result.Obj as SECreative;
                    if (result.Code == AGSTATUS.SUCESS)
                    {
                        list.Add(creativeTop);
                    }
                    else
                    {
                        OperFailure failure = new OperFailure();
                        failure.FailureMessage = result.Message;
                        failure.FailureObj = creativeTop;
                        failureCollection.Add(failure);
                    }
                }
            }
            // Outcome is decided by count. All succeeded gives SUCESS; none gives FAIL with only
            // the failures; otherwise PARTIAL_FAIL with both, e.g. 2 of 3 added. An empty input
            // array counts as SUCESS with an empty Obj array.
            if (list.Count == creatives.Count())
            {
                result2.Code = AGSTATUS.SUCESS;
                result2.Obj = list.ToArray();
            }
            else
            {
                if (list.Count == 0)
                {
                    result2.Code = AGSTATUS.FAIL;
                    result2.FailureCollection = failureCollection;
                }
                else
                {
                    result2.Code = AGSTATUS.PARTIAL_FAIL;
                    result2.FailureCollection = failureCollection;
                    result2.Obj = list.ToArray();
                }
            }
            log.Debug("Creative--AddCreative--End--" + DateTime.Now.ToString());
            return result2;
        }

        /// <summary>
        /// 删除360创意
        /// </summary>
        /// <param name="creatives">创意数组</param>
        /// <returns>360操作结果</returns>
        public OperResult DeleteCreative(SECreative[] creatives)
        {
            log.Debug("Creative--DeleteCreative--Start--" + DateTime.Now.ToString());
            OperResult result = new OperResult();
            #region 构造创意ID列表
            // All ids go into one request as "[id,id,...]"; an empty array yields "[]".
            string queryParams = "[";
            for (int i = 0; i < creatives.Length; i++)
            {
                queryParams += creatives[i].CreativeId.ToString() + ",";
            }
            queryParams = queryParams.TrimEnd(',');
            queryParams += "]";
            #endregion
            string path = host_qihoo + "/creative/deleteByIdList";
            Dictionary<string, string> httpParams = new Dictionary<string, string>();
            httpParams.Add("idList", queryParams);
            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            // No format parameter is sent, and TransResponseToDeleteRecords reads the reply as
            // XML.
            string response = http.Post(path, httpParams);
            log.Debug("Creative--DeleteCreative--End--" + DateTime.Now.ToString());
            log.Debug(response);
            string logPoint = "[Qihoo.DeleteCreative] - resultCode="
                                + http.ResultCode + ", quotaCost="
                                + http.QuotaCost + ", quotaRemain="
                                + http.QuotaRemain;
            if (10000 == http.ResultCode)
            {
                log.Debug(logPoint);
                // Success requires the affected-record count to equal the number of creatives
                // sent; e.g. 3 sent and 2 deleted gives FAIL, with the message looked up for
                // result code 10000.
                int num = TransResponseToDeleteRecords(response);
                if (num == creatives.Count())
                {
                    result.Code = AGSTATUS.SUCESS;
                }
                else
                {
                    result.Code = AGSTATUS.FAIL;
                    result.Message = apiInfoService.GetErrorMessge(http.ResultCode.ToString());
                }
            }
            else
            {
                log.Error(logPoint);
                result.Code = AGSTATUS.FAIL;
                result.Message = apiInfoService.GetErrorMessge(http.ResultCode.ToString());
            }
            return result;
        }
        /// <summary>
        /// 更新360创意
        /// </summary>
        /// <param name="creative">360创意指针</param>
        /// <returns>360操作结果</returns>
        public OperResult UpdateCreative(SECreative creative)
        {
            OperResult result = null;
            Dictionary<string, string> queryParams = buildUpdateCreativeParams(creative);
            // id is always present, so a count above 2 together with status means at least one
            // text field changes too. The text fields are then sent first, and the status only
            // after that update succeeds. E.g. {id, title, status} becomes {id, title} then {id,
            // status}, while {id, status} alone goes in one call.
            if (queryParams.ContainsKey("status") && queryParams.Count > 2)
            {
                queryParams.Remove("status");
                result = UpdateCreative(creative, queryParams);
                // If the first update fails or returns null, the status change is not sent and
                // that first result is returned.
                if (result != null && result.Code == AGSTATUS.SUCESS)
                {
                    queryParams = new Dictionary<string, string>();
                    queryParams.Add("id", creative.CreativeId.ToString());
                    // The status request rebuilds the value from the creative's Pause flag as
                    // "pause" or "enable".
                    queryParams.Add("status", creative.Pause ? "pause" : "enable");
                    result = UpdateCreative(creative, queryParams);
                }
            }
            else
            {
                result = UpdateCreative(creative, queryParams);
            }
            return result;
        }
        private OperResult UpdateCreative(SECreative creative, Dictionary<string, string> queryParams)
        {
            log.Debug("Creative--UpdateCreative(id:" + creative.CreativeId.ToString() + ")--Start--" + DateTime.Now.ToString());
            OperResult result = null;
            string failures = "";
            string path = host_qihoo + "/creative/update";
            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            // Posts whatever parameters the caller built; both the field update and the
            // status-only update go through here.
            string response = http.Post(path, queryParams);
            log.Debug("Creative--UpdateCreative(id:" + creative.CreativeId.ToString() + ")--End--" + DateTime.Now.ToString());
            string logPoint = "[Qihoo.UpdateCreative] - ResultCode="
                                + http.ResultCode + ", QuotaCost="
                                + http.QuotaCost + ", QuotaRemain="
                                + http.QuotaRemain + ", failures="
                                + failures;
            if (10000 == http.ResultCode)
            {
                log.Debug(logPoint);
                long id = TransResponseToID(response, "creative_update_response");
                // Success needs the reply id to match the creative's own id. A mismatch or missing
                // id leaves result null with no failure message.
                if (id > 0 && creative.CreativeId == id)
                {
                    // Nothing is cached when the creative has no title, since the title is part of
                    // the cache key.
                    if (!string.IsNullOrEmpty(creative.Title))
                    {
                        if (!_unitMap.ContainsKey(creative.AdgroupId))
                        {
                            _unitMap.Add(creative.AdgroupId, id);
                        }
                        string key = buildKey(creative.AdgroupId, creative.Title);
                        if (!_creativeMap.ContainsKey(key))
                        {
                            _creativeMap.Add(key, id);
                        }
                    }
                    result = new OperResult();
                    result.Code = AGSTATUS.SUCESS;
                    result.Obj = creative;
                }
            }
            else
            {
                log.Error(logPoint);
                result = new OperResult();
                result.Code = AGSTATUS.FAIL;
                result.Message = apiInfoService.GetErrorMessge(http.ResultCode.ToString());
                result.Obj = creative;
            }
            return result;
        }
        /// <summary>
        /// 更新360创意
        /// </summary>
        /// <param name="creatives">360创意数组</param>
        /// <returns>360操作结果</returns>
        public OperResult UpdateCreative(SECreative[] creatives)
        {
            // Mirrors the batch AddCreative: each creative goes through the single UpdateCreative,
            // which may send two requests, and counts decide SUCESS, PARTIAL_FAIL or FAIL.
            log.Debug("Creative--UpdateCreative--Start--" + DateTime.Now.ToString());
            OperResult result = null;
            OperResult result2 = new OperResult();
            List<SECreative> list = new List<SECreative>();
            OperFailureCollection failureCollection = new OperFailureCollection();
            foreach (SECreative creative in creatives)
            {
                result = UpdateCreative(creative);
                // Null results, where the reply id did not match, are dropped and count toward
                // neither the success list nor the failures.
                if (null != result)
                {
                    SECreative creativeTop = result.Obj as SECreative;
                    if (result.Code == AGSTATUS.SUCESS)
                    {
                        list.Add(creativeTop);
                    }
                    else
                    {
                        OperFailure failure = new OperFailure();
                        failure.FailureMessage = result.Message;
                        failure.FailureObj = creativeTop;
                        failureCollection.Add(failure);
                    }
                }
            }
            if (list.Count == creatives.Count())
            {
                result2.Code = AGSTATUS.SUCESS;
                result2.Obj = list.ToArray();
            }
            else
            {
                if (list.Count == 0)
                {
                    result2.Code = AGSTATUS.FAIL;
                    result2.FailureCollection = failureCollection;
                }
                else
                {
                    result2.Code = AGSTATUS.PARTIAL_FAIL;
                    result2.FailureCollection = failureCollection;
                    result2.Obj = list.ToArray();
                }
            }
            log.Debug("Creative--UpdateCreative--End--" + DateTime.Now.ToString());
            return result2;
        }
        /// <summary>
        /// 获取360创意某一标题创意id
        /// </summary>
        /// <param name="unitId">360推广单元ID</param>
        /// <param name="title">360推广创意标题</param>
        /// <returns>360推广创意Id</returns>
        public long GetCreativeIdByTitle(long unitId, string title)
        {
            long creativeId = 0;
            #region 如果缓存中有360推广创意标题相同者，则获取id
            // Uses only the cache. The key is normalized the same way as when stored, so "Summer
            // Sale " under unit 12 finds "12_summer sale". A miss returns 0 without an API call.
            string key = buildKey(unitId, title);
            if (_creativeMap.ContainsKey(key))
            {
                _creativeMap.TryGetValue(key, out creativeId);
                return creativeId;
            }
            #endregion
            return 0;
        }
        /// <summary>
        /// 拷贝360创意
        /// </summary>
        /// <param name="unitID">拷贝到的360目标推广单元Ids</param>
        /// <param name="creativeID">源360推广创意Id集</param>
        /// <returns>360操作结果集</returns>
        public OperResult CopyCreative(long[] unitID, long[] creativeID)
        {
            OperResult result = new OperResult();
            return result;
        }

        /// <summary>
        /// 在同一推广单元下，用目标创意代替原来的创意(保留创意曝光/点击)
        /// </summary>
        /// <param name="creativeIDs">源360推广创意Id集</param>
        /// <param name="creativeID">目标推广创意ID</param>
        /// <returns>360操作结果集</returns>
        public OperResult ReplaceCreative(long[] creativeIDs, long creativeID)
        {
            OperResult result = new OperResult();
            return result;
        }

        /// <summary>
        /// 设置360推广创意状态
        /// </summary>
        /// <param name="seStatusType">SEStatus集</param>
        /// <returns>设置结果</returns>
        public OperResult setCreativeStatus(SEStatus[] seStatusType)
        {
            OperResult result = new OperResult();
            return result;
        }

        /// <summary>
        /// 构造增加360推广创意接口调用参数
        /// </summary>
        /// <param name="seCreative">360推广创意对象</param>
        /// <returns>构造的Param</returns>
        private Dictionary<string, string> buildAddCreativeParams(SECreative seCreative)
        {
            if (null == seCreative)
                return null;
            Dictionary<string, string> param = new Dictionary<string, string>();
            #region 360推广创意基本信息
            // groupId, title, description1 and destinationUrl are added even when null or empty;
            // description2 and displayUrl only when they have text.
            param.Add("groupId", seCreative.AdgroupId.ToString());
            param.Add("title", seCreative.Title);
            param.Add("description1", seCreative.Description1);
            if (!string.IsNullOrEmpty(seCreative.Description2))
            {
                param.Add("description2", seCreative.Description2);
            }
            param.Add("destinationUrl", seCreative.DestinationUrl);
            if (!string.IsNullOrEmpty(seCreative.DisplayUrl))
            {
                param.Add("displayUrl", seCreative.DisplayUrl);
            }
            #endregion
            return param;
        }
        /// <summary>
        /// 构造更新360推广创意接口调用参数
        /// </summary>
        /// <param name="seCreative">360创意对象</param>
        /// <returns>构造的Param</returns>
        private Dictionary<string, string> buildUpdateCreativeParams(SECreative seCreative)
        {
            if (null == seCreative)
                return null;
            Dictionary<string, string> param = new Dictionary<string, string>();
            #region 360推广创意基本信息
            // Only id is always sent. Null or empty text fields are left out, so the update
            // carries just the fields that have a value.
            param.Add("id", seCreative.CreativeId.ToString());
            if (!string.IsNullOrEmpty(seCreative.Title))
            {
                param.Add("title", seCreative.Title);
            }
            if (!string.IsNullOrEmpty(seCreative.Description1))
            {
                param.Add("description1", seCreative.Description1);
            }
            if (!string.IsNullOrEmpty(seCreative.Description2))
            {
                param.Add("description2", seCreative.Description2);
            }
            if (!string.IsNullOrEmpty(seCreative.DestinationUrl))
            {
                param.Add("destinationUrl", seCreative.DestinationUrl);
            }
            if (!string.IsNullOrEmpty(seCreative.DisplayUrl))
            {
                param.Add("displayUrl", seCreative.DisplayUrl);
            }
            // Status is included only when PauseStatus is 1, and is then taken from Pause as
            // "pause" or "enable".
            if (seCreative.PauseStatus == 1)
            {
                param.Add("status", seCreative.Pause ? "pause" : "enable");
            }
            #endregion
            return param;
        }
        /// <summary>
        /// 调整360推广单元缓存
        /// </summary>
        /// <param name="unitId">360推广组Id</param>
        private void adjustUnitMap(long unitId)
        {
            // Records a unit once and only for a positive id, storing the id as its own value.
            if (!_unitMap.ContainsKey(unitId)
                && unitId > 0)
            {
                _unitMap.Add(unitId, unitId);
            }
        }
        /// <summary>
        /// 调整360创意缓存
        /// </summary>
        /// <param name="creatives">360创意数组</param>
        private void adjustCreativeMap(SECreative[] creatives)
        {
            foreach (SECreative c in creatives)
            {
                // Creatives without a positive id are skipped; for the rest, the first id seen for
                // a unit-and-title key is kept.
                if (c.CreativeId > 0)
                {
                    if (!_creativeMap.ContainsKey(buildKey(c.AdgroupId, c.Title)))
                    {
                        _creativeMap.Add(buildKey(c.AdgroupId, c.Title), c.CreativeId);
                    }
                }
            }
        }
        private string buildKey(long unitid, string creative)
        {
            // The title is lower-cased and trimmed so lookups ignore case and outer spaces; e.g.
            // (12, " Summer Sale ") gives "12_summer sale".
            return (unitid + "_" + creative.ToLower().Trim());
        }
        /// <summary>
        /// path names the root element to look for, e.g. "creative_add_response". The id must be
        /// that element's first child, named id in any letter case.
        /// </summary>
        private long TransResponseToID(string response, string path)
        {
            long result = 0;
            xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // Any exception, including malformed XML or a missing root or child, is logged and
            // gives 0. Non-numeric id text also gives 0 through TryParse.
            try
            {
                xmlDoc.LoadXml(response);
                XmlNode rootNode = xmlDoc.SelectSingleNode(path);
                XmlNode firstNode = rootNode.FirstChild;
                if (firstNode.Name.ToLower() == "id")
                {
                    long.TryParse(firstNode.InnerText, out result);
                    return result;
                }
            }
            catch (Exception e)
            {
                log.Error("TransResponseToID()", e);
            }
            return 0;
        }
        private int TransResponseToDeleteRecords(string response)
        {
            int result = 0;
            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(response);
                XmlNode rootNode = xmlDoc.SelectSingleNode("creative_deleteByIdList_response");
                XmlNode firstNode = rootNode.FirstChild;
                // The affectedRecords count must be the first child of the root. Any other layout
                // or an exception leaves 0, which DeleteCreative reports as FAIL unless no
                // creatives were sent.
                if (firstNode.Name.ToLower() == "affectedrecords")
                {
                    int.TryParse(firstNode.InnerText, out result);
                }
            }
            catch (Exception e)
            {
                log.Error("TransResponseToDeleteRecords()", e);
            }
            return result;
        }
    }
}
