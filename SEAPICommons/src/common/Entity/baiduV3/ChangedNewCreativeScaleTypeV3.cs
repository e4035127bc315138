/*
 * Holds the new-creative scale for one unit in one plan, as plain long values.
 */
namespace SEAPICommons.common.Entity.baiduV3
{
    /// <summary>
    /// 变更规模查询中新增创意的规模
    /// </summary>
    public class ChangedNewCreativeScaleTypeV3
    {
        public long adgroupId { get; set; }
        public long campaignId { get; set; }
        public long scale { get; set; }
    }
}
