/*
 * Wraps a Sogou account web-service client behind the shared account-service interface. The
 * caller's SEAuthHeader is turned into a Sogou AuthHeader once in the constructor and reused on
 * every account call, and each call maps the response header's status, quota and failures into
 * shared result types. Fetching the status report is a chain of three calls: getAllObjects
 * requests an account file id, getFileState is polled with growing sleeps until it reports the
 * file generated, and getAllObjectsPath returns the download address. The five-name overload then
 * downloads that address to the first name and unzips it. copyFile moves each extracted entry to
 * one of the other four names by a fragment of its name, and the zip is deleted afterwards.
 */
using System;
using System.Net;
using System.IO;
using log4net;
using SogouAccountServiceClient;
using SEAPICommons.common.Entity;
using SEAPICommons.common;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using SEAPICommons.API.sogou;

namespace SEAPICommons.API.sogou
{
    /// <summary>
    /// 搜狗账户Service
    /// </summary>
    public class SogouAccountService : BaseService, IAccountService
    {
        /// <summary>
        /// Sogou credentials built once from the constructor argument; each account call here sets
        /// this object as AuthHeaderValue on a new AccountService.
        /// </summary>
        private AuthHeader header = null;
        /// <summary>
        /// Kept as given because SogouAccountDownloadService takes the SEAuthHeader itself; each
        /// download helper builds a new one from it.
        /// </summary>
        private SEAuthHeader _seheader = null;
        /// <summary>
        /// Used only to turn failure codes into readable messages in GetAccountInfo.
        /// </summary>
        private IAPIInfoService apiInfoService = null;
        /// <summary>
        /// 根据搜索引擎登录信息构建服务调用对象
        /// </summary>
        /// <param name="seheader">SEAuthHeader</param>
        public SogouAccountService(SEAuthHeader seheader)
        {
            // buildSogouHeader reads seheader's properties, so a null argument throws here and no
            // object is built.
            header = buildSogouHeader(seheader);
            _seheader = seheader;
            apiInfoService = new SogouAPIInfoService();
        }

        /// <summary>
        /// 将SEAuthHeader转换为sogou的AuthHeader
        /// </summary>
        /// <param name="seheader">搜索引擎登录信息</param>
        /// <returns>搜狗登录信息</returns>
        private AuthHeader buildSogouHeader(SEAuthHeader seheader)
        {
            // A field-for-field copy with no checks, so empty or null credentials are passed on to
            // the service unchanged.
            AuthHeader sogouHeader = new AuthHeader();
            sogouHeader.username = seheader.User;
            sogouHeader.password = seheader.Password;
            sogouHeader.token = seheader.Token;
            sogouHeader.agentusername = seheader.AgentUserName;
            sogouHeader.agentpassword = seheader.AgentPassword;

            return sogouHeader;
        }

        /// <summary>
        /// 获取账户下所有账户信息
        /// </summary>
        /// <returns>账户信息</returns>
        public SEAccountInfo[] GetAccountsInfo()
        {
            return null;
        }

        /// <summary>
        /// 获取客户端账户信息 代理商账户无此方法
        /// </summary>
        /// <returns>账户信息</returns>
        public SEAccountInfo GetAccountInfo()
        {
            // A new client is made per call, so no response state carries over between calls on
            // this instance.
            AccountService accountService = new AccountService();
            accountService.AuthHeaderValue = header;
            AccountInfoType account = accountService.getAccountInfo();
            // ResHeaderValue is filled by the call just made, so it is read only after
            // getAccountInfo returns.
            ResHeader resHeader = accountService.ResHeaderValue;
            log.Debug("[Sogou.GetAccountInfo] - status=" + resHeader.status + ", desc=" + resHeader.desc + ", quota=" + resHeader.quota + ", rquota=" + resHeader.rquota);
      
            SEAccountInfo sen = new SEAccountInfo();
            // Status 0 means success, and only then is the returned account read; any other status
            // leaves the numeric fields at their defaults and fills Error instead.
            if (resHeader.status == 0)
            {
                sen.Budget = account.budget;
                sen.Balance = account.balance;
                sen.Regions = CLFuncation.RegionV2ToV1(account.regions);
                sen.Rquota = resHeader.rquota;
                sen.OpenDomains = account.domains;
                sen.Userid = account.accountid;
            }
            else
            {
                Failure[] failures = resHeader.failures;
                foreach (Failure failure in failures)
                {
                    OperFailure of = new OperFailure();
                    of.FailureCode = failure.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(failure.code.ToString());
                    sen.Error += of.FailureMessage + "\r\n";
                }
                sen.Error = sen.Error.TrimEnd(new char[] { '\r', '\n' });
               
            }

            return sen;
        }

        /// <summary>
        /// 获取客户端账户信息 代理商账户无此方法(0:获取账户信息，1:获取续期信息，2:获取预算信息，3:获取区域信息)
        /// </summary>
        /// <returns>账户信息</returns>
        public SEAccountInfo GetAccountInfo(int type)
        {
            return null;
        }

        /// <summary>
        /// 更新账户信息
        /// </summary>
        /// <param name="si"></param>
        /// <returns></returns>
        public OperResult UpdateAccountInfo(SEAccountInfo si)
        {
            // Only Budget and Regions from si reach the service, through BuildAccountInfo; every
            // other field of si is left out of the request.
            OperResult result = new OperResult();
            AccountService accountService = new AccountService();
            accountService.AuthHeaderValue = header;
            AccountInfoType account = BuildAccountInfo(si);
            accountService.updateAccountInfo(ref account);
            ResHeader accountService_result = accountService.ResHeaderValue;
            log.Debug("[Sogou.UpdateAccountInfo] - result={ --- }" + ", status=" + accountService_result.status + ", desc=" + accountService_result.desc + ", quota=" + accountService_result.quota + ", rquota=" + accountService_result.rquota);
            // The Sogou status is cast straight to AGSTATUS, so 0 from the service must match the
            // enum's success value for callers to see success.
            result.Code = (AGSTATUS)accountService_result.status;
            result.Svalue = string.Empty;
            result.Rquota = accountService_result.rquota;
            return result;
        }

        /// <summary>
        /// 创建新的SEAccountInfo对象
        /// </summary>
        /// <param name="accountInfoType">账户信息</param>
        /// <returns>账户信息</returns>
        private SEAccountInfo BuildSeAccountInfo(AccountInfoType accountInfoType)
        {
            if (accountInfoType == null)
                return null;

            SEAccountInfo oSeAccountInfo = new SEAccountInfo();
            oSeAccountInfo.Budget = accountInfoType.budget;
            oSeAccountInfo.Regions = CLFuncation.RegionV2ToV1(accountInfoType.regions);

            return oSeAccountInfo;
        }

        /// <summary>
        /// Reverse of the response mapping: null in gives null out, and regions are converted from
        /// the V1 form back to V2 for the request.
        /// </summary>
        private AccountInfoType BuildAccountInfo(SEAccountInfo seAccountInfoType)
        {
            if (seAccountInfoType == null)
                return null;

            AccountInfoType oAccountInfoType = new AccountInfoType();
            oAccountInfoType.budget = seAccountInfoType.Budget;
            oAccountInfoType.regions = CLFuncation.RegionV1ToV2(seAccountInfoType.Regions);

            return oAccountInfoType;
        }

        /// <summary>
        /// 获取账户余额
        /// </summary>
        /// <returns>账户余额</returns>
        public double GetBalance()
        {
            AccountService accountService = new AccountService();
            double dblBalance = -1;
            accountService.AuthHeaderValue = header;
            AccountInfoType account = accountService.getAccountInfo();
            ResHeader resHeader = accountService.ResHeaderValue;
            // The balance is taken only when the response status is 0; otherwise -1 is returned.
            if (resHeader.status == 0 && account != null)
                dblBalance = account.balance;
            log.Debug("[Sogou.GetBalance] - status=" + resHeader.status + ", desc=" + resHeader.desc + ", quota=" + resHeader.quota + ", rquota=" + resHeader.rquota);
            
            return dblBalance;
        }

        /// <summary>
        /// 获取所有实体的报告链接 
        /// </summary>
        /// <param name="urls">搜索引擎实体报告的链接，采用账户汇总，下载地址为账户文件。</param> 
        /// <returns>结果</returns>
        public OperResult GetAllStatusReportFile(ref string[] urls, DateTime startTime, DateTime endTime)
        {
            // Runs the whole poll-and-fetch chain. On success urls is replaced by a one-element
            // array holding the download address; on failure urls is left as the caller passed it.
            OperResult retVal = getReportStatusFilePath();
            if (retVal.Code == AGSTATUS.SUCESS)
            {
                urls = new string[1];
                urls[0] = retVal.Svalue;
            }
            return retVal;
        }
        /// <summary>
        /// 获取所有实体的报告链接 
        /// 搜狗专用接口，使用时需分别给五个文件赋予路径
        /// </summary>
        /// <param name="fileNames">五个报告文件的路径，第一个为下载的压缩文件</param> 
        /// <returns>结果</returns>
        public OperResult GetAllStatusReportFile(string[] fileNames, DateTime startTime, DateTime endTime)
        {
            // Exactly five names are required and only the first is checked for emptiness. Index 0
            // receives the downloaded zip, and indexes 1 to 4 receive the entries whose names
            // contain _cpcplan_, _cpcgrp_, _cpc_ and _cpcidea_.
            if (fileNames == null || fileNames.Length != 5||string.IsNullOrEmpty(fileNames[0]))
            {
                OperResult result = new OperResult();
                result.Code = AGSTATUS.FAIL;
                OperFailure of = new OperFailure();
                of.FailureMessage = "文件名称输入不合法！";
                result.FailureCollection.Add(of);
                return result;
            }
            // This can block the calling thread for up to about 1650 seconds of sleeps (see
            // getSleepTime) before it returns.
            OperResult retVal =getReportStatusFilePath();
            if(retVal.Code!= AGSTATUS.SUCESS)
                    return retVal;
            string fileId = retVal.Svalue;
            // A success that carries an empty address is turned into FAIL here, so
            // getStatusReportFile is never handed an empty URL from this path.
            if (string.IsNullOrEmpty(fileId))
            {
                retVal.Code = AGSTATUS.FAIL;
                OperFailure of = new OperFailure();
                of.FailureMessage = "获取账户下载信息失败！";
                retVal.FailureCollection.Add(of);
                return retVal;
            }
            // A fresh result is used so the address held in the earlier Svalue is not handed back
            // to the caller.
            retVal = new OperResult();
            // Every download, unzip or copy exception is caught inside, so any such error arrives
            // here only as false and is reported with one generic message.
            bool isDown = getStatusReportFile(fileId ,fileNames);
            if (!isDown)
            {
                retVal.Code = AGSTATUS.FAIL;
                OperFailure of = new OperFailure();
                of.FailureMessage = "下载文件失败！";
                retVal.FailureCollection.Add(of);
            }
            else
            {
                retVal.Code = AGSTATUS.SUCESS;
            }
            return retVal;
        }
        public OperResult CheckUpdate()
        {
            OperResult result = new OperResult();
            return result;
        }

        #region 报表中心

        /// <summary>
        /// 从搜狗API取实体报告
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="rptFileNames">文件名</param>
        /// <returns>是否成功</returns>
        private bool getStatusReportFile(string filePath, string[] rptFileNames)
        {
            // Any exception, including one thrown by the finally block's delete, is turned into
            // false by the catch below.
            try
            {
                string zipFileName = rptFileNames[0];
                if (string.IsNullOrEmpty(filePath)||string.IsNullOrEmpty(zipFileName))
                    return false;
                WebClient myWebClient = new WebClient();
                // filePath here is the download address, not a local path; the call blocks until
                // the file is written or throws.
                myWebClient.DownloadFile(filePath, zipFileName);
                ZipInputStream zipStream = null;
                ZipEntry zipEntry = null;
                string tempEntryName;
                FileStream streamWriter = null;

                // An empty directory name means the zip sits in the current directory, so both the
                // base path and the entry paths below resolve relative to it.
                string directoryName = Path.GetDirectoryName(zipFileName);
                try
                {
                    // The trailing separator stops a prefix match on a sibling folder: with base
                    // C:\data\, an entry resolving to C:\data2\x fails StartsWith, which it would
                    // pass against C:\data.
                    string baseFullPath = Path.GetFullPath(string.IsNullOrEmpty(directoryName) ? "." : directoryName);
                    if (!baseFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        baseFullPath += Path.DirectorySeparatorChar;
                    zipStream = new ZipInputStream(File.OpenRead(zipFileName));
                    while ((zipEntry = zipStream.GetNextEntry()) != null)
                    {
                        if (zipEntry.Name != string.Empty)
                        {
                            tempEntryName = Path.Combine(directoryName, zipEntry.Name);
                            string entryFullPath = Path.GetFullPath(tempEntryName);
                            // Entries whose resolved full path falls outside the zip's directory
                            // are logged and not written; the comparison ignores case.
                            if (!entryFullPath.StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase))
                            {
                                log.Debug("[Sogou.getStatusReportFile] - skipped entry outside target directory: " + zipEntry.Name);
                                continue;
                            }
                            // An entry name ending in a slash or backslash is a directory, so it
                            // is created and nothing is copied for it.
                            if ((tempEntryName.EndsWith("/")) || (tempEntryName.EndsWith("\\")))
                            {
                                Directory.CreateDirectory(tempEntryName);
                                continue;
                            }
                            // File.Create replaces any existing file of the same name.
                            streamWriter = File.Create(tempEntryName);

                            // ZipInputStream.Read returns 0 at the end of the current entry, so
                            // this loop copies exactly one entry in chunks of up to 2048 bytes.
                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                size = zipStream.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            // The handle is closed before copyFile, which copies and then deletes
                            // this file.
                            streamWriter.Close();
                            copyFile(tempEntryName, rptFileNames);
                        }
                    }
                }
                finally
                {
                    // Runs on success or error: it releases a writer left open by an exception and
                    // closes the zip so that the delete below can remove it.
                    if (streamWriter != null)
                    {
                        streamWriter.Close();
                        streamWriter = null;
                    }
                    if (zipEntry != null)
                    {
                        zipEntry = null;
                    }
                    if (zipStream != null)
                    {
                        zipStream.Close();

                        zipStream = null;
                    }
                    GC.Collect();
                    GC.Collect(1);
                    // The downloaded zip is removed whether or not extraction finished; only the
                    // renamed report files remain.
                    File.Delete(zipFileName);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 拷贝文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="rptFileNames">文件名</param>
        private void copyFile(string fileName, string[] rptFileNames)
        {
            string tmpName = string.Empty;
            // Entries containing _account_ are deleted and never copied to a target name.
            if (fileName.Contains("_account_"))
            {
                File.Delete(fileName);
            }
            else
            {
                // The test runs against the full extracted path; for example, a name containing
                // _cpcgrp_ goes to rptFileNames[2], overwriting any file already there.
                if (fileName.Contains("_cpcplan_"))
                {
                    tmpName = rptFileNames[1];
                }
                else if (fileName.Contains("_cpcgrp_"))
                {
                    tmpName = rptFileNames[2];
                }
                else if (fileName.Contains("_cpc_"))
                {
                    tmpName = rptFileNames[3];
                }
                else if (fileName.Contains("_cpcidea_"))
                {
                    tmpName = rptFileNames[4];
                }
                // File.Copy overwrites an existing target; an unmatched name leaves tmpName empty
                // and the copy throws.
                File.Copy(fileName, tmpName, true);
                // The extracted temporary file is deleted once copied, leaving only the target
                // names.
                File.Delete(fileName);
            }
        }


        /// <summary>
        /// 从搜狗API取实体报告的下载地址
        /// </summary>
        /// <returns>结果</returns>
        private OperResult getReportStatusFilePath()
        {
            OperResult retVal = new OperResult();

            //1.获取账户下载地址
            retVal = getAllObjects();
            if (retVal.Code != AGSTATUS.SUCESS)
                return retVal;
            string fileId = retVal.Svalue;
            
            //2.检查账户下载地址状态，轮询等待,无法完全确定时间，轮循最多60次。
            int isGenerated = 0;
            int iNum = 0;
            int MAXNUM = 60;
            // Each round sleeps before checking, so even the first check waits 2 seconds. A failed
            // status call ends the loop at once and returns that result, and Ivalue of 1 means the
            // file is ready.
            while (isGenerated != 1 && iNum < MAXNUM)
            {
                Thread.Sleep(getSleepTime(iNum));
                //判断是否可以下载文件
                retVal = getFileState(fileId);
                if (retVal.Code != AGSTATUS.SUCESS)
                    return retVal;;
                isGenerated =(int)retVal.Ivalue;
                iNum++;
                log.Debug(string.Format("isGenerated={0}, iNum={1}", isGenerated,iNum));
            }
            // On the limit path the last status result is reused with a failure message added and
            // its code set to FAIL.
            if (iNum == MAXNUM)
            {
                OperFailure of = new OperFailure();
                of.FailureMessage = "获取搜狗下载信息失败";
                retVal.FailureCollection.Add(of);
                retVal.Code = AGSTATUS.FAIL;
                return retVal;
            }
            // The download address is returned in this result's Svalue.
            return getAllObjectsPath(fileId);
        }

        /// <summary>
        /// The wait is 2 × index seconds, held between 2 and 32 and returned in milliseconds. Index
        /// 0 gives 2000, 5 gives 10000, and 20 gives 32000. Over 60 polls the sleeps add up to 2 +
        /// 272 + 43 × 32 = 1650 seconds.
        /// </summary>
        private int getSleepTime(int index)
        {
            int time = 2 * index;
            if (time < 2)
            {
                time = 2;
            }
            else if (time > 32)
            {
                time = 32;
            }
            return time * 1000;
        }
        /// <summary>
        /// 获取账户文件
        /// </summary>
        /// <returns>是否成功</returns>
        private OperResult getAllObjects()
        {
            // The request options are fixed here: CpcPlanIds is null, IncludeTemp and
            // IncludeQuality are true, and Format is 1.
            SEAccountFile ob = new SEAccountFile();

            ob.CpcPlanIds = null;
            ob.IncludeTemp = true;
            ob.IncludeQuality = true;
            ob.Format = 1;
            SogouAccountDownloadService sogouService = new SogouAccountDownloadService(_seheader);
            return sogouService.GetAccountFile(ob);
        }

        /// <summary>
        /// 判断状态是否可以下载
        /// </summary>
        /// <param name="fileId">文件Id</param>
        /// <returns>结果</returns>
        private OperResult getFileState(string fileId)
        {
            // The out values are not read here; the caller takes the generated flag from the
            // result's Ivalue instead.
            SogouAccountDownloadService sogouService = new SogouAccountDownloadService(_seheader);
            int isGenerated = -1;
            bool isNotAuth = false;
            return sogouService.GetAccountFileStatus(fileId,out isGenerated,out isNotAuth);
        }

        /// <summary>
        /// 获取账户下载地址
        /// </summary>
        /// <param name="fileId">文件Id</param>
        /// <returns>地址</returns>
        private OperResult getAllObjectsPath(string fileId)
        {
            SogouAccountDownloadService sogouService = new SogouAccountDownloadService(_seheader);
            return sogouService.GetAccountFilePath(fileId);
        }
       
        #endregion
        /// <summary>
        /// 账户校验
        /// </summary>
        /// <returns>校验结果</returns>
        public OperResult Valitate()
        {
            return null;
        }
    }
}
