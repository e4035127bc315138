/*
 * Builds the main window: a menu whose items each open a modal dialog through showDialog, a hidden
 * top banner for the next timed bid, and the scheme control filling the rest. After the bid,
 * download and site dialogs close, the scheme control is refreshed. The first showing and a
 * ten-second timer both call showTimingPromote to keep the banner current. On close, the scheme
 * configuration is saved and crawling is stopped.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NorraTor.Function;
using CymeLix.Controls;
using CymeLix.Utils.Common;
using CymeLix.view.Controls;

namespace CymeLix.view
{
    /// <summary>
    /// 主窗口：竞价/账户界面（BiddingRankSchemeControl），菜单打开其他窗口，顶部显示下次定时竞价。
    /// </summary>
    public class FrmMain : XtraForm
    {
        private MenuStrip menuStrip;
        private TimingPromoteControl timingPromoteControl;
        private BiddingRankSchemeControl biddingRankSchemeControl;
        private System.Windows.Forms.Timer promoteTimer;

        public FrmMain()
        {
            InitializeComponent();
        }

        // the control marshals its drawing onto the window's thread, so it is filled once the window exists
        private void FrmMain_Load(object sender, EventArgs e)
        {
            biddingRankSchemeControl.CreateDataTable();
            biddingRankSchemeControl.InitSchemeItems();
            biddingRankSchemeControl.InitUI();
        }

        /// <summary>
        /// The fill control is added first and the menu last, so the menu docks topmost with the
        /// banner under it, and the scheme control takes whatever space remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.timingPromoteControl = new TimingPromoteControl();
            this.biddingRankSchemeControl = new BiddingRankSchemeControl();
            this.promoteTimer = new System.Windows.Forms.Timer();
            this.SuspendLayout();

            ToolStripMenuItem bidMenu = new ToolStripMenuItem("竞价(&B)");
            bidMenu.DropDownItems.Add("执行方案", null, (s, e) => showBid(BidMode.Normal));
            bidMenu.DropDownItems.Add("循环竞价", null, (s, e) => showBid(BidMode.Cycle));
            bidMenu.DropDownItems.Add(new ToolStripSeparator());
            bidMenu.DropDownItems.Add("竞价历史", null, (s, e) => showBidHist());
            ToolStripMenuItem accountMenu = new ToolStripMenuItem("账户(&A)");
            accountMenu.DropDownItems.Add("下载账户数据", null, (s, e) => showDownloadAccountInfo());
            accountMenu.DropDownItems.Add("上传跟踪URL", null, (s, e) => showDialog(new FrmTrackingURL()));
            ToolStripMenuItem settingMenu = new ToolStripMenuItem("设置(&S)");
            settingMenu.DropDownItems.Add("推广域名与最高出价", null, (s, e) => showSetCorpSite());
            ToolStripMenuItem helpMenu = new ToolStripMenuItem("帮助(&H)");
            helpMenu.DropDownItems.Add("访问网站", null, (s, e) => GlobalSetting.ForwardToWeb());
            helpMenu.DropDownItems.Add("关于", null, (s, e) => showDialog(new FrmAbout()));
            this.menuStrip.Items.AddRange(new ToolStripItem[] { bidMenu, accountMenu, settingMenu, helpMenu });
            this.menuStrip.Dock = DockStyle.Top;

            this.timingPromoteControl.Dock = DockStyle.Top;
            this.timingPromoteControl.Visible = false;
            this.biddingRankSchemeControl.Dock = DockStyle.Fill;

            this.promoteTimer.Interval = 10000;
            this.promoteTimer.Tick += (s, e) => showTimingPromote();

            this.Controls.Add(this.biddingRankSchemeControl);
            this.Controls.Add(this.timingPromoteControl);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.ClientSize = new Size(1300, 640);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Name = "FrmMain";
            this.Text = "竞价 " + GlobalSetting.VersionStr;
            this.Load += new EventHandler(this.FrmMain_Load);
            this.Shown += (s, e) => { showTimingPromote(); promoteTimer.Start(); };
            this.FormClosed += (s, e) => { SchemeUtil.GetInstance().SaveUserSchemeConfiguration(); CrawlUtil.GetInstance().Stop(); };
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        // the banner shows the next timed bid while a timed task is on
        private void showTimingPromote()
        {
            Entity.TimingTaskInfo info = TimingTaskManager.GetInstance().TimingTaskInfo;
            // The banner is shown only when a task info exists, its timer is valid and a run time
            // has been set; any other case hides it again, so a cancelled timed bid removes the
            // banner on the next tick.
            if (info != null && info.TimerValid && info.RunningTime != DateTime.MinValue)
            {
                timingPromoteControl.RunningTime = info.RunningTime;
                timingPromoteControl.Visible = true;
            }
            else timingPromoteControl.Visible = false;
        }

        /// <summary>
        /// The form is disposed when the modal call returns, even if it throws; errors are logged
        /// and swallowed, so callers go on to their refresh steps either way.
        /// </summary>
        private void showDialog(Form frm)
        {
            try
            {
                using (frm)
                    frm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        private void showBid(BidMode mode)
        {
            // The dialog is built for the current scheme, in the mode chosen from the menu (Normal
            // or Cycle).
            FrmBid frm = new FrmBid(SchemeUtil.GetInstance().Scheme);
            frm.Mode = mode;
            showDialog(frm);
            // the window shows the bid's prices and may have stored a timed bid
            biddingRankSchemeControl.RefreshAfterBid();
            biddingRankSchemeControl.InitTimingTaskManager();
            showTimingPromote();
        }

        private void showBidHist()
        {
            FrmBidHist frm = new FrmBidHist();
            frm.ScheamID = SchemeUtil.GetInstance().Scheme;
            showDialog(frm);
        }

        private void showDownloadAccountInfo()
        {
            FrmDownloadAccountInfo frm = new FrmDownloadAccountInfo();
            frm.AccInfoList = GlobalSetting.AccountList;
            showDialog(frm);
            // InitUIAfterDownload runs on a new thread, so this menu handler returns without
            // waiting for the reload.
            new Thread(biddingRankSchemeControl.InitUIAfterDownload).Start();
        }

        private void showSetCorpSite()
        {
            showDialog(new FrmSetCorpSite());
            // Runs once the settings dialog has closed, whether or not the dialog saved anything.
            biddingRankSchemeControl.SetBar_domain();
        }
    }
}
