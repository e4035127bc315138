namespace CymeLix.Controls
{
    partial class BiddingRankSchemeControl
    {
        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BiddingRankSchemeControl));
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition2 = new DevExpress.XtraGrid.StyleFormatCondition();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition3 = new DevExpress.XtraGrid.StyleFormatCondition();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition4 = new DevExpress.XtraGrid.StyleFormatCondition();
            this.colBidResult = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.delStrategyBtn = new DevExpress.XtraEditors.SimpleButton();
            this.saveStrategyBtn = new DevExpress.XtraEditors.SimpleButton();
            this.bidNowBtn = new DevExpress.XtraEditors.SimpleButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.strategyControl = new CymeLix.view.Controls.StrategyControl();
            this.keywordInfoPanel = new CymeLix.Controls.KeywordInfoPanel();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.bidNowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.latestRankMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rankSnapshotMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.opHistoryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.copyStrategyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteStrategyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.delStrategyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.copyKeywordMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageCollection_BidStatus = new DevExpress.Utils.ImageCollection(this.components);
            this.accountTreeList = new DevExpress.XtraTreeList.TreeList();
            this.imageCollection_AccTreeNode = new DevExpress.Utils.ImageCollection(this.components);
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.popupControlContainer = new DevExpress.XtraBars.PopupControlContainer(this.components);
            this.bidResultCE = new DevExpress.XtraEditors.CheckEdit();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.statusBar = new DevExpress.XtraBars.Bar();
            this.statusStaticItem = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem_domain = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barToolbarsListItem1 = new DevExpress.XtraBars.BarToolbarsListItem();
            this.maxBidCE = new DevExpress.XtraEditors.CheckEdit();
            this.lastRankCE = new DevExpress.XtraEditors.CheckEdit();
            this.lastBidCE = new DevExpress.XtraEditors.CheckEdit();
            this.statusCE = new DevExpress.XtraEditors.CheckEdit();
            this.matchtypeCE = new DevExpress.XtraEditors.CheckEdit();
            this.unitCE = new DevExpress.XtraEditors.CheckEdit();
            this.bidTargetCE = new DevExpress.XtraEditors.CheckEdit();
            this.curRankCE = new DevExpress.XtraEditors.CheckEdit();
            this.curBidCE = new DevExpress.XtraEditors.CheckEdit();
            this.qualityCE = new DevExpress.XtraEditors.CheckEdit();
            this.ispauseCE = new DevExpress.XtraEditors.CheckEdit();
            this.keywordCE = new DevExpress.XtraEditors.CheckEdit();
            this.planCE = new DevExpress.XtraEditors.CheckEdit();
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.biddingSchemeTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.strategyGridControl = new DevExpress.XtraGrid.GridControl();
            this.strategyGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPlanName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUnitName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMatchMode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colIsPause = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colQuality = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastBid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCurrentBid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastRankInfo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCurrentRankInfo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBidStrategyInfo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMaxBid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.stategyFilterCbx = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.regionCbx = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.regionLbl = new System.Windows.Forms.Label();
            this.deviceLbl = new System.Windows.Forms.Label();
            this.priceRatioControl = new CymeLix.view.Controls.PriceRatioControl();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.clearAllStrategyBtn = new DevExpress.XtraEditors.SimpleButton();
            this.dropDownButton = new DevExpress.XtraEditors.DropDownButton();
            this.fetchRankInfoBtn = new DevExpress.XtraEditors.SimpleButton();
            this.imageCollection_Button = new DevExpress.Utils.ImageCollection(this.components);
            this.renameSchemeLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.schemeICBE = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.mediaAccountsTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.accInfoControl = new CymeLix.Controls.AccountInformationControl();
            this.loadingPnl = new DevExpress.XtraWaitForm.ProgressPanel();
            this.breadCrumbNavigationControl = new CymeLix.Controls.BreadCrumbNavigationControl();
            this.panel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection_BidStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection_AccTreeNode)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer)).BeginInit();
            this.popupControlContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bidResultCE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxBidCE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastRankCE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastBidCE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matchtypeCE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitCE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bidTargetCE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.curRankCE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.curBidCE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qualityCE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ispauseCE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.keywordCE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.planCE.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.biddingSchemeTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.strategyGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.strategyGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stategyFilterCbx.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.regionCbx.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection_Button)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.renameSchemeLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.schemeICBE.Properties)).BeginInit();
            this.mediaAccountsTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // colBidResult
            // 
            this.colBidResult.AppearanceCell.BackColor = System.Drawing.Color.White;
            ((DevExpress.Utils.AppearanceObject)(this.colBidResult.AppearanceCell)).BackColor2 = System.Drawing.Color.White;
            this.colBidResult.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colBidResult.AppearanceCell.Options.UseFont = true;
            this.colBidResult.AppearanceCell.Options.UseTextOptions = true;
            this.colBidResult.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colBidResult.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.colBidResult.AppearanceHeader)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.colBidResult.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colBidResult.AppearanceHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.colBidResult.AppearanceHeader.Options.UseBackColor = true;
            this.colBidResult.AppearanceHeader.Options.UseFont = true;
            this.colBidResult.AppearanceHeader.Options.UseForeColor = true;
            this.colBidResult.AppearanceHeader.Options.UseTextOptions = true;
            this.colBidResult.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colBidResult.Caption = "竞价状态-PC端";
            this.colBidResult.FieldName = "BidStatus";
            this.colBidResult.MinWidth = 10;
            this.colBidResult.Name = "colBidResult";
            this.colBidResult.OptionsColumn.AllowEdit = false;
            this.colBidResult.OptionsColumn.AllowFocus = false;
            this.colBidResult.OptionsColumn.AllowShowHide = false;
            this.colBidResult.OptionsColumn.FixedWidth = true;
            this.colBidResult.Visible = true;
            this.colBidResult.VisibleIndex = 11;
            this.colBidResult.Width = 120;
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.panel.Controls.Add(this.panel2);
            this.panel.Controls.Add(this.keywordInfoPanel);
            this.panel.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.panel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.panel.Location = new System.Drawing.Point(0, 282);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(1006, 153);
            this.panel.TabIndex = 24;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.delStrategyBtn);
            this.panel2.Controls.Add(this.saveStrategyBtn);
            this.panel2.Controls.Add(this.bidNowBtn);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.strategyControl);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(333, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(673, 153);
            this.panel2.TabIndex = 20;
            // 
            // delStrategyBtn
            // 
            this.delStrategyBtn.AllowFocus = false;
            this.delStrategyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.delStrategyBtn.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.delStrategyBtn.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.delStrategyBtn.Appearance.Options.UseBackColor = true;
            this.delStrategyBtn.Appearance.Options.UseFont = true;
            this.delStrategyBtn.Appearance.Options.UseTextOptions = true;
            this.delStrategyBtn.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.delStrategyBtn.Enabled = false;
            this.delStrategyBtn.Image = ((System.Drawing.Image)(resources.GetObject("delStrategyBtn.Image")));
            this.delStrategyBtn.Location = new System.Drawing.Point(361, 5);
            this.delStrategyBtn.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.delStrategyBtn.LookAndFeel.UseDefaultLookAndFeel = false;
            this.delStrategyBtn.Name = "delStrategyBtn";
            this.delStrategyBtn.Size = new System.Drawing.Size(66, 26);
            this.delStrategyBtn.TabIndex = 25;
            this.delStrategyBtn.Text = "删除";
            this.delStrategyBtn.Click += new System.EventHandler(this.DeleteStrategy);
            // 
            // saveStrategyBtn
            // 
            this.saveStrategyBtn.AllowFocus = false;
            this.saveStrategyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveStrategyBtn.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.saveStrategyBtn.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.saveStrategyBtn.Appearance.Options.UseBackColor = true;
            this.saveStrategyBtn.Appearance.Options.UseFont = true;
            this.saveStrategyBtn.Appearance.Options.UseTextOptions = true;
            this.saveStrategyBtn.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.saveStrategyBtn.Enabled = false;
            this.saveStrategyBtn.Image = ((System.Drawing.Image)(resources.GetObject("saveStrategyBtn.Image")));
            this.saveStrategyBtn.Location = new System.Drawing.Point(438, 5);
            this.saveStrategyBtn.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.saveStrategyBtn.LookAndFeel.UseDefaultLookAndFeel = false;
            this.saveStrategyBtn.Name = "saveStrategyBtn";
            this.saveStrategyBtn.Size = new System.Drawing.Size(66, 26);
            this.saveStrategyBtn.TabIndex = 23;
            this.saveStrategyBtn.Text = "保存";
            this.saveStrategyBtn.Click += new System.EventHandler(this.SaveStrategy);
            // 
            // bidNowBtn
            // 
            this.bidNowBtn.AllowFocus = false;
            this.bidNowBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bidNowBtn.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.bidNowBtn.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.bidNowBtn.Appearance.Options.UseBackColor = true;
            this.bidNowBtn.Appearance.Options.UseFont = true;
            this.bidNowBtn.Appearance.Options.UseTextOptions = true;
            this.bidNowBtn.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.bidNowBtn.Enabled = false;
            this.bidNowBtn.Image = ((System.Drawing.Image)(resources.GetObject("bidNowBtn.Image")));
            this.bidNowBtn.Location = new System.Drawing.Point(505, 5);
            this.bidNowBtn.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.bidNowBtn.LookAndFeel.UseDefaultLookAndFeel = false;
            this.bidNowBtn.Name = "bidNowBtn";
            this.bidNowBtn.Size = new System.Drawing.Size(89, 26);
            this.bidNowBtn.TabIndex = 24;
            this.bidNowBtn.Text = "立即竞价";
            this.bidNowBtn.Click += new System.EventHandler(this.SaveAndBidNow);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(21, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(79, 20);
            this.label4.TabIndex = 22;
            this.label4.Text = "竞价目标：";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.BackColor = System.Drawing.Color.Gray;
            this.label3.Location = new System.Drawing.Point(22, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(648, 1);
            this.label3.TabIndex = 20;
            // 
            // strategyControl
            // 
            this.strategyControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.strategyControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.strategyControl.IsUsedInMain = true;
            this.strategyControl.LabelBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.strategyControl.Location = new System.Drawing.Point(0, 38);
            this.strategyControl.Name = "strategyControl";
            this.strategyControl.Size = new System.Drawing.Size(673, 115);
            this.strategyControl.TabIndex = 19;
            this.strategyControl.ValueChangedEvent += new CymeLix.view.Controls.ValueChanged(this.StrategyControl_ValueChangedEvent);
            // 
            // keywordInfoPanel
            // 
            this.keywordInfoPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.keywordInfoPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.keywordInfoPanel.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.keywordInfoPanel.KeywordInfoList = null;
            this.keywordInfoPanel.Location = new System.Drawing.Point(0, 0);
            this.keywordInfoPanel.Margin = new System.Windows.Forms.Padding(0);
            this.keywordInfoPanel.Name = "keywordInfoPanel";
            this.keywordInfoPanel.Size = new System.Drawing.Size(333, 153);
            this.keywordInfoPanel.TabIndex = 15;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.BackColor = System.Drawing.Color.White;
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bidNowMenuItem,
            this.toolStripSeparator1,
            this.latestRankMenuItem,
            this.rankSnapshotMenuItem,
            this.opHistoryMenuItem,
            this.toolStripSeparator2,
            this.copyStrategyMenuItem,
            this.pasteStrategyMenuItem,
            this.delStrategyMenuItem,
            this.toolStripSeparator3,
            this.copyKeywordMenuItem,
            this.toolStripSeparator4,
            this.selectAllMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(149, 226);
            this.contextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ContextMenuStrip_ItemClicked);
            // 
            // bidNowMenuItem
            // 
            this.bidNowMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("bidNowMenuItem.Image")));
            this.bidNowMenuItem.Name = "bidNowMenuItem";
            this.bidNowMenuItem.Size = new System.Drawing.Size(148, 22);
            this.bidNowMenuItem.Text = "立即竞价";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(145, 6);
            // 
            // latestRankMenuItem
            // 
            this.latestRankMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("latestRankMenuItem.Image")));
            this.latestRankMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.latestRankMenuItem.Name = "latestRankMenuItem";
            this.latestRankMenuItem.Size = new System.Drawing.Size(148, 22);
            this.latestRankMenuItem.Text = "查看最新排名";
            // 
            // rankSnapshotMenuItem
            // 
            this.rankSnapshotMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("rankSnapshotMenuItem.Image")));
            this.rankSnapshotMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.rankSnapshotMenuItem.Name = "rankSnapshotMenuItem";
            this.rankSnapshotMenuItem.Size = new System.Drawing.Size(148, 22);
            this.rankSnapshotMenuItem.Text = "查看排名快照";
            // 
            // opHistoryMenuItem
            // 
            this.opHistoryMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("opHistoryMenuItem.Image")));
            this.opHistoryMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.opHistoryMenuItem.Name = "opHistoryMenuItem";
            this.opHistoryMenuItem.Size = new System.Drawing.Size(148, 22);
            this.opHistoryMenuItem.Text = "查看操作历史";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(145, 6);
            // 
            // copyStrategyMenuItem
            // 
            this.copyStrategyMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyStrategyMenuItem.Image")));
            this.copyStrategyMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.copyStrategyMenuItem.Name = "copyStrategyMenuItem";
            this.copyStrategyMenuItem.Size = new System.Drawing.Size(148, 22);
            this.copyStrategyMenuItem.Text = "复制策略";
            // 
            // pasteStrategyMenuItem
            // 
            this.pasteStrategyMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteStrategyMenuItem.Image")));
            this.pasteStrategyMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.pasteStrategyMenuItem.Name = "pasteStrategyMenuItem";
            this.pasteStrategyMenuItem.Size = new System.Drawing.Size(148, 22);
            this.pasteStrategyMenuItem.Text = "粘贴策略";
            // 
            // delStrategyMenuItem
            // 
            this.delStrategyMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("delStrategyMenuItem.Image")));
            this.delStrategyMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.delStrategyMenuItem.Name = "delStrategyMenuItem";
            this.delStrategyMenuItem.Size = new System.Drawing.Size(148, 22);
            this.delStrategyMenuItem.Text = "删除策略";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(145, 6);
            // 
            // copyKeywordMenuItem
            // 
            this.copyKeywordMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyKeywordMenuItem.Image")));
            this.copyKeywordMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.copyKeywordMenuItem.Name = "copyKeywordMenuItem";
            this.copyKeywordMenuItem.Size = new System.Drawing.Size(148, 22);
            this.copyKeywordMenuItem.Text = "复制关键词";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(145, 6);
            // 
            // selectAllMenuItem
            // 
            this.selectAllMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("selectAllMenuItem.Image")));
            this.selectAllMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.selectAllMenuItem.Name = "selectAllMenuItem";
            this.selectAllMenuItem.Size = new System.Drawing.Size(148, 22);
            this.selectAllMenuItem.Text = "全选";
            // 
            // imageCollection_BidStatus
            // 
            this.imageCollection_BidStatus.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection_BidStatus.ImageStream")));
            this.imageCollection_BidStatus.Images.SetKeyName(0, "对号.png");
            this.imageCollection_BidStatus.Images.SetKeyName(1, "叹号.png");
            // 
            // accountTreeList
            // 
            this.accountTreeList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.accountTreeList.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
            this.accountTreeList.Appearance.FocusedRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(3)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.accountTreeList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.accountTreeList.Appearance.FocusedRow.Options.UseForeColor = true;
            this.accountTreeList.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
            this.accountTreeList.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.accountTreeList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.accountTreeList.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.accountTreeList.Appearance.Row.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.accountTreeList.Appearance.Row.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.accountTreeList.Appearance.Row.Options.UseFont = true;
            this.accountTreeList.Appearance.Row.Options.UseForeColor = true;
            this.accountTreeList.KeyFieldName = "NodeId";
            this.accountTreeList.Location = new System.Drawing.Point(2, 1);
            this.accountTreeList.LookAndFeel.SkinName = "Office 2010 Silver";
            this.accountTreeList.Margin = new System.Windows.Forms.Padding(0);
            this.accountTreeList.Name = "accountTreeList";
            this.accountTreeList.OptionsBehavior.Editable = false;
            this.accountTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.accountTreeList.OptionsView.ShowColumns = false;
            this.accountTreeList.OptionsView.ShowHorzLines = false;
            this.accountTreeList.OptionsView.ShowIndicator = false;
            this.accountTreeList.OptionsView.ShowVertLines = false;
            this.accountTreeList.ParentFieldName = "ParentId";
            this.accountTreeList.SelectImageList = this.imageCollection_AccTreeNode;
            this.accountTreeList.Size = new System.Drawing.Size(280, 468);
            this.accountTreeList.TabIndex = 30;
            // 
            // imageCollection_AccTreeNode
            // 
            this.imageCollection_AccTreeNode.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection_AccTreeNode.ImageStream")));
            this.imageCollection_AccTreeNode.Images.SetKeyName(0, "账户（启用）.png.png");
            this.imageCollection_AccTreeNode.Images.SetKeyName(1, "账户（暂停）.png.png");
            this.imageCollection_AccTreeNode.Images.SetKeyName(2, "计划（启用）.png");
            this.imageCollection_AccTreeNode.Images.SetKeyName(3, "计划（暂停）.png");
            this.imageCollection_AccTreeNode.Images.SetKeyName(4, "单元（启用）.png");
            this.imageCollection_AccTreeNode.Images.SetKeyName(5, "单元（暂停）.png");
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.splitContainer.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.splitContainer.Location = new System.Drawing.Point(0, 26);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.popupControlContainer);
            this.splitContainer.Panel1.Controls.Add(this.accountTreeList);
            this.splitContainer.Panel1MinSize = 200;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.xtraTabControl);
            this.splitContainer.Size = new System.Drawing.Size(1300, 470);
            this.splitContainer.SplitterDistance = 282;
            this.splitContainer.SplitterWidth = 2;
            this.splitContainer.TabIndex = 131;
            // 
            // popupControlContainer
            // 
            this.popupControlContainer.Appearance.BackColor = System.Drawing.Color.White;
            this.popupControlContainer.Appearance.Options.UseBackColor = true;
            this.popupControlContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainer.Controls.Add(this.bidResultCE);
            this.popupControlContainer.Controls.Add(this.maxBidCE);
            this.popupControlContainer.Controls.Add(this.lastRankCE);
            this.popupControlContainer.Controls.Add(this.lastBidCE);
            this.popupControlContainer.Controls.Add(this.statusCE);
            this.popupControlContainer.Controls.Add(this.matchtypeCE);
            this.popupControlContainer.Controls.Add(this.unitCE);
            this.popupControlContainer.Controls.Add(this.bidTargetCE);
            this.popupControlContainer.Controls.Add(this.curRankCE);
            this.popupControlContainer.Controls.Add(this.curBidCE);
            this.popupControlContainer.Controls.Add(this.qualityCE);
            this.popupControlContainer.Controls.Add(this.ispauseCE);
            this.popupControlContainer.Controls.Add(this.keywordCE);
            this.popupControlContainer.Controls.Add(this.planCE);
            this.popupControlContainer.Location = new System.Drawing.Point(3, 63);
            this.popupControlContainer.Manager = this.barManager;
            this.popupControlContainer.Name = "popupControlContainer";
            this.popupControlContainer.Size = new System.Drawing.Size(242, 227);
            this.popupControlContainer.TabIndex = 4;
            this.popupControlContainer.Visible = false;
            // 
            // bidResultCE
            // 
            this.bidResultCE.EditValue = true;
            this.bidResultCE.Enabled = false;
            this.bidResultCE.Location = new System.Drawing.Point(109, 144);
            this.bidResultCE.MenuManager = this.barManager;
            this.bidResultCE.Name = "bidResultCE";
            this.bidResultCE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.bidResultCE.Properties.Appearance.Options.UseFont = true;
            this.bidResultCE.Properties.AutoWidth = true;
            this.bidResultCE.Properties.Caption = "竞价状态-PC端";
            this.bidResultCE.Size = new System.Drawing.Size(117, 25);
            this.bidResultCE.TabIndex = 15;
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.statusBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.statusStaticItem,
            this.barButtonItem1,
            this.barToolbarsListItem1,
            this.barStaticItem_domain});
            this.barManager.MaxItemId = 4;
            this.barManager.StatusBar = this.statusBar;
            // 
            // statusBar
            // 
            this.statusBar.BarName = "Status bar";
            this.statusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.statusBar.DockCol = 0;
            this.statusBar.DockRow = 0;
            this.statusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.statusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.statusStaticItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem_domain)});
            this.statusBar.OptionsBar.AllowQuickCustomization = false;
            this.statusBar.OptionsBar.DrawDragBorder = false;
            this.statusBar.OptionsBar.UseWholeRow = true;
            this.statusBar.Text = "Status bar";
            // 
            // statusStaticItem
            // 
            this.statusStaticItem.Id = 0;
            this.statusStaticItem.Name = "statusStaticItem";
            this.statusStaticItem.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem_domain
            // 
            this.barStaticItem_domain.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barStaticItem_domain.Id = 3;
            this.barStaticItem_domain.Name = "barStaticItem_domain";
            this.barStaticItem_domain.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1300, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 495);
            this.barDockControlBottom.Size = new System.Drawing.Size(1300, 27);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 495);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1300, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 495);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "barButtonItem1";
            this.barButtonItem1.Id = 1;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barToolbarsListItem1
            // 
            this.barToolbarsListItem1.Id = 2;
            this.barToolbarsListItem1.Name = "barToolbarsListItem1";
            // 
            // maxBidCE
            // 
            this.maxBidCE.EditValue = true;
            this.maxBidCE.Enabled = false;
            this.maxBidCE.Location = new System.Drawing.Point(109, 116);
            this.maxBidCE.MenuManager = this.barManager;
            this.maxBidCE.Name = "maxBidCE";
            this.maxBidCE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.maxBidCE.Properties.Appearance.Options.UseFont = true;
            this.maxBidCE.Properties.AutoWidth = true;
            this.maxBidCE.Properties.Caption = "最高限价-PC端";
            this.maxBidCE.Size = new System.Drawing.Size(117, 25);
            this.maxBidCE.TabIndex = 13;
            this.maxBidCE.Tag = "maxbid";
            this.maxBidCE.CheckedChanged += new System.EventHandler(this.CustomColumnsChanged);
            // 
            // lastRankCE
            // 
            this.lastRankCE.EditValue = true;
            this.lastRankCE.Enabled = false;
            this.lastRankCE.Location = new System.Drawing.Point(109, 32);
            this.lastRankCE.MenuManager = this.barManager;
            this.lastRankCE.Name = "lastRankCE";
            this.lastRankCE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lastRankCE.Properties.Appearance.Options.UseFont = true;
            this.lastRankCE.Properties.AutoWidth = true;
            this.lastRankCE.Properties.Caption = "原排名-PC端";
            this.lastRankCE.Size = new System.Drawing.Size(103, 25);
            this.lastRankCE.TabIndex = 11;
            // 
            // lastBidCE
            // 
            this.lastBidCE.EditValue = true;
            this.lastBidCE.Enabled = false;
            this.lastBidCE.Location = new System.Drawing.Point(5, 200);
            this.lastBidCE.MenuManager = this.barManager;
            this.lastBidCE.Name = "lastBidCE";
            this.lastBidCE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lastBidCE.Properties.Appearance.Options.UseFont = true;
            this.lastBidCE.Properties.AutoWidth = true;
            this.lastBidCE.Properties.Caption = "原价-PC端";
            this.lastBidCE.Size = new System.Drawing.Size(89, 25);
            this.lastBidCE.TabIndex = 10;
            // 
            // statusCE
            // 
            this.statusCE.EditValue = true;
            this.statusCE.Location = new System.Drawing.Point(5, 144);
            this.statusCE.MenuManager = this.barManager;
            this.statusCE.Name = "statusCE";
            this.statusCE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.statusCE.Properties.Appearance.Options.UseFont = true;
            this.statusCE.Properties.AutoWidth = true;
            this.statusCE.Properties.Caption = "状态";
            this.statusCE.Size = new System.Drawing.Size(51, 25);
            this.statusCE.TabIndex = 9;
            this.statusCE.Tag = "status";
            this.statusCE.CheckedChanged += new System.EventHandler(this.CustomColumnsChanged);
            // 
            // matchtypeCE
            // 
            this.matchtypeCE.EditValue = true;
            this.matchtypeCE.Enabled = false;
            this.matchtypeCE.Location = new System.Drawing.Point(5, 88);
            this.matchtypeCE.MenuManager = this.barManager;
            this.matchtypeCE.Name = "matchtypeCE";
            this.matchtypeCE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.matchtypeCE.Properties.Appearance.Options.UseFont = true;
            this.matchtypeCE.Properties.AutoWidth = true;
            this.matchtypeCE.Properties.Caption = "匹配方式";
            this.matchtypeCE.Size = new System.Drawing.Size(79, 25);
            this.matchtypeCE.TabIndex = 8;
            // 
            // unitCE
            // 
            this.unitCE.Location = new System.Drawing.Point(5, 32);
            this.unitCE.MenuManager = this.barManager;
            this.unitCE.Name = "unitCE";
            this.unitCE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.unitCE.Properties.Appearance.Options.UseFont = true;
            this.unitCE.Properties.AutoWidth = true;
            this.unitCE.Properties.Caption = "单元";
            this.unitCE.Size = new System.Drawing.Size(51, 25);
            this.unitCE.TabIndex = 7;
            this.unitCE.Tag = "unit";
            this.unitCE.CheckedChanged += new System.EventHandler(this.CustomColumnsChanged);
            // 
            // bidTargetCE
            // 
            this.bidTargetCE.EditValue = true;
            this.bidTargetCE.Enabled = false;
            this.bidTargetCE.Location = new System.Drawing.Point(109, 88);
            this.bidTargetCE.MenuManager = this.barManager;
            this.bidTargetCE.Name = "bidTargetCE";
            this.bidTargetCE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.bidTargetCE.Properties.Appearance.Options.UseFont = true;
            this.bidTargetCE.Properties.AutoWidth = true;
            this.bidTargetCE.Properties.Caption = "竞价目标-PC端";
            this.bidTargetCE.Size = new System.Drawing.Size(117, 25);
            this.bidTargetCE.TabIndex = 6;
            // 
            // curRankCE
            // 
            this.curRankCE.EditValue = true;
            this.curRankCE.Enabled = false;
            this.curRankCE.Location = new System.Drawing.Point(109, 60);
            this.curRankCE.MenuManager = this.barManager;
            this.curRankCE.Name = "curRankCE";
            this.curRankCE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.curRankCE.Properties.Appearance.Options.UseFont = true;
            this.curRankCE.Properties.AutoWidth = true;
            this.curRankCE.Properties.Caption = "现排名-PC端";
            this.curRankCE.Size = new System.Drawing.Size(103, 25);
            this.curRankCE.TabIndex = 5;
            // 
            // curBidCE
            // 
            this.curBidCE.EditValue = true;
            this.curBidCE.Enabled = false;
            this.curBidCE.Location = new System.Drawing.Point(109, 4);
            this.curBidCE.MenuManager = this.barManager;
            this.curBidCE.Name = "curBidCE";
            this.curBidCE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.curBidCE.Properties.Appearance.Options.UseFont = true;
            this.curBidCE.Properties.AutoWidth = true;
            this.curBidCE.Properties.Caption = "现价-PC端";
            this.curBidCE.Size = new System.Drawing.Size(89, 25);
            this.curBidCE.TabIndex = 4;
            // 
            // qualityCE
            // 
            this.qualityCE.EditValue = true;
            this.qualityCE.Enabled = false;
            this.qualityCE.Location = new System.Drawing.Point(5, 172);
            this.qualityCE.MenuManager = this.barManager;
            this.qualityCE.Name = "qualityCE";
            this.qualityCE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.qualityCE.Properties.Appearance.Options.UseFont = true;
            this.qualityCE.Properties.AutoWidth = true;
            this.qualityCE.Properties.Caption = "质量度-PC端";
            this.qualityCE.Size = new System.Drawing.Size(103, 25);
            this.qualityCE.TabIndex = 3;
            // 
            // ispauseCE
            // 
            this.ispauseCE.EditValue = true;
            this.ispauseCE.Location = new System.Drawing.Point(5, 116);
            this.ispauseCE.MenuManager = this.barManager;
            this.ispauseCE.Name = "ispauseCE";
            this.ispauseCE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.ispauseCE.Properties.Appearance.Options.UseFont = true;
            this.ispauseCE.Properties.AutoWidth = true;
            this.ispauseCE.Properties.Caption = "启用/暂停";
            this.ispauseCE.Size = new System.Drawing.Size(85, 25);
            this.ispauseCE.TabIndex = 2;
            this.ispauseCE.Tag = "ispause";
            this.ispauseCE.CheckedChanged += new System.EventHandler(this.CustomColumnsChanged);
            // 
            // keywordCE
            // 
            this.keywordCE.EditValue = true;
            this.keywordCE.Enabled = false;
            this.keywordCE.Location = new System.Drawing.Point(5, 60);
            this.keywordCE.MenuManager = this.barManager;
            this.keywordCE.Name = "keywordCE";
            this.keywordCE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.keywordCE.Properties.Appearance.Options.UseFont = true;
            this.keywordCE.Properties.AutoWidth = true;
            this.keywordCE.Properties.Caption = "关键词";
            this.keywordCE.Size = new System.Drawing.Size(65, 25);
            this.keywordCE.TabIndex = 1;
            // 
            // planCE
            // 
            this.planCE.Location = new System.Drawing.Point(5, 4);
            this.planCE.MenuManager = this.barManager;
            this.planCE.Name = "planCE";
            this.planCE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.planCE.Properties.Appearance.Options.UseFont = true;
            this.planCE.Properties.AutoWidth = true;
            this.planCE.Properties.Caption = "计划";
            this.planCE.Size = new System.Drawing.Size(51, 25);
            this.planCE.TabIndex = 0;
            this.planCE.Tag = "plan";
            this.planCE.CheckedChanged += new System.EventHandler(this.CustomColumnsChanged);
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.xtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.PaintStyleName = "WindowsXP";
            this.xtraTabControl.SelectedTabPage = this.biddingSchemeTabPage;
            this.xtraTabControl.Size = new System.Drawing.Size(1016, 470);
            this.xtraTabControl.TabIndex = 27;
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.biddingSchemeTabPage,
            this.mediaAccountsTabPage});
            this.xtraTabControl.TabPageWidth = 80;
            this.xtraTabControl.TabStop = false;
            this.xtraTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.XtraTabControl_SelectedPageChanged);
            // 
            // biddingSchemeTabPage
            // 
            this.biddingSchemeTabPage.Appearance.Header.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.biddingSchemeTabPage.Appearance.Header.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.biddingSchemeTabPage.Appearance.Header.Options.UseFont = true;
            this.biddingSchemeTabPage.Appearance.Header.Options.UseForeColor = true;
            this.biddingSchemeTabPage.Appearance.Header.Options.UseTextOptions = true;
            this.biddingSchemeTabPage.Appearance.Header.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.biddingSchemeTabPage.Controls.Add(this.strategyGridControl);
            this.biddingSchemeTabPage.Controls.Add(this.panelControl2);
            this.biddingSchemeTabPage.Controls.Add(this.panel);
            this.biddingSchemeTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.biddingSchemeTabPage.Name = "biddingSchemeTabPage";
            this.biddingSchemeTabPage.Size = new System.Drawing.Size(1008, 435);
            this.biddingSchemeTabPage.Text = "竞价";
            // 
            // strategyGridControl
            // 
            this.strategyGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.strategyGridControl.ContextMenuStrip = this.contextMenuStrip;
            this.strategyGridControl.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.strategyGridControl.Location = new System.Drawing.Point(0, 30);
            this.strategyGridControl.MainView = this.strategyGridView;
            this.strategyGridControl.Margin = new System.Windows.Forms.Padding(0);
            this.strategyGridControl.Name = "strategyGridControl";
            this.strategyGridControl.Size = new System.Drawing.Size(1006, 252);
            this.strategyGridControl.TabIndex = 25;
            this.strategyGridControl.Tag = "";
            this.strategyGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.strategyGridView});
            // 
            // strategyGridView
            // 
            this.strategyGridView.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            ((DevExpress.Utils.AppearanceObject)(this.strategyGridView.Appearance.EvenRow)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
            this.strategyGridView.Appearance.EvenRow.Options.UseBackColor = true;
            this.strategyGridView.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
            this.strategyGridView.Appearance.FocusedCell.Options.UseBackColor = true;
            this.strategyGridView.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
            this.strategyGridView.Appearance.FocusedRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
            this.strategyGridView.Appearance.FocusedRow.Options.UseBackColor = true;
            this.strategyGridView.Appearance.FocusedRow.Options.UseBorderColor = true;
            this.strategyGridView.Appearance.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.strategyGridView.Appearance.HeaderPanel)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.strategyGridView.Appearance.HeaderPanel.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.strategyGridView.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.strategyGridView.Appearance.HeaderPanel.Options.UseFont = true;
            this.strategyGridView.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.strategyGridView.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.strategyGridView.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
            this.strategyGridView.Appearance.HideSelectionRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
            this.strategyGridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.strategyGridView.Appearance.HideSelectionRow.Options.UseBorderColor = true;
            this.strategyGridView.Appearance.HorzLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(228)))), ((int)(((byte)(228)))));
            this.strategyGridView.Appearance.HorzLine.Options.UseBackColor = true;
            this.strategyGridView.Appearance.Row.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.strategyGridView.Appearance.Row.Options.UseFont = true;
            this.strategyGridView.Appearance.Row.Options.UseTextOptions = true;
            this.strategyGridView.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.strategyGridView.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
            this.strategyGridView.Appearance.SelectedRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
            this.strategyGridView.Appearance.SelectedRow.Options.UseBackColor = true;
            this.strategyGridView.Appearance.SelectedRow.Options.UseBorderColor = true;
            this.strategyGridView.Appearance.VertLine.BackColor = System.Drawing.Color.Transparent;
            this.strategyGridView.Appearance.VertLine.Options.UseBackColor = true;
            this.strategyGridView.Appearance.ViewCaption.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.strategyGridView.Appearance.ViewCaption)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.strategyGridView.Appearance.ViewCaption.Options.UseBackColor = true;
            this.strategyGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPlanName,
            this.colUnitName,
            this.colName,
            this.colMatchMode,
            this.colIsPause,
            this.colStatus,
            this.colQuality,
            this.colLastBid,
            this.colCurrentBid,
            this.colLastRankInfo,
            this.colCurrentRankInfo,
            this.colBidStrategyInfo,
            this.colMaxBid,
            this.colBidResult});
            styleFormatCondition1.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(152)))), ((int)(((byte)(117)))));
            styleFormatCondition1.Appearance.ForeColor = System.Drawing.Color.White;
            styleFormatCondition1.Appearance.Options.UseBackColor = true;
            styleFormatCondition1.Appearance.Options.UseForeColor = true;
            styleFormatCondition1.Column = this.colBidResult;
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            styleFormatCondition1.Expression = "[BidStatus] == \'已达目标\'";
            styleFormatCondition2.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(161)))), ((int)(((byte)(161)))), ((int)(((byte)(161)))));
            styleFormatCondition2.Appearance.ForeColor = System.Drawing.Color.White;
            styleFormatCondition2.Appearance.Options.UseBackColor = true;
            styleFormatCondition2.Appearance.Options.UseForeColor = true;
            styleFormatCondition2.Column = this.colBidResult;
            styleFormatCondition2.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            styleFormatCondition2.Expression = "[BidStatus] == \'无广告位，建议调整竞价目标后再执行。\'";
            styleFormatCondition3.Appearance.ForeColor = System.Drawing.Color.Blue;
            styleFormatCondition3.Appearance.Options.UseForeColor = true;
            styleFormatCondition3.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            styleFormatCondition3.Expression = "BidStatus == \'待竞价\'";
            styleFormatCondition4.Appearance.ForeColor = System.Drawing.Color.Gray;
            styleFormatCondition4.Appearance.Options.UseForeColor = true;
            styleFormatCondition4.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            styleFormatCondition4.Expression = "BidStatus == \'该关键词不支持竞价\'";
            this.strategyGridView.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1,
            styleFormatCondition2,
            styleFormatCondition3,
            styleFormatCondition4});
            this.strategyGridView.GridControl = this.strategyGridControl;
            this.strategyGridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.strategyGridView.Name = "strategyGridView";
            this.strategyGridView.OptionsDetail.EnableMasterViewMode = false;
            this.strategyGridView.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.AlwaysEnabled;
            this.strategyGridView.OptionsFilter.AllowFilterEditor = false;
            this.strategyGridView.OptionsFilter.FilterEditorUseMenuForOperandsAndOperators = false;
            this.strategyGridView.OptionsSelection.MultiSelect = true;
            this.strategyGridView.OptionsView.ColumnAutoWidth = false;
            this.strategyGridView.OptionsView.EnableAppearanceEvenRow = true;
            this.strategyGridView.OptionsView.RowAutoHeight = true;
            this.strategyGridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this.strategyGridView.OptionsView.ShowGroupPanel = false;
            this.strategyGridView.OptionsView.ShowIndicator = false;
            this.strategyGridView.Tag = "";
            this.strategyGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.StrategyGridView_SelectionChanged);
            this.strategyGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.StrategyGridView_PopupMenuShowing);
            // 
            // colPlanName
            // 
            this.colPlanName.AppearanceCell.BackColor = System.Drawing.Color.White;
            ((DevExpress.Utils.AppearanceObject)(this.colPlanName.AppearanceCell)).BackColor2 = System.Drawing.Color.White;
            this.colPlanName.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colPlanName.AppearanceCell.Options.UseFont = true;
            this.colPlanName.AppearanceCell.Options.UseTextOptions = true;
            this.colPlanName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colPlanName.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.colPlanName.AppearanceHeader)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.colPlanName.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colPlanName.AppearanceHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.colPlanName.AppearanceHeader.Options.UseBackColor = true;
            this.colPlanName.AppearanceHeader.Options.UseFont = true;
            this.colPlanName.AppearanceHeader.Options.UseForeColor = true;
            this.colPlanName.AppearanceHeader.Options.UseTextOptions = true;
            this.colPlanName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colPlanName.Caption = "计划";
            this.colPlanName.FieldName = "PlanName";
            this.colPlanName.MinWidth = 10;
            this.colPlanName.Name = "colPlanName";
            this.colPlanName.OptionsColumn.AllowEdit = false;
            this.colPlanName.OptionsColumn.AllowFocus = false;
            this.colPlanName.OptionsColumn.AllowShowHide = false;
            this.colPlanName.OptionsColumn.FixedWidth = true;
            this.colPlanName.Width = 80;
            // 
            // colUnitName
            // 
            this.colUnitName.AppearanceCell.BackColor = System.Drawing.Color.White;
            ((DevExpress.Utils.AppearanceObject)(this.colUnitName.AppearanceCell)).BackColor2 = System.Drawing.Color.White;
            this.colUnitName.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colUnitName.AppearanceCell.Options.UseFont = true;
            this.colUnitName.AppearanceCell.Options.UseTextOptions = true;
            this.colUnitName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colUnitName.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.colUnitName.AppearanceHeader)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.colUnitName.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colUnitName.AppearanceHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.colUnitName.AppearanceHeader.Options.UseBackColor = true;
            this.colUnitName.AppearanceHeader.Options.UseFont = true;
            this.colUnitName.AppearanceHeader.Options.UseForeColor = true;
            this.colUnitName.AppearanceHeader.Options.UseTextOptions = true;
            this.colUnitName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colUnitName.Caption = "单元";
            this.colUnitName.FieldName = "UnitName";
            this.colUnitName.MinWidth = 10;
            this.colUnitName.Name = "colUnitName";
            this.colUnitName.OptionsColumn.AllowEdit = false;
            this.colUnitName.OptionsColumn.AllowFocus = false;
            this.colUnitName.OptionsColumn.AllowShowHide = false;
            this.colUnitName.OptionsColumn.FixedWidth = true;
            this.colUnitName.Width = 80;
            // 
            // colName
            // 
            this.colName.AppearanceCell.BackColor = System.Drawing.Color.White;
            ((DevExpress.Utils.AppearanceObject)(this.colName.AppearanceCell)).BackColor2 = System.Drawing.Color.White;
            this.colName.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colName.AppearanceCell.Options.UseFont = true;
            this.colName.AppearanceCell.Options.UseTextOptions = true;
            this.colName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colName.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.colName.AppearanceHeader)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.colName.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colName.AppearanceHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.colName.AppearanceHeader.Options.UseBackColor = true;
            this.colName.AppearanceHeader.Options.UseFont = true;
            this.colName.AppearanceHeader.Options.UseForeColor = true;
            this.colName.AppearanceHeader.Options.UseTextOptions = true;
            this.colName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colName.Caption = "关键词";
            this.colName.FieldName = "Name";
            this.colName.MinWidth = 10;
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowFocus = false;
            this.colName.OptionsColumn.AllowShowHide = false;
            this.colName.OptionsColumn.FixedWidth = true;
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 140;
            // 
            // colMatchMode
            // 
            this.colMatchMode.AppearanceCell.BackColor = System.Drawing.Color.White;
            ((DevExpress.Utils.AppearanceObject)(this.colMatchMode.AppearanceCell)).BackColor2 = System.Drawing.Color.White;
            this.colMatchMode.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colMatchMode.AppearanceCell.Options.UseFont = true;
            this.colMatchMode.AppearanceCell.Options.UseTextOptions = true;
            this.colMatchMode.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colMatchMode.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.colMatchMode.AppearanceHeader)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.colMatchMode.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colMatchMode.AppearanceHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.colMatchMode.AppearanceHeader.Options.UseBackColor = true;
            this.colMatchMode.AppearanceHeader.Options.UseFont = true;
            this.colMatchMode.AppearanceHeader.Options.UseForeColor = true;
            this.colMatchMode.AppearanceHeader.Options.UseTextOptions = true;
            this.colMatchMode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colMatchMode.Caption = "匹配方式";
            this.colMatchMode.FieldName = "MatchMode";
            this.colMatchMode.MinWidth = 10;
            this.colMatchMode.Name = "colMatchMode";
            this.colMatchMode.OptionsColumn.AllowEdit = false;
            this.colMatchMode.OptionsColumn.AllowFocus = false;
            this.colMatchMode.OptionsColumn.AllowShowHide = false;
            this.colMatchMode.OptionsColumn.FixedWidth = true;
            this.colMatchMode.Visible = true;
            this.colMatchMode.VisibleIndex = 1;
            this.colMatchMode.Width = 70;
            // 
            // colIsPause
            // 
            this.colIsPause.AppearanceCell.BackColor = System.Drawing.Color.White;
            ((DevExpress.Utils.AppearanceObject)(this.colIsPause.AppearanceCell)).BackColor2 = System.Drawing.Color.White;
            this.colIsPause.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colIsPause.AppearanceCell.Options.UseFont = true;
            this.colIsPause.AppearanceCell.Options.UseTextOptions = true;
            this.colIsPause.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colIsPause.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.colIsPause.AppearanceHeader)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.colIsPause.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colIsPause.AppearanceHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.colIsPause.AppearanceHeader.Options.UseBackColor = true;
            this.colIsPause.AppearanceHeader.Options.UseFont = true;
            this.colIsPause.AppearanceHeader.Options.UseForeColor = true;
            this.colIsPause.AppearanceHeader.Options.UseTextOptions = true;
            this.colIsPause.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colIsPause.Caption = "启用/暂停";
            this.colIsPause.FieldName = "IsPause";
            this.colIsPause.MinWidth = 10;
            this.colIsPause.Name = "colIsPause";
            this.colIsPause.OptionsColumn.AllowEdit = false;
            this.colIsPause.OptionsColumn.AllowFocus = false;
            this.colIsPause.OptionsColumn.AllowShowHide = false;
            this.colIsPause.OptionsColumn.FixedWidth = true;
            this.colIsPause.Visible = true;
            this.colIsPause.VisibleIndex = 2;
            this.colIsPause.Width = 70;
            // 
            // colStatus
            // 
            this.colStatus.AppearanceCell.BackColor = System.Drawing.Color.White;
            ((DevExpress.Utils.AppearanceObject)(this.colStatus.AppearanceCell)).BackColor2 = System.Drawing.Color.White;
            this.colStatus.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colStatus.AppearanceCell.Options.UseFont = true;
            this.colStatus.AppearanceCell.Options.UseTextOptions = true;
            this.colStatus.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colStatus.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.colStatus.AppearanceHeader)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.colStatus.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colStatus.AppearanceHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.colStatus.AppearanceHeader.Options.UseBackColor = true;
            this.colStatus.AppearanceHeader.Options.UseFont = true;
            this.colStatus.AppearanceHeader.Options.UseForeColor = true;
            this.colStatus.AppearanceHeader.Options.UseTextOptions = true;
            this.colStatus.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colStatus.Caption = "状态";
            this.colStatus.FieldName = "Status";
            this.colStatus.MinWidth = 10;
            this.colStatus.Name = "colStatus";
            this.colStatus.OptionsColumn.AllowEdit = false;
            this.colStatus.OptionsColumn.AllowFocus = false;
            this.colStatus.OptionsColumn.AllowShowHide = false;
            this.colStatus.OptionsColumn.FixedWidth = true;
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 3;
            this.colStatus.Width = 70;
            // 
            // colQuality
            // 
            this.colQuality.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colQuality.AppearanceCell.Options.UseFont = true;
            this.colQuality.AppearanceCell.Options.UseTextOptions = true;
            this.colQuality.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colQuality.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.colQuality.AppearanceHeader)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.colQuality.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colQuality.AppearanceHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.colQuality.AppearanceHeader.Options.UseBackColor = true;
            this.colQuality.AppearanceHeader.Options.UseFont = true;
            this.colQuality.AppearanceHeader.Options.UseForeColor = true;
            this.colQuality.AppearanceHeader.Options.UseTextOptions = true;
            this.colQuality.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colQuality.Caption = "质量度-PC端";
            this.colQuality.FieldName = "Quality";
            this.colQuality.MinWidth = 10;
            this.colQuality.Name = "colQuality";
            this.colQuality.OptionsColumn.AllowEdit = false;
            this.colQuality.OptionsColumn.AllowFocus = false;
            this.colQuality.OptionsColumn.AllowShowHide = false;
            this.colQuality.OptionsColumn.FixedWidth = true;
            this.colQuality.Visible = true;
            this.colQuality.VisibleIndex = 4;
            this.colQuality.Width = 90;
            // 
            // colLastBid
            // 
            this.colLastBid.AppearanceCell.BackColor = System.Drawing.Color.White;
            ((DevExpress.Utils.AppearanceObject)(this.colLastBid.AppearanceCell)).BackColor2 = System.Drawing.Color.White;
            this.colLastBid.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colLastBid.AppearanceCell.Options.UseFont = true;
            this.colLastBid.AppearanceCell.Options.UseTextOptions = true;
            this.colLastBid.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colLastBid.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.colLastBid.AppearanceHeader)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.colLastBid.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colLastBid.AppearanceHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.colLastBid.AppearanceHeader.Options.UseBackColor = true;
            this.colLastBid.AppearanceHeader.Options.UseFont = true;
            this.colLastBid.AppearanceHeader.Options.UseForeColor = true;
            this.colLastBid.AppearanceHeader.Options.UseTextOptions = true;
            this.colLastBid.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colLastBid.Caption = "原价-PC端";
            this.colLastBid.DisplayFormat.FormatString = "c2";
            this.colLastBid.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colLastBid.FieldName = "LastBidStr";
            this.colLastBid.MinWidth = 10;
            this.colLastBid.Name = "colLastBid";
            this.colLastBid.OptionsColumn.AllowEdit = false;
            this.colLastBid.OptionsColumn.AllowFocus = false;
            this.colLastBid.OptionsColumn.AllowShowHide = false;
            this.colLastBid.OptionsColumn.FixedWidth = true;
            this.colLastBid.Visible = true;
            this.colLastBid.VisibleIndex = 5;
            this.colLastBid.Width = 80;
            // 
            // colCurrentBid
            // 
            this.colCurrentBid.AppearanceCell.BackColor = System.Drawing.Color.White;
            ((DevExpress.Utils.AppearanceObject)(this.colCurrentBid.AppearanceCell)).BackColor2 = System.Drawing.Color.White;
            this.colCurrentBid.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colCurrentBid.AppearanceCell.Options.UseFont = true;
            this.colCurrentBid.AppearanceCell.Options.UseTextOptions = true;
            this.colCurrentBid.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colCurrentBid.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.colCurrentBid.AppearanceHeader)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.colCurrentBid.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colCurrentBid.AppearanceHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.colCurrentBid.AppearanceHeader.Options.UseBackColor = true;
            this.colCurrentBid.AppearanceHeader.Options.UseFont = true;
            this.colCurrentBid.AppearanceHeader.Options.UseForeColor = true;
            this.colCurrentBid.AppearanceHeader.Options.UseTextOptions = true;
            this.colCurrentBid.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colCurrentBid.Caption = "现价-PC端";
            this.colCurrentBid.DisplayFormat.FormatString = "c2";
            this.colCurrentBid.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colCurrentBid.FieldName = "CurrentBidDouble";
            this.colCurrentBid.MinWidth = 10;
            this.colCurrentBid.Name = "colCurrentBid";
            this.colCurrentBid.OptionsColumn.AllowEdit = false;
            this.colCurrentBid.OptionsColumn.AllowFocus = false;
            this.colCurrentBid.OptionsColumn.AllowShowHide = false;
            this.colCurrentBid.OptionsColumn.FixedWidth = true;
            this.colCurrentBid.Visible = true;
            this.colCurrentBid.VisibleIndex = 6;
            this.colCurrentBid.Width = 80;
            // 
            // colLastRankInfo
            // 
            this.colLastRankInfo.AppearanceCell.BackColor = System.Drawing.Color.White;
            ((DevExpress.Utils.AppearanceObject)(this.colLastRankInfo.AppearanceCell)).BackColor2 = System.Drawing.Color.White;
            this.colLastRankInfo.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colLastRankInfo.AppearanceCell.Options.UseFont = true;
            this.colLastRankInfo.AppearanceCell.Options.UseTextOptions = true;
            this.colLastRankInfo.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colLastRankInfo.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.colLastRankInfo.AppearanceHeader)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.colLastRankInfo.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colLastRankInfo.AppearanceHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.colLastRankInfo.AppearanceHeader.Options.UseBackColor = true;
            this.colLastRankInfo.AppearanceHeader.Options.UseFont = true;
            this.colLastRankInfo.AppearanceHeader.Options.UseForeColor = true;
            this.colLastRankInfo.AppearanceHeader.Options.UseTextOptions = true;
            this.colLastRankInfo.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colLastRankInfo.Caption = "原排名-PC端";
            this.colLastRankInfo.FieldName = "LastRankInfo";
            this.colLastRankInfo.MinWidth = 10;
            this.colLastRankInfo.Name = "colLastRankInfo";
            this.colLastRankInfo.OptionsColumn.AllowEdit = false;
            this.colLastRankInfo.OptionsColumn.AllowFocus = false;
            this.colLastRankInfo.OptionsColumn.AllowShowHide = false;
            this.colLastRankInfo.OptionsColumn.FixedWidth = true;
            this.colLastRankInfo.Visible = true;
            this.colLastRankInfo.VisibleIndex = 7;
            this.colLastRankInfo.Width = 110;
            // 
            // colCurrentRankInfo
            // 
            this.colCurrentRankInfo.AppearanceCell.BackColor = System.Drawing.Color.White;
            ((DevExpress.Utils.AppearanceObject)(this.colCurrentRankInfo.AppearanceCell)).BackColor2 = System.Drawing.Color.White;
            this.colCurrentRankInfo.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colCurrentRankInfo.AppearanceCell.Options.UseFont = true;
            this.colCurrentRankInfo.AppearanceCell.Options.UseTextOptions = true;
            this.colCurrentRankInfo.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colCurrentRankInfo.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.colCurrentRankInfo.AppearanceHeader)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.colCurrentRankInfo.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colCurrentRankInfo.AppearanceHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.colCurrentRankInfo.AppearanceHeader.Options.UseBackColor = true;
            this.colCurrentRankInfo.AppearanceHeader.Options.UseFont = true;
            this.colCurrentRankInfo.AppearanceHeader.Options.UseForeColor = true;
            this.colCurrentRankInfo.AppearanceHeader.Options.UseTextOptions = true;
            this.colCurrentRankInfo.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colCurrentRankInfo.Caption = "现排名-PC端";
            this.colCurrentRankInfo.FieldName = "CurrentRankInfo";
            this.colCurrentRankInfo.MinWidth = 10;
            this.colCurrentRankInfo.Name = "colCurrentRankInfo";
            this.colCurrentRankInfo.OptionsColumn.AllowEdit = false;
            this.colCurrentRankInfo.OptionsColumn.AllowFocus = false;
            this.colCurrentRankInfo.OptionsColumn.AllowShowHide = false;
            this.colCurrentRankInfo.OptionsColumn.FixedWidth = true;
            this.colCurrentRankInfo.Visible = true;
            this.colCurrentRankInfo.VisibleIndex = 8;
            this.colCurrentRankInfo.Width = 110;
            // 
            // colBidStrategyInfo
            // 
            this.colBidStrategyInfo.AppearanceCell.BackColor = System.Drawing.Color.White;
            ((DevExpress.Utils.AppearanceObject)(this.colBidStrategyInfo.AppearanceCell)).BackColor2 = System.Drawing.Color.White;
            this.colBidStrategyInfo.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colBidStrategyInfo.AppearanceCell.Options.UseFont = true;
            this.colBidStrategyInfo.AppearanceCell.Options.UseTextOptions = true;
            this.colBidStrategyInfo.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colBidStrategyInfo.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.colBidStrategyInfo.AppearanceHeader)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.colBidStrategyInfo.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colBidStrategyInfo.AppearanceHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.colBidStrategyInfo.AppearanceHeader.Options.UseBackColor = true;
            this.colBidStrategyInfo.AppearanceHeader.Options.UseFont = true;
            this.colBidStrategyInfo.AppearanceHeader.Options.UseForeColor = true;
            this.colBidStrategyInfo.AppearanceHeader.Options.UseTextOptions = true;
            this.colBidStrategyInfo.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colBidStrategyInfo.Caption = "竞价目标-PC端";
            this.colBidStrategyInfo.FieldName = "BidStrategyInfo";
            this.colBidStrategyInfo.MinWidth = 10;
            this.colBidStrategyInfo.Name = "colBidStrategyInfo";
            this.colBidStrategyInfo.OptionsColumn.AllowEdit = false;
            this.colBidStrategyInfo.OptionsColumn.AllowFocus = false;
            this.colBidStrategyInfo.OptionsColumn.AllowShowHide = false;
            this.colBidStrategyInfo.OptionsColumn.FixedWidth = true;
            this.colBidStrategyInfo.Visible = true;
            this.colBidStrategyInfo.VisibleIndex = 9;
            this.colBidStrategyInfo.Width = 120;
            // 
            // colMaxBid
            // 
            this.colMaxBid.AppearanceCell.BackColor = System.Drawing.Color.White;
            ((DevExpress.Utils.AppearanceObject)(this.colMaxBid.AppearanceCell)).BackColor2 = System.Drawing.Color.White;
            this.colMaxBid.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colMaxBid.AppearanceCell.Options.UseFont = true;
            this.colMaxBid.AppearanceCell.Options.UseTextOptions = true;
            this.colMaxBid.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colMaxBid.AppearanceHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            ((DevExpress.Utils.AppearanceObject)(this.colMaxBid.AppearanceHeader)).BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.colMaxBid.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.colMaxBid.AppearanceHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(16)))), ((int)(((byte)(16)))));
            this.colMaxBid.AppearanceHeader.Options.UseBackColor = true;
            this.colMaxBid.AppearanceHeader.Options.UseFont = true;
            this.colMaxBid.AppearanceHeader.Options.UseForeColor = true;
            this.colMaxBid.AppearanceHeader.Options.UseTextOptions = true;
            this.colMaxBid.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.colMaxBid.Caption = "最高限价-PC端";
            this.colMaxBid.FieldName = "MaxBidStr";
            this.colMaxBid.MinWidth = 10;
            this.colMaxBid.Name = "colMaxBid";
            this.colMaxBid.OptionsColumn.AllowEdit = false;
            this.colMaxBid.OptionsColumn.AllowFocus = false;
            this.colMaxBid.OptionsColumn.AllowShowHide = false;
            this.colMaxBid.OptionsColumn.FixedWidth = true;
            this.colMaxBid.Visible = true;
            this.colMaxBid.VisibleIndex = 10;
            this.colMaxBid.Width = 120;
            // 
            // panelControl2
            // 
            this.panelControl2.Appearance.BackColor = System.Drawing.Color.White;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.stategyFilterCbx);
            this.panelControl2.Controls.Add(this.regionCbx);
            this.panelControl2.Controls.Add(this.regionLbl);
            this.panelControl2.Controls.Add(this.deviceLbl);
            this.panelControl2.Controls.Add(this.priceRatioControl);
            this.panelControl2.Controls.Add(this.label2);
            this.panelControl2.Controls.Add(this.label1);
            this.panelControl2.Controls.Add(this.label6);
            this.panelControl2.Controls.Add(this.clearAllStrategyBtn);
            this.panelControl2.Controls.Add(this.dropDownButton);
            this.panelControl2.Controls.Add(this.fetchRankInfoBtn);
            this.panelControl2.Controls.Add(this.renameSchemeLink);
            this.panelControl2.Controls.Add(this.schemeICBE);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(1008, 30);
            this.panelControl2.TabIndex = 28;
            // 
            // stategyFilterCbx
            // 
            this.stategyFilterCbx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.stategyFilterCbx.EditValue = "0";
            this.stategyFilterCbx.Location = new System.Drawing.Point(746, 2);
            this.stategyFilterCbx.Name = "stategyFilterCbx";
            this.stategyFilterCbx.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.stategyFilterCbx.Properties.Appearance.Options.UseFont = true;
            this.stategyFilterCbx.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.stategyFilterCbx.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("显示全部关键词", "0", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("仅显示有策略的词", "1", -1)});
            this.stategyFilterCbx.Size = new System.Drawing.Size(116, 26);
            this.stategyFilterCbx.TabIndex = 24;
            this.stategyFilterCbx.SelectedIndexChanged += new System.EventHandler(this.stategyFilterCbx_SelectedIndexChanged);
            // 
            // regionCbx
            // 
            this.regionCbx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.regionCbx.Location = new System.Drawing.Point(472, 2);
            this.regionCbx.Name = "regionCbx";
            this.regionCbx.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.regionCbx.Properties.Appearance.Options.UseFont = true;
            this.regionCbx.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.regionCbx.Size = new System.Drawing.Size(99, 26);
            this.regionCbx.TabIndex = 23;
            // 
            // regionLbl
            // 
            this.regionLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.regionLbl.AutoSize = true;
            this.regionLbl.Location = new System.Drawing.Point(393, 5);
            this.regionLbl.Name = "regionLbl";
            this.regionLbl.Size = new System.Drawing.Size(79, 20);
            this.regionLbl.TabIndex = 22;
            this.regionLbl.Text = "执行地域：";
            // 
            // deviceLbl
            // 
            this.deviceLbl.AutoSize = true;
            this.deviceLbl.Location = new System.Drawing.Point(0, 5);
            this.deviceLbl.Margin = new System.Windows.Forms.Padding(0);
            this.deviceLbl.Name = "deviceLbl";
            this.deviceLbl.Size = new System.Drawing.Size(55, 20);
            this.deviceLbl.TabIndex = 19;
            this.deviceLbl.Text = "PC端：";
            // 
            // priceRatioControl
            // 
            this.priceRatioControl.BackColor = System.Drawing.Color.White;
            this.priceRatioControl.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.priceRatioControl.Location = new System.Drawing.Point(267, 2);
            this.priceRatioControl.Margin = new System.Windows.Forms.Padding(0);
            this.priceRatioControl.MaximumSize = new System.Drawing.Size(142, 26);
            this.priceRatioControl.MinimumSize = new System.Drawing.Size(142, 26);
            this.priceRatioControl.Name = "priceRatioControl";
            this.priceRatioControl.Size = new System.Drawing.Size(142, 26);
            this.priceRatioControl.TabIndex = 18;
            this.priceRatioControl.Visible = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BackColor = System.Drawing.Color.Silver;
            this.label2.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label2.Location = new System.Drawing.Point(743, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(1, 25);
            this.label2.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Silver;
            this.label1.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label1.Location = new System.Drawing.Point(264, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1, 25);
            this.label1.TabIndex = 16;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.BackColor = System.Drawing.Color.Silver;
            this.label6.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label6.Location = new System.Drawing.Point(572, 3);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(1, 25);
            this.label6.TabIndex = 15;
            // 
            // clearAllStrategyBtn
            // 
            this.clearAllStrategyBtn.AllowFocus = false;
            this.clearAllStrategyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clearAllStrategyBtn.Appearance.BackColor = System.Drawing.Color.White;
            this.clearAllStrategyBtn.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.clearAllStrategyBtn.Appearance.Options.UseBackColor = true;
            this.clearAllStrategyBtn.Appearance.Options.UseFont = true;
            this.clearAllStrategyBtn.Appearance.Options.UseTextOptions = true;
            this.clearAllStrategyBtn.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.clearAllStrategyBtn.Image = ((System.Drawing.Image)(resources.GetObject("clearAllStrategyBtn.Image")));
            this.clearAllStrategyBtn.Location = new System.Drawing.Point(573, 2);
            this.clearAllStrategyBtn.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.clearAllStrategyBtn.LookAndFeel.UseDefaultLookAndFeel = false;
            this.clearAllStrategyBtn.Name = "clearAllStrategyBtn";
            this.clearAllStrategyBtn.Size = new System.Drawing.Size(84, 26);
            this.clearAllStrategyBtn.TabIndex = 4;
            this.clearAllStrategyBtn.Text = "清空策略";
            this.clearAllStrategyBtn.Click += new System.EventHandler(this.ClearAllStrategyBtn_Click);
            // 
            // dropDownButton
            // 
            this.dropDownButton.AllowFocus = false;
            this.dropDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dropDownButton.Appearance.BackColor = System.Drawing.Color.White;
            this.dropDownButton.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.dropDownButton.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dropDownButton.Appearance.Options.UseBackColor = true;
            this.dropDownButton.Appearance.Options.UseFont = true;
            this.dropDownButton.Appearance.Options.UseForeColor = true;
            this.dropDownButton.DropDownControl = this.popupControlContainer;
            this.dropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("dropDownButton.Image")));
            this.dropDownButton.Location = new System.Drawing.Point(862, 2);
            this.dropDownButton.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.dropDownButton.LookAndFeel.UseDefaultLookAndFeel = false;
            this.dropDownButton.MenuManager = this.barManager;
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.ShowArrowButton = false;
            this.dropDownButton.Size = new System.Drawing.Size(123, 26);
            this.dropDownButton.TabIndex = 3;
            this.dropDownButton.Text = "自定义显示列";
            // 
            // fetchRankInfoBtn
            // 
            this.fetchRankInfoBtn.AllowFocus = false;
            this.fetchRankInfoBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.fetchRankInfoBtn.Appearance.BackColor = System.Drawing.Color.White;
            this.fetchRankInfoBtn.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.fetchRankInfoBtn.Appearance.Options.UseBackColor = true;
            this.fetchRankInfoBtn.Appearance.Options.UseFont = true;
            this.fetchRankInfoBtn.Appearance.Options.UseTextOptions = true;
            this.fetchRankInfoBtn.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fetchRankInfoBtn.ImageIndex = 0;
            this.fetchRankInfoBtn.ImageList = this.imageCollection_Button;
            this.fetchRankInfoBtn.Location = new System.Drawing.Point(657, 2);
            this.fetchRankInfoBtn.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
            this.fetchRankInfoBtn.LookAndFeel.UseDefaultLookAndFeel = false;
            this.fetchRankInfoBtn.Name = "fetchRankInfoBtn";
            this.fetchRankInfoBtn.Size = new System.Drawing.Size(86, 26);
            this.fetchRankInfoBtn.TabIndex = 2;
            this.fetchRankInfoBtn.Text = "获取排名";
            this.fetchRankInfoBtn.Click += new System.EventHandler(this.FetchRankInfoBtn_Click);
            // 
            // imageCollection_Button
            // 
            this.imageCollection_Button.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection_Button.ImageStream")));
            this.imageCollection_Button.Images.SetKeyName(0, "获取排名-.png");
            this.imageCollection_Button.Images.SetKeyName(1, "仅显示有策略词.png");
            this.imageCollection_Button.Images.SetKeyName(2, "显示全部关键词.png");
            // 
            // renameSchemeLink
            // 
            this.renameSchemeLink.EditValue = "重命名";
            this.renameSchemeLink.Location = new System.Drawing.Point(213, 3);
            this.renameSchemeLink.Name = "renameSchemeLink";
            this.renameSchemeLink.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.renameSchemeLink.Properties.Appearance.Options.UseFont = true;
            this.renameSchemeLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.renameSchemeLink.Size = new System.Drawing.Size(46, 24);
            this.renameSchemeLink.TabIndex = 1;
            this.renameSchemeLink.Visible = false;
            this.renameSchemeLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.RenameSchemeLink_OpenLink);
            // 
            // schemeICBE
            // 
            this.schemeICBE.Location = new System.Drawing.Point(66, 3);
            this.schemeICBE.Name = "schemeICBE";
            this.schemeICBE.Properties.AllowFocused = false;
            this.schemeICBE.Properties.AllowMouseWheel = false;
            this.schemeICBE.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.schemeICBE.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(107)))), ((int)(((byte)(122)))));
            this.schemeICBE.Properties.Appearance.Options.UseFont = true;
            this.schemeICBE.Properties.Appearance.Options.UseForeColor = true;
            this.schemeICBE.Properties.AppearanceDropDown.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.schemeICBE.Properties.AppearanceDropDown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(107)))), ((int)(((byte)(122)))));
            this.schemeICBE.Properties.AppearanceDropDown.Options.UseFont = true;
            this.schemeICBE.Properties.AppearanceDropDown.Options.UseForeColor = true;
            this.schemeICBE.Properties.AppearanceFocused.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.schemeICBE.Properties.AppearanceFocused.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(107)))), ((int)(((byte)(122)))));
            this.schemeICBE.Properties.AppearanceFocused.Options.UseFont = true;
            this.schemeICBE.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.schemeICBE.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.schemeICBE.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.schemeICBE.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.schemeICBE.ShowToolTips = false;
            this.schemeICBE.Size = new System.Drawing.Size(145, 24);
            this.schemeICBE.TabIndex = 0;
            // 
            // mediaAccountsTabPage
            // 
            this.mediaAccountsTabPage.Appearance.Header.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.mediaAccountsTabPage.Appearance.Header.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.mediaAccountsTabPage.Appearance.Header.Options.UseFont = true;
            this.mediaAccountsTabPage.Appearance.Header.Options.UseForeColor = true;
            this.mediaAccountsTabPage.Appearance.Header.Options.UseTextOptions = true;
            this.mediaAccountsTabPage.Appearance.Header.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.mediaAccountsTabPage.Controls.Add(this.accInfoControl);
            this.mediaAccountsTabPage.Name = "mediaAccountsTabPage";
            this.mediaAccountsTabPage.Size = new System.Drawing.Size(1008, 435);
            this.mediaAccountsTabPage.Text = "账户";
            // 
            // accInfoControl
            // 
            this.accInfoControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.accInfoControl.BackColor = System.Drawing.Color.Gainsboro;
            this.accInfoControl.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.accInfoControl.Location = new System.Drawing.Point(13, 11);
            this.accInfoControl.Name = "accInfoControl";
            this.accInfoControl.Size = new System.Drawing.Size(980, 69);
            this.accInfoControl.TabIndex = 0;
            // 
            // loadingPnl
            // 
            this.loadingPnl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.loadingPnl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.loadingPnl.Appearance.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loadingPnl.Appearance.Options.UseBackColor = true;
            this.loadingPnl.Appearance.Options.UseFont = true;
            this.loadingPnl.AppearanceCaption.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.loadingPnl.AppearanceCaption.Options.UseFont = true;
            this.loadingPnl.AppearanceDescription.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.loadingPnl.AppearanceDescription.Options.UseFont = true;
            this.loadingPnl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.loadingPnl.Caption = "请稍候";
            this.loadingPnl.Description = "Loading Data ...";
            this.loadingPnl.Location = new System.Drawing.Point(559, 164);
            this.loadingPnl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.loadingPnl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.loadingPnl.Name = "loadingPnl";
            this.loadingPnl.Size = new System.Drawing.Size(189, 66);
            this.loadingPnl.TabIndex = 131;
            this.loadingPnl.Text = "loadingPnl";
            this.loadingPnl.Visible = false;
            // 
            // breadCrumbNavigationControl
            // 
            this.breadCrumbNavigationControl.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.breadCrumbNavigationControl.Appearance.Font = new System.Drawing.Font("微软雅黑", 9.25F);
            this.breadCrumbNavigationControl.Appearance.Options.UseBackColor = true;
            this.breadCrumbNavigationControl.Appearance.Options.UseFont = true;
            this.breadCrumbNavigationControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.breadCrumbNavigationControl.Location = new System.Drawing.Point(0, 0);
            this.breadCrumbNavigationControl.Name = "breadCrumbNavigationControl";
            this.breadCrumbNavigationControl.Size = new System.Drawing.Size(1300, 26);
            this.breadCrumbNavigationControl.TabIndex = 137;
            this.breadCrumbNavigationControl.LinkClickedEvent += new CymeLix.Controls.LinkClickedEventHandler(this.BreadCrumbNavigationControl_LinkClickedEvent);
            // 
            // BiddingRankSchemeControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.breadCrumbNavigationControl);
            this.Controls.Add(this.loadingPnl);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "BiddingRankSchemeControl";
            this.Size = new System.Drawing.Size(1300, 522);
            this.panel.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection_BidStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection_AccTreeNode)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainer)).EndInit();
            this.popupControlContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bidResultCE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxBidCE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastRankCE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lastBidCE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusCE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matchtypeCE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitCE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bidTargetCE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.curRankCE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.curBidCE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qualityCE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ispauseCE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.keywordCE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.planCE.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.biddingSchemeTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.strategyGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.strategyGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stategyFilterCbx.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.regionCbx.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection_Button)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.renameSchemeLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.schemeICBE.Properties)).EndInit();
            this.mediaAccountsTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
