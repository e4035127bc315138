/*
 * Carries one account element from the backend: the owning customer, account and user, the Des
 * texts, bid and quality figures, state flags, keys and URLs. Every property is a plain field
 * wrapper, so values are stored exactly as given and this class keeps no pair of fields
 * consistent.
 */
using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// A keyword, idea, plan or unit of an account as the backend keeps it. Des1..Des7 hold media, channel, plan, unit, keyword/title and idea texts.
    /// </summary>
    public class AGDescription
    {
        /// <summary>
        /// cid, accid and uid identify owners by number only; accName and uname are stored beside
        /// them and are neither looked up nor checked against them.
        /// </summary>
        private int cid;
        private int accid;
        private string accName;
        private int uid;
        private string uname;
        /// <summary>
        /// Each Des field is null until set and carries no length or content rule.
        /// </summary>
        private string des1;
        private string des2;
        private string des3;
        private string des4;
        private string des5;
        private string des6;
        private string des7;
        /// <summary>
        /// matchType and matchType_CN are independent: setting the number does not update the
        /// Chinese text, so whoever fills one must also fill the other.
        /// </summary>
        private int matchType;
        private string matchType_CN;
        /// <summary>
        /// price and miniPrice are doubles with no check that price is non-negative or at least
        /// miniPrice; for example, price 0.5 with miniPrice 0.8 is stored as given.
        /// </summary>
        private double price;
        private double miniPrice;
        /// <summary>
        /// qs is a double with no range enforced.
        /// </summary>
        private double qs;
        /// <summary>
        /// pause, status and tag are ints, so any value is accepted and 0 is the default.
        /// </summary>
        private int pause;
        private int status;
        private int tag;
        /// <summary>
        /// seid is a string although the other ids here are ints, so compare it as text.
        /// </summary>
        private string seid;
        private string ukey;
        /// <summary>
        /// src5 is an int whose default of 0 cannot be told apart from a real value of 0.
        /// </summary>
        private int src5;
        /// <summary>
        /// url and trackingURL are stored separately; neither is built from the other.
        /// </summary>
        private string url;
        private string trackingURL;
        /// <summary>
        /// updateTime is DateTime.MinValue until set and is not refreshed when other properties
        /// change.
        /// </summary>
        private DateTime updateTime;

        /// <summary>
        /// 客户ID
        /// </summary>
        public int Cid
        {
            get { return cid; }
            set { cid = value; }
        }

        /// <summary>
        /// 账户ID
        /// </summary>
        public int Accid
        {
            get { return accid; }
            set { accid = value; }
        }

        /// <summary>
        /// 账户名
        /// </summary>
        public string AccName
        {
            get { return accName; }
            set { accName = value; }
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        public int Uid
        {
            get { return uid; }
            set { uid = value; }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string Uname
        {
            get { return uname; }
            set { uname = value; }
        }

        public string Des1
        {
            get { return des1; }
            set { des1 = value; }
        }

        public string Des2
        {
            get { return des2; }
            set { des2 = value; }
        }

        public string Des3
        {
            get { return des3; }
            set { des3 = value; }
        }

        public string Des4
        {
            get { return des4; }
            set { des4 = value; }
        }

        public string Des5
        {
            get { return des5; }
            set { des5 = value; }
        }

        public string Des6
        {
            get { return des6; }
            set { des6 = value; }
        }

        public string Des7
        {
            get { return des7; }
            set { des7 = value; }
        }

        /// <summary>
        /// 匹配方式
        /// </summary>
        public int MatchType
        {
            get { return matchType; }
            set { matchType = value; }
        }

        /// <summary>
        /// 匹配方式 (中文)
        /// </summary>
        public string MatchType_CN
        {
            get { return matchType_CN; }
            set { matchType_CN = value; }
        }

        /// <summary>
        /// 出价
        /// </summary>
        public double Price
        {
            get { return price; }
            set { price = value; }
        }

        /// <summary>
        /// 最低出价
        /// </summary>
        public double MiniPrice
        {
            get { return miniPrice; }
            set { miniPrice = value; }
        }

        /// <summary>
        /// 质量度
        /// </summary>
        public double QS
        {
            get { return qs; }
            set { qs = value; }
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public int Pause
        {
            get { return pause; }
            set { pause = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 标记
        /// </summary>
        public int Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// 搜索引擎ID
        /// </summary>
        public string Seid
        {
            get { return seid; }
            set { seid = value; }
        }

        /// <summary>
        /// 关键词Key
        /// </summary>
        public string Ukey
        {
            get { return ukey; }
            set { ukey = value; }
        }

        /// <summary>
        /// 创意ID
        /// </summary>
        public int Src5
        {
            get { return src5; }
            set { src5 = value; }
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
        /// 跟踪URL
        /// </summary>
        public string TrackingURL
        {
            get { return trackingURL; }
            set { trackingURL = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }
    }
}
