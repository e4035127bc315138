namespace NorraTor.Entity.TaskManager
{
    /// <summary>
    /// One object a task works on: an account, plan, unit, keyword or idea (by Grain).
    /// </summary>
    public class AGTaskScope
    {
        private GrainLevel grain;
        private string accName;
        private string planName;
        private string unitName;
        private string keyword;
        private string matchType;
        private long ideaId;
        private string ideaTitle;
        private string des1;
        private string des2;
        private string url;

        /// <summary>
        /// 层级
        /// </summary>
        public GrainLevel Grain
        {
            get { return grain; }
            set { grain = value; }
        }

        /// <summary>
        /// 账户
        /// </summary>
        public string AccName
        {
            get { return accName; }
            set { accName = value; }
        }

        /// <summary>
        /// 推广计划
        /// </summary>
        public string PlanName
        {
            get { return planName; }
            set { planName = value; }
        }

        /// <summary>
        /// 推广单元
        /// </summary>
        public string UnitName
        {
            get { return unitName; }
            set { unitName = value; }
        }

        /// <summary>
        /// 关键词
        /// </summary>
        public string Keyword
        {
            get { return keyword; }
            set { keyword = value; }
        }

        /// <summary>
        /// 匹配方式
        /// </summary>
        public string MatchType
        {
            get { return matchType; }
            set { matchType = value; }
        }

        /// <summary>
        /// 创意ID
        /// </summary>
        public long IdeaId
        {
            get { return ideaId; }
            set { ideaId = value; }
        }

        /// <summary>
        /// 创意标题
        /// </summary>
        public string IdeaTitle
        {
            get { return ideaTitle; }
            set { ideaTitle = value; }
        }

        /// <summary>
        /// 描述1
        /// </summary>
        public string Des1
        {
            get { return des1; }
            set { des1 = value; }
        }

        /// <summary>
        /// 描述2
        /// </summary>
        public string Des2
        {
            get { return des2; }
            set { des2 = value; }
        }

        /// <summary>
        /// 访问URL
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
    }
}
