/*
 * Holds one changed-scale result: id arrays of changed campaigns, ad groups, keywords and
 * creatives, plus the newer creative-scale entries, together with remaining quota, a failure list
 * and a status code.
 */
namespace SEAPICommons.common.Entity.baiduV3
{
    public class GetChangedScaleResultV3
    {
        private long[] changedCampaignScale1;
        private long[] changedAdgroupScale1;
        private long[] changedKeywordScale1;
        private long[] changedCreativeScale1;
        private ChangedNewCreativeScaleTypeV3[] changedNewCreativeScales1;

        public long[] changedCampaignScale { get { return changedCampaignScale1; } set { changedCampaignScale1 = value; } }
        public long[] changedAdgroupScale { get { return changedAdgroupScale1; } set { changedAdgroupScale1 = value; } }
        public long[] changedKeywordScale { get { return changedKeywordScale1; } set { changedKeywordScale1 = value; } }
        public long[] changedCreativeScale { get { return changedCreativeScale1; } set { changedCreativeScale1 = value; } }
        public ChangedNewCreativeScaleTypeV3[] changedNewCreativeScales { get { return changedNewCreativeScales1; } set { changedNewCreativeScales1 = value; } }

        private int rquota;
        public int Rquota
        {
            get { return this.rquota; }
            set { this.rquota = value; }
        }

        /// <summary>
        /// Starts as an empty collection, so failures can be added without a null check unless a
        /// caller assigns null.
        /// </summary>
        private OperFailureCollection orfc = new OperFailureCollection();
        public OperFailureCollection FailureCollection
        {
            get { return this.orfc; }
            set { this.orfc = value; }
        }

        /// <summary>
        /// Defaults to AGSTATUS.SUCESS, so a result whose code is never set reads as successful;
        /// the public field and the Code property read and write the same value.
        /// </summary>
        public AGSTATUS code = AGSTATUS.SUCESS;
        public AGSTATUS Code
        {
            set { code = value; }
            get { return code; }
        }        
    }
}
