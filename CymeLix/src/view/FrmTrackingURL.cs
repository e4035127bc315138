/*
 * Runs a two-page wizard that uploads tracking code for media accounts. The first page, whose tab
 * headers are hidden, lists the current user's accounts with SE equal to 1, all pre-checked. The
 * second page shows one TrackingURLControl per checked account. The caption of btnNext holds the
 * state, 开始 then 取消 then 关闭, and selectedTabPage branches on it. A background thread in Start
 * walks the rows, calling Init on them while fewer than iCount are running, and each row's
 * Completed event lowers that count until every row reports Status 1 or 2.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NorraTor.Common;
using CymeLix.Controls;
using NorraTor.Entity;
using NorraTor.Function;

namespace CymeLix.view
{
    public partial class FrmTrackingURL : DevExpress.XtraEditors.XtraForm
    {
        #region 参数
        /// <summary>
        /// These control fields are created and laid out by InitializeComponent in the designer
        /// half of this partial class.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraTab.XtraTabPage firstTabPage;
        private DevExpress.XtraTab.XtraTabPage secondTabPage;
        private Panel pnlFill;
        private DevExpress.XtraEditors.SimpleButton btnCheckhistory;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private CheckAccountList checkAccount;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private Panel pnlControl;
        private DevExpress.XtraEditors.LabelControl lblProgress;
        /// <summary>
        /// Position of the next row in pnlControl that Start will look at; it only increases, so
        /// each row is visited once per run.
        /// </summary>
        private int iIndex = 0;
        /// <summary>
        /// Rows started by Start and not yet reported through Completed; the worker thread raises
        /// it and trackingControl_Completed lowers it.
        /// </summary>
        private int iNowCount = 0;
        private int iCount = 1;      //媒介账户最大并发数量

        /// <summary>
        /// Runs Start; it is marked as a background thread in selectedTabPage, so it does not keep
        /// the process alive on exit.
        /// </summary>
        private System.Threading.Thread thread = null;
        #endregion


        #region 构造方法
        public FrmTrackingURL()
        {
            InitializeComponent();
        }
        #endregion

        #region 函数
        private void FrmTrackingURL_Load(object sender, EventArgs e)
        {
            checkAccount.DataSource = getAccInfo();
            checkAccount.SetCheckedAll();
            checkAccount.CheckedEvent += new CheckEventHandler(checkAccountList_CheckedEvent);
        }

        private void FrmTrackingURL_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // 取消 means a run is in progress, so closing is blocked unless the user confirms
                // cancellation; if an exception is logged, the close goes ahead.
                if (btnNext.Text == "取消")
                {
                    if (!CheckCancelDownLoading())
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);

            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Stays disabled while the handler runs, which may start the worker or wait on a modal
            // confirmation.
            btnNext.Enabled = false;
            selectedTabPage(this.btnNext.Text);
            this.btnNext.Enabled = true;
        }

        private void btnCheckhistory_Click(object sender, EventArgs e)
        {
            FrmBidHist fn = new FrmBidHist();
            fn.LoadType = 2;
            fn.ShowDialog();
        } 

        /// <summary>
        /// 选择账户列表项时触发事件
        /// </summary>
        private void checkAccountList_CheckedEvent()
        {
            // Next is usable only while the list's Check flag is true.
            btnNext.Enabled = checkAccount.Check;
        }
        /// <summary>
        /// 设置Tab页
        /// </summary>
        /// <param name="btnName"></param>
        private void selectedTabPage(string btnName)
        {
            if (btnName == "开始")
            {
                // Rows must exist before the thread starts, because Start's loop ends once iIndex
                // reaches pnlControl.Controls.Count.
                AddControl();//添加Control
                //启动线程
                thread = new System.Threading.Thread(new System.Threading.ThreadStart(Start));//獲得新線程的委託到另外一個方法
                thread.IsBackground = true;
                thread.Start();//啟動線程
                this.xtraTabControl.SelectedTabPage = this.secondTabPage;

            }
            else if (btnName == "取消")
            {
                CheckCancelDownLoading();
            }
            else if (btnName == "关闭")
            {
                this.Close();
            }
        }
        /// <summary>
        /// 添加Control
        /// </summary>
        private void AddControl()
        {
            List<ZallaBexInfo> lstAccinfo = checkAccount.CheckedItems;
            try
            {
                if (lstAccinfo.Count > 0)
                {
                    // Switches to cancel mode only when at least one account is checked.
                    btnNext.Text = "取消";
                    this.pnlControl.Controls.Clear();
                    for (int i = 0; i < lstAccinfo.Count; i++)
                    {
                        ZallaBexInfo accountInfo = lstAccinfo[i];
                        TrackingURLControl trackingControl = new TrackingURLControl();
                        // An account with Status 1 gets the paused suffix on its row label.
                        trackingControl.AccName = accountInfo.Status == 1 ? accountInfo.Accname + "(暂停)" : accountInfo.Accname;
                        trackingControl.Accid = accountInfo.Accid;
                        trackingControl.PassWord = accountInfo.Accpass;
                        trackingControl.Token = accountInfo.Token;

                        // Rows stack with a 3-pixel gap below an 8-pixel top margin, for example
                        // with Height 30: i=0 at y 8, i=1 at 41, i=2 at 74.
                        if (i == 0)//第一列从上边距8开始排，
                        {
                            trackingControl.Location = new System.Drawing.Point(10, i * trackingControl.Height + 8); ;
                        }
                        else
                        {
                            trackingControl.Location = new System.Drawing.Point(10, i * (trackingControl.Height + 3) + 8); ;
                        }

                        //下载完成处理
                        trackingControl.Completed += new CompleteEventHandler(trackingControl_Completed);

                        pnlControl.Controls.Add(trackingControl);
                    }
                }
            }
            catch (Exception ex)
            {
                NorraTor.Function.CLLog.Error("AddControl()时发生错误！", ex);
            }

        }

        public void trackingControl_Completed()
        {

            iNowCount--;
            int ic = 0;
            // Status 1 and 2 count as finished here; cancellation leaves the same two states
            // untouched.
            foreach (TrackingURLControl control in pnlControl.Controls)
            {
                if (control.Status == 1 || control.Status == 2)
                {
                    ic++;
                }
            }

            if (pnlControl.Controls.Count == ic)
            {
                // Invoke runs setControlText on the form's thread, whichever thread raised
                // Completed.
                this.Invoke(new MethodInvoker(() =>
                {
                    setControlText();
                }));//Main Thread 執行Label改變Text屬性
            }

        }

        /// <summary>
        /// 启动下载
        /// </summary>
        private void Start()
        {
            TrackingURLControl trackingControl = null;
            // With iCount 1 and rows A and B, A is started and iIndex moves to 1; B then waits,
            // polling every 500 ms, until A's Completed drops iNowCount back to 0.
            while (iIndex < this.pnlControl.Controls.Count)
            {               
                if (this.iNowCount < this.iCount)
                {
                    if (this.pnlControl.Controls[iIndex] is TrackingURLControl)
                    {
                        trackingControl = this.pnlControl.Controls[iIndex] as TrackingURLControl;
                        // Rows not at Status -1 are passed over without counting as running.
                        if (trackingControl.Status == -1)
                        {
                            trackingControl.Init();
                            this.iNowCount++;
                        }
                    }
                    this.iIndex++;
                }
                else
                {
                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// 发送取消信息
        /// </summary>
        /// <returns></returns>
        private bool CheckCancelDownLoading()
        {
            bool bCancelSucc = false;
            try
            {
                string msg = "您确定要取消上传追踪代码吗？";
                FrmMessageInfo fm = new FrmMessageInfo(msg);
                fm.ShowDialog();
                if (fm.DialogResult == DialogResult.OK)
                {
                    bCancelSucc = true;
                    // Unhooked so that the close set off by DialogResult below, or any later
                    // close, does not ask again.
                    this.FormClosing -= new FormClosingEventHandler(FrmTrackingURL_FormClosing);

                    foreach (TrackingURLControl control in pnlControl.Controls)
                    {
                        // Only unfinished rows are marked as cancelled.
                        if (control.Status != 1 && control.Status != 2)                        
                        {
                            control.SetCancleDownLoadMsg("已取消", "DownLoadCancel.png");
                        }
                    }

                    this.setControlText();

                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception e)
            {
                NorraTor.Function.CLLog.Error("FrmTrackingURL.CheckCancelDownLoading()时发生错误！", e);
                bCancelSucc = false;
            }

            // True only when the user confirmed and no exception occurred.
            return bCancelSucc;
        }

        private void setControlText()
        {
            // After this, the next click on btnNext closes the form.
            btnNext.Text = "关闭";
            this.btnCheckhistory.Visible = true;
            btnCheckhistory.Refresh();
            this.lblProgress.Text = "上传完成";
            // Handles pending messages so the new captions and the history button repaint at once.
            System.Windows.Forms.Application.DoEvents();
        }

        private List<ZallaBexInfo> getAccInfo()
        {
            List<ZallaBexInfo> list = new List<ZallaBexInfo>();

            foreach (ZallaBexInfo accinfo in UserInfoHelper.GetInstance().Account.CurUserAccountInfo)
            {
                // Only accounts with SE equal to 1 are offered for selection.
                if (accinfo.SE != 1)
                    continue;

                list.Add(accinfo);
            }

            return list;
        }
        #endregion

        private void xtraTabControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Left and Right are swallowed so the keyboard cannot move between pages, which change
            // only through selectedTabPage.
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                e.Handled = true;
            }
        }
    }
}
