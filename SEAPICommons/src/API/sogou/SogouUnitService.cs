/*
 * Wraps the Sogou group web service (CpcGrpService) so callers can fetch, add, update and delete
 * groups as SEUnit objects, and keeps two in-memory caches about them. Each public call builds a
 * fresh CpcGrpService proxy, attaches the AuthHeader made once in the constructor, makes one
 * remote call, then reads ResHeaderValue. It logs at Debug when the status is 0 and at Error
 * otherwise. Remote failures become OperFailure entries on an OperResult, with the failing input
 * unit attached when the failure's position resolves to an index. Results pass through the
 * BuildSEUnit and BuildCpcUnit converters. Fetches and adds record plan-and-name to group-id pairs
 * in _unitMap, which GetUnitIdByName reads back without a remote call.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using SogouCpcGrpServiceClient;

namespace SEAPICommons.API.sogou
{
    /// <summary>
    /// All calls on one instance share the same credentials and the same _planMap and _unitMap, so
    /// lookups by name only see groups this instance has fetched or added since the last
    /// ClearCache.
    /// </summary>
    public class SogouUnitService : BaseService, IUnitService
    {

        /// <summary>
        /// Credentials copied from the SEAuthHeader at construction; attached to every
        /// CpcGrpService proxy this class creates.
        /// </summary>
        private SogouCpcGrpServiceClient.AuthHeader header = null;
        /// <summary>
        /// Plan ids seen by GetUnitByPlan, each stored as both key and value, so the dictionary
        /// acts as a set of positive plan ids.
        /// </summary>
        private Dictionary<long, long> _planMap = new Dictionary<long, long>();
        /// <summary>
        /// Maps BuildKey(planId, unit name) to group id, e.g. "42_Shoes" to 9001. Fetches and adds
        /// fill it, GetUnitIdByName reads it, and an existing key is never overwritten.
        /// </summary>
        private Dictionary<string, long> _unitMap = new Dictionary<string, long>();
        /// <summary>
        /// Turns the service's status codes, error codes and failure positions into this library's
        /// values.
        /// </summary>
        IAPIInfoService apiInfoService = null;

        public SogouUnitService(SEAuthHeader seheader)
        {
            // The header is built once here, so later calls use the credentials as they were at
            // construction.
            header = buildSogouHeader(seheader);
            apiInfoService = new SogouAPIInfoService();
        }

        private SogouCpcGrpServiceClient.AuthHeader buildSogouHeader(SEAuthHeader seheader)
        {
            // Copies user, password, token and the agent credentials field for field into the
            // client's header type.
            SogouCpcGrpServiceClient.AuthHeader Header = new SogouCpcGrpServiceClient.AuthHeader();
            Header.username = seheader.User;
            Header.password = seheader.Password;
            Header.token = seheader.Token;
            Header.agentusername = seheader.AgentUserName;
            Header.agentpassword = seheader.AgentPassword;
            return Header;
        }

        /// <summary>
        /// ClearCache and GetUnitIdByName use the fields directly, so replacing a dictionary
        /// through these setters changes what they clear and read.
        /// </summary>
        public Dictionary<long, long> PlanMap
        {
            get { return _planMap; }
            set { _planMap = value; }
        }

        public Dictionary<string, long> UnitMap
        {
            get { return _unitMap; }
            set { _unitMap = value; }
        }

        #region public function
        /// <summary>
        /// 清除本地缓存
        /// </summary>
        public void ClearCache()
        {
            // After this, GetUnitIdByName returns 0 for every name until a fetch or add refills
            // _unitMap.
            _planMap.Clear();
            _unitMap.Clear();
        }

        /// <summary>
        /// 获取资源组对象集合
        /// </summary>
        /// <param name="id">资源组ID</param>
        /// <returns>资源组对象集合</returns>
        public SEUnit[] GetUnitById(long[] id)
        {
            // The Start and End debug lines bracket only the remote call, so their timestamps show
            // its latency.
            log.Debug("Unit--GetUnitById--Start--" + DateTime.Now.ToString());
            SogouCpcGrpServiceClient.CpcGrpService unitService = new SogouCpcGrpServiceClient.CpcGrpService();
            unitService.AuthHeaderValue = header;
            // The groups come back as the return value, while status, description and quota are
            // read afterwards from ResHeaderValue.
            SogouCpcGrpServiceClient.CpcGrpType[] cpcUnits = unitService.getCpcGrpByCpcGrpId(id);
            SogouCpcGrpServiceClient.ResHeader resh = unitService.ResHeaderValue;
            log.Debug("Unit--GetUnitById--End--" + DateTime.Now.ToString());
            string strLog = "[Sogou.GetUnitById] - status=" + resh.status + ", desc=" + resh.desc + ", quota=" + resh.quota + ", rquota=" + resh.rquota;
            // Status 0 is logged at Debug and any other status at Error, but the groups are
            // converted and returned in both cases.
            if (0 == resh.status)
            {
                log.Debug(strLog);
            }
            else
            {
                log.Error(strLog);
            }

            SEUnit[] sgunit = BuildSEUnit(cpcUnits);
            // Records each returned group's plan-and-name key, so GetUnitIdByName can later
            // resolve it without another remote call.
            AdjustUnitMap(sgunit);
            return sgunit;
        }

        /// <summary>
        /// 获取资源组对象集合
        /// </summary>
        /// <param name="planId">推广计划</param>
        /// <returns>资源组对象集合</returns>
        public SEUnit[] GetUnitByPlan(long planId)
        {
            // Wraps the single plan id in an array and delegates to the private batch overload.
            long[] ids = { planId };
            return GetUnitByPlan(ids);
        }

        /// <summary>
        /// 获取资源组对象集合
        /// </summary>
        /// <param name="planId">推广计划集合</param>
        /// <returns>资源组对象集合</returns>
        private SEUnit[] GetUnitByPlan(long[] planId)
        {
            log.Debug("Unit--GetUnitByPlan--Start--" + DateTime.Now.ToString());
            String msgError = "";
            SogouCpcGrpServiceClient.CpcGrpService cpcService = new SogouCpcGrpServiceClient.CpcGrpService();
            cpcService.AuthHeaderValue = header;
            // The service answers with one CpcPlanGrp per plan, each holding that plan's groups in
            // cpcGrpTypes.
            CpcPlanGrp[] cpcPlanGrps = cpcService.getCpcGrpByCpcPlanId(planId);
            log.Debug("Unit--GetUnitByPlan--End--" + DateTime.Now.ToString());

            // result and planIds are built only for the log line below.
            String result = "";
            String planIds = "";
            if (null != planId)
            {
                foreach (long l in planId)
                {
                    planIds += l;
                }
            }
            if (cpcPlanGrps != null && cpcPlanGrps.Length > 0)
            {
                for (int i = 0; i < cpcPlanGrps.Length; i++)
                {
                    // A comma separates each plan's block of group ids in the log text.
                    if (!string.IsNullOrEmpty(result)) result += ", ";
                    SogouCpcGrpServiceClient.CpcGrpType[] cpcUnits = cpcPlanGrps[i].cpcGrpTypes;
                    foreach (SogouCpcGrpServiceClient.CpcGrpType cpcUnit in cpcUnits)
                    {
                        result += cpcUnit.cpcGrpId;
                    }
                }
            }
            SogouCpcGrpServiceClient.ResHeader resh = cpcService.ResHeaderValue;
            if (resh.failures != null && resh.failures.Length > 0)
            {
                foreach (SogouCpcGrpServiceClient.Failure fail in resh.failures)
                {
                    if (!string.IsNullOrEmpty(msgError)) msgError += "|";
                    // msgError joins failures as message(content) separated by "|", e.g.
                    // "A(x)|B(y)".
                    msgError = msgError + fail.message + "(" + fail.content + ")";
                    OperFailure failure = new OperFailure();
                    failure.FailureCode = fail.code;
                    failure.FailureMessage = apiInfoService.GetErrorMessge(fail.code.ToString());
                }
            }
            String strLog = "[Sogou.GetUnitIdByPlan] - result={" + result + "}, planId=" + planIds + ", status=" + resh.status + ", desc=" + resh.desc + ", quota=" + resh.quota + ", rquota=" + resh.rquota;
            if (0 == resh.status)
            {
                log.Debug(strLog);
            }
            else
            {
                log.Error(strLog);
            }
            // Each requested plan id is remembered in _planMap; AdjustPlanMap skips ids that are 0
            // or below or already present.
            foreach (long pId in planId)
            {
                AdjustPlanMap((int)pId);
            }

            // Groups from all plans are flattened into one array in plan order before conversion,
            // so SEUnit.PlanId is what tells which plan each unit came from.
            SEUnit[] sgunit = BuildSEUnit(BuildCpcGrpType(cpcPlanGrps));
            if (sgunit != null)
            {
                AdjustUnitMap(sgunit);
            }
            return sgunit;
        }

        /// <summary>
        /// 获取AdGroupId
        /// </summary>
        private long[] GetUnitIdByPlan(long[] planId)
        {
            log.Debug("Unit--GetUnitIdByPlan--Start--" + DateTime.Now.ToString());
            String result = "";
            String planIds = "";
            SogouCpcGrpServiceClient.CpcGrpService cpcService = new SogouCpcGrpServiceClient.CpcGrpService();
            cpcService.AuthHeaderValue = header;
            // Only group ids come back per plan, with no names, so this overload updates neither
            // cache.
            CpcPlanGrpId[] cpcPlanGrps = cpcService.getCpcGrpIdByCpcPlanId(planId);
            log.Debug("Unit--GetUnitIdByPlan--End--" + DateTime.Now.ToString());
            SogouCpcGrpServiceClient.ResHeader resh = cpcService.ResHeaderValue;
            if (null != planId)
            {
                foreach (long l in planId)
                {
                    planIds += l;
                }
            }
            if (cpcPlanGrps != null && cpcPlanGrps.Length > 0)
            {
                for (int i = 0; i < cpcPlanGrps.Length; i++)
                {
                    if (!string.IsNullOrEmpty(result)) result += ", ";
                    foreach (long cpcUnitId in cpcPlanGrps[i].cpcGrpIds)
                    {
                        result += cpcUnitId;
                    }
                }
            }

            String strLog = "[Sogou.GetUnitIdByPlan] - result={" + result + "}, planId=" + planIds + ", status=" + resh.status + ", desc=" + resh.desc + ", quota=" + resh.quota + ", rquota=" + resh.rquota;
            if (0 == resh.status)
            {
                log.Debug(strLog);
            }
            else
            {
                log.Error(strLog);
            }
            // Flattens the per-plan id lists in order, e.g. plans holding [1,2] and [3] give
            // [1,2,3]; a null answer gives null.
            return BuildCpcGrpIds(cpcPlanGrps);
        }

        /// <summary>
        /// 根据planId返回unitId的集合
        /// </summary>
        public long[] GetUnitIdByPlan(long planId)
        {
            // Wraps the single plan id and delegates to the private batch overload.
            long[] ids = { planId };
            return GetUnitIdByPlan(ids);
        }

        /// <summary>
        /// 添加资源组
        /// </summary>
        /// <param name="unit">资源组对象集合</param>
        /// <returns>操作结果</returns>
        public OperResult AddUnit(SEUnit unit)
        {
            // Wraps the single unit and delegates to the batch overload, so both return the same
            // OperResult shape.
            SEUnit[] ids ={ unit };
            return AddUnit(ids);
        }
        /// <summary>
        /// 添加资源组
        /// </summary>
        /// <param name="unit">资源组对象集合</param>
        /// <returns>操作结果</returns>
        public OperResult AddUnit(SEUnit[] unit)
        {
            log.Debug("Unit--AddUnit--Start--" + DateTime.Now.ToString());
            OperResult opResult = new OperResult();
            String result = "";
            String msgError = "";

            SogouCpcGrpServiceClient.CpcGrpService cpcService = new SogouCpcGrpServiceClient.CpcGrpService();
            cpcService.AuthHeaderValue = header;
            // Converted groups keep the caller's order, so service failure positions can index
            // back into unit.
            SogouCpcGrpServiceClient.CpcGrpType[] cpcUnits = BuildCpcUnits(unit);
            // addCpcGrp takes the array by ref and replaces it with the service's returned groups,
            // which is where newly assigned cpcGrpId values come from.
            cpcService.addCpcGrp(ref cpcUnits);
            SogouCpcGrpServiceClient.ResHeader resh = cpcService.ResHeaderValue;
            log.Debug("Unit--AddUnit--End--" + DateTime.Now.ToString());
            if (null != cpcUnits)
            {
                for (int i = 0; i < cpcUnits.Length; i++)
                {
                    if (!string.IsNullOrEmpty(result)) result += ", ";
                    result += cpcUnits[i].cpcGrpId;
                }
            }
            if (resh.failures != null && resh.failures.Length > 0)
            {
                foreach (SogouCpcGrpServiceClient.Failure fail in resh.failures)
                {
                    if (!string.IsNullOrEmpty(msgError)) msgError += "|";
                    msgError = msgError + fail.message + "(" + fail.content + ")";
                    OperFailure failure = new OperFailure();
                    failure.FailureCode = fail.code;
                    failure.FailureMessage = apiInfoService.GetErrorMessge(fail.code.ToString());
                    // GetFailurePosition turns the failure's position into an index into the input
                    // array; -1 leaves FailureObj unset.
                    int _pos = apiInfoService.GetFailurePosition(fail.position);
                    if (_pos > -1)
                    {
                        failure.FailureObj = unit[_pos];
                    }
                    opResult.FailureCollection.Add(failure);
                }
            }

            String strLog = "[Sogou.AddUnit] - result={" + result + "}, status=" + resh.status + ", desc=" + resh.desc + ", quota=" + resh.quota + ", rquota=" + resh.rquota + ", failures=" + msgError;
            // Caches the returned groups by plan and name; entries whose id is 0 or below are
            // skipped.
            AdjustUnitMap(cpcUnits);
            if (0 == resh.status)
            {
                log.Debug(strLog);
            }
            else
            {
                log.Error(strLog);
            }
            opResult.Rquota = resh.rquota;
            // The raw status is cast straight to AGSTATUS, so the enum's numeric values must match
            // the service's status codes.
            opResult.Code = (AGSTATUS)resh.status;
            // Obj carries the returned groups as SEUnits, including the ids the service assigned.
            opResult.Obj = BuildSEUnit(cpcUnits);
            opResult.Message = msgError;
            return opResult;
        }

        /// <summary>
        /// 修改资源组
        /// </summary>
        /// <param name="unit">资源组对象集合</param>
        /// <returns>操作结果</returns>
        public OperResult UpdateUnit(SEUnit unit)
        {
            SEUnit[] ids ={ unit };
            return UpdateUnit(ids);
        }
        /// <summary>
        /// 修改资源组
        /// </summary>
        /// <param name="unit">资源组对象集合</param>
        /// <returns>操作结果</returns>
        public OperResult UpdateUnit(SEUnit[] unit)
        {
            log.Debug("Unit--UpdateUnit--Start--" + DateTime.Now.ToString());
            OperResult opResult = new OperResult();
            String msgError = "";
            SogouCpcGrpServiceClient.CpcGrpService cpcService = new SogouCpcGrpServiceClient.CpcGrpService();
            cpcService.AuthHeaderValue = header;
            SogouCpcGrpServiceClient.CpcGrpType[] cpcUnits = BuildCpcUnits(unit);

            // updateCpcGrp also works by ref; the array it leaves behind becomes opResult.Obj.
            cpcService.updateCpcGrp(ref cpcUnits);
            SogouCpcGrpServiceClient.ResHeader resh = cpcService.ResHeaderValue;
            log.Debug("Unit--UpdateUnit--End--" + DateTime.Now.ToString());
            if (resh.failures != null && resh.failures.Length > 0)
            {
                foreach (SogouCpcGrpServiceClient.Failure fail in resh.failures)
                {
                    if (!string.IsNullOrEmpty(msgError)) msgError += "|";
                    msgError = msgError + fail.message + "(" + fail.content + ")";
                    OperFailure failure = new OperFailure();
                    failure.FailureCode = fail.code;
                    failure.FailureMessage = apiInfoService.GetErrorMessge(fail.code.ToString());
                    int _pos = apiInfoService.GetFailurePosition(fail.position);
                    if (_pos > -1)
                    {
                        failure.FailureObj = unit[_pos];
                    }
                    opResult.FailureCollection.Add(failure);
                }
            }

            // Updated groups are not listed in the log, so the result field is a fixed
            // placeholder.
            String strLog = "[Sogou.UpdateUnit] - result={---}, status=" + resh.status + ", desc=" + resh.desc + ", quota=" + resh.quota + ", rquota=" + resh.rquota + ", failures=" + msgError;
            if (0 == resh.status)
            {
                log.Debug(strLog);
            }
            else
            {
                log.Error(strLog);
            }
            opResult.Code = (AGSTATUS)resh.status;
            // Svalue is empty for updates; DeleteUnit is where it carries the service's returned
            // string.
            opResult.Svalue = String.Empty;
            opResult.Message = msgError;
            opResult.Rquota = resh.rquota;
            opResult.Obj = BuildSEUnit(cpcUnits);
            return opResult;
        }

        /// <summary>
        /// 删除资源组
        /// </summary>
        /// <param name="unit">资源组ID的集合</param>
        /// <returns>操作结果</returns>
        public OperResult DeleteUnit(SEUnit[] unit)
        {
            log.Debug("Unit--DeleteUnit--Start--" + DateTime.Now.ToString());
            OperResult opResult = new OperResult();
            // Only UnitId is sent, and index i of unitIds matches index i of unit, so failure
            // positions map back to the same SEUnit.
            long[] unitIds = new long[unit.Length];
            for (int i = 0; i < unit.Length; i++)
            {
                unitIds[i] = unit[i].UnitId;
            }
            String msgError = "";
            SogouCpcGrpServiceClient.CpcGrpService cpcService = new SogouCpcGrpServiceClient.CpcGrpService();
            cpcService.AuthHeaderValue = header;
            // The string returned by deleteCpcGrp is logged and passed back to the caller in
            // Svalue.
            String result = cpcService.deleteCpcGrp(unitIds);
            SogouCpcGrpServiceClient.ResHeader resh = cpcService.ResHeaderValue;
            log.Debug("Unit--DeleteUnit--End--" + DateTime.Now.ToString());
            if (resh.failures != null && resh.failures.Length > 0)
            {
                foreach (SogouCpcGrpServiceClient.Failure fail in resh.failures)
                {
                    if (!string.IsNullOrEmpty(msgError)) msgError += "|";
                    msgError = msgError + fail.message + "(" + fail.content + ")";
                    OperFailure failure = new OperFailure();
                    failure.FailureCode = fail.code;
                    failure.FailureMessage = apiInfoService.GetErrorMessge(fail.code.ToString());
                    int _pos = apiInfoService.GetFailurePosition(fail.position);
                    if (_pos > -1)
                    {
                        failure.FailureObj = unit[_pos];
                    }
                    opResult.FailureCollection.Add(failure);
                }
            }
            String strLog = "[Sogou.DeleteUnit] - result={" + result + "}, status=" + resh.status + ", desc=" + resh.desc + ", quota=" + resh.quota + ", rquota=" + resh.rquota + ", failures=" + msgError;
            if (0 == resh.status)
            {
                log.Debug(strLog);
            }
            else
            {
                log.Error(strLog);
            }
            // Deleted groups are not removed from _unitMap here; ClearCache is what drops them.
            opResult.Rquota = resh.rquota;
            opResult.Code = (AGSTATUS)resh.status;
            opResult.Svalue = result;
            opResult.Message = msgError;
            return opResult;
        }

        /// <summary>
        /// 获取资源组Id
        /// </summary>
        /// <param name="planId">推广计划Id</param>
        /// <param name="unitName">资源组名称</param>
        /// <returns>资源组Id</returns>
        public long GetUnitIdByName(long planId, string unitName)
        {
            // Reads only the local cache, with no remote call. It returns 0 when the key is
            // absent, e.g. for a name never fetched or added under that plan. BuildKey trims the
            // name, so " Shoes" and "Shoes" find the same entry.
            long unitId = 0;
            string key = BuildKey(planId, unitName);
            if (_unitMap.ContainsKey(key))
            {
                _unitMap.TryGetValue(key, out unitId);
                return unitId;
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// BuildSEUnit
        /// </summary>
        private SEUnit BuildSEUnit(SogouCpcGrpServiceClient.CpcGrpType cpcUnit)
        {
            // A null group maps to null, and the array overload keeps that null in place.
            if (null == cpcUnit) return null;

            SEUnit seUnit = new SEUnit();
            seUnit.UnitId = cpcUnit.cpcGrpId;
            seUnit.UnitName = cpcUnit.cpcGrpName;
            seUnit.PlanId = cpcUnit.cpcPlanId;
            // Status is translated through apiInfoService.GetAGStatus, while the other fields are
            // copied as they are.
            seUnit.Status = apiInfoService.GetAGStatus(cpcUnit.status);
            seUnit.Pause = cpcUnit.pause;
            seUnit.MaxPrice = cpcUnit.maxPrice;
            seUnit.NegativeWords = cpcUnit.negativeWords;
            seUnit.ExactNegativeWords = cpcUnit.exactNegativeWords;
            return seUnit;
        }

        /// <summary>
        /// BuildSEUnit
        /// </summary>
        private SEUnit[] BuildSEUnit(SogouCpcGrpServiceClient.CpcGrpType[] cpcUnits)
        {
            // Keeps length and order, so index i of the result matches index i of the input.
            if (null == cpcUnits) return null;
            SEUnit[] seUnits = new SEUnit[cpcUnits.Length];
            for (int i = 0; i < cpcUnits.Length; i++)
            {
                seUnits[i] = BuildSEUnit(cpcUnits[i]);
            }
            return seUnits;
        }

        /// <summary>
        /// BuildCpcGrpType
        /// </summary>
        private SogouCpcGrpServiceClient.CpcGrpType[] BuildCpcGrpType(SogouCpcGrpServiceClient.CpcPlanGrp[] cpcPlanUnits)
        {
            // Concatenates every plan's cpcGrpTypes in plan order into one array; a null input
            // gives null.
            if (null == cpcPlanUnits) return null;
            List<SogouCpcGrpServiceClient.CpcGrpType> archiveUnits = new List<SogouCpcGrpServiceClient.CpcGrpType>();
            foreach (SogouCpcGrpServiceClient.CpcPlanGrp cpcPlanUnit in cpcPlanUnits)
            {
                archiveUnits.AddRange(cpcPlanUnit.cpcGrpTypes);
            }
            return archiveUnits.ToArray();
        }

        /// <summary>
        /// BuildCpcGrpIds
        /// </summary>
        private long[] BuildCpcGrpIds(SogouCpcGrpServiceClient.CpcPlanGrpId[] cpcPlanUnits)
        {
            if (null == cpcPlanUnits) return null;
            List<long> archiveUnits = new List<long>();
            foreach (SogouCpcGrpServiceClient.CpcPlanGrpId cpcPlanUnit in cpcPlanUnits)
            {
                archiveUnits.AddRange(cpcPlanUnit.cpcGrpIds);
            }
            return archiveUnits.ToArray();
        }

        /// <summary>
        /// BuildCpcUnit
        /// </summary>
        private SogouCpcGrpServiceClient.CpcGrpType BuildCpcUnit(SEUnit seUnit)
        {
            // The Specified flags decide whether the client serializer sends each optional value.
            // Group id, plan id and pause are always sent.
            if (null == seUnit) return null;
            SogouCpcGrpServiceClient.CpcGrpType cpcUnit = new SogouCpcGrpServiceClient.CpcGrpType();
            cpcUnit.cpcGrpName = seUnit.UnitName;
            cpcUnit.cpcGrpId = seUnit.UnitId;
            cpcUnit.cpcGrpIdSpecified = true;
            cpcUnit.cpcPlanId = seUnit.PlanId;
            cpcUnit.cpcPlanIdSpecified = true;
            cpcUnit.maxPrice = seUnit.MaxPrice;
            // maxPrice is sent only when it is above 0, so a price of 0 leaves the price out of
            // the request.
            cpcUnit.maxPriceSpecified = seUnit.MaxPrice > 0 ? true : false;
            cpcUnit.pause = seUnit.Pause;
            cpcUnit.pauseSpecified = true;
            cpcUnit.negativeWords = seUnit.NegativeWords;
            cpcUnit.exactNegativeWords = seUnit.ExactNegativeWords;
            return cpcUnit;
        }

        /// <summary>
        /// BuildCpcUnits
        /// </summary>
        private SogouCpcGrpServiceClient.CpcGrpType[] BuildCpcUnits(SEUnit[] seUnit)
        {
            // Keeps the input order so service failure positions index back into the caller's
            // array; a null entry becomes a null group.
            if (null == seUnit) return null;
            List<SogouCpcGrpServiceClient.CpcGrpType> cpcUnits = new List<SogouCpcGrpServiceClient.CpcGrpType>();
            foreach (SEUnit unit in seUnit)
            {
                cpcUnits.Add(BuildCpcUnit(unit));
            }
            return cpcUnits.ToArray();
        }

        private string BuildKey(long planid, string unitname)
        {
            // Builds the key from plan id, an underscore and the trimmed name: plan 42 with "
            // Shoes " gives "42_Shoes". unitname must not be null, since Trim is called on it.
            return planid + "_" + unitname.Trim();
        }

        private void AdjustPlanMap(long planId)
        {
            // Plan ids of 0 or below are ignored, and a repeated id is added only once.
            if (!_planMap.ContainsKey(planId) && planId > 0)
            {
                _planMap.Add(planId, planId);
            }
        }

        private void AdjustUnitMap(SEUnit[] uns)
        {
            if (null == uns) return;
            foreach(SEUnit u in uns)
            {
                // The first id stored for a key wins: later units with the same plan and name do
                // not replace it, and ids of 0 or below are ignored.
                if (!_unitMap.ContainsKey(BuildKey(u.PlanId, u.UnitName)) && u.UnitId > 0)
                {
                    _unitMap.Add(BuildKey(u.PlanId, u.UnitName), u.UnitId);
                }
            }
        }
        private void AdjustUnitMap(SogouCpcGrpServiceClient.CpcGrpType[] uns)
        {
            if (null == uns) return;
            foreach (SogouCpcGrpServiceClient.CpcGrpType u in uns)
            {
                // Applies the same rule to the client's group type; AddUnit passes the array the
                // service returned here before converting it.
                if (!_unitMap.ContainsKey(BuildKey(u.cpcPlanId, u.cpcGrpName)) && u.cpcGrpId > 0)
                {
                    _unitMap.Add(BuildKey(u.cpcPlanId, u.cpcGrpName), u.cpcGrpId);
                }
            }
        }
    }
}
