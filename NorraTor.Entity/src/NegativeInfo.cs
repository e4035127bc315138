/*
 * Describes one negative keyword entry on top of OperateInfo: account, plan and unit names, the
 * word, its match type, a unit flag and a media ID. All string fields start empty rather than
 * null, the flag starts false and MediaID starts at 0. Every property is a plain getter and setter
 * with no checks.
 */
namespace NorraTor.Entity
{
    public class NegativeInfo : OperateInfo
    {
        private string id = string.Empty;
        private string accName = string.Empty;
        private string planName = string.Empty;
        private string unitName = string.Empty;
        private string negativeWord = string.Empty;
        /// <summary>
        /// The match type is stored as a string, so callers parse or compare it as text.
        /// </summary>
        private string negativeWordMatchType = string.Empty;
        /// <summary>
        /// Starts false, so an entry counts as marked for the unit only after a caller sets it.
        /// </summary>
        private bool isSetNegativeForUnit = false;
        /// <summary>
        /// MediaID is a plain int starting at 0; KeyWordInfo keeps its own MediaID with the same
        /// default.
        /// </summary>
        private int mediaID=0;

        /// <summary>
        /// 客户账户名
        /// </summary>
        public string AccName
        {
            get { return accName; }
            set { accName = value; }
        }

        /// <summary>
        /// 关键词ID
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 推广计划名称
        /// </summary>
        public string PlanName
        {
            get { return planName; }
            set { planName = value; }
        }

        /// <summary>
        /// 单元名称
        /// </summary>
        public string UnitName
        {
            get { return unitName; }
            set { unitName = value; }
        }

        /// <summary>
        /// 否定关键词
        /// </summary>
        public string NegativeWord
        {
            get { return negativeWord; }
            set { negativeWord = value; }
        }

        /// <summary>
        /// 否定关键词匹配方式
        /// </summary>
        public string NegativeWordMatchType
        {
            get { return negativeWordMatchType; }
            set { negativeWordMatchType = value; }
        }

        /// <summary>
        /// 是否添加至单元
        /// </summary>
        public bool IsSetNegativeForUnit
        {
            get { return isSetNegativeForUnit; }
            set { isSetNegativeForUnit = value; }
        }

        /// <summary>
        /// 媒体ID
        /// </summary>
        public int MediaID
        {
            get { return mediaID; }
            set { mediaID = value; }
        }
    }
}
