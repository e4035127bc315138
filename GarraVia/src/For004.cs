/*
 * Declares the callbacks and contract of a monitoring run, plus helpers that read its results.
 * AnalysisTool takes a keyword's page dictionary and a page number, and from them derives first
 * urls, left and right ad counts, per-domain rank strings and brand misuse. These go through
 * getItems, so a missing page or item array counts as empty. Domains come from the shared
 * Settings, ours before the competitors'. CrawlerTool reads a page's declared charset, and
 * HtmlToImgTool renders a saved page file to a PNG in a folder named by the monitoring date.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GarraVia.Common;
using GarraVia.Entity;

namespace GarraVia
{
    /// <summary>
    /// Told each time a result page of a keyword has been crawled.
    /// </summary>
    public interface I_Event_Show
    {
        void Show(KeywordRecord keywordRecord, int pageNo);
    }

    /// <summary>
    /// Told once when a monitoring run has gone through all its keywords or was stopped.
    /// </summary>
    public interface I_Event_Finished
    {
        void Finished();
    }

    /// <summary>
    /// A monitoring run over the keywords of each engine.
    /// </summary>
    public interface IExecuteable
    {
        void AddShowEvent(I_Event_Show showEvent);
        void AddFinishedEvent(I_Event_Finished finishedEvent);
        void Execute(Dictionary<SearchEngine, List<KeywordRecord>> keywordRecordDic);
        void Stop();
    }

    /// <summary>
    /// Reads the crawled result pages of a keyword: first results, ad counts, where our domain
    /// and the competitors' domains stand, and whether an ad misuses a brand word.
    /// </summary>
    public class AnalysisTool
    {
        /// <summary>
        /// The upper-case names equal Baidu, Google and SoGou, so either spelling matches. Any
        /// other value gives an empty string.
        /// </summary>
        public string getSearchEnginName(SearchEngine se)
        {
            if (se == SearchEngine.BAIDU) return "百度";
            if (se == SearchEngine.GOOGLE) return "谷歌";
            if (se == SearchEngine.SOUGOU) return "搜狗";
            return string.Empty;
        }

        public string getRegionName(RemoteRegion region)
        {
            // A null region stands for this machine and gets the local label.
            return region != null ? region.RegionName : "本地";
        }

        private RecordItem[] getItems(Dictionary<int, PageRecord> pageRecordDic, int pageNo)
        {
            // Returns an empty array rather than null when the dictionary, the page entry or its
            // items are absent, so callers can loop without checks.
            if (pageRecordDic == null || !pageRecordDic.ContainsKey(pageNo) || pageRecordDic[pageNo] == null
                || pageRecordDic[pageNo].RecordItems == null)
                return new RecordItem[0];
            return pageRecordDic[pageNo].RecordItems;
        }

        /// <summary>
        /// pos maps an item to its rank, and 0 or less means the item does not count. The lowest
        /// positive rank wins, and on a tie the earlier item stays. Ranks 3, 0, 1 pick the third
        /// item.
        /// </summary>
        private string getFirstUrl(Dictionary<int, PageRecord> pageRecordDic, int pageNo, Func<RecordItem, int> pos)
        {
            RecordItem first = null;
            foreach (RecordItem item in getItems(pageRecordDic, pageNo))
            {
                if (pos(item) > 0 && (first == null || pos(item) < pos(first)))
                    first = item;
            }
            // "无" is returned when no item counts.
            return first == null ? "无" : first.Url;
        }

        public string get1stSEOURL(Dictionary<int, PageRecord> pageRecordDic, int pageNo)
        {
            // Paid results map to 0, so only natural results compete on Seopos.
            return getFirstUrl(pageRecordDic, pageNo, item => item.SemPos > 0 ? 0 : item.Seopos);
        }

        public string getLeft1stSEMURL(Dictionary<int, PageRecord> pageRecordDic, int pageNo)
        {
            // Only left paid results compete, ranked by SemPos.
            return getFirstUrl(pageRecordDic, pageNo, item => item.IsLeft ? item.SemPos : 0);
        }

        public string getRight1stSEMURL(Dictionary<int, PageRecord> pageRecordDic, int pageNo)
        {
            // Only right paid results compete, ranked by SemPos.
            return getFirstUrl(pageRecordDic, pageNo, item => item.IsLeft ? 0 : item.SemPos);
        }

        public int getLeftSEMCnt(Dictionary<int, PageRecord> pageRecordDic, int pageNo)
        {
            // Counts the paid items (SemPos above 0) on the left side. getRightSEMCnt counts the
            // paid items on the right, so the two add up to every paid item on the page.
            int cnt = 0;
            foreach (RecordItem item in getItems(pageRecordDic, pageNo))
                if (item.SemPos > 0 && item.IsLeft) cnt++;
            return cnt;
        }

        public int getRightSEMCnt(Dictionary<int, PageRecord> pageRecordDic, int pageNo)
        {
            int cnt = 0;
            foreach (RecordItem item in getItems(pageRecordDic, pageNo))
                if (item.SemPos > 0 && !item.IsLeft) cnt++;
            return cnt;
        }

        /// <summary>
        /// Our domain followed by the competitors' domains ("a.com|b.com") of the settings.
        /// </summary>
        public List<string> getAllDomains(KeywordRecord keywordRecord)
        {
            List<string> domains = new List<string>();
            Settings settings = Settings.GetInstance();
            // Our domain is added first, trimmed. When it is empty, the list holds only
            // competitors.
            if (!string.IsNullOrEmpty(settings.OurDomain))
                domains.Add(settings.OurDomain.Trim());
            if (!string.IsNullOrEmpty(settings.CmptArrStr))
            {
                // Empty pieces from "||" or a trailing "|" are dropped. Each piece is trimmed and
                // added only if the list lacks it, so a competitor equal to our domain is skipped.
                // "a.com| b.com|a.com" adds a.com and b.com.
                foreach (string domain in settings.CmptArrStr.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!domains.Contains(domain.Trim()))
                        domains.Add(domain.Trim());
                }
            }
            return domains;
        }

        private bool isOfDomain(RecordItem item, string domain)
        {
            // A substring match that ignores case, on either the url or the site text. "a.com"
            // therefore also matches "xa.com" or a url that holds it anywhere.
            return (item.Url != null && item.Url.IndexOf(domain, StringComparison.OrdinalIgnoreCase) >= 0)
                || (item.Website != null && item.Website.IndexOf(domain, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public string getDomainSEMRankInfo_string(Dictionary<int, PageRecord> pageRecordDic, int pageNo, string domain)
        {
            // Lists each paid result of the domain as side plus rank, in page order. A left 2 and
            // a right 1 give "左2,右1"; no match gives "无".
            List<string> ranks = new List<string>();
            foreach (RecordItem item in getItems(pageRecordDic, pageNo))
            {
                if (item.SemPos > 0 && isOfDomain(item, domain))
                    ranks.Add((item.IsLeft ? "左" : "右") + item.SemPos);
            }
            return ranks.Count == 0 ? "无" : string.Join(",", ranks.ToArray());
        }

        public string getDomainSEORankInfo_string(Dictionary<int, PageRecord> pageRecordDic, int pageNo, string domain)
        {
            // Only natural results count: an item with a positive SemPos is skipped even when its
            // Seopos is set.
            List<string> ranks = new List<string>();
            foreach (RecordItem item in getItems(pageRecordDic, pageNo))
            {
                if (item.SemPos <= 0 && item.Seopos > 0 && isOfDomain(item, domain))
                    ranks.Add(item.Seopos.ToString());
            }
            return ranks.Count == 0 ? "无" : string.Join(",", ranks.ToArray());
        }

        /// <summary>
        /// An ad misuses the brand word when its title or text carries the word while it leads
        /// to a site other than our own.
        /// </summary>
        public bool checkStealYn(string brandword, RecordItem record, string corpSite)
        {
            // A null record, an unpaid result or an empty brand word is never flagged.
            if (record == null || record.SemPos <= 0 || string.IsNullOrEmpty(brandword)) return false;
            // The brand word is searched case-sensitively in the title and the ad text.
            bool hasBrand = (record.Title != null && record.Title.Contains(brandword))
                || (record.Idea != null && record.Idea.Contains(brandword));
            if (!hasBrand) return false;
            // With no site of our own given, any ad carrying the brand word is flagged. Otherwise
            // only ads that do not match our site are flagged.
            return string.IsNullOrEmpty(corpSite) || !isOfDomain(record, corpSite.Trim());
        }
    }

    /// <summary>
    /// Helpers on crawled pages.
    /// </summary>
    public class CrawlerTool
    {
        /// <summary>
        /// The charset a page declares in its markup, "utf-8" when it declares none.
        /// </summary>
        public static string GetEncoding(string html)
        {
            // Takes the first "charset=" in the text, allowing spaces and an opening quote. It
            // keeps letters, digits, "_" and "-", so charset="GB2312" yields GB2312. Null html is
            // read as empty.
            Match m = Regex.Match(html ?? string.Empty, "charset\\s*=\\s*[\"']?([A-Za-z0-9_\\-]+)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : "utf-8";
        }
    }

    /// <summary>
    /// Turns a saved result page into a PNG under images\yyyyMMdd of the base path, named after
    /// the page file.
    /// </summary>
    public class HtmlToImgTool
    {
        /// <summary>
        /// Its date, as yyyyMMdd, names the image folder, so all pages of one run share a folder.
        /// </summary>
        private DateTime monitorTime;

        public HtmlToImgTool(DateTime monitorTime)
        {
            this.monitorTime = monitorTime;
        }

        public string createImageFile(string htmlFilePath)
        {
            // Returns null, creating nothing, when the path is empty or the file is missing.
            if (string.IsNullOrEmpty(htmlFilePath) || !File.Exists(htmlFilePath)) return null;
            string dir = Path.Combine(Path.Combine(Settings.GetInstance().BasePath, "images"), monitorTime.ToString("yyyyMMdd"));
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            // Page files with the same name in one day map to the same image path.
            string imageFile = Path.Combine(dir, Path.GetFileNameWithoutExtension(htmlFilePath) + ".png");
            using (WebBrowser browser = new WebBrowser())
            {
                // A fixed 1024x768 view without scrollbars: the image covers only that top area of
                // the page.
                browser.ScrollBarsEnabled = false;
                browser.ScriptErrorsSuppressed = true;
                browser.Width = 1024;
                browser.Height = 768;
                browser.Navigate(new Uri(Path.GetFullPath(htmlFilePath)));
                // Pumps window messages until the page reports Complete or 30 seconds pass. After
                // a timeout the image is still drawn from whatever has loaded.
                DateTime until = DateTime.Now.AddSeconds(30);
                while (browser.ReadyState != WebBrowserReadyState.Complete && DateTime.Now < until)
                    Application.DoEvents();
                using (Bitmap bitmap = new Bitmap(browser.Width, browser.Height))
                {
                    browser.DrawToBitmap(bitmap, new Rectangle(0, 0, browser.Width, browser.Height));
                    bitmap.Save(imageFile, ImageFormat.Png);
                }
            }
            // The path of the written PNG, for the caller to record.
            return imageFile;
        }
    }
}
