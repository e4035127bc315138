/*
 * Drives the account-tree download for media 2 against a local ClientLogin server. The constructor
 * points the UserInfoHelper singleton at a new data folder with a BatchData\local subfolder and
 * registers one account. It then clears the API cache, starts the login server and writes its URL
 * into the GoogleClientLoginUrl setting. The success test adds objects through the cached
 * CLService, downloads them to files, loads all four levels into the local database and reads one
 * row of each back. The failure test checks the result and error text for a name missing from the
 * account list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using GoogleLogin;
using NorraTor.Common;
using NorraTor.DataController.AccData;
using NorraTor.Entity;
using NorraTor.Interface;
using NorraTor.RENTETIX;
using SEAPICommons.common;
using Xunit;

namespace NorraTor.DataController.Tests
{
    /// <summary>
    /// A signed-in user whose one account "google-account" is a Google AdWords account (SE 2) of the AdWords
    /// stand-in, under a client customer id of this run; the Google ClientLogin stand-in, with its own user
    /// file, on a free port of 127.0.0.1 that 001's GoogleClientLoginUrl setting is pointed at; the local
    /// databases in a new data folder.
    /// </summary>
    public class GoogleDownloadTests : IDisposable
    {
        /// <summary>
        /// The same name ties together the helper's account list, the RENTETIXCache lookup and the
        /// database rows read back.
        /// </summary>
        private const string Acc = "google-account";
        private readonly string dataPath;
        private readonly LoginServer login;

        public GoogleDownloadTests()
        {
            dataPath = Path.Combine(Path.GetTempPath(), "agdc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Path.Combine(dataPath, "BatchData"), "local"));
            UserInfoHelper helper = UserInfoHelper.GetInstance();
            helper.Custom.AppInfo = new AGApplicationInfo { DataPath = dataPath };
            helper.Account.AuthHeader = new AGAuthHeader { UserID = "alice" };
            helper.Account.UserCID = 3;
            // The client id takes the tick count modulo 10,000,000, so a tick count ending in
            // 1234567 gives 555-1234567 and each run works under its own id.
            helper.Account.CurUserAccountInfo = new List<ZallaBexInfo>
            {
                new ZallaBexInfo { Accid = 41, Accname = Acc, DeveloperToken = "dev-token", ClientID = "555-" + DateTime.Now.Ticks % 10000000, MediaId = 2, ChannelId = 1 },
            };
            helper.Custom.DBConfig.CreateAGDataDB();
            // Clears cached API objects so none built under earlier settings are reused by
            // GetAPIPro.
            RENTETIXCache.ClearAPIsCache();

            // The port is picked at run time so concurrent runs do not collide.
            int port = TestHost.FreePort();
            // a user file of its own: the other stand-ins' data/users.txt land in the same output folder
            string users = Path.GetTempFileName();
            // One tab-separated line gives the login server its user and password pair.
            File.WriteAllText(users, "api.user@example.com\tPASSWORD_PLACEHOLDER\n");
            login = new LoginServer(port, users);
            login.Start();
            // The setting is changed only after the server is listening, and Dispose does not
            // restore it.
            NorraTor.RENTETIX.Properties.Settings.Default["GoogleClientLoginUrl"] = "http://127.0.0.1:" + port + "/accounts/ClientLogin";
        }

        public void Dispose()
        {
            login.Dispose();
            RENTETIXCache.ClearAPIsCache();
            Directory.Delete(dataPath, true);
        }

        [Fact]
        public void GoogleDownload_LoadsPlansUnitsKeywordsAndCreativesIntoTheLocalDatabase()
        {
            // GetAPIPro returns the cached API object for the account; its clService creates the
            // plan, unit, keyword and creative that the download must bring back.
            CLService google = RENTETIXCache.GetAPIPro(Acc).clService;
            google.AddPlan(new[] { new SEPlan { PlanName = "Flowers", Budget = 30 } });
            google.AddUnit(new[] { new SEUnit { PlanName = "Flowers", UnitName = "Roses", MaxPrice = 1.5 } });
            google.AddKeyword(new[] { new SEKeyword { PlanName = "Flowers", UnitName = "Roses", Keyword = "red roses", MatchType = "EXACT", Price = 1.2,
                PcDestinationUrl = "http://www.example.com/roses" } });
            google.AddCreative(new[] { new SECreative { PlanName = "Flowers", AdgroupName = "Roses", Title = "Red Roses Today", Description1 = "Fresh roses delivered today",
                Description2 = "Order by noon", DestinationUrl = "http://www.example.com/roses", DisplayUrl = "www.example.com" } });

            DateTime downDate = new DateTime(2026, 12, 1, 9, 0, 0);
            string[] urls = null;
            string errMsg = string.Empty;
            string filepath = Path.Combine(Path.Combine(dataPath, "BatchData"), "local");
            IAccountTreeData download = AccDataFactory.GetInstance().CreateAccountTreeData(2);
            download.AccName = Acc;
            download.SE = 2;
            // errMsg is passed as the assertion message so a failed download shows its reason.
            Assert.True(download.DownLoad(ref urls, ref errMsg, Acc, downDate), errMsg);
            // The file overload returns a status string: "1" here on success, "-1" on failure as
            // the second test shows.
            Assert.Equal("1", download.DownLoad(Acc, filepath, downDate, ref errMsg));

            // Resetting and deleting the account's rows first lets the Single() calls below see
            // only rows imported in this test.
            AccTreeData.ProductID = 3;
            AccTreeData.ResetAccData();
            AccTreeData.DeleteAccnameAllRowsData(Acc);
            AccTreeData.AccountTreeData[Acc].ClearCache();
            AccTreeData.AccountTreeData[Acc].PlanDataToDataBase(downDate, Acc, filepath);
            AccTreeData.AccountTreeData[Acc].UnitDataToDataBase(downDate, Acc, filepath);
            AccTreeData.AccountTreeData[Acc].KeywordDataToDataBase(downDate, Acc, filepath);
            AccTreeData.AccountTreeData[Acc].CreativeDataToDataBase(downDate, Acc, filepath);
            AccTreeData.DelDataToDic();

            // Single() fails the test if an import gave zero or more than one row of a kind.
            DataRow plan = AccTreeData.DBToPlanByAccount(Acc).Rows.Cast<DataRow>().Single();
            DataRow unit = AccTreeData.DBToUnitByAccount(Acc).Rows.Cast<DataRow>().Single();
            DataRow keyword = AccTreeData.DBToKeywordByAccount(Acc).Rows.Cast<DataRow>().Single();
            DataRow creative = AccTreeData.DBToCreativeByAccount(Acc).Rows.Cast<DataRow>().Single();
            Console.WriteLine("plan {0} budget={1}; unit {2} maxPrice={3}; keyword {4} {5} price={6} url={7}; creative {8} / {9}",
                plan["des1"], plan["budget"], unit["des2"], unit["maxPrice"], keyword["des3"], keyword["matchType"], keyword["price"], keyword["url"],
                creative["des3"], creative["des4"]);
            Assert.True(AccTreeData.AccnameIsExistInDB(Acc));
            Assert.Equal("Flowers", plan["des1"]);
            // Values are compared as text, so the budget of 30 must come back printing as "30" and
            // the max price as "1.5".
            Assert.Equal("30", plan["budget"].ToString());
            Assert.Equal("Roses", unit["des2"]);
            Assert.Equal("1.5", unit["maxPrice"].ToString());
            Assert.Equal("red roses", keyword["des3"]);
            Assert.Equal("EXACT", keyword["matchType"]);
            Assert.Equal("1.2", keyword["price"].ToString());
            Assert.Equal("Red Roses Today", creative["des3"]);
            Assert.Equal("Fresh roses delivered today", creative["des4"]);
        }

        // The file download for an account that gives no API object: "-1" and the reason, as the other overload.
        [Fact]
        public void GoogleDownload_OfAnAccountNotLinked_FailsWithTheReason()
        {
            string errMsg = string.Empty;
            string filepath = Path.Combine(Path.Combine(dataPath, "BatchData"), "local");
            IAccountTreeData download = AccDataFactory.GetInstance().CreateAccountTreeData(2);
            // "unknown-google" is not in the helper's account list, so the file overload returns
            // "-1" and fills errMsg.
            Assert.Equal("-1", download.DownLoad("unknown-google", filepath, DateTime.Now, ref errMsg));
            Assert.Contains("不在您AG系统链接的账户列表里", errMsg);
        }
    }
}
