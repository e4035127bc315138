namespace CymeLix.Entity
{
    /// <summary>
    /// 一次按策略竞价的结果明细
    /// </summary>
    public partial class BidResult
    {
        /// <summary>
        /// 竞价使用的策略
        /// </summary>
        public BaseStrategy Strategy { get; set; }
        /// <summary>
        /// 竞价记录ID，没有记录时为"0"
        /// </summary>
        public string HistoryId { get; set; } = "0";
        public bool IsSuccess { get; set; }
        public string Msg { get; set; }
        /// <summary>
        /// PC端首页、第二页的排名
        /// </summary>
        public int FirstPage { get; set; }
        public int SecondPage { get; set; }
        /// <summary>
        /// 移动端首页、第二页的排名
        /// </summary>
        public int FirstMbPage { get; set; }
        public int SecondMbPage { get; set; }
        /// <summary>
        /// 竞价的关键词
        /// </summary>
        public ValsaTiaKeywordInfo KeywordInfo { get; set; }
    }
}
