/*
 * Static defaults: planPause true, planBudget 50, untiMaxPrice 0.1, shared process-wide.
 */
namespace NorraTor.Common.Config
{
    public class BaiduDefaultSettings
    {
        public static bool planPause = true;
        public static double planBudget = 50d;
        public static double untiMaxPrice = 0.1d;
    }
}
