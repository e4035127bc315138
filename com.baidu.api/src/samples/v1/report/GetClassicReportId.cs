/*
 * Builds an account-level report condition and submits it with getClassicReportId, using the
 * placeholder credentials from AuthHeaderInfo; the service hands back an int through the out
 * parameter.
 */
using System;
using com.baidu.api.sem.pro.v1.reportservice;

namespace com.baidu.api.samples.v1.report
{
	/*
   	 * This sample shows how to request creating account report.
   	 */
    class GetClassicReportId
    {
        public static void Run() 
        {
            ReportServiceClient service = new ReportServiceClient();
            AuthHeader authHeader = AuthHeaderInfo.getAuthHeader();
            ReportConditionType reportRequestType = new ReportConditionType();
            ReportObjType reportType = new ReportObjType();
            
            reportType.reporttype = ReportObjTypeReporttype.Account;
            // Report type and statistics range are set on wrapper objects that are then attached
            // to the condition.
            reportRequestType.ReportType = reportType;
            StatRangeType statRange = new StatRangeType();
            statRange.statrange = StatRangeTypeStatrange.Account;
            reportRequestType.StatRange = statRange;
            reportRequestType.StartDate = new DateTime(2009, 1, 1);
            // XmlSerializer writes StartDate and EndDate only when their Specified flags are true,
            // so each date is paired with its flag.
            reportRequestType.StartDateSpecified = true;
            reportRequestType.EndDate = new DateTime(2009, 8, 31);
            reportRequestType.EndDateSpecified = true;
            reportRequestType.ExpandPlatform = new ExpandPlatformType();
            reportRequestType.ExpandPlatform.platformtype = ExpandPlatformTypePlatformtype.All;
            int response;
            ResHeader resHeader = service.getClassicReportId(authHeader, reportRequestType, out response);
        }
    }
}
