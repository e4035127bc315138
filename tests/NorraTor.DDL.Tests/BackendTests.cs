using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using FennoRix.Operation;
using NorraTor.Common;
using NorraTor.Entity;
using Xunit;

namespace NorraTor.DDL.Tests
{
    /// <summary>
    /// Writes the default accounts of a cid of this run through FennoRix, then starts the backend
    /// stand-in (mono Backend.exe) on 127.0.0.1:18086, the default address of the service settings,
    /// with the users "admin" (the header of the default-account call) and "user1" of that cid.
    /// </summary>
    public class BackendFixture : IDisposable
    {
        public readonly int Cid = (int)(DateTime.UtcNow.Ticks / 10000000 % 100000000) + 1;
        public readonly int MediaId;
        private readonly Process backend;

        public BackendFixture()
        {
            // FennoRix writes dates in the thread culture's form, as on the zh-CN servers it was written for
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            MediaId = 1000 + Cid % 1000;
            AccountOperator op = new AccountOperator();
            // new accids are MAX(accid)+1 of the table, which must hold a row
            op.AddAccount(new FennoRix.Entity.Account { AccName = "seed", CreateTime = DateTime.Now, UpdateTime = DateTime.Now }, 0);
            op.AddAccount(new FennoRix.Entity.Account { AccName = "g" + Cid, AccPass = "p", DevToken = "dev" + Cid, Token = "tok", MediaId = MediaId, ChannelId = 3,
                CreateTime = DateTime.Now, UpdateTime = DateTime.Now }, Cid);
            op.AddAccount(new FennoRix.Entity.Account { AccName = "other" + Cid, MediaId = MediaId, ChannelId = 4, CreateTime = DateTime.Now, UpdateTime = DateTime.Now }, Cid);

            string users = Path.Combine(Path.GetTempPath(), "backend-users-" + Cid + ".txt");
            File.WriteAllText(users, "admin\tYOUR_DEFAULT_ACCOUNT_PASSWORD\t1\t" + Cid + "\tdefault\t1\nuser1\tpw1\t7\t" + Cid + "\tcustomer\t2\n");
            // it exits at once while the port is taken (another test project's backend): wait and start again
            for (int i = 0; backend == null && i < 60; i++)
            {
                Process p = Process.Start(new ProcessStartInfo("mono", "Backend.exe 18086 " + users)
                {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
                });
                if (p.StandardOutput.ReadLine() != null)   // the line it writes once it listens
                    backend = p;
                else
                    Thread.Sleep(1000);
            }
        }

        public void Dispose()
        {
            backend.Kill();
            backend.WaitForExit();
        }
    }

    /// <summary>The test classes that use the backend stand-in share one, and run one after another (the signed-in user is one for the program).</summary>
    [CollectionDefinition("Backend")]
    public class BackendCollection : ICollectionFixture<BackendFixture>
    {
    }

    [Collection("Backend")]
    public class BackendTests
    {
        private readonly BackendFixture backend;

        public BackendTests(BackendFixture backend)
        {
            this.backend = backend;
        }

        [Fact]
        public void AGUserValid_SignsInAndKeepsTheHeader_LicenceNotEffective()
        {
            LoginStatus status = new DataReader().AGUserValid("user1", "pw1", 2, "1.0");

            Assert.Equal(StatusCode.SUCC, status.StatusCode);
            Assert.Equal(7, status.UserId);
            CusRoleLicense licence = Assert.Single(status.CusRoleLicensList);
            Assert.Equal(backend.Cid, licence.Cid);
            Assert.False(licence.LicenseInfo.Effective);
            Assert.Equal(1, licence.LicenseInfo.ProductId);
            Assert.Equal("user1", UserInfoHelper.GetInstance().Account.AuthHeader.UserID);
        }

        [Fact]
        public void AGUserValid_WrongPasswordAndUnknownUser_Fail()
        {
            LoginStatus wrong = new DataReader().AGUserValid("user1", "bad", 2, "1.0");
            Assert.Equal(StatusCode.FAIL, wrong.StatusCode);
            Assert.Equal(ErrCode.INCORRECT_PWD, wrong.ErrCode);
            Assert.Null(wrong.CusRoleLicensList);

            Assert.Equal(ErrCode.USER_NOT_EXIST, new DataReader().AGUserValid("nobody", "x", 2, "1.0").ErrCode);
        }

        [Fact]
        public void GetAGDefaultAccount_ReadsTheMediaAndChannel_ThenAnswersFromTheCache()
        {
            List<ZallaBexInfo> accounts = new DataReader().GetAGDefaultAccount(backend.MediaId, 3);

            ZallaBexInfo account = Assert.Single(accounts);
            Assert.Equal("g" + backend.Cid, account.Accname);
            Assert.Equal("dev" + backend.Cid, account.DeveloperToken);
            Assert.Equal("tok", account.AuthToken);
            // the list is kept per media: another channel of the same media gets the same list
            Assert.Same(accounts, new DataReader().GetAGDefaultAccount(backend.MediaId, 4));
        }
    }
}
