/*
 * Turns a list of plan rows into per-account batches of SEPlan objects and submits them to add,
 * update or delete campaign plans. Each public method follows the same steps. It skips rows that
 * already carry a result and validates the rest with checkPlan_Add or checkPlan_Del, which mark
 * rejected rows as ignored. It then groups accepted rows by AccName into two parallel dictionaries
 * and submits them. Adding goes through BaseOperate.AddPlan, while update and delete look up each
 * account's RENTETIX in RENTETIXCache and call its clService directly. An exception in either the
 * grouping or the submit phase uses up one of five attempts and waits one second, and
 * BaseOperate.AnalyseResult runs once a submit phase completes without throwing.
 */
using System;
using System.Threading;
using NorraTor.DDL;
using NorraTor.Entity;
using NorraTor.RENTETIX;
using NorraTor.Function;
using System.Collections.Generic;
using SEAPICommons.common;

namespace NorraTor.RENTETIX.Operate
{
    public class PlanOperate : BaseOperate
    {
        #region 添加计划
        /// <summary>
        /// Returns the summary from the last attempt only, because opResult is replaced at the top
        /// of every pass; after five failed attempts its OperateResult is set to the error label.
        /// </summary>
        public OperateInfo AddPlan(List<OperateInfo> plans)
        {
            OperateInfo opResult = new OperateInfo();
            // times counts failed passes, not all passes: a pass that completes breaks out, so
            // times of 2 on exit means the third pass succeeded, and 5 means every pass threw.
            int times = 0;
            while (times < 5)
            {
                bool isSuccess = true;
                opResult = new OperateInfo();
                // The two dictionaries are filled in step, so for each account key the n-th SEPlan
                // in dictPlans was built from the n-th row in dictPlansOp and the two line up by
                // position.
                Dictionary<string, SEPlanCollection> dictPlans = new Dictionary<string, SEPlanCollection>();
                Dictionary<string, List<OperateInfo>> dictPlansOp = new Dictionary<string, List<OperateInfo>>();
                try
                {
                    for (int i = 0; i < plans.Count; i++)
                    {
                        PlanInfo plan = plans[i] as PlanInfo;
                        // Rows that already have a result are left alone, including rows the
                        // checks marked as ignored on an earlier pass, so a retry only handles
                        // rows still without a result.
                        if (!string.IsNullOrEmpty(plan.OperateResult)) continue;
                        if (!checkPlan_Add(plan))
                        {
                            opResult.OperateMsg += BaseOperate.GetErrorMsg(plans[i]);
                            continue;
                        }
                        // An account's collection and row list are created the first time one of
                        // its rows passes validation, so accounts with no valid rows never appear
                        // in either dictionary.
                        if (!dictPlans.ContainsKey(plan.AccName))
                        {
                            dictPlans.Add(plan.AccName, new SEPlanCollection());
                            dictPlansOp.Add(plan.AccName, new List<OperateInfo>());
                        }
                        // Within one account, a row whose name and media ID the collection already
                        // reports as present is dropped before conversion, so it is neither sent
                        // nor added to dictPlansOp.
                        if (dictPlans[plan.AccName].Contains(plan.Name, plan.MediaID)) continue;
                        SEPlan _plan = new SEPlan();
                        _plan.PlanName = plan.Name;
                        // checkPlan_Add has already rejected non-empty budgets that do not parse,
                        // so here a failed parse only comes from an empty or null budget, which
                        // stays 0; for example "" gives 0 and "150.5" gives 150.5.
                        double budget = 0;
                        double.TryParse(plan.Budget, out budget);
                        _plan.Budget = budget;
                        // Pause is true only when the text equals the pause label exactly; any
                        // other text, including empty, gives false.
                        _plan.Pause = plan.Pause == "暂停";
                        _plan.PlanLine = plan.LineNum;
                        dictPlans[plan.AccName].Add(_plan);
                        dictPlansOp[plan.AccName].Add(plan);
                    }
                }
                catch (Exception err)
                {
                    // A preprocessing failure sets isSuccess to false so the submit phase is
                    // skipped, and the next pass rebuilds both dictionaries from scratch instead
                    // of submitting a partial batch.
                    isSuccess = false;
                    times++;
                    CLLog.Error("添加计划.预处理数据时发生错误！", err);
                    opResult.OperateMsg += string.Format("第{0}次操作\r\n添加计划.预处理数据时发生错误！错误原因：\r\n{1}", times, err.Message);
                    Thread.Sleep(1000);
                }
                if (isSuccess)
                {
                    try
                    {
                        opResult.OperateMsg += BaseOperate.AddPlan(dictPlans, dictPlansOp, false);
                        // AnalyseResult only runs after the whole add call has returned without
                        // throwing, and it receives the full input list, including skipped and
                        // ignored rows.
                        BaseOperate.AnalyseResult(opResult, plans);
                    }
                    catch (Exception err)
                    {
                        CLLog.Error("添加计划时发生错误！", err);
                        times++;
                        opResult.OperateMsg += string.Format("第{0}次操作\r\n添加计划时发生错误！错误原因：\r\n{1}", times, err.Message);
                        Thread.Sleep(1000);
                        // continue starts a new pass after the pause; only reaching break ends the
                        // loop before five failures.
                        continue;
                    }
                    break;
                }
            }
            if (times >= 5)
            {
                opResult.OperateResult = "错误";
            }
            return opResult;
        }
        #endregion

        #region 更新计划
        /// <summary>
        /// Update uses the same validation as adding, so a row needs a known account, a name, and a
        /// numeric or empty budget. Unlike AddPlan, repeated names within an account are not
        /// filtered, and each account's batch goes straight to that account's clService.UpdatePlan.
        /// </summary>
        public OperateInfo UpdatePlan(List<OperateInfo> plans)
        {
            OperateInfo opResult = new OperateInfo();
            int times = 0;
            while (times < 5)
            {
                bool isSuccess = true;
                opResult = new OperateInfo();
                Dictionary<string, SEPlanCollection> dictPlans = new Dictionary<string, SEPlanCollection>();
                Dictionary<string, List<OperateInfo>> dictPlansOp = new Dictionary<string, List<OperateInfo>>();
                try
                {
                    for (int i = 0; i < plans.Count; i++)
                    {
                        PlanInfo plan = plans[i] as PlanInfo;
                        if (!string.IsNullOrEmpty(plan.OperateResult)) continue;
                        if (!checkPlan_Add(plan))
                        {
                            opResult.OperateMsg += BaseOperate.GetErrorMsg(plans[i]);
                            continue;
                        }
                        if (!dictPlans.ContainsKey(plan.AccName))
                        {
                            dictPlans.Add(plan.AccName, new SEPlanCollection());
                            dictPlansOp.Add(plan.AccName, new List<OperateInfo>());
                        }
                        SEPlan _plan = new SEPlan();
                        _plan.PlanName = plan.Name;
                        double budget = 0;
                        double.TryParse(plan.Budget, out budget);
                        _plan.Budget = budget;
                        _plan.Pause = plan.Pause == "暂停";
                        // PauseStatus records whether any pause text was given (1) or not (-1),
                        // while Pause records whether that text is the pause label. Empty text
                        // gives false and -1, the pause label gives true and 1, and any other text
                        // gives false and 1.
                        _plan.PauseStatus = !string.IsNullOrEmpty(plan.Pause) ? 1 : -1;
                        _plan.PlanLine = plan.LineNum;
                        dictPlans[plan.AccName].Add(_plan);
                        dictPlansOp[plan.AccName].Add(plan);
                    }
                }
                catch (Exception err)
                {
                    isSuccess = false;
                    times++;
                    CLLog.Error("更新计划.预处理数据时发生错误！", err);
                    opResult.OperateMsg += string.Format("第{0}次操作\r\n更新计划.预处理数据时发生错误！错误原因：\r\n{1}", times, err.Message);
                    Thread.Sleep(1000);
                }
                if (isSuccess)
                {
                    try
                    {
                        if (dictPlans.Count > 0)
                        {
                            foreach (String key in dictPlans.Keys)
                            {
                                string errPre = string.Empty;
                                // An account whose RENTETIX is no longer in the cache is skipped
                                // without any message, even though it passed validation earlier in
                                // the same pass.
                                RENTETIX renteTix = RENTETIXCache.GetAPIPro(key);
                                if (renteTix == null)
                                {
                                    continue;
                                }
                                SEPlan[] _Plans = dictPlans[key].ToArray();
                                if (_Plans != null && _Plans.Length > 0)
                                {
                                    // The error prefix depends on the account's search engine
                                    // code, and GetResult receives the account's rows in the same
                                    // order as _Plans so it can attach outcomes to them.
                                    errPre = BaseOperate.getErrPreFix(renteTix.SE);
                                    OperResult _opResult = renteTix.clService.UpdatePlan(_Plans);
                                    OperateInfo temp = BaseOperate.GetResult(_opResult, dictPlansOp[key], errPre);
                                    // Each account adds one block headed by its name, the batch
                                    // result and the batch message, so a run over several accounts
                                    // produces several blocks.
                                    opResult.OperateMsg = opResult.OperateMsg + string.Format("【{0}账户更新计划】{1}\r\n{2}", key, temp.OperateResult, temp.OperateMsg) + "\r\n";
                                }
                            }
                        }
                        BaseOperate.AnalyseResult(opResult, plans);
                    }
                    catch (Exception err)
                    {
                        CLLog.Error("更新计划时发生错误！", err);
                        times++;
                        opResult.OperateMsg += string.Format("第{0}次操作\r\n更新计划时发生错误！错误原因：\r\n{1}", times, err.Message);
                        Thread.Sleep(1000);
                        continue;
                    }
                    break;
                }
            }
            if (times >= 5)
            {
                opResult.OperateResult = "错误";
            }
            return opResult;
        }
        #endregion

        #region 删除计划
        /// <summary>
        /// Uses the same five-attempt loop as UpdatePlan, but validation skips the budget rule and
        /// each SEPlan carries only the name and PlanLine. An exception escaping the whole loop is
        /// logged, and whatever opResult holds at that point is returned.
        /// </summary>
        public OperateInfo DeletePlan(List<OperateInfo> plans)
        {
            OperateInfo opResult = new OperateInfo();
            try
            {
                int times = 0;
                while (times < 5)
                {
                    bool isSuccess = true;
                    string errPre = string.Empty;
                    opResult = new OperateInfo();
                    Dictionary<string, SEPlanCollection> dictPlans = new Dictionary<string, SEPlanCollection>();
                    Dictionary<string, List<OperateInfo>> dictPlansOp = new Dictionary<string, List<OperateInfo>>();
                    try
                    {
                        for (int i = 0; i < plans.Count; i++)
                        {
                            PlanInfo plan = plans[i] as PlanInfo;
                            if (!string.IsNullOrEmpty(plan.OperateResult)) continue;
                            // Delete rows are checked only for a known account and a name, so a
                            // row with an unparseable budget is still deleted.
                            if (!checkPlan_Del(plan))
                            {
                                opResult.OperateMsg += BaseOperate.GetErrorMsg(plans[i]);
                                continue;
                            }
                            if (!dictPlans.ContainsKey(plan.AccName))
                            {
                                dictPlans.Add(plan.AccName, new SEPlanCollection());
                                dictPlansOp.Add(plan.AccName, new List<OperateInfo>());
                            }
                            SEPlan _plan = new SEPlan();
                            _plan.PlanName = plan.Name;
                            _plan.PlanLine = plan.LineNum;
                            dictPlans[plan.AccName].Add(_plan);
                            dictPlansOp[plan.AccName].Add(plan);
                        }
                    }
                    catch (Exception err)
                    {
                        isSuccess = false;
                        times++;
                        CLLog.Error("删除计划.预处理数据时发生错误！", err);
                        opResult.OperateMsg += string.Format("第{0}次操作\r\n删除计划.预处理数据时发生错误！错误原因：\r\n{1}", times, err.Message);
                        Thread.Sleep(1000);
                    }
                    if (isSuccess)
                    {
                        try
                        {
                            if (dictPlans.Count > 0)
                            {
                                foreach (String key in dictPlans.Keys)
                                {
                                    string errPre1 = string.Empty;
                                    // As in UpdatePlan, an account missing from the cache at this
                                    // point is skipped silently.
                                    RENTETIX renteTix = RENTETIXCache.GetAPIPro(key);
                                    if (renteTix == null)
                                    {
                                        continue;
                                    }
                                    SEPlan[] _Plans = dictPlans[key].ToArray();
                                    if (_Plans != null && _Plans.Length > 0)
                                    {
                                        errPre1 = BaseOperate.getErrPreFix(renteTix.SE);
                                        OperResult _opResult = renteTix.clService.DeletePlan(_Plans);
                                        OperateInfo temp = BaseOperate.GetResult(_opResult, dictPlansOp[key], errPre1);
                                        opResult.OperateMsg = opResult.OperateMsg + string.Format("【{0}账户删除计划】{1}\r\n{2}", key, temp.OperateResult, temp.OperateMsg) + "\r\n";
                                    }
                                }
                            }
                            BaseOperate.AnalyseResult(opResult, plans);
                        }
                        catch (Exception err)
                        {
                            CLLog.Error("删除计划时发生错误！", err);
                            times++;
                            opResult.OperateMsg += string.Format("第{0}次操作\r\n删除计划时发生错误！错误原因：\r\n{1}", times, err.Message);
                            Thread.Sleep(1000);
                            continue;
                        }
                        break;
                    }
                }
                if (times >= 5)
                {
                    opResult.OperateResult = "错误";
                }
            }
            catch (Exception err)
            {
                CLLog.Error("DeletePlan() Error.", err);
            }
            return opResult;
        }
        #endregion

        #region 检查Data
        /// <summary>
        /// 检查data是否为空或者是成功data
        /// </summary>
        /// <param name="data"></param>
        private bool isNullOrEmptyOrSuccessData(PlanInfo data)
        {
            // Returns true only for null or for a row whose AccName, Name, Pause and Budget are
            // all empty, such as a blank line; a row with only a budget filled in returns false
            // and goes on to the full checks.
            if (data == null) return true;
            if (string.IsNullOrEmpty(data.AccName) && string.IsNullOrEmpty(data.Name)
                && string.IsNullOrEmpty(data.Pause) && string.IsNullOrEmpty(data.Budget)) return true;
            return false;
        }

        /// <summary>
        /// 检查计划添加数据是否正确
        /// </summary>
        /// <param name="data">计划数据</param>
        /// <returns>返回是否添加</returns>
        private bool checkPlan_Add(PlanInfo data)
        {
            // A blank row is marked ignored with no message, while rows that fail the later checks
            // are marked ignored with every reason collected in OperateMsg.
            if (isNullOrEmptyOrSuccessData(data))
            {
                data.OperateResult = "忽略";
                return false;
            }
            string result = string.Empty;
            string msg = string.Empty;
            //如果账户为空或不存在则不处理
            RENTETIX renteTix = RENTETIXCache.GetAPIPro(data.AccName, ref msg);
            // When the cache returns null it has also filled msg with its reason, and that reason
            // becomes the first part of the row's message.
            if (renteTix == null)
            {
                result = msg + "，";
            }
            //如果计划名称为空则不处理
            if (string.IsNullOrEmpty(data.Name))
            {
                result += "计划不能为空，";
            }
            double budget = 0;
            // An empty budget passes; only non-empty text that is not a number is rejected.
            if (!string.IsNullOrEmpty(data.Budget) && !double.TryParse(data.Budget, out budget))
            {
                result += "设置每日预算时必须输入正确的数字，";
            }
            // Any collected reason rejects the row. For example, an unknown account and a missing
            // name together give the cache message followed by the name error, each ending in a
            // full-width comma.
            if (!string.IsNullOrEmpty(result))
            {
                data.OperateResult = "忽略";
                data.OperateMsg = result;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查计划删除数据是否正确
        /// </summary>
        /// <param name="data">计划数据</param>
        /// <returns>返回是否更新成功</returns>
        private bool checkPlan_Del(PlanInfo data)
        {
            // Same rules as checkPlan_Add without the budget check.
            if (isNullOrEmptyOrSuccessData(data))
            {
                data.OperateResult = "忽略";
                return false;
            }
            string result = string.Empty;
            string msg = string.Empty;
            //如果账户为空或不存在则不处理
            RENTETIX renteTix = RENTETIXCache.GetAPIPro(data.AccName, ref msg);
            if (renteTix == null)
            {
                result = msg + "，";
            }
            //如果计划名称为空则不处理
            if (string.IsNullOrEmpty(data.Name))
            {
                result += "计划不能为空，";
            }
            if (!string.IsNullOrEmpty(result))
            {
                data.OperateResult = "忽略";
                data.OperateMsg = result;
                return false;
            }
            return true;
        }
        #endregion
    }
}
