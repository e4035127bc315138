/*
 * Sets up one shared fixture and runs the RENTETIX layer against it. The fixture records an
 * account for this run through AccountOperator and launches Backend.exe under mono on port 18086
 * with a users file naming that account. It also starts an ApiServer on a free loopback port, aims
 * the v3 clients' SmsV3Url at it, and fills the signed-in user's account list. The tests then call
 * RENTETIXCache lookups, RENTETIX keyword calls and KeywordOperate.UpdateKeywordBid, which all
 * reach the ApiServer's data. All tests of the class share one fixture, so any bids, list entries
 * or cache that one test changes are what later tests see.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BaiduApi;
using FennoRix.Operation;
using NorraTor.Common;
using NorraTor.Entity;
using NorraTor.RENTETIX.Operate;
using SEAPICommons.common;
using Xunit;

namespace NorraTor.RENTETIX.Tests
{
    /// <summary>
    /// Writes a Baidu default account of a customer of this run (its token is the Baidu stand-in's)
    /// through FennoRix and starts the backend stand-in (mono Backend.exe) on 127.0.0.1:18086, the default
    /// address of NorraTor.DDL's settings; starts the Baidu SEM API stand-in on a free port of
    /// 127.0.0.1 that the v3 clients' address setting is pointed at. The signed-in user's accounts:
    /// "demo-account" (the Baidu stand-in's account, no token of its own) and "ghost-account".
    /// </summary>
    public class StandIns : IDisposable
    {
        /// <summary>
        /// Held so Dispose can kill it; it is set only once a started process writes a first line
        /// to standard output.
        /// </summary>
        private readonly Process backend;
        private readonly ApiServer baidu;

        public StandIns()
        {
            // Sets the culture of the constructing thread, so formatting and parsing done on it
            // follow zh-CN.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            // Ticks divided by 10,000,000 are whole seconds, so the id changes each second. The
            // remainder below 100,000,000 plus 200,000,000 keeps it between 200,000,000 and
            // 299,999,999, inside int range; for example, a remainder of 12,345,678 gives
            // 212,345,678.
            int cid = (int)(DateTime.UtcNow.Ticks / 10000000 % 100000000) + 200000000;
            AccountOperator op = new AccountOperator();
            op.AddAccount(new FennoRix.Entity.Account { AccName = "seed", CreateTime = DateTime.Now, UpdateTime = DateTime.Now }, 0);
            // The run's own account carries demo-token, the same token the API tests send for
            // demo-account, and goes in with cid as the second argument.
            op.AddAccount(new FennoRix.Entity.Account { AccName = "proxy" + cid, Token = "demo-token", MediaId = 1, ChannelId = 1,
                CreateTime = DateTime.Now, UpdateTime = DateTime.Now }, cid);
            string users = Path.Combine(Path.GetTempPath(), "rentetix-users-" + cid + ".txt");
            // One tab-separated line for user admin ending in this run's cid; Backend.exe gets the
            // file's path after the port.
            File.WriteAllText(users, "admin\tYOUR_DEFAULT_ACCOUNT_PASSWORD\t1\t" + cid + "\tdefault\t1\n");
            // it exits at once while the port is taken (another test project's backend): wait and start again
            for (int i = 0; backend == null && i < 60; i++)
            {
                // Output is redirected so its first line can serve as the sign that the backend is
                // up. ReadLine blocks until a line arrives or the stream closes at exit, and
                // returns null then, which leads to a one-second wait and a new try, up to 60 in
                // all.
                Process p = Process.Start(new ProcessStartInfo("mono", "Backend.exe 18086 " + users)
                {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
                });
                if (p.StandardOutput.ReadLine() != null)
                    backend = p;
                else
                    Thread.Sleep(1000);
            }

            // Binding to port 0 makes the system pick a free port, and stopping the listener
            // releases it for the ApiServer to bind.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // Settings.Default is shared by the whole process, so the v3 clients created after
            // this call reach this ApiServer.
            com.baidu.api.sem.pro.v3.Properties.Settings.Default["SmsV3Url"] = "http://127.0.0.1:" + port + "/sem/sms/v3/";
            // Loaded from data/account.xml beside the test binaries; the keyword row added next
            // lives only in this in-memory store.
            AccountStore store = AccountStore.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "account.xml"));
            // a keyword without a bid of its own, in the unit 百合 (max price 1.8)
            store.Keywords.Rows.Add(new com.baidu.api.sem.pro.v3.keywordV3.KeywordType { keywordId = 3009, adgroupId = 2002, keyword = "香水百合", matchType = 1, status = 41 });
            // Started after the row is added, so the server serves the store with it.
            baidu = new ApiServer(port, store);
            baidu.Start();

            // RENTETIXCache lookups read this list, keyed by Accname; ids 11 and 12 are what
            // GetAccID returns for these two names.
            UserInfoHelper.GetInstance().Account.CurUserAccountInfo = new List<ZallaBexInfo>
            {
                new ZallaBexInfo { Accid = 11, Accname = "demo-account", Accpass = "demo-password", Token = "", MediaId = 1, ChannelId = 1 },
                new ZallaBexInfo { Accid = 12, Accname = "ghost-account", Accpass = "x", Token = "t", MediaId = 1, ChannelId = 1 },
            };
        }

        public void Dispose()
        {
            baidu.Dispose();
            // Killed and waited on so port 18086 is free before another test project's backend
            // tries it.
            backend.Kill();
            backend.WaitForExit();
        }
    }

    /// <summary>
    /// xUnit builds one StandIns before the first test of this class and disposes it after the
    /// last.
    /// </summary>
    public class RentetixTests : IClassFixture<StandIns>
    {
        [Fact]
        public void GetAPIPro_AccountWithoutToken_WorksWithTheDefaultAccountsToken()
        {
            string msg = string.Empty;
            // the account has no token: Baidu accepts it only with the default account's
            RENTETIX api = RENTETIXCache.GetAPIPro(" Demo-Account ", ref msg);

            Assert.NotNull(api);
            Assert.Equal(string.Empty, msg);
            Assert.Equal(new[] { "example.com" }, api.OpenDomains);
            // The same instance comes back for the plain name, so GetAPIPro keeps one RENTETIX per
            // account.
            Assert.Same(api, RENTETIXCache.GetAPIPro("demo-account"));
            Assert.True(RENTETIXCache.AccountValidate("DEMO-ACCOUNT"));
        }

        [Fact]
        public void GetAPIPro_RefusedAccounts_GiveTheirMessages()
        {
            string msg = string.Empty;
            // refused with its own token and then with the default account's: nothing is kept
            Assert.Null(RENTETIXCache.GetAPIPro("ghost-account", ref msg));
            Assert.StartsWith("账户ghost-account请输入有效的用户名!", msg);
            // A name absent from CurUserAccountInfo fails validation with its own message.
            Assert.False(RENTETIXCache.AccountValidate("not-linked", ref msg));
            Assert.StartsWith("填写的账户不在您AG系统链接的账户列表里", msg);
            // The prompt text of an unselected choice is rejected with yet another message.
            Assert.False(RENTETIXCache.AccountValidate("请选择账户", ref msg));
            Assert.Equal("请选择帐户！", msg);
        }

        [Fact]
        public void GetAccountInfo_GivesBalance_WrongPasswordGivesTheMessage()
        {
            RENTETIX api = new RENTETIX();
            string msg = string.Empty;
            api.SetAuthHead(new ZallaBexInfo { Accname = "demo-account", Accpass = "demo-password", Token = "demo-token", MediaId = 1 });
            // 5230.5 is the balance that account.xml holds for demo-account.
            Assert.Equal(5230.5, api.GetAccountInfo(ref msg).Balance);
            Assert.Equal(string.Empty, msg);

            api.SetAuthHead(new ZallaBexInfo { Accname = "demo-account", Accpass = "wrong", Token = "demo-token", MediaId = 1 });
            // A wrong password still returns an object, so only msg tells the failure apart.
            Assert.NotNull(api.GetAccountInfo(ref msg));
            Assert.Equal("账户demo-account密码错误，请重新输入！", msg);
        }

        [Fact]
        public void AccountLookups_ReadTheUsersAccounts_ChangesAfterClearAPIsCache()
        {
            // GetAccID trims and ignores case like GetAPIPro. GetSE gives the MediaId, or -1 for
            // an unknown name, and GetAccName gives an empty string for an unknown id.
            Assert.Equal(11, RENTETIXCache.GetAccID(" DEMO-account"));
            Assert.Equal("demo-account", RENTETIXCache.GetAccName(11));
            Assert.Equal(1, RENTETIXCache.GetSE("demo-account"));
            Assert.Equal(-1, RENTETIXCache.GetSE("nobody"));
            Assert.Equal(string.Empty, RENTETIXCache.GetAccName(99));

            UserInfoHelper.GetInstance().Account.CurUserAccountInfo.Add(new ZallaBexInfo { Accid = 13, Accname = "added", MediaId = 3 });
            // An entry added straight to the list is not seen until ClearAPIsCache runs, so the
            // lookups read cached data.
            Assert.Equal(-1, RENTETIXCache.GetAccID("added"));
            RENTETIXCache.ClearAPIsCache();
            Assert.Equal(13, RENTETIXCache.GetAccID("added"));
        }

        [Fact]
        public void KeywordBidPauseAndStatus_ByNames()
        {
            RENTETIX api = RENTETIXCache.GetAPIPro("demo-account");
            double price;
            string status;
            // The bid and the pause go out by plan, unit and keyword names, and the read-back
            // shows both, the pause as the status text.
            Assert.True(api.SetKeywordBid("鲜花速递", "玫瑰", "红玫瑰", 3.1));
            Assert.True(api.SetKeywordPause("鲜花速递", "玫瑰", "红玫瑰", true));
            Assert.True(api.GetKeywordBid("鲜花速递", "玫瑰", "红玫瑰", out price, out status));
            Assert.Equal(3.1, price, 3);
            Assert.Equal("暂停推广", status);

            // The row added in the fixture has no bid, so the reading falls back to its unit's
            // price.
            Assert.True(api.GetKeywordBid("鲜花速递", "百合", "香水百合", out price));
            Assert.Equal(1.8, price, 3);
            Assert.True(api.GetKeywordStatus("鲜花速递", "玫瑰", "玫瑰花", out status));
            Assert.Equal("有效", status);
            // A keyword name absent from the unit makes both readers return false.
            Assert.False(api.GetKeywordStatus("鲜花速递", "玫瑰", "白玫瑰", out status));
            Assert.False(api.GetKeywordBid("鲜花速递", "玫瑰", "白玫瑰", out price));
        }

        [Fact]
        public void SetKeywordBid_RightAfterSetAuthHead_ChangesTheBidOfThatAccountOnly()
        {
            ZallaBexInfo demo = new ZallaBexInfo { Accname = "demo-account", Accpass = "demo-password", Token = "demo-token", MediaId = 1 };
            RENTETIX api = new RENTETIX();
            RENTETIX reader = new RENTETIX();
            // reader stays on demo-account throughout, so it shows what that account's bid really
            // is.
            reader.SetAuthHead(demo);
            double price;

            api.SetAuthHead(demo);
            Assert.True(api.SetKeywordBid("鲜花速递", "玫瑰", "玫瑰花", 2.7));
            Assert.True(reader.GetKeywordBid("鲜花速递", "玫瑰", "玫瑰花", out price));
            Assert.Equal(2.7, price, 3);

            // the same object set to another account: its bids no longer go out as demo-account
            api.SetAuthHead(new ZallaBexInfo { Accname = "ghost-account", Accpass = "x", Token = "t", MediaId = 1 });
            // Its result is not checked; what matters is that 2.7 survives.
            api.SetKeywordBid("鲜花速递", "玫瑰", "玫瑰花", 4.4);
            Assert.True(reader.GetKeywordBid("鲜花速递", "玫瑰", "玫瑰花", out price));
            Assert.Equal(2.7, price, 3);
        }

        [Fact]
        public void UpdateKeywordBid_RelativeBid_RowResults()
        {
            List<OperateInfo> rows = new List<OperateInfo>
            {
                new KeyWordInfo { LineNum = 0, AccName = "Demo-Account", PlanName = "鲜花速递", UnitName = "百合", Name = "百合花", MatchType = "BROAD", Bid = "^10%", MediaID = 1 },
                new KeyWordInfo { LineNum = 1, AccName = "Demo-Account", PlanName = "鲜花速递", UnitName = "玫瑰", Name = "白玫瑰", MatchType = "EXACT", Bid = "2", MediaID = 1 },
                new KeyWordInfo { LineNum = 2, AccName = "not-linked", PlanName = "鲜花速递", UnitName = "玫瑰", Name = "玫瑰花", MatchType = "EXACT", Bid = "2", MediaID = 1 },
            };
            // One call handles every row and returns counts of successes and errors, while each
            // row gets its own result and message.
            OperateInfo result = new KeywordOperate().UpdateKeywordBid(rows);

            KeyWordInfo lily = (KeyWordInfo)rows[0];
            Assert.Equal("成功", lily.OperateResult);
            // OldPrice is the bid before the change, at two decimals, and ^10% raises it by ten
            // percent: 1.50 × 1.10 = 1.65.
            Assert.Equal("1.50", lily.OldPrice);
            double price;
            Assert.True(RENTETIXCache.GetAPIPro("demo-account").GetKeywordBid("鲜花速递", "百合", "百合花", out price));
            Assert.Equal(1.65, price, 3);
            // The account is linked, but the unit has no such keyword.
            Assert.Equal("关键词不存在", rows[1].OperateMsg);
            Assert.StartsWith("填写的账户不在您AG系统链接的账户列表里", rows[2].OperateMsg);
            Assert.Equal(1, result.SucceedNum);
            // Both failed rows count as errors: the missing keyword and the unlinked account.
            Assert.Equal(2, result.ErrorNum);
        }
    }
}
