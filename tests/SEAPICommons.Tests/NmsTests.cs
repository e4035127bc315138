/*
 * Runs each NMS client service against a local NmsServer: plan, campaign, group, creative,
 * group-config, code and account. The constructor writes the seven Nms*Service app settings to one
 * free port, then builds the server over a store loaded from the two XML files in the output's
 * data folder, and starts it. xUnit constructs this class once per test method, so every test gets
 * its own server and its own freshly loaded store. The server is disposed after each test. Header
 * gives every service the same login; passing another password makes the account and campaign
 * calls come back refused.
 */
using System;
using System.IO;
using System.Linq;
using NmsApi;
using SEAPICommons.API.baidunms;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using Xunit;

namespace SEAPICommons.Tests
{
    // The Baidu NMS (display network) services against the NMS API stand-in, on a free port of 127.0.0.1 that the clients' Nms*Service settings are pointed at.
    public class NmsTests : IDisposable
    {
        /// <summary>
        /// Owned by this instance: created and started in the constructor, released in Dispose
        /// after each test.
        /// </summary>
        private readonly NmsServer server;

        public NmsTests()
        {
            // The port is picked first because both the client URLs and the server must use the
            // same value.
            int port = TestHost.FreePort();
            foreach (string service in new[] { "Account", "Ad", "Campaign", "Plan", "Group", "GroupConfig", "Code" })
                TestHost.SetAppSetting("Nms" + service + "Service", "http://127.0.0.1:" + port + "/nms/v2/" + service + "Service");
            // Resolved against the test output directory, not the working directory, so the XML
            // files have to sit in the build output.
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            // The store combines the account file and the code file; the code service's categories
            // and regions come from the second one.
            server = new NmsServer(port, NmsStore.Load(Path.Combine(data, "nms-account.xml"), Path.Combine(data, "nms-codes.xml")));
            // Started inside the constructor, so the server is listening before the test method
            // runs.
            server.Start();
        }

        public void Dispose()
        {
            // Releases this test's server; the next test's instance starts its own on another free
            // port.
            server.Dispose();
        }

        /// <summary>
        /// User and Token never change here, so a refusal can only come from the password.
        /// </summary>
        private static SEAuthHeader Header(string password = "nms-password")
        {
            return new SEAuthHeader { User = "nms-demo", Password = password, Token = "nms-token" };
        }

        [Fact]
        public void GetAccountInfo_GivesUserBalanceAndQuota()
        {
            SEAccountInfo info = new BaiduNmsAccountService(Header()).GetAccountInfo();
            Console.WriteLine("nms account: userid={0} username={1} balance={2} dayQuota={3} rDayQuota={4}", info.Userid, info.Username, info.Balance, info.dayQuota, info.rDayQuota);
            // The expected id, name, balance and rDayQuota come from nms-account.xml; dayQuota is
            // printed but not checked.
            Assert.Equal(7204001, info.Userid);
            Assert.Equal("nms-demo", info.Username);
            Assert.Equal(8800.75, info.Balance);
            Assert.Equal(29999, info.rDayQuota);
        }

        [Fact]
        public void GetAccountInfo_WrongPassword_GivesTheMappedErrorText()
        {
            // A refused sign-in does not throw: the result carries the error text in Error and -1
            // in Userid.
            SEAccountInfo info = new BaiduNmsAccountService(Header("wrong")).GetAccountInfo();
            Console.WriteLine("nms wrong password: error={0} userid={1}", info.Error, info.Userid);
            // The expected text is fetched through GetErrorMessge for code 8202, so the wording
            // itself is not pinned by this test.
            Assert.Equal(new BaiduNmsAPIInfoService().GetErrorMessge("8202"), info.Error);
            Assert.Equal(-1, info.Userid);
        }

        [Fact]
        public void PlanService_ReadsAddsAndUpdatesPlans()
        {
            BaiduNmsPlanService service = new BaiduNmsPlanService(Header());
            // Read before the add, so only the two seeded plans can appear.
            SEPlan[] plans = service.GetAllPlan();
            // Sent with budget 150.9. The SEPlan[] in added.Obj is expected to hold 150, so the
            // budget comes back as a whole number.
            OperResult added = service.AddPlan(new SEPlan { PlanName = "母亲节专题", Budget = 150.9, Status = 0 });
            // The name is padded with spaces, yet it must still resolve to the id in added.Ivalue.
            long id = service.GetPlanIdByName(" 母亲节专题 ");
            // The update is keyed by PlanId alone; Status is not sent.
            OperResult updated = service.UpdatePlan(new SEPlan { PlanId = id, PlanName = "母亲节康乃馨", Budget = 300 });
            // GetPlanById takes an array of ids; Single also checks that exactly one plan comes
            // back.
            SEPlan read = service.GetPlanById(new[] { id }).Single();
            Console.WriteLine("nms plans: {0}; added code={1} id={2} byName={3}; updated code={4} -> {5} budget={6}",
                string.Join(", ", plans.Select(p => p.PlanId + " " + p.PlanName + " " + p.Budget + " status " + p.Status)), added.Code, added.Ivalue, id, updated.Code, read.PlanName, read.Budget);
            Assert.Equal(new long[] { 2001, 2002 }, plans.Select(p => p.PlanId));
            // The second seeded plan carries status 1; the first plan's status is printed but not
            // checked.
            Assert.Equal(1, plans[1].Status);
            Assert.Equal(AGSTATUS.SUCCESS, added.Code);
            Assert.Equal(added.Ivalue, id);
            Assert.Equal(150, ((SEPlan[])added.Obj)[0].Budget);
            Assert.Equal(AGSTATUS.SUCCESS, updated.Code);
            Assert.Equal("母亲节康乃馨", read.PlanName);
            Assert.Equal(300, read.Budget);
        }

        [Fact]
        public void CampaignService_ReadsAddsAndUpdatesCampaigns()
        {
            BaiduNmsCampaignService service = new BaiduNmsCampaignService(Header());
            // Filters by plan name; Single requires that exactly one campaign matches.
            OperResult read = service.GetCampaign(new SEGetCampaignCriteria { PlanNamesCollection = new[] { "鲜花网盟推广" } });
            SECampaign first = ((SECampaign[])read.Obj).Single();
            SECampaign campaign = new SECampaign { PlanName = "端午粽子", Budget = 99.5, Status = EPlanStatus.PAUSE, NegativeWords = new[] { "做法" } };
            // Written through the existing Schedule object, so SECampaign must create it by
            // default or this line would throw.
            campaign.Schedule.Schedule = "6,7";
            campaign.PlanDtRegions = new[] { new EPlanDTRegions { Region = 11, Percent = 80 } };
            OperResult added = service.AddCampaign(campaign);
            // added.Obj holds the stored campaign with its new PlanId. The same object is edited
            // and sent back as the update.
            SECampaign stored = ((SECampaign[])added.Obj)[0];
            // Captured before the status is overwritten below, so the check sees the status as
            // added (PAUSE), not as updated.
            EPlanStatus addedStatus = stored.Status;
            stored.Budget = 120;
            stored.Status = EPlanStatus.ACTIVE;
            OperResult updated = service.UpdateCampaign(stored);
            // Filters by id and by ACTIVE status together, so a match shows that the update's
            // status change took effect.
            OperResult reread = service.GetCampaign(new SEGetCampaignCriteria { PlanIdsCollection = new[] { stored.PlanId }, StatusCollection = new[] { EPlanStatus.ACTIVE } });
            SECampaign now = ((SECampaign[])reread.Obj).Single();
            Console.WriteLine("nms campaigns: read {0} {1} budget={2} regions={3} negative={4} ({5}); added code={6} id={7} status={8} schedule={9}; updated code={10}; reread {11} budget={12} status={13} region={14}/{15}",
                first.PlanId, first.PlanName, first.Budget, first.PlanDtRegions.Length, string.Join("|", first.NegativeWords), read.Message,
                added.Code, stored.PlanId, addedStatus, stored.Schedule.Schedule, updated.Code, now.PlanName, now.Budget, now.Status, now.PlanDtRegions[0].Region, now.PlanDtRegions[0].Percent);
            Assert.Equal(2001, first.PlanId);
            Assert.Equal(new[] { "免费" }, first.NegativeWords);
            Assert.Equal(AGSTATUS.SUCCESS, added.Code);
            Assert.True(stored.PlanId > 0);
            Assert.Equal(EPlanStatus.PAUSE, addedStatus);
            Assert.Equal(AGSTATUS.SUCCESS, updated.Code);
            Assert.Equal("端午粽子", now.PlanName);
            Assert.Equal(120, now.Budget);
            // Schedule and region percent are expected to survive both the add and the update
            // unchanged.
            Assert.Equal("6,7", now.Schedule.Schedule);
            Assert.Equal(80, now.PlanDtRegions[0].Percent);
        }

        [Fact]
        public void UpdateOfAnUnknownPlan_GivesOneFailureTiedToTheSentPlan()
        {
            // Id 999 is not in the store, so the update cannot succeed.
            SEPlan plan = new SEPlan { PlanId = 999, PlanName = "不存在", Budget = 10 };
            OperResult viaPlans = new BaiduNmsPlanService(Header()).UpdatePlan(plan);
            SECampaign campaign = new SECampaign { PlanId = 999, PlanName = "不存在", Budget = 10 };
            OperResult viaCampaigns = new BaiduNmsCampaignService(Header()).UpdateCampaign(campaign);
            Console.WriteLine("nms unknown plan: plan service code={0} failures={1} ({2}); campaign service code={3} failures={4} ({5})",
                viaPlans.Code, viaPlans.FailureCollection.Count, string.Join(",", viaPlans.FailureCollection.Select(f => f.FailureCode + " " + f.FailureMessage)),
                viaCampaigns.Code, viaCampaigns.FailureCollection.Count, string.Join(",", viaCampaigns.FailureCollection.Select(f => f.FailureCode + " " + f.FailureMessage)));
            Assert.NotEqual(AGSTATUS.SUCCESS, viaPlans.Code);
            // Same checks reference identity: the failure points at the very SEPlan passed in, not
            // at a copy.
            Assert.Same(plan, viaPlans.FailureCollection.Single().FailureObj);
            // Only the plan service's failure code is pinned; for the campaign service only the
            // failed object is checked.
            Assert.Equal(90111, viaPlans.FailureCollection.Single().FailureCode);
            Assert.NotEqual(AGSTATUS.SUCCESS, viaCampaigns.Code);
            Assert.Same(campaign, viaCampaigns.FailureCollection.Single().FailureObj);
        }

        [Fact]
        public void CampaignService_RefusedCall_GivesTheFailureResult()
        {
            // A wrong password, so both calls below are refused before they touch any plan.
            BaiduNmsCampaignService service = new BaiduNmsCampaignService(Header("wrong"));
            OperResult added = service.AddCampaign(new SECampaign { PlanName = "端午粽子", Budget = 99.5 });
            OperResult updated = service.UpdateCampaign(new SECampaign { PlanId = 2001, PlanName = "鲜花网盟推广", Budget = 50 });
            Console.WriteLine("nms refused campaign: add code={0} failures={1} obj={2}; update code={3} obj={4}", added.Code, added.FailureCollection.Count, added.Obj, updated.Code, updated.Obj);
            foreach (OperResult r in new[] { added, updated })
            {
                Assert.NotEqual(AGSTATUS.SUCCESS, r.Code);
                // Each call reports a single failure with 8202, the same code as the refused
                // account call, and Obj stays null.
                Assert.Equal(8202, r.FailureCollection.Single().FailureCode);
                Assert.Null(r.Obj);
            }
        }

        [Fact]
        public void UnitService_ReadsAddsAndUpdatesGroups()
        {
            BaiduNmsUnitService service = new BaiduNmsUnitService(Header());
            // The seeded groups of plan 2001, in store order: 2101, 2102.
            SEUnit[] groups = service.GetUnitByPlan(2001);
            OperResult added = service.AddUnit(new SEUnit { PlanId = 2001, UnitName = "康乃馨", MaxPrice = 2 });
            long id = service.GetUnitIdByName(2001, "康乃馨");
            // No PlanId is sent; reading the group back still gives 2001, so the update keeps the
            // group's plan.
            OperResult updated = service.UpdateUnit(new SEUnit { UnitId = id, UnitName = "粉康乃馨", MaxPrice = 3 });
            SEUnit read = service.GetUnitById(new[] { id }).Single();
            Console.WriteLine("nms groups of 2001: {0}; added code={1} id={2}; updated code={3} -> plan={4} {5} price={6}; ids of 2001: {7}",
                string.Join(", ", groups.Select(g => g.UnitId + " " + g.UnitName + " " + g.MaxPrice)), added.Code, id, updated.Code, read.PlanId, read.UnitName, read.MaxPrice,
                string.Join(",", service.GetUnitIdByPlan(2001)));
            Assert.Equal(new long[] { 2101, 2102 }, groups.Select(g => g.UnitId));
            Assert.Equal(AGSTATUS.SUCCESS, added.Code);
            Assert.True(id > 0);
            Assert.Equal(AGSTATUS.SUCCESS, updated.Code);
            Assert.Equal(2001, read.PlanId);
            Assert.Equal("粉康乃馨", read.UnitName);
            Assert.Equal(3, read.MaxPrice);
            // The new id must also be listed by GetUnitIdByPlan, so the added group is filed under
            // plan 2001.
            Assert.Contains(id, service.GetUnitIdByPlan(2001));
        }

        [Fact]
        public void CreativeService_ReadsAddsUpdatesAndDeletesAds()
        {
            BaiduNmsCreativeService service = new BaiduNmsCreativeService(Header());
            // The seeded creatives of group 2101, read before the add.
            SECreative[] ads = service.GetCreativeByAdgroupId(2101);
            OperResult added = service.AddCreative(new SECreative { AdgroupId = 2101, Title = "白玫瑰", Description1 = "纯洁之选", DestinationUrl = "http://www.example.com/white", DisplayUrl = "www.example.com", Type = 1, Width = 468, Height = 60 });
            long id = service.GetCreativeIdByTitle(2101, "白玫瑰");
            // The full creative is read back and only Title is changed, so the other fields go
            // back unchanged. The later Description1 check relies on this.
            SECreative change = service.GetCreativeByCreativeId(new[] { id }).Single();
            change.Title = "白玫瑰花束";
            OperResult updated = service.UpdateCreative(change);
            SECreative read = service.GetCreativeByCreativeId(new[] { id }).Single();
            OperResult deleted = service.DeleteCreative(new[] { read });
            // After the delete, 2101 holds exactly the seeded pair again, so only the added
            // creative was removed.
            long[] left = service.GetCreativeIdByAdgroupId(2101);
            Console.WriteLine("nms ads of 2101: {0}; added code={1} id={2}; updated code={3} -> {4} {5}x{6}; deleted code={7} svalue={8}; left: {9}",
                string.Join(", ", ads.Select(c => c.CreativeId + " " + c.Title)), added.Code, id, updated.Code, read.Title, read.Width, read.Height, deleted.Code, deleted.Svalue, string.Join(",", left));
            Assert.Equal(new long[] { 2201, 2202 }, ads.Select(c => c.CreativeId));
            Assert.Equal(AGSTATUS.SUCCESS, added.Code);
            Assert.True(id > 0);
            Assert.Equal("白玫瑰花束", read.Title);
            Assert.Equal("纯洁之选", read.Description1);
            Assert.Equal("1", deleted.Svalue);
            Assert.Equal(new long[] { 2201, 2202 }, left);
        }

        [Fact]
        public void UnitConfigService_RegionConfigIsSetAndReadBack()
        {
            BaiduNmsUnitConfigService service = new BaiduNmsUnitConfigService(Header());
            // Two region items for group 2102 with AllRegion false. The read-back expects them in
            // the same order.
            OperResult set = service.SetRegionConfig(new SERegionConfig { UnitID = 2102, AllRegion = false, SeRegionItem = new[] { new SERegionItem { RegionId = 11, Type = 2 }, new SERegionItem { RegionId = 1301, Type = 3 } } });
            // Takes an array of group ids; Single requires one config for 2102.
            SERegionConfig read = service.GetRegionConfig(new long[] { 2102 }).Single();
            Console.WriteLine("nms region config: set code={0} svalue={1}; read unit={2} all={3} regions={4}", set.Code, set.Svalue, read.UnitID, read.AllRegion,
                string.Join(",", read.SeRegionItem.Select(r => r.RegionId + "/" + r.Type)));
            Assert.Equal(AGSTATUS.SUCCESS, set.Code);
            Assert.Equal(2102, read.UnitID);
            Assert.False(read.AllRegion);
            Assert.Equal(new[] { 11, 1301 }, read.SeRegionItem.Select(r => r.RegionId));
        }

        [Fact]
        public void CodeService_GivesCategoriesAndRegions()
        {
            BaiduNmsCodeService service = new BaiduNmsCodeService(Header());
            // The code service returns OperResult, and Obj is cast to the typed array; any other
            // payload would make the cast throw.
            SECategory[] categories = (SECategory[])service.GetAllCategory().Obj;
            SERegion[] regions = (SERegion[])service.GetAllRegion().Obj;
            Console.WriteLine("nms categories: {0}; regions: {1}", string.Join(", ", categories.Select(c => c.CategoryId + " " + c.Name + "<" + c.ParentId)),
                string.Join(", ", regions.Select(r => r.RegionId + " " + r.Name + "<" + r.ParentId + " type " + r.Type)));
            // The counts and the picked entries come from nms-codes.xml; index 1 and index 4 are
            // positions in the returned order.
            Assert.Equal(5, categories.Length);
            Assert.Equal("鲜花礼品", categories[1].Name);
            Assert.Equal(1, categories[1].ParentId);
            Assert.Equal(6, regions.Length);
            Assert.Equal("广州", regions[4].Name);
            Assert.Equal(13, regions[4].ParentId);
            Assert.Equal(3, regions[4].Type);
        }
    }
}
