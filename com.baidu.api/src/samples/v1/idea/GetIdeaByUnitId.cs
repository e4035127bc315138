/*
 * Requests the ideas under one unit id from the idea service and prints each idea's id, title and
 * first description line.
 */
using System;
using com.baidu.api.sem.pro.v1.ideaservice;

namespace com.baidu.api.samples.v1.idea
{
    /*
     * This sample shows how to get ideas with a specified unitId
     */
    class GetIdeaByUnitId
    {
        public static void Run()
        {
            IdeaServiceClient service = new IdeaServiceClient();
            AuthHeader authHeader = AuthHeaderInfo.getAuthHeader();
            int unitId = 12121285;
            bool getTemp = false;
            IdeaType[] ideas;
            ResHeader resHeader = service.getIdeaByUnitId(authHeader, unitId, getTemp, out ideas);
            // The out array may come back null, so the loop runs only when an array is present; an
            // empty array simply prints nothing.
            if (ideas != null)
            {
                for (int i=0; i<ideas.Length; i++)
                {
                    System.Console.WriteLine("idea id:" + ideas[i].ideaId);
                    System.Console.WriteLine("title:" + ideas[i].title);
                    System.Console.WriteLine("description1:" + ideas[i].description1);
                }     
            }
        }
    }
}
