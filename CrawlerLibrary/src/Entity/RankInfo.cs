/*
 * Holds one search-result entry as GoogleCrawler fills it: its url and host name, which column it
 * came from, whether it is an ad or an organic result, and its rank numbers. Every property is a
 * plain get/set over a backing field with no validation, so the ints start at 0 and the strings
 * and the list start at null.
 */
using System.Collections.Generic;

namespace CrawlerLibrary.Entity
{
    public class RankInfo
    {
        private string webNameField;

        private string urlField;

        /// <summary>
        /// In GoogleCrawler, this is the 1-based rank among organic entries in parse order, and 0
        /// for ads.
        /// </summary>
        private int seoPosField;

        /// <summary>
        /// This is the 1-based rank among ad entries, counting the left blocks first and then the
        /// right column, and 0 for organic entries.
        /// </summary>
        private int semPosField;

        /// <summary>
        /// After AnalyzeAll, this holds the page's total ad count on every entry with a non-empty
        /// url, not a per-entry number.
        /// </summary>
        private int semNumField;

        /// <summary>
        /// GoogleCrawler uses 0 for organic results, 3 for center-column ads and 4 for mbEnd ads;
        /// AnalyzeAll treats any value above 0 as an ad.
        /// </summary>
        private int semTypeField;

        private int isLeftField;

        /// <summary>
        /// This is the overall 1-based order across all entries with a non-empty url; AnalyzeAll
        /// fills it only while it is still 0.
        /// </summary>
        private int positionField;

        public RankInfo()
        {
        }

        public string webName
        {
            get
            {
                return this.webNameField;
            }
            set
            {
                this.webNameField = value;
            }
        }

        public string url
        {
            get
            {
                return this.urlField;
            }
            set
            {
                this.urlField = value;
            }
        }

        /// <summary>
        /// seo自然排名(网站被搜索引擎收录后，通过优化网站在搜索引擎中获得较高排名.)
        /// </summary>
        public int seoPos
        {
            get
            {
                return this.seoPosField;
            }
            set
            {
                this.seoPosField = value;
            }
        }
        /// <summary>
        /// SEM sem为搜索引擎营销(sem各种工具及排名)
        /// sem排名(处于第几类网站排名)
        /// </summary>
        public int semPos
        {
            get
            {
                return this.semPosField;
            }
            set
            {
                this.semPosField = value;
            }
        }

        /// <summary>
        /// SEM排名（Adwords排名）
        /// sem的所有排名
        /// </summary>
        public int semNum
        {
            get
            {
                return this.semNumField;
            }
            set
            {
                this.semNumField = value;
            }
        }

        /// <summary>
        /// 排名类型(ST,ED)
        /// </summary>
        public int semType
        {
            get
            {
                return this.semTypeField;
            }
            set
            {
                this.semTypeField = value;
            }
        }

        /// <summary>
        /// 标记是左侧还是右侧, 1表示左侧，0表示右侧
        /// </summary>
        public int isLeft
        {
            get
            {
                return this.isLeftField;
            }
            set
            {
                this.isLeftField = value;
            }
        }

        /// <summary>
        /// 该条结果的排名
        /// </summary>
        public int position
        {
            get
            {
                return this.positionField;
            }
            set
            {
                this.positionField = value;
            }
        }


		private string title;

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

        private string idea;

        public string Idea
        {
            get { return idea; }
            set { idea = value; }
        }

        private long rankPositionField;

        public long rankPosition
        {
            get { return rankPositionField; }
            set { rankPositionField = value; }
        }

        private List<string> redWords;

        public List<string> RedWords
        {
            get { return redWords; }
            set { redWords = value; }
        }
    }
}
