/*
 * Keyword entity holding ids, plan and unit names, the keyword text, price, PC URL, match type,
 * pause flags, status and a CSV line number. Each property wraps a private field. Ids, price,
 * statuses and the line number start at -1, strings start at null, and Pause starts false. The -1
 * defaults match the value the field docs give for "default" on KeywordId and Price, and they lie
 * outside the documented enumerations for PauseStatus and Status, so untouched fields can be
 * recognised.
 */
namespace SEAPICommons.common
{
    /// <summary>
    /// 关键词对象 百度2.0
    /// </summary>
    public class SEKeywordBaiduV2
    {
        /// <summary>
        /// 关键词ID
        /// 描述：关键词唯一标识
        /// 是否必填：添加新关键词时不涉及，更新关键词时必填
        /// 数据类型：Long型
        /// 数据格式：取值范围[-1,maxLong]，-1表示设置默认值
        /// </summary>
        public long KeywordId
        {
            get { return keywordId; }
            set { keywordId = value; }
        }

        public long UnitId
        {
            get { return unitId; }
            set { unitId = value; }
        }

        public long PlanId
        {
            get { return planId; }
            set { planId = value; }
        }

        public string PlanName
        {
            get { return planName; }
            set { planName = value; }
        }

        public string UnitName
        {
            get { return unitName; }
            set { unitName = value; }
        }

        /// <summary>
        /// 关键词
        /// 描述：关键词字符串
        /// 是否必填：必填
        /// 数据类型：String型
        /// 数据格式：默认值为空字符串。长度范围为[1-40]，编码默认为gbk，一个汉字算2个字符
        /// </summary>
        public string Keyword
        {
            get { return keyword; }
            set { keyword = value; }
        }
        /// <summary>
        /// 价格
        /// 描述：单词出价
        /// 是否必填：必填，添加时为竞价状态时必填，或者更新时为竞价状态时必填
        /// 数据类型：Float型
        /// 数据格式：[0.01,999999.99]，-1表示设置默认值
        /// </summary>
        public double Price
        {
            get { return price; }
            set { price = value; }
        }

        /// <summary>
        /// PC端访问url
        /// 描述：关键词对应PC端访问url
        /// 是否必填：空为单元与计划地址，关键词URL未设置时页面中显示“使用单元URL”与“使用推广计划URL”，留空时，也将显示单元与计划URL
        /// 数据类型：String型
        /// 数据格式：url长度不能超过1024
        /// </summary>
        public string PcDestinationUrl
        {
            get { return pcDestinationUrl; }
            set { pcDestinationUrl = value; }
        }

        /// <summary>
        /// 匹配模式
        /// 描述：关键词匹配模式：精确匹配，短语匹配，广泛匹配（通投）
        /// 是否必填：必填 
        /// 数据类型：String型
        /// 数据格式：精确匹配和短语匹配传入关键词时会自动为关键词补充引号。广泛匹配传入关键词为空时传入“无匹配设置”，不为空则传入“通投”
        /// </summary>
        public string MatchType
        {
            get { return matchType; }
            set { matchType = value; }
        }

        /// <summary>
        /// 是否暂停推广
        /// 描述：当为校验数据长度时取true，是否为true为暂停状态，为false时保持状态不变
        /// 默认为false
        /// </summary>
        public bool Pause
        {
            get { return pause; }
            set { pause = value; }
        }

        /// <summary>
        /// 关键词暂停状态
        /// 描述：关键词当前暂停状态
        /// 枚举集合：0:暂停关键词(默认)1：启用关键词,2：单元暂停状态导致关键词暂停状态变成暂停
        /// </summary>
        public int PauseStatus
        {
            get { return pauseStatus; }
            set { pauseStatus = value; }
        }
        /// <summary>
        /// 关键词状态
        /// 描述：关键词当前状态
        /// 枚举集合：0(有效)、101（审核不通过）、102（审核中）、103（链接打不开）、104（非法字或商标字）、105（疑似敏感内匹配）、106（链接与描述不符）、107（无法识别访问链接）、108（无法识别访问链接）、109（重复推广）、110（账户余额不足）、115（频次超限）、199（系统维护）。其中101~105，109，110为暂停状态。账户余额不足时关键词会全部暂停，余额足够时根据详细原因人工恢复使用。
        /// </summary>
        public int Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 行数
        /// 描述：关键词在.csv文件的记录行数
        /// 备注：此字段无需填写，仅在获取关键词报告数据时使用
        /// 枚举集合：无
        /// </summary>
        public int KeywordLine
        {
            get { return kewordline; }
            set { kewordline = value; }
        }

        /// <summary>
        /// KeywordId, UnitId and PlanId all start at -1; a new keyword keeps KeywordId at -1, which
        /// the doc above gives as the default marker.
        /// </summary>
        private long keywordId = -1;
        private long unitId = -1;
        private long planId = -1;
        private string planName = null;
        private string unitName = null;
        private string keyword = null;
        /// <summary>
        /// -1 lies outside the documented [0.01, 999999.99] range and is the documented default
        /// marker.
        /// </summary>
        private double price = -1;

        private string pcDestinationUrl = null;
        private string matchType = null;

        /// <summary>
        /// Pause is the requested action and PauseStatus the reported state; they are separate
        /// fields, so setting Pause leaves PauseStatus unchanged.
        /// </summary>
        private bool pause = false;
        /// <summary>
        /// -1 is outside the documented 0 to 2 set, so it marks a state never read from the
        /// service.
        /// </summary>
        private int pauseStatus = -1;
        /// <summary>
        /// -1 matches none of the documented status codes (0, 101 to 199), so it marks a keyword
        /// whose status was never filled.
        /// </summary>
        private int status = -1;

        /// <summary>
        /// Backs the KeywordLine property; -1 means no CSV row has been assigned.
        /// </summary>
        private int kewordline = -1;

       
    }
}
