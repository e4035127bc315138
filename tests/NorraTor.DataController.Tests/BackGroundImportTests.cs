/*
 * Tests the background importer end to end. The constructor wires a new temp data folder into the
 * UserInfoHelper singleton and creates its databases. The test creates the monthly revenue and
 * level tables, seeds a download-info row, writes a tab-separated GB2312 report file and queues it
 * on the BackGroundProManager singleton. While the manager is held inactive, the file must stay
 * untouched. Once the manager is active, the test polls until the file is gone, then checks the
 * imported rows and the new status.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Threading;
using NorraTor.Common;
using NorraTor.DataController.BackGroundPro;
using NorraTor.Entity;
using Xunit;

namespace NorraTor.DataController.Tests
{
    public class BackGroundImportTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder under the temp path keeps repeated or parallel runs apart; Dispose
        /// deletes it recursively with everything the test wrote.
        /// </summary>
        private readonly string dataPath = Path.Combine(Path.GetTempPath(), "agrev-" + Guid.NewGuid().ToString("N"));

        public BackGroundImportTests()
        {
            Directory.CreateDirectory(dataPath);
            // The data path must be set before CreateAGDataDB so the databases are created inside
            // this test's folder.
            UserInfoHelper.GetInstance().Custom.AppInfo = new AGApplicationInfo { DataPath = dataPath };
            UserInfoHelper.GetInstance().Custom.DBConfig.CreateAGDataDB();
        }

        public void Dispose()
        {
            Directory.Delete(dataPath, true);
        }

        // A downloaded revenue report file waits in the queue while a download runs (IsActive false), then
        // is loaded into TrackingREVReport_yyyyMM, its download info marked saved (2) and the file removed.
        [Fact]
        public void DownloadedRevenueReport_IsImportedInTheBackground()
        {
            SQLite.SQLite sqlite = new SQLite.SQLite();
            sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            foreach (string name in new[] { "trackingrevreport", "trackinglevelinfo" })
            {
                AGDataTable template = UserInfoHelper.GetInstance().Custom.DBConfig.AGDBs["agreportdata"].Tables[name];
                // string.Format fills the template's placeholder with the table name plus the
                // month suffix, creating the monthly tables the import writes into.
                sqlite.ExecuteNonQuery(string.Format(template.SQLText, template.Name + "_202612"));
            }
            // Status starts at 1 so the last assertion can show the import moved it to 2; the ckey
            // matches the info's CKey and the file name.
            sqlite.Transaction(new[] { "INSERT INTO TrackingREVDownLoadInfo (ckey, cid, accid, status) VALUES (@ckey, 3, 11, 1)" },
                new[] { new[] { new SQLiteParameter("ckey", "11_20261201") } });

            string file = Path.Combine(dataPath, "11_20261201.txt");
            // Both data rows share src1 and differ in src3, so ORDER BY src3 puts the 3001 row,
            // with orev 30, first.
            File.WriteAllLines(file, new[]
            {
                "cid\taccid\taccname\tstartdiff\tenddiff\tsumimp\tsumclick\tsumcost\tdes1\tdes2\tdes3\tsrc1\tsrc2\tsrc3\torev",
                "3\t11\tdemo-account\t2026-12-01\t2026-12-01\t200\t5\t12.5\t鲜花速递\t玫瑰\t玫瑰花\t1001\t2001\t3001\t30",
                "3\t11\tdemo-account\t2026-12-01\t2026-12-01\t80\t2\t3\t鲜花速递\t百合\t百合花\t1001\t2002\t3003\t0",
            }, Encoding.GetEncoding("GB2312"));
            AGDownLoadInfo info = new AGDownLoadInfo { CKey = "11_20261201", Cid = 3, Accid = 11, RptDate = new DateTime(2026, 12, 1), FileName = file, TaskType = 0 };

            BackGroundProManager manager = BackGroundProManager.GetInstance();
            // With IsActive false the queued task must not run, so after half a second the file is
            // still there.
            manager.IsActive = false;
            manager.AddWaitingTaskInfo(info);
            Thread.Sleep(500);
            Assert.True(File.Exists(file));
            manager.IsActive = true;
            // Polls up to 100 times at 100 ms, about ten seconds, and stops early once the
            // importer deletes the file.
            for (int i = 0; i < 100 && File.Exists(file); i++)
                Thread.Sleep(100);

            Assert.False(File.Exists(file));
            DataTable rows = sqlite.GetDataTable("SELECT src3, des3, sumimp, sumclick, orev FROM TrackingREVReport_202612 WHERE ckey = '11_20261201' ORDER BY src3");
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal("玫瑰花", rows.Rows[0]["des3"]);
            Assert.Equal("30", rows.Rows[0]["orev"].ToString());
            Assert.Equal("2", sqlite.GetDataTable("SELECT status FROM TrackingREVDownLoadInfo WHERE ckey = '11_20261201'").Rows[0][0].ToString());
            sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
        }
    }
}
