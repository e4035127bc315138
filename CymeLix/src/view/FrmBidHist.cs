/*
 * Loads bid history and tracking-URL history into three DevExpress grids on worker threads, then
 * lets the user filter, export and open snapshots. The form's Load event picks a loader from
 * LoadType through getTS. That loader runs on its own thread. It fills the cache fields and
 * marshals every control change back to the UI thread through Invoke. Searches and tab switches
 * reuse those caches. Exports run on a second thread while a FrmProgress dialog shows the grid
 * views' PrintExportProgress events. Labels in pnlLabel stand in for the hidden header of the
 * nested PC/mobile tab control, and a label's Tag records which one is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using System.Drawing;
using System.IO;
using CymeLix.Entity;
using NorraTor.Entity;
using CymeLix.Dao;
using CymeLix.view.Forms;
using System.Collections;
using System.ComponentModel;
using NorraTor.Function;
using NorraTor.Common;
using DevExpress.XtraPrinting;
using System.Diagnostics;
using CymeLix.Utils.Common;

namespace CymeLix.view
{
    public partial class FrmBidHist : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Bid records whose ScheamId text begins with "4". This list is rebuilt as a BindingList
        /// on every bid load. It stays null until the first bid load, and
        /// tabControl_SelectedPageChanged relies on that null.
        /// </summary>
        private IList<ValsaTiaKeywordInfo> cache_bidHistPC = null; //PC端竞价记录
        /// <summary>
        /// Bid records whose ScheamId text does not begin with "4". It is filled in the same pass
        /// as the PC list.
        /// </summary>
        private IList<ValsaTiaKeywordInfo> cache_bidHistMobile = null; //移动端竞价记录
        /// <summary>
        /// Tracking-URL records. They are read from the DAO only while this field is null, so later
        /// loads reuse the first result.
        /// </summary>
        private IList<ObmeZoRefreshURLRecord> cache_trackingURLHist = null;
        /// <summary>
        /// Each DAO call below creates a new FrmHistory_Dao and stores it here before using it.
        /// </summary>
        private FrmHistory_Dao bidHistDao = null;
        /// <summary>
        /// Holds the most recently started background loader or search thread. Each start
        /// overwrites it, so FormClosing can reach only the latest one.
        /// </summary>
        private Thread workThread = null;
        /// <summary>
        /// Chooses the first loader run by the Load event: 2 loads tracking history, and 1 or any
        /// other value loads bid history.
        /// </summary>
        private int loadType = 1; // 1 为初始化竞价记录， 2 为初始化访问Url记录
        private FrmProgress fp = null;
        /// <summary>
        /// Full path chosen in the save dialog with ".xlsx" appended. fp_Shown hands it to the
        /// export thread.
        /// </summary>
        private string exportFileName = null;
        /// <summary>
        /// Set only in fp_Shown, so fp_FormClosing assumes the progress dialog was shown before it
        /// closes.
        /// </summary>
        private Thread exportThread = null;
        private Color greyColor;
        /// <summary>
        /// Builds the designer controls, then routes export progress from all three grid views into
        /// one handler.
        /// </summary>
        public FrmBidHist()
        {
            InitializeComponent();
            greyColor = ipt_search.ForeColor;
            // The grid's own export progress window is turned off because progress is shown in the
            // FrmProgress dialog through PrintExportProgress instead.
            this.gridView_refreshHist.OptionsPrint.AllowCancelPrintExport = true;
            this.gridView_refreshHist.OptionsPrint.ShowPrintExportProgress = false;
            this.gridViewHistoryPC.OptionsPrint.AllowCancelPrintExport = true;
            this.gridViewHistoryPC.OptionsPrint.ShowPrintExportProgress = false;
            this.gridViewHistoryMobile.OptionsPrint.AllowCancelPrintExport = true;
            this.gridViewHistoryMobile.OptionsPrint.ShowPrintExportProgress = false;
            // All three views share export_PrintExportProgress, which forwards the percentage to
            // the current progress form.
            this.gridView_refreshHist.PrintExportProgress += new ProgressChangedEventHandler(export_PrintExportProgress);
            this.gridViewHistoryPC.PrintExportProgress += new ProgressChangedEventHandler(export_PrintExportProgress);
            this.gridViewHistoryMobile.PrintExportProgress += new ProgressChangedEventHandler(export_PrintExportProgress);
            // Starts with the PC label highlighted, in the same colour that lbl_MouseEnter and
            // SelectedLblControl use, to match pageBidHisPC being the designer's selected page.
            lblHisPC.BackColor = Color.FromArgb(164, 190, 227);
        }

        /// <summary>
        /// Callers set this before the form loads. Changing it after Load has no effect, because
        /// only the Load handler reads it.
        /// </summary>
        public int LoadType
        {
            get
            {
                return loadType;
            }
            set
            {
                loadType = value;
            }
        }

        /// <summary>
        /// When this is non-empty, init_bidHistRecord preloads it into the search box and shows
        /// only the matching records on the page chosen by ScheamID.
        /// </summary>
        public string SearchKeyword { get; set; }

        /// <summary>
        /// Only its decimal text is tested: a value starting with "4" picks the PC page, and
        /// anything else picks the mobile page (e.g. 41 → PC, 14 → mobile).
        /// </summary>
        public int ScheamID { get; set; }

        /// <summary>
        /// Maps a load type to its loader: 2 gives init_trackingHistRecord, and every other value
        /// gives init_bidHistRecord. Callers start the returned delegate on a new thread.
        /// </summary>
        private System.Threading.ThreadStart getTS(int loadType)
        {
            System.Threading.ThreadStart tsWork = null;
            try
            {
                switch (loadType)
                {
                    case 1:
                         tsWork = new System.Threading.ThreadStart(init_bidHistRecord);
                        break;
                    case 2:
                        tsWork = new System.Threading.ThreadStart(init_trackingHistRecord);
                        break;
                    default:
                        tsWork = new System.Threading.ThreadStart(init_bidHistRecord);
                        break;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            return tsWork;
        }

        /// <summary>
        /// Starts the loader for LoadType on a worker thread, so the database reads do not block
        /// the form while it opens.
        /// </summary>
        private void FrmExcutionHistory_Load(object sender, EventArgs e)
        {
            try
            {
                ThreadStart workTS = getTS(loadType);
                workThread = new Thread(workTS);
                workThread.Start();
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs on a worker thread. It locks the tab control and shows the spinner, reads every
        /// account's bid history, builds an optional filtered list, then binds both grids and picks
        /// the visible page on the UI thread.
        /// </summary>
        private void init_bidHistRecord()
        {
            try
            {
                // Control access goes through Invoke because this method runs off the UI thread.
                // The tab is selected before showProgressPanel so that the bid-page buttons are
                // the ones it disables.
                this.Invoke((MethodInvoker)delegate()
                {
                    tabControl.SelectedTabPage = tabPage_bid;
                    SetControlEnabled(tabControl, false);
                    showProgressPanel(true);
                });
                // Runs outside Invoke, so the slow per-account reads do not block the UI thread.
                this.getAllLocalBidHist();

                BindingList<ValsaTiaKeywordInfo> tempList = null;
                // The filter is built here, off the UI thread, from whichever cache ScheamID
                // selects. The other grid still gets its full cache below.
                if (!string.IsNullOrEmpty(this.SearchKeyword))
                {
                    // The same "starts with 4" test as getAllLocalBidHist, so the filtered list
                    // comes from the cache holding that scheme's records.
                    if (this.ScheamID.ToString().StartsWith("4"))
                    {
                        tempList = getBindingListBySearch(this.cache_bidHistPC, this.SearchKeyword);
                    }
                    else
                    {
                        tempList = getBindingListBySearch(this.cache_bidHistMobile, this.SearchKeyword);
                    }
                }

                this.Invoke((MethodInvoker)delegate()
                {
                    SetControlEnabled(tabControl, true);
                    btn_bidSearch.Enabled = true;
                    btn_exportBidHist.Enabled = true;

                    // With a search keyword, the matching search box gets the keyword so that a
                    // later search click repeats the same filter. The mobile branch also switches
                    // the nested page, and tabBidHistory_SelectedPageChanged then moves the label
                    // highlight.
                    if (!string.IsNullOrEmpty(this.SearchKeyword))
                    {
                        if (this.ScheamID.ToString().StartsWith("4"))
                        {
                            ipt_search.Text = this.SearchKeyword;
                            gridControl_bidHistPC.DataSource = tempList;
                            gridControl_bidHistMobile.DataSource = this.cache_bidHistMobile;
                        }
                        else
                        {
                            txtHisMobile.Text = this.SearchKeyword;
                            gridControl_bidHistMobile.DataSource = tempList;
                            gridControl_bidHistPC.DataSource = this.cache_bidHistPC;
                            tabBidHistory.SelectedTabPage = pageBidHisMobile;
                        }
                    }
                    else
                    {
                        gridControl_bidHistPC.DataSource = this.cache_bidHistPC;
                        gridControl_bidHistMobile.DataSource = this.cache_bidHistMobile;
                        // Without a keyword, the current scheme decides which page opens.
                        // lbl_Click is called with a null EventArgs, which it never reads.
                        bool isPC = CymeLix.Utils.Common.SchemeUtil.GetInstance().IsPcDevice(CymeLix.Utils.Common.SchemeUtil.GetInstance().Scheme);
                        if (isPC)
                            lbl_Click(lblHisPC, null);
                        else
                            lbl_Click(lblHisMobile, null);
                    }

                    showProgressPanel(false);
                });
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs on a worker thread, like init_bidHistRecord, but for the tracking-URL tab. It is
        /// also the path taken to show the full list again when the search box is empty.
        /// </summary>
        private void init_trackingHistRecord()
        {
            try
            {
                // The page-change handler is unhooked before the tab is switched. Otherwise it
                // would see the still-null cache and start a second load. The finally block hooks
                // it back up even if loading fails.
                tabControl.SelectedPageChanged -= tabControl_SelectedPageChanged;
                this.Invoke((MethodInvoker)delegate()
                {
                    SetControlEnabled(tabControl, false);
                    tabControl.SelectedTabPage = tabPage_refresh;
                    showProgressPanel(true);
                });
                // Once the cache is filled this returns without reading again, so later calls only
                // rebind the cached list.
                GetAllTrackingHist();
                this.Invoke((MethodInvoker)delegate()
                {
                    SetControlEnabled(tabControl, true);
                    this.gridControl_refreshHist.DataSource = this.cache_trackingURLHist;
                    showProgressPanel(false);
                });
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                // Runs on the worker thread whether the load succeeded or threw.
                tabControl.SelectedPageChanged += tabControl_SelectedPageChanged;
            }
        }

        /// <summary>
        /// Shows or hides the spinner and toggles the Close button. It also toggles the search and
        /// export buttons of the top-level tab that is currently selected. Callers pass true before
        /// work and false after it.
        /// </summary>
        private void showProgressPanel(bool showYn)
        {
            try
            {
                this.progressPanel1.Visible = showYn;
                this.btn_close.Enabled = !showYn;
                // Both PC and mobile buttons change together, since they share one bid tab and one
                // spinner.
                if (tabControl.SelectedTabPage == tabPage_bid)
                {
                    this.btn_bidSearch.Enabled = this.btnHisMobile.Enabled = !showYn;
                    this.btn_exportBidHist.Enabled = this.btnExportMobile.Enabled = !showYn;
                }
                else
                {
                    this.btn_searchRefreshHist.Enabled = !showYn;
                    this.btn_exportRefreshHist.Enabled = !showYn;
                    // Hiding old rows while the spinner shows means a failed reload leaves an
                    // empty grid rather than stale data.
                    if (showYn)
                    {
                        gridControl_refreshHist.DataSource = null;
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Rebuilds both bid caches from scratch. For every account in GlobalSetting.AccountList,
        /// it reads the local history and splits the records by ScheamId. With a null or empty
        /// account list, both caches end up empty but non-null.
        /// </summary>
        private void getAllLocalBidHist()
        {
            // The caches are created before the try, so they are non-null even if a read throws.
            // Records added before the failure stay in them.
            cache_bidHistPC = new BindingList<ValsaTiaKeywordInfo>();
            cache_bidHistMobile = new BindingList<ValsaTiaKeywordInfo>();
            try
            {
                string accName = null;
                ZallaBexInfo accInfo = null;
                ValsaTiaKeywordInfo newKeyword ;
                BindingList<ValsaTiaKeywordInfo> accBindingList = null;
                IList<ZallaBexInfo> accCacheList = GlobalSetting.AccountList;
                // A null account list skips all reads and leaves the two empty lists.
                if (accCacheList != null)
                {
                    for (int i = 0, j = accCacheList.Count; i < j; i++)
                    {
                        accInfo = accCacheList[i];
                        accName = accInfo.Accname;
                        accBindingList = getAccLocalHist(accName);
                        if (accBindingList != null && accBindingList.Count > 0)
                        {
                            for (int k =0,l=accBindingList.Count; k<l;k++)
                            {
                                newKeyword = accBindingList[k];
                                // Records are split on the decimal text of ScheamId: 4001 goes to
                                // the PC list, while 1004 or -1 goes to the mobile list.
                                if (newKeyword.ScheamId.ToString().StartsWith("4"))
                                {
                                    cache_bidHistPC.Add(newKeyword);
                                }
                                else
                                {
                                    cache_bidHistMobile.Add(newKeyword);
                                }
                            }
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
        /// Builds the tracking-URL cache once from the current user's accounts. Each DataTable row
        /// becomes one record, and the columns are renamed to grid field names. Later calls do
        /// nothing while the cache is non-null.
        /// </summary>
        private void GetAllTrackingHist()
        {
            try
            {
                // The cache is assigned before the reads, so a failure partway leaves a partial
                // list that later calls will not refill.
                if (this.cache_trackingURLHist == null)
                {
                    this.cache_trackingURLHist = new List<ObmeZoRefreshURLRecord>();
                    DataTable dt = null;
                    ObmeZoRefreshURLRecord refreshURLRecord = null;
                    string accName = null;
                    string planName = null;
                    string unitName = null;
                    string keyWordName = null;
                    string matchType = null;
                    string url = null;
                    string trackingURL = null;
                    string oldURL = null;
                    string newURL = null;
                    string status = null;
                    string price = null;
                    int refreshResult = 0;
                    DateTime executeTime=new DateTime();
                    var workingAccounts = NorraTor.Common.UserInfoHelper.GetInstance().Account.CurUserAccountInfo;
                    foreach (var account in workingAccounts)
                    {
                        // Accounts whose SE is not SEType.SMB_SEMPC are skipped, so only those
                        // accounts contribute tracking rows.
                        if (account.SE != (int)SEType.SMB_SEMPC)
                            continue;
                        bidHistDao = new FrmHistory_Dao();
                        dt = bidHistDao.GetTrackingURLHist(account.Accid);
                        if (dt != null)
                        {
                            accName = account.Accname;
                            foreach (DataRow row in dt.Rows)
                            {
                                planName = row["des1"].ToString();
                                unitName = row["des2"].ToString();
                                keyWordName = row["des3"].ToString();
                                matchType = GlobalSetting.TransMatchType(row["matchType"].ToString());
                                url = row["url"].ToString();
                                oldURL = row["preTrackingURL"].ToString();
                                newURL = row["postTrackingURL"].ToString();
                                // The post-change tracking URL is shown when present, otherwise
                                // the pre-change one. An empty postTrackingURL with preTrackingURL
                                // "a" shows "a".
                                trackingURL = string.IsNullOrEmpty(newURL) ? oldURL : newURL;
                                status = row["status"].ToString();
                                // A result that fails to parse becomes 0. The record then shows as
                                // failed, because only exactly 1 counts as success.
                                int.TryParse(row["result"].ToString(), out refreshResult);
                                price = row["price"].ToString();
                                // A failed parse sets executeTime to DateTime.MinValue. Because
                                // TryParse always assigns its out argument, no row keeps the
                                // previous row's time.
                                DateTime.TryParse(row["executeTime"].ToString(), out executeTime);

                                refreshURLRecord = new ObmeZoRefreshURLRecord();
                                refreshURLRecord.AccName = accName;
                                refreshURLRecord.PlanName = planName;
                                refreshURLRecord.UnitName = unitName;
                                refreshURLRecord.Name = keyWordName;
                                refreshURLRecord.MatchType = matchType;
                                refreshURLRecord.Price=price;
                                refreshURLRecord.RealURL = url;
                                refreshURLRecord.URL = trackingURL;
                                refreshURLRecord.Status = status;
                                refreshURLRecord.IsRefreshSuccess = refreshResult == 1 ? "成功" : "失败";
                                refreshURLRecord.RefreshTime = executeTime;
                                this.cache_trackingURLHist.Add(refreshURLRecord);
                            }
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
        /// Reads one account's local bid execution history and maps each row to a
        /// ValsaTiaKeywordInfo. It returns an empty list when the DAO returns null, and it returns
        /// the rows mapped so far if a conversion throws.
        /// </summary>
        private BindingList<ValsaTiaKeywordInfo> getAccLocalHist(string accName)
        {
            BindingList<ValsaTiaKeywordInfo> rtnList = new BindingList<ValsaTiaKeywordInfo>();
            try
            {
                // A fresh DAO is created per account, and the field keeps the latest one.
                bidHistDao = new FrmHistory_Dao();
                DataTable dt = bidHistDao.GetLocalExeHist(accName);
                if (dt != null)
                {
                    int strategyType = -1;
                    int resultBidYn = -1;
                    int scheamId = -1;
                    string bidStrategyInfo = null;
                    float maxBid = 0;
                    ValsaTiaKeywordInfo localBidInfo=null;
                    foreach (DataRow row in dt.Rows)
                    {
                        localBidInfo = new ValsaTiaKeywordInfo();
                        localBidInfo.AccName = accName;
                        localBidInfo.PID = row["src1"].ToString();
                        localBidInfo.UID = row["src2"].ToString();
                        localBidInfo.KID = row["src3"].ToString();
                        DateTime excuteTime = DateTime.Now;
                        // TryParse assigns its out argument even on failure, so an unparseable
                        // time becomes DateTime.MinValue rather than the DateTime.Now set just
                        // above.
                        DateTime.TryParse(row["excuteTime"].ToString(), out excuteTime);
                        localBidInfo.ExcuteTime = excuteTime;
                        localBidInfo.LastBid = Convert.ToDouble(row["originalBid"]);
                        localBidInfo.CurrentBid = Convert.ToDouble(row["afterwardBid"]);
                        localBidInfo.LastRankInfo = row["originalRank"].ToString();
                        localBidInfo.CurrentRankInfo = row["afterwardRank"].ToString();
                        // A DBNull path is stored as null. RowCellClick and the unbound SnapShot
                        // column both treat null or empty as "no snapshot".
                        localBidInfo.LocalHtmlPath = row["resultHtmlFilePath"] is DBNull ? null : row["resultHtmlFilePath"].ToString();
                        localBidInfo.PlanName = row["des1"].ToString();
                        localBidInfo.UnitName = row["des2"].ToString();
                        localBidInfo.Name = row["des3"].ToString();
                        localBidInfo.PriceRatio = Convert.ToDouble(row["ratio"]);
                        localBidInfo.Msg = !row.IsNull("msg") ? row["msg"].ToString() : string.Empty;
                        localBidInfo.AgentName = row["region"].ToString();
                        // An unparseable scheamId becomes 0. Because "0" does not start with "4",
                        // such a record lands in the mobile cache.
                        int.TryParse(row["scheamId"].ToString(), out scheamId);
                        localBidInfo.ScheamId = scheamId;

                        strategyType = Convert.ToInt32(row["strategyType"]);
                        bidStrategyInfo = row["strategyInfo"].ToString();
                        // MaxBid is set only when the strategy XML yields a strategy object. An
                        // unparseable maxBid is stored as 0.
                        localBidInfo.BidStrategy = Convertor.GetInstance().GetStrategyByXML(bidStrategyInfo);
                        if (localBidInfo.BidStrategy != null)
                        {
                            float.TryParse(row["maxBid"].ToString(), out maxBid);
                            localBidInfo.BidStrategy.MaxBid = maxBid;
                        }
                        // Only the value 1 means success. 0, other numbers, or unparseable text
                        // all give false.
                        int.TryParse(row["bidSuccessYn"].ToString(), out resultBidYn);
                        if (resultBidYn == 1)
                            localBidInfo.BidSuccessYn = true;
                        else
                            localBidInfo.BidSuccessYn = false;

                        rtnList.Add(localBidInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            return rtnList;
        }

        /// <summary>
        /// Runs on a worker thread. It filters the tracking cache to records whose keyword equals
        /// the search box text, ignoring case and surrounding spaces, and binds the result. No
        /// match gives an empty grid.
        /// </summary>
        private void GetCurKeywordHist()
        {
            try
            {
                this.Invoke((MethodInvoker)delegate()
                {
                    showProgressPanel(true);
                });
                BindingList<ObmeZoRefreshURLRecord> refreshURLRecordBinding = new BindingList<ObmeZoRefreshURLRecord>();
                if (this.cache_trackingURLHist != null)
                {
                    foreach (ObmeZoRefreshURLRecord refreshURLRecord in this.cache_trackingURLHist)
                    {
                        // This is a whole-value match after Trim and ToLower: " Shoes " matches
                        // "shoes" but not "red shoes".
                        if (refreshURLRecord.Name.Trim().ToLower() == this.ipt_Refresh.Text.Trim().ToLower())
                        {
                            refreshURLRecordBinding.Add(refreshURLRecord);
                        }
                    }
                }
                this.Invoke((MethodInvoker)delegate()
                {
                    this.gridControl_refreshHist.DataSource = refreshURLRecordBinding;
                    
                });
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                this.Invoke((MethodInvoker)delegate()
                {
                    showProgressPanel(false);
                });
            }
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Aborts the background thread last stored in workThread, so a load still running does not
        /// Invoke on the closing form.
        /// </summary>
        private void FrmExcutionHistory_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (workThread != null)
                    workThread.Abort();
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        #region "竞价记录处理"
        /// <summary>
        /// Runs the bid search on a worker thread. Both the PC and the mobile search buttons are
        /// wired here, and doBidHistSearch decides which one applies from the selected nested page.
        /// </summary>
        private void btn_search_Click(object sender, EventArgs e)
        {
            try
            {
                workThread = new Thread(new ThreadStart(doBidHistSearch));
                workThread.Start();
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Filters the cache of the visible nested page by its own search box. The placeholder text
        /// or an empty box rebinds the full cache instead.
        /// </summary>
        private void doBidHistSearch()
        {
            try
            {
                this.Invoke((MethodInvoker)delegate()
                {
                    showProgressPanel(true);
                });
                IList<ValsaTiaKeywordInfo> blist = null;
                if (this.tabBidHistory.SelectedTabPage == pageBidHisPC)
                {
                    // The placeholder text counts as no search, so the full PC cache is bound.
                    if (!string.IsNullOrEmpty(this.ipt_search.Text) && this.ipt_search.Text != "请输入关键词")
                        blist = getBindingListBySearch(cache_bidHistPC, this.ipt_search.Text);
                    else
                        blist = cache_bidHistPC;
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.txtHisMobile.Text) && this.txtHisMobile.Text != "请输入关键词")
                        blist = getBindingListBySearch(cache_bidHistMobile, this.txtHisMobile.Text);
                    else
                        blist = cache_bidHistMobile;
                }
                // The page is checked again on the UI thread so that the list goes to the grid of
                // the page that is now visible.
                this.Invoke((MethodInvoker)delegate()
                {
                    if (this.tabBidHistory.SelectedTabPage == pageBidHisPC)
                    {
                        this.gridControl_bidHistPC.DataSource = blist;
                    }
                    else
                    {
                        this.gridControl_bidHistMobile.DataSource = blist;
                    }
                });
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            finally
            {
                this.Invoke((MethodInvoker)delegate()
                {
                    showProgressPanel(false);
                });
            }
        }

        /// <summary>
        /// Returns a new BindingList of the records whose Name equals the keyword, ignoring case.
        /// It does not trim, so "shoes " does not match "shoes". A null cache or no match gives an
        /// empty list.
        /// </summary>
        private BindingList<ValsaTiaKeywordInfo> getBindingListBySearch(IList<ValsaTiaKeywordInfo> cacheHis, string searcKeyword)
        {

            BindingList<ValsaTiaKeywordInfo> blist = new BindingList<ValsaTiaKeywordInfo>();
            if (cacheHis != null)
            {
                ValsaTiaKeywordInfo keywordInfo = null;

                for (int i = 0, j = cacheHis.Count; i < j; i++)
                {
                    keywordInfo = cacheHis[i];
                    // A whole-name comparison, not a substring search.
                    if (keywordInfo.Name.ToLower() == searcKeyword.ToLower())
                    {
                        blist.Add(keywordInfo);
                    }
                }
            }
            return blist;
        }

        /// <summary>
        /// Handles clicks on either bid grid. A click in the snapshot column opens the saved result
        /// page of the first selected row, if that file exists.
        /// </summary>
        private void gridViewHistory_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
               // The column is identified by its caption, which both bid views give to their
               // SnapShot column.
               if(e.Column.Caption=="快照")
               {
                    int[] rowSelect = view.GetSelectedRows();
                    if (rowSelect != null)
                    {
                        int rowSize = rowSelect.Length;
                        ValsaTiaKeywordInfo bidRow=null;
                        string fileName = string.Empty;

                        // Only the first selected row is used: the loop breaks after one pass.
                        for (int i = 0; i < rowSize; i++)
                        {
                            bidRow = view.GetRow(rowSelect[i]) as ValsaTiaKeywordInfo;
                            fileName = bidRow.LocalHtmlPath;
                            break;
                        }

                        // The file is opened in the browser, as the program's web pages are, and only
                        // when the path exists on disk (Mono's shell execute opens no document); the full
                        // path is given, as the saved one may hold backslashes.
                        if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                            GlobalSetting.ForwardToWeb(Path.GetFullPath(fileName));
                    }
               }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        #endregion

        /// <summary>
        /// Enter starts a search as if the button were clicked. The null sender is harmless because
        /// btn_search_Click ignores it.
        /// </summary>
        private void ipt_search_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btn_search_Click(null, null);
            }
        }

        /// <summary>
        /// Clears the placeholder on the first click and switches to the dark text colour. All
        /// three search boxes share this handler.
        /// </summary>
        private void ipt_search_Click(object sender, EventArgs e)
        {
            TextBox ipt = sender as TextBox;
            if (ipt.Text == "请输入关键词")
            {
                ipt.Text = string.Empty;
                ipt.ForeColor = Color.FromArgb(51, 51, 51);
            }
        }

        /// <summary>
        /// Restores the placeholder text and its grey colour, matching the designer's initial
        /// ForeColor, when a box is left empty.
        /// </summary>
        private void ipt_search_Leave(object sender, EventArgs e)
        {
            TextBox ipt = sender as TextBox;
            if (string.IsNullOrEmpty(ipt.Text))
            {
                ipt.Text = "请输入关键词";
                ipt.ForeColor = Color.FromArgb(153, 153, 153);
            }
        }

        /// <summary>
        /// Picks a default file name from the clicked export button's Name. After the dialog is
        /// confirmed, it stores the path and shows a modal FrmProgress; the export itself starts
        /// from fp_Shown.
        /// </summary>
        private void btn_export_Click(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.SimpleButton btn=sender as DevExpress.XtraEditors.SimpleButton;
            SaveFileDialog sfd = new SaveFileDialog();
            if (btn.Name == "btn_exportBidHist")
            {
                sfd.Filter = "*.xslx|";
                sfd.FileName = "竞价历史_PC端_" + DateTime.Now.Date.ToString("yyyyMMdd");
            }
            else if (btn.Name == "btnExportMobile")
            {
                sfd.Filter = "*.xslx|";
                sfd.FileName = "竞价历史_移动端_" + DateTime.Now.Date.ToString("yyyyMMdd");
            }
            else if (btn.Name == "btn_exportRefreshHist")
            {
                sfd.Filter = "*.xslx|";
                sfd.FileName = "添加追踪代码记录_" + DateTime.Now.Date.ToString("yyyyMMdd");
            }
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // ".xlsx" is always appended, so a chosen name "report" becomes "report.xlsx", and
                // "report.xlsx" becomes "report.xlsx.xlsx".
                string fileName = sfd.FileName + ".xlsx";
                exportFileName = fileName;
                fp = new FrmProgress("导出");
                fp.Shown += new EventHandler(fp_Shown);
                fp.FormClosing += fp_FormClosing;

                // This call blocks until the progress dialog closes. In the meantime fp_Shown
                // starts the export thread.
                fp.ShowDialog();
            }
        }

        /// <summary>
        /// If the progress dialog closes before it reports IsDone, the export thread is aborted. A
        /// finished export is left alone.
        /// </summary>
        void fp_FormClosing(object sender, FormClosingEventArgs e)
        {
            System.Threading.ThreadState tState = exportThread.ThreadState;

            FrmProgress fpsender = sender as FrmProgress;
            // Uses the form's IsDone flag, not the thread state, to decide whether the export
            // finished.
            if (fpsender != null && !fpsender.IsDone)
            {
                exportThread.Abort();
            }
        }

        /// <summary>
        /// The export starts only after the progress dialog is visible, so progress events always
        /// have a shown form to update.
        /// </summary>
        void fp_Shown(object sender, EventArgs e)
        {
            //导出
            try
            {
                exportThread = new Thread(new ParameterizedThreadStart(exportHist));
                exportThread.Start(this.exportFileName);
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Forwards each grid export percentage to the current progress form. Errors are logged,
        /// not thrown.
        /// </summary>
        private void export_PrintExportProgress(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                fp.AddProgress(e.ProgressPercentage);
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Runs on the export thread. It writes the grid that is currently visible to the given
        /// xlsx path, picking the nested PC or mobile grid when the bid tab is selected.
        /// </summary>
        private void exportHist(object obj)
        {
            try
            {
                string fileName = obj as string;

                // TextExportMode.Text writes cells as displayed text, so the "c2" currency columns
                // keep their formatted form.
                XlsxExportOptions xo = new XlsxExportOptions(TextExportMode.Text);
                // The grid is chosen from the tabs selected at export time, not from the button
                // that was clicked.
                if (tabControl.SelectedTabPage == tabPage_refresh)
                    this.gridControl_refreshHist.ExportToXlsx(fileName, xo);
                else if (tabControl.SelectedTabPage == tabPage_bid)
                {
                    if (tabBidHistory.SelectedTabPage == pageBidHisPC)
                    {
                        this.gridControl_bidHistPC.ExportToXlsx(fileName, xo);
                    }
                    else
                    {
                        this.gridControl_bidHistMobile.ExportToXlsx(fileName, xo);
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }

        }

        /// <summary>
        /// Loads a top-level tab's data the first time it is shown: a tab is reloaded only while
        /// its cache is still null.
        /// </summary>
        private void tabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            ThreadStart tsWork;
            if (e.Page == tabPage_bid)
            {
                // The PC cache is null only before the first bid load, for example when the form
                // opened with LoadType 2.
                if (this.cache_bidHistPC == null)
                {
                    tsWork = getTS(1);
                    workThread = new Thread(tsWork);
                    workThread.Start();
                }
            }
            else if (e.Page == tabPage_refresh)
            {
                if (this.cache_trackingURLHist == null)
                {
                    tsWork = getTS(2);
                    workThread = new Thread(tsWork);
                    workThread.Start();
                }
            }
        }

        /// <summary>
        /// An empty box or the placeholder reruns the tracking loader, which rebinds the full
        /// cached list. Any other text filters through GetCurKeywordHist.
        /// </summary>
        private void btn_searchRefreshHist_Click(object sender, EventArgs e)
        {
            try
            {
                string searchText = this.ipt_Refresh.Text;
                ThreadStart tsWork;
                // Both the empty and the placeholder cases lead to the same full reload.
                if (!string.IsNullOrEmpty(searchText))
                {
                    if (searchText == "请输入关键词")
                    {
                        tsWork = getTS(2);
                        workThread = new Thread(tsWork);
                        workThread.Start();
                    }
                    else
                    {
                        this.workThread = new Thread(new ThreadStart(GetCurKeywordHist));
                        workThread.Start();
                    }
                }
                else
                {
                    tsWork = getTS(2);
                    workThread = new Thread(tsWork);
                    workThread.Start();
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        #region "禁用控制窗体"

        /// <summary>
        /// Win32 window-style access used to disable a control at the window level.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll ", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int wndproc);
        [System.Runtime.InteropServices.DllImport("user32.dll ", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        public const int GWL_STYLE = (-16);
        public const int WS_DISABLED = 0x8000000;
        /// <summary>
        /// Sets or clears the WS_DISABLED style bit on the control's native handle. This greys out
        /// the tab control without changing its Enabled property.
        /// </summary>
        public void SetControlEnabled(Control c, bool enabled)
        {
            if (enabled)
            {
                // Clears only the disabled bit. For example, style 0x58010000 becomes 0x50010000.
                SetWindowLong(c.Handle, GWL_STYLE, ~WS_DISABLED & GetWindowLong(c.Handle, GWL_STYLE));
            }
            else
            {
                // Adds WS_DISABLED to the current style. For example, 0x50010000 becomes
                // 0x58010000.
                SetWindowLong(c.Handle, GWL_STYLE, WS_DISABLED + GetWindowLong(c.Handle, GWL_STYLE));
            }
        }
        #endregion
        #region "获取历史记录图片"
        /// <summary>
        /// Supplies the unbound SnapShot column of either bid view with the row's saved HTML path.
        /// The cell's hyperlink text then reads from the designer's repository item.
        /// </summary>
        private void gridViewHistory_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            DevExpress.XtraGrid.GridControl gridcontrol=null;
            DevExpress.XtraGrid.Views.Grid.GridView gcView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (gcView.Name == "gridViewHistoryPC")
            {
                gridcontrol = this.gridControl_bidHistPC;
            }
            else
            {
                gridcontrol = this.gridControl_bidHistMobile;
            }
            // The event can fire before any list is bound.
            if (gridcontrol.DataSource == null)
                return;
            if (e.Column.FieldName == "SnapShot" && e.IsGetData)
            {
                // The cast expects a BindingList, which both caches and every filtered list are.
                // ListSourceRowIndex indexes the bound list, not the date-sorted visible order.
                string localpath = (gridcontrol.DataSource as BindingList<ValsaTiaKeywordInfo>)[e.ListSourceRowIndex].LocalHtmlPath;
                if (!string.IsNullOrEmpty(localpath))
                    e.Value = localpath;
            }
        }
        #endregion

        /// <summary>
        /// Highlights a label under the mouse in the same colour used to mark the selected label.
        /// </summary>
        private void lbl_MouseEnter(object sender, EventArgs e)
        {
            Label lbl = sender as Label;
            lbl.BackColor = Color.FromArgb(164, 190, 227);
        }

        /// <summary>
        /// Removes the hover highlight unless the label is the selected one, which
        /// SelectedLblControl marks with Tag "true".
        /// </summary>
        private void lbl_MouseLeave(object sender, EventArgs e)
        {
            Label lbl = sender as Label;
            if (lbl.Tag != null && lbl.Tag.ToString() == "true")
                return;
            lbl.BackColor = SystemColors.Control;
        }

        /// <summary>
        /// Makes the clicked label current and shows its page. Changing the page raises
        /// tabBidHistory_SelectedPageChanged, which marks the same label again.
        /// </summary>
        private void lbl_Click(object sender, EventArgs e)
        {
            Label lbl = sender as Label;
            SelectedLblControl(lbl);
            if (lbl.Name == "lblHisPC")
            {
                tabBidHistory.SelectedTabPage = pageBidHisPC;
            }
            else
            {
                tabBidHistory.SelectedTabPage = pageBidHisMobile;
            }
        }

        /// <summary>
        /// Resets every label in pnlLabel to the normal colour with Tag "false", then highlights
        /// the given one and tags it "true". The label highlight works as the tab header because
        /// ShowTabHeader is off.
        /// </summary>
        private void SelectedLblControl(Label lbl)
        {
            Label tempLbl = null;
            foreach (Control control in this.pnlLabel.Controls)
            {
                if (control is Label)
                {
                    tempLbl = control as Label;
                    // The separator line is skipped so that it keeps its own grey colour.
                    if (tempLbl.Name == "lblSeparate")
                        continue;
                    tempLbl.BackColor = SystemColors.Control;
                    tempLbl.Tag = "false";
                }
            }
            lbl.BackColor = Color.FromArgb(164, 190, 227);
            lbl.Tag = "true";
        }

        /// <summary>
        /// Keeps the label highlight in step when code changes the nested page, as
        /// init_bidHistRecord does for a mobile search.
        /// </summary>
        private void tabBidHistory_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (tabBidHistory.SelectedTabPage == pageBidHisPC)
            {
                SelectedLblControl(lblHisPC);                
            }
            else
            {
                SelectedLblControl(lblHisMobile);
            }
        }
    }
}
