using System;
using System.Collections;

namespace CrawlerLibrary.Entity
{   
    /// <summary>
    /// Non-generic comparer for RankInfo. Mode 1 orders by rankPosition ascending, and any other
    /// value orders by semType. Casting throws if given other types.
    /// </summary>
    public class RankInfoComparer : IComparer 
    {
        private int sort_type;
        public RankInfoComparer(int i)
        {
            sort_type = i;
        }
        int IComparer.Compare(Object x, Object y)
        {
            RankInfo r1 = (RankInfo)x;
            RankInfo r2 = (RankInfo)y;

            if (sort_type == 1) //按排名位置比较
            {
                return r1.rankPosition.CompareTo(r2.rankPosition);
            }
            else  //按行业词类型比较
            {
                return r1.semType.CompareTo(r2.semType);
            }
        }
    } 

}
