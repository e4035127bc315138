/*
 * Holds quality scores for one keyword together with its unit and plan ids, with every numeric
 * field starting at -1. Quality is an int while MobileQuality is a long.
 */
namespace SEAPICommons.common
{
    public class SeKeywordQuality
    {
        private long id = -1;
        private long unitId = -1;
        private long planId = -1;
        private int quality = -1;
        private long mobileQuality = -1;

        public long MobileQuality
        {
            get { return mobileQuality; }
            set { mobileQuality = value; }
        }
        public SeKeywordQuality()
        {
        }

        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        public long UnitId
        {
            get { return unitId; }
            set { unitId = value; }
        }

        public long PlanId
        {
            get { return planId; }
            set { planId = value; }
        }

        public int Quality
        {
            get { return quality; }
            set { quality = value; }
        }
    }
}
