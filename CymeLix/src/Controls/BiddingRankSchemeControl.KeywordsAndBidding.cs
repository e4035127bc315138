/*
 * Loads the current account's keywords, strategies and results into `_planDic`, the plan → unit →
 * keyword dictionaries behind the grid, and handles saving, bidding and the related buttons. The
 * load order matters. `InitKeywordData` only adds keywords under plans and units already in
 * `_planDic`. `InitBiddingStrategy` then fills strategies and last bid results for keywords found
 * there that belong to `scheme`. `InitLatestRankInfo` runs last because it fills ranks only for
 * keywords the previous step left without a bid history. Control changes go through helpers that
 * marshal onto the UI thread, while saving goes through DAO classes and bidding through the modal
 * `FrmBid` window, after which the grid and side panels are refreshed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using NorraTor.Function;
using NorraTor.DataController;
using NorraTor.RENTETIX;
using CymeLix.Dao;
using CymeLix.Entity;
using CymeLix.Utils.Common;
using CymeLix.view;
using GarraVia.Entity;

namespace CymeLix.Controls
{
    public partial class BiddingRankSchemeControl : UserControl
    {
        /// <summary>
        /// 设备溢价的显示控件
        /// </summary>
        private Control priceRatioLbl
        {
            get { return priceRatioControl; }
        }

        #region 界面辅助
        /// <summary>
        /// 显示或隐藏“请稍候”面板，可在工作线程调用
        /// </summary>
        private void ShowLoading(bool show, string description)
        {
            // The description is set even when hiding; bringing the panel to the front keeps it
            // above the grid while shown.
            MethodInvoker mi = delegate
            {
                loadingPnl.Description = description;
                loadingPnl.Visible = show;
                if (show) loadingPnl.BringToFront();
            };
            // `Invoke` is synchronous, so the panel has changed by the time this returns.
            if (this.InvokeRequired)
                this.Invoke(mi);
            else
                mi();
        }

        /// <summary>
        /// 关键词数据改变后刷新表格
        /// </summary>
        private void GridRefreshDataSource()
        {
            MethodInvoker mi = delegate
            {
                strategyGridControl.RefreshDataSource();
            };
            if (this.InvokeRequired)
                this.Invoke(mi);
            else
                mi();
        }

        /// <summary>
        /// 清空界面上的账户数据
        /// </summary>
        private void ResetControl()
        {
            // Fields are cleared on the calling thread; the controls are cleared on the UI thread.
            _planDic = null;
            _copiedStrategy = null;
            MethodInvoker mi = delegate
            {
                strategyGridControl.DataSource = null;
                accountTreeList.DataSource = null;
                keywordInfoPanel.KeywordInfoList = null;
                strategyControl.KeywordList = null;
            };
            if (this.InvokeRequired)
                this.Invoke(mi);
            else
                mi();
        }
        #endregion

        #region 当前账户的关键词、策略、排名
        /// <summary>
        /// 遍历当前账户的全部关键词
        /// </summary>
        private IEnumerable<ValsaTiaKeywordInfo> AllKeywordsInPlanDic()
        {
            // Lazily walks the live dictionaries, yielding nothing when no account is loaded;
            // adding or removing entries while enumerating makes the `Dictionary` enumerator
            // throw, while changing keyword properties is fine.
            if (_planDic == null) yield break;
            foreach (ValsaTiaPlanInfo plan in _planDic.Values)
            {
                // Plans without units and units without keywords are skipped.
                if (plan.Units == null) continue;
                foreach (ValsaTiaUnitInfo unit in plan.Units.Values)
                {
                    if (unit.Keywords == null) continue;
                    foreach (ValsaTiaKeywordInfo keyword in unit.Keywords.Values)
                        yield return keyword;
                }
            }
        }

        private ValsaTiaKeywordInfo FindKeywordInPlanDic(string planId, string unitId, string keywordId)
        {
            ValsaTiaPlanInfo plan = null;
            ValsaTiaUnitInfo unit = null;
            ValsaTiaKeywordInfo keyword = null;
            // Returns null as soon as any level is missing, thanks to the `&&` short-circuit.
            if (_planDic != null && _planDic.TryGetValue(planId, out plan) && plan.Units != null
                && plan.Units.TryGetValue(unitId, out unit) && unit.Keywords != null)
            {
                unit.Keywords.TryGetValue(keywordId, out keyword);
            }
            return keyword;
        }

        /// <summary>
        /// 读取账户的关键词到计划/单元字典
        /// </summary>
        private void InitKeywordData(string accName)
        {
            // Only the plan and unit skeleton must already be loaded; rows for plans or units not
            // in it are skipped.
            if (_planDic == null || _planDic.Count == 0) return;
            try
            {
                DataTable dt = AccTreeData.DBToKeywordByAccount(accName);
                if (dt == null) return;
                foreach (DataRow dr in dt.Rows)
                {
                    // src1, src2 and src3 carry the plan, unit and keyword ids.
                    string planId = dr["src1"].ToString();
                    string unitId = dr["src2"].ToString();
                    string keywordId = dr["src3"].ToString();
                    ValsaTiaPlanInfo plan = null;
                    ValsaTiaUnitInfo unit = null;
                    if (!_planDic.TryGetValue(planId, out plan) || plan.Units == null || !plan.Units.TryGetValue(unitId, out unit))
                        continue;
                    if (unit.Keywords == null)
                        unit.Keywords = new Dictionary<string, ValsaTiaKeywordInfo>();
                    // A keyword already present is kept as is, so calling this again leaves loaded
                    // keywords and any strategy set on them untouched.
                    if (unit.Keywords.ContainsKey(keywordId))
                        continue;

                    ValsaTiaKeywordInfo keyword = new ValsaTiaKeywordInfo();
                    keyword.AccName = accName;
                    keyword.PID = planId;
                    keyword.UID = unitId;
                    keyword.ID = keywordId;
                    keyword.KID = keywordId;
                    keyword.PlanName = plan.Name;
                    keyword.UnitName = unit.Name;
                    keyword.Name = dr["des3"].ToString();
                    keyword.MatchType = dr["matchType"].ToString();
                    keyword.Price = dr["price"].ToString();
                    keyword.Pause = dr["pause"].ToString();
                    keyword.Status = dr["status"].ToString();
                    keyword.Quality = dr["quality"].ToString();
                    // When the value is not an integer, `Mobilequality` keeps its default.
                    int mobilequality = -1;
                    if (int.TryParse(dr["mobilequality"].ToString(), out mobilequality))
                        keyword.Mobilequality = mobilequality;
                    keyword.RealURL = dr["url"].ToString();
                    keyword.URL = dr["trackingUrl"].ToString();
                    // Keywords take the device price ratio of their plan.
                    keyword.PriceRatio = plan.PriceRatio;
                    unit.Keywords.Add(keywordId, keyword);
                }
            }
            catch (Exception e)
            {
                // Keywords added before the error stay in the dictionaries.
                CLLog.Error("执行InitKeywordData时出现错误，错误原因为：" + e);
            }
        }

        /// <summary>
        /// 关键词都归到当前方案
        /// </summary>
        private void InitPlanDicAllKeywordInfoSchemeId()
        {
            foreach (ValsaTiaKeywordInfo keyword in AllKeywordsInPlanDic())
            {
                // Every loaded keyword is tagged with the scheme currently shown.
                keyword.ScheamId = scheme;
            }
        }

        /// <summary>
        /// 清除当前账户关键词的策略和竞价结果
        /// </summary>
        private void ClearCurAccountStrategyInPlanDic()
        {
            // Clears only the in-memory data of the loaded account; rank texts become empty
            // strings, not null.
            foreach (ValsaTiaKeywordInfo keyword in AllKeywordsInPlanDic())
            {
                keyword.BidStrategy = null;
                keyword.LastBidHistoryId = null;
                keyword.BidSuccessYn = false;
                keyword.LastBid = 0;
                keyword.Msg = null;
                keyword.LastRankInfo = string.Empty;
                keyword.CurrentRankInfo = string.Empty;
            }
        }

        /// <summary>
        /// 读取当前方案下账户关键词的竞价策略和最近一次竞价结果
        /// </summary>
        private void InitBiddingStrategy(string accName)
        {
            if (_planDic == null || _planDic.Count == 0) return;
            try
            {
                BiddingRankSchemeControl_Dao dao = new BiddingRankSchemeControl_Dao();
                int accid = RENTETIXCache.GetAccID(accName);
                DataTable dt = dao.GetKeywordBiddingDataFromDB(accid);
                if (dt == null || dt.Rows.Count == 0) return;
                // Bid results keyed by history id, used to fill in each keyword's last result.
                Dictionary<string, BidHistoryInfo> historyDic = dao.GetBidResultDataFromDB();
                // 0 when the scheme is a PC scheme, otherwise 1.
                int device = SchemeUtil.GetInstance().IsPcDevice(scheme) ? 0 : 1;
                foreach (DataRow row in dt.Rows)
                {
                    // A non-numeric scheme id parses as 0, so such rows match only scheme 0.
                    int rowScheme = 0;
                    int.TryParse(row["scheamId"].ToString(), out rowScheme);
                    if (rowScheme != scheme) continue;
                    ValsaTiaKeywordInfo keyword = FindKeywordInPlanDic(row["src1"].ToString(), row["src2"].ToString(), row["src3"].ToString());
                    if (keyword == null) continue;
                    // Strategies are stored as XML; rows that do not convert are skipped.
                    BaseStrategy strategy = Convertor.GetInstance().GetStrategyByXML(row["strategyInfo"].ToString());
                    if (strategy == null) continue;

                    float value = 0;
                    // Unparseable bid limits become 0, e.g. a maxBid of "3.5" gives 3.5 and an
                    // empty value gives 0.
                    float.TryParse(row["maxBid"].ToString(), out value);
                    strategy.MaxBid = value;
                    value = 0;
                    float.TryParse(row["minBid"].ToString(), out value);
                    strategy.MinBid = value;
                    value = 0;
                    float.TryParse(row["bidStepLength"].ToString(), out value);
                    strategy.BidStepSize = value;
                    strategy.LocalPrice = keyword.CurrentBid;
                    strategy.LocalPriceRatio = keyword.PriceRatio;
                    strategy.Device = device;
                    keyword.BidStrategy = strategy;
                    // `value` still holds the parsed step length here, so the keyword and its
                    // strategy get the same step.
                    keyword.BidStepSize = value;

                    // A null or empty history id both mean no bid history.
                    string historyId = row.IsNull("bidHistoryId") ? null : row["bidHistoryId"].ToString();
                    keyword.LastBidHistoryId = string.IsNullOrEmpty(historyId) ? null : historyId;
                    BidHistoryInfo history = null;
                    // The last result is applied only when the id is found among the bid results;
                    // otherwise the fields keep their earlier values.
                    if (keyword.LastBidHistoryId != null && historyDic != null && historyDic.TryGetValue(keyword.LastBidHistoryId, out history))
                    {
                        keyword.BidSuccessYn = history.Bidresult;
                        keyword.LastBid = history.LastBid;
                        // the price the last bid set; the downloaded account data still has the price before it
                        if (history.CurrentBid > 0) strategy.LocalPrice = keyword.CurrentBid = history.CurrentBid;
                        keyword.LastRankInfo = history.LastRankInfo;
                        keyword.CurrentRankInfo = history.CurrentRankInfo;
                        keyword.Msg = history.Msg;
                    }
                }
            }
            catch (Exception e)
            {
                CLLog.Error("执行InitBiddingStrategy时出现错误，错误原因为：" + e);
            }
        }

        /// <summary>
        /// 没有竞价记录的关键词显示最近一次获取的排名
        /// </summary>
        private void InitLatestRankInfo(string accName)
        {
            if (_planDic == null || _planDic.Count == 0) return;
            try
            {
                List<LatestRankInfo> rankList = GetLatestRankInfo(accName);
                if (rankList == null) return;
                foreach (LatestRankInfo rank in rankList)
                {
                    ValsaTiaKeywordInfo keyword = FindKeywordInPlanDic(rank.PlanId, rank.UnitId, rank.KeywordId);
                    // Keywords with a bid history keep the rank from that record; only the others
                    // take the latest fetched rank.
                    if (keyword != null && string.IsNullOrEmpty(keyword.LastBidHistoryId))
                    {
                        keyword.CurrentRankInfo = rank.Rank;
                    }
                }
            }
            catch (Exception e)
            {
                CLLog.Error("执行InitLatestRankInfo时出现错误，错误原因为：" + e);
            }
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存关键词的竞价策略，无策略的删除
        /// </summary>
        private void SaveStrategy2DB(List<ValsaTiaKeywordInfo> keywordList)
        {
            // Nothing is written for a null or empty list.
            if (keywordList == null || keywordList.Count == 0) return;
            FrmSetBidStrategy_Dao dao = new FrmSetBidStrategy_Dao();
            dao.SetBidStrategyToDB(keywordList, _curAccName);
        }

        /// <summary>
        /// 获取排名后，有策略的关键词的竞价记录已清除，写回数据库
        /// </summary>
        private void UpdateKeywordBidResultToDB(List<ValsaTiaKeywordInfo> keywordList)
        {
            if (keywordList == null) return;
            // Only keywords that still have a strategy are written back.
            List<ValsaTiaKeywordInfo> withStrategy = keywordList.FindAll(k => k.BidStrategy != null);
            SaveStrategy2DB(withStrategy);
        }

        /// <summary>
        /// 是否已设置推广网站
        /// </summary>
        private bool IsContainsDomain()
        {
            if (string.IsNullOrEmpty(CustomSetting.GetInstance().Domain))
            {
                new SmbMessageBox().Show("请先设置推广网站。", "提示", MessageBoxButtons.OK);
                return false;
            }
            return true;
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// 保存策略到所选关键词
        /// </summary>
        private void SaveStrategy(object sender, EventArgs e)
        {
            SaveSelectedStrategy();
        }

        /// <summary>
        /// Returns null and saves nothing when the edited strategy is unchanged or invalid;
        /// otherwise it applies it to the selected rows, saves them and refreshes the grid, side
        /// panels and buttons.
        /// </summary>
        private List<ValsaTiaKeywordInfo> SaveSelectedStrategy()
        {
            bool isModified = false;
            bool isValid = false;
            BaseStrategy strategy = strategyControl.GetStrategy(ref isModified, ref isValid);
            if (!isModified || !isValid) return null;
            List<ValsaTiaKeywordInfo> selKeywordList = GetGridControlSelKeywordListAndSetStrategy(strategy);
            SaveStrategy2DB(selKeywordList);
            GridRefreshDataSource();
            strategyControl.KeywordList = selKeywordList;
            keywordInfoPanel.KeywordInfoList = selKeywordList;
            ModifyButtonsState(selKeywordList);
            return selKeywordList;
        }

        /// <summary>
        /// 保存（如有修改）并立即竞价
        /// </summary>
        private void SaveAndBidNow(object sender, EventArgs e)
        {
            // Bidding goes ahead even when the save was skipped, using the strategies already on
            // the keywords.
            SaveSelectedStrategy();
            BidNow();
        }

        /// <summary>
        /// 对所选有策略的关键词立即竞价
        /// </summary>
        private void BidNow()
        {
            if (!IsContainsDomain()) return;
            List<ValsaTiaKeywordInfo> selKeywordList = GetGridControlSelectKeywordList();
            if (selKeywordList == null) return;
            // Keywords without a strategy are left out of the bid, and no window opens if none
            // remain.
            List<ValsaTiaKeywordInfo> bidList = selKeywordList.FindAll(k => k.BidStrategy != null);
            if (bidList.Count == 0) return;

            FrmBid frmBid = new FrmBid();
            frmBid.KeywordList = bidList;
            frmBid.SavedStrategyYn = true;
            frmBid.BidInstantly = true;
            // Modal, so the refresh below runs only after the bid window closes.
            frmBid.ShowDialog();

            GridRefreshDataSource();
            // The side panels get the whole selection, including keywords that were not bid.
            strategyControl.KeywordList = selKeywordList;
            keywordInfoPanel.KeywordInfoList = selKeywordList;
            ModifyButtonsState(selKeywordList);
        }

        /// <summary>
        /// 清空当前方案下所有账户的策略
        /// </summary>
        private void ClearAllStrategyBtn_Click(object sender, EventArgs e)
        {
            DialogResult result = new SmbMessageBox().Show("确定清空当前方案下所有账户的竞价策略吗？", "清空策略", MessageBoxButtons.OKCancel);
            if (result != DialogResult.OK) return;
            // The database is cleared for every account of the scheme, but in memory only the
            // loaded account is cleared, since `_planDic` holds just that one.
            new BiddingRankSchemeControl_Dao().ClearAllAccountStrategyInDB(scheme);
            ClearCurAccountStrategyInPlanDic();
            GridRefreshDataSource();
            List<ValsaTiaKeywordInfo> selKeywordList = GetGridControlSelectKeywordList();
            strategyControl.KeywordList = selKeywordList;
            ModifyButtonsState(selKeywordList);
        }

        /// <summary>
        /// 当前方案的执行地域
        /// </summary>
        private void regionCbx_SelectedValueChanged(object sender, EventArgs e)
        {
            if (regionCbx.EditValue == null) return;
            int regionId = 0;
            // A non-numeric value stores region 0.
            int.TryParse(regionCbx.EditValue.ToString(), out regionId);
            // Region is kept per scheme and saved at once.
            CustomSetting.GetInstance().RegionMapping[scheme] = regionId;
            CustomSetting.GetInstance().SetRegionMappingToSettingDB();
        }
        #endregion

        #region 定时竞价
        /// <summary>
        /// 执行定时竞价任务：按任务的方案和地域竞价，结束后刷新界面
        /// </summary>
        private void ExecTimingTask(TimingTaskInfo timingTaskInfo)
        {
            if (timingTaskInfo == null) return;
            FrmBid frmBid = new FrmBid();
            frmBid.Scheme_Timing = timingTaskInfo.SchemeId;
            // The task's region id is converted through `GetRegion` before being handed to the bid
            // window.
            frmBid.Region_Timing = GetRegion(timingTaskInfo.RegionId);
            frmBid.Mode = BidMode.Timing;
            frmBid.ShowDialog();
            // Runs after the modal window has closed.
            RefreshAfterBid();
        }

        /// <summary>
        /// 竞价窗口关闭后按竞价结果刷新表格（方案已切换时切换到该方案）
        /// </summary>
        public void RefreshAfterBid()
        {
            // If the global scheme changed during bidding, the control is switched to it;
            // otherwise only strategies, results and ranks of the loaded account are reloaded over
            // the existing keywords.
            if (SchemeUtil.GetInstance().Scheme != scheme)
            {
                ModifySchemeControl();
            }
            else
            {
                InitBiddingStrategy(_curAccName);
                InitLatestRankInfo(_curAccName);
                GridRefreshDataSource();
            }
        }
        #endregion
    }
}
