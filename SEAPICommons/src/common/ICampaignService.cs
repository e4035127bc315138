/*
 * Contract for reading network campaigns: by criteria wrapped in an OperResult, all at once, or by
 * id strings.
 */
using System;
using SEAPICommons.common.Entity;

namespace SEAPICommons.common
{
    /// <summary>
    /// 网盟推广计划查询
    /// </summary>
    public interface ICampaignService
    {
        OperResult GetCampaign(SEGetCampaignCriteria criteria);
        SECampaign[] GetCampaign();
        SECampaign[] GetCampaignByCampaignId(String[] campaignId);
    }
}
