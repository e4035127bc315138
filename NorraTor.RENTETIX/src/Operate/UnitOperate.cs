/*
 * Checks unit rows (UnitInfo), groups them by account name and sends unit additions, updates or
 * deletions through each account's API service, which it gets from RENTETIXCache. Each public
 * method first runs a preparation pass. That pass validates rows, resolves the plan id by name and
 * builds one SEUnitCollection per account, paired with the matching source rows. A submission pass
 * then sends each account's batch. A row's OperateResult also works as a skip marker: once it is
 * set, for example to "忽略", later passes ignore that row. If an exception escapes, the whole cycle
 * is retried, at most five times, after which the result is "错误".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorraTor.Common;
using NorraTor.Common.Config;
using NorraTor.Entity;
using NorraTor.Function;
using SEAPICommons.common;
using System.Threading;

namespace NorraTor.RENTETIX.Operate
{
    public class UnitOperate : BaseOperate
    {
        /// <summary>
        /// 添加单元
        /// </summary>
        /// <param name="units">列表</param>
        /// <param name="needAddPlan">计划如果不存在是否添加</param>
        /// <returns>执行信息</returns>
        public OperateInfo AddUnit(List<OperateInfo> units, bool needAddPlan)
        {
            // This is replaced at the top of every attempt, so the returned object carries only
            // the last attempt's messages; earlier failures survive only in the CLLog entries.
            OperateInfo result = new OperateInfo();

            int count = 0;
            bool succ = true;

            // count grows only when an exception is caught, and a clean attempt leaves through
            // break. Five failures in a row take count from 1 to 5, end the loop, and trigger the
            // "错误" check after it.
            while (count < 5)
            {
                succ = true;
                result = new OperateInfo();

                // All four dictionaries are keyed by account name: plans to create with the row
                // that introduced each one, and unit batches with their rows. They are rebuilt on
                // every attempt.
                var planGroups = new Dictionary<string, SEPlanCollection>();
                var plangroupUnits = new Dictionary<string, List<OperateInfo>>();
                var unitGroups = new Dictionary<string, SEUnitCollection>();
                var groupUnits = new Dictionary<string, List<OperateInfo>>();
                try
                {
                    for (int i = 0; i < units.Count; i++)
                    {
                        var uar = units[i] as UnitInfo;
                        #region 
                        // Rows that already have a result are skipped, including rows marked
                        // during an earlier attempt of this same loop.
                        if (!String.IsNullOrEmpty(uar.OperateResult))
                        {
                            continue;
                        }

                        // A failed check has already marked the row "忽略" and stored its reason, so
                        // here only the row's message is appended.
                        if (!checkUnit_Add(uar))
                        {
                            result.OperateMsg += GetErrorMsg(units[i]);
                            continue;
                        }
                        var tmpAccName = uar.AccName;
                        var tmpPlanName = uar.PlanName;
                        var tmpUnitName = uar.Name;
                        var tmpPauseStr = uar.Pause;                        
                        if (!planGroups.ContainsKey(tmpAccName))
                        {
                            planGroups.Add(tmpAccName, new SEPlanCollection());
                            plangroupUnits.Add(tmpAccName, new List<OperateInfo>());
                        }

                        // Units and their rows are appended in step below, so position n of
                        // unitGroups[acc] belongs to position n of groupUnits[acc].
                        if (!unitGroups.ContainsKey(tmpAccName))
                        {
                            unitGroups.Add(tmpAccName, new SEUnitCollection());
                            groupUnits.Add(tmpAccName, new List<OperateInfo>());
                        }

                        // The duplicate check covers only units gathered earlier in this call for
                        // the same account, matched on plan name, unit name and MediaID. Nothing
                        // here looks up units that already exist in the account.
                        if (unitGroups[tmpAccName].Contains(tmpPlanName,tmpUnitName,uar.MediaID))
                        {
                            uar.OperateResult = "忽略";
                            uar.OperateMsg = "不许重复添加单元";
                            result.OperateMsg += GetErrorMsg(units[i]);
                            continue;
                        }

                        //先确保计划存在
                        var singlePro = RENTETIXCache.GetAPIPro(tmpAccName);
                        // 当前是否已有计划存在
                        long planId = singlePro.clService.GetPlanIdByName(tmpPlanName);                        
                        // A unit is kept when its plan already exists, or when needAddPlan allows
                        // the plan to be created in this same call.
                        if (planId > 0 || needAddPlan)
                        {
                            var se_Unit = new SEUnit();
                            se_Unit.PlanName = tmpPlanName;
                            se_Unit.UnitName = tmpUnitName;
                            se_Unit.MaxPrice = BaiduDefaultSettings.untiMaxPrice;
                            se_Unit.UnitLine = uar.LineNum;

                            // The pause text maps as follows: "暂停" gives Pause true and
                            // PauseStatus 1, "启用" gives Pause false and PauseStatus 1, and any
                            // other value, empty included, gives Pause false and PauseStatus -1.
                            se_Unit.Pause = tmpPauseStr == "暂停"; ;
                            se_Unit.PauseStatus = (tmpPauseStr == "暂停" || tmpPauseStr == "启用") ? 1 : -1;

                            // Only an existing plan supplies PlanId. A unit under a plan queued in
                            // this call carries the plan name only.
                            if (planId > 0)
                            {
                                se_Unit.PlanId = planId;
                            }
                            else
                            {
                                //如果计划尚未存在于统计Dic，说明是这次会生成的计划
                                if (!planGroups[tmpAccName].Contains(tmpPlanName,uar.MediaID))
                                {
                                    var se_Plan = new SEPlan();
                                    se_Plan.PlanName = tmpPlanName;
                                    se_Plan.Budget = BaiduDefaultSettings.planBudget;
                                    se_Plan.Pause = BaiduDefaultSettings.planPause;
                                    se_Plan.PlanLine = uar.LineNum;
                                    planGroups[tmpAccName].Add(se_Plan);
                                    plangroupUnits[tmpAccName].Add(uar);
                                }
                            }

                            unitGroups[tmpAccName].Add(se_Unit);
                            groupUnits[tmpAccName].Add(uar);
                        }
                        else
                        {
                            // This branch is reached only when needAddPlan is false and the plan
                            // lookup returned no positive id.
                            uar.OperateResult = "忽略";
                            uar.OperateMsg = "推广计划不存在";
                            result.OperateMsg += GetErrorMsg(units[i]);
                        }

                        #endregion
                    }
                }
                catch (Exception exOut)
                {
                    // Clearing succ skips submission for this attempt, so the loop repeats
                    // preparation with fresh dictionaries after a one-second wait.
                    succ = false;
                    count++;
                    CLLog.Error("添加单元.预处理数据时发生错误！", exOut);
                    result.OperateMsg += string.Format("第{0}次操作\r\n添加单元.预处理数据时发生错误！错误原因：\r\n{1}"
                    , count, exOut.Message);
                    Thread.Sleep(1000);
                }

                if (succ)
                {
                    try
                    {
                        // Plans are submitted before units because units under newly queued plans
                        // carry only the plan name. ResetResult runs over all rows between the two
                        // calls, followed by a 400 ms pause before the unit batch is sent.
                        result.OperateMsg += AddPlan(planGroups, plangroupUnits, true);
                        ResetResult(units);
                        Thread.Sleep(400);
                        // This calls the dictionary overload of AddUnit, which sends the
                        // per-account unit batches alongside their rows.
                        result.OperateMsg += AddUnit(unitGroups, groupUnits, false);
                        AnalyseResult(result, units);
                    }
                    catch (Exception exIn)
                    {
                        CLLog.Error("添加单元时发生错误！", exIn);
                        count++;
                        result.OperateMsg += string.Format("第{0}次操作\r\n添加单元时发生错误！错误原因：\r\n{1}"
                        , count, exIn.Message);
                        Thread.Sleep(1000);
                        // On retry, the preparation pass again skips every row whose OperateResult
                        // was set during this attempt.
                        continue;
                    }

                    break;
                }
            }

            // count can reach 5 only through five caught exceptions, since every successful
            // attempt breaks out of the loop first.
            if (count >= 5)
            {
                result.OperateResult = "错误";
            }

            return result;
        }

        /// <summary>
        /// 更新单元
        /// </summary>
        /// <param name="units">列表</param>
        /// <returns>执行信息</returns>
        public OperateInfo UpdateUnit(List<OperateInfo> units)
        {
            // The retry, reset and "错误" handling here match AddUnit.
            OperateInfo result = new OperateInfo();

            int count = 0;
            bool succ = true;

            while (count < 5)
            {
                succ = true;
                result = new OperateInfo();

                var unitGroups = new Dictionary<string, SEUnitCollection>();
                var groupUnits = new Dictionary<string, List<OperateInfo>>();
                try
                {
                    for (int i = 0; i < units.Count; i++)
                    {
                        var uar = units[i] as UnitInfo;
                        #region 
                        if (!String.IsNullOrEmpty(uar.OperateResult))
                        {
                            continue;
                        }

                        // Update rows are validated with the same checks as added rows.
                        if (!checkUnit_Add(uar))
                        {
                            result.OperateMsg += GetErrorMsg(units[i]);
                            continue;
                        }
                        var tmpAccName = uar.AccName;
                        var tmpPlanName = uar.PlanName;
                        var tmpUnitName = uar.Name;
                        var tmpPauseStr = uar.Pause;
                        if (!unitGroups.ContainsKey(tmpAccName))
                        {
                            unitGroups.Add(tmpAccName, new SEUnitCollection());
                            groupUnits.Add(tmpAccName, new List<OperateInfo>());
                        }
                        //先判断计划是否存在 
                        var singlePro = RENTETIXCache.GetAPIPro(tmpAccName);
                        // The plan must already exist; no plan is created on update.
                        long planId = singlePro.clService.GetPlanIdByName(tmpPlanName);
                        if (planId > 0)
                        {
                            // Unlike AddUnit, the unit gets no PlanId or MaxPrice here, and
                            // repeated rows are not filtered.
                            var se_Unit = new SEUnit();
                            se_Unit.PlanName = tmpPlanName;
                            se_Unit.UnitName = tmpUnitName;
                            se_Unit.UnitLine = uar.LineNum;

                            se_Unit.Pause = tmpPauseStr == "暂停"; ;
                            // Here any non-empty pause text gives PauseStatus 1. For example, "启用"
                            // gives Pause false with status 1, while empty text gives status -1.
                            se_Unit.PauseStatus = !String.IsNullOrEmpty(tmpPauseStr) ? 1 : -1;

                            unitGroups[tmpAccName].Add(se_Unit);
                            groupUnits[tmpAccName].Add(uar);
                        }
                        else
                        {
                            uar.OperateResult = "忽略";
                            uar.OperateMsg = "推广计划不存在";
                            result.OperateMsg += GetErrorMsg(units[i]);
                        }
                        #endregion
                    }
                }
                catch (Exception exOut)
                {
                    succ = false;
                    count++;
                    CLLog.Error("更新单元.预处理数据时发生错误！", exOut);
                    result.OperateMsg += string.Format("第{0}次操作\r\n更新单元.预处理数据时发生错误！错误原因：\r\n{1}"
                    , count, exOut.Message);
                    Thread.Sleep(1000);
                }

                if (succ)
                {
                    try
                    {
                        #region 设置更新

                        if (unitGroups.Count > 0)
                        {
                            // Each account gets a single UpdateUnit call carrying its whole batch.
                            foreach (var acc in unitGroups.Keys)
                            {
                                var logMsg = String.Empty;

                                var single = RENTETIXCache.GetAPIPro(acc);
                                // An account that is no longer in the cache at submission time is
                                // skipped, so its rows receive no result from this block.
                                if (null == single)
                                {
                                    continue;
                                }

                                var se_Units = unitGroups[acc].ToArray();
                                if (null != se_Units && se_Units.Length > 0)
                                {
                                    // The prefix built from single.SE is passed to GetResult
                                    // together with the account's rows, in the same order as the
                                    // batch.
                                    logMsg =BaseOperate.getErrPreFix(single.SE);
                                    var tmpResult = single.clService.UpdateUnit(se_Units);
                                    var restult1 = GetResult(tmpResult, groupUnits[acc], logMsg);
                                    // Each account adds one block to the message: the account name
                                    // and its result on one line, then the detail messages.
                                    result.OperateMsg = result.OperateMsg + string.Format("【{0}账户更新单元】{1}\r\n{2}", acc, restult1.OperateResult, restult1.OperateMsg) + "\r\n";
                                }
                            }
                        }
                        // AnalyseResult runs once over every row after all accounts have been
                        // processed.
                        AnalyseResult(result, units);
                        #endregion 设置更新
                    }
                    catch (Exception exIn)
                    {
                        CLLog.Error("更新单元时发生错误！", exIn);
                        count++;
                        result.OperateMsg += string.Format("第{0}次操作\r\n更新单元时发生错误！错误原因：\r\n{1}"
                        , count, exIn.Message);
                        Thread.Sleep(1000);
                        continue;
                    }

                    break;
                }
            }

            if (count >= 5)
            {
                result.OperateResult = "错误";
            }

            return result;
        }

        /// <summary>
        /// 删除单元
        /// </summary>
        /// <param name="units">列表</param>
        /// <returns>执行信息</returns>
        public OperateInfo DeleteUnit(List<OperateInfo> units)
        {
            // The retry, reset and "错误" handling here match AddUnit.
            OperateInfo result = new OperateInfo();

            int count = 0;
            bool succ = true;

            while (count < 5)
            {
                succ = true;
                result = new OperateInfo();

                var unitGroups = new Dictionary<string, SEUnitCollection>();
                var groupUnits = new Dictionary<string, List<OperateInfo>>();
                try
                {
                    for (int i = 0; i < units.Count; i++)
                    {
                        var uar = units[i] as UnitInfo;

                        #region
                        if (!String.IsNullOrEmpty(uar.OperateResult))
                        {
                            continue;
                        }

                        // Deletion uses checkUnit_Del, which applies the same account, plan and
                        // unit name checks as checkUnit_Add.
                        if (!checkUnit_Del(uar))
                        {
                            result.OperateMsg += GetErrorMsg(units[i]);
                            continue;
                        }
                        var tmpAccName = uar.AccName;
                        var tmpPlanName = uar.PlanName;
                        var tmpUnitName = uar.Name;

                        if (!unitGroups.ContainsKey(tmpAccName))
                        {
                            unitGroups.Add(tmpAccName, new SEUnitCollection());
                            groupUnits.Add(tmpAccName, new List<OperateInfo>());
                        }
                        //先判断计划是否存在 
                        var singlePro = RENTETIXCache.GetAPIPro(tmpAccName);
                        // A row whose plan cannot be found is marked "推广计划不存在" and is not sent.
                        long planId = singlePro.clService.GetPlanIdByName(tmpPlanName);
                        if (planId > 0)
                        {
                            var se_Unit = new SEUnit();
                            // Unlike UpdateUnit, each delete entry also carries the resolved
                            // PlanId.
                            se_Unit.PlanId = planId;
                            se_Unit.PlanName = tmpPlanName;
                            se_Unit.UnitName = tmpUnitName;
                            se_Unit.UnitLine = uar.LineNum;

                            unitGroups[tmpAccName].Add(se_Unit);
                            groupUnits[tmpAccName].Add(uar);
                        }
                        else
                        {
                            uar.OperateResult = "忽略";
                            uar.OperateMsg = "推广计划不存在";
                            result.OperateMsg += GetErrorMsg(units[i]);
                        }
                        #endregion                        
                    }
                }
                catch (Exception exOut)
                {
                    succ = false;
                    count++;
                    CLLog.Error("删除单元.预处理数据时发生错误！", exOut);
                    result.OperateMsg += string.Format("第{0}次操作\r\n删除单元.预处理数据时发生错误！错误原因：\r\n{1}"
                    , count, exOut.Message);
                    Thread.Sleep(1000);
                }

                if (succ)
                {
                    try
                    {
                        #region 设置更新

                        if (unitGroups.Count > 0)
                        {
                            foreach (var acc in unitGroups.Keys)
                            {
                                var logMsg = String.Empty;

                                // As in UpdateUnit, an account missing from the cache at this
                                // point is skipped.
                                var single = RENTETIXCache.GetAPIPro(acc);
                                if (null == single)
                                {
                                    continue;
                                }

                                var se_Units = unitGroups[acc].ToArray();
                                if (null != se_Units && se_Units.Length > 0)
                                {
                                    logMsg = BaseOperate.getErrPreFix(single.SE);
                                    // The whole batch for the account goes to DeleteUnit in one
                                    // call, and GetResult matches the outcome against
                                    // groupUnits[acc].
                                    var tmpResult = single.clService.DeleteUnit(se_Units);
                                    var restult1 = GetResult(tmpResult, groupUnits[acc], logMsg);
                                    result.OperateMsg = result.OperateMsg + string.Format("【{0}账户删除单元】{1}\r\n{2}", acc, restult1.OperateResult, restult1.OperateMsg) + "\r\n";
                                }
                            }
                        }
                        AnalyseResult(result, units);
                        #endregion 设置更新
                    }
                    catch (Exception exIn)
                    {
                        CLLog.Error("删除单元时发生错误！", exIn);
                        count++;
                        result.OperateMsg += string.Format("第{0}次操作\r\n删除单元时发生错误！错误原因：\r\n{1}"
                        , count, exIn.Message);
                        Thread.Sleep(1000);
                        continue;
                    }

                    break;
                }

            }
            if (count >= 5)
            {
                result.OperateResult = "错误";
            }

            return result;
        }
        #region 检查是否符合规则方法

        /// <summary>
        /// 检查是否为空行
        /// </summary>
        private bool isNullOrEmptyOrSuccessData(UnitInfo data)
        {
            // A null row counts as blank.
            if (null == data)
            {
                return true;
            }
            // Only these four fields are checked. A row with only LineNum or MediaID filled in
            // still counts as blank.
            return String.IsNullOrEmpty(data.AccName)
                && String.IsNullOrEmpty(data.PlanName)
                && String.IsNullOrEmpty(data.Name)
                && String.IsNullOrEmpty(data.Pause);
        }

        /// <summary>
        /// Returns false and marks the row "忽略" when it is blank or has any problem. Problems are
        /// collected rather than stopping at the first one, and they are stored in OperateMsg.
        /// </summary>
        private bool checkUnit_Add(UnitInfo data)
        {
            //空行直接过滤
            if (isNullOrEmptyOrSuccessData(data))
            {
                data.OperateResult = "忽略";
                return false;
            }

            #region 计划相关检查

            string strMsg = string.Empty;
            //检测帐户是否存在，是否已经通过
            var single = data.AccName;
            string errMsg = string.Empty;
            // The cache lookup fills errMsg when the account cannot be used, and that text starts
            // the collected message.
            if (null == RENTETIXCache.GetAPIPro(single,ref errMsg))
            {
                strMsg += errMsg + "，";
            }

            //检测计划名称
            if (String.IsNullOrEmpty((data.PlanName)))
            {
                strMsg += "计划不能为空，";
            }

            //检测单元名
            if (String.IsNullOrEmpty((data.Name)))
            {
                strMsg += "单元不能为空，";
            }

            // For example, a valid account with both names empty produces "计划不能为空，单元不能为空，" and the
            // row is rejected.
            if (!string.IsNullOrEmpty(strMsg))
            {
                data.OperateResult = "忽略";
                data.OperateMsg = strMsg;
                return false;
            }

            #endregion  计划相关检查

            return true;
        }

        /// <summary>
        /// Applies the same blank-row, account, plan name and unit name checks as checkUnit_Add,
        /// with the same marking and messages.
        /// </summary>
        private bool checkUnit_Del(UnitInfo data)
        {
            //空行直接过滤
            if (isNullOrEmptyOrSuccessData(data))
            {
                data.OperateResult = "忽略";
                return false;
            }

            #region 计划相关检查

            string strMsg = string.Empty;
            //检测帐户是否存在，是否已经通过
            var single = data.AccName;
            string errMsg = string.Empty;
            // As in checkUnit_Add, errMsg from the cache is kept when the account lookup returns
            // null.
            if (null == RENTETIXCache.GetAPIPro(single,ref errMsg))
            {
                strMsg += errMsg + "，";
            }

            //检测计划名称
            if (String.IsNullOrEmpty((data.PlanName)))
            {
                strMsg += "计划不能为空，";
            }

            //检测单元名
            if (String.IsNullOrEmpty((data.Name)))
            {
                strMsg += "单元不能为空，";
            }

            if (!string.IsNullOrEmpty(strMsg))
            {
                data.OperateResult = "忽略";
                data.OperateMsg = strMsg;
                return false;
            }

            #endregion  计划相关检查

            return true;
        }

        #endregion
    }


}
