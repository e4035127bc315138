/*
 * One region entry holding a region ID and a type, both -1 until set.
 */
using System;

namespace SEAPICommons.common.Entity
{
    public class SERegionItem
    {
        
        private int regionId = -1;
        public int RegionId
        {
            get { return regionId; }
            set { regionId = value; }
        }

        private int type = -1;
        public int Type
        {
            get { return type; }
            set { type = value; }
        }
    }
}
