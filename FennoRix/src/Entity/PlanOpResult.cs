/*
 * Pairs an OpResult with a Plan. MyPlan starts as a new Plan, so it is not null unless a caller
 * assigns null.
 */
namespace FennoRix.Entity
{
    public class PlanOpResult : OpResult
    {
        #region 字段
        private Plan myPlan = new Plan();
        #endregion

        #region 属性
        public Plan MyPlan
        {
            get { return myPlan; }
            set { myPlan = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// OpResult's parameterless constructor runs first, then the inherited operType is
        /// overwritten.
        /// </summary>
        public PlanOpResult(OpResult.OPER_TYPE operType)
        {
            this.operType = operType;
        }

        public PlanOpResult() : base()
        {

        }
        #endregion
    }
}
