/*
 * Bundles the settings for one round of search-ad position checks and bidding: agent and login
 * details, company and competitor URLs, bid limits, page counts, left and right ranking choices,
 * rule bounds, source, medium, term, content and campaign strings, and a list of domains. Field
 * defaults make a new instance a complete rule set: rule 1, one page, a 5.00 cap and a 0.20 step.
 * Every property is a plain getter and setter with no checks. Clone copies every field so one task
 * can vary a setting without touching the original, but Domains stays shared.
 */
using System.Collections.Generic;

namespace NorraTor.Entity
{
    public class SEMSettings
    {
        /// <summary>
        /// These four strings have no initializer and start null, unlike the other string fields,
        /// which start empty.
        /// </summary>
        private string agentname;
        private string agentip;
        private string username;
        private string password;
        private string corpname = string.Empty; //公司名称
        private string corpsite = string.Empty; //目标URL
        private string competitor_site = string.Empty; //竞争网站URL 
        private string checkedSearchEngines = string.Empty;  // 竞价引擎
        private bool monitorDesDetailYn = false;  // 创意详情
        private bool monitorAllDomainsYn = false; // 查询其他目标域名	 
        /// <summary>
        /// With the defaults, the cap of 5.00 equals 25 steps of 0.20. Neither value is checked, so
        /// a step of 0 or a negative cap is stored as given.
        /// </summary>
        private double maxbid = 5.00;	// 最高价
        /// <summary>
        /// CheckPageNO and Rule_apppage both default to 1 and accept any int, including 0 or
        /// negative values.
        /// </summary>
        private int checkpageno = 1; //检测页数
        private double bid_step = 0.20;	 //最小加价幅度
        /// <summary>
        /// LeftOnly and IgnoreLeft are independent booleans. Both start false, and nothing stops
        /// both from being true at once.
        /// </summary>
        private bool sem_leftonly = false;	 //仅采集左侧 
        private bool ignore_left = false;  //如果左侧采集到，在右侧排名中忽略 		
        private bool isExistLocal = false; //是否保存快照到本地
        /// <summary>
        /// RuleNO is a plain int, so values outside those listed are stored without complaint.
        /// </summary>
        private int ruleno = 1; //1=小词 2=大词 3=监控 4=测试 5=监控2
        private int rule_apppage = 1; //出价后重新获取一个页数
        /// <summary>
        /// With the defaults, Rule_poslb is -3 and Rule_posub is -1, so the window they describe
        /// holds -3, -2 and -1. The setters do not keep poslb at or below posub.
        /// </summary>
        private int rule_poslb = -3; //期望位置大于或等于指定排名（负数）
        private int rule_posub = -1; //期望位置小于或等于指定排名（负数）
        /// <summary>
        /// Rule_seo_p1 and Rule_seo_p2 default to 2 and 3, and no order between them is enforced.
        /// </summary>
        private int rule_seo_p1 = 2; //必须由搜索排名达到前X名（ p1与p2之间 ) 从100 到 开始
        private int rule_seo_p2 = 3; //必须由搜索排名达到前X名(p2与p1之间 ) 1 到 结束
        private bool forever = false; //永久更新 更新外部表
        private int agent = 0;//0在线 1离线 2上海 切换客户端
        private int compete = 1;		// 取值方式 
        private string source = string.Empty;		// 来源
        private string medium = string.Empty;		// 媒介
        private string term = string.Empty;		// 关键词
        private string content = string.Empty;		// 广告内容
        private string campaign = string.Empty;		// 广告系列名称
        private string ischecked = string.Empty;	// 是否要进一步检测该关键词的位置
        private string define = string.Empty;
        /// <summary>
        /// Each instance creates its own empty Domains list, but Clone passes this same list to the
        /// copy.
        /// </summary>
        private List<string> domains = new List<string>();

        /// <summary>
        /// Leaves every field at its initializer.
        /// </summary>
        public SEMSettings()
        {
        }

        /// <summary>
        /// 本公司信息,公司名称
        /// </summary>
        public string CorpName
        {
            get { return corpname; }
            set { corpname = value; }
        }

        /// <summary>
        /// 本司URL
        /// </summary>
        public string CorpSite
        {
            get { return corpsite; }
            set { corpsite = value; }
        }

        /// <summary>
        /// 竞争对手URL
        /// </summary>
        public string CompetitorSite
        {
            get { return competitor_site; }
            set { competitor_site = value; }
        }

        /// <summary>
        /// 加价幅度
        /// </summary>
        public double BidStep
        {
            get { return bid_step; }
            set { bid_step = value; }
        }

        /// <summary>
        /// 最高出价
        /// </summary>
        public double MaxBid
        {
            get { return maxbid; }
            set { maxbid = value; }
        }

        /// <summary>
        /// 检测页数
        /// </summary>
        public int CheckPageNO
        {
            get { return checkpageno; }
            set { checkpageno = value; }
        }

        /// <summary>
        /// 仅检测左侧
        /// </summary>
        public bool LeftOnly
        {
            get { return sem_leftonly; }
            set { sem_leftonly = value; }
        }

        /// <summary>
        /// 仅检测右侧
        /// </summary>
        public bool IgnoreLeft
        {
            get { return ignore_left; }
            set { ignore_left = value; }
        }

        /// <summary>
        /// 本地存储
        /// </summary>
        public bool IsExistLocal
        {
            get { return isExistLocal; }
            set { isExistLocal = value; }
        }

        /// <summary>
        /// 获取竞价方式
        /// </summary>
        public int Compete
        {
            get { return compete; }
            set { compete = value; }
        }

        /// <summary>
        /// Stored as a single string that starts empty.
        /// </summary>
        public string CheckedSearchEngines
        {
            get { return checkedSearchEngines; }
            set { checkedSearchEngines = value; }
        }

        /// <summary>
        /// 创意详情
        /// </summary>
        public bool MonitorDesDetailYn
        {
            get { return monitorDesDetailYn; }
            set { monitorDesDetailYn = value; }
        }

        /// <summary>
        /// 监控所有第三方域名
        /// </summary>
        public bool MonitorAllDomainsYn
        {
            get { return monitorAllDomainsYn; }
            set { monitorAllDomainsYn = value; }
        }

        /// <summary>
        /// p1期望位置
        /// </summary>
        public int Rule_seo_p1
        {
            get { return rule_seo_p1; }
            set { rule_seo_p1 = value; }
        }

        /// <summary>
        /// p2期望位置
        /// </summary>
        public int Rule_seo_p2
        {
            get { return rule_seo_p2; }
            set { rule_seo_p2 = value; }
        }

        /// <summary>
        /// 大于或等于当前位置（负数）
        /// </summary>
        public int Rule_poslb
        {
            get { return rule_poslb; }
            set { rule_poslb = value; }
        }

        /// <summary>
        /// 小于或等于当前位置（负数）
        /// </summary>
        public int Rule_posub
        {
            get { return rule_posub; }
            set { rule_posub = value; }
        }

        /// <summary>
        /// 追加检测页数
        /// </summary>
        public int Rule_apppage
        {
            get { return rule_apppage; }
            set { rule_apppage = value; }
        }

        /// <summary>
        /// 规则条件类型
        /// </summary>
        public int RuleNO
        {
            get { return ruleno; }
            set { ruleno = value; }
        }

        /// <summary>
        /// 永久更新外部表
        /// </summary>
        public bool Rule_forever
        {
            get { return forever; }
            set { forever = value; }
        }

        /// <summary>
        /// 切换客户端
        /// </summary>
        public int Agent
        {
            get { return agent; }
            set { agent = value; }
        }

        /// <summary>
        /// 代理名
        /// </summary>
        public string AgentName
        {
            get { return agentname; }
            set { agentname = value; }
        }

        /// <summary>
        /// 代理IP
        /// </summary>
        public string AgentIP
        {
            get { return agentip; }
            set { agentip = value; }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// 来源
        /// </summary>
        public string Source
        {
            get { return source; }
            set { source = value; }
        }

        /// <summary>
        /// 媒介
        /// </summary>
        public string Medium
        {
            get { return medium; }
            set { medium = value; }
        }

        /// <summary>
        /// 关键词
        /// </summary>
        public string Term
        {
            get { return term; }
            set { term = value; }
        }

        /// <summary>
        /// 广告内容
        /// </summary>
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// 广告系列名称
        /// </summary>
        public string Campaign
        {
            get { return campaign; }
            set { campaign = value; }
        }

        /// <summary>
        /// 是否要进一步检测该关键词的位置
        /// </summary>
        public string IsChecked
        {
            get { return ischecked; }
            set { ischecked = value; }
        }

        public string Define
        {
            get { return define; }
            set { define = value; }
        }

        /// <summary>
        /// The setter accepts any list, including null, which replaces the empty default.
        /// </summary>
        public List<string> Domains
        {
            get { return domains; }
            set { domains = value; }
        }


        /// <summary>
        /// Copies every field into a new instance. Strings, numbers and booleans end up
        /// independent. Domains is assigned by reference, so adding or removing a domain on the
        /// clone also changes the original and the reverse; only assigning a new list through the
        /// Domains setter separates them.
        /// </summary>
        public SEMSettings Clone()
        {
            SEMSettings sem = new SEMSettings();
            // Some lines read fields and others read properties. Every getter returns its field
            // unchanged, so both give the same value.
            sem.Agent = this.agent;
            sem.AgentIP = this.agentip;
            sem.AgentName = this.agentname;
            sem.BidStep = this.BidStep;
            sem.Campaign = this.campaign;
            sem.CheckPageNO = this.checkpageno;
            sem.Compete = this.compete;
            sem.CompetitorSite = this.CompetitorSite;
            sem.Content = this.content;
            sem.CorpName = this.corpname;
            sem.CorpSite = this.corpsite;
            sem.Define = this.define;
            // Shares the list itself rather than copying its items.
            sem.Domains = this.domains;
            sem.IgnoreLeft = this.IgnoreLeft;
            sem.IsChecked = this.IsChecked;
            sem.IsExistLocal = this.IsExistLocal;
            sem.LeftOnly = this.LeftOnly;
            sem.MaxBid = this.MaxBid;
            sem.Medium = this.Medium;
            sem.MonitorDesDetailYn = this.MonitorDesDetailYn;
            sem.MonitorAllDomainsYn = this.MonitorAllDomainsYn;
            sem.Password = this.Password;
            sem.Rule_apppage = this.Rule_apppage;
            sem.Rule_forever = this.Rule_forever;
            sem.Rule_poslb = this.Rule_poslb;
            sem.Rule_posub = this.Rule_posub;
            sem.Rule_seo_p1 = this.Rule_seo_p1;
            sem.Rule_seo_p2 = this.Rule_seo_p2;
            sem.RuleNO = this.RuleNO;
            sem.Source = this.Source;
            sem.Term = this.Term;
            sem.Username = this.Username;
            // Writes the new instance's private field directly, which C# allows inside the same
            // class. The effect matches going through the CheckedSearchEngines setter.
            sem.checkedSearchEngines = this.CheckedSearchEngines;
            return sem;
        }

    }
}
