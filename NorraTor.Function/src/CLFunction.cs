/*
 * Stateless static helpers for a WinForms client. They turn match-type and status codes into
 * Chinese labels and back, and reduce URLs to domain names and compare them. They check email,
 * phone, mobile and URL formats, probe URLs over HTTP, convert spreadsheet column indexes to
 * letters and back, apply and validate bid-adjustment expressions, filter values by an operator
 * name and split quoted comma-separated text. They also fill combo boxes and save or fill
 * spreadsheet views. The class has no fields, so calls need no particular order; the CheckWebSite
 * overloads build on GetHostName, and GetPrice and CheckPrice share one bid grammar.
 */
using NorraTor.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SpreadsheetGear;
using SpreadsheetGear.Data;
using SpreadsheetGear.Windows.Forms;

namespace NorraTor.Function
{
    public class CLFunction
    {
        /// <summary>
        /// 翻译出百度推广的类型
        /// </summary>
        /// <param name="agMatchType">
        /// EXACT = 1 精确匹配
        /// PHRASE = 3 短语匹配
        /// BROAD = 2 广泛匹配
        /// SPECIAL_BANNER_ADS_NOSEM = 99 硬广
        /// UNKNOWN = -1 未知
        /// </param>
        /// <returns></returns>
        public static string TransAGMatchType(string agMatchType)
        {
            // Input is upper-cased and trimmed before matching, so " broad " and "2" both give the
            // broad label, and a null argument throws on ToUpper. Unmatched input, including "-1",
            // is returned as given, untrimmed.
            switch (agMatchType.ToUpper().Trim())
            {
                case "BROAD":
                case "2":
                    return "广泛";

                case "PHRASE":
                case "3":
                    return "短语";

                case "EXACT":
                case "1":
                    return "精确";
                case "SPECIAL_BANNER_ADS_NOSEM":
                case "99":
                    return "硬广";
                case "UNKNOWN":
                    return "未知";

                default:
                    return agMatchType.ToString();
            }
        }

        /// <summary>
        /// 翻译搜索推广的状态
        /// </summary>
        /// <param name="agStatus"></param>
        /// <returns></returns>
        /// <remarks>
        /// 搜索推广状态值：
        /// 0 有效
        /// 1 审核中
        /// 2 搜索无效
        /// 4 暂停推广
        /// 5 部分无效
        /// 6 电脑搜索无效
        /// 7 移动搜索无效
        /// -1 未知，主要是挂靠账户的账户id可能拿不到。
        /// </remarks>
        public static string TransAGStatus(string agStatus)
        {
            int status = -1;
            // int.TryParse leaves 0 in status on failure, which would read as the valid status;
            // resetting to -1 sends unparsable or null input to the unknown label instead.
            if (!int.TryParse(agStatus, out status))
                status = -1;
            switch (status)
            {
                case 0:
                    return "有效";
                case 1:
                    return "审核中";
                case 2:
                    return "搜索无效";
                case 4:
                    return "暂停推广";
                case 5:
                    return "部分无效";
                case 6:
                    return "计算机搜索无效";
                case 7:
                    return "移动搜索无效";
                case -1:
                    return "未知";
                default:
                    // Any other integer, such as 3, yields a dash rather than the unknown label.
                    return "-";
            }
        }

        /// <summary>
        /// 生成唯一的键
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetKey(string name)
        {
            // Each call generates a new GUID and returns it in its 36-character hyphenated text
            // form.
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// 取得百度api的匹配类型
        /// </summary>
        /// <param name="matchType"></param>
        /// <returns></returns>
        public static int GetAGMatchTypeCode(string matchType)
        {
            // Reverses TransAGMatchType for its English keywords and the labels it returns: "精确"
            // gives 1, "广泛" 2, "短语" 3. Matching is on the trimmed lower-case text, so
            // "PhraseMatch" gives 3 but a bare "phrase" gives -1, as does anything else.
            switch (matchType.Trim().ToLower())
            {
                case "abroadmatch":
                case "broadmatch":
                case "广泛匹配":
                case "广泛":
                    return 2;

                case "phrasematch":
                case "短语匹配":
                case "短语":
                    return 3;

                case "exactmatch":
                case "精确匹配":
                case "精确":
                    return 1;

                default:
                    return -1;
            }
        }

        public static string GetHostName(string URL, bool onlyHost)
        {
            if (string.IsNullOrEmpty(URL))
                return string.Empty;

            string AgentURL = null;
            string HostURL = null;
            string HostURLEnd = null;

            // Leading dots, at signs and ampersands are stripped so values like "@example.com"
            // still parse as a host.
            URL = URL.TrimStart(new char[] { '.', '@', '&' });

            // The scheme test looks anywhere in the string; without a scheme, Uri cannot parse a
            // bare host such as "example.com" as an absolute URL.
            if (URL.IndexOf("http://") == -1 && URL.IndexOf("https://") == -1)
            {
                URL = "http://" + URL;
            }
            Uri uu;
            string strHostName;

            try
            {
                uu = new Uri(URL);
                strHostName = uu.Host;
                if (strHostName.StartsWith("www.")) //成功地取出了host，但是以www开头的网址可能被解析成www.www.开头，所以需要把www去掉            
                {
                    strHostName = strHostName.Substring(strHostName.IndexOf('.') + 1).Trim();
                }

                AgentURL = URL.ToLower();
                HostURL = strHostName.ToLower();
                if (AgentURL.Contains(HostURL))
                {
                    URL = "www." + URL.Substring(AgentURL.IndexOf(HostURL),
                                                 strHostName.Length);
                }
                else
                {
                    URL = strHostName;
                }
            }
            catch (System.Exception)
            {
                // Any exception from Uri parsing or the string steps yields an empty string rather
                // than propagating.
                return string.Empty;
            }

            string HurlL = string.Empty;
            string HurlR = string.Empty;
            string HurlREnd = string.Empty;
            // Suffixes are tested in list order and the first match wins, so two-level ones such
            // as .com.cn come before .com and .cn; otherwise "a.com.cn" would be cut at .cn.
            String alldomain = ".com.cn|.net.cn|.org.cn|.gov.cn|.com|.net|.cn|.org|.cc|.me|.tel|.mobi|.asia|.biz|.info|.name|.tv|.hk|.公司|.中国|.网络";
           
            string[] hh = alldomain.Split('|');
            for (int k = 0; k < hh.Length; k++)
            {
                if (URL.ToLower().EndsWith(hh[k].ToLower()))
                {
                    String hhk = hh[k].ToLower();
                    AgentURL = URL.ToLower();
                    // HurlL is the suffix as it appears in URL, from its last occurrence to the
                    // end; Replace then removes every occurrence of that text to leave the labels
                    // in HurlR.
                    HurlL = URL.Substring(AgentURL.LastIndexOf(hhk));
                    HurlR = URL.Replace(HurlL, "");
                    if (HurlR.IndexOf('.') > 0)
                    {
                        string[] HURL = HurlR.Split('.');
                        HostURLEnd = HURL.GetValue(HURL.Length - 1).ToString() +
                                        HurlL;
                        if (!onlyHost && HURL.Length > 1)
                        {
                            if (HURL.GetValue(HURL.Length - 2).ToString().ToLower().Trim() != "www")
                            {
                                HostURLEnd = HURL.GetValue(HURL.Length - 2)
                                            .ToString() + "." + HostURLEnd;
                            }
                        }
                        return HostURLEnd;
                    }

                    // No inner dot is left, so the labels and suffix are rejoined as they stand,
                    // e.g. "example" and ".com" give "example.com".
                    HostURLEnd = HurlR + HurlL;
                    return HostURLEnd;
                }
                else
                {
                    HostURLEnd = URL;
                }
            }
            return URL;
        }
        //根据输入的 URL 判断是不是一个域名
        //如果为域名，返回True，不是域名返回False
        public static bool IsHostNameYn(string domain)
        {
            if (string.IsNullOrEmpty(domain))
                return false;
           
            bool ret = true;
            domain = domain.TrimStart(new char[] { '.', '@', '&' });
            String alldomain = ".com.cn|.net.cn|.org.cn|.gov.cn|.com|.net|.cn|.org|.cc|.me|.tel|.mobi|.asia|.biz|.info|.name|.tv|.hk|.公司|.中国|.网络";
            string[] hh = alldomain.Split('|');
            for (int k = 0; k < hh.Length; k++)
            {
                // The suffix is lower-cased but domain is not, so "EXAMPLE.COM" matches no suffix
                // and falls through to true.
                if (domain.EndsWith(hh[k].ToLower()))
                {
                    String hhmain = hh[k].ToString();
                    string HurlR = domain.Replace(hhmain, "");
                    if (HurlR.IndexOf('.') > 0)
                    {
                        ret = false;
                    }
                    else
                    {
                        ret = true;
                    }
                    // Only the first matching suffix in list order is evaluated.
                    break;
                }
            }
            return ret;
        }
      
        /// <summary> 
        /// 检测邮箱地址 
        /// </summary> 
        /// <param name="source"></param> 
        /// <returns>是否是邮件地址</returns> 
        public static bool IsEmail(string source)
        {
            return Regex.IsMatch(source, @"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9]+)*)@([A-Za-z0-9]+)(([\.\-]?[a-zA-Z0-9]+)*)\.([A-Za-z]{2,})$", RegexOptions.IgnoreCase); 
        } 
        /// <summary> 
        /// 检测电话地址 
        /// </summary> 
        /// <param name="source"></param> 
        /// <returns>是否是电话地址</returns> 
        public static bool IsTel(string source)
        {
            // Three or four digits, an optional hyphen, then six to eight digits, e.g.
            // "010-12345678"; without the hyphen any string of 9 to 12 digits passes. \d also
            // accepts non-ASCII Unicode digits.
            return Regex.IsMatch(source, @"^\d{3,4}-?\d{6,8}$", RegexOptions.IgnoreCase); 
        } 
        /// <summary> 
        /// 检测手机号码 
        /// </summary> 
        /// <param name="source"></param> 
        /// <returns>是否是手机</returns> 
        public static bool IsMobile(string source)
        { 
            // Exactly eleven digits starting with 1 and then 3, 5, 7 or 8, so "13800000000"
            // matches and "16600000000" does not.
            return Regex.IsMatch(source, @"^1[3578]\d{9}$", RegexOptions.IgnoreCase); 
        }

        /// <summary>
        /// 检测网址是不是匹配 不区分大小写
        /// </summary>
        /// <param name="webSite"></param>
        /// <param name="domain"></param>
        /// <returns></returns>
        public static bool CheckWebSite(string webSite, string domain)
        {
            // Either argument null or empty gives false before any comparison.
            if (string.IsNullOrEmpty(webSite) || string.IsNullOrEmpty(domain)) return false;

            if (webSite.ToUpper().Trim() == domain.ToUpper().Trim())
                return true;

            if (("www." + webSite).ToUpper().Trim() == domain.ToUpper().Trim())
                return true;
            string domainStr = GetHostName(webSite, false);
            if (("." + domainStr.ToUpper().Trim()).EndsWith("." + domain.ToUpper().Trim()))
                return true;

            return false;
        }

        /// <summary>
        /// 检测网址是不是匹配
        /// </summary>
        /// <param name="url"></param>
        /// <param name="domain"></param>
        /// <param name="isCaseSensitive">大小写方式 true是区分大小写 flase不区分大小写</param>
        /// <returns></returns>
        public static bool CheckWebSite(string url, string domain, bool isCaseSensitive)
        {
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(domain)) return false;

            // When case-sensitive, values are only trimmed; otherwise both are also upper-cased,
            // and the same three tests as in the other overload follow.
            String _url = isCaseSensitive ? url.Trim() : url.ToUpper().Trim();
            String _domain = isCaseSensitive ? domain.Trim() : domain.ToUpper().Trim();

            if (_url == _domain)
                return true;

            if ("www." + _url == _domain)
                return true;
            // GetHostName gets the trimmed but not upper-cased url; its result is upper-cased
            // afterwards only in the case-insensitive mode.
            string domainStr = GetHostName(url.Trim(), false);
            domainStr = isCaseSensitive ? domainStr : domainStr.ToUpper().Trim();

            if (("." + domainStr).EndsWith("." + _domain))
                return true;

            return false;
        }

        /// <summary>
        /// 验证网址
        /// </summary>
        /// <param name="webAddress"></param>
        /// <returns></returns>
        public static bool ValidateWebAddress(string webAddress)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(webAddress, @"http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?");
        }

        /// <summary>
        /// 验证url是否有效
        /// </summary>
        /// <param name="URL"></param>
        /// <returns>-1:无效，-2：出错,非-1和-2响应码(200:有效)</returns>
        public static int CheckURL(string URL)
        {
            // Returns -1 for null or empty input without sending a request; otherwise it returns
            // the status code after following up to 10 redirects.
            if (string.IsNullOrEmpty(URL))
                return -1;
            try
            {
                HttpWebRequest httprequest = (HttpWebRequest)WebRequest.Create(URL);      //创建HttpWebRequest对象 
                httprequest.UserAgent = "Mozilla/4.0";
                httprequest.Method = "GET";
                httprequest.MaximumAutomaticRedirections = 10; //得到由HttpWebRequest返回的HttpWebResponse
                httprequest.Credentials = CredentialCache.DefaultCredentials;
                httprequest.AllowAutoRedirect = true;
                // GetResponse throws WebException for error statuses such as 404 and when the
                // redirect limit is exceeded, so those cases end up as -2 with a log entry rather
                // than as their status code.
                using (HttpWebResponse httpresponse = (HttpWebResponse)httprequest.GetResponse())
                {
                    return (int)httpresponse.StatusCode;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(string.Format("CheckURL({0})时发生错误！", URL), ex);
                return -2;
            }
        }
        /// <summary>
        /// 打开文件excel文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        public static void OpenFile(string path, string fileName)
        {
            //程式进行的相关设置资料。
            ProcessStartInfo myinfo = new ProcessStartInfo("excel", "\"" + path + fileName + "\"");
            //真正开启外部应用程式。
            System.Diagnostics.Process.Start(myinfo);
        }

        /// <summary>
        /// 记录服务器下载与上传类型日志(这个只用于客户端展示，没有保存为文件)
        /// </summary>
        /// <param name="str"></param>
        public static void OutputLog(TextBox txtInfo, String str)
        {
            // A null text box is ignored. Text is appended as given with no line break added, and
            // ScrollToCaret keeps the newest text in view.
            if (txtInfo != null)
            {
                txtInfo.AppendText(str);
                txtInfo.ScrollToCaret();
            }
        }
        /// <summary>
        /// 数字转整行 A-ZZ
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public static string NumToCol(int col)
        {
            // Converts a zero-based column index to letters in bijective base 26: each pass takes
            // col % 26 as a letter and moves on to col / 26 - 1. E.g. 26 gives "A" then col 0, so
            // "AA"; 701 gives "Z" then 25, so "ZZ". A negative col indexes outside StrTable and
            // throws.
            String tmp = "";
            String[] StrTable = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L",
                                     "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
            for (; col > 25; col = col / 26 - 1)
                tmp += StrTable[col % 26];

            return StrTable[col] + tmp;
        }

        /// <summary>
        /// One-based, unlike NumToCol: "A" is 1 and "AA" is 1 + 1×26 = 27, so NumToCol(ColToNum(s)
        /// - 1) gives s back for A through ZZ. Null or empty gives -1; characters are not checked,
        /// and each counts as its code minus 64.
        /// </summary>
        public static int ColToNum(string sCol)
        {
            if (null == sCol || sCol == string.Empty)
                return -1;
            sCol = sCol.ToUpper();
            int iSum = 26;
            int iCol = 0;
            for (int i = sCol.Length - 1; i >= 0; i--)
            {
                // The rightmost letter is the units digit; each letter further left is weighted by
                // the next power of 26, held in iSum.
                if (i == sCol.Length - 1)
                    iCol += Convert.ToInt32(sCol[i]) - 64;
                else
                {
                    iCol += (Convert.ToInt32(sCol[i]) - 64) * iSum;
                    iSum *= 26;
                }
            }

            return iCol;
        }

        /// <summary>
        /// 解压结果
        /// </summary>
        /// <param name="zipResult"></param>
        public static object UnzipResult(byte[] zipResult)
        {
            #region 解压缩

            // Expects a gzip stream whose content is a BinaryFormatter-serialized object; the
            // caller casts the returned object. A null array throws on zipResult.Length.
            MemoryStream ms = new MemoryStream();
            ms.Write(zipResult, 0, zipResult.Length);
            ms.Position = 0;
            // leaveOpen is true, so closing the GZipStream does not close ms; ms is closed
            // explicitly afterwards.
            GZipStream zipStream = new GZipStream(ms, CompressionMode.Decompress, true);
            MemoryStream zipms = new MemoryStream();
            byte[] data = new byte[4096];
            int len = -1;
            // Reads in 4096-byte chunks until Read returns 0, collecting the decompressed bytes in
            // zipms.
            len = zipStream.Read(data, 0, data.Length);
            while (len > 0)
            {
                zipms.Write(data, 0, len);
                len = zipStream.Read(data, 0, data.Length);
            }
            zipStream.Close();

            byte[] zipResult2 = zipms.ToArray();
            zipms.Close();
            ms.Close();

            MemoryStream msUncompress = new MemoryStream(zipResult2);

            BinaryFormatter formatter = new BinaryFormatter();
            object obj = formatter.Deserialize(msUncompress);
            #endregion

            return obj;
        }
        /// <summary>
        /// 数据过滤
        /// </summary>
        /// <param name="value">当前列的值</param>
        /// <param name="logicSymbol">数据过滤的逻辑运算符</param>
        /// <param name="targetValue">用户指定的目标值</param>
        /// <param name="targetType">用户指定的目标值的类型</param>
        /// <returns></returns>
        public static bool CheckValue(object value, string logicSymbol, string targetValue, string targetType)
        {
            // Only the operator name is upper-cased, so operator names match in any case while
            // values compare case-sensitively; an unknown operator falls out of the switch and
            // returns false.
            switch (logicSymbol.ToUpper())
            {
                case "CONTAINS":
                    // Text operators use value.ToString() and return false for a null value via
                    // the break; Contains compares ordinally, while StartsWith and EndsWith use
                    // the current culture.
                    if (value != null)
                        return value.ToString().Contains(targetValue);
                    break;

                case "NOTCONTAINS":
                    if (value != null)
                        return !value.ToString().Contains(targetValue);
                    break;

                case "BEGINWITH":
                    if (value != null)
                        return value.ToString().StartsWith(targetValue);
                    break;

                case "ENDWITH":
                    if (value != null)
                        return value.ToString().EndsWith(targetValue);
                    break;

                case "=":
                    if (value == null)
                        return false;

                    // For "float", both sides are parsed with the current culture and compared
                    // exactly, so "1.50" equals "1.5", and a side that fails to parse gives false.
                    // Other types compare the trimmed value text with targetValue as given.
                    if (targetType == "float")
                    {
                        float fx = 0, fy = 0;
                        if (!float.TryParse(value.ToString().Trim(), out fx))
                            return false;
                        if (!float.TryParse(targetValue, out fy))
                            return false;
                        if (fx == fy)
                            return true;
                        else
                            return false;
                    }
                    else if (value.ToString().Trim() == targetValue)
                        return true;
                    else
                        return false;

                // Mirrors = with the result inverted, except that null or unparsable input also
                // gives false.
                case "<>":
                    if (value == null)
                        return false;
                    if (targetType == "float")
                    {
                        float fx = 0, fy = 0;
                        if (!float.TryParse(value.ToString().Trim(), out fx))
                            return false;
                        if (!float.TryParse(targetValue, out fy))
                            return false;
                        if (fx != fy)
                            return true;
                        else
                            return false;
                    }
                    else if (value.ToString().Trim() != targetValue)
                        return true;
                    else
                        return false;

                // Ordering operators need targetType "float" or "date"; "string", any other type
                // or a parse failure gives false.
                case ">":
                case "<":
                case ">=":
                case "<=":
                    if (value == null)
                        return false;
                    if (targetType == "float")
                    {
                        float fx = 0, fy = 0;
                        if (!float.TryParse(value.ToString().Trim(), out fx))
                            return false;
                        if (!float.TryParse(targetValue, out fy))
                            return false;
                        switch (logicSymbol)
                        {
                            case ">":
                                return fx > fy;
                            case "<":
                                return fx < fy;
                            case ">=":
                                return fx >= fy;
                            case "<=":
                                return fx <= fy;
                        }
                    }
                    else if (targetType == "date")
                    {
                        DateTime dx = DateTime.MinValue, dy = DateTime.MinValue;
                        if (!DateTime.TryParse(value.ToString().Trim(), out dx))
                            return false;
                        if (!DateTime.TryParse(targetValue, out dy))
                            return false;
                        switch (logicSymbol)
                        {
                            case ">":
                                return dx > dy;
                            case "<":
                                return dx < dy;
                            case ">=":
                                return dx >= dy;
                            case "<=":
                                return dx <= dy;
                        }
                    }
                    else if (targetType == "string")
                        return false;
                    break;

                // NULL accepts null or a value whose text is empty; whitespace such as " " has
                // length 1 and does not count. NOTNULL is its exact opposite.
                case "NULL":
                    if (value == null)
                        return true;
                    else if (value.ToString().Length == 0)
                        return true;
                    else
                        return false;

                case "NOTNULL":
                    if (value == null)
                        return false;
                    else if (value.ToString().Length > 0)
                        return true;
                    else
                        return false;
            }
            return false;
        }

        /// <summary>
        /// 获取出价
        /// </summary>
        /// <param name="bid"></param>
        /// <returns></returns>
        public static bool GetPrice(string bid, ref double price)
        {
            // Only a null or empty bid returns false; a bid whose number fails to parse leaves
            // price unchanged but still rounds it and returns true.
            if (string.IsNullOrEmpty(bid) || bid.Length == 0)
                return false;

            // ~N sets price to N percent of itself: price 2.00 with "~80" gives 1.60.
            if (bid.StartsWith("~"))
            {
                double dp = 1;
                if (double.TryParse(bid.Substring(1, bid.Length - 1), out dp))
                {
                    price = (price * dp) / 100;
                }
            }
            else if (bid.StartsWith("^"))
            {
                // ^N% raises the price by N percent and ^N adds N: price 2.00 with "^10%" gives
                // 2.20, and with "^0.5" gives 2.50.
                double dp = 0;
                if (bid.EndsWith("%"))
                {
                    // Substring(1, Length - 2) drops both the leading sign and the trailing
                    // percent before parsing.
                    if (double.TryParse(bid.Substring(1, bid.Length - 2), out dp))
                    {
                        price = price * (1 + dp / 100);
                    }
                }
                else
                {
                    if (double.TryParse(bid.Substring(1, bid.Length - 1), out dp))
                    {
                        price = price + dp;
                    }
                }
            }
            else if (bid.StartsWith("-"))
            {
                // A leading minus means a decrease, never a negative absolute price: price 2.00
                // with "-10%" gives 1.80, and with "-0.5" gives 1.50.
                double dp = 0;
                if (bid.EndsWith("%"))
                {
                    if (double.TryParse(bid.Substring(1, bid.Length - 2), out dp))
                    {
                        price = price * (1 - dp / 100);
                    }
                }
                else
                {
                    if (double.TryParse(bid.Substring(1, bid.Length - 1), out dp))
                    {
                        price = price - dp;
                    }
                }
            }
            else
            {
                // Anything else is parsed as a new absolute price, e.g. "3.456" sets 3.456, which
                // is rounded to 3.46 below.
                double dp = 0;
                if (double.TryParse(bid, out dp))
                {
                    price = dp;
                }
            }
            // Math.Round rounds midpoints to even by default, so 0.125 becomes 0.12.
            price = Math.Round(price, 2);
            return true;
        }

        /// <summary>
        /// 检查出价是否符合规则
        /// </summary>
        /// <param name="bid"></param>
        /// <returns></returns>
        public static bool CheckPrice(string bid)
        {
            // Accepts the same bid forms GetPrice applies and returns true only when the numeric
            // part parses; an empty string reaches the plain-number branch and gives false.
            if (bid.StartsWith("~"))
            {
                double dp = 1;
                if (double.TryParse(bid.Substring(1, bid.Length - 1), out dp))
                {
                    return true;
                }
            }
            else if (bid.StartsWith("^"))
            {
                double dp = 0;
                if (bid.EndsWith("%"))
                {
                    if (double.TryParse(bid.Substring(1, bid.Length - 2), out dp))
                    {
                        return true;
                    }
                }
                else
                {
                    if (double.TryParse(bid.Substring(1, bid.Length - 1), out dp))
                    {
                        return true;
                    }
                }
            }
            else if (bid.StartsWith("-"))
            {
                double dp = 0;
                if (bid.EndsWith("%"))
                {
                    if (double.TryParse(bid.Substring(1, bid.Length - 2), out dp))
                    {
                        return true;
                    }
                }
                else
                {
                    if (double.TryParse(bid.Substring(1, bid.Length - 1), out dp))
                    {
                        return true;
                    }
                }
            }
            else
            {
                double dp = 0;
                if (double.TryParse(bid, out dp))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 保存到excel
        /// </summary>
        /// <param name="wbv"></param>
        public static void SaveAsExcel(WorkbookView wbv)
        {
            // Passes an empty name so the dialog opens with no suggested file name.
            SaveAsExcel(wbv, string.Empty);
        }

        /// <summary>
        /// 保存到excel
        /// </summary>
        /// <param name="wbv"></param>
        public static void SaveAsExcel(WorkbookView wbv, string fileName)
        {
            // The array order must match the filter entries, since the 1-based FilterIndex picks
            // the format: choosing *.xls, index 2, saves as Excel8.
            FileFormat[] fileFormatArray = { FileFormat.OpenXMLWorkbook, FileFormat.Excel8, FileFormat.UnicodeText, FileFormat.OpenXMLWorkbookMacroEnabled };
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Excel(*.xlsx)|*.xlsx|Excel97(*.xls)|*.xls|文本(*.txt)|*.txt|XLSM(*.xlsm)|*.xlsm";
            sfd.FileName = fileName;
            // Cancelling the dialog does nothing; save errors are logged and not rethrown.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The view's lock is held during SaveAs and released in finally, so a failed
                    // save still unlocks the workbook view.
                    wbv.GetLock();
                    wbv.ActiveWorkbook.SaveAs(sfd.FileName, fileFormatArray[sfd.FilterIndex - 1]);
                }
                catch (Exception ex)
                {
                    CLLog.Error("保存到Excel时发生错误！", ex);
                }
                finally
                {
                    wbv.ReleaseLock();
                }
            }
        }

        /// <summary>
        /// 初始化账户名
        /// </summary>
        /// <param name="cmbAccount"></param>
        public static void InitCmbAccount(ImageComboBoxEdit cmbAccount, int itemscount, List<ZallaBexInfo> CurUserAccountInfo, bool UseLocalAccount)
        {
            // Items are cleared first, so a null list leaves the box empty while its previous
            // SelectedIndex is kept.
            cmbAccount.Properties.Items.Clear();
            if(CurUserAccountInfo==null)return;
            foreach (ZallaBexInfo ai in  CurUserAccountInfo)
            {
                // Only accounts whose SE equals 1 are listed; paused ones are skipped, and so are
                // local accounts unless UseLocalAccount is true.
                if (ai.SE != 1)
                    continue;

                if (ai.IsPaused)
                    continue;

                //不允许本次登陆成功的本地账户出现在下拉框中
                if (!UseLocalAccount) { if (ai.IsLocalAccount) { continue;} }
                cmbAccount.Properties.Items.Add(new ImageComboBoxItem(ai.Accname, ai.Accname, 0));
            }

            // The first item is selected only when the number added equals itemscount: with
            // itemscount 3, three added items give index 0 and two give -1.
            cmbAccount.SelectedIndex = cmbAccount.Properties.Items.Count == itemscount ? 0: -1;
        }

        /// <summary>
        /// 初始化账户名
        /// </summary>
        /// <param name="cmbAccount"></param>
        public static void InitCmbAccount(ImageComboBoxEdit cmbAccount, List<ZallaBexInfo> CurUserAccountInfo, bool UseLocalAccount)
        {
            cmbAccount.Properties.Items.Clear();
            if (CurUserAccountInfo == null)
                return;
            foreach (ZallaBexInfo ai in CurUserAccountInfo)
            {
                // This overload accepts SE values 1, 2 or 3 and selects the first item whenever at
                // least one was added.
                if (ai.SE != 1 && ai.SE != 2 && ai.SE != 3)
                    continue;

                if (ai.IsPaused)
                    continue;
                //不允许本次登陆成功的本地账户出现在下拉框中
                if (!UseLocalAccount) { if (ai.IsLocalAccount) { continue; } }

                cmbAccount.Properties.Items.Add(new ImageComboBoxItem(ai.Accname, ai.Accname, 0));
            }
            cmbAccount.SelectedIndex = cmbAccount.Properties.Items.Count > 0 ? 0 : -1;
        }

        /// <summary>
        /// 把DataTable的数据输出到Workbook中
        /// </summary>
        /// <param name="worksheet"></param>
        public static void CopyFromDataTable(SpreadsheetGear.IWorksheet worksheet, List<DataTable> data, int maxCountOfOneDT, bool noColumnHeaders)
        {
            // Each table is written to its own block of rows, then the thread sleeps 100 ms, so n
            // tables block the caller for at least n × 100 ms.
            for (int i = 0; i < data.Count; i++)
            {
                copyFromDataTable(worksheet, i, maxCountOfOneDT, data[i], noColumnHeaders);
                System.Threading.Thread.Sleep(100);
            }
        }
        /// <summary>
        /// Rows are zero-based. With headers, each block takes maxCountOfOneDT + 1 rows: for 1000,
        /// table 1 starts at row 1001, with its header there. Without headers, row 0 stays free and
        /// table i starts at i × 1000 + 1. A table longer than maxCountOfOneDT runs into the next
        /// block.
        /// </summary>
        private static void copyFromDataTable(IWorksheet worksheet, int index, int maxCountOfOneDT, DataTable data, bool noColumnHeaders)
        {
            if (noColumnHeaders)
                worksheet.Cells[index * maxCountOfOneDT + 1, 0].CopyFromDataTable(data, SetDataFlags.NoColumnHeaders);
            else
                worksheet.Cells[index * (maxCountOfOneDT + 1), 0].CopyFromDataTable(data, SetDataFlags.None);
        }

        /// <summary>
        /// 分离带引号且包含逗号的CSV字符串
        /// <remarks>
        /// 例子:其中双引号是半角双引号(且是英语输入法状态中的)
        /// 如果字符中有两个连续的半角双引号("" or """,如果不是这样出现的，如:""好"",请提bug)则去掉所有这样的双引号("" -> "),再分离字符串。
        /// 例如:第"1集 , 玩家
        /// "" "圣诞雪人追逐战"""会掉下""好礼""
        /// > 结果:
        /// 1."1集
        /// 2. 玩家
        /// 3. "圣诞雪人追逐战"
        /// 4. 会掉下
        /// 5. 好礼
        /// </remarks>
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string[] DevideCSVString(string s)
        {
            // Null or empty input gives null rather than an empty array.
            if (string.IsNullOrEmpty(s))
                return null;
            //对逗号后就是quote的情况做了特殊处理，临时替换成了其他字符
            string tempStr = s.Contains(",\"\"\"") ? s.Replace(",\"\"\"", ",\"$@#$@^$#$#&%") : s;

            // Each doubled quote becomes the placeholder text, which is turned back into one quote
            // after matching; the step above keeps a field's opening quote when it is followed by
            // an escaped quote.
            tempStr = tempStr.Replace("\"\"", "$@#$@^$#$#&%");

            // A space is put between adjacent commas so empty fields still match the token
            // pattern, which needs at least one character: "a,,b" ends up as "a", " ", "b", so an
            // empty field comes back as a single space.
            tempStr = tempStr.Replace(",,", ", , ");

            String[] result = tempStr.Split(',');

            string tempS = null;
            string tempS2 = null; //为了去除每个元素前后可能出现的空格问题
            foreach (string sResult in result)
            {
                tempS = sResult;
                // Pieces are trimmed unless they are whitespace only, so the space inserted for an
                // empty field survives the rejoin.
                if (!string.IsNullOrEmpty(tempS.Trim()))
                {
                    tempS = tempS.Trim();
                }
                tempS2 = tempS2 + tempS + ",";
            }

            tempStr = tempS2.TrimEnd(',');


            List<string> list = new List<string>();
            // A token is either a run without quotes or commas, or a quoted run whose inside holds
            // no quote or a doubled quote; the atomic group keeps the engine from backtracking
            // into it.
            MatchCollection mc = Regex.Matches(tempStr,
                                               @"[^"",]+|""(?>[^""]+|"""")*""",
                                               RegexOptions.ExplicitCapture);


            foreach (Match m in mc)
            {
                string s1 = m.ToString();
                // Surrounding quotes are stripped before the placeholder is restored, so escaped
                // quotes at a field's edge are kept.
                if (s1.StartsWith("\"") && s1.EndsWith("\""))
                {
                    s1 = s1.Substring(1, s1.Length - 2);
                }
                s1 = s1.Replace("$@#$@^$#$#&%", "\"");
                list.Add(s1);
            }
            return list.ToArray();
        }

        /// <summary>
        /// 检查textbox或textedit输入的文本是否为数字(textbox只能输入数字，不会进入该函数检测)
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public static bool CheckIntegerFormat(Object o , System.Windows.Forms.KeyPressEventArgs e)
        {
            // For KeyPress handlers: the key is blocked by default and let through only for
            // backspace or a digit, except 0 while the box is empty; the return value says whether
            // it was let through. For any other sender type, the length counts as 0.
            System.Windows.Forms.TextBox tb = null;
            DevExpress.XtraEditors.TextEdit te = null;
            int textLength = 0;
            if (o is System.Windows.Forms.TextBox)
            {
                tb = o as System.Windows.Forms.TextBox;
                textLength = tb.Text.Length;
            }
            else if (o is DevExpress.XtraEditors.TextEdit)
            {
                te = o as DevExpress.XtraEditors.TextEdit;
                textLength = te.Text.Length;
            }
            e.Handled = true;
            if (e.KeyChar == 8)  //(int)Keys.Back
            {
                e.Handled = false;
                return true;
            }
            else if ((e.KeyChar < '0') || (e.KeyChar > '9'))
            {
                return false;
            }
            else if (textLength == 0 && '0' == e.KeyChar)
            {
                // Only an empty box blocks 0: with "5" present, typing 0 gives "50"; the caret
                // position is not considered, so a 0 in front of existing digits is still allowed.
                return false;
            }
            else
            {
                e.Handled = false;
                return true;
            }
        }

        /// <summary>
        /// 去除数据部分前后的双引号,主要配合DevideCSVString
        /// </summary>
        /// <param name="data"></param>
        public static string[] TrimDoubleQuotationMarks(string[] data)
        {
            // Rewrites the elements in place and returns the same array; null is returned as null.
            if (data != null)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = TrimDoubleQuotationMarks(data[i]); ;
                }
            }
            return data;
        }

        /// <summary>
        /// 去除数据部分前后的双引号,主要配合DevideCSVString
        /// </summary>
        /// <param name="data"></param>
        public static string TrimDoubleQuotationMarks(string data)
        {
            if (!string.IsNullOrEmpty(data))
            {
                // Null, empty and "-" come back unchanged.
                if (data != "-") //data数据中最开始加载的前后有双引号的数据，现在在去除前后双引号的时候，由于判断条件不满足，所以没有去除掉
                {
                    //检查是不是有两个连续的双引号，用于判断是不是需要去除末尾的双引号
                    bool removeEndQuotationMarks = data.Contains("\"\"");
                    // The flag is set from the text before doubled quotes are collapsed: either a
                    // doubled quote anywhere, or a hyphen in text that both starts and ends with a
                    // quote.
                    if (!removeEndQuotationMarks)
                    {
                        removeEndQuotationMarks = data.Contains("-") && data.StartsWith("\"") && data.EndsWith("\"");
                    }
                    //去除不是csv分隔符的双引号产生的多余数据，原先是去除两个双引号为一个双引号
                    data = data.Replace("\"\"", "\"");
                    //去除末尾的双引号
                    if (removeEndQuotationMarks)
                    {
                        // The first and last characters are cut after collapsing, so "a""b" in
                        // quotes becomes a"b and "1-2" in quotes becomes 1-2, while a quoted "ab"
                        // stays as it is.
                        data = data.Substring(1, data.Length - 2);
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// 格式化即将被sql执行的字符串参数，将单引号替换
        /// </summary>
        /// <param name="colValue"></param>
        /// <returns></returns>
        public static string GetSQLStringValue(string colValue)
        {
            // Null or empty gives an empty string; otherwise each single quote is doubled, e.g.
            // it's becomes it''s, as SQL string literals expect.
            if (string.IsNullOrEmpty(colValue)) return "";
            if (colValue.Contains("\'"))
            {
                colValue = colValue.Replace("\'", "\'\'");
            }
            return colValue;
        }
    }
}
