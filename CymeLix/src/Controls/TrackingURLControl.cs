/*
 * A WinForms row control that rewrites the tracking URL of each locally stored keyword of one
 * account and uploads the changed ones through a remote service. Init starts a background thread
 * running UpdateKw, which checks that the account exists locally, then validates credentials, then
 * reads and re-encodes keywords, and finally uploads them in batches of 600, writing each outcome
 * to a per-account history table. The worker and the UI share the status field:
 * SetCancleDownLoadMsg sets it to USERCANCEL, and every stage polls IsUserCancel to stop early.
 * The progress bar, waiting label and result panel overlap and take turns in front, and every UI
 * change from the worker is marshalled with Invoke.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using System.Text;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using SQLite;
using NorraTor.Common;
using NorraTor.Function;
using FennoRix.Operation;
using CymeLix.Entity;
using NorraTor.DDL;

namespace CymeLix.Controls
{
    /// <summary>
    /// One row per account: the account name on the left and, at x=240, whichever of the waiting,
    /// progress or result panels is in front.
    /// </summary>
    public class TrackingURLControl : UserControl
    {
        /// <summary>
        /// Shows AccName and is written by that property's setter.
        /// </summary>
        private System.Windows.Forms.Label lblAccName;
        /// <summary>
        /// Brought to front by SetProgress, which hides the waiting and result panels that share
        /// its bounds.
        /// </summary>
        private System.Windows.Forms.Panel pnlProgress;
        /// <summary>
        /// Advanced only by relative steps in SetProgress and never reset here, so the step sizes
        /// across all stages must add up to the intended full bar.
        /// </summary>
        private DevExpress.XtraEditors.ProgressBarControl progressBar;
        /// <summary>
        /// Brought to front by SetInfo to show the final or error message with its icon.
        /// </summary>
        private System.Windows.Forms.Panel pnlPic;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.PictureBox picInfo;
        /// <summary>
        /// Topmost at start, so it shows until the first SetProgress or SetInfo call.
        /// </summary>
        private System.Windows.Forms.Panel pnlWaiting;
        private System.Windows.Forms.Label lblWaiting;
        /// <summary>
        /// Icons looked up by key in SetInfo; the keys are set in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Replaced on each GetValidateToken call, so after validation it holds the service built
        /// with the token that passed, and the upload uses it.
        /// </summary>
        private CLService clService = null;
        private String accName = null;
        private String psd = null;
        /// <summary>
        /// Can be overwritten during validation by the token of a fallback account, and the new
        /// value is kept.
        /// </summary>
        private String token = null;
        /// <summary>
        /// Selects the per-account tables AD1_/AD2_/AD3_ and TRACKINGURL_HISTORY_ and the AD0 row
        /// checked before the run.
        /// </summary>
        private int accid = 0;

        /// <summary>
        /// Set to the number of rows read in GetAllKeyword; it is the total in the summary and the
        /// bound used by AddProgress.
        /// </summary>
        private int allCount = 0;       //文件中所有的关键词数

        /// <summary>
        /// Incremented for every keyword whose newly encoded URL equals the stored one, ignoring
        /// case; such keywords are not uploaded.
        /// </summary>
        private int noUpdateCount = 0;  //被过滤的关键词数

        /// <summary>
        /// Set to the size of the upload list at the start of UpdateKeyword.
        /// </summary>
        private int updateCount = 0;    //需要更新的关键词数

        /// <summary>
        /// Background worker created by Init.
        /// </summary>
        private Thread thread = null;

        /// <summary>
        /// Read by the worker and written from the UI thread through SetCancleDownLoadMsg and the
        /// public Status setter; Init sets it to 0, which matches none of the constants below.
        /// </summary>
        private int status = INIT;//发布状态：

        private const int INIT           = -1;//发布初始化

        /// <summary>
        /// Besides a user cancel, SetCancleDownLoadMsg also sets this value after any error
        /// message, so errors end the run through the same checks.
        /// </summary>
        private const int USERCANCEL     = 1; //用户取消

        /// <summary>
        /// Set after a successful upload so that a later SetCancleDownLoadMsg neither overwrites
        /// the summary nor raises Completed a second time.
        /// </summary>
        private const int COMPLETE       = 2; //发布完成

        #region 属性
        /// <summary>
        /// Setting it also writes the label, so it must be set on the UI thread.
        /// </summary>
        public String AccName
        {
            get
            {
                return this.accName;
            }
            set
            {
                this.lblAccName.Text = this.accName = value;
            }
        }
        public String PassWord
        {
            get
            {
                return this.psd;
            }
            set
            {
                this.psd = value;
            }
        }
        public String Token
        {
            get
            {
                return this.token;
            }
            set
            {
                this.token = value;
            }
        }
        public int Accid
        {
            get
            {
                return this.accid;
            }
            set
            {
                this.accid = value;
            }
        }
        /// <summary>
        /// Publicly writable, so writing USERCANCEL's value makes the worker stop at its next
        /// IsUserCancel check.
        /// </summary>
        public int Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }
        #endregion

        /// <summary>完成事件</summary>
        public event CompleteEventHandler Completed;


        /// <summary>
        /// The control does nothing until Init is called after AccName, PassWord, Token and Accid
        /// are set.
        /// </summary>
        public TrackingURLControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the container that owns the image list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three status panels share location (240,0) and size 533x22; because pnlWaiting is
        /// added to Controls first it starts on top of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrackingURLControl));
            this.lblAccName = new System.Windows.Forms.Label();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.progressBar = new DevExpress.XtraEditors.ProgressBarControl();
            this.pnlPic = new System.Windows.Forms.Panel();
            this.lblInfo = new System.Windows.Forms.Label();
            this.picInfo = new System.Windows.Forms.PictureBox();
            this.pnlWaiting = new System.Windows.Forms.Panel();
            this.lblWaiting = new System.Windows.Forms.Label();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.pnlProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
            this.pnlPic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).BeginInit();
            this.pnlWaiting.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblAccName
            // 
            this.lblAccName.AutoSize = true;
            this.lblAccName.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lblAccName.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblAccName.Location = new System.Drawing.Point(0, 1);
            this.lblAccName.Name = "lblAccName";
            this.lblAccName.Size = new System.Drawing.Size(90, 20);
            this.lblAccName.TabIndex = 1;
            this.lblAccName.Text = "lblAccName";
            // 
            // pnlProgress
            // 
            this.pnlProgress.Controls.Add(this.progressBar);
            this.pnlProgress.Location = new System.Drawing.Point(240, 0);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(533, 22);
            this.pnlProgress.TabIndex = 14;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.progressBar.Location = new System.Drawing.Point(0, 3);
            this.progressBar.Name = "progressBar";
            this.progressBar.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.progressBar.Properties.LookAndFeel.UseWindowsXPTheme = true;
            this.progressBar.Size = new System.Drawing.Size(224, 18);
            this.progressBar.TabIndex = 3;
            // 
            // pnlPic
            // 
            this.pnlPic.Controls.Add(this.lblInfo);
            this.pnlPic.Controls.Add(this.picInfo);
            this.pnlPic.Location = new System.Drawing.Point(240, 0);
            this.pnlPic.Name = "pnlPic";
            this.pnlPic.Size = new System.Drawing.Size(533, 22);
            this.pnlPic.TabIndex = 15;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblInfo.Location = new System.Drawing.Point(21, 1);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(537, 20);
            this.lblInfo.TabIndex = 8;
            this.lblInfo.Text = "共111111个关键词，原来已设置111111个，本次上传成功111111个，失败111111个";
            // 
            // picInfo
            // 
            this.picInfo.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.picInfo.Image = ((System.Drawing.Image)(resources.GetObject("picInfo.Image")));
            this.picInfo.Location = new System.Drawing.Point(0, 3);
            this.picInfo.Name = "picInfo";
            this.picInfo.Size = new System.Drawing.Size(16, 16);
            this.picInfo.TabIndex = 10;
            this.picInfo.TabStop = false;
            // 
            // pnlWaiting
            // 
            this.pnlWaiting.Controls.Add(this.lblWaiting);
            this.pnlWaiting.Location = new System.Drawing.Point(240, 0);
            this.pnlWaiting.Name = "pnlWaiting";
            this.pnlWaiting.Size = new System.Drawing.Size(533, 22);
            this.pnlWaiting.TabIndex = 16;
            // 
            // lblWaiting
            // 
            this.lblWaiting.AutoSize = true;
            this.lblWaiting.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lblWaiting.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblWaiting.Location = new System.Drawing.Point(4, 1);
            this.lblWaiting.Name = "lblWaiting";
            this.lblWaiting.Size = new System.Drawing.Size(60, 20);
            this.lblWaiting.TabIndex = 8;
            this.lblWaiting.Text = "排队中...";
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "DownLoadError.png");
            this.imageList.Images.SetKeyName(1, "DownLoadCancel.png");
            this.imageList.Images.SetKeyName(2, "DownLoadComplete.png");
            this.imageList.Images.SetKeyName(3, "Warning.png");
            // 
            // TrackingURLControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlWaiting);
            this.Controls.Add(this.pnlPic);
            this.Controls.Add(this.pnlProgress);
            this.Controls.Add(this.lblAccName);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "TrackingURLControl";
            this.Size = new System.Drawing.Size(775, 22);
            this.pnlProgress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
            this.pnlPic.ResumeLayout(false);
            this.pnlPic.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).EndInit();
            this.pnlWaiting.ResumeLayout(false);
            this.pnlWaiting.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 初始化账户
        /// </summary>
        public void Init()
        {
            // Clears any earlier cancel or complete state so that IsUserCancel returns false for
            // the new run.
            this.status = 0;
            thread = new Thread(UpdateKw);
            // A background thread does not keep the process alive if the application exits while
            // an upload is still running.
            thread.IsBackground = true;
            thread.Start();
        }


        /// <summary>
        /// 更新关键词
        /// </summary>
        private void UpdateKw()
        {
            try
            {

                // The same cancel check is repeated before each stage, so a cancel takes effect
                // between stages rather than in the middle of one.
                if (IsUserCancel()) return;

                // The run needs the account's downloaded data in AD0; otherwise it ends with an
                // error message.
                if (AccnameIsExistInDB())
                {
                    if (IsUserCancel()) return;

                    // Progress budget for the whole run: 2 here, 3 after validation, 5 after the
                    // read, 10 while reading, 70 across batches and 10+10 at the end.
                    SetProgress(2);

                    String msgResult = null;
                    // Validation also leaves clService built with working credentials, so it must
                    // come before UpdateKeyword.
                    if (GetValidateAccount(ref msgResult))
                    {
                        if (IsUserCancel()) return;
                        
                        SetProgress(3);

                        List<SMB_SEKeyword> keyWordList = GetAllKeyword();
                        // A null list (after a read error or a cancel) makes UpdateKeyword do
                        // nothing, because the error message has already ended the run.
                        UpdateKeyword(keyWordList);
                    }
                    else
                    {
                        SetCancleDownLoadMsg(msgResult, "DownLoadError.png");
                    }
                }
                else
                {
                    SetCancleDownLoadMsg("未找到本地关键词文件，请先下载账户后再执行上传追踪代码", "DownLoadError.png");
                }
            }
            catch (Exception e)
            {
                CLLog.Error("UpdateKw()", e);
                // After a cancel, errors thrown by stopped work are only logged so that they do
                // not replace the cancel state.
                if (this.status != USERCANCEL)
                {
                    SetCancleDownLoadMsg("更新出错，未知原因", "DownLoadError.png");
                }
                
            }
        }

        /// <summary>
        /// 更新百度关键词的访问URL
        /// </summary>
        /// <param name="keyWordList"></param>
        private void UpdateKeyword(List<SMB_SEKeyword> keyWordList)
        {
            // The rank database is opened once for all batches and closed in finally, even when
            // the method returns early on cancel.
            SQLite.SQLite sqlite = null;
            try
            {
                if (keyWordList != null)
                {
                    if (IsUserCancel()) return;

                    this.updateCount = keyWordList.Count;

                    CLLog.Info("allCount"+ allCount+ "updateCount : " + updateCount + "noUpdateCount" + noUpdateCount);

                    sqlite = new SQLite.SQLite();
                    sqlite.OpenDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);

                    List<SMB_SEKeyword> partKeyWordList = null;

                    //部分上传后服务器返回数据
                    OperResult operrResult = null;

                    int iUpdateCount = keyWordList.Count;//更新关键词数量
                    int index = 0;
                    //百度每次提交的最大数量是600
                    int maxKeyWordCount = 600;
                    // Ceiling division: 1250 keywords give 1250/600 = 2 plus 1 for the remainder,
                    // so there are 3 batches.
                    int updateKWNUmber = iUpdateCount / maxKeyWordCount + (iUpdateCount % maxKeyWordCount == 0 ? 0 : 1);
                    int startRow = 0;
                    int endRow = 0;
                    //以下参数都是为了优化进度条显示用的
                    bool errB = false;
                    bool succeedB = false;
                    int errNum = 0;
                    int succesNum = 0;
                    // Share of the progress bar for the upload loop.
                    int plusMax = 70;
                    int giveNum = Math.Max(updateKWNUmber, plusMax);
                    int divNum = Math.Min(updateKWNUmber, plusMax);
                    // Per-batch step: with 3 batches, giveNum=70, divNum=3 and the step is 23;
                    // with 0 batches the step is the whole 70, which also avoids dividing by zero.
                    int updateStep = (divNum == 0) ? giveNum : (giveNum / divNum);
                    //累加或减去的总数，+多减多+小减小
                    int updateAllStep = 0;
                    while (index < updateKWNUmber)
                    {
                        if (IsUserCancel()) return;

                        // Steps are added only while the running total is at most 70; with 3
                        // batches the total goes 0, 23, 46, 69.
                        if (updateAllStep < plusMax || updateAllStep == plusMax)
                        {
                            SetProgress(updateStep);
                            updateAllStep += updateStep;
                        }

                        // Batch bounds with an exclusive end; for 1250 keywords the last batch is
                        // rows 1200 to 1250.
                        startRow = index * maxKeyWordCount;//循环取600个关键词
                        endRow = Math.Min(iUpdateCount, maxKeyWordCount * (index + 1));

                        partKeyWordList = getPerOperateData(keyWordList, startRow, endRow);

                        // One remote call per batch; its result is written to history before the
                        // next batch is sent.
                        operrResult = this.clService.UpdateKeyword(partKeyWordList.ToArray());
                        SaveResultdataToDB(sqlite, operrResult, partKeyWordList, index, ref errB, ref succeedB, ref errNum, ref succesNum);

                        index++;
                    }
                    // Adds the rest of the 70-step share; 70 - 69 = 1 in the 3-batch example, and
                    // all 70 when the list is empty.
                    SetProgress(plusMax - updateAllStep);
                    SetProgress(10);
                    Thread.Sleep(100);//“提交返回进度”最后，停100毫秒再继续添加进度条，为解决进度条跳过了最后的几次++
                    string info = GetInfo(errB, succeedB, errNum, succesNum);
                    SetProgress(10);//最后增加10个进度条+++
                    // The summary is shown before status becomes COMPLETE, and SetInfo does not
                    // check status.
                    SetInfo(info, "DownLoadComplete.png");
                    this.status = COMPLETE;
                    if (this.Completed != null)
                    {
                        // Completed is raised on the UI thread, as it is in SetCancleDownLoadMsg.
                        this.Invoke((MethodInvoker)delegate { this.Completed(); });
                    }
                }
            }
            catch (Exception e)
            {
                CLLog.Error("UpdateKeyword()  keyWordList : " + keyWordList.Count, e);
                if (this.status != USERCANCEL)
                {
                    String str = null;
                    // A message containing the socket-aborted text is replaced by a message saying
                    // the remote host forcibly closed the connection; any other message is shown
                    // as is.
                    if (e.Message.Contains("套接字连接已中止"))
                    {
                        str = " 远程主机强迫关闭了一个现有的连接";
                    }
                    else
                    {
                        str = e.Message;
                    }
                    SetCancleDownLoadMsg(str, "DownLoadError.png");
                }
            }
            finally
            {
                if (sqlite != null)
                {
                    sqlite.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
                }
            }
        }

        /// <summary>
        /// 将关键词更新信息保存到数据库中．
        /// </summary>
        /// <param name="result"></param>
        /// <param name="perData"></param>
        /// <param name="inum"></param>
        private void SaveResultdataToDB(SQLite.SQLite sqlite, OperResult result, List<SMB_SEKeyword> perData, int inum, ref bool errB, ref bool succeedB, ref int errNum, ref int succeedNum)
        {
            // Errors here are logged and swallowed, so a failed history write does not stop the
            // remaining batches.
            try
            {
                List<String> listSql = null;
                if (result != null)
                {
                    // Used as a set of the KeywordLine values that failed, so their success rows
                    // are skipped below.
                    Dictionary<int, int> sqlDic = new Dictionary<int, int>();
                    SMB_SEKeyword keyword = new SMB_SEKeyword();

                    listSql = new List<String>();
                    int lineNumber = 0;
                    String sql = null;
                    // Column order: a null first value, local time, plan, unit and keyword ids,
                    // quoted URL, a flag (1 for success, 0 for failure) and a quoted message.
                    String modelSql = "INSERT INTO TRACKINGURL_HISTORY_" + accid + " VALUES (null,datetime(CURRENT_TIMESTAMP,'localtime'),{0},{1},{2},'{3}',{4},'{5}')";
                    if (result.FailureCollection.Count > 0)
                    {
                        CLLog.Error("更新操作，更新失败信息 " + inum);
                        errB = true;
                        foreach (OperFailure failure in result.FailureCollection)
                        {
                            if (failure.FailureObj is SEKeyword)
                            {
                                // KeywordLine is the 1-based position assigned in GetAllKeyword,
                                // unique across the whole list, so it identifies the keyword
                                // within its batch.
                                lineNumber = ((SEKeywordBaiduV2)failure.FailureObj).KeywordLine;

                                if (!sqlDic.ContainsKey(lineNumber))
                                {
                                    sqlDic.Add(lineNumber, lineNumber);
                                }

                                // Returns null when no keyword in this batch has that line.
                                keyword = GetappointKeyword(perData, lineNumber);
                                CLLog.Error("计划 ：" + keyword.PlanName + "  单元 ：" + keyword.UnitName + "  关键词 ：" + keyword.Keyword + " 匹配方式 ：" + keyword.MatchType + "  原始URL ：" + keyword.Url + "  访问URL ：" + keyword.PcDestinationUrl + "  错误信息 ：" + (failure).FailureMessage + "\r\n");
                                // String.Format writes a null argument as an empty string, so
                                // failure rows store '' as the URL.
                                sql = String.Format(modelSql, keyword.PlanId, keyword.UnitId, keyword.KeywordId, null, 0, EscapeSql(failure.FailureMessage));
                                listSql.Add(sql);
                                errNum++;
                            }
                        }
                    }
                    if (result.Obj != null)
                    {
                        CLLog.Info("更新操作，更新成功信息 " + inum);
                        // The success count comes from the length of the returned array, not from
                        // the rows written below.
                        SEKeyword[] keyWords = result.Obj as SEKeyword[];
                        succeedB = true;
                        succeedNum += keyWords.Length;
                        // Writes a success row for every keyword of the batch not marked as
                        // failed, with its new URL.
                        for (int irow = 0; irow < perData.Count; irow++)
                        {
                            keyword = perData[irow];
                            if (!sqlDic.ContainsKey(keyword.KeywordLine))
                            {
                                CLLog.Debug("计划 ：" + keyword.PlanName + "  单元 ：" + keyword.UnitName + "  关键词 ：" + keyword.Keyword + " 匹配方式 ：" + keyword.MatchType + "  原始URL ：" + keyword.Url + "  访问URL ：" + keyword.PcDestinationUrl + "\r\n");
                                sql = String.Format(modelSql, keyword.PlanId, keyword.UnitId, keyword.KeywordId, EscapeSql(keyword.PcDestinationUrl), 1, "");
                                listSql.Add(sql);
                            }
                        }
                    }
                }
                if (listSql != null && listSql.Count > 0)
                {
                    // All rows of one batch are written in a single transaction call.
                    sqlite.Transaction(listSql.ToArray(), null);
                }
            }
            catch (Exception e)
            {
                CLLog.Error(e.Message, e);
            }
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static String EscapeSql(String value)
        {
            // Doubles each single quote so the value can sit inside the quoted literals of
            // modelSql.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取指定关键词
        /// </summary>
        /// <param name="perData"></param>
        /// <param name="irow"></param>
        /// <returns></returns>
        private SMB_SEKeyword GetappointKeyword(List<SMB_SEKeyword> perData, int irow)
        {
            // Linear scan; it is called once per failure, so the cost grows with batch size times
            // number of failures.
            foreach (SMB_SEKeyword key in perData)
            {
                if (key.KeywordLine == irow)
                {
                    return key;
                }
            }
            return null;
        }

        /// <summary>
        /// 账户有效性验证，String errMsg账户验证失败原因
        /// </summary>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        bool GetValidateAccount(ref String errMsg)
        {
            // Returns true on cancel so that no error message is shown; the caller then stops at
            // its own IsUserCancel check.
            bool accountIsValidate = true;

            try
            {
                if (IsUserCancel()) return true;

                if (!GetValidateToken(ref errMsg))
                {
                    if (IsUserCancel()) return true;

                    // An invalid-password message is final; any other failure falls back to the
                    // default accounts' tokens.
                    if (!String.IsNullOrEmpty(errMsg) && errMsg.Contains("密码不合法")) accountIsValidate = false;
                    else
                    {
                        if (IsUserCancel()) return true;

                        // Loads the default accounts only when none are cached; entry 1 is then
                        // read directly.
                        if (UserInfoHelper.GetInstance().Account.SuperAccoutInfo.Count == 0)
                        {
                            GetSuperAccoutInfo();
                        }

                        int verifySatus = 0;
                        List<NorraTor.Entity.ZallaBexInfo> sZallaBexs = UserInfoHelper.GetInstance().Account.SuperAccoutInfo[1];
                        foreach (NorraTor.Entity.ZallaBexInfo sZallaBexInfo in sZallaBexs)
                        {
                            if (IsUserCancel()) return true;

                            // Replaces the field for good, so the upload also uses this token if
                            // it validates.
                            token = sZallaBexInfo.Token;

                            if (GetValidateToken(ref errMsg))
                            {
                                // A token that passes still counts as invalid when the service
                                // also returned an error text.
                                if (!String.IsNullOrEmpty(errMsg)) accountIsValidate = false;
                                else accountIsValidate = true;

                                return accountIsValidate;
                            }

                            verifySatus++;
                        }

                        // Reached only when no fallback token passed; an empty fallback list
                        // leaves accountIsValidate at its initial true.
                        if (verifySatus == sZallaBexs.Count)
                        {
                            accountIsValidate = false;
                        }
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(errMsg) && errMsg.Contains("密码不合法")) accountIsValidate = false;
                    else accountIsValidate = true;
                }
            }
            catch (Exception e)
            {
                CLLog.Error("GetValidateAccount()", e);
                // Overwrites any message from the service so the user sees a generic validation
                // error.
                errMsg = "验证账户时出错！";
                accountIsValidate = false;
            }
            return accountIsValidate;
        }

        /// <summary>
        /// 验证账户token是否有效
        /// </summary>
        /// <returns></returns>
        bool GetValidateToken(ref String errMsg)
        {
            CLLog.Info("accName : " + accName);
            SEAuthHeader seAuthHeader = new SEAuthHeader();
            seAuthHeader.User = this.accName;
            seAuthHeader.Password = this.psd;
            seAuthHeader.Token = token;
            seAuthHeader.Se = (int)SEType.Baidu;
            clService = new CLService(seAuthHeader);
            SEAccountInfo accountInfo = clService.GetAccountInfo();
            // errMsg is set on every call, so a later success can still carry a message that
            // GetValidateAccount treats as a failure.
            errMsg = ((SEAccountInfoBaiduV2)accountInfo).Error;
            if (((SEAccountInfoBaiduV2)accountInfo).Rquota > 0) return true;
            return false;
        }

        /// <summary>
        /// 读取本地关键词，生成需要更新访问URL的关键词
        /// </summary>
        private List<SMB_SEKeyword> GetAllKeyword()
        {
            // Returns a list of changed keywords only; an empty list means every URL already
            // matched.
            List<SMB_SEKeyword> keyWordList = null;

            try
            {
                if (IsUserCancel()) return null;

                // A failed read shows the error and returns null. The keyword list is then null,
                // and UpdateKeyword does nothing.
                DataTable dtALL = GetCurAccidKeyword(accid);
                // The +5 is added even when the read failed.
                SetProgress(5);

                if (dtALL != null)
                {
                    if (IsUserCancel()) return null;

                    allCount = dtALL.Rows.Count;
                    keyWordList = new List<SMB_SEKeyword>();
                    FennoRix.Entity.Keyword keyWord = null;
                    SMB_SEKeyword keyWordAPI = null;
                    int kwLine = 1;
                    long planID = 0;
                    long unitID = 0;
                    long keywordID = 0;
                    String planName = null;
                    String unitName = null;
                    String keywordName = null;
                    String matchType = null;
                    String url = null;
                    String currentTrackingUrl = null;
                    String oldTrackingUrl = null;//上一次使用的访问URL
                    String newTrackingUrl = null;//本次新生成的访问URL

                    EncodeOption encodeOption = GetEncodeOption();

                    // First progress trigger row, ceiling of allCount/10; for 100 rows it is 10.
                    int addTime = allCount / 10 + (allCount % 10 > 0 ? 1 : 0);
                    int addStep = 0;
                    for (int irow = 0; irow < dtALL.Rows.Count; irow++)
                    {
                        if (IsUserCancel()) return null;

                        // With 100 rows the bar steps at rows 10, 20, 40 and 80, because
                        // AddProgress doubles the trigger each time.
                        AddProgress(ref addTime, irow, ref addStep, 10);

                        DataRow dr = dtALL.Rows[irow];
                        // TryParse leaves 0 for an empty or non-numeric id, and a DBNull cell
                        // gives an empty string from ToString.
                        long.TryParse(dr["src1"].ToString(), out planID);
                        long.TryParse(dr["src2"].ToString(), out unitID);
                        long.TryParse(dr["src3"].ToString(), out keywordID);
                        planName = dr["des1"].ToString();
                        unitName = dr["des2"].ToString();
                        keywordName = dr["des3"].ToString();
                        matchType = dr["matchType"].ToString();
                        url = dr["url"].ToString();
                        // The stored URL is both the input to the encoder and the value it is
                        // compared with.
                        currentTrackingUrl = oldTrackingUrl = dr["trackingUrl"].ToString();

                        keyWord = new FennoRix.Entity.Keyword();
                        keyWord.Cid = UserInfoHelper.GetInstance().Account.UserCID;
                        keyWord.Accid = accid;
                        keyWord.Des1 = planName;
                        keyWord.Des2 = unitName;
                        keyWord.Des3 = keywordName;
                        keyWord.MatchType = TransAGMatchType(matchType);
                        keyWord.Url = url;
                        keyWord.TrackingUrl = currentTrackingUrl;

                        newTrackingUrl = AGTrackingURL.EncodeTrackingURL(keyWord, encodeOption);
                        // A case-insensitive match means the keyword already has this URL, so it
                        // is counted and not uploaded.
                        if (oldTrackingUrl.ToLower() == newTrackingUrl.ToLower())
                        {
                            noUpdateCount++;
                        }
                        else
                        {
                            keyWordAPI = new SMB_SEKeyword();
                            keyWordAPI.PlanId = planID;
                            keyWordAPI.PlanName = planName;
                            keyWordAPI.UnitId = unitID;
                            keyWordAPI.UnitName = unitName;
                            keyWordAPI.KeywordId = keywordID;
                            keyWordAPI.Keyword = keywordName;
                            keyWordAPI.MatchType = GlobalSetting.TransMatchType(matchType);

                            keyWordAPI.Url = url;
                            keyWordAPI.PcDestinationUrl = newTrackingUrl;
                            // Lines are counted only over keywords that will be uploaded, so they
                            // run 1 to N across all batches.
                            keyWordAPI.KeywordLine = kwLine;
                            keyWordList.Add(keyWordAPI);
                            kwLine++;
                        }

                    }
                    // Tops the reading stage up to exactly 10 steps; in the 100-row example 4 were
                    // added, so 6 are added here.
                    SetProgress(10 - addStep);
                }
            }
            catch (Exception e)
            {
                CLLog.Error("GetAllKeyword()", e);
                if (this.status != USERCANCEL)
                {
                    SetCancleDownLoadMsg("预处理数据时出错", "DownLoadError.png");
                }
                
            }
            // On error or cancel the list may be partly filled, or null when the read itself
            // failed.
            return keyWordList;
        }

        /// <summary>
        /// 获取编码设置
        /// </summary>
        /// <returns></returns>
        EncodeOption GetEncodeOption()
        {
            // Only the enterprise-site and monitoring modes set the AG tracking fields; for other
            // modes those fields are not assigned here.
            int mode = UserInfoHelper.GetInstance().Custom.CustomerSetting.UseClickMode;
            EncodeOption encodeOption = new EncodeOption();
            encodeOption.RunMode = OprMode.RunModeClient;
            encodeOption.UseBaiduPPC = true;//使用百度监视器
            if (mode == (int)UseClickModes.EnterpriseSite)//企业网站
            {
                encodeOption.UseAGKWID = false;
                encodeOption.AGTrackingMode = (int)AGAGLinkDomain.EnterpriseSite;
            }
            else if (mode == (int)UseClickModes.AGMonitoring)//监视器
            {
                encodeOption.UseAGKWID = true;
                encodeOption.AGTrackingMode = (int)AGAGLinkDomain.Monitoring;
            }
            encodeOption.UseGA = false;
            encodeOption.UseClickMode = mode;

            return encodeOption;
        }

        /// <summary>
        /// 获取指定账户下的关键词
        /// </summary>
        /// <param name="accid"></param>
        /// <returns></returns>
        private DataTable GetCurAccidKeyword(int accid)
        {
            SQLite.SQLite sqlite = null;
            DataTable dtResult = null;
            try
            {
                sqlite = new SQLite.SQLite();
                sqlite.OpenDB(Const.DB_AGDATA, Const.DB_PASSWORD);

                // Keyword rows come from AD3_; unit and plan names come from AD2_ and AD1_ through
                // left joins, so keywords with no matching parent rows still appear, with empty
                // names.
                String cmd = String.Format("SELECT {2}.src1,{0}.des1,{2}.src2,{1}.des2,{2}.src3,{2}.des3,{2}.matchType,{2}.url,{2}.trackingUrl FROM {2} " +
                                           "LEFT JOIN {1} ON {2}.src1 = {1}.src1 AND {2}.src2 = {1}.src2 " +
                                           "LEFT JOIN {0} ON {1}.src1 = {0}.src1", "AD1_" + accid, "AD2_" + accid, "AD3_" + accid);

                dtResult = sqlite.GetDataTable(cmd);

            }
            catch (Exception e)
            {
                CLLog.Error("GetCurAccidKeyword()  Accid : " + accid, e);
                // Ends the run; the caller then gets null.
                SetCancleDownLoadMsg("预处理数据时出错", "DownLoadError.png");
            }
            finally
            {
                sqlite.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }
            return dtResult;
        }

        /// <summary>
        /// 每次提交的上限是600
        /// </summary>
        /// <param name="keyWordList"></param>
        /// <param name="iStartRow"></param>
        /// <param name="iEndRow"></param>
        /// <returns></returns>
        private List<SMB_SEKeyword> getPerOperateData(List<SMB_SEKeyword> keyWordList, int iStartRow, int iEndRow)
        {
            // A single batch that covers the whole list is returned as the same list object;
            // otherwise the rows from start up to, but not including, end are copied.
            if (iStartRow == 0 && iEndRow == keyWordList.Count)
            {
                return keyWordList;
            }
            else
            {
                List<SMB_SEKeyword> perData = new List<SMB_SEKeyword>();
                for (int irow = iStartRow; irow < iEndRow; irow++)
                {
                    perData.Add(keyWordList[irow]);
                }
                return perData;
            }
        }

        /// <summary>
        /// 检测数据库中是否存在该账户的信息
        /// </summary>
        /// <returns></returns>
        bool AccnameIsExistInDB()
        {
            SQLite.SQLite sqlite = null;
            try
            {
                sqlite = new SQLite.SQLite();
                sqlite.OpenDB(Const.DB_AGDATA, Const.DB_PASSWORD);

                // True when AD0 has at least one row for this accid; any exception counts as not
                // found.
                String cmd = String.Format("SELECT 1 FROM AD0 WHERE accid ={0}", accid);
                DataTable dt = sqlite.GetDataTable(cmd);
                if (dt != null && dt.Rows.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                CLLog.Error("AccnameIsExistInDB()", e);
            }
            finally
            {
                sqlite.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }
            return false;
        }

        private bool IsUserCancel()
        {
            return this.status == USERCANCEL;
        }

        /// <summary>
        /// 设置取消下载信息
        /// </summary>
        /// <param name="msg"></param>
        public void SetCancleDownLoadMsg(String msg, String picName)
        {
            // Runs on the UI thread; the recursive Invoke blocks the worker until the message is
            // shown.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate { SetCancleDownLoadMsg(msg, picName); });
                return;
            }
            //下载状态不被取消，确保本次下载是无效下载
            if (this.status != USERCANCEL && this.status != COMPLETE)
            {
                SetInfo(msg, picName);
                this.status = USERCANCEL;
                if (this.Completed != null)
                {
                    this.Completed();
                }
            }
        }

        /// <summary>
        /// 设置信息
        /// </summary>
        /// <param name="info"></param>
        public void SetInfo(string info, string picName)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate { SetInfo(info, picName); });
                return;
            }
            // The error icon key also turns the text red; any other key uses the default dark
            // grey.
            if (picName.ToLower() == "downloaderror.png")
            {
                this.lblInfo.ForeColor = Color.Red;
            }
            else
            {
                this.lblInfo.ForeColor = Color.FromArgb(51, 51, 51);
            }

            // Covers the progress and waiting panels that share this position.
            this.pnlPic.BringToFront();
            this.lblInfo.Text = info;
            lblInfo.Refresh();
            // picName must be one of the keys set on imageList; an unknown key gives a null image.
            this.picInfo.Image = imageList.Images[picName];
            picInfo.Refresh();
            // Lets the UI repaint when called directly on the UI thread during a long step.
            Application.DoEvents();
        }

        /// <summary>
        /// 设置进度条
        /// </summary>
        /// <param name="step"></param>
        public void SetProgress(Int32 step)
        {
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate { SetProgress(step); });
                return;
            }
            try
            {
                pnlProgress.BringToFront();
                // Step sizes are relative increments; a value of 0 or less does not move the bar
                // forward.
                this.progressBar.Properties.Step = step;
                this.progressBar.PerformStep();
            }
            catch (Exception e)
            {
                CLLog.Error("TrackingURLControl.SetProgress()时发生错误！ Source : " + e.Source, e);
            }
        }

        /// <summary>
        /// Builds the summary. With 1000 total, 200 unchanged, 790 succeeded and 10 failed it lists
        /// the total, the unchanged count, then the success and failure counts.
        /// </summary>
        private string GetInfo(bool errB, bool succeedB, int errNum, int succeedNum)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("共" + allCount + "个关键词");
            // When nothing was unchanged and nothing failed, the whole summary is the total plus
            // "all succeeded".
            if (noUpdateCount != 0)
            {

                sb.Append("，原来已设置" + noUpdateCount + "个");
                if (succeedB)
                {
                    sb.Append("，本次上传成功" + succeedNum + "个");
                }
                if (errB)
                {
                    if (succeedB)
                    {
                        sb.Append("，失败" + errNum + "个");
                    }
                    else
                    {
                        sb.Append("，本次上传失败" + errNum + "个");
                    }
                }
            }
            else
            {
                if (!errB)
                {
                    sb.Append("，全部成功");
                }
                else
                {
                    if (succeedB)
                    {
                        sb.Append("，本次上传成功" + succeedNum + "个");
                    }
                    if (errB)
                    {
                        if (succeedB)
                        {
                            sb.Append("，失败" + errNum + "个");
                        }
                        else
                        {
                            sb.Append("，本次上传失败" + errNum + "个");
                        }
                    }
                }

            }
            return sb.ToString();
        }

        /// <summary>
        /// 对进度条进行加进度条的方法
        /// </summary>
        /// <param name="num">进度条步进间隔数</param>
        /// <param name="irow">行数间隔数</param>
        /// <param name="allProgress">当前进度条</param>
        /// <param name="maxProgress">需要加的最大进度条数</param>
        private void AddProgress(ref int num, int irow, ref int allProgress, int maxProgress)
        {
            // Adds one step when the row reaches the trigger num and doubles num, never going past
            // maxProgress; for 5 rows the trigger starts at 1 and fires at rows 1, 2 and 4.
            if (num > 0)
            {
                if (num == irow && num < allCount)
                {
                    if (allProgress < maxProgress || allProgress == maxProgress)
                    {
                        SetProgress(1);
                        allProgress++;
                    }
                    num = num + num;
                }
            }
            else
            {
                if (allProgress < maxProgress || allProgress == maxProgress)
                {
                    SetProgress(1);
                    allProgress++;
                }
            }
        }

        private FennoRix.Entity.Keyword.MATCH_TYPE TransAGMatchType(String matchType)
        {
            // Case-insensitive and trimmed; any unknown text maps to NULL.
            switch (matchType.ToUpper().Trim())
            {
                case "BROAD":
                    return FennoRix.Entity.Keyword.MATCH_TYPE.BROAD;
                case "PHRASE":
                    return FennoRix.Entity.Keyword.MATCH_TYPE.PHRASE;
                case "EXACT":
                    return FennoRix.Entity.Keyword.MATCH_TYPE.EXACT;
                default:
                    return FennoRix.Entity.Keyword.MATCH_TYPE.NULL;
            }
        }

        /// <summary>
        /// Called by GetValidateAccount only when SuperAccoutInfo is empty, which then reads its
        /// entry 1.
        /// </summary>
        private void GetSuperAccoutInfo()
        {
            NorraTor.DDL.DataReader dataReader = new NorraTor.DDL.DataReader();
            dataReader.GetAGDefaultAccount((int)SEType.Baidu, (int)SEAPICommons.common.PlatType.SEM);
        }
        
    }
}
