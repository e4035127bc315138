/*
 * Keeps one lazily created factory and turns a task type code from 1 to 7 into a new report object
 * behind IAGReport. Each call builds a fresh object, so callers never share report state through
 * the factory. Codes 2 and 3 both build a cost report, so those task types share one
 * implementation.
 */
using NorraTor.Interface;
namespace NorraTor.DataController.Report
{
    public class AGReportFactory
    {
        private static AGReportFactory instance = null;

        public static AGReportFactory GetInstance()
        {
            if (instance == null)
            {
                instance = new AGReportFactory();
            }
            return instance;
        }

       public IAGReport CreateAGReport(int taskType)
        {
            if (taskType == 1)
            {
                return new BaseREVReport();
            }
            else if (taskType == 2)
            {
               return new BaseCostReport();
            }
            else if (taskType == 3)
            {
                // Same type as code 2, so the two task types are not told apart here.
                return new BaseCostReport();
            }
            else if (taskType == 4)
            {
                return new BaseTransDetailReport();
            }
            else if (taskType == 5)
            {
                return new BaseBaiduSearchReport();
            }
            else if (taskType == 6)
            {
                return new BaseUnionReport();
            }
            else if (taskType == 7)
            {
                return new BaseUnionDailyReport();
            }
            // Codes outside 1 to 7, such as 0, 8 or negatives, end here with null.
            return null;
        }

       
    }
}
