/*
 * Carries one real-time result row: a keyword id and a creative id, extra pair information, a date
 * kept as text and KPI values kept as strings.
 */
namespace SEAPICommons.common.Entity.baiduV3
{
    public class RealTimePairResultTypeV3
    {
        private long keywordId1;
        private long creativeId1;
        private string[] pairInfo1;
        private string date1;
        private string[] KPI1;

        public long keywordId { get { return keywordId1; } set { keywordId1 = value; } }
        public long creativeId { get { return creativeId1; } set { creativeId1 = value; } }
        public string[] pairInfo { get { return pairInfo1; } set { pairInfo1 = value; } }
        public string date { get { return date1; } set { date1 = value; } }
        public string[] KPIs { get { return KPI1; } set { KPI1 = value; } }
    }
}
