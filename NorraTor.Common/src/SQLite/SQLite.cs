using System;
using System.Data;
using System.Data.SQLite;
using NorraTor.Function;

namespace NorraTor.SQLite
{
    /// <summary>
    /// One connection to a local SQLite database file. OpenDB and CloseDB are counted, so a method
    /// that opens and closes the same object inside an outer OpenDB leaves it open for the caller.
    /// The password is not used: encryption is not available with this SQLite build.
    /// </summary>
    public class SQLite
    {
        private SQLiteConnection conn = null;
        private int openCount = 0;

        public void OpenDB(string dataSource, string password)
        {
            if (conn == null || conn.State != ConnectionState.Open)
            {
                SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder();
                builder.DataSource = dataSource;
                conn = new SQLiteConnection(builder.ConnectionString);
                conn.Open();
                openCount = 0;
            }
            openCount++;
        }

        public void CloseDB(string dataSource, string password)
        {
            if (openCount > 0) openCount--;
            if (openCount == 0 && conn != null)
            {
                conn.Close();
                conn.Dispose();
                conn = null;
            }
        }

        //表名区分大小写
        public bool IsTableExisted(string tableName)
        {
            return existsInMaster("table", tableName);
        }

        public bool IsIndexExisted(string indexName)
        {
            return existsInMaster("index", indexName);
        }

        public int ExecuteNonQuery(string sql)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        //可包含多条语句，如attach + select，返回第一个结果集
        public DataTable GetDataTable(string sql)
        {
            DataTable dt = new DataTable();
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
            using (SQLiteDataReader reader = cmd.ExecuteReader())
            {
                dt.Load(reader);
            }
            return dt;
        }

        /// <summary>
        /// Runs sqls[i] with pars[i] (pars may be null) in one transaction. Returns 1 when all are
        /// committed, 0 when one fails and everything is rolled back.
        /// </summary>
        public int Transaction(string[] sqls, SQLiteParameter[][] pars)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                try
                {
                    for (int i = 0; i < sqls.Length; i++)
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(sqls[i], conn, trans))
                        {
                            if (pars != null && i < pars.Length && pars[i] != null)
                            {
                                cmd.Parameters.AddRange(pars[i]);
                            }
                            cmd.ExecuteNonQuery();
                        }
                    }
                    trans.Commit();
                    return 1;
                }
                catch (Exception ex)
                {
                    CLLog.Error("SQLite.Transaction() Error.", ex);
                    trans.Rollback();
                    return 0;
                }
            }
        }

        private bool existsInMaster(string type, string name)
        {
            using (SQLiteCommand cmd = new SQLiteCommand("select count(*) from sqlite_master where type = @type and name = @name", conn))
            {
                cmd.Parameters.Add(new SQLiteParameter("@type", type));
                cmd.Parameters.Add(new SQLiteParameter("@name", name));
                return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }
    }
}

namespace SQLite
{
    /// <summary>
    /// The same wrapper under the namespace the program's data access code imports.
    /// </summary>
    public class SQLite : NorraTor.SQLite.SQLite
    {
    }
}
