/*
 * Serves as the base of the bidding strategies. Each subclass names its specific kind and may
 * supply a description and an XML form. The shared fields carry the bid bounds and step chosen by
 * the user, plus the limit and final price that BidTool writes during a run. NullStrategy stands
 * for no strategy, with an empty description and no XML.
 */
using System;

namespace CymeLix.Entity
{
    /// <summary>
    /// 竞价策略基类。策略以小段XML保存在本地，根节点名区分策略种类。
    /// </summary>
    public abstract class BaseStrategy
    {
        public static readonly string SpecStrategyRoot = "SpecStrategy";
        public static readonly string LocStrategyRoot = "LocStrategy";
        public static readonly string OptimizePriceRoot = "OptimizePrice";

        /// <summary>
        /// 指定出价策略
        /// </summary>
        public abstract SpecificStrategyType SpecificType { get; }

        /// <summary>
        /// 策略说明
        /// </summary>
        public virtual String StrategyInfo
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// 策略的XML
        /// </summary>
        public virtual String GetXml
        {
            get { return null; }
        }

        /// <summary>
        /// Returns the same value as GetXml, so it is null unless a subclass overrides GetXml.
        /// </summary>
        public String GetStrategyXML()
        {
            return GetXml;
        }

        /// <summary>
        /// 账户出价策略
        /// </summary>
        public StrategyType Type { get; set; } = StrategyType.NoStrategy;

        /// <summary>
        /// 存库的策略类型值
        /// </summary>
        public int Code
        {
            // The number saved to the database is the underlying value of Type.
            get { return (int)Type; }
        }

        /// <summary>
        /// 0：PC端，1：移动端
        /// </summary>
        public int Device { get; set; }

        /// <summary>
        /// BidTool treats a MaxBid of zero or less as unset and then uses the configured default
        /// maximum. For mobile schemes, MaxBid, MinBid and BidStepSize are mobile prices that
        /// BidTool divides by the keyword's ratio before use. BidTool stores Limit in PC terms and
        /// MyPrice in the scheme's device terms.
        /// </summary>
        public float MaxBid { get; set; }
        public float MinBid { get; set; }
        public float BidStepSize { get; set; }
        /// <summary>
        /// 关键词当前出价
        /// </summary>
        public float KeywordPrice { get; set; }
        /// <summary>
        /// 本地保存的出价
        /// </summary>
        public double LocalPrice { get; set; }
        /// <summary>
        /// 本地保存的移动出价比例
        /// </summary>
        public double LocalPriceRatio { get; set; } = 1.0;
        /// <summary>
        /// 竞价时实际使用的最高限价
        /// </summary>
        public float Limit { get; set; }
        /// <summary>
        /// 竞价后的出价
        /// </summary>
        public float MyPrice { get; set; }
    }

    /// <summary>
    /// 无策略
    /// </summary>
    public class NullStrategy : BaseStrategy
    {
        /// <summary>
        /// BidTool's isReached and nextPrice match none of their strategy kinds for this class, so
        /// a run with it ends unreached with the no-strategy message.
        /// </summary>
        public override SpecificStrategyType SpecificType
        {
            get { return SpecificStrategyType.Non; }
        }
    }
}
