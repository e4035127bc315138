/*
 * Wraps the Baidu V3 report web service for the rest of SEAPICommons. Each public method copies
 * the caller's request into the generated reportV3 request object, calls a newly created
 * ReportServiceClient with the AuthHeader built once in the constructor, and turns the returned
 * ResHeader into an OperResult. Along the way each header failure becomes an OperFailure, the
 * failure texts are joined into one string, and a status line is logged at Debug when status is 0
 * and at Error otherwise. The real-time methods return mapped result arrays in Obj. The
 * professional report methods form a three-step sequence: request a report id, poll its state
 * until it reaches 3, then fetch the file URL. GetSearchWordsReportFileURL runs that sequence end
 * to end, sleeping between polls.
 */
using System;
using System.Threading;
using System.IO.Compression;

using SEAPICommons.common;
using SEAPICommons.common.Entity;
using SEAPICommons.common.Entity.baiduV3;
using SEAPICommons.common.Interface.baiduV3;

namespace SEAPICommons.API.baiduV3
{
    public class BaiduV3ReportService : BaseService, IReportServiceV3, IReportService
    {
        /// <summary>
        /// Credentials sent with every request; built once from the SEAuthHeader and reused by all
        /// methods, so a different account needs a new service instance.
        /// </summary>
        com.baidu.api.sem.pro.v3.reportV3.AuthHeader header = null;
        /// <summary>
        /// Looks up a descriptive message for a failure code; every failure loop except the one in
        /// the SEReport overload of GetProfessionalReportId takes FailureMessage from here.
        /// </summary>
        IAPIInfoService apiInfoService = null;

        /// <summary>
        /// seheader must not be null, because its properties are read at once to build the header
        /// that every client call passes.
        /// </summary>
        public BaiduV3ReportService(SEAuthHeader seheader)
        {
            header = buildBaiduHeader(seheader);
            apiInfoService = new BaiduV3APIInfoService();
        }

        /// <summary>
        /// Copies only User, Password and Token into the reportV3 header; other fields of the
        /// generated type keep their defaults.
        /// </summary>
        private com.baidu.api.sem.pro.v3.reportV3.AuthHeader buildBaiduHeader(SEAuthHeader seheader)
        {
            com.baidu.api.sem.pro.v3.reportV3.AuthHeader seAuth =
                new com.baidu.api.sem.pro.v3.reportV3.AuthHeader();

            seAuth.username = seheader.User;
            seAuth.password = seheader.Password;
            seAuth.token = seheader.Token;

            return seAuth;
        }

        /// <summary>
        /// Sends a real-time report request and returns RealTimeResultTypeV3[] in Obj, or null in
        /// Obj when the service returns no rows; Code holds the service status and Message only the
        /// joined failure texts, empty when there were none.
        /// </summary>
        public OperResult getRealTimeData(RealTimeRequestTypeV3 RealTimeRequestTypes)
        {
            OperResult result = new OperResult();

            com.baidu.api.sem.pro.v3.reportV3.RealTimeRequestType realTimeRequestTypes =
                new com.baidu.api.sem.pro.v3.reportV3.RealTimeRequestType();
            realTimeRequestTypes.performanceData = RealTimeRequestTypes.performanceData;
            realTimeRequestTypes.order = RealTimeRequestTypes.order;
            realTimeRequestTypes.startDate = RealTimeRequestTypes.startDate;
            realTimeRequestTypes.endDate = RealTimeRequestTypes.endDate;
            realTimeRequestTypes.levelOfDetails = RealTimeRequestTypes.levelOfDetails;
            realTimeRequestTypes.reportType = RealTimeRequestTypes.reportType;
            realTimeRequestTypes.statIds = RealTimeRequestTypes.statIds;
            realTimeRequestTypes.statRange = RealTimeRequestTypes.statRange;
            realTimeRequestTypes.unitOfTime = RealTimeRequestTypes.unitOfTime;
            realTimeRequestTypes.number = RealTimeRequestTypes.number;
            realTimeRequestTypes.device = RealTimeRequestTypes.device;

            // Each optional value counts as present only when its Specified flag is true, and each
            // flag is true only when the matching Status property is exactly 1; a Status of 0 or 2
            // marks the value as not specified, so the value copied above is not serialised.
            realTimeRequestTypes.deviceSpecified = RealTimeRequestTypes.DeviceStatus == 1;
            realTimeRequestTypes.levelOfDetailsSpecified = RealTimeRequestTypes.LevelOfDetailsStatus == 1;
            realTimeRequestTypes.numberSpecified = RealTimeRequestTypes.NumberStatus == 1;
            realTimeRequestTypes.orderSpecified = RealTimeRequestTypes.OrderStatus == 1;
            realTimeRequestTypes.statRangeSpecified = RealTimeRequestTypes.StatRangeStatus == 1;
            realTimeRequestTypes.unitOfTimeSpecified = RealTimeRequestTypes.UnitOfTimeStatus == 1;

            // Attributes are copied pair by pair only when the array has elements; a null or empty
            // array leaves the request's attributes unset instead of sending an empty array.
            if (RealTimeRequestTypes.attributes != null && 0 < RealTimeRequestTypes.attributes.Length)
            {
                com.baidu.api.sem.pro.v3.reportV3.AttributeType[] attributes =
                    new com.baidu.api.sem.pro.v3.reportV3.AttributeType[RealTimeRequestTypes.attributes.Length];

                for (int i = 0; i < RealTimeRequestTypes.attributes.Length; i++)
                {
                    attributes[i] = new com.baidu.api.sem.pro.v3.reportV3.AttributeType();
                    attributes[i].key = RealTimeRequestTypes.attributes[i].Key;
                    attributes[i].value = RealTimeRequestTypes.attributes[i].Value;
                }
                realTimeRequestTypes.attributes = attributes;
            }

            com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient c = new com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient();
            com.baidu.api.sem.pro.v3.reportV3.RealTimeResultType[] data = null;
            // data is filled through the ref parameter and may stay null, which the mapping below
            // handles.
            com.baidu.api.sem.pro.v3.reportV3.ResHeader rh = c.getRealTimeData(header, realTimeRequestTypes, ref data);

            string msg = string.Empty;
            // Each failure becomes one OperFailure in FailureCollection, in the order the service
            // returned them, and also adds its message and content to msg.
            if (rh.failures != null && rh.failures.Length > 0)
            {
                foreach (com.baidu.api.sem.pro.v3.reportV3.Failure fail in rh.failures)
                {
                    OperFailure of = new OperFailure();
                    of.FailureCode = fail.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(fail.code.ToString());

                    // The separator goes before every entry but the first, so failures with
                    // message A and content x, then B and y, give "A(x)|B(y)".
                    if (!(string.IsNullOrEmpty(msg))) msg += "|";
                    msg += fail.message + "(" + fail.content + ")";

                    result.FailureCollection.Add(of);
                }
            }

            // The log line records desc and quota as well, which the result does not keep; only
            // rquota is carried into the result.
            string message = "[BaiduV3ReportService.getRealTimeData] - status=" + rh.status
            + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota + ", failures=" + msg;
            // Only status 0 is logged at Debug; any other status is logged as an error, whether or
            // not failures were listed.
            if (0 == rh.status) log.Debug(message); else log.Error(message);

            RealTimeResultTypeV3[] returnData = null;
            // Rows are mapped one to one by index, keeping ID, name, relatedId, date and KPIs; an
            // empty array is treated the same as null.
            if (data != null && 0 < data.Length)
            {
                returnData = new RealTimeResultTypeV3[data.Length];

                for (int i = 0; i < data.Length; i++)
                {
                    returnData[i] = new RealTimeResultTypeV3();
                    returnData[i].ID = data[i].ID;
                    returnData[i].name = data[i].name;
                    returnData[i].relatedId = data[i].relatedId;
                    returnData[i].date = data[i].date;
                    returnData[i].KPIs = data[i].KPIs;
                }
            }

            result.Obj = returnData;
            result.Rquota = rh.rquota;
            // The integer status is cast directly to AGSTATUS, so Code is meaningful only where
            // AGSTATUS has members with the same numbers; an unmatched number still casts without
            // error.
            result.Code = (AGSTATUS)rh.status;
            // Message gets only the joined failure texts here; the fuller status line goes only to
            // the log.
            result.Message = msg;

            return result;
        }

        /// <summary>
        /// Same flow as getRealTimeData for the search-query report, calling getRealTimeQueryData
        /// and returning RealTimeQueryResultTypeV3[] in Obj.
        /// </summary>
        public OperResult getRealTimeQueryData(RealTimeQueryRequestTypeV3 realTimeQueryRequestTypes)
        {
            OperResult result = new OperResult();

            com.baidu.api.sem.pro.v3.reportV3.RealTimeQueryRequestType realTimeRequestTypes =
                new com.baidu.api.sem.pro.v3.reportV3.RealTimeQueryRequestType();

            realTimeRequestTypes.performanceData = realTimeQueryRequestTypes.performanceData;
            realTimeRequestTypes.startDate = realTimeQueryRequestTypes.startDate;
            realTimeRequestTypes.endDate = realTimeQueryRequestTypes.endDate;
            realTimeRequestTypes.levelOfDetails = realTimeQueryRequestTypes.levelOfDetails;

            // Flags follow the same rule as in getRealTimeData: only a Status of exactly 1 marks a
            // value as specified.
            realTimeRequestTypes.levelOfDetailsSpecified = realTimeQueryRequestTypes.LevelOfDetailsStatus == 1;
            realTimeRequestTypes.deviceSpecified = realTimeQueryRequestTypes.DeviceStatus == 1;
            realTimeRequestTypes.numberSpecified = realTimeQueryRequestTypes.NumberStatus == 1;
            realTimeRequestTypes.statRangeSpecified = realTimeQueryRequestTypes.StatRangeStatus == 1;
            realTimeRequestTypes.unitOfTimeSpecified = realTimeQueryRequestTypes.UnitOfTimeStatus == 1;


            if (realTimeQueryRequestTypes.attributes != null && 0 < realTimeQueryRequestTypes.attributes.Length)
            {
                com.baidu.api.sem.pro.v3.reportV3.AttributeType[] attributes =
                    new com.baidu.api.sem.pro.v3.reportV3.AttributeType[realTimeQueryRequestTypes.attributes.Length];

                for (int i = 0; i < realTimeQueryRequestTypes.attributes.Length; i++)
                {
                    attributes[i] = new com.baidu.api.sem.pro.v3.reportV3.AttributeType();
                    attributes[i].key = realTimeQueryRequestTypes.attributes[i].Key;
                    attributes[i].value = realTimeQueryRequestTypes.attributes[i].Value;
                }
                realTimeRequestTypes.attributes = attributes;
            }

            realTimeRequestTypes.reportType = realTimeQueryRequestTypes.reportType;
            realTimeRequestTypes.statIds = realTimeQueryRequestTypes.statIds;
            realTimeRequestTypes.statRange = realTimeQueryRequestTypes.statRange;
            realTimeRequestTypes.unitOfTime = realTimeQueryRequestTypes.unitOfTime;
            realTimeRequestTypes.number = realTimeQueryRequestTypes.number;
            realTimeRequestTypes.device = realTimeQueryRequestTypes.device;

            com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient c = new com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient();
            com.baidu.api.sem.pro.v3.reportV3.RealTimeQueryResultType[] data = null;
            com.baidu.api.sem.pro.v3.reportV3.ResHeader rh = c.getRealTimeQueryData(header, realTimeRequestTypes, ref data);

            string msg = string.Empty;
            if (rh.failures != null && rh.failures.Length > 0)
            {
                foreach (com.baidu.api.sem.pro.v3.reportV3.Failure fail in rh.failures)
                {
                    OperFailure of = new OperFailure();
                    of.FailureCode = fail.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(fail.code.ToString());

                    if (!(string.IsNullOrEmpty(msg))) msg += "|";
                    msg += fail.message + "(" + fail.content + ")";

                    result.FailureCollection.Add(of);
                }
            }

            string message = "[BaiduV3ReportService.getRealTimeQueryData] - status=" + rh.status
            + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota + ", failures=" + msg;
            if (0 == rh.status) log.Debug(message); else log.Error(message);

            // Rows keep query, keywordId, creativeId, queryInfo, date and KPIs; null or empty data
            // leaves Obj null.
            RealTimeQueryResultTypeV3[] returnData = null;
            if (data != null && 0 < data.Length)
            {
                returnData = new RealTimeQueryResultTypeV3[data.Length];

                for (int i = 0; i < data.Length; i++)
                {
                    returnData[i] = new RealTimeQueryResultTypeV3();
                    returnData[i].query = data[i].query;
                    returnData[i].keywordId = data[i].keywordId;
                    returnData[i].creativeId = data[i].creativeId;
                    returnData[i].queryInfo = data[i].queryInfo;
                    returnData[i].date = data[i].date;
                    returnData[i].KPIs = data[i].KPIs;
                }
            }

            result.Obj = returnData;
            result.Rquota = rh.rquota;
            result.Code = (AGSTATUS)rh.status;
            result.Message = msg;

            return result;
        }

        /// <summary>
        /// Same flow as getRealTimeData with the same RealTimeRequestType, but it calls
        /// getRealTimePairData and returns RealTimePairResultTypeV3[] in Obj.
        /// </summary>
        public OperResult getRealTimePair(RealTimeRequestTypeV3 RealTimeRequestTypes)
        {
            OperResult result = new OperResult();

            com.baidu.api.sem.pro.v3.reportV3.RealTimeRequestType realTimeRequestTypes =
                new com.baidu.api.sem.pro.v3.reportV3.RealTimeRequestType();
            realTimeRequestTypes.performanceData = RealTimeRequestTypes.performanceData;
            realTimeRequestTypes.order = RealTimeRequestTypes.order;
            realTimeRequestTypes.startDate = RealTimeRequestTypes.startDate;
            realTimeRequestTypes.endDate = RealTimeRequestTypes.endDate;
            realTimeRequestTypes.levelOfDetails = RealTimeRequestTypes.levelOfDetails;

            if (RealTimeRequestTypes.attributes != null && 0 < RealTimeRequestTypes.attributes.Length)
            {
                com.baidu.api.sem.pro.v3.reportV3.AttributeType[] attributes = new com.baidu.api.sem.pro.v3.reportV3.AttributeType[RealTimeRequestTypes.attributes.Length];

                for (int i = 0; i < RealTimeRequestTypes.attributes.Length; i++)
                {
                    attributes[i] = new com.baidu.api.sem.pro.v3.reportV3.AttributeType();
                    attributes[i].key = RealTimeRequestTypes.attributes[i].Key;
                    attributes[i].value = RealTimeRequestTypes.attributes[i].Value;
                }
                realTimeRequestTypes.attributes = attributes;
            }

            realTimeRequestTypes.reportType = RealTimeRequestTypes.reportType;
            realTimeRequestTypes.statIds = RealTimeRequestTypes.statIds;
            realTimeRequestTypes.statRange = RealTimeRequestTypes.statRange;
            realTimeRequestTypes.unitOfTime = RealTimeRequestTypes.unitOfTime;
            realTimeRequestTypes.number = RealTimeRequestTypes.number;
            realTimeRequestTypes.device = RealTimeRequestTypes.device;

            realTimeRequestTypes.deviceSpecified = RealTimeRequestTypes.DeviceStatus == 1;
            realTimeRequestTypes.levelOfDetailsSpecified = RealTimeRequestTypes.LevelOfDetailsStatus == 1;
            realTimeRequestTypes.numberSpecified = RealTimeRequestTypes.NumberStatus == 1;
            realTimeRequestTypes.orderSpecified = RealTimeRequestTypes.OrderStatus == 1;
            realTimeRequestTypes.statRangeSpecified = RealTimeRequestTypes.StatRangeStatus == 1;
            realTimeRequestTypes.unitOfTimeSpecified = RealTimeRequestTypes.UnitOfTimeStatus == 1;

            com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient c = new com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient();
            com.baidu.api.sem.pro.v3.reportV3.RealTimePairResultType[] data = null;
            com.baidu.api.sem.pro.v3.reportV3.ResHeader rh = c.getRealTimePairData(header, realTimeRequestTypes, ref data);

            string msg = string.Empty;
            if (rh.failures != null && rh.failures.Length > 0)
            {
                foreach (com.baidu.api.sem.pro.v3.reportV3.Failure fail in rh.failures)
                {
                    OperFailure of = new OperFailure();
                    of.FailureCode = fail.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(fail.code.ToString());

                    if (!(string.IsNullOrEmpty(msg))) msg += "|";
                    msg += fail.message + "(" + fail.content + ")";

                    result.FailureCollection.Add(of);
                }
            }

            string message = "[BaiduV3ReportService.getRealTimePair] - status=" + rh.status
                + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota + ", failures=" + msg;
            if (0 == rh.status) log.Debug(message); else log.Error(message);

            RealTimePairResultTypeV3[] returnData = null;
            if (data != null && 0 < data.Length)
            {
                returnData = new RealTimePairResultTypeV3[data.Length];

                for (int i = 0; i < data.Length; i++)
                {
                    returnData[i] = new RealTimePairResultTypeV3();
                    // Each pair row keeps keywordId, creativeId, pairInfo, date and KPIs.
                    returnData[i].keywordId = data[i].keywordId;
                    returnData[i].creativeId = data[i].creativeId;
                    returnData[i].pairInfo = data[i].pairInfo;
                    returnData[i].date = data[i].date;
                    returnData[i].KPIs = data[i].KPIs;
                }
            }

            result.Obj = returnData;
            result.Rquota = rh.rquota;
            result.Code = (AGSTATUS)rh.status;
            result.Message = msg;

            return result;
        }

        /// <summary>
        /// Runs the whole report sequence on the calling thread and returns true, with fileURL set,
        /// only when the id request and the URL request both report SUCESS and no state poll
        /// failed. On any false return fileURL keeps whatever the caller passed in. Once the id
        /// request succeeds, the thread sleeps for at least 30 and at most 180 seconds, plus the
        /// service call time.
        /// </summary>
        public bool GetSearchWordsReportFileURL(DateTime startDate, DateTime endDate, int levelOfDetails, ref string fileURL)
        {
            // The report settings are fixed here apart from the dates and level of detail;
            // DeviceStatus is not set, so whether device is sent depends on that property's
            // default.
            SEReportBaiduV3 baiduReport = new SEReportBaiduV3();
            baiduReport.ReportType = 6;
            baiduReport.StartDate = startDate;
            baiduReport.EndDate = endDate;
            baiduReport.LevelOfDetails = levelOfDetails;
            baiduReport.PerformanceData = new string[] { "click", "impression" };
            baiduReport.StatRange = 2;
            baiduReport.UnitOfTime = 5;
            baiduReport.Attributes = null;
            baiduReport.Platform = 1;
            baiduReport.device = 0;

            // The SEReportBaiduV3 goes through the SEReport overload, which casts it back and
            // builds the request from it.
            OperResult report = GetProfessionalReportId(baiduReport);

            if (AGSTATUS.SUCESS != report.Code)
            {
                return false;
            }

            // The id from the first step identifies the report for both the state polls and the
            // URL request.
            string reportId = report.Svalue;

            int state = 0;
            // Polls at most six times and stops as soon as a poll reports state 3. The sleep comes
            // before each poll, so even a report that is ready at once costs 30 seconds. If six
            // polls pass without state 3, the loop ends, the URL is requested anyway, and that
            // request's Code decides the return value.
            for (int i = 0; state != 3 && i < 6; i++)
            {
                Thread.Sleep(30000);
                OperResult getReportSate = GetReportState(reportId);

                // GetReportState sets Code to SUCESS only when the state is 3 and the header has
                // no failures, and to PARTIAL_FAIL when the report is not yet at state 3, in which
                // case polling continues.
                if (AGSTATUS.SUCESS != getReportSate.Code && AGSTATUS.PARTIAL_FAIL != getReportSate.Code)
                {
                    return false;
                }
                // Ivalue carries the raw state from GetReportState even when Code is PARTIAL_FAIL,
                // which keeps the loop condition in step with the service.
                state = (int)(getReportSate.Ivalue);
            }

            OperResult fileUrl = GetReportFileUrl(reportId);

            if (AGSTATUS.SUCESS != fileUrl.Code)
            {
                return false;
            }

            // Svalue of the URL result holds the address returned by getReportFileUrl.
            fileURL = fileUrl.Svalue;

            return true;
        }

        /// <summary>
        /// Requests a professional report id with a fixed report type, statistic range, metrics and
        /// platform, plus the caller's dates, detail level, time unit and device; Svalue holds the
        /// id and Message the full logged status line.
        /// </summary>
        public OperResult GetProfessionalReportId(DateTime startDate, DateTime endDate, int levelOfDetails, int unitOfTime, int device)
        {
            SEReportBaiduV3 baiduReport = new SEReportBaiduV3();
            baiduReport.ReportType = 6;
            baiduReport.StartDate = startDate;
            baiduReport.EndDate = endDate;
            baiduReport.LevelOfDetails = levelOfDetails;
            baiduReport.PerformanceData = new String[] { "click", "impression" };
            baiduReport.StatRange = 2;
            baiduReport.UnitOfTime = unitOfTime;
            baiduReport.Attributes = null;
            baiduReport.Platform = 1;

            baiduReport.device = device;
            // Setting DeviceStatus to 1 makes buildReportRequestType mark device as specified, so
            // the device argument is always sent.
            baiduReport.DeviceStatus = 1; 

            OperResult result = new OperResult();

            com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient c = new com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient();

            com.baidu.api.sem.pro.v3.reportV3.ReportRequestType rt = buildReportRequestType(baiduReport);

            String reportId = string.Empty;

            string msg = string.Empty;

            // reportId is an out parameter of the client call, so the empty initial value is
            // always replaced by whatever the call returns.
            com.baidu.api.sem.pro.v3.reportV3.ResHeader rh = c.getProfessionalReportId(header, rt, out reportId);

            if (rh.failures != null && rh.failures.Length > 0)
            {
                foreach (com.baidu.api.sem.pro.v3.reportV3.Failure fail in rh.failures)
                {
                    OperFailure of = new OperFailure();
                    if (!(string.IsNullOrEmpty(msg))) msg += "|";
                    msg += fail.message + "(" + fail.content + ")";
                    of.FailureCode = fail.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(fail.code.ToString());
                    // FailureObj keeps the raw failure content alongside the looked-up message.
                    of.FailureObj = fail.content;
                    result.FailureCollection.Add(of);
                }
            }

            string message = "[Baidu.GetProfessionalReportId] - status=" + rh.status
                + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota + ", failures=" + msg;
            if (0 == rh.status) log.Debug(message); else log.Error(message);

            result.Rquota = rh.rquota;
            result.Code = (AGSTATUS)rh.status;
            result.Svalue = reportId;
            result.Message = message;
            return result;
        }

        /// <summary>
        /// 获得百度报告识别号
        /// </summary>
        /// <param name="seReportRequestType">百度报告类型</param>
        /// <returns>报告ID</returns>
        public OperResult GetProfessionalReportId(SEReport seReportRequestType)
        {
            // Casts the general SEReport to SEReportBaiduV3 through object, so any other runtime
            // type throws InvalidCastException before a request is made; a null argument casts to
            // null, and buildReportRequestType then yields a null request.
            OperResult result = new OperResult();

            com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient c = new com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient();

            SEReportBaiduV3 bdRequestType = (SEReportBaiduV3)(object)seReportRequestType;

            com.baidu.api.sem.pro.v3.reportV3.ReportRequestType rt = buildReportRequestType(bdRequestType);

            String reportId;

            string msg = string.Empty;

            com.baidu.api.sem.pro.v3.reportV3.ResHeader rh = c.getProfessionalReportId(header, rt, out reportId);

            if (rh.failures != null && rh.failures.Length > 0)
            {
                foreach (com.baidu.api.sem.pro.v3.reportV3.Failure fail in rh.failures)
                {
                    OperFailure of = new OperFailure();
                    if (!(string.IsNullOrEmpty(msg))) msg += "|";
                    msg += fail.message + "(" + fail.content + ")";
                    of.FailureCode = fail.code;
                    // Unlike the other failure loops here, FailureMessage takes the service's own
                    // failure message instead of the apiInfoService lookup.
                    of.FailureMessage = fail.message;
                    of.FailureObj = fail.content;
                    result.FailureCollection.Add(of);
                }
            }

            string message = "[Baidu.GetProfessionalReportId] - status=" + rh.status
            + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota + ", failures=" + msg;
            if (0 == rh.status) log.Debug(message); else log.Error(message);

            result.Rquota = rh.rquota;
            result.Code = (AGSTATUS)rh.status;
            result.Svalue = reportId;
            // Message is the whole log line, with status and quotas, and not only the failure
            // texts as in the real-time methods.
            result.Message = message;
            return result;
        }

        /// <summary>
        /// 获得报告文件地址
        /// </summary>
        /// <param name="reportId">报告识别号</param>
        /// <returns>报告文件地址</returns>
        public OperResult GetReportFileUrl(string reportId)
        {
            // Fetches the download address for a report id; Svalue holds it and Code the service
            // status, while Message is left unset.
            OperResult result = new OperResult();

            com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient c = new com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient();

            string fileURL;
            string msg = string.Empty;
            com.baidu.api.sem.pro.v3.reportV3.ResHeader rh = c.getReportFileUrl(header, reportId, out fileURL);

            if (rh.failures != null && rh.failures.Length > 0)
            {
                foreach (com.baidu.api.sem.pro.v3.reportV3.Failure fail in rh.failures)
                {
                    OperFailure of = new OperFailure();
                    if (!(string.IsNullOrEmpty(msg))) msg += "|";
                    msg += fail.message + "(" + fail.content + ")";
                    of.FailureCode = fail.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(fail.code.ToString());
                    of.FailureObj = fail.content;
                    result.FailureCollection.Add(of);
                }
            }

            string message = "[Baidu.GetReportFileUrl] - status=" + rh.status
                + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota + ", failures=" + msg;
            if (0 == rh.status) log.Debug(message); else log.Error(message);

            result.Rquota = rh.rquota;
            result.Code = (AGSTATUS)rh.status;
            result.Svalue = fileURL;

            return result;
        }

        /// <summary>
        /// 获得报告状态
        /// </summary>
        /// <param name="reportId">报告识别号</param>
        /// <returns>报告状态</returns>
        public OperResult GetReportState(string reportId)
        {
            // Reads a report's state into Ivalue; Code comes from the failures and the state, not
            // from the header status.
            OperResult result = new OperResult();
            com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient c = new com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient();
            int state = 0;
            string msg = string.Empty;
            // state starts at 0 and is passed by ref, so 0 reaches Ivalue if the call leaves it
            // unchanged.
            com.baidu.api.sem.pro.v3.reportV3.ResHeader rh = c.getReportState(header, reportId, ref state);

            // When failures are present, Code is not assigned here and keeps whatever value a new
            // OperResult starts with; the polling loop then stops unless that value is SUCESS or
            // PARTIAL_FAIL.
            if (rh.failures != null && rh.failures.Length > 0)
            {
                foreach (com.baidu.api.sem.pro.v3.reportV3.Failure fail in rh.failures)
                {
                    OperFailure of = new OperFailure();
                    if (!(string.IsNullOrEmpty(msg))) msg += "|";
                    msg += fail.message + "(" + fail.content + ")";
                    of.FailureCode = fail.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(fail.code.ToString());
                    of.FailureObj = fail.content;
                    result.FailureCollection.Add(of);
                }
            }
            else
            {
                // Without failures, state 3 yields SUCESS and any other state yields PARTIAL_FAIL;
                // for example, state 1 gives PARTIAL_FAIL with Ivalue 1, which the caller treats
                // as a signal to keep polling.
                if (3 != state)
                {
                    result.Code = AGSTATUS.PARTIAL_FAIL;
                }
                else
                {
                    result.Code = AGSTATUS.SUCESS;
                }
            }

            string message = "[Baidu.GetReportState] - status=" + rh.status
                + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota + ", failures=" + msg;
            if (0 == rh.status) log.Debug(message); else log.Error(message);

            result.Rquota = rh.rquota;
            result.Ivalue = state;

            return result;
        }

        /// <summary>
        /// 生成报告对象
        /// </summary>
        /// <param name="seReportRequestType">SEAPICommons中的报告对象</param>
        /// <returns>百度API中的报告对象</returns>
        private com.baidu.api.sem.pro.v3.reportV3.ReportRequestType buildReportRequestType(SEReportBaiduV3 seReportRequestType)
        {
            // Returns null for a null input instead of throwing.
            if (seReportRequestType == null) return null;

            com.baidu.api.sem.pro.v3.reportV3.ReportRequestType reportRequestType = new com.baidu.api.sem.pro.v3.reportV3.ReportRequestType();

            reportRequestType.performanceData = seReportRequestType.PerformanceData;
            reportRequestType.startDate = seReportRequestType.StartDate;
            reportRequestType.endDate = seReportRequestType.EndDate;
            reportRequestType.reportType = seReportRequestType.ReportType;
            reportRequestType.idOnly = seReportRequestType.IDOnly;
            // idOnly, levelOfDetails, unitOfTime and statRange are always marked specified, so
            // their values are always sent, even when they are zero.
            reportRequestType.idOnlySpecified = true;
            reportRequestType.levelOfDetails = seReportRequestType.LevelOfDetails;
            reportRequestType.levelOfDetailsSpecified = true;
            reportRequestType.format = seReportRequestType.Format;
            // format is copied but marked as not specified, so the Format value is never sent with
            // the request.
            reportRequestType.formatSpecified = false;
            reportRequestType.unitOfTime = seReportRequestType.UnitOfTime;
            reportRequestType.unitOfTimeSpecified = true;
            reportRequestType.statRange = seReportRequestType.StatRange;
            reportRequestType.statRangeSpecified = true;
            reportRequestType.statIds = seReportRequestType.StatIds;
            // statIds is assigned as given, and the attribute pairs are converted by
            // buildReportAttributeType.
            reportRequestType.attributes = buildReportAttributeType(seReportRequestType.Attributes);

            reportRequestType.device = seReportRequestType.device;
            // device is sent only when DeviceStatus is exactly 1.
            reportRequestType.deviceSpecified = 1 == seReportRequestType.DeviceStatus;

            return reportRequestType;
        }

        /// <summary>
        /// Converts the attribute pairs one to one by index into the reportV3 AttributeType array.
        /// </summary>
        private com.baidu.api.sem.pro.v3.reportV3.AttributeType[] buildReportAttributeType(SEReportAttribute[] seReportAttributes)
        {
            // A null array gives null, but an empty array gives an empty array, unlike the
            // real-time methods, which leave attributes unset when the array is empty.
            if (seReportAttributes == null) return null;

            com.baidu.api.sem.pro.v3.reportV3.AttributeType[] reportAttributes = new com.baidu.api.sem.pro.v3.reportV3.AttributeType[seReportAttributes.Length];

            for (int i = 0; i < seReportAttributes.Length; i++)
            {
                reportAttributes[i] = new com.baidu.api.sem.pro.v3.reportV3.AttributeType();
                reportAttributes[i].key = seReportAttributes[i].Key;
                reportAttributes[i].value = seReportAttributes[i].Value;
            }

            return reportAttributes;
        }

        /// <summary>
        /// Same as the five-argument overload, except that device is fixed at 0 and still marked as
        /// specified, so device 0 is always sent.
        /// </summary>
        public OperResult GetProfessionalReportId(DateTime startDate, DateTime endDate, int levelOfDetails, int unitOfTime)
        {
            SEReportBaiduV3 baiduReport = new SEReportBaiduV3();
            baiduReport.ReportType = 6;
            baiduReport.StartDate = startDate;
            baiduReport.EndDate = endDate;
            baiduReport.LevelOfDetails = levelOfDetails;
            baiduReport.PerformanceData = new String[] { "click", "impression" };
            baiduReport.StatRange = 2;
            baiduReport.UnitOfTime = unitOfTime;
            baiduReport.Attributes = null;
            baiduReport.Platform = 1;

            baiduReport.device = 0;
            baiduReport.DeviceStatus = 1; 

            OperResult result = new OperResult();

            com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient c = new com.baidu.api.sem.pro.v3.reportV3.ReportServiceClient();

            com.baidu.api.sem.pro.v3.reportV3.ReportRequestType rt = buildReportRequestType(baiduReport);

            String reportId = string.Empty;

            string msg = string.Empty;

            com.baidu.api.sem.pro.v3.reportV3.ResHeader rh = c.getProfessionalReportId(header, rt, out reportId);

            if (rh.failures != null && rh.failures.Length > 0)
            {
                foreach (com.baidu.api.sem.pro.v3.reportV3.Failure fail in rh.failures)
                {
                    OperFailure of = new OperFailure();
                    if (!(string.IsNullOrEmpty(msg))) msg += "|";
                    msg += fail.message + "(" + fail.content + ")";
                    of.FailureCode = fail.code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(fail.code.ToString());
                    of.FailureObj = fail.content;
                    result.FailureCollection.Add(of);
                }
            }

            string message = "[Baidu.GetProfessionalReportId] - status=" + rh.status
                + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota + ", failures=" + msg;
            if (0 == rh.status) log.Debug(message); else log.Error(message);

            result.Rquota = rh.rquota;
            result.Code = (AGSTATUS)rh.status;
            result.Svalue = reportId;
            result.Message = message;
            return result;
        }
    }
}
