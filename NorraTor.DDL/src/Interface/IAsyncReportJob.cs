using NorraTor.Entity;

namespace NorraTor.Interface
{
    /// <summary>
    /// 异步报表下载任务
    /// </summary>
    public interface IAsyncReportJob
    {
        /// <summary>
        /// 提交任务，返回任务ID
        /// </summary>
        int AddAsyncReportJob(AGReportDownloadTask agTask);

        /// <summary>
        /// 任务超时
        /// </summary>
        int Timeout { set; }
    }
}
