/*
 * Pairs a retention period with a list of recommended plan and unit relations, using plain getters
 * and setters with no checks.
 */
namespace SEAPICommons.common.Entity
{
    /// <summary>
    /// 推广的推荐相关性项目
    /// </summary>
    public class SERtItem
    {
        #region member and initial

        /// <summary>
        /// Stays -1 until set; the summary's 7-day default and 90-day maximum are not enforced by
        /// this class.
        /// </summary>
        private int aliveDays = -1;
        private SERtRelation[] rtRelation = null;

        #endregion

        #region Method

        /// <summary>
        /// 查询保留天数，默认为7天，最大90天
        /// </summary>
        public int AliveDays
        {
            get
            {
                return aliveDays;
            }
            set
            {
                aliveDays = value;
            }
        }

        /// <summary>
        /// 关键词数组
        /// </summary>
        public SERtRelation[] RtRelation
        {
            get
            {
                return rtRelation;
            }
            set
            {
                rtRelation = value;
            }
        }
        #endregion
    }
}
