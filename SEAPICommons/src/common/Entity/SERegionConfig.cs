/*
 * Region targeting settings for one unit: a flag for all regions, the unit ID (-1 until set) and
 * the array of region items (null until assigned).
 */
namespace SEAPICommons.common.Entity
{
    public class SERegionConfig
    {
        private bool allRegion;
        public bool AllRegion
        {
            get { return allRegion; }
            set { allRegion = value; }
        }

        private long unitID = -1;
        public long UnitID
        {
            get { return unitID; }
            set { unitID = value; }
        }
                
        private SERegionItem[] seRegionItem = null;
        public SERegionItem[] SeRegionItem
        {
            get { return seRegionItem; }
            set { seRegionItem = value; }
        }
        
    }
}
