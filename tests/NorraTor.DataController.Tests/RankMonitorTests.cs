/*
 * Runs a local rank query for one keyword through a page server on a free port, fed from a temp
 * file of result lines; the server's address goes into Parser.AgentIP. The test class is itself
 * the tool's show and finished listener. Show records each page number under a lock, and Finished
 * sets the event the test waits on. After the run, displayInfo writes a summary into a TextBox,
 * and the text is checked for the SEM and SEO places of the corporate and competitor sites.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GarraVia;
using GarraVia.Entity;
using NorraTor.Common;
using NorraTor.DataController.SEMTool;
using NorraTor.DDL;
using NorraTor.Entity;
using SearchPages;
using Xunit;

namespace NorraTor.DataController.Tests
{
    /// <summary>
    /// Rank monitoring on this machine, crawling through the search-results page stand-in set as the
    /// agent proxy on a free 127.0.0.1 port. "鲜花" has 2 top ads, 3 natural results and 1 side ad.
    /// </summary>
    public class RankMonitorTests : IDisposable, I_Event_Show, I_Event_Finished
    {
        /// <summary>
        /// GetTempFileName creates the file at once; Dispose deletes it after stopping the server.
        /// </summary>
        private readonly string dataFile = Path.GetTempFileName();
        private readonly PageServer server;
        private readonly ManualResetEvent finished = new ManualResetEvent(false);
        private readonly List<int> shownPages = new List<int>();

        public RankMonitorTests()
        {
            // xianhua-a.com appears as the second top ad, the side ad and the second natural
            // result, while lihua.net is only the first top ad, which the SEO "无" assertion below
            // relies on.
            File.WriteAllLines(dataFile, new[]
            {
                "鲜花\ttotal\t1230000",
                "鲜花\ttop\twww.lihua.net/a\t鲜花速递\t网上订鲜花",
                "鲜花\ttop\twww.xianhua-a.com/\t鲜花商城\t礼盒",
                "鲜花\tside\twww.xianhua-a.com/side\t礼花花店\t花篮",
                "鲜花\tnatural\twww.site1.com/p1\t鲜花站1\t第1条",
                "鲜花\tnatural\twww.xianhua-a.com/p2\t鲜花站2\t第2条",
                "鲜花\tnatural\twww.site3.com/p3\t鲜花站3\t第3条",
            });
            // Port 0 lets the server choose a free port, read back through server.Port.
            server = new PageServer(0, ResultData.Load(dataFile));
            server.Start();
            Parser.AgentIP = "127.0.0.1:" + server.Port;

            UserInfoHelper helper = UserInfoHelper.GetInstance();
            helper.Account.AuthHeader = new AGAuthHeader { UserID = "alice" };
            // Clearing first leaves a single user, named as the AuthHeader's UserID, whose SEM
            // settings name the corporate and competitor sites the display compares.
            helper.Custom.UserConfig.AllUsers.Clear();
            helper.Custom.UserConfig.AllUsers.Add(new User
            {
                UserName = "alice",
                SEMSettings = new SEMSettings { CorpSite = "xianhua-a.com", CompetitorSite = "lihua.net", IsExistLocal = false }
            });
        }

        public void Dispose()
        {
            // AgentIP is static, so it is reset to keep later tests from crawling through a
            // stopped server.
            Parser.AgentIP = null;
            server.Dispose();
            File.Delete(dataFile);
        }

        public void Show(KeywordRecord keywordRecord, int pageNo)
        {
            // Callbacks arrive while the test thread waits on finished, so the shared list is
            // locked.
            lock (shownPages) shownPages.Add(pageNo);
        }

        public void Finished()
        {
            finished.Set();
        }

        [Fact]
        public void LocalRankMonitor_ShowsWhereOurAndTheCompetitorsSitesStand()
        {
            KeywordRecord record = new KeywordRecord { Se = SearchEngine.BAIDU, Keyword = "鲜花" };
            Dictionary<SearchEngine, List<KeywordRecord>> records = new Dictionary<SearchEngine, List<KeywordRecord>>
            {
                { SearchEngine.BAIDU, new List<KeywordRecord> { record } }
            };
            RankMonitorTool tool = new RankMonitorTool(Side.SEM_BOTH, MonitorType.QUERY_RANK, DateTime.Now, Agent.LOCAL, records);
            tool.AddShowEvent(this);
            tool.AddFinishedEvent(this);
            tool.Execute();
            // Waits up to 30 seconds for Finished; a timeout fails the test instead of hanging it.
            Assert.True(finished.WaitOne(30000));
            // Exactly one page, page 1, must have been shown for the single keyword.
            Assert.Equal(new[] { 1 }, shownPages);

            TextBox output = new TextBox { Multiline = true };
            tool.displayInfo(record, output, 1);
            Assert.Contains("SEM左侧第一: www.lihua.net/a", output.Text);
            Assert.Contains("xianhua-a.com SEM排名：左2,右3", output.Text);
            Assert.Contains("xianhua-a.com SEO排名：2", output.Text);
            Assert.Contains("lihua.net SEM排名：左1", output.Text);
            Assert.Contains("lihua.net SEO排名：无", output.Text);
            Assert.Contains("SEM广告数: 本页3", output.Text);
            Assert.Contains("SEO第一: www.site1.com/p1", output.Text);
        }
    }
}
