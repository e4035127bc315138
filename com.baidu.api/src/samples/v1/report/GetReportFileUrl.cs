/*
 * Asks the report service for the file URL of one report id, using the placeholder AuthHeaderInfo
 * credentials, and prints the string returned through the out parameter.
 */
using System;
using com.baidu.api.sem.pro.v1.reportservice;

namespace com.baidu.api.samples.v1.report
{
	/*
   	 * This sample shows how to get account report file url.
   	 */
    class GetReportFileUrl
    {
        public static void Run() 
        {
            ReportServiceClient service = new ReportServiceClient();
            AuthHeader authHeader = AuthHeaderInfo.getAuthHeader();
            int reportId = 26884;
            string fileUrl;
            ResHeader resHeader = service.getReportFileUrl(authHeader, reportId, out fileUrl);
            System.Console.WriteLine("report file url:" + fileUrl);
        }
    }
}
