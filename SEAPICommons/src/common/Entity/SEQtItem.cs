/*
 * Holds the settings of a question-word query: how many days results are kept and which question
 * words to ask for. Both values pass through their setters unchecked.
 */
namespace SEAPICommons.common.Entity
{
    public class SEQtItem
    {
        #region member and initial

        /// <summary>
        /// Stays -1 until set; the 7-day default and 90-day cap in the summary are not applied
        /// here.
        /// </summary>
        private int aliveDays = -1;
        private string[] qtWordList = null;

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
        /// 问题词列表，最多能产生1000个问题词, qt_words都没有填写的时候，默认会查询所有问题关键词
        /// </summary>
        public string[] QtWordList
        {
            get
            {
                return qtWordList;
            }
            set
            {
                qtWordList = value;
            }
        }
        #endregion
    }
}
