/*
 * Wraps several SOAP web service proxies (keyword, idea, plan, unit, user, customer and account)
 * behind one class and converts their response types to and from NorraTor.Entity objects. Most
 * calls build a new proxy and a SOAP header from the credentials held in the UserInfoHelper
 * singleton. AGUserValid or ObmeZoUserValid must therefore run first, because it is what stores
 * that header. Read methods follow one path: call the service, check RetCode, then map each
 * element through a private trans* helper. Failures are logged through CLLog and become null, 0,
 * -1 or a FAIL result object rather than exceptions.
 */
using System;
using System.Diagnostics;
using System.Web.Services;
using System.Xml.Serialization;
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.Common;
namespace NorraTor.DDL {
    using System.Collections.Generic;

    /// <summary>
    /// Holds no fields, so every call is independent. The shared state is the UserInfoHelper
    /// singleton, which supplies the user ID, password, ProductID and UserCID to nearly every
    /// request. Keyword, idea, plan and unit mappers shift the source Des fields up by two slots in
    /// AGDescription; for example, Keyword.Des1 lands in Des3.
    /// </summary>
    class ZallaBexServiceDataSource {

        /// <summary>
        /// 获取指定客户下一个关键词列表
        /// 异常为空
        /// array 不为空
        /// count大于0
        /// </summary>
        /// <param name="ukeys"></param>
        /// <returns>关键词对应的uid/ukey</returns>
        public NorraTor.Entity.AGDescription[] GetKWInfoByUkey(String[] ukeys) {
            // Gets the raw response from getKWInfoByUkey and maps every keyword inline with the
            // same field mapping that transGetKWData uses. The result array has the same length as
            // ResultList, in the same order.
            try {
                NorraTor.DDL.keywordService.AGWebSerivceResponseOfKeyword resp = getKWInfoByUkey(ukeys);
                // When getKWInfoByUkey returned null after its own failure, reading resp.RetCode
                // here throws. The catch below then turns that into a null return.
                CLLog.Debug("[ZallaBexServiceDataSource.GetKWInfoByUkey] - RetCode=" + resp.RetCode + ", RetMessage=" + resp.RetMessage + ", ErrorMessage=" + resp.ErrorMessage);
                // Any RetCode other than SUCCESS skips the mapping and falls through to the final
                // null, so the return value alone cannot tell a rejected request from an
                // exception; only the Debug log line shows the difference.
                if (resp.RetCode == NorraTor.DDL.keywordService.RetCode.SUCCESS) {
                    NorraTor.DDL.keywordService.Keyword[] keywordList = resp.ResultList;
                    AGDescription[] agKeywordDescList = new AGDescription[keywordList.Length];
                    for (int i = 0; i < keywordList.Length; i++) {
                        AGDescription agKeywordDesc = new AGDescription();
                        agKeywordDesc.Accid = keywordList[i].Accid;
                        agKeywordDesc.Cid = keywordList[i].Cid;
                        // Des1, Des2 and Des3 of the service keyword go to Des3, Des4 and Des5 of
                        // the entity. This two-slot offset matches transGetKWData and the idea
                        // mapper, so callers read keyword text from Des5 whichever method produced
                        // it.
                        agKeywordDesc.Des3 = keywordList[i].Des1;
                        agKeywordDesc.Des4 = keywordList[i].Des2;
                        agKeywordDesc.Des5 = keywordList[i].Des3;
                        // The service enum is cast straight to its underlying int, so the entity
                        // holds whatever numbers the proxy enum declares.
                        // transAGDescriptionToKeyword maps back using the literal values 1, 2 and
                        // 3 instead.
                        agKeywordDesc.MatchType = (int)keywordList[i].MatchType;
                        agKeywordDesc.MiniPrice = keywordList[i].MiniPrice;
                        agKeywordDesc.Pause = keywordList[i].Pause;
                        agKeywordDesc.Price = keywordList[i].Price;
                        agKeywordDesc.QS = keywordList[i].Qs;
                        agKeywordDesc.Seid = keywordList[i].SeId;
                        agKeywordDesc.Status = keywordList[i].Status;
                        agKeywordDesc.Tag = keywordList[i].Tag;
                        agKeywordDesc.TrackingURL = keywordList[i].TrackingUrl;
                        agKeywordDesc.Uid = keywordList[i].Uid;
                        // The service's Src3 value is what the entity exposes as Ukey, the same
                        // key GetKeywordByUkey is queried by.
                        agKeywordDesc.Ukey = keywordList[i].Src3;
                        agKeywordDesc.UpdateTime = keywordList[i].UpdateTime;
                        agKeywordDesc.URL = keywordList[i].Url;
                        agKeywordDescList[i] = agKeywordDesc;
                    }
                    return agKeywordDescList;
                }
            } catch (Exception ex) {
                CLLog.Error("执行GetKWInfoByUkey()时发生错误！", ex);
            }

            // Reached when the service reports a non-success RetCode or when anything in the try
            // block threw.
            return null;
        }

        /// <summary>
        /// 获取指定客户下一个关键词列表
        /// </summary>
        /// <param name="ukeys"></param>
        /// <returns>关键词对应的uid/ukey</returns>
        private NorraTor.DDL.keywordService.AGWebSerivceResponseOfKeyword getKWInfoByUkey(String[] ukeys) {
            // Builds a KeywordService proxy whose SOAP header comes from the stored AuthHeader,
            // then queries it by the given ukeys scoped to the logged-in customer's UserCID.
            // Exceptions are logged and produce null.
            try {
                NorraTor.DDL.keywordService.KeywordService service = new NorraTor.DDL.keywordService.KeywordService();
                NorraTor.DDL.keywordService.MySoapHeader myHeader = new NorraTor.DDL.keywordService.MySoapHeader();
                myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = myHeader;
                // The ukeys array is passed through unchanged; the customer scope always comes
                // from UserInfoHelper, not from the caller.
                NorraTor.DDL.keywordService.AGWebSerivceResponseOfKeyword resp = service.GetKeywordByUkey(ukeys, UserInfoHelper.GetInstance().Account.UserCID);
                return resp;
            } catch (Exception ex) {
                CLLog.Error("执行getKWInfoByUkey()时发生错误！", ex);
            }

            return null;
        }

        /// <summary>
        /// 获取指定客户下一个关键词列表
        /// 异常为空
        /// array 不为空
        /// count大于0
        /// </summary>
        /// <param name="accid"></param>
        /// <param name="plan"></param>
        /// <param name="group"></param>
        /// <returns>关键词对应的uid/ukey</returns>
        public NorraTor.Entity.AGDescription[] GetKW(int accid, string plan, string group) {
            // Lists the keywords under one account, plan and group by calling GetKeywordByUnitId
            // with the session UserCID first, then mapping each result through transGetKWData.
            try {
                NorraTor.DDL.keywordService.KeywordService service = new NorraTor.DDL.keywordService.KeywordService();
                NorraTor.DDL.keywordService.MySoapHeader myHeader = new NorraTor.DDL.keywordService.MySoapHeader();
                myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = myHeader;
                NorraTor.DDL.keywordService.AGWebSerivceResponseOfKeyword resp = service.GetKeywordByUnitId(UserInfoHelper.GetInstance().Account.UserCID, accid, plan, group);
                CLLog.Debug("[ZallaBexServiceDataSource.GetKW] - RetCode=" + resp.RetCode + ", RetMessage=" + resp.RetMessage + ", ErrorMessage=" + resp.ErrorMessage);
                if (resp.RetCode == NorraTor.DDL.keywordService.RetCode.SUCCESS) {
                    // A SUCCESS response with a null ResultList makes Length throw here, and the
                    // catch returns null. An empty ResultList yields an empty array instead.
                    var count = resp.ResultList.Length;
                    AGDescription[] agKeywordDescList = new AGDescription[count];
                    for (int i = 0; i < count; i++) {
                        // transGetKWData returns null for an element it fails to map, so slots in
                        // the returned array can be null while the rest are filled.
                        AGDescription agKeywordDesc = transGetKWData(resp.ResultList[i]);
                        agKeywordDescList[i] = agKeywordDesc;
                    }
                    return agKeywordDescList;
                }
            } catch (Exception ex) {
                CLLog.Error("执行GetKW()时发生错误！", ex);
            }

            return null;
        }

        /// <summary>
        /// 批量获取关键词的Src3
        /// </summary>
        /// <param name="kwList"></param>
        /// <returns></returns>
        public string[] GetSrc3ByKeyWord(List<AGDescription> kwList) {
            // Asks the keyword service for the Src3 value of each given keyword. The AGDescription
            // list is first converted to service Keyword objects that carry only Accid, Des1-Des3
            // and MatchType.
            try {
                string[] resStrArr = null;
                NorraTor.DDL.keywordService.KeywordService kwService = new NorraTor.DDL.keywordService.KeywordService();
                NorraTor.DDL.keywordService.MySoapHeader header = new NorraTor.DDL.keywordService.MySoapHeader();
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                kwService.MySoapHeaderValue = header;
                // A null or empty kwList converts to null, and that null is what goes to the
                // service.
                NorraTor.DDL.keywordService.Keyword[] keyWordArr = transAGDescriptionToKeyword(kwList);
                NorraTor.DDL.keywordService.AGWebSerivceResponseOfStringList resp = kwService.GetSrc3ByKeyWord(keyWordArr, UserInfoHelper.GetInstance().Account.UserCID);
                CLLog.Debug("[ZallaBexServiceDataSource.GetSrc3ByKeyWord] - RetCode=" + resp.RetCode + ", RetMessage=" + resp.RetMessage + ", ErrorMessage=" + resp.ErrorMessage);

                // Unlike the other readers, this method decides on ResultList alone and ignores
                // RetCode. Any non-empty list is returned as is, whatever its length relative to
                // kwList.
                if (resp.ResultList != null && resp.ResultList.Length > 0) {
                    resStrArr = resp.ResultList;
                } else {
                    // Fallback of one empty string per input item. For example, three keywords
                    // with an empty response give {"", "", ""}. If kwList is null, Count throws
                    // here and the method returns null.
                    resStrArr = new string[kwList.Count];
                    for (int i = 0; i < resStrArr.Length; i++) {
                        resStrArr[i] = string.Empty;
                    }
                }

                return resStrArr;
            } catch (Exception ex) {
                CLLog.Error("执行GetSrc3ByKeyWord()时发生错误！", ex);
            }

            return null;
        }

        /// <summary>
        /// 转化对象类型
        /// </summary>
        /// <param name="kwInfos"></param>
        /// <returns></returns>
        private NorraTor.DDL.keywordService.Keyword[] transAGDescriptionToKeyword(List<AGDescription> kwInfos) {
            // Null or empty input gives null rather than an empty array, and the caller passes
            // that straight to the service.
            if (kwInfos == null || kwInfos.Count == 0) return null;
            NorraTor.DDL.keywordService.Keyword[] resKWInfos = new NorraTor.DDL.keywordService.Keyword[kwInfos.Count];
            for (int i = 0; i < kwInfos.Count; i++) {
                // Calls the single-item overload, which returns null for an item it fails to
                // convert, so the array can contain null entries.
                resKWInfos[i] = transAGDescriptionToKeyword(kwInfos[i]);
            }
            return resKWInfos;
        }

        /// <summary>
        /// 转化对象类型
        /// </summary>
        /// <param name="kwInfo"></param>
        /// <returns></returns>
        private NorraTor.DDL.keywordService.Keyword transAGDescriptionToKeyword(AGDescription kwInfo) {
            try {
                // Copies only Accid, Des1-Des3 and MatchType. Des1 keeps its own slot here, unlike
                // the +2 shift used when reading keywords back.
                NorraTor.DDL.keywordService.Keyword resKWInfo = new NorraTor.DDL.keywordService.Keyword();
                resKWInfo.Accid = kwInfo.Accid;
                resKWInfo.Des1 = kwInfo.Des1;
                resKWInfo.Des2 = kwInfo.Des2;
                resKWInfo.Des3 = kwInfo.Des3;
                // Translates the entity's int match type to the service enum: 1 gives EXACT, 2
                // gives BROAD and 3 gives PHRASE. Every other value, including 0 or negatives,
                // becomes UNKNOWN.
                switch (kwInfo.MatchType) {
                    case 1:
                        resKWInfo.MatchType = NorraTor.DDL.keywordService.MATCH_TYPE.EXACT;
                        break;
                    case 2:
                        resKWInfo.MatchType = NorraTor.DDL.keywordService.MATCH_TYPE.BROAD;
                        break;
                    case 3:
                        resKWInfo.MatchType = NorraTor.DDL.keywordService.MATCH_TYPE.PHRASE;
                        break;
                    default:
                        resKWInfo.MatchType = NorraTor.DDL.keywordService.MATCH_TYPE.UNKNOWN;
                        break;
                }
                return resKWInfo;
            } catch (Exception ex) {
                CLLog.Error("执行transAGDescriptionToKeyword()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 转化对象类型
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        private NorraTor.Entity.AGDescription transGetKWData(NorraTor.DDL.keywordService.Keyword keyword) {
            // Maps one service Keyword to an AGDescription field by field, returning null and
            // logging if any access throws, for example on a null keyword.
            try {
                AGDescription agKeywordDesc = new AGDescription();
                agKeywordDesc.Accid = keyword.Accid;
                agKeywordDesc.Cid = keyword.Cid;
                // Same two-slot offset as in GetKWInfoByUkey: Des1 to Des3, Des2 to Des4, Des3 to
                // Des5.
                agKeywordDesc.Des3 = keyword.Des1;
                agKeywordDesc.Des4 = keyword.Des2;
                agKeywordDesc.Des5 = keyword.Des3;
                agKeywordDesc.MatchType = (int)keyword.MatchType;
                agKeywordDesc.MiniPrice = keyword.MiniPrice;
                agKeywordDesc.Pause = keyword.Pause;
                agKeywordDesc.Price = keyword.Price;
                agKeywordDesc.QS = keyword.Qs;
                agKeywordDesc.Seid = keyword.SeId;
                agKeywordDesc.Status = keyword.Status;
                agKeywordDesc.Tag = keyword.Tag;
                agKeywordDesc.TrackingURL = keyword.TrackingUrl;
                agKeywordDesc.Uid = keyword.Uid;
                agKeywordDesc.Ukey = keyword.Src3;
                agKeywordDesc.UpdateTime = keyword.UpdateTime;
                agKeywordDesc.URL = keyword.Url;
                return agKeywordDesc;
            } catch (Exception ex) {
                CLLog.Error("执行transGetKWData()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 获取创意数据
        /// </summary>
        /// <param name="accid"></param>
        /// <param name="plan"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        public NorraTor.Entity.AGDescription[] GetIdea(int accid, string plan, string group) {
            // Mirrors GetKW for ad ideas: it calls GetIdeaByUnitId on the idea service with the
            // session UserCID, account, plan and group, then maps each Idea through
            // transGetIdeaData. Non-success or an exception returns null.
            try {
                NorraTor.DDL.ideaService.IdeaService service = new NorraTor.DDL.ideaService.IdeaService();
                NorraTor.DDL.ideaService.MySoapHeader myHeader = new NorraTor.DDL.ideaService.MySoapHeader();
                myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = myHeader;
                NorraTor.DDL.ideaService.AGWebSerivceResponseOfIdea resp = service.GetIdeaByUnitId(UserInfoHelper.GetInstance().Account.UserCID, accid, plan, group);
                CLLog.Debug("[ZallaBexServiceDataSource.GetIdea] - RetCode=" + resp.RetCode + ", RetMessage=" + resp.RetMessage + ", ErrorMessage=" + resp.ErrorMessage);
                if (resp.RetCode == NorraTor.DDL.ideaService.RetCode.SUCCESS) {
                    var count = resp.ResultList.Length;
                    AGDescription[] agIdeaDescList = new AGDescription[count];
                    for (int i = 0; i < count; i++) {
                        // A null element from transGetIdeaData is stored as is, leaving a null
                        // slot in the array.
                        AGDescription agIdeaDesc = transGetIdeaData(resp.ResultList[i]);
                        agIdeaDescList[i] = agIdeaDesc;
                    }
                    return agIdeaDescList;
                }
            } catch (Exception ex) {
                CLLog.Error("执行GetIdea()时发生错误！", ex);
            }

            return null;
        }

        /// <summary>
        /// 转化对象类型
        /// </summary>
        /// <param name="idea"></param>
        /// <returns></returns>
        private NorraTor.Entity.AGDescription transGetIdeaData(NorraTor.DDL.ideaService.Idea idea) {
            // Converts one service Idea to AGDescription. Ideas carry five Des fields, so they
            // fill Des3 through Des7 with the same two-slot offset used for keywords.
            try {
                AGDescription agIdeaDesc = new AGDescription();
                agIdeaDesc.Accid = idea.Accid;
                agIdeaDesc.Cid = idea.Cid;
                agIdeaDesc.Des3 = idea.Des1;
                agIdeaDesc.Des4 = idea.Des2;
                agIdeaDesc.Des5 = idea.Des3;
                agIdeaDesc.Des6 = idea.Des4;
                agIdeaDesc.Des7 = idea.Des5;
                agIdeaDesc.Pause = idea.Pause;
                agIdeaDesc.Seid = idea.SeId;
                // The idea's Id is kept in Src5, while its Src3 goes to Ukey as for keywords.
                agIdeaDesc.Src5 = idea.Id;
                agIdeaDesc.Status = idea.Status;
                agIdeaDesc.Tag = idea.Tag;
                agIdeaDesc.TrackingURL = idea.TrackingUrl;
                agIdeaDesc.Uid = idea.Uid;
                agIdeaDesc.Ukey = idea.Src3;
                agIdeaDesc.UpdateTime = idea.UpdateTime;
                agIdeaDesc.URL = idea.Url;
                return agIdeaDesc;
            } catch (Exception ex) {
                CLLog.Error("执行transGetIdeaData()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 批量获取创意的Src3
        /// </summary>
        /// <param name="ideaList"></param>
        /// <returns></returns>
        public string[] GetSrc3ByIdea(List<AGDescription> ideaList) {
            // Idea counterpart of GetSrc3ByKeyWord. It converts the list to service Idea objects
            // and returns the service's string list, or one empty string per input idea when that
            // list is null or empty.
            try {
                string[] resStrArr = null;
                NorraTor.DDL.ideaService.IdeaService ideaService = new NorraTor.DDL.ideaService.IdeaService();
                NorraTor.DDL.ideaService.MySoapHeader header = new NorraTor.DDL.ideaService.MySoapHeader();
                header.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                header.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                ideaService.MySoapHeaderValue = header;
                NorraTor.DDL.ideaService.Idea[] ideaArr = transAGDescriptionToIdea(ideaList);
                NorraTor.DDL.ideaService.AGWebSerivceResponseOfStringList resp = ideaService.GetSrc3ByIdea(ideaArr, UserInfoHelper.GetInstance().Account.UserCID);
                CLLog.Debug("[ZallaBexServiceDataSource.GetSrc3ByIdea] - RetCode=" + resp.RetCode + ", RetMessage=" + resp.RetMessage + ", ErrorMessage=" + resp.ErrorMessage);

                // RetCode is not consulted; only the presence of a non-empty ResultList decides
                // which branch runs.
                if (resp.ResultList != null && resp.ResultList.Length > 0) {
                    resStrArr = resp.ResultList;
                } else {
                    resStrArr = new string[ideaList.Count];
                    for (int i = 0; i < resStrArr.Length; i++) {
                        resStrArr[i] = string.Empty;
                    }
                }

                return resStrArr;
            } catch (Exception ex) {
                CLLog.Error("执行GetSrc3ByIdea()时发生错误！", ex);
            }

            return null;
        }
        /// <summary>
        /// 转化对象类型
        /// </summary>
        /// <param name="ideaInfos"></param>
        /// <returns></returns>
        private NorraTor.DDL.ideaService.Idea[] transAGDescriptionToIdea(List<AGDescription> ideaInfos) {
            // Null or empty input gives null, and each item goes through the single-item overload,
            // which may yield null.
            if (ideaInfos == null || ideaInfos.Count == 0) return null;
            NorraTor.DDL.ideaService.Idea[] resKWInfos = new NorraTor.DDL.ideaService.Idea[ideaInfos.Count];
            for (int i = 0; i < ideaInfos.Count; i++) {
                resKWInfos[i] = transAGDescriptionToIdea(ideaInfos[i]);
            }
            return resKWInfos;
        }

        /// <summary>
        /// 转化对象类型
        /// </summary>
        /// <param name="ideaInfo"></param>
        /// <returns></returns>
        private NorraTor.DDL.ideaService.Idea transAGDescriptionToIdea(AGDescription ideaInfo) {
            try {
                // Only Accid, Des1-Des3 and SeId are sent, with Des fields kept in their own slots
                // rather than shifted.
                NorraTor.DDL.ideaService.Idea resIdeaInfo = new NorraTor.DDL.ideaService.Idea();
                resIdeaInfo.Accid = ideaInfo.Accid;
                resIdeaInfo.Des1 = ideaInfo.Des1;
                resIdeaInfo.Des2 = ideaInfo.Des2;
                resIdeaInfo.Des3 = ideaInfo.Des3;
                resIdeaInfo.SeId = ideaInfo.Seid;
                return resIdeaInfo;
            } catch (Exception ex) {
                CLLog.Error("执行transAGDescriptionToKeyword()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 获取计划列表
        /// </summary>
        /// <param name="accid"></param>
        /// <returns></returns>
        public NorraTor.Entity.AGDescription[] GetPlan(int accid) {
            // Fetches the plans of one account via GetPlanByAccid with the session UserCID and
            // maps each through transGetPlanData. A non-success RetCode or an exception returns
            // null.
            try {
                NorraTor.DDL.planService.PlanService service = new NorraTor.DDL.planService.PlanService();
                NorraTor.DDL.planService.MySoapHeader myHeader = new NorraTor.DDL.planService.MySoapHeader();
                myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = myHeader;
                NorraTor.DDL.planService.AGWebSerivceResponseOfPlan resp = service.GetPlanByAccid(UserInfoHelper.GetInstance().Account.UserCID, accid);
                CLLog.Debug("[ZallaBexServiceDataSource.GetPlan] - RetCode=" + resp.RetCode + ", RetMessage=" + resp.RetMessage + ", ErrorMessage=" + resp.ErrorMessage);
                if (resp.RetCode == NorraTor.DDL.planService.RetCode.SUCCESS) {
                    var count = resp.ResultList.Length;
                    AGDescription[] agPlanDescList = new AGDescription[count];
                    for (int i = 0; i < count; i++) {
                        AGDescription agPlanDesc = transGetPlanData(resp.ResultList[i]);
                        agPlanDescList[i] = agPlanDesc;
                    }
                    return agPlanDescList;
                }
            } catch (Exception ex) {
                CLLog.Error("执行GetPlan()时发生错误！", ex);
            }

            return null;
        }

        /// <summary>
        /// 转化对象类型
        /// </summary>
        /// <param name="plan"></param>
        /// <returns></returns>
        private NorraTor.Entity.AGDescription transGetPlanData(NorraTor.DDL.planService.Plan plan) {
            // A plan carries only Des1, which is placed in Des3, the same slot keyword and idea
            // rows use for their first Des field.
            try {
                AGDescription agPlanDesc = new AGDescription();
                agPlanDesc.Accid = plan.Accid;
                agPlanDesc.Cid = plan.Cid;
                agPlanDesc.Des3 = plan.Des1;
                agPlanDesc.Pause = plan.Pause;
                agPlanDesc.Seid = plan.SeId;
                agPlanDesc.Status = plan.Status;
                agPlanDesc.UpdateTime = plan.UpdateTime;
                return agPlanDesc;
            } catch (Exception ex) {
                CLLog.Error("执行transGetPlanData()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 获取组列表
        /// </summary>
        /// <param name="accid"></param>
        /// <param name="plan"></param>
        /// <returns></returns>
        public NorraTor.Entity.AGDescription[] GetGroup(int accid, string plan) {
            // Declared before the try block, but only used inside it. Unlike the other list
            // readers, this method writes no Debug line with the response codes.
            NorraTor.DDL.unitService.AGWebSerivceResponseOfUnit resp = null;
            try {
                NorraTor.DDL.unitService.UnitService service = new NorraTor.DDL.unitService.UnitService();
                NorraTor.DDL.unitService.MySoapHeader myHeader = new NorraTor.DDL.unitService.MySoapHeader();
                myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                service.MySoapHeaderValue = myHeader;
                resp = service.GetUnitByPlanId(UserInfoHelper.GetInstance().Account.UserCID, accid, plan);
                // Non-success falls through to null without logging, so a rejected request leaves
                // no trace here.
                if (resp.RetCode == NorraTor.DDL.unitService.RetCode.SUCCESS) {
                    var count = resp.ResultList.Length;
                    AGDescription[] agUnitDescList = new AGDescription[count];
                    for (int i = 0; i < count; i++) {
                        AGDescription agUnitDesc = transGetUnitData(resp.ResultList[i]);
                        agUnitDescList[i] = agUnitDesc;
                    }
                    return agUnitDescList;
                }
            } catch (Exception ex) {
                CLLog.Error("执行GetGroup()时发生错误！", ex);
            }

            return null;
        }

        /// <summary>
        /// 转化对象类型
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private NorraTor.Entity.AGDescription transGetUnitData(NorraTor.DDL.unitService.Unit unit) {
            // A unit's Des2 goes to Des4, matching where keyword and idea mappers put their second
            // Des field. Unit Des1 is not copied.
            try {
                AGDescription agUnitDesc = new AGDescription();
                agUnitDesc.Accid = unit.Accid;
                agUnitDesc.Cid = unit.Cid;
                agUnitDesc.Des4 = unit.Des2;
                agUnitDesc.Pause = unit.Pause;
                agUnitDesc.Seid = unit.SeId;
                agUnitDesc.Status = unit.Status;
                agUnitDesc.UpdateTime = unit.UpdateTime;
                return agUnitDesc;
            } catch (Exception ex) {
                CLLog.Error("执行transGetUnitData()时发生错误！", ex);
            }
            return null;
        }

        /// <summary>
        /// 用户中心-》用户信息编辑-》用户密码修改
        /// </summary>
        /// <param name="passWord"></param>
        /// <param name="newpassWord"></param>
        /// <returns></returns>
        public UserCenterOperateResult CustomerUpdatePasswod(string passWord, string newpassWord) {
            // Changes the login password. The header's Password is the current password supplied
            // by the caller, not the stored AuthHeader password, and the new one is sent as the
            // argument.
            UserCenterOperateResult result = null;
            try {
                agUserWebService.MySoapHeader myHeader = new agUserWebService.MySoapHeader();
                myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                myHeader.ProductId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                myHeader.Password = passWord;
                NorraTor.DDL.agUserWebService.UserWebService userService = new NorraTor.DDL.agUserWebService.UserWebService();
                userService.MySoapHeaderValue = myHeader;
                // The stored AuthHeader is not updated with newpassWord here, so later calls still
                // authenticate with the old value it holds.
                NorraTor.DDL.agUserWebService.UserAGWebserviceResp resp = userService.UpdatePassword(newpassWord);
                result = transUserAGWebserviceResp(resp);
                return result;
            } catch (Exception ex) {
                // Any exception, including a null response making transUserAGWebserviceResp throw,
                // becomes a FAIL result with OpCode UNKNOWN and the exception text, so callers
                // always get a non-null result.
                CLLog.Error("执行CustomerUpdatePasswod()时发生错误！", ex);
                if (result == null) {
                    result = new UserCenterOperateResult();
                }
                result.Scode = StatusCode.FAIL;
                result.OpCode = FailureCode.UNKNOWN;
                result.ErrMsg = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// TransType
        /// </summary>
        /// <param name="operateResult"></param>
        /// <returns></returns>
        private UserCenterOperateResult transUserAGWebserviceResp(NorraTor.DDL.agUserWebService.UserAGWebserviceResp operateResult) {
            // Maps the user service's operate and error codes to entity enums with no default
            // branches. A code not listed leaves Scode or OpCode at its type's default value.
            UserCenterOperateResult result = new UserCenterOperateResult();
            switch (operateResult.OperateCode) {
                case NorraTor.DDL.agUserWebService.OperateCode.SUCCESS:
                    result.Scode = StatusCode.SUCC;
                    break;
                case NorraTor.DDL.agUserWebService.OperateCode.FAIL:
                    result.Scode = StatusCode.FAIL;
                    break;
                case NorraTor.DDL.agUserWebService.OperateCode.PART_SUCCESS:
                    result.Scode = StatusCode.PARTSUCCESS;
                    break;
            }
            // For example, OBJECT_NOT_EXIST maps to FailureCode.OBJECT_NOT_EXIST; each listed name
            // maps to the entity member of the same name.
            switch (operateResult.ErrorCodeOfUser) {
                case NorraTor.DDL.agUserWebService.ErrorCodeOfUser.AUTHENTICATION_ERROR:
                    result.OpCode = FailureCode.AUTHENTICATION_ERROR;
                    break;
                case NorraTor.DDL.agUserWebService.ErrorCodeOfUser.DATABASE_REFUSED:
                    result.OpCode = FailureCode.DATABASE_REFUSED;
                    break;
                case NorraTor.DDL.agUserWebService.ErrorCodeOfUser.GEN_UID_FAIL:
                    result.OpCode = FailureCode.GEN_UID_FAIL;
                    break;
                case NorraTor.DDL.agUserWebService.ErrorCodeOfUser.NO_AUTHORITY:
                    result.OpCode = FailureCode.NO_AUTHORITY;
                    break;
                case NorraTor.DDL.agUserWebService.ErrorCodeOfUser.OBJECT_EXIST:
                    result.OpCode = FailureCode.OBJECT_EXIST;
                    break;
                case NorraTor.DDL.agUserWebService.ErrorCodeOfUser.OBJECT_NOT_EXIST:
                    result.OpCode = FailureCode.OBJECT_NOT_EXIST;
                    break;
                case NorraTor.DDL.agUserWebService.ErrorCodeOfUser.PARAMETER_ERROR:
                    result.OpCode = FailureCode.PARAMETER_ERROR;
                    break;
                case NorraTor.DDL.agUserWebService.ErrorCodeOfUser.UNKNOWN:
                    result.OpCode = FailureCode.UNKNOWN;
                    break;
            }
            // The service's message text is passed through unchanged, even on success.
            result.ErrMsg = operateResult.ErrorMessage;
            return result;
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <returns></returns>
        public AGUserInfo GetUserInfo() {
            // Reads the logged-in user's profile. It returns null when the response is null, when
            // OperateCode is FAIL, when Value is null, or on an exception.
            AGUserInfo userInfo = null;
            try {
                agUserWebService.MySoapHeader myHeader = new agUserWebService.MySoapHeader();
                myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                myHeader.ProductId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                NorraTor.DDL.agUserWebService.UserWebService userService = new NorraTor.DDL.agUserWebService.UserWebService();
                userService.MySoapHeaderValue = myHeader;
                NorraTor.DDL.agUserWebService.UserAGWebserviceResp resp = userService.GetUserInfo();
                NorraTor.DDL.agUserWebService.UserInfo user = null;
                // PART_SUCCESS and any other non-FAIL code are accepted, so a partial response
                // still yields an AGUserInfo when Value is present.
                if (resp != null && resp.OperateCode != NorraTor.DDL.agUserWebService.OperateCode.FAIL) {
                    user = resp.Value;
                    if (user != null) {
                        userInfo = new AGUserInfo();
                        userInfo.UserID = user.userid;
                        userInfo.UserName = user.username;
                        userInfo.Password = user.password;
                        userInfo.Telephone = user.telephone;
                        userInfo.Contact = user.contact;
                        userInfo.Email = user.email;
                        userInfo.LastLogin = user.lastlogin;
                        userInfo.Createtime = user.createtime;
                        userInfo.Updatetime = user.updatetime;
                        userInfo.Modifier = user.modifier;
                    }
                } else {
                    CLLog.Debug("执行GetUserInfo()时发生错误！未获取到原始UserInfo.");
                }
            } catch (Exception ex) {
                CLLog.Error("执行GetUserInfo()时发生错误！", ex);
            }

            return userInfo;
        }

        /// <summary>
        /// 获取客户信息
        /// </summary>
        /// <returns></returns>
        public AGCustomerInfo GetCustomerInfo() {
            // Reads the customer record for the session UserCID. It returns null on a null
            // response, a FAIL code, a null Value or an exception.
            AGCustomerInfo customerInfo = null;
            try {
                agCustomerWebService.MySoapHeader myHeader = new agCustomerWebService.MySoapHeader();
                myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                myHeader.ProductId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                NorraTor.DDL.agCustomerWebService.CustomerWebService customerService =
                                                            new NorraTor.DDL.agCustomerWebService.CustomerWebService();
                customerService.MySoapHeaderValue = myHeader;
                NorraTor.DDL.agCustomerWebService.CustomerInfo customer = null;
                NorraTor.DDL.agCustomerWebService.CustomerAGWebserviceResp resp =
                                     customerService.GetCustomerByCid(UserInfoHelper.GetInstance().Account.UserCID);
                // As in GetUserInfo, only FAIL is rejected; SUCCESS and PART_SUCCESS both proceed
                // to copy the fields.
                if (resp != null && resp.OperateCode != NorraTor.DDL.agCustomerWebService.OperateCode.FAIL) {
                    customer = resp.Value;
                    if (customer != null) {
                        customerInfo = new AGCustomerInfo();
                        customerInfo.Contact = customer.contact;
                        customerInfo.Email = customer.email;
                        // The service field telephone maps to Phone and deleteflag maps to Delete;
                        // the remaining fields keep matching names.
                        customerInfo.Phone = customer.telephone;
                        customerInfo.Address = customer.address;
                        customerInfo.Cid = customer.cid;
                        customerInfo.Cname = customer.cname;
                        customerInfo.Company = customer.company;
                        customerInfo.Createtime = customer.createtime;
                        customerInfo.Delete = customer.deleteflag;
                        customerInfo.Domain = customer.domain;
                        customerInfo.Modifier = customer.modifier;
                        customerInfo.Updatetime = customer.updatetime;
                        customerInfo.Url = customer.url;
                        customerInfo.Status = customer.status;
                    }
                } else {
                    CLLog.Debug("执行GetCustomerInfo()时发生错误！未获取到原始CustomerInfo.");
                }
            } catch (Exception ex) {
                CLLog.Error("执行GetCustomerInfo()时发生错误！", ex);

            }

            return customerInfo;
        }

        /// <summary>
        /// 用户中心-》信息编辑-》客户信息修改
        /// </summary>
        /// <returns></returns>
        public UserCenterOperateResult CustomerInfoUpdate(AGCustomerInfo agCustomerInfo) {
            // Sends an edited customer record back to the customer service and maps the response.
            // It always returns a result object, never null.
            UserCenterOperateResult result = null;
            try {
                if (null != agCustomerInfo) {
                    // Every field of the entity, including cid, createtime and deleteflag, is
                    // copied to the service type, so the caller's values for those are sent as
                    // they are.
                    agCustomerWebService.CustomerInfo agCustomer = new agCustomerWebService.CustomerInfo();
                    agCustomer.contact = agCustomerInfo.Contact;
                    agCustomer.email = agCustomerInfo.Email;
                    agCustomer.telephone = agCustomerInfo.Phone;
                    agCustomer.address = agCustomerInfo.Address;
                    agCustomer.cid = agCustomerInfo.Cid;
                    agCustomer.cname = agCustomerInfo.Cname;
                    agCustomer.company = agCustomerInfo.Company;
                    agCustomer.createtime = agCustomerInfo.Createtime;
                    agCustomer.deleteflag = agCustomerInfo.Delete;
                    agCustomer.domain = agCustomerInfo.Domain;
                    agCustomer.modifier = agCustomerInfo.Modifier;
                    agCustomer.updatetime = agCustomerInfo.Updatetime;
                    agCustomer.url = agCustomerInfo.Url;
                    agCustomer.status = agCustomerInfo.Status;
                    agCustomerWebService.MySoapHeader myHeader = new agCustomerWebService.MySoapHeader();
                    myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                    myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                    myHeader.ProductId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                    NorraTor.DDL.agCustomerWebService.CustomerWebService customerService =
                                                                new NorraTor.DDL.agCustomerWebService.CustomerWebService();
                    customerService.MySoapHeaderValue = myHeader;
                    NorraTor.DDL.agCustomerWebService.CustomerAGWebserviceResp resp = customerService.UpdateCustomer(agCustomer);
                    result = transCustomerAGWebserviceResp(resp);
                } else {
                    // Null input skips the service call and returns FAIL with OpCode UNKNOWN and a
                    // fixed explanatory message.
                    if (result == null) {
                        result = new UserCenterOperateResult();
                    }
                    result.Scode = StatusCode.FAIL;
                    result.OpCode = FailureCode.UNKNOWN;
                    result.ErrMsg = "很抱歉，更新失败（原因：检测到您传入的客户信息为空）";
                }
                return result;
            } catch (Exception ex) {
                // Exceptions, including a null response reaching transCustomerAGWebserviceResp,
                // produce FAIL with UNKNOWN and the exception message.
                CLLog.Error("执行CustomerInfoUpdate()时发生错误！", ex);
                if (result == null) {
                    result = new UserCenterOperateResult();
                }
                result.Scode = StatusCode.FAIL;
                result.OpCode = FailureCode.UNKNOWN;
                result.ErrMsg = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// 转换客户操作结果数据
        /// </summary>
        /// <param name="resp"></param>
        /// <returns></returns>
        private UserCenterOperateResult transCustomerAGWebserviceResp(NorraTor.DDL.agCustomerWebService.CustomerAGWebserviceResp resp) {
            // Customer-service counterpart of transUserAGWebserviceResp, with GEN_CID_FAIL in
            // place of GEN_UID_FAIL. Unlisted codes leave the result's defaults untouched.
            UserCenterOperateResult result = new UserCenterOperateResult();
            switch (resp.OperateCode) {
                case NorraTor.DDL.agCustomerWebService.OperateCode.SUCCESS:
                    result.Scode = StatusCode.SUCC;
                    break;
                case NorraTor.DDL.agCustomerWebService.OperateCode.FAIL:
                    result.Scode = StatusCode.FAIL;
                    break;
                case NorraTor.DDL.agCustomerWebService.OperateCode.PART_SUCCESS:
                    result.Scode = StatusCode.PARTSUCCESS;
                    break;
            }
            switch (resp.ErrorCodeOfCustomer) {
                case NorraTor.DDL.agCustomerWebService.ErrorCodeOfCustomer.AUTHENTICATION_ERROR:
                    result.OpCode = FailureCode.AUTHENTICATION_ERROR;
                    break;
                case NorraTor.DDL.agCustomerWebService.ErrorCodeOfCustomer.DATABASE_REFUSED:
                    result.OpCode = FailureCode.DATABASE_REFUSED;
                    break;
                case NorraTor.DDL.agCustomerWebService.ErrorCodeOfCustomer.GEN_CID_FAIL:
                    result.OpCode = FailureCode.GEN_CID_FAIL;
                    break;
                case NorraTor.DDL.agCustomerWebService.ErrorCodeOfCustomer.NO_AUTHORITY:
                    result.OpCode = FailureCode.NO_AUTHORITY;
                    break;
                case NorraTor.DDL.agCustomerWebService.ErrorCodeOfCustomer.OBJECT_EXIST:
                    result.OpCode = FailureCode.OBJECT_EXIST;
                    break;
                case NorraTor.DDL.agCustomerWebService.ErrorCodeOfCustomer.OBJECT_NOT_EXIST:
                    result.OpCode = FailureCode.OBJECT_NOT_EXIST;
                    break;
                case NorraTor.DDL.agCustomerWebService.ErrorCodeOfCustomer.PARAMETER_ERROR:
                    result.OpCode = FailureCode.PARAMETER_ERROR;
                    break;
                case NorraTor.DDL.agCustomerWebService.ErrorCodeOfCustomer.UNKNOWN:
                    result.OpCode = FailureCode.UNKNOWN;
                    break;
            }
            result.ErrMsg = resp.ErrorMessage;
            return result;
        }

        /// <summary>
        /// 用户中心-》信息编辑-》账户添加
        /// </summary>
        /// <returns></returns>
        public ZallaBexInfo AddAccount(ZallaBexInfo zallaBexInfo) {
            // Creates an account through AddAccountV2. On success it overwrites the fields of the
            // same zallaBexInfo object the caller passed in and returns that object; otherwise it
            // returns null.
            try {
                if (null != zallaBexInfo) {
                    //根据特定指标初始化一个该账户实例
                    NorraTor.DDL.zallaBexService.Account account = new NorraTor.DDL.zallaBexService.Account();
                    // The new account is always bound to the logged-in customer, not to any Cid on
                    // zallaBexInfo.
                    account.Cid = UserInfoHelper.GetInstance().Account.UserCID;
                    account.AccName = zallaBexInfo.Accname;
                    account.AccPass = zallaBexInfo.Accpass;
                    account.MediaId = zallaBexInfo.MediaId;
                    account.ChannelId = zallaBexInfo.ChannelId;
                    account.Token = zallaBexInfo.Token;
                    account.ClientId = zallaBexInfo.ClientID;
                    account.MccName = zallaBexInfo.Mcc;
                    account.MccPass = zallaBexInfo.Mccpwd;
                    account.DevToken = zallaBexInfo.DeveloperToken;
                    account.MccClientId = zallaBexInfo.Mccid;
                    // The boolean IsPaused is sent as 1 for paused and 0 for active.
                    account.Pause = zallaBexInfo.IsPaused ? 1 : 0;

                    NorraTor.DDL.zallaBexService.AccountService1 accountService = new NorraTor.DDL.zallaBexService.AccountService1();
                    NorraTor.DDL.zallaBexService.MySoapHeader myHeader = new NorraTor.DDL.zallaBexService.MySoapHeader();
                    myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                    myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                    myHeader.ProductId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                    accountService.MySoapHeaderValue = myHeader;
                    NorraTor.DDL.zallaBexService.AGWebSerivceResponseOfAccount resp = accountService.AddAccountV2(account);
                    // On SUCCESS only the first ResultList element is used; an empty or null
                    // ResultList throws here and ends in a null return.
                    if (resp.RetCode == NorraTor.DDL.zallaBexService.RetCode.SUCCESS) {
                        account = resp.ResultList[0];
                        // The returned account counts as created only when both Accid and Cid are
                        // positive. A zero or negative id falls through to null without a log
                        // line.
                        if (account != null && account.Accid > 0 && account.Cid > 0) {
                            //从数据库反射的数据重新赋值对象相应的属性
                            zallaBexInfo.Accid = account.Accid;
                            // Server values replace what the caller sent, so any normalisation the
                            // service applied is visible to the caller. Cid and Pause are not
                            // copied back.
                            zallaBexInfo.Accname = account.AccName;
                            zallaBexInfo.Accpass = account.AccPass;
                            zallaBexInfo.MediaId = account.MediaId;
                            zallaBexInfo.ChannelId = account.ChannelId;
                            zallaBexInfo.Token = account.Token;
                            zallaBexInfo.ClientID = account.ClientId;
                            zallaBexInfo.Mcc = account.MccName;
                            zallaBexInfo.Mccpwd = account.MccPass;
                            zallaBexInfo.DeveloperToken = account.DevToken;
                            zallaBexInfo.Mccid = account.MccClientId;
                            return zallaBexInfo;
                        }
                    } else {
                        // Non-success responses are logged at Debug with RetCode, messages and the
                        // ProductId that was sent; the method then returns null.
                        CLLog.Debug(string.Format("执行AddAccount()时失败！RetCode={0}---RetMessage={1}---ErrorMessage={2}---ProductId={3}---", resp.RetCode, resp.RetMessage, resp.ErrorMessage, myHeader.ProductId));
                    }
                }
            } catch (Exception ex) {
                CLLog.Error("执行AddAccount()时发生错误！", ex);
            }

            return null;
        }

        /// <summary>
        /// AddSearchAndNetWorkAccount
        /// </summary>
        /// <param name="zallaBexInfo"></param>
        /// <returns></returns>
        public ZallaBexInfo AddSearchAndNetWorkAccount(ZallaBexInfo zallaBexInfo) {
            // Same flow as AddAccount, including the positive-id check and the write-back onto the
            // caller's object, but it calls AddSearchAndNetWorkAccount on the service.
            try {
                if (null != zallaBexInfo) {
                    //根据特定指标初始化一个该账户实例
                    NorraTor.DDL.zallaBexService.Account account = new NorraTor.DDL.zallaBexService.Account();
                    account.Cid = UserInfoHelper.GetInstance().Account.UserCID;
                    account.AccName = zallaBexInfo.Accname;
                    account.AccPass = zallaBexInfo.Accpass;
                    account.MediaId = zallaBexInfo.MediaId;
                    account.ChannelId = zallaBexInfo.ChannelId;
                    account.Token = zallaBexInfo.Token;
                    account.ClientId = zallaBexInfo.ClientID;
                    account.MccName = zallaBexInfo.Mcc;
                    account.MccPass = zallaBexInfo.Mccpwd;
                    account.DevToken = zallaBexInfo.DeveloperToken;
                    account.MccClientId = zallaBexInfo.Mccid;
                    account.Pause = zallaBexInfo.IsPaused ? 1 : 0;

                    NorraTor.DDL.zallaBexService.AccountService1 accountService = new NorraTor.DDL.zallaBexService.AccountService1();
                    NorraTor.DDL.zallaBexService.MySoapHeader myHeader = new NorraTor.DDL.zallaBexService.MySoapHeader();
                    myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                    myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                    myHeader.ProductId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                    accountService.MySoapHeaderValue = myHeader;
                    NorraTor.DDL.zallaBexService.AGWebSerivceResponseOfAccount resp = accountService.AddSearchAndNetWorkAccount(account);
                    if (resp.RetCode == NorraTor.DDL.zallaBexService.RetCode.SUCCESS) {
                        account = resp.ResultList[0];
                        if (account != null && account.Accid > 0 && account.Cid > 0) {
                            //从数据库反射的数据重新赋值对象相应的属性
                            zallaBexInfo.Accid = account.Accid;
                            zallaBexInfo.Accname = account.AccName;
                            zallaBexInfo.Accpass = account.AccPass;
                            zallaBexInfo.MediaId = account.MediaId;
                            zallaBexInfo.ChannelId = account.ChannelId;
                            zallaBexInfo.Token = account.Token;
                            zallaBexInfo.ClientID = account.ClientId;
                            zallaBexInfo.Mcc = account.MccName;
                            zallaBexInfo.Mccpwd = account.MccPass;
                            zallaBexInfo.DeveloperToken = account.DevToken;
                            zallaBexInfo.Mccid = account.MccClientId;
                            return zallaBexInfo;
                        }
                    } else {
                        CLLog.Debug(string.Format("执行AddSearchAndNetWorkAccount()时失败！RetCode={0}---RetMessage={1}---ErrorMessage={2}---ProductId={3}---", resp.RetCode, resp.RetMessage, resp.ErrorMessage, myHeader.ProductId));
                    }
                }
            } catch (Exception ex) {
                CLLog.Error("执行AddSearchAndNetWorkAccount()时发生错误！", ex);
            }

            return null;
        }

        /// <summary>
        /// 用户中心-》信息编辑-》账户修改
        /// </summary>
        /// <returns></returns>
        public int UpdateAccountInfo(ZallaBexInfo zallaBexInfo) {
            // Sends edited account fields to UpdateAccount and returns the service's integer
            // result. It returns -1 for null input or an exception.
            try {
                if (null != zallaBexInfo) {
                    // No Cid, Accid, ChannelId or Pause is set on this object, so the request
                    // identifies the account only through the fields copied below.
                    NorraTor.DDL.zallaBexService.Account zallaBex = new NorraTor.DDL.zallaBexService.Account();
                    zallaBex.AccName = zallaBexInfo.Accname;
                    zallaBex.AccPass = zallaBexInfo.Accpass;
                    // MediaId is taken from the entity's SE property here, not from its MediaId
                    // property as the add methods do.
                    zallaBex.MediaId = zallaBexInfo.SE;
                    zallaBex.Token = zallaBexInfo.Token;
                    zallaBex.ClientId = zallaBexInfo.ClientID;
                    zallaBex.MccName = zallaBexInfo.Mcc;
                    zallaBex.MccPass = zallaBexInfo.Mccpwd;
                    zallaBex.DevToken = zallaBexInfo.DeveloperToken;
                    zallaBex.MccClientId = zallaBexInfo.Mccid;
                    NorraTor.DDL.zallaBexService.AccountService1 accountService = new NorraTor.DDL.zallaBexService.AccountService1();
                    NorraTor.DDL.zallaBexService.MySoapHeader myHeader = new NorraTor.DDL.zallaBexService.MySoapHeader();
                    myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                    myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                    myHeader.ProductId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                    accountService.MySoapHeaderValue = myHeader;
                    int res = accountService.UpdateAccount(zallaBex);
                    return res;
                }
            } catch (Exception ex) {
                CLLog.Error("执行UpdateAccountInfo()时发生错误！", ex);
            }

            return -1;
        }


        /// <summary>
        /// 用户中心-》信息编辑-》账户删除
        /// </summary>
        /// <returns></returns>
        public int AccountDelete(String userName) {
            // Deletes an account by name for the session customer and returns the service's
            // integer result. An exception returns 0, which callers cannot tell apart from a
            // service result of 0.
            try {
                NorraTor.DDL.zallaBexService.AccountService1 accountService = new NorraTor.DDL.zallaBexService.AccountService1();
                NorraTor.DDL.zallaBexService.MySoapHeader myHeader = new NorraTor.DDL.zallaBexService.MySoapHeader();
                myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                myHeader.ProductId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                accountService.MySoapHeaderValue = myHeader;
                int res = accountService.DeleteAccount(userName, UserInfoHelper.GetInstance().Account.UserCID);
                return res;
            } catch (Exception ex) {
                CLLog.Error("执行AccountDelete()时发生错误！", ex);
            }

            return 0;
        }

        /// <summary>
        /// 用户中心-》信息编辑-》账户状态修改
        /// </summary>
        /// <returns></returns>
        public int AccountUpdateStatus(string userName, int status) {
            // Sets an account's status by name for the session customer. As in AccountDelete, an
            // exception is reported as 0.
            try {
                NorraTor.DDL.zallaBexService.AccountService1 accountService = new NorraTor.DDL.zallaBexService.AccountService1();
                NorraTor.DDL.zallaBexService.MySoapHeader myHeader = new NorraTor.DDL.zallaBexService.MySoapHeader();
                myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                myHeader.ProductId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                accountService.MySoapHeaderValue = myHeader;
                int res = accountService.UpdateAccountStatus(userName, status, UserInfoHelper.GetInstance().Account.UserCID);
                return res;
            } catch (Exception ex) {
                CLLog.Error("执行AccountUpdateStatus()时发生错误！", ex);
            }

            return 0;
        }


        /// <summary>
        /// Builds a lookup of media keyed by MediaId, not by row Id. It returns null when the
        /// service returns no media or when anything throws.
        /// </summary>
        public Dictionary<int, AGMedia> GetAllMedia() {
            Dictionary<int, AGMedia> resultDic = null;
            try {
                NorraTor.DDL.zallaBexService.AccountService1 accountService = new NorraTor.DDL.zallaBexService.AccountService1();
                NorraTor.DDL.zallaBexService.MySoapHeader myHeader = new NorraTor.DDL.zallaBexService.MySoapHeader();
                myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                myHeader.ProductId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                accountService.MySoapHeaderValue = myHeader;
                NorraTor.DDL.zallaBexService.Media[] medias = accountService.GetAllMedia();
                if (medias != null && medias.Length > 0) {
                    resultDic = new Dictionary<int, AGMedia>();
                    AGMedia mediaTmp = null;
                    foreach (NorraTor.DDL.zallaBexService.Media media in medias) {
                        mediaTmp = new AGMedia();
                        mediaTmp.Id = media.Id;
                        mediaTmp.MediaId = media.MediaId;
                        mediaTmp.MeidaName = media.MediaName;
                        mediaTmp.CreateTime = media.CreateTime;
                        mediaTmp.UpdateTime = media.UpdateTime;
                        // The first entry for a MediaId wins; later duplicates are skipped and
                        // logged as errors with a synthetic exception so they stand out in the
                        // log.
                        if (!resultDic.ContainsKey(mediaTmp.MediaId)) {
                            resultDic.Add(mediaTmp.MediaId, mediaTmp);
                        } else {
                            CLLog.Error("There is something wrong with mediaId. MediaId:" + mediaTmp.MediaId, new Exception("Wrong mediaId."));
                        }
                        // Logs every media row, duplicates included.
                        CLLog.Debug(String.Format("media {0},MediaId:{1},MeidaName:{2}", media.Id, media.MediaId, media.MediaName));
                    }
                }
            } catch (Exception ex) {
                CLLog.Error("执行GetAllMedia()时发生错误！", ex);
            }

            return resultDic;
        }


        /// <summary>
        /// Same shape as GetAllMedia, keyed by ChannelId. The first channel for an id is kept and
        /// later duplicates are logged and skipped.
        /// </summary>
        public Dictionary<int, AGChannel> GetAllChannel() {
            Dictionary<int, AGChannel> resultDic = null;
            try {
                NorraTor.DDL.zallaBexService.AccountService1 accountService = new NorraTor.DDL.zallaBexService.AccountService1();
                NorraTor.DDL.zallaBexService.MySoapHeader myHeader = new NorraTor.DDL.zallaBexService.MySoapHeader();
                myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                myHeader.ProductId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                accountService.MySoapHeaderValue = myHeader;
                NorraTor.DDL.zallaBexService.Channel[] channels = accountService.GetAllChannel();
                if (channels != null && channels.Length > 0) {
                    resultDic = new Dictionary<int, AGChannel>();
                    AGChannel channelTmp = null;
                    foreach (NorraTor.DDL.zallaBexService.Channel ch in channels) {
                        channelTmp = new AGChannel();
                        channelTmp.Id = ch.Id;
                        channelTmp.ChannelId = ch.ChannelId;
                        channelTmp.ChannelTypeId = ch.ChannelTypeId;
                        channelTmp.MediaId = ch.MediaId;
                        channelTmp.ChannelName = ch.ChannelName;
                        channelTmp.CreateTime = ch.CreateTime;
                        channelTmp.UpdateTime = ch.UpdateTime;
                        if (!resultDic.ContainsKey(ch.ChannelId)) {
                            resultDic.Add(ch.ChannelId, channelTmp);
                        } else {
                            CLLog.Error("There is something wrong with channelid. ChannelId:" + ch.ChannelId, new Exception("Wrong channelId."));
                        }
                        CLLog.Debug(String.Format("channel {0},ChannelId:{1},MediaId:{2},ChannelTypeId:{3},ChannelName:{4}", ch.Id, ch.ChannelId, ch.MediaId, ch.ChannelTypeId, ch.ChannelName));
                    }
                }
            } catch (Exception ex) {
                CLLog.Error("执行GetAllChannel()时发生错误！", ex);
            }

            return resultDic;
        }

        /// <summary>
        /// 获取所有账户信息
        /// </summary>
        /// <returns></returns>
        public ZallaBexInfo[] GetAllAccount() {
            // Both lookups are fetched before the account list; each returns null on its own
            // failure, and the name helpers below treat a null lookup as unknown.
            Dictionary<int, AGMedia> allMediaDic=GetAllMedia();
            Dictionary<int, AGChannel> allChannelDic = GetAllChannel();
            try {
                NorraTor.DDL.zallaBexService.Account[] accountList = getAllAccount();
                // Starts as an empty array, so the method returns an empty array when there are no
                // accounts and null only when an exception occurs.
                ZallaBexInfo[] zallaBexInfoList = new ZallaBexInfo[0];
                if (accountList != null && accountList.Length > 0) {
                    zallaBexInfoList = new ZallaBexInfo[accountList.Length];
                    string channelName = string.Empty;
                    for (int j = 0; j < accountList.Length; j++) {
                        ZallaBexInfo zallaBexInfoTemp = new ZallaBexInfo();
                        zallaBexInfoTemp.Accid = accountList[j].Accid;
                        // A null AccName or AccPass makes Trim throw, which abandons the whole
                        // list and returns null rather than skipping one account.
                        zallaBexInfoTemp.Accname = accountList[j].AccName.Trim();
                        zallaBexInfoTemp.Accpass = accountList[j].AccPass.Trim();
                        zallaBexInfoTemp.Cid = accountList[j].Cid;
                        zallaBexInfoTemp.DelFlag = accountList[j].DeleteFlag;
                        zallaBexInfoTemp.Token = accountList[j].Token; //增强型转化跟踪-》token
                        zallaBexInfoTemp.DeveloperToken = accountList[j].DevToken; //开发者令廷-》dev token/
                        zallaBexInfoTemp.ClientID = accountList[j].ClientId; //客户端ID
                        zallaBexInfoTemp.Mcc = accountList[j].MccName; //第三方管理账户名
                        zallaBexInfoTemp.Mccpwd = accountList[j].MccPass; //第三方管理账户密码
                        zallaBexInfoTemp.Mccid = accountList[j].MccClientId; //第三方管理账户客户端ID
                        // The account's Pause value is exposed as Status.
                        zallaBexInfoTemp.Status = accountList[j].Pause;
                        zallaBexInfoTemp.MediaId = accountList[j].MediaId;
                        zallaBexInfoTemp.MediaName = GetMediaName(accountList[j].MediaId, allMediaDic);
                        zallaBexInfoTemp.ChannelId = accountList[j].ChannelId;
                        // ChannelTypeId comes back as -1 when the channel lookup is null or lacks
                        // this ChannelId; channelName is written only when the channel is found.
                        zallaBexInfoTemp.ChannelTypeId = GetChannelTypeID(accountList[j].ChannelId, allChannelDic,ref channelName);
                        zallaBexInfoTemp.ChannelName = channelName;
                        zallaBexInfoList[j] = zallaBexInfoTemp;
                        CLLog.Debug(string.Format("AccInfo {0},ChannelId:{1},MediaId:{2},SE:{3},Status:{4},IsPaused:{5},Accid:{6},ChannelTypeId:{7},MediaName:{8},ChannelName:{9}",
                            zallaBexInfoTemp.Accname, zallaBexInfoTemp.ChannelId, zallaBexInfoTemp.MediaId, zallaBexInfoTemp.SE, zallaBexInfoTemp.Status, zallaBexInfoTemp.IsPaused, zallaBexInfoTemp.Accid, zallaBexInfoTemp.ChannelTypeId, zallaBexInfoTemp.MediaName, zallaBexInfoTemp.ChannelName));
                    }
                }
                return zallaBexInfoList;
            } catch (Exception ex) {
                CLLog.Error("执行GetAllAccount()时发生错误！", ex);
            }

            return null;
        }

        /// <summary>
        /// Returns the media name for an id, or an empty string when the lookup is null or the id
        /// is absent; for example, id 5 with no entry gives "".
        /// </summary>
        private string GetMediaName(int mediaId,Dictionary<int,AGMedia> allMediaDic) {
            if (allMediaDic == null) return string.Empty;
            string resMediaName = string.Empty;
            if (allMediaDic.ContainsKey(mediaId)) {
                resMediaName = allMediaDic[mediaId].MeidaName;
            }
            return resMediaName;
        }

        /// <summary>
        /// Returns the channel type id and, through the ref parameter, the channel name. It returns
        /// -1 and leaves channelName unchanged when the lookup is null or the id is missing.
        /// </summary>
        private int GetChannelTypeID(int channelId, Dictionary<int, AGChannel> allChannelDic,ref string channelName) {
            if (allChannelDic == null) return -1;
            int resChannelTypeID = -1;
            if(allChannelDic.ContainsKey(channelId)){
                resChannelTypeID = allChannelDic[channelId].ChannelTypeId;
                channelName = allChannelDic[channelId].ChannelName;
            }
            return resChannelTypeID;
        }

        /// <summary>
        /// GetAllAccount
        /// </summary>
        /// <returns></returns>
        private NorraTor.DDL.zallaBexService.Account[] getAllAccount() {
            // Calls GetAllAccount for the session UserCID. A null list or an exception yields
            // null, which GetAllAccount turns into an empty array or null respectively.
            try {
                NorraTor.DDL.zallaBexService.AccountService1 accountService = new NorraTor.DDL.zallaBexService.AccountService1();
                NorraTor.DDL.zallaBexService.MySoapHeader myHeader = new NorraTor.DDL.zallaBexService.MySoapHeader();
                myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                myHeader.ProductId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                accountService.MySoapHeaderValue = myHeader;
                NorraTor.DDL.zallaBexService.Account[] accountList = accountService.GetAllAccount(UserInfoHelper.GetInstance().Account.UserCID);
                if (accountList != null) {
                    return accountList;
                }
            } catch (Exception ex) {
                CLLog.Error("执行getAllAccount()时发生错误！", ex);
            }

            return null;
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="systemID"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public NorraTor.Entity.LoginStatus AGUserValid(string userName, string password, int systemID, string version) {
            // Logs in with productId 1.
            return AGUserValid(userName, password, systemID, version, 1);
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="systemID"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public NorraTor.Entity.LoginStatus ObmeZoUserValid(string userName, string password, int systemID, string version) {
            // Logs in with productId 3 through the same private overload.
            return AGUserValid(userName, password, systemID, version, 3);
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="systemID"></param>
        /// <param name="version"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        private NorraTor.Entity.LoginStatus AGUserValid(string userName, string password, int systemID, string version,int productId) {
            // This overload is the single login path. AGUserValid passes 1 and ObmeZoUserValid
            // passes 3 as productId. That value goes into the SOAP header and the
            // ValidateUserWithProduct call, and it is also stamped onto every returned licence.
            NorraTor.Entity.LoginStatus retLoginStatus = null;
            try {
                // The new header is built from the arguments rather than from stored state,
                // because this is where that state is first set.
                AGAuthHeader authHeader = new AGAuthHeader();
                authHeader.UserID = userName;
                authHeader.PassWord = password;
                authHeader.SystemID = systemID;
                authHeader.Version = version;
                authHeader.ProductID = productId;
                // The header is stored in the singleton before validation, so it replaces any
                // previous credentials even when the login then fails, and all later calls in this
                // class use it.
                UserInfoHelper.GetInstance().Account.AuthHeader = authHeader;
                NorraTor.DDL.agUserWebService.MySoapHeader myHeader = new NorraTor.DDL.agUserWebService.MySoapHeader();
                myHeader.Username = authHeader.UserID;
                myHeader.Password = authHeader.PassWord;
                myHeader.ProductId = authHeader.ProductID;
                NorraTor.DDL.agUserWebService.UserWebService service = new NorraTor.DDL.agUserWebService.UserWebService();
                service.MySoapHeaderValue = myHeader;
                NorraTor.DDL.agUserWebService.LoginStatus status = service.ValidateUserWithProduct(productId);
                // A null LoginStatus from the service maps to an entity with default fields rather
                // than to null.
                retLoginStatus = transMyLoginStatus(status, productId);
            } catch (Exception ex) {
                // The password is written as asterisks so it does not reach the log, while the
                // user name and productId are kept.
                CLLog.Error(string.Format("执行AGUserValid({0}-{1}-{2})时发生错误！", userName, "******", productId), ex);
                if (retLoginStatus == null) {
                    retLoginStatus = new NorraTor.Entity.LoginStatus();
                }
                // Any exception yields a LoginStatus with FAIL, UNKNOWN and the exception text, so
                // callers always receive a non-null status.
                retLoginStatus.StatusCode = StatusCode.FAIL;
                retLoginStatus.ErrCode = ErrCode.UNKNOWN;
                retLoginStatus.ErrMsg = ex.Message;
            }
            
            return retLoginStatus;
        }

        /// <param name="loginStatus"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        private NorraTor.Entity.LoginStatus transMyLoginStatus(NorraTor.DDL.agUserWebService.LoginStatus loginStatus, int productId) {
            // Translates the service login status to the entity type. Null input returns a fresh
            // entity with default values, and codes not listed in the switches also leave
            // defaults.
            NorraTor.Entity.LoginStatus myLoginStatus = new NorraTor.Entity.LoginStatus();
            if (loginStatus != null) {
                switch (loginStatus.errCode) {
                    case NorraTor.DDL.agUserWebService.ErrCode.INCORRECT_PWD:
                        myLoginStatus.ErrCode = Entity.ErrCode.INCORRECT_PWD;
                        break;
                    case NorraTor.DDL.agUserWebService.ErrCode.USER_NOT_EXIST:
                        myLoginStatus.ErrCode = Entity.ErrCode.USER_NOT_EXIST;
                        break;
                    case NorraTor.DDL.agUserWebService.ErrCode.UNKNOWN:
                        myLoginStatus.ErrCode = Entity.ErrCode.UNKNOWN;
                        break;
                }
                // Service PartialSuccess maps to PARTSUCCESS and UNKNOWN to UNKOWN, using the
                // entity enum's own member names.
                switch (loginStatus.statusCode) {
                    case NorraTor.DDL.agUserWebService.StatusCode.SUCCESS:
                        myLoginStatus.StatusCode = Entity.StatusCode.SUCC;
                        break;
                    case NorraTor.DDL.agUserWebService.StatusCode.PartialSuccess:
                        myLoginStatus.StatusCode = Entity.StatusCode.PARTSUCCESS;
                        break;
                    case NorraTor.DDL.agUserWebService.StatusCode.FAIL:
                        myLoginStatus.StatusCode = Entity.StatusCode.FAIL;
                        break;
                    case NorraTor.DDL.agUserWebService.StatusCode.UNKNOWN:
                        myLoginStatus.StatusCode = Entity.StatusCode.UNKOWN;
                        break;
                }
                myLoginStatus.ErrMsg = loginStatus.errMsg;
                myLoginStatus.UserId = loginStatus.userId;
                // Licences are converted with the productId of this login, not with a value from
                // the response.
                myLoginStatus.CusRoleLicensList = transMyCusRoleLicense(loginStatus.cusRoleLicensList, productId);
            }
            return myLoginStatus;
        }

        /// <summary>
        /// 转化客户角色授权信息
        /// </summary>
        /// <param name="cusRoleLicensList"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        private NorraTor.Entity.CusRoleLicense[] transMyCusRoleLicense(NorraTor.DDL.agUserWebService.CusRoleLicense[] cusRoleLicensList, int productId) {
            // Returns null for a null or empty list. Otherwise it returns one entity per source
            // entry, in the same order.
            NorraTor.Entity.CusRoleLicense[] myCusRoleLicenseList = null;
            if (cusRoleLicensList != null && cusRoleLicensList.Length > 0) {
                myCusRoleLicenseList = new NorraTor.Entity.CusRoleLicense[cusRoleLicensList.Length];
                for (int i = 0; i < cusRoleLicensList.Length; i++) {
                    NorraTor.Entity.CusRoleLicense myCusRoleLicense = new NorraTor.Entity.CusRoleLicense();
                    myCusRoleLicense.Cid = cusRoleLicensList[i].cid;
                    myCusRoleLicense.Cname = cusRoleLicensList[i].cname;
                    myCusRoleLicense.RoleId = cusRoleLicensList[i].roleId;
                    // LicenseInfo stays null on the entity when the source entry has none, so
                    // callers must check it before reading dates or Effective.
                    if (cusRoleLicensList[i].licenseInfo != null) {
                        myCusRoleLicense.LicenseInfo = new NorraTor.Entity.LicenseInfo();
                        myCusRoleLicense.LicenseInfo.EndDatetime = cusRoleLicensList[i].licenseInfo.endDatetime;
                        myCusRoleLicense.LicenseInfo.StartDatetime = cusRoleLicensList[i].licenseInfo.startDatetime;
                        myCusRoleLicense.LicenseInfo.Effective = cusRoleLicensList[i].licenseInfo.effective;
                        // The product id comes from the caller's login, so every licence in one
                        // login shares the same value.
                        myCusRoleLicense.LicenseInfo.ProductId = productId;
                    }
                    myCusRoleLicenseList[i] = myCusRoleLicense;
                }
            }
            return myCusRoleLicenseList;
        }

        /// <summary>
        /// 取系统配置
        /// </summary>
        /// <returns></returns>
        public Entity.AGCustomerSetting GetCustomerSettings() {
            // Maps the customer settings for the session customer to the entity type. It returns
            // null when the service gives null or when anything throws.
            try {
                var setModel = getCustomerSettings();
                if (setModel != null) {
                    Entity.AGCustomerSetting entModel = new Entity.AGCustomerSetting();
                    entModel.CID = setModel.cid;
                    entModel.AGTrackingEntry = setModel.agTrackingEntry;
                    entModel.UseAgTracking = setModel.useAgTracking;
                    entModel.UseLocalAccount = setModel.useLocalAccount;
                    entModel.UseClickMode = setModel.useClickMode;
                    return entModel;
                }
            } catch (Exception ex) {
                CLLog.Error("执行GetCustomerSettings()时发生错误！", ex);
            }

            return null;
        }

        /// <summary>
        /// 取系统配置
        /// </summary>
        /// <returns></returns>
        private NorraTor.DDL.zallaBexService.CustomerSetting getCustomerSettings() {
            // Returns the service object as is, or null after logging when the call throws.
            NorraTor.DDL.zallaBexService.CustomerSetting result;
            try {

                NorraTor.DDL.zallaBexService.AccountService1 accountService = new NorraTor.DDL.zallaBexService.AccountService1();
                NorraTor.DDL.zallaBexService.MySoapHeader myHeader = new NorraTor.DDL.zallaBexService.MySoapHeader();
                myHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                myHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                myHeader.ProductId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                accountService.MySoapHeaderValue = myHeader;
                result = accountService.GetCustomerSettings(UserInfoHelper.GetInstance().Account.UserCID);
            } catch (Exception ex) {
                CLLog.Error("执行getCustomerSettings()时发生错误！", ex);
                return null;
            }
            return result;
        }

        /// <param name="mediaId"></param>
        /// <param name="channelId"></param>
        /// <returns></returns>
        public List<ZallaBexInfo> GetAGDefaultAccount(int mediaId, int channelId) {
            // Fetches the default accounts for a media and channel pair. Unlike the other calls,
            // its header does not come from the stored AuthHeader.
            try {
                List<ZallaBexInfo> zallaBexInfoList = null;
                NorraTor.DDL.zallaBexService.AccountService1 accountService = new NorraTor.DDL.zallaBexService.AccountService1();
                NorraTor.DDL.zallaBexService.MySoapHeader myHeader = new NorraTor.DDL.zallaBexService.MySoapHeader();
                // Fixed literal credentials are used here, and no ProductId is set, while the
                // customer scope below still comes from the session UserCID.
                myHeader.Username = "admin";
                myHeader.Password = "YOUR_DEFAULT_ACCOUNT_PASSWORD";
                accountService.MySoapHeaderValue = myHeader;
                NorraTor.DDL.zallaBexService.Account[] accountList = accountService.GetAGDefaultAccount(mediaId, channelId, UserInfoHelper.GetInstance().Account.UserCID);
                if (accountList != null && accountList.Length > 0) {
                    zallaBexInfoList = new List<ZallaBexInfo>();
                    foreach (var account in accountList) {
                        // Null entries in the service array are skipped, so the list can be
                        // shorter than the array, and even empty when all entries are null.
                        if (null != account) {
                            ZallaBexInfo accountInfo = new ZallaBexInfo();
                            accountInfo.Accname = account.AccName;
                            accountInfo.Accpass = account.AccPass;
                            accountInfo.MediaId = account.MediaId;
                            accountInfo.ChannelId = account.ChannelId;
                            accountInfo.Token = account.Token;
                            // The service Token fills both Token and AuthToken on the entity.
                            accountInfo.AuthToken = account.Token;
                            accountInfo.DeveloperToken = account.DevToken;
                            accountInfo.ClientID = account.ClientId;
                            accountInfo.Mcc = account.MccName;
                            accountInfo.Mccpwd = account.MccPass;
                            accountInfo.Mccid = account.MccClientId;
                            zallaBexInfoList.Add(accountInfo);
                        }
                    }
                    return zallaBexInfoList;
                }
            } catch (Exception ex) {
                CLLog.Error("执行GetAGDefaultAccount()时发生错误！", ex);
            }

            // Reached when the service returns no accounts or when an exception occurs.
            return null;
        }
    }
}
