/*
 * Provides two helpers used after login. One formats a float version for display; the other
 * replaces the current user's account list with the accounts read from the server.
 */
using System;
using System.Collections.Generic;
using NorraTor.Common;
using NorraTor.DDL;
using NorraTor.Entity;
using NorraTor.Function;

namespace NorraTor.Login
{
    /// <summary>
    /// 登录后的用户信息：版本号显示、重新读取当前用户的账户。
    /// </summary>
    public class Function
    {
        /// <summary>
        /// 版本号文字：1.91 显示为 1.9.1
        /// </summary>
        public static string GetVersion(float version)
        {
            // Example: 1.91 gives "1.91", and inserting a dot before the last digit gives "1.9.1";
            // 2.1 becomes "2.1.0".
            string vStr = Math.Round(version, 2).ToString("f2");
            return vStr.Insert(vStr.Length - 1, ".");
        }

        /// <summary>
        /// 从服务器重新读取当前用户的账户，放入 UserInfoHelper 的 CurUserAccountInfo
        /// </summary>
        public static void ReInitCurUserAccountInfo()
        {
            UserAccount account = UserInfoHelper.GetInstance().Account;
            ZallaBexInfo[] accounts = new DataReader().GetAllAccount();
            // A null reply becomes an empty list, so the list is not null after this call.
            account.CurUserAccountInfo = accounts == null ? new List<ZallaBexInfo>() : new List<ZallaBexInfo>(accounts);
            CLLog.Info(string.Format("用户{0}的账户数：{1}", account.UserName, account.CurUserAccountInfo.Count));
        }
    }
}
