/*
 * Reads the account's identity, balance and daily quota from a remote account service and maps
 * them onto an SEAccountInfo. The constructor copies the caller's user, password and token into
 * one AuthHeader, and GetAccountInfo passes that header with a newly created client on every call.
 * A response status of 0 fills the account fields and the quota counters. Any other status turns
 * each returned failure code into text through the error-message lookup and joins those texts into
 * Error.
 */
using SEAPICommons.common;
using NMSAPIV2.AccountService;
using System;
using SEAPICommons.common.Entity;
namespace SEAPICommons.API.baidunms
{
    public class BaiduNmsAccountService : BaseService, IAccountService
    {
        /// <summary>
        /// Built once in the constructor from the credential values, so later changes to the
        /// SEAuthHeader passed in do not reach any request.
        /// </summary>
        private AuthHeader header = null;

        /// <summary>
        /// Turns a failure code, passed as a string, into the readable text stored in Error.
        /// </summary>
        private IAPIInfoService apiInfoService = null;

        public BaiduNmsAccountService(SEAuthHeader seheader)
        {
            header = BuildNMSHeader(seheader);
            apiInfoService = new BaiduNmsAPIInfoService();
        }

        private AuthHeader BuildNMSHeader(SEAuthHeader seheader)
        {
            AuthHeader header = new AuthHeader();
            header.username = seheader.User;
            header.password = seheader.Password;
            header.token = seheader.Token;
            return header;
        }

        public SEAccountInfo GetAccountInfo()
        {
            AccountInfoType accountInfo = null;
            AccountServiceClient client = new AccountServiceClient();

            InitClient(client);

            // The account body arrives through the out parameter, while the status, the quota
            // counts and the failures come back in the returned header.
            ResHeader resHeader = client.getAccountInfo(header, out accountInfo);
            SEAccountInfo info = new SEAccountInfo();
            // If the status is 0 but the account body is null, the returned info carries neither
            // account fields nor an Error.
            if (resHeader.status == 0)
            {
                if (accountInfo != null)
                {
                    info.Userid = accountInfo.userid;
                    info.Username = accountInfo.username;
                    info.Balance = accountInfo.balance;
                    info.dayQuota = resHeader.quota;
                    info.rDayQuota = resHeader.rquota;
                }
                log.Debug("[Baidunms.GetAccountInfo] - status=" + resHeader.status
                + ", desc=" + resHeader.desc
                + ", quota=" + resHeader.quota + ", rquota=" + resHeader.rquota);
            }
            else
            {
                string error = string.Empty;
                string errorMessage = string.Empty;
                // Messages end up separated by a blank line: each one ends with \r\n, and another
                // \r\n is added before the next. Failures A and B therefore build
                // "A\r\n\r\nB\r\n", which the trim below turns into "A\r\n\r\nB".
                foreach (Failure failure in resHeader.failures ?? new Failure[0])
                {
                    if (!string.IsNullOrEmpty(error))
                        error += "\r\n";
                    errorMessage = string.Empty;
                    errorMessage = apiInfoService.GetErrorMessge(failure.code.ToString());
                    error = error + errorMessage + "\r\n";
                    info.Error = error;
                }
                // Strips the trailing line break left after the last message. Error keeps its
                // empty start value when the failure list is empty or null.
                info.Error = info.Error.TrimEnd(new char[] { '\r', '\n' });
            }
            return info;
        }

        public SEAccountInfo[] GetAccountsInfo()
        {
            return null;
        }

        public OperResult UpdateAccountInfo(SEAccountInfo si)
        {
            OperResult suc = new OperResult();
            return suc;
        }

        public double GetBalance()
        {
            return -1;
        }

        public OperResult GetAllStatusReportFile(string[] fileNames, DateTime startTime, DateTime endTime)
        {
            OperResult res = new OperResult();
            return res;
        }

        public OperResult GetAllStatusReportFile(ref string[] urls, DateTime startTime, DateTime endTime)
        {
           OperResult res = new OperResult();
           return res;
        }

        public OperResult Valitate()
        {
            OperResult suc = new OperResult();
            return suc;
        }

        public OperResult CheckUpdate()
        {
            OperResult suc = new OperResult();
            return suc;
        }
    }
}
