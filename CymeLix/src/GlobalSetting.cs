/*
 * Holds process-wide static state and helpers for the bidding client. InitAccountList or
 * ReinitAccountList builds the account list from the current user's accounts, and AccountList and
 * GetAccPass read it. InitCkey sets the per-day run key once from the stored execution-time rows,
 * and CKEY exposes it. DelHistoryFile combines GetStartTime, the execution-time rows and
 * GetDeletedHistoryInfo to remove old HTML folders and their history tables. The remaining members
 * turn codes into Chinese labels, check account credentials and open pages in Internet Explorer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using NorraTor.RENTETIX;
using NorraTor.Common;
using NorraTor.Entity;
using NorraTor.Function;
using CymeLix.Dao;
using CymeLix.Utils.Biz.Bid;
using CymeLix.Utils.Common;
namespace CymeLix
{
    public class GlobalSetting
    {
        /// <summary>
        /// Null until InitAccountList or ReinitAccountList runs, and stays null rather than empty
        /// when no account qualifies.
        /// </summary>
        private static List<ZallaBexInfo> accountList = null;
        /// <summary>
        /// Set by InitCkey and never cleared in this class.
        /// </summary>
        private static String ckey = null;

        private static readonly string EncryptKey = "ENCRYPT_KEY_PLACEHOLDER";

        public static float CurVersion = 1.91f;
        /// <summary>
        /// Inserts a dot before the last digit of the two-decimal value: 2.05 becomes "2.05", then
        /// "2.0.5", then "V2.0.5".
        /// </summary>
        public static string VersionStr
        {
            get
            {
                string vStr = string.Empty;
                vStr = Math.Round(CurVersion, 2).ToString("f2");
                vStr = "V" + vStr.Insert(vStr.Length - 1, ".");
                return vStr;
            }
        }

        public static string HOST = string.Empty;
        public static bool IsTestHost = false;


        public static readonly string StrategySettingDB = "BidStrategySettings";
        public static readonly string LocalBidResultHistoryDB = "LocalBidResultHistory";
        public static readonly string ExecuteTimeInfoDB = "ExecuteTimeInfo";
        public static readonly string LocalBidProcessInfo = "LocalBidProcessInfo";
        public static readonly string TimingBidTaskTable = "TimingBidTask";
        public static readonly string TimingBidTaskStatusRecordTable = "TimingBidTaskStatusRecord";
        public static readonly string LatestRankDB = "LATEST_RANK";
        public static readonly string TestUrl = "http://203.0.113.10/View/LoginToPage.aspx";
        public static readonly string HostUrl = "http://portal.example/View/LoginToPage.aspx";

        /// <summary>
        /// 预先加载当前用户关联的百度账户
        /// </summary>
        public static void InitAccountList()
        {
            try
            {
                // This local list shadows the static field, so the shared field is only swapped in
                // after filtering finishes.
                List<ZallaBexInfo> accountList = null;

                List<ZallaBexInfo> accountInfoList = UserInfoHelper.GetInstance().Account.CurUserAccountInfo;
                if (accountInfoList != null && accountInfoList.Count > 0)
                {
                    int count = accountInfoList.Count;
                    for (int i = 0; i < count; i++)
                    {
                        ZallaBexInfo accInfo = accountInfoList[i];
                        // Only accounts whose SE equals 1 are kept, in the order of the source
                        // list.
                        if (accInfo.SE == 1)
                        {
                            if (accountList == null)
                            {
                                accountList = new List<ZallaBexInfo>();
                            }
                            accountList.Add(accInfo);
                        }
                    }
                }
                // Stores null if no account matched; if anything above throws, the previous list
                // stays in place and the error is logged.
                GlobalSetting.accountList = accountList;
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        public static void ReinitAccountList()
        {
            try
            {
                // Refreshes the user's account info first, then filters exactly as InitAccountList
                // does.
                NorraTor.Login.Function.ReInitCurUserAccountInfo();

                List<ZallaBexInfo> accountList = null;

                List<ZallaBexInfo> accountInfoList = UserInfoHelper.GetInstance().Account.CurUserAccountInfo;
                if (accountInfoList != null && accountInfoList.Count > 0)
                {
                    int count = accountInfoList.Count;
                    for (int i = 0; i < count; i++)
                    {
                        ZallaBexInfo accInfo = accountInfoList[i];
                        if (accInfo.SE == 1)
                        {
                            if (accountList == null)
                            {
                                accountList = new List<ZallaBexInfo>();
                            }
                            accountList.Add(accInfo);
                        }
                    }
                }
                GlobalSetting.accountList = accountList;
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        public static void InitCkey()
        {
            try
            {
                // Runs only while no key is set, so later calls keep the first key even after the
                // date changes.
                if (string.IsNullOrEmpty(ckey))
                {
                    DateTime today = DateTime.Today;
                    Setting_Dao settingDao = new Setting_Dao();
                    DataTable excuteTimeInfo = settingDao.GetExcuteTimeInfo();
                    if (excuteTimeInfo != null
                        && excuteTimeInfo.Rows.Count > 0)
                    {
                        DataRow[] drs = excuteTimeInfo.Select();
                        foreach (DataRow dr in drs)
                        {
                            String tempCkey = dr["ckey"].ToString();
                            DateTime tempExcuteTime = DateTime.Today;
                            // When parsing fails, TryParse sets the value to DateTime.MinValue, so
                            // that row cannot match today.
                            DateTime.TryParse(dr["excuteTime"].ToString(), out tempExcuteTime);
                            // The first row dated today supplies the key, so runs on the same day
                            // share it.
                            if ((today.Date.CompareTo(tempExcuteTime.Date) == 0))
                            {
                                ckey = tempCkey;
                                break;
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(ckey))
                    {
                        // With no row for today, a fresh GUID becomes the key.
                        ckey = Guid.NewGuid().ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);                
            }
        }

        public static String CKEY
        {
            get { return ckey; }
        }

        public static List<ZallaBexInfo> AccountList
        {
            get { return GlobalSetting.accountList; }
        }

        /// <summary>
        /// 检查登录客户端的凭证（用户名/密码）是否合法
        /// </summary>
        /// <param name="accName"></param>
        /// <returns></returns>
        public static bool IsAccRENTETIXAvailable(String accName)
        {
            bool isAvaiable = true;
            try
            {
                // An empty name forces the result to false.
                if (string.IsNullOrEmpty(accName)) isAvaiable = false;
                String passworderror = string.Empty;
                RENTETIX api = RENTETIXCache.GetAPIPro(accName, ref passworderror);
                // Also false when the lookup returns an API but reports a password error; an
                // exception is logged and the value set so far is returned.
                if (api == null || !string.IsNullOrEmpty(passworderror))
                {
                    isAvaiable = false;                    
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);                
            }
            return isAvaiable;
        }

        /// <summary>
        /// 转换匹配方式名称
        /// </summary>
        /// <param name="matchType"></param>
        /// <returns></returns>
        public static String TransMatchType(String matchType)
        {
            // Case and surrounding spaces are ignored; a null argument throws, and any other
            // unknown value gives 未知.
            switch (matchType.ToUpper().Trim())
            {
                case "BROAD":
                    return "广泛匹配";
                case "PHRASE":
                    return "短语匹配";
                case "EXACT":
                    return "精确匹配";
                default:
                    return "未知";
            }
        }

        public static void DelHistoryFile()
        {
            try
            {
                // The error_htmls folder is deleted outright on every call, whatever the retention
                // setting.
                String htmlPath = (UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\error_htmls");
                if (Directory.Exists(htmlPath))
                    Directory.Delete(htmlPath, true);

                CrawlUtil bidUtil = CrawlUtil.GetInstance();
                bidUtil.DeleteHtmlsBefore5days();

                Setting_Dao settingDao = new Setting_Dao();
                // MinValue means the setting keeps history forever, so nothing more is removed.
                DateTime startTime = GetStartTime();
                if (startTime == DateTime.MinValue)
                    return;
                
                DataTable excuteTimeInfo = settingDao.GetExcuteTimeInfo();
                // Keyed by run date in yyyyMMdd form; each value is that day's ckey, which is used
                // as the history table name.
                Dictionary<String, String> ckeys = GetDeletedHistoryInfo(startTime, excuteTimeInfo);
                if (ckeys == null || ckeys.Count == 0)
                    return;
                
                string htmlDir = string.Empty;
                List<String> tableNames = new List<String>();
                foreach (String pdate in ckeys.Keys)
                {
                    htmlDir = (UserInfoHelper.GetInstance().Custom.AppInfo.DataPath + "\\htmls\\" + pdate);
                    if (Directory.Exists(htmlDir))
                    {
                        // Each expired date's folder is removed before its table name is queued,
                        // so a failure here is logged and stops the method before any table is
                        // deleted.
                        Directory.Delete(htmlDir, true);
                    }
                    tableNames.Add(ckeys[pdate]);
                }

                // 删除出价历史记录文件与清空相应的数据库记录 
                FrmHistory_Dao frmBidHistroyDao = new FrmHistory_Dao();
                frmBidHistroyDao.DeleteHistoryInfo(tableNames);

            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);                
            }
        }

        private static Dictionary<string, string> GetDeletedHistoryInfo(DateTime startTime, DataTable dtExcuteTimeInfo)
        {
            // Returns null for a missing or empty table, otherwise a dictionary that may be empty.
            if (dtExcuteTimeInfo == null
                || dtExcuteTimeInfo.Rows.Count == 0)
                return null;

            Dictionary<String, String> ckeys = new Dictionary<String, String>();
            DateTime timeVal = DateTime.MinValue;
            String pdate = string.Empty;
            foreach (DataRow dr in dtExcuteTimeInfo.Rows)
            {
                // Rows whose time can't be parsed are skipped, as are runs later than startTime.
                if (DateTime.TryParse(dr["excuteTime"].ToString(), out timeVal))
                {
                    if (timeVal > startTime)
                    {
                        continue;
                    }
                    pdate = timeVal.ToString("yyyyMMdd");
                    // Only the first ckey seen for a date is kept; later rows with the same date
                    // are ignored.
                    if (!ckeys.ContainsKey(pdate))
                    {
                        ckeys.Add(pdate, dr["ckey"].ToString().Trim());
                    }
                }
            }
            return ckeys;
        }

        /// <summary>
        /// Exact, case-sensitive match on Accname against the filtered list; returns null if the
        /// list is null or no account matches.
        /// </summary>
        private static String GetAccPass(String accName)
        {
            String accPass = null;
            if (accountList != null)
            {
                foreach (ZallaBexInfo accInfo in accountList)
                {
                    if (accInfo.Accname == accName)
                    {
                        accPass = accInfo.Accpass;
                        break;
                    }
                }
            }            

            return accPass;
        }

        public static void ForwardToWeb()
        {
            // The user ID, the password, and a key made of the CID, an underscore and today's
            // yyyyMMdd are each encrypted with EncryptKey; the CID itself is sent unencrypted.
            string URL = string.Format(HostUrl + "?userName={0}&password={1}&cid={2}&resourceId=118&masterResourceId=12&subResourceId=146&key={3}",
                AGSecurity.Encrypt(UserInfoHelper.GetInstance().Account.AuthHeader.UserID, EncryptKey),
                AGSecurity.Encrypt(UserInfoHelper.GetInstance().Account.AuthHeader.PassWord, EncryptKey),
                UserInfoHelper.GetInstance().Account.UserCID,
                AGSecurity.Encrypt(UserInfoHelper.GetInstance().Account.UserCID + "_" + DateTime.Now.ToString("yyyyMMdd"), EncryptKey));
            ForwardToWeb(URL);
        }

        /// <summary>
        /// 根据指定的URL打开一个IE并进行跳转
        /// </summary>
        /// <param name="url"></param>
        public static void ForwardToWeb(String url)
        {
            try
            {
                // Starts iexplore.exe with the URL as its argument; a start failure is logged, not
                // thrown.
                Process P = new Process();
                P.StartInfo.FileName = @"iexplore.exe";
                P.StartInfo.Arguments = url;
                P.Start();
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        public static String GetAccountStatus(int status)
        {
            // 0, 1 and 2 map to sync succeeded, sync failed and stopped by user; any other code
            // gives an empty string.
            switch (status)
            {
                case 0:
                    return "同步成功";
                case 1:
                    return "同步失败";
                case 2:
                    return "用户终止";
                default:
                    return "";
            }
        }

        private static DateTime GetStartTime()
        {
            DateTime startTime = DateTime.Now;
            String limitedPeriod = CustomSetting.GetInstance().KeepHistroyFileLimitedTime;
            // 0 keeps everything by returning MinValue, while 1, 2 and 3 step back 3, 6 and 1
            // months; any other value leaves the current time, so every run up to now counts as
            // expired.
            switch (limitedPeriod)
            {
                case "0"://永远
                    startTime = DateTime.MinValue;
                    break;
                case "1"://3个月前
                    startTime = startTime.AddMonths(-3);
                    break;
                case "2"://6个月前
                    startTime = startTime.AddMonths(-6);
                    break;
                case "3"://1个月前
                    startTime = startTime.AddMonths(-1);
                    break;
            }
            return startTime;
        }
    }
}
