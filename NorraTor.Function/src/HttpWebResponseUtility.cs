/*
 * Builds HttpWebRequest objects for GET and form-encoded POST calls and returns the server's
 * response. Both methods check their arguments, apply a user agent, an optional timeout and
 * optional cookies, then block on GetResponse. POST also URL-encodes a parameter dictionary into
 * the body and, for https URLs, installs a process-wide certificate validation callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;

namespace NorraTor.Function
{
    /// <summary>
    /// HttpWebResponse帮助类
    /// CreateGetHttpResponse 打开一个Http<GET>请求
    /// CreatePostHttpResponse 打开一个Http<POST>请求
    /// </summary>
    public class HttpWebResponseUtility
    {
        /// <summary>
        /// Sent whenever the caller passes a null or empty user agent.
        /// </summary>
        private static readonly string DefaultUserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";

        /// <summary>
        /// 创建GET方式的HTTP请求
        /// </summary>
        /// <param name="url">请求的URL</param>
        /// <param name="timeout">请求的超时时间</param>
        /// <param name="userAgent">请求的客户端浏览器信息，可以为空</param>
        /// <param name="cookies">随同HTTP请求发送的Cookie信息，可以为空</param>
        /// <returns></returns>
        public static HttpWebResponse CreateGetHttpResponse(string url, int? timeout, string userAgent, CookieCollection cookies)
        {
            #region 参数检验
            // An empty URL also throws ArgumentNullException, not only a null one.
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException("url");
            }
            #endregion

            // For a URL whose scheme does not produce an HttpWebRequest, the cast yields null and
            // the next line throws NullReferenceException.
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "GET";
            request.UserAgent = DefaultUserAgent;

            #region  UserAgent
            if (!string.IsNullOrEmpty(userAgent))
            {
                request.UserAgent = userAgent;
            }
            #endregion

            #region  超时
            if (timeout.HasValue)
            {
                // The timeout is in milliseconds; when it is absent, the HttpWebRequest default
                // applies.
                request.Timeout = timeout.Value;
            }
            #endregion

            #region  Cookies
            if (cookies != null)
            {
                // A fresh container is created for each request, so cookies set by the server are
                // not carried over to later calls made through this class.
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(cookies);
            }
            #endregion

            // GetResponse throws WebException for error status codes and network failures instead
            // of returning a response; the caller owns the returned response and must close it.
            return request.GetResponse() as HttpWebResponse;
        }

        /// <summary>
        /// 创建POST方式的HTTP请求
        /// </summary>
        /// <param name="url">请求的URL</param>
        /// <param name="parameters">随同请求POST的参数名称及参数值字典</param>
        /// <param name="timeout">请求的超时时间</param>
        /// <param name="userAgent">请求的客户端浏览器信息，可以为空</param>
        /// <param name="requestEncoding">发送HTTP请求时所用的编码</param>
        /// <param name="cookies">随同HTTP请求发送的Cookie信息，可以为空</param>
        /// <returns></returns>
        public static HttpWebResponse CreatePostHttpResponse(string url, IDictionary<string, string> parameters, int? timeout,
            string userAgent, Encoding requestEncoding, CookieCollection cookies)
        {
            #region 参数检验
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException("url");
            }
            // requestEncoding is required because it is used both to URL-escape the pairs and to
            // turn the body into bytes.
            if (requestEncoding == null)
            {
                throw new ArgumentNullException("requestEncoding");
            }
            #endregion

            HttpWebRequest request = null;
            //如果是发送HTTPS请求
            if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                // The assignment is global to ServicePointManager, so after the first https POST
                // it also governs certificate checks for every other request in the process.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
                request = WebRequest.Create(url) as HttpWebRequest;
                // HTTPS posts are sent as HTTP/1.0, while plain http keeps the request's default
                // version.
                request.ProtocolVersion = HttpVersion.Version10;
            }
            else
            {
                request = WebRequest.Create(url) as HttpWebRequest;
            }
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";

            #region  UserAgent
            if (!string.IsNullOrEmpty(userAgent))
            {
                request.UserAgent = userAgent;
            }
            else
            {
                request.UserAgent = DefaultUserAgent;
            }
            #endregion

            #region 超时
            if (timeout.HasValue)
            {
                request.Timeout = timeout.Value;
            }
            #endregion

            #region Cookies
            if (cookies != null)
            {
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(cookies);
            }
            #endregion

            #region  发送POST数据
            // With no parameters, nothing is written to the request stream.
            if (!(parameters == null || parameters.Count == 0))
            {
                StringBuilder buffer = new StringBuilder();
                int i = 0;
                // Pairs are joined with '&' in the dictionary's key order, with keys and values
                // escaped in requestEncoding: {"a": "1 2", "b": "x"} gives a=1+2&b=x.
                foreach (string key in parameters.Keys)
                {
                    if (i > 0)
                    {
                        buffer.AppendFormat("&{0}={1}", HttpUtility.UrlEncode(key, requestEncoding), HttpUtility.UrlEncode(parameters[key], requestEncoding));
                    }
                    else
                    {
                        buffer.AppendFormat("{0}={1}", HttpUtility.UrlEncode(key, requestEncoding), HttpUtility.UrlEncode(parameters[key], requestEncoding));
                    }
                    i++;
                }
                byte[] data = requestEncoding.GetBytes(buffer.ToString());
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            #endregion

            return request.GetResponse() as HttpWebResponse;
        }

        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // Accepts the server certificate only when there are no policy errors.
            return errors == SslPolicyErrors.None;
        }
    }
}
