/*
 * Adapts the adgroup part of the Baidu SEM v3 client to IUnitService, converting between SEUnit
 * and AdgroupType in both directions. Each service call makes a fresh AdgroupServiceClient and
 * sends the shared credentials header. It logs status and quota at debug level on status 0 and at
 * error level otherwise. Add, update and delete turn response failures into OperFailure entries
 * whose position points back into the input array. _unitMap is keyed by plan id plus the
 * normalised unit name; GetUnitById, GetUnitByPlan and AddUnit fill it, and GetUnitIdByName reads
 * it. _planMap records plan ids seen by GetUnitByPlan. Both live as long as the instance, until
 * ClearCache or a property setter changes them.
 */
using System;
using System.Collections.Generic;
using SEAPICommons.common;
using Entity = SEAPICommons.common.Entity;



namespace SEAPICommons.API.baiduV3
{
    /// <summary>
    /// 百度API3.0接口
    /// </summary>
    public class BaiduV3UnitService : BaseService, IUnitService
    {
        /// <summary>
        /// Credentials for the adgroup service, built in the constructor and reused by every call.
        /// </summary>
        private com.baidu.api.sem.pro.v3.adgroupV3.AuthHeader header = null;
        /// <summary>
        /// Plan id mapped to itself, so it acts as a set of plan ids; only positive ids are added.
        /// </summary>
        private Dictionary<long, long> _planMap = new Dictionary<long, long>();
        /// <summary>
        /// Maps "planId_name" (name lowercased and trimmed) to a unit id; the first id stored for a
        /// key is kept.
        /// </summary>
        private Dictionary<string, long > _unitMap = new Dictionary<string, long>();
        private IAPIInfoService apiInfoService = null;

        public BaiduV3UnitService(SEAuthHeader seheader)
        {
            header = buildBaiduHeader(seheader);
            apiInfoService = new BaiduV3APIInfoService();
        }

        private com.baidu.api.sem.pro.v3.adgroupV3.AuthHeader buildBaiduHeader(SEAuthHeader seheader)
        {
            com.baidu.api.sem.pro.v3.adgroupV3.AuthHeader auth = new com.baidu.api.sem.pro.v3.adgroupV3.AuthHeader();
            auth.username = seheader.User;
            auth.password = seheader.Password;
            auth.token = seheader.Token;
            return auth;
        }

        /// <summary>
        /// The setter swaps in the caller's dictionary, so later cache updates write into that
        /// object. It must not be null, because ClearCache and the adjust methods use it directly.
        /// </summary>
        public Dictionary<long, long> PlanMap
        {
            set { _planMap = value; }
            get { return _planMap; }
        }

        public Dictionary<string, long > UnitMap
        {
            set { _unitMap = value; }
            get { return _unitMap; }
        }

        /// <summary>
        /// Empties the current dictionaries in place, including any that a caller supplied through
        /// the properties.
        /// </summary>
        public void ClearCache()
        {
            this._planMap.Clear();
            this._unitMap.Clear();
        }

        public SEUnit[] GetUnitById(long[] id)
        {
            log.Debug("Unit--GetUnitById--Start--" + DateTime.Now.ToString());
            com.baidu.api.sem.pro.v3.adgroupV3.AdgroupServiceClient client = new com.baidu.api.sem.pro.v3.adgroupV3.AdgroupServiceClient();
            com.baidu.api.sem.pro.v3.adgroupV3.AdgroupType[] units = null;
            // units may come back null; buildSEUnit then returns null and adjustUnitMap does
            // nothing.
            com.baidu.api.sem.pro.v3.adgroupV3.ResHeader response = client.getAdgroupByAdgroupId(header, id, out units);
            log.Debug("Unit--GetUnitById--End--" + DateTime.Now.ToString());
            string msg = "[Baidu.GetUnitById] - status=" + response.status + ", desc=" + response.desc + ", quota=" + response.quota + ", rquota=" + response.rquota;
            if (0 == response.status) log.Debug(msg);
            else log.Error(msg);
            // The result is mapped and cached whatever the status; a failed call is only told
            // apart in the log.
            var result = buildSEUnit(units);
            // Adds name-to-id entries for the returned units that have positive ids.
            adjustUnitMap(result);
            return result;
        }

        public SEUnit[] GetUnitByPlan(long planId)
        {
            log.Debug("Unit--GetUnitByPlan--Start--" + DateTime.Now.ToString());
            com.baidu.api.sem.pro.v3.adgroupV3.AdgroupServiceClient client = new com.baidu.api.sem.pro.v3.adgroupV3.AdgroupServiceClient();
            com.baidu.api.sem.pro.v3.adgroupV3.CampaignAdgroup[] campaignAdgroup = null;
            // Only one plan id is sent, so only index 0 of the returned array is read below.
            com.baidu.api.sem.pro.v3.adgroupV3.ResHeader response = client.getAdgroupByCampaignId(header, new long[] { planId }, out campaignAdgroup);
            log.Debug("Unit--GetUnitByPlan--End--" + DateTime.Now.ToString());
            string msg = "[Baidu.GetUnitByPlan] - planId=" + planId + ", status=" + response.status + ", desc=" + response.desc + ", quota=" + response.quota + ", rquota=" + response.rquota;
            if (0 == response.status) log.Debug(msg);
            else log.Error(msg);

            // The plan id is recorded before the result is checked, so this happens even when the
            // call fails; ids of 0 or less are skipped.
            adjustPlanMap(planId);

            if (campaignAdgroup != null)
            {
                // The units of the single requested plan are mapped and added to the name cache.
                var result = buildSEUnit(campaignAdgroup[0].adgroupTypes);
                adjustUnitMap(result);
                return result;

            }
            return null;
        }

        public long[] GetUnitIdByPlan(long planId)
        {
            log.Debug("Unit--GetUnitIdByPlan--Start--" + DateTime.Now.ToString());
            com.baidu.api.sem.pro.v3.adgroupV3.AdgroupServiceClient client = new com.baidu.api.sem.pro.v3.adgroupV3.AdgroupServiceClient();
            com.baidu.api.sem.pro.v3.adgroupV3.CampaignAdgroupId[] campaignAdgroupId = null;
            com.baidu.api.sem.pro.v3.adgroupV3.ResHeader response = client.getAdgroupIdByCampaignId(header, new long[] { planId }, out campaignAdgroupId);
            log.Debug("Unit--GetUnitIdByPlan--End--" + DateTime.Now.ToString());
            string result = "";
            // campaignAdgroupId is checked before indexing, so a call that returns no array
            // gives a null result.
            if (null != campaignAdgroupId && campaignAdgroupId.Length > 0 && null != campaignAdgroupId[0] && null != campaignAdgroupId[0].adgroupIds)
            {
                // Builds a comma list only for the log, e.g. ids 11 and 12 give "11, 12".
                for (int i = 0; i < campaignAdgroupId[0].adgroupIds.Length; i++)
                {
                    if (!string.IsNullOrEmpty(result)) result += ", ";

                    result = result + campaignAdgroupId[0].adgroupIds[i];

                }
            }

            string msg = "[Baidu.GetUnitIdByPlan] - result={" + result + "}, planId=" + planId + ", status=" + response.status + ", desc=" + response.desc + ", quota=" + response.quota + ", rquota=" + response.rquota;
            if (0 == response.status) log.Debug(msg);
            else log.Error(msg);

            // Returns the service's own id array, which is null when the first entry has no
            // adgroupIds.
            return (null != campaignAdgroupId && campaignAdgroupId.Length > 0 && null != campaignAdgroupId[0]) ? campaignAdgroupId[0].adgroupIds : null;
        }

        /// <summary>
        /// Wraps one unit in a one-element array, so any failure position refers to index 0.
        /// </summary>
        public OperResult AddUnit(SEUnit unit)
        {
            SEUnit[] us = new SEUnit[] { unit };

            return AddUnit(us);
        }

        public OperResult AddUnit(SEUnit[] unit)
        {
            log.Debug("Unit--AddUnit--Start--" + DateTime.Now.ToString());
            OperResult result = new OperResult();
            com.baidu.api.sem.pro.v3.adgroupV3.AdgroupServiceClient client = new com.baidu.api.sem.pro.v3.adgroupV3.AdgroupServiceClient();
            string id = "";
            string fstring = "";
            long[] ids = new long[unit.Length];
            com.baidu.api.sem.pro.v3.adgroupV3.AdgroupType[] adgroupType = new com.baidu.api.sem.pro.v3.adgroupV3.AdgroupType[unit.Length];
            // Each SEUnit is converted on its own; a null entry turns into a null AdgroupType.
            for (int j = 0; j < adgroupType.Length; j++) { adgroupType[j] = buildUnitType(unit[j]); }
            // The array is passed by ref, so it comes back as the service's reply. The id list,
            // the cache update and result.Obj are all built from that reply rather than from the
            // request.
            com.baidu.api.sem.pro.v3.adgroupV3.ResHeader response = client.addAdgroup(header, ref adgroupType);
            log.Debug("Unit--AddUnit--End--" + DateTime.Now.ToString());
            if (null != adgroupType)
            {
                for (int i = 0; i < adgroupType.Length; i++)
                {
                    // Joins the returned ids for the log, e.g. "101, 102"; ids[i] gets the same
                    // values.
                    if (!string.IsNullOrEmpty(id)) id += ", ";
                    id = id + adgroupType[i].adgroupId;
                    ids[i] = adgroupType[i].adgroupId;
                }
            }
            
            if (response.failures != null && response.failures.Length > 0)
            {
                foreach (com.baidu.api.sem.pro.v3.adgroupV3.Failure failure in response.failures)
                {
                    if (!string.IsNullOrEmpty(fstring)) fstring += "|";
                    fstring = fstring + failure.message + "(" + failure.content + ")";
                    Entity.OperFailure of = new Entity.OperFailure();
                    of.FailureCode = failure.code;
                    of.FailureMessage = this.apiInfoService.GetErrorMessge(failure.code.ToString());
                    // Turns the service's position into an index into the caller's array; -1
                    // leaves FailureObj unset.
                    int index = this.apiInfoService.GetFailurePosition(failure.position);
                    if (index > -1)
                    {
                        of.FailureObj = unit[index];
                    }
                    result.FailureCollection.Add(of);
                }
            }
            // The message is built before the cache is updated and logged after it; the log level
            // depends only on status.
            string msg = "[Baidu.AddUnit] - result={" + id + "}, status=" + response.status + ", desc=" + response.desc + ", quota=" + response.quota + ", rquota=" + response.rquota + ", failures=" + fstring;

            //添加成功后将UnitMap同步处理一下
            adjustUnitMap(adgroupType);
            if (0 == response.status) log.Debug(msg);
            else log.Error(msg);
            // result.Obj holds the units as returned, while Message holds only the joined failure
            // text.
            SEUnit[] tUnits = buildSEUnit(adgroupType);
            result.Rquota = response.rquota;
            result.Code = (Entity.AGSTATUS)response.status;
            result.Obj = tUnits;
            result.Message = fstring;
            return result;
        }

        public OperResult UpdateUnit(SEUnit unit)
        {
            SEUnit[] tUnits = new SEUnit[] { unit };
            return UpdateUnit(tUnits);
        }

        public OperResult UpdateUnit(SEUnit[] unit)
        {
            log.Debug("Unit--UpdateUnit--Start--" + DateTime.Now.ToString());
            OperResult result = new OperResult();
            com.baidu.api.sem.pro.v3.adgroupV3.AdgroupServiceClient client = new com.baidu.api.sem.pro.v3.adgroupV3.AdgroupServiceClient();
            string fstring = "";
            com.baidu.api.sem.pro.v3.adgroupV3.AdgroupType[] adgroupType = new com.baidu.api.sem.pro.v3.adgroupV3.AdgroupType[unit.Length];
            for (int j = 0; j < adgroupType.Length; j++) { adgroupType[j] = buildUnitType(unit[j]); }
            // The by-ref array returned here becomes result.Obj. The name cache is not touched, so
            // a renamed unit keeps its old key, and GetUnitIdByName cannot find the new name.
            com.baidu.api.sem.pro.v3.adgroupV3.ResHeader response = client.updateAdgroup(header, ref adgroupType);
            log.Debug("Unit--UpdateUnit--End--" + DateTime.Now.ToString());
            if (response.failures != null && response.failures.Length > 0)
            {
                foreach (com.baidu.api.sem.pro.v3.adgroupV3.Failure failure in response.failures)
                {
                    if (!string.IsNullOrEmpty(fstring)) fstring += "|";
                    fstring = fstring + failure.message + "(" + failure.content + ")";
                    Entity.OperFailure of = new Entity.OperFailure();
                    of.FailureCode = failure.code;
                    of.FailureMessage = this.apiInfoService.GetErrorMessge(failure.code.ToString());
                    int index = this.apiInfoService.GetFailurePosition(failure.position);
                    if (index > -1)
                    {
                        of.FailureObj = unit[index];
                    }
                    result.FailureCollection.Add(of);

                }
            }
            // Update has no id list to report, so "---" fills the result slot of the log line.
            string msg = "[Baidu.UpdateUnit] - result={---}, status=" + response.status + ", desc=" + response.desc + ", quota=" + response.quota + ", rquota=" + response.rquota + ", failures=" + fstring;

            if (0 == response.status) log.Debug(msg);
            else log.Error(msg);
            SEUnit[] tUnits = buildSEUnit(adgroupType);
            result.Rquota = response.rquota;
            result.Code = (Entity.AGSTATUS)response.status;
            result.Svalue = string.Empty;
            result.Message = fstring;
            result.Obj = tUnits;
            return result;
        }

        public OperResult DeleteUnit(SEUnit[] unit)
        {
            log.Debug("Unit--DeleteUnit--Start--" + DateTime.Now.ToString());
            OperResult result = new OperResult();
            long[] ids = new long[unit.Length];
            for (int i = 0; i < unit.Length; i++)
            {
                // Only UnitId is sent for deletion; a null entry in unit throws here.
                ids[i] = unit[i].UnitId;
            }
            com.baidu.api.sem.pro.v3.adgroupV3.AdgroupServiceClient client = new com.baidu.api.sem.pro.v3.adgroupV3.AdgroupServiceClient();
            string rid = null;
            // rid is the string returned by the service; it goes into the log and into Svalue.
            com.baidu.api.sem.pro.v3.adgroupV3.ResHeader response = client.deleteAdgroup(header, ids, out rid);
            log.Debug("Unit--DeleteUnit--End--" + DateTime.Now.ToString());
            string fstring = "";
            if (response.failures != null && response.failures.Length > 0)
            {
                foreach (com.baidu.api.sem.pro.v3.adgroupV3.Failure failure in response.failures)
                {
                    if (!string.IsNullOrEmpty(fstring)) fstring += "|";
                    fstring = fstring + failure.message + "(" + failure.content + ")";
                    Entity.OperFailure of = new Entity.OperFailure();
                    of.FailureCode = failure.code;
                    of.FailureMessage = this.apiInfoService.GetErrorMessge(failure.code.ToString());
                    int index = this.apiInfoService.GetFailurePosition(failure.position);
                    if (index > -1)
                    {
                        // Points the failure at the caller's own SEUnit at the mapped index.
                        of.FailureObj = unit[index];
                    }
                    result.FailureCollection.Add(of);
                }
            }
            string msg = "[Baidu.DeleteUnit] - result={" + rid + "}, status=" + response.status + ", desc=" + response.desc + ", quota=" + response.quota + ", rquota=" + response.rquota + ", failures=" + fstring;

            if (0 == response.status) log.Debug(msg);
            else log.Error(msg);
            result.Rquota = response.rquota;
            result.Code = (Entity.AGSTATUS)response.status;
            result.Svalue = rid;
            result.Message = fstring;
            return result;
        }

        /// <summary>
        /// 根绝推广计划PlanId和推广组/广告组的名称获取推广组/广告组的Id
        /// </summary>
        public long GetUnitIdByName(long planId, string unitName)
        {
            // Reads the cache only and makes no service call. A unit that was never loaded through
            // GetUnitById, GetUnitByPlan or AddUnit gives 0, the same value as a miss.
            long uid = 0;

            // Normalises like the cache keys, so plan 5 with " Shoes" and with "shoes" both look
            // up "5_shoes"; a null name throws.
            string key = this.buildKey(planId, unitName);

            if (this._unitMap.ContainsKey(key))
            {
                this._unitMap.TryGetValue(key, out uid);
                return uid;
            }

            return 0;
        }

        private SEUnit[] buildSEUnit(com.baidu.api.sem.pro.v3.adgroupV3.AdgroupType[] unitType)
        {
            // A null input gives null, and null entries stay null at the same index.
            if (null == unitType) return null;
            SEUnit[] tUnit = new SEUnit[unitType.Length];
            for (int i = 0; i < unitType.Length; i++)
            {
                tUnit[i] = buildSEUnit(unitType[i]);
            }
            return tUnit;
        }

        private SEUnit buildSEUnit(com.baidu.api.sem.pro.v3.adgroupV3.AdgroupType unitType)
        {
            if (null == unitType) return null;
            SEUnit tUnit = new SEUnit();
            tUnit.UnitId = unitType.adgroupId;
            tUnit.UnitName = unitType.adgroupName;
            tUnit.PlanId = unitType.campaignId;
            // Translates the service's status value into the project's status type.
            tUnit.Status = apiInfoService.GetAGStatus(unitType.status);
            tUnit.Pause = unitType.pause;
            // maxPrice is narrowed to float for SEUnit.
            tUnit.MaxPrice = (float)unitType.maxPrice;
            tUnit.NegativeWords = unitType.negativeWords;
            tUnit.ExactNegativeWords = unitType.exactNegativeWords;
            return tUnit;
        }

        private com.baidu.api.sem.pro.v3.adgroupV3.AdgroupType buildUnitType(SEUnit unit)
        {
            if (null == unit) return null;
            string[] negWords = unit.NegativeWords;
            string[] exactNegWords = unit.ExactNegativeWords;


            com.baidu.api.sem.pro.v3.adgroupV3.AdgroupType ugType = new com.baidu.api.sem.pro.v3.adgroupV3.AdgroupType();
            ugType.adgroupId = unit.UnitId;
            // The adgroup id and campaign id are always marked as specified, so a 0 id is still
            // sent, e.g. on add.
            ugType.adgroupIdSpecified = true;
            ugType.adgroupName = unit.UnitName;
            ugType.campaignId = unit.PlanId;
            ugType.campaignIdSpecified = true;
            ugType.pause = unit.Pause;
            // Pause is only sent when PauseStatus is 1; otherwise the value is left out of the
            // request.
            ugType.pauseSpecified = unit.PauseStatus == 1;
            ugType.maxPrice = unit.MaxPrice;
            // A price of 0 or less is left out of the request.
            ugType.maxPriceSpecified = unit.MaxPrice > 0;

            // An empty, non-null list is sent as the one-element array {"$"}, while null is passed
            // on as null, so the two cases reach the service differently.
            if (negWords != null && negWords.Length == 0)
                ugType.negativeWords = new string[] { "$" };
            else
                ugType.negativeWords = negWords;


            if (exactNegWords != null && exactNegWords.Length == 0)
                ugType.exactNegativeWords = new string[] { "$" };
            else
                ugType.exactNegativeWords = exactNegWords;

            return ugType;
        }

        /// <summary>
        /// 生成一个Key
        /// </summary>
        private string buildKey(long planid, string unitname)
        {
            // E.g. plan 42 with name " Brand A " gives "42_brand a"; ToLower uses the current
            // culture.
            return planid + "_" + unitname.ToLower().Trim();
        }

        /// <summary>
        /// 将PlanID插入PlanMap
        /// </summary>
        private void adjustPlanMap(long planId)
        {
            // Adds only positive plan ids that are not yet present, so repeated calls never throw
            // on a duplicate key.
            if ((!this._planMap.ContainsKey(planId)) && planId > 0)
            {
                this._planMap.Add(planId, planId);
            }
        }

        private void adjustUnitMap(SEUnit[] uns)
        {
            if (null == uns) return;
            foreach (SEUnit un in uns)
            {
                // The key is built from PlanId and UnitName. The first positive id for a key wins,
                // and later units with the same plan and normalised name are ignored.
                if ((!this._unitMap.ContainsKey(this.buildKey(un.PlanId, un.UnitName))) && un.UnitId > 0)
                {
                    this._unitMap.Add(this.buildKey(un.PlanId, un.UnitName), un.UnitId);
                }
            }
        }

        /// <summary>
        /// Same rule for raw AdgroupType items, used by AddUnit on the array returned by the
        /// service.
        /// </summary>
        private void adjustUnitMap(com.baidu.api.sem.pro.v3.adgroupV3.AdgroupType[] uns)
        {
            if (null == uns) return;
            foreach (com.baidu.api.sem.pro.v3.adgroupV3.AdgroupType un in uns)
            {
                if ((!this._unitMap.ContainsKey(this.buildKey(un.campaignId, un.adgroupName))) && un.adgroupId > 0)
                {
                    this._unitMap.Add(this.buildKey(un.campaignId, un.adgroupName), un.adgroupId);
                }
            }
        }
    }
}
