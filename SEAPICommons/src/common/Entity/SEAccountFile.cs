/*
 * Carries four settings, an array of plan ids, an integer format code and two flags, each kept in
 * a private field behind a get/set property that does no checking.
 */
namespace SEAPICommons.common.Entity
{
    public class SEAccountFile
    {
        /// <summary>
        /// Starts null, and the getter returns this same array, so edits made by a caller show
        /// through.
        /// </summary>
        private long[] cpcPlanIds;
        private int format;
        private bool includeQuality;
        private bool includeTemp;

        public long[] CpcPlanIds
        {
            get
            {
                return cpcPlanIds;
            }

            set
            {
                cpcPlanIds = value;
            }
        }

        public int Format
        {
            get
            {
                return format;
            }

            set
            {
                format = value;
            }
        }

        public bool IncludeQuality
        {
            get
            {
                return includeQuality;
            }

            set
            {
                includeQuality = value;
            }
        }

        public bool IncludeTemp
        {
            get
            {
                return includeTemp;
            }

            set
            {
                includeTemp = value;
            }
        }
    }
}
