/*
 * Checks Sogou account support against a local API server. The SignedInSogou fixture creates a
 * user with one Sogou account in a new temp data folder and creates the local database. It then
 * points six Sogou service settings at one free port and starts an ApiServer there, and Dispose
 * stops it and deletes the folder. SogouAccDataTests downloads the account file and loads plans,
 * units, keywords and creatives into the database through the account tree. SogouRentetixTests
 * uses RENTETIX with Sogou credentials to set and read back keyword bids, pause state and status.
 * Media ID, customer ID, factory argument and ProductID are all 3.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NorraTor.Common;
using NorraTor.DataController.AccData;
using NorraTor.Entity;
using NorraTor.Interface;
using NorraTor.RENTETIX;
using SogouApi;
using Xunit;

namespace NorraTor.DataController.Tests
{
    /// <summary>
    /// A signed-in user whose Sogou account "demo-sogou" is the Sogou SEM API stand-in's, the stand-in started on a free port of 127.0.0.1
    /// that the Sogou clients' address settings are pointed at; the local databases in a new data folder.
    /// </summary>
    public sealed class SignedInSogou : IDisposable
    {
        public const string Acc = "demo-sogou";
        public readonly string DataPath;
        private readonly ApiServer server;

        public SignedInSogou()
        {
            // A GUID-named folder keeps this fixture's files and database apart from other runs.
            // The local subfolder under BatchData is where the download writes.
            DataPath = Path.Combine(Path.GetTempPath(), "agdc-sogou-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Path.Combine(DataPath, "BatchData"), "local"));
            UserInfoHelper helper = UserInfoHelper.GetInstance();
            // The DataPath set here is where the local database and batch files are placed for the
            // rest of the fixture.
            helper.Custom.AppInfo = new AGApplicationInfo { DataPath = DataPath };
            helper.Account.AuthHeader = new AGAuthHeader { UserID = "alice" };
            helper.Account.UserCID = 3;
            helper.Account.CurUserAccountInfo = new List<ZallaBexInfo>
            {
                new ZallaBexInfo { Accid = 21, Accname = Acc, Accpass = "demo-password", Token = "demo-sogou-token", MediaId = 3, ChannelId = 1 },
            };
            helper.Custom.DBConfig.CreateAGDataDB();
            // Cleared before the service addresses are changed, and again in Dispose.
            RENTETIXCache.ClearAPIsCache();

            int port = TestHost.FreePort();
            foreach (string service in new[] { "AccountService", "AccountDownloadService", "CpcPlanService", "CpcGrpService", "CpcService", "CpcIdeaService" })
                TestHost.SetAppSetting("Sogou" + service, "http://127.0.0.1:" + port + "/Sogou" + service);
            server = new ApiServer(port, AccountStore.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "sogou-account.xml")));
            server.Start();
        }

        public void Dispose()
        {
            server.Dispose();
            RENTETIXCache.ClearAPIsCache();
            // The delete is recursive, so the database and downloaded files go with the folder.
            Directory.Delete(DataPath, true);
        }
    }

    public class SogouAccDataTests : IClassFixture<SignedInSogou>
    {
        private readonly SignedInSogou signedIn;

        public SogouAccDataTests(SignedInSogou signedIn)
        {
            this.signedIn = signedIn;
        }

        // What a Sogou account download does: the account file through RENTETIX and CLService, unzipped into
        // BatchData\local as <UserID>_<acc>_<grain>_<yyyyMMddHHmmss>.txt, then plans, groups, keywords and
        // creatives loaded into the local database through the account tree.
        [Fact]
        public void SogouDownload_LoadsTheAccountTreeIntoTheLocalDatabase()
        {
            // A fixed download time makes the expected file name predictable, since its timestamp
            // is part of the name.
            DateTime downDate = new DateTime(2026, 12, 2, 9, 15, 0);
            string filepath = Path.Combine(Path.Combine(signedIn.DataPath, "BatchData"), "local");
            string errMsg = string.Empty;
            // Argument 3 selects the tree data implementation for this media. A return of "1" is
            // what the test treats as success.
            IAccountTreeData download = AccDataFactory.GetInstance().CreateAccountTreeData(3);
            string ret = download.DownLoad(SignedInSogou.Acc, filepath, downDate, ref errMsg);
            Console.WriteLine("sogou download: ret={0} files={1}", ret, string.Join(",", Directory.GetFiles(filepath).Select(Path.GetFileName)));
            Assert.Equal("1", ret);
            // Only the keyword file is checked here. The other grains are exercised by the loads
            // below.
            Assert.True(File.Exists(Path.Combine(filepath, "alice_" + SignedInSogou.Acc + "_关键词_" + downDate.ToString("yyyyMMddHHmmss") + ".txt")));

            // The account's old rows are deleted and the cache cleared first, so the counts below
            // reflect only this load. Plans are loaded before units, keywords and creatives, and
            // DelDataToDic runs after all four.
            AccTreeData.ProductID = 3;
            AccTreeData.ResetAccData();
            AccTreeData.DeleteAccnameAllRowsData(SignedInSogou.Acc);
            IAccountTreeData tree = AccTreeData.AccountTreeData[SignedInSogou.Acc];
            tree.ClearCache();
            tree.PlanDataToDataBase(downDate, SignedInSogou.Acc, filepath);
            tree.UnitDataToDataBase(downDate, SignedInSogou.Acc, filepath);
            tree.KeywordDataToDataBase(downDate, SignedInSogou.Acc, filepath);
            tree.CreativeDataToDataBase(downDate, SignedInSogou.Acc, filepath);
            AccTreeData.DelDataToDic();

            DataTable plans = AccTreeData.DBToPlanByAccount(SignedInSogou.Acc);
            DataTable units = AccTreeData.DBToUnitByAccount(SignedInSogou.Acc);
            DataTable keywords = AccTreeData.DBToKeywordByAccount(SignedInSogou.Acc);
            DataTable creatives = AccTreeData.DBToCreativeByAccount(SignedInSogou.Acc);
            // Select returns an array, and [0] throws if keyword 7001 was not loaded.
            DataRow rose = keywords.Select("src3 = 7001")[0];
            Console.WriteLine("sogou tree: plans={0} units={1} keywords={2} creatives={3}; 玫瑰花 price={4} match={5} status={6}",
                plans.Rows.Count, units.Rows.Count, keywords.Rows.Count, creatives.Rows.Count, rose["price"], rose["matchType"], rose["status"]);
            Assert.True(AccTreeData.AccnameIsExistInDB(SignedInSogou.Acc));
            Assert.Equal(2, plans.Rows.Count);
            Assert.Equal(3, units.Rows.Count);
            Assert.Equal(4, keywords.Rows.Count);
            Assert.Equal(2, creatives.Rows.Count);
            // The price is compared as text.
            Assert.Equal("2.2", rose["price"].ToString());
            Assert.Equal("玫瑰花", rose["des3"]);
            Assert.Equal("EXACT", rose["matchType"]);
            // Column values are compared through ToString, so the result does not depend on the
            // column's type.
            Assert.Equal("2", plans.Select("src1 = 5001")[0]["negativeWordsCount"].ToString());
            Assert.Equal("1.6", units.Select("src2 = 6002")[0]["maxPrice"].ToString());
        }
    }

    // RENTETIX for a Sogou account (SE 3): its calls go to CLService's Sogou services.
    public class SogouRentetixTests : IClassFixture<SignedInSogou>
    {
        /// <summary>
        /// Builds a new RENTETIX signed in with the fixture's account and the given password. The
        /// class fixture still starts the server even though no constructor takes it.
        /// </summary>
        private static RENTETIX.RENTETIX Sogou(string password)
        {
            RENTETIX.RENTETIX api = new RENTETIX.RENTETIX();
            api.SetAuthHead(new ZallaBexInfo { Accname = "demo-sogou", Accpass = password, Token = "demo-sogou-token", MediaId = 3, ChannelId = 1 });
            return api;
        }

        [Fact]
        public void KeywordBidAndPause_AreReadBack()
        {
            // as RENTETIXCache.GetAPIPro does: the account info is read first, which makes the CLService
            RENTETIX.RENTETIX api = Sogou("demo-password");
            string status = string.Empty;
            Assert.NotNull(api.GetAccountInfo(ref status));
            double price;
            // Sets the bid and pauses the keyword, then reads both back in one call. The returned
            // status is the paused text rather than the valid one.
            Assert.True(api.SetKeywordBid("鲜花礼品", "玫瑰", "红玫瑰", 2.8));
            Assert.True(api.SetKeywordPause("鲜花礼品", "玫瑰", "红玫瑰", true));
            Assert.True(api.GetKeywordBid("鲜花礼品", "玫瑰", "红玫瑰", out price, out status));
            Console.WriteLine("sogou rentetix: 红玫瑰 price={0} status={1}", price, status);
            Assert.Equal(2.8, price, 3);
            Assert.Equal("暂停推广", status);
            Assert.True(api.GetKeywordStatus("鲜花礼品", "玫瑰", "玫瑰花", out status));
            Assert.Equal("有效", status);
            // A keyword that is not in the account makes the read return false.
            Assert.False(api.GetKeywordBid("鲜花礼品", "玫瑰", "白玫瑰", out price));
        }

        [Fact]
        public void GetAccountInfo_WrongPassword_GivesTheMessage()
        {
            string msg = string.Empty;
            // A wrong password still returns an object, and the refusal comes back only through
            // the ref message.
            Assert.NotNull(Sogou("wrong").GetAccountInfo(ref msg));
            Console.WriteLine("sogou rentetix refused: " + msg);
            Assert.Equal("账户demo-sogou密码错误", msg);
        }
    }
}
