/*
 * Keeps one lazily created factory and turns an integer type code into a new background processor:
 * 0 and 1 each give a different report processor, and any other code gives null.
 */
using NorraTor.Interface;

namespace NorraTor.DataController.BackGroundPro
{
    public class BackGroundProFactory
    {
        private static BackGroundProFactory instance = null;

        public static BackGroundProFactory GetInstance()
        {
            if (instance == null)
            {
                instance = new BackGroundProFactory();
            }
            return instance;
        }

        public IBackGroundPro CreateBackGroundPro(int type)
        {
            if (type == 0)
            {
                return new AGREVReportBackGroundPro();
            }
            else if (type == 1)
            {
                return new AGTrackingReportBackGroundPro();
            }
            // Any code other than 0 or 1 ends here, so callers must check the result for null.
            return null;
        }
    }
}
