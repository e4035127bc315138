/*
 * Dialog that lets the user pick media accounts and downloads them, tracking progress per account.
 * On load, a background thread refreshes account info and fills the checklist with the accounts
 * whose SE is 1, all checked. The single button's text holds the state. Starting creates one
 * AccountDownloadControl per checked account in pnlControl. A scheduler thread then starts at most
 * three at a time, while a second thread polls their Status, saves finished downloads and counts
 * the accounts done. Cancelling aborts both threads, marks unfinished controls as cancelled and
 * writes cancel records, inserting or updating depending on whether the account already has a
 * stored result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

using CymeLix.Controls;
using CymeLix.Dao;
using NorraTor.Entity;
using NorraTor.Login;
using NorraTor.DataController;
using NorraTor.Function;
using NorraTor.Common;


namespace CymeLix.view
{
    public partial class FrmDownloadAccountInfo : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Built once per form instance from the current user's data path and ends with a trailing
        /// backslash.
        /// </summary>
        private string filepath = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + @"\BatchData\local\";

        /// <summary>
        /// Snapshot of the checklist taken when the download starts; its Count is the total that
        /// both the cancel handler and WaitSaveData compare their finished counts against.
        /// </summary>
        List<ZallaBexInfo> checkedItems = null;

        /// <summary>
        /// Polls the controls and saves their data; aborted on cancel and when the user presses the
        /// close button.
        /// </summary>
        Thread threadSaveDB;
        /// <summary>
        /// Starts controls in batches; aborted on cancel.
        /// </summary>
        Thread threadDownload;
        /// <summary>
        /// Runs GetallAccount off the UI thread at load.
        /// </summary>
        Thread threadGetAccount;

        /// <summary>
        /// Position in pnlControl.Controls of the next control StartDownload will examine; it only
        /// moves forward, so each control is visited once.
        /// </summary>
        int iIndex = 0;//下载索引
        /// <summary>
        /// Controls started but not yet finished: StartDownload increments it on Init and the
        /// DownLoadFinished handler decrements it.
        /// </summary>
        int iNowCount = 0;//当前下载数量
        /// <summary>
        /// Cap on iNowCount; while it is reached, StartDownload waits in 500 ms steps.
        /// </summary>
        int iCount = 3;//下载线程数
        /// <summary>
        /// Account IDs that already have a stored download result, read when the download starts;
        /// cancel records for these are updated rather than inserted, and the same list is handed
        /// to every control.
        /// </summary>
        private List<int> accidList = null;
        public FrmDownloadAccountInfo()
        {
            InitializeComponent();
        }
        private List<ZallaBexInfo> accInfoList = null;
        /// <summary>
        /// Must be assigned before the form loads, because getAccInfo enumerates the backing field
        /// with foreach, which throws on null.
        /// </summary>
        public List<ZallaBexInfo> AccInfoList
        {
            get { return accInfoList; }
            set { accInfoList = value; }
        }

        #region Form事件
        
        #region Load
        /// <summary>
        /// 加载
        /// </summary>
        private void FrmDownloadAccountInfo_Load(object sender, EventArgs e)
        {
            // IsBackground keeps this thread from holding the process open if the form goes away
            // while it runs.
            threadGetAccount = new Thread(GetallAccount);
            threadGetAccount.IsBackground = true;
            threadGetAccount.Start();
        }
        #endregion

        #region FormClosing
        /// <summary>
        /// FormClosing
        /// </summary>
        private void FrmDownloadAccountInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The button carries this text only while a download is running, so closing
                // mid-download asks for confirmation first; declining keeps the form open.
                if (btnPageNext.Text == "全部取消")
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
        #endregion

        #region 下一步按钮
        private void btnPageNext_Click(object sender, EventArgs e)
        {
            // The button's current text chooses the action in selectedTabPage.
            selectedTabPage(this.btnPageNext.Text);
        }
        #endregion

        private void llblSetAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Builds a web address carrying the encrypted user ID and password, the user's CID,
            // and a key made by encrypting the CID joined to today's date as yyyyMMdd, then opens
            // it.
            string url = string.Format("http://c.sem-portal.example/View/LoginToPage.aspx?userName={0}&password={1}&cid={2}&masterResourceId=12&subResourceId=61&key={3}",
                AGSecurity.Encrypt(UserInfoHelper.GetInstance().Account.AuthHeader.UserID, "ENCRYPTION_KEY_PLACEHOLDER"),
                AGSecurity.Encrypt(UserInfoHelper.GetInstance().Account.AuthHeader.PassWord, "ENCRYPTION_KEY_PLACEHOLDER"),
                UserInfoHelper.GetInstance().Account.UserCID,
                AGSecurity.Encrypt(UserInfoHelper.GetInstance().Account.UserCID + "_" + DateTime.Now.ToString("yyyyMMdd"), "ENCRYPTION_KEY_PLACEHOLDER"));
            GlobalSetting.ForwardToWeb(url);
        }

        private void llblSetAccount_MouseEnter(object sender, EventArgs e)
        {
            // Five characters spans the whole link text, so it only acts as a link while the
            // pointer is over it; MouseLeave resets the area to empty.
            llblSetAccount.LinkArea = new LinkArea(0, 5);
        }

        private void llblSetAccount_MouseLeave(object sender, EventArgs e)
        {
            llblSetAccount.LinkArea = new LinkArea(0, 0);
        }

        private void xtraTabControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Tab headers are hidden, and marking the arrow keys handled leaves page changes to
            // the button.
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                e.Handled = true;
            }
        }


        #endregion

        #region 获取所有账户列表
        /// <summary>
        /// 获取所有账户列表
        /// </summary>
        private void GetallAccount()
        {
            // Refreshes account info on this background thread; only the UI updates below are
            // marshalled through Invoke.
            Function.ReInitCurUserAccountInfo();

            this.Invoke(new MethodInvoker(() =>
            {
                checkAccount.DataSource = getAccInfo();

                checkAccount.SetCheckedAll();

                // Subscribed only after the initial SetCheckedAll, so the button's enabled state
                // follows the user's later changes.
                checkAccount.CheckedEvent += new CheckEventHandler(checkAccountList_CheckedEvent);

                progressPanel.Visible = false;
            }));

        }
        #endregion

        private void checkAccountList_CheckedEvent()
        {
            // Keeps the start button disabled whenever the checklist's Check flag is false.
            btnPageNext.Enabled = checkAccount.Check;
        }

        #region 选择标签页
        /// <summary>
        /// 选择标签页
        /// </summary>
        private void selectedTabPage(string btnName)
        {
            // The button is disabled while the chosen action runs and re-enabled at the end,
            // whichever branch ran.
            setBtnEnable(false);
            if (btnName == "开始下载")
            {
                checkedItems = checkAccount.CheckedItems;

                // With nothing checked, the click does nothing beyond toggling the button.
                if (checkedItems != null && checkedItems.Count > 0)
                {
                    // The new text marks the download as running; DoEvents repaints it before the
                    // DAO call.
                    btnPageNext.Text = "全部取消";
                    Application.DoEvents();

                    DownloadAcc_Dao smbDao = new DownloadAcc_Dao();
                    // Loaded before Run because Run hands this list to every control it creates.
                    accidList = smbDao.GetDownloadAccountResultInfo();

                    this.xtraTabControl.SelectedTabPage = this.pageSecond;
                    // Run must fill pnlControl before either thread starts, since both iterate its
                    // controls.
                    Run();

                    threadDownload = new Thread(StartDownload);
                    threadDownload.IsBackground = true;
                    threadDownload.Start();

                    threadSaveDB = new Thread(WaitSaveData);
                    threadSaveDB.IsBackground = true;
                    threadSaveDB.Start();
                }
            }
            else if (btnName == "全部取消")
            {
                CheckCancelDownLoading();
            }
            else
            {
                // Reached when the text is 关闭, set by setControlText once accounts finish or are
                // cancelled; stops the saver thread and closes with OK.
                threadSaveDB.Abort();
                this.DialogResult = DialogResult.OK;
            }
            setBtnEnable(true);
        }

        private void setBtnEnable(bool enable)
        {
            btnPageNext.Enabled = enable;
        }
        #endregion

        #region 设置Control的Text属性
        /// <summary>
        /// 设置Control的Text属性
        /// </summary>
        private void setControlText()
        {
            // Called both directly on the UI thread and via Invoke from WaitSaveData; the 关闭 text
            // makes the next click close the form.
            progressLbl.Text = "下载完成";
            btnPageNext.Text = "关闭";
            Application.DoEvents();
        }
        #endregion

        #region accControl事件

        void accControl_CancelEvent()
        {
            // Handles each control's CancelEvent; once every checked account is Complete or Error,
            // the form shows completion.
            int finishCount = 0;
            foreach (AccountDownloadControl accControl in pnlControl.Controls)
            {
                if (accControl.Status == (int)DownStatus.Complete || accControl.Status == (int)DownStatus.Error)
                {
                    finishCount += 1;
                }
            }

            if (checkedItems.Count == finishCount)
            {
                setControlText();
            }
        }

        void accControl_DownLoadFinished()
        {
            // Frees one of the iCount slots so StartDownload can start the next control.
            iNowCount--;
        }
        #endregion

        #region CheckCancelDownLoading
        /// <summary>
        /// CheckCancelDownLoading
        /// </summary>
        /// <returns></returns>
        private bool CheckCancelDownLoading()
        {
            bool cancel = false;
            try
            {
                string msgInfo = "您确定要取消所有正在进行的下载任务吗？";
                FrmMessageInfo msg = new FrmMessageInfo(msgInfo);
                msg.ShowDialog();
                // Only OK from the confirmation dialog cancels; any other result returns false
                // with nothing changed.
                if (msg.DialogResult == DialogResult.OK)
                {
                    cancel = true;

                    DateTime downloadTime = DateTime.Now;
                    List<ObmeZoAccountInfo> insert = new List<ObmeZoAccountInfo>();
                    List<ObmeZoAccountInfo> delete = new List<ObmeZoAccountInfo>();                    
                    // Both threads are stopped before the controls are touched, so no new download
                    // starts and nothing more is saved while records are built.
                    threadDownload.Abort();
                    threadSaveDB.Abort();
                    // Detached so the close caused by setting DialogResult below does not prompt
                    // again.
                    FormClosing -= FrmDownloadAccountInfo_FormClosing;
                    foreach (AccountDownloadControl accDownCtrol in pnlControl.Controls)
                    {
                        // Accounts already finished or failed keep their outcome and get no cancel
                        // record.
                        if (accDownCtrol.Status == (int)DownStatus.Complete || accDownCtrol.Status == (int)DownStatus.Error)
                        {
                            continue;
                        }

                        ObmeZoAccountInfo smbAccInfo = new ObmeZoAccountInfo();
                        smbAccInfo.Accid = accDownCtrol.Accid;
                        smbAccInfo.DownLoadTime = downloadTime;
                        smbAccInfo.Status = (int)OperatorStateEnum.Cancel;


                        // An account with a stored result is updated, others inserted; e.g.
                        // accidList {5, 9} with unfinished controls 5 and 7 gives delete=[5],
                        // insert=[7].
                        if (accidList.Contains(accDownCtrol.Accid))
                        {
                            delete.Add(smbAccInfo);
                        }
                        else
                        {
                            insert.Add(smbAccInfo);
                        }

                        // Both branches mark the control cancelled; a control already at the
                        // SaveDB stage also has its account's rows removed from the account tree
                        // data.
                        if (accDownCtrol.Status != (int)DownStatus.SaveDB)
                        {
                            SetStatus(accDownCtrol);
                        }
                        else
                        {
                            SetStatus(accDownCtrol);

                            string accnames = accDownCtrol.AccName;
                            //更新树上的账户数据
                            AccTreeData.ResetAccData();
                            AccTreeData.DeleteAccnameAllRowsData(accnames);
                            AccTreeData.DelDataToDic();   
                        }

                        
                    }
                    // Written once after the loop, so one downloadTime stamps every cancel record.
                    SaveDownloadAccountResultInfo(insert, delete);


                    setControlText();
                    // Setting DialogResult ends the dialog when it is shown modally.
                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("CheckCancelDownLoading()时发生错误！", ex);
                // Any exception counts as not cancelled, so FormClosing keeps the form open.
                cancel = false;
            }
            return cancel;
        }

        private void SetStatus(AccountDownloadControl accControl)
        {
            accControl.SetInfo("已取消", "DownLoadCancel.png");
            // Marking it Complete makes WaitSaveData and the cancel handler count it as finished;
            // the worker thread is aborted only after that.
            accControl.Status = (int)DownStatus.Complete;
            accControl.AbortWorkingThread();
        }

        private void SaveDownloadAccountResultInfo(List<ObmeZoAccountInfo> addSmbaccInfoList, List<ObmeZoAccountInfo> updateSmbaccInfoList)
        {
            DownloadAcc_Dao downloadAcc_Dao = new DownloadAcc_Dao();
            // Records in the first list are added and those in the second are updated; either list
            // may be empty.
            downloadAcc_Dao.AddDownloadAccountResultInfo(addSmbaccInfoList);

            downloadAcc_Dao.UpdateDownloadAccountResultInfo(updateSmbaccInfoList);
           
        }
        #endregion

        #region 获取可下载账户
        /// <summary>
        /// 获取可下载账户
        /// </summary>
        /// <returns></returns>
        private List<ZallaBexInfo> getAccInfo()
        {
            List<ZallaBexInfo> accInfoList = new List<ZallaBexInfo>();
            //遍历当前账户列表，获取账户数据
            foreach (ZallaBexInfo accInfo in this.accInfoList)
            {
                // Only accounts whose SE equals 1 are offered for download; this local list
                // shadows the accInfoList field.
                if (accInfo.SE != 1)
                {
                    continue;
                }

                accInfoList.Add(accInfo);
            }

            return accInfoList;
        }
        #endregion

        #region 开始下载
        /// <summary>
        /// 开始下载
        /// </summary>
        private void StartDownload()
        {
            AccountDownloadControl accDownCtrol = null;
            // Ends once every control has been visited, not when downloads finish; finished
            // downloads are tracked by WaitSaveData.
            while (iIndex < pnlControl.Controls.Count)
            {
                if (iNowCount < iCount)
                {
                    // Only UNWork controls are started; any other control is skipped but still
                    // advances iIndex. With three running, the loop sleeps until a
                    // DownLoadFinished drops iNowCount to 2.
                    if (pnlControl.Controls[iIndex] is AccountDownloadControl)
                    {
                        accDownCtrol = pnlControl.Controls[iIndex] as AccountDownloadControl;
                        if (accDownCtrol.Status == (int)DownStatus.UNWork)
                        {
                            accDownCtrol.Init();
                            iNowCount++;
                        }
                    }
                    iIndex++;
                }
                else
                {
                    Thread.Sleep(500);
                }
            }
        }
        #endregion

        #region 执行
         /// <summary>
        /// 执行
        /// </summary>
        private void Run()
        {
            // Null only if the download was never started.
            if (checkedItems == null) return;

            try
            {
                if (checkedItems.Count > 0)
                {
                    // Clearing first leaves pnlControl holding exactly one control per checked
                    // account, in checklist order, which StartDownload and WaitSaveData rely on.
                    pnlControl.Controls.Clear();

                    for (int i = 0; i < checkedItems.Count; i++)
                    {
                        ZallaBexInfo accInfo = checkedItems[i];

                        AccountDownloadControl accControl = new AccountDownloadControl();
                        // Name and AccName both take the account name, which WaitSaveData uses to
                        // count each account once.
                        accControl.Name = accControl.AccName = accInfo.Accname;
                        accControl.AccidList = accidList;
                        // Rows are stacked 3 px apart starting at y=8; with a Height of 40, rows
                        // land at 8, 51 and 94.
                        if (i == 0)
                        {
                            accControl.Location = new Point(10, i * accControl.Height + 8);
                        }
                        else
                        {
                            accControl.Location = new Point(10, i * (accControl.Height + 3) + 8);
                        }
                        // The form listens to each control's cancel and finish events to detect
                        // completion and free download slots.
                        accControl.CancelEvent += new CancelCurrentEventHandler(accControl_CancelEvent);
                        accControl.DownLoadFinished += new DownLoadFinishedEventHandler(accControl_DownLoadFinished);

                        pnlControl.Controls.Add(accControl);
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("Run()时发生错误！", ex);
            }
        }
        #endregion

        #region 等待数据

        private void WaitSaveData()
        {
            // Runs until every checked account is counted once, polling every 100 ms; only the
            // Complete and SaveDB statuses add to the count.
            int finishCount = 0;
            int totalCount = checkedItems.Count;

            bool isSetAccInfo = false;
            List<string> realFinishAccs = new List<string>();
            while (finishCount < totalCount)
            {
                //判断保存成功的数量
                foreach (AccountDownloadControl control in pnlControl.Controls)
                {
                    if (control.Status == (int)DownStatus.UNWork)
                    {
                        continue;
                    }

                    //检查是否需要展示设置账户，
                    if (control.SetAccountInfo)
                    {
                        // Once any started control sets SetAccountInfo, the flag stays true and
                        // the warning panel is shown after the loop.
                        isSetAccInfo = true;
                    }

                    // realFinishAccs keeps an account from being counted or saved twice across
                    // polls.
                    if (realFinishAccs.Contains(control.AccName))//保存状态值已经保存过的账户名称
                    {
                        continue;
                    }


                    //将取消的状态 和 不更新的账户状态 直接赋值为已经保存账户，
                    if (control.Status == (int)DownStatus.Complete)
                    {
                        if (!realFinishAccs.Contains(control.AccName))
                        {
                            realFinishAccs.Add(control.AccName);
                            finishCount++;
                        }
                        continue;
                    }

                    //将已经保存日志状态保存成功账户，更新数据库，或插入
                    if (control.Status == (int)DownStatus.SaveDB)
                    {
                        // SaveData runs on this polling thread, one account at a time, before the
                        // account is counted.
                        control.SaveData();

                        realFinishAccs.Add(control.AccName);
                        finishCount++;
                    }
                }
                
                Thread.Sleep(100);
            }


            // Completion text and the warning panel are set on the UI thread through Invoke, since
            // this method runs on a worker thread.
            if (finishCount == totalCount)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    setControlText();
                }));
            }

            if (isSetAccInfo)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    pnlWarning.Visible = true;
                    pnlWarning.Refresh();
                }));
            }
        }
        #endregion


       
    }
}
