/*
 * Calls the Qihoo HTTP API for account information, budget updates, an update check and a full
 * account report file, and parses the XML replies into the program's result types. Each request
 * builds an HTTPBase with system parameters from the stored SEAuthHeader and treats result code
 * 10000 as success. It logs the code and quota figures and maps any other code to a message
 * through the API info service. The report path chains calls: getAllObjects returns a file id,
 * getReportStatusFilePath waits and polls getFileState until the file is ready, and DownloadFile
 * copies it to a local file. The XML parsers share the xmlDoc field.
 */
using SEAPICommons.common;
using SEAPICommons.common.Interface.baidunms;
using System;
using System.Collections.Generic;
using System.Xml;
using Entity = SEAPICommons.common.Entity;

namespace SEAPICommons.API.qihoo
{
    public class QihooAccountService : BaseService, IAccountService
    {
        /// <summary>
        /// Kept as given and turned into system parameters again on each request.
        /// </summary>
        SEAuthHeader _seheader = null;
        IAPIInfoService apiInfoService = null;

        /// <summary>
        /// Each parse method replaces this with a fresh XmlDocument, so it holds the last parsed
        /// reply.
        /// </summary>
        XmlDocument xmlDoc = null;

        public QihooAccountService(SEAuthHeader seheader)
        {
            _seheader = seheader;
            apiInfoService = new QihooAPIInfoService();
        }

        public SEAccountInfo[] GetAccountsInfo()
        {
            return null;
        }

        /// <summary>
        /// On success, returns the parsed account with Rquota set to the remaining quota; on any
        /// other result code, returns an empty SEAccountInfo whose Error holds the mapped message.
        /// </summary>
        public SEAccountInfo GetAccountInfo()
        {
            log.Debug("Account--GetAccountInfo--Start--" + DateTime.Now.ToString());

            SEAccountInfo res = null;
            string url = "";

            url = host_qihoo + "/account/getInfo";
            Dictionary<string, string> bizCallParams = new Dictionary<string, string>();

            HTTPBase httpbase = new HTTPBase();
            httpbase.SystemParams = GetSystemParams_Qihoo(_seheader);
            string response = httpbase.Get(url, bizCallParams);
            log.Debug("Account--GetAccountInfo--End--" + DateTime.Now.ToString());
            string message = "[Qihoo.GetAccountInfo] - resultCode=" + httpbase.ResultCode +
                        ", quotaCost=" + httpbase.QuotaCost +
                        ", quotaRemain=" + httpbase.QuotaRemain;

            // 10000 is the only result code this class treats as success.
            if (10000 == httpbase.ResultCode)
            {
                log.Debug(message);

                res = TransResponseToAccountInfo(response);
                res.Rquota = httpbase.QuotaRemain;
                // A quota of zero or below still returns the parsed data, with only Error set, so
                // callers must check Error as well as the other fields.
                if (res.Rquota <= 0)
                {
                    res.Error = "账户配额不足";
                }
            }
            else
            {
                log.Error(message);
                res = new SEAccountInfo();
                res.Error = apiInfoService.GetErrorMessge(httpbase.ResultCode.ToString());
            }

            return res;
        }

        public SEAccountInfo GetAccountInfo(int type)
        {
            return null;
        }

        /// <summary>
        /// Sends only the budget; the other fields of si are not used.
        /// </summary>
        public OperResult UpdateAccountInfo(SEAccountInfo si)
        {
            log.Debug("Account--UpdateAccountInfo--Start--" + DateTime.Now.ToString());

            OperResult res = null;
            string url = "";

            url = host_qihoo + "/account/updateBudget";
            Dictionary<string, string> bizCallParams = new Dictionary<string, string>();
            // The budget is cast to int, which drops the fraction: 150.9 is sent as "150".
            bizCallParams.Add("budget", ((int)si.Budget).ToString());

            HTTPBase httpbase = new HTTPBase();
            httpbase.SystemParams = GetSystemParams_Qihoo(_seheader);
            // Sent as a POST; the response body is not parsed, and the result code alone decides
            // the outcome.
            string response = httpbase.Post(url, bizCallParams);
            log.Debug("Account--UpdateAccountInfo--End--" + DateTime.Now.ToString());
            string message = "[Qihoo.UpdateAccountInfo] - resultCode=" + httpbase.ResultCode +
                        ", quotaCost=" + httpbase.QuotaCost +
                        ", quotaRemain=" + httpbase.QuotaRemain;

            if (10000 == httpbase.ResultCode)
            {
                log.Debug(message);
                res = new OperResult();
                res.Code = Entity.AGSTATUS.SUCESS;
            }
            else
            {
                log.Error(message);
                res = new OperResult();
                res.Code = Entity.AGSTATUS.FAIL;
                res.Message = apiInfoService.GetErrorMessge(httpbase.ResultCode.ToString());
            }

            return res;
        }

        public double GetBalance()
        {
            double res = -1;
            return res;
        }

        /// <summary>
        /// Blocks for the whole report wait, at least 100 seconds. On success it replaces urls with
        /// a one-element array holding the report's download path, which may be null if the reply
        /// had no filepath.
        /// </summary>
        public OperResult GetAllStatusReportFile(ref string[] urls, DateTime startTime, DateTime endTime)
        {
            OperResult getRes = getReportStatusFilePath();
            if (getRes.Code == Entity.AGSTATUS.SUCESS)
            {
                urls = new string[1];
                urls[0] = getRes.Svalue;
            }
            return getRes;
        }

        public OperResult GetAllStatusReportFile(string[] fileNames, DateTime startTime, DateTime endTime)
        {
            // The report is saved under the single entry of fileNames; a null array, any other
            // count or an empty name fails at once, before any API call.
            if (fileNames == null || fileNames.Length != 1 || string.IsNullOrEmpty(fileNames[0]))
            {
                OperResult re = new OperResult();
                re.Code = Entity.AGSTATUS.FAIL;
                Entity.OperFailure of = new Entity.OperFailure();
                of.FailureMessage = "文件名称输入不合法！";
                re.FailureCollection.Add(of);
                return re;
            }

            OperResult res = getReportStatusFilePath();
            if (res.Code != Entity.AGSTATUS.SUCESS)
                return res;


            string filePath = res.Svalue;
            // The status call can succeed without a filepath element, which leaves Svalue null;
            // that case becomes a failure here.
            if (string.IsNullOrEmpty(filePath))
            {
                res.Code = Entity.AGSTATUS.FAIL;
                Entity.OperFailure of = new Entity.OperFailure();
                of.FailureMessage = "获取账户下载信息失败！";
                res.FailureCollection.Add(of);
                return res;
            }
            // A fresh result replaces the polling result, so its Obj and Svalue are not passed on
            // to the caller.
            res = new OperResult();
            bool ret = getStatusReportFile(filePath, fileNames);
            if (!ret)
            {
                res.Code = Entity.AGSTATUS.FAIL;
                Entity.OperFailure of = new Entity.OperFailure();
                of.FailureMessage = "下载文件失败！";
                res.FailureCollection.Add(of);
            }
            else
            {
                res.Code = Entity.AGSTATUS.SUCESS;
            }

            return res;
        }

        /// <summary>
        /// Returns a SUCESS result with Obj as the app id and Svalue as the download URL, or a FAIL
        /// result with a mapped message on an error code. It returns null when the call succeeded
        /// but either value was missing.
        /// </summary>
        public OperResult CheckUpdate()
        {
            OperResult res = null;
            string url = "";

            url = host_qihoo + "/tool/checkUpdate";

            HTTPBase httpbase = new HTTPBase();
            httpbase.SystemParams = GetSystemParams_Qihoo(_seheader);
            Dictionary<string, string> bizCallParams = new Dictionary<string, string>();

            string response = httpbase.Get(url, bizCallParams);
            log.Debug(response);
            string message = "[Qihoo.CheckUpdate] - resultCode=" + httpbase.ResultCode +
                        ", quotaCost=" + httpbase.QuotaCost +
                        ", quotaRemain=" + httpbase.QuotaRemain;

            if (10000 == httpbase.ResultCode)
            {
                log.Debug(message);

                string appID = null;
                string downURL = null;
                TransResponseToAppIDAndURL(response, out appID, out downURL);

                if (!string.IsNullOrEmpty(appID) && !string.IsNullOrEmpty(downURL))
                {
                    res = new OperResult();
                    res.Code = Entity.AGSTATUS.SUCESS;
                    res.Obj = appID;
                    res.Svalue = downURL;
                }
            }
            else
            {
                log.Error(message + "," + "details=" + response);
                res = new OperResult();
                res.Code = Entity.AGSTATUS.FAIL;
                res.Message = apiInfoService.GetErrorMessge(httpbase.ResultCode.ToString());
            }

            return res;
        }

        /// <summary>
        /// Uses only the first name in rptFileNames; any exception, including one from an empty
        /// array, is logged and gives false.
        /// </summary>
        private bool getStatusReportFile(string filePath, string[] rptFileNames)
        {
            string fileName;
            try
            {
                fileName = rptFileNames[0];
                if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(fileName))
                    return false;
                return DownloadFile(filePath, fileName);
            }
            catch (Exception E)
            {
                log.Error("DownloadFile(" + filePath + ") errors.", E);
            }
            return false;
        }

        /// <summary>
        /// Makes up to three attempts with 5-second connect and read timeouts and a 100 ms pause
        /// after each failure, and returns true on the first complete download.
        /// </summary>
        private bool DownloadFile(String URL, String filename)
        {
            System.IO.Stream fs = null;
            System.Net.HttpWebResponse myrp = null;
            int iNum = 0;
            while (iNum < 3)
            {
                try
                {
                    log.Debug("Qihoo.DownloadFile(" + URL + ") begins.iNum=" + iNum.ToString());

                    System.Net.HttpWebRequest Myrq = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(URL);
                    Myrq.Timeout = 5000;//5s超时
                    Myrq.ReadWriteTimeout = 5000;

                    myrp = (System.Net.HttpWebResponse)Myrq.GetResponse();
                    System.IO.Stream st = myrp.GetResponseStream();
                    // FileMode.Create overwrites an existing file, so a retry after a partial
                    // write starts the file over.
                    fs = new System.IO.FileStream(filename, System.IO.FileMode.Create);
                    byte[] by = new byte[1024];
                    // Copies in 1024-byte chunks until Read returns 0, which marks the end of the
                    // stream.
                    int osize = st.Read(by, 0, (int)by.Length);
                    while (osize > 0)
                    {
                        fs.Write(by, 0, osize);
                        osize = st.Read(by, 0, (int)by.Length);

                    }
                    fs.Flush();
                    fs.Close();
                    fs.Dispose();

                    st.Close();
                    myrp.Close();
                    Myrq.Abort();

                    log.Debug("Qihoo.DownloadFile(" + URL + ") ends.");
                    return true;
                }
                catch (Exception E)
                {
                    log.Error("DownloadFile(" + URL + ") errors.", E);
                    if (myrp != null)
                    {
                        myrp.Close();
                        myrp = null;
                    }
                    // The response and the file stream are closed on failure. Each is set to null
                    // so a later attempt does not close it twice.
                    if (fs != null)
                    {
                        fs.Flush();
                        fs.Close();
                        fs.Dispose();
                        fs = null;
                    }
                    // The attempt is counted before continuing, so three failures end the loop and
                    // the method returns false.
                    iNum += 1;
                    System.Threading.Thread.Sleep(100);//sleep 0.1s
                    continue;
                }
            }
            return false;
        }

        /// <summary>
        /// Requests the report, waits 80 seconds, then polls getFileState every 20 seconds up to 60
        /// times: the longest wait is 80 + 60 × 20 = 1280 seconds, about 21 minutes, and the
        /// calling thread is blocked throughout.
        /// </summary>
        private OperResult getReportStatusFilePath()
        {
            OperResult res = new OperResult();
            res = getAllObjects();
            if (res.Code != Entity.AGSTATUS.SUCESS)
                return res;

            string id = res.Svalue;

            System.Threading.Thread.Sleep(80000);//sleep 80s
            int iNum = 0;
            int iMax = 60;
            while (iNum < iMax)
            {
                System.Threading.Thread.Sleep(20000);//sleep 20s
                // getFileState also returns FAIL for an HTTP error, so a failed status request
                // ends the polling just as a failed report does.
                res = getFileState(id);
                // PENDING, PROCESS or any other code keeps polling; only SUCESS or FAIL stops it.
                if (res.Code == Entity.AGSTATUS.SUCESS || res.Code == Entity.AGSTATUS.FAIL)
                {
                    break;
                }

                iNum += 1;
                log.Debug(string.Format("isGenerated={0}, iNum={1}", res.Code.ToString(), iNum));
            }

            // iNum reaches iMax only when all 60 polls passed without a final state; a break on
            // the third poll, for example, leaves iNum at 2.
            if (iNum == iMax)
            {
                Entity.OperFailure of = new Entity.OperFailure();
                of.FailureMessage = "获取360下载信息失败";
                res.FailureCollection.Add(of);
                res.Code = Entity.AGSTATUS.FAIL;
                return res;
            }

            if (res.Code == Entity.AGSTATUS.SUCESS)
            {
                // The path comes from the dictionary that the status parser stores in Obj.
                Dictionary<string, string> p_res = res.Obj as Dictionary<string, string>;
                if (p_res != null && p_res.ContainsKey("filepath"))
                {
                    res.Svalue = p_res["filepath"];
                }
            }

            return res;
        }

        /// <summary>
        /// Doubles the index, clamps it to 2–32 seconds and returns milliseconds: index 0 gives
        /// 2000, 5 gives 10000, and 20 gives 32000.
        /// </summary>
        private int getSleepTime(int index)
        {
            int res = 2 * index;
            if (res < 2)
            {
                res = 2;
            }
            else if (res > 32)
            {
                res = 32;
            }

            return res * 1000;
        }

        /// <summary>
        /// Starts the full-account export. On success Svalue holds the file id from the reply,
        /// which is null when the reply could not be read or its first element was not fileId.
        /// </summary>
        private OperResult getAllObjects()
        {
            log.Debug("Account--getAllObjects--Start--" + DateTime.Now.ToString());

            OperResult res = null;
            string url = "";

            url = host_qihoo + "/account/getAllObjects";
            Dictionary<string, string> bizCallParams = new Dictionary<string, string>();

            HTTPBase httpbase = new HTTPBase();
            httpbase.SystemParams = GetSystemParams_Qihoo(_seheader);
            string response = httpbase.Get(url, bizCallParams);
            log.Debug("Account--getAllObjects--End--" + DateTime.Now.ToString());
            string message = "[Qihoo.getAllObjects] - resultCode=" + httpbase.ResultCode +
                        ", quotaCost=" + httpbase.QuotaCost +
                        ", quotaRemain=" + httpbase.QuotaRemain;

            if (10000 == httpbase.ResultCode)
            {
                log.Debug(message);

                string id = TransResponseToID(response);
                res = new OperResult();
                res.Code = Entity.AGSTATUS.SUCESS;
                res.Svalue = id;//赋值fileid
            }
            else
            {
                log.Error(message);
                res = new OperResult();
                res.Code = Entity.AGSTATUS.FAIL;
                res.Message = apiInfoService.GetErrorMessge(httpbase.ResultCode.ToString());
            }

            return res;
        }

        /// <summary>
        /// Asks for the state of the export named by fileId, sent as the fileId query parameter; on
        /// success the parsed state and path become the result.
        /// </summary>
        private OperResult getFileState(string fileId)
        {
            log.Debug("Account--getFileState--Start--" + DateTime.Now.ToString());

            OperResult res = null;
            string url = "";

            url = host_qihoo + "/account/getFileState";
            Dictionary<string, string> bizCallParams = new Dictionary<string, string>();
            bizCallParams.Add("fileId", fileId);

            HTTPBase httpbase = new HTTPBase();
            httpbase.SystemParams = GetSystemParams_Qihoo(_seheader);
            string response = httpbase.Get(url, bizCallParams);
            log.Debug("Account--getFileState--End--" + DateTime.Now.ToString());
            string message = "[Qihoo.getFileState] - resultCode=" + httpbase.ResultCode +
                        ", quotaCost=" + httpbase.QuotaCost +
                        ", quotaRemain=" + httpbase.QuotaRemain;

            if (10000 == httpbase.ResultCode)
            {
                log.Debug(message);

                res = TransResponseToFileStateAndFilePath(response);
            }
            else
            {
                log.Error(message);
                res = new OperResult();
                res.Code = Entity.AGSTATUS.FAIL;
                res.Message = apiInfoService.GetErrorMessge(httpbase.ResultCode.ToString());
            }

            return res;
        }

        private OperResult getAllObjectsPath(string fileId)
        {
            OperResult res = new OperResult();

            return res;
        }

        public OperResult Valitate()
        {
            return null;
        }

        #region 全量账户数据解析
        private string TransResponseToID(string response)
        {
            string id = null;
            xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.LoadXml(response);
                XmlNode root = xmlDoc.SelectSingleNode("account_getAllObjects_response");
                // Only the first child of the root is checked, and the name test ignores case
                // through ToLower.
                XmlNode node = root.FirstChild;
                if (node.Name.ToLower() == "fileid")
                {
                    id = node.InnerText.ToString();
                }
            }
            catch (Exception e)
            {
                // Any parse error, including a missing root element, is logged and gives null.
                log.Error(e.Message, e);
            }

            return id;

        }
        #endregion

        #region 全量查询文件状态与下载路径解析
        /// <summary>
        /// Returns an OperResult whose Code is the export state and whose Obj is a dictionary
        /// holding filepath and filemd5 when they are present.
        /// </summary>
        private OperResult TransResponseToFileStateAndFilePath(string response)
        {
            OperResult res = null;
            string nodeName = null;

            xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                res = new OperResult();
                Dictionary<string, string> p_res = new Dictionary<string, string>();
                xmlDoc.LoadXml(response);
                XmlNode root = xmlDoc.SelectSingleNode("account_getFileState_response");
                foreach (XmlNode node in root.ChildNodes)
                {
                    nodeName = node.Name.ToLower();
                    switch (nodeName)
                    {
                        case "isgenerated":
                            // Text other than the four known states leaves Code at its default.
                            if (node.InnerText == "pending")
                            {
                                res.Code = Entity.AGSTATUS.PENDING;
                            }
                            else if (node.InnerText == "process")
                            {
                                res.Code = Entity.AGSTATUS.PROCESS;
                            }
                            else if (node.InnerText == "success")
                            {
                                res.Code = Entity.AGSTATUS.SUCESS;
                            }
                            else if (node.InnerText == "fail")
                            {
                                res.Code = Entity.AGSTATUS.FAIL;
                            }
                            break;
                        case "filepath":
                            // If an element repeats, the first value is kept and later ones are
                            // ignored.
                            if (!p_res.ContainsKey("filepath"))
                            {
                                p_res.Add("filepath", node.InnerText);
                            }
                            break;
                        case "filemd5":
                            if (!p_res.ContainsKey("filemd5"))
                            {
                                p_res.Add("filemd5", node.InnerText);
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Set only after the loop finishes, so a parse error leaves Obj unset while the
                // result itself is still returned.
                res.Obj = p_res;
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
            }

            return res;
        }
        #endregion

        #region 账户信息解析
        /// <summary>
        /// Fills an SEAccountInfo from the getInfo reply, matching element names regardless of
        /// case; an element that is missing or fails to parse leaves its field unset.
        /// </summary>
        private SEAccountInfo TransResponseToAccountInfo(string response)
        {
            SEAccountInfo res = null;
            string nodeName = null;

            xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                long uid = -1;
                double balance = -1;
                res = new SEAccountInfo();
                Dictionary<string, string> p_res = new Dictionary<string, string>();
                xmlDoc.LoadXml(response);
                XmlNode root = xmlDoc.SelectSingleNode("account_getInfo_response");
                foreach (XmlNode node in root.ChildNodes)
                {
                    nodeName = node.Name.ToLower();
                    if (nodeName == "uid")
                    {
                        if(long.TryParse(node.InnerText, out uid))
                        {
                            res.Userid = uid;
                        }
                    }
                    else if (nodeName == "username")
                    {
                        res.Username = node.InnerText;
                    }
                    else if (nodeName == "balance")
                    {
                        if(double.TryParse(node.InnerText, out balance))
                        {
                            res.Balance = balance;
                        }
                    }
                    else if (nodeName == "budget")
                    {
                        // Each value is assigned right after its own parse, so reusing the balance
                        // variable for the budget does not mix the two.
                        if (double.TryParse(node.InnerText, out balance))
                        {
                            res.Budget = balance;
                        }
                    }
                    else if (nodeName == "resources")
                    {
                        continue;
                    }
                    else if (nodeName == "allowdomain")
                    {
                        // Splits on commas only: "a.com,b.com" gives two entries, and any spaces
                        // stay part of the names.
                        res.OpenDomains = node.InnerText.Split(',');
                    }
                }
            }
            catch (Exception e)
            {
                // On error, the partly filled object is returned rather than null.
                log.Error(e.Message, e);
            }

            return res;
        }
        #endregion

        #region 检查更新接口
        private void TransResponseToAppIDAndURL(string response, out string appID, out string url)
        {
            string nodeName = null;

            // Both outputs are set first so they are assigned on every path, including a parse
            // error.
            appID = null;
            url = null;

            xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.LoadXml(response);
                XmlNode root = xmlDoc.SelectSingleNode("tool_checkUpdate_response");
                foreach (XmlNode node in root.ChildNodes)
                {
                    nodeName = node.Name.ToLower();
                    // A repeated element overwrites the earlier value, so the last one wins.
                    if (nodeName == "appid")
                    {
                        appID = node.InnerText;
                    }
                    else if (nodeName == "url")
                    {
                        url = node.InnerText;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
            }
        }
        #endregion
    }
}
