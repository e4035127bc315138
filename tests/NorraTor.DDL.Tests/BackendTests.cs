using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using MySql.Data.MySqlClient;
using NorraTor.Common;
using NorraTor.Entity;
using Xunit;

// the test classes start the backend stand-in on the same fixed port and share the signed-in user: one after another
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NorraTor.DDL.Tests
{
    /// <summary>
    /// Writes the default accounts of a cid of this run through FennoRix, then starts the backend
    /// stand-in (mono Backend.exe) on 127.0.0.1:18086, the default address of the service settings,
    /// with the users "admin" (the header of the default-account call) and "user1" of that cid.
    /// </summary>
    public class BackendFixture : IDisposable
    {
        public readonly int Cid = (int)(DateTime.UtcNow.Ticks / 10000000 % 100000000) + 100000000;
        public readonly int MediaId;
        private readonly Process backend;

        public BackendFixture()
        {
            // FennoRix writes dates in the thread culture's form, as on the zh-CN servers it was written for
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            MediaId = 1000 + Cid % 1000;
            // written straight to MariaDB: once a SOAP client is made, the test host no longer reads the app.config's connection strings
            using (MySqlConnection conn = new MySqlConnection(AdministrationBackend.ConnectionString))
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(
                    "INSERT INTO AD_BASE.Account (cid,accid,accname,accpass,token,devtoken,mediaid,channelid,clientid,mccname,mccpass,mccclientid,budget,balance,errcode,errmsg,quota,pause,deleteflag,createtime,updatetime) "
                    + "SELECT @cid,IFNULL(MAX(accid),0)+1,@name,'p',@token,@dev,@media,@channel,'','','','',0,0,0,'',0,0,0,NOW(),NOW() FROM AD_BASE.Account", conn);
                foreach (object[] row in new[] { new object[] { "g" + Cid, "tok", "dev" + Cid, 3 }, new object[] { "other" + Cid, "", "", 4 } })
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@cid", Cid);
                    cmd.Parameters.AddWithValue("@name", row[0]);
                    cmd.Parameters.AddWithValue("@token", row[1]);
                    cmd.Parameters.AddWithValue("@dev", row[2]);
                    cmd.Parameters.AddWithValue("@media", MediaId);
                    cmd.Parameters.AddWithValue("@channel", row[3]);
                    cmd.ExecuteNonQuery();
                }
            }

            string users = Path.Combine(Path.GetTempPath(), "backend-users-" + Cid + ".txt");
            File.WriteAllText(users, "admin\tYOUR_DEFAULT_ACCOUNT_PASSWORD\t1\t" + Cid + "\tdefault\t1\nuser1\tpw1\t7\t" + Cid + "\tcustomer\t2\n");
            backend = Start("Backend.exe 18086 " + users);
        }

        /// <summary>The backend stand-in started with these arguments, once it listens.</summary>
        internal static Process Start(string arguments)
        {
            // it exits at once while the port is taken (another test project's backend): wait and start again
            for (int i = 0; i < 60; i++)
            {
                Process p = Process.Start(new ProcessStartInfo("mono", arguments)
                {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
                });
                if (p.StandardOutput.ReadLine() != null)   // the line it writes once it listens
                    return p;
                Thread.Sleep(1000);
            }
            return null;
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
            // the list is kept per media: the same channel again gets the same list, another channel its own
            Assert.Same(accounts, new DataReader().GetAGDefaultAccount(backend.MediaId, 3));
            Assert.Equal("other" + backend.Cid, Assert.Single(new DataReader().GetAGDefaultAccount(backend.MediaId, 4)).Accname);
        }
    }
}
