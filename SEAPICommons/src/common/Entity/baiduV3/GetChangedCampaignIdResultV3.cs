/*
 * Holds the result of a changed-campaign-id query: the end time of the query and the list of
 * changed campaign entries.
 */
namespace SEAPICommons.common.Entity.baiduV3
{
    public class GetChangedCampaignIdResultV3
    {
        /// <summary>
        /// Defaults to DateTime.MinValue, and changedCampaignIds to null, until assigned.
        /// </summary>
        private System.DateTime endTimeField;

        private SEAPICommons.common.Entity.baiduV3.ChangedCampaignIdTypeV3[] changedCampaignIdsField;

        public System.DateTime endTime
        {
            get
            {
                return this.endTimeField;
            }
            set
            {
                this.endTimeField = value;
            }
        }

        public SEAPICommons.common.Entity.baiduV3.ChangedCampaignIdTypeV3[] changedCampaignIds
        {
            get
            {
                return this.changedCampaignIdsField;
            }
            set
            {
                this.changedCampaignIdsField = value;
            }
        }
    }
}
