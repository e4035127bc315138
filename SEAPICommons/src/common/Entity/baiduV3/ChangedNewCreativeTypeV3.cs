/*
 * Changed-creative record with an operator code, the creative ID, and its ad group and campaign
 * IDs.
 */
namespace SEAPICommons.common.Entity.baiduV3
{
    public class ChangedNewCreativeTypeV3
    {
        public int _operator { get; set; }
        public long Id { get; set; }
        public long adgroupId { get; set; }
        public long campaignId { get; set; }
    }
}
