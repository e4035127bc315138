/*
 * Defines the bidding keyword record and three bidding strategy types. BidKeywordRecord extends
 * KeywordRecord with bid-task fields and can carry a BaseStrategy. Each strategy subclass stores
 * one option enum plus its parameters and sets its Type in the constructor. It maps the option to
 * a SpecificStrategyType, gives a Chinese description through StrategyInfo, and serializes itself
 * through GetXml into a one-child XML document whose element name comes from GetOptionName.
 * GetOption and getOption map a lower-cased element name back to the enum, so the lowercase string
 * constants must stay in step with GetOptionName.
 */
using System;
using System.Collections.Generic;
using GarraVia.Entity;

namespace CymeLix.Entity
{
    //出价关键词记录
    class BidKeywordRecord : KeywordRecord
    {
        //由于在出价任务中还需要以下信息，故此处重写实体类，并不会影响到排名调用
        public String AccountName = null;
        public String Plan = null;
        public String Src1 = "0";
        public String Unit = null;
        public String Src2 = "0";
        public String Src3 = "0";
        /// <summary>
        /// Both bids start at 0, so a record whose bids were never filled reads as a zero bid.
        /// </summary>
        public double CurrentBid = 0;
        public double OriginalBid = 0;
        public String LocalHtmlPath = null;
        /// <summary>
        /// Typed as the base class, so it can hold any of the strategy subclasses defined below;
        /// null until assigned.
        /// </summary>
        public BaseStrategy BidStragegy = null;

        public bool BidSuccessYn = false;
        public String KeywordStatus = null;
        public String AfterwardRankInfo = null;
        public String CurrentRankInfo = null;
    }


    /// <summary>
    /// Strategy that bids relative to named rivals. Option chooses surpass or follow, and RivalList
    /// holds the rival names written into the XML.
    /// </summary>
    public class LocRivalStrategy : BaseStrategy 
    {
        /// <summary>
        /// Lower-cased once so they can be compared directly with names lowered in GetOption;
        /// StrSurpass and StrFollow equal the element names that GetOptionName emits.
        /// </summary>
        public static readonly string StrSurpass = "surpass".ToLower();
        public static readonly string StrFollow = "follow".ToLower();
        public static readonly string AttrRivals = "rivals".ToLower();
        /// <summary>
        /// Values start at 1; Surpass is the field default.
        /// </summary>
        public enum LocOption{
            Surpass = 1,
            Follow = 2
        };

        public override SpecificStrategyType SpecificType
        {
            get 
            {
                // Only Follow maps to FollowRivals; Surpass, and any other value cast into the
                // enum, maps to SurpassRivals.
                if (Option == LocOption.Follow)
                    return SpecificStrategyType.FollowRivals;
                else
                    return SpecificStrategyType.SurpassRivals;
            }
        }

        public LocOption Option = LocOption.Surpass;
        public List<String> RivalList = new List<String>();

        public LocRivalStrategy()
        {
            this.Type = StrategyType.LocateRivals;
        }

        public override String StrategyInfo
        {
            get 
            {
                String ret = String.Empty;
                // Surpass gets the surpass-rivals label and every other value gets the follow
                // label.
                if (Option == LocOption.Surpass)
                    ret = "超过竞争对手";
                else
                    ret = "跟随竞争对手";
                return ret;
            }
        }

        /// <summary>
        /// Follow gives "follow" and everything else gives "surpass"; the result becomes the child
        /// element name in GetXml.
        /// </summary>
        public String GetOptionName(LocOption option)
        {
            String ret = null;
            if (option == LocOption.Follow)
                ret = "follow";
            else
                ret = "surpass";
            return ret;
        }

        public LocOption GetOption(string optionName)
        {
            // Lower-cased but not trimmed, so a name with surrounding spaces falls to the default;
            // a null name throws here.
            optionName = optionName.ToLower();

            // Unrecognized names yield Follow, although the field default is Surpass.
            LocOption opt = LocOption.Follow;
            if (optionName == StrFollow)
                opt = LocOption.Follow;
            else if (optionName == StrSurpass)
                opt = LocOption.Surpass;
            return opt;
        }

        public override String GetXml
        {
            get 
            {
                // Builds a declaration, a root element named LocStrategyRoot and one child named
                // after the option, holding the joined rivals; for Follow with rivals a and b the
                // child is <follow>a|b</follow>.
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                String retXml = null;
                try
                {
                    System.Xml.XmlDeclaration xmldecl;
                    xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                    doc.AppendChild(xmldecl);
                    System.Xml.XmlElement node = doc.CreateElement(LocStrategyRoot);
                    doc.AppendChild(node);

                    // The root is looked up again by name because node is reused for the child
                    // element below.
                    System.Xml.XmlNode root = doc.SelectSingleNode(LocStrategyRoot);

                    node = doc.CreateElement(GetOptionName(Option));
                    
                    node.InnerText = getRivalStrings(RivalList);

                    root.AppendChild(node);

                    // InnerXml includes the declaration; if anything above throws, the error is
                    // logged and null is returned.
                    retXml = doc.InnerXml;
                }
                catch (Exception ex)
                {
                    NorraTor.Function.CLLog.Error(ex.Message, ex);
                }
                return retXml;
            }
        }

        /// <summary>
        /// Joins names with '|' and no trailing separator: ["a","b","c"] gives "a|b|c", one item
        /// gives just that item, and an empty list gives an empty string.
        /// </summary>
        private String getRivalStrings(List<String> list)
        {
            String ret = String.Empty;
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                if (i < count - 1)
                    ret += list[i] + "|";
                else
                    ret += list[i];
            }
            return ret;
        }
    }

    /// <summary>
    /// Strategy that aims at a placement: a specific rank held in Position, the first page, the
    /// left side of the first page, or search-valid.
    /// </summary>
    public class PosSpecStrategy : BaseStrategy
    {

        public static readonly string StrPosPec = "PosSpec".ToLower();
        public static readonly string StrLeftFwd = "LeftFwd".ToLower();
        public static readonly string StrIn1stPage = "In1stPage".ToLower();
        public static readonly string StrSearchValid = "SearchValid".ToLower();
        public static readonly string AttrPos = "Position".ToLower();

        public enum SpecOption
        {
            PosSpec = 1,
            LeftFwd = 2,
            In1stPage = 3,
            SearchValid = 4
        };

        public override SpecificStrategyType SpecificType
        {
            get 
            {
                // SearchValid, and any value outside the first three options, maps to
                // SpecificStrategyType.SearchValid.
                if (Option == SpecOption.In1stPage)
                    return SpecificStrategyType.Fwd1stPage;
                else if (Option == SpecOption.LeftFwd)
                    return SpecificStrategyType.FwdLeft;
                else if (Option == SpecOption.PosSpec)
                    return SpecificStrategyType.RankPos;
                else
                    return SpecificStrategyType.SearchValid;
            }
        }

        /// <summary>
        /// Read only for the PosSpec option, both for the description and as the XML element text.
        /// </summary>
        public int Position = 1;
        public SpecOption Option = SpecOption.PosSpec;

        public PosSpecStrategy()
        {
            this.Type = StrategyType.PositionSpec;
        }

        public override String StrategyInfo
        {
            get 
            {
                String ret = null;
                // An option value outside the four cases leaves ret null.
                switch (Option)
                {
                    case SpecOption.In1stPage:
                        ret = "推首页";
                        break;
                    case SpecOption.LeftFwd:
                        ret = "推首页左侧";
                        break;
                    case SpecOption.SearchValid:
                        ret = "调至搜索有效";                        
                        break;
                    case SpecOption.PosSpec:
                        ret = getPos();
                        break;
                }
                return ret;
            }
        }

        private String getPos()
        {
            // Device 0 uses the wording that has a right-hand block above rank 10; any other
            // Device value uses the _Mobile wording.
            if (Device == 0)
                return getPosDes(Position);
            else
                return getPosDes_Mobile(Position);
        }

        private String getPosDes_Mobile(int p)
        {
            String retPos = null;
            // Ranks 1 to 3 are described as top positions (1 as first place, 2 as top 2), and
            // ranks 4 to 6 as bottom positions; anything above 6 returns null.
            if (p <= 3)
            {
                if (p == 1)
                    retPos = "第一名（顶部）";
                else
                    retPos = String.Format("前{0}名（顶部）",p);
                return retPos;
            }
            else if (p > 3 && p <= 6)
            {
                retPos = String.Format("前{0}名（底部）", p);
            }
            return retPos;
        }

        private string getPosDes(int p)
        {
            String retPos = null;
            // Ranks up to 10 read as main positions; above 10 the number is offset by 10 and
            // labelled right side, so p = 11 gives 抢右侧第1名 and p = 12 gives 抢右侧前2名.
            if (p <= 10)
            {
                if (p == 1)
                {
                    retPos = "抢第1名";
                }
                else retPos = "抢前" + p + "名";
            }
            else
            {
                if ((p - 10) == 1)
                {
                    retPos = "抢右侧第1名";
                }
                else retPos = "抢右侧前" + (p - 10) + "名";
            }
            return retPos; 
        }


        public String GetOptionName(SpecOption option)
        {
            // Starts at the PosSpec name, so an out-of-range value still yields an element name.
            String ret = StrPosPec;
            switch(option)
            {
                case SpecOption.In1stPage:
                    ret = StrIn1stPage;
                    break;
                case SpecOption.LeftFwd:
                    ret = StrLeftFwd;
                    break;
                case SpecOption.PosSpec:
                    ret = StrPosPec;
                    break;
                case SpecOption.SearchValid:
                    ret = StrSearchValid;
                    break;
            }
            return ret;
        }

        public SpecOption GetOption(string optionName)
        {
            // Trimmed and lower-cased before comparison; unknown names fall back to PosSpec, and a
            // null name throws.
            optionName = optionName.ToLower().Trim();

            SpecOption opt = SpecOption.PosSpec;
            if (optionName == StrIn1stPage)
                opt = SpecOption.In1stPage;
            else if (optionName == StrLeftFwd)
                opt = SpecOption.LeftFwd;
            else if (optionName == StrPosPec)
                opt = SpecOption.PosSpec;
            else if (optionName == StrSearchValid)
                opt = SpecOption.SearchValid;
            return opt;
        }

        public override String GetXml
        {
            get 
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                String retXml = null;
                try
                {
                    System.Xml.XmlDeclaration xmldecl;
                    xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                    doc.AppendChild(xmldecl);
                    System.Xml.XmlElement node = doc.CreateElement(SpecStrategyRoot);
                    doc.AppendChild(node);

                    // The root is fetched by name because node is reassigned to the child element
                    // below.
                    System.Xml.XmlNode root = doc.SelectSingleNode(SpecStrategyRoot);

                    node = doc.CreateElement(GetOptionName(Option));
                    // Only PosSpec carries text, the rank; the other options serialize as an empty
                    // element, e.g. Position 3 gives <posspec>3</posspec>.
                    if (Option == SpecOption.PosSpec)
                        node.InnerText = Position.ToString();

                    root.AppendChild(node);

                    // Null is returned after logging if building the document throws.
                    retXml = doc.InnerXml;
                }
                catch (Exception ex)
                {
                    NorraTor.Function.CLLog.Error(ex.Message, ex);
                }
                return retXml;
            }
        }
    }



    /// <summary>
    /// Strategy that changes the price rather than targeting a rank: keep the position while
    /// lowering the bid, scale the bid by a percentage, or set a fixed price.
    /// </summary>
    public class OptimizePriceStrategy : BaseStrategy
    {
        public static readonly string StrSpecPrice = "SpecPrice".ToLower();
        public static readonly string StrMultiplyPercent = "MultiplyPercent".ToLower();
        public static readonly string StrKeepPosition = "KeepPosition".ToLower();
        public enum OptPriceOption
        {
            SpecPrice = 1,
            MultiplyPercent = 2,
            KeepPosition = 3
        };

        public override SpecificStrategyType SpecificType
        {
            get 
            {
                // SpecPrice and any unlisted value map to SpecifyPrice.
                if (Option == OptPriceOption.KeepPosition)
                    return SpecificStrategyType.KeepPosition;
                else if (Option == OptPriceOption.MultiplyPercent)
                    return SpecificStrategyType.MultiplyPercent;
                else
                    return SpecificStrategyType.SpecifyPrice;
            }
        }
        /// <summary>
        /// KeepPosition is the default, matching the fallback in getOption.
        /// </summary>
        public OptPriceOption Option = OptPriceOption.KeepPosition;
        /// <summary>
        /// Price is read only with SpecPrice and Percent only with MultiplyPercent.
        /// </summary>
        public float Price = 0.10f;
        public float Percent = 1;

        public OptimizePriceStrategy()
        {
            this.Type = StrategyType.OptimizePrice;
        }

        public override String GetXml
        {
            get
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                String retXml = null;
                try
                {
                    System.Xml.XmlDeclaration xmldecl;
                    xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
                    doc.AppendChild(xmldecl);
                    System.Xml.XmlElement node = doc.CreateElement(OptimizePriceRoot);
                    doc.AppendChild(node);

                    System.Xml.XmlNode root = doc.SelectSingleNode(OptimizePriceRoot);

                    node = doc.CreateElement(GetOptionName(Option));
                    // SpecPrice writes Price rounded to two decimals, MultiplyPercent writes
                    // Percent as is, and KeepPosition writes an empty element.
                    if (Option == OptPriceOption.SpecPrice)
                        node.InnerText = Math.Round(Price, 2).ToString();
                    else if (Option == OptPriceOption.MultiplyPercent)
                        node.InnerText = Percent.ToString();

                    root.AppendChild(node);

                    retXml = doc.InnerXml;
                }
                catch (Exception ex)
                {
                    NorraTor.Function.CLLog.Error(ex.Message, ex);
                }
                return retXml;
            }
        }

        private string GetOptionName(OptPriceOption optPriceOption)
        {
            // Starts from PosSpecStrategy's name; each of the three options overrides it, so that
            // value is returned only for a number outside the enum.
            String ret = PosSpecStrategy.StrPosPec;
            switch (optPriceOption)
            {
                case OptPriceOption.KeepPosition:
                    ret = StrKeepPosition;
                    break;
                case OptPriceOption.MultiplyPercent:
                    ret = StrMultiplyPercent;
                    break;
                case OptPriceOption.SpecPrice:
                    ret = StrSpecPrice;
                    break;
            }
            return ret;
        }

        public override String StrategyInfo
        {
            get
            {
                String ret = null;
                double econPrice = 0;
                double price = 0;
                switch (Option)
                {
                    case OptPriceOption.KeepPosition:
                        ret = "保排名降出价";
                        break;
                    case OptPriceOption.MultiplyPercent:
                        // Percent is a fraction: 0.5 shows as +50%; -0.5 shows as -50%, because
                        // the minus comes from the number and the plus is added only above zero; 0
                        // shows 0%.
                        ret = "按百分比调整出价：" + (Percent > 0 ? "+" : "") + (Percent*100) + "%";
                        break;
                    case OptPriceOption.SpecPrice:
                        // Device 0 shows Price rounded to two decimals with no conversion.
                        if (Device == 0)
                        {
                            ret = "指定出价：" + Math.Round(Price, 2).ToString() + "元";
                        }
                        else
                        {
                            // For other devices Price is divided by LocalPriceRatio, and if that
                            // rounds below 0.01 the shown price is raised to 0.01 times the ratio.
                            // With Price 0.10 and ratio 50, 0.002 rounds to 0, so 0.5 is shown.
                            econPrice = Math.Round(Price / LocalPriceRatio, 2);
                            price = Price;
                            if (econPrice < 0.01)
                            {
                                price = Math.Round(0.01 * LocalPriceRatio, 2);
                            }

                            ret = "指定出价：" + Math.Round(price, 2).ToString() + "元";
                        }
                        break;
                }
                return ret;
            }
        } 

        internal OptPriceOption getOption(string optionName)
        {
            // Trims and lower-cases, then matches the lowercase constants; an unknown name gives
            // KeepPosition and a null name throws.
            optionName = optionName.ToLower().Trim();

            OptPriceOption opt = OptPriceOption.KeepPosition;
            if (optionName == StrKeepPosition)
                opt = OptPriceOption.KeepPosition;
            else if (optionName == StrMultiplyPercent)
                opt = OptPriceOption.MultiplyPercent;
            else if (optionName == StrSpecPrice)
                opt = OptPriceOption.SpecPrice;
            return opt;
        }
    }
}
