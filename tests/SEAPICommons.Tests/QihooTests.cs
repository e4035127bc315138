/*
 * Runs CLService with Se 10 against a local QihooApi.ApiServer that each test instance starts on a
 * free port and disposes afterwards. Only one setting, QihooApiHost, has to be pointed at that
 * port. Qihoo() builds a fresh CLService with the demo login on every call. Tests that read
 * through a second instance (reader, or another Qihoo()) therefore see what the server stored, not
 * what one client object holds. The tests cover sign-in and refusal, lookups by plan, unit and
 * keyword name, updates by name, add-then-delete chains, and re-adding a deleted name.
 */
using System;
using System.IO;
using System.Linq;
using SEAPICommons.API.qihoo;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using Xunit;

namespace SEAPICommons.Tests
{
    // CLService for a Qihoo 360 account (Se 10) against the 360 API stand-in, on a free port of 127.0.0.1 that the
    // QihooApiHost setting is pointed at; the stand-in's account file is stubs/QihooApi/data/qihoo.xml.
    public class QihooTests : IDisposable
    {
        /// <summary>
        /// Owned by this instance: started in the constructor, released in Dispose after each test.
        /// </summary>
        private readonly QihooApi.ApiServer server;

        public QihooTests()
        {
            int port = TestHost.FreePort();
            // One host setting covers every 360 call, unlike the per-service URLs the NMS and
            // Sogou clients use.
            TestHost.SetAppSetting("QihooApiHost", "http://127.0.0.1:" + port);
            // The store is loaded from data/qihoo.xml under the test output directory, once per
            // test instance.
            server = new QihooApi.ApiServer(port, QihooApi.AccountStore.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "qihoo.xml")));
            server.Start();
        }

        public void Dispose()
        {
            server.Dispose();
        }


        /// <summary>
        /// Se = 10 makes CLService route its calls to the 360 client.
        /// </summary>
        private static CLService Qihoo(string password = "demo-360-password")
        {
            return new CLService(new SEAuthHeader { User = "demo-360", Password = password, Se = 10 });
        }

        [Fact]
        public void GetAccountInfo_SignsInAndGivesBalanceAndQuota()
        {
            SEAccountInfo info = Qihoo().GetAccountInfo();
            Console.WriteLine("360 account: userid={0} name={1} balance={2} budget={3} rquota={4} domains={5}", info.Userid, info.Username, info.Balance, info.Budget, info.Rquota, string.Join(",", info.OpenDomains));
            Assert.True(string.IsNullOrEmpty(info.Error));
            Assert.Equal(3602001, info.Userid);
            Assert.Equal(3120.5, info.Balance);
            Assert.Equal(new[] { "example.com", "example.cn" }, info.OpenDomains);
            // Only a range is checked for the remaining quota: above 0 and below 50000.
            Assert.True(info.Rquota > 0 && info.Rquota < 50000);
        }

        [Fact]
        public void GetAccountInfo_WrongPassword_IsRefused()
        {
            // A wrong password gives an SEAccountInfo with error text and Userid -1 instead of an
            // exception.
            SEAccountInfo info = Qihoo("wrong").GetAccountInfo();
            Console.WriteLine("360 wrong password: " + info.Error);
            // The expected text is looked up through GetErrorMessge for code 80102 rather than
            // written out.
            Assert.Equal(new QihooAPIInfoService().GetErrorMessge("80102"), info.Error);
            Assert.Equal(-1, info.Userid);
        }

        [Fact]
        public void GetKeywordByName_GivesBidStatusAndMatchType()
        {
            CLService service = Qihoo();
            // The unit name is padded and no match type is given, yet keyword 301 is found. Its
            // match type comes back lowercase, as "exact".
            SEKeyword rose = service.GetKeywordByName("鲜花速递", " 玫瑰 ", "玫瑰花");
            // Asked with "BROAD", while the same keyword asked with "EXACT" gives null. So when a
            // match type is given, it is part of the lookup.
            SEKeyword lily = service.GetKeywordByName("鲜花速递", "百合", "百合花", "BROAD");
            SEUnit unit = service.GetUnitByUnitName("鲜花速递", "玫瑰");
            Console.WriteLine("360 rose: id={0} price={1} status={2} match={3}; lily: price={4} status={5}; unit price={6} negative={7}", rose.KeywordId, rose.Price, rose.Status, rose.MatchType, lily.Price, lily.Status, unit.MaxPrice, string.Join("|", unit.NegativeWords));
            Assert.Equal(301, rose.KeywordId);
            Assert.Equal(2.3, rose.Price, 3);
            Assert.Equal(Constants.STATUS.ENABLED, rose.Status);
            Assert.Equal("exact", rose.MatchType);
            Assert.Equal(Constants.STATUS.PAUSED, lily.Status);
            Assert.Null(service.GetKeywordByName("鲜花速递", "百合", "百合花", "EXACT"));
            // An unknown unit name gives null rather than an exception.
            Assert.Null(service.GetKeywordByName("鲜花速递", "没有的单元", "玫瑰花"));
            Assert.Equal(1.5, unit.MaxPrice);
            Assert.Equal(new[] { "免费", "图片" }, unit.NegativeWords);
        }

        [Fact]
        public void UpdateKeyword_ByNames_IsReadBack()
        {
            // The first entry sets a price and pauses. The second only unpauses and sends no
            // Price.
            SEKeyword[] words =
            {
                new SEKeyword { PlanName = "鲜花速递", UnitName = "玫瑰", Keyword = "红玫瑰", Price = 3.2, Pause = true, PauseStatus = 1 },
                new SEKeyword { PlanName = "鲜花速递", UnitName = "百合", Keyword = "百合花", Pause = false, PauseStatus = 1 },
            };
            OperResult result = Qihoo().UpdateKeyword(words);
            // result.Obj holds the SEKeyword[] with ids resolved from the names: 302 and 303.
            SEKeyword[] updated = (SEKeyword[])result.Obj;
            SEKeyword red = Qihoo().GetKeywordByName("鲜花速递", "玫瑰", "红玫瑰");
            SEKeyword lily = Qihoo().GetKeywordByName("鲜花速递", "百合", "百合花");
            Console.WriteLine("360 update: code={0} ids={1}; read back: red price={2} pause={3}, lily pause={4} price={5}", result.Code, string.Join(",", updated.Select(k => k.KeywordId)), red.Price, red.Pause, lily.Pause, lily.Price);
            Assert.Equal(AGSTATUS.SUCCESS, result.Code);
            Assert.Equal(new long[] { 302, 303 }, updated.Select(k => k.KeywordId));
            Assert.Equal(3.2, red.Price, 3);
            Assert.True(red.Pause);
            Assert.False(lily.Pause);
            // The lily keyword reads back as 1.8 even though its entry set no Price.
            Assert.Equal(1.8, lily.Price, 3);
        }

        [Fact]
        public void AddThenDelete_PlanUnitKeywordCreative()
        {
            CLService service = Qihoo();
            // RegionTargetSpecified is set alongside RegionTarget, and the plan read back later
            // must carry the same target.
            SEPlan plan = new SEPlan { PlanName = "新品推广", Budget = 150, RegionTarget = new[] { "110000" }, RegionTargetSpecified = true };
            OperResult planAdded = service.AddPlan(new[] { plan });
            OperResult unitAdded = service.AddUnit(new[] { new SEUnit { PlanName = "新品推广", UnitName = "多肉", MaxPrice = 1.1 } });
            // Repeats the first entry's keyword text in the same unit with another match type. The
            // server rejects it, so the batch ends PARTIAL_FAIL with one failure, while the other
            // entries are still added.
            SEKeyword duplicate = new SEKeyword { PlanName = "新品推广", UnitName = "多肉", Keyword = "多肉植物", MatchType = "EXACT", Price = 1.6 };
            OperResult keywordsAdded = service.AddKeyword(new[]
            {
                new SEKeyword { PlanName = "新品推广", UnitName = "多肉", Keyword = "多肉植物", MatchType = "PHRASE", Price = 1.4 },
                new SEKeyword { PlanName = "新品推广", UnitName = "多肉", Keyword = "多肉盆栽", MatchType = "EXACT", Price = 1.5 },
                duplicate,
            });
            // The creative names its unit through AdgroupName plus the plan name; no ids are
            // needed.
            OperResult creativeAdded = service.AddCreative(new[] { new SECreative { PlanName = "新品推广", AdgroupName = "多肉", Title = "多肉上新", Description1 = "百种多肉", DestinationUrl = "http://www.example.com/succulent" } });
            long unitId = service.GetUnitIdByName("新品推广", "多肉");
            // Single also checks that the duplicate is the only failure.
            OperFailure failure = keywordsAdded.FailureCollection.Single();
            Console.WriteLine("360 add: plan={0} id={1}; unit={2} id={3}; keywords={4} failure={5} on {6}; creative={7} id={8}", planAdded.Code, plan.PlanId, unitAdded.Code, unitId, keywordsAdded.Code, failure.FailureMessage, ((SEKeyword)failure.FailureObj).MatchType, creativeAdded.Code, service.GetCreativeIdByTitle(unitId, "多肉上新"));
            Assert.Equal(AGSTATUS.SUCCESS, planAdded.Code);
            Assert.Equal(AGSTATUS.SUCCESS, unitAdded.Code);
            Assert.Equal(AGSTATUS.PARTIAL_FAIL, keywordsAdded.Code);
            Assert.Same(duplicate, failure.FailureObj);
            // The failure message is expected to equal the text GetErrorMessge gives for 60304.
            Assert.Equal(new QihooAPIInfoService().GetErrorMessge("60304"), failure.FailureMessage);
            Assert.Equal(AGSTATUS.SUCCESS, creativeAdded.Code);
            // A separate client reads back, so the checks see the server's stored values.
            CLService reader = Qihoo();
            Assert.Equal(1.5, reader.GetKeywordByName("新品推广", "多肉", "多肉盆栽").Price, 3);
            Assert.Equal(new[] { "110000" }, reader.GetPlanByName(new[] { "新品推广" }).Single().RegionTarget);
            Assert.True(reader.GetCreativeIdByTitle(unitId, "多肉上新") > 0);

            // Deletes run children first: the creative by id, then the keyword, unit and plan by
            // names.
            OperResult creativeDeleted = service.DeleteCreative(new[] { new SECreative { CreativeId = reader.GetCreativeIdByTitle(unitId, "多肉上新") } });
            OperResult keywordDeleted = service.DeleteKeyword(new[] { new SEKeyword { PlanName = "新品推广", UnitName = "多肉", Keyword = "多肉盆栽" } });
            OperResult unitDeleted = service.DeleteUnit(new[] { new SEUnit { PlanName = "新品推广", UnitName = "多肉" } });
            OperResult planDeleted = service.DeletePlan(new[] { new SEPlan { PlanName = "新品推广" } });
            Console.WriteLine("360 delete: creative={0} keyword={1} unit={2} plan={3}", creativeDeleted.Code, keywordDeleted.Code, unitDeleted.Code, planDeleted.Code);
            Assert.Equal(AGSTATUS.SUCCESS, creativeDeleted.Code);
            Assert.Equal(AGSTATUS.SUCCESS, keywordDeleted.Code);
            Assert.Equal(AGSTATUS.SUCCESS, unitDeleted.Code);
            Assert.Equal(AGSTATUS.SUCCESS, planDeleted.Code);
            // Once the plan is deleted, GetPlanByName gives an empty result rather than null.
            Assert.Empty(Qihoo().GetPlanByName(new[] { "新品推广" }));
        }

        [Fact]
        public void DeletePlan_ThenAddAgain_GivesTheNewPlansId()
        {
            CLService service = Qihoo();
            SEPlan first = new SEPlan { PlanName = "节日花礼", Budget = 100 };
            // AddPlan writes the new id back into the passed SEPlan, which is how first.PlanId and
            // second.PlanId are read below.
            service.AddPlan(new[] { first });
            OperResult deleted = service.DeletePlan(new[] { new SEPlan { PlanName = "节日花礼" } });
            SEPlan second = new SEPlan { PlanName = "节日花礼", Budget = 120 };
            OperResult added = service.AddPlan(new[] { second });
            // The lookup must return the re-added plan's id, not the deleted one.
            long found = service.GetPlanIdByName("节日花礼");
            Console.WriteLine("360 re-add: first={0} deleted={1} second={2}/{3} lookup={4}", first.PlanId, deleted.Code, added.Code, second.PlanId, found);
            Assert.Equal(AGSTATUS.SUCCESS, deleted.Code);
            Assert.Equal(AGSTATUS.SUCCESS, added.Code);
            Assert.NotEqual(first.PlanId, second.PlanId);
            Assert.Equal(second.PlanId, found);
        }

        [Fact]
        public void DeleteKeyword_ThenAddAgain_GivesTheNewKeywordsId()
        {
            CLService service = Qihoo();
            // A seeded unit; the keyword calls below go by UnitId instead of plan and unit names.
            long unitId = service.GetUnitIdByName("鲜花速递", "玫瑰");
            service.AddKeyword(new[] { new SEKeyword { UnitId = unitId, Keyword = "白玫瑰", Price = 1.1, MatchType = "EXACT" } });
            // null for the match type, so the lookup goes by unit and text alone.
            long firstId = service.GetKeywordIdByName(unitId, "白玫瑰", null);
            OperResult deleted = service.DeleteKeyword(new[] { new SEKeyword { UnitId = unitId, Keyword = "白玫瑰" } });
            service.AddKeyword(new[] { new SEKeyword { UnitId = unitId, Keyword = "白玫瑰", Price = 1.1, MatchType = "EXACT" } });
            long found = service.GetKeywordIdByName(unitId, "白玫瑰", null);
            Console.WriteLine("360 keyword re-add: first={0} deleted={1} lookup={2}", firstId, deleted.Code, found);
            Assert.True(firstId > 0);
            Assert.Equal(AGSTATUS.SUCCESS, deleted.Code);
            Assert.NotEqual(firstId, found);
            // A fresh client gets the same id, so the new id is the one the server stored.
            Assert.Equal(found, Qihoo().GetKeywordIdByName(unitId, "白玫瑰", null));
        }
    }
}
