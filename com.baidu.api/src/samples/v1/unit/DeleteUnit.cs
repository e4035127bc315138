/*
 * Deletes two units by id in a single unit service call; the header and the response string are
 * received but not printed.
 */
using com.baidu.api.sem.pro.v1.unitservice;

namespace com.baidu.api.samples.v1.unit
{
    class DeleteUnit
    {
        public static void Run()
        {
            UnitServiceClient service = new UnitServiceClient();
            AuthHeader h = AuthHeaderInfo.getAuthHeader();

            int[] unitIds = new int[] {13138640, 13138639};
            string deleteUnitResponse;
            ResHeader resHeader = service.deleteUnit(h, unitIds, out deleteUnitResponse);

        }
    }
}
