/*
 * Starts the client. It sets up logging and application paths, shows the login dialog and creates
 * the local databases. It then requires at least one account and a company site before loading
 * settings, clearing old history files, loading remote regions and running the main window.
 * Cancelling any of these dialogs ends the program, and any exception is logged and shown in a
 * message box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NorraTor.Common;
using NorraTor.Common.Config;
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.Login;
using CymeLix.Dao;
using CymeLix.Utils.Common;
using CymeLix.view;

namespace CymeLix
{
    static class Program
    {
        /// <summary>
        /// 程序入口：日志、登录、本地数据库、账户、设置、历史清理、地域，然后主窗口。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must come before the first window is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            CLLog.InitLog();
            // The shared library writes to the same logger as the client.
            GarraVia.Logger.InitLog(CLLog.log);
            try
            {
                InitAppInfo();

                using (FrmLogin frmLogin = new FrmLogin(GlobalSetting.VersionStr))
                {
                    if (frmLogin.ShowDialog() != DialogResult.OK) return;
                }

                AGDBConfig dbConfig = UserInfoHelper.GetInstance().Custom.DBConfig;
                dbConfig.CreateAGSettingDB();
                dbConfig.CreateAGDataDB();

                GlobalSetting.InitAccountList();
                if (GlobalSetting.AccountList == null || GlobalSetting.AccountList.Count == 0)
                {
                    // With no accounts, the account setup dialog is shown and the program exits
                    // afterwards, whatever the dialog returns.
                    new FrmInitAccount().ShowDialog();
                    return;
                }

                new Setting_Dao().GetValsaTiaSettings();
                // BidTool finds our listings by this company domain, so without it the user must
                // set one or the program ends.
                if (string.IsNullOrEmpty(CustomSetting.GetInstance().Domain))
                {
                    if (new FrmSetCorpSite().ShowDialog() != DialogResult.OK) return;
                }

                GlobalSetting.InitCkey();
                new Setting_Dao().InsertExcuteTimeInfo();
                GlobalSetting.DelHistoryFile();

                CustomSetting.GetInstance().InitRemoteRegionList();

                Application.Run(new FrmMain());
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 程序信息：已安装时读 AGConfig\CymeLix.config，否则以程序目录为数据目录。
        /// </summary>
        private static void InitAppInfo()
        {
            AGApplicationConfig appConfig = new AGApplicationConfig();
            AGApplicationInfo appInfo = appConfig.GetAGApplicationInfoFromXml();
            if (appInfo == null)
            {
                // Without a config file, the program uses its own folder as both install and data
                // path, with the current version.
                appInfo = new AGApplicationInfo();
                appInfo.Version = GlobalSetting.CurVersion;
                appInfo.UpdateTime = DateTime.Now;
                appInfo.InstallPath = Application.StartupPath;
                appInfo.DataPath = Application.StartupPath;
            }
            UserInfoHelper.GetInstance().Custom.AppInfo = appInfo;
            if (!Directory.Exists(appInfo.DataPath)) Directory.CreateDirectory(appInfo.DataPath);
            // 账户下载文件目录（同步检查在首次下载之前就读取它）
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "BatchData", "local"));
        }
    }
}
