using SEAPICommons.common.Entity.baiduV3;

namespace SEAPICommons.common
{
    /// <summary>
    /// 关键词
    /// </summary>
    public class SEKeyword : SEKeywordBaiduV3
    {
    }
}
