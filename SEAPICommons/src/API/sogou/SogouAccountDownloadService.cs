/*
 * Wraps three calls of a generated Sogou account-download client: request an account file, check
 * whether a file is generated, and fetch a file's path. Each public method creates a fresh client,
 * attaches the credential header built once in the constructor, makes one call, then reads the
 * response header. Every failure in that header is copied into the result's FailureCollection and
 * also joined into a log line. The line is logged at Debug when status is 0 and at Error
 * otherwise. The remaining quota and the status code are copied into the returned OperResult.
 */
using log4net;

using SEAPICommons.common;
using SEAPICommons.common.Entity;

using SogouAccountDownloadServiceClient;

namespace SEAPICommons.API.sogou
{
    class SogouAccountDownloadService : BaseService
    {
        /// <summary>
        /// Built once per instance and given to every client this service creates, so all calls
        /// carry the same credentials.
        /// </summary>
        private AuthHeader header = null;

        public SogouAccountDownloadService(SEAuthHeader seheader)
        {
            header = buildSogouHeader(seheader);
        }

        /// <summary>
        /// Copies the five credential fields one to one. A null seheader throws
        /// NullReferenceException here, during construction.
        /// </summary>
        private AuthHeader buildSogouHeader(SEAuthHeader seheader)
        {
            AuthHeader h = new AuthHeader();
            h.username = seheader.User;
            h.password = seheader.Password;
            h.token = seheader.Token;
            h.agentusername = seheader.AgentUserName;
            h.agentpassword = seheader.AgentPassword;
            return h;
        }

        public OperResult GetAccountFile(SEAccountFile accountFileType)
        {
            OperResult result = new OperResult();
            string logContent = string.Empty;
            // A new client for each call means ResHeaderValue, read after the call, reflects only
            // this request.
            AccountDownloadService as3 = new AccountDownloadService();
            as3.AuthHeaderValue = header;
            string accountFilePath = as3.getAccountFile(BuildAccountFile(accountFileType));
            // Status, desc, quota, rquota and failures are all read from this response header
            // after the call returns.
            ResHeader h = as3.ResHeaderValue;
            if (null != h.failures && h.failures.Length > 0)
            {
                foreach (Failure failure in h.failures)
                {
                    OperFailure e = new OperFailure();
                    // The separator goes in only before the second and later failures. For
                    // example, failures with messages A and B and contents x and y give
                    // "A(x)|B(y)". With no failures, the string stays empty.
                    if (!string.IsNullOrEmpty(logContent)) logContent += "|";
                    logContent = logContent + failure.message + "(" + failure.content + ")";
                    e.FailureCode = failure.code;
                    e.FailureMessage = failure.message;
                    e.FailureObj = failure.content;
                    result.FailureCollection.Add(e);
                }
            }
            string logTrace = "[Sogou.GetAccountFile] - status=" + h.status + ", desc=" + h.desc + ", quota=" + h.quota + ", rquota=" + h.rquota + ", failures=" + logContent;
            // A status of 0 only selects the log level. The result is built and returned the same
            // way for any status.
            if (h.status == 0)
            {
                log.Debug(logTrace);
            }
            else
            {
                log.Error(logTrace);
            }
            result.Rquota = h.rquota;
            // The raw numeric status is cast to AGSTATUS, so a status code the enum does not name
            // still passes through unchanged.
            result.Code = (AGSTATUS)h.status;
            // The string the client returns is handed back to the caller through Svalue.
            result.Svalue = accountFilePath;
            return result;
        }

        public OperResult GetAccountFileStatus(string accountFileId, out int isGenerated, out bool isGeneratedSpecified)
        {
            OperResult result = new OperResult();

            string logContent = string.Empty;
            AccountDownloadService as3 = new AccountDownloadService();
            as3.AuthHeaderValue = header;

            // Both out parameters are filled by the client and returned as-is to the caller.
            // isGenerated is also copied into Ivalue.
            as3.getAccountFileStatus(accountFileId, out isGenerated, out isGeneratedSpecified);
            ResHeader h = as3.ResHeaderValue;
            if (null != h.failures && h.failures.Length > 0)
            {
                foreach (Failure failure in h.failures)
                {
                    OperFailure e = new OperFailure();
                    if (!string.IsNullOrEmpty(logContent)) logContent += "|";
                    logContent = logContent + failure.message + "(" + failure.content + ")";
                    e.FailureCode = failure.code;
                    e.FailureMessage = failure.message;
                    e.FailureObj = failure.content;
                    result.FailureCollection.Add(e);
                }
            }

            string logTrace = "[Sogou.GetAccountFileStatus] - status=" + h.status + ", desc=" + h.desc + ", quota=" + h.quota + ", rquota=" + h.rquota + ", failures=" + logContent;
            if (h.status == 0)
            {
                log.Debug(logTrace);
            }
            else
            {
                log.Error(logTrace);
            }

            result.Rquota = h.rquota;
            result.Code = (AGSTATUS)h.status;
            result.Ivalue = isGenerated;
            return result;
        }

        /// <summary>
        /// Follows the same flow as GetAccountFile, but looks up a path for an existing file id
        /// instead of building a request from options.
        /// </summary>
        public OperResult GetAccountFilePath(string accountFileId)
        {
            OperResult result = new OperResult();
            string logContent = string.Empty;
            AccountDownloadService as3 = new AccountDownloadService();
            as3.AuthHeaderValue = header;
            string accountFilePath = as3.getAccountFilePath(accountFileId);
            ResHeader h = as3.ResHeaderValue;
            if (null != h.failures && h.failures.Length > 0)
            {
                foreach (Failure failure in h.failures)
                {
                    OperFailure e = new OperFailure();
                    if (!string.IsNullOrEmpty(logContent)) logContent += "|";
                    logContent = logContent + failure.message + "(" + failure.content + ")";
                    e.FailureCode = failure.code;
                    e.FailureMessage = failure.message;
                    e.FailureObj = failure.content;
                    result.FailureCollection.Add(e);
                }
            }
            string logTrace = "[Sogou.GetAccountFile] - status=" + h.status + ", desc=" + h.desc + ", quota=" + h.quota + ", rquota=" + h.rquota + ", failures=" + logContent;
            if (h.status == 0)
            {
                log.Debug(logTrace);
            }
            else
            {
                log.Error(logTrace);
            }
            result.Rquota = h.rquota;
            result.Code = (AGSTATUS)h.status;
            result.Svalue = accountFilePath;
            return result;
        }

        /// <summary>
        /// Maps the caller's options onto the client's request type field by field.
        /// </summary>
        private AccountFileType BuildAccountFile(SEAccountFile seAccountFile)
        {
            // A null options object becomes a null request, which GetAccountFile passes straight
            // to the client.
            if (null == seAccountFile) return null;
            AccountFileType accountType = new AccountFileType();
            accountType.cpcPlanIds = seAccountFile.CpcPlanIds;
            accountType.format = seAccountFile.Format;
            accountType.includeQuality = seAccountFile.IncludeQuality;
            accountType.includeTemp = seAccountFile.IncludeTemp;
            return accountType;
        }
    }
}
