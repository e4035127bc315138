/*
 * Submits a cost-report job to the async job web service. AddAsyncReportJob creates a proxy,
 * attaches the header from the base class, converts the task with TransReportJobInfo and sends it
 * along with the current UserCID. The result is whatever job ID the service returns. Credentials,
 * the product ID and the account list all come from UserInfoHelper's Account, so login must have
 * filled it before this runs. Timeout is write-only and is copied into each request built after it
 * is set.
 */
using System;
using System.Collections.Generic;
using NorraTor.Common;
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.Interface;

namespace NorraTor.DDL
{
    /// <summary>
    /// 消费报表下载任务（任务类型1、2、3）
    /// </summary>
    class AsyncCostReportJob : BaseAsyncJobWebService, IAsyncReportJob
    {
        /// <summary>
        /// Sent as -1 unless the Timeout setter has been called.
        /// </summary>
        private int timeout = -1;

        #region IAsyncReportJob 成员

        public int AddAsyncReportJob(AGReportDownloadTask agTask)
        {
            asyncJobWebService.AsyncJobWebServiceV2 ws = new asyncJobWebService.AsyncJobWebServiceV2();
            ws.AsyncSoapHeaderValue = GetAsyncSoapHeader();
            return ws.AddAsyncReportJob(TransReportJobInfo(agTask), UserInfoHelper.GetInstance().Account.UserCID);
        }

        public int Timeout
        {
            set { timeout = value; }
        }

        #endregion

        /// <summary>
        /// Returns null when the task is null. If an exception occurs, it is logged rather than
        /// thrown.
        /// </summary>
        private asyncJobWebService.ReportJobInfo TransReportJobInfo(AGReportDownloadTask agReportDownloadTask)
        {
            asyncJobWebService.ReportJobInfo info = null;
            try
            {
                if (agReportDownloadTask != null)
                {
                    info = new asyncJobWebService.ReportJobInfo();
                    info.username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                    info.password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                    info.cid = UserInfoHelper.GetInstance().Account.UserCID;
                    info.productId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                    info.name = agReportDownloadTask.ReportName;
                    // Records the local time at which the job was submitted.
                    info.startTime = DateTime.Now;
                    info.startDate = agReportDownloadTask.StartDate;
                    info.endDate = agReportDownloadTask.EndDate;
                    // 统计粒度和时间粒度按报表设置的编号传给服务
                    info.reportStatLevel = Convert.ToInt32(agReportDownloadTask.ReportGrain);
                    info.reportTimeLevel = Convert.ToInt32(agReportDownloadTask.StatementType);
                    info.type = agReportDownloadTask.TaskType;
                    // Only account names that match the current user's accounts become IDs; the
                    // service receives an array, which may be empty.
                    info.accidList = GetSelectedAccidList(agReportDownloadTask).ToArray();
                    info.timeout = timeout;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行TransReportJobInfo()时发生错误！", ex);
            }
            return info;
        }

        /// <summary>
        /// Looks up each selected name in CurUserAccountInfo; Find returns the first match. For
        /// example, names ["a","c"] with accounts a→101 and b→102 give [101]. Unknown names are
        /// dropped, and a repeated name yields a repeated ID.
        /// </summary>
        private List<int> GetSelectedAccidList(AGReportDownloadTask agReportDownloadTask)
        {
            List<int> accidList = new List<int>();
            List<ZallaBexInfo> accountInfoList = UserInfoHelper.GetInstance().Account.CurUserAccountInfo;
            // A null account list or a null name list both give an empty list.
            if (accountInfoList != null && agReportDownloadTask.AccName != null)
            {
                foreach (string accName in agReportDownloadTask.AccName)
                {
                    ZallaBexInfo item = accountInfoList.Find(a => a.Accname == accName);
                    if (item != null)
                    {
                        accidList.Add(item.Accid);
                    }
                }
            }
            return accidList;
        }
    }
}
