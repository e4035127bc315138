/*
 * Runs CLService with Se 3, and SogouKeywordService on its own, against a local SogouApi server
 * held by the SogouStandIn fixture. Through IClassFixture, xUnit creates that fixture once for the
 * whole SogouTests class and disposes it after the last test. Every test therefore shares one
 * server and one store loaded from data/sogou-account.xml. Tests that add plans or keywords delete
 * them again at their end. Sogou() builds a fresh client per call, and tests read back through a
 * second one to check what the server stored.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using SEAPICommons.common;
using SEAPICommons.API.sogou;
using SEAPICommons.common.Entity;
using SogouApi;
using Xunit;

namespace SEAPICommons.Tests
{
    /// <summary>
    /// The Sogou SEM API stand-in on a free port of 127.0.0.1; the Sogou clients' address settings
    /// (appSettings Sogou*Service) are pointed at it.
    /// </summary>
    public sealed class SogouStandIn : IDisposable
    {
        /// <summary>
        /// Created and started in the constructor, released in Dispose once the class's tests are
        /// done.
        /// </summary>
        private readonly ApiServer server;

        public SogouStandIn()
        {
            // The port is picked first so the settings and the server agree on it.
            int port = TestHost.FreePort();
            PointSettingsAt(port);
            // The store is loaded from data/sogou-account.xml under the test output directory.
            server = new ApiServer(port, AccountStore.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "sogou-account.xml")));
            server.Start();
        }

        /// <summary>The Sogou clients' address settings, pointed at the stand-in's port.</summary>
        public static void PointSettingsAt(int port)
        {
            foreach (string service in new[] { "AccountService", "AccountDownloadService", "CpcPlanService", "CpcGrpService", "CpcService", "CpcIdeaService" })
                TestHost.SetAppSetting("Sogou" + service, "http://127.0.0.1:" + port + "/Sogou" + service);
        }

        public void Dispose()
        {
            server.Dispose();
        }
    }

    // CLService for a Sogou account (Se 3) against the Sogou SEM API stand-in.
    public class SogouTests : IClassFixture<SogouStandIn>
    {
        private static CLService Sogou(string password = "demo-password")
        {
            // Se = 3 makes CLService route to the Sogou client; the password is the only part that
            // tests vary.
            return new CLService(new SEAuthHeader { User = "demo-sogou", Password = password, Token = "demo-sogou-token", Se = 3 });
        }

        [Fact]
        public void GetAccountInfo_GivesBalanceAndQuota()
        {
            SEAccountInfo info = Sogou().GetAccountInfo();
            Console.WriteLine("sogou account: userid={0} balance={1} budget={2} rquota={3} domains={4}", info.Userid, info.Balance, info.Budget, info.Rquota, string.Join(",", info.OpenDomains));
            // On success Error must be exactly string.Empty, not null.
            Assert.Equal(string.Empty, info.Error);
            Assert.Equal(7201001, info.Userid);
            Assert.Equal(3180.5, info.Balance);
            // Only a lower bound is checked for the remaining quota.
            Assert.True(info.Rquota >= 10000);
            Assert.Equal(new[] { "example.com" }, info.OpenDomains);
        }

        [Fact]
        public void GetKeywordByName_GivesBidStatusAndMatchType()
        {
            CLService service = Sogou();
            // The unit name is padded and no match type is given. The result also carries the plan
            // id 5001 found on the way.
            SEKeyword rose = service.GetKeywordByName("鲜花礼品", " 玫瑰 ", "玫瑰花");
            // Asked with "PHRASE", while the same keyword asked with "EXACT" gives null, so a
            // given match type narrows the lookup.
            SEKeyword lily = service.GetKeywordByName("鲜花礼品", "百合", "百合花", "PHRASE");
            Console.WriteLine("sogou rose: id={0} price={1} status={2} match={3} url={4}; lily: price={5} status={6} pause={7}",
                rose.KeywordId, rose.Price, rose.Status, rose.MatchType, rose.PcDestinationUrl, lily.Price, lily.Status, lily.Pause);
            Assert.Equal(7001, rose.KeywordId);
            Assert.Equal(2.2, rose.Price, 3);
            Assert.Equal(0, rose.Status);
            Assert.Equal("EXACT", rose.MatchType);
            Assert.Equal(5001, rose.PlanId);
            // The paused lily keyword reports status 4 together with Pause true.
            Assert.Equal(4, lily.Status);
            Assert.True(lily.Pause);
            Assert.Null(service.GetKeywordByName("鲜花礼品", "百合", "百合花", "EXACT"));
            Assert.Null(service.GetKeywordByName("鲜花礼品", "没有的组", "玫瑰花"));
            Assert.Equal(1.6, service.GetUnitByUnitName("鲜花礼品", "百合").MaxPrice);
        }

        [Fact]
        public void UpdateKeyword_ByNames_IsReadBack()
        {
            CLService service = Sogou();
            // The first entry only changes the price. The second only unpauses and sends no Price.
            SEKeyword[] words =
            {
                new SEKeyword { PlanName = "鲜花礼品", UnitName = "玫瑰", Keyword = "红玫瑰", Price = 2.6 },
                new SEKeyword { PlanName = "鲜花礼品", UnitName = "百合", Keyword = "百合花", Pause = false, PauseStatus = 1 },
            };
            OperResult result = service.UpdateKeyword(words);
            // result.Obj holds the SEKeyword[] with ids resolved from the names: 7002 and 7003.
            SEKeyword[] updated = (SEKeyword[])result.Obj;
            Console.WriteLine("sogou update: code={0} ids={1} prices={2}", result.Code, string.Join(",", updated.Select(k => k.KeywordId)), string.Join(",", updated.Select(k => k.Price)));
            Assert.Equal(AGSTATUS.SUCCESS, result.Code);
            Assert.Equal(new long[] { 7002, 7003 }, updated.Select(k => k.KeywordId));

            // A new client reads back, so the values come from the server.
            CLService reader = Sogou();
            SEKeyword red = reader.GetKeywordByName("鲜花礼品", "玫瑰", "红玫瑰");
            SEKeyword lily = reader.GetKeywordByName("鲜花礼品", "百合", "百合花");
            Console.WriteLine("sogou read back: red price={0} status={1}; lily pause={2} status={3} price={4}", red.Price, red.Status, lily.Pause, lily.Status, lily.Price);
            Assert.Equal(2.6, red.Price, 3);
            Assert.Equal(0, red.Status);
            Assert.False(lily.Pause);
            // After unpausing, the lily keyword's status reads 0 and its price stays 1.4.
            Assert.Equal(0, lily.Status);
            Assert.Equal(1.4, lily.Price, 3);
        }

        [Fact]
        public void AddAndDelete_PlanUnitKeywordCreative()
        {
            CLService service = Sogou();
            // Added paused; the read-back of the plan must still report Pause true.
            OperResult plan = service.AddPlan(new[] { new SEPlan { PlanName = "新品推广", Budget = 80, Pause = true } });
            OperResult unit = service.AddUnit(new[] { new SEUnit { PlanName = "新品推广", UnitName = "郁金香", MaxPrice = 1.5 } });
            OperResult keyword = service.AddKeyword(new[] { new SEKeyword { PlanName = "新品推广", UnitName = "郁金香", Keyword = "郁金香花束", Price = 1.2, MatchType = "BROAD" } });
            // The title includes braces and is later looked up by that exact text.
            OperResult creative = service.AddCreative(new[] { new SECreative { PlanName = "新品推广", AdgroupName = "郁金香", Title = "{郁金香}新品",
                Description1 = "荷兰郁金香", Description2 = "限时优惠", DestinationUrl = "http://www.example.com/tulip", DisplayUrl = "www.example.com" } });
            // Each Obj is a typed array whose first element carries the new id.
            Console.WriteLine("sogou add: plan={0}/{1} unit={2}/{3} keyword={4}/{5} creative={6}/{7}",
                plan.Code, ((SEPlan[])plan.Obj)[0].PlanId, unit.Code, ((SEUnit[])unit.Obj)[0].UnitId,
                keyword.Code, ((SEKeyword[])keyword.Obj)[0].KeywordId, creative.Code, ((SECreative[])creative.Obj)[0].CreativeId);
            Assert.Equal(new[] { AGSTATUS.SUCCESS, AGSTATUS.SUCCESS, AGSTATUS.SUCCESS, AGSTATUS.SUCCESS }, new[] { plan.Code, unit.Code, keyword.Code, creative.Code });

            CLService reader = Sogou();
            long unitId = reader.GetUnitIdByName("新品推广", "郁金香");
            SEKeyword tulip = reader.GetKeywordByName("新品推广", "郁金香", "郁金香花束");
            Assert.Equal(((SEUnit[])unit.Obj)[0].UnitId, unitId);
            Assert.Equal(1.2, tulip.Price, 3);
            Assert.Equal("BROAD", tulip.MatchType);
            Assert.Equal(((SECreative[])creative.Obj)[0].CreativeId, reader.GetCreativeIdByTitle(unitId, "{郁金香}新品"));
            Assert.True(reader.GetPlanByName(new[] { "新品推广" }).Single().Pause);

            // The array initializer runs its calls in order, so the creative is deleted first and
            // the plan last.
            OperResult[] deleted =
            {
                service.DeleteCreative(new[] { new SECreative { CreativeId = ((SECreative[])creative.Obj)[0].CreativeId } }),
                service.DeleteKeyword(new[] { new SEKeyword { PlanName = "新品推广", UnitName = "郁金香", Keyword = "郁金香花束" } }),
                service.DeleteUnit(new[] { new SEUnit { PlanName = "新品推广", UnitName = "郁金香" } }),
                service.DeletePlan(new[] { new SEPlan { PlanName = "新品推广" } }),
            };
            Console.WriteLine("sogou delete: " + string.Join(",", deleted.Select(d => d.Code + "/" + d.Svalue)));
            Assert.All(deleted, d => Assert.Equal(AGSTATUS.SUCCESS, d.Code));
            CLService after = Sogou();
            // For a missing name GetPlanIdByName gives 0 rather than throwing.
            Assert.Equal(0, after.GetPlanIdByName("新品推广"));
            Assert.Null(after.GetKeywordByName("新品推广", "郁金香", "郁金香花束"));
        }

        [Fact]
        public void DeletePlan_ThenAddAgain_GivesTheNewPlansId()
        {
            CLService service = Sogou();
            OperResult first = service.AddPlan(new[] { new SEPlan { PlanName = "节日花礼", Budget = 60 } });
            long firstId = service.GetPlanIdByName("节日花礼");
            OperResult deleted = service.DeletePlan(new[] { new SEPlan { PlanName = "节日花礼" } });
            OperResult second = service.AddPlan(new[] { new SEPlan { PlanName = "节日花礼", Budget = 70 } });
            // The second add's id is taken from Obj, then compared with the id the lookup returns.
            long secondId = ((SEPlan[])second.Obj)[0].PlanId;
            long found = service.GetPlanIdByName("节日花礼");
            Console.WriteLine("sogou re-add: first={0}/{1} deleted={2} second={3}/{4} lookup={5}", first.Code, firstId, deleted.Code, second.Code, secondId, found);
            Assert.Equal(new[] { AGSTATUS.SUCCESS, AGSTATUS.SUCCESS, AGSTATUS.SUCCESS }, new[] { first.Code, deleted.Code, second.Code });
            Assert.NotEqual(firstId, secondId);
            Assert.Equal(secondId, found);
            // Removes the re-added plan from the shared store; its result is not checked.
            service.DeletePlan(new[] { new SEPlan { PlanId = secondId } });
        }

        [Fact]
        public void DeleteKeyword_ThenAddAgain_GivesTheNewKeywordsId()
        {
            CLService service = Sogou();
            // The same entity is sent to AddKeyword twice.
            SEKeyword white = new SEKeyword { PlanName = "鲜花礼品", UnitName = "玫瑰", Keyword = "白玫瑰", Price = 1.1, MatchType = "EXACT" };
            long firstId = ((SEKeyword[])service.AddKeyword(new[] { white }).Obj)[0].KeywordId;
            OperResult deleted = service.DeleteKeyword(new[] { new SEKeyword { PlanName = "鲜花礼品", UnitName = "玫瑰", Keyword = "白玫瑰" } });
            // KeywordId is set back to 0 before the entity is sent again; the second add is then
            // expected to give an id other than firstId.
            white.KeywordId = 0;
            long secondId = ((SEKeyword[])service.AddKeyword(new[] { white }).Obj)[0].KeywordId;
            // The lookup goes by unit id 6001 and keyword text, with no match type.
            long found = service.GetKeywordIdByName(6001, "白玫瑰", null);
            Console.WriteLine("sogou keyword re-add: first={0} deleted={1}/{2} second={3} lookup={4}", firstId, deleted.Code, deleted.Svalue, secondId, found);
            // For a successful delete, Svalue holds the deleted keyword's id as text.
            Assert.Equal(firstId.ToString(), deleted.Svalue);
            Assert.NotEqual(firstId, secondId);
            Assert.Equal(secondId, found);
            // Removes the re-added keyword from the shared store.
            service.DeleteKeyword(new[] { new SEKeyword { KeywordId = secondId } });
        }

        [Fact]
        public void GetKeywordIdByUnit_OfARefusedCall_GivesNoIds()
        {
            // A wrong password through the keyword service alone, without CLService.
            SogouKeywordService keywords = new SogouKeywordService(new SEAuthHeader { User = "demo-sogou", Password = "wrong", Token = "demo-sogou-token", Se = 3 });
            // A refused call gives an empty id collection, not null or an exception.
            Assert.Empty(keywords.GetKeywordIdByUnit(6001));
        }

        [Fact]
        public void DeleteKeyword_UnknownId_FailsOnTheCallersEntity()
        {
            SEKeyword known = new SEKeyword { KeywordId = 7004 };
            // KeywordLine 5 travels with the entity, so the failure can be traced back to the
            // caller's own row.
            SEKeyword unknown = new SEKeyword { KeywordId = 9999, KeywordLine = 5 };
            // The unknown id comes first, yet the known one is still deleted. The result is
            // PARTIAL_FAIL with Svalue "7004".
            OperResult result = Sogou().DeleteKeyword(new[] { unknown, known });
            OperFailure failure = result.FailureCollection.Single();
            Console.WriteLine("sogou partial delete: code={0} deleted={1} failure={2} at line {3}", result.Code, result.Svalue, failure.FailureMessage, ((SEKeyword)failure.FailureObj).KeywordLine);
            Assert.Equal(AGSTATUS.PARTIAL_FAIL, result.Code);
            Assert.Equal("7004", result.Svalue);
            Assert.Same(unknown, failure.FailureObj);
            // The failure message is the server's text passed through unchanged.
            Assert.Equal("关键词ID不存在", failure.FailureMessage);
        }

        [Fact]
        public void GetAllStatusReportFile_LandsFourFiles()
        {
            // A new GUID in "N" form (32 hex digits, no hyphens) gives each run its own empty
            // folder.
            string folder = Path.Combine(Path.GetTempPath(), "sogou-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // Five paths: the downloaded zip first, then the plan, unit, keyword and creative
                // CSVs. Only four files are expected to remain, so the zip does not stay in the
                // folder.
                string[] files = new[] { "download.zip", "计划.csv", "单元.csv", "关键词.csv", "创意.csv" }.Select(g => Path.Combine(folder, g)).ToArray();
                OperResult result = Sogou().GetAllStatusReportFile(files, DateTime.Now, DateTime.Now);
                // The CSVs are read back as GB2312; the checks on their Chinese text expect that
                // encoding.
                Encoding gb2312 = Encoding.GetEncoding("GB2312");
                // Skip(1) drops the zip path, so lines[0] to lines[3] follow the CSV order in
                // files.
                string[][] lines = files.Skip(1).Select(f => File.ReadAllLines(f, gb2312)).ToArray();
                Console.WriteLine("sogou files: code={0} rows={1} left={2}", result.Code, string.Join(",", lines.Select(l => l.Length)), string.Join(",", Directory.GetFiles(folder).Select(Path.GetFileName)));
                Assert.Equal(AGSTATUS.SUCCESS, result.Code);
                Assert.Equal(4, Directory.GetFiles(folder).Length);
                // The first line of the plan file is a header row that contains this column name.
                Assert.Contains("否定关键词列表", lines[0][0].Split(','));
                Assert.Contains(lines[0], l => l.Split(',')[1] == "鲜花礼品");
                Assert.Contains(lines[1], l => l.Split(',')[2] == "百合");
                Assert.Contains(lines[2], l => l.Split(',')[3] == "红玫瑰");
                // A field holding a comma is written in quotes, so this check searches the whole
                // line instead of splitting on commas.
                Assert.Contains(lines[3], l => l.Contains("\"新鲜玫瑰,全城配送\""));
                // a second download to the same file names replaces the four files
                OperResult again = Sogou().GetAllStatusReportFile(files, DateTime.Now, DateTime.Now);
                Console.WriteLine("sogou files again: code={0} left={1}", again.Code, string.Join(",", Directory.GetFiles(folder).Select(Path.GetFileName)));
                Assert.Equal(AGSTATUS.SUCCESS, again.Code);
                Assert.Equal(4, Directory.GetFiles(folder).Length);
            }
            finally
            {
                // Runs in finally, so the folder and its files are removed even when an assertion
                // fails.
                Directory.Delete(folder, true);
            }
        }
    }
}
