/*
 * Keeps process-wide static caches of API objects, keyed by trimmed lowercase account name, and of
 * the current user's account records. GetAPIPro checks the account against the lazily built record
 * table, then tries the account's proxies in turn until it finds one with enough remaining quota.
 * It caches the chosen instance, and later calls reuse it. ClearAPIsCache clears each cached API's
 * service cache and drops the account table so it is rebuilt on next use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SEAPICommons.common;
using NorraTor.Entity;
using NorraTor.Function;

namespace NorraTor.RENTETIX
{
    public class RENTETIXCache
    {
	    private static object _lock = new object();
        /// <summary>
        /// Entries are added only by GetAPIPro; ClearAPIsCache does not remove them.
        /// </summary>
        private static Dictionary<string, RENTETIX> agAPIs = new Dictionary<string, RENTETIX>();
		/// <summary>
		/// Stays null while the user's account list is null, so lookups return -1 or false until
		/// the list exists.
		/// </summary>
		private static Dictionary<string, ZallaBexInfo> accInfoDic = null;
		#region 提供接口
		#region 帐户是否合法
		/// <summary>
		/// 账户是否合法
		/// </summary>
		/// <param name="accname">账户名</param>
		/// <returns></returns>
		public static bool AccountValidate(string accname)
		{
			string msg = string.Empty;
			return AccountValidate(accname,ref msg);
		}

		/// <summary>
		/// 账户是否合法
		/// </summary>
		/// <param name="accname">账户名</param>
		/// <param name="msg">查询Quota时错误返回值</param>
		/// <returns></returns>
		public static bool AccountValidate(string accname, ref string msg)
		{
			// The placeholder text counts as no selection.
			if (string.IsNullOrEmpty(accname) || accname == "请选择账户")
			{
				msg = "请选择帐户！";
				return false;
			}

			var api = RENTETIXCache.GetAPIPro(accname, ref msg);
			if (api == null)
			{
				return false;
			}
			return true;
		}
		#endregion

		#region 根据账户ID获取账户名，根据账户名获取账户ID
		/// <summary>
		/// 根据账户ID获取账户名
		/// </summary>
		/// <param name="accid"></param>
		/// <returns></returns>
		public static string GetAccName(int accid)
		{
			if (NorraTor.Common.UserInfoHelper.GetInstance().Account.CurUserAccountInfo == null) return "";
			
			for (int i=0; i < NorraTor.Common.UserInfoHelper.GetInstance().Account.CurUserAccountInfo.Count; i++)
			{
				if (NorraTor.Common.UserInfoHelper.GetInstance().Account.CurUserAccountInfo[i].Accid == accid)
				{
					return NorraTor.Common.UserInfoHelper.GetInstance().Account.CurUserAccountInfo[i].Accname;
				}
			}
			return "";
		}

		/// <summary>
		/// 根据账户名获取账户ID
		/// </summary>
		/// <param name="accname"></param>
		/// <returns></returns>
		public static int GetAccID(string accname)
		{
			InitAccInfoDic();
			if (accInfoDic == null) return -1;

			accname = accname.Trim().ToLower();
			if (accInfoDic.ContainsKey(accname))
			{
				return accInfoDic[accname].Accid;
			}
			return -1;
		}
		/// <summary>
		/// 根据账户名获取搜索引擎
		/// </summary>
		/// <param name="accname"></param>
		/// <returns></returns>
		public static int GetSE(string accname)
		{
			InitAccInfoDic();
			if (accInfoDic == null) return -1;

			accname = accname.Trim().ToLower();
			if (accInfoDic.ContainsKey(accname))
			{
				return accInfoDic[accname].SE;
			}
			return -1;
		}
		#endregion

        #region 清除AGAPI缓存
        public static void ClearAPIsCache()
        {
	        foreach (var api in agAPIs.Values)
	        {
		        api.clService.ClearCache();
	        }
			//清除账户缓存
	        accInfoDic = null;
        }
        #endregion

		#region 获取可用的AGAPI
		/// <summary>
		/// 获取可用的AGAPI
		/// </summary>
		/// <param name="accountName">账户名</param>
		public static RENTETIX GetAPIPro(string accountName, ref string msg)
		{
			// The lock makes the cache check and the proxy probing run as one step, so concurrent
			// callers do not both create an entry for the same account.
			lock (_lock)
			{
				accountName = accountName.ToLower().Trim();
				//检查缓存中存在不存在
				if (agAPIs.ContainsKey(accountName))
				{
					return agAPIs[accountName];
				}

				ZallaBexInfo authHeader = null;
				if (checkAccount(accountName, ref authHeader)) //账户合法
				{
					RENTETIX api = null;
					RENTETIX ana_api = new RENTETIX();
					// Each pass queries account info through the current proxy and either accepts
					// it or advances NextProxyIndex to the next proxy.
					do
					{
						ana_api.SetAuthHead(authHeader);
						var accinfo = ana_api.GetAccountInfo(ref msg);
						if (!string.IsNullOrEmpty(msg)) //查询账户信息出错
						{
							msg = msg + "\r\n请至“设置-我的账户-媒体账号”修改该搜索引擎账户信息";
							// An error containing 密码 stops the search at once. Any other error is
							// cleared before the next proxy is tried.
							if (msg.Contains("密码")) //有些时候账户信息证明，出“账户信息错误”，而不是以"密码"开头的账户错误（百度）。此时需要为该账户填写一个新的代理，AG等获取信息才正常。
							{
								break;
							}
						}
						if (accinfo == null || ((SEAccountInfoBaiduV2)accinfo).Rquota < 10000)
						{
							// Only the first instance with quota above 0 is kept as a fallback.
							// Example: quotas 5000, 8000, 12000 keep the 5000 instance until the
							// 12000 one replaces it; with 5000 and 8000 only, the 5000 one is
							// returned.
							if (api == null && accinfo != null && ((SEAccountInfoBaiduV2)accinfo).Rquota > 0) //可用quota小于阈值（默认10000）的情况下，记下quota大于0，且最接近阈值的账户。当没有不小于阈值的账户用时，使用该对象.
							{
								api = ana_api;
								CLLog.Debug(string.Format("account:{0}---rquota:{1}", authHeader.Accname, ((SEAccountInfoBaiduV2)accinfo).Rquota));
								ana_api = new RENTETIX();
								ana_api.NextProxyIndex = api.NextProxyIndex;
							}
							ana_api.NextProxyIndex += 1;
							var proxy = ana_api.GetNextProxy(authHeader);
							if (proxy == null) //无下一个代理
							{
								break;
							}
							msg = string.Empty;//清空msg;
						}
						else //quota 大于等于阈值
						{
							api = ana_api;
							api.OpenDomains = ((SEAccountInfoBaiduV2)accinfo).OpenDomains;
							CLLog.Debug(string.Format("account:{0}---rquota:{1}", authHeader.Accname, ((SEAccountInfoBaiduV2)accinfo).Rquota));
							break;
						}
					} while (true);

					// When no proxy gave positive quota, nothing is cached and null is returned,
					// so the next call probes again.
					if (api != null)
					{
						agAPIs.Add(accountName, api);
						return agAPIs[accountName];
					}
				}
				else
				{
					msg = "填写的账户不在您AG系统链接的账户列表里。如需添加该账户请先至“设置-我的账户-媒体账号”";
				}
				return null;
			}
		}
		/// <summary>
		/// 获取可用的AGAPI
		/// </summary>
		/// <param name="accountName">账户名</param>
		public static RENTETIX GetAPIPro(string accountName)
		{
			string msg = string.Empty;
			accountName = accountName.Trim();
			return GetAPIPro(accountName, ref msg);
		}
		#endregion


		#endregion

		#region 私有方法
		#region 检查账户合法性
		/// <summary>
		/// 检查账户合法性
		/// </summary>
		/// <param name="accountName"></param>
		private static bool checkAccount(string accountName, ref ZallaBexInfo accInfo)
		{
			InitAccInfoDic();
			if (accInfoDic == null) return false;

			accountName = accountName.Trim().ToLower();
			if (accInfoDic.ContainsKey(accountName))
			{
				accInfo = accInfoDic[accountName];
				return true;
			}

			return false;
		}

		/// <summary>
		/// 初始化账户信息表。
		/// </summary>
		private static void InitAccInfoDic()
		{
			// Built once from the current user's account list and reused until ClearAPIsCache sets
			// it back to null.
			if (accInfoDic != null) return;

			if (NorraTor.Common.UserInfoHelper.GetInstance().Account.CurUserAccountInfo == null) return;

			accInfoDic = new Dictionary<string, ZallaBexInfo>();
			var accList = NorraTor.Common.UserInfoHelper.GetInstance().Account.CurUserAccountInfo;
			string accname = string.Empty;
			for (int i = 0; i < accList.Count; i++)
			{
				accname = accList[i].Accname.ToLower().Trim();
				// When two records share a name after trimming and lowercasing, the first one
				// wins.
				if (!accInfoDic.ContainsKey(accname))
				{
					accInfoDic.Add(accname, accList[i]);
				}
			}
		}
		#endregion

		#endregion
	}
}
