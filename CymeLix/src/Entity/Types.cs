namespace CymeLix.Entity
{
    /// <summary>
    /// 指定出价策略
    /// </summary>
    public enum SpecificStrategyType
    {
        Non = 0,    //无策略
        RankPos = 1,   //指定排位
        FwdLeft = 2,   //指定首页偏左
        Fwd1stPage = 3,  //仅保持首页
        SearchValid = 4,   //仅保证查询有效
        SurpassRivals = 5,   //超越竞争对手
        FollowRivals = 6,    //紧跟竞争对手
        SpecifyPrice = 7,    //指定固定价格
        MultiplyPercent = 8,    //最高出价百分比
        KeepPosition=9,//保持排位
    }
    /// <summary>
    /// 账户出价策略
    /// </summary>
    public enum StrategyType
    {
        /// <summary>
        /// Values are not contiguous, being 0, 5, 6 and 10, so do not treat them as a 0 to 3 range.
        /// </summary>
        NoStrategy = 0,
        PositionSpec = 5,
        LocateRivals = 6,
        OptimizePrice = 10,
    }
}
