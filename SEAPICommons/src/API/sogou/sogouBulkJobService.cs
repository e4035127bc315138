/*
 * Implements the bulk job interface by forwarding both report-file calls to a SogouAccountService
 * built from the same header and returning its OperResult unchanged. The overload with ref urls
 * passes the caller's array by reference, so whatever the account service assigns to it reaches
 * the caller.
 */
using System;
using SEAPICommons.common;
using SEAPICommons.common.Interface;
using SEAPICommons.common.Entity;
using log4net;
using Newtonsoft.Json;


namespace SEAPICommons.API.sogou
{
    public class SogouBulkJobService : IBulkJobService
    {
        IAPIInfoService apiInfoService = null;
        SogouAccountService accountService = null;
        public SogouBulkJobService(SEAuthHeader seheader)
        {
            accountService = new SogouAccountService(seheader);
            apiInfoService = new SogouAPIInfoService();
        }



        public OperResult GetAllStatusReportFile(string[] fileNames, DateTime startTime, DateTime endTime)
        {
            return accountService.GetAllStatusReportFile(fileNames, startTime, endTime);
        }


        public OperResult GetAllStatusReportFile(ref string[] urls, DateTime startTime, DateTime endTime)
        {
            return accountService.GetAllStatusReportFile(ref urls, startTime, endTime);
        }
    }
}
