/*
 * Extends the base keyword record with its scheme, strategy and last bid outcome. Read-only
 * properties turn these into the texts and rounded numbers that the grids and the info panel show.
 * The current bid is not stored on its own; it is parsed from and written to the inherited Price
 * string. BidTool fills the outcome fields after each run.
 */
using System;
using NorraTor.Entity;
using CymeLix.config;

namespace CymeLix.Entity
{
    /// <summary>
    /// 企业版关键词信息：关键词、所属方案的竞价策略和最近一次竞价的结果
    /// </summary>
    public class ValsaTiaKeywordInfo : KeyWordInfo
    {
        /// <summary>
        /// 关键词ID（竞价记录里的src3）
        /// </summary>
        public string KID { get; set; }
        /// <summary>
        /// 方案ID
        /// </summary>
        public int ScheamId { get; set; }
        /// <summary>
        /// 竞价策略，未设置时为null
        /// </summary>
        public BaseStrategy BidStrategy { get; set; }
        /// <summary>
        /// 调价步长
        /// </summary>
        public double BidStepSize { get; set; }
        /// <summary>
        /// 竞价前出价
        /// </summary>
        public double LastBid { get; set; }
        /// <summary>
        /// 当前出价，与Price同值
        /// </summary>
        public double CurrentBid
        {
            get
            {
                // A Price that is null or not a number reads as 0.
                double bid = 0;
                double.TryParse(Price, out bid);
                return bid;
            }
            set { Price = value.ToString(); }
        }
        /// <summary>
        /// 移动出价比例
        /// </summary>
        public double PriceRatio { get; set; } = 1.0;
        /// <summary>
        /// An empty id makes BidStatus show the keyword as waiting to bid. BidTool copies this id
        /// into the result's HistoryId and uses "0" when it is empty.
        /// </summary>
        public string LastBidHistoryId { get; set; }
        public string LastRankInfo { get; set; }
        public string CurrentRankInfo { get; set; }
        /// <summary>
        /// 竞价结果快照路径
        /// </summary>
        public string LocalHtmlPath { get; set; }
        public string Msg { get; set; }
        /// <summary>
        /// 执行地域
        /// </summary>
        public string AgentName { get; set; }
        /// <summary>
        /// 最近一次竞价的说明
        /// </summary>
        public string lastBidInfo { get; set; }
        /// <summary>
        /// 本账户竞价统计说明，竞价完成后写入执行日志
        /// </summary>
        public string accstrategyinfo { get; set; }
        public bool BidSuccessYn { get; set; }
        /// <summary>
        /// 本轮已调价次数
        /// </summary>
        public int AllBidCnt { get; set; }
        public DateTime ExcuteTime { get; set; }
        /// <summary>
        /// 竞价使用的代理
        /// </summary>
        public AGProxy Proxy { get; set; }
        /// <summary>
        /// 出价系数
        /// </summary>
        public double Multiple { get; set; } = 1.0;

        /// <summary>
        /// 移动端出价 = 出价 × 移动出价比例
        /// </summary>
        public double MobilePrice
        {
            // Example: a bid of 1.50 with ratio 1.30 gives 1.95.
            get { return Math.Round(CurrentBid * PriceRatio, 2); }
        }

        #region 表格显示
        public string BidStrategyInfo
        {
            get { return BidStrategy == null ? string.Empty : BidStrategy.StrategyInfo; }
        }

        public double CurrentBidDouble
        {
            get { return Math.Round(CurrentBid, 2); }
        }

        public string IsPause
        {
            // Only a trimmed "0" counts as enabled; null, empty or any other value shows as
            // paused.
            get { return (Pause ?? string.Empty).Trim() == "0" ? "启用" : "暂停"; }
        }

        public string LastBidStr
        {
            // Zero or less means no earlier bid and shows blank; 2.456 shows as 2.46.
            get { return LastBid > 0 ? Math.Round(LastBid, 2).ToString("0.00") : string.Empty; }
        }

        public string MaxBidStr
        {
            // Blank when there is no strategy or when its maximum is not positive.
            get { return (BidStrategy == null || BidStrategy.MaxBid <= 0) ? string.Empty : Math.Round(BidStrategy.MaxBid, 2).ToString("0.00"); }
        }

        public string MatchMode
        {
            // A null match type is passed on as an empty string.
            get { return GlobalSetting.TransMatchType(MatchType ?? string.Empty); }
        }

        public double CurrentBid_Mobile
        {
            get { return MobilePrice; }
        }

        public double LastBid_Mobile
        {
            // Scales the earlier PC bid by the ratio held now.
            get { return Math.Round(LastBid * PriceRatio, 2); }
        }

        public string LastBid_MobileStr
        {
            get { return LastBid > 0 ? LastBid_Mobile.ToString("0.00") : string.Empty; }
        }

        public string Date
        {
            get { return ExcuteTime.ToString("yyyy-MM-dd HH:mm:ss"); }
        }

        /// <summary>
        /// 竞价状态：无策略为空，未竞价为“待竞价”，成功为“已达目标”，失败为失败原因
        /// </summary>
        public string BidStatus
        {
            get
            {
                // The checks run in order: a missing strategy comes before a missing history id,
                // so a keyword without a strategy never shows as waiting.
                if (BidStrategy == null) return string.Empty;
                if (string.IsNullOrEmpty(LastBidHistoryId)) return "待竞价";
                return BidResultMsg;
            }
        }

        public string BidResultMsg
        {
            get
            {
                if (BidSuccessYn) return "已达目标";
                // A failure with no message gets a fixed hint that no ad slot was found.
                return string.IsNullOrEmpty(Msg) ? "无广告位，建议调整竞价目标后再执行。" : Msg;
            }
        }
        #endregion
    }
}
