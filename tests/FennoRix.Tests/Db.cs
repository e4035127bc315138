using System;
using System.Data;
using System.Globalization;
using System.Threading;
using MySQLPackage;

namespace FennoRix.Tests
{
    /// <summary>
    /// Each test runs under en-US, whose date text ("12/17/2026 3:18:36 PM") MariaDB does not
    /// parse, so the operators' times must reach it as parameters; and under a cid of its own run.
    /// </summary>
    static class Db
    {
        public static readonly int Cid = (int)(DateTime.UtcNow.Ticks / 10000000 % 100000000);

        public static void Init()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        }

        /// <summary>Writes rows that no FennoRix operator writes (units), or seeds a table; @cid is this run's cid.</summary>
        public static void Exec(string sql)
        {
            var conn = ConnectionFactory.GetInstance().CreateCidConnection(ReadFlag.Write, Cid);
            try { MySqlHelperBase.ExecuteNonQuery(conn, CommandType.Text, sql, new MySql.Data.MySqlClient.MySqlParameter("@cid", Cid)); }
            finally { conn.Close(); }
        }
    }
}
