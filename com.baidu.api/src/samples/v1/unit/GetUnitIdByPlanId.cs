/*
 * Requests the unit ids under one plan from the unit service and prints each id; unlike the other
 * samples, it does not print the response header's description.
 */
using System;

using com.baidu.api.sem.pro.v1.unitservice;

namespace com.baidu.api.samples.v1.unit
{
    class GetUnitIdByPlanId
    {
        public static void Run()
        {
            UnitServiceClient service = new UnitServiceClient();
            AuthHeader h = AuthHeaderInfo.getAuthHeader();
            int planId = 2091484;
            int[] unitIds;
            ResHeader resHeader = service.getUnitIdByPlanId(h, planId, out unitIds);
            // When unitIds is null, nothing is printed.
            if (unitIds != null)
            {
                for (int i = 0; i < unitIds.Length; i++)
                {
                    Console.WriteLine("unit id:" + unitIds[i]);
                }
            }
        }
    }

}
