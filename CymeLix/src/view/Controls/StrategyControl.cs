/*
 * Lets the user pick one bid strategy for a set of keywords, edit its parameters and get back the
 * matching strategy object. Ten strategy units each tie a lowercase name to a clickable label on
 * pnlControls, a page of the header-less tab control, the page's editor control and a cached
 * StaticsInfo. Setting KeywordList or SelectedStrategyList groups the keywords' current strategies
 * and computes shared values into keywordListStaticsInfo, with -1 where the keywords disagree. It
 * copies those values into every unit's cache and shows the common strategy's page. Label clicks
 * save the outgoing page's values to its cache before loading the new one, and GetStrategy reads
 * the visible page back into a strategy with modified and valid flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CymeLix.Entity;
using CymeLix.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.Utils;
using CymeLix.Utils.Common;

namespace CymeLix.view.Controls
{
    /// <summary>
    /// 添加关键词的几个控件，主要是一些竞价策略的选择
    /// </summary>
    public partial class StrategyControl : UserControl
    {
        /// <summary>
        /// One unit per strategy, in the fixed order InitParams builds them. ProcessStrategyAction,
        /// GetStrategy and GetStrategyCacheParam address units by the hard-coded indexes 1 to 9, so
        /// the order of the name, label, page and control arrays must not change.
        /// </summary>
        private const int STRATEGY_UNIT_NUM = 10;
        /// <summary>
        /// Values held in deviceType. In phone mode prices are scaled by the keyword price ratio,
        /// the strategy labels are rearranged and extra minimum-price checks apply.
        /// </summary>
        private const int SUPPORT_DEVICE_TYPE_DEFAULT = 0;
        private const int SUPPORT_DEVICE_TYPE_PHONE = 1;

        /// <summary>
        /// Background given back to a strategy label when it is unchecked.
        /// </summary>
        private Color labelBackColor = Color.FromArgb(244, 244, 244);
        private Color xtraTabPageControlBackColor;
        /// <summary>
        /// A checked label uses this light color as its text on a KindOfBlue background. An
        /// unchecked label gets KindOfBlue text on labelBackColor.
        /// </summary>
        private static Color KindOfWhite = Color.FromArgb(244, 244, 244);
        private static Color KindOfBlue = Color.FromArgb(43, 87, 154);

        /// <summary>
        /// Tag of the currently checked strategy label, in the label's own mixed casing, or empty
        /// when no label is checked. SetLabelStrategyChecked keeps it in step, and the click
        /// handler uses it to find the label to uncheck.
        /// </summary>
        private string curStrategyName = string.Empty;

        /// <summary>
        /// Whether the chosen strategy or its values differ from what the loaded keywords already
        /// had. ProcessStrategyAction and GetStrategy recompute it, and GetStrategy hands it to the
        /// caller through its ref argument.
        /// </summary>
        private bool IsModified = false;
        /// <summary>
        /// Keywords whose strategies are being edited. GetStaticsInfoFromKeywordList and both phone
        /// minimum-price checks read this field.
        /// </summary>
        private List<ValsaTiaKeywordInfo> keywordList = null;
        /// <summary>
        /// Either SUPPORT_DEVICE_TYPE_DEFAULT or SUPPORT_DEVICE_TYPE_PHONE. GetStrategy copies it
        /// into the Device of every strategy it returns.
        /// </summary>
        private int deviceType = 0;
        /// <summary>
        /// When false, multiply-percent strategies pass validation at any percent, and an empty
        /// keyword list shows the select-strategy prompt instead of the select-keywords prompt.
        /// </summary>
        private bool isUsedInMain = true;
        /// <summary>
        /// Baseline of values shared by the loaded keywords. Unit caches start as copies of it, and
        /// each cache is compared with it to decide IsModified.
        /// </summary>
        private StaticsInfo keywordListStaticsInfo = new StaticsInfo();
        /// <summary>
        /// Elements are structs, so writes through straUnits[i].cacheParms change the array element
        /// in place. Copying an element into a local variable and editing the copy would leave the
        /// array unchanged.
        /// </summary>
        private StrategyUnit[] straUnits = new StrategyUnit[STRATEGY_UNIT_NUM];

        #region 公有属性


        public StrategyControl()
        {
            InitializeComponent();
            labelBackColor = Color.FromArgb(244, 244, 244);

            // Adds the objective-bid recalculation to the multiply-percent editor. The designer
            // already attached a handler to the same event that only forwards the change to this
            // control's own ValueChangedEvent.
            this.specifyBidPercentageControlMultiplyPercent.ValueChangedEvent += new ValueChangedEventHandler(specifyBidPercentageControlMultiplyPercent_ValueChangedEvent);

            // Gives the baseline its CustomSetting defaults before any keyword list has been set.
            keywordListStaticsInfo.Reset();

            // Must come after InitializeComponent: the units store references to the
            // designer-created labels, pages and controls, and those fields are null until it
            // runs.
            InitParams();
        }

        /// <summary>
        /// Set by the host; see isUsedInMain for what it changes.
        /// </summary>
        public bool IsUsedInMain
        {
            set { isUsedInMain = value; }
            get { return isUsedInMain; }
        }

        /// <summary>
        /// 初始化各个策略单元
        /// </summary>
        private void InitParams()
        {
            // Lowercase names that are compared against lowercased label and page tags. Index 0 is
            // the no-strategy page.
            string[] names = { "non", "posspec", "leftfwd", "in1stpage", "searchvalid", "surpass", "follow", "specprice", "multiplypercent", "keepposition" };
            // The no-strategy unit has no label to click, so its entry is null.
            // GetStrategyBtnByName therefore returns null for "non".
            Label[] btns = { null, labelPosSpec, labelLeftFwd, labelIn1stPage, labelSearchValid, labelSurpass, labelFollow, labelSpecPrice, labelMultiplyPercent, labelKeepPosition };
            XtraTabPage[] pages = { xtraTabPageNon, xtraTabPagePosSpec, xtraTabPageLeftFwd, xtraTabPageIn1stPage, xtraTabPageSearchValid, xtraTabPageSurPass, xtraTabPageFollow, xtraTabPageSpecPrice, xtraTabPageMultiplyPercent, xtraTabPageKeepPosition };
            // The no-strategy page holds only text, and the keep-position page has no editor, so
            // both control entries are null.
            UserControl[] controls = { null, posBidControlPosSpec, promoteRankingControlLeftFwd, promoteRankingControlIn1stPage, promoteRankingControlSearchValid, promoteRankingControlSurPass, promoteRankingControlFollow, specifyBidControlSpecprice, specifyBidPercentageControlMultiplyPercent, null };

            for (int i = 0; i < STRATEGY_UNIT_NUM; i++)
            {
                straUnits[i] = new StrategyUnit();
                straUnits[i].index = i;
                straUnits[i].straName = names[i];
                straUnits[i].btn = btns[i];
                straUnits[i].tabPage = pages[i];
                straUnits[i].straControl = controls[i];
                straUnits[i].cacheParms = new StaticsInfo();
                // Each cache holds defaults until a keyword list replaces it with the computed
                // baseline.
                straUnits[i].cacheParms.Reset();
            }
        }

        /// <summary>
        /// 转到默认的策略设置
        /// </summary>
        public void SetDefaultType()
        {
            // Repeated calls do nothing. deviceType starts at the default value, so calling this
            // before any SetMobileType has no effect.
            if (deviceType == SUPPORT_DEVICE_TYPE_DEFAULT)
                return;

            deviceType = SUPPORT_DEVICE_TYPE_DEFAULT;

            // Restores the designer positions of the two labels that SetMobileType shifted left.
            this.labelSearchValid.Location = new System.Drawing.Point(448, 2);
            this.labelIn1stPage.Location = new System.Drawing.Point(369, 2);

            this.labelLeftFwd.Visible = true;

            // Each editor switches its own display mode as well. Only three of the editors take
            // part.
            this.posBidControlPosSpec.SetDefaultType();
            this.specifyBidControlSpecprice.SetDefaultType();
            specifyBidPercentageControlMultiplyPercent.SetDefaultType();
        }

        /// <summary>
        /// 转到移动端的策略设置
        /// </summary>
        public void SetMobileType()
        {
            // Repeated calls do nothing, which keeps the label shifts below from being applied
            // twice.
            if (deviceType == SUPPORT_DEVICE_TYPE_PHONE)
                return;

            deviceType = SUPPORT_DEVICE_TYPE_PHONE;

            // Order matters here. SearchValid takes In1stPage's old spot before In1stPage moves
            // into LeftFwd's spot, closing the gap that hiding LeftFwd leaves.
            this.labelSearchValid.Location = this.labelIn1stPage.Location;
            this.labelIn1stPage.Location = this.labelLeftFwd.Location;
            this.labelLeftFwd.Visible = false;

            this.posBidControlPosSpec.SetMobileType();
            this.specifyBidControlSpecprice.SetMobileType();
            this.specifyBidPercentageControlMultiplyPercent.SetMobileType();
        }

        /// <summary>
        /// Shows or hides the link label on both rival-based editors. While it is visible,
        /// GetStrategy treats surpass and follow as invalid. ProcessStrategyAction resets it from
        /// CustomSetting's rival list whenever either page is shown.
        /// </summary>
        public void SetRivalLinkLableVisible(bool isVisible)
        {
            this.promoteRankingControlSurPass.SetLinkLabelVisible(isVisible);
            this.promoteRankingControlFollow.SetLinkLabelVisible(isVisible);
        }

        /// <summary>
        /// Applies one background to every strategy editor, the keep-position page and the
        /// no-strategy text. The strategy labels keep using labelBackColor.
        /// </summary>
        public void SetTabPageBackColor(Color bColor)
        {
            this.promoteRankingControlSearchValid.Appearance.BackColor = bColor;
            this.promoteRankingControlFollow.Appearance.BackColor = bColor;
            this.promoteRankingControlIn1stPage.Appearance.BackColor = bColor;
            this.promoteRankingControlLeftFwd.Appearance.BackColor = bColor;
            this.promoteRankingControlSurPass.Appearance.BackColor = bColor;
            this.posBidControlPosSpec.BackColor = bColor;
            this.specifyBidControlSpecprice.Appearance.BackColor = bColor;
            this.specifyBidPercentageControlMultiplyPercent.Appearance.BackColor = bColor;

            this.xtraTabPageKeepPosition.Appearance.PageClient.BackColor = bColor;

            this.labNon.BackColor = bColor;
        }

        /// <summary>
        /// 按指定的别名获取策略名所对应的按钮
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private Label GetStrategyBtnByName(string name)
        {
            // Linear search over the units by lowercase name. It returns null for "non", whose
            // label is null, and for any unknown name; SetLabelStrategyChecked ignores a null
            // label.
            Label result = null;
            for(int i=0;i<STRATEGY_UNIT_NUM;i++)
            {
                if (straUnits[i].straName == name)
                {
                    result = straUnits[i].btn;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Fills keywordListStaticsInfo with the values the keywords share. With no keywords, the
        /// prices and max bid fall back to DefaultMaxBid. With one keyword, values come straight
        /// from it. With several, each value is kept only if every keyword agrees and is -1
        /// otherwise. Fields not set here keep the values Reset gave them.
        /// </summary>
        private void GetStaticsInfoFromKeywordList(List<ValsaTiaKeywordInfo> keywordList)
        {
            if (null == keywordList || keywordList.Count == 0)
            {
                keywordListStaticsInfo.price = CustomSetting.GetInstance().DefaultMaxBid;
                keywordListStaticsInfo.mobilePrice = CustomSetting.GetInstance().DefaultMaxBid;
                keywordListStaticsInfo.maxBid = CustomSetting.GetInstance().DefaultMaxBid;
            }
            else if (keywordList.Count == 1)
            {
                // Read first because the phone spec price below is multiplied by it.
                keywordListStaticsInfo.priceRatio = keywordList[0].PriceRatio;
                float priceFloat = 0f;
                if (null == keywordList[0].BidStrategy)
                {
                    // Price is a string. TryParse leaves 0 when it does not parse.
                    float.TryParse(keywordList[0].Price, out priceFloat);
                    keywordListStaticsInfo.price = priceFloat;
                    keywordListStaticsInfo.mobilePrice = keywordList[0].MobilePrice;
                    // A keyword without a strategy always yields DefaultMaxBid here.
                    keywordListStaticsInfo.maxBid = GetMaxBidFromKeywordInfo(keywordList[0]);
                    float.TryParse(keywordList[0].Price, out priceFloat);
                    // On phone the spec price is the keyword price times its ratio: price 2.5 with
                    // ratio 1.2 gives 3.0. Otherwise it is the plain keyword price.
                    if (this.deviceType == SUPPORT_DEVICE_TYPE_PHONE)
                    {
                        keywordListStaticsInfo.specPrice = priceFloat * keywordListStaticsInfo.priceRatio;
                    }
                    else
                    {
                        keywordListStaticsInfo.specPrice = priceFloat;
                    }
                }
                else
                {
                    keywordListStaticsInfo.priceRatio = keywordList[0].PriceRatio;
                    keywordListStaticsInfo.price = GetPriceFromKeywordInfo(keywordList[0]);
                    keywordListStaticsInfo.maxBid = GetMaxBidFromKeywordInfo(keywordList[0]);
                    // Only rank-position strategies carry a position. Every other strategy shows
                    // rank 1.
                    keywordListStaticsInfo.specPos = (keywordList[0].BidStrategy.SpecificType == SpecificStrategyType.RankPos) ? ((PosSpecStrategy)keywordList[0].BidStrategy).Position : 1;

                    // A specified-price strategy keeps its own price, while other strategies fall
                    // back to the parsed keyword price.
                    if (keywordList[0].BidStrategy.SpecificType == SpecificStrategyType.SpecifyPrice)
                    {
                        keywordListStaticsInfo.specPrice = ((OptimizePriceStrategy)keywordList[0].BidStrategy).Price;
                    }
                    else
                    {
                        float.TryParse(keywordList[0].Price, out priceFloat);
                        keywordListStaticsInfo.specPrice = priceFloat;
                    }

                    // Only the fallback keyword price is scaled by the ratio on phone; a specified
                    // price is used as stored.
                    if (this.deviceType == SUPPORT_DEVICE_TYPE_PHONE && keywordList[0].BidStrategy.SpecificType != SpecificStrategyType.SpecifyPrice)
                    {
                        keywordListStaticsInfo.specPrice = keywordListStaticsInfo.specPrice * keywordListStaticsInfo.priceRatio;
                    }

                    // Percent is only taken from multiply-percent strategies, so other kinds keep
                    // the Reset value of 0.
                    if (keywordList[0].BidStrategy.SpecificType == SpecificStrategyType.MultiplyPercent)
                    {
                        keywordListStaticsInfo.percent = ((OptimizePriceStrategy)keywordList[0].BidStrategy).Percent;
                    }
                }
            }
            else
            {
                #region 出价
                // Each block takes the first keyword's value and keeps it only if every later
                // keyword matches exactly. Prices 1.0, 1.0, 2.0 give -1, which
                // ProcessStrategyAction treats as "keywords differ". Float values are compared
                // with !=, with no tolerance.
                float avg = GetPriceFromKeywordInfo(keywordList[0]);
                for (int i = 1; i < keywordList.Count; i++)
                {
                    if (avg != GetPriceFromKeywordInfo(keywordList[i]))
                    {
                        avg = -1;
                        break;
                    }
                }
                keywordListStaticsInfo.price = avg;
                #endregion

                #region 预估最高竞价
                // Keywords with no strategy, or with a MaxBid below 0.001, count as DefaultMaxBid.
                // A keyword with no bid and one bidding exactly the default therefore agree.
                avg = GetMaxBidFromKeywordInfo(keywordList[0]);
                for (int i = 1; i < keywordList.Count; i++)
                {
                    if (avg != GetMaxBidFromKeywordInfo(keywordList[i]))
                    {
                        avg = -1;
                        break;
                    }
                }
                keywordListStaticsInfo.maxBid = avg;
                #endregion

                #region 指定出价
                // Spec price per keyword is its own specified price, or else its keyword price
                // multiplied by its ratio on phone.
                avg = GetSpecPriceFromKeywordInfo(keywordList[0]);
                for (int i = 1; i < keywordList.Count; i++)
                {
                    if (avg != GetSpecPriceFromKeywordInfo(keywordList[i]))
                    {
                        avg = -1;
                        break;
                    }
                }
                keywordListStaticsInfo.specPrice = avg;
                #endregion

                #region 指定位置
                // Non-position strategies count as rank 1, so rank-1 position keywords and
                // keywords with other strategies still agree.
                int avg2 = GetSpecPosFromKeywordInfo(keywordList[0]);
                for (int i = 1; i < keywordList.Count; i++)
                {
                    if (avg2 != GetSpecPosFromKeywordInfo(keywordList[i]))
                    {
                        avg2 = -1;
                        break;
                    }
                }
                keywordListStaticsInfo.specPos = avg2;
                #endregion

                #region 指定比例
                // Non-percent strategies count as 0, so they agree with a stored percent of 0.
                avg = GetPercentFromKeywordInfo(keywordList[0]);
                for (int i = 1; i < keywordList.Count; i++)
                {
                    if (avg != GetPercentFromKeywordInfo(keywordList[i]))
                    {
                        avg = -1;
                        break;
                    }
                }
                keywordListStaticsInfo.percent = avg;
                #endregion

                #region 指定比例
                // The ratio is a double and uses the same -1 marker. GetUsablePriceRatio turns
                // that marker into 1 wherever a multiplier is needed.
                double avgD = keywordList[0].PriceRatio;
                for (int i = 1; i < keywordList.Count; i++)
                {
                    if (avgD != keywordList[i].PriceRatio)
                    {
                        avgD = -1;
                        break;
                    }
                }
                keywordListStaticsInfo.priceRatio = avgD;
                #endregion
            }
        }

        #endregion

        #region 公有事件



        /// <summary>
        /// Raised after every editor value change that the designer wired to
        /// posBidControlPosSpec_ValueChangedEvent, and after each strategy switch by label click.
        /// </summary>
        public event ValueChanged ValueChangedEvent;

        /// <summary>
        /// Background used for strategy labels when they are unchecked.
        /// </summary>
        public Color LabelBackColor
        {
            set { labelBackColor = value; }
            get { return labelBackColor; }
        }

        /// <summary>
        /// Loads keywords and prepares the control for them. It clears the modified flag and
        /// unchecks the current label before anything else, so nothing from the previous list stays
        /// selected.
        /// </summary>
        public List<ValsaTiaKeywordInfo> KeywordList
        {
            set
            {
                IsModified = false;
                this.keywordList = value;

                // Finds the checked label by its Tag. Children without a Tag, such as the captions
                // and the divider image, are skipped.
                foreach (Control item in this.pnlControls.Controls)
                {
                    if (item.Tag == null)
                        continue;
                    if (item.Tag.ToString() == curStrategyName)
                    {
                        SetLabelStrategyChecked(item, false);
                        break;
                    }
                }

                // The empty case runs through Invoke, so the control's window handle must already
                // exist. The prompt differs when the control is not used in the main view.
                if (null == this.keywordList || this.keywordList.Count == 0)
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        this.labNon.Text = "请选择关键词。";
                        if (!this.isUsedInMain) this.labNon.Text = "请选择策略";

                        this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPageNon;
                    }));
                }
                else
                {
                    // Builds one strategy per keyword, stamping each with the keyword's parsed
                    // price (0 when it does not parse) as KeywordPrice.
                    List<BaseStrategy> bsList = new List<BaseStrategy>();
                    foreach (ValsaTiaKeywordInfo item in this.keywordList)
                    {
                        if (null == item.BidStrategy)
                        {
                            // Keywords without a strategy are represented by a NullStrategy, so
                            // the list has exactly one entry per keyword.
                            NullStrategy ns = new NullStrategy();
                            float price;
                            float.TryParse(item.Price, out price);
                            ns.KeywordPrice = price;
                            bsList.Add(ns);
                        }
                        else
                        {
                            float price;
                            float.TryParse(item.Price, out price);
                            item.BidStrategy.KeywordPrice = price;
                            bsList.Add(item.BidStrategy);
                        }
                    }
                    // SelectedStrategyList computes the baseline, fills the caches and picks the
                    // page.
                    this.SelectedStrategyList = bsList;
                }
            }

            get { return keywordList; }
        }

        /// <summary>
        /// Checks or unchecks a strategy label by swapping its colors and updates curStrategyName.
        /// A null control does nothing; any other control must be a Label.
        /// </summary>
        private void SetLabelStrategyChecked(Control c, bool check)
        {
            if (null == c)
                return;
            if (check)
            {
                (c as Label).ForeColor = KindOfWhite;
                (c as Label).BackColor = KindOfBlue;
                // A checked label records its Tag as the current strategy name. Unchecking any
                // label clears the name, whichever label it was.
                if (null == c.Tag)
                    curStrategyName = "";
                else
                    curStrategyName = (c as Label).Tag.ToString();
            }
            else
            {
                (c as Label).ForeColor = KindOfBlue;
                (c as Label).BackColor = this.labelBackColor;
                this.curStrategyName = "";
            }
        }

        /// <summary>
        /// Last list given to SelectedStrategyList.
        /// </summary>
        List<BaseStrategy> selectedStrategyList = new List<BaseStrategy>();
        /// <summary>
        /// 策略界面中单独设置竞价策略时
        /// 必须传入选定的策略对象列表以让控件能初始
        /// 化到正确的状态
        /// </summary>
        public List<BaseStrategy> SelectedStrategyList
        {
            set
            {
                selectedStrategyList = value;
                // With no strategies, only the prompt page is shown. The baseline values and unit
                // caches are left as they were.
                if (null == selectedStrategyList || selectedStrategyList.Count == 0)
                {
                    keywordListStaticsInfo.isOnlyOneKindStrategy = false;
                    this.labNon.Text = "还未设定竞价目标，请选择策略。";
                    this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPageNon;
                }
                else
                {
                    // Keys are the mixed-case names that match the label Tags. The lists matter
                    // only through the number of keys.
                    Dictionary<string, List<BaseStrategy>> strategyDic = new Dictionary<string, List<BaseStrategy>>();
                    foreach (BaseStrategy item in selectedStrategyList)
                    {
                        switch (item.SpecificType)
                        {
                            case SpecificStrategyType.RankPos:
                                this.AddElementToStrategyDic(strategyDic, item, "PosSpec");
                                break;
                            case SpecificStrategyType.FwdLeft:
                                this.AddElementToStrategyDic(strategyDic, item, "LeftFwd");
                                break;
                            case SpecificStrategyType.Fwd1stPage:
                                this.AddElementToStrategyDic(strategyDic, item, "In1stPage");
                                break;
                            case SpecificStrategyType.SearchValid:
                                this.AddElementToStrategyDic(strategyDic, item, "SearchValid");
                                break;
                            case SpecificStrategyType.SurpassRivals:
                                this.AddElementToStrategyDic(strategyDic, item, "Surpass");
                                break;
                            case SpecificStrategyType.FollowRivals:
                                this.AddElementToStrategyDic(strategyDic, item, "Follow");
                                break;
                            case SpecificStrategyType.SpecifyPrice:
                                this.AddElementToStrategyDic(strategyDic, item, "SpecPrice");
                                break;
                            case SpecificStrategyType.MultiplyPercent:
                                this.AddElementToStrategyDic(strategyDic, item, "MultiplyPercent");
                                break;
                            case SpecificStrategyType.KeepPosition:
                                this.AddElementToStrategyDic(strategyDic, item, "KeepPosition");
                                break;
                            // Any type not listed above is grouped under Non.
                            default:
                                this.AddElementToStrategyDic(strategyDic, item, "Non");
                                break;
                        }
                    }

                    // Reset before the counting below, so nothing carries over from the previous
                    // keyword list.
                    this.keywordListStaticsInfo.Reset();

                    /*初始化策略统计信息,统计出的信
                    息将会被缓存起来,一次性设置给所有
                    的策略类型的参数界面使用,起到缓
                    存作用,防止多次切换策略类型时出
                    来的参数值大于一个时或不一致时还
                    需要重复进行这个统计进程*/
                    if (null == strategyDic || strategyDic.Count == 0)
                    {
                        keywordListStaticsInfo.atLeastOneStrategy = false;
                        keywordListStaticsInfo.isOnlyOneKindStrategy = false;
                    }
                    else if (strategyDic.Count > 1)
                    {
                        keywordListStaticsInfo.atLeastOneStrategy = true;
                        keywordListStaticsInfo.isOnlyOneKindStrategy = false;
                    }
                    else if (strategyDic.Count == 1)
                    {
                        // Exactly one group. A lone Non group means no keyword has a strategy. The
                        // name is stored lowercase so later comparisons with the lowercase unit
                        // names match.
                        foreach (string item in strategyDic.Keys)
                        {
                            string straName = item;
                            if (straName.ToLower() == "non")
                                keywordListStaticsInfo.atLeastOneStrategy = false;
                            else
                                keywordListStaticsInfo.atLeastOneStrategy = true;

                            keywordListStaticsInfo.isOnlyOneKindStrategy = true;
                            keywordListStaticsInfo.straName = straName.ToLower();
                        }
                    }
                    // Reads the keywordList field, not the strategy list just given. A caller
                    // setting SelectedStrategyList directly gets statistics for the keywords last
                    // set, or the empty-list defaults when there are none.
                    this.GetStaticsInfoFromKeywordList(keywordList);
                    for (int i = 0; i < STRATEGY_UNIT_NUM; i++)
                    {
                        // Every unit starts from the same baseline, so any page opened first shows
                        // the shared values. Later edits change only the cache of the unit being
                        // left or read.
                        straUnits[i].cacheParms.Set(keywordListStaticsInfo);
                    }

                    if (null == strategyDic || strategyDic.Count == 0)
                    {
                        this.labNon.Text = "还未设定竞价目标，请选择策略。";
                        this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPageNon;
                    }
                    else if (strategyDic.Count > 1)
                    {
                        // Several different strategies: no label is checked and the user is asked
                        // to choose one for all keywords.
                        this.labNon.Text = "多个关键词竞价目标各不相同，可统一指定策略。";
                        this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPageNon;
                    }
                    else
                    {
                        if (strategyDic.Count == 1)
                        {
                            foreach (string item in strategyDic.Keys)
                            {
                                string straName = item;
                                //根据策略名称调整界面
                                this.ProcessStrategyAction(straName);
                                this.SetLabelStrategyChecked(this.GetStrategyBtnByName(straName.ToLower()), true);
                            }
                        }
                        strategyDic = null;
                    }
                }
            }
        }

        /// <summary>
        /// Passes the flag through to the multiply-percent editor's target-price display.
        /// </summary>
        public void SetMultiplyPercentObjectPriceVisible(bool isVisible)
        {
            this.specifyBidPercentageControlMultiplyPercent.SetObjectPriceVisible(isVisible);
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 以指定的策略名称进行相应的界面加载和调整
        /// </summary>
        /// <param name="straName"></param>
        private void ProcessStrategyAction(string straName)
        {
            if (null == straName)
                return;

            // Each case copies the unit's cached values into its editor, or calls the editor's
            // differs routine when the cache holds the -1 marker. It then sets IsModified and
            // selects the page. IsModified is false only when the baseline held exactly this one
            // strategy and the cached values still equal the baseline.
            switch (straName.ToLower())
            {
                case "non":
                    this.labNon.Text = "还未设定竞价目标，请选择策略。";
                    this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPageNon;
                    break;
                case "posspec":
                    // The rank is set with no check, so a -1 rank from keywords at different
                    // positions reaches the editor unchanged.
                    this.posBidControlPosSpec.Ranking = this.straUnits[1].cacheParms.specPos;
                    if (this.straUnits[1].cacheParms.maxBid >= 0)
                    {
                        this.posBidControlPosSpec.Bid = this.straUnits[1].cacheParms.maxBid;
                    }
                    else
                    {
                        posBidControlPosSpec.ParamBidDiff();
                    }
                    // Example: with baseline name posspec, rank 3 and bid 2.0 and an unchanged
                    // cache, IsModified is false. After the cached bid is edited to 2.5, it is
                    // true.
                    if (straUnits[1].cacheParms.isOnlyOneKindStrategy)
                        IsModified = (straUnits[1].cacheParms.straName != straName.ToLower() || straUnits[1].cacheParms.specPos != keywordListStaticsInfo.specPos || straUnits[1].cacheParms.maxBid != keywordListStaticsInfo.maxBid);
                    else
                        IsModified = true;

                    this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPagePosSpec;
                    break;
                case "leftfwd":
                    // Same pattern for every max-bid page: a non-negative cached bid is shown,
                    // while -1 makes the editor show that the keywords' bids differ.
                    if (this.straUnits[2].cacheParms.maxBid >= 0)
                    {
                        this.promoteRankingControlLeftFwd.Bid = this.straUnits[2].cacheParms.maxBid;
                    }
                    else
                    {
                        this.promoteRankingControlLeftFwd.ParamsDiff();
                    }
                    if (straUnits[2].cacheParms.isOnlyOneKindStrategy)
                        IsModified = (straUnits[2].cacheParms.straName != straName.ToLower() || straUnits[2].cacheParms.maxBid != keywordListStaticsInfo.maxBid);
                    else
                        IsModified = true;

                    this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPageLeftFwd;
                    break;
                case "in1stpage":
                    if (this.straUnits[3].cacheParms.maxBid >= 0)
                    {
                        this.promoteRankingControlIn1stPage.Bid = this.straUnits[3].cacheParms.maxBid;
                    }
                    else
                    {
                        this.promoteRankingControlIn1stPage.ParamsDiff();
                    }
                    if (straUnits[3].cacheParms.isOnlyOneKindStrategy)
                        IsModified = (straUnits[3].cacheParms.straName != straName.ToLower() || straUnits[3].cacheParms.maxBid != keywordListStaticsInfo.maxBid);
                    else
                        IsModified = true;

                    this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPageIn1stPage;
                    break;
                case "searchvalid":
                    if (this.straUnits[4].cacheParms.maxBid >= 0)
                    {
                        this.promoteRankingControlSearchValid.Bid = this.straUnits[4].cacheParms.maxBid;
                    }
                    else
                    {
                        this.promoteRankingControlSearchValid.ParamsDiff();
                    }

                    if (straUnits[4].cacheParms.isOnlyOneKindStrategy)
                        IsModified = (straUnits[4].cacheParms.straName != straName.ToLower() || straUnits[4].cacheParms.maxBid != keywordListStaticsInfo.maxBid);
                    else
                        IsModified = true;

                    this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPageSearchValid;
                    break;
                case "surpass":
                    if (this.straUnits[5].cacheParms.maxBid >= 0)
                    {
                        this.promoteRankingControlSurPass.Bid = this.straUnits[5].cacheParms.maxBid;
                    }
                    else
                    {
                        this.promoteRankingControlSurPass.ParamsDiff();
                    }
                    if (straUnits[5].cacheParms.isOnlyOneKindStrategy)
                        IsModified = (straUnits[5].cacheParms.straName != straName.ToLower() || straUnits[5].cacheParms.maxBid != keywordListStaticsInfo.maxBid);
                    else
                        IsModified = true;

                    // Without configured rivals the editor shows its link label, which GetStrategy
                    // reads as invalid.
                    if (CustomSetting.GetInstance().RivalList.Count == 0)
                    {
                        this.promoteRankingControlSurPass.SetLinkLabelVisible(true);
                    }
                    else
                    {
                        this.promoteRankingControlSurPass.SetLinkLabelVisible(false);
                    }
                    this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPageSurPass;
                    break;
                case "follow":
                    if (this.straUnits[6].cacheParms.maxBid >= 0)
                    {
                        this.promoteRankingControlFollow.Bid = this.straUnits[6].cacheParms.maxBid;
                    }
                    else
                    {
                        this.promoteRankingControlFollow.ParamsDiff();
                    }
                    if (CustomSetting.GetInstance().RivalList.Count == 0)
                    {
                        this.promoteRankingControlFollow.SetLinkLabelVisible(true);
                    }
                    else
                    {
                        this.promoteRankingControlFollow.SetLinkLabelVisible(false);
                    }

                    if (straUnits[6].cacheParms.isOnlyOneKindStrategy)
                        IsModified = ( straUnits[6].cacheParms.straName != straName.ToLower() ||straUnits[6].cacheParms.maxBid != keywordListStaticsInfo.maxBid);
                    else
                        IsModified = true;

                    this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPageFollow;
                    break;
                case "specprice":
                    // The ratio goes to the editor before the bid is set.
                    specifyBidControlSpecprice.PriceRatio = (float)straUnits[7].cacheParms.priceRatio;
                    if (this.straUnits[7].cacheParms.specPrice >= 0)
                    {
                        this.specifyBidControlSpecprice.Bid = (float)this.straUnits[7].cacheParms.specPrice;
                    }
                    else
                    {
                        specifyBidControlSpecprice.ParamsDiff();
                    }

                    if (straUnits[7].cacheParms.isOnlyOneKindStrategy)
                        IsModified = (straUnits[7].cacheParms.straName != straName.ToLower() || straUnits[7].cacheParms.specPrice != keywordListStaticsInfo.specPrice);
                    else
                        IsModified = true;

                    if (this.deviceType == SUPPORT_DEVICE_TYPE_PHONE)
                    {
                        // The target price is shown only for a positive cached spec price; 0 or
                        // the -1 marker hide it.
                        if (straUnits[7].cacheParms.specPrice <= 0)
                        {
                            this.specifyBidControlSpecprice.SetObjectPriceVisible(false);
                        }
                        else
                        {
                            this.specifyBidControlSpecprice.SetObjectPriceVisible(true);
                        }
                        // Scans for the first keyword whose Bid times PriceRatio falls below
                        // MinPrice and stops there. Example: MinPrice 0.3, Bid 0.5 and ratios 1.0
                        // then 0.5 give 0.25, so the tip turns on.
                        if (keywordList != null && keywordList.Count > 1)
                        {
                            float ratio1 = (float)CustomSetting.GetInstance().MinPrice;
                            foreach (ValsaTiaKeywordInfo k in keywordList)
                            {
                                if (ratio1 > specifyBidControlSpecprice.Bid * k.PriceRatio)
                                {
                                    ratio1 = specifyBidControlSpecprice.Bid * (float)k.PriceRatio;
                                    break;
                                }
                            }

                            if (ratio1 < (float)CustomSetting.GetInstance().MinPrice)
                            {
                                this.specifyBidControlSpecprice.SetLittleThanMinPriceErrorTipVisible(true);
                            }
                        }
                        else
                        {
                            // With one keyword or none the tip is hidden. With several keywords
                            // the branch above only ever turns it on.
                            this.specifyBidControlSpecprice.SetLittleThanMinPriceErrorTipVisible(false);
                        }
                    }
                    this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPageSpecPrice;
                    break;
                case "multiplypercent":
                    // A percent above the -1 marker is shared by all keywords.
                    if (this.straUnits[8].cacheParms.percent > -1)
                    {
                        this.specifyBidPercentageControlMultiplyPercent.PriceRange = this.straUnits[8].cacheParms.percent;
                    }
                    else
                    {
                        this.specifyBidPercentageControlMultiplyPercent.ParamsDiff();
                    }

                    // The target bid needs a shared positive keyword price. The -1 marker for
                    // differing prices, or a price of 0, hides it.
                    if (this.straUnits[8].cacheParms.price > 0)
                    {
                        if (straUnits[8].cacheParms.percent > -1)
                        {
                            if (this.deviceType == SUPPORT_DEVICE_TYPE_PHONE)
                            {
                                // Example: price 2.0, percent 0.2 and ratio 1.5 on phone give 2.0
                                // × 1.2 × 1.5 = 3.6.
                                this.specifyBidPercentageControlMultiplyPercent.ObjectiveBid =
                                    straUnits[8].cacheParms.price * (1 + straUnits[8].cacheParms.percent) * GetUsablePriceRatio(straUnits[8].cacheParms.priceRatio);
                            }
                            else
                            {
                                this.specifyBidPercentageControlMultiplyPercent.ObjectiveBid =
                                    straUnits[8].cacheParms.price * (1 + straUnits[8].cacheParms.percent);
                            }
                        }
                        else
                        {
                            // When percents differ, the target shows the plain shared price.
                            this.specifyBidPercentageControlMultiplyPercent.ObjectiveBid = straUnits[8].cacheParms.price;
                        }

                        if (this.deviceType == SUPPORT_DEVICE_TYPE_PHONE)
                        {
                            // Converts the target back to a PC price: 3.6 / 1.5 = 2.4. With
                            // differing ratios the divisor is 1.
                            this.specifyBidPercentageControlMultiplyPercent.PCPriceNum = (float)this.specifyBidPercentageControlMultiplyPercent.ObjectiveBid / GetUsablePriceRatio(straUnits[8].cacheParms.priceRatio);
                        }

                        this.specifyBidPercentageControlMultiplyPercent.PriceRatio = (float)straUnits[8].cacheParms.priceRatio;
                        this.specifyBidPercentageControlMultiplyPercent.SetObjectPriceVisible(true);
                    }
                    else this.specifyBidPercentageControlMultiplyPercent.SetObjectPriceVisible(false);

                    if (straUnits[8].cacheParms.isOnlyOneKindStrategy)
                        IsModified = (straUnits[8].cacheParms.straName !=straName.ToLower() ||straUnits[8].cacheParms.percent != keywordListStaticsInfo.percent);
                    else
                        IsModified = true;

                    this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPageMultiplyPercent;

                    // Applies the current device mode to the editor again after its values were
                    // set.
                    if (this.deviceType == SUPPORT_DEVICE_TYPE_DEFAULT)
                        this.specifyBidPercentageControlMultiplyPercent.SetDefaultType();
                    else if (this.deviceType == SUPPORT_DEVICE_TYPE_PHONE)
                        this.specifyBidPercentageControlMultiplyPercent.SetMobileType();
                    break;
                case "keepposition":
                    this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPageKeepPosition;
                    // Keep-position has no parameters, so only the strategy name decides whether
                    // it counts as a change.
                    if (straUnits[9].cacheParms.isOnlyOneKindStrategy)
                        IsModified = (straUnits[9].cacheParms.straName != straName.ToLower());
                    else
                        IsModified = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Appends the strategy to the list stored under keyName, creating that list on first use.
        /// </summary>
        private void AddElementToStrategyDic(Dictionary<string, List<BaseStrategy>> strategyDic, BaseStrategy bs, string keyName)
        {
            if (strategyDic.ContainsKey(keyName))
            {
                strategyDic[keyName].Add(bs);
            }
            else
            {
                List<BaseStrategy> tmp = new List<BaseStrategy>();
                tmp.Add(bs);
                strategyDic.Add(keyName, tmp);
            }
        }

        /// <summary>
        /// Recomputes the target bid as (1 + percent) × shared price, times the ratio on mobile.
        /// Example: percent 0.1 and price 3.0 give 3.3, or 6.6 with ratio 2. A price of -1
        /// (keywords differ) blanks the target text instead. The PC price is the target bid divided
        /// by the shared ratio, or by 1 when the keywords have different ratios.
        /// </summary>
        void specifyBidPercentageControlMultiplyPercent_ValueChangedEvent()
        {
            // Uses the baseline price and ratio in keywordListStaticsInfo, not the
            // multiply-percent unit's cache.
            if (this.keywordListStaticsInfo.price >= 0)
            {                
                if (this.deviceType == SUPPORT_DEVICE_TYPE_PHONE)
                {
                    this.specifyBidPercentageControlMultiplyPercent.ObjectiveBid =
                        (this.specifyBidPercentageControlMultiplyPercent.PriceRange + 1) * this.keywordListStaticsInfo.price * GetUsablePriceRatio(keywordListStaticsInfo.priceRatio);
                }
                else
                {
                    this.specifyBidPercentageControlMultiplyPercent.ObjectiveBid = 
                        (this.specifyBidPercentageControlMultiplyPercent.PriceRange + 1) * this.keywordListStaticsInfo.price;
                }
                this.specifyBidPercentageControlMultiplyPercent.PCPriceNum = 
                    this.specifyBidPercentageControlMultiplyPercent.ObjectiveBid / GetUsablePriceRatio(keywordListStaticsInfo.priceRatio);
            }
            else this.specifyBidPercentageControlMultiplyPercent.ObjectiveBidText = "";

        }

        /// <summary>
        /// 指定出价的回调
        /// </summary>
        void strategyControl_SpecifyBidValueChangedEvent()
        {
            // Recomputes the below-minimum tip on every specified-bid change. With several
            // keywords, the first whose Bid times PriceRatio falls under MinPrice sets it.
            // Example: MinPrice 0.3, Bid 0.5 and ratios 1.0 and 0.5 give 0.25, so the tip shows.
            // With one keyword or none it is hidden.
            bool isLittleThanMinPrice = false;
            if (keywordList != null && keywordList.Count > 1)
            {
                float ratio = (float)CustomSetting.GetInstance().MinPrice;
                foreach (ValsaTiaKeywordInfo k in keywordList)
                {
                    if (ratio > specifyBidControlSpecprice.Bid * k.PriceRatio)
                    {
                        ratio = specifyBidControlSpecprice.Bid * (float)k.PriceRatio;
                        break;
                    }
                }
                
                if (ratio < (float)CustomSetting.GetInstance().MinPrice)
                {
                    isLittleThanMinPrice = true;
                }
            }
            this.specifyBidControlSpecprice.SetLittleThanMinPriceErrorTipVisible(isLittleThanMinPrice);
        }

        /// <summary>
        /// Builds the strategy for the visible page and reports through the ref arguments whether
        /// it differs from the loaded keywords and whether its values are acceptable. It returns
        /// null for the no-strategy page. The page Tag picks the case, so page tags must equal
        /// these names once lowercased.
        /// </summary>
        public BaseStrategy GetStrategy(ref bool isModified, ref bool isValid)
        {
            BaseStrategy strategy = null;
            string curTag = this.xtraTabStrategyControl.SelectedTabPage.Tag.ToString().ToLower();
            // Saves the editor's current values into the unit cache first, so each check below
            // compares what the user entered with the baseline.
            GetStrategyCacheParam(curTag);
            switch (this.xtraTabStrategyControl.SelectedTabPage.Tag.ToString().ToLower())
            {
                case "non":
                    // No strategy object. The page is valid only if at least one loaded keyword
                    // already had a strategy. IsModified is not recomputed here, so the value from
                    // the last load or page switch is returned.
                    isValid = this.keywordListStaticsInfo.atLeastOneStrategy;
                    strategy = null;
                    break;
                case "posspec":
                    strategy = new PosSpecStrategy();
                    ((PosSpecStrategy)strategy).Option = PosSpecStrategy.SpecOption.PosSpec;
                    ((PosSpecStrategy)strategy).Position = this.posBidControlPosSpec.Ranking;
                    ((PosSpecStrategy)strategy).MaxBid = this.posBidControlPosSpec.Bid;

                    if (this.straUnits[1].cacheParms.isOnlyOneKindStrategy && this.straUnits[1].cacheParms.straName == curTag.ToLower())
                    {
                        // && binds tighter than ||. The result is modified when the rank differs,
                        // or when the bid differs and both cached rank and bid are non-negative.
                        if (this.straUnits[1].cacheParms.specPos != keywordListStaticsInfo.specPos || this.straUnits[1].cacheParms.maxBid != keywordListStaticsInfo.maxBid && (this.straUnits[1].cacheParms.specPos >= 0 && this.straUnits[1].cacheParms.maxBid >= 0))
                            IsModified = true;
                        else
                            IsModified = false;
                    }
                    else
                    {
                        IsModified = true;
                    }

                    // A bid of 0 or less, or a negative rank, is rejected.
                    if (((PosSpecStrategy)strategy).MaxBid <= 0 || ((PosSpecStrategy)strategy).Position < 0)
                    {
                        isValid = false;
                    }
                    else
                    {
                        isValid = true;
                    }
                    break;
                case "leftfwd":
                    strategy = new PosSpecStrategy();
                    ((PosSpecStrategy)strategy).Option = PosSpecStrategy.SpecOption.LeftFwd;
                    ((PosSpecStrategy)strategy).MaxBid = this.promoteRankingControlLeftFwd.Bid;

                    bool isleftdiff;
                    if (!this.straUnits[2].cacheParms.isOnlyOneKindStrategy)
                    {
                        isleftdiff = true;
                    }
                    else
                    {
                        isleftdiff = (this.straUnits[2].cacheParms.straName != curTag.ToLower());
                    }

                    // Modified only if the cached bid is non-negative and differs from the
                    // baseline. A -1 cache, meaning the bids still differ, counts as unchanged.
                    if (!isleftdiff)
                    {
                        if (this.straUnits[2].cacheParms.maxBid != keywordListStaticsInfo.maxBid && this.straUnits[2].cacheParms.maxBid >= 0)
                            IsModified = true;
                        else
                            IsModified = false;
                    }
                    else
                    {
                        IsModified = true;
                    }

                    if (((PosSpecStrategy)strategy).MaxBid <= 0)
                    {
                        isValid = false;
                    }
                    else
                    {
                        isValid = true;
                    }
                    break;
                case "in1stpage":
                    strategy = new PosSpecStrategy();
                    ((PosSpecStrategy)strategy).Option = PosSpecStrategy.SpecOption.In1stPage;
                    ((PosSpecStrategy)strategy).MaxBid = this.promoteRankingControlIn1stPage.Bid;

                    if (this.straUnits[3].cacheParms.isOnlyOneKindStrategy && this.straUnits[3].cacheParms.straName == curTag.ToLower())
                    {
                        if (this.straUnits[3].cacheParms.maxBid != keywordListStaticsInfo.maxBid && this.straUnits[3].cacheParms.maxBid >= 0)
                            IsModified = true;
                        else
                            IsModified = false;
                    }
                    else
                    {
                        IsModified = true;
                    }

                    if (((PosSpecStrategy)strategy).MaxBid <= 0)
                    {
                        isValid = false;
                    }
                    else
                    {
                        isValid = true;
                    }
                    break;
                case "searchvalid":
                    strategy = new PosSpecStrategy();
                    ((PosSpecStrategy)strategy).Option = PosSpecStrategy.SpecOption.SearchValid;
                    ((PosSpecStrategy)strategy).MaxBid = this.promoteRankingControlSearchValid.Bid;

                    bool isvaliddif;
                    if (!this.straUnits[4].cacheParms.isOnlyOneKindStrategy)
                    {
                        isvaliddif = true;
                    }
                    else
                    {
                        isvaliddif = (this.straUnits[4].cacheParms.straName != curTag.ToLower());
                    }

                    if (!isvaliddif)
                    {
                        if (this.straUnits[4].cacheParms.maxBid != keywordListStaticsInfo.maxBid && this.straUnits[4].cacheParms.maxBid >= 0)
                            IsModified = true;
                        else
                            IsModified = false;
                    }
                    else
                    {
                        IsModified = true;
                    }

                    if (((PosSpecStrategy)strategy).MaxBid <= 0)
                    {
                        isValid = false;
                    }
                    else
                    {
                        isValid = true;
                    }
                    break;
                case "surpass":
                    strategy = new LocRivalStrategy();
                    ((LocRivalStrategy)strategy).Option = LocRivalStrategy.LocOption.Surpass;
                    ((LocRivalStrategy)strategy).MaxBid = this.promoteRankingControlSurPass.Bid;

                    // Invalid while the rival link label is showing.
                    if (this.promoteRankingControlSurPass.GetLinkLabelVisible())
                    {
                        isValid = false;
                    }
                    else
                    {
                        isValid = true;
                    }

                    bool issurpdif;
                    if (!this.straUnits[5].cacheParms.isOnlyOneKindStrategy)
                    {
                        issurpdif = true;
                    }
                    else
                    {
                        issurpdif = (this.straUnits[5].cacheParms.straName != curTag.ToLower());
                    }

                    if (!issurpdif)
                    {
                        if (this.straUnits[5].cacheParms.maxBid != keywordListStaticsInfo.maxBid && this.straUnits[5].cacheParms.maxBid >= 0)
                            IsModified = true;
                        else
                            IsModified = false;
                    }
                    else
                    {
                        IsModified = true;
                    }
                    break;
                case "follow":
                    strategy = new LocRivalStrategy();
                    ((LocRivalStrategy)strategy).Option = LocRivalStrategy.LocOption.Follow;
                    ((LocRivalStrategy)strategy).MaxBid = this.promoteRankingControlFollow.Bid;

                    bool islocdif;
                    if (!this.straUnits[6].cacheParms.isOnlyOneKindStrategy)
                    {
                        islocdif = true;
                    }
                    else
                    {
                        islocdif = (this.straUnits[6].cacheParms.straName != curTag.ToLower());
                    }

                    if (!islocdif)
                    {
                        if (this.straUnits[6].cacheParms.maxBid != keywordListStaticsInfo.maxBid && this.straUnits[6].cacheParms.maxBid >= 0)
                            IsModified = true;
                        else
                            IsModified = false;
                    }
                    else
                    {
                        IsModified = true;
                    }

                    if (this.promoteRankingControlFollow.GetLinkLabelVisible())
                    {
                        isValid = false;
                    }
                    else
                    {
                        isValid = true;
                    }
                    break;
                case "specprice":
                    strategy = new OptimizePriceStrategy();
                    ((OptimizePriceStrategy)strategy).Option = OptimizePriceStrategy.OptPriceOption.SpecPrice;
                    ((OptimizePriceStrategy)strategy).Price = this.specifyBidControlSpecprice.Bid;

                    bool isspecdif;
                    if (!this.straUnits[7].cacheParms.isOnlyOneKindStrategy)
                    {
                        isspecdif = true;
                    }
                    else
                    {
                        isspecdif = (this.straUnits[7].cacheParms.straName != curTag.ToLower());
                    }

                    if (!isspecdif)
                    {
                        if (this.straUnits[7].cacheParms.specPrice != keywordListStaticsInfo.specPrice && this.straUnits[7].cacheParms.specPrice >= 0)
                            IsModified = true;
                        else
                            IsModified = false;
                    }
                    else
                    {
                        IsModified = true;
                    }

                    // Specified prices below CustomSetting's MinPrice are rejected.
                    if (((OptimizePriceStrategy)strategy).Price < (float)CustomSetting.GetInstance().MinPrice)
                    {
                        isValid = false;
                    }
                    else
                    {
                        isValid = true;
                    }
                    break;
                case "multiplypercent":
                    strategy = new OptimizePriceStrategy();
                    ((OptimizePriceStrategy)strategy).Option = OptimizePriceStrategy.OptPriceOption.MultiplyPercent;
                    ((OptimizePriceStrategy)strategy).Percent = this.specifyBidPercentageControlMultiplyPercent.PriceRange;

                    bool ismutidif;
                    if (!this.straUnits[8].cacheParms.isOnlyOneKindStrategy)
                    {
                        ismutidif = true;
                    }
                    else
                    {
                        ismutidif = (this.straUnits[8].cacheParms.straName != curTag.ToLower());
                    }

                    if (!ismutidif)
                    {
                        if (this.straUnits[8].cacheParms.percent != keywordListStaticsInfo.percent && this.straUnits[8].cacheParms.percent > -1)
                            IsModified = true;
                        else
                            IsModified = false;
                    }
                    else
                    {
                        IsModified = true;
                    }

                    // In the main view a percent at or below -1 is rejected. Outside it any
                    // percent passes this check.
                    if (this.isUsedInMain && ((OptimizePriceStrategy)strategy).Percent <= -1)
                    {
                        isValid = false;
                    }
                    else
                    {
                        isValid = true;
                    }

                    // On phone, both the target bid and its PC equivalent must reach MinPrice.
                    // These come from the editor's latest values.
                    if (this.deviceType == SUPPORT_DEVICE_TYPE_PHONE)
                    {
                        if (this.specifyBidPercentageControlMultiplyPercent.PCPriceNum < (float)CustomSetting.GetInstance().MinPrice
                            || this.specifyBidPercentageControlMultiplyPercent.ObjectiveBid < (float)CustomSetting.GetInstance().MinPrice)
                        {
                            isValid = false;
                        }
                    }
                    break;
                case "keepposition":
                    strategy = new OptimizePriceStrategy();
                    ((OptimizePriceStrategy)strategy).Option = OptimizePriceStrategy.OptPriceOption.KeepPosition;
                    if (this.straUnits[9].cacheParms.isOnlyOneKindStrategy)
                        IsModified =(this.straUnits[9].cacheParms.straName != curTag.ToLower());
                    else
                        IsModified = true;
                    isValid = true;
                    break;
                // An unknown tag switches back to the no-strategy page and returns null, leaving
                // isValid as the caller passed it.
                default:
                    this.xtraTabStrategyControl.SelectedTabPage = this.xtraTabPageNon;
                    break;
            }
            // Copies the field out for the caller. The strategy's Device records which pricing
            // mode it was built under.
            isModified = IsModified;
            if (null != strategy) strategy.Device = deviceType;

            return strategy;
        }

        /// <summary>
        /// 取得当前关键词出价在选择了MaxBid类别的策略下显示为多少,不指定bid取默认配置的值
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        private float GetMaxBidFromKeywordInfo(ValsaTiaKeywordInfo keyword)
        {
            // A missing strategy, or a MaxBid under 0.001, counts as DefaultMaxBid.
            if (null == keyword.BidStrategy || keyword.BidStrategy.MaxBid < 0.001f)
                return CustomSetting.GetInstance().DefaultMaxBid;
            else
                return keyword.BidStrategy.MaxBid;
        }

        private float GetPriceFromKeywordInfo(ValsaTiaKeywordInfo keyword)
        {
            // Returns -404 for a null keyword. Otherwise it returns the parsed price, or 0 when
            // Price does not parse.
            if (null == keyword)
                return -404;
            else
            {
                float result;
                float.TryParse(keyword.Price, out result);
                return result;
            }
        }

        private float GetSpecPriceFromKeywordInfo(ValsaTiaKeywordInfo keyword)
        {
            // A specified-price strategy returns its price unscaled. Otherwise the keyword price
            // is returned, multiplied by its ratio on phone.
            if (null != keyword.BidStrategy && keyword.BidStrategy.SpecificType == SpecificStrategyType.SpecifyPrice)
                return ((OptimizePriceStrategy)keyword.BidStrategy).Price;
            else
            {
                float result;
                float.TryParse(keyword.Price, out result);
                if (deviceType == SUPPORT_DEVICE_TYPE_PHONE) result *= (float)keyword.PriceRatio;
                return result;
            }
        }

        private int GetSpecPosFromKeywordInfo(ValsaTiaKeywordInfo keyword)
        {
            // Rank of a position strategy, and 1 for anything else.
            if (null != keyword.BidStrategy && keyword.BidStrategy.SpecificType == SpecificStrategyType.RankPos)
               return ((PosSpecStrategy)keyword.BidStrategy).Position;
            else
                return 1;
        }

        private float GetPercentFromKeywordInfo(ValsaTiaKeywordInfo keyword)
        {
            // Percent of a multiply-percent strategy, and 0 for anything else.
            if (null != keyword.BidStrategy && keyword.BidStrategy.SpecificType == SpecificStrategyType.MultiplyPercent)
                return ((OptimizePriceStrategy)keyword.BidStrategy).Percent;
            else
                return 0;
        }

        /// <summary>
        /// Returns the shared price ratio, or 1 when it is the -1 "differ" marker.
        /// </summary>
        private float GetUsablePriceRatio(double priceRatio)
        {
            return priceRatio < 0 ? 1f : (float)priceRatio;
        }

        /// <summary>
        /// 当切换策略类型时触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StrategyTextControll_Click(object sender, EventArgs e)
        {
            // Clicking the label that is already checked does nothing. The sender must carry a
            // Tag, as every strategy label does.
            Label lblSender = sender as Label;
            if (null == lblSender || lblSender.Tag.ToString() == curStrategyName)
                return;

            // Saves the outgoing page's editor values into its unit cache before unchecking its
            // label. Returning to that page later shows the user's edits rather than the baseline.
            foreach (Control item in this.pnlControls.Controls)
            {
                if (item.Tag == null)
                    continue;

                if (item.Tag.ToString() == curStrategyName)
                {
                    GetStrategyCacheParam(item.Tag.ToString());
                    SetLabelStrategyChecked(item, false);
                    break;
                }
            }
            // Then checks the new label, loads its page from its cache and tells the host the
            // value changed.
            SetLabelStrategyChecked(lblSender, true);
            ProcessStrategyAction(lblSender.Tag.ToString());
            posBidControlPosSpec_ValueChangedEvent();
        }

        /// <summary>
        /// 从指定的策略中获取策略参数
        /// </summary>
        /// <param name="straName"></param>
        /// <returns></returns>
        private void GetStrategyCacheParam(string straName)
        {
            // Reverse of ProcessStrategyAction: copies the named page's editor values into its
            // unit cache. Non and keepposition have nothing to store. A null name does nothing.
            if (null == straName) return;
            switch (straName.ToLower())
            {
                case "non":
                    break;
                case "posspec":
                    this.straUnits[1].cacheParms.specPos = this.posBidControlPosSpec.Ranking;
                    this.straUnits[1].cacheParms.maxBid = this.posBidControlPosSpec.Bid;
                    break;
                case "leftfwd":
                    this.straUnits[2].cacheParms.maxBid = this.promoteRankingControlLeftFwd.Bid;
                    break;
                case "in1stpage":
                    this.straUnits[3].cacheParms.maxBid = this.promoteRankingControlIn1stPage.Bid;
                    break;
                case "searchvalid":
                    this.straUnits[4].cacheParms.maxBid = this.promoteRankingControlSearchValid.Bid;
                    break;
                case "surpass":
                    this.straUnits[5].cacheParms.maxBid = this.promoteRankingControlSurPass.Bid;
                    break;
                case "follow":
                    this.straUnits[6].cacheParms.maxBid = this.promoteRankingControlFollow.Bid;
                    break;
                case "specprice":
                    this.straUnits[7].cacheParms.specPrice = this.specifyBidControlSpecprice.Bid;
                    break;
                case "multiplypercent":
                    this.straUnits[8].cacheParms.percent = this.specifyBidPercentageControlMultiplyPercent.PriceRange;
                    break;
                case "keepposition":
                    break;
                default:
                    break;
            }
        }

        //竞价有改变时触发
        void posBidControlPosSpec_ValueChangedEvent()
        {
            // Forwards the change only when the host has subscribed.
            if (ValueChangedEvent != null)
            {
                ValueChangedEvent();
            }
        }
        #endregion

        /// <summary>
        /// 关键词列表的策略统计信息
        /// </summary>
        private struct StaticsInfo
        {
            public int strategyKindNum;
            /// <summary>
            /// True when every keyword falls into one strategy group, including the case where no
            /// keyword has a strategy.
            /// </summary>
            public bool isOnlyOneKindStrategy;
            /// <summary>
            /// Lowercase name of that single group, used to decide whether the chosen page matches
            /// what the keywords had.
            /// </summary>
            public string straName;
            /// <summary>
            /// For maxBid, percent, specPrice, specPos, price and priceRatio, -1 means the loaded
            /// keywords disagree. ProcessStrategyAction then puts the editor into its differs
            /// state.
            /// </summary>
            public float maxBid;
            public float percent;
            public double specPrice;
            public int specPos;
            public float price;
            public double mobilePrice;
            /// <summary>
            /// False when no keyword has a strategy. The no-strategy page is valid only when this
            /// is true.
            /// </summary>
            public bool atLeastOneStrategy;
            public double priceRatio;

            /// <summary>
            /// Defaults come from CustomSetting: DefaultMaxBid for the bid and MinPrice for the
            /// spec price, with rank 1 and ratio 1. mobilePrice is not assigned here.
            /// </summary>
            public void Reset()
            {
                strategyKindNum = 0;
                isOnlyOneKindStrategy = false;
                straName = "";
                maxBid = CustomSetting.GetInstance().DefaultMaxBid;
                percent = 0f;
                specPrice = CustomSetting.GetInstance().MinPrice;
                specPos = 1;
                price = 0f;
                atLeastOneStrategy = false;
                priceRatio = 1d;
            }

            /// <summary>
            /// Copies the baseline into a unit cache field by field, every field except
            /// mobilePrice. Because the struct is a value type, later edits to the cache leave the
            /// baseline unchanged, which the IsModified comparisons rely on.
            /// </summary>
            public void Set(StaticsInfo si)
            {
                strategyKindNum = si.strategyKindNum;
                isOnlyOneKindStrategy = si.isOnlyOneKindStrategy;
                straName = si.straName;
                maxBid = si.maxBid;
                percent = si.percent;
                specPrice = si.specPrice;
                specPos = si.specPos;
                price = si.price;
                atLeastOneStrategy = si.atLeastOneStrategy;
                priceRatio = si.priceRatio;
            }
        }

        /// <summary>
        /// 单个策略对应的按钮、页面、控件及缓存参数
        /// </summary>
        private struct StrategyUnit
        {
            public string straName;
            /// <summary>
            /// Strategy label to check; null for the non unit.
            /// </summary>
            public Label btn;
            public XtraTabPage tabPage;
            /// <summary>
            /// Editor on the page; null for non and keepposition.
            /// </summary>
            public UserControl straControl;
            /// <summary>
            /// Equals the unit's position in straUnits.
            /// </summary>
            public int index;
            /// <summary>
            /// Working copy of the baseline. It is updated as the user edits and switches pages,
            /// and it is compared with the baseline to decide IsModified.
            /// </summary>
            public StaticsInfo cacheParms;
        }
    }
}
