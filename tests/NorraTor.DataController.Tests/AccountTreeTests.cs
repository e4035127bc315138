/*
 * Tests the download of a Baidu SEM account into the local databases. A class fixture signs in a
 * user with one linked account, creates a new data folder with its local databases, and starts an
 * API server on a free port that the v3 client settings point at. The downloadAccount helper asks
 * for the account's status files, unzips each into BatchData\local under the file name the loaders
 * read, clears the account's rows and cached tree, and loads plans, units, keywords and creatives,
 * parents first. Since AccTreeData is program-wide, each test downloads again to start from the
 * same rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using BaiduApi;
using NorraTor.Common;
using NorraTor.DataController;
using NorraTor.DataController.AccData;
using NorraTor.Entity;
using NorraTor.Interface;
using Xunit;

// UserInfoHelper and AccTreeData are one instance for the whole program, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorraTor.DataController.Tests
{
    /// <summary>
    /// A signed-in user whose Baidu account "demo-account" is the Baidu SEM API stand-in's, started on a free
    /// port of 127.0.0.1 that the v3 clients' address setting is pointed at; the local databases in a new
    /// data folder.
    /// </summary>
    public sealed class SignedIn : IDisposable
    {
        /// <summary>
        /// The one linked account; the download tests ask the API server for this name.
        /// </summary>
        public const string Acc = "demo-account";
        public readonly string DataPath;
        private readonly ApiServer server;

        public SignedIn()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "agdc-" + Guid.NewGuid().ToString("N"));
            // downloadAccount writes its unzipped files into this folder, so it must exist first.
            Directory.CreateDirectory(Path.Combine(Path.Combine(DataPath, "BatchData"), "local"));
            UserInfoHelper helper = UserInfoHelper.GetInstance();
            helper.Custom.AppInfo = new AGApplicationInfo { DataPath = DataPath };
            helper.Account.AuthHeader = new AGAuthHeader { UserID = "alice" };
            helper.Account.UserCID = 3;
            // Only this account is linked, so the refused-sign-in test can use any other name.
            helper.Account.CurUserAccountInfo = new List<ZallaBexInfo>
            {
                new ZallaBexInfo { Accid = 11, Accname = Acc, Accpass = "demo-password", Token = "demo-token", MediaId = 1, ChannelId = 1 },
            };
            // The local databases are created under the DataPath set above, so this must come
            // after AppInfo is assigned.
            helper.Custom.DBConfig.CreateAGDataDB();

            int port = TestHost.FreePort();
            // The client address is set before any test call, so every v3 request goes to the
            // server started below.
            com.baidu.api.sem.pro.v3.Properties.Settings.Default["SmsV3Url"] = "http://127.0.0.1:" + port + "/sem/sms/v3/";
            server = new ApiServer(port, AccountStore.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "account.xml")));
            server.Start();
        }

        public void Dispose()
        {
            // The server is stopped before the data folder, databases included, is removed.
            server.Dispose();
            Directory.Delete(DataPath, true);
        }
    }

    public class AccountTreeTests : IClassFixture<SignedIn>
    {
        private readonly SignedIn signedIn;

        public AccountTreeTests(SignedIn signedIn)
        {
            this.signedIn = signedIn;
        }

        // What the account-download control does: ask Baidu for the status files, fetch and unzip them into
        // BatchData\local as <UserID>_<acc>_<grain>_<yyyyMMddHHmmss>.txt, then load plans, units, keywords
        // and creatives into the local database through the account tree.
        internal DateTime downloadAccount()
        {
            // A fixed time gives the same file names, and so the same parsed download time, on
            // every run.
            DateTime downDate = new DateTime(2026, 12, 1, 8, 30, 0);
            string[] urls = null;
            string errMsg = string.Empty;
            IAccountTreeData download = AccDataFactory.GetInstance().CreateAccountTreeData(1);
            download.AccName = SignedIn.Acc;
            download.SE = 1;
            Assert.True(download.DownLoad(ref urls, ref errMsg, SignedIn.Acc, downDate), errMsg);
            // One URL per grain, in the order plan, unit, keyword, creative; the grains array
            // below assumes this order.
            Assert.Equal(4, urls.Length);
            string filepath = Path.Combine(Path.Combine(signedIn.DataPath, "BatchData"), "local");
            string[] grains = { "计划", "单元", "关键词", "创意" };
            for (int i = 0; i < urls.Length; i++)
            {
                // The name joins the signed-in UserID, the account, the grain and the download
                // time to the second, the form GetDownDateTime parses back.
                string name = Path.Combine(filepath, "alice_" + SignedIn.Acc + "_" + grains[i] + "_" + downDate.ToString("yyyyMMddHHmmss") + ".txt");
                // Each URL returns a gzip body, which is decompressed into the .txt file.
                using (WebClient client = new WebClient())
                using (GZipStream gz = new GZipStream(new MemoryStream(client.DownloadData(urls[i])), CompressionMode.Decompress))
                using (FileStream txt = File.Create(name))
                    gz.CopyTo(txt);
            }

            AccTreeData.ProductID = 3;
            // Resetting the cache and deleting the account's rows before loading make a second
            // download replace rows instead of adding to them.
            AccTreeData.ResetAccData();
            AccTreeData.DeleteAccnameAllRowsData(SignedIn.Acc);
            AccTreeData.AccountTreeData[SignedIn.Acc].ClearCache();
            // Plans, units, keywords, then creatives: each grain is loaded after the one above it.
            AccTreeData.AccountTreeData[SignedIn.Acc].PlanDataToDataBase(downDate, SignedIn.Acc, filepath);
            AccTreeData.AccountTreeData[SignedIn.Acc].UnitDataToDataBase(downDate, SignedIn.Acc, filepath);
            AccTreeData.AccountTreeData[SignedIn.Acc].KeywordDataToDataBase(downDate, SignedIn.Acc, filepath);
            AccTreeData.AccountTreeData[SignedIn.Acc].CreativeDataToDataBase(downDate, SignedIn.Acc, filepath);
            AccTreeData.DelDataToDic();
            return downDate;
        }

        [Fact]
        public void BaiduDownload_LoadsTheAccountTreeIntoTheLocalDatabase()
        {
            downloadAccount();
            Assert.True(AccTreeData.AccnameIsExistInDB(SignedIn.Acc));
            DataTable plans = AccTreeData.DBToPlanByAccount(SignedIn.Acc);
            DataTable units = AccTreeData.DBToUnitByAccount(SignedIn.Acc);
            DataTable keywords = AccTreeData.DBToKeywordByAccount(SignedIn.Acc);
            DataTable creatives = AccTreeData.DBToCreativeByAccount(SignedIn.Acc);
            Console.WriteLine("plans={0} units={1} keywords={2} creatives={3}", plans.Rows.Count, units.Rows.Count, keywords.Rows.Count, creatives.Rows.Count);
            Assert.Equal(new[] { "Gift Baskets", "鲜花速递" }, plans.Rows.Cast<DataRow>().Select(r => r["des1"].ToString()).OrderBy(n => n));
            DataRow plan = plans.Select("src1 = 1001")[0];
            // The plan's two negative words are stored joined by "||", with their count kept
            // alongside.
            Assert.Equal("免费||图片", plan["negativeWords"]);
            Assert.Equal("2", plan["negativeWordsCount"].ToString());
            Assert.Equal(3, units.Rows.Count);
            Assert.Equal("2.5", units.Select("src2 = 2001")[0]["maxPrice"].ToString());
            Assert.Equal(4, keywords.Rows.Count);
            DataRow rose = keywords.Select("src3 = 3001")[0];
            Assert.Equal("玫瑰花", rose["des3"]);
            Assert.Equal("EXACT", rose["matchType"]);
            Assert.Equal("2.3", rose["price"].ToString());
            Assert.Equal("http://www.example.com/red-rose", keywords.Select("src3 = 3002")[0]["url"]);
            Assert.Equal("{玫瑰花}当天送达", creatives.Rows.Cast<DataRow>().Single()["des3"]);
        }

        [Fact]
        public void DownloadingAgain_ReplacesTheAccountsRows_AndDeletingLeavesNone()
        {
            downloadAccount();
            // After two downloads the counts equal one download's: 4 keywords and 3 units.
            downloadAccount();
            Assert.Equal(4, AccTreeData.DBToKeywordByAccount(SignedIn.Acc).Rows.Count);
            Assert.Equal(3, AccTreeData.DBToUnitByAccount(SignedIn.Acc).Rows.Count);

            AccTreeData.DeleteAccnameAllRowsData(SignedIn.Acc);
            Assert.Equal(0, AccTreeData.DBToPlanByAccount(SignedIn.Acc).Rows.Count);
            Assert.Equal(0, AccTreeData.DBToKeywordByAccount(SignedIn.Acc).Rows.Count);
            Assert.False(AccTreeData.AccnameIsExistInDB(SignedIn.Acc));
        }

        // A keyword added under a new unit of a downloaded plan: the plan is cached with its real budget and pause.
        private static KeyWordInfo tulip()
        {
            // Plan 1001 exists after a download; unit 2009 and keyword 3009 are new. The info
            // carries no budget or plan pause.
            return new KeyWordInfo { AccName = SignedIn.Acc, PID = "1001", PlanName = "鲜花速递", UID = "2009", UnitName = "郁金香", ID = "3009",
                Name = "郁金香", MatchType = "EXACT", Price = "1.5", URL = "http://www.example.com/tulip", Pause = "false" };
        }

        [Fact]
        public void AddingAKeywordUnderANewUnit_KeepsTheCachedPlansBudgetAndPause()
        {
            downloadAccount();
            AccTreeData.ResetAccData();
            // The cache is rebuilt from the database, so plan 1001 holds its downloaded values
            // before the keyword is added.
            AccTreeData.InitDataFromDB(SignedIn.Acc, 3);
            AccTreeData.AddKeywordToDB(new List<OperateInfo> { tulip() });

            PlanInfo plan = AccTreeData.AccountTreeData[SignedIn.Acc].PlanMap["1001"];
            Console.WriteLine("cached plan 1001 after adding a keyword: budget={0} pause={1}", plan.Budget, plan.Pause);
            // Budget 120 and pause false are the downloaded plan's values; adding the keyword must
            // leave them as they were.
            Assert.Equal("120", plan.Budget);
            Assert.Equal("false", plan.Pause);
            // Units are keyed by plan id and unit id joined with an underscore.
            Assert.True(AccTreeData.AccountTreeData[SignedIn.Acc].UnitMap.ContainsKey("1001_2009"));
        }

        [Fact]
        public void AddingTheSameKeywordTwiceUnderANewUnit_StoresTheUnitAndTheKeywordOnce()
        {
            downloadAccount();
            AccTreeData.ResetAccData();
            AccTreeData.InitDataFromDB(SignedIn.Acc, 3);
            AccTreeData.AddKeywordToDB(new List<OperateInfo> { tulip(), tulip() });

            Assert.Single(AccTreeData.DBToUnitByAccount(SignedIn.Acc).Select("src2 = 2009"));
            Assert.Single(AccTreeData.DBToKeywordByAccount(SignedIn.Acc).Select("src3 = 3009"));
            // 5 rows: the 4 downloaded keywords plus the tulip keyword stored once.
            Assert.Equal(5, AccTreeData.DBToKeywordByAccount(SignedIn.Acc).Rows.Count);
        }

        [Fact]
        public void BaiduDownload_RefusedSignIn_GivesNoFilesAndTheReason()
        {
            string[] urls = null;
            string errMsg = "old";
            IAccountTreeData download = AccDataFactory.GetInstance().CreateAccountTreeData(1);
            // The name is not in the signed-in user's linked accounts, so the download is refused
            // before any files are made.
            Assert.False(download.DownLoad(ref urls, ref errMsg, "unknown-account", DateTime.Now));
            Assert.Null(urls);
            // errMsg starts non-empty; only the presence of the refusal reason is checked.
            Assert.Contains("不在您AG系统链接的账户列表里", errMsg);
        }

        [Fact]
        public void DownDateTime_IsReadFromTheFileName()
        {
            // A yyyyMMddHHmmss stamp keeps the seconds, a yyyyMMdd stamp gives midnight, and a
            // stamp with month 13 gives DateTime.MinValue rather than throwing.
            Assert.Equal(new DateTime(2026, 12, 1, 8, 30, 5), AccTreeData.GetDownDateTime("alice_demo-account_计划_20261201083005.txt"));
            Assert.Equal(new DateTime(2026, 12, 1), AccTreeData.GetDownDateTime("alice_demo-account_计划_20261201.txt"));
            Assert.Equal(DateTime.MinValue, AccTreeData.GetDownDateTime("alice_demo-account_计划_20261301083005.txt"));
        }
    }
}
