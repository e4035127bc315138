namespace CymeLix.view {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    public partial class FrmBidHist {
        #region Windows Form 设计器生成的代码
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
 
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmBidHist));
			this.repositoryItemHyperLinkEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
			this.backgroundPanel = new DevExpress.XtraEditors.PanelControl();
			this.progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel();
			this.tabControl = new DevExpress.XtraTab.XtraTabControl();
			this.tabPage_bid = new DevExpress.XtraTab.XtraTabPage();
			this.tabBidHistory = new DevExpress.XtraTab.XtraTabControl();
			this.pageBidHisPC = new DevExpress.XtraTab.XtraTabPage();
			this.btn_bidSearch = new DevExpress.XtraEditors.SimpleButton();
			this.gridControl_bidHistPC = new DevExpress.XtraGrid.GridControl();
			this.gridViewHistoryPC = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.dateColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.accColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.planColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.unitColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.keywordColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.regionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.currentBidColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.afterwardBidColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.currentRankInfoColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.afterwardRankInfoColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.strategyInfoCollumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.btn_exportBidHist = new DevExpress.XtraEditors.SimpleButton();
			this.ipt_search = new System.Windows.Forms.TextBox();
			this.pageBidHisMobile = new DevExpress.XtraTab.XtraTabPage();
			this.btnHisMobile = new DevExpress.XtraEditors.SimpleButton();
			this.gridControl_bidHistMobile = new DevExpress.XtraGrid.GridControl();
			this.gridViewHistoryMobile = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn13 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn14 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn15 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn16 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn17 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridView6 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.btnExportMobile = new DevExpress.XtraEditors.SimpleButton();
			this.txtHisMobile = new System.Windows.Forms.TextBox();
			this.pnlLabel = new DevExpress.XtraEditors.PanelControl();
			this.lblHisMobile = new System.Windows.Forms.Label();
			this.lblHisPC = new System.Windows.Forms.Label();
			this.lblSeparate = new System.Windows.Forms.Label();
			this.tabPage_refresh = new DevExpress.XtraTab.XtraTabPage();
			this.btn_exportRefreshHist = new DevExpress.XtraEditors.SimpleButton();
			this.btn_searchRefreshHist = new DevExpress.XtraEditors.SimpleButton();
			this.ipt_Refresh = new System.Windows.Forms.TextBox();
			this.gridControl_refreshHist = new DevExpress.XtraGrid.GridControl();
			this.gridView_refreshHist = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.RefreshTime = new DevExpress.XtraGrid.Columns.GridColumn();
			this.AccName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.PlanName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.UnitName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.KeyWordName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.MatchType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.Price_num = new DevExpress.XtraGrid.Columns.GridColumn();
			this.RealURL = new DevExpress.XtraGrid.Columns.GridColumn();
			this.URL = new DevExpress.XtraGrid.Columns.GridColumn();
			this.Status = new DevExpress.XtraGrid.Columns.GridColumn();
			this.IsRefreshSuccess = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridView4 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.btn_close = new DevExpress.XtraEditors.SimpleButton();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
			this.backgroundPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
			this.tabControl.SuspendLayout();
			this.tabPage_bid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabBidHistory)).BeginInit();
			this.tabBidHistory.SuspendLayout();
			this.pageBidHisPC.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl_bidHistPC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewHistoryPC)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
			this.pageBidHisMobile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl_bidHistMobile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewHistoryMobile)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlLabel)).BeginInit();
			this.pnlLabel.SuspendLayout();
			this.tabPage_refresh.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl_refreshHist)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView_refreshHist)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
			this.SuspendLayout();
			// 
			// repositoryItemHyperLinkEdit1
			// 
			this.repositoryItemHyperLinkEdit1.AutoHeight = false;
			this.repositoryItemHyperLinkEdit1.Caption = "查看";
			this.repositoryItemHyperLinkEdit1.Name = "repositoryItemHyperLinkEdit1";
			// 
			// backgroundPanel
			// 
			this.backgroundPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
			this.backgroundPanel.Appearance.Options.UseBackColor = true;
			this.backgroundPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.backgroundPanel.Controls.Add(this.progressPanel1);
			this.backgroundPanel.Controls.Add(this.tabControl);
			this.backgroundPanel.Controls.Add(this.btn_close);
			this.backgroundPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.backgroundPanel.Location = new System.Drawing.Point(0, 0);
			this.backgroundPanel.LookAndFeel.UseDefaultLookAndFeel = false;
			this.backgroundPanel.LookAndFeel.UseWindowsXPTheme = true;
			this.backgroundPanel.Name = "backgroundPanel";
			this.backgroundPanel.Size = new System.Drawing.Size(909, 529);
			this.backgroundPanel.TabIndex = 0;
			// 
			// progressPanel1
			// 
			this.progressPanel1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.progressPanel1.Appearance.BackColor = System.Drawing.Color.White;
			this.progressPanel1.Appearance.Options.UseBackColor = true;
			this.progressPanel1.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.progressPanel1.AppearanceCaption.Options.UseFont = true;
			this.progressPanel1.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.progressPanel1.AppearanceDescription.Options.UseFont = true;
			this.progressPanel1.Caption = "";
			this.progressPanel1.Description = "";
			this.progressPanel1.Location = new System.Drawing.Point(430, 231);
			this.progressPanel1.Name = "progressPanel1";
			this.progressPanel1.Size = new System.Drawing.Size(49, 66);
			this.progressPanel1.TabIndex = 145;
			this.progressPanel1.Text = "progressPanel1";
			// 
			// tabControl
			// 
			this.tabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabControl.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.tabControl.HeaderAutoFill = DevExpress.Utils.DefaultBoolean.False;
			this.tabControl.Location = new System.Drawing.Point(8, 8);
			this.tabControl.Margin = new System.Windows.Forms.Padding(0);
			this.tabControl.Name = "tabControl";
			this.tabControl.PaintStyleName = "WindowsXP";
			this.tabControl.SelectedTabPage = this.tabPage_bid;
			this.tabControl.Size = new System.Drawing.Size(895, 469);
			this.tabControl.TabIndex = 144;
			this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabPage_bid,
            this.tabPage_refresh});
			this.tabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabControl_SelectedPageChanged);
			// 
			// tabPage_bid
			// 
			this.tabPage_bid.Appearance.Header.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.tabPage_bid.Appearance.Header.Options.UseFont = true;
			this.tabPage_bid.Controls.Add(this.tabBidHistory);
			this.tabPage_bid.Controls.Add(this.pnlLabel);
			this.tabPage_bid.Margin = new System.Windows.Forms.Padding(0);
			this.tabPage_bid.Name = "tabPage_bid";
			this.tabPage_bid.Size = new System.Drawing.Size(887, 434);
			this.tabPage_bid.TabPageWidth = 88;
			this.tabPage_bid.Text = "竞价记录";
			// 
			// tabBidHistory
			// 
			this.tabBidHistory.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabBidHistory.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.tabBidHistory.Location = new System.Drawing.Point(0, 28);
			this.tabBidHistory.Name = "tabBidHistory";
			this.tabBidHistory.SelectedTabPage = this.pageBidHisPC;
			this.tabBidHistory.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
			this.tabBidHistory.Size = new System.Drawing.Size(887, 406);
			this.tabBidHistory.TabIndex = 144;
			this.tabBidHistory.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageBidHisPC,
            this.pageBidHisMobile});
			this.tabBidHistory.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabBidHistory_SelectedPageChanged);
			// 
			// pageBidHisPC
			// 
			this.pageBidHisPC.Appearance.Header.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.pageBidHisPC.Appearance.Header.Options.UseFont = true;
			this.pageBidHisPC.Controls.Add(this.btn_bidSearch);
			this.pageBidHisPC.Controls.Add(this.gridControl_bidHistPC);
			this.pageBidHisPC.Controls.Add(this.btn_exportBidHist);
			this.pageBidHisPC.Controls.Add(this.ipt_search);
			this.pageBidHisPC.Name = "pageBidHisPC";
			this.pageBidHisPC.Size = new System.Drawing.Size(881, 400);
			this.pageBidHisPC.Text = "PC端竞价记录";
			// 
			// btn_bidSearch
			// 
			this.btn_bidSearch.AllowFocus = false;
			this.btn_bidSearch.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.btn_bidSearch.Appearance.Options.UseFont = true;
			this.btn_bidSearch.Location = new System.Drawing.Point(202, 9);
			this.btn_bidSearch.Margin = new System.Windows.Forms.Padding(0);
			this.btn_bidSearch.Name = "btn_bidSearch";
			this.btn_bidSearch.Size = new System.Drawing.Size(76, 26);
			this.btn_bidSearch.TabIndex = 142;
			this.btn_bidSearch.Text = "搜索";
			this.btn_bidSearch.Click += new System.EventHandler(this.btn_search_Click);
			// 
			// gridControl_bidHistPC
			// 
			this.gridControl_bidHistPC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gridControl_bidHistPC.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridControl_bidHistPC.Location = new System.Drawing.Point(5, 42);
			this.gridControl_bidHistPC.LookAndFeel.SkinName = "Office 2010 Silver";
			this.gridControl_bidHistPC.LookAndFeel.UseDefaultLookAndFeel = false;
			this.gridControl_bidHistPC.MainView = this.gridViewHistoryPC;
			this.gridControl_bidHistPC.Name = "gridControl_bidHistPC";
			this.gridControl_bidHistPC.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.gridControl_bidHistPC.Size = new System.Drawing.Size(870, 352);
			this.gridControl_bidHistPC.TabIndex = 140;
			this.gridControl_bidHistPC.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewHistoryPC,
            this.gridView3});
			// 
			// gridViewHistoryPC
			// 
			this.gridViewHistoryPC.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
			this.gridViewHistoryPC.Appearance.EvenRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
			this.gridViewHistoryPC.Appearance.EvenRow.Options.UseBackColor = true;
			this.gridViewHistoryPC.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridViewHistoryPC.Appearance.FocusedCell.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.gridViewHistoryPC.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gridViewHistoryPC.Appearance.FocusedCell.Options.UseForeColor = true;
			this.gridViewHistoryPC.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridViewHistoryPC.Appearance.FocusedRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridViewHistoryPC.Appearance.FocusedRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.gridViewHistoryPC.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gridViewHistoryPC.Appearance.FocusedRow.Options.UseBorderColor = true;
			this.gridViewHistoryPC.Appearance.FocusedRow.Options.UseForeColor = true;
			this.gridViewHistoryPC.Appearance.HeaderPanel.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridViewHistoryPC.Appearance.HeaderPanel.Options.UseFont = true;
			this.gridViewHistoryPC.Appearance.HeaderPanel.Options.UseTextOptions = true;
			this.gridViewHistoryPC.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridViewHistoryPC.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridViewHistoryPC.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.gridViewHistoryPC.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gridViewHistoryPC.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.gridViewHistoryPC.Appearance.Row.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridViewHistoryPC.Appearance.Row.Options.UseFont = true;
			this.gridViewHistoryPC.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridViewHistoryPC.Appearance.SelectedRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridViewHistoryPC.Appearance.SelectedRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.gridViewHistoryPC.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gridViewHistoryPC.Appearance.SelectedRow.Options.UseBorderColor = true;
			this.gridViewHistoryPC.Appearance.SelectedRow.Options.UseForeColor = true;
			this.gridViewHistoryPC.ColumnPanelRowHeight = 25;
			this.gridViewHistoryPC.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.dateColumn,
            this.accColumn,
            this.planColumn,
            this.unitColumn,
            this.keywordColumn,
            this.regionColumn,
            this.currentBidColumn,
            this.afterwardBidColumn,
            this.currentRankInfoColumn,
            this.afterwardRankInfoColumn,
            this.strategyInfoCollumn,
            this.gridColumn2,
            this.gridColumn4,
            this.gridColumn1});
			this.gridViewHistoryPC.CustomizationFormBounds = new System.Drawing.Rectangle(996, 541, 216, 187);
			this.gridViewHistoryPC.GridControl = this.gridControl_bidHistPC;
			this.gridViewHistoryPC.Name = "gridViewHistoryPC";
			this.gridViewHistoryPC.OptionsDetail.EnableMasterViewMode = false;
			this.gridViewHistoryPC.OptionsPrint.AutoWidth = false;
			this.gridViewHistoryPC.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridViewHistoryPC.OptionsView.ColumnAutoWidth = false;
			this.gridViewHistoryPC.OptionsView.EnableAppearanceEvenRow = true;
			this.gridViewHistoryPC.OptionsView.ShowGroupPanel = false;
			this.gridViewHistoryPC.OptionsView.ShowIndicator = false;
			this.gridViewHistoryPC.PaintStyleName = "Skin";
			this.gridViewHistoryPC.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.dateColumn, DevExpress.Data.ColumnSortOrder.Descending)});
			this.gridViewHistoryPC.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridViewHistory_CustomUnboundColumnData);
			this.gridViewHistoryPC.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewHistory_RowCellClick);
			// 
			// dateColumn
			// 
			this.dateColumn.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.dateColumn.AppearanceCell.Options.UseFont = true;
			this.dateColumn.AppearanceCell.Options.UseTextOptions = true;
			this.dateColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.dateColumn.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.dateColumn.AppearanceHeader.ForeColor = System.Drawing.Color.Black;
			this.dateColumn.AppearanceHeader.Options.UseFont = true;
			this.dateColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.dateColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.dateColumn.Caption = "日期";
			this.dateColumn.FieldName = "Date";
			this.dateColumn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.dateColumn.Name = "dateColumn";
			this.dateColumn.OptionsColumn.AllowEdit = false;
			this.dateColumn.OptionsColumn.AllowFocus = false;
			this.dateColumn.OptionsColumn.AllowMove = false;
			this.dateColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
			this.dateColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.dateColumn.Visible = true;
			this.dateColumn.VisibleIndex = 0;
			this.dateColumn.Width = 147;
			// 
			// accColumn
			// 
			this.accColumn.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.accColumn.AppearanceCell.Options.UseFont = true;
			this.accColumn.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.accColumn.AppearanceHeader.Options.UseFont = true;
			this.accColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.accColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.accColumn.Caption = "账户";
			this.accColumn.FieldName = "AccName";
			this.accColumn.MinWidth = 30;
			this.accColumn.Name = "accColumn";
			this.accColumn.OptionsColumn.AllowEdit = false;
			this.accColumn.OptionsColumn.AllowMove = false;
			this.accColumn.Visible = true;
			this.accColumn.VisibleIndex = 1;
			this.accColumn.Width = 92;
			// 
			// planColumn
			// 
			this.planColumn.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.planColumn.AppearanceCell.Options.UseFont = true;
			this.planColumn.AppearanceCell.Options.UseTextOptions = true;
			this.planColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.planColumn.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.planColumn.AppearanceHeader.Options.UseFont = true;
			this.planColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.planColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.planColumn.Caption = "计划";
			this.planColumn.FieldName = "PlanName";
			this.planColumn.MinWidth = 30;
			this.planColumn.Name = "planColumn";
			this.planColumn.OptionsColumn.AllowEdit = false;
			this.planColumn.OptionsColumn.AllowMove = false;
			this.planColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.planColumn.Visible = true;
			this.planColumn.VisibleIndex = 2;
			this.planColumn.Width = 92;
			// 
			// unitColumn
			// 
			this.unitColumn.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.unitColumn.AppearanceCell.Options.UseFont = true;
			this.unitColumn.AppearanceCell.Options.UseTextOptions = true;
			this.unitColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.unitColumn.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.unitColumn.AppearanceHeader.Options.UseFont = true;
			this.unitColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.unitColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.unitColumn.Caption = "单元";
			this.unitColumn.FieldName = "UnitName";
			this.unitColumn.MinWidth = 30;
			this.unitColumn.Name = "unitColumn";
			this.unitColumn.OptionsColumn.AllowEdit = false;
			this.unitColumn.OptionsColumn.AllowMove = false;
			this.unitColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.unitColumn.Visible = true;
			this.unitColumn.VisibleIndex = 3;
			this.unitColumn.Width = 92;
			// 
			// keywordColumn
			// 
			this.keywordColumn.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.keywordColumn.AppearanceCell.Options.UseFont = true;
			this.keywordColumn.AppearanceCell.Options.UseTextOptions = true;
			this.keywordColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.keywordColumn.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.keywordColumn.AppearanceHeader.Options.UseFont = true;
			this.keywordColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.keywordColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.keywordColumn.Caption = "关键词";
			this.keywordColumn.FieldName = "Name";
			this.keywordColumn.MinWidth = 30;
			this.keywordColumn.Name = "keywordColumn";
			this.keywordColumn.OptionsColumn.AllowEdit = false;
			this.keywordColumn.OptionsColumn.AllowMove = false;
			this.keywordColumn.Visible = true;
			this.keywordColumn.VisibleIndex = 4;
			this.keywordColumn.Width = 92;
			// 
			// regionColumn
			// 
			this.regionColumn.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.regionColumn.AppearanceCell.Options.UseFont = true;
			this.regionColumn.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.regionColumn.AppearanceHeader.Options.UseFont = true;
			this.regionColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.regionColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.regionColumn.Caption = "执行地域";
			this.regionColumn.FieldName = "AgentName";
			this.regionColumn.Name = "regionColumn";
			this.regionColumn.OptionsColumn.AllowEdit = false;
			this.regionColumn.OptionsColumn.AllowMove = false;
			this.regionColumn.Visible = true;
			this.regionColumn.VisibleIndex = 5;
			// 
			// currentBidColumn
			// 
			this.currentBidColumn.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.currentBidColumn.AppearanceCell.Options.UseFont = true;
			this.currentBidColumn.AppearanceCell.Options.UseTextOptions = true;
			this.currentBidColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.currentBidColumn.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.currentBidColumn.AppearanceHeader.Options.UseFont = true;
			this.currentBidColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.currentBidColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.currentBidColumn.Caption = "原价-PC端";
			this.currentBidColumn.DisplayFormat.FormatString = "c2";
			this.currentBidColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.currentBidColumn.FieldName = "LastBid";
			this.currentBidColumn.Name = "currentBidColumn";
			this.currentBidColumn.OptionsColumn.AllowEdit = false;
			this.currentBidColumn.OptionsColumn.AllowMove = false;
			this.currentBidColumn.Visible = true;
			this.currentBidColumn.VisibleIndex = 6;
			this.currentBidColumn.Width = 81;
			// 
			// afterwardBidColumn
			// 
			this.afterwardBidColumn.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.afterwardBidColumn.AppearanceCell.Options.UseFont = true;
			this.afterwardBidColumn.AppearanceCell.Options.UseTextOptions = true;
			this.afterwardBidColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.afterwardBidColumn.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.afterwardBidColumn.AppearanceHeader.Options.UseFont = true;
			this.afterwardBidColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.afterwardBidColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.afterwardBidColumn.Caption = "现价-PC端";
			this.afterwardBidColumn.DisplayFormat.FormatString = "c2";
			this.afterwardBidColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.afterwardBidColumn.FieldName = "CurrentBid";
			this.afterwardBidColumn.Name = "afterwardBidColumn";
			this.afterwardBidColumn.OptionsColumn.AllowEdit = false;
			this.afterwardBidColumn.OptionsColumn.AllowMove = false;
			this.afterwardBidColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.afterwardBidColumn.Visible = true;
			this.afterwardBidColumn.VisibleIndex = 7;
			this.afterwardBidColumn.Width = 78;
			// 
			// currentRankInfoColumn
			// 
			this.currentRankInfoColumn.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.currentRankInfoColumn.AppearanceCell.Options.UseFont = true;
			this.currentRankInfoColumn.AppearanceCell.Options.UseTextOptions = true;
			this.currentRankInfoColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.currentRankInfoColumn.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.currentRankInfoColumn.AppearanceHeader.Options.UseFont = true;
			this.currentRankInfoColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.currentRankInfoColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.currentRankInfoColumn.Caption = "原排名-PC端";
			this.currentRankInfoColumn.FieldName = "LastRankInfo";
			this.currentRankInfoColumn.Name = "currentRankInfoColumn";
			this.currentRankInfoColumn.OptionsColumn.AllowEdit = false;
			this.currentRankInfoColumn.OptionsColumn.AllowMove = false;
			this.currentRankInfoColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.currentRankInfoColumn.Visible = true;
			this.currentRankInfoColumn.VisibleIndex = 8;
			this.currentRankInfoColumn.Width = 120;
			// 
			// afterwardRankInfoColumn
			// 
			this.afterwardRankInfoColumn.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.afterwardRankInfoColumn.AppearanceCell.Options.UseFont = true;
			this.afterwardRankInfoColumn.AppearanceCell.Options.UseTextOptions = true;
			this.afterwardRankInfoColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.afterwardRankInfoColumn.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.afterwardRankInfoColumn.AppearanceHeader.Options.UseFont = true;
			this.afterwardRankInfoColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.afterwardRankInfoColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.afterwardRankInfoColumn.Caption = "现排名-PC端";
			this.afterwardRankInfoColumn.FieldName = "CurrentRankInfo";
			this.afterwardRankInfoColumn.Name = "afterwardRankInfoColumn";
			this.afterwardRankInfoColumn.OptionsColumn.AllowEdit = false;
			this.afterwardRankInfoColumn.OptionsColumn.AllowMove = false;
			this.afterwardRankInfoColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.afterwardRankInfoColumn.Visible = true;
			this.afterwardRankInfoColumn.VisibleIndex = 9;
			this.afterwardRankInfoColumn.Width = 120;
			// 
			// strategyInfoCollumn
			// 
			this.strategyInfoCollumn.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.strategyInfoCollumn.AppearanceCell.Options.UseFont = true;
			this.strategyInfoCollumn.AppearanceCell.Options.UseTextOptions = true;
			this.strategyInfoCollumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.strategyInfoCollumn.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.strategyInfoCollumn.AppearanceHeader.Options.UseFont = true;
			this.strategyInfoCollumn.AppearanceHeader.Options.UseTextOptions = true;
			this.strategyInfoCollumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.strategyInfoCollumn.Caption = "竞价目标";
			this.strategyInfoCollumn.FieldName = "BidStrategyInfo";
			this.strategyInfoCollumn.Name = "strategyInfoCollumn";
			this.strategyInfoCollumn.OptionsColumn.AllowEdit = false;
			this.strategyInfoCollumn.OptionsColumn.AllowMove = false;
			this.strategyInfoCollumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.strategyInfoCollumn.Visible = true;
			this.strategyInfoCollumn.VisibleIndex = 10;
			this.strategyInfoCollumn.Width = 120;
			// 
			// gridColumn2
			// 
			this.gridColumn2.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn2.AppearanceCell.Options.UseFont = true;
			this.gridColumn2.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumn2.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn2.AppearanceHeader.Options.UseFont = true;
			this.gridColumn2.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn2.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn2.Caption = "最高限价";
			this.gridColumn2.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumn2.FieldName = "MaxBidStr";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.OptionsColumn.AllowEdit = false;
			this.gridColumn2.OptionsColumn.AllowMove = false;
			this.gridColumn2.Visible = true;
			this.gridColumn2.VisibleIndex = 11;
			// 
			// gridColumn4
			// 
			this.gridColumn4.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn4.AppearanceCell.Options.UseFont = true;
			this.gridColumn4.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn4.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumn4.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn4.AppearanceHeader.Options.UseFont = true;
			this.gridColumn4.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn4.Caption = "竞价状态";
			this.gridColumn4.FieldName = "BidResultMsg";
			this.gridColumn4.MinWidth = 40;
			this.gridColumn4.Name = "gridColumn4";
			this.gridColumn4.OptionsColumn.AllowEdit = false;
			this.gridColumn4.OptionsColumn.AllowMove = false;
			this.gridColumn4.Visible = true;
			this.gridColumn4.VisibleIndex = 12;
			this.gridColumn4.Width = 150;
			// 
			// gridColumn1
			// 
			this.gridColumn1.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn1.AppearanceCell.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(136)))), ((int)(((byte)(204)))));
			this.gridColumn1.AppearanceCell.Options.UseFont = true;
			this.gridColumn1.AppearanceCell.Options.UseForeColor = true;
			this.gridColumn1.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn1.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn1.AppearanceHeader.Options.UseFont = true;
			this.gridColumn1.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn1.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn1.Caption = "快照";
			this.gridColumn1.ColumnEdit = this.repositoryItemHyperLinkEdit1;
			this.gridColumn1.FieldName = "SnapShot";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowEdit = false;
			this.gridColumn1.OptionsColumn.AllowMove = false;
			this.gridColumn1.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 13;
			this.gridColumn1.Width = 84;
			// 
			// gridView3
			// 
			this.gridView3.GridControl = this.gridControl_bidHistPC;
			this.gridView3.Name = "gridView3";
			// 
			// btn_exportBidHist
			// 
			this.btn_exportBidHist.AllowFocus = false;
			this.btn_exportBidHist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_exportBidHist.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.btn_exportBidHist.Appearance.Options.UseFont = true;
			this.btn_exportBidHist.Location = new System.Drawing.Point(799, 9);
			this.btn_exportBidHist.Margin = new System.Windows.Forms.Padding(0);
			this.btn_exportBidHist.Name = "btn_exportBidHist";
			this.btn_exportBidHist.Size = new System.Drawing.Size(76, 26);
			this.btn_exportBidHist.TabIndex = 143;
			this.btn_exportBidHist.Text = "导出";
			this.btn_exportBidHist.Click += new System.EventHandler(this.btn_export_Click);
			// 
			// ipt_search
			// 
			this.ipt_search.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.ipt_search.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
			this.ipt_search.Location = new System.Drawing.Point(5, 9);
			this.ipt_search.Name = "ipt_search";
			this.ipt_search.Size = new System.Drawing.Size(180, 25);
			this.ipt_search.TabIndex = 141;
			this.ipt_search.Text = "请输入关键词";
			this.ipt_search.Click += new System.EventHandler(this.ipt_search_Click);
			this.ipt_search.Leave += new System.EventHandler(this.ipt_search_Leave);
			// 
			// pageBidHisMobile
			// 
			this.pageBidHisMobile.Appearance.Header.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.pageBidHisMobile.Appearance.Header.Options.UseFont = true;
			this.pageBidHisMobile.Controls.Add(this.btnHisMobile);
			this.pageBidHisMobile.Controls.Add(this.gridControl_bidHistMobile);
			this.pageBidHisMobile.Controls.Add(this.btnExportMobile);
			this.pageBidHisMobile.Controls.Add(this.txtHisMobile);
			this.pageBidHisMobile.Name = "pageBidHisMobile";
			this.pageBidHisMobile.Size = new System.Drawing.Size(881, 400);
			this.pageBidHisMobile.Text = "移动端竞价记录";
			// 
			// btnHisMobile
			// 
			this.btnHisMobile.AllowFocus = false;
			this.btnHisMobile.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.btnHisMobile.Appearance.Options.UseFont = true;
			this.btnHisMobile.Location = new System.Drawing.Point(202, 9);
			this.btnHisMobile.Margin = new System.Windows.Forms.Padding(0);
			this.btnHisMobile.Name = "btnHisMobile";
			this.btnHisMobile.Size = new System.Drawing.Size(76, 26);
			this.btnHisMobile.TabIndex = 146;
			this.btnHisMobile.Text = "搜索";
			this.btnHisMobile.Click += new System.EventHandler(this.btn_search_Click);
			// 
			// gridControl_bidHistMobile
			// 
			this.gridControl_bidHistMobile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gridControl_bidHistMobile.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridControl_bidHistMobile.Location = new System.Drawing.Point(5, 42);
			this.gridControl_bidHistMobile.LookAndFeel.SkinName = "Office 2010 Silver";
			this.gridControl_bidHistMobile.LookAndFeel.UseDefaultLookAndFeel = false;
			this.gridControl_bidHistMobile.MainView = this.gridViewHistoryMobile;
			this.gridControl_bidHistMobile.Name = "gridControl_bidHistMobile";
			this.gridControl_bidHistMobile.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.gridControl_bidHistMobile.Size = new System.Drawing.Size(870, 352);
			this.gridControl_bidHistMobile.TabIndex = 144;
			this.gridControl_bidHistMobile.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewHistoryMobile,
            this.gridView6});
			// 
			// gridViewHistoryMobile
			// 
			this.gridViewHistoryMobile.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
			this.gridViewHistoryMobile.Appearance.EvenRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
			this.gridViewHistoryMobile.Appearance.EvenRow.Options.UseBackColor = true;
			this.gridViewHistoryMobile.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridViewHistoryMobile.Appearance.FocusedCell.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.gridViewHistoryMobile.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gridViewHistoryMobile.Appearance.FocusedCell.Options.UseForeColor = true;
			this.gridViewHistoryMobile.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridViewHistoryMobile.Appearance.FocusedRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridViewHistoryMobile.Appearance.FocusedRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.gridViewHistoryMobile.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gridViewHistoryMobile.Appearance.FocusedRow.Options.UseBorderColor = true;
			this.gridViewHistoryMobile.Appearance.FocusedRow.Options.UseForeColor = true;
			this.gridViewHistoryMobile.Appearance.HeaderPanel.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridViewHistoryMobile.Appearance.HeaderPanel.Options.UseFont = true;
			this.gridViewHistoryMobile.Appearance.HeaderPanel.Options.UseTextOptions = true;
			this.gridViewHistoryMobile.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridViewHistoryMobile.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridViewHistoryMobile.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.gridViewHistoryMobile.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gridViewHistoryMobile.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.gridViewHistoryMobile.Appearance.Row.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridViewHistoryMobile.Appearance.Row.Options.UseFont = true;
			this.gridViewHistoryMobile.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridViewHistoryMobile.Appearance.SelectedRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridViewHistoryMobile.Appearance.SelectedRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.gridViewHistoryMobile.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gridViewHistoryMobile.Appearance.SelectedRow.Options.UseBorderColor = true;
			this.gridViewHistoryMobile.Appearance.SelectedRow.Options.UseForeColor = true;
			this.gridViewHistoryMobile.ColumnPanelRowHeight = 25;
			this.gridViewHistoryMobile.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn3,
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn7,
            this.gridColumn8,
            this.gridColumn9,
            this.gridColumn10,
            this.gridColumn11,
            this.gridColumn12,
            this.gridColumn13,
            this.gridColumn14,
            this.gridColumn15,
            this.gridColumn16,
            this.gridColumn17});
			this.gridViewHistoryMobile.CustomizationFormBounds = new System.Drawing.Rectangle(996, 541, 216, 187);
			this.gridViewHistoryMobile.GridControl = this.gridControl_bidHistMobile;
			this.gridViewHistoryMobile.Name = "gridViewHistoryMobile";
			this.gridViewHistoryMobile.OptionsDetail.EnableMasterViewMode = false;
			this.gridViewHistoryMobile.OptionsPrint.AutoWidth = false;
			this.gridViewHistoryMobile.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridViewHistoryMobile.OptionsView.ColumnAutoWidth = false;
			this.gridViewHistoryMobile.OptionsView.EnableAppearanceEvenRow = true;
			this.gridViewHistoryMobile.OptionsView.ShowGroupPanel = false;
			this.gridViewHistoryMobile.OptionsView.ShowIndicator = false;
			this.gridViewHistoryMobile.PaintStyleName = "Skin";
			this.gridViewHistoryMobile.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumn3, DevExpress.Data.ColumnSortOrder.Descending)});
			this.gridViewHistoryMobile.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridViewHistory_CustomUnboundColumnData);
			this.gridViewHistoryMobile.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewHistory_RowCellClick);
			// 
			// gridColumn3
			// 
			this.gridColumn3.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn3.AppearanceCell.Options.UseFont = true;
			this.gridColumn3.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumn3.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn3.AppearanceHeader.ForeColor = System.Drawing.Color.Black;
			this.gridColumn3.AppearanceHeader.Options.UseFont = true;
			this.gridColumn3.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn3.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn3.Caption = "日期";
			this.gridColumn3.FieldName = "Date";
			this.gridColumn3.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.gridColumn3.Name = "gridColumn3";
			this.gridColumn3.OptionsColumn.AllowEdit = false;
			this.gridColumn3.OptionsColumn.AllowFocus = false;
			this.gridColumn3.OptionsColumn.AllowMove = false;
			this.gridColumn3.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
			this.gridColumn3.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.gridColumn3.Visible = true;
			this.gridColumn3.VisibleIndex = 0;
			this.gridColumn3.Width = 147;
			// 
			// gridColumn5
			// 
			this.gridColumn5.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn5.AppearanceCell.Options.UseFont = true;
			this.gridColumn5.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn5.AppearanceHeader.Options.UseFont = true;
			this.gridColumn5.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn5.Caption = "账户";
			this.gridColumn5.FieldName = "AccName";
			this.gridColumn5.MinWidth = 30;
			this.gridColumn5.Name = "gridColumn5";
			this.gridColumn5.OptionsColumn.AllowEdit = false;
			this.gridColumn5.OptionsColumn.AllowMove = false;
			this.gridColumn5.Visible = true;
			this.gridColumn5.VisibleIndex = 1;
			this.gridColumn5.Width = 92;
			// 
			// gridColumn6
			// 
			this.gridColumn6.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn6.AppearanceCell.Options.UseFont = true;
			this.gridColumn6.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn6.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumn6.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn6.AppearanceHeader.Options.UseFont = true;
			this.gridColumn6.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn6.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn6.Caption = "计划";
			this.gridColumn6.FieldName = "PlanName";
			this.gridColumn6.MinWidth = 30;
			this.gridColumn6.Name = "gridColumn6";
			this.gridColumn6.OptionsColumn.AllowEdit = false;
			this.gridColumn6.OptionsColumn.AllowMove = false;
			this.gridColumn6.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.gridColumn6.Visible = true;
			this.gridColumn6.VisibleIndex = 2;
			this.gridColumn6.Width = 92;
			// 
			// gridColumn7
			// 
			this.gridColumn7.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn7.AppearanceCell.Options.UseFont = true;
			this.gridColumn7.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn7.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumn7.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn7.AppearanceHeader.Options.UseFont = true;
			this.gridColumn7.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn7.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn7.Caption = "单元";
			this.gridColumn7.FieldName = "UnitName";
			this.gridColumn7.MinWidth = 30;
			this.gridColumn7.Name = "gridColumn7";
			this.gridColumn7.OptionsColumn.AllowEdit = false;
			this.gridColumn7.OptionsColumn.AllowMove = false;
			this.gridColumn7.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.gridColumn7.Visible = true;
			this.gridColumn7.VisibleIndex = 3;
			this.gridColumn7.Width = 92;
			// 
			// gridColumn8
			// 
			this.gridColumn8.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn8.AppearanceCell.Options.UseFont = true;
			this.gridColumn8.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn8.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumn8.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn8.AppearanceHeader.Options.UseFont = true;
			this.gridColumn8.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn8.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn8.Caption = "关键词";
			this.gridColumn8.FieldName = "Name";
			this.gridColumn8.MinWidth = 30;
			this.gridColumn8.Name = "gridColumn8";
			this.gridColumn8.OptionsColumn.AllowEdit = false;
			this.gridColumn8.OptionsColumn.AllowMove = false;
			this.gridColumn8.Visible = true;
			this.gridColumn8.VisibleIndex = 4;
			this.gridColumn8.Width = 92;
			// 
			// gridColumn9
			// 
			this.gridColumn9.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn9.AppearanceCell.Options.UseFont = true;
			this.gridColumn9.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn9.AppearanceHeader.Options.UseFont = true;
			this.gridColumn9.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn9.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn9.Caption = "执行地域";
			this.gridColumn9.FieldName = "AgentName";
			this.gridColumn9.Name = "gridColumn9";
			this.gridColumn9.OptionsColumn.AllowEdit = false;
			this.gridColumn9.OptionsColumn.AllowMove = false;
			this.gridColumn9.Visible = true;
			this.gridColumn9.VisibleIndex = 5;
			// 
			// gridColumn10
			// 
			this.gridColumn10.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn10.AppearanceCell.Options.UseFont = true;
			this.gridColumn10.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn10.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumn10.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn10.AppearanceHeader.Options.UseFont = true;
			this.gridColumn10.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn10.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn10.Caption = "原价-移动端";
			this.gridColumn10.DisplayFormat.FormatString = "c2";
			this.gridColumn10.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumn10.FieldName = "LastBid_Mobile";
			this.gridColumn10.Name = "gridColumn10";
			this.gridColumn10.OptionsColumn.AllowEdit = false;
			this.gridColumn10.OptionsColumn.AllowMove = false;
			this.gridColumn10.Visible = true;
			this.gridColumn10.VisibleIndex = 6;
			this.gridColumn10.Width = 100;
			// 
			// gridColumn11
			// 
			this.gridColumn11.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn11.AppearanceCell.Options.UseFont = true;
			this.gridColumn11.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn11.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumn11.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn11.AppearanceHeader.Options.UseFont = true;
			this.gridColumn11.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn11.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn11.Caption = "现价-移动端";
			this.gridColumn11.DisplayFormat.FormatString = "c2";
			this.gridColumn11.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumn11.FieldName = "CurrentBid_Mobile";
			this.gridColumn11.Name = "gridColumn11";
			this.gridColumn11.OptionsColumn.AllowEdit = false;
			this.gridColumn11.OptionsColumn.AllowMove = false;
			this.gridColumn11.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.gridColumn11.Visible = true;
			this.gridColumn11.VisibleIndex = 7;
			this.gridColumn11.Width = 100;
			// 
			// gridColumn12
			// 
			this.gridColumn12.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn12.AppearanceCell.Options.UseFont = true;
			this.gridColumn12.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn12.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumn12.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn12.AppearanceHeader.Options.UseFont = true;
			this.gridColumn12.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn12.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn12.Caption = "原排名-移动端";
			this.gridColumn12.FieldName = "LastRankInfo";
			this.gridColumn12.Name = "gridColumn12";
			this.gridColumn12.OptionsColumn.AllowEdit = false;
			this.gridColumn12.OptionsColumn.AllowMove = false;
			this.gridColumn12.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.gridColumn12.Visible = true;
			this.gridColumn12.VisibleIndex = 8;
			this.gridColumn12.Width = 120;
			// 
			// gridColumn13
			// 
			this.gridColumn13.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn13.AppearanceCell.Options.UseFont = true;
			this.gridColumn13.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn13.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumn13.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn13.AppearanceHeader.Options.UseFont = true;
			this.gridColumn13.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn13.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn13.Caption = "现排名-移动端";
			this.gridColumn13.FieldName = "CurrentRankInfo";
			this.gridColumn13.Name = "gridColumn13";
			this.gridColumn13.OptionsColumn.AllowEdit = false;
			this.gridColumn13.OptionsColumn.AllowMove = false;
			this.gridColumn13.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.gridColumn13.Visible = true;
			this.gridColumn13.VisibleIndex = 9;
			this.gridColumn13.Width = 120;
			// 
			// gridColumn14
			// 
			this.gridColumn14.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn14.AppearanceCell.Options.UseFont = true;
			this.gridColumn14.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn14.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumn14.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn14.AppearanceHeader.Options.UseFont = true;
			this.gridColumn14.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn14.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn14.Caption = "竞价目标";
			this.gridColumn14.FieldName = "BidStrategyInfo";
			this.gridColumn14.Name = "gridColumn14";
			this.gridColumn14.OptionsColumn.AllowEdit = false;
			this.gridColumn14.OptionsColumn.AllowMove = false;
			this.gridColumn14.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.gridColumn14.Visible = true;
			this.gridColumn14.VisibleIndex = 10;
			this.gridColumn14.Width = 120;
			// 
			// gridColumn15
			// 
			this.gridColumn15.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn15.AppearanceCell.Options.UseFont = true;
			this.gridColumn15.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn15.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumn15.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn15.AppearanceHeader.Options.UseFont = true;
			this.gridColumn15.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn15.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn15.Caption = "最高限价";
			this.gridColumn15.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gridColumn15.FieldName = "MaxBidStr";
			this.gridColumn15.Name = "gridColumn15";
			this.gridColumn15.OptionsColumn.AllowEdit = false;
			this.gridColumn15.OptionsColumn.AllowMove = false;
			this.gridColumn15.Visible = true;
			this.gridColumn15.VisibleIndex = 11;
			// 
			// gridColumn16
			// 
			this.gridColumn16.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn16.AppearanceCell.Options.UseFont = true;
			this.gridColumn16.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn16.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridColumn16.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn16.AppearanceHeader.Options.UseFont = true;
			this.gridColumn16.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn16.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn16.Caption = "竞价状态";
			this.gridColumn16.FieldName = "BidResultMsg";
			this.gridColumn16.MinWidth = 40;
			this.gridColumn16.Name = "gridColumn16";
			this.gridColumn16.OptionsColumn.AllowEdit = false;
			this.gridColumn16.OptionsColumn.AllowMove = false;
			this.gridColumn16.Visible = true;
			this.gridColumn16.VisibleIndex = 12;
			this.gridColumn16.Width = 150;
			// 
			// gridColumn17
			// 
			this.gridColumn17.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn17.AppearanceCell.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(136)))), ((int)(((byte)(204)))));
			this.gridColumn17.AppearanceCell.Options.UseFont = true;
			this.gridColumn17.AppearanceCell.Options.UseForeColor = true;
			this.gridColumn17.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn17.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn17.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridColumn17.AppearanceHeader.Options.UseFont = true;
			this.gridColumn17.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumn17.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.gridColumn17.Caption = "快照";
			this.gridColumn17.ColumnEdit = this.repositoryItemHyperLinkEdit1;
			this.gridColumn17.FieldName = "SnapShot";
			this.gridColumn17.Name = "gridColumn17";
			this.gridColumn17.OptionsColumn.AllowEdit = false;
			this.gridColumn17.OptionsColumn.AllowMove = false;
			this.gridColumn17.UnboundType = DevExpress.Data.UnboundColumnType.Object;
			this.gridColumn17.Visible = true;
			this.gridColumn17.VisibleIndex = 13;
			this.gridColumn17.Width = 84;
			// 
			// gridView6
			// 
			this.gridView6.GridControl = this.gridControl_bidHistMobile;
			this.gridView6.Name = "gridView6";
			// 
			// btnExportMobile
			// 
			this.btnExportMobile.AllowFocus = false;
			this.btnExportMobile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExportMobile.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.btnExportMobile.Appearance.Options.UseFont = true;
			this.btnExportMobile.Location = new System.Drawing.Point(799, 9);
			this.btnExportMobile.Margin = new System.Windows.Forms.Padding(0);
			this.btnExportMobile.Name = "btnExportMobile";
			this.btnExportMobile.Size = new System.Drawing.Size(76, 26);
			this.btnExportMobile.TabIndex = 147;
			this.btnExportMobile.Text = "导出";
			this.btnExportMobile.Click += new System.EventHandler(this.btn_export_Click);
			// 
			// txtHisMobile
			// 
			this.txtHisMobile.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.txtHisMobile.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
			this.txtHisMobile.Location = new System.Drawing.Point(5, 9);
			this.txtHisMobile.Name = "txtHisMobile";
			this.txtHisMobile.Size = new System.Drawing.Size(180, 25);
			this.txtHisMobile.TabIndex = 145;
			this.txtHisMobile.Text = "请输入关键词";
			this.txtHisMobile.Click += new System.EventHandler(this.ipt_search_Click);
			this.txtHisMobile.Leave += new System.EventHandler(this.ipt_search_Leave);
			// 
			// pnlLabel
			// 
			this.pnlLabel.Appearance.BackColor = System.Drawing.SystemColors.Control;
			this.pnlLabel.Appearance.BorderColor = System.Drawing.SystemColors.Control;
			this.pnlLabel.Appearance.Options.UseBackColor = true;
			this.pnlLabel.Appearance.Options.UseBorderColor = true;
			this.pnlLabel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pnlLabel.Controls.Add(this.lblHisMobile);
			this.pnlLabel.Controls.Add(this.lblHisPC);
			this.pnlLabel.Controls.Add(this.lblSeparate);
			this.pnlLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlLabel.Location = new System.Drawing.Point(0, 0);
			this.pnlLabel.LookAndFeel.UseDefaultLookAndFeel = false;
			this.pnlLabel.LookAndFeel.UseWindowsXPTheme = true;
			this.pnlLabel.Name = "pnlLabel";
			this.pnlLabel.Size = new System.Drawing.Size(887, 28);
			this.pnlLabel.TabIndex = 145;
			// 
			// lblHisMobile
			// 
			this.lblHisMobile.BackColor = System.Drawing.SystemColors.Control;
			this.lblHisMobile.Location = new System.Drawing.Point(109, 3);
			this.lblHisMobile.Name = "lblHisMobile";
			this.lblHisMobile.Size = new System.Drawing.Size(108, 22);
			this.lblHisMobile.TabIndex = 148;
			this.lblHisMobile.Text = "移动端竞价记录";
			this.lblHisMobile.MouseLeave += new System.EventHandler(this.lbl_MouseLeave);
			this.lblHisMobile.Click += new System.EventHandler(this.lbl_Click);
			this.lblHisMobile.MouseEnter += new System.EventHandler(this.lbl_MouseEnter);
			// 
			// lblHisPC
			// 
			this.lblHisPC.BackColor = System.Drawing.SystemColors.Control;
			this.lblHisPC.Location = new System.Drawing.Point(5, 3);
			this.lblHisPC.Name = "lblHisPC";
			this.lblHisPC.Size = new System.Drawing.Size(97, 22);
			this.lblHisPC.TabIndex = 147;
			this.lblHisPC.Text = "PC端竞价记录";
			this.lblHisPC.MouseLeave += new System.EventHandler(this.lbl_MouseLeave);
			this.lblHisPC.Click += new System.EventHandler(this.lbl_Click);
			this.lblHisPC.MouseEnter += new System.EventHandler(this.lbl_MouseEnter);
			// 
			// lblSeparate
			// 
			this.lblSeparate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(166)))), ((int)(((byte)(166)))));
			this.lblSeparate.Location = new System.Drawing.Point(105, 3);
			this.lblSeparate.Name = "lblSeparate";
			this.lblSeparate.Size = new System.Drawing.Size(1, 22);
			this.lblSeparate.TabIndex = 145;
			// 
			// tabPage_refresh
			// 
			this.tabPage_refresh.Appearance.Header.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.tabPage_refresh.Appearance.Header.Options.UseFont = true;
			this.tabPage_refresh.Controls.Add(this.btn_exportRefreshHist);
			this.tabPage_refresh.Controls.Add(this.btn_searchRefreshHist);
			this.tabPage_refresh.Controls.Add(this.ipt_Refresh);
			this.tabPage_refresh.Controls.Add(this.gridControl_refreshHist);
			this.tabPage_refresh.Margin = new System.Windows.Forms.Padding(0);
			this.tabPage_refresh.Name = "tabPage_refresh";
			this.tabPage_refresh.Size = new System.Drawing.Size(887, 434);
			this.tabPage_refresh.TabPageWidth = 122;
			this.tabPage_refresh.Text = "添加追踪代码记录";
			// 
			// btn_exportRefreshHist
			// 
			this.btn_exportRefreshHist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_exportRefreshHist.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.btn_exportRefreshHist.Appearance.Options.UseFont = true;
			this.btn_exportRefreshHist.Location = new System.Drawing.Point(804, 8);
			this.btn_exportRefreshHist.Name = "btn_exportRefreshHist";
			this.btn_exportRefreshHist.Size = new System.Drawing.Size(76, 26);
			this.btn_exportRefreshHist.TabIndex = 150;
			this.btn_exportRefreshHist.Text = "导出";
			this.btn_exportRefreshHist.Click += new System.EventHandler(this.btn_export_Click);
			// 
			// btn_searchRefreshHist
			// 
			this.btn_searchRefreshHist.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.btn_searchRefreshHist.Appearance.Options.UseFont = true;
			this.btn_searchRefreshHist.Location = new System.Drawing.Point(200, 8);
			this.btn_searchRefreshHist.Name = "btn_searchRefreshHist";
			this.btn_searchRefreshHist.Size = new System.Drawing.Size(76, 26);
			this.btn_searchRefreshHist.TabIndex = 149;
			this.btn_searchRefreshHist.Text = "搜索";
			this.btn_searchRefreshHist.Click += new System.EventHandler(this.btn_searchRefreshHist_Click);
			// 
			// ipt_Refresh
			// 
			this.ipt_Refresh.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.ipt_Refresh.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
			this.ipt_Refresh.Location = new System.Drawing.Point(5, 9);
			this.ipt_Refresh.Name = "ipt_Refresh";
			this.ipt_Refresh.Size = new System.Drawing.Size(180, 25);
			this.ipt_Refresh.TabIndex = 148;
			this.ipt_Refresh.Text = "请输入关键词";
			this.ipt_Refresh.Click += new System.EventHandler(this.ipt_search_Click);
			this.ipt_Refresh.Leave += new System.EventHandler(this.ipt_search_Leave);
			// 
			// gridControl_refreshHist
			// 
			this.gridControl_refreshHist.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gridControl_refreshHist.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridControl_refreshHist.Location = new System.Drawing.Point(5, 42);
			this.gridControl_refreshHist.LookAndFeel.SkinName = "Office 2010 Silver";
			this.gridControl_refreshHist.LookAndFeel.UseDefaultLookAndFeel = false;
			this.gridControl_refreshHist.MainView = this.gridView_refreshHist;
			this.gridControl_refreshHist.Name = "gridControl_refreshHist";
			this.gridControl_refreshHist.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.gridControl_refreshHist.Size = new System.Drawing.Size(875, 386);
			this.gridControl_refreshHist.TabIndex = 147;
			this.gridControl_refreshHist.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_refreshHist,
            this.gridView4});
			// 
			// gridView_refreshHist
			// 
			this.gridView_refreshHist.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
			this.gridView_refreshHist.Appearance.EvenRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
			this.gridView_refreshHist.Appearance.EvenRow.Options.UseBackColor = true;
			this.gridView_refreshHist.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridView_refreshHist.Appearance.FocusedCell.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.gridView_refreshHist.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gridView_refreshHist.Appearance.FocusedCell.Options.UseForeColor = true;
			this.gridView_refreshHist.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridView_refreshHist.Appearance.FocusedRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridView_refreshHist.Appearance.FocusedRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.gridView_refreshHist.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gridView_refreshHist.Appearance.FocusedRow.Options.UseBorderColor = true;
			this.gridView_refreshHist.Appearance.FocusedRow.Options.UseForeColor = true;
			this.gridView_refreshHist.Appearance.HeaderPanel.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridView_refreshHist.Appearance.HeaderPanel.Options.UseFont = true;
			this.gridView_refreshHist.Appearance.HeaderPanel.Options.UseTextOptions = true;
			this.gridView_refreshHist.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.gridView_refreshHist.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridView_refreshHist.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.gridView_refreshHist.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gridView_refreshHist.Appearance.HideSelectionRow.Options.UseForeColor = true;
			this.gridView_refreshHist.Appearance.Row.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.gridView_refreshHist.Appearance.Row.Options.UseFont = true;
			this.gridView_refreshHist.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridView_refreshHist.Appearance.SelectedRow.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
			this.gridView_refreshHist.Appearance.SelectedRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
			this.gridView_refreshHist.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gridView_refreshHist.Appearance.SelectedRow.Options.UseBorderColor = true;
			this.gridView_refreshHist.Appearance.SelectedRow.Options.UseForeColor = true;
			this.gridView_refreshHist.ColumnPanelRowHeight = 25;
			this.gridView_refreshHist.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.RefreshTime,
            this.AccName,
            this.PlanName,
            this.UnitName,
            this.KeyWordName,
            this.MatchType,
            this.Price_num,
            this.RealURL,
            this.URL,
            this.Status,
            this.IsRefreshSuccess});
			this.gridView_refreshHist.CustomizationFormBounds = new System.Drawing.Rectangle(996, 541, 216, 187);
			this.gridView_refreshHist.GridControl = this.gridControl_refreshHist;
			this.gridView_refreshHist.Name = "gridView_refreshHist";
			this.gridView_refreshHist.OptionsDetail.EnableMasterViewMode = false;
			this.gridView_refreshHist.OptionsPrint.AutoWidth = false;
			this.gridView_refreshHist.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridView_refreshHist.OptionsView.ColumnAutoWidth = false;
			this.gridView_refreshHist.OptionsView.EnableAppearanceEvenRow = true;
			this.gridView_refreshHist.OptionsView.ShowGroupPanel = false;
			this.gridView_refreshHist.OptionsView.ShowIndicator = false;
			this.gridView_refreshHist.PaintStyleName = "Skin";
			this.gridView_refreshHist.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.RefreshTime, DevExpress.Data.ColumnSortOrder.Descending)});
			// 
			// RefreshTime
			// 
			this.RefreshTime.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.RefreshTime.AppearanceCell.Options.UseFont = true;
			this.RefreshTime.AppearanceCell.Options.UseTextOptions = true;
			this.RefreshTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.RefreshTime.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.RefreshTime.AppearanceHeader.ForeColor = System.Drawing.Color.Black;
			this.RefreshTime.AppearanceHeader.Options.UseFont = true;
			this.RefreshTime.AppearanceHeader.Options.UseTextOptions = true;
			this.RefreshTime.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.RefreshTime.Caption = "日期";
			this.RefreshTime.DisplayFormat.FormatString = "yyyy/MM/dd HH:mm";
			this.RefreshTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.RefreshTime.FieldName = "RefreshTime";
			this.RefreshTime.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.RefreshTime.Name = "RefreshTime";
			this.RefreshTime.OptionsColumn.AllowEdit = false;
			this.RefreshTime.OptionsColumn.AllowFocus = false;
			this.RefreshTime.OptionsColumn.AllowMove = false;
			this.RefreshTime.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.RefreshTime.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
			this.RefreshTime.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.RefreshTime.Visible = true;
			this.RefreshTime.VisibleIndex = 0;
			this.RefreshTime.Width = 147;
			// 
			// AccName
			// 
			this.AccName.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.AccName.AppearanceCell.Options.UseFont = true;
			this.AccName.AppearanceCell.Options.UseTextOptions = true;
			this.AccName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.AccName.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.AccName.AppearanceHeader.Options.UseFont = true;
			this.AccName.AppearanceHeader.Options.UseTextOptions = true;
			this.AccName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.AccName.Caption = "账户";
			this.AccName.FieldName = "AccName";
			this.AccName.Name = "AccName";
			this.AccName.OptionsColumn.AllowEdit = false;
			this.AccName.OptionsColumn.AllowMove = false;
			this.AccName.Visible = true;
			this.AccName.VisibleIndex = 1;
			this.AccName.Width = 92;
			// 
			// PlanName
			// 
			this.PlanName.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.PlanName.AppearanceCell.Options.UseFont = true;
			this.PlanName.AppearanceCell.Options.UseTextOptions = true;
			this.PlanName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.PlanName.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.PlanName.AppearanceHeader.Options.UseFont = true;
			this.PlanName.AppearanceHeader.Options.UseTextOptions = true;
			this.PlanName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.PlanName.Caption = "计划";
			this.PlanName.FieldName = "PlanName";
			this.PlanName.Name = "PlanName";
			this.PlanName.OptionsColumn.AllowEdit = false;
			this.PlanName.OptionsColumn.AllowMove = false;
			this.PlanName.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.PlanName.Visible = true;
			this.PlanName.VisibleIndex = 2;
			this.PlanName.Width = 92;
			// 
			// UnitName
			// 
			this.UnitName.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.UnitName.AppearanceCell.Options.UseFont = true;
			this.UnitName.AppearanceCell.Options.UseTextOptions = true;
			this.UnitName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.UnitName.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.UnitName.AppearanceHeader.Options.UseFont = true;
			this.UnitName.AppearanceHeader.Options.UseTextOptions = true;
			this.UnitName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.UnitName.Caption = "单元";
			this.UnitName.FieldName = "UnitName";
			this.UnitName.Name = "UnitName";
			this.UnitName.OptionsColumn.AllowEdit = false;
			this.UnitName.OptionsColumn.AllowMove = false;
			this.UnitName.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.UnitName.Visible = true;
			this.UnitName.VisibleIndex = 3;
			this.UnitName.Width = 92;
			// 
			// KeyWordName
			// 
			this.KeyWordName.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.KeyWordName.AppearanceCell.Options.UseFont = true;
			this.KeyWordName.AppearanceCell.Options.UseTextOptions = true;
			this.KeyWordName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.KeyWordName.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.KeyWordName.AppearanceHeader.Options.UseFont = true;
			this.KeyWordName.AppearanceHeader.Options.UseTextOptions = true;
			this.KeyWordName.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.KeyWordName.Caption = "关键词";
			this.KeyWordName.FieldName = "Name";
			this.KeyWordName.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Value;
			this.KeyWordName.Name = "KeyWordName";
			this.KeyWordName.OptionsColumn.AllowEdit = false;
			this.KeyWordName.OptionsColumn.AllowMove = false;
			this.KeyWordName.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.KeyWordName.Visible = true;
			this.KeyWordName.VisibleIndex = 4;
			this.KeyWordName.Width = 92;
			// 
			// MatchType
			// 
			this.MatchType.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.MatchType.AppearanceCell.Options.UseFont = true;
			this.MatchType.AppearanceCell.Options.UseTextOptions = true;
			this.MatchType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.MatchType.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.MatchType.AppearanceHeader.Options.UseFont = true;
			this.MatchType.AppearanceHeader.Options.UseTextOptions = true;
			this.MatchType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.MatchType.Caption = "匹配方式";
			this.MatchType.FieldName = "MatchType";
			this.MatchType.Name = "MatchType";
			this.MatchType.OptionsColumn.AllowEdit = false;
			this.MatchType.OptionsColumn.AllowMove = false;
			this.MatchType.Visible = true;
			this.MatchType.VisibleIndex = 5;
			this.MatchType.Width = 92;
			// 
			// Price_num
			// 
			this.Price_num.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.Price_num.AppearanceCell.Options.UseFont = true;
			this.Price_num.AppearanceCell.Options.UseTextOptions = true;
			this.Price_num.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.Price_num.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.Price_num.AppearanceHeader.Options.UseFont = true;
			this.Price_num.AppearanceHeader.Options.UseTextOptions = true;
			this.Price_num.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.Price_num.Caption = "出价";
			this.Price_num.FieldName = "Price_num";
			this.Price_num.Name = "Price_num";
			this.Price_num.OptionsColumn.AllowEdit = false;
			this.Price_num.OptionsColumn.AllowMove = false;
			this.Price_num.Visible = true;
			this.Price_num.VisibleIndex = 6;
			this.Price_num.Width = 92;
			// 
			// RealURL
			// 
			this.RealURL.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.RealURL.AppearanceCell.Options.UseFont = true;
			this.RealURL.AppearanceCell.Options.UseTextOptions = true;
			this.RealURL.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.RealURL.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.RealURL.AppearanceHeader.Options.UseFont = true;
			this.RealURL.AppearanceHeader.Options.UseTextOptions = true;
			this.RealURL.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.RealURL.Caption = "原始URL";
			this.RealURL.FieldName = "RealURL";
			this.RealURL.Name = "RealURL";
			this.RealURL.OptionsColumn.AllowEdit = false;
			this.RealURL.OptionsColumn.AllowMove = false;
			this.RealURL.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.RealURL.Visible = true;
			this.RealURL.VisibleIndex = 7;
			this.RealURL.Width = 120;
			// 
			// URL
			// 
			this.URL.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.URL.AppearanceCell.Options.UseFont = true;
			this.URL.AppearanceCell.Options.UseTextOptions = true;
			this.URL.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.URL.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.URL.AppearanceHeader.Options.UseFont = true;
			this.URL.AppearanceHeader.Options.UseTextOptions = true;
			this.URL.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.URL.Caption = "访问URL";
			this.URL.FieldName = "URL";
			this.URL.Name = "URL";
			this.URL.OptionsColumn.AllowEdit = false;
			this.URL.OptionsColumn.AllowMove = false;
			this.URL.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.URL.Visible = true;
			this.URL.VisibleIndex = 8;
			this.URL.Width = 120;
			// 
			// Status
			// 
			this.Status.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.Status.AppearanceCell.Options.UseFont = true;
			this.Status.AppearanceCell.Options.UseTextOptions = true;
			this.Status.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.Status.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.Status.AppearanceHeader.Options.UseFont = true;
			this.Status.AppearanceHeader.Options.UseTextOptions = true;
			this.Status.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.Status.Caption = "关键词状态";
			this.Status.FieldName = "Status";
			this.Status.Name = "Status";
			this.Status.OptionsColumn.AllowEdit = false;
			this.Status.OptionsColumn.AllowMove = false;
			this.Status.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.Status.Visible = true;
			this.Status.VisibleIndex = 9;
			this.Status.Width = 92;
			// 
			// IsRefreshSuccess
			// 
			this.IsRefreshSuccess.AppearanceCell.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.IsRefreshSuccess.AppearanceCell.Options.UseFont = true;
			this.IsRefreshSuccess.AppearanceCell.Options.UseTextOptions = true;
			this.IsRefreshSuccess.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.IsRefreshSuccess.AppearanceHeader.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.IsRefreshSuccess.AppearanceHeader.Options.UseFont = true;
			this.IsRefreshSuccess.AppearanceHeader.Options.UseTextOptions = true;
			this.IsRefreshSuccess.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.IsRefreshSuccess.Caption = "执行结果";
			this.IsRefreshSuccess.FieldName = "IsRefreshSuccess";
			this.IsRefreshSuccess.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.IsRefreshSuccess.Name = "IsRefreshSuccess";
			this.IsRefreshSuccess.OptionsColumn.AllowEdit = false;
			this.IsRefreshSuccess.OptionsColumn.AllowMove = false;
			this.IsRefreshSuccess.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.IsRefreshSuccess.Visible = true;
			this.IsRefreshSuccess.VisibleIndex = 10;
			this.IsRefreshSuccess.Width = 92;
			// 
			// gridView4
			// 
			this.gridView4.GridControl = this.gridControl_refreshHist;
			this.gridView4.Name = "gridView4";
			// 
			// btn_close
			// 
			this.btn_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_close.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.btn_close.Appearance.Options.UseFont = true;
			this.btn_close.Location = new System.Drawing.Point(827, 493);
			this.btn_close.Margin = new System.Windows.Forms.Padding(0);
			this.btn_close.Name = "btn_close";
			this.btn_close.Size = new System.Drawing.Size(76, 26);
			this.btn_close.TabIndex = 142;
			this.btn_close.Text = "关闭";
			this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
			// 
			// gridView1
			// 
			this.gridView1.Name = "gridView1";
			// 
			// gridView2
			// 
			this.gridView2.Name = "gridView2";
			// 
			// FrmBidHist
			// 
			this.Appearance.BackColor = System.Drawing.Color.White;
			this.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.Appearance.Options.UseBackColor = true;
			this.Appearance.Options.UseFont = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(909, 529);
			this.Controls.Add(this.backgroundPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(925, 567);
			this.Name = "FrmBidHist";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "操作记录";
			this.Load += new System.EventHandler(this.FrmExcutionHistory_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmExcutionHistory_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
			this.backgroundPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
			this.tabControl.ResumeLayout(false);
			this.tabPage_bid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabBidHistory)).EndInit();
			this.tabBidHistory.ResumeLayout(false);
			this.pageBidHisPC.ResumeLayout(false);
			this.pageBidHisPC.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl_bidHistPC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewHistoryPC)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
			this.pageBidHisMobile.ResumeLayout(false);
			this.pageBidHisMobile.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl_bidHistMobile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewHistoryMobile)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pnlLabel)).EndInit();
			this.pnlLabel.ResumeLayout(false);
			this.tabPage_refresh.ResumeLayout(false);
			this.tabPage_refresh.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl_refreshHist)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView_refreshHist)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
			this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.PanelControl backgroundPanel;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage tabPage_bid;
        private DevExpress.XtraEditors.SimpleButton btn_exportBidHist;
        private DevExpress.XtraEditors.SimpleButton btn_bidSearch;
        private System.Windows.Forms.TextBox ipt_search;
        private DevExpress.XtraGrid.GridControl gridControl_bidHistPC;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewHistoryPC;
        private DevExpress.XtraGrid.Columns.GridColumn dateColumn;
        private DevExpress.XtraGrid.Columns.GridColumn accColumn;
        private DevExpress.XtraGrid.Columns.GridColumn planColumn;
        private DevExpress.XtraGrid.Columns.GridColumn unitColumn;
        private DevExpress.XtraGrid.Columns.GridColumn keywordColumn;
        private DevExpress.XtraGrid.Columns.GridColumn regionColumn;
        private DevExpress.XtraGrid.Columns.GridColumn currentBidColumn;
        private DevExpress.XtraGrid.Columns.GridColumn afterwardBidColumn;
        private DevExpress.XtraGrid.Columns.GridColumn currentRankInfoColumn;
        private DevExpress.XtraGrid.Columns.GridColumn afterwardRankInfoColumn;
        private DevExpress.XtraGrid.Columns.GridColumn strategyInfoCollumn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraTab.XtraTabPage tabPage_refresh;
        private DevExpress.XtraEditors.SimpleButton btn_exportRefreshHist;
        private DevExpress.XtraEditors.SimpleButton btn_searchRefreshHist;
        private System.Windows.Forms.TextBox ipt_Refresh;
        private DevExpress.XtraGrid.GridControl gridControl_refreshHist;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView_refreshHist;
        private DevExpress.XtraGrid.Columns.GridColumn RefreshTime;
        private DevExpress.XtraGrid.Columns.GridColumn AccName;
        private DevExpress.XtraGrid.Columns.GridColumn PlanName;
        private DevExpress.XtraGrid.Columns.GridColumn UnitName;
        private DevExpress.XtraGrid.Columns.GridColumn KeyWordName;
        private DevExpress.XtraGrid.Columns.GridColumn MatchType;
        private DevExpress.XtraGrid.Columns.GridColumn Price_num;
        private DevExpress.XtraGrid.Columns.GridColumn RealURL;
        private DevExpress.XtraGrid.Columns.GridColumn URL;
        private DevExpress.XtraGrid.Columns.GridColumn Status;
        private DevExpress.XtraGrid.Columns.GridColumn IsRefreshSuccess;
        private DevExpress.XtraEditors.SimpleButton btn_close;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView4;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit1;
        private DevExpress.XtraTab.XtraTabControl tabBidHistory;
        private DevExpress.XtraTab.XtraTabPage pageBidHisPC;
        private DevExpress.XtraTab.XtraTabPage pageBidHisMobile;
        private DevExpress.XtraEditors.SimpleButton btnHisMobile;
        private DevExpress.XtraGrid.GridControl gridControl_bidHistMobile;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewHistoryMobile;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn17;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView6;
        private DevExpress.XtraEditors.SimpleButton btnExportMobile;
        private System.Windows.Forms.TextBox txtHisMobile;
        private DevExpress.XtraEditors.PanelControl pnlLabel;
        private System.Windows.Forms.Label lblSeparate;
        private System.Windows.Forms.Label lblHisPC;
        private System.Windows.Forms.Label lblHisMobile;
        #endregion
    }
}
