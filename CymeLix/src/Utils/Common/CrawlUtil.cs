/*
 * Runs one background worker that downloads and parses the first Baidu result page for queued
 * keyword records, one record at a time. After Start launches the worker, callers queue a record
 * with Put, optionally with a proxy, and then block in GetResult until a page record is stored for
 * it or the wait is cancelled. The queue, the proxy map and the result map are all guarded by
 * locking the queue object, which is also the monitor through which the worker and waiting callers
 * signal each other. Raw pages are written to disk, and a record whose page looked like a
 * verification page is kept so IsUnforbidden can crawl it again later.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using NorraTor.Common;
using NorraTor.Function;
using CrawlerLibrary.Common;
using CrawlerLibrary.Entity;
using CrawlerLibrary.Interface;
using GarraVia.Entity;
using CymeLix.config;
using CymeLix.Entity;
using BaiduServerCrawler;

namespace CymeLix.Utils.Common
{
    /// <summary>
    /// 抓取百度搜索结果页：关键词记录放入队列（Put），由一个抓取线程逐个抓取、解析，
    /// 页面保存在 DataPath\htmls\yyyyMMdd 下，结果由 GetResult 取回。
    /// 前台抓取要求百度后台已登录；IsCrawlByService 为 true 时改为后台抓取，不经过后台浏览器。
    /// </summary>
    class CrawlUtil
    {
        /// <summary>
        /// Created lazily; GetInstance checks for null a second time under locker, so two first
        /// callers racing each other still share one object.
        /// </summary>
        private static CrawlUtil instance = null;
        private static readonly object locker = new object();

        /// <summary>
        /// Created on the first GetWebClient call and then reused; crawl asks it whether the
        /// backend is ready unless service crawling is on, and TimingTaskManager reads its
        /// IsBidding flag.
        /// </summary>
        private WebClient webClient = null;
        private bool isCrawlByService = false;
        private Thread crawlThread = null;
        /// <summary>
        /// True between Start and Stop; once it is false the worker exits and waiting GetResult
        /// calls return a cancelled record.
        /// </summary>
        private volatile bool running = false;
        private readonly Queue<SmbBidRuleKeywordRecord> queue = new Queue<SmbBidRuleKeywordRecord>();
        /// <summary>
        /// Proxy for each record still in the queue. The entry is removed when the worker dequeues
        /// the record, when Stop drains the queue, or when GetResult withdraws the record. A null
        /// value means the record is crawled without a proxy.
        /// </summary>
        private readonly Dictionary<SmbBidRuleKeywordRecord, AGProxy> proxies = new Dictionary<SmbBidRuleKeywordRecord, AGProxy>();
        private readonly Dictionary<SmbBidRuleKeywordRecord, SmbPageRecord> results = new Dictionary<SmbBidRuleKeywordRecord, SmbPageRecord>();
        // the keyword whose page came back as the verification page, probed by IsUnforbidden
        private SmbBidRuleKeywordRecord sealedRecord = null;

        private CrawlUtil()
        {
        }

        public static CrawlUtil GetInstance()
        {
            if (instance == null)
            {
                lock (locker)
                {
                    if (instance == null)
                        instance = new CrawlUtil();
                }
            }
            return instance;
        }

        /// <summary>
        /// 百度后台的浏览器（第一次调用须在界面线程上）
        /// </summary>
        public WebClient GetWebClient()
        {
            if (webClient == null)
            {
                lock (locker)
                {
                    if (webClient == null)
                        webClient = new WebClient();
                }
            }
            return webClient;
        }

        /// <summary>
        /// true：后台抓取（不经过百度后台浏览器）
        /// </summary>
        public bool IsCrawlByService
        {
            get { return isCrawlByService; }
            set { isCrawlByService = value; }
        }

        /// <summary>
        /// 启动抓取线程
        /// </summary>
        public void Start()
        {
            // Holding the lock makes the running check and the thread creation one step, so a
            // second Start while the worker runs does nothing; as a background thread the worker
            // does not keep the process alive.
            lock (queue)
            {
                if (running) return;
                running = true;
                crawlThread = new Thread(crawlLoop) { IsBackground = true, Name = "CrawlUtil" };
                crawlThread.Start();
            }
        }

        /// <summary>
        /// 停止抓取线程；队列中未抓取的记录作为用户取消返回
        /// </summary>
        public void Stop()
        {
            lock (queue)
            {
                running = false;
                // Each record still waiting gets a cancelled result instead of a crawl, so its
                // GetResult caller returns. A record the worker has already taken is no longer in
                // the queue, and its page is stored when that crawl ends.
                while (queue.Count > 0)
                {
                    SmbBidRuleKeywordRecord rec = queue.Dequeue();
                    proxies.Remove(rec);
                    results[rec] = canceled(rec);
                }
                // Wakes the worker so it sees running is false and exits, and wakes GetResult
                // waiters so they collect their cancelled results.
                Monitor.PulseAll(queue);
            }
        }

        public void Put(SmbBidRuleKeywordRecord rec)
        {
            Put(rec, null);
        }

        /// <summary>
        /// 放入抓取队列；proxy 不为空时通过该地域代理抓取
        /// </summary>
        internal void Put(SmbBidRuleKeywordRecord rec, AGProxy proxy)
        {
            lock (queue)
            {
                // Dropping any earlier result first makes GetResult wait for the new crawl instead
                // of returning the old page.
                results.Remove(rec);
                proxies[rec] = proxy;
                queue.Enqueue(rec);
                // Wakes the worker if it is waiting on an empty queue.
                Monitor.PulseAll(queue);
            }
        }

        /// <summary>
        /// 等待记录的抓取结果。isBreak 变为 true（用户取消）或抓取已停止时，返回 CanceledByUser 的记录。
        /// </summary>
        public SmbPageRecord GetResult(SmbBidRuleKeywordRecord rec, ref bool isBreak)
        {
            lock (queue)
            {
                // Monitor.Wait releases the lock while waiting and retakes it before the next
                // check. The 200 ms timeout matters because isBreak is a plain ref variable that
                // nothing pulses for, so a change to it is noticed within roughly that time.
                while (true)
                {
                    SmbPageRecord page;
                    // A stored result is returned even when isBreak is already set. Taking it
                    // removes it, so each result is handed out once.
                    if (results.TryGetValue(rec, out page))
                    {
                        results.Remove(rec);
                        return page;
                    }
                    if (isBreak || !running)
                    {
                        // Withdraws a record that has not been crawled yet by rebuilding the queue
                        // without it and keeping the other records in order; for example, queue
                        // A,B,C with rec B becomes A,C.
                        if (queue.Contains(rec))
                        {
                            List<SmbBidRuleKeywordRecord> rest = new List<SmbBidRuleKeywordRecord>(queue);
                            rest.Remove(rec);
                            queue.Clear();
                            foreach (SmbBidRuleKeywordRecord r in rest) queue.Enqueue(r);
                            proxies.Remove(rec);
                        }
                        if (!running || isBreak) return canceled(rec);
                    }
                    Monitor.Wait(queue, 200);
                }
            }
        }

        /// <summary>
        /// Worker body started by Start. It takes one record and its proxy under the lock, then
        /// crawls outside the lock so Put and GetResult are not blocked during the download, then
        /// stores the page and pulses waiting callers. It returns only when running is false at the
        /// top of a pass, so a record already dequeued is still finished first.
        /// </summary>
        private void crawlLoop()
        {
            while (true)
            {
                SmbBidRuleKeywordRecord rec;
                AGProxy proxy;
                lock (queue)
                {
                    // The 500 ms timeout lets the loop recheck running even when no pulse arrives.
                    while (running && queue.Count == 0)
                        Monitor.Wait(queue, 500);
                    if (!running) return;
                    rec = queue.Dequeue();
                    // TryGetValue leaves proxy null when there is no entry, and crawl treats null
                    // as no proxy.
                    proxies.TryGetValue(rec, out proxy);
                    proxies.Remove(rec);
                }
                SmbPageRecord page = crawl(rec, proxy);
                lock (queue)
                {
                    results[rec] = page;
                    Monitor.PulseAll(queue);
                }
            }
        }

        /// <summary>
        /// 抓取并解析一个关键词的首页。失败时 Description 为 PageRecord 的错误标记之一。
        /// </summary>
        private SmbPageRecord crawl(SmbBidRuleKeywordRecord rec, AGProxy proxy)
        {
            SmbPageRecord page = new SmbPageRecord();
            page.Keyword = rec.Keyword;
            page.Se = SearchEngine.Baidu;
            page.PageNo = 1;
            // DeviceType 2 selects the mobile search type here and the mobile file name in
            // saveHtml; any other value crawls as desktop.
            bool mobile = rec.DeviceType == 2;
            string html = null;
            try
            {
                // In browser mode the backend browser must report ready, otherwise the crawl ends
                // at once with Code -1 and no download. With IsCrawlByService true this check is
                // skipped.
                if (!isCrawlByService && !GetWebClient().isReadyForCrawler())
                {
                    page.Code = -1;
                    page.Description = PageRecord.HtmlNullError;
                    page.StatusInfo = "百度后台未登录，无法抓取推广实况";
                    return page;
                }
                Keyword kw = new Keyword();
                kw.KwName = rec.Keyword;
                kw.SeType = mobile ? SE_TYPE.BAIDUMOBILE : SE_TYPE.BAIDU;
                if (proxy != null)
                    kw.MyProxy = new ProxySetting(proxy.Host, proxy.Port, proxy.UserName, proxy.PassWord);
                ICrawler crawler = CrawlerFactory.CreateCralwer(kw.SeType);
                html = crawler.Crawl(kw);
                // Null or empty HTML is reported as a download error, and no file is saved.
                if (string.IsNullOrEmpty(html))
                {
                    page.Code = -1;
                    page.Description = PageRecord.downloadError;
                    page.StatusInfo = "页面下载失败";
                    return page;
                }
                KeywordResult kr;
                try
                {
                    kr = crawler.Parse(html);
                }
                catch (Exception ex)
                {
                    // When parsing throws, a page containing the text verify is classed as the
                    // verification page and its record is kept for IsUnforbidden. Either way the
                    // raw HTML goes to the error folder.
                    bool isSealed = html.Contains("verify");
                    page.Code = -1;
                    page.Description = isSealed ? PageRecord.SealedError : PageRecord.ParseError;
                    page.StatusInfo = ex.Message;
                    page.LocalFilePath = saveHtml(html, rec, true);
                    if (isSealed) sealedRecord = rec;
                    return page;
                }
                // The page is saved before the items are built so every item can carry the same
                // file path. saveHtml returns null if the write fails, and the crawl still
                // succeeds.
                page.LocalFilePath = saveHtml(html, rec, false);
                List<RecordItem> items = new List<RecordItem>();
                // A null parse result or a null rank set gives an empty items array with Code 0,
                // not an error.
                if (kr != null && kr.RankInfoSet != null)
                {
                    foreach (RankInfo ri in kr.RankInfoSet)
                    {
                        RecordItem item = new RecordItem();
                        item.Website = ri.webName;
                        item.Url = ri.url;
                        item.Title = ri.Title;
                        item.Idea = ri.Idea;
                        item.Position = ri.position;
                        item.Seopos = ri.seoPos;
                        item.SemPos = ri.semPos;
                        item.SemNum = ri.semNum;
                        // isLeft is an integer in the parser result, and only 1 maps to true.
                        item.IsLeft = ri.isLeft == 1;
                        item.RedWords = ri.RedWords;
                        item.LocalFilePath = page.LocalFilePath;
                        items.Add(item);
                    }
                }
                page.RecordItems = items.ToArray();
                page.Code = 0;
            }
            catch (Exception ex)
            {
                // Any exception outside the parse step, such as one from the backend check, the
                // crawler factory or the download, is logged and reported as a download error
                // carrying the exception message.
                CLLog.Error(ex.Message, ex);
                page.Code = -1;
                page.Description = PageRecord.downloadError;
                page.StatusInfo = ex.Message;
            }
            return page;
        }

        // DataPath\htmls\yyyyMMdd\关键词_设备_HHmmssfff.html, error pages under DataPath\error_htmls
        private string saveHtml(string html, SmbBidRuleKeywordRecord rec, bool isError)
        {
            try
            {
                DateTime now = DateTime.Now;
                // Good pages go into one folder per day named yyyyMMdd, which
                // DeleteHtmlsBefore5days parses later. All error pages share one folder that the
                // cleanup does not touch.
                string dir = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + (isError ? "\\error_htmls" : "\\htmls\\" + now.ToString("yyyyMMdd"));
                if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                string name = rec.Keyword;
                // Characters that are not allowed in file names become underscores; for example,
                // keyword a/b is saved as a_b, so it still yields a single file inside dir.
                foreach (char c in Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
                // The timestamp down to milliseconds keeps repeated crawls of one keyword and
                // device in separate files.
                string file = dir + "\\" + name + "_" + (rec.DeviceType == 2 ? "mobile" : "pc") + "_" + now.ToString("HHmmssfff") + ".html";
                File.WriteAllText(file, html, Encoding.UTF8);
                return file;
            }
            catch (Exception ex)
            {
                // Any IO failure is logged and null is returned, so a failed save never fails the
                // crawl.
                CLLog.Error(ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// Result for records that will not be crawled. Only keyword, engine and CanceledByUser are
        /// set; Code and items are left as the record's defaults.
        /// </summary>
        private static SmbPageRecord canceled(SmbBidRuleKeywordRecord rec)
        {
            SmbPageRecord page = new SmbPageRecord();
            page.Keyword = rec.Keyword;
            page.Se = SearchEngine.Baidu;
            page.CanceledByUser = true;
            return page;
        }

        /// <summary>
        /// 是否已解封：重新抓取上次遇到验证页面的关键词，能解析则已解封
        /// </summary>
        public bool IsUnforbidden()
        {
            // The field is read once, so the null check and the crawl use the same record.
            SmbBidRuleKeywordRecord rec = sealedRecord;
            if (rec == null) return true;
            // Crawls on the calling thread, outside the worker and queue and without a proxy, so
            // the caller blocks for a full download.
            SmbPageRecord page = crawl(rec, null);
            // Only another verification page counts as still blocked. A download or parse error
            // also clears the record and reports unblocked.
            if (page.Description == PageRecord.SealedError) return false;
            sealedRecord = null;
            return true;
        }

        /// <summary>
        /// 登录百度后台；自动登录失败时显示登录页面，由用户手动登录
        /// </summary>
        public void LoginBaiduServer()
        {
            WebClient wc = GetWebClient();
            // If automatic login fails, the backend browser window is shown so the user can log in
            // by hand; this call does not wait for that login.
            if (!wc.Login())
                wc.SetVisible(true);
        }

        /// <summary>
        /// 删除5天前的页面快照（DataPath\htmls\yyyyMMdd）
        /// </summary>
        public void DeleteHtmlsBefore5days()
        {
            try
            {
                string htmlPath = UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\htmls";
                if (!Directory.Exists(htmlPath)) return;
                // The cutoff is midnight five days before today. For example, run on the 10th,
                // folders dated the 4th and earlier are deleted and the 5th is kept, because a day
                // equal to the limit fails the check.
                DateTime limit = DateTime.Today.AddDays(-5);
                foreach (string dir in Directory.GetDirectories(htmlPath))
                {
                    DateTime day;
                    // Folder names that are not exactly yyyyMMdd fail the parse and are left
                    // alone; a null format provider means the current culture is used.
                    if (DateTime.TryParseExact(Path.GetFileName(dir), "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out day)
                        && day < limit)
                        Directory.Delete(dir, true);
                }
            }
            catch (Exception ex)
            {
                // An exception on one folder ends the whole sweep after logging, and folders not
                // yet reached stay until the next call.
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// 写抓取日志，path 为 调价/账户/计划/单元/关键词 之类的位置
        /// </summary>
        public static void Log(string msg, bool isError, string path)
        {
            // Prefixes the message with its location in brackets; for example, path A/B and msg
            // failed give [A/B] failed.
            string text = string.Format("[{0}] {1}", path, msg);
            if (isError) CLLog.Error(text);
            else CLLog.Info(text);
        }
    }
}
