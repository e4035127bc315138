using SEAPICommons.common.Entity.baiduV3;
using System;
namespace SEAPICommons.common.Interface.baiduV3
{
    /// <summary>
    /// 百度新推广接口中实时数据接口
    /// </summary>
    public interface IReportServiceV3 : IReportService
    {
        /// <summary>
        /// 获取会话ID对应的实时数据
        /// </summary>
        /// <param name="RealTimeRequestTypes">获取实时请求数据报告封装类</param>
        /// <returns></returns>
        OperResult getRealTimeData(RealTimeRequestTypeV3 RealTimeRequestTypes);
        /// <summary>
        /// 获取查询词对应的实时数据
        /// </summary>
        /// <param name="RealTimeRequestTypes">获取实时查询请求类</param>
        /// <returns></returns>
        OperResult getRealTimeQueryData(RealTimeQueryRequestTypeV3 RealTimeRequestTypes);
        /// <summary>
        /// 获取对应的队列
        /// </summary>
        /// <param name="RealTimeRequestTypes">获取实时请求数据报告封装类</param>
        /// <returns></returns>
        OperResult getRealTimePair(RealTimeRequestTypeV3 RealTimeRequestTypes);
        /// <summary>
        /// 提交专业报告
        /// </summary>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="levelOfDetails">详细级别</param>
        /// <param name="unitOfTime">时间维度</param>
        /// <param name="device">展现位置(-1 : 无线展现(整体)
        ///  2 : PC + 百青藤
        ///  4 : 仅PC(不含)
        ///  8 : 仅百青藤(不含)
        ///  32 : 移动端推广
        ///  64 : 移动端推广 -手机
        ///  128 : 移动端推广 -平板
        ///  256 : 移动端推广 -其他
        /// )</param>
        /// <returns></returns>
        OperResult GetProfessionalReportId(DateTime startDate, DateTime endDate, int levelOfDetails, int unitOfTime, int device);
    }

}
