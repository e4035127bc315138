/*
 * Describes one keyword on top of OperateInfo: its plan and unit IDs and names, price fields,
 * match type, pause and status values, quality and URLs. Values that look numeric, such as price,
 * bid, pause and quality, are kept as strings, so callers parse and format them themselves. Most
 * strings start empty rather than null. CustomInfo and MobileDestinationUrl start null, so on a
 * freshly built instance only those two need a null check.
 */
using System.Collections.Generic;

namespace NorraTor.Entity
{
    public class KeyWordInfo:OperateInfo
    {
        private string planID = string.Empty;// 所属推广计划ID
        private string unitID = string.Empty;//所属单元ID
        private string id = string.Empty;
        private string accName = string.Empty;// 客户账户名
        private string planName = string.Empty;// 所属推广计划名称
        private string unitName = string.Empty;// 所属单元名称
        private string name = string.Empty; // 关键词
        /// <summary>
        /// Price, OldPrice and Bid are three separate strings. Setting one never updates another,
        /// so code that changes Price must copy the earlier value into OldPrice itself if it should
        /// be kept.
        /// </summary>
        private string price = string.Empty; // 价格
        private string oldPrice = string.Empty;// 价格
        private string bid = string.Empty;// 价格
        /// <summary>
        /// Match type, pause and status hold text, so comparisons against them are string
        /// comparisons, where "1" and "01" differ.
        /// </summary>
        private string matchType = string.Empty;// 批配方式
        private string pause = string.Empty;// 是否暂停
        private string status = string.Empty;// 审核状态
        private string quality = string.Empty;// 质量度
        private string realURL = string.Empty;// 真实URL
        private string url = string.Empty;// 访问URL
        /// <summary>
        /// Starts null, unlike the string fields, so readers must check it before iterating.
        /// </summary>
        private List<string> customInfo=null;// 自定义
        /// <summary>
        /// MediaID starts at 0; NegativeInfo has its own MediaID with the same default.
        /// </summary>
        private int mediaID=0;// 媒体ID
        private string mobileDestinationUrl = null;
        /// <summary>
        /// Mobilequality starts at -1 while Quality starts as an empty string, so the two unset
        /// states differ in both type and value.
        /// </summary>
        private int mobilequality = -1;

        /// <summary>
        /// Leaves every field at its initializer.
        /// </summary>
        public KeyWordInfo()
        {
        }
        /// <summary>
        /// 推广计划ID
        /// </summary>
        public string PID
        {
            get { return planID; }
            set { planID =value; }
        }

        /// <summary>
        /// 单元ID
        /// </summary>
        public string UID
        {
            // UID reads and writes unitID, just as PID reads and writes planID.
            get { return unitID; }
            set { unitID = value; }
        }

        /// <summary>
        /// 关键词ID
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 客户账户名
        /// </summary>
        public string AccName
        {
            get { return accName; }
            set { accName = value; }
        }

        /// <summary>
        /// 推广计划名称
        /// </summary>
        public string PlanName
        {
            get { return planName; }
            set { planName = value; }
        }

        /// <summary>
        /// 单元名称
        /// </summary>
        public string UnitName
        {
            get { return unitName; }
            set { unitName = value; }
        }

        /// <summary>
        /// 关键词
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 价格
        /// </summary>
        public string Price
        {
            get { return price; }
            set { price = value; }
        }

        /// <summary>
        /// 原价格
        /// </summary>
        public string OldPrice
        {
            get { return oldPrice; }
            set { oldPrice = value; }
        }
        
        /// <summary>
        /// 出价
        /// </summary>
        public string Bid
        {
            get { return bid; }
            set { bid = value; }
        }

        /// <summary>
        /// 匹配方式
        /// </summary>
        public string MatchType
        {
            get { return matchType; }
            set { matchType=value; }
        }

        /// <summary>
        /// 是否暂停
        /// </summary>
        public string Pause
        {
            get { return pause; }
            set { pause = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        /// <summary>
        /// Quality is a string that starts empty; Mobilequality is a separate int, and setting one
        /// never changes the other.
        /// </summary>
        public string Quality
        {
            get { return quality; }
            set { quality = value; }
        }
        /// <summary>
        /// 真实URL
        /// </summary>
        public string RealURL
        {
            get { return realURL; }
            set { realURL = value; }
        }

        /// <summary>
        /// 访问URL
        /// </summary>
        public string URL
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// 由多个自定义域组成，可以是任意字符串
        /// </summary>
        public List<string> CustomInfo
        {
            // The getter returns the stored list, so items added through it change this keyword.
            get { return customInfo; }
            set { customInfo = value; }
        }

        /// <summary>
        /// 媒体ID
        /// </summary>
        public int MediaID
        {
            get { return mediaID; }
            set { mediaID = value; }
        }

        public string MobileDestinationUrl
        {
            get { return mobileDestinationUrl; }
            set { mobileDestinationUrl = value; }
        }

        public int Mobilequality
        {
            get { return mobilequality; }
            set { mobilequality = value; }
        }
    }
}
