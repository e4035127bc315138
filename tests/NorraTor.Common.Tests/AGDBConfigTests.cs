using System.Data;
using System.Data.SQLite;
using System.IO;
using NorraTor.Common.Config;
using NorraTor.Entity;
using Xunit;

namespace NorraTor.Common.Tests
{
    public class AGDBConfigTests
    {
        [Fact]
        public void CreatesTheDatabasesAndAPerAccountTable()
        {
            using (DataFolder folder = new DataFolder())
            {
                AGDBConfig config = new AGDBConfig();
                config.CreateAGDataDB();
                config.CreateAGSettingDB();
                foreach (string db in new[] { Const.DB_AGDATA, Const.DB_AGREPORTDATA, Const.DB_AGTRACKINGDATA, Const.DB_AGBIDDINGRANKDATA, Const.DB_AGSETTING })
                {
                    Assert.True(File.Exists(db), db);
                }

                AGDataTable ad3 = config.GetAGTableConfig(Const.DB_AGDATA, "AD3");
                Assert.True(ad3.BranchedByAccid);
                Assert.Null(config.GetAGTableConfig(Const.DB_AGDATA, "TrackingEvent"));
                Assert.True(config.AGDBs["agreportdata"].Tables["trackingrevreport"].BranchedMonthly);

                SQLite.SQLite sqlite = new SQLite.SQLite();
                sqlite.OpenDB(Const.DB_AGDATA, Const.DB_PASSWORD);
                Assert.True(sqlite.IsTableExisted("AD0"));
                Assert.False(sqlite.IsTableExisted("AD3"));
                // The table is created inside an open connection, which must stay open afterwards.
                config.CreateAGTable(Const.DB_AGDATA, "AD3_42", sqlite, ad3);
                Assert.True(sqlite.IsTableExisted("AD3_42"));
                Assert.True(sqlite.IsIndexExisted("AD3_42_src"));

                int result = sqlite.Transaction(
                    new[] { "INSERT INTO AD3_42 (cid, accid, src1, src2, src3, des3, price, pause) VALUES (@cid, @accid, @src1, @src2, @src3, @des3, @price, @pause)" },
                    new[] { new[] { new SQLiteParameter("cid", 3), new SQLiteParameter("accid", 42), new SQLiteParameter("src1", 1L), new SQLiteParameter("src2", 2L), new SQLiteParameter("src3", 3L), new SQLiteParameter("des3", "鲜花速递"), new SQLiteParameter("price", 1.5), new SQLiteParameter("pause", 0) } });
                Assert.Equal(1, result);
                DataTable dt = sqlite.GetDataTable("SELECT * FROM AD3_42 WHERE src1 = 1");
                Assert.Equal("鲜花速递", dt.Rows[0]["des3"]);
                Assert.Equal("1.5", dt.Rows[0]["price"].ToString());
                sqlite.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }
        }

        [Fact]
        public void MonthlyReportTablesAreBuiltFromTheTemplates()
        {
            using (DataFolder folder = new DataFolder())
            {
                AGDBConfig config = new AGDBConfig();
                config.CreateAGDataDB();
                AGDataTable report = config.AGDBs["agreportdata"].Tables["trackingrevreport"];
                SQLite.SQLite sqlite = new SQLite.SQLite();
                sqlite.OpenDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
                // The report code fills the index templates with the table name in both places.
                sqlite.ExecuteNonQuery(string.Format(report.SQLText, "TrackingREVReport_201502"));
                foreach (AGDB index in report.Indexs)
                {
                    sqlite.ExecuteNonQuery(string.Format(index.SQLText, "TrackingREVReport_201502", "TrackingREVReport_201502"));
                }
                Assert.True(sqlite.IsIndexExisted("TrackingREVReport_201502_ckey"));
                Assert.Equal(52, sqlite.GetDataTable("SELECT * FROM TrackingREVReport_201502").Columns.Count);

                DbReltOprt.AGSqliteProps.DropIndex(sqlite, "TrackingREVReport_201502", new System.Collections.Generic.List<string> { "ckey" });
                Assert.False(sqlite.IsIndexExisted("TrackingREVReport_201502_ckey"));
                Assert.True(sqlite.IsIndexExisted("TrackingREVReport_201502_src3"));
                sqlite.CloseDB(Const.DB_AGREPORTDATA, Const.DB_PASSWORD);
            }
        }
    }
}
