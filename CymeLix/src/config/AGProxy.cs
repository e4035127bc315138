/*
 * Holds one region's proxy server; ProxyConfig fills it from XML, and IsProxyAvailable sends a
 * test request through its Host and Port.
 */
using System;

namespace CymeLix.config
{
    /// <summary>
    /// 地域代理服务器：竞价时以该地域的身份抓取搜索结果页。
    /// </summary>
    public class AGProxy
    {
        /// <summary>
        /// 地域名称（显示在地域下拉框中）
        /// </summary>
        public String RegionName { get; set; }

        public String Host { get; set; }

        public int Port { get; set; }

        public String UserName { get; set; }

        public String PassWord { get; set; }
    }
}
