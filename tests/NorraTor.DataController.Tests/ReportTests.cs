using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using FennoRix.Entity;
using FennoRix.Operation;
using NorraTor.Common;
using NorraTor.DataController.BackGroundPro;
using NorraTor.DataController.Condition;
using NorraTor.DataController.Graph;
using NorraTor.DataController.Report;
using NorraTor.DataController.TrackPath;
using NorraTor.DDL;
using NorraTor.Entity;
using NorraTor.RENTETIX;
using Xunit;

namespace NorraTor.DataController.Tests
{
    /// <summary>
    /// A customer of this run with one account and three keywords written through FennoRix, the report
    /// data of yesterday that the backend holds for them (two keywords with cost and revenue, a visitor
    /// who came twice and placed an order, a revenue column and a tracking event), and the backend
    /// stand-in (mono Backend.exe) on 127.0.0.1:18086, the default address of the service settings,
    /// signed in as the customer's user.
    /// </summary>
    public sealed class ReportBackend : IDisposable
    {
        // in milliseconds: the other test projects' cids count seconds, and may run at the same time
        public readonly int Cid = (int)(DateTime.UtcNow.Ticks / 10000 % 100000000) + 500000000;
        public readonly DateTime Day = DateTime.Now.Date.AddDays(-1);
        public readonly string Acc;
        public readonly int Accid;
        public readonly Dictionary<string, string> Src3;
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "agrpt-" + Guid.NewGuid().ToString("N"));
        private readonly Process backend;

        public ReportBackend()
        {
            Acc = "rpt" + Cid;
            Src3 = new Dictionary<string, string> { { "玫瑰花", Cid + "01" }, { "百合花", Cid + "02" }, { "康乃馨", Cid + "03" } };
            // once another test has made a SOAP client, Mono's System.Web has replaced this process's
            // settings: FennoRix reads its connection strings in an application domain of its own
            AppDomain domain = AppDomain.CreateDomain("fennorix", null, AppDomain.CurrentDomain.SetupInformation);
            Accid = ((Seeder)domain.CreateInstanceAndUnwrap(typeof(Seeder).Assembly.FullName, typeof(Seeder).FullName)).Seed(Cid, Acc, Day, Src3);
            AppDomain.Unload(domain);

            string day = Day.ToString("yyyy-MM-dd");
            string reports = Path.Combine(Path.GetTempPath(), "backend-reports-" + Cid + ".txt");
            File.WriteAllLines(reports, new[]
            {
                string.Join("\t", "cost", Cid, Accid, day, Src3["玫瑰花"], "红玫瑰", 200, 5, 12.5, 2, 30, day + " 09:00:00"),
                string.Join("\t", "cost", Cid, Accid, day, Src3["玫瑰花"], "玫瑰 价格", 100, 1, 2.5, 4, 0, day + " 09:00:00"),
                string.Join("\t", "cost", Cid, Accid, day, Src3["百合花"], "百合", 80, 2, 3, 3, 0, day + " 09:00:00"),
                string.Join("\t", "event", Cid, Accid, Src3["百合花"], "v1", day + " 10:00:00", day + " 10:01:00", 7, "", "", "", ""),
                string.Join("\t", "event", Cid, Accid, Src3["玫瑰花"], "v1", day + " 11:00:00", day + " 11:05:00", 9, "order-1", "30", "", ""),
                string.Join("\t", "revdef", Cid, 9, "订单", 1, 1, "evtp2"),
                string.Join("\t", "eiddef", Cid, 9, "下单", "订单号", "金额", "", ""),
            }, Encoding.UTF8);
            string users = Path.Combine(Path.GetTempPath(), "backend-users-" + Cid + ".txt");
            File.WriteAllText(users, "rptuser" + Cid + "\tpw\t8\t" + Cid + "\tcustomer\t2\n");
            // it exits at once while the port is taken (another test project's backend): wait and start again
            for (int i = 0; backend == null && i < 300; i++)
            {
                Process p = Process.Start(new ProcessStartInfo("mono", "Backend.exe 18086 " + users + " 127.0.0.1:8092 " + reports)
                {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
                });
                if (p.StandardOutput.ReadLine() != null)
                    backend = p;
                else
                    Thread.Sleep(1000);
            }

            Directory.CreateDirectory(Path.Combine(DataPath, "AGReport"));
            Directory.CreateDirectory(Path.Combine(DataPath, "BaiduReport"));
            new DataReader().AGUserValid("rptuser" + Cid, "pw", 2, "1.0");
        }

        /// <summary>The signed-in state the program keeps, as after its sign-in.</summary>
        public void SignIn()
        {
            UserInfoHelper helper = UserInfoHelper.GetInstance();
            helper.Custom.AppInfo = new AGApplicationInfo { DataPath = DataPath };
            helper.Custom.DBConfig.CreateAGDataDB();
            helper.Account.AuthHeader = new AGAuthHeader { UserID = "rptuser" + Cid, PassWord = "pw", ProductID = 1 };
            helper.Account.UserCID = Cid;
            helper.Account.CurUserAccountInfo = new List<ZallaBexInfo> { new ZallaBexInfo { Accid = Accid, Accname = Acc, MediaId = 1, ChannelId = 1 } };
            helper.Custom.CustomCols = null;
            RENTETIXCache.ClearAPIsCache();
        }

        public void Dispose()
        {
            backend.Kill();
            backend.WaitForExit();
            Directory.Delete(DataPath, true);
        }
    }

    /// <summary>Writes the account and its keywords through FennoRix; gives the account's accid.</summary>
    public class Seeder : MarshalByRefObject
    {
        public int Seed(int cid, string acc, DateTime day, Dictionary<string, string> src3)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            AccountOperator accounts = new AccountOperator();
            accounts.AddAccount(new Account { AccName = acc, MediaId = 1, ChannelId = 1, CreateTime = DateTime.Now, UpdateTime = DateTime.Now }, cid);
            int accid = accounts.GetAllAccount(cid).Single(a => a.AccName == acc).Accid;
            foreach (var k in src3)
                new KeywordOperator().addKeywordSpecific(cid, new Keyword { Cid = cid, Accid = accid, Uid = 1, Src1 = "1001", Src2 = "2001", Src3 = k.Value,
                    Des1 = "鲜花速递", Des2 = "花束", Des3 = k.Key, MatchType = Keyword.MATCH_TYPE.EXACT, Url = "http://example.com/", Price = 1.5f, Qs = 5,
                    CreateTime = day, UpdateTime = day });
            return accid;
        }
    }

    public class ReportTests : IClassFixture<ReportBackend>
    {
        private readonly ReportBackend backend;

        public ReportTests(ReportBackend backend)
        {
            this.backend = backend;
            backend.SignIn();
        }

        private AGReportDownloadTask Task(int type, string name, params string[] columns)
        {
            return new AGReportDownloadTask
            {
                AccName = new List<string> { backend.Acc }, ReportName = name, ReportType = "costReport", ReportGrain = "14", StatementType = "5",
                StartDate = backend.Day, EndDate = backend.Day, TaskType = type,
                SelectedDataItems = columns.Select(c => new NameValuePair { Name = c }).ToList()
            };
        }

        private static DataTable Query(string sql)
        {
            SQLite.SQLite sqlite = new SQLite.SQLite();
            sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            try { return sqlite.GetDataTable(sql); }
            finally { sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD); }
        }

        private static void Execute(string sql)
        {
            SQLite.SQLite sqlite = new SQLite.SQLite();
            sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            try { sqlite.ExecuteNonQuery(sql); }
            finally { sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD); }
        }

        /// <summary>An unzipped revenue file of the day, as the backend lists it, for the background import.</summary>
        private AGDownLoadInfo RevenueFile(string name, params string[] rows)
        {
            string file = Path.Combine(backend.DataPath, "AGReport", name + ".csv");
            File.WriteAllLines(file, new[] { "cid\taccid\taccname\tstartdiff\tenddiff\tsumimp\tsumclick\tsumcost\tdes1\tdes2\tdes3\tsrc3\tposition\torev\trev1" }
                .Concat(rows), Encoding.GetEncoding("GB2312"));
            return new AGDownLoadInfo { TaskType = 0, Cid = backend.Cid, Accid = backend.Accid, AccName = backend.Acc, RptDate = backend.Day,
                CKey = Guid.NewGuid().ToString(), FileName = file, Status = 1 };
        }

        // The revenue report (type 1): the job lists one zipped file per account and day; the day is shown
        // in BaiduReport\<name>.csv with the chosen columns, then imported in the background into
        // TrackingREVReport_yyyyMM and marked saved; the custom column 订单 sums the order's amount (evtp2).
        [Fact]
        public void RevenueReport_IsDownloadedShownAndImportedIntoTheMonthlyTable()
        {
            AGReportDownloadTask task = Task(1, "rev" + backend.Cid, "账户", "关键词", "展现", "点击", "消费", "订单");
            string msg = "";
            bool done = AGReportFactory.GetInstance().CreateAGReport(1).DownLoadReport(task, new BindingList<AGReportDownloadTask> { task }, ref msg);

            string shown = File.ReadAllText(Path.Combine(backend.DataPath, "BaiduReport", task.ReportName + ".csv"), Encoding.GetEncoding("GB2312"));
            Console.WriteLine("revenue report: " + done + " " + msg + "\n" + shown);
            string table = "TrackingREVReport_" + backend.Day.ToString("yyyyMM");
            DataTable rows = null;
            for (int i = 0; i < 100 && (rows == null || rows.Rows.Count < 2); i++, Thread.Sleep(100))
                rows = Query("SELECT des3, sumimp, sumclick, sumcost, orev, rev1, uname FROM " + table + " WHERE accid = " + backend.Accid + " ORDER BY src3");
            foreach (DataRow r in rows.Rows)
                Console.WriteLine(table + ": " + string.Join(" ", r.ItemArray));

            Assert.True(done);
            Assert.Contains(backend.Acc + "\t玫瑰花\t300\t6\t15\t30", shown);
            Assert.Equal(new object[] { "玫瑰花", "300", "6", "15", "30", "30", "花束" }, rows.Rows[0].ItemArray.Select(v => (object)v.ToString()).ToArray());
            Assert.Equal("百合花", rows.Rows[1]["des3"]);
        }

        // A cost report (type 2) is one job per account; its zipped file is merged and shown.
        [Fact]
        public void CostReport_IsDownloadedAndShown()
        {
            AGReportDownloadTask task = Task(2, "cost" + backend.Cid, "账户", "关键词", "展现", "点击", "消费");
            string msg = "";
            bool done = AGReportFactory.GetInstance().CreateAGReport(2).DownLoadReport(task, new BindingList<AGReportDownloadTask> { task }, ref msg);

            string[] shown = File.ReadAllLines(Path.Combine(backend.DataPath, "BaiduReport", task.ReportName + ".csv"), Encoding.GetEncoding("GB2312"));
            Console.WriteLine("cost report: " + done + "\n" + string.Join("\n", shown));
            Assert.True(done);
            Assert.Equal(3, shown.Length);
            Assert.Contains(backend.Acc + "\t百合花\t80\t2\t3", shown);
        }

        // A union report (type 6) by plan for the period: the plan's two keywords summed in one row.
        [Fact]
        public void UnionReportByPlan_SumsThePlansKeywords()
        {
            AGReportDownloadTask task = Task(6, "union" + backend.Cid, "账户", "时间段", "计划", "展现", "点击", "消费");
            task.ReportGrain = "10";
            task.StatementType = "8";
            string msg = "";
            bool done = AGReportFactory.GetInstance().CreateAGReport(6).DownLoadReport(task, new BindingList<AGReportDownloadTask> { task }, ref msg);

            string[] shown = File.ReadAllLines(Path.Combine(backend.DataPath, "BaiduReport", task.ReportName + ".csv"), Encoding.GetEncoding("GB2312"));
            Console.WriteLine("union report: " + done + "\n" + string.Join("\n", shown));
            Assert.True(done);
            Assert.Equal(2, shown.Length);
            Assert.StartsWith(backend.Acc + "\t", shown[1]);
            Assert.EndsWith("\t鲜花速递\t380\t8\t18", shown[1]);
        }

        // A row of a merged report whose account name is empty (an account the backend no longer names): the
        // empty account cell stays, and the keyword and numbers stay under their own columns.
        [Fact]
        public void CostReport_WithAnEmptyAccountCell_KeepsEachValueInItsColumn()
        {
            AGReportDownloadTask task = Task(2, "noacc" + backend.Cid, "账户", "关键词", "展现", "点击", "消费");
            string dir = backend.DataPath + "\\BaiduReport\\";
            File.WriteAllLines(dir + task.ReportName + ".csv", new[] { "accname\tdes3\tsumimp\tsumclick\tsumcost", "\t玫瑰花\t300\t6\t15" }, Encoding.GetEncoding("GB2312"));

            bool done = new AGReportDataController().GetAGReport(task, task.ReportName, task.ReportName, dir, dir);

            string[] shown = File.ReadAllLines(dir + task.ReportName + ".csv", Encoding.GetEncoding("GB2312"));
            Console.WriteLine("empty account cell: " + done + "\n" + string.Join("\n", shown));
            Assert.True(done);
            Assert.Equal(new[] { "账户", "关键词", "展现", "点击", "消费" }, shown[0].Split('\t'));
            Assert.Equal(new[] { "", "玫瑰花", "300", "6", "15" }, shown[1].Split('\t'));
        }

        // The backend fails a job for an account that is not the customer's: the download stops with the reason.
        [Fact]
        public void CostReport_OfAnAccountTheBackendDoesNotHold_Fails()
        {
            UserInfoHelper.GetInstance().Account.CurUserAccountInfo.Add(new ZallaBexInfo { Accid = 99999999, Accname = "gone" + backend.Cid });
            AGReportDownloadTask task = Task(2, "gone" + backend.Cid, "账户", "关键词");
            task.AccName = new List<string> { "gone" + backend.Cid };
            string msg = "";
            bool done = AGReportFactory.GetInstance().CreateAGReport(2).DownLoadReport(task, new BindingList<AGReportDownloadTask> { task }, ref msg);

            Console.WriteLine("failed job: " + done + " " + msg);
            Assert.False(done);
            Assert.Equal("下载失败原因：服务器下载失败", msg);
        }

        // A revenue file whose last row ends before its empty trailing columns (position, revenue) is imported
        // whole: the missing numbers count as 0.
        [Fact]
        public void RevenueFile_WithAShortLastRow_IsImportedWhole()
        {
            // the day's monthly tables, as the program makes them
            new BaseREVReport().GetKeywordReportData(new List<string> { backend.Acc }, backend.Day, backend.Day, "daily", false);
            string day = backend.Day.ToString("yyyy-MM-dd");
            AGDownLoadInfo info = RevenueFile("short" + backend.Cid,
                string.Join("\t", backend.Cid, backend.Accid, backend.Acc, day, day, 200, 5, 12.5, "鲜花速递", "花束", "玫瑰花", backend.Src3["玫瑰花"], 2, 30, 30),
                string.Join("\t", backend.Cid, backend.Accid, backend.Acc, day, day, 80, 2, 3, "鲜花速递", "花束", "百合花", backend.Src3["百合花"]));

            new BaseREVReport().AddREVDataToDB(info);

            DataTable rows = Query("SELECT des3, sumimp, position, orev, rev1 FROM TrackingREVReport_" + backend.Day.ToString("yyyyMM")
                + " WHERE ckey = '" + info.CKey + "' ORDER BY des3");
            foreach (DataRow r in rows.Rows)
                Console.WriteLine("short last row: " + string.Join(" ", r.ItemArray));
            Assert.Equal(new[] { "玫瑰花 200 2 30 30", "百合花 80 0 0 0" },
                rows.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).OrderBy(x => x, StringComparer.Ordinal).ToArray());
        }

        // A revenue report that fails leaves the background import running: a day queued after it is imported.
        [Fact]
        public void RevenueReport_OfAnAccountTheBackendDoesNotHold_FailsAndImportsGoOn()
        {
            new BaseREVReport().GetKeywordReportData(new List<string> { backend.Acc }, backend.Day, backend.Day, "daily", false);
            UserInfoHelper.GetInstance().Account.CurUserAccountInfo.Add(new ZallaBexInfo { Accid = 99999998, Accname = "gonerev" + backend.Cid });
            AGReportDownloadTask task = Task(1, "gonerev" + backend.Cid, "账户", "关键词");
            task.AccName = new List<string> { "gonerev" + backend.Cid };
            string msg = "";
            bool done = AGReportFactory.GetInstance().CreateAGReport(1).DownLoadReport(task, new BindingList<AGReportDownloadTask> { task }, ref msg);
            string day = backend.Day.ToString("yyyy-MM-dd");
            AGDownLoadInfo info = RevenueFile("queued" + backend.Cid,
                string.Join("\t", backend.Cid, backend.Accid, backend.Acc, day, day, 80, 2, 3, "鲜花速递", "花束", "百合花", backend.Src3["百合花"], 3, 0, 0));

            BackGroundProManager.GetInstance().AddWaitingTaskInfo(info);

            DataTable rows = null;
            for (int i = 0; i < 50 && (rows == null || rows.Rows.Count == 0); i++, Thread.Sleep(100))
                rows = Query("SELECT des3 FROM TrackingREVReport_" + backend.Day.ToString("yyyyMM") + " WHERE ckey = '" + info.CKey + "'");
            Console.WriteLine("failed revenue report: " + done + " " + msg + "; queued day imported: " + rows.Rows.Count);
            Assert.False(done);
            Assert.Equal("百合花", Assert.Single(rows.Rows.Cast<DataRow>())["des3"]);
        }

        // A rule "yesterday's clicks > 3" over the three keywords: only 玫瑰花 (6 clicks) matches; 百合花 has 2
        // and 康乃馨 no report row.
        [Fact]
        public void ConditionSchema_ReturnsTheMatchingKeywordOnly()
        {
            List<string[]> scope = backend.Src3.Select(k => new[] { backend.Acc, "鲜花速递", "花束", k.Key, "精确", k.Value }).ToList();
            AGSchema schema = new AGSchema
            {
                Scope = scope,
                AllRules = new List<AGRule>
                {
                    new AGRule { Name = "点击多", RuleKey = "r1", ConditionType = "0", OprType = "9", BidType = "0", BidValue = "1",
                        AllConditions = new List<AGConditon> { new AGConditon { TimeLevel = "1", Target = "点击", LogicSymbol = ">", TargetValue = "3" } } }
                }
            };

            DataTable found = new AGCheckCondition().CheckSchma(schema);

            foreach (DataRow r in found.Rows)
                Console.WriteLine("condition: " + r["keyword"] + " 点击=" + r["点击"] + " " + r["点击_Tip"]);
            DataRow row = Assert.Single(found.Rows.Cast<DataRow>());
            Assert.Equal("玫瑰花", row["keyword"]);
            Assert.Equal("6", row["点击"]);
        }

        // Search words of the period: one row per keyword and search word, with the custom revenue column (col0,
        // the keyword's orders).
        [Fact]
        public void SearchWords_OfThePeriod()
        {
            UserInfoHelper.GetInstance().Custom.CustomCols = new DataReader().GetCustomCols();
            DataTable dt = new DataTable();
            foreach (string c in new[] { "time", "account", "plan", "unit", "keyword", "matchType", "searchWord", "rev", "col0" })
                dt.Columns.Add(c);

            new BaseSearchWord { ProgressBar = new NorraTor.Controls.ProgressBar() }.GetAGSearchWord(dt,
                UserInfoHelper.GetInstance().Account.CurUserAccountInfo, backend.Day, backend.Day, "8");

            foreach (DataRow r in dt.Rows)
                Console.WriteLine("search word: " + string.Join(" | ", r.ItemArray));
            Assert.Equal("订单", UserInfoHelper.GetInstance().Custom.CustomCols.Single().Name);
            Assert.Equal(new[] { "玫瑰 价格|玫瑰花|0|30", "百合|百合花|0|0", "红玫瑰|玫瑰花|30|30" },
                dt.Rows.Cast<DataRow>().Select(r => r["searchWord"] + "|" + r["keyword"] + "|" + r["rev"] + "|" + r["col0"]).OrderBy(s => s, StringComparer.Ordinal).ToArray());
        }

        // The cost and revenue graph by account for the day, with the custom revenue column.
        [Fact]
        public void CostAndRevenueGraph_ByAccount()
        {
            UserInfoHelper.GetInstance().Custom.CustomCols = new DataReader().GetCustomCols();
            DataTable dt = new DataTable();
            foreach (string c in new[] { "selected", "account", "startDiff", "endDiff", "impress_P1", "click_P1", "cost_P1", "cpc_P1", "ctr_P1", "rank_P1", "rev_P1", "roi_P1", "rev1_P1", "ID", "grainName" })
                dt.Columns.Add(c);
            Dictionary<string, int> grainIDs;

            new BaseAnalyseGraph().GetCostAndRev(dt, "account", new[] { backend.Accid }, backend.Day, backend.Day, NorraTor.DDL.customerReportService.TIME_LEVEL.DAY, out grainIDs);

            DataRow row = Assert.Single(dt.Rows.Cast<DataRow>());
            Console.WriteLine("graph: " + string.Join(" | ", row.ItemArray));
            Assert.Equal(new[] { backend.Acc, "380", "8", "18", "30", "30" }, new[] { row["grainName"], row["impress_P1"], row["click_P1"], row["cost_P1"], row["rev_P1"], row["rev1_P1"] }.Select(v => v.ToString()).ToArray());
        }

        // Tracking events of the day for the customer's events (GetEidColumns): the order, with its keyword and
        // the visitor's route.
        [Fact]
        public void TrackingEvents_OfTheDay()
        {
            UserInfoHelper.GetInstance().Custom.EidCols = new DataReader().GetEidColumns();

            List<AGTrackingEvt> events = TrackTool.getAGTrackingEvts(backend.Day, backend.Day);

            foreach (AGTrackingEvt e in events)
                Console.WriteLine("tracking event: " + e.EvenTid + " " + e.Evtp1 + " " + e.Evtp2 + " " + e.AccName + " " + e.Des5 + " " + e.EvtDateTime);
            AGTrackingEvt order = Assert.Single(events);
            List<LevelClick> route = order.ClickLevelList.Single().LevelClickList;
            Console.WriteLine("route of " + order.ClickLevelList.Single().Rkey + ": " + string.Join(", ", route.Select(c => c.Level + " " + c.Des5 + " " + c.IndateTime)));
            Assert.Equal(new object[] { 9, "order-1", "30", backend.Acc }, new object[] { order.EvenTid, order.Evtp1, order.Evtp2, order.AccName });
            // the visitor came through 百合花, then through 玫瑰花 and ordered
            Assert.Equal(new[] { "1 百合花", "2 玫瑰花" }, route.Select(c => c.Level + " " + c.Des5).ToArray());
        }

        // A day whose data the backend changed after it was fetched (its stored update time is older) is
        // fetched again, and its events are still given.
        [Fact]
        public void TrackingEvents_OfADayChangedSinceItWasFetched_AreFetchedAgain()
        {
            UserInfoHelper.GetInstance().Custom.EidCols = new DataReader().GetEidColumns();
            TrackTool.getAGTrackingEvts(backend.Day, backend.Day);
            Execute("UPDATE TrackingDownLoadInfo SET updateTime = '2000-01-01T00:00:00' WHERE cid = " + backend.Cid);

            List<AGTrackingEvt> events = TrackTool.getAGTrackingEvts(backend.Day, backend.Day);

            Console.WriteLine("tracking events fetched again: " + events.Count);
            AGTrackingEvt order = Assert.Single(events);
            Assert.Equal("order-1", order.Evtp1);
            Assert.Equal(new[] { "1 百合花", "2 玫瑰花" }, order.ClickLevelList.Single().LevelClickList.Select(c => c.Level + " " + c.Des5).ToArray());
        }
    }
}
