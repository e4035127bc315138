using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using BaiduApi;
using CymeLix.Dao;
using CymeLix.Entity;
using CymeLix.Utils.Common;
using NorraTor.Common;
using NorraTor.Entity;
using NorraTor.RENTETIX;
using SearchPages;
using Xunit;

// both test classes set the process-wide user, settings and account caches
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CymeLix.Tests
{
    /// <summary>
    /// The Baidu SEM API stand-in (its account "demo-account", plan 鲜花速递, unit 玫瑰) and the
    /// search-results page stand-in, set as the process' proxy, on free ports of 127.0.0.1. Result pages:
    /// 玫瑰花 has our domain example.com second, 红玫瑰 and 香槟玫瑰 first; 访问过快 gets the verification page.
    /// </summary>
    public class EngineStandIns : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can stop it.
        /// </summary>
        private readonly ApiServer baidu;
        private readonly PageServer pages;
        /// <summary>
        /// Read when the fixture is created, before the constructor replaces the proxy, so that
        /// Dispose can put the old proxy back.
        /// </summary>
        private readonly IWebProxy savedProxy = WebRequest.DefaultWebProxy;
        /// <summary>
        /// Holds the result-page table that PageServer reads; Dispose deletes it.
        /// </summary>
        private readonly string dataFile = Path.GetTempFileName();

        public EngineStandIns()
        {
            int port = TestHost.FreePort();
            com.baidu.api.sem.pro.v3.Properties.Settings.Default["SmsV3Url"] = "http://127.0.0.1:" + port + "/sem/sms/v3/";
            // Two keywords are added to unit 2001 of the loaded account. Their ids 3010 and 3011
            // and their prices 2.0 and 1.0 are the ones the KeepPosition and verification tests
            // rely on.
            AccountStore store = AccountStore.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "account.xml"));
            store.Keywords.Rows.Add(new com.baidu.api.sem.pro.v3.keywordV3.KeywordType { keywordId = 3010, adgroupId = 2001, keyword = "香槟玫瑰", price = 2.0, priceSpecified = true, matchType = 1, status = 41, keywordIdSpecified = true, adgroupIdSpecified = true, matchTypeSpecified = true, pauseSpecified = true });
            store.Keywords.Rows.Add(new com.baidu.api.sem.pro.v3.keywordV3.KeywordType { keywordId = 3011, adgroupId = 2001, keyword = "访问过快", price = 1.0, priceSpecified = true, matchType = 1, status = 41, keywordIdSpecified = true, adgroupIdSpecified = true, matchTypeSpecified = true, pauseSpecified = true });
            baidu = new ApiServer(port, store);
            baidu.Start();

            File.WriteAllLines(dataFile, new[]
            {
                "玫瑰花\ttop\twww.meigui-hua.com/\t玫瑰花速递\t同城送达",
                "玫瑰花\ttop\twww.example.com/rose\t玫瑰花预订\t当天送到",
                "红玫瑰\ttop\twww.example.com/red\t红玫瑰花束\t11朵",
                "香槟玫瑰\ttop\twww.example.com/champagne\t香槟玫瑰\t9朵",
                "访问过快\tverify",
            });
            // Port 0 lets the server choose a port; pages.Port gives it for the proxy address
            // below.
            pages = new PageServer(0, ResultData.Load(dataFile));
            pages.Start();
            // the crawlers reach the result pages through the process' proxy; this machine's services directly
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + pages.Port, true, new[] { @"127\.0\.0\.1" });
        }

        public void Dispose()
        {
            // The proxy is restored first, so nothing later in the process goes through the page
            // server once it stops.
            WebRequest.DefaultWebProxy = savedProxy;
            pages.Dispose();
            baidu.Dispose();
            File.Delete(dataFile);
        }
    }

    /// <summary>
    /// The bid engine (BidTool) as FrmBid runs it: the keyword's current bid from the Baidu API, its rank
    /// on the crawled result page, price steps through the API, the result saved to the bid history and
    /// the strategy table. Crawling goes the background way (no console sign-in).
    /// </summary>
    public class BidEngineTests : IClassFixture<EngineStandIns>, IDisposable
    {
        /// <summary>
        /// Part of the per-account table names, for example LocalBidResultHistory_6103001.
        /// </summary>
        private const int Accid = 6103001;
        /// <summary>
        /// A new folder for each test instance, so no database carries over from an earlier test.
        /// </summary>
        private readonly string dataPath = Path.Combine(Path.GetTempPath(), "cymelix-bid-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The program assembly; BidTool, CustomSetting and CrawlUtil are reached only through it,
        /// by name.
        /// </summary>
        private static readonly Assembly Program = typeof(GlobalSetting).Assembly;

        public BidEngineTests()
        {
            Directory.CreateDirectory(dataPath);
            UserInfoHelper user = UserInfoHelper.GetInstance();
            user.Custom.AppInfo = new AGApplicationInfo { DataPath = dataPath };
            user.Account.CurUserAccountInfo = new List<ZallaBexInfo>
            {
                new ZallaBexInfo { Accid = Accid, Accname = "demo-account", Accpass = "demo-password", Token = "demo-token", MediaId = 1, ChannelId = 1 }
            };
            // The API cache is emptied before the account is used, so that GetAPIPro in
            // PriceAtBaidu works against this test's account list.
            RENTETIXCache.ClearAPIsCache();
            user.Custom.DBConfig.CreateAGSettingDB();
            user.Custom.DBConfig.CreateAGDataDB();
            CommonDaoUtil.GetInstance().CreateDataTable(Accid);

            // The domain is the one the rank is looked up by on the result pages; it must match
            // example.com in the fixture's data.
            object setting = Program.GetType("CymeLix.Utils.Common.CustomSetting").GetMethod("GetInstance").Invoke(null, null);
            setting.GetType().GetField("Domain").SetValue(setting, "example.com");
            object crawl = Program.GetType("CymeLix.Utils.Common.CrawlUtil").GetMethod("GetInstance").Invoke(null, null);
            // IsCrawlByService is set before Start is called, so the crawler starts in the
            // background mode.
            crawl.GetType().GetProperty("IsCrawlByService").SetValue(crawl, true);
            crawl.GetType().GetMethod("Start").Invoke(crawl, null);
        }

        public void Dispose()
        {
            // An IOException while deleting is ignored, so cleanup never fails a test.
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }

        private static ValsaTiaKeywordInfo Keyword(string name, string id, BaseStrategy strategy)
        {
            return new ValsaTiaKeywordInfo
            {
                AccName = "demo-account", PlanName = "鲜花速递", UnitName = "玫瑰", Name = name, PID = "1001", UID = "2001",
                ID = id, KID = id, ScheamId = 41, BidStrategy = strategy
            };
        }

        private static BidResult Bid(ValsaTiaKeywordInfo kw)
        {
            // Passing true lets Activator use a non-public constructor. Each bid gets a new
            // BidTool.
            object tool = Activator.CreateInstance(Program.GetType("CymeLix.Utils.Biz.Bid.BidTool"), true);
            return (BidResult)tool.GetType().GetMethod("BidByStrategy").Invoke(tool, new object[] { kw });
        }

        private static double PriceAtBaidu(string name)
        {
            double price;
            RENTETIXCache.GetAPIPro("demo-account").GetKeywordBid("鲜花速递", "玫瑰", name, out price);
            return price;
        }

        private static DataTable Rows(string sql)
        {
            // The database is closed in finally, so a failing query does not leave it open for the
            // next test.
            SQLite.SQLite db = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
            try { return db.GetDataTable(sql); }
            finally { db.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD); }
        }

        [Fact]
        public void RankNotReached_RaisesThePriceToTheLimit_SavesHistoryAndSnapshot()
        {
            ValsaTiaKeywordInfo kw = Keyword("玫瑰花", "3001", new PosSpecStrategy { Position = 1, MaxBid = 3f });

            BidResult result = Bid(kw);

            // our ad is on the page (second), so slow steps of 0.20: 2.50, 2.70, 2.90, then capped at 3.00
            Assert.False(result.IsSuccess);
            Assert.Equal("已达最高出价3元，未达目标", result.Msg);
            // Four changes from the starting 2.30: 2.50, 2.70, 2.90 and 3.00.
            Assert.Equal(4, kw.AllBidCnt);
            Assert.Equal(3.0, PriceAtBaidu("玫瑰花"), 2);
            // LastBid is the price before bidding and CurrentBid the price after; FirstPage is the
            // position on the page.
            Assert.Equal(new object[] { 2.3, 3.0, "首页左2 综合排名2", 2 }, new object[] { kw.LastBid, kw.CurrentBid, kw.CurrentRankInfo, result.FirstPage });
            // bidSuccessYn is stored as text: "0" here and "1" in the next test.
            DataRow hist = Rows("select * from LocalBidResultHistory_" + Accid + " where src3='3001'").Rows[0];
            Assert.Equal(new object[] { result.HistoryId, 2.3, 3.0, "首页左2 综合排名2", "0", "已达最高出价3元，未达目标" },
                new[] { hist["bidHistoryId"], hist["originalBid"], hist["afterwardBid"], hist["afterwardRank"], hist["bidSuccessYn"], hist["msg"] });
            Assert.True(File.Exists(kw.LocalHtmlPath));
            // Backslashes are turned into the platform separator, so the check passes on Linux as
            // well as Windows.
            Assert.Contains(Path.Combine("htmls", DateTime.Now.ToString("yyyyMMdd")), kw.LocalHtmlPath.Replace('\\', Path.DirectorySeparatorChar));
            // The strategy table points at the same history row the bid just wrote.
            Assert.Equal(result.HistoryId, Rows("select bidHistoryId from BidStrategySettings_" + Accid + " where src3='3001'").Rows[0][0]);
        }

        [Fact]
        public void TargetAlreadyReached_KeepsThePrice()
        {
            // 红玫瑰 already shows example.com first, so the first-page target holds before any
            // change.
            ValsaTiaKeywordInfo kw = Keyword("红玫瑰", "3002", new PosSpecStrategy { Option = PosSpecStrategy.SpecOption.In1stPage, MaxBid = 5f });

            BidResult result = Bid(kw);

            Assert.True(result.IsSuccess);
            Assert.Equal(0, kw.AllBidCnt);
            // The price the account data starts with is unchanged.
            Assert.Equal(1.9, PriceAtBaidu("红玫瑰"), 2);
            Assert.Equal("1", Rows("select bidSuccessYn from LocalBidResultHistory_" + Accid + " where src3='3002'").Rows[0][0]);
        }

        [Fact]
        public void KeepPosition_LowersThePriceAtMostFiveSteps()
        {
            ValsaTiaKeywordInfo kw = Keyword("香槟玫瑰", "3010", new OptimizePriceStrategy { Option = OptimizePriceStrategy.OptPriceOption.KeepPosition, MaxBid = 5f });

            BidResult result = Bid(kw);

            // each step 10% of the first price (0.20) while the first place holds
            Assert.True(result.IsSuccess);
            // Five steps of 0.20 from the 2.00 set in EngineStandIns end at 1.00, the stated upper
            // limit on steps.
            Assert.Equal(5, kw.AllBidCnt);
            Assert.Equal(1.0, PriceAtBaidu("香槟玫瑰"), 2);
        }

        [Fact]
        public void VerificationPage_AsksForRetryAsForbidden_SavesNothing()
        {
            // The result page for this term is the verification page.
            ValsaTiaKeywordInfo kw = Keyword("访问过快", "3011", new PosSpecStrategy { Position = 1, MaxBid = 3f });

            BidResult result = Bid(kw);

            Assert.True(result.IsNeedRetry);
            Assert.True(result.IsForbidden);
            // The same keyword object comes back, so the caller can queue it again.
            Assert.Same(kw, result.Arg);
            Assert.Equal(1.0, PriceAtBaidu("访问过快"), 2);
            // Neither the price nor the history was touched.
            Assert.Equal(0, Rows("select * from LocalBidResultHistory_" + Accid + " where src3='3011'").Rows.Count);
        }
    }
}
