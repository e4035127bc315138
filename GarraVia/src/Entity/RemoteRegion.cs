/*
 * Holds a region's id and name. The constructor sets them, and no member changes them afterwards.
 * A keyword with a null region is crawled on this machine.
 */
namespace GarraVia.Entity
{
    /// <summary>
    /// 원격 지역 (id, name)
    /// </summary>
    public class RemoteRegion
    {
        private int regionId;
        private string regionName;

        public RemoteRegion(int regionId, string regionName)
        {
            this.regionId = regionId;
            this.regionName = regionName;
        }

        public int RegionId
        {
            get { return regionId; }
        }

        public string RegionName
        {
            get { return regionName; }
        }
    }
}
