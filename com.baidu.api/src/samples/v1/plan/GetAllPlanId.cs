/*
 * Lists the plan ids from the plan service, authenticated by the placeholder AuthHeaderInfo
 * header, printing one id per line.
 */
using System;
using com.baidu.api.sem.pro.v1.planservice;

namespace com.baidu.api.samples.v1.plan
{
	/*
   	 * This sample shows how to get all plan id.
   	 */
    class GetAllPlanId
    {
        public static void Run() 
        {
            PlanServiceClient service = new PlanServiceClient();
            AuthHeader authHeader = AuthHeaderInfo.getAuthHeader();
            int[] ids;
            ResHeader resHeader = service.getAllPlanId(authHeader, out ids);
            // A null id array skips the loop and leaves no output.
            if (ids != null)
            {
                for (int i=0; i<ids.Length; i++)
                {
                    System.Console.WriteLine("planId:" + ids[i]);
                }
            }
        }
    }
}
