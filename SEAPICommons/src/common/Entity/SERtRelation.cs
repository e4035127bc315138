/*
 * Carries one recommended plan and unit target, by id and by name, together with a relation type.
 * Every field passes through its setter unchanged. Ids and the type start at -1 and names at null,
 * so a consumer can tell which values were never assigned.
 */
namespace SEAPICommons.common.Entity
{
    /// <summary>
    /// 推广目标的推荐相关信息
    /// </summary>
    public class SERtRelation
    {
        #region member and initial

        private long fcPlanId = -1;
        private string fcPlanName = null;

        private long fcUnitId = -1;
        /// <summary>
        /// Defaults to false and is independent of FcUnitId: setting the id does not set this flag,
        /// so callers that rely on the flag must set both.
        /// </summary>
        private bool fcUnitIdSpecified;
        private string fcUnitName = null;

        /// <summary>
        /// Stays -1 until assigned; no range is checked.
        /// </summary>
        private int relationType = -1;

        #endregion

        #region Method

        /// <summary>
        /// 推荐推广计划Id
        /// </summary>
        public long FcPlanId
        {
            get
            {
                return fcPlanId;
            }
            set
            {
                fcPlanId = value;
            }
        }

        /// <summary>
        /// 推荐推广计划名称
        /// </summary>
        public string FcPlanName
        {
            get
            {
                return fcPlanName;
            }
            set
            {
                fcPlanName = value;
            }
        }

        /// <summary>
        /// 推荐推广单元Id
        /// </summary>
        public long FcUnitId
        {
            get
            {
                return fcUnitId;
            }
            set
            {
                fcUnitId = value;
            }
        }

        public bool FcUnitIdSpecified
        {
            get
            {
                return fcUnitIdSpecified;
            }
            set
            {
                fcUnitIdSpecified = value;
            }
        }

        /// <summary>
        /// 推荐推广单元名称
        /// </summary>
        public string FcUnitName
        {
            get
            {
                return fcUnitName;
            }
            set
            {
                fcUnitName = value;
            }
        }

        /// <summary>
        /// 相关性类型
        /// </summary>
        public int RelationType
        {
            get
            {
                return relationType;
            }
            set
            {
                relationType = value;
            }
        }
        #endregion
    }
}
