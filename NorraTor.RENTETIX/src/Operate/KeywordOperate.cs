/*
 * Validates keyword rows and sends add, update, delete and bid-change batches to advertising
 * accounts, using per-account API objects from RENTETIXCache. Each public method makes up to five
 * attempts. In each attempt, a preprocessing pass runs one private check method per row. That
 * check either marks the row 忽略 (ignored) with a reason, or queues an SE object into a dictionary
 * keyed by account name, with the row itself kept in a parallel list. An online pass then sends
 * each account's batch and hands the reply, the rows and an error prefix to BaseOperate. Adding,
 * including the add fallback of an update, can also queue missing plans and units, which are sent
 * before the keywords.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using NorraTor.Entity;
using SEAPICommons.common;
using NorraTor.Function;

#endregion

namespace NorraTor.RENTETIX.Operate
{
    /// <summary>
    /// 关键词操作
    /// </summary>
    public class KeywordOperate : BaseOperate
    {
        /// <summary>
        /// 添加关键词
        /// </summary>
        /// <param name="keywords">需要添加的关键词列表</param>
        /// <returns></returns>
        public OperateInfo AddKeyword(List<OperateInfo> keywords, bool needAddPlanOrUnit, bool allowTracking)
        {
            // errCount counts failed attempts, whether preprocessing or the online calls threw.
            // The loop stops once it reaches 5, so at most five attempts run.
            int errCount = 0;
            // result is replaced at the top of every attempt, so the returned object holds only
            // the messages of the last attempt. For example, if attempts one and two throw and the
            // third succeeds, only the third attempt's text remains.
            OperateInfo result = new OperateInfo();
            while (errCount < 5)
            {
                // success stays true unless preprocessing throws. A false value skips the online
                // step, and the while loop then starts a fresh attempt.
                bool success = true;
                result = new OperateInfo();
                #region 数据初始化
                // Each pair of dictionaries is keyed by account name. One holds the plan, unit or
                // keyword objects to send, and the other holds the source rows, added in step with
                // them. They are rebuilt for every attempt, so nothing queued in a failed attempt
                // is carried over.
                Dictionary<string, SEPlanCollection> arrSEPlan = new Dictionary<string, SEPlanCollection>();
                Dictionary<string, List<OperateInfo>> addPlanDatas = new Dictionary<string, List<OperateInfo>>();
                Dictionary<string, SEUnitCollection> arrSEUnit = new Dictionary<string, SEUnitCollection>();
                Dictionary<string, List<OperateInfo>> addUnitDatas = new Dictionary<string, List<OperateInfo>>();
                Dictionary<string, SEKeywordCollection> arrSEKeyword = new Dictionary<string, SEKeywordCollection>();
                Dictionary<string, List<OperateInfo>> addKeywordDatas = new Dictionary<string, List<OperateInfo>>();
                #endregion
                try
                {
                    
                    // A row whose OperateResult is already filled is left alone, for example one
                    // marked 忽略 by an earlier attempt's checks.
                    for (int i = 0; i < keywords.Count; i++)
                    {
                        // An item that is not a KeyWordInfo becomes null here, and the next line
                        // then throws; the catch below counts that as a failed attempt.
                        KeyWordInfo data = keywords[i] as KeyWordInfo;
                        if (!string.IsNullOrEmpty(data.OperateResult))
                            continue;
                        // checkKeyword_Add either queues the row, plus any plan or unit it needs,
                        // into the six dictionaries, or marks it ignored with a reason and returns
                        // false. Only rejected rows are added to the summary text.
                        bool check = checkKeyword_Add(data, arrSEPlan, arrSEUnit, arrSEKeyword, addPlanDatas, addUnitDatas, addKeywordDatas, needAddPlanOrUnit,allowTracking);
                        if (!check)
                        {
                            result.OperateMsg += GetErrorMsg(keywords[i]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    success = false;
                    // A preprocessing failure costs one attempt and waits one second before the
                    // loop starts again from scratch.
                    errCount++;
                    CLLog.Error("添加关键词.预处理数据时发生错误！", ex);
                    result.OperateMsg += string.Format("第{0}次操作\r\n添加关键词.预处理数据时发生错误！错误原因：\r\n{1}", errCount, ex.Message);
                    System.Threading.Thread.Sleep(1000);
                }
                #region 执行在线操作
                // Online work runs only when every row was preprocessed without an exception.
                if (success)
                {
                    try
                    {
                        // Plans go first, then units, then keywords, with 400 ms pauses between
                        // them. A unit queued without a PlanId relies on its plan being queued in
                        // this batch, and a keyword queued without a UnitId relies on its unit
                        // being queued in this batch.
                        result.OperateMsg += AddPlan(arrSEPlan, addPlanDatas, true);
                        // ResetResult runs on the full row list after the plan stage and again
                        // after the unit stage. AnalyseResult runs once, after the keyword stage,
                        // with the combined result and all rows.
                        BaseOperate.ResetResult(keywords);
                        System.Threading.Thread.Sleep(400);
                        result.OperateMsg += AddUnit(arrSEUnit, addUnitDatas, true);
                        BaseOperate.ResetResult(keywords);
                        System.Threading.Thread.Sleep(400);
                        // The empty prefix adds no extra text here; UpdateKeyword passes its own
                        // prefix to the same helper.
                        result.OperateMsg += AddKeyword(arrSEKeyword, addKeywordDatas, string.Empty);
                        BaseOperate.AnalyseResult(result, keywords);
                    }
                    catch (Exception ex)
                    {
                        CLLog.Error("添加关键词时发生错误！", ex);
                        errCount++;
                        result.OperateMsg += string.Format("第{0}次操作\r\n添加关键词时发生错误！错误原因：\r\n{1}", errCount, ex.Message);
                        System.Threading.Thread.Sleep(1000);
                        // An online failure also costs an attempt. continue restarts the loop,
                        // which rebuilds the dictionaries and re-checks every row that still has
                        // no OperateResult.
                        continue;
                    }
                    // Reached only when all three creation stages returned without throwing; this
                    // ends the retry loop.
                    break;
                }
                #endregion
            }
            // After five failed attempts the overall result is marked 错误 (error), next to the
            // message from the fifth attempt.
            if (errCount >= 5)
            {
                result.OperateResult = "错误";
            }
            return result;
        }

        /// <summary>
        /// 更新关键词
        /// </summary>
        /// <param name="keywords">需要更新的关键词列表</param>
        /// <returns></returns>
        public OperateInfo UpdateKeyword(List<OperateInfo> keywords, bool needAddPlanOrUnit, bool allowTracking)
        {
            // Uses the same five-attempt scheme as AddKeyword. The extra pair of dictionaries
            // holds keywords that already exist online and only need an update; the other six
            // collect keywords that must be added instead.
            int errCount = 0;
            OperateInfo result = new OperateInfo();
            while (errCount < 5)
            {
                bool success = true;
                result = new OperateInfo();
                #region 数据初始化
                Dictionary<string, SEKeywordCollection> arrUpdateSEKeyword = new Dictionary<string, SEKeywordCollection>();
                Dictionary<string, List<OperateInfo>> updateKeywordDatas = new Dictionary<string, List<OperateInfo>>();
                Dictionary<string, SEPlanCollection> arrSEPlan = new Dictionary<string, SEPlanCollection>();
                Dictionary<string, List<OperateInfo>> addPlanDatas = new Dictionary<string, List<OperateInfo>>();
                Dictionary<string, SEUnitCollection> arrSEUnit = new Dictionary<string, SEUnitCollection>();
                Dictionary<string, List<OperateInfo>> addUnitDatas = new Dictionary<string, List<OperateInfo>>();
                Dictionary<string, SEKeywordCollection> arrSEKeyword = new Dictionary<string, SEKeywordCollection>();
                Dictionary<string, List<OperateInfo>> addKeywordDatas = new Dictionary<string, List<OperateInfo>>();
                #endregion
                try
                {
                    
                    for (int i = 0; i < keywords.Count; i++)
                    {
                        KeyWordInfo data = keywords[i] as KeyWordInfo;
                        // Rows finished earlier, for example marked 忽略 in a previous attempt, are
                        // skipped.
                        if (!string.IsNullOrEmpty(data.OperateResult))
                            continue;
                        // checkKeyword_Update returns false in two ways. It marks the row 忽略 when
                        // validation fails, or it leaves OperateResult empty when the keyword is
                        // not found online. Only the second case passes the test below and falls
                        // through to adding.
                        bool check = checkKeyword_Update(data, arrUpdateSEKeyword, updateKeywordDatas,allowTracking);
                        if (!check)
                        {
                            //关键词不为空且未被忽略
                            if (!isNullOrEmptyOrSuccessData(data) && data.OperateResult != "忽略")
                            {
                                // A keyword missing online is added with the same rules as
                                // AddKeyword. That includes creating its plan and unit when
                                // needAddPlanOrUnit is true, and choosing URL or RealURL according
                                // to allowTracking.
                                bool b = checkKeyword_Add(data, arrSEPlan, arrSEUnit, arrSEKeyword, addPlanDatas, addUnitDatas, addKeywordDatas, needAddPlanOrUnit, allowTracking);
                                if (!b)
                                {
                                    // checkKeyword_Add has already stored its own reason in
                                    // OperateMsg. The prefix tells the user the row was routed to
                                    // the add path.
                                    keywords[i].OperateMsg = "需新增该关键词，新增时出错，错误信息：" + keywords[i].OperateMsg;
                                }
                                // Every row routed to the add path is appended to the summary,
                                // whether or not checkKeyword_Add accepted it.
                                result.OperateMsg += GetErrorMsg(keywords[i]);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // As in AddKeyword, a preprocessing failure costs one attempt and leaves
                    // success false, so the online step is skipped.
                    success = false;
                    errCount++;
                    CLLog.Error("更新关键词.预处理数据时发生错误！", ex);
                    result.OperateMsg += string.Format("第{0}次操作\r\n更新关键词.预处理数据时发生错误！错误原因：\r\n{1}", errCount, ex.Message);
                    System.Threading.Thread.Sleep(1000);
                }
                #region 执行在线操作
                if (success)
                {
                    try
                    {
                        // Plans, units and new keywords are created before any update is sent,
                        // with 400 ms between stages, in the same order as AddKeyword.
                        System.Threading.Thread.Sleep(400);
                        result.OperateMsg += AddPlan(arrSEPlan, addPlanDatas, true);
                        BaseOperate.ResetResult(keywords);
                        System.Threading.Thread.Sleep(400);
                        result.OperateMsg += AddUnit(arrSEUnit, addUnitDatas, true);
                        BaseOperate.ResetResult(keywords);
                        System.Threading.Thread.Sleep(400);
                        // This prefix marks messages about keywords that had to be added during an
                        // update run.
                        result.OperateMsg += AddKeyword(arrSEKeyword, addKeywordDatas, "需新增该关键词，新增时出错，");
                        #region 更新关键词
                        // Updates are sent as one batch per account. An account whose API object
                        // is not found at this point is skipped.
                        if (arrUpdateSEKeyword.Count > 0)
                        {
                            foreach (string acc in arrUpdateSEKeyword.Keys)
                            {
                                string errPrefix = string.Empty;
                                RENTETIX api = RENTETIXCache.GetAPIPro(acc);
                                if (api == null)
                                {
                                    continue;
                                }
                                // keywordArr holds the records in the order they were queued,
                                // which matches the order of updateKeywordDatas for the same
                                // account.
                                SEKeyword[] keywordArr = arrUpdateSEKeyword[acc].ToArray();
                                if (keywordArr != null && keywordArr.Length > 0)
                                {
                                    // errPrefix comes from the account's SE value. It is passed to
                                    // GetResult along with the rows queued for this account.
                                    errPrefix = getErrPreFix(api.SE);
                                    OperResult res = api.clService.UpdateKeyword(keywordArr);
                                    OperateInfo result2 = BaseOperate.GetResult(res, updateKeywordDatas[acc], errPrefix);
                                    // Each account adds one line of the form 【account账户更新关键词】
                                    // followed by the outcome, then its messages on the next line.
                                    result.OperateMsg += string.Format("【{0}账户更新关键词】{1}\r\n{2}",acc, result2.OperateResult, result2.OperateMsg) + "\r\n";
                                }
                            }
                        }
                        #endregion
                        // AnalyseResult runs once, after the creation stages and all account
                        // updates.
                        BaseOperate.AnalyseResult(result, keywords);
                    }
                    catch (Exception ex)
                    {
                        CLLog.Error("更新关键词时发生错误！", ex);
                        errCount++;
                        result.OperateMsg += string.Format("第{0}次操作\r\n更新关键词时发生错误！错误原因：\r\n{1}", errCount, ex.Message);
                        System.Threading.Thread.Sleep(1000);
                        continue;
                    }
                    // Reached only when the creations and every account update returned without
                    // throwing.
                    break;
                }
                #endregion
            }
            if (errCount >= 5)
            {
                result.OperateResult = "错误";
            }
            return result;
        }

        /// <summary>
        /// 删除关键词
        /// </summary>
        /// <param name="keywords">需要删除的关键词列表</param>
        /// <returns></returns>
        public OperateInfo DeleteKeyword(List<OperateInfo> keywords)
        {
            // Uses the same retry scheme. Deleting never creates anything, so only one pair of
            // per-account dictionaries is needed.
            int errCount = 0;
            OperateInfo result = new OperateInfo();
            while (errCount < 5)
            {
                bool success = true;
                result = new OperateInfo();
                Dictionary<string, SEKeywordCollection> arrDelSEKeyword = new Dictionary<string, SEKeywordCollection>();
                Dictionary<string, List<OperateInfo>> delKeywordDatas = new Dictionary<string, List<OperateInfo>>();
                try
                {
                    for (int i = 0; i < keywords.Count; i++)
                    {
                        KeyWordInfo data = keywords[i] as KeyWordInfo;
                        // Rows that already carry an OperateResult, for example from an earlier
                        // attempt, are skipped.
                        if (!string.IsNullOrEmpty(data.OperateResult))
                            continue;
                        // checkKeyword_Del checks only the required fields and the account; the
                        // plan and unit are looked up online below.
                        bool check = checkKeyword_Del(data);
                        if (!check)
                        {
                            result.OperateMsg += GetErrorMsg(keywords[i]);
                            continue;
                        }

                        #region 检查关键词能否删除
                        string acc = data.AccName;
                        string planName = data.PlanName;
                        string unitName = data.UnitName;
                        string keyword = data.Name;
                        
                        RENTETIX api = RENTETIXCache.GetAPIPro(acc);
                        // The account's collections are created before the plan and unit lookups.
                        // An account can therefore end up with an empty batch, which the online
                        // step skips by checking Count.
                        if (!arrDelSEKeyword.ContainsKey(acc))
                        {
                            arrDelSEKeyword.Add(acc, new SEKeywordCollection());
                            delKeywordDatas.Add(acc, new List<OperateInfo>());
                        }
                        // The plan and unit are resolved online by name. An id of zero or less
                        // means not found, and the row is then ignored with a matching reason
                        // rather than failing the batch.
                        long planId = api.clService.GetPlanIdByName(planName);
                        if (planId <= 0)
                        {
                            data.OperateResult = "忽略";
                            data.OperateMsg = "推广计划不存在";
                            result.OperateMsg += GetErrorMsg(keywords[i]);
                            continue;
                        }
                        long unitId = api.clService.GetUnitIdByName(planName, unitName);
                        if (unitId <= 0)
                        {
                            data.OperateResult = "忽略";
                            data.OperateMsg = "推广单元不存在";
                            result.OperateMsg += GetErrorMsg(keywords[i]);
                            continue;
                        }
                        // The delete record carries the resolved UnitId together with the plan and
                        // unit names, the keyword, its match type and the source line number.
                        SEKeyword delKw = new SEKeyword();
                        delKw.PlanName = planName;
                        delKw.UnitId = unitId;
                        delKw.UnitName = unitName;
                        delKw.Keyword = keyword;
                        delKw.MatchType = data.MatchType;
                        delKw.KeywordLine = data.LineNum;
                        // Both lists are appended together so that the SEKeyword collection and
                        // the row list keep the same order.
                        arrDelSEKeyword[acc].Add(delKw);
                        delKeywordDatas[acc].Add(data);
                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    // A preprocessing failure costs one attempt and skips the online step for this
                    // attempt.
                    success = false;
                    errCount++;
                    CLLog.Error("删除关键词.预处理数据时发生错误！", ex);
                    result.OperateMsg += string.Format("第{0}次操作\r\n删除关键词.预处理数据时发生错误！错误原因：\r\n{1}", errCount, ex.Message);
                    System.Threading.Thread.Sleep(1000);
                }
                // This 400 ms pause runs on every attempt, including one whose preprocessing just
                // failed.
                System.Threading.Thread.Sleep(400);
                #region 执行在线操作
                if (success)
                {
                    try
                    {
                        if (arrDelSEKeyword.Count > 0)
                        {
                            // Each account with queued deletions gets one DeleteKeyword call; an
                            // account whose API object is not found here is skipped.
                            foreach (string acc in arrDelSEKeyword.Keys)
                            {
                                string errPrefix = string.Empty;
                                RENTETIX api = RENTETIXCache.GetAPIPro(acc);
                                if (api == null)
                                {
                                    continue;
                                }
                                if (arrDelSEKeyword[acc].Count > 0)
                                {
                                    errPrefix = getErrPreFix(api.SE);
                                    SEKeyword[] keywordArr = arrDelSEKeyword[acc].ToArray();
                                    // The reply for the whole account batch is passed to GetResult
                                    // with the rows for that account and the prefix derived from
                                    // api.SE.
                                    OperResult res = api.clService.DeleteKeyword(keywordArr);
                                    OperateInfo result2 = BaseOperate.GetResult(res, delKeywordDatas[acc], errPrefix);
                                    // Each account adds one line of the form 【account账户删除关键词】
                                    // followed by the outcome, then its messages.
                                    result.OperateMsg += string.Format("【{0}账户删除关键词】{1}\r\n{2}", acc, result2.OperateResult, result2.OperateMsg) + "\r\n";
                                }
                            }
                        }
                        // AnalyseResult runs after every account batch has been sent.
                        BaseOperate.AnalyseResult(result, keywords);
                    }
                    catch (Exception ex)
                    {
                        CLLog.Error("删除关键词时发生错误！", ex);
                        errCount++;
                        result.OperateMsg += string.Format("第{0}次操作\r\n删除关键词时发生错误！错误原因：\r\n{1}", errCount, ex.Message);
                        System.Threading.Thread.Sleep(1000);
                        continue;
                    }
                    break;
                }
                #endregion
            }
            if (errCount >= 5)
            {
                result.OperateResult = "错误";
            }
            return result;
        }

        /// <summary>
        /// 关键词调价
        /// </summary>
        /// <param name="keywords">关键词列表</param>
        /// <returns></returns>
        public OperateInfo UpdateKeywordBid(List<OperateInfo> keywords)
        {
            // Uses the same retry scheme. result starts as null, but it is assigned at the top of
            // the first attempt before any use.
            int errCount = 0;
            OperateInfo result = null;
            while (errCount < 5)
            {
                bool success = true;
                result = new OperateInfo();
                Dictionary<string, SEKeywordCollection> arrUpdateSEKeyword = new Dictionary<string, SEKeywordCollection>();
                Dictionary<string, List<OperateInfo>> updateKeywordDatas = new Dictionary<string, List<OperateInfo>>();
                try
                {
                    for (int i = 0; i < keywords.Count; i++)
                    {
                        KeyWordInfo data = keywords[i] as KeyWordInfo;
                        // Rows already carrying an OperateResult are skipped, as in the other
                        // operations.
                        if (!string.IsNullOrEmpty(data.OperateResult))
                            continue;
                        // checkKeyword_UpdateBid works out the new price from Bid or Price and the
                        // keyword's current online price, then queues a price-only update record.
                        bool check = checkKeyword_UpdateBid(data, arrUpdateSEKeyword, updateKeywordDatas, i);
                        if (!check)
                        {
                            result.OperateMsg += GetErrorMsg(keywords[i]);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // A preprocessing failure costs one attempt and waits one second; the online
                    // step is then skipped.
                    success = false;
                    errCount++;
                    CLLog.Error("关键词调价.预处理数据时发生错误！", ex);
                    result.OperateMsg += string.Format("第{0}次操作\r\n关键词调价.预处理数据时发生错误！错误原因：\r\n{1}", errCount, ex.Message);
                    System.Threading.Thread.Sleep(1000);
                }
                // This 400 ms pause runs on every attempt, including after a failed preprocessing
                // pass.
                System.Threading.Thread.Sleep(400);
                #region 执行在线操作
                if (success)
                {
                    try
                    {
                        if (arrUpdateSEKeyword.Count > 0)
                        {
                            foreach (string acc in arrUpdateSEKeyword.Keys)
                            {
                                string errPrefix = string.Empty;
                                RENTETIX api = RENTETIXCache.GetAPIPro(acc);
                                if (api == null)
                                {
                                    continue;
                                }
                                SEKeyword[] keywordArr = arrUpdateSEKeyword[acc].ToArray();
                                if (keywordArr != null && keywordArr.Length > 0)
                                {
                                    errPrefix = getErrPreFix(api.SE);
                                    // Bid changes use the same UpdateKeyword call as
                                    // UpdateKeyword. Here the records carry only the keyword id,
                                    // the names, the price and the line number.
                                    OperResult res = api.clService.UpdateKeyword(keywordArr);
                                    OperateInfo result2 = BaseOperate.GetResult(res, updateKeywordDatas[acc], errPrefix);
                                    // Each account adds one line of the form 【account账户关键词调价】
                                    // followed by the outcome, then its messages.
                                    result.OperateMsg += string.Format("【{0}账户关键词调价】{1}\r\n{2}", acc, result2.OperateResult, result2.OperateMsg) + "\r\n";
                                }
                            }
                        }
                        // AnalyseResult runs once, after every account's bid batch has been sent.
                        BaseOperate.AnalyseResult(result, keywords);
                    }
                    catch (Exception ex)
                    {
                        CLLog.Error("关键词调价时发生错误！", ex);
                        errCount++;
                        result.OperateMsg += string.Format("第{0}次操作\r\n关键词调价时发生错误！错误原因：\r\n{1}", errCount, ex.Message);
                        System.Threading.Thread.Sleep(1000);
                        continue;
                    }
                    break;
                }
                #endregion
            }
            if (errCount >= 5)
            {
                result.OperateResult = "错误";
            }
            return result;
        }

        #region 检查数据
        /// <summary>
        /// 检查空数据及成功数据
        /// </summary>
        /// <param name="data">需要检查的数据</param>
        /// <returns></returns>
        private bool isNullOrEmptyOrSuccessData(KeyWordInfo data)
        {
            // Returns true for a null row, or for one whose account, plan, unit, keyword and match
            // type are all blank. A single filled field makes it false, and price, URL and pause
            // are not looked at.
            if (data == null)
                return true;
            return string.IsNullOrEmpty(data.AccName) && string.IsNullOrEmpty(data.PlanName) && string.IsNullOrEmpty(data.UnitName) &&
                string.IsNullOrEmpty(data.Name) && string.IsNullOrEmpty(data.MatchType);
        }
        /// <summary>
        /// 添加关键词时检查数据
        /// </summary>
        /// <param name="data">要检查的关键词</param>
        /// <param name="arrSEPlan">计划对象集合</param>
        /// <param name="arrSEUnit">单元对象集合</param>
        /// <param name="arrSEKeyword">关键词对象集合</param>
        /// <param name="addPlanDatas">计划结果对象</param>
        /// <param name="addUnitDatas">单元结果对象</param>
        /// <param name="addKeywordDatas">关键词结果对象</param>
        /// <returns></returns>
        private bool checkKeyword_Add(KeyWordInfo data, Dictionary<string, SEPlanCollection> arrSEPlan, Dictionary<string, SEUnitCollection> arrSEUnit, Dictionary<string, SEKeywordCollection> arrSEKeyword,
            Dictionary<string, List<OperateInfo>> addPlanDatas, Dictionary<string, List<OperateInfo>> addUnitDatas, Dictionary<string, List<OperateInfo>> addKeywordDatas, bool needAddPlanOrUnit, bool allowTracking)
        {
            // Reasons are collected in errMsg, each ending with a full-width comma (，). The last
            // comma is trimmed off before the text is stored on the row.
            string accName;
            string planName;
            string unitName;
            string keyword;
            string matchType;
            // price stays -1 when the Price field is blank, but that case is rejected below.
            double price = -1;
            accName = data.AccName;
            planName = data.PlanName;
            unitName = data.UnitName;
            keyword = data.Name;
            matchType = data.MatchType;
            string url;
            if (allowTracking)
            {
                url = data.URL;
            }
            else
            {
                url = data.RealURL;
            }
            string errMsg = string.Empty;
            if (url != null && url.Contains('\t'))
            {
                errMsg = "输入的URL包涵非法字符（Tab），";
            }
            // A price is required here and must parse as a double.
            if (!string.IsNullOrEmpty(data.Price))
            {
                if (!double.TryParse(data.Price, out price))
                {
                    errMsg = "出价输入不正确，";
                }
            }
            else
            {
                errMsg += "出价不能为空，";
            }
            // A match type is required and must be accepted by MatchTypeService for the row's
            // MediaID.
            if (!string.IsNullOrEmpty(matchType))
            {
                if (!MatchTypeService.CheckMatchType(data.MediaID, matchType))
                {
                    errMsg += "匹配方式格式不正确，";
                }
            }
            else
            {
                errMsg += "匹配方式不能为空，";
            }
            if (!string.IsNullOrEmpty(data.RealURL))
            {
                if (!data.RealURL.StartsWith("http://") && !data.RealURL.StartsWith("https://"))
                {
                    errMsg += "输入的URL需以http:// or https://开始，";
                }
            }
            else
            {
                errMsg += "URL不能为空，";
            }
            string errPrex = string.Empty;
            // The account lookup also fills errPrex with a reason when it fails, and that reason
            // then replaces whatever was collected so far.
            RENTETIX api = RENTETIXCache.GetAPIPro(data.AccName, ref errPrex);
            if (api == null)
            {
                errMsg = errPrex + "，";
            }
            // Any collected reason marks the row 忽略 and returns false without touching the
            // dictionaries.
            if (!string.IsNullOrEmpty(errMsg))
            {
                data.OperateResult = "忽略";
                data.OperateMsg = errMsg.TrimEnd('，');
                return false;
            }
            // Entries for all three stages are created for the account even when only a keyword
            // ends up queued, so the creation helpers can receive empty collections.
            if (!arrSEPlan.ContainsKey(accName))
            {
                arrSEPlan.Add(accName, new SEPlanCollection());
                addPlanDatas.Add(accName, new List<OperateInfo>());
            }
            if (!arrSEUnit.ContainsKey(accName))
            {
                arrSEUnit.Add(accName, new SEUnitCollection());
                addUnitDatas.Add(accName, new List<OperateInfo>());
            }
            if (!arrSEKeyword.ContainsKey(accName))
            {
                arrSEKeyword.Add(accName, new SEKeywordCollection());
                addKeywordDatas.Add(accName, new List<OperateInfo>());
            }
            // If the unit already exists, the keyword is queued directly. Otherwise it is queued
            // only when needAddPlanOrUnit allows its unit to be created.
            long unitId = api.clService.GetUnitIdByName(planName, unitName);
            if (unitId > 0 || needAddPlanOrUnit)
            {
                #region 添加关键词
                SEKeyword so = new SEKeyword();
                so.PlanName = planName;
                so.UnitName = unitName;
                so.Keyword = keyword;
                so.Price = price;
                so.MatchType = matchType;
                so.PcDestinationUrl = url;
                so.KeywordLine = data.LineNum;
                // Pause is true only for 暂停 (paused). PauseStatus is 1 when the field is either 暂停
                // or 启用 (enabled), and -1 for any other value, including blank.
                so.Pause = data.Pause == "暂停";
                so.PauseStatus = data.Pause == "暂停" || data.Pause == "启用" ? 1 : -1;
                // In tracking mode the row's OperateMsg is set to the destination URL that will be
                // sent.
                if (allowTracking)
                {
                    data.OperateMsg = so.PcDestinationUrl;
                }
                if (unitId > 0)
                {
                    so.UnitId = unitId;
                }
                else
                {
                    #region 添加单元

                    // A unit is queued once per plan, unit and MediaID within the batch. For three
                    // rows under the same new unit U in a missing plan P, the first row queues P,
                    // U and its keyword, and the next two queue only their keywords: one plan, one
                    // unit and three keywords in total.
                    if (!arrSEUnit[accName].Contains(planName, unitName, data.MediaID))
                    {
                        SEUnit su = new SEUnit();
                        su.PlanName = planName;
                        su.UnitName = unitName;
                        // New units take their maximum price from configuration, and new plans
                        // take their budget and pause state from the same default settings.
                        su.MaxPrice = Common.Config.BaiduDefaultSettings.untiMaxPrice;
                        su.UnitLine = data.LineNum;
                        // If the plan exists online, its id is set on the unit. Otherwise the unit
                        // keeps only the plan name, and a new plan is queued unless the batch
                        // already holds one with this name and MediaID.
                        long planId = api.clService.GetPlanIdByName(planName);
                        if (planId > 0)
                        {
                            su.PlanId = planId;
                        }
                        else
                        {
                            #region 添加计划
                            if (!arrSEPlan[accName].Contains(planName, data.MediaID))
                            {
                                SEPlan sp = new SEPlan();
                                sp.PlanName = planName;
                                sp.Budget = Common.Config.BaiduDefaultSettings.planBudget;
                                sp.Pause = Common.Config.BaiduDefaultSettings.planPause;
                                sp.PlanLine = data.LineNum;
                                arrSEPlan[accName].Add(sp);
                                // The row that first causes a plan or unit to be queued is the one
                                // recorded in addPlanDatas or addUnitDatas.
                                addPlanDatas[accName].Add(data);
                            }
                            #endregion
                        }
                        arrSEUnit[accName].Add(su);
                        addUnitDatas[accName].Add(data);
                    }
                    #endregion
                }
                // Each accepted row queues exactly one keyword, whether or not a plan or unit was
                // also queued for it.
                arrSEKeyword[accName].Add(so);
                addKeywordDatas[accName].Add(data);
                #endregion
            }
            else
            {
                // When creation is not allowed, the row is ignored and the missing level is
                // reported: the plan if its id lookup fails, otherwise the unit.
                long planId = api.clService.GetPlanIdByName(planName);
                if (planId <= 0)
                {
                    data.OperateResult = "忽略";
                    data.OperateMsg = "推广计划不存在";
                }
                else
                {
                    data.OperateResult = "忽略";
                    data.OperateMsg = "推广单元不存在";
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 更新关键词时检查数据
        /// </summary>
        /// <param name="data">要检查的关键词</param>
        /// <param name="arrUpdateSEKeyword">要更新的关键词对象集合</param>
        /// <param name="updateKeywordDatas">要更新的关键词结果对象</param>
        /// <returns></returns>
        private bool checkKeyword_Update(KeyWordInfo data, Dictionary<string, SEKeywordCollection> arrUpdateSEKeyword, Dictionary<string, List<OperateInfo>> updateKeywordDatas, bool allowTracking)
        {
            if (isNullOrEmptyOrSuccessData(data))//检查全部为空的数据，不应出现这种情况
            {
                data.OperateResult = "忽略";
                return false;
            }
            // Rows already ignored are refused without changing their message.
            if (data.OperateResult == "忽略")
                return false;
            // Unlike adding, price, URL and match type are optional here. A blank price leaves -1
            // in the outgoing record.
            string errMsg = string.Empty;
            double price = -1;
            string unitName = data.UnitName;
            string accName;
            string planName;
            string keyword;
            string matchType = data.MatchType;
            string pause;
            string url;
            // The choice between URL and RealURL follows allowTracking, as in checkKeyword_Add.
            if (allowTracking)
            {
                url = data.URL;
            }
            else
            {
                url = data.RealURL;
            }
            accName = data.AccName;
            planName = data.PlanName;
            keyword = data.Name;
            pause = data.Pause;
            string errPrex = string.Empty;
            // If the account lookup fails, its reason starts errMsg; the checks below either add
            // to it or overwrite it.
            RENTETIX api = RENTETIXCache.GetAPIPro(data.AccName, ref errPrex);
            if (api == null)
            {
                errMsg = errPrex + "，";
            }
            #region 基本检查
            #region 价格检查
            if (!string.IsNullOrEmpty(data.Price))
            {
                // A price that fails to parse replaces any reason collected so far.
                if (!double.TryParse(data.Price, out price))
                {
                    errMsg = "出价输入不正确，";
                }
            }
            #endregion
            // A match type is required only in tracking mode or when MediaID is 2. When one is
            // given, it is checked against the media's match types in every case.
            if (allowTracking || data.MediaID == 2)
            {
                if (string.IsNullOrEmpty(matchType))
                {
                    errMsg += "匹配方式不能为空，";
                }
            }
            if (!string.IsNullOrEmpty(matchType))
            {
                if (!MatchTypeService.CheckMatchType(data.MediaID, matchType))
                {
                    errMsg += "匹配方式格式不正确，";
                }
            }
            if (!string.IsNullOrEmpty(url))
            {
                if (!url.StartsWith("http://") && !url.StartsWith("https://"))
                {
                    errMsg += "输入的URL需以http:// or https://开始，";
                }
                if (url.Contains('\t'))
                {
                    errMsg += "输入的URL包涵非法字符（Tab），";
                }
            }
            #endregion
            // Any reason marks the row 忽略 and returns false, so UpdateKeyword will not try to add
            // it.
            if (!string.IsNullOrEmpty(errMsg))
            {
                data.OperateResult = "忽略";
                data.OperateMsg = errMsg.TrimEnd('，');
                return false;
            }
            // The account's update collections are created before the online lookup. An account
            // can therefore have an empty batch, which the online step skips by its length check.
            if (!arrUpdateSEKeyword.ContainsKey(accName))
            {
                arrUpdateSEKeyword.Add(accName, new SEKeywordCollection());
                updateKeywordDatas.Add(accName, new List<OperateInfo>());
            }
            // The online lookup by plan, unit, keyword and match type only decides whether to
            // update. The record sent is built from the row's values, not from the keyword that
            // was found.
            SEKeyword so1 = api.clService.GetKeywordByName(planName, unitName, keyword, matchType);
            if (so1 != null)
            {
                SEKeyword so = new SEKeyword();
                so.PlanName = planName;
                so.UnitName = unitName;
                so.Keyword = keyword;
                so.Price = price;
                so.MatchType = matchType;
                so.PcDestinationUrl = url;
                so.KeywordLine = data.LineNum;
                so.Pause = pause == "暂停";
                // PauseStatus is 1 whenever the pause field has any text and -1 when it is blank.
                // Pause is true only for 暂停.
                so.PauseStatus = !string.IsNullOrEmpty(pause) ? 1 : -1;
                arrUpdateSEKeyword[accName].Add(so);
                updateKeywordDatas[accName].Add(data);
                // In tracking mode the row's OperateMsg is set to the destination URL that will be
                // sent.
                if (allowTracking)
                {
                    data.OperateMsg = so.PcDestinationUrl;
                }
            }
            else
            {
                // Returning false without setting OperateResult signals a keyword not found
                // online, which UpdateKeyword treats as a row to add.
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// 删除关键词时检查数据
        /// </summary>
        /// <param name="data">要检查的关键词</param>
        /// <returns></returns>
        private bool checkKeyword_Del(KeyWordInfo data)
        {
            // An all-blank row is marked ignored with no message.
            if (isNullOrEmptyOrSuccessData(data))//检查全部为空的数据，不应出现这种情况
            {
                data.OperateResult = "忽略";
                return false;
            }
            // Reasons are joined with full-width commas and stored in the order collected, with
            // the account check first.
            string errMsg = string.Empty;
            // This lookup takes no reason text, so a failed account gets a fixed message instead.
            RENTETIX api = RENTETIXCache.GetAPIPro(data.AccName);
            if (api == null)
            {
                errMsg = "账户不存在或不能使用，";
            }
            if (string.IsNullOrEmpty(data.PlanName))
            {
                errMsg += "计划不能为空，";
            }
            if (string.IsNullOrEmpty(data.UnitName))
            {
                errMsg += "单元不能为空，";
            }
            if (string.IsNullOrEmpty(data.Name))
            {
                errMsg += "关键词不能为空，";
            }
            // Any reason marks the row 忽略 and stores the text as collected.
            if (!string.IsNullOrEmpty(errMsg))
            {
                data.OperateResult = "忽略";
                data.OperateMsg = errMsg;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 关键词调价时检查数据
        /// </summary>
        /// <param name="data">要检查的关键词</param>
        /// <param name="arrUpdateSEKeyword">要执行调价的关键词对象集合</param>
        /// <param name="updateKeywordDatas">要执行调价的关键词结果对象</param>
        /// <returns></returns>
        private bool checkKeyword_UpdateBid(KeyWordInfo data, Dictionary<string, SEKeywordCollection> arrUpdateSEKeyword, Dictionary<string, List<OperateInfo>> updateKeywordDatas,int iLineNo)
        {
            if (isNullOrEmptyOrSuccessData(data))//检查全部为空的数据，不应出现这种情况
            {
                data.OperateResult = "忽略";
                return false;
            }
            // Rows already ignored are refused without changing their message.
            if (data.OperateResult == "忽略")
                return false;
            string errMsg = string.Empty;
            double price = -1;
            string accName;
            string planName;
            string unitName;
            string keyword;
            string matchType;
            accName = data.AccName;
            planName = data.PlanName;
            unitName = data.UnitName;
            keyword = data.Name;
            matchType = data.MatchType;
            string errPrex = string.Empty;
            // If the account lookup fails, its reason starts errMsg.
            RENTETIX api = RENTETIXCache.GetAPIPro(data.AccName, ref errPrex);
            if (api == null)
            {
                errMsg = errPrex + "，";
            }
            // Bid is required and must pass CheckPrice, even when an explicit Price is used later.
            // A failing Bid replaces any reason collected so far.
            if (string.IsNullOrEmpty(data.Bid))
            {
                errMsg += "出价不能为空，";
            }
            else
            {
                if (!NorraTor.Function.CLFunction.CheckPrice(data.Bid))
                {
                    errMsg = "出价输入不正确，";
                }
            }
            // A match type is required and checked for the row's MediaID, because the online
            // lookup below needs it.
            if (string.IsNullOrEmpty(matchType))
            {
                errMsg += "匹配方式不能为空，";
            }
            else
            {
                if (!MatchTypeService.CheckMatchType(data.MediaID, matchType))
                {
                    errMsg += "匹配方式格式不正确，";
                }
            }
            
            
            // Any reason marks the row 忽略 with the trailing comma trimmed.
            if (!string.IsNullOrEmpty(errMsg))
            {
                data.OperateResult = "忽略";
                data.OperateMsg = errMsg.TrimEnd('，');
                return false;
            }
            // The account's collections are created before the lookup, so an account can end up
            // with an empty batch, which the online step skips.
            if (!arrUpdateSEKeyword.ContainsKey(accName))
            {
                arrUpdateSEKeyword.Add(accName, new SEKeywordCollection());
                updateKeywordDatas.Add(accName, new List<OperateInfo>());
            }
            // The current keyword is fetched online so that the new price can be based on its
            // current price and the update can carry its KeywordId.
            SEKeyword so1 = api.clService.GetKeywordByName(planName, unitName, keyword, matchType);
            if (so1 != null)
            {
                // OldPrice starts as the keyword's current online price and ends as the price to
                // send.
                double OldPrice = so1.Price;
                if (string.IsNullOrEmpty(data.Price))
                {
                    // With no explicit Price, the current price is stored on the row with two
                    // decimals, so 1.5 becomes "1.50". GetPrice then receives Bid and OldPrice by
                    // reference, and the value left in OldPrice afterwards is used as the new
                    // price.
                    data.OldPrice = so1.Price.ToString("F2");
                    if (!NorraTor.Function.CLFunction.GetPrice(data.Bid, ref OldPrice))
                    {
                        data.OperateResult = "忽略";
                        data.OperateMsg = "出价设置不正确";
                        return false;
                    }
                }
                else
                {
                    // An explicit Price takes the place of the Bid calculation and is parsed
                    // directly.
                    if (!double.TryParse(data.Price, out OldPrice))
                    {
                        data.OperateResult = "忽略";
                        data.OperateMsg = "出价设置不正确";
                        return false;
                    }
                }
                SEKeyword so = new SEKeyword();
                // The final price must be positive. For Price "2.3" the record gets 2.3 and the
                // row's Price becomes "2.3"; a result of 0 or less ignores the row.
                if (OldPrice > 0)
                {
                    so.Price = OldPrice;
                    data.Price = OldPrice.ToString();
                }
                else
                {
                    data.OperateResult = "忽略";
                    data.OperateMsg = "关键词出价必须大于0";
                    return false;
                }
                // The update record carries the online KeywordId plus the names and line number.
                // Match type, URL and pause are left unset.
                so.KeywordId = so1.KeywordId;
                so.PlanName = planName;
                so.UnitName = unitName;
                so.Keyword = keyword;
                so.KeywordLine = data.LineNum;
                arrUpdateSEKeyword[accName].Add(so);
                updateKeywordDatas[accName].Add(data);
            }
            else
            {
                // When the keyword is not found, the reason is narrowed down by checking the plan
                // and then the unit before reporting the keyword itself as missing.
                long planId = api.clService.GetPlanIdByName(planName);
                if (planId <= 0)
                {
                    data.OperateResult = "忽略";
                    data.OperateMsg = "推广计划不存在";
                }
                else
                {
                    long unitId = api.clService.GetUnitIdByName(planName, unitName);
                    if (unitId <= 0)
                    {
                        data.OperateResult = "忽略";
                        data.OperateMsg = "推广单元不存在";
                    }
                    else
                    {
                        data.OperateResult = "忽略";
                        data.OperateMsg = "关键词不存在";
                    }
                }
                return false;
            }
            return true;
        }
        #endregion

    }
}
