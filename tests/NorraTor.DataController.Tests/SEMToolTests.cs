/*
 * Tests the SEM tools of NorraTor.DataController against local servers. Most tests build tasks
 * from a worksheet through BaseSEMTool, run one SEMOperations task method on them, and then check
 * status, positions, bids and details. The constructor writes a tab-separated results file, serves
 * it through a PageServer and points Parser.AgentIP at that server. It also installs a single user
 * with SEM settings and clears BaseSEMTool's stop and pause flags. The bid tests run inside
 * withOwnApi, which points the SmsV3Url setting at a separate ApiServer and signs
 * BaseSEMTool.renteTix in. Much of the setup is static state, so the order that works is:
 * constructor, then tasks, then the operation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NorraTor.Common;
using NorraTor.DataController.SEMTool;
using NorraTor.DDL;
using NorraTor.Entity;
using SearchPages;
using SpreadsheetGear.Windows.Forms;
using Xunit;

namespace NorraTor.DataController.Tests
{
    /// <summary>
    /// The SEM tools on this machine: the account "demo-account" of the Baidu SEM API stand-in downloaded into
    /// the local database, result pages from the search-results page stand-in set as the agent proxy ("鲜花" has
    /// our site second among the natural results and the competitor's ad first; "验证" gets the verification page).
    /// </summary>
    public class SEMToolTests : IClassFixture<SignedIn>, IDisposable
    {
        private readonly SignedIn signedIn;
        /// <summary>
        /// xUnit creates a new test class instance for each test, so every test gets its own temp
        /// file, and Dispose deletes it.
        /// </summary>
        private readonly string dataFile = Path.GetTempFileName();
        private readonly PageServer pages;

        public SEMToolTests(SignedIn signedIn)
        {
            this.signedIn = signedIn;
            // Each line holds a keyword, a result kind, and for top and natural results the URL,
            // title and description. A keyword whose only line is "verify" gets the verification
            // page instead of results.
            File.WriteAllLines(dataFile, new[]
            {
                "鲜花\ttop\twww.lihua.net/a\t鲜花速递\t网上订鲜花",
                "鲜花\tnatural\twww.site1.com/p1\t鲜花站1\t第1条",
                "鲜花\tnatural\twww.xianhua-a.com/p2\t鲜花站2\t第2条",
                "验证\tverify",
                "玫瑰花\ttop\twww.lihua.net/r\t玫瑰花速递\t同城",
                "玫瑰花\ttop\twww.xianhua-a.com/r\t玫瑰花预订\t当天",
                "百合花\tverify",
            });
            // The server is started with port 0, and the port it ends up on is read back from
            // pages.Port for the agent address.
            pages = new PageServer(0, ResultData.Load(dataFile));
            pages.Start();
            // The local agent's page requests go to this address. That is how the rank and
            // bid-by-rule tasks see the results written above.
            Parser.AgentIP = "127.0.0.1:" + pages.Port;
            // The user list is cleared first so that exactly one user, with our site and the
            // competitor's, is configured. The bid-by-rule test later changes CurrentUser's
            // SEMSettings.
            UserInfoHelper.GetInstance().Custom.UserConfig.AllUsers.Clear();
            UserInfoHelper.GetInstance().Custom.UserConfig.AllUsers.Add(new User
            {
                UserName = "alice", SEMSettings = new SEMSettings { CorpSite = "xianhua-a.com", CompetitorSite = "lihua.net", CheckPageNO = 1 }
            });
            // These are static flags, so a stop or pause left set by an earlier test would
            // otherwise affect the tasks of this one.
            BaseSEMTool.stopTask_Price = BaseSEMTool.pauseTask_Price = false;
            BaseSEMTool.IsMultiAccount = false;
        }

        public void Dispose()
        {
            Parser.AgentIP = null;
            pages.Dispose();
            File.Delete(dataFile);
        }

        /// <summary>The tasks of the sheet's rows (the first row is the header), as the SEM tool window makes them.</summary>
        private static List<AGSEMTool> tasks(string taskName, params string[][] rows)
        {
            // Row 0 gets a placeholder header, and the given rows start at row 1. This matches the
            // start row of 1 passed to InitProcessData.
            WorkbookView sheet = new WorkbookView();
            sheet.ActiveWorkbook.ActiveWorksheet.Cells[0, 0].Value = "header";
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    sheet.ActiveWorkbook.ActiveWorksheet.Cells[r + 1, c].Value = rows[r][c];
            // The task name is also set on the static BaseSEMTool before the sheet is read. The
            // task list comes back through the static baseAGSEMToolList, so a test should read it
            // right after this call.
            BaseSEMTool.taskName = taskName;
            BaseSEMTool.GetAllWebSiteToVariable();
            BaseSEMTool.InitProcessData(sheet, taskName, 1, Parser.LocalAgent);
            return BaseSEMTool.baseAGSEMToolList;
        }

        [Fact]
        public void SEMOperations_TaskRank_Local_FindsOurAndTheCompetitorsPlaces()
        {
            // Two tasks: "鲜花", which has results, and "验证", which gets the verification page.
            List<AGSEMTool> list = tasks("rank", new[] { "鲜花" }, new[] { "验证" });
            SEMOperations operations = new SEMOperations { CorpSite = "xianhua-a.com", CompetitorSite = "lihua.net", CheckPageNO = 1, AgentName = Parser.LocalAgent };
            TextBox output = new TextBox { Multiline = true };
            operations.TaskRank(list[0], output);
            operations.TaskRank(list[1], output);
            Console.WriteLine(output.Text);
            Console.WriteLine("鲜花: {0} sem [{1}] seo [{2}]; 验证: {3} {4}", list[0].Status, list[0].MySemPosition, list[0].MySeoPosition, list[1].Status, list[1].Msg);
            Assert.Equal("完成", list[0].Status);
            Assert.Contains("SEM左侧第一: www.lihua.net/a", output.Text);
            // In the "鲜花" results, site1 is first among the natural results and xianhua-a.com
            // second, which gives "1页左2". The only top ad is lihua.net's, which gives "1页左1" and
            // one ad on the left.
            Assert.Contains("xianhua-a.com SEO排名: 1页左2", output.Text);
            Assert.Contains("lihua.net SEM排名: 1页左1", output.Text);
            Assert.Contains("SEM广告数: 本页1 (左侧1,右侧0)", output.Text);
            // the verification page: the task fails with the reason
            Assert.Equal("失败:页面获取失败，请稍后重试", list[1].Status);
            // the same task monitored a second time
            output.Text = "";
            operations.TaskRank(list[0], output);
            Assert.Equal("完成", list[0].Status);
            Assert.Contains("lihua.net SEM排名: 1页左1", output.Text);
        }

        /// <summary>Runs the test against a Baidu SEM API stand-in of its own (the bid tools change its keywords).</summary>
        private static void withOwnApi(Action test)
        {
            // The setting is saved and then restored in the finally block, even if the test
            // throws, so later tests use the usual address again.
            string saved = (string)com.baidu.api.sem.pro.v3.Properties.Settings.Default["SmsV3Url"];
            int port = FreePort();
            com.baidu.api.sem.pro.v3.Properties.Settings.Default["SmsV3Url"] = "http://127.0.0.1:" + port + "/sem/sms/v3/";
            try
            {
                // The server loads its account from data\account.xml in the test output folder.
                // The using block stops it once the test delegate returns.
                using (BaiduApi.ApiServer api = new BaiduApi.ApiServer(port, BaiduApi.AccountStore.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "account.xml"))))
                {
                    api.Start();
                    // The bid tools read and change keywords through the static renteTix and
                    // AccName, so both are set before the test delegate runs.
                    BaseSEMTool.renteTix = new NorraTor.RENTETIX.RENTETIX();
                    BaseSEMTool.renteTix.SetAuthHead(new ZallaBexInfo { Accname = SignedIn.Acc, Accpass = "demo-password", Token = "demo-token", MediaId = 1 });
                    BaseSEMTool.AccName = SignedIn.Acc;
                    test();
                }
            }
            finally
            {
                com.baidu.api.sem.pro.v3.Properties.Settings.Default["SmsV3Url"] = saved;
            }
        }

        [Fact]
        public void SEMOperations_TaskSousuoWuxiao_RaisesTheBidOfAnInvalidKeyword_UntilItIsValid()
        {
            withOwnApi(() =>
            {
                // Three rows: a keyword the account has, a keyword it does not have ("no such
                // word"), and a row with an empty plan. Expected outcomes, in order: a raised bid,
                // a failure to read the status, and a format error.
                List<AGSEMTool> list = tasks("sousuowuxiao", new[] { "Gift Baskets", "Fruit", "fruit basket" }, new[] { "Gift Baskets", "Fruit", "no such word" }, new[] { "", "Fruit", "x" });
                // The expected numbers fit a single step: 1.0 + 0.1 = 1.1, which is below MaxBid
                // 1.2. That gives Oldbid 1.0, Curbid 1.1 and RunNo 1.
                SEMOperations operations = new SEMOperations { BidStep = 0.1, MaxBid = 1.2 };
                foreach (AGSEMTool task in list)
                    operations.TaskSousuoWuxiao(task, null);
                double bid;
                // The bid is read back from the API to confirm the change reached it, not just the
                // task object.
                BaseSEMTool.renteTix.GetKeywordBid("Gift Baskets", "Fruit", "fruit basket", out bid);
                foreach (AGSEMTool task in list)
                    Console.WriteLine("{0}/{1}/{2}: {3}, status {4}, bid {5} -> {6}, {7} runs\n{8}", task.Plan, task.Unit, task.KeyWord, task.Status, task.KwStatus, task.Oldbid, task.Curbid, task.RunNo, task.Details);
                Console.WriteLine("bid at the API now: " + bid);
                Assert.Contains("当前SEM 状态搜索无效", list[0].Details);
                Assert.Contains("设置出价1.1", list[0].Details);
                // Curbid is rounded to 6 places because the stepped sum is a double and may carry
                // floating-point error.
                Assert.Equal(new object[] { "有效", 1.0, 1.1, 1 }, new object[] { list[0].KwStatus, list[0].Oldbid, Math.Round(list[0].Curbid, 6), list[0].RunNo });
                Assert.Equal(1.1, bid, 6);
                Assert.Contains("获得当前状态出错", list[1].Details);
                Assert.Contains("格式不对:缺少计划", list[2].Msg);
            });
        }

        [Fact]
        public void SEMOperations_TaskBidByRule_RaisesTheBidTowardsTheTopUpToTheMaximum()
        {
            withOwnApi(() =>
            {
                // The rule settings set the lower and upper target position both to 1, so the rule
                // aims for the top place.
                SEMSettings settings = UserInfoHelper.GetInstance().Custom.UserConfig.CurrentUser.SEMSettings;
                settings.RuleNO = 1;
                settings.Rule_poslb = settings.Rule_posub = 1;
                int interval = Config.globalvar.interval;
                // The interval is lowered for the test's loop and set back afterwards.
                Config.globalvar.interval = 10;
                // "玫瑰花" has lihua.net's ad first and ours second, so the start position is "1页左2".
                // "百合花" gets the verification page, so that task cannot fetch its page.
                List<AGSEMTool> list = tasks("bidbyrule", new[] { "鲜花速递", "玫瑰", "玫瑰花" }, new[] { "鲜花速递", "百合", "百合花" });
                SEMOperations operations = new SEMOperations
                {
                    CorpSite = "xianhua-a.com", CompetitorSite = "lihua.net", AgentName = Parser.LocalAgent, AgentIP = Parser.AgentIP, BidStep = 0.5, MaxBid = 3.0, RuleNO = 1
                };
                foreach (AGSEMTool task in list)
                    operations.TaskBidByRule(task, null);
                Config.globalvar.interval = interval;
                double bid;
                BaseSEMTool.renteTix.GetKeywordBid("鲜花速递", "玫瑰", "玫瑰花", out bid);
                foreach (AGSEMTool task in list)
                    Console.WriteLine("{0}/{1}/{2}: {3}, sem {4} seo {5} (first {6}, {7}), bid {8} -> {9}, {10} runs\n{11}", task.Plan, task.Unit, task.KeyWord, task.Status,
                        task.MySemPosition, task.MySeoPosition, task.OldPosition ?? "null", task.OldSeoPosition ?? "null", task.Oldbid, task.Curbid, task.RunNo, task.Details);
                Console.WriteLine("bid at the API now: " + bid);
                // The expected numbers fit two steps of 0.5 from 2.3, capped at MaxBid 3.0: first
                // 2.8, then 3.3, which is held at 3.0. That gives RunNo 2 and the maximum-bid
                // message.
                Assert.Equal(new object[] { "完成", "1页左2", 2.3, 3.0, 2 }, new object[] { list[0].Status, list[0].MySemPosition, Math.Round(list[0].Oldbid, 6), list[0].Curbid, list[0].RunNo });
                // OldPosition records the starting ad place 2. OldSeoPosition is "999" here, where
                // the data has no natural result for this keyword.
                Assert.Equal(new[] { "2", "999" }, new[] { list[0].OldPosition, list[0].OldSeoPosition });
                Assert.Contains("设置出价3！", list[0].Details);
                Assert.Contains("已到达最高出价", list[0].Details);
                Assert.Equal(3.0, bid, 6);
                Assert.Contains("当前(本地地域)页面获取失败，请稍后重试", list[1].Msg);
            });
        }

        private static int FreePort()
        {
            int port = TestHost.FreePort();
            return port;
        }

        [Fact]
        public void BaseSEMSousuoWuxiao_ListsTheInvalidKeywordsOfTheDownloadedAccount()
        {
            // Fills the local database with the downloaded account before the invalid keywords are
            // read.
            new AccountTreeTests(signedIn).downloadAccount();
            DataTable rows = new BaseSEMSousuoWuxiao().GetSEMSousuoWuxiaoData(new List<ZallaBexInfo> { new ZallaBexInfo { Accid = 11, Accname = SignedIn.Acc } });
            foreach (DataRow row in rows.Rows)
                Console.WriteLine("{0} {1}/{2}/{3} ({4})", row["accName"], row["des1"], row["des2"], row["des3"], row["status"]);
            // Exactly one keyword of the downloaded account is expected to be invalid.
            DataRow keyword = Assert.Single(rows.Rows.Cast<DataRow>());
            Assert.Equal(new object[] { SignedIn.Acc, "Gift Baskets", "Fruit", "fruit basket" }, new[] { keyword["accName"], keyword["des1"], keyword["des2"], keyword["des3"] });
            // For an account with no rows, the method returns null, not an empty table.
            Assert.Null(new BaseSEMSousuoWuxiao().GetSEMSousuoWuxiaoData(new List<ZallaBexInfo> { new ZallaBexInfo { Accid = 12, Accname = "empty" } }));
        }

        [Fact]
        public void BatchOperate_FindsIdsByName_UnknownNamesGiveNothing()
        {
            // Fills the database, then copies its rows into the tree cache that BatchOperate
            // searches. The columns used are src1, src2 and src3 for plan, unit and keyword IDs,
            // and des1, des2 and des3 for their names.
            new AccountTreeTests(signedIn).downloadAccount();
            // the account's tree cache, filled from the downloaded rows
            foreach (DataRow row in AccTreeData.DBToPlanByAccount(SignedIn.Acc).Rows)
                AccTreeData.AddPlan(SignedIn.Acc, new PlanInfo { AccName = SignedIn.Acc, ID = row["src1"].ToString(), Name = row["des1"].ToString(), Budget = "0", Pause = "false" });
            foreach (DataRow row in AccTreeData.DBToUnitByAccount(SignedIn.Acc).Rows)
                AccTreeData.AddUnit(SignedIn.Acc, new UnitInfo { AccName = SignedIn.Acc, PID = row["src1"].ToString(), ID = row["src2"].ToString(), Name = row["des2"].ToString(), MaxPrice = "0", Pause = "false" });
            foreach (DataRow row in AccTreeData.DBToKeywordByAccount(SignedIn.Acc).Rows)
                AccTreeData.AddKeyWord(SignedIn.Acc, new KeyWordInfo { AccName = SignedIn.Acc, PID = row["src1"].ToString(), UID = row["src2"].ToString(), ID = row["src3"].ToString(), Name = row["des3"].ToString(), Pause = "false" });
            // Lookups are made within the account named by CurName.
            BatchOperate batch = new BatchOperate { CurName = SignedIn.Acc };
            string plan = batch.GetPlanID("鲜花速递"), unit = batch.GetUnitID("鲜花速递", "玫瑰"), keyword = batch.GetKeywordID("鲜花速递", "玫瑰", "红玫瑰");
            Console.WriteLine("plan {0} unit {1} keyword {2}; unknown: plan {3} unit {4} keyword {5}", plan, unit, keyword,
                batch.GetPlanID("nothing") ?? "null", batch.GetUnitID("鲜花速递", "nothing") ?? "null", batch.GetKeywordID("鲜花速递", "玫瑰", "nothing") ?? "null");
            Assert.Equal(new[] { "1001", "2001", "3002" }, new[] { plan, unit, keyword });
            // The plan's name is "Gift Baskets" elsewhere in these tests, so this lowercase name
            // is expected to resolve to it as well.
            Assert.Equal("1002", batch.GetPlanID("gift baskets"));
            // Names that are not found give null, not an empty string.
            Assert.Null(batch.GetPlanID("nothing"));
            Assert.Null(batch.GetUnitID("鲜花速递", "nothing"));
            Assert.Null(batch.GetKeywordID("鲜花速递", "玫瑰", "nothing"));
        }
    }
}
