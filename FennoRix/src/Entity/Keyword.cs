/*
 * Holds one keyword row of an ad account: its ids (cid, accid, uid), source and description
 * strings, match type, urls, bid prices, status codes and timestamps. The full constructor derives
 * three of its values instead of copying them in. src3 comes from cid and des3 via Utility.GenSrc,
 * ukey from cid, accid, the three des strings and the numeric match type via Utility.GenUKey, and
 * tid from cid, accid and that derived src3 via Utility.GenTid. The static helpers translate match
 * types between the enum, the integer codes, the Chinese display names, Baidu API names and the
 * text codes received from Sogou, Baidu or Google.
 */
using System;
using MySQLPackage;
using MySql.Data.MySqlClient;
using FennoRix.Util;
using log4net;    
     
namespace FennoRix.Entity
{
    [Serializable]
    public class Keyword
    {
        /// <summary>
        /// 1=>精确
        /// 2=>广泛
        /// 3=>短语
        /// 4=>Google内容联盟网站
        /// 91=>Google内容联盟组
        /// 99=>banner投放单元的假词标识
        /// -1=>未知
        /// </summary>
        [Serializable]
        [Flags]
        public enum MATCH_TYPE
        {
            EXACT = 1,                      //精确匹配
            BROAD = 2,                      //广泛匹配
            PHRASE = 3,                     //词组匹配
            CONTENT_WEBSITE = 4,            //Google内容联盟网站
            GGL_CONTENT_ADGP = 91,          //Google内容联盟组
            SPECIAL_BANNER_ADS_NOSEM = 99,  //banner投放
            UNKNOWN = -1,                   //未知
            /// <summary>
            /// NULL is an alias with the same value -1 as UNKNOWN, so a comparison with either name
            /// gives the same result.
            /// </summary>
            NULL = UNKNOWN
        }
        public enum SERVER_TYPE
        {
            UNKNOWN = -1,
            BAIDU = 1,
            GOOGLE = 2,
            SOGOU = 3,
            TAOBAO = 4,
            SOSO = 5,
            BING = 6,
            YAHOO = 7,
            YOUDAO = 8,
            SPECIAL = 99
        }
        /// <summary>
        /// destype值：1,2,3,4,5
        /// </summary>
        public enum DESC_TYPE
        {
            DES1 = 1,
            DES2 = 2,
            DES3 = 3,
            DES4 = 4,
            DES5 = 5
        }
        public enum ACTIVE_TYPE
        {
            UNKNOWN = -1,
            DECTIVATE = 0,
            ACTIVATE = 1
        }
        private int id;
        private int cid;
        private int accid;
        private int uid;
        private string seid;
        private string src1;
        private string src2;
        private string src3;
        private string des1;
        private string des2;
        private string des3;
        private MATCH_TYPE matchtype;
        private string ukey;
        private string tid;
        private string url;            //destination url
        private string trackingurl;    //tracking url
        private float price;           //pc max cpc
        private float miniprice;
        private int pause;
        private int status;
        private int qs;
        private int tag;
        private DateTime createtime;
        private DateTime updatetime;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public int Cid
        {
            get { return cid; }
            set { cid = value; }
        }
        public int Accid
        {
            get { return accid; }
            set { accid = value; }
        }
        public int Uid
        {
            get { return uid; }
            set { uid = value; }
        }
        public string SeId
        {
            get { return seid; }
            set { seid = value; }
        }
        public string Src1
        {
            get { return src1; }
            set { src1 = value; }
        }
        public string Src2
        {
            get { return src2; }
            set { src2 = value; }
        }
        public string Src3
        {
            get { return src3; }
            set { src3 = value; }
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
        public Keyword.MATCH_TYPE MatchType
        {
            get { return matchtype; }
            set
            {
                matchtype = value;
            }
        }
        public string Ukey
        {
            get { return ukey; }
            set { ukey = value; }
        }
        public string Tid
        {
            get { return tid; }
            set { tid = value; }
        }
        /// <summary>
        /// destination url
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        public string TrackingUrl
        {
            get { return trackingurl; }
            set { trackingurl = value; }
        }
        public float Price
        {
            get { return price; }
            set { price = value; }
        }
        public float MiniPrice
        {
            get { return miniprice; }
            set { miniprice = value; }
        }
        public int Pause
        {
            get { return pause; }
            set { pause = value; }
        }
        public int Status
        {
            get { return status; }
            set { status = value; }
        }
        public int Qs
        {
            get { return qs; }
            set { qs = value; }
        }
        public int Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        public DateTime CreateTime
        {
            get { return createtime; }
            set { createtime = value; }
        }
        public DateTime UpdateTime
        {
            get { return updatetime; }
            set { updatetime = value; }
        }
        /// <summary>
        /// Ids and numeric codes start at -1 and pause at -1001, while strings start at null and
        /// the match type at UNKNOWN. This lets unset fields be told apart from real values, and
        /// both timestamps are taken from the local clock at construction.
        /// </summary>
        public Keyword()
        {
            this.id = -1;
            this.cid = -1;
            this.accid = -1;
            this.uid = -1;
            this.seid = null;
            this.src1 = null;
            this.src2 = null;
            this.src3 = null;
            this.des1 = null;
            this.des2 = null;
            this.des3 = null;
            this.matchtype = MATCH_TYPE.UNKNOWN;
            this.ukey = null;
            this.tid = null;
            this.url = null;
            this.trackingurl = null;
            this.price = 0;
            this.miniprice = 0;
            this.pause = -1001;
            this.status = -1;
            this.qs = -1;
            this.tag = -1;
            this.createtime = DateTime.Now;
            this.updatetime = DateTime.Now;
        }
        public Keyword(int cid, int accid, int uid, String seid, String src1, String src2, String src3, String des1, String des2,
            String des3, MATCH_TYPE matchtype,
            String ukey, String url, String trackingurl, float price, float miniprice, int pause, int status, int qs, int tag, DateTime createtime, DateTime updatetime)
        {
            this.cid = cid;
            this.accid = accid;
            this.uid = uid;
            this.seid = seid;
            this.src1 = src1;
            this.src2 = src2;
            // The stored src3 is derived by Utility.GenSrc from cid and des3, so two keywords with
            // the same cid and des3 get the same src3.
            this.src3 = Utility.GenSrc((int)cid, des3);
            this.des1 = des1;
            this.des2 = des2;
            this.des3 = des3;
            this.matchtype = matchtype;
            // The match type goes in as its integer value, so the same cid, accid and des texts
            // produce different GenUKey input for EXACT (1) and BROAD (2).
            this.ukey = Utility.GenUKey((int)cid, (int)accid, des1, des2, des3, (int)matchtype);
            // This must run after src3 is assigned above, because it reads the derived value
            // through the Src3 property; moved earlier, it would pass null.
            this.tid = Utility.GenTid((int)cid, (int)accid, this.Src3);
            this.url = url;
            this.trackingurl = trackingurl;
            this.price = price;
            this.miniprice = miniprice;
            this.pause = pause;
            this.status = status;
            this.qs = qs;
            this.tag = tag;
            this.createtime = createtime;
            this.updatetime = updatetime;
        }
        /// <summary>
        /// 从搜狗的匹配类型字符串得到匹配种类
        /// </summary>
        /// <param name="mt_str"></param>
        /// <returns></returns>
        public static MATCH_TYPE GetSogouMatchType(string mt_str)
        {

            // Sogou codes start at zero: "0" gives EXACT, "1" BROAD and "2" PHRASE, whereas
            // GetMatchType(string) reads "1" as EXACT. Any other text, null included, falls
            // through to UNKNOWN, since == on a null string just returns false.
            if (mt_str == "0") return MATCH_TYPE.EXACT;
            else if (mt_str == "1") return MATCH_TYPE.BROAD;
            else if (mt_str == "2") return MATCH_TYPE.PHRASE;
            else return MATCH_TYPE.UNKNOWN;
        }
        /// <summary>
        /// 从百度或者google的matchType得到匹配种类
        /// </summary>
        /// <param name="mt_str"></param>
        /// <returns></returns>
        public static MATCH_TYPE GetMatchType(String mt_str)
        {
            // Checks run in the written order and the first match wins. ToUpper makes the English
            // names case-insensitive, while the Chinese prefixes are compared as given. A null
            // argument throws NullReferenceException on this first ToUpper call.
            if (mt_str.ToUpper() == "EXACT") return MATCH_TYPE.EXACT;
            else if (mt_str.ToUpper().StartsWith("EXACT")) return MATCH_TYPE.EXACT;
            else if (mt_str == "完全匹配") return MATCH_TYPE.EXACT;
            else if (mt_str.StartsWith("精确")) return MATCH_TYPE.EXACT;
            else if (mt_str.StartsWith("精准")) return MATCH_TYPE.EXACT;
            else if (mt_str == "1") return MATCH_TYPE.EXACT;
            else if (mt_str.ToUpper() == "BROAD") return MATCH_TYPE.BROAD;
            else if (mt_str.ToUpper() == "ABROADMATCH") return MATCH_TYPE.BROAD;
            else if (mt_str.StartsWith("广泛")) return MATCH_TYPE.BROAD;
            else if (mt_str.StartsWith("智能")) return MATCH_TYPE.BROAD;
            else if (mt_str == "3") return MATCH_TYPE.BROAD;
            else if (mt_str.ToUpper() == "PHRASE") return MATCH_TYPE.PHRASE;
            else if (mt_str.ToUpper() == "PHRASEMATCH") return MATCH_TYPE.PHRASE;
            else if (mt_str.StartsWith("词组")) return MATCH_TYPE.PHRASE;
            else if (mt_str.StartsWith("短语")) return MATCH_TYPE.PHRASE;
            else if (mt_str == "2") return MATCH_TYPE.PHRASE;
            else if (mt_str.ToUpper() == "WEBSITE") return MATCH_TYPE.CONTENT_WEBSITE;
            else if (mt_str == "Google内容联盟网站") return MATCH_TYPE.CONTENT_WEBSITE;
            else if (mt_str.ToUpper() == "CONTENT") return MATCH_TYPE.GGL_CONTENT_ADGP;
            else if (mt_str == "Google内容联盟组") return MATCH_TYPE.GGL_CONTENT_ADGP;
            else if (mt_str.ToUpper() == "BANNER") return MATCH_TYPE.SPECIAL_BANNER_ADS_NOSEM;
            else if (mt_str.ToUpper() == "SPECIAL") return MATCH_TYPE.SPECIAL_BANNER_ADS_NOSEM; 
            else if (mt_str.ToUpper() == "硬广") return MATCH_TYPE.SPECIAL_BANNER_ADS_NOSEM;
            else if (mt_str.ToUpper() == "") return MATCH_TYPE.SPECIAL_BANNER_ADS_NOSEM; //没有匹配类型，即为硬广
            else return MATCH_TYPE.UNKNOWN;

        }
        /// <summary>
        /// 从数据库得到值获得匹配类型
        /// </summary>
        /// <param name="matchTypeId"></param>
        /// <returns></returns>
        public static MATCH_TYPE GetMatchType(Int32 matchTypeId)
        {
            // The case labels equal the enum values, so for 1, 2, 3, 4, 91 and 99 the result
            // matches a direct cast. Any other number, such as 0 or 5, gives UNKNOWN.
            switch (matchTypeId)
            {
                case 1:
                    return MATCH_TYPE.EXACT;
                case 2:
                    return MATCH_TYPE.BROAD;
                case 4:
                    return MATCH_TYPE.CONTENT_WEBSITE; //Google网络联盟网站
                case 91:
                    return MATCH_TYPE.GGL_CONTENT_ADGP;
                case 3:
                    return MATCH_TYPE.PHRASE;
                case 99:
                    return MATCH_TYPE.SPECIAL_BANNER_ADS_NOSEM;
                default:
                    return MATCH_TYPE.UNKNOWN;
            }
        }
        /// <summary>
        /// 由匹配类型的数值得到匹配类型的名称
        /// </summary>
        /// <param name="matchTypeId"></param>
        /// <returns></returns>
        public static string GetMatchTypeString(int matchTypeId)
        {
            // Every name returned here maps back through GetMatchType(string). "精确匹配", "广泛匹配" and
            // "短语匹配" hit its prefix checks, the two Google names and "硬广" match exactly, and "未知"
            // falls through to UNKNOWN.
            switch (matchTypeId)
            {
                case 1:
                    return "精确匹配";
                case 2:
                    return "广泛匹配";
                case 4:
                    return "Google内容联盟网站";
                case 91:
                    return "Google内容联盟组";
                case 3:
                    return "短语匹配";
                case 99:
                    return "硬广";
                default:
                    return "未知";
            }
        }
        /// <summary>
        /// 百度api中的字段
        /// </summary>
        /// <param name="matchTypeId"></param>
        /// <returns></returns>
        public static string GetMatchTypeBaidu(int matchTypeId)
        {
            // Only 1, 2 and 3 have Baidu names; 4, 91, 99 and every other code give "未知", which
            // GetMatchType(string) turns back into UNKNOWN.
            switch (matchTypeId)
            {
                case 1:
                    return "ExactMatch";
                case 2:
                    return "AbroadMatch";
                case 3:
                    return "PhraseMatch";
                default:
                    return "未知";
            }
        }

    }
}
