/*
 * Drives the keyword bidding-strategy screen: it loads the account tree and keyword grid, keeps
 * the action buttons in step with the grid selection and the strategy editor, and switches schemes
 * and tree accounts on background threads. The in-memory plan dictionary (_planDic), the current
 * account name, the scheme id and the strategy-filter flag are shared by these paths. Worker
 * threads hand control updates to the UI thread through Invoke. At start-up, InitUI draws the
 * control and then starts the timing-task manager. When the tree focus moves to another account,
 * the plan dictionary, status bar and account info are reloaded before the grid is rebound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using NorraTor.Function;

using CymeLix.Dao;
using CymeLix.Entity;
using CymeLix.Utils.Common;
using CymeLix.view;

using GarraVia.Entity;

namespace CymeLix.Controls
{
    public partial class BiddingRankSchemeControl : UserControl
    {
        private IContainer components = null;

        /// <summary>
        /// 标识是否只显示已有策略的关键词数据
        /// </summary>
        bool _isShowHaveStrategyOnly = false;

        /// <summary>
        /// 当前账户名称。
        /// </summary>
        string _curAccName = string.Empty;

        /// <summary>
        /// 复制保存的关键词策略对象
        /// </summary>
        ValsaTiaKeywordInfo _copiedStrategy = null;

        /// <summary>
        /// 内存表里保存数据的集合
        /// </summary>
        Dictionary<string, ValsaTiaPlanInfo> _planDic = null;

        /// <summary>
        /// 串行化账户树焦点节点更改的处理线程
        /// </summary>
        private readonly object _focusedNodeLock = new object();

        /// <summary>
        /// Current scheme id. It starts at -1, is replaced in the constructor by the default
        /// scheme, and is later set by InitScheme and ModifySchemeControl. It decides each new
        /// strategy's Device value and which SchemeInfo is renamed.
        /// </summary>
        private int scheme = -1;

        public BiddingRankSchemeControl()
        {
            InitializeComponent();

            // Takes the default scheme here so the Scheme property holds a real id before any
            // scheme switch happens.
            scheme = SchemeUtil.GetInstance().DefaultSchemeID;

            // Mouse-wheel changes are turned off for both combos. The filter combo's handler flips
            // a flag on every index change, so an accidental wheel scroll would silently toggle
            // the filter.
            stategyFilterCbx.Properties.AllowMouseWheel = false;
            regionCbx.Properties.AllowMouseWheel = false;
        }

        public int Scheme
        {
            // Read-only view of the scheme field; it changes only through InitScheme and
            // ModifySchemeControl.
            get { return scheme; } 
        }

        #region 事件

        private void StrategyGridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The list is null, not empty, when no row is selected. The info panel, the strategy
            // editor and the button logic all receive that same reference.
            List<ValsaTiaKeywordInfo> curSelectKeywordInfoList = GetGridControlSelectKeywordList();
            keywordInfoPanel.KeywordInfoList = curSelectKeywordInfoList;
            strategyControl.KeywordList = curSelectKeywordInfoList;

            ModifyButtonsState(curSelectKeywordInfoList);
        }

        private List<ValsaTiaKeywordInfo> GetGridControlSelKeywordListAndDelStrategy()
        {
            // Stays null unless at least one row is selected, so callers must handle a null return
            // rather than an empty list.
            List<ValsaTiaKeywordInfo> selKeywordInfoList = null;

            int[] rowHandles = strategyGridView.GetSelectedRows();
            if (rowHandles.Length > 0)
                selKeywordInfoList = new List<ValsaTiaKeywordInfo>();

            foreach (int handle in rowHandles)
            {
                // Rows that don't cast to ValsaTiaKeywordInfo (for example, group rows) give null
                // and are skipped.
                ValsaTiaKeywordInfo curKeywordInfo = strategyGridView.GetRow(handle) as ValsaTiaKeywordInfo;

                if (curKeywordInfo != null)
                {
                    // Clears the strategy, the last bid-history id and the last rank text on the
                    // grid's own row object, so the grid shows the change once it is refreshed.
                    curKeywordInfo.BidStrategy = null;
                    curKeywordInfo.LastBidHistoryId = null;
                    curKeywordInfo.LastRankInfo = string.Empty;

                    selKeywordInfoList.Add(curKeywordInfo);
                }
            }

            return selKeywordInfoList;
        }

        private List<ValsaTiaKeywordInfo> GetGridControlSelKeywordListAndSetStrategy(BaseStrategy bidStrategy)
        {
            // Applies one template strategy to every selected keyword, or removes the strategy
            // when the template is null. The bid-history id and the success flag are reset in both
            // cases.
            List<ValsaTiaKeywordInfo> selKeywordInfoList = null;

            int[] rowHandles = strategyGridView.GetSelectedRows();
            if (rowHandles.Length > 0)
                selKeywordInfoList = new List<ValsaTiaKeywordInfo>();

            foreach (int handle in rowHandles)
            {
                ValsaTiaKeywordInfo curKeywordInfo = strategyGridView.GetRow(handle) as ValsaTiaKeywordInfo;

                if (curKeywordInfo != null)
                {
                    if (bidStrategy != null)
                    {
                        // Each keyword's strategy is built from the template's XML instead of
                        // pointing at the template object. MaxBid is then set explicitly from the
                        // template.
                        curKeywordInfo.BidStrategy = Convertor.GetInstance().GetStrategyByXML(bidStrategy.GetXml);
                        curKeywordInfo.BidStrategy.MaxBid = bidStrategy.MaxBid;
                        // Per-keyword values override the template. For example, a keyword with
                        // CurrentBid 1.5 and PriceRatio 0.8 gets LocalPrice 1.5 and
                        // LocalPriceRatio 0.8, even if the template held other values.
                        curKeywordInfo.BidStrategy.LocalPrice = curKeywordInfo.CurrentBid; //本地价格应该设置为竞价后最新的关键词价格。
                        curKeywordInfo.BidStrategy.LocalPriceRatio = curKeywordInfo.PriceRatio;
                        // Device is 0 when the current scheme is a PC scheme and 1 otherwise.
                        curKeywordInfo.BidStrategy.Device = SchemeUtil.GetInstance().IsPcDevice(scheme) ? 0 : 1;
                    }
                    else
                    {
                        curKeywordInfo.BidStrategy = null;
                    }

                    curKeywordInfo.LastBidHistoryId = null; //需要强制更新竞价历史记录。
                    curKeywordInfo.BidSuccessYn = false;    //重置竞价出价成功标志为false。

                    selKeywordInfoList.Add(curKeywordInfo);
                }
            }

            return selKeywordInfoList;
        }

        /// <summary>
        /// 获取grid控件上当前选中的关键词列表
        /// </summary>
        private List<ValsaTiaKeywordInfo> GetGridControlSelectKeywordList()
        {
            // Read-only variant of the two methods above. It returns the selected keyword rows
            // without changing them, and null when nothing is selected.
            List<ValsaTiaKeywordInfo> selKeywordInfoList = null;

            int[] rowHandles = strategyGridView.GetSelectedRows();
            if (rowHandles.Length > 0)
                selKeywordInfoList = new List<ValsaTiaKeywordInfo>();

            foreach (int handle in rowHandles)
            {
                ValsaTiaKeywordInfo curKeywordInfo = strategyGridView.GetRow(handle) as ValsaTiaKeywordInfo;

                if (curKeywordInfo != null)
                    selKeywordInfoList.Add(curKeywordInfo);
            }

            return selKeywordInfoList;
        }

        #endregion

        #region StatusBar

        /// <summary>
        /// 设置底部StatusBar的状态信息。
        /// </summary>
        private void InitStatusBarInfo()
        {
            //计算推广账户下管理的方案，推广组，关键词数量
            int planCount = 0, unitCount = 0, keywordCount = 0;
            // Counts come from _planDic, so InitPlanDic must already have run for _curAccName.
            // Both DrawBiddingRankSchemeControl and FocusedNodeChanged load the dictionary before
            // calling this.
            GetPlanUnitKeywordCount(ref planCount, ref unitCount, ref keywordCount);

            string curAccName = string.Format("当前账户： {0} 共有推广计划 {1} 个；推广组 {2} 个；关键词 {3} 个。", _curAccName, planCount, unitCount, keywordCount);
            statusStaticItem.Caption = curAccName;

            SetBar_domain();
        }

        /// <summary>
        /// 设置底部StatusBar推广域名信息。
        /// </summary>
        public void SetBar_domain()
        {
            barStaticItem_domain.Caption = string.Format("推广域名：{0}", CustomSetting.GetInstance().Domain);
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 计算推广账户下管理的方案，推广组，关键词数量。
        /// </summary>
        /// <param name="planCount">计划数量(用于返回)</param>
        /// <param name="unitCount">组数量(用于返回)</param>
        private void GetPlanUnitKeywordCount(ref int planCount, ref int unitCount, ref int keywordCount)
        {
            // Adds to the passed counters: unitCount and keywordCount accumulate, and planCount is
            // overwritten. With a null dictionary all three keep their incoming values. Example:
            // two plans, one with 3 units of 4 keywords each and one with null Units, give plans
            // 2, units 3, keywords 12.
            if (_planDic != null)
            {
                foreach (string planId in _planDic.Keys)
                {
                    ValsaTiaPlanInfo tmpPlanInfo = _planDic[planId];
                    if (tmpPlanInfo.Units != null)
                    {
                        foreach (string unitId in tmpPlanInfo.Units.Keys)
                        {
                            ValsaTiaUnitInfo tmpUnitInfo = tmpPlanInfo.Units[unitId];
                            // A unit with a null keyword map adds nothing. A plan with null Units
                            // skips both of its inner counts but still counts as a plan.
                            if (tmpUnitInfo.Keywords != null) keywordCount += tmpUnitInfo.Keywords.Keys.Count;
                        }
                        unitCount += tmpPlanInfo.Units.Keys.Count;
                    }
                }
                planCount = _planDic.Keys.Count;  //方案计数
            }
        }

        /// <summary>
        /// 创建数据表
        /// </summary>
        public void CreateDataTable()
        {
            ShowLoading(true, "正在为您创建数据表...");

            List<NorraTor.Entity.ZallaBexInfo> accInfoList = GlobalSetting.AccountList;
            foreach (NorraTor.Entity.ZallaBexInfo accInfo in accInfoList)
            {
                // Runs once for each account in GlobalSetting.AccountList, keyed by its Accid,
                // with the loading indicator shown around the loop.
                CommonDaoUtil.GetInstance().CreateDataTable(accInfo.Accid);
            }

            ShowLoading(false, "");
        }

        /// <summary>
        /// 初始化界面控件。
        /// </summary>
        public void InitUI()
        {
            ShowLoading(true, "正在为您初始化界面...");

            // Drawing finishes and the loading indicator is hidden before the timing-task manager
            // starts.
            DrawBiddingRankSchemeControl();

            ShowLoading(false, "");

            InitTimingTaskManager();
        }

        /// <summary>
        /// 初始化定时任务管理器
        /// </summary>
        public void InitTimingTaskManager()
        {
            // The callback is registered before the task info is loaded, so the timer already
            // knows TimerAction when TimerStart or the immediate-run prompt follows.
            TimerCallback tc = new TimerCallback(TimerAction);
            TimingTaskManager.GetInstance().InitTimer(tc);

            TimingTask_Dao tmpDao = new TimingTask_Dao();
            TimingTaskInfo tmpTimingTaskInfo = tmpDao.GetTimingTaskInfoFromDB();
            // RunningTime is derived from the stored task info before the manager receives it.
            tmpTimingTaskInfo.RunningTime = tmpTimingTaskInfo.GetRunTime();

            TimingTaskManager.GetInstance().InitTimingTaskInfo(tmpTimingTaskInfo);

            // An invalid timer setting leaves the timer unstarted. If some task has not executed
            // yet, the user is asked to run it now instead of starting the timer directly.
            if (tmpTimingTaskInfo.TimerValid)
            {
                if (TimingTaskManager.GetInstance().IsSomeTimingTaskNotExecute)
                {
                    TimingTaskManager.GetInstance().AskToExecTimingTaskNow();
                }               
                else
                {
                    TimingTaskManager.GetInstance().TimerStart();
                }
            }
        }

        /// <summary>
        /// Runs on a System.Threading timer thread. While the manager reports a blocking task, this
        /// tick does nothing: it neither runs the task nor reschedules it.
        /// </summary>
        private void TimerAction(Object state)
        {
            TimingTaskInfo tmpTimingTaskInfo = TimingTaskManager.GetInstance().TimingTaskInfo;
            if (!TimingTaskManager.GetInstance().IsContainsBlockTask)
            {
                MethodInvoker mi = delegate
                {
                    ExecTimingTask(tmpTimingTaskInfo);
                };
                // Invoke runs ExecTimingTask on the UI thread and waits for it. LastRunTime is
                // therefore stamped only after the run finishes, and the next run time is computed
                // afterwards.
                this.Invoke(mi);

                TimingTaskManager.GetInstance().TimingTaskInfo.LastRunTime = DateTime.Now.ToString();
                TimingTaskManager.GetInstance().TimerChangeNextRunningTime();
            }
        }

        private RemoteRegion GetRegion(int regionId)
        {
            // Region id 0 returns null without searching. Otherwise the first entry in
            // RemoteRegionList with a matching id wins, and no match also gives null.
            RemoteRegion region = null;
            if (regionId != 0)
            {
                List<RemoteRegion> regions = CustomSetting.GetInstance().RemoteRegionList;

                for (int i = 0; i < regions.Count; i++)
                {
                    if (regions[i].RegionId == regionId)
                    {
                        region = regions[i];
                        break;
                    }
                }
            }

            return region;
        }

        /// <summary>
        /// 刷新界面控件。
        /// </summary>
        public void InitUIAfterDownload()
        {
            // With no accounts the method returns at once, so no redraw happens and
            // BlockTimingTaskEnd is not called.
            if (!IsContainsAccount(GlobalSetting.AccountList)) return;

            ShowLoading(true, "正在为您获取账户数据...");

            // Existing control state is reset before the data is redrawn from the freshly
            // downloaded accounts.
            ResetControl();

            DrawBiddingRankSchemeControl();

            ShowLoading(false, "");
            // Tells TimingTaskManager that the blocking phase is over once the redraw is complete.
            TimingTaskManager.GetInstance().BlockTimingTaskEnd();
        }
                
        private bool IsContainsAccount(List<NorraTor.Entity.ZallaBexInfo> accInfoList)
        {
            return accInfoList != null && accInfoList.Count > 0;
        }

        private void DrawBiddingRankSchemeControl()
        {
            // The focus handler is detached while the data sources are swapped, so rebinding the
            // tree doesn't start FocusedNodeChanged worker threads. It is reattached only after
            // both sources are bound.
            accountTreeList.FocusedNodeChanged -= AccountTreeList_FocusedNodeChanged;
            
            // Binding null to both controls first clears the old grid and tree before the new data
            // is loaded.
            BindingDataSource(null, null);

            List<NodeInfo> treeDataSource = null;
            List<ValsaTiaKeywordInfo> gridDataSource = null;
            GetNecessaryData(ref treeDataSource, ref gridDataSource);

            InitStatusBarInfo();    //设置底部StatusBar的状态信息。

            BindingDataSource(treeDataSource, gridDataSource);

            accountTreeList.FocusedNodeChanged += AccountTreeList_FocusedNodeChanged;

            // The breadcrumb starts from the tree's first root node, which matches the first
            // account chosen in GetNecessaryData.
            DrawBreadCrumbNavigationControl(accountTreeList.Nodes.FirstNode);

            // The region combo is filled and its handler is attached on the UI thread.
            this.Invoke(new MethodInvoker(delegate
            {
                CustomSetting.GetInstance().InitRemoteRegions(regionCbx);
                regionCbx.SelectedValueChanged += regionCbx_SelectedValueChanged;
            }));
        }

        /// <summary>
        /// Order matters here. _curAccName must be set before InitPlanDic loads that account, and
        /// the grid list is built only after the dictionary is filled. The first account in
        /// AccountList is the one shown at start.
        /// </summary>
        private void GetNecessaryData(ref List<NodeInfo> treeDataSource, ref List<ValsaTiaKeywordInfo> gridDataSource)
        {
            //准备账户树数据(带有节点Id，父节点Id和节点描述)
            treeDataSource = GetAccountTreeDataSource();

            //当前显示的账户的名称。
            _curAccName = GlobalSetting.AccountList[0].Accname;

            //准备要显示数据所需的内存数据字典对象。
            InitPlanDic(_curAccName);

            //准备账户树当前节点的Grid数据(关键词级)
            gridDataSource = GetGridControlDataSource4Acc();
        }

        /// <summary>
        /// Marshals to the UI thread only when it is called from a worker thread. The grid is bound
        /// before the tree.
        /// </summary>
        private void BindingDataSource(List<NodeInfo> treeDataSource, List<ValsaTiaKeywordInfo> gridDataSource)
        {
            MethodInvoker mi = delegate
            {
                strategyGridControl.DataSource = gridDataSource;
                accountTreeList.DataSource = treeDataSource;
            };

            if (this.InvokeRequired)
                this.Invoke(mi);
            else
                mi();
        }

        /// <summary>
        /// Turns the DAO's account table into a flat list in which each node carries its own id and
        /// its parent's id. A null or empty table gives null, not an empty list.
        /// </summary>
        private List<NodeInfo> GetAccountTreeDataSource()
        {
            List<NodeInfo> treeCurNodesDataSource = null;

            BiddingRankSchemeControl_Dao tmpDao = new BiddingRankSchemeControl_Dao();
            DataTable tmpDataTable = tmpDao.GetAllAccountDataTable();
            if (tmpDataTable != null && tmpDataTable.Rows.Count > 0)
            {
                treeCurNodesDataSource = new List<NodeInfo>();
                foreach (DataRow row in tmpDataTable.Rows)
                {
                    NodeInfo tmpNodeInfo = new NodeInfo();
                    // Ids and image index are parsed from the row's text, so a non-numeric value
                    // throws here.
                    tmpNodeInfo.NodeId = long.Parse(row["nodeId"].ToString());
                    tmpNodeInfo.ParentId = long.Parse(row["parentId"].ToString());
                    tmpNodeInfo.Des = row["des"].ToString();
                    tmpNodeInfo.ImageIndex = int.Parse(row["imageindex"].ToString());
                    treeCurNodesDataSource.Add(tmpNodeInfo);
                }
            }

            return treeCurNodesDataSource;
        }
        #endregion

        #region 设置按钮状态
        /// <summary>
        /// Editing the strategy doesn't change the grid selection, so the button states are
        /// recomputed here from the current selection.
        /// </summary>
        private void StrategyControl_ValueChangedEvent()
        {
            List<ValsaTiaKeywordInfo> curSelectKeywordInfoList = GetGridControlSelectKeywordList();
            ModifyButtonsState(curSelectKeywordInfoList);
        }

        /// <summary>
        /// Combines the pause state, the selected keywords and the editor's modified and valid
        /// flags into the enabled state of the bid, save and delete controls.
        /// </summary>
        private void ModifyButtonsState(List<ValsaTiaKeywordInfo> selKeywordList)
        {
            bool isSelStrategyModified = false;
            bool selStrategyIsValid = false;
            bool accIsPause = IsCurAccountPaused();

            BaseStrategy backupStrategy = null;
            // The editor is queried only when keywords are selected. With no selection,
            // backupStrategy stays null and both flags stay false, so every control below ends up
            // disabled.
            if (selKeywordList != null && selKeywordList.Count > 0)
                backupStrategy = strategyControl.GetStrategy(ref isSelStrategyModified, ref selStrategyIsValid);

            //计算立即竞价按钮的状态
            bool couldBid = IsGridSelKeywordsContainsCouldBid(selKeywordList, backupStrategy);
            // The menu item uses this stricter test, which needs an existing strategy on a
            // keyword. The button's test also accepts the unsaved strategy in the editor.
            bool couldExecBid = IsGridSelKeywordsContainsCouldExecBid(selKeywordList);
            
            //计算删除策略按钮是否可用。
            bool selKeywordIncludeStrategy = IsGridSelKeywordsContainsStrategy(selKeywordList);

            ModifyBidNowBtnDes(isSelStrategyModified);
            // A paused account disables both bid controls, whatever the selection.
            bidNowMenuItem.Enabled = accIsPause ? false : couldExecBid;

            //仅当账户设置未暂停  且包含已选关键词策略并且有效
            bidNowBtn.Enabled = accIsPause ? false : couldBid && ((!isSelStrategyModified) || (isSelStrategyModified && selStrategyIsValid));
            //保存按钮
            saveStrategyBtn.Enabled = isSelStrategyModified && selStrategyIsValid;
            //删除策略按钮
            delStrategyBtn.Enabled = selKeywordIncludeStrategy;
        }

        /// <summary>
        /// 判断当前选中的账户是否暂停。
        /// </summary>
        private bool IsCurAccountPaused()
        {
            // Returns false when the account name is empty, the account list is null or empty, or
            // no account matches. The first account whose name matches decides the result.
            bool isPaused = false;

            if (!string.IsNullOrEmpty(_curAccName) && GlobalSetting.AccountList != null &&
                GlobalSetting.AccountList.Count > 0)
            {
                foreach (NorraTor.Entity.ZallaBexInfo accInfo in GlobalSetting.AccountList)
                {
                    if (accInfo.Accname == _curAccName)
                    {
                        if (accInfo.IsPaused)
                        {
                            isPaused = true;
                        }
                        break;
                    }
                }
            }

            return isPaused;
        }

        /// <summary>
        /// 计算已选择节点的勾选状态
        /// </summary>
        private bool IsGridSelKeywordsContainsCouldBid(List<ValsaTiaKeywordInfo> selKeywordList, BaseStrategy backupStrategy)
        {
            // True if any selected keyword has its own strategy, or the editor supplied one, and
            // its BidStatus is not the fixed not-supported text. A null or empty list gives false.
            bool couldBidState = false;

            if (selKeywordList != null && selKeywordList.Count > 0)
            {
                foreach (ValsaTiaKeywordInfo item in selKeywordList)
                {
                    if ((item.BidStrategy != null || backupStrategy != null) && item.BidStatus != "该关键词不支持竞价")
                    {
                        couldBidState = true;
                        break;
                    }
                }
            }
            return couldBidState;
        }

        private bool IsGridSelKeywordsContainsCouldExecBid(List<ValsaTiaKeywordInfo> selKeywordList)
        {
            // Unlike the test above, this one ignores the editor and needs the keyword's own
            // strategy. It also rejects an empty BidStatus; a null BidStatus is not equal to
            // string.Empty and so passes.
            bool couldBidState = false;

            if (selKeywordList != null && selKeywordList.Count > 0)
            {
                foreach (ValsaTiaKeywordInfo item in selKeywordList)
                {
                    if (item.BidStrategy != null && item.BidStatus != "该关键词不支持竞价" && item.BidStatus != string.Empty)
                    {
                        couldBidState = true;
                        break;
                    }
                }
            }

            return couldBidState;
        }

        /// <summary>
        /// 计算已选择节点中是否有包含策略的节点。
        /// </summary>
        private bool IsGridSelKeywordsContainsStrategy(List<ValsaTiaKeywordInfo> selKeywordList)
        {
            // The first selected keyword with a non-null BidStrategy is enough to enable the
            // delete button.
            bool containsStrategy = false;

            if (selKeywordList != null && selKeywordList.Count > 0)
            {
                foreach (ValsaTiaKeywordInfo item in selKeywordList)
                {
                    if (item.BidStrategy != null)
                    {
                        containsStrategy = true;
                        break;
                    }
                }
            }

            return containsStrategy;
        }

        /// <summary>
        /// 根据策略是否改变改变立即竞价按钮上的描述。
        /// </summary>
        private void ModifyBidNowBtnDes(bool isModified)
        {
            // The longer save-and-bid text gets a 128-pixel-wide button and the plain bid text an
            // 89-pixel one; the height stays 26.
            bidNowBtn.Text = isModified ? "保存并立即竞价" : "立即竞价";
            bidNowBtn.Size = isModified ? new Size(128, 26) : new Size(89, 26);
        }
        #endregion

        #region 重排grid数据&功能区事件
        /// <summary>
        /// 方案筛选框改变后重排grid数据源。
        /// </summary>
        private void stategyFilterCbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            //切换状态标识为。原状态的相反状态。
            _isShowHaveStrategyOnly = !_isShowHaveStrategyOnly;

            // The flag was flipped above without reading the combo. This assumes two options, with
            // each index change meaning a switch to the other, and the list is rebuilt for the
            // focused tree node after the flip.
            List<ValsaTiaKeywordInfo> newDataSourceList = GetGridControlDataSource(accountTreeList.FocusedNode);

            strategyGridControl.DataSource = newDataSourceList;

            // The grid is refreshed after the new source is assigned.
            GridRefreshDataSource();
        }

        private void FetchRankInfoBtn_Click(object sender, EventArgs e)
        {
            FetchRankInfo();
        }

        /// <summary>
        /// Shows or hides optional grid columns by the sending checkbox's Tag and places each newly
        /// shown column relative to its neighbours.
        /// </summary>
        private void CustomColumnsChanged(object sender, EventArgs e)
        {
            if (sender is CheckEdit)
            {
                CheckEdit box = sender as CheckEdit;
                bool check = box.Checked;

                string tag = box.Tag.ToString();
                if (tag != null)
                    switch (tag)
                    {
                        case "plan":
                            colPlanName.Visible = check;
                            if (check) colPlanName.VisibleIndex = 0;
                            break;
                        case "unit":
                            colUnitName.Visible = check;
                            // Example: with the plan column visible at index 0, the unit column
                            // goes to index 1. With the plan column hidden, it goes to index 0.
                            if (check) colUnitName.VisibleIndex = colPlanName.Visible ? colPlanName.VisibleIndex + 1 : 0;
                            break;
                        case "ispause":
                            colIsPause.Visible = check;
                            if (check) colIsPause.VisibleIndex = colMatchMode.VisibleIndex + 1;
                            break;
                        case "status":
                            colStatus.Visible = check;
                            // Status follows the pause column when that column is visible, and
                            // otherwise follows the match-mode column.
                            if (check) colStatus.VisibleIndex = colIsPause.Visible ? colIsPause.VisibleIndex + 1 : colMatchMode.VisibleIndex + 1;
                            break;
                    }
            }
        }
        #endregion

        #region 策略相关
        private void DeleteStrategy(object sender, EventArgs e)
        {
            DeleteSelHandlesStrategy();
        }
        #endregion

        #region 方案组织操作
        /// <summary>
        /// 初始化方案下拉框。
        /// </summary>
        public void InitSchemeItems()
        {
            // User-specific scheme names are looked up by the current user id and written into the
            // shared SchemeInfo objects before the combo is filled.
            string curUserId = NorraTor.Common.UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
            Dictionary<string, Dictionary<int, string>> tmpUserSchemeConfig = SchemeUtil.GetInstance().GetUserSchemeConfiguration();

            Dictionary<int, string> tmpConfig = null;
            if (tmpUserSchemeConfig.TryGetValue(curUserId, out tmpConfig))
            {
                foreach (SchemeInfo tmpItem in SchemeUtil.GetInstance().SchemeList)
                {
                    if (tmpConfig.ContainsKey(tmpItem.SchemeId)) tmpItem.SchemeName = tmpConfig[tmpItem.SchemeId];
                }
            }

            schemeICBE.Properties.Items.Clear();
            foreach (SchemeInfo tmp in SchemeUtil.GetInstance().SchemeList)
            {
                // Each item shows the scheme name and carries the SchemeId as its value;
                // InitScheme later casts that value to int.
                schemeICBE.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(tmp.SchemeName, tmp.SchemeId, -1));
            }

            // The first item is selected before the handler is attached, so this initial selection
            // doesn't start a scheme-switch thread.
            schemeICBE.SelectedIndex = 0;
            schemeICBE.SelectedValueChanged += SchemeICB_SelectedValueChanged;
        }

        private void RenameSchemeLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            string curScheme = string.Empty;
            List<string> others = null;
            // Collects the current scheme's name and the names of all other schemes for the rename
            // dialog. The rename is applied only when the dialog returns OK.
            GetExistSchemeName(ref curScheme, ref others);

            FrmRenameScheme frmRename = new FrmRenameScheme(curScheme, others);

            if (frmRename.ShowDialog() == DialogResult.OK)
            {
                RenameSchemeName(frmRename.SchemeName);
            }
        }

        private void GetExistSchemeName(ref string curSchemeName, ref List<string> others)
        {
            // Splits SchemeList by the current scheme id. If no entry matches, curSchemeName keeps
            // its incoming value.
            others = new List<string>();

            foreach (SchemeInfo tmpItem in SchemeUtil.GetInstance().SchemeList)
            {
                if (tmpItem.SchemeId == scheme)
                {
                    curSchemeName = tmpItem.SchemeName;
                }
                else
                {
                    others.Add(tmpItem.SchemeName);
                }
            }
        }

        private void RenameSchemeName(string schemeName)
        {
            // Updates the combo item at the selected index and the matching SchemeInfo. This
            // relies on the selected item being the current scheme.
            schemeICBE.Properties.Items[schemeICBE.SelectedIndex].Description = schemeName;

            foreach (SchemeInfo tmp in SchemeUtil.GetInstance().SchemeList)
            {
                if (tmp.SchemeId == scheme)
                {
                    tmp.SchemeName = schemeName;
                    break;
                }
            }
        }

        /// <summary>
        /// 渲染方案控件。
        /// </summary>
        public void ModifySchemeControl()
        {
            // Copies the scheme id held by SchemeUtil into the field and the combo.
            scheme = SchemeUtil.GetInstance().Scheme;
            schemeICBE.EditValue = scheme;
        }

        private void SchemeICB_SelectedValueChanged(object sender, EventArgs e)
        {
            // The switch runs on a new thread, so the UI thread stays free to show the loading
            // indicator and to service the Invoke calls the switch makes.
            Thread swichingThread = new Thread(SwitchingScheme);
            swichingThread.Start();
        }

        /// <summary>
        /// Swaps every per-scheme piece of state in a fixed order. The old strategies are cleared
        /// from the plan dictionary, the new scheme is read, keywords are stamped with it,
        /// strategies and rank info are reloaded, and then the grid and the device-specific
        /// controls are redrawn.
        /// </summary>
        private void SwitchingScheme()
        {
            try
            {
                ShowLoading(true, "正在为您切换方案...");

                ClearCurAccountStrategyInPlanDic();
                // InitScheme sets the scheme field and SchemeUtil.Scheme before the steps after it
                // run. Its return value controls whether the rename link is visible.
                bool isModified = InitScheme();
                InitPlanDicAllKeywordInfoSchemeId();
                InitRenameLinkVisible(isModified);
                InitBiddingStrategy(_curAccName);
                // When the only-with-strategy filter is on, it is turned off and the full list is
                // rebound before rank info is loaded.
                RebindGridControlDataSourceIfNeed();
                InitLatestRankInfo(_curAccName);
                GridRefreshDataSource();
                SelectGridViewFirstLine();

                MethodInvoker mi = delegate
                {
                    CustomSetting.GetInstance().InitRemoteRegions(regionCbx);
                };
                this.Invoke(mi);

                DrawDevice();
            }
            catch (Exception ex)
            {
                // Any failure is written to the log instead of being rethrown from the worker
                // thread.
                string tmp = "执行SwitchingScheme时出现错误，错误原因为：" + ex;
                CLLog.Error(tmp);
            }
            finally
            {
                // The loading indicator is hidden even when a step has failed.
                ShowLoading(false, "");
            }
        }

        /// <summary>
        /// 加载Strategy控件
        /// </summary>
        private void DrawStrategyType(bool isPCDevice)
        {
            // Switches the strategy editor between its default layout and its mobile layout.
            if (isPCDevice)
            {
                strategyControl.SetDefaultType();
            }
            else
            {
                strategyControl.SetMobileType();
            }
        }

        /// <summary>
        /// Relabels the device-dependent columns and checkbox texts. Only the quality, current-bid
        /// and last-bid columns also change their bound field, for example Quality to Mobilequality
        /// for a mobile scheme.
        /// </summary>
        private void DrawStrategyGridCaption(bool isPCDevice)
        {
            //grid控件中的标识
            colQuality.Caption = isPCDevice ? "质量度-PC端" : "质量度-移动端";
            colQuality.FieldName = isPCDevice ? "Quality" : "Mobilequality";

            colLastBid.Caption = isPCDevice ? "原价-PC端" : "原价-移动端";
            colCurrentBid.Caption = isPCDevice ? "现价-PC端" : "现价-移动端";

            colCurrentBid.FieldName = isPCDevice ? "CurrentBidDouble" : "CurrentBid_Mobile";
            colLastBid.FieldName = isPCDevice ? "LastBidStr" : "LastBid_MobileStr";

            colLastRankInfo.Caption = isPCDevice ? "原排名-PC端" : "原排名-移动端";
            colCurrentRankInfo.Caption = isPCDevice ? "现排名-PC端" : "现排名-移动端";
            colBidStrategyInfo.Caption = isPCDevice ? "竞价目标-PC端" : "竞价目标-移动端";
            colMaxBid.Caption = isPCDevice ? "最高限价-PC端" : "最高限价-移动端";
            colBidResult.Caption = isPCDevice ? "竞价状态-PC端" : "竞价状态-移动端";

            //自定义列面板控件
            qualityCE.Text = isPCDevice ? "质量度-PC端" : "质量度-移动端";
            lastBidCE.Text = isPCDevice ? "原价-PC端" : "原价-移动端";
            curBidCE.Text = isPCDevice ? "现价-PC端" : "现价-移动端";
            lastRankCE.Text = isPCDevice ? "原排名-PC端" : "原排名-移动端";
            curRankCE.Text = isPCDevice ? "现排名-PC端" : "现排名-移动端";
            bidTargetCE.Text = isPCDevice ? "竞价目标-PC端" : "竞价目标-移动端";
            maxBidCE.Text = isPCDevice ? "最高限价-PC端" : "最高限价-移动端";
            bidResultCE.Text = isPCDevice ? "竞价状态-PC端" : "竞价状态-移动端";
        }

        private bool InitScheme()
        {
            // Reads the combo's value as the new scheme id and stores it both in this control and
            // in SchemeUtil.
            scheme = (int)schemeICBE.EditValue;
            SchemeUtil.GetInstance().Scheme = scheme;

            //Step 1 : 判断是否允许重命名方案。
            bool canBeRename = true;
            // Returns the matching scheme's CanModified flag, or true when no scheme in the list
            // has this id.
            foreach (SchemeInfo tmp in SchemeUtil.GetInstance().SchemeList)
            {
                if (tmp.SchemeId == scheme)
                {
                    canBeRename = tmp.CanModified;
                    break;
                }
            }
            return canBeRename;
        }

        private void InitRenameLinkVisible(bool canBeRenamed)
        {
            // Marshals to the UI thread only when it is called from a worker thread.
            MethodInvoker mi = delegate
            {
                renameSchemeLink.Visible = canBeRenamed;
            };

            if(this.InvokeRequired)
                this.Invoke(mi);
            else
                mi();
        }

        private void RebindGridControlDataSourceIfNeed()
        {
            // Nothing happens when the filter is off. When it is on, the flag is cleared before
            // the list is rebuilt, so the rebuilt list is not filtered.
            if (_isShowHaveStrategyOnly)
            {
                _isShowHaveStrategyOnly = false;

                List<ValsaTiaKeywordInfo> dataSourceList = GetGridControlDataSource(accountTreeList.FocusedNode);

                this.Invoke(new MethodInvoker(delegate
                {
                    strategyGridControl.DataSource = dataSourceList;
                }));
            }
        }

        private void SelectGridViewFirstLine()
        {
            // When called from a worker thread, it re-enters itself on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate {
                    SelectGridViewFirstLine();
                }));
            }
            else
            {
                // The handler is detached while the selection is cleared, so clearing doesn't push
                // a null list to the panels. SelectRow(0) then fires the handler once for the new
                // first row.
                strategyGridView.SelectionChanged -= StrategyGridView_SelectionChanged;
                strategyGridView.ClearSelection();
                strategyGridView.SelectionChanged += StrategyGridView_SelectionChanged;

                strategyGridView.SelectRow(0);
            }
        }
        #endregion

        #region 账户树焦点节点更改事件
        private void AccountTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // A null node is ignored. Each real focus change starts its own worker thread.
            if (e.Node == null) return;

            //刷新面包屑导航 + Grid + 账户信息
            Thread focusedNodeChanged = new Thread(FocusedNodeChanged);
            focusedNodeChanged.Start();
        }

        private void FocusedNodeChanged()
        {
            // The lock makes the worker threads run one at a time. Each reads FocusedNode only
            // once it holds the lock, so a queued thread handles whichever node is focused then,
            // which may not be the node that started it.
            lock (_focusedNodeLock)
            {
            //刷新面包屑导航
            TreeListNode changedFocusedNode = accountTreeList.FocusedNode;
            DrawBreadCrumbNavigationControl(changedFocusedNode);
            
            //nodeType有4种情况:account plan unit keyword
            NodeInfo selInfo = (NodeInfo)accountTreeList.GetDataRecordByNode(changedFocusedNode);
            // The price ratio is shown only for plan, unit and keyword nodes, not for account
            // nodes.
            string nodeType = GetNodeLevel(changedFocusedNode);

            double priceRatio = GetPriceRatio4CurNode(nodeType, selInfo);
            DrawPriceRatio(nodeType != "account", priceRatio);

            //刷新账户信息
            string accName = GetNodeAccName(changedFocusedNode);
            // Account-level data is reloaded only when the focused node belongs to a different
            // account from the one shown. Moving within one account rebinds only the grid.
            if (accName != _curAccName)
            {
                ShowLoading(true, "正在为您获取账户数据...");
                _curAccName = accName;
                DrawAccountInformationControl(_curAccName);
                InitPlanDic(_curAccName);
                InitStatusBarInfo();

                ExpandTreeNode(accName);
                // Forces a collection after the previous account's plan dictionary has been
                // replaced.
                GC.Collect();

                ShowLoading(false, "");
            }

            //刷新Grid数据
            List<ValsaTiaKeywordInfo> dataSourceList = GetGridControlDataSource(changedFocusedNode);
            // The grid list is built on this worker thread and only the binding runs on the UI
            // thread.
            this.Invoke(new MethodInvoker(delegate
            {
                strategyGridControl.DataSource = dataSourceList;
            }));

            if (dataSourceList == null || dataSourceList.Count == 0)
            {
                // With an empty grid, ModifyButtonsState(null) disables the bid, save and delete
                // controls and resets the bid button text, and the strategy editor is cleared.
                this.Invoke(new MethodInvoker(delegate
                {
                    ModifyButtonsState(null);
                    strategyControl.KeywordList = null;
                }));
            }
            }
        }
        #endregion
    }
}
