using System.Data.SQLite;
using System.IO;
using Xunit;

namespace NorraTor.Common.Tests
{
    public class SQLiteTests
    {
        [Fact]
        public void AFailingStatementRollsBackTheWholeTransaction()
        {
            using (DataFolder folder = new DataFolder())
            {
                SQLite.SQLite sqlite = new SQLite.SQLite();
                sqlite.OpenDB(Path.Combine(folder.Path, "t.db"), "secret");
                sqlite.ExecuteNonQuery("CREATE TABLE t (id INTEGER PRIMARY KEY, v TEXT)");
                int result = sqlite.Transaction(new[] { "INSERT INTO t VALUES (1, @v)", "INSERT INTO t VALUES (1, 'dup')" },
                    new[] { new[] { new SQLiteParameter("v", "a") }, null });
                Assert.Equal(0, result);
                Assert.Equal(0, sqlite.GetDataTable("SELECT * FROM t").Rows.Count);
                sqlite.CloseDB(null, null);
            }
        }

        [Fact]
        public void ReadsAcrossAnAttachedDatabaseInOneCall()
        {
            using (DataFolder folder = new DataFolder())
            {
                string other = Path.Combine(folder.Path, "other.db");
                SQLite.SQLite sqlite = new SQLite.SQLite();
                sqlite.OpenDB(other, null);
                sqlite.ExecuteNonQuery("CREATE TABLE s (src1 INTEGER, minBid REAL); INSERT INTO s VALUES (5, 0.3)");
                sqlite.CloseDB(other, null);

                sqlite.OpenDB(Path.Combine(folder.Path, "main.db"), null);
                sqlite.ExecuteNonQuery("CREATE TABLE k (src1 INTEGER, des3 TEXT); INSERT INTO k VALUES (5, 'kw')");
                var dt = sqlite.GetDataTable("attach database \"" + other + "\" as \"bid\";;SELECT k.des3, b.minBid FROM k LEFT JOIN bid.s b ON k.src1 = b.src1");
                Assert.Equal("kw", dt.Rows[0]["des3"]);
                Assert.Equal(0.3, dt.Rows[0]["minBid"]);
                sqlite.ExecuteNonQuery("detach database \"bid\"");
                sqlite.CloseDB(null, null);
            }
        }
    }
}
