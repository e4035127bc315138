using System.IO;

namespace NorraTor.Common
{
    /// <summary>
    /// Names of the local database files, kept under the data folder of the application
    /// (UserInfoHelper.Custom.AppInfo.DataPath). A data database file is named after its DBName in
    /// AGDB.xml followed by "_", which AGDBConfig.GetAGTableConfig relies on.
    /// </summary>
    public class Const
    {
        public static string REGNAME
        {
            get { return "CymeLix"; }
        }

        //SQLite数据库密码（本地SQLite不支持加密，不使用）
        public static string DB_PASSWORD
        {
            get { return string.Empty; }
        }

        public static string DB_AGDATA
        {
            get { return getDBPath("agdata_local.db"); }
        }

        public static string DB_AGREPORTDATA
        {
            get { return getDBPath("agreportdata_local.db"); }
        }

        public static string DB_AGTRACKINGDATA
        {
            get { return getDBPath("agtrackingdata_local.db"); }
        }

        public static string DB_AGBIDDINGRANKDATA
        {
            get { return getDBPath("agbiddingrankdata_local.db"); }
        }

        //用户登录信息及设置
        public static string DB_AGSETTING
        {
            get { return getDBPath("configSetting.db"); }
        }

        private static string getDBPath(string fileName)
        {
            return Path.Combine(UserInfoHelper.GetInstance().Custom.AppInfo.DataPath, fileName);
        }
    }
}
