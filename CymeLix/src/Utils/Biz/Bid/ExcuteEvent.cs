using CymeLix.Entity;

namespace CymeLix.Utils.Biz.Bid
{
    /// <summary>
    /// 出价事件
    /// </summary>
    /// <param name="bidRecord">出价记录</param>
    internal delegate void BidEvent(SmbBidRuleKeywordRecord bidRecord);
    /// <summary>
    /// 执行完成事件
    /// </summary>
    /// <param name="keywordInfo">采集的关键词</param>
    /// <param name="result">采集结果</param>
    public delegate void ExecutionCompleted(ValsaTiaKeywordInfo keywordInfo, BidResult result);
    /// <summary>
    /// 执行开始事件
    /// </summary>
    /// <param name="keywordInfo">采集的关键词</param>
    public delegate void ExecutionStarted(ValsaTiaKeywordInfo keywordInfo);
}
