/*
 * Submits an asynchronous report download job to the async job web service for the current user.
 * AddAsyncReportJob attaches the SOAP header from the base class, builds the job description with
 * TransWebNetWorkReportJobInfo, sends it with the user's CID and returns the task ID from the
 * service. The job description combines credentials and account IDs from the UserInfoHelper
 * singleton with the task's dates and codes. It also includes the timeout set beforehand through
 * the Timeout property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorraTor.Common;
using NorraTor.Entity;
using NorraTor.DDL.asyncJobWebService;
using NorraTor.Interface;
using NorraTor.Function;

namespace NorraTor.DDL
{
    class AsyncUnionDailyReportJob : BaseAsyncJobWebService,IAsyncReportJob
    {
        /// <summary>
        /// Defaults to -1 until Timeout is set, and the value is copied into every job built
        /// afterwards.
        /// </summary>
        private int timeout = -1;

        #region IAsyncReportJob 成员

        public int AddAsyncReportJob(AGReportDownloadTask agTask)
        {
            AsyncJobWebServiceV2 ws = new AsyncJobWebServiceV2();
            ws.AsyncSoapHeaderValue = base.GetAsyncSoapHeader();
            // Whatever TransWebNetWorkReportJobInfo returns, including null for a null task, is
            // passed straight to the service.
            int taskId=ws.AddAsyncWebNetWorkReportJob(TransWebNetWorkReportJobInfo(agTask),UserInfoHelper.GetInstance().Account.UserCID);

            return taskId;
        }

        private WebNetWorkReportJobInfo TransWebNetWorkReportJobInfo(AGReportDownloadTask agReportDownloadTask)
        {
            WebNetWorkReportJobInfo reportTask = null;
            try
            {
                // A null task yields null. If building fails, the error is logged and the partly
                // filled job is returned.
                if (agReportDownloadTask != null)
                {
                    reportTask = new WebNetWorkReportJobInfo();
                    reportTask.username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                    reportTask.password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                    reportTask.productId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                    reportTask.cid = UserInfoHelper.GetInstance().Account.UserCID;
                    reportTask.name = agReportDownloadTask.ReportName;
                    reportTask.startTime = DateTime.Now;
                    reportTask.startDate = agReportDownloadTask.StartDate;
                    reportTask.endDate = agReportDownloadTask.EndDate;
                    // Grain codes "15", "16", "17" and "19" map to stat levels 0 to 3. Any other
                    // code leaves reportStatLevel at its default.
                    switch (agReportDownloadTask.ReportGrain)
                    {
                        case "15":
                            reportTask.reportStatLevel = 0;
                            break;
                        case "16":
                            reportTask.reportStatLevel = 1;
                            break;
                        case "17":
                            reportTask.reportStatLevel = 2;
                            break;
                        case "19":
                            reportTask.reportStatLevel = 3;
                            break;
                    }
                    // Statement codes "5", "4", "3" and "8" map to time levels 0 to 3 in that
                    // order. Other codes leave reportTimeLevel at its default.
                    switch (agReportDownloadTask.StatementType)
                    {
                        case "5":
                            reportTask.reportTimeLevel = 0;
                            break;
                        case "4":
                            reportTask.reportTimeLevel = 1;
                            break;
                        case "3":
                            reportTask.reportTimeLevel = 2;
                            break;
                        case "8":
                            reportTask.reportTimeLevel = 3;
                            break;
                    }
                    reportTask.type = 8;
                    reportTask.accidList = GetSelectedAccidList(agReportDownloadTask).ToArray();
                    reportTask.timeout = timeout;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行网盟报表下载TransWebNetWorkReportJobInfo()时出现错误，错误原因为：", ex);
            }
            return reportTask;
        }

        private List<int> GetSelectedAccidList(AGReportDownloadTask agReportDownloadTask)
        {
            // For each selected account name, in order, the Accid of the first current account
            // with exactly that name is added. Unmatched names are skipped. When there are no
            // current accounts or no names, the list is empty.
            List<int> accidList = new List<int>();
            List<ZallaBexInfo> currentAccounts = UserInfoHelper.GetInstance().Account.CurUserAccountInfo;
            if (currentAccounts != null)
            {
                if (agReportDownloadTask.AccName != null && agReportDownloadTask.AccName.Count > 0)
                {
                    for (int i = 0; i < agReportDownloadTask.AccName.Count; i++)
                    {
                        foreach (ZallaBexInfo agInfo in currentAccounts)
                        {
                            if (agInfo.Accname == agReportDownloadTask.AccName[i])
                            {
                                accidList.Add(agInfo.Accid);
                                break;
                            }
                        }
                    }
                }
            }
            return accidList;
        }
        /// <summary>
        /// This property can only be set. It must be set before AddAsyncReportJob for the value to
        /// reach the job.
        /// </summary>
        public int Timeout
        {
            set 
            {
                this.timeout = value;
            }
        }
        #endregion
    }
}
