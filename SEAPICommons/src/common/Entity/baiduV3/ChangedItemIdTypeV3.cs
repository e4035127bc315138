/*
 * Changed-item record with an operator code, the item ID, and its ad group and campaign IDs.
 */
namespace SEAPICommons.common.Entity.baiduV3
{
    public class ChangedItemIdTypeV3
    {
        public int _operator { get; set; }
        public long itemId { get; set; }
        public long adgroupId { get; set; }
        public long campaignId { get; set; }
    }
}
