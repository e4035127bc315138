/*
 * Holds one real-time query result: the query text, keyword and creative IDs, query-target
 * information, the data time and the indicator values, each behind a get/set property that stores
 * the value without checks.
 */
namespace SEAPICommons.common.Entity.baiduV3
{
    public class RealTimeQueryResultTypeV3
    {
        private string queryValue;//查询词
        private long keywordIdValue;//关键词ID【关键词相关查询】
        private long creativeIdValue;//创意ID【创意相关查询】
        private string[] queryInfoValue;//user、unit、plan主体的返回，返回对象的账户、推广计划、推广组，及时推广和实时推广查询【推广主体相关查询】
        private string dateValue;//实时数据时间
        private string[] KPIsValue;//指标

        public string query
        {
            get { return queryValue; }
            set { queryValue = value; }
        }
        public long keywordId
        {
            get { return keywordIdValue; }
            set { keywordIdValue = value; }
        }
        public long creativeId
        {
            get { return creativeIdValue; }
            set { creativeIdValue = value; }
        }
        public string[] queryInfo
        {
            get { return queryInfoValue; }
            set { queryInfoValue = value; }
        }

        /// <summary>
        /// The time is kept as text; nothing here parses it or checks its format.
        /// </summary>
        public string date
        {
            get { return dateValue; }
            set { dateValue = value; }
        }
        /// <summary>
        /// The setter stores the array reference itself, so later changes the caller makes to that
        /// array show here too.
        /// </summary>
        public string[] KPIs
        {
            get { return KPIsValue; }
            set { KPIsValue = value; }
        }
    }
}
