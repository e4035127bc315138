/*
 * Retrieves all plans through getAllPlan2, authenticating with the placeholder username, password
 * and token from AuthHeaderInfo, and prints each plan's id, name and budget on separate lines.
 */
using System;
using com.baidu.api.sem.pro.v1.planservice;

namespace com.baidu.api.samples.v1.plan
{
    class GetAllPlan2
    {
        public static void Run() 
        {
            PlanServiceClient service = new PlanServiceClient();
            AuthHeader authHeader = AuthHeaderInfo.getAuthHeader();
            PlanType2[] planTypes;
            ResHeader resHeader = service.getAllPlan2(authHeader, out planTypes);
            // Printing is skipped when the out array comes back null.
            if (planTypes != null)
            {
                for (int i=0; i<planTypes.Length; i++)
                {
                    System.Console.WriteLine("planId:" + planTypes[i].planId);
                    System.Console.WriteLine("planName:" + planTypes[i].planName);
                    System.Console.WriteLine("budget:" + planTypes[i].budget);
                }
            }
        }
    }
}
