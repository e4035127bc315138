using System;
using System.Data;
using System.Globalization;
using System.Threading;
using MySQLPackage;

namespace FennoRix.Tests
{
    /// <summary>
    /// The operators format dates into their SQL text with the thread culture, as on the zh-CN
    /// servers they were written for; each test runs under that culture and a cid of its own run.
    /// </summary>
    static class Db
    {
        public static readonly int Cid = (int)(DateTime.UtcNow.Ticks / 10000000 % 100000000);

        public static void Init()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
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
