using SEAPICommons.common;
using System;

namespace SEAPICommons.common
{
    /// <summary>
    /// Reports are asynchronous: submit with GetProfessionalReportId, poll GetReportState with the
    /// returned ID, then fetch the file with GetReportFileUrl.
    /// </summary>
    public interface IReportService
    {

        /// <summary>
        /// 下载搜索词报告
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="levelOfDetails"></param>
        /// <param name="fileURL">返回报告的Url.可以通过这个url下载报告</param>
        /// <returns></returns>
        bool GetSearchWordsReportFileURL(DateTime startDate, DateTime endDate, int levelOfDetails, ref string fileURL);

        /// <summary>
        /// 提交一个专业报告
        /// </summary>
        /// <param name="seReportRequestType"></param>
        /// <returns></returns>
        OperResult GetProfessionalReportId(SEReport seReportRequestType);

        /// <summary>
        /// Shortcut overload taking the report window, detail level and time unit directly instead
        /// of a filled SEReport.
        /// </summary>
        OperResult GetProfessionalReportId(DateTime startDate, DateTime endDate, int levelOfDetails, int unitOfTime);

        /// <summary>
        /// Expects the report ID from GetProfessionalReportId, once GetReportState shows the report
        /// is ready.
        /// </summary>
        OperResult GetReportFileUrl(string reportId);

        /// <summary>
        /// 提交一个专业报告成功后，查询专业报告的状态
        /// </summary>
        /// <param name="reportId">getprofessionalreportid提交报告获得的参数</param>
        /// <returns></returns>
        OperResult GetReportState(string reportId);
    }
}
