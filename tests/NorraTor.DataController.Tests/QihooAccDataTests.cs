/*
 * Checks the 360 path from API to local database. The constructor points the UserInfoHelper
 * singleton at a new data folder, registers one media-10 account with a password and clears the
 * API cache. It also starts an API server on a free port, serving accounts loaded from
 * data/qihoo.xml, and writes that address into the QihooApiHost app setting. The test downloads
 * the all-objects CSV through CLService, runs the account tree's plan import and compares regions,
 * schedule, pause, negative words, keyword count and creative text with the loaded data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using NorraTor.Common;
using NorraTor.DataController;
using NorraTor.Entity;
using NorraTor.RENTETIX;
using SEAPICommons.common;
using SEAPICommons.common.Entity;
using Xunit;

namespace NorraTor.DataController.Tests
{
    /// <summary>
    /// A signed-in user whose 360 account (media 10) "demo-360" is the 360 API stand-in's, started on a free port of
    /// 127.0.0.1 that the QihooApiHost setting is pointed at; the local databases in a new data folder.
    /// </summary>
    public class QihooAccDataTests : IDisposable
    {
        private const string Acc = "demo-360";
        private readonly string dataPath;
        private readonly QihooApi.ApiServer server;
        /// <summary>
        /// Kept as a field so the test can compare the imported schedule with the store's own
        /// campaign row.
        /// </summary>
        private readonly QihooApi.AccountStore store;

        public QihooAccDataTests()
        {
            dataPath = Path.Combine(Path.GetTempPath(), "agdc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Path.Combine(dataPath, "BatchData"), "local"));
            UserInfoHelper helper = UserInfoHelper.GetInstance();
            helper.Custom.AppInfo = new AGApplicationInfo { DataPath = dataPath };
            helper.Account.AuthHeader = new AGAuthHeader { UserID = "alice" };
            helper.Account.UserCID = 3;
            helper.Account.CurUserAccountInfo = new List<ZallaBexInfo>
            {
                new ZallaBexInfo { Accid = 21, Accname = Acc, Accpass = "demo-360-password", MediaId = 10, ChannelId = 1 },
            };
            helper.Custom.DBConfig.CreateAGDataDB();
            RENTETIXCache.ClearAPIsCache();

            int port = TestHost.FreePort();
            // The host is set before any CLService is built, so the download below goes to this
            // port.
            TestHost.SetAppSetting("QihooApiHost", "http://127.0.0.1:" + port);
            store = QihooApi.AccountStore.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "qihoo.xml"));
            server = new QihooApi.ApiServer(port, store);
            server.Start();
        }

        public void Dispose()
        {
            server.Dispose();
            RENTETIXCache.ClearAPIsCache();
            Directory.Delete(dataPath, true);
        }


        // The all-objects job through CLService lands the CSV as <acc>_Qihoo_<yyyyMMddHHmmss>.csv (it waits 100 s for the
        // file state, as written), then the account tree's 360 import loads it into the local database.
        [Fact]
        public void AllObjectsDownload_LandsTheCsv_AndThePlanImportKeepsRegionAndSchedule()
        {
            DateTime downDate = new DateTime(2026, 12, 1, 8, 30, 0);
            string folder = Path.Combine(Path.Combine(dataPath, "BatchData"), "local");
            // The name is built from the same account and downDate that PlanDataToDataBase
            // receives, so the import can locate the CSV in this folder.
            string file = Path.Combine(folder, Acc + "_Qihoo_" + downDate.ToString("yyyyMMddHHmmss") + ".csv");
            // The header's user, password and Se 10 match the registered account; both date
            // arguments are the current time.
            OperResult result = new CLService(new SEAuthHeader { User = Acc, Password = "demo-360-password", Se = 10 }).GetAllStatusReportFile(new[] { file }, DateTime.Now, DateTime.Now);
            Console.WriteLine("360 all objects: code={0} file={1} bytes", result.Code, File.Exists(file) ? new FileInfo(file).Length : -1);
            Assert.Equal(AGSTATUS.SUCCESS, result.Code);

            AccTreeData.ProductID = 3;
            AccTreeData.ResetAccData();
            AccTreeData.DeleteAccnameAllRowsData(Acc);
            // Only the plan import is called, yet units, keywords and creatives are asserted
            // below, so this one call must load them all from the CSV.
            AccTreeData.AccountTreeData[Acc].PlanDataToDataBase(downDate, Acc, folder);
            DataTable plans = AccTreeData.DBToPlanByAccount(Acc);
            // Rows are picked by source id (101 and 102 for the plans, 201 for the unit), not by
            // position.
            DataRow flowers = plans.Select("src1 = 101")[0];
            DataRow plants = plans.Select("src1 = 102")[0];
            DataRow rose = AccTreeData.DBToUnitByAccount(Acc).Select("src2 = 201")[0];
            // Substring(0, 40) requires a schedule of at least 40 characters, or the log line
            // throws before any assertion.
            Console.WriteLine("360 import: plans={0} units={1} keywords={2} creatives={3}; 鲜花速递 region={4} schedule={5}...; 绿植租摆 region={6} pause={7}; 玫瑰 negative={8} exact={9}",
                plans.Rows.Count, AccTreeData.DBToUnitByAccount(Acc).Rows.Count, AccTreeData.DBToKeywordByAccount(Acc).Rows.Count, AccTreeData.DBToCreativeByAccount(Acc).Rows.Count,
                flowers["regionTarget"], flowers["schedule"].ToString().Substring(0, 40), plants["regionTarget"], plants["pause"], rose["negativeWords"], rose["exactNegativeWords"]);
            Assert.Equal("110000;310000;440000", flowers["regionTarget"]);
            // The schedule must round-trip unchanged, so it is compared with the first campaign
            // row of the loaded store.
            Assert.Equal(store.Tables["campaign"][0]["schedule"], flowers["schedule"]);
            Assert.Equal("0", plants["regionTarget"]);
            Assert.Equal("1", plants["pause"].ToString());
            // Negative words keep their | separator, and exact negatives land in their own column.
            Assert.Equal("免费|图片", rose["negativeWords"]);
            Assert.Equal("玫瑰批发", rose["exactNegativeWords"]);
            Assert.Equal(3, AccTreeData.DBToKeywordByAccount(Acc).Rows.Count);
            Assert.Equal("{玫瑰花}当天送达", AccTreeData.DBToCreativeByAccount(Acc).Rows[0]["des3"]);
        }
    }
}
