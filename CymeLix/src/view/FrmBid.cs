/*
 * Sets up and drives a DevExpress bid-execution dialog. The constructor builds one summary row per
 * non-paused account between a select-all header row and a totals row, and fills the interval,
 * region and proxy combo boxes. The Mode property switches the window title and tab page between
 * normal, cycle and timed bidding. Header and row checkboxes keep each other in step by detaching
 * the opposite handler while they write. A one-second timer callback starts a bid when the daily
 * or custom time matches, and load_cycle loads the current scheme's keywords before enabling the
 * cycle button.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;

using System.Windows.Forms;
using log4net;

using DevExpress;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;

using NorraTor.Common;
using NorraTor.Entity;
using NorraTor.RENTETIX;
using NorraTor.Function;
using NorraTor.Interface;
using CymeLix.config;
using CymeLix.Controls;
using CymeLix.Entity;
using CymeLix.Dao;
using CymeLix.Utils.Biz;
using CymeLix.Utils.Biz.Bid;
using CymeLix.Utils.Common;
using GarraVia.Entity;
using GarraVia;

namespace CymeLix.view
{
    public partial class FrmBid : DevExpress.XtraEditors.XtraForm
    {

        #region 私有变量
       
        //竞价工具已完成的标志
        private bool isBidCompleted = false;
 
        //放置当前调价方案的关键词
        private List<ValsaTiaKeywordInfo> keywordList = new List<ValsaTiaKeywordInfo>();
        
        //调价工具
        private BidTool bidTool = null;
        
        //需要调价的总数
        private int totalCnt = 0; 
        
        //工作线程
        private Thread workThread = null; 
        
        //线程加载线程
        private Thread loadThread = null;
        
        /// <summary>
        /// Set once when the field is initialised, to the moment the form object is created.
        /// </summary>
        private DateTime execute_startTime = System.DateTime.Now;
        private ThreadPoolUtil threadPool = null;
        private bool running = false;
        /// <summary>
        /// Summary row control per account name, holding only accounts that are not paused; filled
        /// by initAllStrateyInfos and read by the checkbox handlers and computeAllStrategyStatics.
        /// </summary>
        private Dictionary<string,AccStrategyInfoPnl> strategyPnlDic = null;
        /// <summary>
        /// Keyword lists per account name. Every key here must also be a key of strategyPnlDic,
        /// because computeAllStrategyStatics looks the row up by the same name without checking.
        /// </summary>
        private Dictionary<string,IList<ValsaTiaKeywordInfo>> strategyDic = null;
        /// <summary>
        /// Delegates built once in the constructor. initTop subscribes allCheckHandler, and
        /// item_CheckedChanged detaches and reattaches that same instance so it can be removed.
        /// </summary>
        private AccStrategyInfoPnl.ChangedEvent itemChangedHandler = null;
        private AccStrategyInfoPnl.ChangedEvent allCheckHandler = null;
        /// <summary>
        /// Attached to the shared BidTool's AfterBid and BeforeBid events when load_cycle first
        /// creates it.
        /// </summary>
        private ExecutionCompleted oneBidCompletedEvent = null;
        private ExecutionStarted oneBidStartedEvent = null;

        /// <summary>
        /// Proxy entries from ProxyConfig; initProxy adds their region names to both region combo
        /// boxes.
        /// </summary>
        private Dictionary<string, AGProxy> proxyDic = null;
        /// <summary>
        /// Descriptions of the region items that InitRemoteRegions put into cmb_Agent1, stored as
        /// both key and value so initProxy can skip proxy regions already listed.
        /// </summary>
        private Dictionary<string, string> defaultRegions = null;
        
        
        private bool executeYn = false;
        private readonly object displayLock = new object();
        private bool savedStrategyYn = true;
        private bool executeFromOther = false; //是否从其他模块得出关键词进行竞价
        private string startBidMsgFormat = "{0} {1} 开始竞价\r\n";
        private string bidFailedMsgFormat = "{0} {1} {2}\r\n";
        private string bidSuccessMsgFormat = "{0} {1} 竞价成功\r\n";
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, which is why timer_Elapsed
        /// reads the checkboxes through Invoke.
        /// </summary>
        private System.Timers.Timer timer = null;
        private bool bidInstantly = false; //是否立即竞价

        
        /// <summary>
        /// Each of these formats takes one count argument in place of {0}.
        /// </summary>
        private string str_posAscText = "排名上调{0}个";
        private string str_posUnchangedText = "排名不变{0}个";
        private string str_priceUnchangedText = "价格不变{0}个";
        private string str_priceChangedText = "价格已优化{0}个";
        private string str_surpassRivalsText = "超过竞争对手{0}个";
        private string str_followRivalsText = "跟随竞争对手{0}个";

        //用户点是否点击了取消
        private bool b_isCanceled = false;
        private bool b_isUnForbidden = true;
        //统计总共执行的轮次
        private int bidSectionCnt = 5;
        private int roundCnt = 0;
        private BidMode mode = BidMode.Normal;
        /// <summary>
        /// Maps each interval label shown in cmb_Internal to its length in milliseconds.
        /// </summary>
        private Dictionary<string, int> internalDic = null;
        private bool cancelBid = false;
        private bool bidFromBatchBid = false;
        /// <summary>
        /// The initial value 4 is replaced in the constructor by the scheme currently held by
        /// SchemeUtil.
        /// </summary>
        private int initSchemeId = 4;
        private bool bidExecuted = false;

        /// <summary>
        /// Kept in fields so the exact delegate instances attached to the region combo boxes stay
        /// reachable after initRemoteRegion.
        /// </summary>
        private System.EventHandler cmb_selectedChanged1;
        private System.EventHandler cmb_selectedChanged2;
        /// <summary>
        /// Handler instance attached to FormClosing in the constructor.
        /// </summary>
        private System.Windows.Forms.FormClosingEventHandler closingHandler;
        #endregion

        #region 控件
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage tabPage1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
        private DevExpress.XtraTab.XtraTabPage tabPage_execute;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.SimpleButton btn_history;
        private DevExpress.XtraEditors.SimpleButton btn_closeCancel;
        private DevExpress.XtraEditors.SimpleButton btn_execute;
        private DevExpress.XtraTab.XtraTabPage tabPage_cycleBid;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.SimpleButton btn_cycleExecute;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        private DevExpress.XtraEditors.LabelControl lb_proxyMsg1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmb_Agent1;
        private DevExpress.XtraEditors.LabelControl lb_hostDomain1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.PanelControl panelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.SimpleButton btn_cancel1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraTab.XtraTabControl tc_bidInfo;
        private DevExpress.XtraTab.XtraTabPage tc_bidInfo_tbFirst;
        private System.Windows.Forms.TextBox displayBox1;
        private DevExpress.XtraTab.XtraTabPage tc_bidInfo_tbSecond;
        private System.Windows.Forms.TextBox displayBox2;
        private System.Windows.Forms.Panel panel7;
        private DevExpress.XtraEditors.PanelControl panelControl5;
        private DevExpress.XtraEditors.TextEdit txt_finish;
        private DevExpress.XtraEditors.TextEdit textEdit10;
        private DevExpress.XtraEditors.PanelControl panelControl9;
        private DevExpress.XtraEditors.TextEdit txt_price_unchanged;
        private DevExpress.XtraEditors.TextEdit txt_price_changed;
        private DevExpress.XtraEditors.TextEdit txt_OptPrice_finish;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private DevExpress.XtraEditors.TextEdit txt_follow_unchange;
        private DevExpress.XtraEditors.TextEdit txt_surpass_unchange;
        private DevExpress.XtraEditors.TextEdit txt_posUnchange;
        private DevExpress.XtraEditors.TextEdit textEdit47;
        private DevExpress.XtraEditors.TextEdit txt_follow;
        private DevExpress.XtraEditors.TextEdit txt_surpass;
        private DevExpress.XtraEditors.TextEdit txt_posAsc;
        private DevExpress.XtraEditors.TextEdit textEdit53;
        private DevExpress.XtraEditors.TextEdit txt_locRivals_finish;
        private DevExpress.XtraEditors.TextEdit txt_optPos_finish;
        private DevExpress.XtraEditors.TextEdit textEdit59;
        private DevExpress.XtraEditors.TextEdit textEdit62;
        private DevExpress.XtraEditors.TextEdit textEdit63;
        private DevExpress.XtraEditors.TextEdit textEdit46;
        private DevExpress.XtraEditors.TextEdit textEdit51;
        private DevExpress.XtraEditors.TextEdit textEdit56;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private DevExpress.XtraEditors.TextEdit txt_inerval;
        private DevExpress.XtraEditors.TextEdit textEdit5;
        private DevExpress.XtraEditors.TextEdit txt_finish_time;
        private DevExpress.XtraEditors.TextEdit txt_finish_cap;
        private DevExpress.XtraEditors.TextEdit txt_execute_startTime;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.ProgressBarControl progressBar;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.PanelControl panelControl10;
        private System.Windows.Forms.Panel pnl_bottom;
        private CymeLix.Controls.AccStrategyInfoPnl accStrategyInfoBottom;
        private System.Windows.Forms.Panel pnl_strategy;
        private System.Windows.Forms.Panel pnl_top;
        private CymeLix.Controls.AccStrategyInfoPnl accStrategyInfoTop;
        private DevExpress.XtraEditors.PanelControl panelControl11;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmb_Internal;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl lb_proxyMsg2;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmb_Agent2;
        private DevExpress.XtraEditors.LabelControl lb_hostDomain2;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.PanelControl panelControl12;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.PanelControl panelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private System.Windows.Forms.Label lb_cycleBidMsg;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.PanelControl panelControl17;
        private DevExpress.XtraEditors.LabelControl lbSchemeCap1;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.PanelControl panelControl18;
        private DevExpress.XtraEditors.LabelControl lbSchemeCap2;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit2;
        private DevExpress.XtraEditors.PictureEdit pictureEdit3;
        private System.Windows.Forms.LinkLabel lb_selectScheme1;
        private DevExpress.XtraEditors.LabelControl lb_noStrategyInScheme;
        private System.Windows.Forms.LinkLabel lb_selectScheme2;
        private DevExpress.Utils.ToolTipController toolTipController1;
        #endregion

        #region 定时竞价
        #region API 函数定义
        /// <summary>
        /// Win32 calls to read and write a window's style bits through a window handle.
        /// </summary>
        [DllImport("user32.dll ", EntryPoint = "SetWindowLong")]
        private static extern Int32 SetWindowLong(IntPtr hWnd, int nIndex, Int32 wndproc);
        [DllImport("user32.dll ", EntryPoint = "GetWindowLong")]
        private static extern Int32 GetWindowLong(IntPtr hWnd, int nIndex); 
        #endregion

        /// <summary>
        /// GWL_STYLE is the Win32 index that selects the window style for Get/SetWindowLong, and
        /// WS_DISABLED is the style bit that marks a window as disabled.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const Int32 WS_DISABLED = 0x8000000;
        private RemoteRegion regionTiming;
        private int schemeTiming;
        /// <summary>
        /// 定时竞价的时候使用的远程地区
        /// </summary>
        public RemoteRegion Region_Timing
        {
            get { return regionTiming; }
            set { regionTiming = value; }
        }
        /// <summary>
        /// 定时竞价使用的方案
        /// </summary>
        public int Scheme_Timing
        {
            get { return schemeTiming; }
            set { schemeTiming = value; }
        }
        #endregion

        public bool BidFromBatchBid
        {
            get { return bidFromBatchBid; }
            set { bidFromBatchBid = value; }
        }

        /// <summary>
        /// Setting Mode also changes the window title and the selected tab page; a value other than
        /// the three handled modes stores the mode and leaves the UI as it is.
        /// </summary>
        public BidMode Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
                // Only cycle mode shows the second bid-info tab page; normal and timed mode hide
                // it.
                if (value == BidMode.Cycle)
                {
                    this.Text = "循环竞价";
                    this.xtraTabControl1.SelectedTabPage = this.tabPage_cycleBid;
                    this.tc_bidInfo_tbSecond.PageVisible = true;
                }
                else if (value == BidMode.Normal)
                {
                    this.Text = "执行方案";
                    this.xtraTabControl1.SelectedTabPage = this.tabPage1;
                    this.tc_bidInfo_tbSecond.PageVisible = false;
                }
                else if (value == BidMode.Timing)
                {
                    this.Text = "定时竞价";
                    this.xtraTabControl1.SelectedTabPage = this.tabPage_execute;
                    this.tc_bidInfo_tbSecond.PageVisible = false;
                }
            }
        }

        public bool BidInstantly
        {
            get
            {
                return bidInstantly;
            }
            set
            {
                bidInstantly = value;
            }
        }
        /// <summary>
        /// Assigning a non-empty list sets executeFromOther; null or an empty list clears it.
        /// </summary>
        public List<ValsaTiaKeywordInfo> KeywordList
        {
            get
            {
                return keywordList;
            }
            set
            {
                keywordList = value;
                if (keywordList != null && keywordList.Count > 0)
                {
                    executeFromOther = true;
                }
                else
                {
                    executeFromOther = false;
                }
            }
        }

        public bool SavedStrategyYn
        {
            get
            {
                return savedStrategyYn;
            }
            set
            {
                savedStrategyYn = value;
            }
        }

        #region 定时竞价

        private void initInternalDic()
        {
            internalDic = new Dictionary<string, int>();
            // Values are minutes × 1000 × 60, e.g. "1.5小时" gives 90 × 1000 × 60 = 5,400,000 ms.
            // The largest entry, 6 hours, is 21,600,000 ms, well within int range, and every label
            // is distinct, so no Add throws on a duplicate key.
            internalDic.Add("30分钟", 30 * 1000 * 60);
            internalDic.Add("1小时", 60 * 1000 * 60);
            internalDic.Add("1.5小时", 90 * 1000 * 60);
            internalDic.Add("2小时", 2 * 60 * 1000 * 60);
            internalDic.Add("2.5小时", 150 * 1000 * 60);
            internalDic.Add("3小时", 3 * 60 * 1000 * 60);
            internalDic.Add("4小时", 4 * 60 * 1000 * 60);
            internalDic.Add("5小时", 5 * 60 * 1000 * 60);
            internalDic.Add("6小时", 6 * 60 * 1000 * 60);
        }

        /// <summary>
        /// 初始化间隔下拉框
        /// </summary>
        private void initCmbInternal()
        {
            initInternalDic();
            cmb_Internal.Properties.Items.Clear();
            foreach (string key in internalDic.Keys)
            {
                // Each item shows the label as its description and carries the millisecond value
                // as its value, with image index -1.
                cmb_Internal.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(key, internalDic[key], -1));
            }
            // Selects the first interval, the 30-minute entry.
            cmb_Internal.SelectedIndex = 0;
        }
        #endregion


        public FrmBid()
        {
            try
            {
                Stopwatch sw = Stopwatch.StartNew();
                initSchemeId = SchemeUtil.GetInstance().Scheme;
                // InitializeComponent must run before any step below, because every later call
                // touches designer-created controls.
                InitializeComponent();
                setBorderVisible(DevExpress.XtraEditors.Controls.BorderStyles.NoBorder);
                // Centres the progress panel on the form; e.g. an 800×600 form with a 200×50 panel
                // puts it at (300, 275).
                progressPanel1.Location = new Point(this.Width / 2 - this.progressPanel1.Width / 2, this.Height / 2 - this.progressPanel1.Height / 2);

                timer = new System.Timers.Timer();
                // Elapsed is raised every 1000 ms, so timer_Elapsed checks the clock once a
                // second.
                timer.Interval = 1000;
                timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
                txt_inerval.Text = "";
                SharedArgCount = 0;
                executeYn = false;
                // The handler delegates must exist before initTop subscribes allCheckHandler,
                // since subscribing a null delegate would attach nothing.
                itemChangedHandler = new AccStrategyInfoPnl.ChangedEvent(item_CheckedChanged);
                allCheckHandler = new AccStrategyInfoPnl.ChangedEvent(all_CheckedChanged);
                oneBidCompletedEvent = new ExecutionCompleted(bidCompleted);
                oneBidStartedEvent = new ExecutionStarted(bidStarted);
                initTop();
                initBottom();
                // Builds the account rows and then checks the header checkbox.
                initAllStrateyInfos();
                initCmbInternal();
                this.setPanelVisible(true);
                CymeLix.Utils.Biz.Bid.BidStatistics.GetInstance().Reset();
                this.strategyDic = new Dictionary<string, IList<ValsaTiaKeywordInfo>>();
                ProxyConfig proxyConfig = ProxyConfig.GetInstance();
                this.proxyDic = proxyConfig.GetProxyDic();
                this.lb_hostDomain2.Text = this.lb_hostDomain1.Text = CustomSetting.GetInstance().Domain;
                // defaultRegions has to exist before initRemoteRegion clears and fills it, and
                // initProxy must follow initRemoteRegion because it filters against that set.
                this.defaultRegions = new Dictionary<string, string>();
                initLbSchemeCap();
                // Goes through the Mode setter so the title and selected tab match normal mode
                // from the start.
                this.Mode = BidMode.Normal;
                initRemoteRegion();
                initProxy();
                EventHandler linkenter = new EventHandler(linklabel_MouseEnter);
                EventHandler linkleave = new EventHandler(linklabel_MouseLeave);
                closingHandler = new System.Windows.Forms.FormClosingEventHandler(FrmBidExcution_FormClosing);
                this.FormClosing += closingHandler;
                this.lb_selectScheme1.MouseEnter += linkenter;
                this.lb_selectScheme1.MouseLeave += linkleave;
                this.lb_selectScheme2.MouseEnter += linkenter;
                this.lb_selectScheme2.MouseLeave += linkleave;
                initTimingSetting();
                sw.Stop();
                // Logs the constructor's elapsed time in milliseconds through the error log.
                CLLog.Error("FrmBid:" + sw.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }
        /// <summary>
        /// 定时竞价相关
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // The time is captured on the timer thread before marshalling, so both checks
                // below compare against the same instant.
                DateTime now = DateTime.Now;
                // Invoke runs the checks on the form's UI thread and waits for them. An exception
                // from Invoke, such as one raised after the form is disposed, lands in the catch
                // below and is logged.
                this.Invoke(new MethodInvoker(() =>
                {
                    if (true)
                    {
                        if (isdayexcute_checkbox.Checked)
                        {
                            int hour = now.Hour;
                            int minute = now.Minute;
                            int timevalue;
                            // With no time chosen, timevalue is 0, which cannot match because hour
                            // - 1 ranges from -1 to 22. Otherwise index i maps to hour i + 1, so
                            // index 8 gives 9 and fires when the clock reads 08:00.
                            if (timeComboBox.SelectedIndex < 0)
                                timevalue = 0;
                            else
                                timevalue = timeComboBox.SelectedIndex+1;
                            // The test holds on every one-second tick during that minute, so
                            // within it only the isbidding_checkbox state stops further ExcuteBid
                            // calls.
                            if (timevalue - hour == 1 && minute==0 && isbidding_checkbox.Checked == false)
                            {
                                ExcuteBid();
                            }
                            // The custom time is checked only while the daily option is on, and
                            // matches on hour and minute of customtimepicker, again for each tick
                            // within that minute.
                            if (custom_check.Checked)
                            {
                                if (hour == customtimepicker.Value.Hour && minute == customtimepicker.Value.Minute && isbidding_checkbox.Checked == false)
                                {
                                    CLLog.Info("[调价器]自定义单次竞价启动 ");
                                    ExcuteBid();
                                }
                            }
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }
        /// <summary>
        /// 切换到方案调价时
        /// </summary>
        private void initLbSchemeCap()
        {
            string schemeName = SchemeUtil.GetInstance().GetSchemeName();
            // Both tab pages show the name of the scheme currently selected in SchemeUtil.
            this.lbSchemeCap1.Text = schemeName;
            this.lbSchemeCap2.Text = schemeName;
        }
        private void initRemoteRegion()
        {
            CustomSetting customSetting = CustomSetting.GetInstance();
            // Mouse-wheel changes are turned off so scrolling over the combo boxes does not change
            // the selected region.
            this.cmb_Agent1.Properties.AllowMouseWheel = false;
            this.cmb_Agent2.Properties.AllowMouseWheel = false;
            CustomSetting.GetInstance().InitRemoteRegions(this.cmb_Agent1);
            CustomSetting.GetInstance().InitRemoteRegions(this.cmb_Agent2);
            this.cmb_selectedChanged1 = new EventHandler(cmb_Agent1_SelectedValueChanged);
            this.cmb_selectedChanged2 = new EventHandler(cmb_Agent2_SelectedValueChanged);
            this.cmb_Agent1.SelectedValueChanged += cmb_selectedChanged1;
            this.cmb_Agent2.SelectedValueChanged += cmb_selectedChanged2;
            this.defaultRegions.Clear();
            // Only cmb_Agent1's items are read; the ContainsKey check stops Add from throwing when
            // two items share a description.
            foreach (ImageComboBoxItem item in this.cmb_Agent1.Properties.Items)
            {
                if (!defaultRegions.ContainsKey(item.Description))
                    defaultRegions.Add(item.Description, item.Description);
            }
        }
        void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                DateTime now = DateTime.Now;
                // Marshals onto the UI thread to read the checkbox and time picker.
                this.Invoke(new MethodInvoker(() =>
                {
                    if (true)
                    {
                        if (isdayexcute_checkbox.Checked)
                        {
                            int hour = now.Hour;
                            int minute = now.Minute;
                            int timevalue = cutime.Value.Hour;
                            if (hour == timevalue && minute != 1)
                            {

                            }
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }

        private void initProxy()
        {
            CustomSetting customSetting = CustomSetting.GetInstance();
            // With no proxy dictionary, the combo boxes keep only the default regions.
            if (this.proxyDic != null)
            {
                AGProxy proxy = null;
                int idx = -1;
                foreach (string proxyKey in this.proxyDic.Keys)
                {
                    proxy = proxyDic[proxyKey];
                    // Regions already offered by InitRemoteRegions are skipped, so only extra
                    // proxy regions are appended.
                    if (!defaultRegions.ContainsKey(proxy.RegionName))
                    {
                        // Appended items get values -1, -2, -3 and so on, in the dictionary's
                        // enumeration order. The same item object is added to both combo boxes.
                        ImageComboBoxItem comboBoxItem = new ImageComboBoxItem(proxy.RegionName, idx, -1);
                        this.cmb_Agent1.Properties.Items.Add(comboBoxItem);
                        this.cmb_Agent2.Properties.Items.Add(comboBoxItem);
                        idx--;
                    }
                }
            }
        }
        /// <summary>
        /// 默认方案，4 为自定义方案，其他为默认的方案
        /// </summary>
        /// <param name="scheamId"></param>
        public FrmBid(int scheamId)
            : this()
        {
            try
            {
                Logger.InitLog(CLLog.log);
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }
        private void btn_right_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close makes ShowDialog return OK when the form is shown
            // modally.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }
        private bool isADExist(string accName)
        {
            int cnt = 0;
            bool yn = false;
            try
            {

                // Returns true only when the account's table exists in the DB_AGDATA SQLite
                // database and holds at least one row.
                SQLite.SQLite db = CommonDaoUtil.GetInstance().getSQLiteByDBName(Const.DB_AGDATA);
                int accId = RENTETIXCache.GetAccID(accName);
                // The table name is the prefix plus the cached account id, e.g. id 12 gives
                // "ad1_12", checked for existence as "AD1_12".
                string tbName = "ad1_" + accId.ToString();
                string sql = string.Format("select count(*) as cnt from {0}", tbName);
                if (db.IsTableExisted(tbName.ToUpper()))
                {
                    DataTable dt = db.GetDataTable(sql);
                    if (dt != null)
                    {
                        // Only the first row's cnt is read; a null table or no rows leaves cnt at
                        // 0 and the result false.
                        foreach (DataRow dr in dt.Rows)
                        {
                            cnt = Convert.ToInt32(dr["cnt"]);
                            break;
                        }
                    }
                    if (cnt > 0) yn = true;
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            return yn;
        }

        /// <summary>
        /// 顶层状态栏初始化
        /// </summary>
        private void initTop()
        {
            // The header row gets the only visible checkbox among the fixed rows, and its labels
            // act as column headings for the account rows.
            accStrategyInfoTop.CheckBoxVisible = true;
            accStrategyInfoTop.Width = pnl_strategy.Width - 20;
            accStrategyInfoTop.Height = 30;
            accStrategyInfoTop.SetAccName("所有启用的账户");
            accStrategyInfoTop.SetRankCnt("优化排名");
            accStrategyInfoTop.SetSurpassCnt("锁定对手");
            accStrategyInfoTop.SetOptCnt("优化出价");
            accStrategyInfoTop.Parent = pnl_top;
            accStrategyInfoTop.SetBorderStyle(BorderStyle.None);
            // Subscribes the stored allCheckHandler instance, the one item_CheckedChanged later
            // detaches and reattaches.
            accStrategyInfoTop.CheckedChanged += this.allCheckHandler;
        }
        /// <summary>
        /// 底部状态栏初始化
        /// </summary>
        private void initBottom()
        {
            // The totals row has no checkbox, so it never raises the check handlers.
            accStrategyInfoBottom.Width = pnl_strategy.Width - 20;
            accStrategyInfoBottom.Height = 30;
            accStrategyInfoBottom.SetBorderStyle(BorderStyle.None);
            accStrategyInfoBottom.SetAccName("待调整关键词总数");
            accStrategyInfoBottom.CheckBoxVisible = false;
            accStrategyInfoBottom.Parent = pnl_bottom;
        }

        /// <summary>
        /// 初始化所有账户
        /// </summary>
        private void initAllStrateyInfos()
        {
            this.strategyPnlDic = new Dictionary<string, AccStrategyInfoPnl>();
            // Paused accounts get no row, and any list entry with IsPaused true is left out of
            // strategyPnlDic.
            List<ZallaBexInfo> accList = GlobalSetting.AccountList;
            if (accList != null)
            {
                var cnt = accList.Count;
                for(int i=0,idx = 0;i<cnt;i++)
                {
                    var info = accList[i];
                    if (info.IsPaused == false)
                    {
                        AccStrategyInfoPnl pnl = new AccStrategyInfoPnl();
                        pnl.SetBorderStyle(BorderStyle.None);
                        pnl.Parent = pnl_strategy;
                        pnl.Width = pnl_strategy.Width - 20;
                        pnl.Height = 30;
                        // Each row is moved up one pixel per preceding row so adjacent borders
                        // overlap; with height 30 the rows sit at y = 0, 29, 58, 87.
                        var tmpHeight = idx > 0 ? idx * pnl.Height - idx : 0;//减去边框占的高度
                        pnl.Location = new Point(0, tmpHeight);
                        pnl.SetAccName(accList[i].Accname);
                        pnl.SetOptCnt("0");
                        pnl.SetSurpassCnt("0");
                        pnl.SetRankCnt("0");
                        // Subscribes the method group; all_CheckedChanged removes and re-adds
                        // this.item_CheckedChanged, and delegate equality on method and target
                        // lets that removal match.
                        pnl.CheckedChanged += this.item_CheckedChanged;
                        // Rows are keyed by account name, so a repeated name makes Add throw,
                        // which ends construction setup at the constructor's catch.
                        this.strategyPnlDic.Add(accList[i].Accname, pnl);
                        idx++;
                    }
                }
                // Starts with the header checked, which applies to all account rows through the
                // header's change handler.
                accStrategyInfoTop.Checked = true;
            }
        }

        private void setBorderVisible(DevExpress.XtraEditors.Controls.BorderStyles style)
        {
            // Applies one border style to all twelve statistic text boxes; the constructor passes
            // NoBorder.
            txt_price_unchanged.BorderStyle = txt_follow_unchange.BorderStyle = txt_surpass_unchange.BorderStyle = txt_posUnchange.BorderStyle = txt_price_changed.BorderStyle = txt_follow.BorderStyle = txt_surpass.BorderStyle = txt_posAsc.BorderStyle = txt_finish.BorderStyle = txt_OptPrice_finish.BorderStyle = txt_locRivals_finish.BorderStyle = txt_optPos_finish.BorderStyle = style;
        }

        private void computeAllStrategyStatics()
        {
            if (this.strategyDic != null)
            {
                IList<ValsaTiaKeywordInfo> keyword;
                foreach (var key in this.strategyDic.Keys)
                {
                    // Each row's counts are reset before being recomputed from its keyword list,
                    // so counts never accumulate across calls.
                    this.strategyPnlDic[key].InitCounts();
                    keyword = null;
                    keyword = this.strategyDic[key];
                    this.strategyPnlDic[key].setCounts(keyword);
                }
            }
        }

        private int getExecutableCnt()
        {
            int cnt = 0;
            try
            {
                if (this.strategyDic != null)
                {
                    IList<ValsaTiaKeywordInfo> keyword;
                    // Sums the list sizes, with a null list counting as 0; e.g. lists of 3, null
                    // and 5 give 8.
                    foreach (var key in this.strategyDic.Keys)
                    {
                        keyword = null;
                        keyword = this.strategyDic[key];
                        cnt += keyword != null ? keyword.Count : 0;
                    }
                }
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
            return cnt;
        }
        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void all_CheckedChanged(object sender, EventArgs e)
        {
            // Only a CheckEdit sender is handled; any other sender leaves the rows untouched.
            if (sender is DevExpress.XtraEditors.CheckEdit)
            {
                CheckEdit ch = sender as CheckEdit;
                if (this.strategyPnlDic != null)
                {
                    foreach (var key in this.strategyPnlDic.Keys)
                    {
                        // The row handler is detached while the row is set, so copying the header
                        // state does not run item_CheckedChanged once per row; summarizeToBottom
                        // then runs once at the end.
                        this.strategyPnlDic[key].CheckedChanged -= this.item_CheckedChanged;
                        this.strategyPnlDic[key].Checked = ch.Checked;
                        this.strategyPnlDic[key].CheckedChanged += this.item_CheckedChanged;
                    }
                    this.summarizeToBottom();
                }
            }
        }
        /// <summary>
        /// 单选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void item_CheckedChanged(object sender, EventArgs e)
        {
            if (sender is DevExpress.XtraEditors.CheckEdit)
            {
                if (this.strategyPnlDic != null && this.strategyPnlDic.Keys.Count > 0)
                {
                    // The header ends up checked only when every row is checked; e.g. 3 of 4
                    // checked rows leave it unchecked.
                    int chCnt = 0;
                    foreach (var key in this.strategyPnlDic.Keys)
                    {
                        if (this.strategyPnlDic[key].Checked)
                            chCnt++;
                    }
                    // The header handler is detached while the header is set; otherwise unchecking
                    // one row would clear the header and all_CheckedChanged would uncheck every
                    // other row.
                    this.accStrategyInfoTop.CheckedChanged -= this.allCheckHandler;
                    if (chCnt == this.strategyPnlDic.Keys.Count)
                        this.accStrategyInfoTop.Checked = true;
                    else
                        this.accStrategyInfoTop.Checked = false;
                    this.accStrategyInfoTop.CheckedChanged += this.allCheckHandler;
                    this.summarizeToBottom();
                }
            }
        }

        private void load_cycle()
        {
            try
            {
                // Every control change goes through Invoke, which runs it on the form's UI thread
                // whatever thread calls this method.
                this.Invoke(new MethodInvoker(() =>
                {
                    progressPanel1.Visible = true;
                    btn_cycleExecute.Enabled = false;
                    lb_selectScheme2.Enabled = false;
                    cmb_Agent2.Enabled = false;
                }));

                // The BidTool and its event subscriptions are created only once, so repeated loads
                // do not attach the handlers twice.
                if (this.bidTool == null)
                {
                    this.bidTool = new BidTool();
                    this.bidTool.AfterBid += oneBidCompletedEvent;
                    this.bidTool.BeforeBid += oneBidStartedEvent;
                    this.bidTool.AfterSetPrice += new BidEvent(bidTool_AfterSetPrice);
                }

                // Rebuilds the per-account keyword lists for the scheme currently in SchemeUtil,
                // then the keyword list whose count decides whether the cycle button is enabled.
                setStrategyDic(SchemeUtil.GetInstance().Scheme);
                initKeywordList();

                this.Invoke(new MethodInvoker(() =>
                {
                    this.lb_selectScheme2.Enabled = true;
                    this.cmb_Agent2.Enabled = true;
                    // An empty keyword list leaves the cycle button disabled and shows the
                    // no-strategy message instead.
                    if (this.keywordList.Count == 0)
                    {
                        this.btn_cycleExecute.Enabled = false;
                        this.lb_noStrategyInScheme.Visible = true;
                    }
                    else
                    {
                        this.btn_cycleExecute.Enabled = true;
                        this.lb_noStrategyInScheme.Visible = false;
                    }
                    progressPanel1.Visible = false;
                }));
            }
            catch (Exception ex)
            {
                CLLog.Error(ex.Message, ex);
            }
        }
    }
}
