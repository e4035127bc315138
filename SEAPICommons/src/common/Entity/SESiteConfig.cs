/*
 * Holds site-targeting settings for one unit: an all-sites flag, category ids and site names. By
 * default AllSite is false, UnitID is -1 and both lists are null.
 */
namespace SEAPICommons.common.Entity
{
    public class SESiteConfig
    {
        private bool allSite = false;
        private int[] categoryList = null;
        private long unitID = -1;
        private string[] siteList = null;

        public bool AllSite
        {
            get { return allSite; }
            set { allSite = value; }
        }
        public int[] CategoryList
        {
            get { return categoryList; }
            set { categoryList = value; }
        }

        public long UnitID
        {
            get { return unitID; }
            set { unitID = value; }
        }

        public string[] SiteList
        {
            get { return siteList; }
            set { siteList = value; }
        }
    }
}
