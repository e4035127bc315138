/*
 * Submits asynchronous report download jobs to a SOAP web service and returns the job id the
 * service assigns. AddAsyncReportJob picks one of two request builders by the task's ReportGrain
 * code, then sends the built request with the current user's CID. Each builder copies credentials
 * from the UserInfoHelper singleton, plus the task's name, dates and granularity codes, into a job
 * info object. Both builders turn the task's selected account names into ids through
 * GetSelectedAccidList, and both stamp the shared timeout field, which stays -1 until Timeout is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorraTor.Entity;
using NorraTor.Common;
using NorraTor.Function;

namespace NorraTor.DDL
{
    class AsyncUnionReportJob : BaseAsyncJobWebService, NorraTor.Interface.IAsyncReportJob
    {
        /// <summary>
        /// Creates a new service proxy on every call and returns the id the service gives back;
        /// when ReportGrain is in neither group no request is sent and -1 is returned.
        /// </summary>
        public int AddAsyncReportJob(AGReportDownloadTask agTask)
        {
            asyncJobWebService.AsyncJobWebServiceV2  webservice=new asyncJobWebService.AsyncJobWebServiceV2 ();
            // The header is attached before either Add call so that the request carries it.
            webservice.AsyncSoapHeaderValue = GetAsyncSoapHeader();
           int jobid=-1;
           // Comparisons are exact string matches, so a null or padded code such as " 15" falls
           // through both groups and yields -1.
           if (agTask.ReportGrain == "15"
               || agTask.ReportGrain == "16"
                || agTask.ReportGrain == "17"
                || agTask.ReportGrain == "19")
           {
               // If the builder logged an exception it returns null, and that null is passed to
               // the service as is.
               jobid = webservice.AddAsyncWebNetWorkReportJob(TransWebNetWorkReportJobInfo(agTask), UserInfoHelper.GetInstance().Account.UserCID);
           }
           else if(agTask.ReportGrain == "2"
               || agTask.ReportGrain == "10"
                || agTask.ReportGrain == "11"
                || agTask.ReportGrain == "18")
           {
               // Grains 2, 10, 11 and 18 take this branch, and they are the only codes the
               // TransNetWorkReportJobInfo stat-level switch maps.
               jobid = webservice.AddAsyncNetWorkReportJob(TransNetWorkReportJobInfo(agTask), UserInfoHelper.GetInstance().Account.UserCID);
           }
            return jobid;
        }
        /// <summary>
        /// 转换网盟任务
        /// </summary>
        /// <param name="agReportDownloadTask"></param>
        /// <returns></returns>
        private asyncJobWebService.NetWorkReportJobInfo TransNetWorkReportJobInfo(AGReportDownloadTask agReportDownloadTask)
        {
            // Stays null when the task is null or when any step below throws; the exception is
            // logged and swallowed, so the caller only sees a null model.
            asyncJobWebService.NetWorkReportJobInfo model = null;
            try
            {
                if (agReportDownloadTask != null)
                {
                    model = new asyncJobWebService.NetWorkReportJobInfo();
                    model.username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                    model.password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                    model.cid = UserInfoHelper.GetInstance().Account.UserCID;
                    model.productId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                    model.name = agReportDownloadTask.ReportName;
                    // The submission moment in local time, separate from the report's StartDate to
                    // EndDate range.
                    model.startTime = DateTime.Now;
                    model.startDate = agReportDownloadTask.StartDate;
                    // For StatementType "3" the end date moves to one day before the same day of
                    // the next month, so an EndDate on the first of a month becomes that month's
                    // last day, while an EndDate on the 15th becomes the 14th of the next month.
                    if (agReportDownloadTask.StatementType == "3")
                    {
                        model.endDate = agReportDownloadTask.EndDate.AddMonths(1).AddDays(-1);
                    }
                    else
                    {
                        model.endDate = agReportDownloadTask.EndDate;
                    }
                    /// 统计粒度
                    switch (agReportDownloadTask.ReportGrain)
                    {
                        // Maps grains 2, 10, 11 and 18 to levels 0 to 3; any other code leaves
                        // reportStatLevel at its default value.
                        case "2":
                            {
                                model.reportStatLevel = 0;
                                break;
                            }
                        case "10":
                            {
                                model.reportStatLevel = 1;
                                break;
                            }
                        case "11":
                            {
                                model.reportStatLevel = 2;
                                break;
                            }
                        case "18":
                            {
                                model.reportStatLevel = 3;
                                break;
                            }
                    }
                    /// 时间粒度
                    switch (agReportDownloadTask.StatementType)
                    {
                        // Maps statement types 5, 4, 3 and 8 to time levels 0 to 3; other values
                        // leave reportTimeLevel unset at its default.
                        case "5":
                            {
                                model.reportTimeLevel = 0;
                                break;
                            }
                        case "4":
                            {
                                model.reportTimeLevel = 1;
                                break;
                            }
                        case "3":
                            {
                                model.reportTimeLevel = 2;
                                break;
                            }
                        case "8":
                            {
                                model.reportTimeLevel = 3;
                                break;
                            }
                    }
                    // Type 7 marks this job kind; the web variant built below sends 9 instead.
                    model.type = 7;
                    // Names with no matching account are dropped, so this array can be empty.
                    model.accidList = GetSelectedAccidList(agReportDownloadTask).ToArray();
                    // Holds -1 unless Timeout was assigned before this builder ran.
                    model.timeout = timeout;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行网盟报表下载TransNetWorkReportJobInfo()时出现错误，错误原因为：", ex);
            }
            return model;
        }
        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="agReportDownloadTask"></param>
        /// <returns></returns>
        private asyncJobWebService.WebNetWorkReportJobInfo TransWebNetWorkReportJobInfo(AGReportDownloadTask agReportDownloadTask)
        {
            // Builds the same request as TransNetWorkReportJobInfo, but it uses grain codes 15,
            // 16, 17 and 19 and job type 9.
            asyncJobWebService.WebNetWorkReportJobInfo model = null;
            try
            {
                if (agReportDownloadTask != null)
                {
                    model = new asyncJobWebService.WebNetWorkReportJobInfo();
                    model.username = UserInfoHelper.GetInstance().Account.AuthHeader.UserID;
                    model.password = UserInfoHelper.GetInstance().Account.AuthHeader.PassWord;
                    model.cid = UserInfoHelper.GetInstance().Account.UserCID;
                    model.productId = UserInfoHelper.GetInstance().Account.AuthHeader.ProductID;
                    model.name = agReportDownloadTask.ReportName;
                    model.startTime = DateTime.Now;
                    model.startDate = agReportDownloadTask.StartDate;
                    if (agReportDownloadTask.StatementType == "3")
                    {
                        // Same month-end extension as above for StatementType "3".
                        model.endDate = agReportDownloadTask.EndDate.AddMonths(1).AddDays(-1);
                    }
                    else
                    {
                        model.endDate = agReportDownloadTask.EndDate;
                    }
                    /// 统计粒度
                    switch (agReportDownloadTask.ReportGrain)
                    {
                        // Grains 15, 16, 17 and 19 map to levels 0 to 3; any other code leaves the
                        // default in place.
                        case "15":
                            {
                                model.reportStatLevel = 0;
                                break;
                            }
                        case "16":
                            {
                                model.reportStatLevel = 1;
                                break;
                            }
                        case "17":
                            {
                                model.reportStatLevel = 2;
                                break;
                            }
                        case "19":
                            {
                                model.reportStatLevel = 3;
                                break;
                            }
                    }
                    /// 时间粒度
                    switch (agReportDownloadTask.StatementType)
                    {
                        case "5":
                            {
                                model.reportTimeLevel = 0;
                                break;
                            }
                        case "4":
                            {
                                model.reportTimeLevel = 1;
                                break;
                            }
                        case "3":
                            {
                                model.reportTimeLevel = 2;
                                break;
                            }
                        case "8":
                            {
                                model.reportTimeLevel = 3;
                                break;
                            }
                    }
                    // Type 9 marks this job kind, against 7 for the other builder.
                    model.type = 9;
                    model.accidList = GetSelectedAccidList(agReportDownloadTask).ToArray();              
                    model.timeout = timeout;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error("执行网盟报表下载TransWebNetWorkReportJobInfo()时出现错误，错误原因为：", ex);
            }
            return model;
        }

        /// <summary>
        /// 获得选中的账户列表
        /// </summary>
        /// <param name="agReportDownloadTask"></param>
        /// <returns></returns>
        private List<int> GetSelectedAccidList(AGReportDownloadTask agReportDownloadTask)
        {
            // Always returns a list, never null; it is empty when the current user has no loaded
            // account info.
            List<int> accidList = new List<int>();
            List<ZallaBexInfo> accountInfoList = UserInfoHelper.GetInstance().Account.CurUserAccountInfo;
            if (accountInfoList != null)
            {
                // A null or empty AccName yields an empty list; the task itself is not
                // null-checked here, because both builders check it before calling.
                if (agReportDownloadTask.AccName != null && agReportDownloadTask.AccName.Count > 0)
                {                    
                    // Output order follows AccName, and a name listed twice adds its id twice.
                    for (int i = 0; i < agReportDownloadTask.AccName.Count; i++)
                    {
                        foreach (ZallaBexInfo item in accountInfoList)
                        {
                            // Exact, case-sensitive match; the break keeps only the first account
                            // with that name, so accounts sharing a name contribute one id.
                            if (item.Accname == agReportDownloadTask.AccName[i])
                            {
                                accidList.Add(item.Accid);
                                break;
                            }
                        }
                    }
                }
            }
            return accidList;
        }
        /// <summary>
        /// 网络接口超时时间
        /// </summary>
        public int Timeout
        {
            // Write-only; the value is read only inside the builders, so it must be set before
            // AddAsyncReportJob to take effect.
            set
            {
                timeout = value;
            }
        }
        /// <summary>
        /// 网络接口超时时间 预设值
        /// </summary>
        private int timeout = -1;      
    }
}
