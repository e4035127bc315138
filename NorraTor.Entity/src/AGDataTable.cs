using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// A table of the local database layout, with its indexes. Branched tables get one copy per account or per month.
    /// </summary>
    public class AGDataTable : AGDB
    {
        private bool branchedByAccid;
        private bool branchedMonthly;
        private List<AGDB> indexs = new List<AGDB>();

        /// <summary>
        /// 按账户分表
        /// </summary>
        public bool BranchedByAccid
        {
            get { return branchedByAccid; }
            set { branchedByAccid = value; }
        }

        /// <summary>
        /// 按月分表
        /// </summary>
        public bool BranchedMonthly
        {
            get { return branchedMonthly; }
            set { branchedMonthly = value; }
        }

        /// <summary>
        /// 索引
        /// </summary>
        public List<AGDB> Indexs
        {
            get { return indexs; }
            set { indexs = value; }
        }
    }
}
