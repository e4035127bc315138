/*
 * Wraps a remote ad platform's unit ("group") HTTP endpoints: fetching units by id or by plan, and
 * adding, updating and deleting them. It also keeps local caches of plans and of unit ids by name.
 * Each single-item call builds a parameter dictionary and sends it through a new HTTPBase whose
 * system parameters come from the auth header given to the constructor. It treats result code
 * 10000 as success and parses the XML response into ids or SEUnit objects. Batch methods loop over
 * the single calls and fold their results into one OperResult marked SUCESS, PARTIAL_FAIL or FAIL.
 * GetUnitById, batch AddUnit and GetUnitByPlan fill the caches, GetUnitIdByName reads the name
 * cache, and ClearCache empties both.
 */
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SEAPICommons.API.qihoo
{
    /// <summary>
    /// Implements IUnitService on top of BaseService, which supplies host_qihoo, the logger and
    /// GetSystemParams_Qihoo used by every request.
    /// </summary>
    public class QihooUnitService : BaseService, IUnitService
    {
        /// <summary>
        /// Kept for the lifetime of the service; every request turns it into system parameters
        /// through GetSystemParams_Qihoo.
        /// </summary>
        private SEAuthHeader _seheader = null;
        /// <summary>
        /// Records the positive plan ids whose units were loaded through GetUnitByPlan; each key
        /// maps to itself.
        /// </summary>
        private Dictionary<long, long> _planMap = new Dictionary<long, long>();
        /// <summary>
        /// Maps the key from buildKey, made of the plan id and the lower-cased, trimmed unit name,
        /// to the unit id, so names can be resolved without a request.
        /// </summary>
        private Dictionary<string, long> _unitMap = new Dictionary<string, long>();
        /// <summary>
        /// Turns a result code, passed as a string, into the failure message that is logged or
        /// stored in OperFailure.
        /// </summary>
        private IAPIInfoService apiInfoService = null;

        public QihooUnitService(SEAuthHeader seheader)
        {
            _seheader = seheader;
            apiInfoService = new QihooAPIInfoService();
        }

        /// <summary>
        /// The setter replaces the dictionary wholesale; ClearCache and the adjust methods then
        /// work on the new instance.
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

        /// <summary>
        /// After this, GetUnitIdByName returns 0 for every name until units are fetched or added
        /// again.
        /// </summary>
        public void ClearCache()
        {
            _planMap.Clear();
            _unitMap.Clear();
        }

        /// <summary>
        /// Issues one request per id, in order, and skips ids whose request fails instead of
        /// aborting the batch. It returns null, not an empty array, when ids is null or empty or
        /// when no unit could be read. For example, ids {5, 7} where only 7 succeeds give a
        /// one-element array.
        /// </summary>
        public SEUnit[] GetUnitById(long[] ids)
        {
            SEUnit[] sEUnits = null;
            List<SEUnit> sEUnitList = new List<SEUnit>();
            SEUnit sEUnit = null;
            log.Debug("Unit--GetUnitById--Start--" + DateTime.Now.ToString());
            if (ids != null && ids.Length > 0)
            {
                foreach(long id in ids)
                {
                    sEUnit = GetUnitById(id);
                    if (sEUnit != null) sEUnitList.Add(sEUnit);
                }
            }
            log.Debug("Unit--GetUnitById--End--" + DateTime.Now.ToString());
            if (sEUnitList.Count > 0)
            {
                sEUnits = sEUnitList.ToArray();
                //更新本地缓存
                adjustUnitMap(sEUnits);
            }
            return sEUnits;
        }
        /// <summary>
        /// Single-id fetch behind the array overload; on any result code other than 10000 it logs
        /// the mapped error message and returns null.
        /// </summary>
        private SEUnit GetUnitById(long id)
        {
            SEUnit unit = null;
            log.Debug("Unit--GetUnitById(id=" + id.ToString()+ ")--Start--" + DateTime.Now.ToString());
            string _apiurl = host_qihoo + "/group/getInfoById";
            Dictionary<string, string> paramStr = new Dictionary<string, string>();
            paramStr.Add("id", id.ToString());
            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            string result = http.Get(_apiurl, paramStr);
            log.Debug("Unit--GetUnitById(id=" + id.ToString() + ")--End--" + DateTime.Now.ToString());
            string msg = "[Qihoo.GetUnitById] - ResultCode=" + http.ResultCode + ", QuotaCost=" + http.QuotaCost + ", QuotaRemain=" + http.QuotaRemain;
            // The response body is parsed only in this branch, so a failed call never reaches
            // TransUnitInfoResponse.
            if (10000 == http.ResultCode)
            {
                log.Debug(msg);
                unit = TransUnitInfoResponse(result);
            }
            else
            {
                msg += (",failure=" + apiInfoService.GetErrorMessge(http.ResultCode.ToString()));
                log.Error(msg);
            }
            return unit;
        }

        /// <summary>
        /// Chains the id-list request with per-id fetches, so one plan costs one request plus one
        /// per unit. When the plan yields no readable ids, GetUnitById receives null and the result
        /// is null. The plan id is recorded in the plan cache even then, as long as it is positive.
        /// </summary>
        public SEUnit[] GetUnitByPlan(long planId)
        {
            SEUnit[] sEUnits = null;
            log.Debug("Unit--GetUnitByPlan--Start--" + DateTime.Now.ToString());
            long[] unitIds = GetUnitIdByPlan(planId);
            sEUnits = GetUnitById(unitIds);
            adjustPlanMap(planId);
            log.Debug("Unit--GetUnitByPlan--End--" + DateTime.Now.ToString());
            return sEUnits;
        }

        /// <summary>
        /// Returns the unit ids under a plan, or null when the response holds none; the ids are
        /// joined into a comma list only for the log line.
        /// </summary>
        public long[] GetUnitIdByPlan(long planId)
        {
            long[] unitIds = null;
            log.Debug("Unit--GetUnitIdByPlan--Start--" + DateTime.Now.ToString());
            string _apiurl = host_qihoo + "/group/getIdListByCampaignId";
            Dictionary<string, string> paramStr = new Dictionary<string, string>();
            paramStr.Add("campaignId", planId.ToString());
            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            string result = http.Get(_apiurl, paramStr);
            log.Debug("Unit--GetUnitIdByPlan--End--" + DateTime.Now.ToString());
            // Parsing runs before the result code is checked; a failed call whose response lacks
            // the expected root node gives null ids.
            unitIds = TransResponseToIdList(result);
            string resultids = "";
            if (null != unitIds)
            {
                for (int i = 0; i < unitIds.Length; i++)
                {
                    if (!string.IsNullOrEmpty(resultids)) resultids += ", ";
                    resultids += unitIds[i].ToString();
                }
            }
            string msg = "[Qihoo.GetUnitIdByPlan] - result={" + resultids + "}, planId=" + planId + ", ResultCode=" + http.ResultCode + ", quotacost=" + http.QuotaCost + ", rquota=" + http.QuotaRemain;
            if (10000 == http.ResultCode)
            {
                log.Debug(msg);
            }
            else
            {
                log.Error(msg);
            }
            return unitIds;
        }


        /// <summary>
        /// Sends campaignId, name, price and the optional negativeWords. On success, the id parsed
        /// from the response is written back into the passed unit, which becomes opResult.Obj. On
        /// failure, the unit is kept as FailureObj together with the code and the mapped message.
        /// This overload leaves the unit cache alone.
        /// </summary>
        public OperResult AddUnit(SEUnit unit)
        {
            OperResult opResult = new OperResult();
            log.Debug("Unit--AddUnit(planid=" + unit.PlanId.ToString() + " unitname=" + unit.UnitName + ")--Start--" + DateTime.Now.ToString());
            string _apiurl = host_qihoo + "/group/add";
            Dictionary<string, string> paramDic = this.buildAddUnitParams(unit);
            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            string result = http.Post(_apiurl, paramDic);
            log.Debug("Unit--AddUnit(planid=" + unit.PlanId.ToString() + " unitname=" + unit.UnitName + ")--End--" + DateTime.Now.ToString());
            string msg = "[Qihoo.AddUnit] - ResultCode=" + http.ResultCode + ", QuotaCost=" + http.QuotaCost + ", QuotaRemain=" + http.QuotaRemain;
            if (10000 == http.ResultCode)
            {
                log.Debug(msg);
                opResult.Code = AGSTATUS.SUCESS;
                // TransUnitResponse yields -1 when the response root is missing and 0 when the
                // first child is not a number, so a success can still carry a non-positive id.
                unit.UnitId = TransUnitResponse(result, "add");
                opResult.Obj = unit;
            }
            else
            {
                log.Error(msg);
                opResult.Code = AGSTATUS.FAIL;
                OperFailure opFailure = new OperFailure();
                opFailure.FailureCode = http.ResultCode;
                opFailure.FailureMessage = apiInfoService.GetErrorMessge(http.ResultCode.ToString());
                opFailure.FailureObj = unit;
                opResult.FailureCollection.Add(opFailure);
            }
            return opResult;
        }

        /// <summary>
        /// Adds units one at a time and keeps going after a failure. A failed single call carries
        /// exactly one OperFailure, which is why index 0 is read. For example, 3 units with 2 added
        /// give PARTIAL_FAIL, with Obj holding the 2 added units and Message the concatenated
        /// failure texts. An empty array gives SUCESS with an empty Obj.
        /// </summary>
        public OperResult AddUnit(SEUnit[] unit)
        {
            log.Debug("Unit--AddUnit--Start--" + DateTime.Now.ToString());
            OperResult opResult = new OperResult();
            List<SEUnit> sEUnits = new List<SEUnit>();
            string addUnitIds = string.Empty;
            string message = string.Empty;
            OperResult opTemp = null;
            for (int i = 0; i < unit.Length; i++)
            {
                opTemp = AddUnit(unit[i]);
                if (opTemp.Code == AGSTATUS.SUCESS)
                {
                    sEUnits.Add(unit[i]);
                    addUnitIds += unit[i].UnitId.ToString() + ",";
                }
                else
                {
                    message += opTemp.FailureCollection[0].FailureMessage;
                    opResult.FailureCollection.Add(opTemp.FailureCollection[0]);
                }
            }
            log.Debug("Unit--AddUnit--End--" + DateTime.Now.ToString());
            string msg = "[Qihoo.AddUnit] - result={" + addUnitIds + "}, failures=" + message;
            log.Debug(msg);
            SEUnit[] units = sEUnits.ToArray();
            //更新本地缓存
            adjustUnitMap(units);
            if (unit.Length == sEUnits.Count)
            {
                opResult.Code = AGSTATUS.SUCESS;
            }
            else if (sEUnits.Count > 0)
            {
                opResult.Code = AGSTATUS.PARTIAL_FAIL;
            }
            else
            {
                opResult.Code = AGSTATUS.FAIL;
            }
            opResult.Obj = units;
            opResult.Message = message;
            return opResult;
        }

        /// <summary>
        /// Sends only the fields set on the unit, as chosen by buildUpdateUnitParams. The id parsed
        /// from the response replaces unit.UnitId only on success. On failure that id is only
        /// logged and the unit is returned as FailureObj.
        /// </summary>
        public OperResult UpdateUnit(SEUnit unit)
        {
            OperResult opResult = new OperResult();
            log.Debug("Unit--UpdateUnit(id=" + unit.UnitId.ToString() + ")--Start--" + DateTime.Now.ToString());
            string _apiurl = host_qihoo + "/group/update";
            Dictionary<string, string> paramDic = this.buildUpdateUnitParams(unit);
            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            string result = http.Post(_apiurl, paramDic);
            // Parsed before the result code is checked; a response without a group_update_response
            // root gives -1.
            long sROWID = TransUnitResponse(result, "update");
            log.Debug("Unit--UpdateUnit(id=" + unit.UnitId.ToString() + ")--End--" + DateTime.Now.ToString());
            string msg = "[Qihoo.UpdateUnit] -unitId=" + sROWID.ToString() + ", ResultCode=" + http.ResultCode + ", QuotaCost=" + http.QuotaCost + ", QuotaRemain=" + http.QuotaRemain;
            if (10000 == http.ResultCode)
            {
                log.Debug(msg);
                opResult.Code = AGSTATUS.SUCESS;
                unit.UnitId = sROWID;
                opResult.Obj = unit;
            }
            else
            {
                log.Error(msg);
                opResult.Code = AGSTATUS.FAIL;
                OperFailure opFailure = new OperFailure();
                opFailure.FailureCode = http.ResultCode;
                opFailure.FailureMessage = apiInfoService.GetErrorMessge(http.ResultCode.ToString());
                opFailure.FailureObj = unit;
                opResult.FailureCollection.Add(opFailure);
            }
            return opResult;
        }

        /// <summary>
        /// Uses the same per-item loop and status rules as the array AddUnit, but Message is left
        /// unset and the unit cache is not touched. A renamed unit therefore keeps its old key in
        /// UnitMap.
        /// </summary>
        public OperResult UpdateUnit(SEUnit[] unit)
        {
            log.Debug("Unit--UpdateUnit--Start--" + DateTime.Now.ToString());
            OperResult opResult = new OperResult();
            List<SEUnit> sEUnits = new List<SEUnit>();
            OperResult opTemp = null;
            for (int i = 0; i < unit.Length; i++)
            {
                opTemp = UpdateUnit(unit[i]);
                if (opTemp.Code == AGSTATUS.SUCESS)
                {
                    sEUnits.Add(unit[i]);
                }
                else
                {
                    opResult.FailureCollection.Add(opTemp.FailureCollection[0]);
                }
            }
            log.Debug("Unit--UpdateUnit--End--" + DateTime.Now.ToString());
            SEUnit[] units = sEUnits.ToArray();
            if (unit.Length == sEUnits.Count)
            {
                opResult.Code = AGSTATUS.SUCESS;
            }
            else if (sEUnits.Count > 0)
            {
                opResult.Code = AGSTATUS.PARTIAL_FAIL;
            }
            else
            {
                opResult.Code = AGSTATUS.FAIL;
            }
            opResult.Obj = units;
            return opResult;
        }

        /// <summary>
        /// Deletes each unit by its UnitId. Obj holds the deleted units only when at least one
        /// succeeded; if all fail, it stays unset. An empty array gives SUCESS.
        /// </summary>
        public OperResult DeleteUnit(SEUnit[] unit)
        {
            log.Debug("Unit--DeleteUnit--Start--" + DateTime.Now.ToString());
            OperResult opResult = new OperResult();
            OperFailureCollection opFailureCollection = new OperFailureCollection();
            List<SEUnit> sEUnits = new List<SEUnit>();
            string msgs = "";
            OperResult opTemp = null;
            for (int i = 0; i < unit.Length; i++)
            {
                opTemp = DeleteUnit(unit[i].UnitId);
                if (opTemp.Code == AGSTATUS.SUCESS)
                {
                    sEUnits.Add(unit[i]);
                }
                else
                {
                    msgs += opTemp.FailureCollection[0].FailureMessage;
                    // The single-id overload has no SEUnit to report, so the failed unit is
                    // attached here before the failure is collected.
                    opTemp.FailureCollection[0].FailureObj = unit[i];
                    opResult.FailureCollection.Add(opTemp.FailureCollection[0]);
                }
            }
            log.Debug("Unit--DeleteUnit--End--" + DateTime.Now.ToString());
            if (unit.Length == sEUnits.Count)
            {
                opResult.Code = AGSTATUS.SUCESS;
                opResult.Obj = sEUnits.ToArray();
            }
            else if (sEUnits.Count > 0)
            {
                opResult.Code = AGSTATUS.PARTIAL_FAIL;
                opResult.Obj = sEUnits.ToArray();
            }
            else
            {
                opResult.Code = AGSTATUS.FAIL;
            }
            opResult.Message = msgs;
            return opResult;
        }

        /// <summary>
        /// Posts the id to the delete endpoint. Success sets Ivalue to the requested id, and a
        /// failure carries the code and message without a FailureObj.
        /// </summary>
        private OperResult DeleteUnit(long id)
        {
            OperResult opResult = new OperResult();
            log.Debug("Unit--DeleteUnit(id=" + id.ToString() + ")--Start--" + DateTime.Now.ToString());
            string _apiurl = host_qihoo + "/group/deleteById";
            Dictionary<string, string> paramStr = new Dictionary<string, string>();
            paramStr.Add("id", id.ToString());
            HTTPBase http = new HTTPBase();
            http.SystemParams = GetSystemParams_Qihoo(_seheader);
            string result = http.Post(_apiurl, paramStr);
            int iupdateId = TransDeleteUnitResponse(result);
            log.Debug("Unit--DeleteUnit(id=" + id.ToString() + ")--End--" + DateTime.Now.ToString());
            string msg = "[Qihoo.DeleteUnit] - ResultCode=" + http.ResultCode + ", QuotaCost=" + http.QuotaCost + ", QuotaRemain=" + http.QuotaRemain;
            if (10000 == http.ResultCode)
            {
                log.Debug(msg);
                opResult.Code = AGSTATUS.SUCESS;
                opResult.Ivalue = id;
            }
            else
            {
                log.Error(msg);
                opResult.Code = AGSTATUS.FAIL;
                OperFailure opFailure = new OperFailure();
                opFailure.FailureCode = http.ResultCode;
                opFailure.FailureMessage = apiInfoService.GetErrorMessge(http.ResultCode.ToString());
                opResult.FailureCollection.Add(opFailure);
            }
            return opResult;
        }

        //从缓存中按计划和单元名称查找单元id
        public long GetUnitIdByName(long planId, string unitName)
        {
            // The key is built as in adjustUnitMap, so the lookup ignores case and surrounding
            // spaces in the name. For example, (12, " Shoes ") and (12, "shoes") both look up
            // "12_shoes". A return of 0 means the name is not cached.
            long unitid = 0;
            string send = this.buildKey(planId, unitName);
            if (_unitMap.ContainsKey(send))
            {
                _unitMap.TryGetValue(send, out unitid);
                return unitid;
            }
            else
            {
                return 0;
            }
        }

        //Resultxml转换为IDList
        private long[] TransResponseToIdList(string responeseXML)
        {
            // Reads every grandchild of the root and skips text that does not parse as a long. For
            // example, two id nodes holding 101 and 102 give {101, 102}. An empty result becomes
            // null, the same as a missing root.
            List<long> arry = new List<long>();
            long tmp = -1;
            XmlDocument xdoc = new XmlDocument();
            // Clearing the resolver keeps LoadXml from fetching external DTDs or entities; every
            // parser below does the same. Malformed XML makes LoadXml throw, and the exception
            // reaches the caller.
            xdoc.XmlResolver = null;
            xdoc.LoadXml(responeseXML);
            XmlNode delRes = xdoc.SelectSingleNode("group_getIdListByCampaignId_response");
            // Gives null if the response root is missing, e.g. when the platform returns an error
            // document with a different root element.
            if (delRes == null) return null;
            foreach (XmlNode node in delRes.ChildNodes)
            {
                foreach (XmlNode node2 in node.ChildNodes)
                {
                    if (long.TryParse(node2.InnerText, out tmp))
                    {
                        arry.Add(tmp);
                    }
                }
            }
            if (arry.Count > 0)
            {
                return arry.ToArray();
            }
            else
            {
                return null;
            }
        }

        //Resultxml转换为单元Id
        private long TransUnitResponse(string responeseXML, string type)
        {
            // The root name is built from the operation, e.g. type "add" selects
            // group_add_response, and only the first child is read. The value stays -1 when there
            // is no root or no child. A non-numeric first child gives 0, because TryParse sets its
            // out value to 0 on failure.
            long intSYSID = -1;
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.LoadXml(responeseXML);
            XmlNode addRes = xdoc.SelectSingleNode("group_" + type + "_response");
            if (addRes == null) return intSYSID;
            foreach(XmlNode node in addRes.ChildNodes)
            {
                long.TryParse(node.InnerText, out intSYSID);
                break;
            }
            return intSYSID;
        }

        //Resultxml转换为Delete
        private int TransDeleteUnitResponse(string responeseXML)
        {
            // Applies the same first-child rule as TransUnitResponse, under the delete root and
            // with an int result.
            int intSYSID = -1;
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.LoadXml(responeseXML);
            XmlNode delRes = xdoc.SelectSingleNode("group_deleteById_response");
            if (delRes == null) return intSYSID;
            foreach (XmlNode node in delRes.ChildNodes)
            {
                int.TryParse(node.InnerText, out intSYSID);
                break;
            }
            return intSYSID;
        }

        //Resultxml转换为单元
        private SEUnit TransUnitInfoResponse(string responeseXML)
        {
            // Fields missing from the response keep their SEUnit defaults. Tag names are matched
            // through ToLower, so campaignId hits "campaignid".
            SEUnit unit = new SEUnit();
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.LoadXml(responeseXML);
            XmlNode docNode = xdoc.SelectSingleNode("group_getInfoById_response");
            long unitId = -1;
            double maxPrice = -1;
            string[] sWord = null;
            foreach (XmlNode node in docNode.ChildNodes)
            {
                switch (node.Name.ToLower())
                {
                    case "id":
                        if (long.TryParse(node.InnerText, out unitId))
                        {
                            unit.UnitId = unitId;
                        }
                        break;
                    case "campaignid":
                        // unitId is reused as scratch here; only a parsed value is copied into
                        // PlanId.
                        if (long.TryParse(node.InnerText, out unitId))
                        {
                            unit.PlanId = unitId;
                        }
                        break;
                    case "name":
                        unit.UnitName = node.InnerText;
                        break;
                    case "price":
                        if (double.TryParse(node.InnerText, out maxPrice))
                        {
                            unit.MaxPrice = maxPrice;
                        }
                        break;
                    case "negativewords":
                        if (!string.IsNullOrEmpty(node.InnerText.Trim()))
                        {
                            // Splits on commas and drops empty entries without trimming each word,
                            // e.g. "a,,b" gives {"a","b"} while "a, b" gives {"a"," b"}.
                            sWord = node.InnerText.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            if (null != sWord && sWord.Length > 0)
                            {
                                unit.NegativeWords = sWord;
                            }
                        }
                        break;
                    case "exactnegativewords":
                        if (!string.IsNullOrEmpty(node.InnerText.Trim()))
                        {
                            sWord = node.InnerText.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            if (null != sWord && sWord.Length > 0)
                            {
                                unit.ExactNegativeWords = sWord;
                            }
                        }
                        break;
                    case "status":
                        // Only the exact text "pause" sets Pause; any other status, including a
                        // different letter case, gives false.
                        unit.Pause = (node.InnerText == "pause") ? true : false;
                        break;
                    default:
                        break;
                }
            }
            return unit;
        }


        /// <summary>
        /// Returns null for a null unit. Name and price are always sent; the price uses two
        /// decimals in the current culture, e.g. 1.5 becomes "1.50".
        /// </summary>
        private Dictionary<string, string> buildAddUnitParams(SEUnit unit)
        {
            if (unit == null) return null;
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("campaignId", unit.PlanId.ToString());
            dict.Add("name", unit.UnitName);
            dict.Add("price", unit.MaxPrice.ToString("F2"));
            string negWord = buildNegativeWordsParams(unit);
            if (!string.IsNullOrEmpty(negWord))
            {
                dict.Add("negativeWords", negWord);
            }
            return dict;
        }

        /// <summary>
        /// Builds an object string from the two word lists, or an empty string when both lists are
        /// null or empty, so callers can leave the parameter out. For example, NegativeWords
        /// {"a","b"} and ExactNegativeWords {"c"} give {"phrase":["a","b"],"exact":["c"]}.
        /// </summary>
        private string buildNegativeWordsParams(SEUnit unit)
        {
            string paramsV = string.Empty;
            if (unit.NegativeWords != null && unit.NegativeWords.Length > 0)
            {
                paramsV += "\"phrase\":[";
                foreach (string word in unit.NegativeWords)
                {
                    paramsV += ("\"" + word + "\",");
                }
                // Drops the comma after the last quoted word, e.g. "a","b", becomes "a","b".
                paramsV = paramsV.TrimEnd(new char[] { ',' });
                paramsV += "]";
            }
            if (unit.ExactNegativeWords != null && unit.ExactNegativeWords.Length > 0)
            {
                // The separator goes in only when a phrase list was written, so exact words alone
                // give {"exact":[...]}.
                if (!string.IsNullOrEmpty(paramsV)) paramsV += ",";
                paramsV += "\"exact\":[";
                foreach (string word in unit.ExactNegativeWords)
                {
                    paramsV += ("\"" + word + "\",");
                }
                paramsV = paramsV.TrimEnd(new char[] { ',' });
                paramsV += "]";
            }
            if (!string.IsNullOrEmpty(paramsV))
            {
                paramsV = "{" + paramsV + "}";
            }
            return paramsV;
        }

        /// <summary>
        /// Returns null for a null unit. It sends the id plus only the fields that carry a value:
        /// name when non-empty, status only when PauseStatus is 1, price only when above 0, and
        /// negative words when present. Because a price of 0 is left out, this method never sends a
        /// zero price.
        /// </summary>
        private Dictionary<string, string> buildUpdateUnitParams(SEUnit unit)
        {
            if (unit == null) return null;
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("id", unit.UnitId.ToString());
            if (!string.IsNullOrEmpty(unit.UnitName))
            {
                dict.Add("name", unit.UnitName);
            }
            if (unit.PauseStatus == 1)
            {
                dict.Add("status", unit.Pause ? "pause" : "enable");
            }
            if (unit.MaxPrice > 0)
            {
                dict.Add("price", unit.MaxPrice.ToString("F2"));
            }
            string negWord = buildNegativeWordsParams(unit);
            if (!string.IsNullOrEmpty(negWord))
            {
                dict.Add("negativeWords", negWord);
            }
            return dict;
        }

        private string buildKey(long planid, string unitname)
        {
            // Joins the plan id and the lower-cased, trimmed name with an underscore, e.g. (12, "
            // Shoes ") gives "12_shoes".
            return planid + "_" + unitname.ToLower().Trim();
        }

        //调整planMap缓存
        private void adjustPlanMap(long planId)
        {
            // Non-positive plan ids are not recorded, and a plan already present is left as is.
            if (!_planMap.ContainsKey(planId) && planId > 0)
            {
                _planMap.Add(planId, planId);
            }
        }

        //调整UnitMap缓存
        private void adjustUnitMap(SEUnit[] uns)
        {
            // The first id seen for a key wins, so a later unit with the same plan and name does
            // not overwrite it. Units with a non-positive id, such as -1 from a missing response
            // root, are not cached.
            foreach (SEUnit unit in uns)
            {
                if (!_unitMap.ContainsKey(buildKey(unit.PlanId, unit.UnitName)) && unit.UnitId > 0)
                {
                    _unitMap.Add(buildKey(unit.PlanId, unit.UnitName), unit.UnitId);
                }
            }
        }
    }
}
