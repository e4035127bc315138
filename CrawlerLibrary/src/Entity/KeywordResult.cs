/*
 * Holds the result of one keyword search: the page count, the total result count and a list of
 * rank entries, each exposed through plain get/set properties.
 */
using System.Collections.Generic;

namespace CrawlerLibrary.Entity
{
    public class KeywordResult
    {
        /*
         * 00:关键词解析页面的总页数
         * 01:搜索结果总数
         */
        private int totalPages;
        private int totalResults;
        /// <summary>
        /// Starts as null and nothing here creates it, so callers must assign RankInfoSet before
        /// adding entries.
        /// </summary>
        private List<RankInfo> rankInfoSet;

        public int TotalPages
        {
            get { return totalPages; }
            set { totalPages = value; }
        }

        public int TotalResults
        {
            get { return totalResults; }
            set { totalResults = value; }
        }

        public List<RankInfo> RankInfoSet
        {
            get { return rankInfoSet; }
            set { rankInfoSet = value; }
        }
    }
}
