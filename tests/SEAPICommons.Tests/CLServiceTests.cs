/*
 * Runs CLService end to end against a local HTTP API server loaded from data/account.xml, with the
 * v3 and v2 client address settings pointed at that server's port. xUnit builds and disposes the
 * test class once per test, so each test starts from the loaded data, and changes such as new
 * prices or deleted keywords don't carry over. The tests cover account info, keyword lookup,
 * update, delete and re-add, region updates, partial failures, report files and keyword
 * suggestions, including the wrong-password path. CodeMappingTests checks the status and
 * match-type mappings for each Se value without any network call.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BaiduApi;
using SEAPICommons.API.baiduV3;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using Xunit;

namespace SEAPICommons.Tests
{
    // CLService for a Baidu account (Se 1) against the Baidu SEM API stand-in, on a free port of 127.0.0.1 that the v3 clients' address setting is pointed at.
    public class CLServiceTests : IDisposable
    {
        private readonly ApiServer server;

        public CLServiceTests()
        {
            int port = TestHost.FreePort();
            // The settings are written before the server starts and before any CLService is built,
            // so every client created in a test uses these addresses. Both versions share the port
            // and differ only in path.
            com.baidu.api.sem.pro.v3.Properties.Settings.Default["SmsV3Url"] = "http://127.0.0.1:" + port + "/sem/sms/v3/";
            com.baidu.api.sem.pro.v2.Properties.Settings.Default["SmsV2Url"] = "http://127.0.0.1:" + port + "/sem/sms/v2/";
            // The ids, prices and names asserted below rely on the account data this loads from
            // the test output folder.
            server = new ApiServer(port, AccountStore.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "account.xml")));
            server.Start();
        }

        public void Dispose()
        {
            // Runs after every test, so each test gets its own server.
            server.Dispose();
        }

        /// <summary>
        /// Builds a client for Se 1. Passing any other password drives the error path.
        /// </summary>
        private static CLService Baidu(string password = "demo-password")
        {
            return new CLService(new SEAuthHeader { User = "demo-account", Password = password, Token = "demo-token", Se = 1 });
        }

        [Fact]
        public void GetAccountInfo_GivesBalanceAndQuota()
        {
            SEAccountInfo info = Baidu().GetAccountInfo();
            Console.WriteLine("account: userid={0} balance={1} rquota={2} regions={3}", info.Userid, info.Balance, info.Rquota, string.Join(",", info.Regions));
            // Success shows as an empty Error string, not null.
            Assert.Equal(string.Empty, info.Error);
            Assert.Equal(6103001, info.Userid);
            Assert.Equal(5230.5, info.Balance);
            Assert.True(info.Rquota >= 10000);
        }

        [Fact]
        public void GetAccountInfo_WrongPassword_GivesTheMappedErrorText()
        {
            SEAccountInfo info = Baidu("wrong").GetAccountInfo();
            Console.WriteLine("wrong password: " + info.Error);
            // The expected text is whatever BaiduV3APIInfoService maps code "8202" to, so this
            // follows that table rather than a literal. A Userid of -1 marks that no account was
            // read.
            Assert.Equal(new SEAPICommons.API.baiduV3.BaiduV3APIInfoService().GetErrorMessge("8202"), info.Error);
            Assert.Equal(-1, info.Userid);
        }

        [Fact]
        public void GetKeywordByName_GivesBidStatusAndMatchType()
        {
            CLService service = Baidu();
            // The unit name is padded with spaces, so the lookup has to tolerate them to find
            // keyword 3001.
            SEKeyword rose = service.GetKeywordByName("鲜花速递", " 玫瑰 ", "玫瑰花");
            SEKeyword lily = service.GetKeywordByName("鲜花速递", "百合", "百合花", "BROAD");
            Console.WriteLine("rose: id={0} price={1} status={2} match={3}; lily: price={4} status={5}", rose.KeywordId, rose.Price, rose.Status, rose.MatchType, lily.Price, lily.Status);
            Assert.Equal(3001, rose.KeywordId);
            Assert.Equal(2.3, rose.Price, 3);
            Assert.Equal(Constants.STATUS.ENABLED, rose.Status);
            Assert.Equal("EXACT", rose.MatchType);
            Assert.Equal(Constants.STATUS.PAUSED, lily.Status);
            // The fourth argument filters by match type. The lily keyword exists only as BROAD, so
            // asking for EXACT gives null, as does a unit that doesn't exist.
            Assert.Null(service.GetKeywordByName("鲜花速递", "百合", "百合花", "EXACT"));
            Assert.Null(service.GetKeywordByName("鲜花速递", "没有的单元", "玫瑰花"));
            Assert.Equal(2.5, service.GetUnitByUnitName("鲜花速递", "玫瑰").MaxPrice);
        }

        [Fact]
        public void UpdateKeyword_ByNames_ChangesPriceAndPause()
        {
            CLService service = Baidu();
            // The first entry changes only the price. The second changes only the pause state and
            // sets no Price, so the lily must keep its 1.5 afterwards.
            SEKeyword[] words =
            {
                new SEKeyword { PlanName = "鲜花速递", UnitName = "玫瑰", Keyword = "红玫瑰", Price = 3.2 },
                new SEKeyword { PlanName = "鲜花速递", UnitName = "百合", Keyword = "百合花", Pause = false, PauseStatus = 1 },
            };
            OperResult result = service.UpdateKeyword(words);
            SEKeyword[] updated = (SEKeyword[])result.Obj;
            Console.WriteLine("update: code={0} ids={1}", result.Code, string.Join(",", updated.Select(k => k.KeywordId)));
            Assert.Equal(AGSTATUS.SUCCESS, result.Code);
            // Result.Obj holds the updated keywords in request order, with ids 3002 and 3003
            // resolved from plan, unit and keyword names.
            Assert.Equal(new long[] { 3002, 3003 }, updated.Select(k => k.KeywordId));
            Assert.Equal(3.2, service.GetKeywordByName("鲜花速递", "玫瑰", "红玫瑰").Price, 3);
            SEKeyword lily = service.GetKeywordByName("鲜花速递", "百合", "百合花");
            Assert.False(lily.Pause);
            Assert.Equal(1.5, lily.Price, 3);
        }

        [Fact]
        public void DeleteKeyword_ThenAddAgain_GivesTheNewKeywordsId()
        {
            CLService service = Baidu();
            SEKeyword white = new SEKeyword { PlanName = "鲜花速递", UnitName = "玫瑰", Keyword = "白玫瑰", Price = 1.1, MatchType = "EXACT" };
            long firstId = ((SEKeyword[])service.AddKeyword(new[] { white }).Obj)[0].KeywordId;
            OperResult deleted = service.DeleteKeyword(new[] { new SEKeyword { PlanName = "鲜花速递", UnitName = "玫瑰", Keyword = "白玫瑰" } });
            // The same entity is added again, so its id is cleared first so that the second add
            // doesn't reuse the first id.
            white.KeywordId = 0;
            long secondId = ((SEKeyword[])service.AddKeyword(new[] { white }).Obj)[0].KeywordId;
            // The name lookup under 2001 must return the re-added keyword's new id, not the
            // deleted one.
            long found = service.GetKeywordIdByName(2001, "白玫瑰", null);
            Console.WriteLine("keyword re-add: first={0} deleted={1}/{2} second={3} lookup={4}", firstId, deleted.Code, deleted.Ivalue, secondId, found);
            Assert.Equal(AGSTATUS.SUCCESS, deleted.Code);
            Assert.NotEqual(firstId, secondId);
            Assert.Equal(secondId, found);
        }

        [Fact]
        public void UpdateAccountInfo_ByRegions_ChangesTheRegions()
        {
            SEAuthHeader header = new SEAuthHeader { User = "demo-account", Password = "demo-password", Token = "demo-token", Se = 1 };
            // The update goes through BaiduV3AccountService directly. Reading back through
            // CLService then shows that the region list was replaced.
            OperResult result = new BaiduV3AccountService(header).UpdateAccountInfo(new SEAccountInfo { Budget = 300, Regions = new[] { "Beijing" } });
            SEAccountInfo info = Baidu().GetAccountInfo();
            Console.WriteLine("regions: code={0} now={1}", result.Code, string.Join(",", info.Regions ?? new string[0]));
            Assert.Equal(new[] { "Beijing" }, info.Regions);
        }

        [Fact]
        public void UpdateKeyword_UnknownKeyword_FailsOnTheCallersEntity()
        {
            SEKeyword known = new SEKeyword { PlanName = "鲜花速递", UnitName = "玫瑰", Keyword = "玫瑰花", Price = 2.8 };
            // Only this keyword is absent from the unit, so it alone fails. KeywordLine 7 lets the
            // caller trace the failure back to its input row.
            SEKeyword unknown = new SEKeyword { PlanName = "鲜花速递", UnitName = "玫瑰", Keyword = "白玫瑰", Price = 2.8, KeywordLine = 7 };
            OperResult result = Baidu().UpdateKeyword(new[] { known, unknown });
            OperFailure failure = result.FailureCollection.Single();
            Console.WriteLine("partial: code={0} failure={1} at line {2}", result.Code, failure.FailureMessage, ((SEKeyword)failure.FailureObj).KeywordLine);
            Assert.Equal(AGSTATUS.PARTIAL_FAIL, result.Code);
            // The failure holds the caller's own instance, which is why KeywordLine can be read
            // back from it.
            Assert.Same(unknown, failure.FailureObj);
            Assert.False(string.IsNullOrEmpty(failure.FailureMessage));
        }

        [Fact]
        public void GetAllStatusReportFile_LandsFourFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), "seapi-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // There is one output path per report, in the order the method fills them. The
                // asserts below index the files by that order.
                string[] files = new[] { "计划", "单元", "关键词", "创意" }.Select(g => Path.Combine(folder, g + ".txt")).ToArray();
                OperResult result = Baidu().GetAllStatusReportFile(files, DateTime.Now, DateTime.Now);
                // The report files are read as GB2312 so that the Chinese names in them compare
                // equal to the literals.
                Encoding gb2312 = Encoding.GetEncoding("GB2312");
                string[][] lines = files.Select(f => File.ReadAllLines(f, gb2312)).ToArray();
                Console.WriteLine("files: code={0} rows={1}", result.Code, string.Join(",", lines.Select(l => l.Length)));
                Assert.Equal(AGSTATUS.SUCCESS, result.Code);
                // The first file starts with a tab-separated header. In the other checks, the name
                // sits in column 1, 2 or 3 depending on the file.
                Assert.Contains("negativeWords", lines[0][0].Split('\t'));
                Assert.Contains(lines[0], l => l.Split('\t')[1] == "鲜花速递");
                Assert.Contains(lines[1], l => l.Split('\t')[2] == "玫瑰");
                Assert.Contains(lines[2], l => l.Split('\t')[3] == "红玫瑰");
                Assert.Contains(lines[3], l => l.Split('\t')[3] == "{玫瑰花}当天送达");
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void GetKRByseedWord_GivesTheAccountsWordsWithTheSeed()
        {
            // The result lists only the account's keywords that contain the seed, in this order,
            // with each keyword's unit as Group.
            SEKRResult[] words = Baidu().GetKRByseedWord("玫瑰", new SESeedFilter { MatchType = 1, MaxNum = 500 });
            Console.WriteLine("kr: " + string.Join(",", words.Select(w => w.Word + "/" + w.Group + "/" + w.ExactPV)));
            Assert.Equal(new[] { "玫瑰花/玫瑰", "红玫瑰/玫瑰" }, words.Select(w => w.Word + "/" + w.Group));
        }

        [Fact]
        public void GetAllStatusReportFile_WrongPassword_GivesNoUrls()
        {
            // The array starts non-null, so the null check below proves the method clears it on
            // failure.
            string[] urls = { "old" };
            OperResult result = Baidu("wrong").GetAllStatusReportFile(ref urls, DateTime.Now, DateTime.Now);
            Assert.Equal(AGSTATUS.FAIL, result.Code);
            Assert.Null(urls);
            Assert.NotEmpty(result.FailureCollection);
        }
    }

    // The code mappings 004 reads through CLService; building a CLService makes no call.
    public class CodeMappingTests
    {
        /// <summary>
        /// Each row gives Se, platform status, expected AG status, platform match type and expected
        /// AG match type. For example, Se 1 maps status 41 to 0 and match type 1 to EXACT, while an
        /// unmapped status 99 gives -1.
        /// </summary>
        [Theory]
        [InlineData(1, 41, 0, 1, "EXACT")]
        [InlineData(1, 42, 4, 3, "BROAD")]
        [InlineData(1, 44, 2, 2, "PHRASE")]
        [InlineData(1, 47, 0, 9, "EXACT")]
        [InlineData(1, 99, -1, 0, "EXACT")]
        [InlineData(3, 35, 0, 1, "BROAD")]
        [InlineData(3, 33, 1, 2, "PHRASE")]
        [InlineData(10, 32, 4, 0, "EXACT")]
        [InlineData(10, 31, 3, 2, "BROAD")]
        [InlineData(2, 35, 0, 0, "EXACT")]
        [InlineData(2, 34, 2, 1, "PHRASE")]
        public void StatusAndMatchType_FollowThePlatformRules(int se, int seStatus, int agStatus, int seMatchType, string agMatchType)
        {
            // Only Se is set, because the mappings need no credentials.
            CLService service = new CLService(new SEAuthHeader { Se = se });
            Assert.Equal(agStatus, service.GetAGStatus(seStatus));
            Assert.Equal(agMatchType, service.GetAGMatchType(seMatchType));
        }

        [Fact]
        public void UnknownPlatform_IsRefusedOnUse()
        {
            // The constructor accepts Se 4. NotSupportedException comes only on use, both for a
            // mapping and for a remote call.
            CLService service = new CLService(new SEAuthHeader { Se = 4 });
            Assert.Throws<NotSupportedException>(() => service.GetAGStatus(41));
            Assert.Throws<NotSupportedException>(() => service.GetAccountInfo());
        }
    }
}
