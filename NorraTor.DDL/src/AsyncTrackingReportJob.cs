/*
 * Submits a tracking-event report download job to an async job web service and returns the job ID
 * the service assigns. AddAsyncReportJob creates a proxy, gives it the header from the base class,
 * and sends a job info built from the download task and the current account. That job info carries
 * the account's credentials, CID and product ID, the task's name and date range, fixed type and
 * route values, the stored timeout, and the event ids of the custom columns. Set Timeout before
 * AddAsyncReportJob for it to be included; otherwise -1 is sent.
 */
using System;
using System.Collections.Generic;
using NorraTor.Common;
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.Interface;


namespace NorraTor.DDL
{
    class AsyncTrackingReportJob : BaseAsyncJobWebService, IAsyncReportJob
    {
        #region IAsyncReportJob 成员

        public int AddAsyncReportJob(AGReportDownloadTask agTask)
        {
            DDL.asyncJobWebService.AsyncJobWebServiceV2 ws = new DDL.asyncJobWebService.AsyncJobWebServiceV2();
            // The header is set on each new proxy before the call.
            ws.AsyncSoapHeaderValue = GetAsyncSoapHeader();
           
            // The CID goes both inside the job info and as a separate argument. If agTask is null,
            // null is passed as the job info.
            int jobID = ws.AddAsyncTrackingEventReportJob(TransTrackingEventReportJobInfo(agTask),
                UserInfoHelper.GetInstance().Account.UserCID);
            return jobID;
        }


        /// <summary>
        /// Returns null for a null task. Any exception is logged and rethrown unchanged, so the
        /// caller still sees it.
        /// </summary>
        private DDL.asyncJobWebService.TrackingEventReportJobInfo TransTrackingEventReportJobInfo(AGReportDownloadTask agReportDownloadTask)
        {
            DDL.asyncJobWebService.TrackingEventReportJobInfo info = null;
            try
            {
                if (agReportDownloadTask != null)
                {
                    info = new DDL.asyncJobWebService.TrackingEventReportJobInfo();
                    info.username =UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                    info.password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                    info.cid = UserInfoHelper.GetInstance().Account.UserCID;
                    info.productId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;

                    info.name = agReportDownloadTask.ReportName;
                    info.startDate = agReportDownloadTask.StartDate;
                    info.endDate = agReportDownloadTask.EndDate;
                    info.type = 6; //固定
                    info.timeout = timeout;
                    info.routeType = 2; //固定
                    // Builds the event id list from the user's custom columns, in their configured
                    // order.
                    List<int> eidLst = GetCustomEidList();
                    // An empty array replaces a null list, so eid is never null.
                    info.eid = eidLst != null ? eidLst.ToArray() : new int[0];
                    // Local machine time, not UTC.
                    info.startTime = DateTime.Now;
                }
            }
            catch (Exception exp)
            {
                CLLog.Error("执行TransTrackingEventReportJobInfo时发生错误！", exp);
                throw;
            }
            return info;
        }

        /// <summary>
        /// For example, columns with Eid 3 and 7 give [3, 7].
        /// </summary>
        private List<int> GetCustomEidList()
        {
            // Stays null when no custom columns are configured.
            List<int> eidLst = null;
            List<AGNewRevDetailDef> colDefLst = UserInfoHelper.GetInstance().Custom.EidCols;
            if (colDefLst != null && colDefLst.Count > 0)
            {
                eidLst = new List<int>();
                foreach (AGNewRevDetailDef def in colDefLst)
                {
                    eidLst.Add(def.Eid);
                }
            }
            return eidLst;
        }

        /// <summary>
        /// Stays -1 until Timeout is set, and is sent as it is.
        /// </summary>
        private int timeout = -1;
        /// <summary>
        /// Write-only. Because the value is read each time a job info is built, a later set affects
        /// only jobs added after it.
        /// </summary>
        public int Timeout
        {
            set { timeout = value; }
        }
        #endregion
    }
}
