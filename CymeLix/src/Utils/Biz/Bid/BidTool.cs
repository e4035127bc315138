/*
 * Bids on one keyword at a time against its strategy. BidByStrategy reads the live price through
 * the account's API and crawls the results page. It then loops: nextPrice picks a new price from
 * the page and the strategy, the API sets it, and the page is crawled again. The loop ends when
 * the goal is met, the limit is hit, a crawl fails, the user stops, or MaxBidSteps changes are
 * made. The outcome is written back to the keyword, counted in the statistics and saved with its
 * strategy, and events report the start, each price change and the end.
 */
using System;
using System.Collections.Generic;
using GarraVia;
using GarraVia.Entity;
using NorraTor.Function;
using NorraTor.RENTETIX;
using CymeLix.config;
using CymeLix.Dao;
using CymeLix.Entity;
using CymeLix.Utils.Common;

namespace CymeLix.Utils.Biz.Bid
{
    /// <summary>
    /// 按策略竞价：读当前出价，抓取搜索结果页看本域名的排名，按策略调价（通过百度API）后重新抓取，
    /// 最多调价 MaxBidSteps 次；结果计入统计，写入竞价历史并保存策略。
    /// </summary>
    class BidTool
    {
        /// <summary>
        /// 每个关键词每轮最多调价次数
        /// </summary>
        public const int MaxBidSteps = 5;

        public event ExecutionCompleted AfterBid;
        public event ExecutionStarted BeforeBid;
        internal event BidEvent AfterSetPrice;

        /// <summary>
        /// Passed by reference to CrawlUtil.GetResult, so that call reads the field's live value
        /// rather than a copy.
        /// </summary>
        private bool isBreakAll = false;

        /// <summary>
        /// 竞价线程池（用户中断时不再调价）
        /// </summary>
        public ThreadPoolUtil ThreadPool { get; set; }

        /// <summary>
        /// 抓取的地域，null为本地
        /// </summary>
        public RemoteRegion Region { get; set; }

        /// <summary>
        /// 地域代理，null为直接抓取
        /// </summary>
        public AGProxy MyProxy { get; set; }

        /// <summary>
        /// 用户取消全部竞价
        /// </summary>
        public bool IsBreakAll
        {
            get { return isBreakAll; }
            set { isBreakAll = value; }
        }

        /// <summary>
        /// A stop comes from either this tool's flag or the thread pool's break-out flag. It is
        /// checked before any work and before each price step.
        /// </summary>
        private bool isBroken()
        {
            return isBreakAll || (ThreadPool != null && ThreadPool.IsBreakOutQueue);
        }

        /// <summary>
        /// 对一个关键词按其策略竞价。页面被封或下载失败时返回需重试的结果（IsNeedRetry），此时不保存。
        /// </summary>
        public BidResult BidByStrategy(ValsaTiaKeywordInfo kw)
        {
            BidResult result = new BidResult();
            result.Arg = kw;
            result.KeywordInfo = kw;
            result.Strategy = kw.BidStrategy;
            // A stop before starting returns at once: nothing is read, saved or raised, and the
            // keyword is left as it was.
            if (isBroken())
            {
                result.Msg = "用户终止";
                return result;
            }
            if (BeforeBid != null) BeforeBid(kw);

            SmbBidRuleKeywordRecord rec = newRecord(kw);
            BaseStrategy strategy = kw.BidStrategy;
            bool mobile = rec.DeviceType == 2;
            string msg = null;
            bool success = false;
            try
            {
                string cookie = null;
                RENTETIX api = RENTETIXCache.GetAPIPro(kw.AccName, ref cookie);
                double price = 0;
                string status = null;
                // Without an API or the live price, no bid is made; the message is still recorded
                // on the keyword and saved below.
                if (api == null || !api.GetKeywordBid(kw.PlanName, kw.UnitName, kw.Name, out price, out status))
                {
                    msg = "无法获取关键词的当前出价";
                }
                else
                {
                    // OriginalBid, CurrentBid and PreBid all start at the live price rounded to
                    // cents. OriginalBid then stays fixed as the base for percentage prices and
                    // for LastBid.
                    rec.OriginalBid = rec.CurrentBid = rec.PreBid = Math.Round(price, 2);
                    rec.KeywordStatus = status;

                    SmbPageRecord page = fetch(rec);
                    // A cancelled or failed first crawl returns before anything is saved or
                    // AfterBid is raised. A SealedError, HtmlNullError or downloadError page marks
                    // the result for retry, and IsForbidden is set only for SealedError.
                    if (page.CanceledByUser)
                    {
                        result.Msg = "用户终止";
                        return result;
                    }
                    if (isRetryError(page))
                    {
                        result.IsNeedRetry = true;
                        result.IsForbidden = page.Description == PageRecord.SealedError;
                        result.IsDownloadError = page.Description != PageRecord.SealedError;
                        result.Msg = page.Description;
                        return result;
                    }
                    rec.originalPageRecord = rec.CurrentPageRecord = page;
                    if (!string.IsNullOrEmpty(page.Description))
                    {
                        msg = page.Description;
                    }
                    else
                    {
                        // Limit and floor are PC prices. A mobile MaxBid of 5 with ratio 1.25
                        // gives a limit of 4, and a MaxBid of 0 or less takes the configured
                        // default. The floor is never below the configured minimum price.
                        double limit = toPc(strategy.MaxBid > 0 ? strategy.MaxBid : CustomSetting.GetInstance().DefaultMaxBid, rec);
                        double floor = Math.Max(toPc(strategy.MinBid, rec), CustomSetting.GetInstance().MinPrice);
                        strategy.Limit = (float)Math.Round(limit, 2);
                        bool revertDone = false;
                        // Each pass sets at most one price, so MaxBidSteps caps the changes per
                        // call. step lets nextPrice skip comparing the starting page with itself
                        // on the first pass.
                        for (int step = 0; step < MaxBidSteps && !isBroken(); step++)
                        {
                            double next;
                            if (!nextPrice(rec, strategy, limit, floor, step, ref revertDone, out next, ref msg))
                                break;
                            if (!api.SetKeywordBid(kw.PlanName, kw.UnitName, kw.Name, next))
                            {
                                msg = "调价失败";
                                break;
                            }
                            kw.BidStepSize = Math.Round(Math.Abs(next - rec.CurrentBid), 2);
                            rec.PreBid = rec.CurrentBid;
                            rec.CurrentBid = next;
                            // BidCnt counts this call's changes. AllBidCnt started from the
                            // keyword's count, so it keeps adding up across calls and is copied
                            // back at once.
                            rec.BidCnt++;
                            rec.AllBidCnt++;
                            kw.AllBidCnt = rec.AllBidCnt;
                            if (AfterSetPrice != null) AfterSetPrice(rec);
                            if (revertDone || strategy is OptimizePriceStrategy && ((OptimizePriceStrategy)strategy).Option != OptimizePriceStrategy.OptPriceOption.KeepPosition)
                            {
                                // a fixed or percentage price is set once; a reverted price ends keeping the position
                                rec.PrePageRecord = rec.CurrentPageRecord;
                                // The page after the last change replaces the current page only
                                // when it loaded cleanly and was not cancelled; otherwise the page
                                // from before the change stays current.
                                SmbPageRecord last = fetch(rec);
                                if (string.IsNullOrEmpty(last.Description) && !last.CanceledByUser) rec.CurrentPageRecord = last;
                                break;
                            }
                            rec.PrePageRecord = rec.CurrentPageRecord;
                            page = fetch(rec);
                            // A cancelled or failed crawl ends the loop and leaves the page from
                            // before the change as the current page, so the goal check below reads
                            // that page.
                            if (page.CanceledByUser) break;
                            if (!string.IsNullOrEmpty(page.Description))
                            {
                                msg = page.Description;
                                break;
                            }
                            rec.CurrentPageRecord = page;
                        }
                        // The goal is checked once, on the final page. The limit message is added
                        // only when no other message exists, with a 0.001 tolerance for rounding.
                        // It is shown in the scheme's device terms, so limit 4 with ratio 1.25
                        // reads 5.
                        success = isReached(rec, strategy);
                        if (!success && msg == null && rec.CurrentBid >= limit - 0.001)
                            msg = string.Format("已达最高出价{0}元，未达目标", Math.Round(fromPc(limit, rec), 2));
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
                // An exception is logged and becomes the message, and execution continues to the
                // recording steps below.
                msg = ex.Message;
            }

            rec.BidSuccessYn = success;
            rec.CurrentRankInfo = rankText(rec.originalPageRecord, mobile);
            rec.AfterwardRankInfo = rankText(rec.CurrentPageRecord, mobile);
            rec.LocalHtmlPath = rec.CurrentPageRecord == null ? null : rec.CurrentPageRecord.LocalFilePath;
            // The final price is stored in the scheme's device terms: a PC price of 3.00 with
            // ratio 1.2 becomes 3.60.
            strategy.MyPrice = (float)Math.Round(fromPc(rec.CurrentBid, rec), 2);

            // LastBid becomes the price read at the start, or 0 when it could not be read. The
            // current bid is overwritten only with a positive value, so a failed read keeps the
            // old Price.
            kw.LastBid = rec.OriginalBid;
            if (rec.CurrentBid > 0) kw.CurrentBid = rec.CurrentBid;
            kw.LastRankInfo = rec.CurrentRankInfo;
            kw.CurrentRankInfo = rec.AfterwardRankInfo;
            kw.LocalHtmlPath = rec.LocalHtmlPath;
            kw.BidSuccessYn = success;
            kw.Msg = success ? null : msg;
            kw.ExcuteTime = DateTime.Now;
            kw.AgentName = Region != null ? Region.RegionName : (MyProxy != null ? MyProxy.RegionName : "本地");
            if (!string.IsNullOrEmpty(rec.KeywordStatus)) kw.Status = rec.KeywordStatus;

            // Statistics need both the starting and the final page, so a run that never crawled
            // skips them.
            if (rec.originalPageRecord != null && rec.CurrentPageRecord != null)
                BidStatistics.GetInstance().ComputeStatistics(rec);

            // Saves the bid history and the strategy for this keyword alone. HistoryId is read
            // after the save and falls back to "0" when it is empty.
            List<ValsaTiaKeywordInfo> list = new List<ValsaTiaKeywordInfo>() { kw };
            new FrmBid_Dao().SaveBidResult(list, kw.AccName);
            new FrmSetBidStrategy_Dao().SetBidStrategyToDB(list, kw.AccName);

            result.HistoryId = string.IsNullOrEmpty(kw.LastBidHistoryId) ? "0" : kw.LastBidHistoryId;
            result.IsSuccess = success;
            result.IsBidSuccess = success;
            result.BidCnt = rec.AllBidCnt;
            result.Msg = kw.Msg;
            // Only one of the two first-page fields is set, chosen by device; 0 means our domain
            // was not found on the final page.
            int pos = ourPosition(rec.CurrentPageRecord);
            if (mobile) result.FirstMbPage = pos;
            else result.FirstPage = pos;

            // AfterBid is raised only on paths that reached the save, not on early stops,
            // cancellations or retry results.
            if (AfterBid != null) AfterBid(kw, result);
            return result;
        }

        private SmbBidRuleKeywordRecord newRecord(ValsaTiaKeywordInfo kw)
        {
            // The keyword ID falls back to the base ID when KID is empty. A ratio of 0 or less
            // becomes 1, so toPc does not divide by zero.
            SmbBidRuleKeywordRecord rec = new SmbBidRuleKeywordRecord();
            rec.SaveLocalYn = true;
            rec.Keyword = kw.Name;
            rec.AccountName = kw.AccName;
            rec.Plan = kw.PlanName;
            rec.Unit = kw.UnitName;
            rec.Src1 = kw.PID;
            rec.Src2 = kw.UID;
            rec.Src3 = string.IsNullOrEmpty(kw.KID) ? kw.ID : kw.KID;
            rec.SchemeId = kw.ScheamId;
            rec.Ratio = kw.PriceRatio > 0 ? kw.PriceRatio : 1.0;
            rec.OurDomain = CustomSetting.GetInstance().Domain;
            rec.Region = Region;
            rec.BidStragegy = kw.BidStrategy;
            rec.AllBidCnt = kw.AllBidCnt;
            return rec;
        }

        private SmbPageRecord fetch(SmbBidRuleKeywordRecord rec)
        {
            CrawlUtil crawlUtil = CrawlUtil.GetInstance();
            crawlUtil.Put(rec, MyProxy);
            return crawlUtil.GetResult(rec, ref isBreakAll);
        }

        private static bool isRetryError(PageRecord page)
        {
            return page.Description == PageRecord.SealedError || page.Description == PageRecord.HtmlNullError
                || page.Description == PageRecord.downloadError;
        }

        // mobile schemes give prices as mobile prices: the keyword's (PC) price times the plan's ratio
        private static double toPc(double price, SmbBidRuleKeywordRecord rec)
        {
            // Example: a mobile price of 3.60 with ratio 1.2 is a PC price of 3.00; prices for
            // other devices pass through unchanged.
            return rec.DeviceType == 2 ? price / rec.Ratio : price;
        }

        private static double fromPc(double price, SmbBidRuleKeywordRecord rec)
        {
            return rec.DeviceType == 2 ? price * rec.Ratio : price;
        }

        private static RecordItem ourItem(PageRecord page)
        {
            return RankAnalysisTool.get1stSemDomainRecordItem(CustomSetting.GetInstance().Domain, page);
        }

        private static int ourPosition(PageRecord page)
        {
            RecordItem item = page == null ? null : ourItem(page);
            return item == null ? 0 : item.SemPos;
        }

        /// <summary>
        /// 当前页面是否已达策略的目标
        /// </summary>
        private static bool isReached(SmbBidRuleKeywordRecord rec, BaseStrategy strategy)
        {
            PageRecord page = rec.CurrentPageRecord;
            if (page == null) return false;
            RecordItem item = ourItem(page);
            bool mobile = rec.DeviceType == 2;
            if (strategy is PosSpecStrategy)
            {
                PosSpecStrategy pos = (PosSpecStrategy)strategy;
                if (item == null) return false;
                // On PC, positions 1 to 10 must be on the left. Above 10, any left slot counts, as
                // does a right slot whose rank within the right side is at most Position minus 10.
                // For example, with Position 12 and four left ads, overall 6 on the right is right
                // rank 2, which reaches the goal.
                switch (pos.SpecificType)
                {
                    case SpecificStrategyType.RankPos:
                        if (mobile) return item.SemPos <= pos.Position;
                        if (pos.Position <= 10) return item.IsLeft && item.SemPos <= pos.Position;
                        return item.IsLeft || item.SemPos - RankAnalysisTool.GetLeftSemCnt(page) <= pos.Position - 10;
                    case SpecificStrategyType.FwdLeft:
                        // On mobile, being listed is enough; on PC, the listing must be on the
                        // left.
                        return mobile || item.IsLeft;
                    default:
                        // Any other specific kind is reached as soon as we are listed.
                        return true;
                }
            }
            if (strategy is LocRivalStrategy)
            {
                LocRivalStrategy loc = (LocRivalStrategy)strategy;
                if (item == null) return false;
                int rivalPos = bestRivalPos(loc, page);
                // When no rival is on the page, the goal counts as reached. Following means taking
                // the slot right after the best rival (rival 3, us 4); otherwise we must be above
                // the rival.
                if (rivalPos == 0) return true;
                if (loc.Option == LocRivalStrategy.LocOption.Follow)
                    return item.SemPos == rivalPos + 1;
                return item.SemPos < rivalPos;
            }
            if (strategy is OptimizePriceStrategy)
            {
                OptimizePriceStrategy opt = (OptimizePriceStrategy)strategy;
                // Keeping the position is met while the comparison with the starting page is not
                // negative. The price options are met once the bid is within half a cent of the
                // target.
                if (opt.Option == OptimizePriceStrategy.OptPriceOption.KeepPosition)
                    return BidStatistics.GetInstance().ComparePageRecord(page, rec.originalPageRecord) >= 0;
                return Math.Abs(rec.CurrentBid - optimizedPrice(rec, opt)) < 0.005;
            }
            return false;
        }

        // the best (lowest) paid position of any rival on the page, 0 when none shows
        private static int bestRivalPos(LocRivalStrategy loc, PageRecord page)
        {
            // The strategy's own rivals take priority when it has any; otherwise the configured
            // list is used. Blank names are skipped and all names are trimmed, so rivals at
            // positions 5 and 2 give 2.
            List<string> rivals = loc.RivalList != null && loc.RivalList.Count > 0 ? loc.RivalList : CustomSetting.GetInstance().RivalList;
            int best = 0;
            if (rivals == null) return 0;
            foreach (string rival in rivals)
            {
                if (string.IsNullOrEmpty(rival)) continue;
                RecordItem item = RankAnalysisTool.get1stSemDomainRecordItem(rival.Trim(), page);
                if (item != null && (best == 0 || item.SemPos < best)) best = item.SemPos;
            }
            return best;
        }

        private static double optimizedPrice(SmbBidRuleKeywordRecord rec, OptimizePriceStrategy opt)
        {
            // A fixed price is converted to PC terms. A percentage applies to the starting bid:
            // 2.00 with 0.1 gives 2.20, and with -0.2 gives 1.60.
            if (opt.Option == OptimizePriceStrategy.OptPriceOption.SpecPrice)
                return Math.Round(toPc(opt.Price, rec), 2);
            return Math.Round(rec.OriginalBid * (1 + opt.Percent), 2);
        }

        /// <summary>
        /// 下一次的出价；返回 false 表示不再调价（已达目标或到了限价）
        /// </summary>
        private static bool nextPrice(SmbBidRuleKeywordRecord rec, BaseStrategy strategy, double limit, double floor, int step,
            ref bool revertDone, out double next, ref string msg)
        {
            next = rec.CurrentBid;
            PageRecord page = rec.CurrentPageRecord;
            RecordItem item = ourItem(page);
            if (strategy is OptimizePriceStrategy)
            {
                OptimizePriceStrategy opt = (OptimizePriceStrategy)strategy;
                if (opt.Option == OptimizePriceStrategy.OptPriceOption.KeepPosition)
                {
                    // lower the price while the position holds; once it drops, go back to the last price that held it
                    if (item == null) return false;
                    // From the second pass on, a page worse than the start sends the price back to
                    // the previous bid and marks the revert, which makes the caller crawl once
                    // more and stop.
                    if (step > 0 && BidStatistics.GetInstance().ComparePageRecord(page, rec.originalPageRecord) < 0)
                    {
                        next = rec.PreBid;
                        revertDone = true;
                        return true;
                    }
                    // Otherwise the price steps down by the slow step, clamped at the floor. With
                    // current 3.00, step 0.10 and floor 2.95, this gives 2.95; the next call gives
                    // 2.95 again and returns false.
                    next = Math.Round(rec.CurrentBid - rec.SlowStepLength, 2);
                    if (next < floor) next = Math.Round(floor, 2);
                    return next < rec.CurrentBid;
                }
                // Fixed and percentage targets are clamped to the limit and then to the floor, so
                // the floor wins if the two cross. A change of less than half a cent is not made.
                next = optimizedPrice(rec, opt);
                if (next > limit) next = Math.Round(limit, 2);
                if (next < floor) next = Math.Round(floor, 2);
                return Math.Abs(next - rec.CurrentBid) >= 0.005;
            }
            if (strategy is PosSpecStrategy || strategy is LocRivalStrategy)
            {
                if (isReached(rec, strategy)) return false;
                LocRivalStrategy follow = strategy as LocRivalStrategy;
                if (follow != null && follow.Option == LocRivalStrategy.LocOption.Follow && item != null
                    && item.SemPos <= bestRivalPos(follow, page))
                {
                    // ahead of the rival: lower the price to fall in right behind it
                    next = Math.Round(rec.CurrentBid - rec.SlowStepLength, 2);
                    if (next < floor) next = Math.Round(floor, 2);
                    return next < rec.CurrentBid;
                }
                // At the limit, within 0.001, there is no room left to raise the price.
                if (rec.CurrentBid >= limit - 0.001) return false;
                // Off the page, the fast step is used. On the page, the slow step is used, or the
                // strategy's own step in PC terms when that is set. For example, 1.00 plus 0.20
                // with limit 1.10 gives 1.10, and the next call stops at the limit.
                double stepSize = item == null ? rec.FastStepLength : rec.SlowStepLength;
                if (strategy.BidStepSize > 0 && item != null) stepSize = toPc(strategy.BidStepSize, rec);
                next = Math.Round(rec.CurrentBid + stepSize, 2);
                if (next > limit) next = Math.Round(limit, 2);
                if (next < floor) next = Math.Round(floor, 2);
                return next > rec.CurrentBid;
            }
            // A strategy of no known kind, including the null one, gets the no-strategy message
            // and no price change.
            msg = "未设置竞价策略";
            return false;
        }

        // the text of our first paid position, as the rank grid shows it
        private static string rankText(PageRecord page, bool mobile)
        {
            // PC text gives the side, the rank within that side and the overall position: with
            // four left ads, overall 6 on the right reads right 2, overall 6. No page or no
            // listing reads as not on the first page.
            if (page == null || page.RecordItems == null) return "不在首页";
            RecordItem item = ourItem(page);
            if (item == null) return "不在首页";
            if (mobile) return string.Format("首页{0}名", item.SemPos);
            int leftCnt = RankAnalysisTool.GetLeftSemCnt(page);
            return string.Format("首页{0}{1} 综合排名{2}", item.IsLeft ? "左" : "右", item.IsLeft ? item.SemPos : item.SemPos - leftCnt, item.SemPos);
        }
    }
}
