/*
 * Holds one row of an account's cost and revenue report as plain settable properties: customer,
 * account, user and keyword identifiers, traffic counts, money and ratio values, revenue figures,
 * URLs, and the date range and level settings of the row. Every property reads and writes its
 * backing field directly, with no validation, defaults or derived values. Ratios such as CPC, CTR
 * and ROI therefore stay exactly as assigned. Reference members (strings, the REV array, the level
 * list) start as null, and DateTime members start as DateTime.MinValue until something sets them.
 */
using System;
using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// One row of a cost and revenue report of an account (by time level and grain).
    /// </summary>
    public class AGReportData
    {
        /// <summary>
        /// Each backing field is exposed by one property of matching name; int fields start at 0
        /// and double fields at 0.0 on a new row.
        /// </summary>
        private int cid;
        private int accid;
        private string accName;
        private int uid;
        private string uname;
        private string ukey;
        private string seid;
        private string des1;
        private string des2;
        private string des3;
        private string des4;
        private string des5;
        private string des6;
        private string des7;
        private string searchWord;
        private int matchType;
        private int pause;
        private int status;
        private int tag;
        private int qs;
        private double bid;
        private int imp;
        private int click;
        private double cost;
        private double cpc;
        private double ctr;
        private double position;
        private int arrive;
        private int uv;
        private double orev;
        /// <summary>
        /// The array reference is held as given, and the REV getter returns this same array, so a
        /// caller writing into it changes the row. Its length is whatever the assigner chose.
        /// </summary>
        private double[] rev;
        private int revSrcId;
        private double roi;
        /// <summary>
        /// Also held by reference. Each AGRevLevelData item carries its own Cid, Uid, Ukey and
        /// StartDiff/EndDiff, and nothing here checks that they match this row's values.
        /// </summary>
        private List<AGRevLevelData> agRevLevelDataList;
        private string ideaURL;
        private string kwurl;
        private string kwTrackingURL;
        private int reportTimeLevel;
        private int startLevel;
        private DateTime startDate;
        private DateTime endDate;
        /// <summary>
        /// StartDiff/EndDiff are stored independently of StartDate/EndDate, and no ordering between
        /// either pair is enforced.
        /// </summary>
        private DateTime startDiff;
        private DateTime endDiff;
        private DateTime createTime;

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

        /// <summary>
        /// 关键词Key
        /// </summary>
        public string Ukey
        {
            get { return ukey; }
            set { ukey = value; }
        }

        /// <summary>
        /// 搜索引擎ID
        /// </summary>
        public string Seid
        {
            // Seid is a string here while AGMedia.MediaId is an int; no conversion between them
            // happens in this class.
            get { return seid; }
            set { seid = value; }
        }

        /// <summary>
        /// Des1 through Des7 are free string slots with no summary; they accept null or any text
        /// and carry no rule in this class.
        /// </summary>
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
        /// 搜索词
        /// </summary>
        public string SearchWord
        {
            get { return searchWord; }
            set { searchWord = value; }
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
        /// 质量度
        /// </summary>
        public int QS
        {
            get { return qs; }
            set { qs = value; }
        }

        /// <summary>
        /// 出价
        /// </summary>
        public double Bid
        {
            get { return bid; }
            set { bid = value; }
        }

        /// <summary>
        /// 展现
        /// </summary>
        public int IMP
        {
            // Counts such as IMP, Click, Arrive and UV are int, so they cannot hold more than
            // int.MaxValue, and nothing here rejects negatives.
            get { return imp; }
            set { imp = value; }
        }

        /// <summary>
        /// 点击
        /// </summary>
        public int Click
        {
            get { return click; }
            set { click = value; }
        }

        /// <summary>
        /// 消费
        /// </summary>
        public double Cost
        {
            get { return cost; }
            set { cost = value; }
        }

        /// <summary>
        /// 平均点击价格
        /// </summary>
        public double CPC
        {
            // Stored as assigned, not derived: setting Cost to 50.0 and Click to 20 leaves CPC at
            // its previous value (0.0 on a new row) rather than 2.5.
            get { return cpc; }
            set { cpc = value; }
        }

        /// <summary>
        /// 点击率
        /// </summary>
        public double CTR
        {
            // Like CPC, CTR is not computed from Click and IMP; its scale is whatever the producer
            // wrote.
            get { return ctr; }
            set { ctr = value; }
        }

        /// <summary>
        /// 平均排名
        /// </summary>
        public double Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// 到达
        /// </summary>
        public int Arrive
        {
            get { return arrive; }
            set { arrive = value; }
        }

        /// <summary>
        /// 访客数
        /// </summary>
        public int UV
        {
            get { return uv; }
            set { uv = value; }
        }

        /// <summary>
        /// 收益
        /// </summary>
        public double Orev
        {
            get { return orev; }
            set { orev = value; }
        }

        /// <summary>
        /// 自定义收益
        /// </summary>
        public double[] REV
        {
            // Returns the stored array itself, which is null on a new row, so indexing it without
            // a null and length check throws.
            get { return rev; }
            set { rev = value; }
        }

        /// <summary>
        /// 收益来源
        /// </summary>
        public int REVSrcId
        {
            get { return revSrcId; }
            set { revSrcId = value; }
        }

        /// <summary>
        /// 投资回报率
        /// </summary>
        public double ROI
        {
            // ROI is stored, not computed, so a zero Cost causes no division here; the value is
            // whatever the producer assigned, NaN or infinity included.
            get { return roi; }
            set { roi = value; }
        }

        /// <summary>
        /// 各层级收益
        /// </summary>
        public List<AGRevLevelData> AGRevLevelDataList
        {
            // The list is null on a new row, so iterating it without a check throws; here an empty
            // list and null are distinct states.
            get { return agRevLevelDataList; }
            set { agRevLevelDataList = value; }
        }

        /// <summary>
        /// 创意URL
        /// </summary>
        public string IdeaURL
        {
            get { return ideaURL; }
            set { ideaURL = value; }
        }

        /// <summary>
        /// 关键词URL
        /// </summary>
        public string KWURL
        {
            get { return kwurl; }
            set { kwurl = value; }
        }

        /// <summary>
        /// 关键词跟踪URL
        /// </summary>
        public string KWTrackingURL
        {
            get { return kwTrackingURL; }
            set { kwTrackingURL = value; }
        }

        /// <summary>
        /// 时间粒度
        /// </summary>
        public int ReportTimeLevel
        {
            // ReportTimeLevel and StartLevel are plain ints with no range check or mapping in this
            // class.
            get { return reportTimeLevel; }
            set { reportTimeLevel = value; }
        }

        /// <summary>
        /// 统计层级
        /// </summary>
        public int StartLevel
        {
            get { return startLevel; }
            set { startLevel = value; }
        }

        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime StartDate
        {
            // StartDate and EndDate default to DateTime.MinValue, so a row whose dates were never
            // set reads the same as one set to that value.
            get { return startDate; }
            set { startDate = value; }
        }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        /// <summary>
        /// 开始
        /// </summary>
        public DateTime StartDiff
        {
            get { return startDiff; }
            set { startDiff = value; }
        }

        /// <summary>
        /// 结束
        /// </summary>
        public DateTime EndDiff
        {
            get { return endDiff; }
            set { endDiff = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            // CreateTime is not stamped automatically; it stays DateTime.MinValue unless assigned.
            get { return createTime; }
            set { createTime = value; }
        }
    }
}
