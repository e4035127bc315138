/*
 * Holds two id lists, related and unrelated, used for focus-point matching; the setters store the
 * arrays as given.
 */
namespace SEAPICommons.common.Entity
{
    /// <summary>
    /// 推广活动内精华词及其个数统计
    /// </summary>
    public class SEVtItem
    {
        #region member and initial

        /// <summary>
        /// Both lists start as null; the 2000-entry maximum and truncation described in the
        /// summaries are not applied in this class.
        /// </summary>
        private long[] relatedPeopleIds = null;
        private long[] unRelatePeopleIds = null;

        #endregion

        #region Method

        /// <summary>
        /// 相关的请求，最大长度为2000，超出会截断tuic工具请求的平均值
        /// </summary>
        public long[] RelatedPeopleIds
        {
            get
            {
                return relatedPeopleIds;
            }
            set
            {
                relatedPeopleIds = value;
            }
        }

        /// <summary>
        /// 无关的请求，最大长度为2000，超出会截断
        /// </summary>
        public long[] UnRelatePeopleIds
        {
            get
            {
                return unRelatePeopleIds;
            }
            set
            {
                unRelatePeopleIds = value;
            }
        }
        #endregion
    }
}
