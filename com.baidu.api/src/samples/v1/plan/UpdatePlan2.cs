/*
 * Renames and pauses plan 2170825: the request and credential header go to the client, which wraps
 * them into one message and returns the response header.
 */
namespace com.baidu.api.samples.v1.plan
{
    using com.baidu.api.sem.pro.v1.planservice;
    using com.baidu.api.samples.v1.keyword;
    class UpdatePlan2
    {
        public static void Run()
        {
            PlanServiceClient client = new PlanServiceClient();
            AuthHeader authHeader = AuthHeaderInfo.getAuthHeader();

            updatePlan2Request req = new updatePlan2Request();
            req.plans = new PlanType2();
            req.plans.planName = "更新推广计划名称";
            // With XML serialization, a false Specified flag leaves its paired value out of the
            // sent request.
            req.plans.pauseSpecified = true;
            req.plans.pause = true;
            req.plans.planIdSpecified = true;
            req.plans.planId = 2170825;
            string result;
            ResHeader resHeader = client.updatePlan2(authHeader, req, out result);

        }
    }
}
