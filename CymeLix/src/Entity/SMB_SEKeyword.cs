/*
 * Plain data holders: SMB_SEKeyword adds a Url to the SEKeyword base, and LatestRankInfo records a
 * keyword's plan, unit and rank from one execution.
 */
using SEAPICommons.common;

namespace CymeLix.Entity
{
    public class SMB_SEKeyword:SEKeyword
    {
        public string Url { get { return url; } set { url = value; } }
        private string url = null;

        public SMB_SEKeyword()
        {
            
        }
    }

    public class LatestRankInfo
    {
        public string PlanId { get { return planId; } set { planId = value; } }
        private string planId = string.Empty;
        public string UnitId { get { return unitId; } set { unitId = value; } }
        private string unitId = string.Empty;
        public string KeywordId { get { return keywordId; } set { keywordId = value; } }
        private string keywordId = string.Empty;
        public string Rank { get { return rank; } set { rank = value; } }
        private string rank = string.Empty;
        public System.DateTime ExecuteTime { get { return executeTime; } set { executeTime = value; } }
        /// <summary>
        /// MinValue marks a record whose execution time has not been set.
        /// </summary>
        private System.DateTime executeTime = System.DateTime.MinValue;
        private int dr;
        /// <summary>
        /// Device is stored in the dr field and defaults to 0.
        /// </summary>
        public int Device { get => dr; set => dr= value; }
    }

}
