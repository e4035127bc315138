/*
 * Shared base for search-engine API services. The constructor sets up one static log4net logger.
 * Helpers map statuses, unescape XML entities and slice ID batches, and the Qihoo region handles
 * login. GetSystemParams_Qihoo calls GetAccessToken, which keeps the header's access token if it
 * is less than an hour old. Otherwise Get360Token logs in with an AES-encrypted MD5 of the
 * password and writes the new tokens back into the header. Those tokens then fill the system
 * parameters for each request.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Google.Api.Ads.AdWords.Lib;

using System.Xml;
using System.Security.Cryptography;
using System.IO;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;
using System.Configuration;

namespace SEAPICommons.common
{
    public partial class BaseService
    {
        #region Log
        /// <summary>
        /// Holds the configured logger name and stays null until the first instance is constructed,
        /// which is how the constructor knows to set up the shared logger only once.
        /// </summary>
        static string logger = null;
        protected static log4net.ILog log = null;
        #endregion

        /// <summary>
        /// Batch size for Qihoo operations; GetPerOperateID can cut an ID array into slices of this
        /// many.
        /// </summary>
        protected int countPerOperation_qihoo = 200;
        #region constructor
        public BaseService()
        {
            if (null == logger)
            {
                logger = ConfigurationManager.AppSettings["agseapiLog4net"];
                // If the setting is missing, the logger gets an empty name instead of null.
                log = log4net.LogManager.GetLogger(logger == null ? "" : logger);
            }
        }
        #endregion

        /// <summary>
        /// Builds an AdWords user from the header's client ID, developer token and auth token; only
        /// the client ID is logged.
        /// </summary>
        protected AdWordsUser buildAdWordsUser_Google(SEAuthHeader seheader)
        {
            Dictionary<string, string> adwordsHeaderInfo = new Dictionary<string, string>();
            adwordsHeaderInfo.Add("ClientCustomerId", seheader.ClientID);
            adwordsHeaderInfo.Add("DeveloperToken", seheader.DeveloperToken);
            adwordsHeaderInfo.Add("AuthToken", seheader.Token);
            log.Info(string.Format("ClientCustomerId: {0}", seheader.ClientID));
            AdWordsUser user = new AdWordsUser(adwordsHeaderInfo);
            return user;
        }
        /// <summary>
        /// 360 specific code:
        /// </summary>
        protected int TransStatus_360(string status360)
        {
            int statusGoogle = -1;
            // The input is lowercased and trimmed, so " Pause " matches. A null status throws
            // here, and any value that matches no case returns -1.
            status360 = status360.ToLower().Trim();
            switch (status360)
            {
                case "pause":
                    statusGoogle = 32;
                    break;
                case "pending":
                    statusGoogle = 33;
                    break;
                case "enable":
                    statusGoogle = 35;
                    break;
                case "reject":
                    statusGoogle = 31;
                    break;

            }
            
            return statusGoogle;
        }

        protected string ReplaceSpecialChar(string data)
        {
            if (string.IsNullOrEmpty(data)) return data;
            // Ampersand is decoded after &lt; and &gt;, so "&amp;lt;" becomes "&lt;" and is not
            // decoded again into "<".
            data = data.Replace("&lt;", "<");
            data = data.Replace("&gt;", ">");
            data = data.Replace("&amp;", "&");
            data = data.Replace("&apos;", "'");
            data = data.Replace("&quot;", "\"");
            return data;
        }

        protected long[] GetPerOperateID(long[] allIDs, int iStart, int iEnd)
        {
            // When the range covers the whole array, the same array instance is returned rather
            // than a copy, so changes to the result also change the input.
            if (iStart == 0 && iEnd == allIDs.Length)
            {
                return allIDs;
            }

            List<long> newIDs = new List<long>();

            // Copies the half-open range [iStart, iEnd). For example, 5 IDs with iStart 2 and iEnd
            // 4 give elements 2 and 3; an index past the array throws.
            for (int i = iStart; i < iEnd; i++)
            {
                newIDs.Add(allIDs[i]);
            }
            return newIDs.ToArray();
        }

        #region 360
        /// <summary>
        /// Read from configuration on every access with /1.0 appended; a missing QihooApiHost
        /// setting gives just "/1.0".
        /// </summary>
        protected static string host_qihoo { get { return ConfigurationManager.AppSettings["QihooApiHost"] + "/1.0"; } }

        protected Dictionary<string, string> GetSystemParams_Qihoo(SEAuthHeader seheader)
        {
            
            // Overwrites the header's agent credentials before login. Get360Token reads
            // AgentUserName as the API key and splits AgentPassword into the AES key and IV.
            seheader.AgentUserName = "YOUR_360_API_KEY";
            seheader.AgentPassword = "YOUR_360_SECRET_KEY_32_CHARS_XX";

            Dictionary<string, string> systemParams = null;
            // GetAccessToken may replace DeveloperToken and Token on the header, so both are read
            // only after it succeeds; on failure this method returns null.
            if (GetAccessToken(seheader))
            {
                string serveToken = GetServeToken();
                systemParams = new Dictionary<string, string>();
                systemParams.Add("apiKey", seheader.AgentUserName);
                systemParams.Add("accessToken", seheader.DeveloperToken);
                systemParams.Add("serveToken", serveToken);
                // appId is sent only when a client ID is present.
                if (!string.IsNullOrEmpty(seheader.ClientID))
                {
                    systemParams.Add("appId", seheader.ClientID);
                }
                systemParams.Add("sessionToken", seheader.Token);
            }
            return systemParams;
        }

        private uint ConvertDateTimeInt(System.DateTime time)
        {
             time = System.DateTime.Parse(time.ToString("yyyy-MM-dd HH:mm:ss"));
             System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
             return (uint)(time - startTime).TotalSeconds;
        }

        private string GetServeToken()
        {
            // A GUID with its hyphens removed gives 32 hex characters, new for each request.
            string serveToken = Guid.NewGuid().ToString();
            serveToken = serveToken.Replace("-", string.Empty);
            return serveToken;
        }

        private bool ValidAccessToken(SEAuthHeader seheader)
        {
            // A missing header or access token counts as invalid, which forces a fresh login.
            if (null == seheader || string.IsNullOrEmpty(seheader.DeveloperToken))
                return false;
            return CheckAccessToken(seheader);
        }

        private bool CheckAccessToken(SEAuthHeader seheader)
        {
            log.Debug("CheckAccessToken() starts.");
            bool ret = false;
            DateTime tokenCreatedTime = GlobalSetting.GetInstance().GetAccessTokenCreatedTime_Qihoo(seheader.DeveloperToken);
            log.Debug("tokenCreatedTime:" + tokenCreatedTime.ToString("yyyy-MM-dd HH:mm:ss"));
            // A token expires once an hour has passed since it was recorded, so one created at
            // 10:00 is rejected after 11:00. A token with no recorded time (MinValue) is treated
            // as valid.
            if(tokenCreatedTime != DateTime.MinValue && tokenCreatedTime.AddHours(1) < DateTime.Now){
                ret = false;
            }
            else{
                ret = true;
                log.Debug("accessToken is valid.");
            }
            log.Debug("CheckAccessToken() ends. ret = " + ret.ToString());
            return ret;
        }
        public bool GetAccessToken(SEAuthHeader seheader)
        {
            log.Debug("GetAccessToken() starts.");
            bool ret = false;
            // Keeps the current token when it is valid and performs a fresh login only otherwise.
            ret = ValidAccessToken(seheader);
            if (!ret)
            {
                ret = Get360Token(seheader);
            }
            log.Debug("GetAccessToken() ends. ret = " + ret.ToString());
            return ret;
        }
        private bool Get360Token(SEAuthHeader seheader)
        {
            log.Debug("Get360Token() starts.");
            bool ret = false;
            // The first 16 characters of AgentPassword are the AES key and the rest is the IV; a
            // value shorter than 16 characters throws here.
            string key = seheader.AgentPassword.Substring(0, 16);
            string iv = seheader.AgentPassword.Substring(16);
            // The password is MD5-hashed to 32 lowercase hex characters, then AES-encrypted and
            // hex-encoded before it is sent.
            string encPasswd = EncryptAES(GetMD5Str(System.Text.Encoding.UTF8,seheader.Password), key, iv);

            string url = ConfigurationManager.AppSettings["QihooApiHost"] + "/account/clientLogin";
            string serveToken = GetServeToken();
            Dictionary<string, string> systemParams = new Dictionary<string, string>(); 
            systemParams.Add("apiKey", seheader.AgentUserName);
            systemParams.Add("serveToken", serveToken);

            Dictionary<string, string> apiParams = new Dictionary<string, string>();
            apiParams.Add("username", seheader.User);
            apiParams.Add("passwd", encPasswd);
            
            var http = new API.qihoo.HTTPBase();
            http.SystemParams = systemParams;

            string body = http.Post(url, apiParams);
            string msg = "[Qihoo.Get360Token] - resultCode=" + http.ResultCode + ", quotaCost=" + http.QuotaCost + 
                ", quotaRemain=" + http.QuotaRemain;
            // Result code 10000 is the only one treated as success; any other code logs the full
            // response and leaves the header unchanged.
            if (10000 == http.ResultCode)
            {
                log.Debug(msg);
                string accessToken = string.Empty;
                string sessionToken = string.Empty;
                // Both tokens come from the XML body. If parsing fails they are empty strings, and
                // the call still counts as success.
                accessToken = TransResponse(body,ref sessionToken);
                seheader.DeveloperToken = accessToken;
                seheader.Token = sessionToken;
                // Recording the creation time against the new token is what lets CheckAccessToken
                // expire it after an hour.
                GlobalSetting.GetInstance().SaveAccessTokenCreatedTime_Qihoo(seheader.DeveloperToken, DateTime.Now);
                ret = true;
            }
            else
            {
                log.Error(msg + ",response=" + body);
            }

            log.Debug("Get360Token() ends. ret = " + ret.ToString());
            return ret;

        }

        /// <summary>
        /// Reads the accessToken and sessionToken children of the account_clientLogin_response root
        /// element, matching names case-insensitively. The access token is the return value and the
        /// session token comes back through the ref parameter.
        /// </summary>
        private string TransResponse(string response,ref string sessionToken)
        {
            string ret = string.Empty;
            sessionToken = string.Empty;
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(response);
                XmlNode node = doc.SelectSingleNode("account_clientLogin_response");
                if (node != null)
                {
                    XmlNodeList children = node.ChildNodes;
                    if (children != null)
                    {
                        string value = null;
                        foreach (XmlNode child in children)
                        {
                            value = child.Name.ToLower();
                            switch (value)
                            {
                                case "accesstoken":
                                    ret = child.InnerText;
                                    break;
                                case "sessiontoken":
                                    sessionToken = child.InnerText;
                                    break;
                                    
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Malformed XML is logged and yields empty tokens instead of throwing.
                log.Error("TransResponse() ",ex);
            }
            return ret;
        }

        /// <summary>
        /// Hashes the string in the given encoding and returns the 16-byte digest as 32 lowercase
        /// hex characters.
        /// </summary>
        private string GetMD5Str(Encoding eCode, string sourceStr)
        {
            byte[] sourceByte = eCode.GetBytes(sourceStr);
            byte[] resultByte = MD5.Create().ComputeHash(sourceByte);

            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < resultByte.Length; i++)
            {
                builder.Append(resultByte[i].ToString("x2"));
            }
            return builder.ToString();
        }

        private string EncryptAES(string encryptString, string key, string iv)
        {
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(encryptString);
                // Rijndael's default block size is 128 bits, and the 16 ASCII bytes of the key
                // give AES-128 in CBC mode.
                SymmetricAlgorithm algorithm = Rijndael.Create();
                algorithm.Key = System.Text.Encoding.ASCII.GetBytes(key.Substring(0, 16));
                algorithm.IV = System.Text.Encoding.ASCII.GetBytes(iv.Substring(0, 16));
                algorithm.Mode = CipherMode.CBC;
                // Zero padding adds no block when the input is already a multiple of 16 bytes, so
                // a 32-character MD5 hex string encrypts to exactly 32 bytes, or 64 hex
                // characters.
                algorithm.Padding = PaddingMode.Zeros;
                MemoryStream stream = new MemoryStream();
                CryptoStream stream2 = new CryptoStream(stream, algorithm.CreateEncryptor(), CryptoStreamMode.Write);
                stream2.Write(bytes, 0, bytes.Length);
                // FlushFinalBlock must run before the MemoryStream is read, or the last block is
                // missing.
                stream2.FlushFinalBlock();
                byte[] buffer2 = stream.ToArray();
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < buffer2.Length; i++)
                {
                    builder.Append(buffer2[i].ToString("x2"));
                }
                stream.Close();
                stream2.Close();
                return builder.ToString();
            }
            catch (Exception)
            {
                return encryptString;
            }
        } 
        #endregion
    }
}
