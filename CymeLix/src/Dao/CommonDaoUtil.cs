/*
 * Wraps the local SQLite files in one process-wide helper. It opens a named database with the
 * shared password and names per-account tables by appending the account ID. It creates the
 * account-branched tables that the configuration lists for the bidding rank database, and adds
 * indexes to tables there. Errors in table and index creation are logged, not thrown, so callers
 * carry on even when nothing was created.
 */
using System;
using System.Collections.Generic;
using NorraTor.Common;
using NorraTor.Common.Config;
using NorraTor.Entity;
using NorraTor.Function;

namespace CymeLix.Dao
{
    /// <summary>
    /// 本地数据库的公共操作：打开数据库、企业版按账户分表的表名、建表和建索引
    /// </summary>
    public class CommonDaoUtil
    {
        /// <summary>
        /// Guards both the lazy creation of the instance and the lazy creation of agDBConfig.
        /// </summary>
        private static readonly object _lock = new object();
        private static CommonDaoUtil _instance = null;
        private AGDBConfig agDBConfig = null;

        private CommonDaoUtil() { }

        /// <summary>
        /// Double-checked locking: the outer test skips the lock once an instance exists, and the
        /// inner test keeps two threads that both saw null from building two instances.
        /// </summary>
        public static CommonDaoUtil GetInstance()
        {
            if (_instance == null)
            {
                lock (_lock)
                {
                    if (_instance == null)
                        _instance = new CommonDaoUtil();
                }
            }
            return _instance;
        }

        /// <summary>
        /// 打开指定的数据库。每次返回一个新的连接，由调用方CloseDB。
        /// </summary>
        public SQLite.SQLite getSQLiteByDBName(string dbName)
        {
            SQLite.SQLite sqlite = new SQLite.SQLite();
            sqlite.OpenDB(dbName, Const.DB_PASSWORD);
            return sqlite;
        }

        /// <summary>
        /// 按账户分表的表名：基本表名_账户ID
        /// </summary>
        public string getEnterpriseTableNameByAccid(int accid, string baseTableName)
        {
            // Example: account 123 with base name bidhistory gives bidhistory_123.
            return baseTableName + "_" + accid.ToString();
        }

        /// <summary>
        /// 创建账户的竞价数据表（竞价策略、竞价历史、最新排名、追踪URL历史），已存在的表不变
        /// </summary>
        public void CreateDataTable(int accid)
        {
            try
            {
                lock (_lock)
                {
                    // The configuration is read once and reused for every later account.
                    if (agDBConfig == null) agDBConfig = new AGDBConfig();
                }
                AGDataBase agDB = agDBConfig.AGDBs["agbiddingrankdata"];
                SQLite.SQLite sqlite = new SQLite.SQLite();
                foreach (AGDataTable agTable in agDB.Tables.Values)
                {
                    // Only tables marked as branched by account get a per-account copy here; all
                    // other tables are skipped.
                    if (!agTable.BranchedByAccid) continue;
                    agDBConfig.CreateAGTable(Const.DB_AGBIDDINGRANKDATA, getEnterpriseTableNameByAccid(accid, agTable.Name), sqlite, agTable);
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// 在竞价数据库的表上按列建索引，表不存在时不建
        /// </summary>
        public void CreateObmeZoIndex(string tableName, List<string> columns)
        {
            SQLite.SQLite sqlite = null;
            try
            {
                sqlite = getSQLiteByDBName(Const.DB_AGBIDDINGRANKDATA);
                if (sqlite.IsTableExisted(tableName))
                {
                    // Columns A and B on table T_5 give index IDX_T_5_A_B. IF NOT EXISTS lets
                    // repeated calls pass without an error.
                    string indexName = "IDX_" + tableName + "_" + string.Join("_", columns);
                    sqlite.ExecuteNonQuery(string.Format("CREATE INDEX IF NOT EXISTS {0} ON {1}({2})", indexName, tableName, string.Join(",", columns)));
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                // Runs whenever a connection was obtained, including when the existence check or
                // the index statement threw.
                if (sqlite != null) sqlite.CloseDB(Const.DB_AGBIDDINGRANKDATA, Const.DB_PASSWORD);
            }
        }
    }
}
