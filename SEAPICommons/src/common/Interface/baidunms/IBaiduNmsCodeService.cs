namespace SEAPICommons.common.Interface.baidunms
{
    /// <summary>
    /// 百度公共API接口
    /// </summary>
    public interface IBaiduNmsCodeService
    {

        /// <summary>
        /// 获取所有行业类别
        /// </summary>
        /// <returns>行业类别列表</returns>
        OperResult GetAllCategory();

        /// <summary>
        /// 获取所有地域代理类别
        /// </summary>
        /// <returns>代理地域列表</returns>
        OperResult GetAllRegion();
    }

}
