/*
 * Holds one ad-group row as plain fields behind matching properties, with no checks or conversion.
 * Through OperateInfo it also carries the row's line number, result text and message, so a bulk
 * operation can report its outcome per unit.
 */
namespace NorraTor.Entity
{
    /// <summary>
    /// An ad group (unit) row of a bulk operation or an account download.
    /// </summary>
    public class UnitInfo : OperateInfo
    {
        private string accName;
        /// <summary>
        /// PID and PlanName are set independently. Nothing here checks that they name the same
        /// plan, so a row may carry either one or both.
        /// </summary>
        private string pid;
        private string planName;
        private string id;
        private string name;
        /// <summary>
        /// MaxPrice is text, so parsing and range checks on the price are left to the code that
        /// reads it.
        /// </summary>
        private string maxPrice;
        /// <summary>
        /// Pause is text, not a bool, and is stored as given.
        /// </summary>
        private string pause;
        /// <summary>
        /// MediaID reads as 0 until it is set.
        /// </summary>
        private int mediaID;
        /// <summary>
        /// Setting NegativeWords does not update NegativeWordsCount. The two are separate fields,
        /// and whoever fills the row keeps them in step.
        /// </summary>
        private string negativeWords;
        private int negativeWordsCount;
        /// <summary>
        /// The same holds for ExactNegativeWords and ExactNegativeWordsCount, which are likewise
        /// set independently.
        /// </summary>
        private string exactNegativeWords;
        private int exactNegativeWordsCount;

        /// <summary>
        /// 账户名
        /// </summary>
        public string AccName
        {
            get { return accName; }
            set { accName = value; }
        }

        /// <summary>
        /// 计划ID
        /// </summary>
        public string PID
        {
            get { return pid; }
            set { pid = value; }
        }

        /// <summary>
        /// 计划名
        /// </summary>
        public string PlanName
        {
            get { return planName; }
            set { planName = value; }
        }

        /// <summary>
        /// 单元ID
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 单元名
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 最高出价
        /// </summary>
        public string MaxPrice
        {
            get { return maxPrice; }
            set { maxPrice = value; }
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public string Pause
        {
            get { return pause; }
            set { pause = value; }
        }

        /// <summary>
        /// 媒体ID
        /// </summary>
        public int MediaID
        {
            get { return mediaID; }
            set { mediaID = value; }
        }

        /// <summary>
        /// 否定关键词
        /// </summary>
        public string NegativeWords
        {
            get { return negativeWords; }
            set { negativeWords = value; }
        }

        /// <summary>
        /// 否定关键词数
        /// </summary>
        public int NegativeWordsCount
        {
            get { return negativeWordsCount; }
            set { negativeWordsCount = value; }
        }

        /// <summary>
        /// 精确否定关键词
        /// </summary>
        public string ExactNegativeWords
        {
            get { return exactNegativeWords; }
            set { exactNegativeWords = value; }
        }

        /// <summary>
        /// 精确否定关键词数
        /// </summary>
        public int ExactNegativeWordsCount
        {
            get { return exactNegativeWordsCount; }
            set { exactNegativeWordsCount = value; }
        }
    }
}
