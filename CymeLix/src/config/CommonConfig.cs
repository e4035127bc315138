/*
 * Reads the bid thread-pool bounds and two URLs from appSettings once, on the first GetInstance
 * call, and keeps them for the rest of the process. Missing or unparsable values fall back to
 * defaults. The values are set only in the private constructor, so later edits to the config file
 * have no effect on a running instance.
 */
using System;
using System.Configuration;

namespace CymeLix.config
{
    /// <summary>
    /// 程序的通用配置，取自 app.config 的 appSettings：竞价线程池的大小、代理检测地址、百度后台地址。
    /// </summary>
    public class CommonConfig
    {
        private static CommonConfig instance = null;
        private static readonly object locker = new object();

        private CommonConfig()
        {
            // The defaults 2 and 5 apply when the key is absent or not an integer; for example,
            // MaxThread="abc" gives 5.
            MinThread = getInt("MinThread", 2);
            MaxThread = getInt("MaxThread", 5);
            ProxyTestUrl = getString("ProxyTestUrl", null);
            BaiduServerUrl = getString("BaiduServerUrl", null);
        }

        public static CommonConfig GetInstance()
        {
            // Double-checked lock: the outer test avoids locking once the instance exists, and the
            // inner test stops two threads that both saw null from each building an instance.
            if (instance == null)
            {
                lock (locker)
                {
                    if (instance == null)
                        instance = new CommonConfig();
                }
            }
            return instance;
        }

        /// <summary>
        /// 竞价线程池最少线程数
        /// </summary>
        public int MinThread { get; private set; }

        /// <summary>
        /// 竞价线程池最多线程数
        /// </summary>
        public int MaxThread { get; private set; }

        /// <summary>
        /// 检查代理服务器时请求的地址
        /// </summary>
        public string ProxyTestUrl { get; private set; }

        /// <summary>
        /// 百度推广后台（登录与地域列表）的地址
        /// </summary>
        public string BaiduServerUrl { get; private set; }

        private static int getInt(string key, int defaultValue)
        {
            int val;
            return int.TryParse(ConfigurationManager.AppSettings[key], out val) ? val : defaultValue;
        }

        private static string getString(string key, string defaultValue)
        {
            string val = ConfigurationManager.AppSettings[key];
            // An empty value counts as missing, so a key set to "" gives the default, which is
            // null for both URLs.
            return string.IsNullOrEmpty(val) ? defaultValue : val;
        }
    }
}
