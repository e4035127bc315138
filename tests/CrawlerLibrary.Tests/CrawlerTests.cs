/*
 * Runs each crawler kind made by CrawlerFactory against an in-process PageServer that is fed from
 * a temporary tab-separated data file, then checks the parsed KeywordResult. xUnit creates a new
 * class instance for each test, so each test gets its own data file and its own server. The
 * constructor writes the file and starts the server, and Dispose stops the server and deletes the
 * file. Kw points a keyword's proxy at that server. Ranks flattens a result into strings so that a
 * whole result list can be compared in one assertion. The last three tests parse hand-written HTML
 * strings directly, with no server involved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using CrawlerLibrary.Common;
using CrawlerLibrary.Entity;
using CrawlerLibrary.Interface;
using SearchPages;
using Xunit;

namespace CrawlerLibrary.Tests
{
    /// <summary>
    /// Each crawler from CrawlerFactory crawls through the search-results page stand-in (stubs/SearchPages),
    /// set as its proxy on a free 127.0.0.1 port, and parses what it got. "鲜花" has 2 top ads, 12 natural
    /// results and 1 side ad; "访问过快" gets the verification page.
    /// </summary>
    public class CrawlerTests : IDisposable
    {
        /// <summary>
        /// Path.GetTempFileName creates an empty file with a unique name; the constructor
        /// overwrites it with the rows below, and Dispose deletes it.
        /// </summary>
        private readonly string dataFile = Path.GetTempFileName();
        private readonly PageServer server;

        public CrawlerTests()
        {
            List<string> lines = new List<string>
            {
                "鲜花\ttotal\t1230000",
                "鲜花\ttop\twww.xianhua-a.com/\t鲜花速递\t网上订鲜花",
                "鲜花\ttop\tshop.huayuan.com.cn/flower\t鲜花商城\t礼盒",
                "鲜花\tside\twww.lihua.net/\t礼花花店\t花篮",
                "访问过快\tverify",
            };
            // Twelve natural rows give ten results on the first page and two on the second, which
            // the second-page test relies on.
            for (int i = 1; i <= 12; i++)
                lines.Add("鲜花\tnatural\twww.site" + i + ".com/p" + i + "\t鲜花站" + i + "\t第" + i + "条");
            File.WriteAllLines(dataFile, lines);
            // Port 0 lets the system pick a free port; server.Port then reports the port chosen,
            // and Kw reads it.
            server = new PageServer(0, ResultData.Load(dataFile));
            server.Start();
        }

        public void Dispose()
        {
            server.Dispose();
            File.Delete(dataFile);
        }

        private Keyword Kw(string name)
        {
            return new Keyword { KwName = name, MyProxy = new ProxySetting("127.0.0.1", server.Port, null, null) };
        }

        /// <summary>semType:semPos:seoPos:isLeft:webName per entry, in result order.</summary>
        private static string[] Ranks(KeywordResult r)
        {
            // For example, the BAIDU crawler turns the first top ad into 4:1:0:1:xianhua-a.com,
            // because webName drops the www and the path.
            return r.RankInfoSet.Select(i => i.semType + ":" + i.semPos + ":" + i.seoPos + ":" + i.isLeft + ":" + i.webName).ToArray();
        }

        private static IEnumerable<string> Naturals(int from, int to, int isLeft)
        {
            // Gives the expected natural entries for sites from..to, with seoPos counted from 1.
            // Naturals(11, 12, 1) gives 0:0:1:1:site11.com and 0:0:2:1:site12.com.
            return Enumerable.Range(from, to - from + 1).Select(n => "0:0:" + (n - from + 1) + ":" + isLeft + ":site" + n + ".com");
        }

        [Fact]
        public void Baidu_CrawlAndParse_TopAdsNaturalThenSideAds()
        {
            ICrawler crawler = CrawlerFactory.CreateCralwer(SE_TYPE.BAIDU);
            KeywordResult r = crawler.Parse(crawler.Crawl(Kw("鲜花")));

            Assert.Equal(1230000, r.TotalResults);
            Assert.Equal(10, r.TotalPages);
            // The expected order is the two top ads, then the first page's ten natural results,
            // then the side ad. The side ad continues the ad numbering at semPos 3 and has isLeft
            // 0.
            Assert.Equal(new[] { "4:1:0:1:xianhua-a.com", "4:2:0:1:shop.huayuan.com.cn" }.Concat(Naturals(1, 10, 1)).Concat(new[] { "1:3:0:0:lihua.net" }), Ranks(r));
            RankInfo first = r.RankInfoSet[0];
            Assert.Equal(new object[] { "www.xianhua-a.com", "鲜花速递", "网上订鲜花", 3 }, new object[] { first.url, first.Title, first.Idea, first.semNum });
            Assert.Equal(new[] { "鲜花" }, first.RedWords);
        }

        [Fact]
        public void Baidu_CrawlWithCookie_SecondPage()
        {
            ICrawler crawler = CrawlerFactory.CreateCralwer(SE_TYPE.BAIDU);
            // Page 2 is requested through CrawlWithCookie.
            KeywordResult r = crawler.Parse(crawler.CrawlWithCookie(Kw("鲜花"), 2));

            // Only natural entries (semType 0) are compared, and their seoPos restarts at 1 on the
            // second page.
            Assert.Equal(Naturals(11, 12, 1), Ranks(r).Where(s => s.StartsWith("0:")));
        }

        [Fact]
        public void BaiduMobile_CrawlAndParse_ThroughTheDefaultProxy()
        {
            // DownloadMobile drops the keyword's proxy, so the stand-in is set as the process default
            IWebProxy saved = WebRequest.DefaultWebProxy;
            // This property applies to the whole process, so the finally block restores it even
            // when an assertion fails.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", server.Port);
            try
            {
                ICrawler crawler = CrawlerFactory.CreateCralwer(SE_TYPE.BAIDUMOBILE);
                KeywordResult r = crawler.Parse(crawler.Crawl(Kw("鲜花")));

                // The mobile parser gives every entry isLeft 0, gives the top ads semType 1 and
                // gives the side ad semType 2.
                Assert.Equal(new[] { "1:1:0:0:xianhua-a.com", "1:2:0:0:shop.huayuan.com.cn" }.Concat(Naturals(1, 10, 0)).Concat(new[] { "2:3:0:0:lihua.net" }), Ranks(r));
                RankInfo first = r.RankInfoSet[0];
                Assert.Equal(new object[] { "www.xianhua-a.com", "鲜花速递", "网上订鲜花", 3 }, new object[] { first.url, first.Title, first.Idea, first.semNum });
                Assert.Equal(new[] { "鲜花" }, first.RedWords);
            }
            finally
            {
                WebRequest.DefaultWebProxy = saved;
            }
        }

        [Fact]
        public void Sogou_CrawlAndParse_SameThroughAllBrowserProfiles()
        {
            ICrawler crawler = CrawlerFactory.CreateCralwer(SE_TYPE.SOGOU);
            // the download profile changes every 6 calls; 24 calls go through all five
            for (int call = 1; call <= 24; call++)
            {
                // The same crawler object is reused, so whatever it counts between calls carries
                // over from one call to the next.
                KeywordResult r = crawler.Parse(crawler.Crawl(Kw("鲜花")));

                Assert.Equal(1230000, r.TotalResults);
                Assert.Equal(10, r.TotalPages);
                Assert.Equal(new[] { "1:1:0:1:xianhua-a.com", "1:2:0:1:shop.huayuan.com.cn" }.Concat(Naturals(1, 10, 1)).Concat(new[] { "4:3:0:0:lihua.net" }), Ranks(r));
                // position numbers all 13 entries from 1, ads included, whereas seoPos counts only
                // natural results.
                Assert.Equal(Enumerable.Range(1, 13), r.RankInfoSet.Select(i => i.position));
                // Entries 0, 2 and 12 are the first top ad, the first natural result and the side
                // ad. The natural url keeps its path /p1, while the ad urls lose their trailing
                // slash.
                Assert.Equal(new[] { "www.xianhua-a.com", "www.site1.com/p1", "www.lihua.net" }, new[] { r.RankInfoSet[0].url, r.RankInfoSet[2].url, r.RankInfoSet[12].url });
            }
        }

        [Fact]
        public void Google_CrawlAndParse_AdsNaturalAndRightAds()
        {
            ICrawler crawler = CrawlerFactory.CreateCralwer(SE_TYPE.GOOGLE);
            KeywordResult r = crawler.Parse(crawler.Crawl(Kw("鲜花")));

            Assert.Equal(1230000, r.TotalResults);
            Assert.Equal(10, r.TotalPages);
            Assert.Equal(new[] { "3:1:0:1:xianhua-a.com", "3:2:0:1:shop.huayuan.com.cn" }.Concat(Naturals(1, 10, 1)).Concat(new[] { "4:3:0:0:lihua.net" }), Ranks(r));
            Assert.Equal(Enumerable.Range(1, 13), r.RankInfoSet.Select(i => i.position));
            // In this result every entry carries semNum 3, natural results included.
            Assert.All(r.RankInfoSet, i => Assert.Equal(3, i.semNum));
        }

        [Fact]
        public void VerificationPageThrows_NoResultPageIsEmpty()
        {
            // Both crawlers are checked in the same way. Crawl returns the verification page
            // without throwing; only Parse throws. A keyword that is absent from the data file
            // parses to an empty result.
            foreach (SE_TYPE se in new[] { SE_TYPE.BAIDU, SE_TYPE.SOGOU })
            {
                ICrawler crawler = CrawlerFactory.CreateCralwer(se);
                string page = crawler.Crawl(Kw("访问过快"));
                // Parse throws a plain Exception, and its message is compared exactly.
                Assert.Equal("访问过于频繁，输入验证码", Assert.Throws<Exception>(() => crawler.Parse(page)).Message);

                KeywordResult none = crawler.Parse(crawler.Crawl(Kw("无此词")));
                Assert.Equal(0, none.TotalResults);
                Assert.Empty(none.RankInfoSet);
            }
        }

        [Fact]
        public void Sogou_Parse_TopAdWithWrappedHeadingOrNoCite()
        {
            // the first top ad's heading sits in a div, the second ad shows no site address
            string page = "<html><body><span id=\"scd_num\">找到相关网页约1,000篇，用时0.02秒</span><div id=\"promotion_adv_container\"><ol>"
                + "<li><div><h3><a href=\"http://www.xianhua-a.com/\"><em>鲜花</em>速递</a></h3></div><p>网上订鲜花</p><a href=\"http://www.xianhua-a.com/\"><cite>www.xianhua-a.com</cite></a></li>"
                + "<li><h3><a href=\"http://www.lihua.net/\">礼花花店</a></h3><p>花篮</p></li>"
                + "</ol></div><div class=\"results\"><div class=\"rb\"><h3 class=\"pt\"><a href=\"http://www.site1.com/p1\">鲜花站1</a></h3><div class=\"ft\">第1条</div><div class=\"fb\"><cite>www.site1.com/p1</cite></div></div></div></body></html>";
            // The page string goes straight to Parse; no server is involved.
            KeywordResult r = CrawlerFactory.CreateCralwer(SE_TYPE.SOGOU).Parse(page);

            // The second top ad, which has no cite, yields no entry. The heading wrapped in a div
            // is still read, and its em tags are dropped, giving Title 鲜花速递.
            Assert.Equal(new[] { "1:1:0:1:xianhua-a.com", "0:0:1:1:site1.com" }, Ranks(r));
            Assert.Equal(new object[] { "www.xianhua-a.com", "鲜花速递", "网上订鲜花" }, new object[] { r.RankInfoSet[0].url, r.RankInfoSet[0].Title, r.RankInfoSet[0].Idea });
        }

        [Fact]
        public void Sogou_Parse_OtherResultDivsAreNoResults()
        {
            // The hint div inside the results block is not an rb block.
            string page = "<html><body><span id=\"scd_num\">找到相关网页约1,000篇，用时0.02秒</span><div class=\"results\"><div class=\"hint\">您是不是要找：鲜花店</div>"
                + "<div class=\"rb\"><h3 class=\"pt\"><a href=\"http://www.site1.com/p1\">鲜花站1</a></h3><div class=\"ft\">第1条</div><div class=\"fb\"><cite>www.site1.com/p1</cite></div></div></div></body></html>";
            KeywordResult r = CrawlerFactory.CreateCralwer(SE_TYPE.SOGOU).Parse(page);

            Assert.Equal(new[] { "0:0:1:1:site1.com" }, Ranks(r));
            // The hint adds no entry, so the single natural result keeps position 1.
            Assert.Equal(1, r.RankInfoSet[0].position);
        }

        [Fact]
        public void Google_Parse_TopAdCiteWithSurroundingWhitespace()
        {
            string page = "<html><body><div id=\"resultStats\">获得约 1,000 条结果</div><div id=\"center_col\"><div id=\"tads\"><ol>"
                + "<li><h3><a href=\"http://www.xianhua-a.com/\">鲜花速递</a></h3><div><cite>\n  www.xianhua-a.com/\n</cite></div><span>网上订鲜花</span></li>"
                + "</ol></div></div></body></html>";
            KeywordResult r = CrawlerFactory.CreateCralwer(SE_TYPE.GOOGLE).Parse(page);

            Assert.Equal(new[] { "www.xianhua-a.com" }, r.RankInfoSet.Select(i => i.url));
        }
    }
}
