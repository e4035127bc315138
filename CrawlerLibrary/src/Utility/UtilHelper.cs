using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO.Compression;
using System.IO;
using CrawlerLibrary.Entity; 
namespace CrawlerLibrary.Utility
{
    /// <summary>
    /// Static helper for fetching search result pages. The Sogou cookie fields below are shared
    /// process-wide and are rewritten by every Sogou download, so concurrent calls can interleave
    /// their values.
    /// </summary>
    public class UtilHelper
    {
        
        /// <summary>
        /// Fills ualist once, before any download runs. Random picks index into this array, so an
        /// empty list makes Next return 0 and the lookup throw.
        /// </summary>
        static UtilHelper() 
        {
            //初始化模拟浏览器列表
            UserAgentList ul = new UserAgentList();
            ualist = ul.GetUaList().ToArray(); 
        }

        /// <summary>
        /// 下载指定网页
        /// </summary>
        /// <param name="url">Web地址</param>
        /// <param name="charSet">数据编码</param>
        /// <returns></returns>
        public string Download(string url, string charSet,ProxySetting myProxy)
        {
            string html = "";

            HttpWebResponse response=null;
            HttpWebRequest request = null;
            try
            {
                // Shared Random instance. Random is not thread-safe, so parallel downloads can
                // corrupt its state.
                int r = UtilHelper.r.Next(ualist.Length);

                request = (HttpWebRequest)HttpWebRequest.Create(url);
                request.Method = "GET";
                if (myProxy != null)
                {
                    //传入代理参数
                    WebProxy proxy = new WebProxy(string.Format("{0}:{1}", myProxy.Address, myProxy.Port), true);
                    proxy.Credentials = new NetworkCredential(myProxy.UserName, myProxy.PassWord);
                    request.Proxy = proxy;
                }
                request.UserAgent = ualist[r];
                request.ProtocolVersion = HttpVersion.Version11;
                request.Accept = "*/*";
                request.ContentType = "text/plain;charset=UTF-8";
                // Setting this header manually means the response is not auto-decompressed, which
                // is why the stream is wrapped by hand further down.
                request.Headers.Add("Accept-Encoding", "gzip,deflate");
                request.Headers.Add("Accept-Language", "zh-CN");
                request.KeepAlive = true;
                request.Referer = "http://www.baidu.com/";


                // A new container per call, so no cookies survive between Download calls.
                CookieContainer cookieC = new CookieContainer();
                request.CookieContainer = cookieC;


                response = request.GetResponse() as HttpWebResponse;

                // When the server sends no usable charset, the response reports ISO-8859-1; this
                // is overridden to gb2312 and the caller's charSet is ignored.
                if (response.CharacterSet == "ISO-8859-1")
                {
                    charSet = "gb2312";
                }

                Stream stream = null;
                // ContentEncoding is lowercased before matching. Only gzip and deflate are
                // handled; any other encoding is read raw.
                if (response.ContentEncoding.ToLower().Contains("gzip"))
                {
                    stream = new GZipStream(response.GetResponseStream(), CompressionMode.Decompress);
                }
                else if (response.ContentEncoding.ToLower().Contains("deflate"))
                {
                    stream = new DeflateStream(response.GetResponseStream(), CompressionMode.Decompress);
                }
                else
                {
                    stream = response.GetResponseStream();
                } 

                // Encoding.GetEncoding throws for an unknown charSet name, and the catch below
                // wraps that too.
                StreamReader sr = new StreamReader(stream, Encoding.GetEncoding(charSet));
                html = sr.ReadToEnd();
            }
            catch (Exception ex)
            {

                WebException ex2 = ex as WebException;
                throw new Exception("下载网页失败！具体信息如下:" + ex.Message + " status: " + (ex2 != null ? ex2.Status.ToString() : "")); 
            }
            finally
            {
                if (request != null)
                {
                    // Abort runs on success as well as on failure. It happens after the body has
                    // been fully read, so it only releases the connection.
                    request.Abort();
                }
                if (response != null)
                    response.Close();
            }
            return html;
        }

        /// <summary>
        /// 带Cookie的下载网页，模拟用户
        /// </summary>
        /// <param name="url">Web地址</param>
        /// <param name="charSet">数据编码</param>
        /// <returns></returns>
        public string DownloadWithCookie(string url, string charSet, ProxySetting myProxy)
        {
            string html = "";

            HttpWebResponse response = null;
            HttpWebRequest request = null;
            
            //百度cookie
            string PSTM = string.Empty;
            string BDSVRTM = string.Empty;
            string BAIDUID = string.Empty;

            try
            {
                // The same index is used for both requests, so the two requests present one
                // consistent browser.
                int r = UtilHelper.r.Next(ualist.Length);

                #region 首先下载百度主页，获取相关cookie

                HttpWebRequest M_request = (HttpWebRequest)HttpWebRequest.Create("http://www.baidu.com/");
                M_request.UserAgent = ualist[r];
                M_request.KeepAlive = true;
                if (myProxy != null)
                {
                    //传入代理参数
                    WebProxy proxy = new WebProxy(string.Format("{0}:{1}", myProxy.Address, myProxy.Port), true);
                    proxy.Credentials = new NetworkCredential(myProxy.UserName, myProxy.PassWord);
                    M_request.Proxy = proxy;
                }
                M_request.ProtocolVersion = HttpVersion.Version11;

                HttpWebResponse M_response = M_request.GetResponse() as HttpWebResponse;
                for (int i = 0; i < M_response.Headers.Count; ++i)
                {
                    // Each matching header value is searched for the three cookie names. A value
                    // is kept only if a ';' follows it; otherwise IndexOf returns -1 and Substring
                    // throws.
                    if (M_response.Headers.Keys[i] == "Set-Cookie")
                    {
                        string cookie = M_response.Headers[i];
                        if (cookie.Contains("H_PS_PSSID="))
                        {
                            // 11 is the length of "H_PS_PSSID=", so startIndex points at the first
                            // character of the value.
                            int startIndex = cookie.IndexOf("H_PS_PSSID=") + 11;
                            int endIndex = cookie.IndexOf(";", startIndex);
                            PSTM = cookie.Substring(startIndex, endIndex - startIndex); 
                        }
                        if (cookie.Contains("BDSVRTM="))
                        {
                            // 8 is the length of "BDSVRTM=".
                            int startIndex = cookie.IndexOf("BDSVRTM=") + 8;
                            int endIndex = cookie.IndexOf(";", startIndex);
                            BDSVRTM = cookie.Substring(startIndex, endIndex - startIndex); 
                        }
                        if (cookie.Contains("BAIDUID="))
                        {
                            // 8 is the length of "BAIDUID=".
                            int startIndex = cookie.IndexOf("BAIDUID=") + 8;
                            int endIndex = cookie.IndexOf(";", startIndex);
                            BAIDUID = cookie.Substring(startIndex, endIndex - startIndex); 
                        }
                    }
                }
                // The home page response is not wrapped in the finally block, so an exception
                // before this point leaves it open.
                M_request.Abort();
                M_response.Close();
                #endregion

                request = (HttpWebRequest)HttpWebRequest.Create(url);
                request.Method = "GET";
                if (myProxy != null)
                {
                    //传入代理参数
                    WebProxy proxy = new WebProxy(string.Format("{0}:{1}", myProxy.Address, myProxy.Port), true);
                    proxy.Credentials = new NetworkCredential(myProxy.UserName, myProxy.PassWord);
                    request.Proxy = proxy;
                }
                request.UserAgent = ualist[r];
                request.KeepAlive = true;
                request.ProtocolVersion = HttpVersion.Version11;
                request.Referer = "http://www.baidu.com/";
                

                // All three cookies are added even when not found, with an empty value. They are
                // scoped to .baidu.com, so they are only sent to Baidu hosts.
                CookieContainer cookieC = new CookieContainer();
                Cookie cookie1 = null;
                cookie1 = new Cookie("BDSVRTM", BDSVRTM);
                cookie1.Domain = ".baidu.com";
                cookieC.Add(cookie1);
                cookie1 = new Cookie("H_PS_PSSID", PSTM); 
                cookie1.Domain = ".baidu.com"; 
                cookieC.Add(cookie1);
                cookie1 = new Cookie("BAIDUID", BAIDUID); 
                cookie1.Domain = ".baidu.com";
                cookieC.Add(cookie1);
                request.CookieContainer = cookieC;


                response = request.GetResponse() as HttpWebResponse;


                // This response body is not decompressed because Accept-Encoding is not set here.
                if (response.CharacterSet == "ISO-8859-1")
                {
                    charSet = "gb2312";
                }

                StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(charSet));
                html = sr.ReadToEnd();
            }
            catch (Exception ex)
            {
                throw new Exception("下载网页失败！具体信息如下:" + ex.Message);
            }
            finally
            {
                if (request != null)
                {
                    request.Abort();
                }
                if (response != null)
                    response.Close();
            }
            return html;
        }


        #region 下载搜狗网页,代理全局变量定义

        //本机真实ip
        static string id = "wpoUcyllll2ypALmlllllVlKNAtllllltXlOoZlllxllllllxAoll5@@@@@@@@@@";
        /// <summary>
        /// Sogou session values sent as cookies. DealCookie overwrites them from each response's
        /// Set-Cookie, so later requests reuse the newest session.
        /// </summary>
        static string ipLoc = "CN1100";
        static string SUID = "8241C23C3AE30D0A000000005032FB87";
        static string PHPSESSID = "ijgjmtn1ph3orcs3ut4gig5g54";
        /// <summary>
        /// Every ld value ever seen is appended here and never removed, so the list grows for the
        /// life of the process.
        /// </summary>
        static List<string> idlist = new List<string>();

        //模拟浏览器列表 
        static string[] ualist = new string[] {};

        static Random r = new Random();
        #endregion



        #region "下载各个搜索引擎的网页"
        /// <summary>
        /// 带Cookie和Proxy的下载网页，模拟用户（搜狗）--搜狗访问方式一：搜索结果前10以火狐浏览器
        /// </summary>
        /// <param name="url">Web地址</param>
        /// <param name="charSet">数据编码</param>

        /// <returns></returns>
        public static string DownloadSoGouFF(string url, string charSet, ProxySetting myProxy)
        {
            
            string html = "";

            HttpWebResponse response = null;
            HttpWebRequest request = null;

            string acceptstr = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            try
            {
                //模拟火狐浏览器访问---发送到firefox的headers
                request = (HttpWebRequest)HttpWebRequest.Create(url);  
                if (url.IndexOf("http://www.google.com")!=-1)
                {
                    // This Google referer is always overwritten below by Referer = url, so it
                    // never takes effect.
                    request.Referer = "http://www.google.com.hk/";
                }
                request.Method = "GET";
                if (myProxy != null)
                {
                    //传入代理参数
                    WebProxy proxy = new WebProxy(string.Format("{0}:{1}", myProxy.Address, myProxy.Port), true);
                    proxy.Credentials = new NetworkCredential(myProxy.UserName, myProxy.PassWord);
                    request.Proxy = proxy;
                }
                request.UserAgent = "Mozilla/5.0 (Windows NT 6.1; rv:14.0) Gecko/20100101 Firefox/14.0.1";                
                request.Accept = acceptstr; 
                                
                request.Headers.Add("Accept-Language", "zh-cn,zh;q=0.8,en-us;q=0.5,en;q=0.3");
                request.Referer = url;
                // Setting the raw Cookie header bypasses any CookieContainer, so the exact string
                // is sent as written.
                request.Headers["Cookie"] = "IPLOC=" + ipLoc + ";SSUID=8241C23C062164246918349D1BCE5669;SUID=" + SUID + "; SUV=1345627700805877;ABTEST=2|1345632574|v11; ld=" + id + ";PHPSESSID=" + PHPSESSID + ";sct=1; sst0=412;";
                request.ProtocolVersion = HttpVersion.Version11;
                request.AllowAutoRedirect = true; 
                response = request.GetResponse() as HttpWebResponse;

                string cookie = "";

                for (int i = 0; i < response.Headers.Count; ++i)
                {
                    // Multiple Set-Cookie values are concatenated with no separator, so
                    // DealCookie's ';' search can span into the next cookie.
                    if (response.Headers.Keys[i] == "Set-Cookie")
                          cookie+=response.Headers[i];
                }
                
                //处理最新Cookie值       
                DealCookie(cookie);

                //从返回数据中取html 
                string s = response.CharacterSet;          
                // Throws if the server reports no or an unknown charset, because charSet is not
                // used as a fallback.
                StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(s));
                html = sr.ReadToEnd();
            }
            catch (Exception ex)
            {
                throw new Exception("下载网页失败！具体信息如下:" + ex.Message);
            }
            finally
            {
                if (request != null)
                {
                    request.Abort();
                }
                if (response != null)
                    response.Close();
            }
            return html;
        }

      
        /// <summary>
        /// 带Cookie的下载网页，模拟用户（搜狗）--搜狗访问方式二：搜索结果前10以ie浏览器IE7
        /// </summary>
        /// <param name="url">Web地址</param>
        /// <param name="charSet">数据编码</param>
        /// <returns></returns>
        public static string DownloadSoGouIE(string url, string charSet, ProxySetting myProxy)
        {
            
            string html = "";

            HttpWebResponse response = null;
            HttpWebRequest request = null;

            string acceptstr = "image/jpeg, application/x-ms-application, image/gif, application/xaml+xml, image/pjpeg, application/x-ms-xbap, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*";
            try
            {
                //模拟IE浏览器访问
                request = (HttpWebRequest)HttpWebRequest.Create(url);
                if (url.IndexOf("http://www.google.com") != -1)
                {
                    request.Referer = "http://www.google.com.hk/";
                }
                request.Method = "GET";
                if (myProxy != null)
                {
                    //传入代理参数
                    WebProxy proxy = new WebProxy(string.Format("{0}:{1}", myProxy.Address, myProxy.Port), true);
                    proxy.Credentials = new NetworkCredential(myProxy.UserName, myProxy.PassWord);
                    request.Proxy = proxy;
                }
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.1; Trident/5.0; SLCC2; .NET CLR 2.0.50727; .NET CLR 3.5.30729; .NET CLR 3.0.30729; Media Center PC 6.0; .NET4.0C; .NET4.0E)";                
                request.Accept = acceptstr;                
                request.Headers.Add("Accept-Language", "zh-CN");
                request.Headers["Cookie"] = "YYID=8BD1A8C3DF65FFE44606FAEA1C1A0774; SUID=8241C23C2E600A0A4F84E5B400079537;SMYUV=1335328410468421;IPLOC=" +ipLoc+ 
                    ";SUV=00BB348D3CC241824FE282D2B3048121; ld=" + id +"; sct=23; ABTEST=1|1345631023|v11; SSUID=8241C23C3952315D2118B329D5841454; quanneng_search=1340170191785; winw=1366;PHPSESSID=" + PHPSESSID + ";";
                request.Referer = url;
                request.ProtocolVersion = HttpVersion.Version11;
                request.AllowAutoRedirect = true;     
                response = request.GetResponse() as HttpWebResponse;
                   
                string cookie = "";

                for (int i = 0; i < response.Headers.Count; ++i)
                {
                    if (response.Headers.Keys[i] == "Set-Cookie")
                        cookie += response.Headers[i];
                }
                
                DealCookie(cookie);
                          
                StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(charSet));
                html = sr.ReadToEnd();
                
                // Closing here and again in finally is harmless because Close may be called
                // repeatedly.
                response.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("下载网页失败！具体信息如下:" + ex.Message);
            }
            finally
            {
                if (request != null)
                {
                    request.Abort();
                }
                if (response != null)
                    response.Close();
            }
            return html;
        }
        /// <summary>
        /// 带Cookie的下载网页，模拟用户（搜狗） ---搜狗访问方式3：搜索结果前10以Chrome的浏览器
        /// </summary>
        /// <param name="url">Web地址</param>
        /// <param name="charSet">数据编码</param>
        /// <returns></returns>
        public static string DownloadSoGouCR(string url, string charSet, ProxySetting myProxy)
        {
            
            string html = "";

            HttpWebResponse response = null;
            HttpWebRequest request = null;

            string acceptstr = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            try
            {
                //模拟Chrome浏览器访问
                request = (HttpWebRequest)HttpWebRequest.Create(url);
                if (url.IndexOf("http://www.google.com") != -1)
                {
                    request.Referer = "http://www.google.com.hk/";
                }
                request.Method = "GET";
                if (myProxy != null)
                {
                    //传入代理参数
                    WebProxy proxy = new WebProxy(string.Format("{0}:{1}", myProxy.Address, myProxy.Port), true);
                    proxy.Credentials = new NetworkCredential(myProxy.UserName, myProxy.PassWord);
                    request.Proxy = proxy;
                }
                request.UserAgent = "Mozilla/5.0 (Windows NT 6.1) AppleWebKit/536.5 (KHTML, like Gecko) Chrome/19.0.1084.46 Safari/536.5";                
                request.Accept = acceptstr;                
                request.Headers.Add("Accept-Language", "zh-CN,zh;q=0.8");
                request.Headers["Cookie"] = "ABTEST=7|1345626438|v11;SSUID=8241C23C762FA992320D62C973FA9D3A; SUV=1345526826817886; sct=4; ld=" + id + "; sst0=826; IPLOC=" 
                    +ipLoc + "; SUID=" + SUID + ";PHPSESSID=" + PHPSESSID+ ";";
                request.ProtocolVersion = HttpVersion.Version11;
                request.AllowAutoRedirect = true;     
                request.Referer = url;
                response = request.GetResponse() as HttpWebResponse;

                string cookie = "";

                for (int i = 0; i < response.Headers.Count; ++i)
                {
                    if (response.Headers.Keys[i] == "Set-Cookie")
                        cookie += response.Headers[i];
                }
                
                DealCookie(cookie);

                StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(charSet));
                html = sr.ReadToEnd();
                response.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("下载网页失败！具体信息如下:" + ex.Message);
            }
            finally
            {
                if (request != null)
                {
                    request.Abort();
                }
                if (response != null)
                    response.Close();
            }
            return html;
        }
        /// <summary>
        /// 带Cookie的下载网页，模拟用户（搜狗） ---搜狗访问方式4：搜索结果前10以Safari的浏览器
        /// </summary>
        /// <param name="url">Web地址</param>
        /// <param name="charSet">数据编码</param>
        /// <returns></returns>
        public static string DownloadSoGouAY(string url, string charSet, ProxySetting myProxy)
        {
            
            string html = "";

            HttpWebResponse response = null;
            HttpWebRequest request = null;

            string acceptstr = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0";
            try
            {
                //模拟safari浏览器访问
                request = (HttpWebRequest)HttpWebRequest.Create(url);
                if (url.IndexOf("http://www.google.com") != -1)
                {
                    request.Referer = "http://www.google.com.hk/";
                }
                request.Method = "GET";
                if (myProxy != null)
                {
                    //传入代理参数
                    WebProxy proxy = new WebProxy(string.Format("{0}:{1}", myProxy.Address, myProxy.Port), true);
                    proxy.Credentials = new NetworkCredential(myProxy.UserName, myProxy.PassWord);
                    request.Proxy = proxy;
                }
                request.UserAgent = "Mozilla/5.0 (Windows NT 6.1) AppleWebKit/535.12 (KHTML, like Gecko) Maxthon/3.4.2.3000 Chrome/18.0.966.0 Safari/535.12";            
                request.Accept = acceptstr;              
                request.Headers.Add("Accept-Language", "en-US");
                request.Headers["Cookie"] = "SUID="+SUID+";ABTEST=7|1345626795|v11;SSUID=8241C23C3E6A1570424D199281F07286; SUV=1345527699999741;  sct=2; sst0=954; IPLOC=" 
                    + ipLoc + "; ld=" + id +";PHPSESSID=" + PHPSESSID + ";";
                request.ProtocolVersion = HttpVersion.Version11; 
                request.AllowAutoRedirect = true;     
                request.Referer = url;
                response = request.GetResponse() as HttpWebResponse;

                string cookie = "";

                for (int i = 0; i < response.Headers.Count; ++i)
                {
                    if (response.Headers.Keys[i] == "Set-Cookie")
                        cookie += response.Headers[i];
                }

                DealCookie(cookie);

                StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(charSet));
                html = sr.ReadToEnd();
                response.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("下载网页失败！具体信息如下:" + ex.Message);
            }
            finally
            {
                if (request != null)
                {
                    request.Abort();
                }
                if (response != null)
                    response.Close();
            }
            return html;
        }
        /// <summary>
        /// 带Cookie的下载网页，模拟用户（搜狗） - 搜狗访问方式5：搜索结果1-10以搜狗浏览器发送
        /// </summary>
        /// <param name="url">Web地址</param>
        /// <param name="charSet">数据编码</param>
        /// <returns></returns>
        public static string DownloadSoGouSG(string url, string charSet, ProxySetting myProxy)
        {
            string html = "";

            HttpWebResponse response = null;//接收响应  
            HttpWebRequest request = null;//发送请求  

            string acceptstr = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            try
            {
                //模拟搜狗浏览器访问
                request = (HttpWebRequest)HttpWebRequest.Create(url);    //请求url
                if (url.IndexOf("http://www.google.com") != -1)
                {
                    request.Referer = "http://www.google.com.hk/";
                }
                request.Method = "GET";
                if (myProxy != null)
                {
                    //传入代理参数 
                    WebProxy proxy = new WebProxy(string.Format("{0}:{1}", myProxy.Address, myProxy.Port), true);
                    proxy.Credentials = new NetworkCredential(myProxy.UserName, myProxy.PassWord);
                    request.Proxy = proxy;
                }
                request.UserAgent = "Mozilla/5.0 (Windows NT 6.1) AppleWebKit/535.1 (KHTML, like Gecko) Chrome/14.0.802.30 Safari/535.1 SE 2.X MetaSr 1.0";
                request.Accept = acceptstr;              
                request.Headers.Add("Accept-Language", "zh-CN,zh;q=0.8");
                request.Headers["Cookie"] = "YYID=459FED8E6981D16DEA09D34E0BA8FB59; quanneng_search=1345544384238; ABTEST=4|1345626762|v11; ad=0Zllllllll25iMbClllllVl7086lllll5GJxkkllll7lllll9Vxlw@@@@@@@@@@@; SMYUV=1344822922959385;SUV=000C7F353CC241825019E33CD17E2099;SSUID=8241C23CAF8EA5E4F17E29262942EF95" +
                    ";m=459FED8E6981D16DEA09D34E0BA8FB59; SUID="+SUID+"; IPLOC=" + ipLoc + "; ld=" + id + ";PHPSESSID=" + PHPSESSID + ";";
                request.ProtocolVersion = HttpVersion.Version11;
                request.AllowAutoRedirect = true;     
                request.Referer = url;                

                response = request.GetResponse() as HttpWebResponse;

                string cookie = "";

                for (int i = 0; i < response.Headers.Count; ++i)
                {
                    if (response.Headers.Keys[i] == "Set-Cookie")
                        cookie += response.Headers[i];
                }
                
                //处理最新Cookie值
                DealCookie(cookie);
                               
                StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding(charSet));
                html = sr.ReadToEnd();                
                response.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("下载网页失败！具体信息如下:" + ex.Message);
            }
            finally
            {
                if (request != null)
                {
                    request.Abort();
                }
                if (response != null)
                    response.Close();
            }
            return html;
        }     
        #endregion
 

        /// <summary>
        /// 下载手机版网页
        /// </summary>
        /// <param name="url">Web地址</param>
        /// <param name="charSet">数据编码</param>
        /// <returns></returns>
        public string DownloadMobile(string url, string charSet, ProxySetting myProxy)
        {
            string html = "";

            HttpWebResponse response = null;
            HttpWebRequest request = null;
            try
            {
                // The parameter is set to null but never read afterwards, so no proxy is ever
                // applied.
                myProxy = null;

                request = (HttpWebRequest)HttpWebRequest.Create(url);
                request.Method = "GET";
                request.UserAgent = "Mozilla/5.0 (iPhone; CPU iPhone OS 7_0 like Mac OS X) AppleWebKit/537.51.1 (KHTML, like Gecko) Mobile/11A465 baiduboxapp/0_0.0.6.4_enohpi_6311_046/0.7_2C2%255enohPi/1099a/D95E1A1D9C288EEFA742F46C2AA04B16E8912CE7DFGLCLIPDIP/1";
                request.ProtocolVersion = HttpVersion.Version11;
                request.Accept = "*/*";
                request.ContentType = "text/plain;charset=UTF-8";
                request.Headers.Add("Accept-Encoding", "gzip,deflate");
                request.Headers.Add("Accept-Language", "zh-CN");
                request.KeepAlive = true;


                CookieContainer cookieC = new CookieContainer();
                request.CookieContainer = cookieC;


                response = request.GetResponse() as HttpWebResponse;

                //response.CharacterSet取不到正确的值  
                if (response.CharacterSet == "ISO-8859-1")
                {
                    charSet = "gb2312";
                }

                //是否使用了GZip
                Stream stream = null;
                if (response.ContentEncoding.ToLower().Contains("gzip"))
                {
                    stream = new GZipStream(response.GetResponseStream(), CompressionMode.Decompress);
                }
                else if (response.ContentEncoding.ToLower().Contains("deflate"))
                {
                    stream = new DeflateStream(response.GetResponseStream(), CompressionMode.Decompress);
                }
                else
                {
                    stream = response.GetResponseStream();
                }



                StreamReader sr = new StreamReader(stream, Encoding.GetEncoding(charSet));
                html = sr.ReadToEnd();
            }
            catch (Exception ex)
            {

                WebException ex2 = ex as WebException;
                throw new Exception("下载网页失败！具体信息如下:" + ex.Message + " status: " + (ex2 != null ? ex2.Status.ToString() : ""));
            }
            finally
            {
                if (request != null)
                {
                    request.Abort();
                }
                if (response != null)
                    response.Close();
            }
            return html;
        }


        public static string GetHostName(string url)
        {
            url = url.TrimStart('.', '@', '&');
            if (url.IndexOf("http://") == -1)
                url = "http://" + url;
            try
            {
                Uri myUri = new Uri(url);
                url = myUri.Host;
            }
            catch (Exception ex)
            {
                throw new Exception("解析: uri=" + url + ",ex=" + ex);
            }
            string wtf = string.Empty;//的域名尾缀
            string wds = string.Empty;//解析出来的域名
            string result = string.Empty;
            // Order matters: two-level suffixes come before ".com" and ".cn", so "x.com.cn"
            // matches ".com.cn" first.
            string regString = ".com.cn|.net.cn|.org.cn|.gov.cn|.com|.net|.cn|.org|.cc|.me|.tel|.mobi|.asia|.biz|.info|.name|.tv|.hk|.公司|.中国|.网络";
            string[] domainEndings;
            domainEndings = regString.Split('|');
            for (int i = 0; i < domainEndings.Length; i++)
            {
                if (url.EndsWith(domainEndings[i].ToLower()))
                {
                    wtf = domainEndings[i].ToString();
                    // Replace removes every occurrence of the suffix, not just the trailing one,
                    // so a host like "a.com.b.com" loses both.
                    wds = url.Replace(wtf, "");
                    // More than one label remains: keep the last label, plus the one before it
                    // unless that is "www".
                    if (wds.IndexOf('.') > 0)
                    {
                        string[] sr = wds.Split('.');
                        result = sr.GetValue(sr.Length - 1) + wtf;
                        if (sr.Length > 1)
                        {
                            if (sr.GetValue(sr.Length - 2).ToString().ToLower().Trim() != "www")
                            {
                                result = sr.GetValue(sr.Length - 2) + "." + result;
                            }
                        }
                        return result;
                    }
                    else
                    {
                        // A bare name such as "x" plus ".com" gives "x.com".
                        result = wds + wtf;
                        return result;
                    }
                }
                else
                    result = url;
            }
            // Returns the host, not result, when no suffix matched.
            return url;
        }
        /// <summary>
        /// Copies the ld, IPLOC, SUID and PHPSESSID values from concatenated Set-Cookie text into
        /// the shared fields. Empty values are skipped.
        /// </summary>
        public static void DealCookie(string cookie)
        {
            // IndexOf returns -1 when a name is missing, so -1 + 3 = 2 is the "not found" marker
            // checked next. Each later block uses the same length-minus-one test.
            int index = cookie.IndexOf("ld=") + 3;
            if (index != 2)
            {
                // A value with no ';' after it makes index2 -1, and Substring throws.
                int index2 = cookie.IndexOf(';', index);
                string str = cookie.Substring(index, index2 - index);
                if (str.Length > 0)
                {
                    idlist.Add(str);
                    id = str;
                }
            }

            index = cookie.IndexOf("IPLOC=") + 6;
            if (index != 5)
            {
                int index2 = cookie.IndexOf(';', index);
                string str = cookie.Substring(index, index2 - index);
                if (str.Length > 0)
                {
                    ipLoc = str;
                }
            }


            // Also matches inside "SSUID=", so whichever occurs first in the text wins.
            index = cookie.IndexOf("SUID=") + 5;
            if (index != 4)
            {
                int index2 = cookie.IndexOf(';', index);
                string str = cookie.Substring(index, index2 - index);
                if (str.Length > 0)
                {
                    SUID = str;
                }
            }

            index = cookie.IndexOf("PHPSESSID=") + 10;
            if (index != 9)
            {
                int index2 = cookie.IndexOf(';', index);
                string str = cookie.Substring(index, index2 - index);
                if (str.Length > 0)
                {
                    PHPSESSID = str;
                }
            }
        }
    }
}
