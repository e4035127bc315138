/*
 * Holds an ad group id, a name, a flag for a new group and a keyword array as plain get/set
 * properties with no validation.
 */
namespace SEAPICommons.common.Entity
{
    public class SEAutoAdGroupResult
    {
        private long adgroupID;
        private string adGroupName;
        /// <summary>
        /// Defaults to false when never set, since nothing in the class assigns it.
        /// </summary>
        private bool isNewAgroup;
        /// <summary>
        /// Null until set, and the getter returns the stored array itself rather than a copy.
        /// </summary>
        private string[] keywords;

        public long AdgroupID
        {
            get
            {
                return adgroupID;
            }

            set
            {
                adgroupID = value;
            }
        }

        public string AdGroupName
        {
            get
            {
                return adGroupName;
            }

            set
            {
                adGroupName = value;
            }
        }

        public bool IsNewAgroup
        {
            get
            {
                return isNewAgroup;
            }

            set
            {
                isNewAgroup = value;
            }
        }

        public string[] Keywords
        {
            get
            {
                return keywords;
            }

            set
            {
                keywords = value;
            }
        }
    }
}
