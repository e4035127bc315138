using SEAPICommons.API.baiduV3;

namespace SEAPICommons.API.baidunms
{
    /// <summary>
    /// 网盟接口与搜索推广接口同属百度开放接口，错误代码、失败位置和状态的转换相同
    /// </summary>
    public class BaiduNmsAPIInfoService : BaiduV3APIInfoService
    {
    }
}
