/*
 * Holds an integer _operator code plus ad group and campaign ids as auto-properties.
 */
namespace SEAPICommons.common.Entity.baiduV3
{
    public class ChangedAdgroupIdTypeV3
    {
        public int _operator { get; set; }
        public long adgroupId { get; set; }
        public long campaignId { get; set; }
    }
}
