/*
 * Builds and reacts to the account, plan and unit tree and the keyword grid of the bidding page.
 * Tree depth 0, 1 and 2 stands for account, plan and unit. That level picks which keywords in the
 * shared _planDic the grid shows, and the _isShowHaveStrategyOnly flag filters them. The grid's
 * context menu copies, pastes and deletes bid strategies through _copiedStrategy, and fetches live
 * ranks that are then written back as latest-rank rows. The account tab loads balance and sync
 * status on a worker thread. The InitPlanDic chain must fill _planDic with plans before units can
 * attach to them.
 */
using NorraTor;
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.DataController;
using NorraTor.Common;
using NorraTor.RENTETIX;
using CymeLix.Controls;
using CymeLix.Entity;
using CymeLix.Dao;
using CymeLix.Utils.Common;
using CymeLix.view;
using CymeLix.view.Controls;
using CymeLix.view.Forms;
using NorraTor.DDL;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;

using System;
using System.Data;
using System.Drawing.Printing;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Web;
using SEAPICommons.common;

namespace CymeLix.Controls
{
    /// <summary>
    /// 竞价排位计划页面类
    /// </summary>
    public partial class BiddingRankSchemeControl : UserControl
    {
        /// <summary>
        /// Gives the price ratio used by the node's plan, or 1.0 when there is none. A plan node
        /// uses its own NodeId as the plan key, while a unit node uses its ParentId. Account nodes,
        /// unknown levels and plan ids missing from _planDic all keep the 1.0 default.
        /// </summary>
        private double GetPriceRatio4CurNode(string nodelv, NodeInfo nodeInfo)
        {
            double p = 1.0;
            if (nodelv == "account")
            {

            }
            else if (nodelv == "plan")
            {
                string planId = nodeInfo.NodeId.ToString();
                ValsaTiaPlanInfo curPlanInfo = null;
                if (_planDic != null && _planDic.TryGetValue(planId, out curPlanInfo))
                {
                    p = curPlanInfo.PriceRatio;
                }
            }
            else if (nodelv == "unit")
            {
                string planId = nodeInfo.ParentId.ToString();
                ValsaTiaPlanInfo curPlanInfo = null;
                if (_planDic != null && _planDic.TryGetValue(planId, out curPlanInfo))
                {
                    p = curPlanInfo.PriceRatio;
                }
            }
            return p;
        }

        /// <summary>
        /// Always goes through Invoke, so it can be called from worker threads once the control's
        /// handle exists. The ratio is multiplied by 100 and truncated to an int, so 1.25 shows
        /// 125% and 0.755 shows 75%.
        /// </summary>
        private void DrawPriceRatio(bool visible, double priceRatio)
        {
            Invoke(new MethodInvoker(() =>
            {
                priceRatioLbl.Visible = visible;
                priceRatioLbl.Text = "设备溢价：" + (int)(100 * priceRatio) + "%";
            }));
        }
        /// <summary>
        /// Write-only switch for the device label: true shows the PC caption, false the mobile one.
        /// Unlike DrawDevice it sets the label directly, without Invoke.
        /// </summary>
        public bool IsPCDevice
        {
            set
            {
                deviceLbl.Text = value ? "PC端：" : "移动端：";
            }
        }
        /// <summary>
        /// 设备
        /// </summary>
        private void DrawDevice()
        {
            // The device is read from the current scheme on the calling thread, and only the label
            // update is marshalled to the UI thread.
            bool isPCDevice = SchemeUtil.GetInstance().IsPcDevice(SchemeUtil.GetInstance().Scheme);
            Invoke(
                new MethodInvoker(
                    () =>
                    {
                        deviceLbl.Text = isPCDevice ? "PC端：" : "移动端：";
                    }));
        }
        #region 第三步：以下方法是因为改变某条件需要局部更改UI

        /// <summary>
        /// 绘制页内面包屑导航栏
        /// </summary>
        private void DrawBreadCrumbNavigationControl(TreeListNode node)
        {
            // Runs the breadcrumb redraw on the UI thread: through Invoke when called from a
            // worker thread, directly otherwise.
            MethodInvoker method = null;
            if (this.InvokeRequired)
            {
                if (method == null) method = new MethodInvoker(() =>
                    {
                        breadCrumbNavigationControl.DrawBreadCrumbNavigationControl(node);
                    });
                Invoke(method);
            }
            else
            {
                breadCrumbNavigationControl.DrawBreadCrumbNavigationControl(node);
            }
        }

        /// <summary>
        /// A breadcrumb link sends its TreeListNode as sender. Focusing that node in
        /// accountTreeList moves the tree selection to it. Senders of any other type are ignored.
        /// </summary>
        private void BreadCrumbNavigationControl_LinkClickedEvent(object sender)
        {
            TreeListNode node = sender as TreeListNode;
            if (node != null)
            {
                accountTreeList.FocusedNode = node;
            }
        }

        /// <summary>
        /// 展开节点
        /// </summary>
        /// <param name="expandNodeName">节点名称</param>
        private void ExpandTreeNode(string expandNodeName)
        {
            // When called off the UI thread, it re-enters itself through Invoke so the loop below
            // always runs on the UI thread.
            MethodInvoker method = null;
            if (this.InvokeRequired)
            {
                if (method == null) method = new MethodInvoker(() =>
                {
                    ExpandTreeNode(expandNodeName);
                });
                Invoke(method);
            }
            else
            {
                // Only top-level nodes are visited. Each one whose first-column text equals
                // expandNodeName is expanded and every other one is collapsed, so at most the
                // matching roots stay open.
                foreach (TreeListNode node in accountTreeList.Nodes)
                {
                    if (expandNodeName == node.GetDisplayText(0))
                        node.Expanded = true;
                    else
                        node.Expanded = false;
                }
            }
        }
        #endregion

        #region 第二步：渲染界面
        /// <summary>
        /// 根据节点不同获取不同的数据
        /// </summary>
        /// <param name="node">节点</param>
        /// <returns></returns>
        private List<ValsaTiaKeywordInfo> GetGridControlDataSource(TreeListNode node)
        {
            // Returns null when no plans are loaded, no node is given, the node has no data
            // record, or its level is deeper than unit, because then GetNodeLevel gives an empty
            // string that matches no branch.
            if (_planDic == null || node == null) return null;
            List<ValsaTiaKeywordInfo> tList = null;
            NodeInfo clickNodeInfoEntity = (NodeInfo)accountTreeList.GetDataRecordByNode(node);
            if (clickNodeInfoEntity != null)
            {
                if (GetNodeLevel(node) == "account")
                {
                    tList = GetGridControlDataSource4Acc();
                }
                else if (GetNodeLevel(node) == "plan")
                {
                    string planId = clickNodeInfoEntity.NodeId.ToString();
                    tList = GetGridControlDataSource4Plan(planId);
                }
                else if (GetNodeLevel(node) == "unit")
                {
                    // For a unit node, ParentId is the owning plan's id, which is needed to find
                    // the unit inside _planDic.
                    string planId = clickNodeInfoEntity.ParentId.ToString();
                    string unitId = clickNodeInfoEntity.NodeId.ToString();
                    tList = GetGridControlDataSource4Unit(planId, unitId);
                }
            }
            return tList;
        }

        /// <summary>
        /// Flattens every keyword of every unit of every plan into one list, in dictionary
        /// enumeration order. It returns null only when _planDic is null. Otherwise the list may be
        /// empty, for example when the strategy-only filter drops every keyword.
        /// </summary>
        private List<ValsaTiaKeywordInfo> GetGridControlDataSource4Acc()
        {
            List<ValsaTiaKeywordInfo> ktList = null;
            if (_planDic != null)
            {
                ktList = new List<ValsaTiaKeywordInfo>();
                foreach (string planId in _planDic.Keys)
                {
                    ValsaTiaPlanInfo srcPlan = _planDic[planId];
                    if (srcPlan.Units != null)
                    {
                        foreach (string unitId in srcPlan.Units.Keys)
                        {
                            ValsaTiaUnitInfo srcUnit = srcPlan.Units[unitId];
                            if (srcUnit.Keywords != null)
                            {
                                foreach (string keywordId in srcUnit.Keywords.Keys)
                                {
                                    ValsaTiaKeywordInfo srcKeyword = srcUnit.Keywords[keywordId];
                                    //如果勾选了只显示有出价策略的关键词
                                    if (srcKeyword.BidStrategy == null && _isShowHaveStrategyOnly)
                                        continue;
                                    ktList.Add(srcKeyword);
                                }
                            }
                        }
                    }
                }
            }
            return ktList;
        }

        /// <summary>
        /// Returns null when the plan id is unknown or the plan has no Units dictionary. A known
        /// plan whose keywords are all filtered out gives an empty list instead.
        /// </summary>
        private List<ValsaTiaKeywordInfo> GetGridControlDataSource4Plan(string planId)
        {
            List<ValsaTiaKeywordInfo> ktList = null;
            ValsaTiaPlanInfo srcPlan = null;
            if (_planDic != null && _planDic.TryGetValue(planId, out srcPlan) && srcPlan.Units != null)
            {
                ktList = new List<ValsaTiaKeywordInfo>();
                foreach (string unitId in srcPlan.Units.Keys)
                {
                    ValsaTiaUnitInfo srcUnit = srcPlan.Units[unitId];
                    if (srcUnit.Keywords != null)
                    {
                        foreach (string keywordId in srcUnit.Keywords.Keys)
                        {
                            ValsaTiaKeywordInfo srcKeyword = srcUnit.Keywords[keywordId];
                            //如果勾选了只显示有出价策略的关键词
                            if (srcKeyword.BidStrategy == null && _isShowHaveStrategyOnly)
                                continue;
                            ktList.Add(srcKeyword);
                        }
                    }
                }
            }
            return ktList;
        }

        /// <summary>
        /// Both lookups must succeed and the unit must have a Keywords dictionary, otherwise null
        /// is returned. The same strategy filter applies as at account and plan level.
        /// </summary>
        private List<ValsaTiaKeywordInfo> GetGridControlDataSource4Unit(string planId, string unitId)
        {
            List<ValsaTiaKeywordInfo> ktList = null;
            ValsaTiaPlanInfo srcPlan = null;
            ValsaTiaUnitInfo srcUnit = null;
            if (_planDic != null && _planDic.TryGetValue(planId, out srcPlan) && srcPlan.Units != null && srcPlan.Units.TryGetValue(unitId, out srcUnit) && srcUnit.Keywords != null)
            {
                ktList = new List<ValsaTiaKeywordInfo>();
                foreach (string keywordId in srcUnit.Keywords.Keys)
                {
                    ValsaTiaKeywordInfo srcKeyword = srcUnit.Keywords[keywordId];
                    //如果勾选了只显示有出价策略的关键词
                    if (srcKeyword.BidStrategy == null && _isShowHaveStrategyOnly)
                        continue;
                    ktList.Add(srcKeyword);
                }
            }
            return ktList;
        }

        /// <summary>
        /// Maps tree depth to the level names compared throughout this class: 0 is account, 1 is
        /// plan, 2 is unit. Any deeper node gives an empty string.
        /// </summary>
        private string GetNodeLevel(TreeListNode node)
        {
            string nodelv = string.Empty;
            if (node.Level == 0)
            {
                nodelv = "account";
            }
            else if (node.Level == 1)
            {
                nodelv = "plan";
            }
            else if (node.Level == 2)
            {
                nodelv = "unit";
            }
            return nodelv;
        }

        /// <summary>
        /// Walks up to the root node and returns its first-column text, so any plan or unit node
        /// gives its account's name. Nodes below unit level give an empty string.
        /// </summary>
        private string GetNodeAccName(TreeListNode node)
        {
            string accName = string.Empty;
            if (node.Level == 0)
            {
                accName = node.GetDisplayText(0);
            }
            else if (node.Level == 1)
            {
                accName = node.ParentNode.GetDisplayText(0);
            }
            else if (node.Level == 2)
            {
                accName = node.ParentNode.ParentNode.GetDisplayText(0);
            }
            return accName;
        }

        /// <summary>
        /// Changes the native window style through Get/SetWindowLong rather than through the
        /// managed Enabled property. Reading c.Handle creates the window handle if it does not
        /// exist yet.
        /// </summary>
        private void SetControlEnabled(Control c, bool enabled)
        {
            if (enabled)
            {
                // Enabling keeps every style bit except WS_DISABLED, by ANDing the current style
                // with its complement.
                SetWindowLong(c.Handle, GWL_STYLE, ~WS_DISABLED & GetWindowLong(c.Handle, GWL_STYLE));
            }
            else
            {
                // Disabling adds WS_DISABLED to the style value read back from the window.
                SetWindowLong(c.Handle, GWL_STYLE, WS_DISABLED + GetWindowLong(c.Handle, GWL_STYLE));
            }
        }


        #endregion

        #region 右键菜单

        //gridview中右键菜单
        private void StrategyGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            //刷新右键菜单按钮状态
            int refreshCount = (sender as GridView).SelectedRowsCount;
            // Paste needs at least one selected row and a strategy already copied. Copy, rank
            // snapshot and operation history need exactly one selected row. Delete, latest rank,
            // copy keyword and select all need at least one. bidNowMenuItem is not changed here.
            pasteStrategyMenuItem.Enabled = (refreshCount != 0 && _copiedStrategy != null);
            copyStrategyMenuItem.Enabled = refreshCount == 1;
            delStrategyMenuItem.Enabled = refreshCount != 0;
            latestRankMenuItem.Enabled = refreshCount != 0;
            rankSnapshotMenuItem.Enabled = refreshCount == 1;
            opHistoryMenuItem.Enabled = refreshCount == 1;
            copyKeywordMenuItem.Enabled = refreshCount != 0;
            selectAllMenuItem.Enabled = refreshCount != 0;
        }
        /// <summary>
        /// 菜单点击事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ContextMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Dispatches on the clicked item's Name, so renaming a menu item in the designer
            // breaks its action. Unknown names fall to default and do nothing.
            switch (e.ClickedItem.Name)
            {
                case "bidNowMenuItem":
                    BidNow();
                    break;
                case "opHistoryMenuItem":
                    OperateHistory();
                    break;
                case "rankSnapshotMenuItem"://快照
                    QuickView();
                    break;
                case "delStrategyMenuItem"://删出价策略
                    DeleteSelHandlesStrategy();
                    break;
                case "selectAllMenuItem"://全选
                    strategyGridView.SelectAll();
                    break;
                case "copyStrategyMenuItem":
                    CopyStrategy();
                    break;
                case "pasteStrategyMenuItem":
                    PasteStrategy();
                    break;
                case "latestRankMenuItem":
                    FetchRankInfo();
                    break;
                case "copyKeywordMenuItem":
                    // Copies the grid's selected rows as text through the grid's own clipboard
                    // support.
                    strategyGridView.CopyToClipboard();
                    break;
                default:
                    break;
            }
        }

        private void OperateHistory()
        {
            // Works on the focused row, not the whole selection, which matches the single-row rule
            // set when the menu opens. The history dialog is modal and filtered by the keyword's
            // name and scheme id.
            ValsaTiaKeywordInfo keyword = strategyGridView.GetFocusedRow() as ValsaTiaKeywordInfo;
            if (keyword != null)
            {

                FrmBidHist frb = new FrmBidHist();
                frb.SearchKeyword = keyword.Name;
                frb.ScheamID = keyword.ScheamId;
                frb.ShowDialog();
            }
        }

        private void QuickView()
        {
            // Opens the modal snapshot dialog for the focused keyword only. Nothing happens when
            // the focused row is not a keyword record.
            ValsaTiaKeywordInfo keyword = strategyGridView.GetFocusedRow() as ValsaTiaKeywordInfo;
            if (keyword != null)
            {
                FrmQuickView frq = new FrmQuickView();
                frq.Keyword = keyword;
                frq.ShowDialog();
            }
        }

        /// <summary>
        /// 删除选中行策略
        /// </summary>
        private void DeleteSelHandlesStrategy()
        {
            // With the strategy-only filter on, deleted rows no longer qualify for the grid and
            // must be removed from it. In show-all mode they stay visible with an empty strategy.
            if (_isShowHaveStrategyOnly)
            {
                DeleteSelHandlesStrategy4HaveStrategyOnly();
            }
            else
            {
                DeleteSelHandlesStrategy4All();
            }
        }
        /// <summary>
        /// 删除选中行策略 - 只显示有出价策略的关键词
        /// </summary>
        private void DeleteSelHandlesStrategy4HaveStrategyOnly()
        {
            // The selected keywords returned here are first persisted by SaveStrategy2DB, then
            // removed from the list the grid is bound to.
            List<ValsaTiaKeywordInfo> delKeywordList = GetGridControlSelKeywordListAndDelStrategy();

            SaveStrategy2DB(delKeywordList);

            var infoList = strategyGridControl.DataSource as List<ValsaTiaKeywordInfo>;
            // Setting DataSource to null and back to the shrunken list makes the grid rebind. When
            // no rows remain, the strategy editor is cleared so it no longer shows keywords that
            // are gone.
            strategyGridControl.DataSource = null;
            foreach (var item in delKeywordList)
            {
                infoList.Remove(item);
            }
            strategyGridControl.DataSource = infoList;
            if (infoList.Count == 0)
            {
                strategyControl.KeywordList = null;
            }
        }
        /// <summary>
        /// 删除选中行策略 - 显示全部
        /// </summary>
        private void DeleteSelHandlesStrategy4All()
        {
            // The rows stay in the grid, so it is refreshed in place. The strategy editor and info
            // panel then point at the same affected keywords before they are saved and the button
            // states are updated from them.
            List<ValsaTiaKeywordInfo> delKeywordList = GetGridControlSelKeywordListAndDelStrategy();
            GridRefreshDataSource();
            //设置出价策略对象
            strategyControl.KeywordList = delKeywordList;
            keywordInfoPanel.KeywordInfoList = delKeywordList;
            SaveStrategy2DB(delKeywordList);
            ModifyButtonsState(delKeywordList);
        }

        /// <summary>
        /// 复制
        /// </summary>
        private void CopyStrategy()
        {
            // Copies from the focused row and replaces any earlier copy. A keyword without a
            // strategy is still copied, so a later paste clears strategies on the targets.
            ValsaTiaKeywordInfo nkeyword = strategyGridView.GetFocusedRow() as ValsaTiaKeywordInfo;
            if (nkeyword != null)
            {
                _copiedStrategy = CopyStrategy(nkeyword);
            }
        }

        /// <summary>
        /// Returns a new keyword object that carries only a strategy. None of the source's ids or
        /// name are copied, so _copiedStrategy acts purely as a template.
        /// </summary>
        private ValsaTiaKeywordInfo CopyStrategy(ValsaTiaKeywordInfo keyword)
        {
            ValsaTiaKeywordInfo newKeyword = new ValsaTiaKeywordInfo();
            if (keyword.BidStrategy != null)
            {
                // The strategy is rebuilt by parsing its own XML, so the copy is a separate object
                // from the source's. BidStepSize and MaxBid are then set explicitly from the
                // source.
                newKeyword.BidStrategy = Convertor.GetInstance().GetStrategyByXML(keyword.BidStrategy.GetXml);
                newKeyword.BidStrategy.BidStepSize = keyword.BidStrategy.BidStepSize;
                newKeyword.BidStrategy.MaxBid = keyword.BidStrategy.MaxBid;
                // LocalPrice and LocalPriceRatio come from the source keyword's current bid and
                // price ratio. Device is 0 for a PC scheme and 1 for mobile.
                newKeyword.BidStrategy.LocalPrice = keyword.CurrentBid;
                newKeyword.BidStrategy.LocalPriceRatio = keyword.PriceRatio;
                newKeyword.BidStrategy.Device = SchemeUtil.GetInstance().IsPcDevice(scheme)?0:1;
            }
            else
            {
                newKeyword.BidStrategy = null;
            }
            return newKeyword;
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        private void PasteStrategy()
        {
            // Does nothing until a strategy has been copied. Each selected row gets its own
            // strategy object parsed from the template's XML, so pasted rows never share one
            // strategy instance.
            if (_copiedStrategy != null)
            {
                List<ValsaTiaKeywordInfo> pasteKeywordList = new List<ValsaTiaKeywordInfo>();
                int[] rowIndexArray = strategyGridView.GetSelectedRows();
                foreach (int rowIndex in rowIndexArray)
                {
                    ValsaTiaKeywordInfo selKeyword = (strategyGridView.GetRow(rowIndex) as ValsaTiaKeywordInfo);
                    if (_copiedStrategy.BidStrategy != null)
                    {
                        selKeyword.BidStrategy = CymeLix.Utils.Common.Convertor.GetInstance().GetStrategyByXML(_copiedStrategy.BidStrategy.GetXml);
                        selKeyword.BidStrategy.BidStepSize = _copiedStrategy.BidStrategy.BidStepSize;
                        selKeyword.BidStrategy.MaxBid = _copiedStrategy.BidStrategy.MaxBid;
                        // Step size and max bid come from the template, but LocalPrice and
                        // LocalPriceRatio come from the target row. For example, a strategy copied
                        // from a keyword bidding 2.0 and pasted onto one bidding 3.5 gets
                        // LocalPrice 3.5. Device is taken from the scheme at paste time.
                        selKeyword.BidStrategy.LocalPrice = selKeyword.CurrentBid;
                        selKeyword.BidStrategy.LocalPriceRatio = selKeyword.PriceRatio;
                        selKeyword.BidStrategy.Device = SchemeUtil.GetInstance().IsPcDevice(scheme) ? 0 : 1;
                    }
                    else
                    {
                        selKeyword.BidStrategy = null;
                    }
                    // The pasted rows' last bid history id and both rank texts are cleared, so
                    // values from their old strategy are no longer shown.
                    selKeyword.LastBidHistoryId = null;
                    selKeyword.LastRankInfo = string.Empty;
                    selKeyword.CurrentRankInfo = string.Empty;
                    pasteKeywordList.Add(selKeyword);
                }
                // The grid is refreshed and the strategy editor shown the pasted rows before the
                // changes are persisted.
                GridRefreshDataSource();
                strategyControl.KeywordList = pasteKeywordList;
                SaveStrategy2DB(pasteKeywordList);
            }
        }

        /// <summary>
        /// 排名快照
        /// </summary>
        private void FetchRankInfo()
        {
            // Stops early when IsContainsDomain returns false, and does nothing when no keywords
            // are selected.
            if (!IsContainsDomain()) return;
            List<ZallaBexInfo> list = GetCurAccountInfo2List();
            List<ValsaTiaKeywordInfo> tKeywordList = GetGridControlSelectKeywordList();
            if (tKeywordList != null && tKeywordList.Count > 0)
            {
                bool keepOnFetchRank = true;

                // If the current account has not been synced, the user is offered a sync.
                // Accepting runs the modal download and then rebuilds the UI on a worker thread,
                // and ranks are not fetched this time. Declining goes on to fetch ranks with the
                // data already loaded.
                Dictionary<string, string> notSyncAccNamesDic = CustomSetting.GetInstance().CheckAccNamesList(list);
                if (notSyncAccNamesDic != null && notSyncAccNamesDic.Count>0)
                {
                    FrmSychronousAccount frma = new FrmSychronousAccount(notSyncAccNamesDic);
                    if (frma.ShowDialog() == DialogResult.OK)
                    {
                        FrmDownloadAccountInfo fdai = new FrmDownloadAccountInfo();
                        fdai.AccInfoList = list;
                        fdai.ShowDialog();
                        keepOnFetchRank = false;
                        Thread thd = new Thread(InitUIAfterDownload);
                        thd.Start();
                    }
                }
                if (keepOnFetchRank)
                {
                    FetchRank(tKeywordList);
                }
            }
        }

        /// <summary>
        /// 配置数据-获得当前账户的账户信息
        /// </summary>
        /// <returns>配置数据接口中bid_agent表中的行的列表</returns>
        private List<ZallaBexInfo> GetCurAccountInfo2List()
        {
            // Matches account names case-insensitively, so "Abc" matches "abc". The list holds at
            // most one account and is empty when none matches.
            List<ZallaBexInfo> tListAccountList = new List<ZallaBexInfo>();
            foreach (ZallaBexInfo account in GlobalSetting.AccountList)
            {
                if (account.Accname.ToLower() == _curAccName.ToLower())
                {
                    tListAccountList.Add(account);
                    break;
                }
            }
            return tListAccountList;
        }
        /// <summary>
        /// 核心-排名实时查询
        /// </summary>
        /// <param name="keywordList"></param>
        private void FetchRank(List<ValsaTiaKeywordInfo> keywordList)
        {
            // The rank dialog is modal and works on the same keyword objects. After it closes, the
            // grid is refreshed and the bid results are stored before the latest ranks.
            FrmRankInfo frmRank = (new FrmRankInfo() { KeywordList = keywordList });
            frmRank.ShowDialog();
            GridRefreshDataSource();
            //保存更新到数据接口
            UpdateKeywordBidResultToDB(keywordList);
            SaveLatestRankInfo(keywordList);
        }
        /// <summary>
        /// 保存最新查询排名
        /// </summary>
        /// <param name="keywordList"></param>
        private void SaveLatestRankInfo(List<ValsaTiaKeywordInfo> keywordList)
        {
            // Merges the fetched ranks into the stored latest-rank rows for the current account
            // and device. Nothing is written when no plans are loaded or no keywords are given.
            if (_planDic == null || _planDic.Count == 0 || keywordList == null || keywordList.Count == 0) return;
            List<LatestRankInfo> tListInDB = GetLatestRankInfo(_curAccName);
            List<LatestRankInfo> updateList = new List<LatestRankInfo>();
            List<LatestRankInfo> insertList = new List<LatestRankInfo>();
            int schemeId = SchemeUtil.GetInstance().Scheme;
            // Device uses the same encoding as the strategy code: 0 for a PC scheme, 1 for mobile.
            int device = SchemeUtil.GetInstance().IsPcDevice(schemeId) ? 0 : 1;
            if (tListInDB != null && tListInDB.Count > 0)
            {
                foreach (ValsaTiaKeywordInfo newItem in keywordList)
                {
                    ValsaTiaKeywordInfo src = newItem;
                    bool b1 = false;
                    foreach (LatestRankInfo tltem in tListInDB)
                    {
                        LatestRankInfo dest = tltem;
                        // A stored row matches when plan, unit and keyword ids and device are all
                        // equal. For example, keyword p1/u1/k1 on PC updates the row p1/u1/k1/0
                        // with its current rank, while keyword k2 with no stored row is queued for
                        // insert.
                        if (src.PID == dest.PlanId && src.UID == dest.UnitId && src.ID == dest.KeywordId && device == dest.Device)
                        {
                            b1 = true;
                            dest.Rank = src.CurrentRankInfo;
                            updateList.Add(dest);
                        }
                    }
                    // b1 records whether any stored row matched, so each keyword is either updated
                    // or inserted, never both.
                    if (!b1)
                    {
                        LatestRankInfo d = new LatestRankInfo();
                        d.PlanId = src.PID;
                        d.UnitId = src.UID;
                        d.KeywordId = src.ID;
                        d.Rank = src.CurrentRankInfo;
                        d.Device = device;
                        insertList.Add(d);
                    }
                }
            }
            else
            {
                // GetLatestRankInfo returns null rather than an empty list when nothing is stored,
                // so this branch inserts every keyword.
                foreach (ValsaTiaKeywordInfo newItem in keywordList)
                {
                    ValsaTiaKeywordInfo src = newItem;
                    LatestRankInfo d = new LatestRankInfo();
                    d.PlanId = src.PID;
                    d.UnitId = src.UID;
                    d.KeywordId = src.ID;
                    d.Rank = src.CurrentRankInfo;
                    d.Device = device;
                    insertList.Add(d);
                }
            }
            // Updates are sent before inserts. Both calls are made even when their list is empty.
            FrmRankInfo_Dao rankDao = new FrmRankInfo_Dao();
            rankDao.UpdateLatestRankInfo(_curAccName, updateList);
            rankDao.InsertLatestRankInfo(_curAccName, insertList); 
        }

        /// <summary>
        /// Loads the stored latest ranks for one account on the current scheme's device. Columns
        /// src1, src2 and src3 hold the plan, unit and keyword ids, the same layout the plan and
        /// unit loaders read. An empty or null table gives null.
        /// </summary>
        private List<LatestRankInfo> GetLatestRankInfo(string accName)
        {
            List<LatestRankInfo> tListInDB = null;
            FrmRankInfo_Dao dao = new FrmRankInfo_Dao();
            int schemeId = SchemeUtil.GetInstance().Scheme;
            int device = SchemeUtil.GetInstance().IsPcDevice(schemeId) ? 0 : 1;

            DataTable dt = dao.GetLatestRankInfo(accName, device);
            if (dt != null && dt.Rows.Count != 0)
            {
                tListInDB = new List<LatestRankInfo>();
                foreach (DataRow dr in dt.Rows)
                {
                    LatestRankInfo info = new LatestRankInfo();
                    info.PlanId = dr["src1"].ToString();
                    info.UnitId = dr["src2"].ToString();
                    info.KeywordId = dr["src3"].ToString();
                    info.Rank = dr["rank"].ToString();
                    info.Device = Convert.ToInt32(dr["device"]);
                    tListInDB.Add(info);
                }
            }
            return tListInDB;
        }
        #endregion

        #region 账户信息
        /// <summary>
        /// Only switching to the media accounts tab triggers a load. It runs on a new thread
        /// because fetching the balance calls the remote API.
        /// </summary>
        private void XtraTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (e.Page == mediaAccountsTabPage)
            {
                Thread thd = new Thread(DrawAccountInformationControl);
                thd.Start();
            }
        }

        /// <summary>
        /// Runs on a worker thread and shows a loading message around the work. Unlike
        /// GetCurAccountInfo2List, the name match here is exact and case-sensitive, and only the
        /// first matching account is drawn.
        /// </summary>
        private void DrawAccountInformationControl()
        {
            ShowLoading(true, "正在为您获取媒体账户信息...");
            List<ZallaBexInfo> list = GlobalSetting.AccountList;
            if (list == null || list.Count == 0) return;
            foreach (ZallaBexInfo account in list)
            {
                if (account.Accname != _curAccName)
                {
                    continue;
                }
                DrawAccountInformationControl(account);
                break;
            }
            ShowLoading(false, "");
        }

        /// <summary>
        /// Same lookup for an explicitly given account name, without the loading message.
        /// </summary>
        private void DrawAccountInformationControl(string accName)
        {
            List<ZallaBexInfo> list = GlobalSetting.AccountList;
            if (list == null || list.Count == 0) return;
            foreach (ZallaBexInfo account in list)
            {
                if (account.Accname != accName)
                {
                    continue;
                }
                DrawAccountInformationControl(account);
                break;
            }
        }

        /// <summary>
        /// Collects balance text, last sync time and sync status, then passes them to
        /// accInfoControl. Any IsPaused value other than true is shown as enabled.
        /// </summary>
        private void DrawAccountInformationControl(ZallaBexInfo account)
        {
            string lastSyncTimeStr = null;//上一次上下线常规词数据同步时间
            string lastSyncStatus = null;//上一次上下线常规词数据同步状态

            //获得账户余额
            string balanceStr = GetAccountBalance(account);
            //获得账户的上一次同步时间
            GetAccountSyncInfo(account.Accid, ref lastSyncTimeStr, ref lastSyncStatus);

            accInfoControl.DrawAccountInformationControl(account.Accname, account.IsPaused == true ? "暂停" : "启用", lastSyncTimeStr, lastSyncStatus, balanceStr);
        }
        /// <summary>
        /// 获得账户的上一次同步时间
        /// </summary>
        /// <param name="accid">账户id</param>
        /// <param name="lastSyncTimeStr">上一次账户同步时间的字符串表示形式</param>
        /// <param name="lastSyncStatus">上一次账户同步状态</param>
        private void GetAccountSyncInfo(int accid, ref string lastSyncTimeStr, ref string lastSyncStatus)
        {
            // The dictionary is keyed by account id. Each value's Value holds the last sync time,
            // and its Name holds a numeric status code that GlobalSetting.GetAccountStatus turns
            // into display text.
            BiddingRankSchemeControl_Dao dao = new BiddingRankSchemeControl_Dao();
            //获得媒体账户最近一次更新时间信息
            Dictionary<int, NameValuePair> dict = dao.GetMediaAccountsInformation();
            // An account with no record gets an empty time and the not-synced status. Both ref
            // strings are overwritten on every path.
            if (dict == null || dict.Count == 0 || !dict.ContainsKey(accid))
            {
                lastSyncTimeStr = string.Empty;
                lastSyncStatus = "未同步";
            }
            else
            {
                lastSyncTimeStr = dict[accid].Value.ToString();
                lastSyncStatus = GlobalSetting.GetAccountStatus(int.Parse(dict[accid].Name.ToString()));
            }
        }

        /// <summary>
        /// 获得账户余额
        /// </summary>
        /// <returns></returns>
        private string GetAccountBalance(ZallaBexInfo account)
        {
            // Calls the remote account API with the account's own credentials. Any non-empty
            // strerr counts as failure.
            RENTETIX api = new RENTETIX();
            api.SetAuthHead(account);
            string strerr = string.Empty;
            SEAccountInfo aia = api.GetAccountInfo(ref strerr);
            if (!string.IsNullOrEmpty(strerr))
            {
                DataReader rder = new DataReader();
                // On failure, each default account's token is tried in turn until one call
                // succeeds. The token is written into the passed account object itself, so it
                // keeps the last token tried.
                List<ZallaBexInfo> tempDlist = rder.GetAGDefaultAccount(1, 1);
                if (tempDlist != null && tempDlist.Count != 0)
                {
                    foreach (ZallaBexInfo item in tempDlist)
                    {
                        account.Token = item.Token;
                        api.SetAuthHead(account);
                        strerr = string.Empty;
                        aia = api.GetAccountInfo(ref strerr);
                        if (string.IsNullOrEmpty(strerr))
                        {
                            break;
                        }
                    }
                }
            }
            string balanceIntStr = string.Empty;
            // Formats the balance with the "c2" currency pattern of the current culture. A null
            // result or a negative balance gives an empty string.
            if (aia != null && ((SEAccountInfoBaiduV2)aia).Balance >= 0)
            {
                balanceIntStr = ((SEAccountInfoBaiduV2)aia).Balance.ToString("c2");
            }
            return balanceIntStr;
        }
        #endregion

        #region 获取当前账户计划、单元信息到字典
        /// <summary>
        /// 获取当前账户计划、单元、关键词信息到字典
        /// </summary>
        /// <param name="accName">账户名</param>
        private void InitPlanDic(string accName)
        {
            // The order is required. Plans create _planDic, units attach to existing plans,
            // keywords attach to units, and the scheme ids, strategies and latest ranks are then
            // applied to the keywords already loaded. An empty account name leaves _planDic as it
            // was.
            if (!string.IsNullOrEmpty(accName))
            {
                InitPlanData(accName);
                InitUnitData(accName);
                InitKeywordData(accName);
                InitPlanDicAllKeywordInfoSchemeId();
                InitBiddingStrategy(accName);
                InitLatestRankInfo(accName);
            }
        }

        /// <summary>
        /// 获得当前账户的所有计划信息
        /// </summary>
        /// <param name="accName">账户名</param>
        private void InitPlanData(string accName)
        {
            // Errors are logged and not rethrown. Because _planDic is replaced first, a failure or
            // an empty result leaves it empty or partly filled rather than holding another
            // account's plans.
            try
            {
                //初始化方案字典
                _planDic = new Dictionary<string, ValsaTiaPlanInfo>();
                //获得当前账户的所有计划信息
                DataTable dt = AccTreeData.DBToPlanByAccount(accName);
                if (dt != null && dt.Rows.Count > 0)
                {
                    //遍历行
                    foreach (DataRow dr in dt.Rows)
                    {
                        //获得当前账户的一个计划id
                        string planId = dr["src1"].ToString();
                        //如果计划不存在
                        if (!_planDic.ContainsKey(planId))
                        {
                            //创建计划对象
                            ValsaTiaPlanInfo plan = new ValsaTiaPlanInfo();
                            plan.AccName = accName;
                            plan.ID = planId;
                            plan.Name = dr["des1"].ToString();
                            plan.Budget = dr["budget"].ToString();
                            plan.Pause = dr["pause"].ToString();
                            plan.NegativeWords = dr["negativeWords"].ToString();
                            plan.ExactNegativeWords = dr["exactNegativeWords"].ToString();
                            // Counts that cannot be parsed become 0, because int.TryParse sets its
                            // out value to 0 on failure. Device falls back to 0 the same way.
                            int tempNegativeWordsCount = 0;
                            int.TryParse(dr["negativeWordsCount"].ToString(), out tempNegativeWordsCount);
                            plan.NegativeWordsCount = tempNegativeWordsCount;
                            int tempExactNegativeWordsCount = 0;
                            int.TryParse(dr["exactNegativeWordsCount"].ToString(), out tempExactNegativeWordsCount);
                            plan.ExactNegativeWordsCount = tempExactNegativeWordsCount;
                            
                            int planDevice = 0;
                            int.TryParse(dr["device"].ToString(), out planDevice);
                            plan.Device = planDevice;

                            double planPriceRatio = 1.0f;
                            // double.TryParse sets the value to 0 on failure, so the default has
                            // to be restored here. For example, "1.2" gives 1.2, while an empty or
                            // non-numeric value gives 1.0 instead of 0.
                            if (!double.TryParse(dr["priceRatio"].ToString(), out planPriceRatio))
                                planPriceRatio = 1.0f;
                            plan.PriceRatio = planPriceRatio;
                            //将计划对象加入到字典中
                            _planDic.Add(planId, plan);
                        }
                    }
                    dt = null;
                }
            }
            catch (Exception e)
            {
                CLLog.Error("执行InitPlanData时出现错误，错误原因为：" + e);
            }
        }

        /// <summary>
        /// 获得当前方案的所有单元信息
        /// </summary>
        /// <param name="accName">账户名</param>
        private void InitUnitData(string accName)
        {
            // Depends on InitPlanData having run. With no plans loaded there is nothing for units
            // to attach to.
            if (_planDic == null || _planDic.Count == 0) return;
            try
            {
                //获得当前方案中的所有单元信息
                DataTable dt = AccTreeData.DBToUnitByAccount(accName);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        //获得当前单元所属的计划id
                        string planId = dr["src1"].ToString();
                        // 通过所属的计划id获得计划对象
                        ValsaTiaPlanInfo plan = null;
                        // Unit rows whose plan id is not in _planDic are skipped. Units is created
                        // only when a plan gets its first unit, so plans without units keep a null
                        // Units, which the grid builders check for.
                        if (_planDic.TryGetValue(planId, out plan))
                        {
                            //如果计划中单元节点字典为空
                            if (plan.Units == null)
                            {
                                plan.Units = new Dictionary<string, ValsaTiaUnitInfo>();
                            }
                            //获得单元id
                            string unitId = dr["src2"].ToString();
                            //如果单元id在单元节点字典中不存在
                            if (!plan.Units.ContainsKey(unitId))
                            {
                                //创建单元信息对象
                                ValsaTiaUnitInfo tempUnit = new ValsaTiaUnitInfo();
                                tempUnit.AccName = accName;
                                tempUnit.PID = planId;
                                tempUnit.ID = unitId;
                                tempUnit.Name = dr["des2"].ToString();
                                tempUnit.MaxPrice = dr["maxPrice"].ToString();
                                tempUnit.Pause = dr["pause"].ToString();
                                tempUnit.NegativeWords = dr["negativeWords"].ToString();
                                tempUnit.ExactNegativeWords = dr["exactNegativeWords"].ToString();
                                int tempNegativeWordsCount = 0;
                                int.TryParse(dr["negativeWordsCount"].ToString(), out tempNegativeWordsCount);
                                tempUnit.NegativeWordsCount = tempNegativeWordsCount;
                                int tempExactNegativeWordsCount = 0;
                                int.TryParse(dr["exactNegativeWordsCount"].ToString(), out tempExactNegativeWordsCount);
                                tempUnit.ExactNegativeWordsCount = tempExactNegativeWordsCount;
                                //将单元信息级加入到计划中单元节点字典中
                                plan.Units.Add(unitId, tempUnit);
                            }
                        }
                    }
                    dt = null;
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so a failure leaves only the units added
                // before it.
                CLLog.Error("执行InitUnitData时出现错误，错误原因为：" + e);
            }
        }
        #endregion
    }
}
