namespace NorraTor.Entity.TaskManager
{
    /// <summary>
    /// A rank-monitor task: keywords (scope) crawled on engines from an agent, with our and competitors' domains.
    /// </summary>
    public class GarraViaTask : AGTask
    {
        private string agent;
        private string[] se;
        private int pageCount;
        private string ourDomain;
        private string competitorDomains;
        private string userName;

        /// <summary>
        /// 代理
        /// </summary>
        public string Agent
        {
            get { return agent; }
            set { agent = value; }
        }

        /// <summary>
        /// 搜索引擎
        /// </summary>
        public string[] SE
        {
            get { return se; }
            set { se = value; }
        }

        /// <summary>
        /// 页数
        /// </summary>
        public int PageCount
        {
            get { return pageCount; }
            set { pageCount = value; }
        }

        /// <summary>
        /// 我方域名
        /// </summary>
        public string OurDomain
        {
            get { return ourDomain; }
            set { ourDomain = value; }
        }

        /// <summary>
        /// 竞争对手域名
        /// </summary>
        public string CompetitorDomains
        {
            get { return competitorDomains; }
            set { competitorDomains = value; }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
    }
}
