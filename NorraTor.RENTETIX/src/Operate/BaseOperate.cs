/*
 * Sends batches of plans, units and keywords to each account's search-engine service and writes
 * the service's verdict back onto the source rows. The Add methods look up the account's API
 * object through RENTETIXCache, call the service, and pass its OperResult to GetResult, which
 * marks the matching rows in operateData. GetResultForNegative does the same, but it matches rows
 * by plan and unit name instead of line number. AnalyseResult, ResetResult and ClearOperateResult
 * then count, partly clear or fully clear those row markers between steps. The rest resolves
 * entity IDs by name and builds tracking IDs and tracking URLs from the current user's settings.
 */
namespace NorraTor.RENTETIX.Operate
{
    using NorraTor.Common;
    using NorraTor.Entity;
    using NorraTor.Function;
    using SEAPICommons.common;
    using SEAPICommons.common.Entity;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using FennoRix.Entity;
    using FennoRix.Operation;
    using FennoRix.Util;

    /// <summary>
    /// Stateless helper base: every member is static, and row status is kept as one of four text
    /// markers: ignored, error, success, or done for the overall result.
    /// </summary>
    public class BaseOperate
    {
        /// <summary>
        /// One instance created at type initialization and shared by every caller through this
        /// class.
        /// </summary>
        public static OperateHistory operateHistory = new OperateHistory();

        /// <summary>
        /// 获取错误信息前缀
        /// </summary>
        protected static string getErrPreFix(int se)
        {
            // Stays empty for any engine code other than 1, 2 or 3, so error messages for such
            // accounts carry no prefix.
            String errInfoPreFix = string.Empty;

            switch (se)
            {
                case 2:
                    errInfoPreFix = "谷歌返回错误信息:";
                    break;
                case 1:
                    errInfoPreFix = "百度返回错误信息:";
                    break;
                case 3:
                    errInfoPreFix = "搜狗返回错误信息:";
                    break;
            }

            return errInfoPreFix;
        }

        /// <summary>
        /// 添加计划
        /// </summary>
        protected static string AddPlan(Dictionary<string, SEPlanCollection> arrSEPlan, Dictionary<string, List<OperateInfo>> operateData, bool needTip)
        {
            // Accumulates one summary block per account that actually submitted plans; it stays
            // empty if nothing was sent.
            string ret = string.Empty;
            if (arrSEPlan != null && arrSEPlan.Count > 0)
            {
                foreach (var key in arrSEPlan.Keys)
                {
                    string errPreFix = string.Empty;
                    // Each dictionary key is an account name, and the cached API object carries
                    // that account's service and engine code.
                    var oApi = RENTETIXCache.GetAPIPro(key);
                    // Accounts with no cached API are skipped silently, so their rows in
                    // operateData keep whatever status they had.
                    if (oApi == null) continue;

                    // Empty batches are skipped and produce no summary block.
                    var plan = arrSEPlan[key].ToArray();
                    if (plan != null && plan.Length > 0)
                    {
                        // The prefix is fixed per account from its engine code before the call, so
                        // every row error from this account starts with the same text.
                        errPreFix = getErrPreFix(oApi.SE);

                        SEAPICommons.common.OperResult oresult = oApi.clService.AddPlan(plan);

                        // operateData must hold an entry under this key, because the indexer is
                        // used directly; GetResult updates the rows in that list in place.
                        NorraTor.Entity.OperateInfo result = GetResult(oresult, operateData[key], errPreFix);

                        // For example, account "a" with no failures adds "【a账户添加计划】成功\r\n\r\n",
                        // because the overall message is left unset on success.
                        ret = ret + string.Format("【{0}账户添加计划】{1}\r\n{2}", key, result.OperateResult, result.OperateMsg) + "\r\n";
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Same flow as AddPlan, but it submits units; the needTip flag is not read in either
        /// method.
        /// </summary>
        protected static string AddUnit(Dictionary<string, SEUnitCollection> arrSEUnit, Dictionary<string, List<OperateInfo>> operateData, bool needTip)
        {
            string ret = string.Empty;
            if (arrSEUnit != null && arrSEUnit.Count > 0)
            {
                foreach (var key in arrSEUnit.Keys)
                {
                    string errPreFix = string.Empty;
                    var oApi = RENTETIXCache.GetAPIPro(key);
                    if (oApi == null) continue;

                    var unit = arrSEUnit[key].ToArray();
                    if (unit != null && unit.Length > 0)
                    {
                        errPreFix = getErrPreFix(oApi.SE);

                        SEAPICommons.common.OperResult oresult = oApi.clService.AddUnit(unit);

                        NorraTor.Entity.OperateInfo result = GetResult(oresult, operateData[key], errPreFix);

                        ret = ret + string.Format("【{0}账户添加单元】{1}\r\n{2}", key, result.OperateResult, result.OperateMsg) + "\r\n";
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Same flow as AddPlan for keywords, but the prefix arrives as a parameter and is
        /// recomputed for each account below.
        /// </summary>
        protected static string AddKeyword(Dictionary<string, SEKeywordCollection> arrSEKeyword, Dictionary<string, List<OperateInfo>> operateData, string errPreFix)
        {
            string ret = string.Empty;
            if (arrSEKeyword != null && arrSEKeyword.Count > 0)
            {
                foreach (var key in arrSEKeyword.Keys)
                {
                    // Reset for each account, so the prefix built for one account does not carry
                    // into the next.
                    errPreFix = string.Empty;
                    var oApi = RENTETIXCache.GetAPIPro(key);
                    if (oApi == null) continue;

                    var kw = arrSEKeyword[key].ToArray();
                    if (kw != null && kw.Length > 0)
                    {
                        errPreFix = getErrPreFix(oApi.SE) + errPreFix;

                        SEAPICommons.common.OperResult oresult = oApi.clService.AddKeyword(kw);

                        NorraTor.Entity.OperateInfo result = GetResult(oresult, operateData[key], errPreFix);

                        ret = ret + string.Format("【{0}账户添加关键词】{1}\r\n{2}", key, result.OperateResult, result.OperateMsg) + "\r\n";
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 格式化服务端返回结果
        /// </summary>
        protected static OperateInfo GetResultForNegative(SEAPICommons.common.OperResult oresult, List<OperateInfo> operateData, string errPreFix)
        {
            // The overall result: done plus one text line per matched failure, or success when the
            // service reported no failures.
            OperateInfo ret = new OperateInfo();
            // Rows are matched by plan and unit name here instead of by line number, and every
            // matching row is updated, not just the first.
            if (oresult.FailureCollection.Count > 0)
            {
                string msg = string.Empty;
                IEnumerator errlistitemarr = oresult.FailureCollection.GetEnumerator();
                while (errlistitemarr.MoveNext())
                {
                    OperFailure errlistitem = (OperFailure)errlistitemarr.Current;
                    string pName = string.Empty;
                    string uName = string.Empty;
                    // Only the names are taken from the failure object; a failure of any other
                    // kind leaves both names empty, so it goes through the plan-name branch with
                    // an empty name.
                    if (errlistitem.FailureObj is SEPlan)
                    {
                        pName = (errlistitem.FailureObj as SEPlanBaiduV2).PlanName;
                    }
                    else if (errlistitem.FailureObj is SEUnit)
                    {
                        pName = (errlistitem.FailureObj as SEUnitBaiduV2).PlanName;
                        uName = (errlistitem.FailureObj as SEUnitBaiduV2).UnitName;
                    }

                    // The try sits inside the failure loop, so an exception on one failure is
                    // logged and the next failure is still processed.
                    try
                    {
                        foreach (OperateInfo data in operateData)
                        {
                            // An empty unit name means a plan-level failure, which marks every row
                            // with that plan name whatever its unit.
                            if (string.IsNullOrEmpty(uName))
                            {
                                // Only rows with no message yet are touched, so a row keeps the
                                // first failure matched to it and is not updated by later ones.
                                if (string.IsNullOrEmpty(data.OperateMsg))
                                {
                                    if ((data as NegativeInfo).PlanName == pName)
                                    {
                                        if (string.IsNullOrEmpty(data.OperateResult))
                                        {
                                            data.OperateMsg = string.Empty;
                                        }
                                        data.OperateResult = "错误";
                                        if (string.IsNullOrEmpty(data.OperateMsg))
                                        {
                                            data.OperateMsg += errPreFix;
                                        }
                                        // Each message is followed by a space, so later text is
                                        // appended after it.
                                        data.OperateMsg = data.OperateMsg + errlistitem.FailureMessage + " ";
                                        // LineNum is zero-based, and the +1 shows it one-based to
                                        // the user.
                                        msg += string.Format("【错误】{0}【行号】：{1}\r\n", errlistitem.FailureMessage, data.LineNum + 1);
                                    }
                                }
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(data.OperateMsg))
                                {
                                    // A unit failure needs both names to match, so rows of other
                                    // units in the same plan are left alone.
                                    if ((data as NegativeInfo).PlanName == pName && (data as NegativeInfo).UnitName == uName)
                                    {
                                        if (string.IsNullOrEmpty(data.OperateResult))
                                        {
                                            data.OperateMsg = string.Empty;
                                        }
                                        data.OperateResult = "错误";
                                        if (string.IsNullOrEmpty(data.OperateMsg))
                                        {
                                            data.OperateMsg += errPreFix;
                                        }
                                        data.OperateMsg = data.OperateMsg + errlistitem.FailureMessage + " ";
                                        msg += string.Format("【错误】{0}【行号】：{1}\r\n", errlistitem.FailureMessage, data.LineNum + 1);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CLLog.Error("执行NorraTor.RENTETIX.Operate.BaseOperate.GetResult()初始化执行结果功能时发生错误！", ex);
                    }
                }
                // Once any failure came back the overall result is done rather than error, because
                // part of the batch may still have succeeded.
                ret.OperateResult = "完成";
                ret.OperateMsg = msg;
            }
            else
            {
                ret.OperateResult = "成功";
            }

            //处理其余的正常的数据
            foreach (OperateInfo data in operateData)
            {
                // Ignored and error markers are final; every other row, including rows with an
                // empty result, is treated as accepted.
                if (data.OperateResult == "忽略" || data.OperateResult == "错误")
                {
                    continue;
                }
                data.OperateResult = "成功";
            }
            return ret;
        }

        /// <summary>
        /// Marks the first row whose LineNum equals each failure's line, builds the overall
        /// message, then promotes all remaining rows to success.
        /// </summary>
        protected static OperateInfo GetResult(SEAPICommons.common.OperResult oresult, List<OperateInfo> operateData, string errPreFix)
        {
            OperateInfo ret = new OperateInfo();
            if (oresult.FailureCollection.Count > 0)
            {
                string msg = string.Empty;
                // -1 until a failure object of one of the four types below supplies its line
                // number.
                int errLine = -1;
                IEnumerator errlistitemarr = oresult.FailureCollection.GetEnumerator();//存放错误信息，以列为单位
                while (errlistitemarr.MoveNext())
                {
                    OperFailure errlistitem = (OperFailure)errlistitemarr.Current;
                    // Every failure object type is read through its BaiduV2 subtype to get the
                    // line it came from.
                    if (errlistitem.FailureObj is SEPlan)
                    {
                        errLine = (errlistitem.FailureObj as SEPlanBaiduV2).PlanLine;
                    }
                    else if (errlistitem.FailureObj is SEUnit)
                    {
                        errLine = (errlistitem.FailureObj as SEUnitBaiduV2).UnitLine;
                    }
                    else if (errlistitem.FailureObj is SEKeyword)
                    {
                        errLine = (errlistitem.FailureObj as SEKeywordBaiduV2).KeywordLine;
                    }
                    else if (errlistitem.FailureObj is SECreative)
                    {
                        errLine = (errlistitem.FailureObj as SECreativeBaiduV2).Creativeline;
                    }

                    try
                    {
                        foreach (OperateInfo data in operateData)
                        {
                            // Rows are matched by the line number stored on the failed entity when
                            // it was built from the input.
                            if (data.LineNum == errLine)
                            {
                                // An empty result means the row has not been judged in this pass,
                                // so any old message is dropped; ResetResult leaves messages in
                                // place, and this step clears them.
                                if (string.IsNullOrEmpty(data.OperateResult))
                                {
                                    data.OperateMsg = string.Empty;
                                }
                                data.OperateResult = "错误";
                                // The engine prefix goes in only once, ahead of the first failure
                                // on the row. For example, with prefix "P:", failures "A" then "B"
                                // on one row give "P:A B ".
                                if (string.IsNullOrEmpty(data.OperateMsg))
                                {
                                    data.OperateMsg += errPreFix;
                                }
                                data.OperateMsg = data.OperateMsg + errlistitem.FailureMessage + " ";
                                msg += string.Format("【错误】{0}【行号】：{1}\r\n", errlistitem.FailureMessage, data.LineNum + 1);
                                // Only the first row with that line number is marked.
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CLLog.Error("执行NorraTor.RENTETIX.Operate.BaseOperate.GetResult()初始化执行结果功能时发生错误！", ex);
                    }
                }
                // Done, not error: the row markers carry the failures, and this value only says
                // the call came back with some.
                ret.OperateResult = "完成";
                ret.OperateMsg = msg;
            }
            else
            {
                ret.OperateResult = "成功";
            }

            //处理其余的正常的数据
            foreach (OperateInfo data in operateData)
            {
                // Same promotion as in GetResultForNegative: rows not already ignored or in error
                // become success.
                if (data.OperateResult == "忽略" || data.OperateResult == "错误")
                {
                    continue;
                }
                data.OperateResult = "成功";
            }

            return ret;
        }

        /// <summary>
        /// Adds to the counters already on ret instead of resetting them, so calling it over
        /// several lists sums them; ignored rows count as ErrorNum, error rows as FailNum, and rows
        /// with any other marker are not counted.
        /// </summary>
        protected static void AnalyseResult(OperateInfo ret, List<OperateInfo> operateData)
        {
            foreach (OperateInfo oo in operateData)
            {
                if (oo.OperateResult == "忽略")
                {
                    ret.ErrorNum++;
                }
                else if (oo.OperateResult == "错误")
                {
                    ret.FailNum++;
                }
                else if (oo.OperateResult == "成功")
                {
                    ret.SucceedNum++;
                }
            }
        }

        /// <summary>
        /// Clears only the result of rows still in play, keeping ignored and error rows and every
        /// message, so the next GetResult pass judges the remaining rows again.
        /// </summary>
        protected static void ResetResult(List<OperateInfo> operateData)
        {
            foreach (OperateInfo oo in operateData)
            {
                if (oo.OperateResult == "忽略" || oo.OperateResult == "错误")
                {
                    continue;
                }
                else oo.OperateResult = string.Empty;
            }
        }

        /// <summary>
        /// Wipes both the result and the message on every row, including ignored and error rows.
        /// </summary>
        protected static void ClearOperateResult(List<OperateInfo> operateData)
        {
            foreach (OperateInfo oo in operateData)
            {
                oo.OperateResult = string.Empty;
                oo.OperateMsg = string.Empty;
            }
        }

        /// <summary>
        /// Picks the lookup by the row's runtime type, checking PlanInfo first; any other type is
        /// left unchanged.
        /// </summary>
        private static void setPlanID(OperateInfo data)
        {
            if (data is PlanInfo)
            {
                setPlanIDOfPlan(data as PlanInfo);
            }
            else if (data is UnitInfo)
            {
                setPlanIDOfUnit(data as UnitInfo);
            }
            else if (data is KeyWordInfo)
            {
                setPlanIDOfKeyword(data as KeyWordInfo);
            }
            else if (data is CreativeInfo)
            {
                setPlanIDOfCreative(data as CreativeInfo);
            }
        }

        /// <summary>
        /// All ID setters follow one pattern: find the account's API, ask the service for the ID by
        /// name, store it as text, and log but swallow any exception, which leaves the ID
        /// unchanged.
        /// </summary>
        private static void setPlanIDOfPlan(PlanInfo plan)
        {
            try
            {
                var oApi = RENTETIXCache.GetAPIPro(plan.AccName);
                if (oApi != null)
                {
                    // A plan row gets its own ID, while unit, keyword and creative rows get the
                    // plan ID in PID.
                    plan.ID = oApi.clService.GetPlanIdByName(plan.Name).ToString();
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("setPlanIDOfPlan Error.", ex);
            }
        }

        private static void setPlanIDOfUnit(UnitInfo unit)
        {
            try
            {
                var oApi = RENTETIXCache.GetAPIPro(unit.AccName);
                if (oApi != null)
                {
                    unit.PID = oApi.clService.GetPlanIdByName(unit.PlanName).ToString();
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("setPlanIDOfUnit Error.", ex);
            }
        }

        private static void setPlanIDOfKeyword(KeyWordInfo keyword)
        {
            try
            {
                var oApi = RENTETIXCache.GetAPIPro(keyword.AccName);
                if (oApi != null)
                {
                    keyword.PID = oApi.clService.GetPlanIdByName(keyword.PlanName).ToString();
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("setPlanIDOfKeyword Error.", ex);
            }
        }

        private static void setPlanIDOfCreative(CreativeInfo creative)
        {
            try
            {
                var oApi = RENTETIXCache.GetAPIPro(creative.AccName);
                if (oApi != null)
                {
                    creative.PID = oApi.clService.GetPlanIdByName(creative.PlanName).ToString();
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("setPlanIDOfCreative Error.", ex);
            }
        }

        /// <summary>
        /// Dispatches like setPlanID; plan rows have no unit ID and are ignored.
        /// </summary>
        private static void setUnitID(OperateInfo data)
        {
            if (data is UnitInfo)
            {
                setUnitIDOfUnit(data as UnitInfo);
            }
            else if (data is KeyWordInfo)
            {
                setUnitIDOfKeyword(data as KeyWordInfo);
            }
            else if (data is CreativeInfo)
            {
                setUnitIDOfCreative(data as CreativeInfo);
            }
        }

        private static void setUnitIDOfUnit(UnitInfo unit)
        {
            try
            {
                var oApi = RENTETIXCache.GetAPIPro(unit.AccName);
                if (oApi != null)
                {
                    // The unit is looked up by plan name and unit name together, since the service
                    // call takes both.
                    unit.ID = oApi.clService.GetUnitIdByName(unit.PlanName, unit.Name).ToString();
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("setPlanIDOfUnit Error.", ex);
            }
        }

        private static void setUnitIDOfKeyword(KeyWordInfo keyword)
        {
            try
            {
                var oApi = RENTETIXCache.GetAPIPro(keyword.AccName);
                if (oApi != null)
                {
                    keyword.UID = oApi.clService.GetUnitIdByName(keyword.PlanName, keyword.UnitName).ToString();
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("setPlanIDOfKeyword Error.", ex);
            }
        }

        private static void setUnitIDOfCreative(CreativeInfo creative)
        {
            try
            {
                var oApi = RENTETIXCache.GetAPIPro(creative.AccName);
                if (oApi != null)
                {
                    creative.UID = oApi.clService.GetUnitIdByName(creative.PlanName, creative.UnitName).ToString();
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("setPlanIDOfCreative Error.", ex);
            }
        }

        /// <summary>
        /// Needs UID to be set first: it is parsed as a long, and a missing or non-numeric UID
        /// throws inside the try, so only a log entry is written.
        /// </summary>
        private static void setKeywordID(KeyWordInfo keyword)
        {
            try
            {
                var oApi = RENTETIXCache.GetAPIPro(keyword.AccName);
                if (oApi != null)
                {
                    // The keyword is found by its unit ID, text and match type, so the same text
                    // with another match type resolves separately.
                    keyword.ID = oApi.clService.GetKeywordIdByName(long.Parse(keyword.UID), keyword.Name, keyword.MatchType).ToString();
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("setKeywordID Error.", ex);
            }
        }

        /// <summary>
        /// Like setKeywordID, this depends on UID from setUnitIDOfCreative, and it looks the
        /// creative up by its unit ID and name used as the title.
        /// </summary>
        private static void setCreativeID(CreativeInfo creative)
        {
            try
            {
                var oApi = RENTETIXCache.GetAPIPro(creative.AccName);
                if (oApi != null)
                {
                    creative.ID = oApi.clService.GetCreativeIdByTitle(long.Parse(creative.UID), creative.Name).ToString();
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("setPlanIDOfKeyword Error.", ex);
            }
        }

        /// <summary>
        /// 获取ukey和tid
        /// </summary>
        public static string GetTID(string accname, string campname, string gpname, string keyword, string matchType)
        {
            // The account name is turned into the numeric account ID that both generators take.
            int iAccid = RENTETIXCache.GetAccID(accname);
            // The ukey combines the user's CID, account, campaign, group, keyword and numeric
            // match type; the match type text is lowercased before it is mapped.
            string ukey = Utility.GenUKey(UserInfoHelper.GetInstance().Account.UserCID,
                                                                    iAccid,
                                                                    campname,
                                                                    gpname,
                                                                    keyword,
                                                                    (int)Keyword.GetMatchType(matchType.ToLower()));
            // Only the tid is returned; the ukey is just an input to it.
            string tid = Utility.GenTid(UserInfoHelper.GetInstance().Account.UserCID, iAccid, ukey);
            return tid;
        }

        public static string GetTrackingURL(Keyword kwInfo, bool isAnG, bool isGA, string Source, string Medium, string Term, string Content, string Campaign)
        {
            // The GA parameters are filled in every case; whether they are used depends on the
            // flags set below.
            EncodeOption encOption = new EncodeOption();
            encOption.UseClickMode = UserInfoHelper.GetInstance().Custom.CustomerSetting.UseClickMode;
            encOption.GAParams = new GAParams();
            encOption.GAParams.UTM_Source = Source;
            encOption.GAParams.UTM_Medium = Medium;
            encOption.GAParams.UTM_Term = Term;
            encOption.GAParams.UTM_Content = Content;
            encOption.GAParams.UTM_Campaign = Campaign;

            // In click mode 1 the two flags pick a fixed set of options: both or ad-tracking-only
            // turn on mode 1 with per-account PPC, and GA-only turns on mode 0 with no PPC; if
            // neither flag is set, the options keep their defaults apart from the GA parameters.
            if (UserInfoHelper.GetInstance().Custom.CustomerSetting.UseClickMode == 1)
            {
                if (isAnG && isGA)
                {
                    encOption.RunMode = OprMode.Online;
                    encOption.AGTrackingMode = 1;
                    encOption.UseBaiduPPC = getBaiduPPC(kwInfo.Accid);
                    encOption.UseGA = true;
                    encOption.UseAGKWID = false;
                }
                else if (isGA)
                {
                    encOption.RunMode = OprMode.Online;
                    encOption.AGTrackingMode = 0;
                    encOption.UseBaiduPPC = false;
                    encOption.UseGA = true;
                    encOption.UseAGKWID = false;
                }
                else if (isAnG)
                {
                    encOption.RunMode = OprMode.Online;
                    encOption.AGTrackingMode = 1;
                    encOption.UseBaiduPPC = getBaiduPPC(kwInfo.Accid);
                    encOption.UseGA = false;
                    encOption.UseAGKWID = false;
                }
            }
            else
            {
                // In any other click mode the flags map directly onto the options, and RunMode and
                // AGTrackingMode keep their defaults.
                encOption.UseBaiduPPC = getBaiduPPC(kwInfo.Accid);
                encOption.UseGA = isGA;
                encOption.UseAGKWID = isAnG;
            }

            return FennoRix.Operation.AGTrackingURL.EncodeTrackingURL(kwInfo, encOption);
        }

        /// <summary>
        /// True only when the current user owns an account with this ID whose engine code is 1, the
        /// same code getErrPreFix uses for its first prefix.
        /// </summary>
        private static bool getBaiduPPC(int accid)
        {
            foreach (ZallaBexInfo ai in UserInfoHelper.GetInstance().Account.CurUserAccountInfo)
            {
                if (ai.Accid == accid && ai.SE == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a one-line warning with the one-based line number for ignored rows only; every
        /// other row gives an empty string.
        /// </summary>
        public static string GetErrorMsg(OperateInfo data)
        {
            string ret = string.Empty;

            if (data.OperateResult == "忽略")
            {
                ret += string.Format("【警告】{0}【行号】：{1}\r\n", data.OperateMsg, data.LineNum + 1);
            }

            return ret;
        }
    }
}
