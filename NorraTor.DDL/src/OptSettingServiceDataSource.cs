/*
 * Wraps the OptService web service for the current account: it reads keyword sets, idea sets and
 * optimizing groups, and adds or deletes optimizing entries, their attributes and their keywords
 * and ideas. Every public method builds a new OptService. It puts the user id and password from
 * UserInfoHelper's account into a MySoapHeader and sends the account's UserCID with the call, so
 * that account must be set before any method runs. Reads go through a private fetch method, then a
 * converter that maps service entities to AGDescription or AGOptimizing. Writes first turn
 * AGDescription lists into Keyword or Idea arrays. Every public method catches exceptions, logs
 * them through CLLog and returns null or -1, and the class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using NorraTor.DDL.optSettingService;
using NorraTor.Common;
using NorraTor.Function;
using NorraTor.Entity;

namespace NorraTor.DDL
{
    /// <summary>
    /// Holds no fields; each call opens its own service proxy and header, so nothing carries over
    /// from one call to the next.
    /// </summary>
    internal class OptSettingServiceDataSource
    {
        /// <summary>
        /// 获取关键词集数据
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public List<AGDescription> GetOptKwData(int uid)
        {
            // Fetch, then convert. getOptKw returns null on a failed reply, a missing payload or
            // an exception, and the converter turns null into null. Callers therefore see null in
            // all these cases, and an empty list only when the service sent an empty one.
            try
            {
                List<FennoRix.Entity.Keyword> listKeyword = this.getOptKw(uid);
                return this.transKeywordToAGDescription(listKeyword);
            }
            catch (Exception err)
            {
                CLLog.Error("执行GetOptKwData()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 根据UID获取关键词信息
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        private List<FennoRix.Entity.Keyword> getOptKw(int uid)
        {
            try
            {
                // A fresh proxy and header are built on each call. The header carries the
                // account's UserID and PassWord and is assigned to MySoapHeaderValue before the
                // request is made.
                OptService optService = new OptService();
                MySoapHeader optHeader = new MySoapHeader();
                // If the singleton's Account or its AuthHeader is null, this line throws
                // NullReferenceException, which the catch below logs before the method returns
                // null.
                optHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                optHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                optService.MySoapHeaderValue = optHeader;
                // The reply holds a byte payload plus RetCode, RetMessage and ErrorMessage. The
                // three status values are logged at debug level before anything is checked, so a
                // failed reply still leaves a trace. A null reply throws on the log line and ends
                // in null.
                AGWebSerivceResponseOfByte response = optService.GetKeywordByUid(UserInfoHelper.GetInstance().Account.UserCID, uid);
                CLLog.Debug(String.Format("getOptKw()---RetCode:{0}---RetMessage:{1}---ErrorMessage:{2}", response.RetCode.ToString(), response.RetMessage, response.ErrorMessage));
                // Only a SUCCESS reply with a non-null ResultByte yields a list. Any other
                // RetCode, or a missing payload, falls through to return null, the same value an
                // exception gives, so callers cannot tell these cases apart.
                if (response.RetCode == RetCode.SUCCESS)
                {
                    if (response.ResultByte != null)
                    {
                        // CLFunction.UnzipResult returns an object that is cast to a Keyword list.
                        // A payload of any other type makes the cast throw InvalidCastException,
                        // which is caught and logged, ending in null.
                        List<FennoRix.Entity.Keyword> result = (List<FennoRix.Entity.Keyword>)CLFunction.UnzipResult(response.ResultByte);
                        return result;
                    }
                }
            }
            catch (Exception err)
            {
                CLLog.Error("执行getOptKw()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 把Keyword类型转为AGDescription类型
        /// </summary>
        /// <param name="kwList"></param>
        /// <returns></returns>
        private List<AGDescription> transKeywordToAGDescription(List<FennoRix.Entity.Keyword> kwList)
        {
            try
            {
                // A null input list yields null rather than an empty list, which keeps the fetch's
                // failure signal intact for the caller.
                if (kwList != null)
                {
                    List<AGDescription> agDescriptionList = new List<AGDescription>();
                    AGDescription agDescription;
                    foreach (FennoRix.Entity.Keyword kw in kwList)
                    {
                        // One new AGDescription per keyword, in input order, so index i of the
                        // result matches index i of kwList.
                        agDescription = new AGDescription();
                        agDescription.Accid = kw.Accid;
                        agDescription.Cid = kw.Cid;
                        // The description fields are shifted by two: the keyword's Des1, Des2 and
                        // Des3 land in Des3, Des4 and Des5, so Des1 and Des2 of the result keep
                        // their defaults.
                        agDescription.Des3 = kw.Des1;
                        agDescription.Des4 = kw.Des2;
                        agDescription.Des5 = kw.Des3;
                        // MatchType is stored as the enum's integer value; getKeyword maps the
                        // integers 1, 2 and 3 back to EXACT, BROAD and PHRASE.
                        agDescription.MatchType = (int)kw.MatchType;
                        // MiniPrice, Price and Qs are cast to double for AGDescription, whatever
                        // numeric type the entity uses.
                        agDescription.MiniPrice = (double)kw.MiniPrice;
                        agDescription.Pause = kw.Pause;
                        agDescription.Price = (double)kw.Price;
                        agDescription.QS = (double)kw.Qs;
                        agDescription.Seid = kw.SeId;
                        agDescription.Status = kw.Status;
                        agDescription.Tag = kw.Tag;
                        agDescription.TrackingURL = kw.TrackingUrl;
                        agDescription.Uid = kw.Uid;
                        // Ukey is filled from the entity's Src3 field.
                        agDescription.Ukey = kw.Src3;
                        agDescription.UpdateTime = kw.UpdateTime;
                        agDescription.URL = kw.Url;
                        agDescriptionList.Add(agDescription);
                    }
                    return agDescriptionList;
                }
            }
            catch (Exception err)
            {
                CLLog.Error("执行agDescription()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 获取创意信息
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public List<AGDescription> GetOptIdeaData(int uid)
        {
            // Same fetch-then-convert path as GetOptKwData, but for ideas; any failure along it
            // ends as null.
            try
            {
                List<FennoRix.Entity.Idea> listIdea = this.getOptIdea(uid);
                return this.transIdeaToAGDescription(listIdea);
            }
            catch (Exception err)
            {
                CLLog.Error("执行GetOptIdeaData()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 根据uid获取创意信息
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        private List<FennoRix.Entity.Idea> getOptIdea(int uid)
        {
            try
            {
                OptService optService = new OptService();
                MySoapHeader optHeader = new MySoapHeader();
                optHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                optHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                optService.MySoapHeaderValue = optHeader;
                // GetIdeaByUid takes the account's UserCID and then the uid. The status is logged
                // at debug level before RetCode is checked.
                AGWebSerivceResponseOfByte response = optService.GetIdeaByUid(UserInfoHelper.GetInstance().Account.UserCID, uid);
                CLLog.Debug(String.Format("getOptIdea()---RetCode:{0}---RetMessage:{1}---ErrorMessage:{2}", response.RetCode.ToString(), response.RetMessage, response.ErrorMessage));
                if (response.RetCode == RetCode.SUCCESS)
                {
                    if (response.ResultByte != null)
                    {
                        // The unzipped object is cast to an Idea list. A SUCCESS reply without
                        // ResultByte returns null, just like a failed reply.
                        List<FennoRix.Entity.Idea> result = (List<FennoRix.Entity.Idea>)CLFunction.UnzipResult(response.ResultByte);
                        return result;
                    }
                }
            }
            catch (Exception err)
            {
                CLLog.Error("执行getOptIdea()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 转换类型对象
        /// </summary>
        /// <param name="ideaList"></param>
        /// <returns></returns>
        private List<AGDescription> transIdeaToAGDescription(List<FennoRix.Entity.Idea> ideaList)
        {
            try
            {
                if (ideaList != null)
                {
                    List<AGDescription> agDescriptionList = new List<AGDescription>();
                    AGDescription agDescription;
                    foreach (FennoRix.Entity.Idea idea in ideaList)
                    {
                        agDescription = new AGDescription();
                        agDescription.Accid = idea.Accid;
                        agDescription.Cid = idea.Cid;
                        // Ideas carry five descriptions, and they are shifted by two as well: the
                        // idea's Des1 to Des5 go to Des3 to Des7, so Des1 and Des2 stay unset.
                        // MatchType, the prices and QS are not copied and keep AGDescription's
                        // defaults.
                        agDescription.Des3 = idea.Des1;
                        agDescription.Des4 = idea.Des2;
                        agDescription.Des5 = idea.Des3;
                        agDescription.Des6 = idea.Des4;
                        agDescription.Des7 = idea.Des5;
                        agDescription.Pause = idea.Pause;
                        agDescription.Seid = idea.SeId;
                        agDescription.Status = idea.Status;
                        agDescription.Tag = idea.Tag;
                        agDescription.TrackingURL = idea.TrackingUrl;
                        agDescription.Uid = idea.Uid;
                        // Ukey again comes from Src3.
                        agDescription.Ukey = idea.Src3;
                        agDescription.UpdateTime = idea.UpdateTime;
                        agDescription.URL = idea.Url;
                        agDescriptionList.Add(agDescription);
                    }
                    return agDescriptionList;
                }
            }
            catch (Exception err)
            {
                CLLog.Error("执行agDescription()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 获取所有优化信息
        /// </summary>
        /// <returns></returns>
        public AGOptimizing[] GetAllOpt()
        {
            try
            {
                // getAllOpt returns the service's array as is, or null after an exception. Null
                // passes through to the caller, while an empty array becomes an empty AGOptimizing
                // array.
                OptimizingGroup[] optAll = this.getAllOpt();
                if (optAll != null)
                {
                    // The result has the same length and order as the reply, with each
                    // OptimizingGroup copied field by field into a new AGOptimizing. For a reply
                    // of three groups, indices 0 to 2 are filled and nothing is filtered out,
                    // whatever DelFlag holds.
                    AGOptimizing[] optAGOptAll = new AGOptimizing[optAll.Length];
                    for (int i = 0; i < optAll.Length; i++)
                    {
                        AGOptimizing optAG = new AGOptimizing();
                        optAG.Cid = optAll[i].cid;
                        optAG.CreateTime = optAll[i].createtime;
                        optAG.DelFlag = optAll[i].delflag;
                        optAG.LV = optAll[i].lv;
                        optAG.ParamName = optAll[i].paramname;
                        optAG.ParamValue = optAll[i].paramvalue;
                        optAG.ST = optAll[i].st;
                        optAG.Type = optAll[i].type;
                        optAG.Uid = optAll[i].uid;
                        optAGOptAll[i] = optAG;
                    }
                    return optAGOptAll;
                }
            }
            catch (Exception err)
            {
                CLLog.Error("执行public GetAllOpt()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 获取所有优化
        /// </summary>
        /// <returns></returns>
        private OptimizingGroup[] getAllOpt()
        {
            try
            {
                OptService optService = new OptService();
                // 5 * 60 * 1000 = 300000, which is five minutes when read as milliseconds. Only
                // this call changes Timeout; every other call in the class keeps the proxy's
                // default.
                optService.Timeout = 5 * 60 * 1000;
                MySoapHeader optHeader = new MySoapHeader();
                optHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                optHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                optService.MySoapHeaderValue = optHeader;
                // There is no RetCode wrapper here: the service returns the group array directly,
                // and it is handed back unchanged, null included.
                OptimizingGroup[] result = optService.GetAllOpt(UserInfoHelper.GetInstance().Account.UserCID);
                return result;
            }
            catch (Exception err)
            {
                CLLog.Error("执行private GetAllOpt()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 添加优化名称
        /// </summary>
        /// <param name="optname"></param>
        /// <returns></returns>
        public int AddOpt(string optname)
        {
            try
            {
                OptService serv = new OptService();
                MySoapHeader authHeader = new MySoapHeader();
                authHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                serv.MySoapHeaderValue = authHeader;
                // The name is sent with the account's UserCID, and the id the service returns is
                // passed back unchanged. This method produces -1 only when it catches an
                // exception.
                int id = serv.AddOpt(optname, UserInfoHelper.GetInstance().Account.UserCID);
                return id;
            }
            catch (Exception err)
            {
                CLLog.Error("执行AddOpt()时发生错误！", err);
            }
            return -1;
        }

        /// <summary>
        /// 获取一个优化事例的属性
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public AGOptimizing[] GetOptAttribData(int uid)
        {
            try
            {
                // Same copy as GetAllOpt, but for the groups the service returns for one uid. Null
                // from GetOptAttrib stays null, and the array keeps the reply's length and order.
                OptimizingGroup[] opts = this.GetOptAttrib(uid);
                if (opts != null)
                {
                    AGOptimizing[] optAGAll = new AGOptimizing[opts.Length];
                    for (int i = 0; i < opts.Length; i++)
                        {
                            AGOptimizing optAG = new AGOptimizing();
                            optAG.Cid = opts[i].cid;
                            optAG.CreateTime = opts[i].createtime;
                            optAG.DelFlag = opts[i].delflag;
                            optAG.LV = opts[i].lv;
                            optAG.ParamName = opts[i].paramname;
                            optAG.ParamValue = opts[i].paramvalue;
                            optAG.ST = opts[i].st;
                            optAG.Type = opts[i].type;
                            optAG.Uid = opts[i].uid;
                            optAGAll[i] = optAG;
                        }
                    return optAGAll;
                }
            }
            catch (Exception err)
            {
                CLLog.Error("执行GetOptAttribData()时发生错误！", err);
            }
            return null;
        }
        
        /// <summary>
        /// 获取一个优化事例的属性
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        private OptimizingGroup[] GetOptAttrib(int uid)
        {
            try
            {
                OptService serv = new OptService();
                MySoapHeader authHeader = new MySoapHeader();
                authHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                serv.MySoapHeaderValue = authHeader;
                // This service call takes uid first, then UserCID.
                OptimizingGroup[] opts = serv.GetOptAttrib(uid, UserInfoHelper.GetInstance().Account.UserCID);
                return opts;
            }
            catch (Exception err)
            {
                CLLog.Error("执行GetOptAttrib()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 删除一个优化属性
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="agAttrib"></param>
        /// <returns></returns>
        public int DelOptAttrib(int uid, AGOptAttrib agAttrib)
        {
            try
            {
                OptService serv = new OptService();
                MySoapHeader authHeader = new MySoapHeader();
                authHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                serv.MySoapHeaderValue = authHeader;
                // Only ParamName and ParamValue of agAttrib are sent, wrapped in a new OptAttrib
                // with uid and UserCID. A null agAttrib throws here and ends in -1.
                OptAttrib optAttrib = new OptAttrib();
                optAttrib.paramname = agAttrib.ParamName;
                optAttrib.paramvalue = agAttrib.ParamValue;

                // The service's integer result is returned unchanged; this method adds -1 only for
                // a caught exception.
                int result = serv.DelOptAttrib(uid, optAttrib, UserInfoHelper.GetInstance().Account.UserCID);
                return result;
            }
            catch (Exception err)
            {
                CLLog.Error("执行DelOptAttrib()时发生错误！", err);
            }
            return -1;
        }

        /// <summary>
        /// 添加一个优化属性
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="agAttrib"></param>
        /// <returns></returns>
        public int AddOptAttrib(int uid, AGOptAttrib agAttrib)
        {
            try
            {
                OptService serv = new OptService();
                MySoapHeader authHeader = new MySoapHeader();
                authHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                serv.MySoapHeaderValue = authHeader;
                // Mirrors DelOptAttrib: the same two fields go into an OptAttrib, and the
                // service's integer is returned, or -1 after an exception.
                OptAttrib optAttrib = new OptAttrib();
                optAttrib.paramname = agAttrib.ParamName;
                optAttrib.paramvalue = agAttrib.ParamValue;

                int result = serv.AddOptAttrib(uid, optAttrib, UserInfoHelper.GetInstance().Account.UserCID);
                return result;
            }
            catch (Exception err)
            {
                CLLog.Error("执行AddOptAttrib()时发生错误！", err);
            }
            return -1;
        }

        /// <summary>
        /// 删除一个优化
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public int DelOpt(int uid)
        {
            try
            {
                OptService serv = new OptService();
                MySoapHeader authHeader = new MySoapHeader();
                authHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                serv.MySoapHeaderValue = authHeader;
                // Deletes by uid for the account's UserCID and returns the service's integer, or
                // -1 after an exception.
                int result = serv.DelOpt(uid, UserInfoHelper.GetInstance().Account.UserCID);
                return result;
            }
            catch (Exception err)
            {
                CLLog.Error("执行DelOpt()时发生错误！", err);
            }
            return -1;
        }

        /// <summary>
        /// 查询关键词根据ukey
        /// </summary>
        /// <param name="ukeys"></param>
        /// <returns></returns>
        public string[] GetUkeyKw(string[] ukeys)
        {
            try
            {
                OptService serv = new OptService();
                MySoapHeader authHeader = new MySoapHeader();
                authHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                serv.MySoapHeaderValue = authHeader;
                // The ukeys array is passed as is, with UserCID. Unlike the byte-payload reads,
                // RetCode is only logged and never checked, so the caller gets ResultList even
                // when RetCode is not SUCCESS.
                AGWebSerivceResponseOfStringList response = serv.GetKeywordSrc3_Uid(ukeys, UserInfoHelper.GetInstance().Account.UserCID);
                CLLog.Debug(String.Format("GetUkeyKw()---RetCode:{0}---RetMessage:{1}---ErrorMessage:{2}", response.RetCode.ToString(), response.RetMessage, response.ErrorMessage));
                return response.ResultList;
            }
            catch (Exception err)
            {
                CLLog.Error("执行GetUkeyKw()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 查询创意根据ukey
        /// </summary>
        /// <param name="ukeys"></param>
        /// <returns></returns>
        public string[] GetUkeyIdea(string[] ukeys)
        {
            try
            {
                OptService serv = new OptService();
                MySoapHeader authHeader = new MySoapHeader();
                authHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                serv.MySoapHeaderValue = authHeader;
                // Same as GetUkeyKw, but for ideas: the status is logged and ResultList is
                // returned without a RetCode check.
                AGWebSerivceResponseOfStringList response = serv.GetIdeaSrc3_Uid(ukeys, UserInfoHelper.GetInstance().Account.UserCID);
                CLLog.Debug(String.Format("GetUkeyIdea()---RetCode:{0}---RetMessage:{1}---ErrorMessage:{2}", response.RetCode.ToString(), response.RetMessage, response.ErrorMessage));
                return response.ResultList;
            }
            catch (Exception err)
            {
                CLLog.Error("执行GetUkeyIdea()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 新增优化关键词组
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="agDescriptionList"></param>
        /// <returns></returns>
        public int[] AddOptKw(int uid, List<AGDescription> agDescriptionList)
        {
            try
            {
                OptService serv = new OptService();
                MySoapHeader authHeader = new MySoapHeader();
                authHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                serv.MySoapHeaderValue = authHeader;
                // getKeyword copies only Accid, Des1 to Des3 and MatchType into each Keyword. A
                // null list gives a null array, which is sent to the service as null.
                Keyword[] keyword = this.getKeyword(agDescriptionList);
                AGWebSerivceResponseOfIntegerList response = serv.AddOptKw(uid, keyword, UserInfoHelper.GetInstance().Account.UserCID);
                CLLog.Debug(String.Format("AddOptKw()---RetCode:{0}---RetMessage:{1}---ErrorMessage:{2}", response.RetCode.ToString(), response.RetMessage, response.ErrorMessage));
                // An empty or missing ResultList is replaced by one 0 per input item, so the
                // caller gets an array as long as the list it sent; for example, three
                // descriptions and an empty reply give [0, 0, 0]. A non-empty reply is returned as
                // sent, with no length check against the input. If agDescriptionList was null,
                // Count throws here, and the catch logs it and returns null.
                if (response.ResultList == null || response.ResultList.Length == 0)
                {
                    int[] result = new int[agDescriptionList.Count];
                    for (int i = 0; i < result.Length; i++)
                    {
                        result[i] = 0;
                    }
                    return result;
                }
                else
                {
                    return response.ResultList;
                }
            }
            catch (Exception err)
            {
                CLLog.Error("执行AddOptKw()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 删除优化关键词组
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="agDescriptionList"></param>
        /// <returns></returns>
        public int[] DelOptKw(int uid, List<AGDescription> agDescriptionList)
        {
            try
            {
                OptService serv = new OptService();
                MySoapHeader authHeader = new MySoapHeader();
                authHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                serv.MySoapHeaderValue = authHeader;
                // Same flow as AddOptKw: convert with getKeyword, call the delete, then pad an
                // empty reply with zeros.
                Keyword[] keyword = this.getKeyword(agDescriptionList);
                AGWebSerivceResponseOfIntegerList response = serv.DelOptKw(uid, keyword, UserInfoHelper.GetInstance().Account.UserCID);
                CLLog.Debug(String.Format("DelOptKw()---RetCode:{0}---RetMessage:{1}---ErrorMessage:{2}", response.RetCode.ToString(), response.RetMessage, response.ErrorMessage));
                // Fallback of one 0 per input item when the reply list is null or empty; for
                // example, two inputs give [0, 0].
                if (response.ResultList == null || response.ResultList.Length == 0)
                {
                    int[] result = new int[agDescriptionList.Count];
                    for (int i = 0; i < result.Length; i++)
                    {
                        result[i] = 0;
                    }
                    return result;
                }
                else
                {
                    return response.ResultList;
                }
            }
            catch (Exception err)
            {
                CLLog.Error("执行DelOptKw()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 新增创意组
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="agDescriptionList"></param>
        /// <returns></returns>
        public int[] AddOptIdea(int uid, List<AGDescription> agDescriptionList)
        {
            try
            {
                OptService serv = new OptService();
                MySoapHeader authHeader = new MySoapHeader();
                authHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                serv.MySoapHeaderValue = authHeader;
                // getIdea copies Accid, SeId and Des1 to Des5 into each Idea; fields such as
                // Status or URL are not sent.
                Idea[] idea = this.getIdea(agDescriptionList);
                AGWebSerivceResponseOfIntegerList response = serv.AddOptIdea(uid, idea, UserInfoHelper.GetInstance().Account.UserCID);
                CLLog.Debug(String.Format("AddOptIdea()---RetCode:{0}---RetMessage:{1}---ErrorMessage:{2}", response.RetCode.ToString(), response.RetMessage, response.ErrorMessage));
                // Zero-filled fallback as in AddOptKw, sized to the input list.
                if (response.ResultList == null || response.ResultList.Length == 0)
                {
                    int[] result = new int[agDescriptionList.Count];
                    for (int i = 0; i < result.Length; i++)
                    {
                        result[i] = 0;
                    }
                    return result;
                }
                else
                {
                    return response.ResultList;
                }
            }
            catch (Exception err)
            {
                CLLog.Error("执行AddOptIdea()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 删除创意组
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="agDescriptionList"></param>
        /// <returns></returns>
        public int[] DelOptIdea(int uid, List<AGDescription> agDescriptionList)
        {
            try
            {
                OptService serv = new OptService();
                MySoapHeader authHeader = new MySoapHeader();
                authHeader.Username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                authHeader.Password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                serv.MySoapHeaderValue = authHeader;
                Idea[] idea = this.getIdea(agDescriptionList);
                // The argument order differs from AddOptIdea: UserCID comes first, then uid, then
                // the ideas.
                AGWebSerivceResponseOfIntegerList response = serv.DelOptIdea(UserInfoHelper.GetInstance().Account.UserCID, uid, idea);
                CLLog.Debug(String.Format("DelOptIdea()---RetCode:{0}---RetMessage:{1}---ErrorMessage:{2}", response.RetCode.ToString(), response.RetMessage, response.ErrorMessage));
                // An empty or missing reply again becomes one 0 per input item.
                if (response.ResultList == null || response.ResultList.Length == 0)
                {
                    int[] result = new int[agDescriptionList.Count];
                    for (int i = 0; i < result.Length; i++)
                    {
                        result[i] = 0;
                    }
                    return result;
                }
                else
                {
                    return response.ResultList;
                }
            }
            catch (Exception err)
            {
                CLLog.Error("执行DelOptIdea()时发生错误！", err);
            }
            return null;
        }

        /// <summary>
        /// 由AGDescription类型的list转换成Keyword数组
        /// </summary>
        /// <param name="agDescriptionList"></param>
        /// <returns></returns>
        private Keyword[] getKeyword(List<AGDescription> agDescriptionList)
        {
            // Null in, null out; an empty list gives an empty array. A null element inside the
            // list throws on the next field access. This method has no catch, so that exception
            // reaches the calling method's catch and turns into null there.
            if (agDescriptionList == null)
            {
                return null;
            }
            // The array is sized to the list and filled by index, so keyword i corresponds to
            // description i. Seid, the prices and the other AGDescription fields are not copied.
            Keyword[] keywordArry = new Keyword[agDescriptionList.Count];
            for (int i = 0; i < agDescriptionList.Count; i++)
            {
                AGDescription agDescription = agDescriptionList[i];
                keywordArry[i] = new Keyword();
                keywordArry[i].Accid = agDescription.Accid;
                keywordArry[i].Des1 = agDescription.Des1;
                keywordArry[i].Des2 = agDescription.Des2;
                keywordArry[i].Des3 = agDescription.Des3;
                // Integer match types map 1 to EXACT, 2 to BROAD and 3 to PHRASE. Any other value,
                // such as 0 or 4, becomes UNKNOWN rather than failing.
                switch (agDescription.MatchType)
                {
                    case 1:
                        keywordArry[i].MatchType = MATCH_TYPE.EXACT;
                        break;
                    case 2:
                        keywordArry[i].MatchType = MATCH_TYPE.BROAD;
                        break;
                    case 3:
                        keywordArry[i].MatchType = MATCH_TYPE.PHRASE;
                        break;
                    default:
                        keywordArry[i].MatchType = MATCH_TYPE.UNKNOWN;
                        break;
                }
            }
            return keywordArry;
        }

        /// <summary>
        /// 由AGDescription类型的list转换成Idea数组
        /// </summary>
        /// <param name="agDescriptionList"></param>
        /// <returns></returns>
        private Idea[] getIdea(List<AGDescription> agDescriptionList)
        {
            // Same null and element rules as getKeyword: a null list gives null, and a null
            // element throws to the caller's catch.
            if (agDescriptionList == null)
            {
                return null;
            }
            // The array is sized and ordered like the input. Unlike getKeyword, SeId is copied and
            // all five descriptions Des1 to Des5 are sent, and no match type is set.
            Idea[] ideaArry = new Idea[agDescriptionList.Count];
            for (int i = 0; i < agDescriptionList.Count; i++)
            {
                AGDescription agDescription = agDescriptionList[i];
                ideaArry[i] = new Idea();
                ideaArry[i].Accid = agDescription.Accid;
                ideaArry[i].SeId = agDescription.Seid;
                ideaArry[i].Des1 = agDescription.Des1;
                ideaArry[i].Des2 = agDescription.Des2;
                ideaArry[i].Des3 = agDescription.Des3;
                ideaArry[i].Des4 = agDescription.Des4;
                ideaArry[i].Des5 = agDescription.Des5;
            }
            return ideaArry;
        }
    }
}
