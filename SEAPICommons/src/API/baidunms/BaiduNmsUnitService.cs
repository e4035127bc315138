/*
 * Manages ad units as groups on a remote group service. Each method that calls the service creates
 * a new GroupServiceClient, passes the AuthHeader built once in the constructor, and converts
 * between SEUnit and GroupType. It logs the response header at debug level when status is 0 and at
 * error level otherwise. Fetch and add calls feed two in-memory caches: a set of fetched plan ids,
 * and a map from plan id plus lower-cased unit name to unit id. GetUnitIdByName reads that map
 * without calling the service. The adjust helpers only add entries, and ClearCache empties both
 * caches.
 */
namespace SEAPICommons.API.baidunms{
	using SEAPICommons.common;
	using SEAPICommons.common.Entity;
	using log4net;
	using System;
	using System.Collections.Generic;
	using System.Threading;

	using NMSAPIV2.GroupService;

	public class BaiduNmsUnitService : BaseService, IUnitService{
		/// <summary>
		/// Built once from the SE credentials and reused unchanged for every request this instance
		/// makes.
		/// </summary>
		private AuthHeader header = null;
		/// <summary>
		/// Turns failure codes into messages and failure positions into input indexes for AddUnit
		/// and UpdateUnit.
		/// </summary>
		private IAPIInfoService apiInfoService = null;

		/// <summary>
		/// Plan ids that GetUnitByPlan was called with, each mapped to itself so the dictionary
		/// works as a set; ids of 0 or less are not recorded.
		/// </summary>
		private Dictionary<long, long> _planMap = new Dictionary<long, long>();
		/// <summary>
		/// Maps a buildKey string (plan id, underscore, lower-cased trimmed name) to a unit id; the
		/// first id stored for a key is kept.
		/// </summary>
		private Dictionary<string, long> _unitMap = new Dictionary<string, long>();

		public BaiduNmsUnitService(SEAuthHeader seheader){
			header = BuildNMSHeader(seheader);
			apiInfoService = new BaiduNmsAPIInfoService();
		}

		#region Private
		/// <summary>
		/// Copies user, password and token into the service header, the only SE header values this
		/// method passes on.
		/// </summary>
		private AuthHeader BuildNMSHeader(SEAuthHeader seheader){
			AuthHeader header = new AuthHeader();
			header.username = seheader.User;
			header.password = seheader.Password;
			header.token = seheader.Token;
			return header;
		}
		#endregion

		#region Public
		/// <summary>
		/// The setter swaps in the caller's dictionary, which the cache helpers and ClearCache then
		/// work on directly, so one dictionary can be shared between instances.
		/// </summary>
		public Dictionary<long, long> PlanMap{
            get { return _planMap; }
            set { _planMap = value; }
        }
        public Dictionary<string, long> UnitMap{
            get { return _unitMap; }
            set { _unitMap = value; }
        }
        /// <summary>
        /// Empties whichever dictionaries are current, including ones assigned through the setters;
        /// afterwards GetUnitIdByName returns 0 until units are fetched or added again.
        /// </summary>
        public void ClearCache(){
            _planMap.Clear();
            _unitMap.Clear();
        }

		public SEUnit[] GetUnitById(long[] ids){
			GroupServiceClient nmsclient = new GroupServiceClient();
            GroupType[] groupType = null;
            // groupType is filled through ref. There is one attempt only, and unlike
            // GetUnitByPlan, exceptions from the client call reach the caller.
            ResHeader resHeader = nmsclient.getGroupByGroupId(header, ids, ref groupType);

			string info = "[Baidunms.GetUnitById] - status="
				+ resHeader.status + ", desc=" + resHeader.desc
				+ ", quota=" + resHeader.quota + ", rquota=" + resHeader.rquota;
            if (0 == resHeader.status){
                log.Debug(info);
            }
            else{
                log.Error(info);
            }
            // A non-zero status is only logged and conversion still runs; a null groupType gives a
            // null result and leaves the cache untouched.
            SEUnit[] seunit = this.getSEUnit(groupType);
            this.adjustUnitMap(seunit);
            return seunit;
		}
        public SEUnit[] GetUnitByPlan(long planId){
			GroupServiceClient nmsclient = new GroupServiceClient();
            GroupType[] groupType = null;
            SEUnit[] seunit = null;
            try{
                ResHeader resHeader = nmsclient.getGroupByCampaignId(header, planId, ref groupType);
                int count = 0;
                // Retries every 5 seconds while status is non-zero. count reaches 31 on the 31st
                // retry and the loop stops, so there are at most 32 calls and 155 seconds of
                // sleep. The last status is then logged whatever it is.
                while (resHeader.status != 0){
                    Thread.Sleep(5000);
                    resHeader = nmsclient.getGroupByCampaignId(header, planId, ref groupType);
                    count++;
                    if (count > 30){
                        break;
                    }
                }
                
                string info = "[Baidunms.GetUnitByPlan] - planId=" + planId
                    + ", status=" + resHeader.status + ", desc=" + resHeader.desc
                    + ", quota=" + resHeader.quota + ", rquota=" + resHeader.rquota;
                if (0 == resHeader.status){
                    log.Debug(info);
                }
                else{
                    log.Error(info);
                }
                // The plan id is recorded even when the final status is non-zero.
                this.adjustPlanMap(planId);
                if (groupType != null){
                    seunit = this.getSEUnit(groupType);
                    this.adjustUnitMap(seunit);
                }
            }
            catch (Exception ex){
                log.Error("BaiduNmsUnitService--Exception:", ex);
            }
            return seunit;
		}
        public long[] GetUnitIdByPlan(long planId){
			GroupServiceClient nmsclient = new GroupServiceClient();
            long[] groupId = null;
            // Only ids are fetched and neither cache is updated. The ids are joined as "1, 2, 3"
            // just for the log line, and a null array is returned as is.
            ResHeader resHeader = nmsclient.getGroupIdByCampaignId(header, planId, ref groupId);
            string result = "";
            if (groupId != null){
                for (int i = 0; i < groupId.Length; i++){
                    if (result != "") result += ", ";
                    result += groupId[i];
                }
            }
            string info = "[Baidunms.GetUnitIdByPlan] - result={" + result + "}, planId=" + planId
                + ", status=" + resHeader.status + ", desc=" + resHeader.desc
                + ", quota=" + resHeader.quota + ", rquota=" + resHeader.rquota;
            if (0 == resHeader.status){
                log.Debug(info);
            }
            else{
                log.Error(info);
            }
            return groupId;
        }

        /// <summary>
        /// Wraps the single unit in a one-element array, so any failure position refers to index 0
        /// of that array.
        /// </summary>
        public OperResult AddUnit(SEUnit unit){
            SEUnit[] units = new SEUnit[1]; units[0] = unit;
            return AddUnit(units);
        }
        public OperResult AddUnit(SEUnit[] unit){
            OperResult opr = new OperResult();

			GroupServiceClient nmsclient = new GroupServiceClient();
            // groupType is passed by ref, so after the call it holds what the service sent back;
            // that returned array is what gets listed, cached and converted into Obj.
            GroupType[] groupType = this.getGroupType(unit);
            ResHeader resHeader = nmsclient.addGroup(header, ref groupType);
            string result = "";
            string failure = "";
            if (groupType != null){
                for (int i = 0; i < groupType.Length; i++){
                    if (result != "") result += ", ";
                    result += groupType[i].groupId;
                }
            }
            // Each failure becomes an OperFailure whose message comes from the code lookup, not
            // the service text. When GetFailurePosition yields an index above -1, the input unit
            // at that index is attached. Service texts are joined as message(content) with a bar,
            // e.g. two failures give "a(x)|b(y)".
            if (resHeader.failures != null && resHeader.failures.Length > 0){
                foreach (Failure fail in resHeader.failures){
                    if (failure != "") failure += "|";
                    failure += fail.message + "(" + fail.content + ")";

                    OperFailure temp = new OperFailure();
                    temp.FailureCode = fail.code;
                    temp.FailureMessage = apiInfoService.GetErrorMessge(fail.code.ToString());
                    int pos = apiInfoService.GetFailurePosition(fail.position);
                    if (pos > -1){
                        temp.FailureObj = unit[pos];
                    }
                    opr.FailureCollection.Add(temp);
                }
            }
            string info = "[Baidunms.AddUnit] - result={" + result + "}, status=" + resHeader.status
                + ", desc=" + resHeader.desc + ", quota=" + resHeader.quota
                + ", rquota=" + resHeader.rquota + ", failures=" + failure;
            // Caches returned groups before the status is checked, so groups that come back with
            // an id above 0 are cached whatever the overall status.
            this.adjustUnitMap(groupType);
            if (0 == resHeader.status){
                log.Debug(info);
            }
            else{
                log.Error(info);
            }

            SEUnit[] o = this.getSEUnit(groupType);
            opr.Rquota = resHeader.rquota;
            // The service status number is cast straight to AGSTATUS; Message carries the joined
            // service failure texts.
            opr.Code = (AGSTATUS)resHeader.status;
            opr.Obj = o;
            opr.Message = failure;
            return opr;
        }
        public OperResult UpdateUnit(SEUnit unit){
            SEUnit[] units = new SEUnit[1]; units[0] = unit;
            return UpdateUnit(units);
        }
        /// <summary>
        /// The update sends id, campaign, name and price from every unit; the unit cache is not changed here,
        /// so a renamed group stays under its old key.
        /// </summary>
        public OperResult UpdateUnit(SEUnit[] unit){
            OperResult opr = new OperResult();

			GroupServiceClient nmsclient = new GroupServiceClient();
            GroupType[] groupType = this.getGroupType(unit);
            ResHeader resHeader = nmsclient.updateGroup(header, ref groupType);
            string failure = "";
            // Failure handling mirrors AddUnit: codes are looked up for messages and positions map
            // back to the input array.
            if (resHeader.failures != null && resHeader.failures.Length > 0){
                foreach (Failure fail in resHeader.failures){
                    if (failure != "") failure += "|";
                    failure += fail.message + "(" + fail.content + ")";

                    OperFailure temp = new OperFailure();
                    temp.FailureCode = fail.code;
                    temp.FailureMessage = apiInfoService.GetErrorMessge(fail.code.ToString());
                    int pos = apiInfoService.GetFailurePosition(fail.position);
                    if (pos > -1){
                        temp.FailureObj = unit[pos];
                    }
                    opr.FailureCollection.Add(temp);
                }
            }
            string info = "[Baidunms.UpdateUnit] - result={---}, status=" + resHeader.status
                + ", desc=" + resHeader.desc + ", quota=" + resHeader.quota
                + ", rquota=" + resHeader.rquota + ", failures=" + failure;
            if (0 == resHeader.status){
                log.Debug(info);
            }
            else{
                log.Error(info);
            }

            SEUnit[] o = this.getSEUnit(groupType);
            opr.Rquota = resHeader.rquota;
            opr.Code = (AGSTATUS)resHeader.status;
            // Svalue is set only in UpdateUnit; AddUnit does not assign it.
            opr.Svalue = string.Empty;
            opr.Message = failure;
            opr.Obj = o;
            return opr;
        }
        public OperResult DeleteUnit(SEUnit[] unit){
            OperResult opr = new OperResult();
            return opr;
        }


        /// <summary>
        /// Reads only the cache, never the service. For plan 12 and name " Shoes " the key is
        /// "12_shoes"; a miss returns 0, so the unit must first have been fetched or added.
        /// </summary>
        public long GetUnitIdByName(long planId, string unitName){
            long unitId = 0;
            string key = buildKey(planId, unitName);
            if (_unitMap.ContainsKey(key)){
                _unitMap.TryGetValue(key, out unitId);
                return unitId;
            }
            return 0;
        }
		#endregion

		#region Unit Utils
        private void adjustPlanMap(long planId){
            if (!_planMap.ContainsKey(planId) && planId > 0){
                _planMap.Add(planId, planId);
            }
        }
        /// <summary>
        /// Skips a null array, ids of 0 or less, and keys already present. A later unit with the
        /// same plan and name, ignoring case and surrounding spaces, never replaces the earlier id.
        /// </summary>
        private void adjustUnitMap(SEUnit[] uns){
            if (uns == null) return;
            foreach (SEUnit un in uns){
                if (!_unitMap.ContainsKey(this.buildKey(un.PlanId, un.UnitName)) && un.UnitId > 0){
                    _unitMap.Add(this.buildKey(un.PlanId, un.UnitName), un.UnitId);
                }
            }
        }
        /// <summary>
        /// Same rule as the SEUnit overload, reading campaignId, groupName and groupId from groups
        /// as AddUnit gets them back.
        /// </summary>
        private void adjustUnitMap(GroupType[] uns){
            if (uns == null) return;
            foreach (GroupType un in uns){
                if (!_unitMap.ContainsKey(this.buildKey(un.campaignId, un.groupName)) && un.groupId > 0){
                    _unitMap.Add(this.buildKey(un.campaignId, un.groupName), un.groupId);
                }
            }
        }
        /// <summary>
        /// ToLower uses the current culture, and the name must not be null. The plan id keeps equal
        /// names in different plans apart, e.g. 7_shoes and 8_shoes.
        /// </summary>
        private string buildKey(long planid, string unitname){
            return planid + "_" + unitname.ToLower().Trim();
        }
        /// <summary>
        /// Copies six fields per group, including status and type, which getGroupType never sets;
        /// null in gives null out.
        /// </summary>
        private SEUnit[] getSEUnit(GroupType[] groupType){
            if (groupType == null) return null;
            SEUnit[] unit = new SEUnit[groupType.Length];
            for (int i = 0; i < groupType.Length; i++){
                unit[i] = new SEUnit();
                unit[i].PlanId = groupType[i].campaignId;
                unit[i].UnitId = groupType[i].groupId;
                unit[i].UnitName = groupType[i].groupName;
                unit[i].MaxPrice = groupType[i].price;
                unit[i].Status = groupType[i].status;
                unit[i].Type = groupType[i].type;
            }
            return unit;
        }
        /// <summary>
        /// Marks groupId and price as specified even when they are 0, so both are sent; status and
        /// type stay at their defaults. If MaxPrice is fractional, the int cast truncates it toward
        /// zero.
        /// </summary>
        private GroupType[] getGroupType(SEUnit[] seUnit){
            if (seUnit == null) return null;
            GroupType[] gtp = new GroupType[seUnit.Length];
            for (int i = 0; i < seUnit.Length; i++){
                gtp[i] = new GroupType();
                gtp[i].groupId = seUnit[i].UnitId;
                gtp[i].groupIdSpecified = true;
                gtp[i].campaignId = seUnit[i].PlanId;
                gtp[i].groupName = seUnit[i].UnitName;
                gtp[i].price = (int)seUnit[i].MaxPrice;
                gtp[i].priceSpecified = true;
            }
            return gtp;
        }
        #endregion
	}
}
