using System;
using System.Collections.Generic;
using System.IO;
using CymeLix;
using CymeLix.Dao;
using NorraTor.Common;
using NorraTor.Entity;

namespace CymeLix.Tests
{
    /// <summary>
    /// The signed-in user "demo" with the local account "acc" (id 7) in a new data folder: the settings and
    /// data databases, the account's plan, unit and keyword tables holding the given rows, and its bid tables.
    /// </summary>
    internal static class LocalAccount
    {
        public static string Create(string folder, params string[] rows)
        {
            string dataPath = Path.Combine(Path.GetTempPath(), folder + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataPath);
            UserInfoHelper user = UserInfoHelper.GetInstance();
            user.Custom.AppInfo = new AGApplicationInfo { DataPath = dataPath };
            user.Account.AuthHeader = new AGAuthHeader { UserID = "demo" };
            user.Account.CurUserAccountInfo = new List<ZallaBexInfo> { new ZallaBexInfo { Accid = 7, Accname = "acc", MediaId = 1 } };
            user.Custom.DBConfig.CreateAGSettingDB();
            user.Custom.DBConfig.CreateAGDataDB();
            GlobalSetting.InitAccountList();

            if (rows.Length > 0)
            {
                SQLite.SQLite db = new SQLite.SQLite();
                foreach (string table in new[] { "AD1", "AD2", "AD3" })
                    user.Custom.DBConfig.CreateAGTable(Const.DB_AGDATA, table + "_7", db, user.Custom.DBConfig.GetAGTableConfig(Const.DB_AGDATA, table));
                db.OpenDB(Const.DB_AGDATA, Const.DB_PASSWORD);
                foreach (string row in rows)
                    db.ExecuteNonQuery(row);
                db.CloseDB(Const.DB_AGDATA, Const.DB_PASSWORD);
            }
            CommonDaoUtil.GetInstance().CreateDataTable(7);
            return dataPath;
        }
    }
}
