/*
 * Plain data holders for network campaigns. SECampaign carries id, name, budget, status, schedule,
 * negative word lists and three targeting arrays, and SEGetCampaignCriteria selects which
 * campaigns to read. Each targeting struct pairs one target (a region, a device, or a weekday with
 * a Times value) with a Percent. Because they are structs, reading an element from one of these
 * arrays yields a copy, so changing it does not change the array. SERegion describes one region,
 * and SEExcludeIp lists the IP exclusions for one unit. None of these types validates its values.
 */
namespace SEAPICommons.common.Entity
{
    /// <summary>
    /// 网盟推广计划状态，数值与网盟接口 PlanService.Status 一致
    /// </summary>
    public enum EPlanStatus
    {
        ACTIVE = 0, PAUSE = 1, FINISHED = 2, AFFIRMATION_APPROVAL = 3
    }

    /// <summary>
    /// 网盟推广计划的投放时段
    /// </summary>
    public class ECampaignSchedule
    {
        public string Schedule { get; set; }
    }

    public struct EPlanDTRegions
    {
        public int Region;
        public int Percent;
    }

    public struct EPlanDTDevice
    {
        public int Device;
        public int Percent;
    }

    public struct EPlanDTTimes
    {
        public int WeekDay;
        public long Times;
        public int Percent;
    }

    /// <summary>
    /// 网盟推广计划
    /// </summary>
    public class SECampaign
    {
        /// <summary>
        /// Starts as an empty schedule object, so Schedule is non-null unless a caller sets it to
        /// null.
        /// </summary>
        private ECampaignSchedule schedule = new ECampaignSchedule();

        public long PlanId { get; set; }
        public string PlanName { get; set; }
        public double Budget { get; set; }
        public EPlanStatus Status { get; set; }
        public ECampaignSchedule Schedule
        {
            get { return schedule; }
            set { schedule = value; }
        }
        public string[] NegativeWords { get; set; }
        public string[] ExactNegativeWords { get; set; }
        public EPlanDTRegions[] PlanDtRegions { get; set; }
        public EPlanDTDevice[] PlanDtDevices { get; set; }
        public EPlanDTTimes[] PlanDtTimes { get; set; }
        public long DmcId { get; set; }
    }

    /// <summary>
    /// 网盟推广计划查询条件；为null的条件不参与过滤
    /// </summary>
    public class SEGetCampaignCriteria
    {
        public string[] FieldList { get; set; }
        public string[] PlanNamesCollection { get; set; }
        public long[] PlanIdsCollection { get; set; }
        public long[] UnitIdsCollection { get; set; }
        public EPlanStatus[] StatusCollection { get; set; }
    }

    /// <summary>
    /// 网盟地域
    /// </summary>
    public class SERegion
    {
        public string Name { get; set; }
        public int ParentId { get; set; }
        public int RegionId { get; set; }
        public int Type { get; set; }
    }

    /// <summary>
    /// 网盟推广组的IP排除
    /// </summary>
    public class SEExcludeIp
    {
        public long UnitId { get; set; }
        public string[] ExcludeIp { get; set; }
    }
}
