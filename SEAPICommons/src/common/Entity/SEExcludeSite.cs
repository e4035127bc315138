/*
 * Pairs a unit id with an array of site strings; an untouched object reads as -1 and null.
 */
namespace SEAPICommons.common.Entity
{
    public class SEExcludeSite
    {
        public long UnitID
        {
            get { return unitID; }
            set { unitID = value; }
        }
        public string[] ExcludeSite
        {
            get { return excludeSite; }
            set { excludeSite = value; }
        }

        private long unitID = -1;
        private string[] excludeSite = null;
    }
}
