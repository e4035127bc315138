/*
 * Takes a list of creative rows (CreativeInfo objects passed as OperateInfo), validates each one,
 * groups the valid ones by account name into SE entity collections, and submits each account's
 * batch through the RENTETIX client that RENTETIXCache.GetAPIPro returns for that account. All
 * five public operations (add, update by names, update by ID, delete by names, delete by ID) run
 * the same loop of at most five attempts: each attempt rebuilds its pools, sends them, hands the
 * outcome to AnalyseResult and stops, while any exception counts as a failed attempt that is
 * logged and followed by a pause. Adding can first create missing plans and units, sending plans,
 * then units, then creatives. Per-row outcomes are written into the caller's own row objects
 * through OperateResult and OperateMsg; the returned OperateInfo carries the messages of the last
 * attempt and is set to "错误" after five failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SEAPICommons.common;
using NorraTor.Entity;
using NorraTor.Common.Config;
using System.Threading;
using NorraTor.Function;

namespace NorraTor.RENTETIX.Operate
{
    /// <summary>
    /// Declares no fields and is not partial, so GetErrorMsg, GetResult, AnalyseResult,
    /// ResetResult, AddPlan, AddUnit and getErrPreFix all come from BaseOperate or its ancestors.
    /// Every method works only on its argument list, the rows inside it and those inherited
    /// helpers.
    /// </summary>
    public class CreativeOperate : BaseOperate
    {
        #region 添加创意

        /// <summary>
        /// 添加创意
        /// </summary>
        /// <param name="creatives"></param>
        public OperateInfo AddCreative(List<OperateInfo> creatives, bool needAddPlanOrUnit)
        {
            // When needAddPlanOrUnit is false, a creative is sent only if its ad group already
            // resolves to a positive ID. When it is true, a missing unit is queued for creation,
            // along with its plan if that plan does not resolve either. The per-account result
            // lines are joined into the OperateMsg of the returned object.
            OperateInfo operResult = new OperateInfo();
            // Counts failed attempts only; a successful attempt leaves the loop through break, so
            // i is below 5 unless all five attempts threw.
            int i = 0;
            // Declared outside the loop so it survives retries, unlike the pools below, which are
            // recreated each attempt.
            HashSet<string> sentAccounts = new HashSet<string>();
            while (i < 5)
            {
                bool checkOk = true;
                // A fresh result object per attempt means messages written during an earlier
                // failed attempt, including its "第N次操作" error text, are not in the returned value;
                // only the final attempt's messages reach the caller.
                operResult = new OperateInfo();

                #region "资源池和结果集"
                // Each pool dictionary is keyed by account name and paired with an origin
                // dictionary holding the source rows. Every Add to a pool is matched by an Add of
                // the row that caused it to the origin list, so the two lists for one account stay
                // index-aligned when both are handed to AddPlan, AddUnit or GetResult.
                Dictionary<string, SEPlanCollection> planList = new Dictionary<string, SEPlanCollection>();
                Dictionary<string, List<OperateInfo>> originPlanList = new Dictionary<string, List<OperateInfo>>();
                Dictionary<string, SEUnitCollection> unitList = new Dictionary<string, SEUnitCollection>();
                Dictionary<string, List<OperateInfo>> originUnitList = new Dictionary<string, List<OperateInfo>>();
                Dictionary<string, SECreativeCollection> creativeList = new Dictionary<string, SECreativeCollection>();
                Dictionary<string, List<OperateInfo>> origincreativeList = new Dictionary<string, List<OperateInfo>>();
                #endregion

                #region '数据预处理'
                try
                {
                    // The pools are rebuilt from scratch on every attempt. A row that was
                    // annotated in an earlier attempt is checked and pooled again, but the
                    // creatives of an account already sent in an earlier attempt are not sent
                    // again.
                    for (int j = 0; j < creatives.Count; j++)
                    {
                        #region "获取数据"
                        // A list element that is not a CreativeInfo becomes null here; the check
                        // below rejects it without touching the row, but GetErrorMsg still
                        // receives the original element.
                        CreativeInfo creative = creatives[j] as CreativeInfo;

                        // A rejected row has already been marked "忽略" with its reasons by the
                        // check, so the loop only records the message and moves on.
                        if (!checkCreative_Add(creative))
                        {
                            operResult.OperateMsg += GetErrorMsg(creatives[j]);
                            continue;
                        }

                        string accname = creative.AccName;
                        string planName = creative.PlanName;
                        string unitName = creative.UnitName;
                        string title = creative.Name;
                        string desc1 = creative.Description1;
                        string desc2 = creative.Description2;
                        string destinationUrl = creative.DestinationUrl;
                        string displayUrl = creative.DisplayUrl;
                        string pausestatus = creative.Pause;
                        #endregion

                        #region "初始化计划和单元资源池"
                        // The three pools are created together for each new account name, so later
                        // code can index any of them by accname without checking the key again.
                        if (!planList.ContainsKey(accname))
                        {
                            planList.Add(accname, new SEPlanCollection());
                            originPlanList.Add(accname, new List<OperateInfo>());
                        }

                        if (!unitList.ContainsKey(accname))
                        {
                            unitList.Add(accname, new SEUnitCollection());
                            originUnitList.Add(accname, new List<OperateInfo>());
                        }

                        if (!creativeList.ContainsKey(accname))
                        {
                            creativeList.Add(accname, new SECreativeCollection());
                            origincreativeList.Add(accname, new List<OperateInfo>());
                        }
                        #endregion

                        // checkCreative_Add has already rejected the row if the ref-msg overload
                        // of GetAPIPro returned null for this account.
                        RENTETIX renteTix = RENTETIXCache.GetAPIPro(creative.AccName);
                        // Only a positive value is treated as an existing ad group; zero or a
                        // negative value means the unit could not be found by this plan and unit
                        // name pair.
                        long unitID = renteTix.clService.GetUnitIdByName(planName, unitName);

                        #region '创意数据处理'

                        // Example: with unitID 0 and needAddPlanOrUnit true the row is pooled and
                        // a unit is queued; with unitID 0 and the flag false the row falls to the
                        // else branch and is ignored.
                        if (unitID > 0 || needAddPlanOrUnit)
                        {
                            #region '若推广单元未创建，暂时加入创意池，在后续处理'

                            SECreative item = new SECreative();
                            item.PlanName = planName;
                            item.AdgroupName = unitName;
                            item.Title = title;
                            item.Description1 = desc1;
                            item.Description2 = desc2;
                            item.DestinationUrl = destinationUrl;
                            item.DisplayUrl = displayUrl;
                            item.Creativeline = creative.LineNum;
                            // Pause is true only for the exact text "暂停". PauseStatus is 1 only
                            // for "暂停" or "启用" and -1 for anything else, so "暂停" gives Pause true
                            // and status 1, "启用" gives Pause false and status 1, and an empty or
                            // unknown value gives Pause false and status -1.
                            item.Pause = pausestatus == "暂停";

                            item.PauseStatus = (pausestatus == "暂停" || pausestatus == "启用") ? 1 : -1;
                            // With a known unit the creative carries AdgroupId; otherwise it
                            // carries only the plan and ad group names, matching a unit that
                            // AddUnit sends in this same attempt before the creatives.
                            if (unitID > 0)
                            {
                                #region '创建的推广单元已推送至搜索引擎 直接添加'

                                item.AdgroupId = unitID;

                                #endregion
                            }
                            else
                            {

                                #region '创建的推广单元未推送至搜索引擎 先将推广单元加入创建池'

                                // A unit is queued at most once per plan name, unit name and
                                // MediaID as judged by the collection's Contains, so several
                                // creatives for one new unit produce a single unit entry whose
                                // origin row is the first such creative.
                                if (!unitList[accname].Contains(planName, unitName, creative.MediaID))
                                {
                                    SEUnit unit = new SEUnit();
                                    unit.PlanName = planName;
                                    unit.UnitName = unitName;
                                    // New units and plans take their price, budget and pause
                                    // values from BaiduDefaultSettings, not from the row; UnitLine
                                    // and PlanLine record the line number of the creative that
                                    // triggered their creation.
                                    unit.MaxPrice = BaiduDefaultSettings.untiMaxPrice;
                                    unit.UnitLine = creative.LineNum;

                                    #region '单元对应的推广计划未创建时，将推广计划插入资源池'
                                    // An existing plan is linked by ID; a missing one is queued
                                    // for AddPlan, and the unit then carries only PlanName.
                                    long planID = renteTix.clService.GetPlanIdByName(planName);
                                    if (planID > 0)
                                    {
                                        unit.PlanId = planID;
                                    }
                                    else
                                    {
                                        // Same one-entry rule for plans, checked by plan name and
                                        // MediaID against this account's plan pool.
                                        if (!planList[accname].Contains(planName, creative.MediaID))
                                        {
                                            SEPlan plan = new SEPlan();
                                            plan.PlanName = planName;

                                            plan.Budget = BaiduDefaultSettings.planBudget;
                                            plan.Pause = BaiduDefaultSettings.planPause;
                                            plan.PlanLine = creative.LineNum;

                                            planList[accname].Add(plan);
                                            originPlanList[accname].Add(creative);
                                        }
                                    }
                                    #endregion

                                    unitList[accname].Add(unit);
                                    originUnitList[accname].Add(creative);
                                }

                                #endregion

                            }

                            // Reached for both the known-unit and queued-unit cases, so every row
                            // that passed the branch condition is sent as a creative.
                            creativeList[accname].Add(item);
                            origincreativeList[accname].Add(creative);
                            #endregion
                        }
                        else
                        {
                            #region '创意对应的推广计划和推广单元都不存在'
                            // The extra plan lookup only picks the message: "推广计划不存在" when the
                            // plan is missing too, otherwise "推广单元不存在". Both cases mark the row
                            // "忽略" and append its error text.
                            long planID = renteTix.clService.GetPlanIdByName(planName);
                            if (planID <= 0)
                            {
                                creative.OperateResult = "忽略";
                                creative.OperateMsg = "推广计划不存在";
                                operResult.OperateMsg += GetErrorMsg(creatives[j]);
                                continue;
                            }
                            else
                            {
                                creative.OperateResult = "忽略";
                                creative.OperateMsg = "推广单元不存在";
                                operResult.OperateMsg += GetErrorMsg(creatives[j]);
                                continue;
                            }

                            #endregion
                        }
                        #endregion

                    }
                }
                catch (Exception ex)
                {
                    // A preprocessing exception skips sending for this attempt; the rows already
                    // processed keep the marks set on them, and the next attempt rebuilds every
                    // pool from the full list.
                    checkOk = false;
                    i++;
                    CLLog.Error("添加创意.预处理数据时发生错误！", ex);
                    operResult.OperateMsg += string.Format("第{0}次操作\r\n添加创意.预处理数据时发生错误！错误原因：\r\n{1}",i, ex.Message);
                    // Waits 1000 ms before the next attempt.
                    Thread.Sleep(10 * 100);
                }
                #endregion

                // The 400 ms pause runs on every attempt, including after a preprocessing failure,
                // before deciding whether to send.
                Thread.Sleep(400);
                if (checkOk)
                {
                    try
                    {
                        // Plans go first, then units, then creatives, because units can refer to
                        // new plans by name and creatives to new units by name. ResetResult on the
                        // full row list runs after each of the first two steps, before the next
                        // one starts.
                        operResult.OperateMsg += AddPlan(planList, originPlanList, true);
                        ResetResult(creatives);
                        Thread.Sleep(400);

                        operResult.OperateMsg += AddUnit(unitList, originUnitList, true);
                        ResetResult(creatives);
                        Thread.Sleep(400);

                        if (creativeList != null && creativeList.Count > 0)
                        {
                            foreach (var key in creativeList.Keys)
                            {
                                string errorPreFix = string.Empty;

                                #region "操作数据集合初始化"
                                RENTETIX renteTix = RENTETIXCache.GetAPIPro(key);
                                if (renteTix == null)
                                    continue;
                                // Accounts whose creative batch was already submitted in an
                                // earlier attempt are skipped, so a retry after a late exception
                                // does not add their creatives twice; a null client also skips the
                                // account without any message.
                                if (sentAccounts.Contains(key))
                                    continue;
                                #endregion

                                SECreative[] cresource = creativeList[key].ToArray();
                                if (cresource != null && cresource.Length > 0)
                                {
                                    errorPreFix = getErrPreFix(renteTix.SE);

                                    // The key is recorded only after AddCreative returns, so an
                                    // exception thrown by that call leaves the account unmarked
                                    // and it is sent again on the next attempt.
                                    OperResult result = renteTix.clService.AddCreative(cresource);
                                    sentAccounts.Add(key);
                                    // GetResult receives the batch result together with the origin
                                    // rows in the same order as cresource, plus a prefix that
                                    // getErrPreFix derives from renteTix.SE.
                                    OperateInfo resoult = GetResult(result, origincreativeList[key], errorPreFix);
                                    operResult.OperateMsg += string.Format("【{0}账户添加创意】{1}\r\n{2}", key, resoult.OperateResult, resoult.OperateMsg) + "\r\n";
                                }
                            }
                        }

                        // AnalyseResult sees every input row, including rejected and ignored ones,
                        // and runs once per successful attempt, just before the loop ends.
                        AnalyseResult(operResult,creatives);

                        break;
                    }
                    catch (Exception ex)
                    {
                        // An exception here can come after some accounts were already sent; the
                        // next attempt redoes preprocessing, plans and units, but sentAccounts
                        // keeps those accounts' creatives from being resent.
                        CLLog.Error("添加创意时发生错误！", ex);
                        i++;
                        operResult.OperateMsg += string.Format("第{0}次操作\r\n添加创意时发生错误！错误原因：\r\n{1}", i, ex.Message);
                        Thread.Sleep(10 * 100);
                    }
                }
            }

            // Only reached with i at 5 when every attempt failed; for example, two failures
            // followed by a success leave i at 2 and the result as set by AnalyseResult.
            if (i >= 5)
            {
                operResult.OperateResult = "错误";
            }

            return operResult;
        }

        #endregion

        #region 更新创意

        /// <summary>
        /// 更新创意
        /// </summary>
        /// <param name="creatives"></param>
        public OperateInfo UpdateCreative(List<OperateInfo> creatives)
        {
            // Updates creatives located by plan and ad group names. Unlike AddCreative it never
            // creates plans or units and keeps no record of sent accounts, so a retry after a send
            // resubmits every account's batch.
            OperateInfo operResult = new OperateInfo();
            int i = 0;
            while (i < 5)
            {
                bool checkOk = true;
                operResult = new OperateInfo();

                Dictionary<string, SECreativeCollection> creativeList = new Dictionary<string, SECreativeCollection>();
                Dictionary<string, List<OperateInfo>> originCreativeList = new Dictionary<string, List<OperateInfo>>();


                #region '数据预处理'
                try
                {
                    for (int j = 0; j < creatives.Count; j++)
                    {
                        #region "获取数据"
                        CreativeInfo creative = creatives[j] as CreativeInfo;

                        // Uses the add validation, so account, plan, unit and title are all
                        // required for an update as well.
                        if (!checkCreative_Add(creative))
                        {
                            operResult.OperateMsg += GetErrorMsg(creatives[j]);
                            continue;
                        }

                        string accname = creative.AccName;
                        string planName = creative.PlanName;
                        string unitName = creative.UnitName;
                        string title = creative.Name;
                        string desc1 = creative.Description1;
                        string desc2 = creative.Description2;
                        string destinationUrl = creative.DestinationUrl;
                        string displayUrl = creative.DisplayUrl;
                        string pausestatus = creative.Pause;
                        #endregion

                        #region "操作数据集合初始化"
                        RENTETIX renteTix = RENTETIXCache.GetAPIPro(accname);

                        if (!creativeList.ContainsKey(accname))
                        {
                            creativeList.Add(accname, new SECreativeCollection());
                            originCreativeList.Add(accname, new List<OperateInfo>());
                        }

                        // A row is pooled only when its ad group resolves to a positive ID; the ID
                        // is used only for this test and is not stored on the item.
                        long unitID = renteTix.clService.GetUnitIdByName(planName, unitName);
                        #endregion

                        #region '创意数据处理'

                        if (unitID > 0)
                        {

                            #region "推广单元获取成功,将创意插入创意资源池"
                            SECreative item = new SECreative();
                            item.PlanName = planName;
                            item.AdgroupName = unitName;
                            item.Title = title;
                            item.Description1 = desc1;
                            item.Description2 = desc2;
                            item.DestinationUrl = destinationUrl;
                            item.DisplayUrl = displayUrl;
                            item.Creativeline = creative.LineNum;
                            // PauseStatus differs from AddCreative: any non-empty text gives 1. So
                            // "启用" gives Pause false and status 1, "x" gives Pause false and
                            // status 1, and an empty value gives status -1.
                            item.Pause = pausestatus == "暂停";
                            item.PauseStatus = !string.IsNullOrEmpty(pausestatus) ? 1 : -1;


                            creativeList[accname].Add(item);
                            originCreativeList[accname].Add(creative);
                            #endregion

                        }
                        else
                        {

                            #region '推广单元获取失败'
                            // The row is marked "忽略" first; the plan lookup only decides which of
                            // the two messages is stored.
                            creative.OperateResult = "忽略";
                            long planID = renteTix.clService.GetPlanIdByName(planName);
                            if (planID <= 0)
                            {
                                creative.OperateMsg = "推广计划不存在";
                            }
                            else
                            {
                                creative.OperateMsg = "推广单元不存在";
                            }
                            operResult.OperateMsg += GetErrorMsg(creatives[j]);
                            #endregion
                        }
                        #endregion

                    }
                }
                catch (Exception ex)
                {
                    checkOk = false;
                    i++;
                    CLLog.Error("更新创意.预处理数据时发生错误！", ex);
                    operResult.OperateMsg += string.Format("第{0}次操作\r\n更新创意.预处理数据时发生错误！错误原因：\r\n{1}",i, ex.Message);
                    Thread.Sleep(10 * 100);
                }
                #endregion

                Thread.Sleep(400);
                if (checkOk)
                {
                    try
                    {
                        // An account whose rows all failed validation or lookup still has a key
                        // with an empty pool, and the Length check below skips it.
                        if (creativeList.Count > 0)
                        {
                            foreach (var key in creativeList.Keys)
                            {
                                string errorPreFix = string.Empty;

                                #region "操作数据集合初始化"
                                RENTETIX renteTix = RENTETIXCache.GetAPIPro(key);
                                if (renteTix == null)
                                    continue;
                                #endregion

                                SECreative[] cresource = creativeList[key].ToArray();
                                if (cresource != null && cresource.Length > 0)
                                {
                                    errorPreFix = getErrPreFix(renteTix.SE);

                                    // Rows from one account go out as a single UpdateCreative
                                    // call, and the outcome of each creative is mapped back onto
                                    // its origin row by GetResult.
                                    OperResult result = renteTix.clService.UpdateCreative(cresource);
                                    OperateInfo resoult = GetResult(result, originCreativeList[key], errorPreFix);
                                    operResult.OperateMsg += string.Format("【{0}账户更新创意】{1}\r\n{2}", key, resoult.OperateResult, resoult.OperateMsg) + "\r\n";
                                }
                            }
                        }

                        // Runs on every row of the input list once the sends finish, then ends the
                        // retry loop.
                        AnalyseResult(operResult, creatives);
                        break;
                    }
                    catch (Exception ex)
                    {
                        CLLog.Error("更新创意时发生错误！", ex);
                        i++;
                        operResult.OperateMsg += string.Format("第{0}次操作\r\n更新创意时发生错误！错误原因：\r\n{1}", i, ex.Message);
                        Thread.Sleep(10 * 100);
                    }
                }
            }

            // Five failed attempts override whatever AnalyseResult would have set, but since
            // AnalyseResult only runs on success, this is the only outcome in that case.
            if (i >= 5)
            {
                operResult.OperateResult = "错误";
            }

            return operResult;
        }

        #endregion

        #region 更新创意通过ID

        /// <summary>
        /// 更新创意通过ID
        /// </summary>
        /// <param name="creatives"></param>
        public OperateInfo UpdateCreativeByID(List<OperateInfo> creatives)
        {
            // Updates creatives by their numeric creative ID instead of by names, so no plan or
            // unit lookups are made; the items carry only CreativeId, texts, URLs, pause fields
            // and line number.
            OperateInfo operResult = new OperateInfo();
            int i = 0;
            while (i < 5)
            {
                bool checkOk = true;
                operResult = new OperateInfo();

                Dictionary<string, SECreativeCollection> creativeList = new Dictionary<string, SECreativeCollection>();
                Dictionary<string, List<OperateInfo>> originCreativeList = new Dictionary<string, List<OperateInfo>>();


                #region '数据预处理'
                try
                {
                    for (int j = 0; j < creatives.Count; j++)
                    {
                        #region "获取数据"
                        CreativeInfo creative = creatives[j] as CreativeInfo;

                        // The ID check rejects rows whose ID does not parse to a positive long;
                        // plan, unit and title are not required on this path.
                        if (!checkCreativeByID(creative))
                        {
                            operResult.OperateMsg += GetErrorMsg(creatives[j]);
                            continue;
                        }

                        string accname = creative.AccName;
                        string cid = creative.ID;
                        string title = creative.Name;
                        string desc1 = creative.Description1;
                        string desc2 = creative.Description2;
                        string destinationUrl = creative.DestinationUrl;
                        string displayUrl = creative.DisplayUrl;
                        string pausestatus = creative.Pause;



                        #endregion

                        #region "操作数据集合初始化"
                        RENTETIX renteTix = RENTETIXCache.GetAPIPro(accname);

                        if (!creativeList.ContainsKey(accname))
                        {
                            creativeList.Add(accname, new SECreativeCollection());
                            originCreativeList.Add(accname, new List<OperateInfo>());
                        }
                        long creativeID = -1;
                        // TryParse writes 0 on failure, so the -1 start value is always replaced.
                        long.TryParse(cid, out creativeID);
                        #endregion

                        #region '创意数据处理'

                        // Because checkCreativeByID already parsed the same ID text and required a
                        // positive result, every row that reaches here takes this branch.
                        if (creativeID > 0)
                        {

                            #region "创意ID有效,将创意插入创意资源池"
                            SECreative item = new SECreative();
                            item.CreativeId = creativeID;
                            item.Title = title;
                            item.Description1 = desc1;
                            item.Description2 = desc2;
                            item.DestinationUrl = destinationUrl;
                            item.DisplayUrl = displayUrl;
                            item.Creativeline = creative.LineNum;
                            item.Pause = pausestatus == "暂停";
                            // Same pause rule as UpdateCreative: any non-empty text gives
                            // PauseStatus 1, empty gives -1, and only "暂停" sets Pause.
                            item.PauseStatus = !string.IsNullOrEmpty(pausestatus) ? 1 : -1;

                            creativeList[accname].Add(item);
                            originCreativeList[accname].Add(creative);
                            #endregion

                        }

                        #endregion

                    }
                }
                catch (Exception ex)
                {
                    checkOk = false;
                    i++;
                    CLLog.Error("更新创意.预处理数据时发生错误！", ex);
                    operResult.OperateMsg += string.Format("第{0}次操作\r\n更新创意.预处理数据时发生错误！错误原因：\r\n{1}", i, ex.Message);
                    Thread.Sleep(10 * 100);
                }
                #endregion

                Thread.Sleep(400);
                if (checkOk)
                {
                    try
                    {
                        if (creativeList.Count > 0)
                        {
                            // Sending matches UpdateCreative: one UpdateCreative call per account
                            // with a non-empty pool, and every account is resent on retry.
                            foreach (var key in creativeList.Keys)
                            {
                                string errorPreFix = string.Empty;

                                #region "操作数据集合初始化"
                                RENTETIX renteTix = RENTETIXCache.GetAPIPro(key);
                                if (renteTix == null)
                                    continue;
                                #endregion

                                SECreative[] cresource = creativeList[key].ToArray();
                                if (cresource != null && cresource.Length > 0)
                                {
                                    errorPreFix = getErrPreFix(renteTix.SE);

                                    OperResult result = renteTix.clService.UpdateCreative(cresource);
                                    OperateInfo resoult = GetResult(result, originCreativeList[key], errorPreFix);
                                    operResult.OperateMsg += string.Format("【{0}账户更新创意】{1}\r\n{2}", key, resoult.OperateResult, resoult.OperateMsg) + "\r\n";
                                }
                            }
                        }

                        AnalyseResult(operResult, creatives);
                        break;
                    }
                    catch (Exception ex)
                    {
                        CLLog.Error("更新创意时发生错误！", ex);
                        i++;
                        operResult.OperateMsg += string.Format("第{0}次操作\r\n更新创意时发生错误！错误原因：\r\n{1}", i, ex.Message);
                        Thread.Sleep(10 * 100);
                    }
                }
            }

            // Five failed attempts mark the whole result "错误".
            if (i >= 5)
            {
                operResult.OperateResult = "错误";
            }

            return operResult;
        }

        #endregion

        #region 删除创意

        /// <summary>
        /// 删除创意
        /// </summary>
        /// <param name="creatives"></param>
        public OperateInfo DeleteCreative(List<OperateInfo> creatives)
        {
            // Deletes creatives found through plan and ad group names. Each row must resolve its
            // plan first and then its unit; only rows with both found are sent.
            OperateInfo operResult = new OperateInfo();
            int i = 0;
            while (i < 5)
            {
                bool checkOk = true;
                operResult = new OperateInfo();

                Dictionary<string, SECreativeCollection> creativeList = new Dictionary<string, SECreativeCollection>();
                Dictionary<string, List<OperateInfo>> originCreativeList = new Dictionary<string, List<OperateInfo>>();

                #region '数据预处理'
                try
                {
                    for (int j = 0; j < creatives.Count; j++)
                    {
                        #region "获取数据"
                        CreativeInfo creative = creatives[j] as CreativeInfo;

                        // Delete validation requires account, plan, unit and creative title, as
                        // the add check does, but with its own title message.
                        if (!checkCreative_Del(creative))
                        {
                            operResult.OperateMsg += GetErrorMsg(creatives[j]);
                            continue;
                        }

                        string accname = creative.AccName;
                        string planName = creative.PlanName;
                        string unitName = creative.UnitName;
                        string title = creative.Name;

                        #endregion

                        #region "初始化创意资源池"
                        if (!creativeList.ContainsKey(accname))
                        {
                            creativeList.Add(accname, new SECreativeCollection());
                            originCreativeList.Add(accname, new List<OperateInfo>());
                        }
                        #endregion

                        RENTETIX renteTix = RENTETIXCache.GetAPIPro(accname);
                        // The plan is looked up before the unit, so a missing plan yields
                        // "推广计划不存在" and stops any further lookup for that row.
                        long planID = renteTix.clService.GetPlanIdByName(planName);

                        #region '创意数据处理'

                        if (planID <= 0)
                        {
                            #region '未找到到创意对应的推广计划'

                            creative.OperateResult = "忽略";
                            creative.OperateMsg = "推广计划不存在";


                            #endregion
                        }
                        else
                        {
                            // Only reached when the plan exists, so a missing unit here always
                            // means the plan was found but the ad group was not.
                            long unitID = renteTix.clService.GetUnitIdByName(planName, unitName);
                            if (unitID <= 0)
                            {
                                #region '未找到到创意对应的推广单元'
                                creative.OperateResult = "忽略";
                                creative.OperateMsg = "推广单元不存在";
                                operResult.OperateMsg += GetErrorMsg(creatives[j]);
                                #endregion
                            }
                            else
                            {
                                #region '创意对应的推广单元存在，获取推广单元'
                                // A delete item carries the plan name, the unit ID and name, the
                                // title and the line number, with no texts, URLs or pause fields.
                                SECreative item = new SECreative();
                                item.PlanName = planName;
                                item.AdgroupId = unitID;
                                item.AdgroupName = unitName;
                                item.Title = title;
                                item.Creativeline = creative.LineNum;

                                creativeList[accname].Add(item);
                                originCreativeList[accname].Add(creative);
                                #endregion
                            }
                        }
                        #endregion

                    }
                }
                catch (Exception ex)
                {
                    checkOk = false;
                    i++;
                    CLLog.Error("删除创意.预处理数据时发生错误！", ex);
                    operResult.OperateMsg += string.Format("第{0}次操作\r\n删除创意.预处理数据时发生错误！错误原因：\r\n{1}",i, ex.Message);
                    Thread.Sleep(10 * 100);
                }
                #endregion

                Thread.Sleep(400);
                if (checkOk)
                {
                    try
                    {
                        if (creativeList.Count > 0)
                        {
                            foreach (var key in creativeList.Keys)
                            {
                                string errorPreFix = string.Empty;

                                #region "操作数据集合初始化"
                                RENTETIX renteTix = RENTETIXCache.GetAPIPro(key);
                                if (renteTix == null)
                                    continue;
                                #endregion


                                if (creativeList[key].Count > 0)
                                {
                                    errorPreFix = getErrPreFix(renteTix.SE);

                                    SECreative[] cresource = creativeList[key].ToArray();
                                    // Uses DeleteCreative even when only some rows of an account
                                    // were pooled; rows left out were already marked "忽略" during
                                    // preprocessing.
                                    OperResult result = renteTix.clService.DeleteCreative(cresource);
                                    OperateInfo resoult = GetResult(result, originCreativeList[key], errorPreFix);
                                    operResult.OperateMsg += string.Format("【{0}账户删除创意】{1}\r\n{2}", key, resoult.OperateResult, resoult.OperateMsg) + "\r\n";
                                }
                            }
                        }


                        AnalyseResult(operResult, creatives);
                        break;
                    }
                    catch (Exception ex)
                    {
                        CLLog.Error("删除创意时发生错误！", ex);
                        i++;
                        operResult.OperateMsg += string.Format("第{0}次操作\r\n删除创意时发生错误！错误原因：\r\n{1}", i, ex.Message);
                        Thread.Sleep(10 * 100);
                    }
                }
            }

            // Same final rule as the other operations: five failures give "错误".
            if (i >= 5)
            {
                operResult.OperateResult = "错误";
            }

            return operResult;
        }

        #endregion

        #region 删除创意通过ID

        /// <summary>
        /// 删除创意通过ID
        /// </summary>
        /// <param name="creatives"></param>
        public OperateInfo DeleteCreativeByID(List<OperateInfo> creatives)
        {
            // Deletes creatives by ID without any plan or unit lookup. Every row that passes
            // checkCreativeByID is pooled, so the only per-row filtering is that check.
            OperateInfo operResult = new OperateInfo();
            int i = 0;
            while (i < 5)
            {
                bool checkOk = true;
                operResult = new OperateInfo();

                Dictionary<string, SECreativeCollection> creativeList = new Dictionary<string, SECreativeCollection>();
                Dictionary<string, List<OperateInfo>> originCreativeList = new Dictionary<string, List<OperateInfo>>();

                #region '数据预处理'
                try
                {
                    for (int j = 0; j < creatives.Count; j++)
                    {
                        #region "获取数据"
                        CreativeInfo creative = creatives[j] as CreativeInfo;

                        // Validation also confirms through GetAPIPro with ref msg that the account
                        // has a client; a row failing either test is marked "忽略" with the
                        // collected message.
                        if (!checkCreativeByID(creative))
                        {
                            operResult.OperateMsg += GetErrorMsg(creatives[j]);
                            continue;
                        }

                        string accname = creative.AccName;
                        long creativeID = 0;

                        // The check has already required a positive parse of this same text, so
                        // creativeID is positive for every pooled row.
                        long.TryParse(creative.ID, out creativeID);
                        #endregion

                        #region "初始化创意资源池"
                        if (!creativeList.ContainsKey(accname))
                        {
                            creativeList.Add(accname, new SECreativeCollection());
                            originCreativeList.Add(accname, new List<OperateInfo>());
                        }
                        #endregion

                        // Only the ID and the line number are set; the line number lets the batch
                        // result be related to the source row.
                        SECreative item = new SECreative();
                        item.CreativeId = creativeID;
                        item.Creativeline = creative.LineNum;

                        creativeList[accname].Add(item);
                        originCreativeList[accname].Add(creative);
                    }
                }
                catch (Exception ex)
                {
                    checkOk = false;
                    i++;
                    CLLog.Error("删除创意.预处理数据时发生错误！", ex);
                    operResult.OperateMsg += string.Format("第{0}次操作\r\n删除创意.预处理数据时发生错误！错误原因：\r\n{1}",i, ex.Message);
                    Thread.Sleep(10 * 100);
                }
                #endregion

                Thread.Sleep(400);
                if (checkOk)
                {
                    try
                    {
                        if (creativeList.Count > 0)
                        {
                            foreach (var key in creativeList.Keys)
                            {
                                string errorPreFix = string.Empty;

                                #region "操作数据集合初始化"
                                RENTETIX renteTix = RENTETIXCache.GetAPIPro(key);
                                if (renteTix == null)
                                    continue;
                                #endregion


                                if (creativeList[key].Count > 0)
                                {
                                    errorPreFix = getErrPreFix(renteTix.SE);

                                    SECreative[] cresource = creativeList[key].ToArray();
                                    // One DeleteCreative call per account, with results mapped
                                    // back through the index-aligned origin rows.
                                    OperResult result = renteTix.clService.DeleteCreative(cresource);
                                    OperateInfo resoult = GetResult(result, originCreativeList[key], errorPreFix);
                                    operResult.OperateMsg += string.Format("【{0}账户删除创意】{1}\r\n{2}", key, resoult.OperateResult, resoult.OperateMsg) + "\r\n";
                                }
                            }
                        }
                        AnalyseResult(operResult, creatives);
                        break;
                    }
                    catch (Exception ex)
                    {
                        CLLog.Error("删除创意时发生错误！", ex);
                        i++;
                        operResult.OperateMsg += string.Format("第{0}次操作\r\n删除创意时发生错误！错误原因：\r\n{1}", i, ex.Message);
                        Thread.Sleep(10 * 100);
                    }
                }
            }

            // After five failures the returned object is marked "错误" whatever the individual rows
            // hold.
            if (i >= 5)
            {
                operResult.OperateResult = "错误";
            }

            return operResult;
        }
        #endregion


        #region /验证
        /// <summary>
        /// True for a null row or a blank row where ID, account, plan, ad group and title are all
        /// empty. Blank rows are marked "忽略" without a message; null, from a row that is not a
        /// CreativeInfo, is only skipped.
        /// </summary>
        private bool isNullOrEmptyOrSuccessData(CreativeInfo data)
        {
            if (data == null)
                return true;
            return data != null && string.IsNullOrEmpty(data.ID) && string.IsNullOrEmpty(data.AccName) && string.IsNullOrEmpty(data.PlanName) && string.IsNullOrEmpty(data.UnitName) && string.IsNullOrEmpty(data.Name);
        }

        /// <summary>
        /// Returns false and marks the row "忽略" when it is blank or any required value is missing.
        /// Messages accumulate, each ending in "，"; for example, a known account with empty plan
        /// and title gives "计划不能为空，标题不能为空，". A null row returns false without being touched.
        /// </summary>
        private bool checkCreative_Add(CreativeInfo data)
        {
            if (isNullOrEmptyOrSuccessData(data))
            {
                if (data != null)
                    data.OperateResult = "忽略";
                return false;
            }

            string checkResult = string.Empty;

            string msg = string.Empty;
            // When no client is found for the account, the text placed in msg starts the error
            // string, and the other checks still run so all problems are reported together.
            RENTETIX renteTix = RENTETIXCache.GetAPIPro(data.AccName, ref msg);

            if (renteTix == null)
            {
                checkResult = msg + "，";
            }
            if (string.IsNullOrEmpty(data.PlanName))
            {
                checkResult += "计划不能为空，";
            }
            if (string.IsNullOrEmpty(data.UnitName))
            {
                checkResult += "单元不能为空，";
            }
            if (string.IsNullOrEmpty(data.Name))
            {
                checkResult += "标题不能为空，";
            }

            // An empty checkResult means every check passed; the row's OperateResult and
            // OperateMsg are left as they were in that case.
            if (!string.IsNullOrEmpty(checkResult))
            {
                data.OperateResult = "忽略";
                data.OperateMsg = checkResult;
                return false;
            }
            return true;


        }

        /// <summary>
        /// Used by DeleteCreative; same rules and message order as checkCreative_Add, with the
        /// title message reading "创意标题不能为空，".
        /// </summary>
        private bool checkCreative_Del(CreativeInfo data)
        {
            if (isNullOrEmptyOrSuccessData(data))
            {
                if (data != null)
                    data.OperateResult = "忽略";
                return false;
            }

            string checkResult = string.Empty;

            string msg = string.Empty;
            RENTETIX renteTix = RENTETIXCache.GetAPIPro(data.AccName, ref msg);

            if (renteTix == null)
            {
                checkResult = msg + "，";
            }
            if (string.IsNullOrEmpty(data.PlanName))
            {
                checkResult += "计划不能为空，";
            }
            if (string.IsNullOrEmpty(data.UnitName))
            {
                checkResult += "单元不能为空，";
            }
            if (string.IsNullOrEmpty(data.Name))
            {
                checkResult += "创意标题不能为空，";
            }

            if (!string.IsNullOrEmpty(checkResult))
            {
                data.OperateResult = "忽略";
                data.OperateMsg = checkResult;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Used by both ID-based operations. It requires a client for the account and an ID that
        /// parses to a positive long; plan, unit and title are not checked.
        /// </summary>
        private bool checkCreativeByID(CreativeInfo data)
        {
            if (isNullOrEmptyOrSuccessData(data))
            {
                if (data != null)
                    data.OperateResult = "忽略";
                return false;
            }

            string checkResult = string.Empty;

            string msg = string.Empty;
            RENTETIX renteTix = RENTETIXCache.GetAPIPro(data.AccName, ref msg);

            if (renteTix == null)
            {
                checkResult = msg + "，";
            }
            long cID = 0;
            // Examples: "123" parses to 123 and passes; "abc" fails to parse and leaves 0; "-5"
            // and "0" parse but are not positive. All three fail with "创意ID不正确", which, unlike the
            // other messages, has no trailing "，".
            long.TryParse(data.ID, out cID);
            if (cID <= 0)
            {
                checkResult += "创意ID不正确";
            }

            // A failure marks the row "忽略" and stores the combined message, such as the client
            // message followed by "，创意ID不正确".
            if (!string.IsNullOrEmpty(checkResult))
            {
                data.OperateResult = "忽略";
                data.OperateMsg = checkResult;
                return false;
            }
            return true;
        }
        #endregion
    }
}
