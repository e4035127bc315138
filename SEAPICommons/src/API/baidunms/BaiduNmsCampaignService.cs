/*
 * Adapts the shared campaign operations to the plan service client. Each public method turns SE
 * entities into service plans and calls the client with an auth header built once in the
 * constructor. It then turns the response header into an OperResult. The ResHeader status decides
 * the outcome: zero is logged at debug level and reported as SUCCESS, and any other value is
 * logged as an error and cast straight to AGSTATUS. Per-item failures are translated through the
 * API info service into OperFailure entries. The two seC2baiduC overloads convert in opposite
 * directions, and getSECampaigns applies the plan-to-campaign one across an array.
 */
using System;
using System.Collections.Generic;
using NMSAPIV2.PlanService;
using SEAPICommons.common;
using log4net;
using SEAPICommons.common.Entity;
using com.baidu.api;

namespace SEAPICommons.API.baidunms
{
    public class BaiduNmsCampaignService : BaseService,ICampaignService
    {
        /// <summary>
        /// One client instance is created per service object and reused by every call below.
        /// </summary>
        PlanServiceClient pClient = new PlanServiceClient();

        /// <summary>
        /// Built from the SE credentials in the constructor and sent with every request; it is not
        /// rebuilt if the credentials change later.
        /// </summary>
        AuthHeader baiduHeader = null;

        /// <summary>
        /// Turns service failure codes into messages and failure positions into indices.
        /// </summary>
        IAPIInfoService apiInfoService = null;

        public BaiduNmsCampaignService(SEAuthHeader seheader)
        {
            baiduHeader = buildBaiduHeader(seheader);
            apiInfoService = new BaiduNmsAPIInfoService();
        }

        /// <summary>
        /// Copies user, password and token one to one; no other header fields are set.
        /// </summary>
        AuthHeader buildBaiduHeader(SEAuthHeader cHeader)
        {
            AuthHeader header = new AuthHeader();
            header.username = cHeader.User;
            header.password = cHeader.Password;
            header.token = cHeader.Token;
            return header;
        }



        #region ICampaignService 成员

        /// <summary>
        /// Lists the plans matching the criteria's names, plan ids, unit ids and statuses,
        /// returning SECampaign[] in Obj and the remaining quota in Rquota. A null FieldList is
        /// passed on as a null field list. A non-null one that cannot be mapped stops the call
        /// before any request is made.
        /// </summary>
        public OperResult GetCampaign(SEGetCampaignCriteria ctireria)
        {
            OperResult result = new OperResult();
            string[] field;
            if (ctireria.FieldList == null)
            {
                field = null;
            }
            else
            {
                field = BaiduNmsAPIFieldEnumMapping.GetReportPlanFields(ctireria.FieldList);
                // The mapping yields null when a requested field is not recognised. The early
                // return below keeps Code SUCCESS with Obj null and puts the rejected names in
                // Message, so callers must look at Obj and Message, not only Code.
                if (field == null)
                {
                    String invalidfield = BaiduNmsAPIFieldEnumMapping.GetReportPlanInvalidFieldList(ctireria.FieldList);
                    log.Debug("[BaiduNmsCampaignService.GetCampaign] - Invalid field:" + invalidfield);

                    result.Code = AGSTATUS.SUCCESS;
                    result.Message = "Invalid field:" + invalidfield;
                    result.Obj = null;
                    return result;
                }
            }
            String[] plannames = ctireria.PlanNamesCollection;
            long[] planids = ctireria.PlanIdsCollection;
            long[] unitids = ctireria.UnitIdsCollection;
            // Statuses are translated to the plan service enum before the call; the fifth query
            // argument is always null here.
            NMSAPIV2.PlanService.Status[] status = BaiduNmsAPIFieldEnumMapping.GetPlanStatus(ctireria.StatusCollection);

            NMSAPIV2.PlanService.Plan[] baiduSePlan;
            ResHeader rh = null;

            baiduSePlan = null;
            rh = pClient.getPlan(baiduHeader, plannames, planids, unitids, null, status, field, out baiduSePlan);



            // Zero is the only success status. The plan array may still be null, which
            // getSECampaigns passes through as null and the message reports as count 0.
            if (0 == rh.status)
            {
                log.Debug("[BaiduNmsCampaignService.GetCampaign] - status=" + rh.status.ToString()+", Obj.length="+((baiduSePlan==null) ? 0:baiduSePlan.Length)
                    + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota);
                result.Code=AGSTATUS.SUCCESS;
                SECampaign[] _plans = getSECampaigns(baiduSePlan);
                result.Obj = _plans;
                result.Rquota = rh.rquota;
                // For example, three returned plans give the message "data count = 3".
                if (_plans != null && _plans.Length>0)
                {
                    result.Message = "data count = " + _plans.Length;
                }
                else
                {
                    result.Message = "data count = " + 0;
                }
                return result;
            }
            else
            {
                log.Error("[BaiduNmsCampaignService.GetCampaign] - status=" + rh.status.ToString()
                    + ", desc=" + rh.desc + ", quota=" + rh.quota + ", rquota=" + rh.rquota);
                // The numeric service status carries over unchanged into AGSTATUS.
                result.Code=(AGSTATUS)rh.status;
                result.Obj = null;
                result.Rquota = rh.rquota;
                result.Message = rh.desc;
                return result;
            }
        }

        public SECampaign[] GetCampaign()
        {
            return null;
        }

        public SECampaign[] GetCampaignByCampaignId(String[] campaignId)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Sends a single campaign to the plan service. Failures are collected even when the status
        /// is zero, so a SUCCESS Code can come with a non-empty FailureCollection.
        /// </summary>
        public OperResult AddCampaign(SECampaign campaign)
        {
            OperResult opresult = new OperResult();
            NMSAPIV2.PlanService.Plan[] baiduplan = new Plan[1];
            baiduplan[0] = seC2baiduC(campaign);

            ResHeader rh = null;
            // The ref parameter sends the plan and is replaced with the service's response, and Obj is
            // built from that.
            rh = pClient.addPlan(baiduHeader, ref baiduplan);

            if (rh.failures!=null && rh.failures.Length > 0)
            {
                for (int i = 0; i < rh.failures.Length; i++)
                {
                    OperFailure of = new OperFailure();
                    of.FailureCode = rh.failures[i].code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(rh.failures[i].code.ToString());
                    // Only one plan is sent, so any resolvable position refers to it, and the
                    // original campaign is attached rather than an element picked by index.
                    int pos = apiInfoService.GetFailurePosition(rh.failures[i].position);
                    if (pos > -1)
                    {
                        of.FailureObj = campaign;
                    }
                    opresult.FailureCollection.Add(of);
                }
            }

            if (rh.status == 0)
            {
                log.Debug("[BaiduPlanService.addCampaign] - status=" + rh.status.ToString() + ", desc=" + rh.desc
                    + ", quota=" + rh.quota+ ", rquota=" + rh.rquota
                    + ", failures=" + (rh.failures == null ? 0 : rh.failures.Length));
                opresult.Message = "Add campaign successfully";
                opresult.Code = AGSTATUS.SUCCESS;
            }
            else
            {
                log.Error("[BaiduPlanService.addCampaign] - status=" + rh.status.ToString() + ", desc=" + rh.desc
                    + ", quota=" + rh.quota + ", rquota=" + rh.rquota
                    + ", failures=" + (rh.failures == null ? 0 : rh.failures.Length));
                opresult.Message = "Failed to add campaign";
                opresult.Code = (AGSTATUS)rh.status;
            }

            // Svalue carries the raw service description on success and on failure alike.
            opresult.Svalue = rh.desc;
            opresult.Rquota = rh.rquota;
            // Obj is a one-element array here, while UpdateCampaign returns a bare SECampaign. A
            // refused call returns no plans and leaves Obj null.
            opresult.Obj = getSECampaigns(baiduplan);
            return opresult;
            

        }

        /// <summary>
        /// Same flow as AddCampaign but through updatePlan; the returned plan is converted back
        /// into a single SECampaign.
        /// </summary>
        public OperResult UpdateCampaign(SECampaign campaign)
        {
            OperResult opresult = new OperResult();
            NMSAPIV2.PlanService.Plan[] baiduplan = new Plan[1];
            baiduplan[0] = seC2baiduC(campaign);

            ResHeader rh = null;
            rh = pClient.updatePlan(baiduHeader, ref baiduplan);

            if (rh.failures != null && rh.failures.Length > 0)
            {
                for (int i = 0; i < rh.failures.Length; i++)
                {
                    OperFailure of = new OperFailure();
                    of.FailureCode = rh.failures[i].code;
                    of.FailureMessage = apiInfoService.GetErrorMessge(rh.failures[i].code.ToString());
                    int pos = apiInfoService.GetFailurePosition(rh.failures[i].position);
                    if (pos > -1)
                    {
                        of.FailureObj = campaign;
                    }
                    opresult.FailureCollection.Add(of);
                }
            }

            if (rh.status == 0)
            {
                log.Debug("[BaiduPlanService.updateCampaign] - status=" + rh.status.ToString() + ", desc=" + rh.desc
                    + ", quota=" + rh.quota + ", rquota=" + rh.rquota
                    + ", failures=" + (rh.failures == null ? 0 : rh.failures.Length));
                opresult.Message = "Add campaign successfully";
                opresult.Code = AGSTATUS.SUCCESS;
            }
            else
            {
                log.Error("[BaiduPlanService.updateCampaign] - status=" + rh.status.ToString() + ", desc=" + rh.desc
                    + ", quota=" + rh.quota + ", rquota=" + rh.rquota
                    + ", failures=" + (rh.failures == null ? 0 : rh.failures.Length));
                opresult.Message = "Failed to add campaign";
                opresult.Code = (AGSTATUS)rh.status;
            }

            opresult.Svalue = rh.desc;
            opresult.Rquota = rh.rquota;
            // Only the first returned plan is converted; a null or empty response leaves Obj null.
            opresult.Obj = baiduplan == null || baiduplan.Length == 0 ? null : seC2baiduC(baiduplan[0]);
            return opresult;
        }

        /// <summary>
        /// Builds the service plan from an SECampaign; campaign.Schedule must be non-null because
        /// its Schedule property is read.
        /// </summary>
        private NMSAPIV2.PlanService.Plan seC2baiduC(SECampaign campaign)
        {
            NMSAPIV2.PlanService.Plan result = new Plan();
            result.planId = campaign.PlanId;
            result.planName = campaign.PlanName;
            result.budget = campaign.Budget;

            result.schedule = campaign.Schedule.Schedule;

            // AFFIRMATION_APPROVAL is sent as ACTIVE; every other status is cast by numeric value
            // into the plan service enum.
            if ((int)Status.AFFIRMATION_APPROVAL == (int)campaign.Status)
            {
                result.status = NMSAPIV2.PlanService.Status.ACTIVE;
            }
            else
            {
                result.status = (NMSAPIV2.PlanService.Status)campaign.Status;
            }

            result.schedule = campaign.Schedule.Schedule;

            // Null word lists become empty arrays, so the request always carries both lists.
            if (campaign.NegativeWords==null ) result.negativeWords = new string[0];
            else result.negativeWords = campaign.NegativeWords;

            if (campaign.ExactNegativeWords==null) result.exactNegativeWords = new string[0];
            else result.exactNegativeWords = campaign.ExactNegativeWords;

            // Targeting arrays are copied only when present, and a null source leaves the plan's
            // array unset. Each percent, and each times value for time targets, has its Specified
            // flag set so the value is included.
            if (campaign.PlanDtRegions != null)
            {
                result.regionTargets = new PlanDTRegions[campaign.PlanDtRegions.Length];
                for (int i = 0; i < result.regionTargets.Length; i++)
                {
                    result.regionTargets[i].percent = campaign.PlanDtRegions[i].Percent;
                    result.regionTargets[i].percentSpecified = true;
                    result.regionTargets[i].region = campaign.PlanDtRegions[i].Region;
                }
            }
            if (campaign.PlanDtDevices != null)
            {
                result.deviceTargets = new PlanDTDevice[campaign.PlanDtDevices.Length];
                for (int i = 0; i < result.deviceTargets.Length; i++)
                {
                    result.deviceTargets[i].device = campaign.PlanDtDevices[i].Device;
                    result.deviceTargets[i].percent = campaign.PlanDtDevices[i].Percent;
                    result.deviceTargets[i].percentSpecified = true;
                }
            }

            if (campaign.PlanDtTimes != null)
            {
                result.timeTargets = new PlanDTTimes[campaign.PlanDtTimes.Length];
                for (int i = 0; i < result.timeTargets.Length; i++)
                {
                    result.timeTargets[i].weekDay = campaign.PlanDtTimes[i].WeekDay;
                    result.timeTargets[i].times = campaign.PlanDtTimes[i].Times;
                    result.timeTargets[i].timesSpecified = true;
                    result.timeTargets[i].percent = campaign.PlanDtTimes[i].Percent;
                    result.timeTargets[i].percentSpecified = true;
                }
            }

            // A dmcId of zero or below is not copied, and the plan keeps its default.
            if (campaign.DmcId > 0)
            {
                result.dmcId = campaign.DmcId;
            }

            return result;
        }

        /// <summary>
        /// Converts in the reverse direction, from a Plan to an SECampaign. The service status is
        /// cast straight to EPlanStatus with no special case, unlike the forward direction.
        /// </summary>
        public SECampaign seC2baiduC(Plan campaign)
        {
            SECampaign result = new SECampaign();
            result.PlanId = campaign.planId;
            result.PlanName = campaign.planName;
            result.Budget = campaign.budget;

            result.Status = (EPlanStatus)campaign.status;
            result.Schedule.Schedule = campaign.schedule;

            // Null lists from the service become empty arrays.
            if (campaign.negativeWords != null) result.NegativeWords = campaign.negativeWords;
            else result.NegativeWords = new string[0];
            if (campaign.exactNegativeWords!=null) result.ExactNegativeWords = campaign.exactNegativeWords;
            else result.ExactNegativeWords = new string[0];

            // Specified flags are not consulted here; the values are copied as they are.
            if (campaign.regionTargets != null)
            {
                result.PlanDtRegions = new EPlanDTRegions[campaign.regionTargets.Length];
                for (int i = 0; i < result.PlanDtRegions.Length; i++)
                {
                    result.PlanDtRegions[i].Percent = campaign.regionTargets[i].percent;
                    result.PlanDtRegions[i].Region = campaign.regionTargets[i].region;
                }
            }
            if (campaign.deviceTargets != null)
            {
                result.PlanDtDevices = new EPlanDTDevice[campaign.deviceTargets.Length];
                for (int i = 0; i < result.PlanDtDevices.Length; i++)
                {
                    result.PlanDtDevices[i].Device = campaign.deviceTargets[i].device;
                    result.PlanDtDevices[i].Percent = campaign.deviceTargets[i].percent;
                }
            }

            if (campaign.timeTargets != null)
            {
                result.PlanDtTimes = new EPlanDTTimes[campaign.timeTargets.Length];
                for (int i = 0; i < result.PlanDtTimes.Length; i++)
                {
                    result.PlanDtTimes[i].WeekDay = campaign.timeTargets[i].weekDay;
                    result.PlanDtTimes[i].Times = campaign.timeTargets[i].times;
                    result.PlanDtTimes[i].Percent = campaign.timeTargets[i].percent;
                }
            }

            return result;
        }

        /// <summary>
        /// Null in gives null out, and an empty array gives an empty array. Otherwise each plan is
        /// converted in order, so index i of the result matches index i of the input.
        /// </summary>
        public SECampaign[] getSECampaigns(NMSAPIV2.PlanService.Plan[] baiduplans)
        {
            if (baiduplans == null) return null;
            SECampaign[] secampaigns = new SECampaign[baiduplans.Length];

            for (int i = 0; i < baiduplans.Length; i++)
            {
                secampaigns[i] = seC2baiduC(baiduplans[i]);
            }

            return secampaigns;
        }

        
    }
}
