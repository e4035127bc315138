/*
 * Extends SEAccountInfoBaiduV2 with a budget type, RegDomain, offline periods, a weekly budget
 * array and a budget-period switch, each wrapping a private field. Every added field starts at -1
 * or null, so an object that was never filled in can be told apart from one set to real values.
 */
namespace SEAPICommons.common.Entity.baiduV3
{
    public class SEAccountInfoBaiduV3 : SEAccountInfoBaiduV2
    {
        public int BudgetType
        {
            get { return budgetType; }
            set { budgetType = value; }
        }

        public string RegDomain
        {
            get { return regDomain; }
            set { regDomain = value; }
        }

        /// <summary>
        /// 账户离线时间
        /// 描述：账户离线时间对象。
        /// 是否必填：字段约束。只有BudgetTypeStatus=2时，该字段才有意义
        /// 数据类型：periodTime类型数组，数组中对象不能重叠
        /// 数据格式：PeriodTime类型，start小于end，start+end+离线时间距离大于1小时，数组中对象不能发生重叠，数组长度最大长度31
        /// </summary>
        public OfflineTime[] BudgetOfflineTime
        {
            get { return budgetOfflineTime; }
            set { budgetOfflineTime = value; }
        }

        /// <summary>
        /// 账户预算时段内，每天的预算
        /// 描述：开启时间段消费后，账户预算时段内，每天的预算。
        /// 是否必填：必填。只有BudgetType=2时候可以设置
        /// 数据类型：包含7个数字的数组，范围是0~10000
        /// 数据格式：小于总预算
        /// </summary>
        public double[] WeeklyBudget
        {
            get { return weeklyBudget; }
            set { weeklyBudget = value; }
        }

        /// <summary>
        /// 账户预算时段开关
        /// 描述：账户预算时段开关
        /// 是否必填：对象的成员级别的约束
        /// 枚举类型：0关闭，1.开启但不离线（填写值只包括预算设置），2开启并离线（不仅包括预算设置也包括离线时间设置）
        /// </summary>
        public int BudgetTypeStatus
        {
            get { return budgetTypeStatus; }
            set { budgetTypeStatus = value; }
        }

        /// <summary>
        /// -1 lies outside the values a caller would normally set, so it marks a budget type that
        /// was never assigned.
        /// </summary>
        private int budgetType = -1;
        private string regDomain = null;
        private OfflineTime[] budgetOfflineTime = null;
        /// <summary>
        /// Null until set; the documented contract is seven values, but this class does not enforce
        /// the array length.
        /// </summary>
        private double[] weeklyBudget = null;
        /// <summary>
        /// -1 lies outside the documented 0 to 2 range, so an untouched object is distinct from one
        /// switched off (0).
        /// </summary>
        private int budgetTypeStatus = -1;
    }
}
