/*
 * Keeps one shared set of counters for keyword bidding outcomes, grouped by strategy type: price
 * optimization, specified position and rival locking. Callers get the single instance through
 * GetInstance and zero it with Reset. Each finished keyword record then goes to ComputeStatistics,
 * which asks ComparePageRecord whether the keyword moved, and updates the matching counters while
 * holding BidStatLocker. The format strings carry numbered placeholders for counts.
 */
using System;
using GarraVia;
using GarraVia.Entity;
using NorraTor.Function;
using CymeLix.Utils.Common;
namespace CymeLix.Utils.Biz.Bid
{
    class BidStatistics
    {
        /// <summary>
        /// Private, so the only instance is the one GetInstance creates.
        /// </summary>
        private BidStatistics()
        {
        }

        /// <summary>
        /// Public lock shared by instance creation and the counter updates in ComputeStatistics.
        /// </summary>
        public static Object BidStatLocker = new Object();
        private static BidStatistics uniqueBidSta = null;

        #region Success Message Format
        public string RankspecifiedSuccessMsgFormat = "{0}个关键词已达指定排名";
        public string SurpassSuccessMsgFormat = "{0}个关键词已锁定竞争对手";
        public string CpcoptSuccessMsgFormat = "已优化{0}个关键词，帮您节省广告费用{1}元";
        #endregion

        #region statistics
        public int Cnt_Total_OptPos = 0;
        public int Cnt_Total_OptPrice = 0;
        public int Cnt_Total_LocRivals = 0;
        public int Cnt_Done_OptPos = 0;
        public int Cnt_Done_LocRivlas = 0;
        public int Cnt_Done_OptPrice = 0;
        public int Cnt_ascend_OptPos = 0;
        public int Cnt_Surpass = 0;
        public int Cnt_Follow = 0;
        public int Cnt_Surpass_PosUnchange = 0;
        public int Cnt_Follow_PosUnchange = 0;
        public int Cnt_OptPrice_changed = 0;
        #endregion

        /// <summary>
        /// The outer null test skips locking once the instance exists; the inner test stops two
        /// threads that both saw null from each creating an instance.
        /// </summary>
        public static BidStatistics GetInstance()
        {
            if (uniqueBidSta == null)
            {

                lock (BidStatLocker)
                {
                    if (uniqueBidSta == null)
                    {
                        uniqueBidSta = new BidStatistics();
                    }
                }
            }
            return uniqueBidSta;
        }

        /// <summary>
        /// Sets all twelve counters, totals included, back to zero so a new run is counted from
        /// scratch.
        /// </summary>
        public void Reset()
        {
            Cnt_Total_OptPos = 0;
            Cnt_Total_OptPrice = 0;
            Cnt_Total_LocRivals = 0;
            Cnt_Done_OptPos = 0;
            Cnt_Done_LocRivlas = 0;
            Cnt_Done_OptPrice = 0;
            Cnt_ascend_OptPos = 0;
            Cnt_Surpass = 0;
            Cnt_Follow = 0;
            Cnt_Surpass_PosUnchange = 0;
            Cnt_Follow_PosUnchange = 0;
            Cnt_OptPrice_changed = 0;
        }

        public void ComputeStatistics(Entity.SmbBidRuleKeywordRecord bidRecord)
        {
            try
            {
                PageRecord curPageRecord = bidRecord.CurrentPageRecord;
                PageRecord oriPageRecord = bidRecord.originalPageRecord;

                // Computed before taking the lock; a positive value means the keyword now ranks
                // higher than in the original snapshot.
                int posCompVal =  ComparePageRecord(curPageRecord, oriPageRecord);

                Entity.BaseStrategy strategy;
                lock (BidStatLocker)
                {
                    strategy = bidRecord.BidStragegy;
                    if (strategy is Entity.OptimizePriceStrategy)
                    {
                        Cnt_Done_OptPrice++;
                        // Bids are compared after rounding to two decimals, so 1.234 and 1.231
                        // both become 1.23 and do not count as a change.
                        if (Math.Round(bidRecord.OriginalBid, 2) != Math.Round(bidRecord.CurrentBid, 2))
                            Cnt_OptPrice_changed++;
                    }
                    else if (strategy is Entity.PosSpecStrategy)
                    {
                        // Counts as ascended if the position rose, or, for the SearchValid type,
                        // if the bid succeeded even without a rise.
                        Cnt_Done_OptPos++;
                        //1. 位置升高
                        if (posCompVal > 0) Cnt_ascend_OptPos++;
                        else
                        {
                            //2. 核对有效位
                            if (strategy.SpecificType == Entity.SpecificStrategyType.SearchValid && bidRecord.BidSuccessYn) 
                            {
                                Cnt_ascend_OptPos++; 
                            }
                        }
                    }
                    else if (strategy is Entity.LocRivalStrategy)
                    {
                        Cnt_Done_LocRivlas++;
                        Entity.LocRivalStrategy locRivalStrategy = (Entity.LocRivalStrategy)strategy;
                        // Follow and Surpass use the same rule: a successful bid counts as
                        // reached, while a failed one counts as reached only if the position moved
                        // either way, and otherwise goes to the PosUnchange counter.
                        if (locRivalStrategy.Option == Entity.LocRivalStrategy.LocOption.Follow)
                        {
                            if (bidRecord.BidSuccessYn) Cnt_Follow++;
                            else
                            {
                                //位置未改变
                                if (posCompVal == 0) Cnt_Follow_PosUnchange++;
                                else Cnt_Follow++;
                            }
                        }
                        else
                        {
                            if (bidRecord.BidSuccessYn) Cnt_Surpass++;
                            else
                            {
                                //位置未改变
                                if (posCompVal == 0) Cnt_Surpass_PosUnchange++;
                                else Cnt_Surpass++;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a missing page snapshot, is logged and dropped, leaving
                // the counters as they were updated up to that point.
                CLLog.Error(e.Message, e);
            }
        }

        /// <summary>
        /// Returns a positive value when the current snapshot ranks better than the original, a
        /// negative one when worse, and zero when equal or when an exception is caught.
        /// </summary>
        public int ComparePageRecord(PageRecord curPageRecord, PageRecord oriPageRecord)
        {
            int posComp = 0;
            try
            {
                // A null item list means the page yielded no results, so the side that has items
                // ranks higher.
                if (curPageRecord.RecordItems == null || oriPageRecord.RecordItems == null)
                {
                    if (curPageRecord.RecordItems == null && oriPageRecord.RecordItems == null)
                    {
                        posComp = 0;
                    }
                    else
                    {
                        if (curPageRecord.RecordItems == null) posComp = -1;
                        else posComp = 1;
                    }
                }
                else
                {
                    int curPageNo = curPageRecord.PageNo;
                    int oriPageNo = oriPageRecord.PageNo;
                    if (curPageNo == oriPageNo)
                    {
                        // On the same page, the first item matching the configured domain on each
                        // side is compared; a side that has such an item ranks above one that has
                        // none.
                        RecordItem curRecordItem = RankAnalysisTool.get1stSemDomainRecordItem(CustomSetting.GetInstance().Domain, curPageRecord);
                        RecordItem oriRecordItem = RankAnalysisTool.get1stSemDomainRecordItem(CustomSetting.GetInstance().Domain, oriPageRecord);

                        if (curRecordItem == null || oriRecordItem == null)
                        {
                            if (curRecordItem == null && oriRecordItem == null) posComp = 0;
                            else
                            {
                                if (curRecordItem != null) posComp = 1;
                                else posComp = -1;
                            }
                        }
                        else posComp = oriRecordItem.SemPos - curRecordItem.SemPos;
                    }
                    else posComp = oriPageNo - curPageNo;
                }
            }
            catch (Exception e)
            {
                CLLog.Error(e.Message, e);
            }
            return posComp;
        }
    }
}
