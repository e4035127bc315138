/*
 * One process-wide instance, created by the static initializer and reached through GetInstance,
 * records when each access token was created. The dictionary is keyed by the token string, and
 * both methods lock on it, so concurrent reads and saves run one at a time. Entries are only added
 * or overwritten, never removed here.
 */
using System;
using System.Collections.Generic;

namespace SEAPICommons.common
{
    /// <summary>
    /// 进程内全局设置：记录 360 accessToken 的创建时间
    /// </summary>
    public class GlobalSetting
    {
        private static readonly GlobalSetting instance = new GlobalSetting();
        private readonly Dictionary<string, DateTime> tokenCreatedTime_Qihoo = new Dictionary<string, DateTime>();

        private GlobalSetting() { }

        public static GlobalSetting GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 取 accessToken 的创建时间，未记录时返回 DateTime.MinValue
        /// </summary>
        public DateTime GetAccessTokenCreatedTime_Qihoo(string accessToken)
        {
            lock (tokenCreatedTime_Qihoo)
            {
                DateTime time;
                // A null token is answered with MinValue instead of being passed to TryGetValue,
                // which would throw.
                if (accessToken != null && tokenCreatedTime_Qihoo.TryGetValue(accessToken, out time)) return time;
                return DateTime.MinValue;
            }
        }

        public void SaveAccessTokenCreatedTime_Qihoo(string accessToken, DateTime createdTime)
        {
            if (accessToken == null) return;
            lock (tokenCreatedTime_Qihoo)
            {
                tokenCreatedTime_Qihoo[accessToken] = createdTime;
            }
        }
    }
}
