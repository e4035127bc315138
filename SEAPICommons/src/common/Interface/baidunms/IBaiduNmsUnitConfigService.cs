using SEAPICommons.common.Entity;

namespace SEAPICommons.common.Interface.baidunms
{
    /// <summary>
    /// 技术自动化&流量调整App
    /// </summary>
    public interface IBaiduNmsUnitConfigService
    {
        /// <summary>
        /// 修改推广单元的目标浏览器
        /// </summary>
        /// <param name="seTargetInfo"></param>
        /// <returns></returns>
        OperResult SEtTargetInfo(SETargetInfo seTargetInfo);

        /// <summary>
        /// 获取推广单元的目标浏览器
        /// </summary>
        /// <param name="unitIds">推广单元Ids</param>
        /// <returns></returns>
        SETargetInfo[] GetTargetInfo(long[] unitIds);

        /// <summary>
        /// 修改推广网站URL定向的部分
        /// </summary>
        /// <param name="seSiteUrl"></param>
        /// <returns></returns>
        OperResult SEtSiteUrl(SESiteUrl seSiteUrl);

        /// <summary>
        /// 获取推广网站URL定向
        /// </summary>
        /// <param name="unitIds">推广单元Ids</param>
        /// <returns></returns>
        SESiteUrl[] GetSiteUrl(long[] unitIds);

        /// <summary>
        /// 修改地域定向
        /// </summary>
        /// <param name="seRegionConfig"></param>
        /// <returns></returns>
        OperResult SetRegionConfig(SERegionConfig seRegionConfig);

        /// <summary>
        /// 获取地域定向
        /// </summary>
        /// <param name="unitIds">推广单元ID</param>
        /// <returns></returns>
        SERegionConfig[] GetRegionConfig(long[] unitIds);

        /// <summary>
        /// 修改网站定向设置
        /// </summary>
        /// <param name="seSiteConfig"></param>
        /// <returns></returns>
        OperResult SEtSiteConfig(SESiteConfig seSiteConfig);

        /// <summary>
        /// 获取网站定向设置
        /// </summary>
        /// <param name="unitIds">推广单元ID</param>
        /// <returns></returns>
        SESiteConfig[] GetSiteConfig(long[] unitIds);

        /// <summary>
        /// 设置行业网站单独出价
        /// </summary>
        /// <param name="seTradeSitePrice"></param>
        /// <returns></returns>
        OperResult SEtTradeSitePrice(SETradeSitePrice seTradeSitePrice);

        /// <summary>
        /// 获取行业网站单独出价
        /// </summary>
        /// <param name="unitIds">推广单元ID</param>
        /// <returns></returns>
        SETradeSitePrice[] GetTradeSitePrice(long[] unitIds);

        /// <summary>
        /// 设置IP排除
        /// </summary>
        /// <param name="seExcludeIp"></param>
        /// <returns></returns>
        OperResult SetExcludeIp(SEExcludeIp seExcludeIp);

        /// <summary>
        /// 获取IP排除
        /// </summary>
        /// <param name="unitIds">推广单元Id</param>
        /// <returns></returns>
        SEExcludeIp[] GetExcludeIp(long[] unitIds);

        /// <summary>
        /// 设置网站排除
        /// </summary>
        /// <param name="seExcludeSite"></param>
        /// <returns></returns>
        OperResult SetExcludeSite(SEExcludeSite seExcludeSite);

        /// <summary>
        ///  获取网站排除
        /// </summary>
        /// <param name="unitIds">推广单元ID</param>
        /// <returns></returns>
        SEExcludeSite[] GetExcludeSite(long[] unitIds);

    }

}
