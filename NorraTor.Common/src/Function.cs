/*
 * Static helpers used across the client. They append operation records to a daily tab-separated
 * log, build and recognise per-user file names from the current account in UserInfoHelper, parse a
 * compact timestamp, convert full-width characters, check the SE value of a named account, and
 * clean tracking URLs. URL cleaning runs DecodeURL, then DecodeTrackingURL. In click mode that
 * extracts the target after the last &d=; otherwise it strips a fixed parameter template and a set
 * of tracking query parameters, with GetRequestParams splitting the query string. Most helpers
 * read the UserInfoHelper singleton, so its Account or Custom data must be filled before they are
 * called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Windows.Forms;
using NorraTor.Function;
using NorraTor.Entity;
using FennoRix.Operation;

namespace NorraTor.Common
{
    public class Function
    {
        /// <summary>
        /// 保存系统日志到文件
        /// </summary>
        /// <param name="logData"></param>
        public static void SaveLog(LogData logData)
        {
            // A null record is ignored. Otherwise the logs folder under the startup path is
            // created on demand, and one file is used per calendar day, named with the yyyyMMdd
            // date.
            if (logData == null) return;
            //创建日志目录
            if (!System.IO.Directory.Exists(Application.StartupPath + "\\logs"))
            {
                System.IO.Directory.CreateDirectory(Application.StartupPath + "\\logs");
            }
            DateTime curTime = DateTime.Now;
            string log = "baidutools." + curTime.ToString("yyyyMMdd") +".log";
            // Existence is checked before the writer opens the file, because opening in append
            // mode creates it. The header row is written only for a new file.
            bool exist = System.IO.File.Exists(Application.StartupPath + "\\logs\\" + log);
            //将日志写入到日志文件
            using (StreamWriter sw = new StreamWriter(Application.StartupPath + "\\logs\\" + log,true))
            {
                string str = string.Empty;
                if (!exist)
                {
                    str = "GUID\tCID\tIP\tOpTime\tOpType\tText\tOpResult\r\n";
                }
                // Columns are tab-separated in header order. OpTime uses the same clock reading as
                // the file name, so a record written just after midnight lands in the file whose
                // date matches its OpTime.
                str += string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}"
                    , logData.GUID
                    , logData.CID
                    , logData.IP
                    , curTime.ToString("yyyy-MM-dd HH:mm:ss")
                    , logData.OpName
                    , logData.Text
                    , logData.OpResult);
                sw.WriteLine(str);
            }
        }

        public static string GetReportFileName(string accName,string grain,string date)
        {
            // Gives <UserID>_<accName>_<grain>_<date>.txt with every part trimmed.
            // IsCurUserReportFile and IsCurAccNameReportFile recognise names built this way.
            string fileName = UserInfoHelper.GetInstance().Account.AuthHeader.UserID.Trim()
                      + "_"
                      + accName.Trim()
                      + "_"
                      + grain.Trim()
                      + "_"
                      + date.Trim()
                      + ".txt";
            return fileName;
        }

        public static bool IsCurUserReportFile(string pathFileName, string path, string accName)
        {
            // Case-insensitive prefix test on path followed by <UserID>_<accName>_, so path must
            // already end with a separator. For example, path reports\ with user 5 and account a
            // matches reports\5_a_day_x.txt.
            return pathFileName.ToLower().StartsWith(path.ToLower()
                + UserInfoHelper.GetInstance().Account.AuthHeader.UserID.Trim().ToLower()
                + "_"
                + accName.Trim().ToLower()
                + "_");
        }

        public static bool IsCurAccNameReportFile(string pathFileName, string path, string accName)
        {
            // Looser than IsCurUserReportFile: path may appear anywhere, the user id is not
            // checked, and _<accName>_ may occur anywhere in the name.
            return pathFileName.ToLower().Contains(path.ToLower())
                && pathFileName.ToLower().Contains("_" + accName.Trim().ToLower() + "_");
        }

        public static string GetSchemeFileName(string schemeName, float version, string suffix)
        {
            // The float is appended with its culture-sensitive ToString. For example, version 1.5
            // and suffix .xml give <UserName>^scheme^1.5.xml under a culture that uses a dot.
            return UserInfoHelper.GetInstance().Account.UserName.Trim()
                                  + "^"
                                  + schemeName.Trim()
                                  + "^"
                                  + version
                                  + suffix.Trim();
        }

        public static string GetAGReportDownloadFileName()
        {
            return UserInfoHelper.GetInstance().Account.AuthHeader.UserID.Trim()
                                  + "_"
                                  + UserInfoHelper.GetInstance().Account.UserName.Trim()
                                  + "^AGReportDownloadInfo.xml";
        }

        public static string GetAGRankTaskFileName()
        {
            return UserInfoHelper.GetInstance().Account.UserName.Trim()
                                  + "^RankTask.xml";
        }
        #region public static DateTime GetTime(string time)
        public static DateTime GetTime(string time)
        {
            DateTime timeSpan = DateTime.MinValue;
            // time must hold at least 14 characters laid out as yyyyMMddHHmmss. Shorter input
            // makes Substring throw, while input of that length that is not a valid date gives
            // DateTime.MinValue.
            if (DateTime.TryParse(time.Substring(0, 4) + "-" + time.Substring(4, 2) + "-" +
                time.Substring(6, 2) + " " + time.Substring(8, 2) + ":" + time.Substring(10, 2) + ":" + time.Substring(12, 2),
                out timeSpan))
            {
                return timeSpan;
            }
            else
                return DateTime.MinValue;
        }
        #endregion

        #region public static string GetBatchFileName(string dateTime)

        public static string GetBatchFileName(string dateTime)
        {
            // Both batch names use the user id and the trimmed dateTime text and differ only in
            // the Operate or OperateResult prefix, so a result file can be paired with its source.
            return string.Format("Operate_{0}_{1}.tsv", UserInfoHelper.GetInstance().Account.AuthHeader.UserID.Trim(), dateTime.Trim());
        }

        public static string GetBatchResultFileName(string dateTime)
        {
            return string.Format("OperateResult_{0}_{1}.tsv", UserInfoHelper.GetInstance().Account.AuthHeader.UserID.Trim(), dateTime.Trim());
        }

        #endregion

        #region public static string FullToHalfangle(string input)
        public static string FullToHalfangle(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                // Code 12288 becomes 32, and codes 65281 to 65374 are shifted down by 65248 into
                // 33 to 126; for example, 65281 becomes 33. Every other character is kept.
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }

            return new string(c);
        }
        #endregion

        /// <summary>
        /// 判断该账户所在单元是否存在负面特征
        /// </summary>
        public static bool UnitIsExistNegative(string accName)
        {
            // Accounts are matched by trimmed, case-insensitive name. The first matching account
            // with SE 2 or 3 gives false, and true is returned when none does, including when no
            // account has that name.
            foreach (ZallaBexInfo account in UserInfoHelper.GetInstance().Account.CurUserAccountInfo)
            {
                if (account.Accname.ToLower().Trim() == accName.ToLower().Trim())
                {
                    if (account.SE == 2 || account.SE == 3)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 判断该计划是否存在负面特征
        /// </summary>
        /// <param name="accName"></param>
        /// <returns></returns>
        public static bool PlanIsExistNegative(string accName)
        {
            foreach (ZallaBexInfo account in UserInfoHelper.GetInstance().Account.CurUserAccountInfo)
            {
                if (account.Accname.ToLower().Trim() == accName.ToLower().Trim())
                {
                    // Same scan as UnitIsExistNegative, but only SE 2 gives false.
                    if (account.SE == 2)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 解密URL，得到真实URL
        /// </summary>
        public static string DecodeURL(string trackingURL)
        {
            //获取URL解码规则
            DecodeOption decodeOption = new DecodeOption();
            decodeOption.AllowRemoveGA = false;
            //趋势链接分析
            string realURL = DecodeTrackingURL(trackingURL);
            // Tab characters are removed from the result, including any produced by URL-decoding
            // in click mode.
            realURL = realURL.Replace('\t'.ToString(), string.Empty);
            return realURL;
        }

        private static string DecodeTrackingURL(string kwURL)
        {
            // Null or empty input gives an empty string rather than null.
            if (string.IsNullOrEmpty(kwURL)) return string.Empty;
            string url = kwURL.Trim();

            // In click mode, only the part after the last "&d=" is kept and URL-decoded; a URL
            // without "&d=" is returned as it is.
            if (UserInfoHelper.GetInstance().Custom.CustomerSetting.UseClickMode == 1)
            {
                if (url.ToLower().IndexOf("welbetro.com") == -1 && url.ToLower().IndexOf("&d=") == -1) return url;
                if (url.LastIndexOf("&d=") == -1) return url;
                // Adding 3 skips the three characters of &d=. For example, a?x=1&d=b%2Fc becomes
                // b%2Fc, and then b/c after decoding.
                url = url.Substring(url.LastIndexOf("&d=")+3);
                url = HttpUtility.UrlDecode(url);
                return url;
            }

            int clickIndex = kwURL.IndexOf("?");
            if (clickIndex > - 1 )
            {                
                // The fixed template is removed whether it starts the query or follows other
                // parameters. When it is the first parameter, its leading ? is kept.
                url = url.
                    Replace("?src=Baidu&medium=PPC&Network={mediatype}&kw={keywordid}&ad={creative}&site={placement}", "?");
                url = url.Replace("&src=Baidu&medium=PPC&Network={mediatype}&kw={keywordid}&ad={creative}&site={placement}", string.Empty);
                string filters = url.Substring(0, clickIndex + 1);
                string specialParams = string.Empty;
                Dictionary<string, string> dRequestParams = GetRequestParams(url,ref specialParams);
                if (dRequestParams != null && dRequestParams.Count > 0)
                {
                    // Tracking parameters are dropped by their lower-cased keys, and the rest are
                    // rebuilt as key=value pairs. For example, p?utm_source=x&id=5&flag gives
                    // p?flag&id=5.
                    dRequestParams.Remove("utm_source");
                    dRequestParams.Remove("utm_medium");
                    dRequestParams.Remove("utm_term");
                    dRequestParams.Remove("utm_content");
                    dRequestParams.Remove("utm_campaign");
                    dRequestParams.Remove("ag_kwid");
                    // Parameters without "=" are put back directly after "?", each followed by "&".
                    filters += specialParams;
                    if (dRequestParams.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> kv in dRequestParams)
                        {
                            filters += kv.Key;
                            filters += "=";
                            filters += kv.Value;
                            filters += "&";
                        }
                        if (filters.EndsWith("&"))
                            filters = filters.TrimEnd('&');
                    }
                    // If nothing survives, the dangling "&" and "?" are trimmed so the bare address
                    // is returned.
                    filters = filters.TrimEnd('&');
                    if (filters.EndsWith("?"))
                        filters = filters.TrimEnd('?');
                    url = filters;
                }
            }
            return url;
        }

        private static Dictionary<string, string> GetRequestParams(string url, ref string specialParams)
        {
            int iEqualChar = url.IndexOf("?");
            // Without ? there is no query, so null is returned and the caller keeps the URL
            // unchanged.
            if (iEqualChar == -1) return null;
            specialParams = string.Empty;
            Dictionary<string, string> dRequestParams = new Dictionary<string, string>();
            url = url.Substring(iEqualChar + 1);
            string[] arrayRequestParams = url.Split(new char[] { '&' });
            string[] arrayRequest = null;
            if (arrayRequestParams != null && arrayRequestParams.Length > 0)
            {
                for (int k = 0; k < arrayRequestParams.Length; k++)
                {
                    // Only the text between the first and second = is used as the value, so a=b=c
                    // keeps b. Segments without = go to specialParams unless empty, which drops
                    // the gaps left by && or a trailing &.
                    arrayRequest = arrayRequestParams[k].Split(new char[] { '=' });
                    if (arrayRequest == null || arrayRequest.Length < 2)
                    {
                        if (arrayRequestParams[k].Length > 0) specialParams += arrayRequestParams[k] + "&";
                        continue;
                    }
                    string key = arrayRequest[0].Trim().ToLower();
                    string val = arrayRequest[1];
                    // Keys are trimmed and lower-cased, and the first occurrence of a key wins, so
                    // a later ID=9 after id=5 is discarded.
                    if (!dRequestParams.ContainsKey(key))
                    {
                        dRequestParams.Add(key, val);
                    }
                }
            }
            return dRequestParams;
        }

    }
}
