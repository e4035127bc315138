/*
 * Runs the bid form through a bid run, with separate paths for the normal, cycle and timing modes.
 * When the form is shown and when a scheme is picked, a load thread starts. The execute buttons
 * run work on an STA thread. The thread-pool callbacks use Invoke to move progress, round start
 * and round end back onto the UI thread. Choosing a non-default agent region sets bidTool.MyProxy
 * and checks that proxy on a background thread. Closing the form while running asks for
 * confirmation, interrupts the pool, flags bidTool to break and cancels the close, so the form
 * stays open while work winds down. The shared crawl client is stopped only when a close actually
 * goes ahead.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using NorraTor.Function;
using System.Web;
using System.Threading;
using CymeLix.Utils.Biz.Bid;
using CymeLix.Entity;
using GarraVia.Entity;
using CymeLix.Utils.Common;
using CymeLix.view.Forms;
using CymeLix.Localization;
using CymeLix.Controls;
using CymeLix.config;
using DevExpress.XtraEditors;

namespace CymeLix.view
{
    public partial class FrmBid : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Before a normal run starts, sets the progress bar maximum to SharedArgCount times
        /// bidSectionCnt, so 3 and 50 give 150 steps. Invoke puts the UI updates on the form's
        /// thread, so this can be called from a worker thread.
        /// </summary>
        void threadPool_beforeStart_normal()
        {
            Invoke(new MethodInvoker(() =>
            {

                progressBar.Properties.Maximum = SharedArgCount*bidSectionCnt;
                // Only cycle mode writes a round-start line, with the start time and roundCnt, to
                // the second display box.
                if (Mode == BidMode.Cycle)
                {
                    writeDisplayBox(displayBox2, string.Format("{0}  第{1}轮竞价开始\r\n", execute_startTime.ToString("yyyy/MM/dd HH:mm"), roundCnt));
                }
                lb_cycleBidMsg.Visible = true;
                // In a normal run the round label is shown but left blank.
                lb_cycleBidMsg.Text = string.Empty;
            }));
        }
        /// <summary>
        /// Before each cycle round, resets the per-round view so that no earlier round shows
        /// through: round label, start time, clock, hidden finish fields, empty displayBox1 and a
        /// zeroed progress bar.
        /// </summary>
        void threadPool_beforeStart_cycle()
        {
            Invoke(new MethodInvoker(() =>
            {

                progressBar.Properties.Maximum = SharedArgCount * bidSectionCnt;
                if (Mode == BidMode.Cycle)
                {
                    writeDisplayBox(displayBox2, string.Format("{0}  第{1}轮竞价开始\r\n", execute_startTime.ToString("yyyy/MM/dd HH:mm"), roundCnt));
                }
                lb_cycleBidMsg.Visible = true;
                lb_cycleBidMsg.Text = string.Format("正在进行第{0}轮竞价",roundCnt);
                
                txt_execute_startTime.Text = execute_startTime.ToString("yyyy/MM/dd HH:mm:ss");
                timer.Start();//启动时间计时器
                txt_finish_cap.Visible = false;
                txt_finish_time.Visible = false;
                displayBox1.Text = string.Empty;//先清空display box
                progressBar.EditValue = 0;//重置进度条
            }));
        }

        /// <summary>
        /// Reads the combo's EditValue as a city id. Only a positive id gives a region: "110"
        /// yields RemoteRegion(110, the combo text), while "abc" fails TryParse, leaves 0, and the
        /// method returns null.
        /// </summary>
        RemoteRegion getRegion(ImageComboBoxEdit cmbAgent)
        {
            RemoteRegion region = null;
            string cityIdStr = cmbAgent.EditValue.ToString();
            int cityId = 0;
            int.TryParse(cityIdStr, out cityId);
            if (cityId != 0 && cityId>0)
            {
                region = new RemoteRegion(cityId, cmbAgent.Text);
            }
            return region;
        }



        /// <summary>
        /// The end of a normal run hands off to afterBidCompleted on the UI thread.
        /// </summary>
        void threadPool_AllTaskEndded_normal()
        {
            Invoke(new MethodInvoker(() =>
            {
                afterBidCompleted();
            }));
        }

        /// <summary>
        /// In cycle mode the end of a round shows the finish time, the round's summary and a full
        /// progress bar, and stops the clock. Nothing else is done after the round.
        /// </summary>
        void threadPool_AllTaskEndded_cycle()
        {
            Invoke(new MethodInvoker(() =>
            {
                this.txt_finish_time.Visible = true;
                this.txt_finish_cap.Visible = true;
                // The round summary comes from the shared BidStatistics instance.
                showRoundEnd(BidStatistics.GetInstance());
                timer.Stop();
            }));
        }

        /// <summary>
        /// Three outcomes. If running and the user confirms, the form is kept open while the work
        /// is stopped. If running and the user declines, the close is cancelled. If not running,
        /// resources are released and the form closes.
        /// </summary>
        private void FrmBidExcution_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                if (running)
                {
                    SmbMessageBox msgHelper = new SmbMessageBox();
                    string msg = null;
                    if (mode == BidMode.Cycle)
                        msg = "您确定要停止循环竞价操作吗吗？";
                    else
                        msg = "确定停止此次竞价调整吗？";
                    DialogResult result = msgHelper.Show(msg, "停止", MessageBoxButtons.OKCancel);
                    if (result == DialogResult.OK)
                    {
                        // Both cancel flags are set before the pool is interrupted, and this
                        // happens whether or not the bid has completed.
                        cancelBid = true;
                        b_isCanceled = true;
                        // After an incomplete bid, the pool is interrupted, the clock stops, a
                        // "stopping" panel is shown and bidTool is told to break. The close button
                        // is disabled so a second close can't be issued during the wind-down.
                        if (!isBidCompleted)
                        {
                            try
                            {
                                //停止execute normal线程池
                                threadPool.InterruptQueue();
                                timer.Stop();
                                timer.Enabled = false;
                                progressPanel1.Caption = "正在终止调价";
                                progressPanel1.Description = "请稍等...";
                                progressPanel1.Visible = true;
                                //循环调价停止执行
                                bidTool.IsBreakAll = true;
                                this.btn_closeCancel.Enabled = false;
                            }
                            catch (Exception ce)
                            {
                                CLLog.Error(ce.Message, ce);
                            }
                            // e.Cancel is set even if the interrupt threw, so the form still stays
                            // open.
                            e.Cancel = true;
                        }
                    }
                    else
                        e.Cancel = true;
                }
                else
                {
                    // When idle, stops the timer, drops the keyword list if nothing was executed,
                    // and aborts a load thread that is still running.
                    if (timer.Enabled)
                        timer.Enabled = false;
                    if (!executeYn)
                    {
                        keywordList.Clear();
                        keywordList = null;
                    }
                    if (loadThread != null && loadThread.ThreadState == ThreadState.Running)
                    {
                        loadThread.Abort();
                    }
                }
                // The crawler is stopped only when the close proceeds; a cancelled close leaves it
                // running for the ongoing work.
                if(!e.Cancel)
                    CrawlUtil.GetInstance().Stop();
            }
            catch (Exception ee)
            {
                // Any exception is logged. The form then closes unless e.Cancel was already set.
                CLLog.Error(ee.Message, ee);
            }
        }

        /// <summary>
        /// Marks every key as handled, so the tab control does no keyboard handling of its own.
        /// </summary>
        private void xtraTabControl1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Switches to the execute tab, records the start time and runs execute_normal on a new
        /// worker thread.
        /// </summary>
        private void btn_execute_Click(object sender, EventArgs e)
        {
            xtraTabControl1.SelectedTabPage = this.tabPage_execute;

            execute_startTime = DateTime.Now;
            Invoke(new MethodInvoker(() =>
            {
                txt_execute_startTime.Text = execute_startTime.ToString("yyyy/MM/dd HH:mm:ss");
            }));

            // Timing mode already started the clock in FrmBid_Shown.
            if (!bidInstantly && mode != BidMode.Timing)//如果不是 立即调价   启用计时器
            {
                timer.Enabled = true;
                timer.Start();//启动时间计时器
            }
            workThread = new Thread(execute_normal);
            // The apartment state has to be set before Start, because a thread's apartment state
            // can't change once the thread is running.
            workThread.ApartmentState = System.Threading.ApartmentState.STA;
            workThread.Start();
        }
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btn_history_Click(object sender, EventArgs e)
        {
            FrmBidHist historyBidUI = new FrmBidHist();
            historyBidUI.ScheamID = SchemeUtil.GetInstance().Scheme;
            historyBidUI.ShowDialog();
        }

        /// <summary>
        /// A region missing from defaultRegions has its proxy taken from proxyDic and checked off
        /// the UI thread. A default region clears the proxy, and execute is enabled only if
        /// keywords are loaded.
        /// </summary>
        private void cmb_Agent1_SelectedValueChanged(object sender, EventArgs e)
        {
            string selectedRegion = this.cmb_Agent1.Text;
            if (!defaultRegions.ContainsKey(selectedRegion))
            {
                //proxy validity check
                bidTool.MyProxy = proxyDic[selectedRegion];
                // Replaces the workThread reference with the checker thread.
                workThread = new Thread(checkProxyValidation);
                workThread.Start();
            }
            else
            {
                if (bidTool != null)
                    bidTool.MyProxy = null;

                this.lb_proxyMsg1.Visible = false;
                if (keywordList.Count > 0) this.btn_execute.Enabled = true;
            }
        }

        /// <summary>
        /// 检测代理服务器是否可用
        /// </summary>
        void checkProxyValidation()
        {
            // A parameterless overload, so it can be used as a ThreadStart; it binds the first
            // tab's combo and label.
            checkProxyValidation(cmb_Agent1, lb_proxyMsg1);
        }

        /// <summary>
        /// Works in three steps: lock the UI through Invoke, run the blocking check on the calling
        /// thread, then apply the result through Invoke. The msg argument, filled by ref, is shown
        /// on success or in the error box on failure.
        /// </summary>
        private void checkProxyValidation(ImageComboBoxEdit cmbAgent, LabelControl lbProxyMsg)
        {
            string msg = string.Empty;
            bool isValid = true;
            Invoke(new MethodInvoker(() =>
            {
                EnableControls(false);
                progressPanel1.Description = "正在检查代理服务器的可用性...";
                this.progressPanel1.Visible = true;
                cmbAgent.Enabled = false;
                this.btn_execute.Enabled = false;
                this.btn_cycleExecute.Enabled = false;
                lbProxyMsg.Visible = false;
            }));
            
            // Runs outside Invoke, so the UI thread stays responsive while the proxy is probed.
            isValid = ProxyConfig.IsProxyAvailable(bidTool.MyProxy, ref msg);

            Invoke(new MethodInvoker(() =>
            {
                if (isValid)
                {
                    cmbAgent.Enabled = true;
                    // For the default-proxy entry the label text is cleared instead of showing the
                    // check message.
                    if (cmbAgent.Text != Language.FrmBid_Msg_SelectLocationOfDefaultProxy)
                    {
                        lbProxyMsg.Text = msg;
                        lbProxyMsg.Visible = true;
                    }
                    else {
                        lbProxyMsg.Text = string.Empty;
                    }
                    
                    this.btn_execute.Enabled = true;
                    this.btn_cycleExecute.Enabled = true;
                }
                else
                {
                    SmbMessageBox.ShowErr(msg, "warning");
                    // On failure the combo text falls back to the first default region key, and
                    // both execute buttons stay disabled.
                    cmbAgent.SelectedText = defaultRegions.Keys.First();
                    cmbAgent.Enabled = true;
                    this.btn_execute.Enabled = false;
                    this.btn_cycleExecute.Enabled = false;
                }
                this.progressPanel1.Visible = false;
                EnableControls(true);
            }));
        }

        private void btn_previous_Click(object sender, EventArgs e)
        {
            this.xtraTabControl1.SelectedTabPage = tabPage1;
        }

        private void btn_closeCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Sets up the shared web client with the first account's name and password, hides it and
        /// moves its browser. It then sets the timer from bidInstantly and starts the load thread
        /// that matches the mode.
        /// </summary>
        private void FrmBid_Shown(object sender, EventArgs e)
        {
            CrawlUtil.GetInstance().GetWebClient();
            CrawlUtil.GetInstance().GetWebClient().SetUserName(GlobalSetting.AccountList[0].Accname);
            CrawlUtil.GetInstance().GetWebClient().SetPassWord(GlobalSetting.AccountList[0].Accpass);
            CrawlUtil.GetInstance().GetWebClient().SetVisible(false);
            CrawlUtil.GetInstance().GetWebClient().MoveWebBrowserToNewForm();
            if (bidInstantly)
                timer.Enabled = true;
            else
                timer.Enabled =false;

            if (Mode == BidMode.Normal)
            {
                CLLog.Error("运行执行方案、立即竞价。");
                loadThread = new Thread(load_normal);
                loadThread.Start();
            }
            else if (mode == BidMode.Cycle)
            {
                CLLog.Error("运行循环竞价。");
                loadThread = new Thread(load_cycle);
                loadThread.Start();
            }
            else if (mode == BidMode.Timing)
            {
                // Timing mode always starts the clock, overriding the bidInstantly setting above.
                timer.Enabled = true;
                timer.Start();
                CLLog.Error("运行定时竞价。");
                loadThread = new Thread(load_timing);
                loadThread.Start();
            }
        }

        /// <summary>
        /// Returns the browser to its parent form and clears the crawl-by-service and bidding flags
        /// on the shared crawl objects.
        /// </summary>
        private void FrmBid_FormClosed(object sender, FormClosedEventArgs e)
        {
            CrawlUtil.GetInstance().GetWebClient().BackWebBrowserParentForm();
            CrawlUtil.GetInstance().IsCrawlByService = false;
            CrawlUtil.GetInstance().GetWebClient().IsBidding = false;
            if (CrawlUtil.GetInstance().GetWebClient() != null && !CrawlUtil.GetInstance().GetWebClient().isReadyForCrawler())
            {
            }
        }

        /// <summary>
        /// A confirmed scheme choice updates the shared SchemeUtil, sets the agent combo to the
        /// scheme's mapped region, and reloads the data on a new load_normal thread.
        /// </summary>
        private void labelControl6_Click(object sender, EventArgs e)
        {
            FrmSelectScheme scheme = new FrmSelectScheme();
            scheme.SchemeId = SchemeUtil.GetInstance().Scheme;
            if (scheme.ShowDialog() == DialogResult.OK)
            {
                SchemeUtil.GetInstance().Scheme = scheme.SchemeId;
                cmb_Agent1.EditValue = CustomSetting.GetInstance().RegionMapping[scheme.SchemeId];
                lbSchemeCap1.Text = SchemeUtil.GetInstance().GetSchemeName();
                loadThread = new Thread(load_normal);
                loadThread.Start();
            }
        }

        /// <summary>
        /// The cycle-tab counterpart: it updates the second combo and caption and reloads with
        /// load_cycle.
        /// </summary>
        private void lb_selectScheme2_Click(object sender, EventArgs e)
        {
            FrmSelectScheme scheme = new FrmSelectScheme();
            scheme.SchemeId = SchemeUtil.GetInstance().Scheme;
            if (scheme.ShowDialog() == DialogResult.OK)
            {
                SchemeUtil.GetInstance().Scheme = scheme.SchemeId;
                cmb_Agent2.EditValue = CustomSetting.GetInstance().RegionMapping[scheme.SchemeId];
                lbSchemeCap2.Text = SchemeUtil.GetInstance().GetSchemeName();                
                loadThread = new Thread(load_cycle);
                loadThread.Start();
            }
        }

        /// <summary>
        /// Unlike btn_execute_Click, this always starts the clock before running execute_cycle on
        /// an STA thread.
        /// </summary>
        private void btn_cycleExecute_Click(object sender, EventArgs e)
        {
            xtraTabControl1.SelectedTabPage = this.tabPage_execute;
            execute_startTime = DateTime.Now;
            timer.Enabled = true;
            timer.Start();//启动时间计时器
            workThread = new Thread(execute_cycle);
            workThread.ApartmentState = System.Threading.ApartmentState.STA;
            workThread.Start();
        }

        private void cmb_Agent2_SelectedValueChanged(object sender, EventArgs e)
        {
            string selectedRegion = this.cmb_Agent2.Text;
            if (!defaultRegions.ContainsKey(selectedRegion))
            {
                //proxy validity check
                bidTool.MyProxy = proxyDic[selectedRegion];
                // A lambda passes the cycle tab's combo and label to the shared checker.
                workThread = new Thread(() => checkProxyValidation(cmb_Agent2, lb_proxyMsg2));
                workThread.Start();
            }
            else
            {
                if (bidTool != null)
                    bidTool.MyProxy = null;

                lb_proxyMsg2.Visible = false;
                // On the cycle tab only the cycle execute button is enabled.
                if (keywordList.Count > 0) this.btn_cycleExecute.Enabled = true;
            }
        }

        private void btn_cancel1_Click(object sender, EventArgs e)
        {
            // Restores the scheme id the form opened with before closing, so a scheme chosen here
            // does not remain in the shared SchemeUtil.
            SchemeUtil.GetInstance().Scheme = initSchemeId;
            this.Close();
        }

        private void simpleButton1_Click_1(object sender, EventArgs e)
        {
            SchemeUtil.GetInstance().Scheme = initSchemeId;
            this.Close();
        }

        private void btn_executeOption_Click(object sender, EventArgs e)
        {
            // Passes null for both arguments, since btn_execute_Click reads neither.
            btn_execute_Click(null, null);
        }

        #region link label
        private void linklabel_MouseEnter(object sender, EventArgs e)
        {
            LinkLabel ll = sender as LinkLabel;
            // While hovered, the first two characters become the link area.
            ll.LinkArea = new LinkArea(0, 2);
        }

        private void linklabel_MouseLeave(object sender, EventArgs e)
        {
            LinkLabel ll = sender as LinkLabel;
            // LinkArea(0, 0) leaves no link text once the pointer leaves.
            ll.LinkArea = new LinkArea(0, 0);
        }
        #endregion

        /// <summary>
        /// Changes the WS_DISABLED bit in the native window style rather than the Enabled property,
        /// so Control.Enabled does not reflect the change. Reading c.Handle creates the handle if
        /// it doesn't exist yet. Enabling clears the bit with an AND of its complement, and
        /// disabling adds the flag to the current style value.
        /// </summary>
        private void SetControlEnabled(Control c, bool enabled)
        {
            if (enabled)
            {
                SetWindowLong(c.Handle, GWL_STYLE, (~WS_DISABLED) & GetWindowLong(c.Handle, GWL_STYLE));
            }
            else
            {
                SetWindowLong(c.Handle, GWL_STYLE, WS_DISABLED + GetWindowLong(c.Handle, GWL_STYLE));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's components only on an explicit dispose, then lets the base
            // form release the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
