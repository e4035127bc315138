/*
 * Shows a dialog that fetches the current search rank and bid for each keyword in KeywordList and
 * stores them through the DAO. On Load it starts the crawler and a separate thread that copies the
 * keywords into an object list and passes that list to the thread pool along with fetchKeywordRank
 * as the work function. When that call returns, the thread clears isRunning and closes the form
 * through Invoke. Each work item builds a keyword record, gets its result page from CrawlUtil,
 * reads the bid and status through the account's RENTETIX object, formats the rank text and,
 * unless the item needs a retry, saves it and advances the progress bar. The pool's two callbacks
 * poll the shared web client until it can crawl, the user cancels or the browser is closed without
 * login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CymeLix.Entity;
using GarraVia;
using NorraTor.Function;
using NorraTor.RENTETIX;
using CymeLix.Utils.Common;
using GarraVia.Entity;
using CymeLix.Utils.Biz.Bid;
using CymeLix.Dao;
using System.Threading;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using Amib.Threading;
using BaiduServerCrawler;
using System.Drawing;
using CymeLix.Controls;
using NorraTor.Config;
using System.Web;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;
using System.Data.SQLite;

namespace CymeLix.view
{
    /// <summary>
    /// 获取排名界面
    /// </summary>
    public partial class FrmRankInfo : Form
    {
        #region Field

        /// <summary>
        /// 要获取排名的关键词列表
        /// </summary>
        List<ValsaTiaKeywordInfo> keywordList = null;

        /// <summary>
        /// 线程池
        /// </summary>
        private ThreadPoolUtil threadPool = null;

        /// <summary>
        /// 初始化工作是否正在运行 
        /// </summary>
        private bool isRunning = false;

        /// <summary>
        /// 单开的一个线程
        /// </summary>
        private Thread wordThread = null;

        /// <summary>
        /// 用于进度条的锁
        /// </summary>
        private object progressLock = new object();

        /// <summary>
        /// 数据库操作类
        /// </summary>
        FrmSetBidStrategy_Dao strDao = null;

        /// <summary>
        /// Set to true once the user confirms cancelling. It is passed by ref into getPageRecord,
        /// so the crawl call works on this field itself, and both pool callbacks stop waiting when
        /// they see it.
        /// </summary>
        private bool breakAll = false;

        /// <summary>
        /// Set to true by fetchKeywordRank when any keyword's page description contains one of the
        /// listed crawl errors. It is never reset within this form.
        /// </summary>
        private bool isForbiddened = false;

        /// <summary>
        /// Stays null when the current scheme maps to region 0. Otherwise it holds the mapped id
        /// and name, and getKeywordRecord copies it onto every keyword record.
        /// </summary>
        private RemoteRegion region = null;//地域

        #endregion

        #region Construct

        public FrmRankInfo()
        {
            InitializeComponent();
            // init runs after InitializeComponent because it writes the region name into
            // lb_region.
            init();
        }

        /// <summary>
        /// 初始化方法
        /// </summary>
        private void init()
        {
            // Any failure here is only logged. For example, a scheme id missing from RegionMapping
            // makes the indexer throw KeyNotFoundException, which can leave threadPool or strDao
            // null and lb_region showing its designer text.
            try
            {
                Logger.InitLog(CLLog.log);
                threadPool = new ThreadPoolUtil(8, 10);//初始化线程池
                // These two handlers are the pool's hooks back into this form's login-wait logic.
                threadPool.CheckExecutable += new event_returnBool_noArgs(threadPool_CheckExecutable);
                threadPool.NeedStopped += new event_args1(threadPool_NeedStopped);
                strDao = new FrmSetBidStrategy_Dao();

                //设置地域
                Dictionary<int, int> dic = CustomSetting.GetInstance().RegionMapping;
                int schemeId = SchemeUtil.GetInstance().Scheme;
                // Example: if the current scheme maps to 0, regionName stays 本地 and region stays
                // null. A nonzero id is looked up in RemoteRegionList.
                int regionId = dic[schemeId];
                string regionName = "本地";
                if (regionId != 0)
                {
                    List<RemoteRegion> remoteList = CustomSetting.GetInstance().RemoteRegionList;
                    // The loop does not stop at the first match, so the last entry with that id
                    // supplies the name. If no entry matches, the name stays 本地, yet region is
                    // still created with the nonzero id.
                    foreach (RemoteRegion r in remoteList)
                    {
                        if (r.RegionId == regionId) regionName = r.RegionName;
                    }
                    this.region = new RemoteRegion(regionId, regionName);
                }
                this.lb_region.Text = regionName;
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// 检查线程池是否可以执行任务
        /// </summary>
        /// <returns>返回是否可以抓取页面</returns>
        private bool threadPool_CheckExecutable()
        {
            // Returns true only when the web client reports it is ready to crawl. It returns false
            // when breakAll is already set on entry, when the user cancels during the wait, or
            // when the browser is hidden and not logged in.
            bool isPageGrabbed = false;
            
            CLLog.Error("###FrmRankInfo：invoke=> FrmRankInfo.threadPool_CheckExecutable###");

            //开始从百度后台检查，是否可以执行页面抓取任务
            WebClient myWebClient = CrawlUtil.GetInstance().GetWebClient();
            if (!breakAll)
            {
                if (!myWebClient.isServerLogined())
                {
                    CLLog.Error("FrmRankInfo:wc.isServerLogined()==false");
                    CrawlUtil.GetInstance().LoginBaiduServer();
                }
                else 
                {
                    CLLog.Error("FrmRankInfo:wc.isServerLogined()==true");
                }
                int loginInfoLogCount = 0;
                int urlErrLogInfoCount = 0;
                // Polls every 500 ms with no upper bound. The loop ends only on readiness, cancel,
                // or a hidden, logged-out browser.
                while (true)
                {
                    if (myWebClient.isReadyForCrawler())
                    {
                        isPageGrabbed = true;
                        CLLog.Error(string.Format("$www2.baidu.com:can grab rank.",
                            new object[] { }));
                        break;
                    }
                    else if (breakAll)
                    {
                        //获取排名？用户取消抓取网页
                        CLLog.Error("FrmRankInfo=> breakAll=true");
                        break;
                    }
                    else if (!myWebClient.IsVisible() && !myWebClient.isServerLogined())
                    {
                        CLLog.Error(string.Format("$www2.baidu.com:user clicked close button.",
                            new object[] { }));
                        break;
                    }
                    else if (!myWebClient.isServerLogined()) loginInfoLogCount++;
                    // loginInfoLogCount grows only on passes where the client is not logged in. A
                    // log line is written on every 100th such pass, which is roughly every 50
                    // seconds.
                    if (loginInfoLogCount > 0 && loginInfoLogCount % 100 == 0)
                        CLLog.Error("www2.baidu.com:user not logined");
                    // Logs once, on exactly the 100th pass where the client is logged in but not
                    // ready. Unlike threadPool_NeedStopped, this loop keeps waiting afterwards.
                    if (myWebClient.isServerLogined() && !myWebClient.isReadyForCrawler())
                    {
                        urlErrLogInfoCount++;
                        if (urlErrLogInfoCount == 100)
                        {
                            CLLog.Error("www2.baidu.com:logined,cant grab page.");
                        }
                    }
                    Thread.Sleep(500);
                }
            }
            return isPageGrabbed;
        }

        /// <summary>
        /// Get or Set KeywordList
        /// </summary>
        public List<ValsaTiaKeywordInfo> KeywordList
        {
            // Must be set before the form loads. fetchAllKeywordsRank reads it on its own thread
            // and closes the form at once when the list is null or empty.
            get { return keywordList; }
            set { keywordList = value; }
        }

        /// <summary>
        /// 获得关键词记录
        /// </summary>
        /// <param name="enterpriseKeyword"></param>
        /// <returns></returns>
        private SmbBidRuleKeywordRecord getKeywordRecord(ValsaTiaKeywordInfo enterpriseKeyword)
        {
            // Returns null for a null keyword, or if a setting lookup throws after the record was
            // created it returns the partly filled record.
            SmbBidRuleKeywordRecord kwRecord = null;
            try
            {
                if (enterpriseKeyword != null)
                {
                    kwRecord = new SmbBidRuleKeywordRecord();
                    kwRecord.SaveLocalYn = true; //就本地抓取，不向服务器传输记录
                    kwRecord.Plan = enterpriseKeyword.PlanName;
                    kwRecord.Unit = enterpriseKeyword.UnitName;
                    kwRecord.Keyword = enterpriseKeyword.Name;
                    //考虑地域
                    kwRecord.SchemeId = SchemeUtil.GetInstance().Scheme;
                    kwRecord.OurDomain = CustomSetting.GetInstance().Domain;
                    // region is null for the local scheme, so the record then carries no remote
                    // region.
                    kwRecord.Region = this.region;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            return kwRecord;
        }

        /// <summary>
        /// 窗体加载后，先加载词语，给action赋值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmRankInfo_Load(object sender, EventArgs e)
        {
            try
            {
                // The crawler is started before the worker thread exists, since every work item
                // later calls Put and GetResult on it.
                CrawlUtil.GetInstance().Start();

                wordThread = new Thread(fetchAllKeywordsRank);
                // The thread runs in a single-threaded apartment and is kept in wordThread so
                // FormClosing can suspend and resume it.
                wordThread.ApartmentState = ApartmentState.STA;
                wordThread.Start();
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// 获取词语 排名 线程 开始工作
        /// </summary>
        private void fetchAllKeywordsRank()
        {
            try
            {
                // The pool's work function takes object arguments, so the keywords are copied into
                // an object list. The bar's Maximum equals the keyword count; 25 keywords give
                // Maximum 25.
                List<object> argList = new List<object>();
                if (keywordList != null && keywordList.Count > 0)
                {
                    int count = keywordList.Count;
                    for (int i = 0; i < count; i++)
                    {
                        //其中value即为EnterpriseKeywordInfo类型
                        argList.Add(keywordList[i]);
                    }
                    // Invoke is required because this code runs on wordThread, not on the UI
                    // thread.
                    this.Invoke(new MethodInvoker(() => { progressBar.Properties.Maximum = argList.Count; }));
                    // While isRunning is true, FormClosing asks for confirmation instead of
                    // letting the form close.
                    isRunning = true;
                    CrawlUtil.GetInstance().GetWebClient().IsBidding = true;
                    //向线程池添加任务
                    threadPool.EnQueueUserWorkItem(new Amib.Threading.Func<object, object>(fetchKeywordRank), argList);

                    //无法使阻塞到此处判断isRunning
                    isRunning = false;
                    // With isRunning false, the Close request passes through FormClosing, which
                    // then turns off service crawling.
                    this.Invoke(new MethodInvoker(Close));
                }
                else
                {
                    // With no keywords the form closes at once without using the pool.
                    this.Invoke(new MethodInvoker(Close));
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// 获取页面记录
        /// </summary>
        /// <param name="keywordRecord">关键词记录</param>
        /// <param name="isBreak">是否中断</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns></returns>
        private SmbPageRecord getPageRecord(SmbBidRuleKeywordRecord keywordRecord, ref bool isBreak, ref string errMsg)
        {
            // Returns null if the crawl throws. errMsg is set only when the description contains
            // one of the five PageRecord error markers; any other description leaves it empty.
            SmbPageRecord pageRecord = null;
            try
            {
                string domain = CustomSetting.GetInstance().Domain;
                CrawlUtil crawlUtil = CrawlUtil.GetInstance();
                // The record is queued first, and then the result for that same record is
                // requested. isBreak is passed through by ref, so the caller's breakAll field is
                // what the crawl call sees.
                crawlUtil.Put(keywordRecord);
                pageRecord = crawlUtil.GetResult(keywordRecord,ref isBreak);
                if(pageRecord != null && !string.IsNullOrEmpty(pageRecord.Description))
                {
                    string desc = pageRecord.Description;
                    if (desc.Contains(PageRecord.ParseError) || desc.Contains(PageRecord.SealedError)
                        || desc.Contains(PageRecord.downloadError) || desc.Contains(PageRecord.NoRemoteResultErr)
                        || desc.Contains(PageRecord.HtmlNullError))
                        errMsg = pageRecord.Description;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            return pageRecord;
        }

        /// <summary>
        /// 放置到工作线程里面运行的
        /// </summary>
        /// <param name="obj">  obj类型为：foreach(us in userList)
        ///                             foreach(eki in keywordList of us)
        ///                               object value : is EnterpriseKeywordInfo object</param>
        /// <returns></returns>
        private object fetchKeywordRank(object obj)
        {
            // Arg keeps the input keyword alongside the result that is returned to the pool.
            BidResult bidResult = new BidResult();
            bidResult.Arg = obj;

            int schemeId = SchemeUtil.GetInstance().Scheme;
            // mobile is true for any scheme that IsPcDevice does not report as PC. It selects the
            // rank text format.
            bool mobile = !SchemeUtil.GetInstance().IsPcDevice(schemeId);

            try
            {
                if (obj != null)
                {
                    //获取当前竞价
                    ValsaTiaKeywordInfo k = obj as ValsaTiaKeywordInfo;
                    // If obj is not a ValsaTiaKeywordInfo, k and the record are null. The first
                    // member access then throws, and the catch logs it and returns the BidResult
                    // with only Arg set.
                    SmbBidRuleKeywordRecord keywordRecord = getKeywordRecord(k);
                    string errMsg = string.Empty;

                    //获取web页面记录
                    SmbPageRecord pageRecord = getPageRecord(keywordRecord,ref breakAll,ref errMsg);
                    
                    //获取当前出价、状态
                    //cookie相关参数
                    string cookie = null;

                    RENTETIX myRENTETIX = RENTETIXCache.GetAPIPro(k.AccName, ref cookie);
                    // Only the presence of a cookie is logged, never its value.
                    if (!string.IsNullOrEmpty(cookie)) CLLog.Error("RENTETIX returned a cookie.");

                    // With no API object, CurrentBid and KeywordStatus keep the values the new
                    // record started with.
                    if (myRENTETIX != null)
                        myRENTETIX.GetKeywordBid(k.PlanName, k.UnitName,
                            k.Name, out keywordRecord.CurrentBid, out keywordRecord.KeywordStatus);

                    // Price is the bid rounded to two decimals and turned into text, for example
                    // 3.456 becomes "3.46".
                    k.Price = Math.Round(keywordRecord.CurrentBid, 2).ToString();
                    // With no crawl error, a page the user cancelled yields a null rank. Otherwise
                    // getDomainRankInfo builds the rank text.
                    if (string.IsNullOrEmpty(errMsg))
                        k.CurrentRankInfo = pageRecord.CanceledByUser ? null : getDomainRankInfo(pageRecord, mobile);
                    else
                    {
                        // On a crawl error the keyword gets the shared cannot-fetch-position text.
                        // The result is marked both for retry and as forbidden, which also skips
                        // the save and the progress step below.
                        isForbiddened = true;
                        k.CurrentRankInfo = ErrorContainer.GetInstance().CantFetchPosError;
                        bidResult.IsNeedRetry = true;
                        bidResult.IsForbidden = true;
                    }

                    //上次排名，竞价，由服务器存储
                    k.LastBid = 0;
                    k.LastRankInfo = null;
                    k.LastBidHistoryId = null;
                    k.BidSuccessYn = false;

                    //同步状态
                    k.Status = keywordRecord.KeywordStatus;

                    // Only results that need no retry are saved and counted, so after errors the
                    // bar can stop short of Maximum.
                    if (!bidResult.IsNeedRetry)
                    {
                        // The lock serialises the database write and the read-then-increment of
                        // progressBar.EditValue across pool threads. Without it, two workers could
                        // both read 4 and both write 5.
                        lock (progressLock)
                        {
                            String userName = k.AccName;
                            strDao.SetBidStrategyToDB(new List<ValsaTiaKeywordInfo>() { k }, userName);

                            //更新进度条
                            this.Invoke(new MethodInvoker(() => { progressBar.EditValue = (int)progressBar.EditValue + 1; Application.DoEvents(); }));
                            // When this item fills the bar, the 500 ms pause runs while the lock
                            // is still held, so the full bar stays visible before anything else
                            // proceeds.
                            if ((int)progressBar.EditValue == progressBar.Properties.Maximum) Thread.Sleep(500);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }

            // Returns a BidResult even after an exception.
            return bidResult;
        }

        /// <summary>
        /// 如果线程池停止 时需要做的操作
        /// </summary>
        /// <param name="workList">工作项列表</param>
        void threadPool_NeedStopped(List<IWorkItemResult<object>> workList)
        {
            // Repeats the polling in threadPool_CheckExecutable, with two differences. The
            // hidden-browser case calls threadPool.InterruptQueue, and the 100th
            // logged-in-but-not-ready pass interrupts the queue and ends the wait instead of only
            // logging. workList is not read.
            CLLog.Error("###获取排名：进入 FrmRankInfo.threadPool_NeedStopped###");
            WebClient myWebClient = CrawlUtil.GetInstance().GetWebClient();

            bool canGrabPage = false;
            if (!breakAll)
            {
                if (!myWebClient.isServerLogined())
                {
                    CLLog.Error("FrmRankInfo:wc.isServerLogined()==false");
                    CrawlUtil.GetInstance().LoginBaiduServer();
                }
                else
                {
                    CLLog.Error("FrmRankInfo:wc.isServerLogined()==true");
                }
                int urlErrLogInfoCount = 0;
                int loginInfoLogCount = 0;
                while (true)
                {
                    if (myWebClient.isReadyForCrawler())
                    {
                        canGrabPage = true;
                        CLLog.Error(string.Format("$获取排名：已正常登录。",
                            new object[] { }));
                        break;
                    }
                    else if (breakAll)
                    {
                        CLLog.Error("breakAll======");
                        break;
                    }
                    else if (!myWebClient.IsVisible() && !myWebClient.isServerLogined())
                    {
                        CLLog.Error(string.Format("$获取排名：用户点击关闭。",
                            new object[] { }));
                        threadPool.InterruptQueue();
                        break;
                    }
                    else if (!myWebClient.isServerLogined()) loginInfoLogCount++;
                    if (loginInfoLogCount > 0 && loginInfoLogCount % 100 == 0)
                        CLLog.Error("$用户未手动登到百度后台。");
                    if (myWebClient.isServerLogined() && !myWebClient.isReadyForCrawler())
                    {
                        urlErrLogInfoCount++;
                        if (urlErrLogInfoCount == 100)
                        {
                            CLLog.Error("$百度后台可以登录，但是无法抓取实况，所以退出。");
                            threadPool.InterruptQueue();
                            break;
                        }
                    }
                    Thread.Sleep(500);
                }
                // After a successful wait it pauses 3 seconds and then switches CrawlUtil to
                // service crawling. FormClosing clears that flag once the form closes while not
                // running.
                if (!breakAll && canGrabPage)
                {
                    Thread.Sleep(3000);
                    CrawlUtil.GetInstance().IsCrawlByService = true;
                    CLLog.Error("$$$获取排名：已改成后台抓取$$$");
                }
            }
        }

        /// <summary>
        /// 窗体关闭方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmRankInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While isRunning is true, every close attempt is cancelled. Without the progress
            // panel showing, the user is asked to confirm; with it showing, the attempt is
            // silently ignored.
            try
            {
                if (isRunning)
                {
                    if (!progressPanel1.Visible)
                    {
                        SmbMessageBox mb = new SmbMessageBox();
                        // wordThread stays suspended while the confirmation box is open and is
                        // resumed on either answer.
                        wordThread.Suspend();
                        if (mb.Show("确定取消获取当前排名吗？", "取消", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            // breakAll is set before the queue is interrupted, so the polling
                            // loops and the crawl see the cancel. The close itself is still
                            // cancelled and the closing panel is shown. fetchAllKeywordsRank's own
                            // Close call ends the form after it clears isRunning.
                            breakAll = true;

                            threadPool.InterruptQueue();

                            wordThread.Resume();
                            e.Cancel = true;

                            this.Invoke(new MethodInvoker(() => { progressPanel1.Visible = true; }));
                        }
                        else
                        {
                            e.Cancel = true;
                            wordThread.Resume();
                        }
                    }
                    else
                    {
                        // With the closing panel already visible, repeated close requests are
                        // ignored.
                        e.Cancel = true;
                    }
                }
                else CrawlUtil.GetInstance().IsCrawlByService = false;
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// 取消按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Goes through FormClosing, so while keywords are being fetched this asks for
            // confirmation rather than closing.
            Close();
        }
        #endregion

        /// <summary>
        /// 得到本域名的最靠前排名文本
        /// </summary>
        /// <param name="pageRecord"></param>
        /// <returns></returns>
        string getDomainRankInfo(PageRecord pageRecord, bool mobile)
        {
            // A null record or null RecordItems gives 不在首页. A record with no paid entry for our
            // domain gives an empty string.
            string ourDomain = CustomSetting.GetInstance().Domain;

            string result = string.Empty;
            try
            {
                if (pageRecord != null && pageRecord.RecordItems != null)
                {
                    int pageNo = pageRecord.PageNo;
                    int leftSemCnt = RankAnalysisTool.GetLeftSemCnt(pageRecord);

                    // item is the first paid entry whose domain matches the configured domain, or
                    // null if none does.
                    RecordItem item = RankAnalysisTool.get1stSemDomainRecordItem(ourDomain, pageRecord);

                    if (item != null)
                    {
                        // Worked example on PC with 3 left paid results: an entry on the right
                        // with SemPos 5 gives 首页右2 综合排名5, and a left entry with SemPos 2 gives
                        // 首页左2 综合排名2. On mobile, SemPos 5 gives 首页5名.
                        if (!mobile) //pc端，结果由左右之分
                            result += string.Format("首页{0}{1} 综合排名{2}",
                                        (item.IsLeft ? "左" : "右"), (item.IsLeft ? item.SemPos : (item.SemPos - leftSemCnt)), item.SemPos);
                        else //移动端不分左右
                            result += string.Format("首页{0}名", item.SemPos);
                    }
                }
                else
                {
                    result += "不在首页";
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            return result;
        }

        private void FrmRankInfo_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clears the IsBidding flag that fetchAllKeywordsRank set, then returns the browser to
            // its parent form, undoing what FrmRankInfo_Shown did.
            CrawlUtil.GetInstance().GetWebClient().IsBidding = false;
            CrawlUtil.GetInstance().GetWebClient().BackWebBrowserParentForm();
        }

        private void FrmRankInfo_Shown(object sender, EventArgs e)
        {
            // Moves the shared web browser into its new form once this dialog is visible.
            // FrmRankInfo_FormClosed moves it back.
            CrawlUtil.GetInstance().GetWebClient().MoveWebBrowserToNewForm();
        }

    }
}
