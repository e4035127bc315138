/*
 * Asks the idea service for the idea ids of one unit, prints the response header's description,
 * then prints each returned id.
 */
using System;

using com.baidu.api.sem.pro.v1.ideaservice;

namespace com.baidu.api.samples.v1.idea
{
    /// <summary>
    /// 根据推广组id取standardIdea列表
    /// </summary>
    class GetIdeaIdByUnitId
    {
        public static void Run()
        {
            IdeaServiceClient service = new IdeaServiceClient();
            AuthHeader h = AuthHeaderInfo.getAuthHeader();
            int unitId = 12121285;
            // Neglecting deleted ideas.
            bool includeDeleted = false;
            int[] ideaIds;

            // The ids come back through the out parameter, while the method's return value carries
            // the header.
            ResHeader resHeader = service.getIdeaIdByUnitId(h, unitId, includeDeleted, out ideaIds);
            Console.WriteLine("desc:" + resHeader.desc);
            // When the id array is null, nothing is printed beyond desc.
            if (ideaIds != null)
            {
                for (int i = 0; i < ideaIds.Length; i++)
                {
                    Console.WriteLine("idea id:" + ideaIds[i]);
                }
            }

        }
    }
}
