/*
 * Holds one account's connection to a search engine API: an auth header built from account data
 * and a CLService client created from that header. SetAuthHead has to run first. It fills the
 * header according to the engine code (1, 2, 3 or 10), may take a developer token or proxy token
 * from the default accounts returned by DDL.DataReader, and discards any existing client.
 * GetAccountInfo(ref msg) then builds a fresh client, while the keyword methods build one lazily
 * if none exists. SetAuthHead, both GetAccountInfo overloads and the bid, pause and status methods
 * lock on the instance, so they run one at a time against the shared header and client.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Collections.Generic;
using SEAPICommons.common;
using NorraTor.Function;
using NorraTor.Entity;

namespace NorraTor.RENTETIX
{
    /// <summary>
    /// AGAPI服务接口类。该类主要封装了百度API，搜索引擎行为以及和本系统需要的其他行为
    /// </summary>
    public class RENTETIX
    {
        //百度API使用全局变量头，config
        private SEAuthHeader authheader;
        /// <summary>
        /// Number of attempts the keyword lookup and update methods make before giving up; the
        /// constructor sets it to 10.
        /// </summary>
        private int maxretry;
        //设置是否使用代理，默认使用
        private bool useProxy = true;
        //客户端服务变量，该接口可以减少和服务器交互次数，需要缓存cookie和header，必须有状态服务
        public CLService clService = null;
        //记录下一个代理账户的布标
        private int nextProxyIndex = -1;
        /// <summary>
        /// 构造函数
        /// </summary>
        public RENTETIX()
        {
            //最大访问次数
            maxretry = 10;
            authheader = null;
            clService = null;
        }

        private string[] _openDomains = null;
        /// <summary>
        /// 账号下绑定的域名
        /// </summary>
        public string[] OpenDomains
        {
            get { return _openDomains; }
            set { _openDomains = value; }
        }

        /// <summary>
        /// 公开搜索引擎代码
        /// </summary>
        public int SE
        {
            get
            {
                // -1 means no header has been set, which is the value callers see before
                // SetAuthHead runs.
                if (authheader != null)
                    return authheader.Se;
                return -1;
            }
        }

        /// <summary>
        /// 是否使用代理
        /// </summary>
        public bool UseProxy
        {
            get { return useProxy; }
            set { useProxy = value; }
        }

        /// <summary>
        /// 下一个代理账户的序号
        /// </summary>
        public int NextProxyIndex
        {
            get { return nextProxyIndex; }
            set { nextProxyIndex = value; }
        }

        /// <summary>
        /// 谷歌专用：获取谷歌的token值
        /// </summary>
        /// <returns>token值</returns>
        private string GetGoogleToken()
        {
            // Posts a client-login form with a fixed user name, password, account type and service
            // name to the configured URL, and keeps everything after the first "Auth=" in the
            // reply as the token. For a reply "SID=x\nAuth=abc" the token is "abc"; a reply
            // without "Auth=" gives null.
            string token = null;

            string url = Properties.Settings.Default.GoogleClientLoginUrl;
            string userName = "api.user@example.com";
            string password = "PASSWORD_PLACEHOLDER";
            string CHARSET = "utf-8";
            Encoding encode = Encoding.GetEncoding(CHARSET);

            IDictionary<string, string> key_value = new Dictionary<string, string>();
            key_value.Add("Email", userName);
            key_value.Add("Passwd", password);
            key_value.Add("accountType", "HOSTED_OR_GOOGLE");
            key_value.Add("service", "adwords");

            HttpWebResponse httpWebResponse = HttpWebResponseUtility.CreatePostHttpResponse(url, key_value, null, null, encode, null);

            StreamReader sr = new StreamReader(httpWebResponse.GetResponseStream(), encode);
            string result = sr.ReadToEnd();
            if (result.Contains("Auth="))
                token = result.Substring(result.IndexOf("Auth=") + 5, result.Length - result.IndexOf("Auth=") - 5);
            return token;
        }

        /// <summary>
        /// 根据账户设置要访问的账户头
        /// </summary>
        /// <param name="accInfo">账户信息实体</param>
        public void SetAuthHead(ZallaBexInfo accInfo)
        {
            // Always starts from a new header and clears the client, so the next call that needs a
            // client builds it from this header. Codes other than 1, 2, 3 and 10 leave the new
            // header without any of these fields assigned here.
            lock (this)
            {
                authheader = new SEAuthHeader();
                clService = null;
                //判断搜索引擎代码
                if (accInfo.SE == 2)
                {
                    //判断开发者标记为空情况
                    string devToken = accInfo.DeveloperToken;
                    // A missing or whitespace-only developer token falls back to the token of the
                    // first default account for the same media and channel; if there is no such
                    // account, the blank value is kept.
                    if (string.IsNullOrEmpty(devToken) || devToken.Trim().Length == 0)
                    {
                        DDL.DataReader reader = new DDL.DataReader();
                        //获取媒体公开的开发者标记
                        List<ZallaBexInfo> accinfoList = reader.GetAGDefaultAccount(accInfo.MediaId, accInfo.ChannelId);
                        if (accinfoList != null && accinfoList.Count > 0)
                            devToken = accinfoList[0].DeveloperToken;
                    }
                    authheader.ClientID = accInfo.ClientID;
                    authheader.DeveloperToken = devToken;
                    // For code 2 a login token is requested over the network on every call, while
                    // the lock is held.
                    authheader.Token = GetGoogleToken();
                    authheader.Se = 2;
                    authheader.User = accInfo.Accname;
                }
                //如果不是谷歌则走以下规则
                else
                {
                    if (accInfo.SE == 3)//如果是搜狗走这
                    {
                        //获取当前请求的token
                        string reqToken = accInfo.Token;
                        //获取代理账户
                        ZallaBexInfo agentAccInfo = GetNextProxy(accInfo);
                        // When a proxy account is found, it supplies its own name, password and
                        // token, while the account's own name and password stay in User and
                        // Password.
                        if (agentAccInfo != null)
                        {
                            authheader.AgentUserName = agentAccInfo.Accname;
                            authheader.AgentPassword = agentAccInfo.Accpass;
                            reqToken = agentAccInfo.Token;
                        }
                        authheader.User = accInfo.Accname;
                        authheader.Password = accInfo.Accpass;
                        authheader.Token = reqToken;
                        authheader.Se = accInfo.SE;
                    }
                    else if (accInfo.SE == 1)//如果是百度走这
                    {
                        //获取当前请求的token
                        string reqToken = accInfo.Token;
                        //获取代理账户
                        ZallaBexInfo agentAccInfo = GetNextProxy(accInfo);
                        // For code 1 only the proxy's token is used; unlike code 3, the proxy's
                        // name and password are not copied into the header.
                        if (agentAccInfo != null)
                        {
                            reqToken = agentAccInfo.Token;
                        }
                        authheader.User = accInfo.Accname;
                        authheader.Password = accInfo.Accpass;
                        authheader.Se = accInfo.SE;
                        authheader.Token = reqToken;
                    }
                    else if (accInfo.SE == 10)//如果是手机走这
                    {
                        // Code 10 takes its developer token, token, name and password straight
                        // from the account, with no proxy lookup.
                        authheader.Se = accInfo.SE;
                        authheader.DeveloperToken = accInfo.DeveloperToken;
                        authheader.Token = accInfo.Token;
                        authheader.User = accInfo.Accname;
                        authheader.Password = accInfo.Accpass;
                    }
                }
            }
        }

        /// <summary>
        /// 根据账户信息获取代理账户
        /// </summary>
        /// <param name="accInfo">账户信息</param>
        /// <returns>返回的代理账户</returns>
        public ZallaBexInfo GetNextProxy(ZallaBexInfo accInfo)
        {
            // Returns the default account at nextProxyIndex for the account's media and channel.
            // An account without a token moves an unset index (-1) to 0 and so gets the first
            // default account, while an account with a token and an unset index gets null. With
            // three default accounts, index 0 returns the first and index 3 or higher returns
            // null. The index is never advanced here.
            if (!useProxy)
                return null;
            string token = accInfo.Token;
            if (string.IsNullOrEmpty(token) || token.Trim().Length == 0)
            {
                if (nextProxyIndex == -1)//如果代理账户记号值为-1则默认为0（第一个）
                {
                    nextProxyIndex = 0;
                }
            }
            if (nextProxyIndex >= 0)
            {
                DDL.DataReader reader = new DDL.DataReader();
                List<ZallaBexInfo> accinfoList = reader.GetAGDefaultAccount(accInfo.MediaId, accInfo.ChannelId);
                if (accinfoList != null)
                {
                    if (accinfoList.Count > nextProxyIndex)
                        return accinfoList[nextProxyIndex];
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据用户的Usename，Password获取用户的详细信息
        /// </summary>
        /// <param name="msg">返回的账户错误信息</param>
        /// <returns>返回账户信息实体SEAccountInfo</returns>
        public SEAccountInfo GetAccountInfo(ref string msg)
        {
            lock (this)
            {
                if (authheader == null)
                {
                    msg = "用户密码不正确！";
                    return null;
                }
                // This overload builds a new client on every call and replaces any earlier one.
                clService = new CLService(authheader);
                try
                {
                    //谷歌媒体接口另建
                    if (authheader.Se == 2)
                    {
                        SEAccountInfo accountInfo = new SEAccountInfo();
                        accountInfo.Rquota = 10000;
                        return accountInfo;
                    }
                    SEAccountInfo accInfo = clService.GetAccountInfo();
                    // A service-reported error fills msg, but the result is still returned, so
                    // callers have to check msg as well as null.
                    if (!string.IsNullOrEmpty(accInfo.Error))
                    {
                        msg = "账户" + authheader.User + accInfo.Error;
                    }
                    return accInfo;
                }
                catch (Exception ex)
                {
                    msg = "账户" + authheader.User + "不能使用！" + ex.Message;
                    return null;
                }
            }
        }
        /// <summary>
        /// 获取账户信息
        /// </summary>
        /// <returns>返回账户详细信息</returns>
        public SEAccountInfo GetAccountInfo()
        {
            lock (this)
            {
                if (authheader == null)
                    return null;
                // Unlike the ref overload, an existing client is reused here and only built when
                // missing; any exception gives null with no message.
                if (clService == null)
                {
                    clService = new CLService(authheader);
                }
                try
                {
                    //谷歌媒体接口另建
                    if (authheader.Se == 2)
                    {
                        SEAccountInfo accountInfo = new SEAccountInfo();
                        accountInfo.Rquota = 10000;
                        return accountInfo;
                    }
                    return clService.GetAccountInfo();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 获取关键词出价
        /// </summary>
        /// <param name="Campname">计划名</param>
        /// <param name="Gpname">单元组名</param>
        /// <param name="Kwname">关键词名</param>
        /// <param name="price">出价</param>
        /// <param name="status">账户状态</param>
        /// <returns>返回true or false</returns>
        public bool GetKeywordBid(string Campname, string Gpname, string Kwname, out Double price, out string status)
        {
            lock (this)
            {
                bool flag = true;
                price = 0;
                status = string.Empty;
                if (authheader == null) return false;
                if (clService == null)
                {
                    clService = new CLService(authheader);
                }
                // Only exceptions are retried, up to maxretry attempts in total; a missing keyword
                // or unit returns false at once without retrying. With maxretry at 10, ten
                // exceptions in a row end with false.
                int retryCnt = 0;
                while (true)
                {
                    try
                    {
                        SEKeyword keyword = clService.GetKeywordByName(Campname, Gpname, Kwname);
                        if (keyword != null)
                        {
                            price = keyword.Price;
                            status = CLFunction.TransAGStatus(keyword.Status.ToString());
                            // A keyword with no price of its own (0 or less) takes the unit's
                            // MaxPrice instead; for example, a keyword price of 0 and a unit
                            // MaxPrice of 1.5 give 1.5.
                            if (price <= 0)
                            {
                                SEUnit unit = clService.GetUnitByUnitName(Campname, Gpname);
                                if (unit != null)
                                {
                                    price = unit.MaxPrice;
                                }
                                else return false;
                            }
                        }
                        else return false;
                        break;
                    }
                    catch (Exception)
                    {
                        retryCnt++;
                        if (retryCnt < maxretry) continue;
                        flag = false;
                        break;
                    }
                }
                return flag;
            }
        }

        /// <summary>
        /// 获取关键词出价
        /// </summary>
        /// <param name="Campname">计划名</param>
        /// <param name="Gpname">组名</param>
        /// <param name="Kwname">词名</param>
        /// <param name="price">返回的单价</param>
        /// <returns>true or false</returns>
        public bool GetKeywordBid(string Campname, string Gpname, string Kwname, out Double price)
        {
            String status = string.Empty;
            // The status is read and then discarded; only the price and the success flag reach the
            // caller.
            return this.GetKeywordBid(Campname, Gpname, Kwname, out price, out status);
        }

        /// <summary>
        /// 设置关键词出价
        /// </summary>
        /// <param name="Campname">计划名</param>
        /// <param name="Gpname">单元组名</param>
        /// <param name="Kwname">关键词名</param>
        /// <param name="price">要改变的价格</param>
        /// <returns>返回true or false</returns>
        public bool SetKeywordBid(string Campname, string Gpname, string Kwname, double price)
        {
            lock (this)
            {
                bool flag = true;
                // Builds a one-keyword update identified by plan, unit and keyword name that
                // carries the new price, with PcDestinationUrl set to null.
                SEKeyword[] words = new SEKeyword[1];
                words[0] = new SEKeyword();
                words[0].PlanName = Campname;
                words[0].UnitName = Gpname;
                words[0].Keyword = Kwname;
                words[0].Price = price;
                words[0].PcDestinationUrl = null;
                if (authheader == null) return false;
                if (clService == null)
                {
                    clService = new CLService(authheader);
                }
                int retryCnt = 0;
                while (true)
                {
                    try
                    {
                        OperResult ret = clService.UpdateKeyword(words);
                        // When the service returns the updated keywords, the first one's price and
                        // status are copied onto the keyword object fetched by name. A null Obj
                        // skips this step but still counts as success.
                        if (ret.Obj != null)
                        {
                            SEKeyword keyword = clService.GetKeywordByName(Campname, Gpname, Kwname);
                            if (keyword != null)
                            {
                                SEKeyword wd = (ret.Obj as SEKeyword[])[0];
                                keyword.Price = wd.Price;
                                keyword.Status = wd.Status;
                            }
                        }
                        break;
                    }
                    catch (Exception ex)
                    {
                        // Each exception is retried until maxretry attempts have failed; only the
                        // last exception is logged, and the method returns false.
                        retryCnt++;
                        if (retryCnt < maxretry) continue;
                        flag = false;
                        CLLog.Error(ex.Message, ex);
                        break;
                    }
                }
                return flag;
            }
        }

        /// <summary>
        /// 设置关键词暂停或启动
        /// </summary>
        /// <param name="Campname">计划名</param>
        /// <param name="Gpname">单元名</param>
        /// <param name="Kwname">关键词名</param>
        /// <param name="pause">暂停还是开启</param>
        /// <returns>true or false</returns>
        public bool SetKeywordPause(string Campname, string Gpname, string Kwname, bool pause)
        {
            lock (this)
            {
                bool flag = true;
                SEKeyword[] words = new SEKeyword[1];
                words[0] = new SEKeyword();
                words[0].PlanName = Campname;
                words[0].UnitName = Gpname;
                words[0].Keyword = Kwname;
                words[0].Pause = pause;
                words[0].PauseStatus = 1;
                words[0].PcDestinationUrl = null;
                if (authheader == null) return false;
                if (clService == null)
                {
                    clService = new CLService(authheader);
                }
                int retryCnt = 0;
                while (true)
                {
                    try
                    {
                        OperResult ret = clService.UpdateKeyword(words);
                        if (ret.Obj != null)
                        {
                            SEKeyword keyword = clService.GetKeywordByName(Campname, Gpname, Kwname);
                            if (keyword != null)
                            {
                                SEKeyword wd = (ret.Obj as SEKeyword[])[0];
                                // Only the pause flag is copied back here; price and status are
                                // left as fetched.
                                keyword.Pause = wd.Pause;
                            }
                        }
                        break;
                    }
                    catch (Exception ex)
                    {
                        retryCnt++;
                        if (retryCnt < maxretry) continue;
                        flag = false;
                        CLLog.Error(ex.Message, ex);
                        break;
                    }
                }
                return flag;
            }
        }

        /// <summary>
        /// 根据计划名单元名词名获取关键词
        /// </summary>
        /// <param name="Campname">计划名</param>
        /// <param name="Gpname">单元名</param>
        /// <param name="Kwname">关键词名</param>
        /// <returns>返回SEKeyword实体</returns>
        public SEKeyword GetKeywordByName(string Campname, string Gpname, string Kwname)
        {
            // Takes no lock of its own. It returns null when no header is set, when the keyword is
            // not found, or after maxretry failed attempts, each of which is logged.
            if (authheader == null) return null;
            SEKeyword keyword = null;
            if (clService == null)
            {
                clService = new CLService(authheader);
            }
            int retryCnt = 0;
            while (retryCnt < maxretry)
            {
                try
                {
                    keyword = clService.GetKeywordByName(Campname, Gpname, Kwname);
                    break;
                }
                catch (Exception ex)
                {
                    retryCnt++;
                    CLLog.Error("GetKeywordStatus(" + Campname + "," + Gpname + "," + Kwname + ") err.", ex);
                    continue;
                }
            }
            return keyword;
        }

        /// <summary>
        /// 获取关键词状态
        /// </summary>
        /// <param name="Campname">计划名</param>
        /// <param name="Gpname">单元名</param>
        /// <param name="Kwname">关键词名</param>
        /// <param name="status">返回的关键词状态</param>
        /// <returns>true or false</returns>
        public bool GetKeywordStatus(string Campname, string Gpname, string Kwname, out string status)
        {
            lock (this)
            {
                status = "";
                bool flag = true;
                // GetKeywordByName runs inside this method's lock; it takes no lock itself, and C#
                // locks are reentrant in any case.
                SEKeyword keyword = GetKeywordByName(Campname, Gpname, Kwname);
                if (keyword != null)
                {
                    // The keyword's status is converted to text by CLFunction.TransAGStatus; a
                    // missing keyword leaves status empty and returns false.
                    status = CLFunction.TransAGStatus(keyword.Status.ToString());
                }
                else
                {
                    flag = false;
                }
                return flag;
            }
        }

    }
}
