/*
 * Shows one account's download as a row with a progress bar, and runs the whole job on background
 * threads. Init runs GetURL, which checks the network, asks for the report links and then hands
 * over to DownLoadAccount. DownLoadAccount downloads each report to a .gz file and unpacks it.
 * SaveData or InitDownLoadDataToDB then runs SaveDataToDB, which imports the unpacked files. Every
 * step shares the status field and checks it, so a cancel or error stops the work at the next
 * check. Failures and cancels all go through SetCancleDownLoadMsg, which saves a result row,
 * raises DownLoadFinished or clears stored rows, and ends in SetStatus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using NorraTor.RENTETIX;
using NorraTor.Function;
using NorraTor.Common;
using NorraTor.Interface;
using NorraTor.DataController;
using NorraTor.DataController.AccData;
using CymeLix.Dao;
using CymeLix.view;
using System.Linq;
namespace CymeLix.Controls
{
    /// <summary>
    /// 单账户内数据下载的进度条控件
    /// </summary>
    public partial class AccountDownloadControl : UserControl
    {
        //下载完成事件
        public event FinishedEventHandler Finished;

        //取消当前下载事件
        public event CancelCurrentEventHandler CancelEvent;

        //删除数据库相应数据的事件
        public event DownLoadFinishedEventHandler DownLoadFinished;

        //账户名称
        private string accName = null;

        //是否要设置单个账户的在大客户下载账户页面的状态
        //如果是后台驱动的全账户下载，该值为false.
        //如果是前台点击的，为true，需要设置账户的qt和finishstatus.
        private bool setAccountInfo = false;

        //下载时间
        private DateTime downLoadDate = DateTime.Now;

        //URL
        private string[] urls = null;

        //进度条状态:默认值-1准备，0正在获取URL，1取消或下载失败, 2正在下载, 3正在解压缩, 4下载成功.
        private int status = -1;

        //取消链接的点击事件和鼠标移入移出事件
        private LinkLabelLinkClickedEventHandler linkClickEvent = null;
        private EventHandler mouseLeave = null;
        private EventHandler mouseEnter = null;

        /// <summary>
        /// GetURL also sets this to true when it cannot get the links, so a caller reading it
        /// afterwards knows this account's status must be handled, even in a background run.
        /// </summary>
        public bool SetAccountInfo
        {
            get { return setAccountInfo; }
            set { setAccountInfo = value; }
        }

        /// <summary>
        /// Setting this to 1 from outside makes every later IsUserCancel check return true. Setting
        /// it to 1 or 4 also makes SetCancleDownLoadMsg ignore any further message.
        /// </summary>
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        //下载的文件路径
        private string filepath = null;

        //工作线程
        private Thread workThread = null;

        //保存到数据库用的影子线程
        private Thread saveDataThread = null;

        /// <summary>
        /// The name is also the key into AccTreeData.AccountTreeData used by SaveDataToDB, and part
        /// of every downloaded file name.
        /// </summary>
        public string AccName
        {
            get { return accName; }
            set
            {
                lblAccName.Text = accName = value;
                // accid follows the account name, so AccName must be set before any result is
                // saved.
                accid = RENTETIXCache.GetAccID(accName);
            }
        }

        //账户Id返回的账户IDList
        private List<int> accidList = null;

        /// <summary>
        /// Holds the account ids that already have a saved result. SaveDownloadAccountResultInfo
        /// calls Contains on it, so it must be non-null before any result is recorded.
        /// </summary>
        public List<int> AccidList
        {
            get { return accidList; }
            set { accidList = value; }
        }

        private int accid = 0;

        /// <summary>
        /// Read-only; only the AccName setter changes it.
        /// </summary>
        public int Accid
        {
            get { return accid; }
        }

        /// <summary>
        /// Both link labels share the same three handlers, so a cancel from either label goes
        /// through llblCancel_LinkClicked.
        /// </summary>
        public AccountDownloadControl()
        {
            InitializeComponent();
            // The click delegate is kept in a field so the same instance can later be removed from
            // both labels by SaveDataToDB and by the cancel handler.
            linkClickEvent = new LinkLabelLinkClickedEventHandler(llblCancel_LinkClicked);
            mouseEnter = new EventHandler(llbl_MouseEnter);
            mouseLeave = new EventHandler(llbl_MouseLeave);
            llblCancel.LinkClicked += this.linkClickEvent;
            llblCancel.MouseEnter += this.mouseEnter;
            llblCancel.MouseLeave += this.mouseLeave;

            linkLabel1.LinkClicked += this.linkClickEvent;
            linkLabel1.MouseEnter += this.mouseEnter;
            linkLabel1.MouseLeave += this.mouseLeave;
        }

        /// <summary>
        /// This only fetches links, downloads and unpacks; importing is a separate step started by
        /// SaveData. Each call replaces workThread with a new thread.
        /// </summary>
        public void Init()
        {
            workThread = new Thread(GetURL);
            workThread.IsBackground = true;
            workThread.Start();
        }

        /// <summary>
        /// Works like Init, but the import follows on the same thread. saveDataThread is not
        /// assigned, so AbortWorkingThread has nothing to abort on this path.
        /// </summary>
        public void InitDownLoadDataToDB()
        {
            workThread = new Thread(InitData);
            workThread.IsBackground = true;
            workThread.Start();
        }

        /// <summary>
        /// Runs the download and the import one after the other on one background thread, without
        /// the Join used by SaveData.
        /// </summary>
        private void InitData()
        {
            // After any failure inside GetURL, SetStatus has set status to 1, so the first cancel
            // check in SaveDataToDB skips the import.
            GetURL();
            SaveDataToDB();
        }

        /// <summary>
        /// 取消当前账户的下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void llblCancel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The dialog only asks; nothing changes unless it returns OK.
            string info = "您确定取消下载“" + accName + "”账户吗？";
            FrmMessageInfo frmInfo = new FrmMessageInfo(info);
            frmInfo.ShowDialog();
            if (frmInfo.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Uses the cancel icon, so SetCancleDownLoadMsg records result code 2 instead of
                // an error.
                SetCancleDownLoadMsg("已取消", "DownLoadCancel.png");

                //移除事件
                this.llblCancel.LinkClicked -= this.linkClickEvent;
                // After this, clicks on either label do nothing, but the mouse-over handlers stay
                // attached.
                this.linkLabel1.LinkClicked -= this.linkClickEvent;
            }
        }

        /// <summary>
        /// 鼠标移出链接标签事件
        /// </summary>
        private void llbl_MouseLeave(object sender,EventArgs e)
        {
            (sender as LinkLabel).LinkArea = new LinkArea(0,0);
        }
        /// <summary>
        /// 鼠标移入链接标签事件
        /// </summary>
        private void llbl_MouseEnter(object sender, EventArgs e)
        {
            (sender as LinkLabel).LinkArea = new LinkArea(0, 2);
        }
        /// <summary>
        /// 转移取消标签的焦点，去掉蓝色虚线的问题。
        /// </summary>
        private void llblCancel_Enter(object sender, EventArgs e)
        {
            lblAccName.Focus();
        }

        /// <summary>
        /// 判断用户是否点击了取消
        /// </summary>
        /// <returns></returns>
        private bool IsUserCancel()
        {
            // SetStatus sets status 1, and every cancel and error path reaches it through
            // SetCancleDownLoadMsg. So this returns true after errors as well as after a user
            // cancel.
            return status == 1;
        }

        /// <summary>
        /// Only the import thread is aborted here, and not from itself when it reports its own
        /// error; workThread keeps running until its next cancel check.
        /// </summary>
        public void AbortWorkingThread()
        {
            try
            {
                // saveDataThread stays null until SaveData has run, so on the Init and
                // InitDownLoadDataToDB paths this does nothing.
                if (saveDataThread != null && saveDataThread != Thread.CurrentThread)
                {
                    // The abort raises ThreadAbortException inside the import, where
                    // SaveDataToDB's catch receives it. SetCancleDownLoadMsg then does nothing,
                    // because SetStatus has already set status to 1.
                    saveDataThread.Abort();
                }
            }
            catch (Exception e)
            {
                CLLog.Error("AbortWorkingThread()  + Error : ", e);
            }
        }

        /// <summary>
        /// step is an increment, not a position: each call sets Step and performs it once, so the
        /// bar moves forward by step from where it is. Calls from worker threads are queued to the
        /// UI thread and return at once.
        /// </summary>
        public void SetProgress(int step)
        {
            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action<int>(SetProgress), step);
                    return;
                }
                // Raises the progress panel above the picture panel that SetInfo brings forward,
                // so the bar is visible again.
                pnlProgress.BringToFront();

                prgDownAccount.Properties.Step = step;
                prgDownAccount.PerformStep();
            }
            catch (Exception e)
            {
                CLLog.Error("AccountDownloadControl.SetProgress()时发生错误！ Source : " + e.Source, e);
            }
        }

        /// <summary>
        /// 设置状况描述
        /// </summary>
        /// <param name="info"></param>
        /// <param name="picName"></param>
        public void SetInfo(string info,string picName)
        {
            // The update is handed to the UI thread without waiting, so the caller goes on before
            // the text changes.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string, string>(SetInfo), info, picName);
                return;
            }
            // Matching ignores case, so only the error icon turns the text red.
            if (picName.ToLower() == "downloaderror.png")
            {
                lblInfo.ForeColor = Color.Red;
            }
            else
            {
                lblInfo.ForeColor = Color.FromArgb(51, 51, 51);
            }
            pnlPic.BringToFront();
            lblInfo.Text = info;
            lblInfo.Refresh();
            // picName is used as the key into imageList.
            picDownLoadInfo.Image = imageList.Images[picName];
            picDownLoadInfo.Refresh();
            // Lets the row repaint right away while a long step is in progress.
            Application.DoEvents();
        }

        /// <summary>
        /// Must run after Init's thread has finished unpacking. The import reads the .txt files
        /// from filepath, which only DownLoadAccount sets.
        /// </summary>
        public void SaveData()
        {
            //启用线程，将保存数据显示在进度条上
            saveDataThread = new Thread(SaveDataToDB);
            // A background thread does not keep the process alive if the form closes during the
            // import.
            saveDataThread.IsBackground = true;
            saveDataThread.Start();
            // Join blocks the calling thread until the import ends, or until the thread is aborted
            // by SetStatus.
            saveDataThread.Join();
        }

        //从解压的文件入库
        private void SaveDataToDB()
        {
            //需要准时退出
            if (IsUserCancel())
            {
                return;
            }

            try
            {
                //得到AccountTreeData数据的"百度账户类型对象"
                IAccountTreeData accountTreeData = AccDataFactory.GetInstance().CreateAccountTreeData(1);

                if (IsUserCancel())
                {
                    return;
                }

                AccTreeData.ProductID = 3;
                // The shared data is reset and every row stored under accName is deleted, so the
                // import starts from an empty account.
                AccTreeData.ResetAccData();

                //先删除数据
                AccTreeData.DeleteAccnameAllRowsData(accName);
                // The account's cache is cleared too, so later reads do not see rows that were
                // just deleted.
                AccTreeData.AccountTreeData[accName].ClearCache();
                Thread.Sleep(100);

                #region 首先入库--AccountTreeData 相关
                if (IsUserCancel())
                {
                    return;
                }

                // The order is plans, then units, then keywords, then creatives. Each step is
                // wrapped in cancel checks so a cancel takes effect between steps.
                AccTreeData.AccountTreeData[accName].PlanDataToDataBase(downLoadDate, accName, filepath);//入库
                if (IsUserCancel())
                {
                    return;
                }
                // The import adds 10 + 10 + 18 + 12 = 50 steps on top of the download's 10 + 10 +
                // 15 + 10 = 45, so a full run moves the bar 95 steps in all.
                SetProgress(10);
                Thread.Sleep(100);

                if (IsUserCancel())
                {
                    return;
                }

                AccTreeData.AccountTreeData[accName].UnitDataToDataBase(downLoadDate, accName, filepath);
                if (IsUserCancel())
                {
                    return;
                }
                SetProgress(10);
                Thread.Sleep(100);

                if (IsUserCancel())
                {
                    return;
                }

                AccTreeData.AccountTreeData[accName].KeywordDataToDataBase(downLoadDate, accName, filepath);
                if (IsUserCancel())
                {
                    return;
                }
                SetProgress(18);

                Thread.Sleep(100);

                if (IsUserCancel())
                {
                    return;
                }

                AccTreeData.AccountTreeData[accName].CreativeDataToDataBase(downLoadDate, accName, filepath);
                if (IsUserCancel())
                {
                    return;
                }
                SetProgress(12);
                #endregion

                //删除计划的相关数据--因为已经入库了
                AccTreeData.DelDataToDic();
                AccTreeData.AccountTreeData[accName].ClearCache();
                Thread.Sleep(100);

                if (IsUserCancel())
                {
                    return;
                }

                // SetInfo queues the update, so the completed icon is shown even though status
                // changes right after.
                SetInfo("已完成", "DownLoadComplete.png");

                //成功完成，则可将图标更改为完成图标，同时移除事件监听
                this.linkLabel1.LinkClicked -= this.linkClickEvent;
                this.llblCancel.LinkClicked -= this.linkClickEvent;
                
                // Status 4 is set before the result is saved, so a later error message cannot
                // replace the completed state.
                status = 4;

                //维护下载信息
                SaveDownloadAccountResultInfo(0, null);

                // Raised on the worker thread, so handlers that touch controls must marshal to the
                // UI thread themselves.
                if (Finished != null)
                {
                    Finished();
                }
            }
            catch (System.Exception e)
            {
                CLLog.Error("AccountDownloadControl.SaveDataToDB()时发生错误！ accName" + accName, e);
                // Unpacking the last file left status at 3, so this error path clears the
                // account's rows directly instead of raising DownLoadFinished. The result is saved
                // with code 1.
                SetCancleDownLoadMsg("下载失败！数据入库出错。", "DownLoadError.png");
            }
        }

        /// <summary>
        /// 过程步骤之一，从媒体获取URL
        /// </summary>
        private void GetURL()
        {
            try
            {
                //需要准时退出
                if (IsUserCancel())
                {
                    return;
                }

                // Status 0 marks that links are being fetched. From here on, a failure raises
                // DownLoadFinished, which SetCancleDownLoadMsg skips only while status is -1.
                status = 0;
                // GetURL runs on a worker thread, so the panel is raised through the UI thread's
                // message queue.
                this.BeginInvoke(new MethodInvoker(pnlProgress.BringToFront));
                
                string errMsg = null;

                // One timestamp serves the whole run: it goes into the link request, every file
                // name and each import call.
                downLoadDate = System.DateTime.Now;

                // A probe request decides first whether the link request is tried at all.
                if (isNetworkConnection())
                {
                    if (IsUserCancel())
                    {
                        return;
                    }

                    // urls is filled by reference. DownLoadAccount pairs urls[i] with grains[i],
                    // so the links must come in plan, unit, keyword, creative order.
                    bool ret = DownLoadAccFromMedia(ref urls, ref errMsg, accName, downLoadDate);

                    if (ret)
                    {
                        //如果取消了，则跳出进行的循环体。
                        if (IsUserCancel())
                        {
                            return;
                        }
                        DownLoadAccount();
                    }
                    else
                    {
                        // Contains matches whole lines, so the password message is recognised only
                        // when it is a line of its own. Otherwise the first line is shown with the
                        // account name removed.
                        string[] errStrArr = errMsg.Split('\r','\n');
                        // A failure to get links marks this account for status handling even when
                        // the download was started in the background.
                        setAccountInfo = true;

                        //如果第一个是账户密码错误直接返回
                        if (errStrArr.Contains("账户请输入密码"))
                        {
                            // This replaces the server text with a fixed message asking the user
                            // to correct the password.
                            errMsg = "下载失败！账户密码错误，请修改后重试";
                        }
                        else
                        {
                            // Every occurrence of the account name is removed from the first line.
                            // A null errMsg would already have thrown at Split, and the catch
                            // below would report it as a connection failure.
                            errMsg = "下载失败！" + errStrArr[0].Replace(accName, null);
                        }

                        // The error icon makes the result be saved with code 1 and this message
                        // text.
                        SetCancleDownLoadMsg(errMsg, "DownLoadError.png");
                        CLLog.Info("errMsg " + errMsg);
                    }
                }
                else
                {
                    // Reached when the probe fails. status is already 0 here, so DownLoadFinished
                    // is still raised.
                    errMsg = "下载失败！无法连接百度服务器。";
                    SetCancleDownLoadMsg(errMsg,"DownLoadError.png");
                }
            }
            catch (System.Exception e)
            {
                CLLog.Error("AccountDownloadControl.GetURL()时发生错误！  Source  : " + e.Source, e);
                //下载失败而结束后，要将数据库的数据处理干净
                SetCancleDownLoadMsg("下载失败！无法连接百度服务器。", "DownLoadError.png");
            }
        }

        /// <summary>
        /// 过程步骤之二，下载账户
        /// </summary>
        private void DownLoadAccount()
        {
            try
            {
                //如果目录不存在，则新建目录
                filepath = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + @"\BatchData\local\";//local目录

                // Only the folder spelled without the trailing backslash is created; both
                // spellings name the same folder.
                if (!Directory.Exists(filepath))
                {
                    if (!Directory.Exists(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + @"\BatchData\local"))
                    {
                        Directory.CreateDirectory((UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + @"\BatchData\local"));
                    }
                }

                if (IsUserCancel())
                {
                    return;
                }

                // Status 2 marks the transfer phase. An error here still raises DownLoadFinished,
                // because only status 3 takes the other branch.
                status = 2;
                string[] grains = { "计划", "单元", "关键词", "创意" };
                // The listing is taken once, before this account's old report files are removed
                // from the shared folder.
                string[] filenameArr = Directory.GetFiles(filepath);
                string filename = null, url = null, grain = null;
                int progress = 0;


                //小代码块，删除与账户下载相关的本地目录中过期的报表数据
                foreach (string fn in filenameArr)
                {
                    if (IsUserCancel())
                    {
                        return;
                    }
                    // The helper decides which files are this account's reports; files of other
                    // accounts in the same folder are kept.
                    if (NorraTor.Common.Function.IsCurAccNameReportFile(fn, filepath,accName))
                    {
                        File.Delete(fn);
                    }
                }

                if (IsUserCancel())
                {
                    return;
                }

                //下载账户报表
                for (int i = 0; i < urls.Length; i++)
                {
                    if (IsUserCancel())
                    {
                        return;
                    }
                    url = urls[i];
                    grain = grains[i];
                    // Pattern is <UserID>_<accName>_<grain>_<yyyyMMddHHmmss>.gz. All four files of
                    // one run share downLoadDate, so their names differ only by grain.
                    filename = filepath + UserInfoHelper.GetInstance().Account.AuthHeader.UserID + "_" + accName + "_" + grain + "_" + this.downLoadDate.ToString("yyyyMMddHHmmss") + ".gz";
                    
                    //将每个账户应有的progress向下平衡到每个grain上（计划、单元、关键词、创意）
                    if (grain == "计划" || grain == "单元" || grain == "创意")
                    {
                        // Keywords get 15 steps of the bar and each of the other three grains gets
                        // 10.
                        progress = 10;
                    }
                    else
                    {
                        progress = 15;
                    }

                    // A failed transfer stops the loop, so later grains are neither fetched nor
                    // unpacked.
                    if (!DownLoadFile(url, filename,progress))
                    {
                        //下载账户报表失败
                        SetCancleDownLoadMsg("下载失败！无法连接百度服务器。", "DownLoadError.png");
                        return;
                    }

                    if (IsUserCancel())
                    {
                        return;
                    }

                    //对每一个账户进行解压缩
                    unZipFile_Baidu(filename, grain);
                }
            }
            catch (System.Exception e)
            {
                CLLog.Error("AccountDownloadControl.DownLoadAccount()时发生错误！", e);
                SetCancleDownLoadMsg("下载失败！无法连接百度服务器。", "DownLoadError.png");
            }
        }

        //下载每个账户的相应数据
        private bool DownLoadFile(string URL, string filename, int progress)
        {
            // Returns false only when an exception is caught; a cancel in the middle of a transfer
            // returns true.
            bool flag = true;
            Stream istream = null;
            Stream ostream = null;
            HttpWebRequest httpReq = null;
            HttpWebResponse httpRep = null;
            try
            {
                httpReq = (HttpWebRequest)WebRequest.Create(URL);
                // GetResponse throws for error status codes, which ends in the catch and returns
                // false.
                httpRep = (HttpWebResponse)httpReq.GetResponse();

                istream = httpRep.GetResponseStream();
                ostream = new FileStream(filename, FileMode.Create);
                byte[] b = new byte[1024];
                // The first read happens before the loop. Each pass writes the chunk it has and
                // then reads the next one, and a read of 0 ends the file.
                int i = istream.Read(b, 0, b.Length);
                // ContentLength is -1 when the server sends no length. times then becomes 0 and
                // stepInner falls back to 1. For 5000 bytes, times is 4 + 1 = 5.
                long fileLength = httpRep.ContentLength;

                //要进入的次数
                int times = (int)(fileLength / 1024 + ((fileLength % 1024 > 0) ? 1 : 0));

                //每次进入后要加的步进
                int stepInner = 0, consumeProgress = 0;

                // Share of this file's progress budget per read, at least 1. With a budget of 10
                // and 5 reads each read adds 2; with 20 reads 10 / 20 is 0, so each read adds 1
                // until the budget is used.
                stepInner = (times <= 0 || (progress / times) == 0) ? 1 : progress / times;


                // times is only an estimate: Read may return fewer than 1024 bytes, so the loop
                // can run more passes than times. The budget cap below covers that case.
                while (i > 0)
                {
                    if (IsUserCancel())
                    {
                        //如果点击取消，则将所有打开、消耗的流、请求关闭和释放掉
                        ostream.Close();
                        istream.Close();
                        httpRep.Close();
                        httpReq.Abort();
                        // Returns true on cancel so the caller does not report a download error;
                        // its next IsUserCancel check ends the loop.
                        return true;
                    }

                    // Once the budget would be exceeded the bar stops moving for this file; the
                    // remaining reads are still written to disk.
                    if (consumeProgress + stepInner > progress)
                    {
                        consumeProgress = progress;
                    }
                    else
                    {
                        consumeProgress += stepInner;
                        SetProgress(stepInner);
                    }

                    ostream.Write(b, 0, i);
                    i = istream.Read(b, 0, b.Length);
                }

                //补齐本文件剩余的进度
                consumeProgress = progress - consumeProgress;
                // Adds what is left of this file's budget, so each file moves the bar by exactly
                // progress. With a budget of 10 and stepInner 3, three reads add 9 and this call
                // adds 1.
                SetProgress(consumeProgress);
                flag = true;
            }
            catch (System.Exception e)
            {
                CLLog.Error("AccountDownloadControl.DownLoadFile()时发生错误！",e);
                flag = false;
            }
            finally
            {
                if (ostream != null) ostream.Close();
                if (istream != null) istream.Close();
                if (httpRep != null) httpRep.Close();
                if (httpReq != null) httpReq.Abort();
            }
            return flag;
        }


        //对每一个账户的下载文件数据进行解压缩
        private void unZipFile_Baidu(string pathAndFileName, string grain)
        {
            ICSharpCode.SharpZipLib.GZip.GZipInputStream str = null;
            FileStream destFile = null;
            try
            {
                // The .txt file sits beside the .gz file with the same name; the import methods
                // read from filepath.
                string targetFileRemoveSuffix = pathAndFileName.Replace(".gz", ".txt");
                // The whole gzip stream is copied to the .txt file in 2048-byte chunks until Read
                // returns 0.
                str = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(File.OpenRead(pathAndFileName));
                destFile = File.Create(targetFileRemoveSuffix);
                int bufSize = 2048;
                byte[] buf = new byte[2048];
                while (true)
                {
                    bufSize = str.Read(buf, 0, buf.Length);
                    if (bufSize > 0)
                    {
                        destFile.Write(buf, 0, bufSize);
                    }
                    else
                    {
                        break;
                    }
                }

                //先删除sqlite数据库相关数据,再创意入库
                if (grain == "创意")
                {
                    if (IsUserCancel())
                    {
                        return;
                    }

                    // Status 3 is reached only after the last grain is unpacked. From then on, an
                    // error clears this account's rows itself instead of raising DownLoadFinished.
                    status = 3;

                    //删除数据
                    if (DownLoadFinished != null)
                    {
                        // Raised on the worker thread once all four files are unpacked, before the
                        // import starts.
                        DownLoadFinished();
                    }
                }
            }
            catch (System.Exception e)
            {
                CLLog.Error("AccountDownloadControl.UnZipFile_Baidu()时发生错误！",e);
                // Unpacking errors are reported like connection failures. SetStatus sets status to
                // 1, so the next cancel check in DownLoadAccount ends the loop.
                SetCancleDownLoadMsg("下载失败！无法连接百度服务器。", "DownLoadError.png");
            }
            finally
            {
                // Both streams are closed whether or not the copy succeeded, so the .gz and .txt
                // files are not left open.
                if (destFile != null)
                {
                    destFile.Close();
                    destFile = null;
                }
                if (str != null)
                {
                    str.Close();
                    str = null;
                }
            }
        }

        /// <summary>
        /// 从媒体获取URL
        /// errMsg内含返回值信息
        /// </summary>
        private bool DownLoadAccFromMedia(ref string[] urls, ref string errMsg, string accName, DateTime downDate)
        {
            // A new tree-data object is made for each request and given the account name before
            // DownLoad fills urls and errMsg.
            IAccountTreeData accountTreeData = AccDataFactory.GetInstance().CreateAccountTreeData(1);
            accountTreeData.AccName = accName;
            accountTreeData.SE = 1;
            bool ret = accountTreeData.DownLoad(ref urls, ref errMsg, accName, downDate);
            return ret;
        }

        /// <summary>
        /// 将进度条设置指定步数
        /// </summary>
        /// <param name="maxValue"></param>
        private void SetProgressbarMax(int maxValue)
        {
            // This sets the control directly, so it must be called on the UI thread.
            prgDownAccount.Properties.Minimum = 0;
            prgDownAccount.Properties.Maximum = maxValue;
            Application.DoEvents();
        }

        #region 判断网络连接是否成功
        private bool isNetworkConnection()
        {
            bool ret = false;
            try
            {
                // Only a 200 OK reply counts as connected; any exception or other status gives
                // false.
                HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create("http://www.baidu.com");
                HttpWebResponse httpRep = (HttpWebResponse)httpReq.GetResponse();
                // GetResponse throws on error status codes, so those cases reach the catch rather
                // than this test.
                if (httpRep.StatusCode == HttpStatusCode.OK)
                {
                    ret = true;
                }
                httpReq.Abort();
                httpRep.Close();
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// 设置取消的下载信息
        /// </summary>
        /// <returns></returns>
        private void SetCancleDownLoadMsg(string msg,string picName)
        {
            //等于1表示自己取消，而等于4表示完成了 这两种状态都不能再设置状态.
            if (status != 1&&status != 4)
            {
                // The error icon gives result code 1 with the message; any other icon, such as the
                // cancel icon, gives code 2 with no message.
                if (picName.ToLower() == "downloaderror.png")
                {
                    //调用出错-1
                    SaveDownloadAccountResultInfo(1, msg);
                }
                else
                {
                    //调用出警告-2
                    SaveDownloadAccountResultInfo(2, null);
                }

                //不是还在解压文件时，则立即删除解压的部分文件
                if (status != 3)
                {
                    // Status -1 means GetURL never started, so there is nothing stored for this
                    // run to clear and DownLoadFinished is not raised.
                    if (status != -1)
                    {
                        // Subscribers remove the stored data for this account; the event is raised
                        // on whichever thread reported the failure.
                        if (DownLoadFinished != null)//需要删除数据库相应数据
                        {
                            DownLoadFinished();
                        }
                    }
                    SetStatus(msg, picName);
                }
                else
                {
                    // In this branch the rows are cleared here after SetStatus instead of through
                    // DownLoadFinished, since unpacking has already finished.
                    SetStatus(msg, picName);
                    AccTreeData.ResetAccData();
                    AccTreeData.DeleteAccnameAllRowsData(accName);
                    AccTreeData.DelDataToDic();
                }
            }
        }

        /// <summary>
        /// status becomes 1 before CancelEvent and the abort. So handlers and the aborted import
        /// already see the cancelled state, and any later SetCancleDownLoadMsg call is ignored.
        /// </summary>
        private void SetStatus(string msg,string picName)
        {
            SetInfo(msg, picName);
            status = 1;
            //异常事情的出现，会导致触发关闭进度条的动作
            if (CancelEvent != null)
            {
                // Raised on whatever thread reported the failure, often a worker thread.
                CancelEvent();
            }
            // Comes last, so the row and the result are already updated before the import thread
            // is stopped.
            AbortWorkingThread();
        }

        /// <summary>
        /// 维护账户下载信息
        /// </summary>
        /// <param name="status"></param>
        /// <param name="msg"></param>
        private void SaveDownloadAccountResultInfo(int status, string msg)
        {
            // DownLoadTime records when the result is saved, not downLoadDate.
            ObmeZoAccountInfo smbAccInfo = new ObmeZoAccountInfo();
            smbAccInfo.Accid = this.accid;
            smbAccInfo.DownLoadTime = System.DateTime.Now;
            smbAccInfo.Status = status;
            smbAccInfo.Msg = msg;

            // accidList must be set before any result is saved. If it already holds this accid the
            // existing row is updated, otherwise a new row is added.
            if (accidList.Contains(accid))
            {
                this.UpdateDownloadAccountResultInfo(new List<ObmeZoAccountInfo>() { smbAccInfo });
            }
            else
            {
                this.AddDownloadAccountResultInfo(new List<ObmeZoAccountInfo>() { smbAccInfo });
            }
        }

        /// <summary>
        /// 保存账户下载结果信息
        /// </summary>
        /// <param name="smbAccInfoList"></param>
        private void AddDownloadAccountResultInfo(List<ObmeZoAccountInfo> smbAccInfoList)
        {
            try
            {
                // Save failures are only logged; the row on screen is not affected.
                DownloadAcc_Dao downloadAcc_dao = new DownloadAcc_Dao();
                downloadAcc_dao.AddDownloadAccountResultInfo(smbAccInfoList);
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// 更新账户下载结果信息
        /// </summary>
        /// <param name="smbAccInfoList">账户Id_被下载日期集合</param>
        private void UpdateDownloadAccountResultInfo(List<ObmeZoAccountInfo> smbAccInfoList)
        {
            try
            {
                // Update failures are only logged, the same as in AddDownloadAccountResultInfo.
                DownloadAcc_Dao downloadAcc_dao = new DownloadAcc_Dao();
                downloadAcc_dao.UpdateDownloadAccountResultInfo(smbAccInfoList);
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

    }
}
