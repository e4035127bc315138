/*
 * Updates an existing unit's name and maximum price by sending a one-element UnitType array to the
 * unit service.
 */
using com.baidu.api.sem.pro.v1.unitservice;

namespace com.baidu.api.samples.v1.unit
{
	/*
   	 * This sample shows how to update exist unit.
   	 */
    class UpdateUnit
    {
        public static void Run() 
        {
            UnitServiceClient service = new UnitServiceClient();
            AuthHeader authHeader = AuthHeaderInfo.getAuthHeader();
            UnitType unit1 = new UnitType();
            unit1.unitName = "新增推广单元2";
            unit1.unitId = 13138640;
            // unitId and maxPrice are value fields that XmlSerializer writes only when their
            // Specified flag is true.
            unit1.unitIdSpecified = true;

            unit1.maxPrice = 100;
            unit1.maxPriceSpecified = true;
            UnitType[] unitTypes = { unit1 };
            string response;
            ResHeader resHeader = service.updateUnit(authHeader, unitTypes, out response);
        }
    }
}
