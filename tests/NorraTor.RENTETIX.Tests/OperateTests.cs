/*
 * Runs the bulk plan, unit, keyword, creative and negative-word operations against a local Baidu
 * ApiServer and checks their effect by reading back through the cached API or straight from the
 * server's AccountStore. Each test starts its own server on a free loopback port and redirects the
 * process-wide SmsV3Url setting to it. It then loads the account data again, registers it as the
 * user's only account and clears RENTETIXCache so the API is rebuilt for this server. Every row an
 * operation handles gets its outcome written into OperateResult and OperateMsg, and the returned
 * OperateInfo carries the counts that Print reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using BaiduApi;
using com.baidu.api.sem.pro.v3.creativeV3;
using NorraTor.Common;
using NorraTor.Entity;
using NorraTor.RENTETIX.Operate;
using SEAPICommons.common;
using Xunit;
using Xunit.Abstractions;

// the Baidu clients' address setting and RENTETIXCache are process-wide: one test class at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]
// RentetixTests' stand-ins write their data through FennoRix (the connection strings of app.config), which
// Mono's System.Web hides once any SOAP client has been made: that class runs first
[assembly: TestCollectionOrderer("NorraTor.RENTETIX.Tests.RentetixTestsFirst", "NorraTor.RENTETIX.Tests")]

namespace NorraTor.RENTETIX.Tests
{
    /// <summary>
    /// Its full name and assembly are the ones the TestCollectionOrderer attribute gives by string,
    /// so the two must stay in step.
    /// </summary>
    public class RentetixTestsFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            // Collections whose name ends in .RentetixTests sort first and the rest by name, so
            // X.OperateTests, X.RentetixTests and X.GoogleTests run as RentetixTests, GoogleTests,
            // OperateTests.
            return testCollections.OrderBy(c => c.DisplayName.EndsWith(".RentetixTests") ? 0 : 1).ThenBy(c => c.DisplayName);
        }
    }

    /// <summary>
    /// The bulk edits of Operate/* for the signed-in user's Baidu account "operate-account" (with its own
    /// token, so no default account is asked for), each test against a Baidu SEM API stand-in of its own
    /// (a fresh copy of its account file, signed in under that name) on a free port of 127.0.0.1.
    /// </summary>
    public class OperateTests : IDisposable
    {
        /// <summary>
        /// The name is used as the store's user name, the account's Accname and every row's
        /// AccName, so they all refer to one account.
        /// </summary>
        private const string Acc = "operate-account";
        private readonly ApiServer baidu;
        /// <summary>
        /// Shared with the server: the tests expect changes made by the operations to show up in
        /// this object, which Creative reads directly.
        /// </summary>
        private readonly AccountStore store;

        public OperateTests()
        {
            // Port 0 asks the system for a free port; the probe is released at once so ApiServer
            // can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Points the Baidu client's service address at this test's server port.
            com.baidu.api.sem.pro.v3.Properties.Settings.Default["SmsV3Url"] = "http://127.0.0.1:" + port + "/sem/sms/v3/";
            // Loaded anew for each test, so edits one test makes to the store are gone for the
            // next.
            store = AccountStore.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "account.xml"));
            store.UserName = Acc;
            baidu = new ApiServer(port, store);
            baidu.Start();
            // The account takes its password and token from the store so they match what the
            // server checks; the rows carry the same MediaID 1.
            UserInfoHelper.GetInstance().Account.CurUserAccountInfo = new List<ZallaBexInfo>
            {
                new ZallaBexInfo { Accid = 21, Accname = Acc, Accpass = store.Password, Token = store.Token, MediaId = 1, ChannelId = 1 },
            };
            // Dropping cached APIs makes the next GetAPIPro build one for this server instead of
            // reusing one tied to an earlier test's port.
            RENTETIXCache.ClearAPIsCache();
        }

        public void Dispose()
        {
            baidu.Dispose();
            RENTETIXCache.ClearAPIsCache();
        }

        /// <summary>
        /// Every access goes through the cache, so the API built on first use is reused for the
        /// rest of the test.
        /// </summary>
        private static CLService Service
        {
            get { return RENTETIXCache.GetAPIPro(Acc).clService; }
        }

        private static SEPlan Plan(string name)
        {
            // SingleOrDefault returns null when the plan is gone and throws if the name matched
            // twice.
            return Service.GetPlanByName(new[] { name }).SingleOrDefault();
        }

        private CreativeType Creative(string title)
        {
            // Reads the server's stored creatives rather than going through the API, finding them
            // by title; null when none matches.
            return store.Creatives.Rows.Cast<CreativeType>().SingleOrDefault(c => c.title == title);
        }

        private static void Print(string job, OperateInfo result, IEnumerable<OperateInfo> rows)
        {
            // ErrorNum is printed as ignored, because it counts rows turned down before anything
            // is sent, as the last test shows.
            Console.WriteLine("{0}: succeeded={1} failed={2} ignored={3} rows={4}", job, result.SucceedNum, result.FailNum, result.ErrorNum,
                string.Join(" | ", rows.Select(r => r.OperateResult + " " + r.OperateMsg)));
        }

        [Fact]
        public void AddPlan_CreatesThePlanWithBudgetAndPause()
        {
            // Budget and pause arrive as text: "88" must become 88, and the pause text 暂停 a paused
            // plan.
            List<OperateInfo> rows = new List<OperateInfo> { new PlanInfo { AccName = Acc, Name = "绿植租摆", Budget = "88", Pause = "暂停", MediaID = 1 } };
            OperateInfo result = new PlanOperate().AddPlan(rows);
            SEPlan plan = Plan("绿植租摆");
            Print("AddPlan", result, rows);
            Console.WriteLine("read back: id={0} budget={1} pause={2}", plan.PlanId, plan.Budget, plan.Pause);
            // Each row gets its outcome written back; 成功 is the result text checked throughout.
            Assert.Equal("成功", rows[0].OperateResult);
            Assert.Equal(88, plan.Budget);
            Assert.True(plan.Pause);
        }

        [Fact]
        public void UpdatePlan_ChangesBudgetAndPause()
        {
            // The update goes by plan name, and budget 150 with pause set are expected to replace
            // the loaded values.
            List<OperateInfo> rows = new List<OperateInfo> { new PlanInfo { AccName = Acc, Name = "鲜花速递", Budget = "150", Pause = "暂停", MediaID = 1 } };
            OperateInfo result = new PlanOperate().UpdatePlan(rows);
            SEPlan plan = Plan("鲜花速递");
            Print("UpdatePlan", result, rows);
            Console.WriteLine("read back: budget={0} pause={1}", plan.Budget, plan.Pause);
            // SucceedNum counts rows that went through, so one row here gives 1.
            Assert.Equal(1, result.SucceedNum);
            Assert.Equal(150, plan.Budget);
            Assert.True(plan.Pause);
        }

        [Fact]
        public void DeletePlan_RemovesThePlan()
        {
            List<OperateInfo> rows = new List<OperateInfo> { new PlanInfo { AccName = Acc, Name = "Gift Baskets", MediaID = 1 } };
            OperateInfo result = new PlanOperate().DeletePlan(rows);
            Print("DeletePlan", result, rows);
            Assert.Equal("成功", rows[0].OperateResult);
            Assert.Null(Plan("Gift Baskets"));
            // The other plan must survive, so the delete acts on the named plan only.
            Assert.NotNull(Plan("鲜花速递"));
        }

        [Fact]
        public void AddUnit_WithANewPlan_CreatesPlanAndUnit()
        {
            List<OperateInfo> rows = new List<OperateInfo> { new UnitInfo { AccName = Acc, PlanName = "多肉盆栽", Name = "桌面多肉", Pause = "启用", MediaID = 1 } };
            // With true passed, the call is expected to create the plan as well; the row gives no
            // budget or max price, yet the plan is expected at 50 and the unit at 0.1, and the
            // pause text 启用 leaves the unit running.
            OperateInfo result = new UnitOperate().AddUnit(rows, true);
            SEPlan plan = Plan("多肉盆栽");
            SEUnit unit = Service.GetUnitByUnitName("多肉盆栽", "桌面多肉");
            Print("AddUnit", result, rows);
            Console.WriteLine("read back: plan budget={0} pause={1}; unit id={2} max price={3} pause={4}", plan.Budget, plan.Pause, unit.UnitId, unit.MaxPrice, unit.Pause);
            Assert.Equal("成功", rows[0].OperateResult);
            Assert.Equal(50, plan.Budget);
            // Precision 3 compares to three decimal places, since prices are doubles.
            Assert.Equal(0.1, unit.MaxPrice, 3);
            Assert.False(unit.Pause);
        }

        [Fact]
        public void UpdateUnit_PausesTheUnit()
        {
            List<OperateInfo> rows = new List<OperateInfo> { new UnitInfo { AccName = Acc, PlanName = "鲜花速递", Name = "百合", Pause = "暂停", MediaID = 1 } };
            OperateInfo result = new UnitOperate().UpdateUnit(rows);
            SEUnit unit = Service.GetUnitByUnitName("鲜花速递", "百合");
            Print("UpdateUnit", result, rows);
            Console.WriteLine("read back: pause={0} max price={1}", unit.Pause, unit.MaxPrice);
            Assert.Equal("成功", rows[0].OperateResult);
            Assert.True(unit.Pause);
            // Only the pause is sent, so the max price is expected to keep the 1.8 the loaded data
            // holds for this unit.
            Assert.Equal(1.8, unit.MaxPrice, 3);
        }

        [Fact]
        public void DeleteUnit_RemovesTheUnit()
        {
            // Plan and unit names identify the unit; no id is given.
            List<OperateInfo> rows = new List<OperateInfo> { new UnitInfo { AccName = Acc, PlanName = "鲜花速递", Name = "百合", MediaID = 1 } };
            OperateInfo result = new UnitOperate().DeleteUnit(rows);
            Print("DeleteUnit", result, rows);
            Assert.Equal("成功", rows[0].OperateResult);
            Assert.Null(Service.GetUnitByUnitName("鲜花速递", "百合"));
            // The sibling unit 玫瑰 must stay.
            Assert.NotNull(Service.GetUnitByUnitName("鲜花速递", "玫瑰"));
        }

        [Fact]
        public void AddKeyword_InAnExistingUnit()
        {
            List<OperateInfo> rows = new List<OperateInfo>
            {
                new KeyWordInfo { AccName = Acc, PlanName = "鲜花速递", UnitName = "玫瑰", Name = "蓝色妖姬", Price = "2.6", MatchType = "PHRASE", RealURL = "http://www.example.com/blue", MediaID = 1 },
            };
            OperateInfo result = new KeywordOperate().AddKeyword(rows, false, false);
            // The row's Price text is expected back as 2.6 and its RealURL as PcDestinationUrl.
            SEKeyword kw = Service.GetKeywordByName("鲜花速递", "玫瑰", "蓝色妖姬");
            Print("AddKeyword", result, rows);
            Console.WriteLine("read back: id={0} price={1} match={2} url={3}", kw.KeywordId, kw.Price, kw.MatchType, kw.PcDestinationUrl);
            Assert.Equal("成功", rows[0].OperateResult);
            Assert.Equal(2.6, kw.Price, 3);
            Assert.Equal("PHRASE", kw.MatchType);
            Assert.Equal("http://www.example.com/blue", kw.PcDestinationUrl);
        }

        [Fact]
        public void UpdateKeyword_ChangesPriceAndPause()
        {
            List<OperateInfo> rows = new List<OperateInfo>
            {
                new KeyWordInfo { AccName = Acc, PlanName = "鲜花速递", UnitName = "玫瑰", Name = "玫瑰花", Price = "3.3", MatchType = "EXACT", Pause = "暂停", MediaID = 1 },
            };
            OperateInfo result = new KeywordOperate().UpdateKeyword(rows, false, false);
            SEKeyword kw = Service.GetKeywordByName("鲜花速递", "玫瑰", "玫瑰花");
            Print("UpdateKeyword", result, rows);
            Console.WriteLine("read back: price={0} pause={1}", kw.Price, kw.Pause);
            Assert.Equal("成功", rows[0].OperateResult);
            Assert.Equal(3.3, kw.Price, 3);
            Assert.True(kw.Pause);
        }

        // A unit just added has no keywords: a row for it is not found there, so it is added.
        [Fact]
        public void UpdateKeyword_InAUnitWithNoKeywords_AddsTheKeyword()
        {
            // The AddUnit result is not checked; the later assertions show whether it took.
            new UnitOperate().AddUnit(new List<OperateInfo> { new UnitInfo { AccName = Acc, PlanName = "鲜花速递", Name = "郁金香", Pause = "启用", MediaID = 1 } }, true);
            List<OperateInfo> rows = new List<OperateInfo>
            {
                new KeyWordInfo { AccName = Acc, PlanName = "鲜花速递", UnitName = "郁金香", Name = "紫色郁金香", Price = "1.9", MatchType = "EXACT", RealURL = "http://www.example.com/tulip", MediaID = 1 },
            };
            OperateInfo result = new KeywordOperate().UpdateKeyword(rows, false, false);
            SEKeyword kw = Service.GetKeywordByName("鲜花速递", "郁金香", "紫色郁金香");
            Print("UpdateKeyword into an empty unit", result, rows);
            // The null checks keep this diagnostic line from throwing before the assertions
            // report.
            Console.WriteLine("read back: id={0} price={1} match={2}", kw == null ? 0 : kw.KeywordId, kw == null ? 0 : kw.Price, kw == null ? null : kw.MatchType);
            Assert.Equal("成功", rows[0].OperateResult);
            Assert.Equal(1.9, kw.Price, 3);
        }

        [Fact]
        public void DeleteKeyword_RemovesTheKeyword()
        {
            List<OperateInfo> rows = new List<OperateInfo>
            {
                new KeyWordInfo { AccName = Acc, PlanName = "鲜花速递", UnitName = "玫瑰", Name = "红玫瑰", MatchType = "PHRASE", MediaID = 1 },
            };
            OperateInfo result = new KeywordOperate().DeleteKeyword(rows);
            Print("DeleteKeyword", result, rows);
            Assert.Equal("成功", rows[0].OperateResult);
            Assert.Null(Service.GetKeywordByName("鲜花速递", "玫瑰", "红玫瑰"));
            // Only the named keyword goes, and 玫瑰花 in the same unit must remain.
            Assert.NotNull(Service.GetKeywordByName("鲜花速递", "玫瑰", "玫瑰花"));
        }

        [Fact]
        public void AddCreative_InAnExistingUnit()
        {
            List<OperateInfo> rows = new List<OperateInfo>
            {
                new CreativeInfo { AccName = Acc, PlanName = "鲜花速递", UnitName = "百合", Name = "{百合花}清香满屋", Description1 = "新鲜百合", Description2 = "次日送达",
                    DestinationUrl = "http://www.example.com/lily", DisplayUrl = "www.example.com", MediaID = 1 },
            };
            OperateInfo result = new CreativeOperate().AddCreative(rows, false);
            CreativeType added = Creative("{百合花}清香满屋");
            Print("AddCreative", result, rows);
            Console.WriteLine("read back: id={0} unit={1} description1={2} url={3}", added.creativeId, added.adgroupId, added.description1, added.pcDestinationUrl);
            Assert.Equal("成功", rows[0].OperateResult);
            // 2002 is the id the loaded data gives unit 百合, so the creative was filed under the
            // named unit.
            Assert.Equal(2002, added.adgroupId);
            Assert.Equal("新鲜百合", added.description1);
            Assert.Equal("http://www.example.com/lily", added.pcDestinationUrl);
        }

        [Fact]
        public void UpdateCreative_ByName_ChangesTheCreativeWithThatTitle()
        {
            List<OperateInfo> rows = new List<OperateInfo>
            {
                new CreativeInfo { AccName = Acc, PlanName = "鲜花速递", UnitName = "玫瑰", Name = "{玫瑰花}当天送达", Description1 = "11朵红玫瑰", Description2 = "一小时送到",
                    DestinationUrl = "http://www.example.com/rose-11", DisplayUrl = "www.example.com", Pause = "暂停", MediaID = 1 },
            };
            // No creative id is given, so the row's title alone must lead to creative 4001.
            OperateInfo result = new CreativeOperate().UpdateCreative(rows);
            CreativeType rose = Creative("{玫瑰花}当天送达");
            Print("UpdateCreative", result, rows);
            Console.WriteLine("read back: id={0} description1={1} url={2} pause={3}", rose.creativeId, rose.description1, rose.pcDestinationUrl, rose.pause);
            Assert.Equal("成功", rows[0].OperateResult);
            Assert.Equal(4001, rose.creativeId);
            Assert.Equal("11朵红玫瑰", rose.description1);
            Assert.Equal("http://www.example.com/rose-11", rose.pcDestinationUrl);
            Assert.True(rose.pause);
        }

        [Fact]
        public void DeleteCreative_ByName_RemovesTheCreativeWithThatTitle()
        {
            List<OperateInfo> rows = new List<OperateInfo> { new CreativeInfo { AccName = Acc, PlanName = "鲜花速递", UnitName = "玫瑰", Name = "{玫瑰花}当天送达", MediaID = 1 } };
            OperateInfo result = new CreativeOperate().DeleteCreative(rows);
            Print("DeleteCreative", result, rows);
            Assert.Equal("成功", rows[0].OperateResult);
            // Creative searches the server's store, so a null here means the creative was deleted
            // there.
            Assert.Null(Creative("{玫瑰花}当天送达"));
        }

        [Fact]
        public void NegativeWords_OnPlan_AddedAndRemoved()
        {
            List<OperateInfo> add = new List<OperateInfo>
            {
                new NegativeInfo { AccName = Acc, PlanName = "鲜花速递", NegativeWord = "二手", NegativeWordMatchType = "否定", MediaID = 1 },
                new NegativeInfo { AccName = Acc, PlanName = "鲜花速递", NegativeWord = "鲜花图片", NegativeWordMatchType = "精确否定", MediaID = 1 },
            };
            // Words marked 否定 are expected in NegativeWords and those marked 精确否定 in
            // ExactNegativeWords, each appended after the plan's existing words: 免费 and 图片 then
            // 二手, and 鲜花批发 then 鲜花图片.
            OperateInfo added = new NegativeOperate().UpdatePlan(add, true);
            SEPlanBaiduV2 plan = Plan("鲜花速递");
            Print("negative words on plan, add", added, add);
            Console.WriteLine("read back: negative={0} exact={1}", string.Join(",", plan.NegativeWords), string.Join(",", plan.ExactNegativeWords));
            Assert.Equal(new[] { "免费", "图片", "二手" }, plan.NegativeWords);
            Assert.Equal(new[] { "鲜花批发", "鲜花图片" }, plan.ExactNegativeWords);

            List<OperateInfo> del = new List<OperateInfo> { new NegativeInfo { AccName = Acc, PlanName = "鲜花速递", NegativeWord = "免费", NegativeWordMatchType = "否定", MediaID = 1 } };
            // With false the same call removes, and dropping 免费 leaves 图片 and 二手 in their order.
            OperateInfo removed = new NegativeOperate().UpdatePlan(del, false);
            Print("negative words on plan, remove", removed, del);
            Assert.Equal(new[] { "图片", "二手" }, ((SEPlanBaiduV2)Plan("鲜花速递")).NegativeWords);
        }

        [Fact]
        public void NegativeWords_OnUnit_Added()
        {
            List<OperateInfo> rows = new List<OperateInfo>
            {
                new NegativeInfo { AccName = Acc, PlanName = "鲜花速递", UnitName = "玫瑰", IsSetNegativeForUnit = true, NegativeWord = "塑料玫瑰", NegativeWordMatchType = "否定", MediaID = 1 },
            };
            // The row names a unit and sets IsSetNegativeForUnit, and the word is expected on unit
            // 玫瑰 after its existing 假花.
            OperateInfo result = new NegativeOperate().UpdateUnit(rows, true);
            SEUnit unit = Service.GetUnitByUnitName("鲜花速递", "玫瑰");
            Print("negative words on unit", result, rows);
            Console.WriteLine("read back: negative={0}", string.Join(",", unit.NegativeWords));
            Assert.Equal("成功", rows[0].OperateResult);
            Assert.Equal(new[] { "假花", "塑料玫瑰" }, unit.NegativeWords);
        }

        [Fact]
        public void AddKeyword_UnitMissing_RowIgnoredAndNothingSent()
        {
            List<OperateInfo> rows = new List<OperateInfo>
            {
                new KeyWordInfo { AccName = Acc, PlanName = "鲜花速递", UnitName = "康乃馨", Name = "康乃馨花束", Price = "1", MatchType = "EXACT", RealURL = "http://www.example.com/c", MediaID = 1 },
                new KeyWordInfo { AccName = Acc, PlanName = "没有的计划", UnitName = "康乃馨", Name = "康乃馨花束", Price = "1", MatchType = "EXACT", RealURL = "http://www.example.com/c", MediaID = 1 },
            };
            // The first row names a unit missing from an existing plan, the second a plan that
            // does not exist; each gets its own message and both count in ErrorNum.
            OperateInfo result = new KeywordOperate().AddKeyword(rows, false, false);
            Print("AddKeyword refused", result, rows);
            Assert.Equal("推广单元不存在", rows[0].OperateMsg);
            Assert.Equal("推广计划不存在", rows[1].OperateMsg);
            Assert.Equal(2, result.ErrorNum);
            // GetUnitIdByName gives 0 here, showing the refused rows created no unit.
            Assert.Equal(0, Service.GetUnitIdByName("鲜花速递", "康乃馨"));
        }
    }
}
