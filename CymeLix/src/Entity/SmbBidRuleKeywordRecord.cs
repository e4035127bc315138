/*
 * Extends a bid keyword record with the scheme it belongs to, a ratio converting bids to mobile
 * bids, and the step sizes used when raising a bid toward a rank. The step sizes are computed on
 * each read from the record's strategy, bids and shared CustomSetting limits. Public fields hold
 * the page snapshots and counters updated while bidding proceeds.
 */
using System;
using NorraTor.Entity;
using CymeLix.Utils.Common;
using NorraTor.RENTETIX;
using NorraTor.Function;
using NorraTor.Common;
using BaiduServerCrawler;

namespace CymeLix.Entity
{
    class SmbBidRuleKeywordRecord : BidKeywordRecord
    {
        private int schemeId;
        private double ratio;
        /// <summary>
        /// 1:pc 2:移动
        /// </summary>
        public int DeviceType
        {
            get
            {
                // Returns 1 when SchemeUtil reports the scheme as a PC scheme and 2 otherwise, so
                // any scheme not recognised as PC counts as mobile.
                return SchemeUtil.GetInstance().IsPcDevice(SchemeId) ? 1 : 2;
            }
        }

        public int SchemeId
        {
            get { return schemeId; }
            set { schemeId = value; }
        }
        public double Ratio
        {
            get { return ratio; }
            set { ratio = value; }
        }
        /// <summary>
        /// 当前排名的出价
        /// </summary>
        public double CurrentBid_Mobile
        {
            // Mobile bids are derived from the stored bid: CurrentBid 1.50 with Ratio 1.2 reads as
            // 1.8.
            get { return Math.Round(CurrentBid * Ratio, 2); }
            set
            {
                // The setter reverses the getter, 1.8 / 1.2 storing 1.5. With Ratio 0 the division
                // yields infinity, or NaN for a value of 0.
                CurrentBid = Math.Round(value / Ratio, 2);
            }
        }

        /// <summary>
        /// 刷排名前的出价
        /// </summary>
        public double PreBid_Mobile
        {
            get { return Math.Round(PreBid * Ratio, 2); }
            set
            {
                PreBid = Math.Round(value / Ratio, 2);
            }
        }

        /// <summary>
        /// 刷排名之前的出价
        /// </summary>
        public double OriginalBid_Mobile
        {
            get { return Math.Round(OriginalBid * Ratio, 2); }
            set
            {
                OriginalBid = Math.Round(value / Ratio, 2);
            }
        }

        /// <summary>
        /// 最快排名步长
        /// </summary>
        public double FastStepLength
        {
            get
            {
                // Half the gap to the strategy's maximum: MaxBid 3.00 and OriginalBid 1.00 give a
                // step of 1.00. A negative gap falls back to MinStepSize.
                double div = (this.BidStragegy.MaxBid - this.OriginalBid) / 2d;
                if (div < CustomSetting.GetInstance().MinStepSize) div = CustomSetting.GetInstance().MinStepSize;
                return Math.Round(div, 2);
            }
        }

        /// <summary>
        /// 慢速排名步长
        /// </summary>
        public double SlowStepLength
        {
            get
            {
                double slowDiv = 0;
                // OptimizePriceStrategy is tested first, so its ratio-based step applies before
                // any PosSpecStrategy rule is considered.
                if (this.BidStragegy is OptimizePriceStrategy)
                    slowDiv = this.OriginalBid * CustomSetting.GetInstance().OptPosRatio;
                else if (this.BidStragegy is PosSpecStrategy)
                {
                    if (this.BidStragegy.SpecificType == SpecificStrategyType.RankPos ||
                        this.BidStragegy.SpecificType == SpecificStrategyType.FwdLeft)
                    {
                        float maxb = this.BidStragegy.MaxBid;
                        // A known first-page bid is used as the base; with MaxBid 5 and
                        // FirstPageBid 2 the step is 0.6, and a result below 0.2 is raised to 0.2.
                        if (this.FirstPageBid != 0)
                        {
                            double tempSlowDiv = (maxb - this.FirstPageBid) * 0.2;
                            slowDiv = tempSlowDiv > 0.2 ? tempSlowDiv : 0.2;
                        }
                        else
                        {
                            double tempSlowDiv = (maxb - this.OriginalBid) * 0.2;
                            slowDiv = tempSlowDiv > 0.2 ? tempSlowDiv : 0.2;
                        }
                    }
                    else if (this.BidStragegy.SpecificType == SpecificStrategyType.SearchValid)
                    {
                        // Five percent of the gap: MaxBid 5 and OriginalBid 1 give 0.2, which
                        // equals the floor and is kept.
                        slowDiv = (this.BidStragegy.MaxBid - this.OriginalBid) * 0.05;
                        if (slowDiv < 0.2) slowDiv = 0.2;
                    }
                    else
                        slowDiv = this.OriginalBid * 0.2;
                }
                else
                    slowDiv = this.OriginalBid * 0.2;
                // MinStepSize is applied last, so it overrides the 0.2 floors above whenever it is
                // larger.
                if (slowDiv < CustomSetting.GetInstance().MinStepSize) slowDiv = CustomSetting.GetInstance().MinStepSize;
                return Math.Round(slowDiv, 2);
            }
        }

        public SmbPageRecord originalPageRecord = null;
        public SmbPageRecord lastPageRecord = null;
        public SmbPageRecord CurrentPageRecord = null;
        public SmbPageRecord PrePageRecord = null;
        /// <summary>
        /// A value of 0 means no first-page bid is known, and SlowStepLength then measures from
        /// OriginalBid instead.
        /// </summary>
        public double FirstPageBid = 0;
        /// <summary>
        /// 获取排名前当前出价
        /// </summary>
        public double PreBid = 0;

        /// <summary>
        /// 抓取页面时间
        /// </summary>
        public long FetchPagesTime = 0;

        public System.Data.DataTable ProcessTable = null;
       /// <summary>
       /// 当前关键词刷排名的次数
       /// </summary>
        public int BidCnt = 0;

       /// <summary>
       /// 所有的刷排名次数
       /// </summary>
        public int AllBidCnt = 0;

        /// <summary>
        /// 是否是最后一次抓取。
        /// </summary>
        public bool IsLastFetch = false;
    }
}
