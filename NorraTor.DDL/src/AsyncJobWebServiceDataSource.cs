/*
 * Wraps the three steps of an async report job: submit a task, poll its status by job ID, then get
 * the result URL. The job returned by the factory does the submitting. The other two calls each
 * create a fresh proxy with the header from the base class and pass the current UserCID. Each
 * method logs exceptions and turns them into a value: -1, a failed status, or null. Callers
 * therefore check return values instead of catching exceptions.
 */
using System;
using NorraTor.Common;
using NorraTor.Entity;
using NorraTor.Function;
using NorraTor.Interface;

namespace NorraTor.DDL
{
    /// <summary>
    /// 异步报表下载任务：提交、查询状态、取报表地址
    /// </summary>
    class AsyncJobWebServiceDataSource : BaseAsyncJobWebService
    {
        /// <summary>
        /// 按任务类型提交任务，返回任务ID；失败返回-1
        /// </summary>
        public int AddAGReportDownloadTask(AGReportDownloadTask agReportDownloadTask)
        {
            try
            {
                // The factory picks the implementation from TaskType. A null job leads to -1, as
                // does a null task, whose exception is caught below.
                IAsyncReportJob job = AsyncReportJobFactory.GetInstance().CreateAsyncReportJob(agReportDownloadTask.TaskType);
                if (job != null)
                {
                    return job.AddAsyncReportJob(agReportDownloadTask);
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行AddAGReportDownloadTask()时发生错误！", ex);
            }
            return -1;
        }

        /// <summary>
        /// 任务状态；出错时为失败
        /// </summary>
        public AGReportDownloadStatus GetAGReportDownloadTaskStatus(int jobID)
        {
            // A new status object on every call; nothing is cached between polls.
            AGReportDownloadStatus status = new AGReportDownloadStatus();
            try
            {
                asyncJobWebService.AsyncJobWebServiceV2 ws = new asyncJobWebService.AsyncJobWebServiceV2();
                ws.AsyncSoapHeaderValue = GetAsyncSoapHeader();
                asyncJobWebService.AsyncJobStatus jobStatus = ws.GetAsyncJobStatus(jobID, UserInfoHelper.GetInstance().Account.UserCID);
                // The service's integer is cast to the enum by value; a number with no named
                // member is kept without an error.
                status.StatusCode = (DownLoadStatus)jobStatus.status;
                status.Error = jobStatus.error;
            }
            catch (Exception ex)
            {
                CLLog.Error("执行GetAGReportDownloadTaskStatus()时发生错误！", ex);
                // Local failures, such as network or SOAP errors, are reported through the same
                // status shape as a failed job, with the exception message in Error.
                status.StatusCode = DownLoadStatus.fail;
                status.Error = ex.Message;
            }
            return status;
        }

        /// <summary>
        /// 报表下载地址；出错时为null
        /// </summary>
        public string GetAGReportUrl(int jobID)
        {
            try
            {
                asyncJobWebService.AsyncJobWebServiceV2 ws = new asyncJobWebService.AsyncJobWebServiceV2();
                ws.AsyncSoapHeaderValue = GetAsyncSoapHeader();
                // The URL is returned as the service gives it; a null or empty reply is not
                // checked here.
                return ws.GetAsyncJobResultUrl(jobID, UserInfoHelper.GetInstance().Account.UserCID);
            }
            catch (Exception ex)
            {
                CLLog.Error("执行GetAGReportUrl()时发生错误！", ex);
            }
            return null;
        }
    }
}
