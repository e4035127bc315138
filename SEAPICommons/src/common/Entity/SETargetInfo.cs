/*
 * Groups the parts that describe one promotion target: its unit, keywords, target type, and the
 * question-word, recommendation and focus-point items (SEQtItem, SERtItem, SEVtItem). The class
 * only stores references. Nothing here reads TargetType to pick which item applies, and any
 * combination may be set at once.
 */
namespace SEAPICommons.common.Entity
{
    /// <summary>
    /// 推广目标信息
    /// </summary>
    public class SETargetInfo
    {
        #region member and initial

        /// <summary>
        /// Reference fields start as null, while unit id and target type start at -1, so unset
        /// parts can be told apart from zero.
        /// </summary>
        private SEKeyword[] keyword = null;
        private long unitID = -1;
        private SEQtItem qtItem = null;
        private SERtItem rtItem = null;
        /// <summary>
        /// The summary says this holds a WordTargetType value, but the setter accepts any int.
        /// </summary>
        private int targetType = -1;
        private SEVtItem vtItem = null;

        #endregion

        #region Method

        /// <summary>
        /// 关键词数组
        /// </summary>
        public SEKeyword[] Keyword
        {
            get
            {
                return keyword;
            }
            set
            {
                keyword = value;
            }
        }

        /// <summary>
        /// 推广目标所在单元
        /// </summary>
        public long UnitID
        {
            get
            {
                return unitID;
            }
            set
            {
                unitID = value;
            }
        }

        /// <summary>
        /// 问题关键词，具有问题词属性的搜索词匹配推广结果
        /// </summary>
        public SEQtItem QtItem
        {
            get
            {
                return qtItem;
            }
            set
            {
                qtItem = value;
            }
        }

        /// <summary>
        /// 推广的推荐相关性项目对象
        /// </summary>
        public SERtItem RtItem
        {
            get
            {
                return rtItem;
            }
            set
            {
                rtItem = value;
            }
        }

        /// <summary>
        /// 推广的目标类型标示，取值范围WordTargetType
        /// </summary>
        public int TargetType
        {
            get
            {
                return targetType;
            }
            set
            {
                targetType = value;
            }
        }

        /// <summary>
        /// 关注点项目，根据精华词关联性匹配推广结果，1级关注点对应匹配属性1
        /// </summary>
        public SEVtItem VtItem
        {
            get
            {
                return vtItem;
            }
            set
            {
                vtItem = value;
            }
        }
        #endregion
    }
}
