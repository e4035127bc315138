/*
 * Wraps the Sogou report web service client behind IReportService, turning each call's response
 * header into an OperResult. The constructor converts the caller's SEAuthHeader once into the
 * client's header, and every call attaches that header to a new ReportService instance.
 * GetProfessionalReportId returns a report id string in Svalue, and GetReportState and
 * GetReportFileUrl each take a report id string. After each remote call the three implemented
 * methods follow the same pattern: collect the header's failures, log the status, and copy status,
 * remaining quota and the call's result into the OperResult.
 */
using System;
using SEAPICommons.common;
using SEAPICommons.common.Entity;


namespace SEAPICommons.API.sogou
{
    public class SogouReportService : BaseService, IReportService
    {
        /// <summary>
        /// Built once in the constructor and shared by every call on this instance, so changing
        /// credentials means creating a new SogouReportService.
        /// </summary>
        SogouReportServiceClient.AuthHeader header = null;
        public SogouReportService(SEAuthHeader seheader)
        {
            header = buildSogouHeader(seheader);
        }

        /// <summary>
        /// Copies the five credential fields one to one; a null seheader throws a
        /// NullReferenceException on the first property read.
        /// </summary>
        SogouReportServiceClient.AuthHeader buildSogouHeader(SEAuthHeader seheader)
        {
            SogouReportServiceClient.AuthHeader authHeader = new SogouReportServiceClient.AuthHeader();
            authHeader.username = seheader.User;
            authHeader.password = seheader.Password;
            authHeader.token = seheader.Token;
            authHeader.agentusername = seheader.AgentUserName;
            authHeader.agentpassword = seheader.AgentPassword;
            return authHeader;
        }

        public bool GetSearchWordsReportFileURL(DateTime startDate, DateTime endDate, int levelOfDetails, ref string fileURL)
        {
            return false;
        }

        public OperResult GetProfessionalReportId(DateTime startDate, DateTime endDate,
            int levelOfDetails, int unitOfTime)
        {
            OperResult orst = new OperResult();
            return orst;
        }

        /// <summary>
        /// Converts the request, asks the service for a report id and returns it in Svalue, with
        /// status, remaining quota and any failures copied from the response header.
        /// </summary>
        public OperResult GetProfessionalReportId(SEReport seReportRequestType)
        {
            OperResult orst = new OperResult();
            // Accumulates every failure as message(content), joined by "|", for the log line only;
            // the structured failures go into FailureCollection.
            string failures = string.Empty;
            //搜狗
            SogouReportServiceClient.ReportService service = new SogouReportServiceClient.ReportService();
            service.AuthHeaderValue = header;
            SogouReportServiceClient.ReportRequestType seStatReportRequestType = BuildReportRequestType(seReportRequestType);
            String mreportId = service.getReportId(seStatReportRequestType);
            // A new service object is created per call, so the ResHeaderValue read right after the
            // call holds that call's header.
            SogouReportServiceClient.ResHeader resHeader = service.ResHeaderValue;
            if (null != resHeader.failures && resHeader.failures.Length > 0)
            {
                foreach (SogouReportServiceClient.Failure f in resHeader.failures)
                {
                    OperFailure orf = new OperFailure();
                    // The separator goes in only before the second and later entries, e.g.
                    // failures ("a","x") and ("b","y") give "a(x)|b(y)".
                    if (!string.IsNullOrEmpty(failures)) failures += "|";
                    failures = failures + f.message + "(" + f.content + ")";

                    orf.FailureCode = f.code;
                    orf.FailureMessage = f.message;
                    orf.FailureObj = f.content;
                    orst.FailureCollection.Add(orf);
                }
            }
            string sLog = "[Sogou.GetProfessionalReportId] - status=" + resHeader.status + ", desc=" + resHeader.desc + ", quota=" +
                resHeader.quota + ", rquota=" + resHeader.rquota + ", failures=" + failures;
            // Status 0 is logged at Debug level; any other status, including a negative one, is
            // logged at Error level.
            if (0 == resHeader.status)
            {
                log.Debug(sLog);
            }
            else
            {
                log.Error(sLog);
            }
            orst.Rquota = resHeader.rquota;
            // The raw numeric status is cast straight to AGSTATUS, so the enum values have to
            // match the service's status codes.
            orst.Code = (AGSTATUS)resHeader.status;;
            orst.Svalue = mreportId;
            return orst;
        }

        /// <summary>
        /// Asks the service for the file path of the given report and returns it in Svalue, with
        /// the same status, quota and failure handling as GetProfessionalReportId.
        /// </summary>
        public OperResult GetReportFileUrl(string reportId)
        {
            OperResult orst = new OperResult();

            //搜狗
            SogouReportServiceClient.ReportService service = new SogouReportServiceClient.ReportService();
            service.AuthHeaderValue = header;
            String mreportPath = service.getReportPath(reportId);
            string failures = string.Empty;
            SogouReportServiceClient.ResHeader resHeader = service.ResHeaderValue;

            if (null != resHeader.failures && resHeader.failures.Length > 0)
            {
                foreach (SogouReportServiceClient.Failure f in resHeader.failures)
                {
                    OperFailure orf = new OperFailure();
                    if (!string.IsNullOrEmpty(failures)) failures += "|";
                    failures = failures + f.message + "(" + f.content + ")";

                    orf.FailureCode = f.code;
                    orf.FailureMessage = f.message;
                    orf.FailureObj = f.content;
                    orst.FailureCollection.Add(orf);
                }
            }
            string sLog = "[Sogou.GetReportFileUrl] - status=" + resHeader.status + ", desc=" + resHeader.desc + ", quota=" +
                resHeader.quota + ", rquota=" + resHeader.rquota + ", failures=" + failures;
            if (0 == resHeader.status)
            {
                log.Debug(sLog);
            }
            else
            {
                log.Error(sLog);
            }
            orst.Rquota = resHeader.rquota;
            orst.Code = (AGSTATUS)resHeader.status; ;
            orst.Svalue = mreportPath;
            return orst;
        }

        public OperResult GetReportState(string reportId)
        {
            OperResult orst = new OperResult();

            //搜狗
            int mresultCode = 0;
            bool mreportState = false;
            string failures = string.Empty;
            SogouReportServiceClient.ReportService service = new SogouReportServiceClient.ReportService();
            service.AuthHeaderValue = header;
            // Both results come back through out parameters; they keep their initial 0 and false
            // if the service leaves them unassigned.
            service.getReportState(reportId, out mresultCode, out mreportState);
            SogouReportServiceClient.ResHeader resHeader = service.ResHeaderValue;
            if (null != resHeader.failures && resHeader.failures.Length > 0)
            {
                foreach (SogouReportServiceClient.Failure f in resHeader.failures)
                {
                    OperFailure orf = new OperFailure();
                    if (!string.IsNullOrEmpty(failures)) failures += "|";
                    failures = failures + f.message + "(" + f.content + ")";

                    orf.FailureCode = f.code;
                    orf.FailureMessage = f.message;
                    orf.FailureObj = f.content;
                    orst.FailureCollection.Add(orf);
                }
            }
            string sLog = "[Sogou.GetReportState] - status=" + resHeader.status + ", desc=" + resHeader.desc + ", quota=" +
                resHeader.quota + ", rquota=" + resHeader.rquota + ", failures=" + failures;
            if (0 == resHeader.status)
            {
                log.Debug(sLog);
            }
            else
            {
                log.Error(sLog);
            }
            orst.Rquota = resHeader.rquota;
            orst.Code = (AGSTATUS)resHeader.status; ;
            // Ivalue carries the service's result code and Svalue carries the state flag as text.
            orst.Ivalue = mresultCode;
            // bool.ToString yields "True" or "False", so callers that parse Svalue have to compare
            // against these exact strings.
            orst.Svalue = mreportState.ToString();
            return orst;
        }

        /// <summary>
        /// Maps the common SEReport fields one to one onto the Sogou request type; a null input
        /// returns null instead of an empty request.
        /// </summary>
        private SogouReportServiceClient.ReportRequestType BuildReportRequestType(SEReport seReportRequestType)
        {
            if (null == seReportRequestType) return null;
            SogouReportServiceClient.ReportRequestType sReportRequestType = new SogouReportServiceClient.ReportRequestType();
            sReportRequestType.performanceData = seReportRequestType.PerformanceData;
            sReportRequestType.startDate = seReportRequestType.StartDate;
            sReportRequestType.endDate = seReportRequestType.EndDate;
            sReportRequestType.reportType = seReportRequestType.ReportType;
            sReportRequestType.idOnly = seReportRequestType.IDOnly;
            sReportRequestType.idOnlySpecified = false;
            sReportRequestType.format = seReportRequestType.Format;
            sReportRequestType.formatSpecified = false;
            sReportRequestType.unitOfTime = seReportRequestType.UnitOfTime;
            sReportRequestType.unitOfTimeSpecified = false;
            sReportRequestType.statRange = seReportRequestType.StatRange;
            sReportRequestType.statRangeSpecified = false;
            sReportRequestType.statIds = seReportRequestType.StatIds;
            return sReportRequestType;
        }
    }
}
