/*
 * Carries one changed campaign: an int operation code and a long campaign ID, each stored in a
 * private field behind a plain get/set property with no checks.
 */
namespace SEAPICommons.common.Entity.baiduV3
{
    /// <summary>
    /// 状态发生变化的campaign ID
    /// </summary>
    public class ChangedCampaignIdTypeV3
    {
        private int operatorValue;
        private long campaignIdValue;

        /// <summary>
        /// 对campaign的操作
        /// </summary>
        public int _operator
        {
            get { return operatorValue; }
            set { operatorValue = value; }
        }
        /// <summary>
        /// 推广计划Id
        /// </summary>
        public long campaignId
        {
            get { return campaignIdValue; }
            set { campaignIdValue = value; }
        }
    }
}
