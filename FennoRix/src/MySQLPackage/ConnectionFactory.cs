/*
 * Singleton that turns a ReadFlag and a database key into an unopened MySqlConnection from the
 * config file's connectionStrings. It tries a suffixed backup or cache entry first and falls back
 * to the plain key.
 */
using System.Configuration;
using MySql.Data.MySqlClient;

namespace MySQLPackage
{
    /// <summary>
    /// 数据库连接工厂。连接串取自配置文件的 connectionStrings：
    /// 公共库按库名（如 "admedia"），客户库为 "cid"；
    /// BACKUPFIRST 先取 "库名.backup"，TRIGGER_CACHE 先取 "库名.cache"，没有则用主库。
    /// 返回的连接未打开，由 MySqlHelperBase 在执行时打开。
    /// </summary>
    public class ConnectionFactory
    {
        private static readonly ConnectionFactory instance = new ConnectionFactory();

        public static ConnectionFactory GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 客户库读连接
        /// </summary>
        public MySqlConnection CreateCidConnection(int cid)
        {
            return CreateCidConnection(ReadFlag.BACKUPFIRST, cid);
        }

        /// <summary>
        /// 客户库连接，客户的数据按 cid 列区分
        /// </summary>
        public MySqlConnection CreateCidConnection(ReadFlag flag, int cid)
        {
            return CreateNormalConnection(flag, "cid");
        }

        public MySqlConnection CreateNormalConnection(ReadFlag flag, string dbKey)
        {
            ConnectionStringSettings setting = null;
            // Example: BACKUPFIRST with key "admedia" tries "admedia.backup" and then "admedia".
            // Write, Master and their aliases go straight to "admedia".
            if (flag == ReadFlag.BACKUPFIRST)
                setting = ConfigurationManager.ConnectionStrings[dbKey + ".backup"];
            else if (flag == ReadFlag.TRIGGER_CACHE)
                setting = ConfigurationManager.ConnectionStrings[dbKey + ".cache"];
            if (setting == null)
                setting = ConfigurationManager.ConnectionStrings[dbKey];
            // If both entries are missing, it throws ConfigurationErrorsException naming the key
            // instead of returning null.
            if (setting == null)
                throw new ConfigurationErrorsException("未配置数据库连接：" + dbKey);
            return new MySqlConnection(setting.ConnectionString);
        }
    }
}
