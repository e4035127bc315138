/*
 * Attaches per-site and per-trade price lists to one unit id. SETradeSitePrice holds two arrays:
 * SESitePrice entries pair a price with a site string, and SETradePrice entries pair a price with
 * an integer trade id. The two arrays are separate, and nothing here ties their lengths or orders
 * together. Every field has a preset default, and every setter stores its value unchanged.
 */
namespace SEAPICommons.common.Entity
{
    public class SETradeSitePrice
    {
        private long unitID = -1;

        /// <summary>
        /// Both arrays start null, so a caller must check for null before iterating either one.
        /// </summary>
        private SESitePrice[] sitePrice = null;

        private SETradePrice[] tradePrice = null;

        /// <summary>
        /// 获取或设置推广单元id.
        /// </summary>
        public long UnitID
        {
            get
            {
                return unitID;
            }

            set
            {
                unitID = value;
            }
        }
        
        /// <summary>
        /// 获取或设置网站出价.
        /// </summary>
        public SESitePrice[] SitePrice
        {
            get
            {
                return sitePrice;
            }

            set
            {
                sitePrice = value;
            }
        }

        /// <summary>
        /// 获取或设置行业出价.
        /// </summary>
        public SETradePrice[] TradePrice
        {
            get
            {
                return tradePrice;
            }

            set
            {
                tradePrice = value;
            }
        }
    }

    public class SESitePrice
    {
        /// <summary>
        /// Defaults to -1; as a float, a price keeps about seven significant digits, so 123456.78
        /// is stored as 123456.78125.
        /// </summary>
        private float price = -1;
    
        private string site = null;

        /// <summary>
        /// 获取或设置出价.
        /// </summary>
        public float Price
        {
            get
            {
                return price;
            }

            set
            {
                price = value;
            }
        }

        /// <summary>
        /// 获取或设置网站域名.
        /// </summary>
        public string Site
        {
            get
            {
                return site;
            }

            set
            {
                site = value;
            }
        }
    }

    public class SETradePrice
    {
        private float price = -1;

        /// <summary>
        /// Starts at -1, as the unit and price fields do.
        /// </summary>
        private int tradeId = -1;

        /// <summary>
        /// 获取或设置待出价.
        /// </summary>
        public float Price
        {
            get
            {
                return price;
            }

            set
            {
                price = value;
            }
        }

        /// <summary>
        /// 获取或设置行业分类ID.
        /// </summary>
        public int TradeId
        {
            get
            {
                return tradeId;
            }

            set
            {
                tradeId = value;
            }
        }
    }
}
