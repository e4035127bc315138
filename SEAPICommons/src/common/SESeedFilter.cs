/*
 * Carries the filter settings for a seed-word query as plain properties with no validation, so any
 * range or count the caller sets is passed on unchanged. The defaults are MatchType 1, PV from 1
 * up to int.MaxValue, compete from 0 to 100, and MaxNum 300. MonthFilter is -1, RegionExtend is
 * on, and HotMonth and RemoveDuplicate are off. The word, region and unit-id lists are null.
 */
namespace SEAPICommons.common
{
    public class SESeedFilter
    {
        private int matchType = 1;
        private string[] negativeWord = null;
        private long pvLow = 1;
        /// <summary>
        /// The upper bound defaults to int.MaxValue (2147483647) even though the field is a long,
        /// so PV values above that fall outside the default range.
        /// </summary>
        private long pvHigh = int.MaxValue;
        private long competeLow = 0;
        private long competeHigh = 100;
        private int[] searchRegion = null;
        private bool regionExtend = true;
        private int maxNum = 300;
        private bool hotMonth = false;
        private int monthFilter = -1;
        private bool removeDuplicate = false;
        /// <summary>
        /// Nothing here ties this list to RemoveDuplicate; the flag and the list are set
        /// separately.
        /// </summary>
        private long[] duplicateUIds = null;

        public int MatchType
        {
            get { return matchType; }
            set { matchType = value; }
        }
        public string[] NegativeWord
        {
            get { return negativeWord; }
            set { negativeWord = value; }
        }
        public long PvLow
        {
            get { return pvLow; }
            set { pvLow = value; }
        }
        public long PvHigh
        {
            get { return pvHigh; }
            set { pvHigh = value; }
        }
        public long CompeteLow
        {
            get { return competeLow; }
            set { competeLow = value; }
        }
        public long CompeteHigh
        {
            get { return competeHigh; }
            set { competeHigh = value; }
        }
        public int[] SearchRegion
        {
            get { return searchRegion; }
            set { searchRegion = value; }
        }
        public bool RegionExtend
        {
            get { return regionExtend; }
            set { regionExtend = value; }
        }
        public int MaxNum
        {
            get { return maxNum; }
            set { maxNum = value; }
        }
        public bool HotMonth
        {
            get { return hotMonth; }
            set { hotMonth = value; }
        }
        public int MonthFilter
        {
            get { return monthFilter; }
            set { monthFilter = value; }
        }

        public bool RemoveDuplicate
        {
            get { return removeDuplicate; }
            set { removeDuplicate = value; }
        }

        public long[] DuplicateUIds
        {
            get { return duplicateUIds; }
            set { duplicateUIds = value; }
        }
    }
}
