/*
 * LoginTests inserts an Account row under a run-specific cid into the local AD_BASE database and
 * writes a tab-separated users file. It then starts Backend.exe under mono on port 18086 to serve
 * that file, and calls FrmLogin.Login against it. Dispose kills the backend and deletes the users
 * file. TimingTaskManagerTests checks that the TimingTaskManager singleton fires a daily task due
 * two seconds ahead, then moves it to the next day and reports it as missed once its run time has
 * passed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using MySql.Data.MySqlClient;
using NorraTor.Common;
using NorraTor.Entity;
using NorraTor.Login;
using CymeLix.Entity;
using CymeLix.Utils.Common;
using Xunit;

namespace CymeLix.Tests
{
    /// <summary>
    /// Sign-in as the program does it, against the backend stand-in (mono Backend.exe on 127.0.0.1:18086,
    /// NorraTor.DDL's default address) with a user of this run whose customer has one Baidu account in
    /// the local MariaDB.
    /// </summary>
    public class LoginTests : IDisposable
    {
        /// <summary>
        /// The UTC time in whole seconds, modulo 100,000,000, plus 400,000,000. For example,
        /// ...12345678 seconds gives 412345678.
        /// </summary>
        private readonly int cid = (int)(DateTime.UtcNow.Ticks / 10000000 % 100000000) + 400000000;
        private readonly string users = Path.GetTempFileName();
        private readonly Process backend;

        public LoginTests()
        {
            using (MySqlConnection conn = new MySqlConnection("Server=127.0.0.1;Port=3306;Database=AD_BASE;Uid=fennorix;Pwd=fennorix;SslMode=None;CharSet=utf8mb4"))
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand("INSERT INTO Account (cid,accid,accname,accpass,token,devtoken,mediaid,channelid,clientid,mccname,mccpass,mccclientid," +
                    "budget,balance,errcode,errmsg,quota,pause,deleteflag,createtime,updatetime) VALUES (@cid,@cid,@name,'pw','tok','dev',1,1,'','','','',0,0,0,'',0,0,0,NOW(),NOW())", conn);
                cmd.Parameters.AddWithValue("@cid", cid);
                cmd.Parameters.AddWithValue("@name", "acc" + cid);
                cmd.ExecuteNonQuery();
            }
            // A single user line: name, password, 77, the cid and "customer". Later assertions
            // expect 77 as UserCID and the cid as CustomerCID.
            File.WriteAllText(users, "user" + cid + "\tsecret\t77\t" + cid + "\tcustomer\t2\n");
            // it exits at once while another test project's backend holds the port: wait and start again
            for (int i = 0; backend == null && i < 60; i++)
            {
                Process p = Process.Start(new ProcessStartInfo("mono", "Backend.exe 18086 " + users)
                {
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
                });
                // A started backend writes a line to standard output. ReadLine returns null when
                // the output ends because the process exited, which leads to a retry after a
                // one-second pause, up to 60 tries.
                if (p.StandardOutput.ReadLine() != null) backend = p;
                else Thread.Sleep(1000);
            }
        }

        public void Dispose()
        {
            backend.Kill();
            backend.WaitForExit();
            File.Delete(users);
        }

        [Fact]
        public void Login_FillsTheUserAndTheCustomersAccounts_WrongPasswordRefused()
        {
            string msg = null;
            Assert.True(FrmLogin.Login("user" + cid, "secret", "V1.9.1", ref msg));

            UserAccount account = UserInfoHelper.GetInstance().Account;
            // The login must fill the user name, both cids and a license that is not effective,
            // and return exactly one account.
            Assert.Equal(new object[] { "user" + cid, 77, cid, false }, new object[] { account.UserName, account.UserCID, account.CustomerCID, account.CurUserRoleLicense.LicenseInfo.Effective });
            ZallaBexInfo acc = Assert.Single(account.CurUserAccountInfo);
            Assert.Equal(new object[] { cid, "acc" + cid, 1 }, new object[] { acc.Accid, acc.Accname, acc.SE });

            // A wrong password makes Login return false and set the message to "密码错误。".
            Assert.False(FrmLogin.Login("user" + cid, "wrong", "V1.9.1", ref msg));
            Assert.Equal("密码错误。", msg);
        }
    }

    public class TimingTaskManagerTests
    {
        [Fact]
        public void DueTask_FiresTheCallback_ThenMovesToTheNextDay()
        {
            TimingTaskInfo info = new TimingTaskInfo { Status = 1 };
            DateTime at = DateTime.Now.AddSeconds(2);
            // Rule type 1 with a time two seconds ahead, in the same "H:mm:ss" form the window
            // stores.
            info.TimingRule = info.GenTimingRuleString(1, at.ToString("H:mm:ss"), "", "");
            info.RunningTime = info.GetNextRunTime();
            ManualResetEvent fired = new ManualResetEvent(false);
            TimingTaskManager manager = TimingTaskManager.GetInstance();
            // The callback only signals the event, so WaitOne below shows that the timer fired
            // within 10 seconds.
            manager.InitTimer(_ => fired.Set());
            manager.InitTimingTaskInfo(info);

            Assert.False(manager.IsSomeTimingTaskNotExecute);
            manager.TimerStart();
            Assert.True(fired.WaitOne(10000));

            // After firing, the next run time moves to the following day.
            manager.TimerChangeNextRunningTime();
            Assert.Equal(at.Date.AddDays(1), info.RunningTime.Date);
            Assert.False(manager.IsSomeTimingTaskNotExecute);
            // a run time that has passed counts as missed
            info.RunningTime = DateTime.Now.AddMinutes(-1);
            Assert.True(manager.IsSomeTimingTaskNotExecute);
        }
    }
}
