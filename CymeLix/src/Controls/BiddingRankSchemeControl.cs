/*
 * Holds the fields for one user control's child controls: an account tree list, a tab control, a
 * strategy grid with its columns, check editors, context menu items, buttons and a bar manager
 * with a status bar. It also imports the Win32 GetWindowLong and SetWindowLong functions and
 * defines the two constants used with them, so a window's style bits can be read and rewritten
 * directly. The Dispose override releases the components container before handing off to the base
 * control.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraTab;
using DevExpress.XtraWaitForm;

using CymeLix.Properties;
using CymeLix.view;
using CymeLix.view.Controls;
using NorraTor.Interface;

using log4net;
using NorraTor.RENTETIX;

namespace CymeLix.Controls
{
    /// <summary>
    /// 竞价排名之监控方案Control
    /// </summary>
    public partial class BiddingRankSchemeControl : UserControl
    {
        /// <summary>
        /// Passing the index -16 to GetWindowLong or SetWindowLong selects the window's style value
        /// rather than another slot of its window data.
        /// </summary>
        const int GWL_STYLE = -16;
        /// <summary>
        /// WS_DISABLED is a single style bit. A window with this bit set receives no mouse or
        /// keyboard input, so reading the style, OR-ing or masking this bit and writing it back
        /// enables or disables a window at the Win32 level.
        /// </summary>
        const int WS_DISABLED = 0x08000000;

        /// <summary>
        /// Each child control is reachable only through these fields. A field stays null until
        /// something assigns it, so code that uses a control must run after that assignment.
        /// </summary>
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem rankSnapshotMenuItem;
        private System.Windows.Forms.ToolStripMenuItem delStrategyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem opHistoryMenuItem;
        /// <summary>
        /// accountTreeList has imageCollection_AccTreeNode declared as a separate field for node
        /// images. Grid status images sit in imageCollection_BidStatus and button images in
        /// imageCollection_Button.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList accountTreeList;
        private System.Windows.Forms.SplitContainer splitContainer;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraTab.XtraTabPage biddingSchemeTabPage;
        private DevExpress.XtraTab.XtraTabPage mediaAccountsTabPage;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.ImageComboBoxEdit schemeICBE;
        private DevExpress.XtraWaitForm.ProgressPanel loadingPnl;
        private DevExpress.Utils.ImageCollection imageCollection_AccTreeNode;
        private AccountInformationControl accInfoControl;
        private DevExpress.XtraEditors.HyperLinkEdit renameSchemeLink;
        private System.Windows.Forms.ToolStripMenuItem copyStrategyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteStrategyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem latestRankMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyKeywordMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private DevExpress.XtraEditors.SimpleButton fetchRankInfoBtn;
        private DevExpress.XtraBars.PopupControlContainer popupControlContainer;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar statusBar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.DropDownButton dropDownButton;
        /// <summary>
        /// This group of check editors is declared one per data item, such as max bid, last rank or
        /// match type. Their names parallel the strategy grid columns declared below, but this code
        /// creates no link between an editor and a column.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit maxBidCE;
        private DevExpress.XtraEditors.CheckEdit lastRankCE;
        private DevExpress.XtraEditors.CheckEdit lastBidCE;
        private DevExpress.XtraEditors.CheckEdit statusCE;
        private DevExpress.XtraEditors.CheckEdit matchtypeCE;
        private DevExpress.XtraEditors.CheckEdit unitCE;
        private DevExpress.XtraEditors.CheckEdit bidTargetCE;
        private DevExpress.XtraEditors.CheckEdit curRankCE;
        private DevExpress.XtraEditors.CheckEdit curBidCE;
        private DevExpress.XtraEditors.CheckEdit qualityCE;
        private DevExpress.XtraEditors.CheckEdit ispauseCE;
        private DevExpress.XtraEditors.CheckEdit keywordCE;
        private DevExpress.XtraEditors.CheckEdit planCE;
        private DevExpress.XtraEditors.CheckEdit bidResultCE;
        private DevExpress.XtraEditors.SimpleButton clearAllStrategyBtn;
        private System.Windows.Forms.ToolStripMenuItem bidNowMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private DevExpress.Utils.ImageCollection imageCollection_BidStatus;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label6;
        private BreadCrumbNavigationControl breadCrumbNavigationControl;
        private DevExpress.XtraBars.BarStaticItem statusStaticItem;
        private DevExpress.Utils.ImageCollection imageCollection_Button;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private CymeLix.view.Controls.StrategyControl strategyControl;
        private KeywordInfoPanel keywordInfoPanel;
        /// <summary>
        /// The grid view and the columns from colPlanName to colBidResult are declared separately
        /// from the grid control. A column shows in the grid only once it belongs to
        /// strategyGridView.
        /// </summary>
        private DevExpress.XtraGrid.GridControl strategyGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView strategyGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colPlanName;
        private DevExpress.XtraGrid.Columns.GridColumn colUnitName;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colMatchMode;
        private DevExpress.XtraGrid.Columns.GridColumn colIsPause;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colQuality;
        private DevExpress.XtraGrid.Columns.GridColumn colLastBid;
        private DevExpress.XtraGrid.Columns.GridColumn colCurrentBid;
        private DevExpress.XtraGrid.Columns.GridColumn colLastRankInfo;
        private DevExpress.XtraGrid.Columns.GridColumn colCurrentRankInfo;
        private DevExpress.XtraGrid.Columns.GridColumn colBidStrategyInfo;
        private DevExpress.XtraGrid.Columns.GridColumn colMaxBid;
        private DevExpress.XtraGrid.Columns.GridColumn colBidResult;
        private DevExpress.XtraEditors.SimpleButton delStrategyBtn;
        private DevExpress.XtraEditors.SimpleButton saveStrategyBtn;
        private DevExpress.XtraEditors.SimpleButton bidNowBtn;
        private CymeLix.view.Controls.PriceRatioControl priceRatioControl;
        private System.Windows.Forms.Label deviceLbl;
        private DevExpress.XtraEditors.ImageComboBoxEdit stategyFilterCbx;
        private DevExpress.XtraEditors.ImageComboBoxEdit regionCbx;
        private System.Windows.Forms.Label regionLbl;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarToolbarsListItem barToolbarsListItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem_domain;

        /// <summary>
        /// The value parameter is a 32-bit int, so this signature can only write 32-bit window
        /// data. SetWindowLong returns the previous value at the index, or 0 on failure.
        /// </summary>
        [DllImport("user32.dll ", EntryPoint = "SetWindowLong")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int wndproc);

        /// <summary>
        /// GetWindowLong returns the current value stored at nIndex. With GWL_STYLE that value is
        /// the style bits that WS_DISABLED is tested or combined against.
        /// </summary>
        [DllImport("user32.dll ", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// When disposing is true, the call came from an explicit Dispose and managed resources may
        /// be released. When it is false, only the base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components may never have been created, so it is released only when present.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call comes last so the owned components are released before the control
            // itself is torn down.
            base.Dispose(disposing);
        }
    }
}
