/*
 * Loads keyword bid strategies into the form and runs bidding over them on a custom thread pool,
 * in timing, normal or cycle mode. The load methods fill strategyDic (account name to keyword
 * list) either from stored scheme tables or from a passed-in keyword list, keeping only keywords
 * whose account, plan, unit and keyword are all unpaused. initKeywordList then flattens the
 * checked accounts into keywordList. The execute methods reset each keyword's per-round fields,
 * count strategy types into the BidStatistics singleton and hand the keywords to the pool, whose
 * events call back into this form. bidStarted, bidCompleted and the set-price handler marshal onto
 * the UI thread under displayLock, and separate loops poll the crawler web client until it can
 * fetch rank pages, the run is cancelled, or a background check reports the block lifted.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NorraTor.Entity;
using NorraTor.Function;
using CymeLix.Dao;
using CymeLix.Entity;
using CymeLix.Utils.Common;
using Amib.Threading;
using CymeLix.config;
using CymeLix.Utils.Biz.Bid;
using DevExpress.XtraGrid.Views.Grid;
using GarraVia.Entity;
using System.Collections;
using System.Data.SQLite;
using BaiduServerCrawler;
using SEAPICommons;
using System.Diagnostics;
using System.Threading;
using System.IO;
using NorraTor.RENTETIX;

namespace CymeLix.view
{
    public partial class FrmBid : DevExpress.XtraEditors.XtraForm
    {

        /// <summary>
        /// Loads the timing scheme and starts bidding at once if it yields keywords. Otherwise it
        /// stamps the start time, stops the timer, tells the user the scheme has no strategy and
        /// closes the form. Control changes are marshalled through Invoke.
        /// </summary>
        private void load_timing()
        {
            try
            {
                // The progress panel is shown only while strategies and keywordList are being
                // rebuilt.
                this.Invoke(new MethodInvoker(() => { this.progressPanel1.Visible = true; }));

                //初始化分析工具类
                if (bidTool == null)
                {
                    // The tool is created and its events wired only once, so repeated loads reuse
                    // it and handlers are not attached twice.
                    bidTool = new CymeLix.Utils.Biz.Bid.BidTool();
                    bidTool.AfterBid += oneBidCompletedEvent;
                    bidTool.BeforeBid += oneBidStartedEvent;
                    bidTool.AfterSetPrice += bidTool_AfterSetPrice;
                }
                // Fills strategyDic from Scheme_Timing directly, bypassing the executeFromOther
                // choice made by the parameterless overload.
                setStrategyDic(Scheme_Timing);

                // keywordList must be rebuilt after strategyDic, since it is taken from
                // strategyDic for the accounts whose panel is checked.
                initKeywordList();
                this.Invoke(new MethodInvoker(() => { this.progressPanel1.Visible = false; }));

                // Stores the timing scheme on the SchemeUtil singleton, which the parameterless
                // setStrategyDic reads on later loads.
                SchemeUtil.GetInstance().Scheme = Scheme_Timing;

                //定时任务，从系统的第一轮开始计时，n分钟内，开始执行
                if (keywordList.Count > 0)
                    this.btn_execute_Click(null, null);
                else
                {
                    this.Invoke(new MethodInvoker(() =>
                        {
                            this.txt_execute_startTime.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                        })
                    );
                    // Stopping and disabling the timer keeps the timed run from firing again
                    // before the form closes.
                    this.timer.Stop();
                    this.timer.Enabled = false;
                    MessageBox.Show("您指定的方案内未设置竞价策略，请先设置竞价策略后，重新执行。", "提示", MessageBoxButtons.OK);
                    this.Close();
                }

            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the caller never sees an exception from
                // loading.
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Loads strategies for a manual or externally started run. While loading it disables the
        /// strategy panels and execute controls, then computes per-account statistics and the
        /// bottom summary, and re-enables controls. Execute stays enabled only when keywordList is
        /// non-empty. With bidInstantly set, it either starts bidding straight away or, when every
        /// chosen keyword was filtered out as paused, warns the user and closes.
        /// </summary>
        private void load_normal()
        {
            try
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    // Only an external start that also asks for immediate bidding switches to the
                    // execute tab.
                    if (this.executeFromOther)
                    {
                        if (this.bidInstantly)
                        {
                            //今日任务竞价
                            this.xtraTabControl1.SelectedTabPage = this.tabPage_execute;
                        }
                    }

                    // Check boxes are locked during loading so the checked set cannot change while
                    // keywordList is being built from it.
                    this.EnableControls(false);

                    this.progressPanel1.Visible = true;
                    this.pnl_strategy.AutoScroll = false;
                    this.cmb_Agent1.Enabled = false;
                    this.btn_execute.Enabled = false;

                    lb_selectScheme1.Enabled = false;
                }));


                //初始化分析工具类
                if (bidTool == null)
                {
                    bidTool = new CymeLix.Utils.Biz.Bid.BidTool();
                    bidTool.AfterBid += oneBidCompletedEvent;
                    bidTool.BeforeBid += oneBidStartedEvent;
                    bidTool.AfterSetPrice += bidTool_AfterSetPrice;
                }


                // Chooses between the passed keyword list and the current scheme according to
                // executeFromOther.
                setStrategyDic();

                // Times the UI refresh step and writes the elapsed milliseconds to the log.
                var sw = Stopwatch.StartNew();
                this.Invoke(new MethodInvoker(() =>
                {

                    computeAllStrategyStatics();
                    // summarizeToBottom also rebuilds keywordList, so the keywordList.Count tests
                    // below see the freshly filtered set.
                    summarizeToBottom();

                    EnableControls(true);

                    this.progressPanel1.Visible = false;
                    this.pnl_strategy.AutoScroll = true;
                    this.cmb_Agent1.Enabled = true;
                    if (keywordList.Count == 0)
                    {
                        this.btn_execute.Enabled = false;
                    }
                    else this.btn_execute.Enabled = true;


                    lb_selectScheme1.Enabled = true;
                }));
                sw.Stop();
                CLLog.Error("load:" + sw.ElapsedMilliseconds);

                // This check runs after the UI block, so it reflects the keywordList rebuilt
                // inside summarizeToBottom.
                if (bidInstantly)
                {
                    if (keywordList.Count == 0)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            MessageBox.Show("您所选的关键词或关键词所属的计划/单元/关键词处于暂停状态，请修改状态后再执行竞价。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            this.Close();
                        }));
                    }
                    else if (keywordList.Count > 0)
                        this.btn_execute_Click(null, null);
                }

            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
                // On failure the progress panel is hidden so the loading indicator does not stay
                // on screen.
                if (this.progressPanel1.Visible)
                    this.Invoke(new MethodInvoker(() => { this.progressPanel1.Visible = false; }));

            }
        }

        /// <summary>
        /// Advances the progress bar by one for each price set on a keyword whose AllBidCnt is
        /// still below bidSectionCnt. bidCompleted applies the same test, so one keyword can add to
        /// the bar from both places. displayLock orders these updates with bidStarted and
        /// bidCompleted.
        /// </summary>
        private void bidTool_AfterSetPrice(SmbBidRuleKeywordRecord bidRecord)
        {
            if (bidRecord.AllBidCnt < bidSectionCnt)
            {
                lock (displayLock)
                {
                    Invoke(new MethodInvoker(() =>
                    {
                        // EditValue is read back as an int, so the bar's value must already hold
                        // an integer.
                        progressBar.EditValue = (int)progressBar.EditValue + 1;
                    }));
                }
            }
        }
        /// <summary>
        /// Shows or hides the top and bottom strategy summary panels together.
        /// </summary>
        private void setPanelVisible(bool visible)
        {
            accStrategyInfoBottom.Visible = visible;
            accStrategyInfoTop.Visible = visible;
        }

        /// <summary>
        /// Toggles the check boxes on the top summary panel and on every per-account panel. A null
        /// strategyPnlDic changes only the top one.
        /// </summary>
        private void EnableControls(bool enable)
        {
            accStrategyInfoTop.EnableCheck = enable;
            if (strategyPnlDic != null)
            {
                foreach (string accName in strategyPnlDic.Keys)
                {
                    strategyPnlDic[accName].EnableCheck = enable;
                }
            }
        }

        /// <summary>
        /// Picks the source of strategyDic: the externally supplied keywordList, with
        /// savedStrategyYn deciding whether scheme ids are kept, or the scheme held by SchemeUtil.
        /// </summary>
        private void setStrategyDic()
        {
            try
            {
                if (executeFromOther)
                {
                    setStrategyDicByList(savedStrategyYn);
                }
                else
                {
                    setStrategyDic(SchemeUtil.GetInstance().Scheme);
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Groups the incoming keywordList by account name into strategyDic. A keyword is kept only
        /// when its account is found in GlobalSetting.AccountList and is not paused, the DAO
        /// reports a pause value of 0 for its PID and UID, and its own Pause trims to "0". For
        /// example, keywords on an active account A and a paused account B leave only A's unpaused
        /// keywords, and B gets no entry at all.
        /// </summary>
        private void setStrategyDicByList(bool save)
        {
            strategyDic.Clear();
            FrmBid_Dao dao = new FrmBid_Dao();

            int leng = keywordList.Count;
            ValsaTiaKeywordInfo smbKeyword = null;

            Dictionary<int, bool> accid_isPause_dic = new Dictionary<int, bool>();
            for (int i = 0; i < leng; i++)
            {
                smbKeyword = keywordList[i];

                // When not saving, the scheme id is zeroed on the keyword object held in
                // keywordList itself, not on a copy.
                if (!save) smbKeyword.ScheamId = 0;

                string accName = smbKeyword.AccName;
                // The account id is resolved through RENTETIXCache by name, and it keys both the
                // pause cache and the DAO lookup.
                int accid = RENTETIXCache.GetAccID(accName);
                string pid = smbKeyword.PID;

                string uid = smbKeyword.UID;
                string kpause = smbKeyword.Pause;
                // Caches each account's paused flag so the account list is scanned once per
                // account id rather than once per keyword. An id that is not in the list stays
                // uncached and is scanned again for each of its keywords.
                if (!accid_isPause_dic.ContainsKey(accid))
                {
                    foreach (var acc in GlobalSetting.AccountList)
                    {
                        if (accid == acc.Accid)
                        {
                            accid_isPause_dic.Add(accid, acc.IsPaused);
                            break;
                        }
                    }
                }

                // Keywords whose account id has no match in the account list are dropped.
                if (accid_isPause_dic.ContainsKey(accid))
                {
                    if (!accid_isPause_dic[accid])
                    {
                        // One DAO call per keyword checks the pause state of its PID and UID.
                        int ppause = dao.GetPause(accid, pid, uid);
                        if (ppause == 0 && kpause.Trim() == "0")
                        {
                            if (!strategyDic.ContainsKey(accName))
                                strategyDic.Add(accName, new List<ValsaTiaKeywordInfo>());
                            strategyDic[accName].Add(smbKeyword);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Rebuilds strategyDic from stored scheme data. Each unpaused account in
        /// GlobalSetting.AccountList gets one entry, holding the unpaused keywords that
        /// getStrategyList reads from that account's strategy table. If isADExist reports no data
        /// for the account, the entry holds an empty list. Paused accounts get no entry, and a
        /// repeated account name keeps only its first occurrence.
        /// </summary>
        private void setStrategyDic(int scheme)
        {
            try
            {
                //初始化函数内调用
                strategyDic.Clear();

                var lst = GlobalSetting.AccountList;
                if (lst != null && lst.Count > 0)
                {
                    FrmBid_Dao dao = new FrmBid_Dao();
                    int len = lst.Count;
                    for (int i = 0; i < len; i++)
                    {
                        string accName = lst[i].Accname;
                        // The ContainsKey test keeps Add from throwing when the account list
                        // repeats a name.
                        if (!strategyDic.ContainsKey(accName) && !lst[i].IsPaused)
                        {
                            IList<ValsaTiaKeywordInfo> list = new List<ValsaTiaKeywordInfo>();
                            if (isADExist(accName))
                            {
                                DataTable table = dao.GetStrategyTable(accName, scheme);
                                list = getStrategyList(accName, scheme, table);
                            }
                            // Accounts without data still get an empty list, so later lookups by
                            // account name find the key.
                            strategyDic.Add(accName, list);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Turns the rows of one account's strategy table into keyword objects. Only rows whose
        /// keyword, unit and plan pause columns all trim to "0" are kept. A null or empty table
        /// gives an empty list.
        /// </summary>
        private IList<ValsaTiaKeywordInfo> getStrategyList(string accName, int scheme, DataTable table)
        {
            List<ValsaTiaKeywordInfo> list = new List<ValsaTiaKeywordInfo>();
            if (table != null && table.Rows.Count > 0)
            {

                ValsaTiaKeywordInfo smbKeyword = null;
                string kpause, upause, ppause;
                // Row order is kept, so keywords bid in the order the DAO returned them.
                foreach (DataRow row in table.Rows)
                {
                    kpause = row["kpause"].ToString().Trim();
                    upause = row["upause"].ToString().Trim();
                    ppause = row["ppause"].ToString().Trim();

                    if (kpause == "0" && upause == "0" && ppause == "0")
                    {
                        smbKeyword = getSmbKeyword(accName, scheme, row);
                        list.Add(smbKeyword);
                    }
                }//end-foreach
            }
            return list;

        }

        /// <summary>
        /// 方案内制定竞价策略的关键词统计信息
        /// </summary>
        private void summarizeToBottom()
        {
            // Sums the counts of checked account panels only, so unchecked accounts drop out of
            // the totals.
            int totalRank = 0, totalSurpass = 0, totalOpt = 0, totalIgnore = 0;
            //累加到底部
            if (strategyPnlDic != null)
            {
                foreach (string accName in strategyPnlDic.Keys)
                {
                    if (strategyPnlDic[accName].Checked)
                    {
                        totalRank += strategyPnlDic[accName].RankCnt;
                        totalSurpass += strategyPnlDic[accName].SurpassCnt;
                        totalOpt += strategyPnlDic[accName].OptCnt;
                    }
                }//end-foreach
            }

            accStrategyInfoBottom.SetRankCnt(totalRank.ToString());
            accStrategyInfoBottom.SetSurpassCnt(totalSurpass.ToString());
            accStrategyInfoBottom.SetOptCnt(totalOpt.ToString());

            // For example, checked panels with 3 rank, 2 surpass and 1 optimize keywords give 6
            // keywords to adjust, shown in the bottom panel, and execution is enabled. keywordList
            // is then rebuilt to match the checked panels.
            int total = totalRank + totalSurpass + totalOpt + totalIgnore;
            accStrategyInfoBottom.SetAccName(string.Format("待调整的关键词数   ：{0}个", total));
            // Execution is disabled when nothing is left to adjust.
            if (total == 0)
            {
                this.btn_execute.Enabled = false;
            }
            else
            {
                this.btn_execute.Enabled = true;
            }
            //循环累加全部方案内的关键词
            initKeywordList();
        }

        /// <summary>
        /// Flattens strategyDic into keywordList, taking only accounts whose panel in
        /// strategyPnlDic is checked, and records the size in totalCnt. Every account key in
        /// strategyDic must also be a key in strategyPnlDic, or the lookup throws.
        /// </summary>
        private void initKeywordList()
        {
            keywordList.Clear();
            if (strategyDic != null)
            {
                foreach (string accname in strategyDic.Keys)
                {
                    if (strategyPnlDic[accname].Checked)
                    {
                        keywordList.AddRange(strategyDic[accname]);
                    }
                }
            }
            totalCnt = keywordList.Count;
        }

        /// <summary>
        /// Builds one keyword from a strategy table row. src1 and src2 fill PID and UID, src3 fills
        /// both ID and KID, and des1 to des3 fill the plan, unit and keyword names.
        /// </summary>
        private ValsaTiaKeywordInfo getSmbKeyword(string accName, int scheme, DataRow row)
        {

            float price = -1f;
            float maxBid = 0f;
            ValsaTiaKeywordInfo kw = new ValsaTiaKeywordInfo();
            kw.ScheamId = scheme;
            kw.AccName = accName;
            kw.PID = row["src1"].ToString();
            kw.UID = row["src2"].ToString();
            kw.ID = row["src3"].ToString();
            kw.KID = row["src3"].ToString();
            kw.PlanName = row["des1"].ToString();
            kw.UnitName = row["des2"].ToString();
            kw.Name = row["des3"].ToString();
            kw.MatchType = row["matchType"].ToString();
            kw.Pause = row["kpause"].ToString();
            kw.Status = row["status"].ToString();
            // A null priceRatio defaults to 1.0.
            if (!row.IsNull("priceRatio"))
            {
                kw.PriceRatio = Convert.ToDouble(row["priceRatio"]);
            }
            else kw.PriceRatio = 1.0f;
            
            // TryParse writes 0 into price on failure, so an unparsable or empty price falls back
            // to maxPrice just as a stored 0 does. For example, a price of "0" or "" gives
            // kw.Price from the row's maxPrice, while "1.5" gives "1.5".
            float.TryParse(row["price"].ToString(), out price);
            // maxBid likewise becomes 0 when the column cannot be parsed.
            float.TryParse(row["maxBid"].ToString(), out maxBid);
            if (price == 0f)
                kw.Price = row["maxPrice"].ToString();
            else kw.Price = price.ToString();

            // The strategy object is built from the row's XML, and its MaxBid is then overwritten
            // with the row's maxBid column.
            kw.BidStrategy = Convertor.GetInstance().GetStrategyByXML(row["strategyInfo"].ToString());
            kw.BidStrategy.MaxBid = maxBid;

            // The last bid history and success flag are restored only when a history id exists.
            // bidSuccessYn must then convert to an integer, and any value other than 1 counts as
            // failure.
            if (!row.IsNull("bidHistoryId"))
            {
                string bidHistoryId = row["bidHistoryId"].ToString();
                kw.LastBidHistoryId = bidHistoryId;
                int bidSuccessYn = Convert.ToInt32(row["bidSuccessYn"]);
                if (bidSuccessYn == 1)
                    kw.BidSuccessYn = true;
                else
                    kw.BidSuccessYn = false;
            }

            return kw;

        }

        /// <summary>
        /// Work function the thread pool runs for each keyword. It attaches the tool's proxy to the
        /// keyword and bids by its strategy. It returns null for a null argument, or when bidding
        /// throws, after logging the error.
        /// </summary>
        private object excuteBidByStrategy(object obj)
        {
            BidResult result = null;
            try
            {
                if (obj != null)
                {
                    ValsaTiaKeywordInfo smbKeyword = obj as ValsaTiaKeywordInfo;
                    smbKeyword.Proxy = bidTool.MyProxy;
                    result = bidTool.BidByStrategy(smbKeyword);
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            return result;
        }

        /// <summary>
        /// Applies one keyword's bid result to the UI under displayLock. It adds to the account's
        /// strategy counts, advances the progress bar, copies the result's strategy, limit, history
        /// id and page ranks into the matching strategyTable row, then shows the result and
        /// refreshes statistics. With a null result the keyword's own strategy is used and the
        /// history id stays "0", so the grid row is left unchanged.
        /// </summary>
        private void bidCompleted(ValsaTiaKeywordInfo keywordInfo, BidResult result)
        {
            try
            {
                CLLog.Error("L7");
                if (keywordInfo != null)
                {
                    // Holding displayLock around a synchronous Invoke keeps the start, set-price
                    // and completion updates from interleaving.
                    lock (displayLock)//调价顺序排序
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {

                            AddCntStrategy(keywordInfo.accstrategyinfo, keywordInfo.AccName);

                            //bidTool_AfterSetPrice内也有
                            if (keywordInfo.AllBidCnt < bidSectionCnt)
                            {
                                this.progressBar.Increment(1);
                            }

                            // The defaults describe a run with no result: history "0", not
                            // successful, and ranks and limit "0".
                            string historyId = "0";
                            bool isBidSuccess = false;
                            string strategyXML = keywordInfo.BidStrategy.GetStrategyXML();
                            string firstMobileRank = "0";
                            string secondMobileRank = "0";
                            string firstPcRank = "0";
                            string secondPcRank = "0";
                            string limitPrice = "0";
                            string strategyClass = keywordInfo.BidStrategy.ToString();
                            if (result != null)
                            {
                                strategyClass = result.Strategy.ToString();
                                // With a result, the strategy actually applied replaces the
                                // keyword's planned one for the grid.
                                strategyXML = result.Strategy.GetStrategyXML();
                                limitPrice = result.Strategy.Limit.ToString();
                                historyId = result.HistoryId.ToString();
                                isBidSuccess = result.IsSuccess;

                                firstMobileRank = string.Format("{0}", result.FirstMbPage);
                                secondMobileRank = string.Format("{0}", result.SecondMbPage);
                                firstPcRank = string.Format("{0}", result.FirstPage);
                                secondPcRank = string.Format("{0}", result.SecondPage);

                                if (!result.IsSuccess)
                                {
                                    keywordInfo.Msg = result.Msg;
                                    CLLog.Error(result.Msg);
                                }
                            }
                            else
                            {
                                CrawlUtil.Log("keyword:" + keywordInfo.Name + " do successfully,nothing changed.", false, string.Format("调价/{0}/{1}/{2}/{3}", keywordInfo.AccName, keywordInfo.PlanName, keywordInfo.UnitName, keywordInfo.Name));
                            }
                            #region print grid
                            // The row is updated only when the keyword has a real id and a history
                            // was written. It is looked up by src3 and must match exactly one row.
                            if (keywordInfo.KID != "0" && historyId != "0")
                            {
                                DataRow[] rows = strategyTable.Select("src3='" + keywordInfo.KID + "'");
                                if (rows.Length == 1)
                                {
                                    DataRow row = rows[0];

                                    if (keywordInfo.Price != null)
                                    {
                                        row["price"] = keywordInfo.Price;
                                        // A stored price of -1 is replaced by the price the
                                        // result's strategy set.
                                        if (float.Parse(row["price"].ToString()) == -1)
                                        {
                                            if (result != null)
                                            {
                                                row["price"] = result.Strategy.MyPrice.ToString();
                                            }
                                            else
                                            {
                                                row["price"] = result.KeywordInfo.Price;
                                            }
                                        }
                                        // The scheme3 column shows the last bid info when present,
                                        // otherwise the keyword name from des3.
                                        if (keywordInfo.lastBidInfo != null)
                                        {
                                            row["scheme3"] = keywordInfo.lastBidInfo;
                                        }
                                        else
                                        {
                                            row["scheme3"] = row["des3"];
                                        }
                                    }

                                    // The history id and success flag written here are the same
                                    // columns getSmbKeyword reads on the next load.
                                    row["bidHistoryId"] = historyId;
                                    row["bidSuccessYn"] = isBidSuccess ? "1" : "0";
                                    row["strategyInfo"] = strategyXML;
                                    // The bid factor label shows this keyword's Multiple, so it
                                    // reflects the most recently completed keyword.
                                    this.execute_bidFactor.Text = keywordInfo.Multiple + "";
                                    // Rank columns are written only if the table defines them.
                                    if (row.Table.Columns.Contains("firstMobileRank"))
                                    {
                                        row["firstMobileRank"] = firstMobileRank;
                                        row["secondMobileRank"] = secondMobileRank;
                                        row["firstPCRank"] = firstPcRank;
                                        row["secondPCRank"] = secondPcRank;
                                    }
                                    // When the strategy has no maximum bid, the grid's max price
                                    // shows the result's limit instead.
                                    if (keywordInfo.BidStrategy.MaxBid == 0)//maxbid=0
                                    {
                                        row["maxPrice"] = limitPrice;
                                    }
                                    else
                                    {
                                        row["maxPrice"] = keywordInfo.BidStrategy.MaxBid.ToString();
                                    }
                                }
                            }
                            #endregion
                            showBidResult(keywordInfo, isBidSuccess);
                            refreshBidStatistics();
                        }));
                    }//end-lock
                }

                CLLog.Error("L8");
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);

            }
        }

        /// <summary>
        /// Repaints the statistics panel from the BidStatistics singleton while holding
        /// BidStatistics.BidStatLocker, so other holders of that lock cannot change the counters
        /// during the repaint.
        /// </summary>
        private void refreshBidStatistics()
        {
            BidStatistics bidStat = BidStatistics.GetInstance();
            lock (BidStatistics.BidStatLocker)
            {
                Invoke(new MethodInvoker(() =>
                {
                    showBidStatistics(bidStat);
                }));
            }
        }

        /// <summary>
        /// True when the message contains either the sealed-page or the empty-page marker defined
        /// on PageRecord.
        /// </summary>
        private bool retryAble(string msg)
        {
            return msg.Contains(PageRecord.SealedError) || msg.Contains(PageRecord.HtmlNullError);
        }

        /// <summary>
        /// Appends the keyword's account, plan, unit and name to the execute log box under
        /// displayLock, pausing sb_execute_log while writing.
        /// </summary>
        private void bidStarted(ValsaTiaKeywordInfo keywordInfo)
        {
            try
            {
                if (keywordInfo != null)
                {
                    lock (displayLock)//调价顺序排序
                    {
                        Invoke(new MethodInvoker(() =>
                        {
                            sb_execute_log.Stop();
                            writeDisplayBox(txt_display_execute_bid_log, string.Format("{0}-{1}-{2}-{3}\r\n", keywordInfo.AccName, keywordInfo.PlanName, keywordInfo.UnitName, keywordInfo.Name));
                            sb_execute_log.Start();
                            // The tooltip grows by one dot per keyword started and resets to empty
                            // once it ends with "20".
                            progressPanel_tooltip.ToolTip = progressPanel_tooltip.ToolTip.EndsWith("20") ? "" : progressPanel_tooltip.ToolTip + ".";
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        #region 方法-WriteDisplayBox
        /// <summary>
        /// Delegates to CLFunction.OutputLog with no marshalling of its own.
        /// </summary>
        private void writeDisplayBox(TextBox tb, string message)
        {
            CLFunction.OutputLog(tb, message);
        }
        #endregion

        #region 方法-等待threadPool竞价完成
        //线程池竞价是否完成
        private void waitAll(List<IWorkItemResult<object>> workitemList)
        {
            // Blocks the calling thread until every work item is completed or cancelled, polling
            // every 500 ms. A null or empty list returns at once. For example, with 40 items of
            // which 38 are done, it sleeps and polls again until the last 2 finish.
            CLLog.Error("Invoke FrmBid.waitAll");
            try
            {
                if (workitemList == null || workitemList.Count == 0) return;

                int total = workitemList.Count;
                CLLog.Error("workitemList.Count=" + total);
                List<IWorkItemResult<object>> completedItemList = new List<IWorkItemResult<object>>();
                while (true)
                {
                    foreach (IWorkItemResult<object> item in workitemList)
                    {
                        // The Contains test keeps an item from being counted twice across polls,
                        // so the count can reach total exactly.
                        if ((item.IsCompleted || item.IsCanceled) && !completedItemList.Contains(item))
                        {
                            completedItemList.Add(item);
                        }
                    }

                    if (completedItemList.Count == total)
                    {
                        break;
                    }

                    Thread.Sleep(500);
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }
        #endregion

        // 线程池运行监听函数
        private void threadPool_NeedStopped(List<IWorkItemResult<object>> workList)
        {
            try
            {
                // Runs when the pool asks to stop. It starts a background watcher for the crawl
                // block to lift, waits for all queued work to end, and logs in to the crawler back
                // end if needed. It then polls every 500 ms until the web client can fetch pages,
                // the run is cancelled, or the watcher reports the block lifted. If it leaves only
                // because the client became ready, it waits 3 seconds and switches ranking crawls
                // to the service.
                CLLog.Error("$调价：进入 FrmBid.threadPool_NeedStopped###");

                WebClient wc = CrawlUtil.GetInstance().GetWebClient();

                // The flag is reset before the watcher thread starts, so a value left from an
                // earlier stop cannot end this wait early.
                b_isUnForbidden = false;
                // Starts as a background thread, so it does not keep the process alive after the
                // form closes.
                new Thread(IsCrawlForbidden) { IsBackground = true }.Start();

                // Polling only begins after every outstanding work item has completed or been
                // cancelled.
                waitAll(workList);

                if (!wc.isServerLogined())
                {
                    CLLog.Error("FrmBid:wc.isServerLogined()==false");
                    CrawlUtil.GetInstance().LoginBaiduServer();
                }
                else
                    CLLog.Error("FrmBid:wc.isServerLogined()==true");

                int tick_mlog = 0;
                int tick_noLogin = 0;
                while (true)
                {
                    // Readiness is tested first, so a client that is ready wins even if the cancel
                    // or lifted flag is also set.
                    if (wc.isReadyForCrawler())
                    {
                        CLLog.Error(string.Format("$调价：已做好抓取百度后台准备。"));
                        break;
                    }
                    else
                    {
                        if (b_isCanceled)
                        {
                            CLLog.Error("b_isCanceled==true");
                            break;
                        }

                        if (b_isUnForbidden)
                        {
                            // The watcher has already switched crawling back to the web client, so
                            // the client is hidden and the wait ends.
                            wc.SetVisible(false);
                            break;
                        }

                        if (!wc.isServerLogined())
                            tick_noLogin += 1;

                        // About every 50 seconds of polling without a login, a reminder is logged.
                        if (tick_noLogin > 0 && tick_noLogin % 100 == 0)
                            CLLog.Error("$用户未手动登到百度后台。");

                        if (wc.isServerLogined() && !wc.isReadyForCrawler())
                        {
                            ++tick_mlog;
                            if (tick_mlog % 100 == 0)
                            {
                                CLLog.Error("调价$百度后台可以登录，但是无法抓取实况。所以一直等下去，直到被封。");
                            }
                        }
                        Thread.Sleep(500);
                    }
                }

                // Being neither cancelled nor lifted means the client became ready, and ranking
                // crawls are then switched to the service.
                if (!b_isUnForbidden && !b_isCanceled)
                {
                    Thread.Sleep(3000);
                    b_isUnForbidden = false;
                    CrawlUtil.GetInstance().IsCrawlByService = true;
                    CLLog.Error(string.Format("$$$已改成后台抓取$$$"));
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

      
        /// <summary>
        /// Checks about once a minute whether the crawl block has been lifted, until the pool
        /// breaks out of its queue or the check succeeds. On success it switches crawling back to
        /// the front-end web client, hides that client and sets b_isUnForbidden, which ends the
        /// wait loop in threadPool_NeedStopped.
        /// </summary>
        private void IsCrawlForbidden()
        {
            try
            {
                int cnt = 0;
                while (true)
                {
             
                    cnt += 1;
             
                    // sleep returns early once the pool breaks out, so the check below ends the
                    // loop within about a second.
                    sleep(60);
                 
                    if (threadPool.IsBreakOutQueue)
                    {
                        break;
                    }

                    if (CrawlUtil.GetInstance().IsUnforbidden())
                    {
                        CLLog.Error(string.Format("第{0}次查看是否被解封$：已解封。", cnt));
                        //后台抓取排名切换为前台
                        CrawlUtil.GetInstance().IsCrawlByService = false;
                        CLLog.Error(string.Format("$$$已改成前台抓取$$$"));
           
                        CrawlUtil.GetInstance().GetWebClient().SetVisible(false);
               
                        b_isUnForbidden = true;
           
                        break;
                    }
                    CLLog.Error(string.Format("第{0}次查看是否被解封$：未解封。", cnt));
                }
                // This line is logged on either exit, including when the pool breaks out without
                // the block being lifted.
                CLLog.Error(string.Format("【解封，切换到前台抓取】"));
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        //根据原线程池的大小动态调整线程池大小
        private int adjustMaxThreads(int curMaxThreads)
        {
            // Maps the current maximum thread count to a new maximum: 20 or more gives 15, and
            // anything else gives 10. For example, 25 becomes 15, while 15 and 8 both become 10.
            int max = 10;

            if (curMaxThreads >= 20)
                max = 15;
            else if (curMaxThreads >= 15)
                max = 10;

            return max;
        }

        /// <summary>
        /// Sleeps in one-second steps for up to the given number of seconds, returning as soon as
        /// threadPool.IsBreakOutQueue is set. Zero or a negative value returns at once.
        /// </summary>
        private void sleep(int seconds)
        {
            int cnt = 0;
            while (cnt++ < seconds)
            {
                if (threadPool.IsBreakOutQueue) return;
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Counts the keyword's strategy type into the statistics singleton. A strategy of none of
        /// the three tested types is not counted. The is tests run in order, so a strategy matching
        /// more than one is counted only in the first.
        /// </summary>
        private void sumStrategyType(ValsaTiaKeywordInfo keywordInfo)
        {
            BidStatistics bidStat = BidStatistics.GetInstance();
            BaseStrategy strategy = keywordInfo.BidStrategy;
            if (strategy is PosSpecStrategy)
                bidStat.Cnt_Total_OptPos++;
            else if (strategy is OptimizePriceStrategy)
                bidStat.Cnt_Total_OptPrice++;
            else if (strategy is LocRivalStrategy)
                bidStat.Cnt_Total_LocRivals++;
        }

        //强制退出，结束当前执行和之后的执行。
        private void forceTerminate()
        {
            // Wired to the pool's Interrupted event, this ends the run and closes the form.
            running = false;
            this.Close();
        }

        private void afterBidCompleted()
        {
            // Marks the run finished and switches the form to its end state: the history button
            // and finish time are shown, the cancel button is relabelled as close, round-end
            // statistics are displayed and the timer is stopped.
            isBidCompleted = true;
            running = false;
            btn_history.Visible = true;
            btn_closeCancel.Text = "关闭";
            txt_finish_time.Visible = true;
            txt_finish_cap.Visible = true;
            showRoundEnd(BidStatistics.GetInstance());
            timer.Stop();
        }


        /// <summary>
        /// 循环竞价
        /// </summary>
        private void execute_cycle()
        {
            try
            {
                // cmb_Internal holds the wait between rounds in milliseconds, and _sleep spends it
                // in whole seconds.
                int Internal = Convert.ToInt32(cmb_Internal.EditValue);

                // One pool is built for the whole cycle and reused by every round.
                threadPool = getCustomThreadPool();
                executeYn = true;
                // The cycle takes its region from cmb_Agent2, not from cmb_Agent1 as the single
                // run does.
                bidTool.Region = getRegion(cmb_Agent2);

                bidTool.ThreadPool = threadPool;
                SharedArgCount = keywordList.Count;

                // Each round resets per-keyword state and the statistics, enqueues every keyword,
                // then waits Internal before the next round. cancelBid is checked both before the
                // round and after the wait.
                while (true)
                {
                    if (cancelBid)
                    {
                        break;
                    }
                    roundCnt++;

                    CLLog.Error(string.Format("开始第{0}轮竞价", roundCnt));
                    execute_startTime = DateTime.Now;

                    // Statistics are reset before sumStrategyType recounts, so each round's totals
                    // cover that round only.
                    BidStatistics.GetInstance().Reset();
                    List<object> workList = new List<object>();
                    for (int i = 0, leng = keywordList.Count; i < leng; i++)
                    {
                        ValsaTiaKeywordInfo keyInfo = keywordList[i];
                        // Per-round fields are cleared so values from the previous round are not
                        // carried into this one.
                        keyInfo.AllBidCnt = 0;
                        keyInfo.LastBidHistoryId = null;
                        keyInfo.BidSuccessYn = false;
                        keyInfo.Msg = null;

                        workList.Add((Object)keyInfo);
                        sumStrategyType(keyInfo);
                    }
                    

                    refreshBidStatistics();

                    CrawlUtil.GetInstance().Start();

                    if (keywordList != null && keywordList.Count > 0)
                    {
                        running = true;
                      
                        CrawlUtil.GetInstance().GetWebClient().IsBidding = true;
                    
                        // The whole workList is handed to the pool, with excuteBidByStrategy as
                        // the work function.
                        threadPool.EnQueueUserWorkItem(new Amib.Threading.Func<Object, Object>(excuteBidByStrategy), workList);
                   
                        // bidExecuted is written by tpu_CheckExecutable, the pool's
                        // CheckExecutable handler. False means the crawler could not be made
                        // ready, so the cycle stops the timer, unhooks the closing handler and
                        // leaves the loop to close the form.
                        if (!bidExecuted)
                        {
                            timer.Stop();

                            FormClosing -= closingHandler;
                            break;
                        }
                    }
                    _sleep(Internal);
                    if (cancelBid)
                    {
                        break;
                    }
                }//end-while

                // Reached on cancel or on a failed readiness check, and closes the form either
                // way.
                running = false;
                Close();
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }
        /// <summary>
        /// Waits sleepTime milliseconds in whole seconds, checking cancelBid each second. Any
        /// remainder under a second is dropped: 2500 waits 2 seconds, and 800 does not wait at all.
        /// </summary>
        private void _sleep(int sleepTime)//毫秒
        {
            int tm = sleepTime / 1000;
            while (tm > 0)
            {
                if (cancelBid) return;
                System.Threading.Thread.Sleep(1000);
                tm -= 1;
            }
        }

        //建立自定义的线程池
        private ThreadPoolUtil getCustomThreadPool()
        {
            // Reads the thread limits from CommonConfig and raises the maximum to the minimum when
            // it is smaller. For example, min 8 and max 5 become 8 and 8.
            CommonConfig conf = CommonConfig.GetInstance();
            int minThreads = conf.MinThread;
            int maxThreads = conf.MaxThread;
            if (minThreads > maxThreads)
            {
                maxThreads = minThreads;
            }

            ThreadPoolUtil threadPool = new ThreadPoolUtil(minThreads, maxThreads);

            // Handlers depend on the mode: cycle runs get the cycle variants of the all-ended and
            // before-start handlers, and every other mode gets the normal ones.
            threadPool.NeedStopped += new event_args1(threadPool_NeedStopped);
            if (mode != BidMode.Cycle)
                threadPool.AllTaskEndded += new event_noArgs(threadPool_AllTaskEndded_normal);// 监听线程池结束返回竞价结果
            else
                threadPool.AllTaskEndded += new event_noArgs(threadPool_AllTaskEndded_cycle);

            threadPool.Interrupted += new event_noArgs(forceTerminate);
            if (mode != BidMode.Cycle)
                threadPool.ThreadsBeforeStart += new event_noArgs(threadPool_beforeStart_normal);
            else
                threadPool.ThreadsBeforeStart += new event_noArgs(threadPool_beforeStart_cycle);
            threadPool.ThreadsAfterEnd += new event_noArgs(threadPool_ThreadsAfterEnd);

            // CheckExecutable is answered by tpu_CheckExecutable, which also sets bidExecuted.
            threadPool.CheckExecutable += new event_returnBool_noArgs(tpu_CheckExecutable);

            return threadPool;
        }



        /// <summary>
        /// Makes sure the crawler web client can fetch rank pages. It logs in if needed, then polls
        /// every 500 ms until the client is ready (true), the run is cancelled, or the client was
        /// closed while not logged in (both false). It re-enables the form's controls either way.
        /// The answer is stored in bidExecuted, which is cleared at entry so a check still running
        /// reads as not executable.
        /// </summary>
        private bool tpu_CheckExecutable()
        {
            bool b = false;
            bidExecuted = false;
            try
            {
                CLLog.Error("###FrmBid：invoke=> FrmBid.tpu_CheckExecutable###");
                WebClient wc = CrawlUtil.GetInstance().GetWebClient();

                if (!wc.isServerLogined())
                {
                    CLLog.Error("FrmBid:wc.isServerLogined()==false");
                    CrawlUtil.GetInstance().LoginBaiduServer();
                }
                else
                {
                    CLLog.Error("FrmBid:wc.isServerLogined()==true");
                }

                //#支持若干容错次数
                int tick_mlog = 0;
                int tick_noLogin = 0;

                while (true)
                {
                    if (wc.isReadyForCrawler())
                    {
                        b = true;
                        CLLog.Error(string.Format("$www2.baidu.com:can grab rank."));
                        break;
                    }
                    else
                    {
                        if (b_isCanceled)
                        {
                            CLLog.Error("FrmBid=> b_isCanceled=true");
                            break;
                        }

                        if (!wc.IsVisible() && !wc.isServerLogined())
                        {
                            CLLog.Error(string.Format("$www2.baidu.com:user clicked close button."));
                            break;
                        }

                        if (!wc.isServerLogined())
                            tick_noLogin += 1;

                        if (tick_noLogin > 0 && tick_noLogin % 100 == 0)
                            CLLog.Error("www2.baidu.com:user not logined");

                        if (wc.isServerLogined() && !wc.isReadyForCrawler())
                        {
                            ++tick_mlog;
                            // Unlike the stop handler, this logs the cannot-fetch message only
                            // once, on the hundredth poll.
                            if (tick_mlog == 100)
                            {
                                CLLog.Error("www2.baidu.com:logined,cant grab page.");
                            }
                        }
                        Thread.Sleep(500);
                    }
                }
                this.Invoke(new MethodInvoker(() =>
                    {
                        SetControlEnabled(this, true);
                    }));
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }

            // An exception leaves b false, so bidExecuted ends false and the run is treated as not
            // executable.
            bidExecuted = b;

            return b;
        }

        /// <summary>
        /// Runs a single bidding pass. It builds the pool, takes the region from Region_Timing in
        /// timing mode or from cmb_Agent1 otherwise, resets and enqueues every keyword, and closes
        /// the form if the readiness check failed.
        /// </summary>
        private void execute_normal()
        {
            try
            {
                threadPool = getCustomThreadPool();
                executeYn = true;
                List<Object> workList = new List<Object>();
                bidTool.ThreadPool = threadPool;
                SharedArgCount = keywordList.Count;

                if (Mode == BidMode.Timing)
                {
                    bidTool.Region = Region_Timing;
                }
                else
                    bidTool.Region = getRegion(cmb_Agent1);

                if (keywordList != null)
                {
                    for (int i = 0, leng = keywordList.Count; i < leng; i++)
                    {
                        ValsaTiaKeywordInfo keyInfo = keywordList[i];
                        keyInfo.AllBidCnt = 0;
                        keyInfo.LastBidHistoryId = null;
                        keyInfo.BidSuccessYn = false;
                        keyInfo.Msg = null;

                        workList.Add((Object)keyInfo);
                        sumStrategyType(keyInfo);
                    }
                }

                refreshBidStatistics();

                CLLog.Error("调价的关键词个数为：" + workList.Count);
                CrawlUtil.GetInstance().Start();



                //调价按钮执行
                if (keywordList != null && keywordList.Count > 0)
                {
                    running = true;
                    // The round counter is increased here too, so a single run counts as one
                    // round.
                    roundCnt++;
                  
                    CrawlUtil.GetInstance().GetWebClient().IsBidding = true;
                  
                    threadPool.EnQueueUserWorkItem(new Amib.Threading.Func<Object, Object>(excuteBidByStrategy), workList);
                    // Same readiness test as in execute_cycle. On failure the form closes at once,
                    // without the closing handler.
                    if (!bidExecuted)
                    {
                        timer.Stop();
                        FormClosing -= closingHandler;
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Once the pool's threads end, and unless bidding was cancelled, shows the history button
        /// on the UI thread.
        /// </summary>
        private void threadPool_ThreadsAfterEnd()
        {
            if (!cancelBid)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    BidStatistics ss = BidStatistics.GetInstance();
                    int total = ss.Cnt_Total_LocRivals + ss.Cnt_Total_OptPos + ss.Cnt_Total_OptPrice;
                    int changedCnt = ss.Cnt_ascend_OptPos + ss.Cnt_Surpass + ss.Cnt_Follow + ss.Cnt_OptPrice_changed;
                    // The unchanged count is the strategy total minus the changed counters. For
                    // example, 10 counted keywords with 6 changed leave 4 unchanged.
                    int unchangedCnt = total - changedCnt;

                    btn_history.Visible = true;
                }));
            }
        }

    }
}
