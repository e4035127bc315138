using SEAPICommons.common.Entity.baiduV3;

namespace SEAPICommons.common
{
    /// <summary>
    /// 账户信息
    /// </summary>
    public class SEAccountInfo : SEAccountInfoBaiduV3
    {
        /// <summary>
        /// 日配额
        /// </summary>
        public long dayQuota = -1;
        /// <summary>
        /// 日剩余配额
        /// </summary>
        public long rDayQuota = -1;
    }
}
