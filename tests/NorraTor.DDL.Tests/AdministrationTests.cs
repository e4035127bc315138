using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GarraVia;
using GarraVia.Entity;
using MySql.Data.MySqlClient;
using NorraTor.Common;
using NorraTor.DataController.SEMTool;
using NorraTor.Entity;
using SearchPages;
using Xunit;

namespace NorraTor.DDL.Tests
{
    /// <summary>
    /// The backend stand-in (mono Backend.exe) on 127.0.0.1:18086 with a customer of its own: the user "boss"
    /// (password "pw"), a media account and three keywords of the customer written straight to MariaDB, and
    /// the search-results page stand-in on a free port as the proxy its crawl tasks crawl through.
    /// </summary>
    public class AdministrationBackend : IDisposable
    {
        public const string ConnectionString = "Server=127.0.0.1;Port=3306;Database=AD_BASE;Uid=fennorix;Pwd=fennorix;SslMode=None;CharSet=utf8mb4";
        public readonly int Cid = (int)(DateTime.UtcNow.Ticks / 10000000 % 100000000) + 300000000;
        public readonly PageServer Pages;
        private readonly string results = Path.GetTempFileName();
        private readonly Process backend;

        public AdministrationBackend()
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(
                    "INSERT INTO AD_BASE.Account (cid,accid,accname,accpass,token,devtoken,mediaid,channelid,clientid,mccname,mccpass,mccclientid,budget,balance,errcode,errmsg,quota,pause,deleteflag,createtime,updatetime) "
                    + "SELECT @cid,IFNULL(MAX(accid),0)+1,'old-shop','p','t','d',1,1,'','','','',0,0,0,'',0,0,0,NOW(),NOW() FROM AD_BASE.Account;"
                    + "INSERT INTO AD_BASE.AD3 (cid,accid,des1,des2,des3,src3,price,pause) VALUES (@cid,1,'p','u','鲜花速递','k1',2.5,0),(@cid,1,'p','u','网上订鲜花','k2',4,0),(@cid,1,'p','u','蛋糕','k3',9,0)", conn);
                cmd.Parameters.AddWithValue("@cid", Cid);
                cmd.ExecuteNonQuery();
            }
            File.WriteAllLines(results, new[]
            {
                "鲜花\ttotal\t1230000",
                "鲜花\ttop\twww.lihua.net/a\t鲜花速递\t网上订鲜花",
                "鲜花\tnatural\twww.site1.com/p1\t鲜花站1\t第1条",
                "鲜花\tnatural\twww.xianhua-a.com/p2\t鲜花站2\t第2条",
                "验证\tverify",
            });
            Pages = new PageServer(0, ResultData.Load(results));
            Pages.Start();

            string users = Path.Combine(Path.GetTempPath(), "backend-users-" + Cid + ".txt");
            File.WriteAllText(users, "admin\tYOUR_DEFAULT_ACCOUNT_PASSWORD\t1\t" + Cid + "\tdefault\t1\nboss\tpw\t9\t" + Cid + "\t花店\t2\n");
            backend = BackendFixture.Start("Backend.exe 18086 " + users + " 127.0.0.1:" + Pages.Port);
        }

        public void Dispose()
        {
            backend.Kill();
            backend.WaitForExit();
            Pages.Dispose();
            File.Delete(results);
        }
    }

    public class AdministrationTests : IClassFixture<AdministrationBackend>, I_Event_Show, I_Event_Finished
    {
        private readonly AdministrationBackend backend;
        private readonly ManualResetEvent finished = new ManualResetEvent(false);
        private readonly List<int> shownPages = new List<int>();

        public AdministrationTests(AdministrationBackend backend)
        {
            this.backend = backend;
            UserInfoHelper helper = UserInfoHelper.GetInstance();
            helper.Account.AuthHeader = new AGAuthHeader { UserID = "boss", PassWord = "pw", ProductID = 1 };
            helper.Account.UserCID = backend.Cid;
            helper.Account.UserName = "boss";
            helper.Custom.UserConfig.AllUsers.Clear();
            helper.Custom.UserConfig.AllUsers.Add(new User
            {
                UserName = "boss", SEMSettings = new SEMSettings { CorpSite = "xianhua-a.com", CompetitorSite = "lihua.net", IsExistLocal = false }
            });
        }

        public void Show(KeywordRecord keywordRecord, int pageNo)
        {
            lock (shownPages) shownPages.Add(pageNo);
        }

        public void Finished()
        {
            finished.Set();
        }

        private ZallaBexInfo account(string name)
        {
            return new DataReader().GetAllAccount().SingleOrDefault(a => a.Accname == name);
        }

        [Fact]
        public void MediaAccounts_AreAddedUpdatedPausedAndDeletedThroughAccountOperator()
        {
            DataReader reader = new DataReader();
            ZallaBexInfo added = reader.AddAccount(new ZallaBexInfo { Accname = "shop", Accpass = "p1", Token = "t1", DeveloperToken = "d1", MediaId = 1, ChannelId = 1 });
            Console.WriteLine("added: accid={0} name={1} token={2}", added.Accid, added.Accname, added.Token);
            Assert.True(added.Accid > 0);
            Assert.Equal("t1", account("shop").Token);

            int updated = reader.UpdateAccountInfo(new ZallaBexInfo { Accname = "shop", Accpass = "p2", Token = "t2", MediaId = 1 });
            int paused = reader.AccountUpdateStatus("shop", 1);
            ZallaBexInfo read = account("shop");
            Console.WriteLine("update={0} pause={1}: pass={2} token={3} status={4} media={5}", updated, paused, read.Accpass, read.Token, read.Status, read.MediaName);
            Assert.Equal(new[] { 1, 1 }, new[] { updated, paused });
            Assert.Equal(new object[] { "p2", "t2", 1, "d1" }, new object[] { read.Accpass, read.Token, read.Status, read.DeveloperToken });

            Assert.Equal(1, reader.AccountDelete("shop"));
            Console.WriteLine("deleted: DelFlag={0}", account("shop").DelFlag);
            Assert.Equal(1, account("shop").DelFlag);
        }

        [Fact]
        public void MediaAccounts_ANameTakenOrUnknown_IsRefused()
        {
            DataReader reader = new DataReader();
            ZallaBexInfo again = reader.AddAccount(new ZallaBexInfo { Accname = "old-shop", Accpass = "x", MediaId = 1, ChannelId = 1 });
            int update = reader.UpdateAccountInfo(new ZallaBexInfo { Accname = "no-such-shop", Token = "x" });
            int status = reader.AccountUpdateStatus("no-such-shop", 1);
            Console.WriteLine("add taken name: {0}; update unknown: {1}; status unknown: {2}", again == null ? "null" : again.Accname, update, status);
            Assert.Null(again);
            Assert.Equal(0, update);
            Assert.Equal(0, status);
            Assert.Equal("p", account("old-shop").Accpass);
        }

        [Fact]
        public void UserCentre_ReadsAndUpdatesTheUserAndTheCustomer_OnlyItsOwn()
        {
            DataReader reader = new DataReader();
            AGUserInfo user = reader.GetUserInfo();
            AGCustomerInfo customer = reader.GetCustomerInfo();
            AGCustomerSetting setting = reader.GetCustomerSettings();
            Console.WriteLine("user {0} ({1}); customer {2} {3}; settings cid {4} local accounts {5}", user.UserName, user.UserID, customer.Cid, customer.Cname, setting.CID, setting.UseLocalAccount);
            Assert.Equal(new object[] { "boss", 9, backend.Cid, "花店", backend.Cid }, new object[] { user.UserName, user.UserID, customer.Cid, customer.Cname, setting.CID });

            customer.Company = "花店有限公司";
            customer.Phone = "010-1234";
            UserCenterOperateResult update = reader.CustomerInfoUpdate(customer);
            AGCustomerInfo read = reader.GetCustomerInfo();
            Console.WriteLine("update: {0}; read back: {1} {2}", update.Scode, read.Company, read.Phone);
            Assert.Equal(StatusCode.SUCC, update.Scode);
            Assert.Equal(new[] { "花店有限公司", "010-1234" }, new[] { read.Company, read.Phone });

            customer.Cid = backend.Cid + 1;
            UserCenterOperateResult other = reader.CustomerInfoUpdate(customer);
            Console.WriteLine("another customer: {0} {1} {2}", other.Scode, other.OpCode, other.ErrMsg);
            Assert.Equal(StatusCode.FAIL, other.Scode);
            Assert.Equal(FailureCode.NO_AUTHORITY, other.OpCode);
        }

        [Fact]
        public void PasswordChange_NeedsTheCurrentPassword()
        {
            DataReader reader = new DataReader();
            UserCenterOperateResult wrong = reader.CustomerUpdatePasswod("bad", "pw2");
            Console.WriteLine("wrong current password: {0} {1}", wrong.Scode, wrong.OpCode);
            Assert.Equal(StatusCode.FAIL, wrong.Scode);
            Assert.Equal(FailureCode.AUTHENTICATION_ERROR, wrong.OpCode);

            Assert.Equal(StatusCode.SUCC, reader.CustomerUpdatePasswod("pw", "pw2").Scode);
            StatusCode newPassword = reader.AGUserValid("boss", "pw2", 2, "1.0").StatusCode;
            ErrCode oldPassword = reader.AGUserValid("boss", "pw", 2, "1.0").ErrCode;
            Console.WriteLine("sign-in with the new password: {0}; with the old one: {1}", newPassword, oldPassword);
            Assert.Equal(StatusCode.SUCC, newPassword);
            Assert.Equal(ErrCode.INCORRECT_PWD, oldPassword);
            Assert.Equal(StatusCode.SUCC, reader.CustomerUpdatePasswod("pw2", "pw").Scode);
            UserInfoHelper.GetInstance().Account.AuthHeader = new AGAuthHeader { UserID = "boss", PassWord = "pw", ProductID = 1 };
        }

        [Fact]
        public void SchemaRules_AreKeptWithTheirRuleFile()
        {
            DataReader reader = new DataReader();
            int id = reader.AddAGSchema(new AGSchema { SchemaKey = "night", Name = "夜间降价", Version = 3, RuleCount = 2, CreateTime = DateTime.Now, UpdateTime = DateTime.Now });
            Assert.Equal(1, reader.UpLoadfileData(new byte[] { 1, 2, 3 }, "night.xml"));
            AGSchema schema = Assert.Single(reader.GetAllAGSchema());
            byte[] file = reader.DownLoadfileData("night");
            Console.WriteLine("id {0}: {1} {2} v{3} rules {4} cid {5}; name {6}, version {7}, file {8}", id, schema.SchemaKey, schema.Name, schema.Version, schema.RuleCount,
                schema.CID, reader.GetName("night"), reader.GetServiceVer("night"), string.Join(",", file));
            Assert.True(id > 0);
            Assert.Equal(new object[] { "夜间降价", 3, backend.Cid }, new object[] { schema.Name, schema.Version, schema.CID });
            Assert.Equal(new object[] { "夜间降价", 3f }, new object[] { reader.GetName("night"), reader.GetServiceVer("night") });
            Assert.Equal(new byte[] { 1, 2, 3 }, file);

            Console.WriteLine("unknown schema: file {0}, version {1}, name {2}", reader.DownLoadfileData("day") == null ? "null" : "?", reader.GetServiceVer("day"), reader.GetName("day") ?? "null");
            Assert.Null(reader.DownLoadfileData("day"));
            Assert.Equal(-1f, reader.GetServiceVer("day"));
        }

        [Fact]
        public void KeywordRecommendFromAG_AnswersTheCustomersKeywordsHoldingTheSeed_AndSegments()
        {
            List<string[]> rows = new List<string[]>();
            string message = KeywordRecommendFactory.Create(KeywordRecommendType.FromAG).GetKeywordRecommend("鲜花", 12, null, rows);
            foreach (string[] row in rows)
                Console.WriteLine(string.Join(" | ", row));
            Assert.Equal("", message);
            Assert.Equal(new[] { "网上订鲜花", "鲜花速递" }, rows.Select(r => r[1]));
            Assert.Equal(new[] { "鲜花", "1", "0", "其他", "AG系统", "0-0.6" }, rows[0].Where((c, i) => i != 1));

            DataReader reader = new DataReader();
            AGSegmention[] words = reader.GetTokenizedWordByMode("鲜花 Rose99", 1, false, null);
            AGSegmention[][] single = reader.GetTokenizedWordsByMode(new[] { "鲜花", "买99朵" }, 1, true, new[] { "n" });
            Console.WriteLine(string.Join(" ", words.Select(w => w.KeyWord + "/" + w.WordType)) + " ; " + string.Join(" ; ", single.Select(s => string.Join(" ", s.Select(w => w.KeyWord)))));
            Assert.Equal(new[] { "鲜花/n", "Rose/en", "99/m" }, words.Select(w => w.KeyWord + "/" + w.WordType));
            Assert.Equal(new[] { "鲜 花", "买 朵" }, single.Select(s => string.Join(" ", s.Select(w => w.KeyWord))));
        }

        [Fact]
        public void KeywordRecommendFromAG_SignedOut_TellsTheUser()
        {
            UserInfoHelper.GetInstance().Account.AuthHeader = new AGAuthHeader { UserID = "boss", PassWord = "bad" };
            List<string[]> rows = new List<string[]>();
            string message = KeywordRecommendFactory.Create(KeywordRecommendType.FromAG).GetKeywordRecommend("鲜花", 12, null, rows);
            AGSegmention[] words = new DataReader().GetTokenizedWordByMode("鲜花", 1, false, null);
            Console.WriteLine("message: {0}; segmentation: {1}", message.Trim(), words == null ? "null" : words.Length.ToString());
            Assert.Contains("网络连接超时", message);
            Assert.Empty(rows);
            Assert.Null(words);
        }

        [Fact]
        public void RemoteCrawl_DataReader_CrawlsThroughTheSearchPages_ByIdAndAtOnce()
        {
            DataReader reader = new DataReader();
            List<string> ids = reader.GetCrawlResultId(new List<KeywordRequest>
            {
                new KeywordRequest { KwName = "鲜花", PageNo = 1, SeType = NorraTor.Entity.SE_TYPE.BAIDU, Agent = Agent.BeiJing },
                new KeywordRequest { KwName = "验证", PageNo = 1, SeType = NorraTor.Entity.SE_TYPE.BAIDU, Agent = Agent.BeiJing },
            });
            Dictionary<string, NorraTor.Entity.Parser.ParserResult> results = new Dictionary<string, NorraTor.Entity.Parser.ParserResult>();
            for (int i = 0; i < 60 && results.Count < 2; i++, Thread.Sleep(500))
                results = reader.GetCrawlResultByIds(ref ids);
            foreach (string id in ids)
                Console.WriteLine("{0}: {1}; {2}", id, results[id].Description,
                    string.Join(", ", (results[id].allPositions ?? new NorraTor.Entity.Parser.SEPosition[0]).Select(p => p.url + " seo " + p.seopos + " sem " + p.semPos + (p.isLeft ? " left" : ""))));
            Assert.Equal("数据获取成功", results[ids[0]].Description);
            Assert.Equal(new[] { "www.lihua.net/a", "www.site1.com/p1", "www.xianhua-a.com/p2" }, results[ids[0]].allPositions.Select(p => p.url));
            Assert.Equal(new[] { 0, 1, 2 }, results[ids[0]].allPositions.Select(p => p.seopos));
            // the verification page: nothing read
            Assert.Equal("页面获取失败", results[ids[1]].Description);
            Assert.Null(results[ids[1]].allPositions);

            NorraTor.Entity.Parser.ParserResult now = reader.ParseXml(reader.GetCrawlResult(new KeywordRequest { KwName = "鲜花", PageNo = 1, Agent = Agent.ShangHai }));
            Console.WriteLine("at once: {0}, {1} positions", now.Description, now.allPositions.Length);
            Assert.Equal(3, now.allPositions.Length);
        }

        [Fact]
        public void RankMonitorTool_RemoteAgent_ShowsWhereTheSitesStand()
        {
            KeywordRecord record = new KeywordRecord { Se = SearchEngine.BAIDU, Keyword = "鲜花" };
            Dictionary<SearchEngine, List<KeywordRecord>> records = new Dictionary<SearchEngine, List<KeywordRecord>>
            {
                { SearchEngine.BAIDU, new List<KeywordRecord> { record } }
            };
            RankMonitorTool tool = new RankMonitorTool(Side.SEM_BOTH, MonitorType.QUERY_RANK, DateTime.Now, Agent.BeiJing, records);
            tool.AddShowEvent(this);
            tool.AddFinishedEvent(this);
            tool.Execute();
            Assert.True(finished.WaitOne(60000));
            TextBox output = new TextBox { Multiline = true };
            tool.displayInfo(record, output, 1);
            Console.WriteLine("pages shown: {0}\n{1}", string.Join(",", shownPages), output.Text);
            Assert.Equal(new[] { 1 }, shownPages);
            Assert.Contains("SEM左侧第一: www.lihua.net/a", output.Text);
            Assert.Contains("xianhua-a.com SEO排名：2", output.Text);
            Assert.Contains("lihua.net SEM排名：左1", output.Text);
        }
    }
}
