/*
 * Contract for fetching the report file of every client operation's result within a start and end
 * time, in two overloads.
 */
using System;
using SEAPICommons.common;
namespace SEAPICommons.common.Interface
{
    public interface IBulkJobService
    {
        /// <summary>
        /// 获取所有客户操作的执行结果
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns>返回所有客户操作结果的报告文件下载地址</returns>
        OperResult GetAllStatusReportFile(String[] fileNames, DateTime startTime, DateTime endTime);

        /// <summary>
        /// This overload takes the url array by ref, so an implementation can replace it for the
        /// caller.
        /// </summary>
        OperResult GetAllStatusReportFile(ref string[] urls, DateTime startTime, DateTime endTime);

    }
}
