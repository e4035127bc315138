/*
 * Loads a region-to-proxy map from an XML file beside the executable on first request and caches
 * it. It also tests a proxy by fetching a configured URL through it. GetProxyDic builds the
 * dictionary once. A read or parse error is logged, and any entries added before the error are
 * kept. IsProxyAvailable is static, takes its test URL from CommonConfig, and returns a message
 * for the user through msg.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using NorraTor.Function;

namespace CymeLix.config
{
    /// <summary>
    /// 地域代理配置：读取 config\ProxyConfig.xml，
    /// 格式 &lt;Proxies&gt;&lt;Proxy RegionName="上海" Host="..." Port="..." UserName="" PassWord="" /&gt;&lt;/Proxies&gt;。
    /// 文件不存在时没有地域代理。
    /// </summary>
    public class ProxyConfig
    {
        private static ProxyConfig instance = null;
        private static readonly object locker = new object();

        /// <summary>
        /// This is null until the first GetProxyDic call. After that it is never null; a missing
        /// file leaves it empty.
        /// </summary>
        private Dictionary<string, AGProxy> proxyDic = null;

        private ProxyConfig()
        {
        }

        public static ProxyConfig GetInstance()
        {
            if (instance == null)
            {
                lock (locker)
                {
                    if (instance == null)
                        instance = new ProxyConfig();
                }
            }
            return instance;
        }

        /// <summary>
        /// 地域名称 → 代理
        /// </summary>
        public Dictionary<string, AGProxy> GetProxyDic()
        {
            if (proxyDic == null)
            {
                Dictionary<string, AGProxy> dic = new Dictionary<string, AGProxy>();
                try
                {
                    string file = Path.Combine(Path.Combine(Application.StartupPath, "config"), "ProxyConfig.xml");
                    if (File.Exists(file))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(file);
                        foreach (XmlElement node in doc.SelectNodes("/Proxies/Proxy"))
                        {
                            AGProxy proxy = new AGProxy();
                            proxy.RegionName = node.GetAttribute("RegionName");
                            proxy.Host = node.GetAttribute("Host");
                            // GetAttribute returns "" for a missing Port, and Convert.ToInt32
                            // throws on it or on any non-numeric text. That ends the loop through
                            // the catch: if the third Proxy has a bad Port, only the first two are
                            // kept.
                            proxy.Port = Convert.ToInt32(node.GetAttribute("Port"));
                            proxy.UserName = node.GetAttribute("UserName");
                            proxy.PassWord = node.GetAttribute("PassWord");
                            // Elements without a region name are dropped, and when a name repeats,
                            // the first element wins.
                            if (!string.IsNullOrEmpty(proxy.RegionName) && !dic.ContainsKey(proxy.RegionName))
                                dic.Add(proxy.RegionName, proxy);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLLog.Error(ex.Message, ex);
                }
                // The assignment comes after the catch, so a failed or partial load is cached too,
                // and the file is not read again.
                proxyDic = dic;
            }
            return proxyDic;
        }

        /// <summary>
        /// 通过代理请求搜索首页（地址取自设置 ProxyTestUrl），检查代理是否可用。msg 为给用户看的结果。
        /// </summary>
        public static bool IsProxyAvailable(AGProxy proxy, ref string msg)
        {
            // A null proxy means no regional proxy was chosen, so it is reported as available with
            // an empty message.
            if (proxy == null)
            {
                msg = string.Empty;
                return true;
            }
            HttpWebResponse response = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(CommonConfig.GetInstance().ProxyTestUrl);
                WebProxy webProxy = new WebProxy(proxy.Host, proxy.Port);
                // Credentials are attached only when a user name is given; the password may still
                // be empty.
                if (!string.IsNullOrEmpty(proxy.UserName))
                    webProxy.Credentials = new NetworkCredential(proxy.UserName, proxy.PassWord);
                request.Proxy = webProxy;
                // Timeout is 15000 ms. A timeout, a proxy failure, an error HTTP status, or a null
                // ProxyTestUrl all throw, and the catch returns false.
                request.Timeout = 15000;
                response = (HttpWebResponse)request.GetResponse();
                msg = string.Format("{0}代理服务器可用。", proxy.RegionName);
                return true;
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
                msg = string.Format("{0}代理服务器不可用：{1}", proxy.RegionName, ex.Message);
                return false;
            }
            finally
            {
                // The response is closed in finally so the connection is released on both paths.
                if (response != null) response.Close();
            }
        }
    }
}
