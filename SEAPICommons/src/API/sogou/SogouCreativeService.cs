/*
 * Wraps the Sogou creative (CpcIdea) web service for querying, adding, updating and deleting ad
 * creatives, converting between the shared SECreative entity and the client's CpcIdeaType. The
 * constructor builds the authentication header once, and each remote operation then creates its
 * own service proxy carrying that header, calls one remote method and reads the proxy's
 * ResHeaderValue for status and quota. It logs at Debug when the status is 0 and at Error
 * otherwise, and it never throws on a non-zero status. Queries and adds also fill a per-instance
 * cache keyed by unit id and trimmed title, so GetCreativeIdByTitle can answer without a server
 * call until ClearCache empties it. Grouped queries flatten the per-group result arrays into one
 * creative list before conversion and caching.
 */
namespace SEAPICommons.API.sogou
{
    using SEAPICommons.common;
    using SEAPICommons.common.Entity;
    using System;
    using System.Collections.Generic;

    public class SogouCreativeService : BaseService, ICreativeService
    {
        /// <summary>
        /// Built once in the constructor and attached to every proxy this class creates, so all
        /// calls on one instance use the same credentials.
        /// </summary>
        private SogouCpcIdeaServiceClient.AuthHeader header = null;
        /// <summary>
        /// The value always equals the key. Entries are added only by the grouped creative query,
        /// and only for positive ids that are not already present.
        /// </summary>
        private Dictionary<long, long> _unitMap = new Dictionary<long, long>();//新增创意需要获取单元信息，单元id是key服务器一次只能获取少量单元创意，因此先批量获取多个单元creative保存在cache中，
        /// <summary>
        /// Maps a key from BuildKey (unit id, underscore, trimmed title) to a creative id. The
        /// first id cached for a key is kept, and later ids with the same unit and title are
        /// ignored until ClearCache.
        /// </summary>
        private Dictionary<string, long> _creativeMap = new Dictionary<string, long>();
        private IAPIInfoService apiInfoService = null;

        public SogouCreativeService(SEAPICommons.common.SEAuthHeader seheader)
        {
            // The five credential fields are copied into a new header object, so later changes to
            // the fields of seheader do not reach calls made by this instance.
            header = buildSogouHeader(seheader);
            apiInfoService = new SogouAPIInfoService();
        }

        private SogouCpcIdeaServiceClient.AuthHeader buildSogouHeader(SEAPICommons.common.SEAuthHeader seheader)
        {
            SogouCpcIdeaServiceClient.AuthHeader head = new SogouCpcIdeaServiceClient.AuthHeader();
            head.username = seheader.User;
            head.password = seheader.Password;
            head.token = seheader.Token;
            head.agentusername = seheader.AgentUserName;
            head.agentpassword = seheader.AgentPassword;

            return head;
        }

        /// <summary>
        /// The setters replace the dictionary instance itself, and the cache methods and ClearCache
        /// then work on whatever dictionary was assigned.
        /// </summary>
        public Dictionary<long, long> UnitMap { get { return _unitMap; } set { this._unitMap = value; } }
        public Dictionary<string, long> CreativeMap { get { return _creativeMap; } set { this._creativeMap = value; } }

        /// <summary>
        /// 清理内存
        /// </summary>
        public void ClearCache()
        {
            // Both caches are emptied, so GetCreativeIdByTitle returns 0 for every key until a
            // query or add fills the cache again.
            _unitMap.Clear();
            _creativeMap.Clear();
        }

        /// <summary>
        /// 根据创意id查询创意
        /// </summary>
        /// <param name="id">创意id</param>
        /// <returns>创意相关property</returns>
        public SECreative[] GetCreativeByCreativeId(long[] id)
        {
            List<SECreative> seCreativeList = new List<SECreative>();
            // The two requests are sent one after the other, first with getTemp 0 and then with
            // getTemp 1. Each one updates the title cache. Their results are joined host first,
            // then temp, and a null or empty result adds nothing, so the returned array is never
            // null.
            SECreative[] list = GetCreativeByCreativeId(id, 0, true);//host网站创意
            if (list != null && list.Length > 0)
            {
                seCreativeList.AddRange(list);
            }
            SECreative[] list2 = GetCreativeByCreativeId(id, 1, true);//temp网站创意
            if (list2 != null && list2.Length > 0)
            {
                seCreativeList.AddRange(list2);
            }
            return seCreativeList.ToArray();
        }

        /// <summary>
        /// 根据创意id查询创意
        /// </summary>
        /// <param name="ids">创意id</param>
        /// <returns>创意相关property</returns>
        private SECreative[] GetCreativeByCreativeId(long[] ids, int getTemp, bool getTempSpecified)
        {
            log.Debug("Creative--GetCreativeByCreativeId--getTemp--" + getTemp.ToString() + "Start--" + DateTime.Now.ToString());

            // A new proxy per call means ResHeaderValue, read below, describes only this request.
            SogouCpcIdeaServiceClient.CpcIdeaService service = new SogouCpcIdeaServiceClient.CpcIdeaService();
            service.AuthHeaderValue = header;


            SogouCpcIdeaServiceClient.CpcIdeaType[] creativeType = service.getCpcIdeaByCpcIdeaId(ids, getTemp, getTempSpecified);

            // The response header is read only after the remote call, because the proxy fills it
            // in from that call's response.
            SogouCpcIdeaServiceClient.ResHeader resheader = service.ResHeaderValue;

            log.Debug("Creative--GetCreativeByCreativeId--getTemp--" + getTemp.ToString() + "End--" + DateTime.Now.ToString());
            string message = "[Sogou.GetCreativeByCreativeId] - " +
                "status=" + resheader.status + ", desc=" + resheader.desc +
                ", quota=" + resheader.quota + ", rquota=" + resheader.rquota;
            // A non-zero status only changes the log level. The converted creatives are still
            // cached and returned, so callers cannot see the status through this method.
            if (0 == resheader.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }

            // The raw service types are cached before conversion, keyed by their group id and
            // title.
            this.AdjustCreativeMap(creativeType);
            return TransCreative(creativeType);
        }

        /// <summary>
        /// 根据组id查询host创意
        /// </summary>
        /// <param name="adgroupId">组id</param>
        /// <returns>返回创意列表</returns>
        public SECreative[] GetCreativeByAdgroupId(long adgroupId)
        {
            List<SECreative> seCreativeList = new List<SECreative>();

            long[] adgrouIdList = new long[] { adgroupId };
            // Only host creatives (getTemp 0) are requested here. A null result from the private
            // overload becomes an empty array.
            SECreative[] list = GetCreativeByAdgroupId(adgrouIdList, 0, true);//host网站创意
            if (list != null && list.Length > 0)
            {
                seCreativeList.AddRange(list);
            }
            return seCreativeList.ToArray();
        }

        /// <summary>
        /// 查询推广组下的创意信息
        /// </summary>
        /// <param name="getTemp">默认为0，0:返回host创意; 1:返回temp网站创意,2:返回审核黑名单创意</param>
        /// <returns>创意列表</returns>
        private SECreative[] GetCreativeByAdgroupId(long[] adgroupIds, int getTemp, bool getTempSpecified)
        {
            log.Debug("Creative--GetCreativeByAdgroupId--getTemp--" + getTemp.ToString() + "Start--" + DateTime.Now.ToString());

            SogouCpcIdeaServiceClient.CpcIdeaService service = new SogouCpcIdeaServiceClient.CpcIdeaService();
            service.AuthHeaderValue = header;

            SogouCpcIdeaServiceClient.CpcGrpIdea[] cpcUnitIdeaType = service.getCpcIdeaByCpcGrpId(adgroupIds, getTemp, getTempSpecified);


            SogouCpcIdeaServiceClient.ResHeader resheader = service.ResHeaderValue;

            log.Debug("Creative--GetCreativeByAdgroupId--getTemp--" + getTemp.ToString() + "End--" + DateTime.Now.ToString());
            string message = "[Sogou.GetCreativeByAdgroupId] - " +
                "status=" + resheader.status + ", desc=" + resheader.desc +
                ", quota=" + resheader.quota + ", rquota=" + resheader.rquota;
            if (0 == resheader.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }

            // Every requested group id with a positive value is recorded in the unit cache,
            // whether or not the server returned creatives for it.
            foreach (long unitId in adgroupIds)
            {
                AdjustUnitMap(unitId);
            }
            // For example, groups returning 2 and 3 creatives give one array of 5 creatives in
            // group order; groups with a null list contribute nothing.
            SogouCpcIdeaServiceClient.CpcIdeaType[] creativeType = BuildCpcIdeaType(cpcUnitIdeaType);

            //缓存单元与创意信息
            this.AdjustCreativeMap(creativeType);

            return this.TransCreative(creativeType);
        }

        /// <summary>
        /// 查询推广组下所有host创意id
        /// </summary>
        /// <param name="adgroupId">组id</param>
        /// <returns>创意id列表</returns>
        public long[] GetCreativeIdByAdgroupId(long adgroupId)
        {
            List<long> seCreativeIdList = new List<long>();

            long[] unitIdList = new long[] { adgroupId };
            // Only host creative ids are requested. A null array from the private overload, which
            // happens when the service returns null, turns into an empty array.
            long[] list = GetCreativeIdByAdgroupId(unitIdList, 0, true);//host网站创意
            if (list != null && list.Length > 0)
            {
                seCreativeIdList.AddRange(list);
            }
            return seCreativeIdList.ToArray();//明确用数组return
        }

        /// <summary>
        /// 查询推广组下所有创意
        /// </summary>
        /// <param name="getTemp">默认为0，0:返回host创意; 1:返回temp网站创意,2:返回审核黑名单创意</param>
        /// <returns>创意id列表</returns>
        private long[] GetCreativeIdByAdgroupId(long[] adgroupIds, int getTemp, bool getTempSpecified)
        {
            log.Debug("Creative--GetCreativeIdByAdgroupId--getTemp--" + getTemp.ToString() + "Start--" + DateTime.Now.ToString());

            SogouCpcIdeaServiceClient.CpcIdeaService service = new SogouCpcIdeaServiceClient.CpcIdeaService();
            service.AuthHeaderValue = header;

            //一次获取多个unit下creative
            SogouCpcIdeaServiceClient.CpcGrpIdeaId[] cpcUnitIdeaType = service.getCpcIdeaIdByCpcGrpId(adgroupIds, getTemp, getTempSpecified);
            //所有creative id
            long[] creativeids = BuildCpcIdeaIds(cpcUnitIdeaType);

            SogouCpcIdeaServiceClient.ResHeader resheader = service.ResHeaderValue;
            log.Debug("Creative--GetCreativeIdByAdgroupId--getTemp--" + getTemp.ToString() + "End--" + DateTime.Now.ToString());
            string message = "[Sogou.GetCreativeIdByAdgroupId] - unitId=" + ", status=" + resheader.status + ", desc=" + resheader.desc +
                ", quota=" + resheader.quota + ", rquota=" + resheader.rquota;
            if (0 == resheader.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }
            return creativeids;
        }

        /// <summary>
        /// 添加单个创意
        /// </summary>
        /// <param name="creative">创意属性</param>
        /// <returns>添加状态对象</returns>
        public OperResult AddCreative(SECreative creative)
        {
            // The single creative is wrapped in a one-element array, so any failure position
            // refers to index 0 of that array.
            SECreative[] list = new SECreative[] { creative };
            return this.AddCreative(list);
        }

        /// <summary>
        /// 添加批量创意
        /// </summary>
        /// <param name="creatives">创意属性数组</param>
        /// <returns>添加状态对象</returns>
        public OperResult AddCreative(SECreative[] creatives)
        {
            // The creatives array must not be null, because its Length and elements are read
            // below.
            log.Debug("Creative--AddCreative--Start--" + DateTime.Now.ToString());

            OperResult result = new OperResult();
            string r = "";
            string msg = "";
            long[] requestId = new long[creatives.Length];

            SogouCpcIdeaServiceClient.CpcIdeaService service = new SogouCpcIdeaServiceClient.CpcIdeaService();
            service.AuthHeaderValue = header;


            // A null element turns into a null entry, so the array sent keeps the same length and
            // order as creatives. That lets failure positions index back into creatives.
            SogouCpcIdeaServiceClient.CpcIdeaType[] creativeType = BuildCreativeType(creatives);

            // The array is passed by ref, so after the call creativeType holds what the server
            // sent back, including the ids it assigned, or null.
            service.addCpcIdea(ref creativeType);

            SogouCpcIdeaServiceClient.ResHeader resheader = service.ResHeaderValue;

            log.Debug("Creative--AddCreative--End--" + DateTime.Now.ToString());

            if (null != creativeType)
            {
                // The returned ids are joined for the log line, e.g. ids 11 and 12 give "11, 12".
                for (int i = 0; i < creativeType.Length; i++)
                {
                    if (!string.IsNullOrEmpty(r)) r += ", ";
                    r += creativeType[i].cpcIdeaId;
                }
            }
            // Each failure becomes one OperFailure, and its text is appended to msg. For example,
            // two failures give "m1(c1)|m2(c2)".
            if (null != resheader.failures && resheader.failures.Length > 0)
            {
                foreach (var failure in resheader.failures)
                {
                    if (!string.IsNullOrEmpty(msg)) msg += "|";
                    msg += failure.message + "(" + failure.content + ")";

                    OperFailure oper = new OperFailure();
                    oper.FailureCode = failure.code;
                    oper.FailureMessage = apiInfoService.GetErrorMessge(failure.code.ToString());
                    // The failure's position is turned into an index into the caller's creatives.
                    // When it gives -1, FailureObj stays unset but the failure is still recorded.
                    int index = apiInfoService.GetFailurePosition(failure.position);
                    if (index > -1)
                    {
                        oper.FailureObj = creatives[index];
                    }
                    result.FailureCollection.Add(oper);
                }
            }
            string message = "[Sogou.AddCreative] - result={" + r + "}, status=" + resheader.status +
                ", desc=" + resheader.desc + ", quota=" + resheader.quota + ", rquota=" + resheader.rquota +
                ", failures=" + msg;
            if (0 == resheader.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }
            // Caching the returned creatives lets GetCreativeIdByTitle find the new ids by unit
            // and title right after an add.
            if (creativeType != null && creativeType.Length > 0)
            {
                this.AdjustCreativeMap(creativeType);
            }
            result.Rquota = resheader.rquota;
            // The numeric service status is cast directly to AGSTATUS, so Code carries the raw
            // value, with 0 meaning success.
            result.Code = (AGSTATUS)resheader.status;
            result.Svalue = string.Empty;
            // Obj holds an SECreative[] converted from the server's returned array, or null when
            // the server returned none.
            result.Obj = TransCreative(creativeType);
            result.Message = msg;

            return result;
        }

        /// <summary>
        /// 更新单个创意
        /// </summary>
        /// <param name="creative">创意</param>
        /// <returns>更新状态对象</returns>
        public OperResult UpdateCreative(SECreative creative)
        {
            SECreative[] list = new SECreative[] { creative };
            return this.UpdateCreative(list);
        }

        /// <summary>
        /// 更新批量创意
        /// </summary>
        /// <param name="creatives">创意属性数组</param>
        /// <returns>更新状态对象</returns>
        public OperResult UpdateCreative(SECreative[] creatives)
        {
            log.Debug("Creative--UpdateCreative--Start--" + DateTime.Now.ToString());

            OperResult result = new OperResult();
            string msg = "";

            SogouCpcIdeaServiceClient.CpcIdeaService service = new SogouCpcIdeaServiceClient.CpcIdeaService();
            service.AuthHeaderValue = header;


            SogouCpcIdeaServiceClient.CpcIdeaType[] creativeType = BuildCreativeType(creatives);

            // The array is replaced by the server's response as in AddCreative. The title cache is
            // not touched here, so a changed title stays cached under its old key until
            // ClearCache.
            service.updateCpcIdea(ref creativeType);

            SogouCpcIdeaServiceClient.ResHeader resheader = service.ResHeaderValue;

            log.Debug("Creative--UpdateCreative--End--" + DateTime.Now.ToString()); ;

            if (null != resheader.failures && resheader.failures.Length > 0)
            {
                foreach (var failure in resheader.failures)
                {
                    if (!string.IsNullOrEmpty(msg)) msg += "|";
                    msg += failure.message + "(" + failure.content + ")";

                    OperFailure oper = new OperFailure();
                    oper.FailureCode = failure.code;
                    oper.FailureMessage = apiInfoService.GetErrorMessge(failure.code.ToString());
                    int index = apiInfoService.GetFailurePosition(failure.position);
                    if (index > -1)
                    {
                        oper.FailureObj = creatives[index];
                    }
                    result.FailureCollection.Add(oper);
                }
            }
            string message = "[Sogou.UpdateCreative] - result={ --- }, status=" + resheader.status +
                ", desc=" + resheader.desc + ", quota=" + resheader.quota + ", rquota=" + resheader.rquota +
                ", failures=" + msg;
            if (0 == resheader.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }

            result.Rquota = resheader.rquota;
            result.Code = (AGSTATUS)resheader.status;
            result.Svalue = string.Empty;
            // Obj is built from the array the server returned, not from the caller's input.
            result.Obj = TransCreative(creativeType);
            result.Message = msg;
            return result;
        }

        /// <summary>
        /// 删除创意
        /// </summary>
        /// <param name="creatives">创意对象</param>
        /// <returns>删除状态对象</returns>
        public OperResult DeleteCreative(SECreative[] creatives)
        {
            log.Debug("Creative--DeleteCreative--Start--" + DateTime.Now.ToString());

            OperResult result = new OperResult();
            // Only CreativeId is taken from each creative, and creatives must not be null. The
            // input order is kept so that failure positions can point back into creatives.
            long[] creativeIDs = new long[creatives.Length];
            for (int i = 0; i < creatives.Length; i++)
            {
                creativeIDs[i] = creatives[i].CreativeId;
            }
            string msg = "";
            SogouCpcIdeaServiceClient.CpcIdeaService service = new SogouCpcIdeaServiceClient.CpcIdeaService();
            service.AuthHeaderValue = header;

            // The string the service returns is logged and passed back unchanged in Svalue; it is
            // not parsed here.
            string counts = service.deleteCpcIdea(creativeIDs);
            SogouCpcIdeaServiceClient.ResHeader resheader = service.ResHeaderValue;

            log.Debug("Creative--DeleteCreative--End--" + DateTime.Now.ToString()); ;

            if (null != resheader.failures && resheader.failures.Length > 0)
            {
                foreach (var failure in resheader.failures)
                {
                    if (!string.IsNullOrEmpty(msg)) msg += "|";
                    msg += failure.message + "(" + failure.content + ")";

                    OperFailure oper = new OperFailure();
                    oper.FailureCode = failure.code;
                    oper.FailureMessage = apiInfoService.GetErrorMessge(failure.code.ToString());
                    int index = apiInfoService.GetFailurePosition(failure.position);
                    if (index > -1)
                    {
                        oper.FailureObj = creatives[index];
                    }
                    result.FailureCollection.Add(oper);
                }
            }
            string message = "[Sogou.DeleteCreative] - result={" + counts + "}, status=" + resheader.status +
                ", desc=" + resheader.desc + ", quota=" + resheader.quota + ", rquota=" + resheader.rquota +
                ", failures=" + msg;
            if (0 == resheader.status)
            {
                log.Debug(message);
            }
            else
            {
                log.Error(message);
            }

            // Cache entries for deleted creatives remain in the title cache until ClearCache.
            result.Code = (AGSTATUS)resheader.status;
            result.Rquota = resheader.rquota;
            result.Svalue = counts;
            result.Message = msg;
            return result;
        }

        /// <summary>
        /// 根据creative title获得creativeid即通过cache
        /// </summary>
        /// <param name="unitId"> 单元id</param>
        /// <param name="title">创意title,不能为空</param>
        /// <returns>返回creative id，不存在时为0</returns>
        public long GetCreativeIdByTitle(long unitId, string title)
        {
            // Only the cache is consulted, so a creative is found only if an earlier query or add
            // on this instance cached it. The title must not be null, because BuildKey trims it.
            long cretiveid = 0;
            string key = BuildKey(unitId, title);
            // An absent key returns 0, which a caller can tell apart from a real id because only
            // positive ids are ever cached.
            if (_creativeMap.ContainsKey(key))
            {
                _creativeMap.TryGetValue(key, out cretiveid);
                return cretiveid;
            }

            return 0;
        }

        /// <summary>
        /// 复制创意
        /// </summary>
        /// <param name="unitID">单元id(复制的目标位置)</param>
        /// <param name="creativeID">创意id</param>
        /// <returns>添加状态对象</returns>
        /// <remarks>在同一个推广组中不能复制创意</remarks>
        public OperResult CopyCreative(long[] unitID, long[] creativeID)
        {
            OperResult result = new OperResult();

            return result;
        }

        /// <summary>
        /// 替换创意(company未支持)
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

        #region build seobject base on sogou object
        /// <summary>
        /// A null input gives null, and otherwise the output has the same length, with null
        /// elements staying null through BuildSECreative.
        /// </summary>
        private SECreative[] TransCreative(SogouCpcIdeaServiceClient.CpcIdeaType[] creativeType)
        {
            if (creativeType == null) return null;

            SECreative[] seResult = new SECreative[creativeType.Length];
            if (creativeType != null)
            {
                for (int j = 0; j < creativeType.Length; j++)
                {
                    seResult[j] = BuildSECreative(creativeType[j]);
                }
            }


            return seResult;
        }

        private SECreative BuildSECreative(SogouCpcIdeaServiceClient.CpcIdeaType creativeType)
        {
            if (creativeType == null) return null;

            SECreative seCreative = new SECreative();

            // Field mapping: visitUrl is the destination URL and showUrl is the display URL. Pause
            // and status are copied as the server reported them.
            seCreative.CreativeId = creativeType.cpcIdeaId;
            seCreative.AdgroupId = creativeType.cpcGrpId;
            seCreative.Title = creativeType.title;
            seCreative.Description1 = creativeType.description1;
            seCreative.Description2 = creativeType.description2;
            seCreative.DestinationUrl = creativeType.visitUrl;
            seCreative.DisplayUrl = creativeType.showUrl;
            seCreative.Pause = creativeType.pause;
            seCreative.Status = creativeType.status;
            return seCreative;
        }

        private SogouCpcIdeaServiceClient.CpcIdeaType BuildCreativeType(SECreative seCreative)
        {
            if (seCreative == null) return null;

            SogouCpcIdeaServiceClient.CpcIdeaType creativeType = new SogouCpcIdeaServiceClient.CpcIdeaType();
            creativeType.cpcIdeaId = seCreative.CreativeId;
            // The Specified flags make the XML serializer send the id, group id and pause values;
            // without them those value-type fields would be left out of the request.
            creativeType.cpcIdeaIdSpecified = true;
            creativeType.cpcGrpId = seCreative.AdgroupId;
            creativeType.cpcGrpIdSpecified = true;
            creativeType.title = seCreative.Title;
            creativeType.description1 = seCreative.Description1;
            creativeType.description2 = seCreative.Description2;
            creativeType.visitUrl = seCreative.DestinationUrl;
            // An empty or null display URL leaves showUrl unset, so that field is not filled in
            // the request.
            if (!string.IsNullOrEmpty(seCreative.DisplayUrl))
            {
                creativeType.showUrl = seCreative.DisplayUrl;
            }
            creativeType.pause = seCreative.Pause;
            creativeType.pauseSpecified = true;
            return creativeType;
        }

        private SogouCpcIdeaServiceClient.CpcIdeaType[] BuildCreativeType(SECreative[] seCreatives)
        {
            if (seCreatives == null) return null;

            List<SogouCpcIdeaServiceClient.CpcIdeaType> list = new List<SogouCpcIdeaServiceClient.CpcIdeaType>();
            foreach (SECreative item in seCreatives)
            {
                // Null items are kept as null entries instead of being skipped, so the positions
                // in the request match the caller's array.
                list.Add(BuildCreativeType(item));
            }

            return list.ToArray();
        }

        /// <summary>
        /// 一次批量获取的unit创意方法,为了提高性能，将unit批量返回的创意集合展开
        /// </summary>
        /// <param name="cpcUnitIdea"></param>
        /// <returns>创意数组</returns>
        private SogouCpcIdeaServiceClient.CpcIdeaType[] BuildCpcIdeaType(SogouCpcIdeaServiceClient.CpcGrpIdea[] cpcUnitIdea)
        {
            if (cpcUnitIdea == null) return null;
            List<SogouCpcIdeaServiceClient.CpcIdeaType> list = new List<SogouCpcIdeaServiceClient.CpcIdeaType>();
            // Group order is kept, and within each group the server's creative order is kept.
            foreach (SogouCpcIdeaServiceClient.CpcGrpIdea item in cpcUnitIdea)
            {
                if (item.cpcIdeaTypes != null)
                {
                    list.AddRange(item.cpcIdeaTypes);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 一次批量获取的unit creativeId方法,为了提高性能，将unit批量返回的创意Id集合展开
        /// </summary>
        /// <param name="cpcUnitIdeas"></param>
        /// <returns>long[]</returns>
        private long[] BuildCpcIdeaIds(SogouCpcIdeaServiceClient.CpcGrpIdeaId[] cpcUnitIdeas)
        {
            // A null group array gives null rather than an empty array. The public wrapper turns
            // that into an empty array.
            if (cpcUnitIdeas == null) return null;
            List<long> list = new List<long>();
            foreach (SogouCpcIdeaServiceClient.CpcGrpIdeaId item in cpcUnitIdeas)
            {
                if (item.cpcIdeaIds != null)
                {
                    list.AddRange(item.cpcIdeaIds);
                }
            }
            return list.ToArray();
        }
        #endregion

        #region update Unit & creative cache map
        private void AdjustUnitMap(long unitId)
        {
            // Ids that are 0 or negative and ids already present are ignored, so calling this
            // again for the same unit has no effect.
            if (!_unitMap.ContainsKey(unitId) && unitId > 0)
            {
                _unitMap.Add(unitId, unitId);
            }
        }

        private void AdjustCreativeMap(SogouCpcIdeaServiceClient.CpcIdeaType[] creatives)
        {
            if (creatives == null) return;
            foreach (SogouCpcIdeaServiceClient.CpcIdeaType creative in creatives)
            {
                // Entries without a positive id are skipped. For a key already present, the
                // existing id is kept and the new one is dropped.
                if (creative.cpcIdeaId > 0)
                {
                    if (!_creativeMap.ContainsKey(BuildKey(creative.cpcGrpId, creative.title)))
                    {
                        _creativeMap.Add(BuildKey(creative.cpcGrpId, creative.title), creative.cpcIdeaId);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same rules as the service-type overload, but reads AdgroupId, Title and
        /// CreativeId from the shared entity.
        /// </summary>
        private void AdjustCreativeMap(SECreative[] creatives)
        {
            if (creatives == null) return;
            foreach (SECreative creative in creatives)
            {
                if (creative.CreativeId > 0)
                {
                    if (!_creativeMap.ContainsKey(BuildKey(creative.AdgroupId, creative.Title)))
                    {
                        _creativeMap.Add(BuildKey(creative.AdgroupId, creative.Title), creative.CreativeId);
                    }
                }
            }
        }

        private string BuildKey(long unitid, string creative)
        {
            // For example, unit 123 with title " Spring sale " gives the key "123_Spring sale".
            // Only outer whitespace is removed, so titles that differ in case or in inner spaces
            // give different keys.
            return unitid + "_" + creative.Trim();
        }
        #endregion
    }
}
