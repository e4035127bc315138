using System;
using System.Collections.Generic;

namespace GarraVia.Entity
{
    /// <summary>
    /// 키워드 레코드: one keyword to crawl on one engine and region, with the pages crawled for it
    /// (by page number) and the error text gathered on the way.
    /// </summary>
    public partial class KeywordRecord
    {
        private string keyword;
        private SearchEngine se = SearchEngine.Baidu;
        private RemoteRegion region;
        private string ourDomain;
        private string brandword;
        private bool saveLocalYn;
        private Side side = Side.SEM_BOTH;
        private DateTime date = DateTime.Now;
        private string errMsg;
        private Dictionary<int, PageRecord> pageRecordInfoDic = new Dictionary<int, PageRecord>();

        /// <summary>
        /// 키워드
        /// </summary>
        public string Keyword
        {
            get { return keyword; }
            set { keyword = value; }
        }

        /// <summary>
        /// 검색 엔진
        /// </summary>
        public SearchEngine Se
        {
            get { return se; }
            set { se = value; }
        }

        /// <summary>
        /// 지역 (null: local)
        /// </summary>
        public RemoteRegion Region
        {
            get { return region; }
            set { region = value; }
        }

        /// <summary>
        /// 우리 도메인
        /// </summary>
        public string OurDomain
        {
            get { return ourDomain; }
            set { ourDomain = value; }
        }

        /// <summary>
        /// 브랜드 키워드
        /// </summary>
        public string Brandword
        {
            get { return brandword; }
            set { brandword = value; }
        }

        /// <summary>
        /// true: the result stays on this machine and is not sent to the server
        /// </summary>
        public bool SaveLocalYn
        {
            get { return saveLocalYn; }
            set { saveLocalYn = value; }
        }

        /// <summary>
        /// 광고 위치 (left, right or both)
        /// </summary>
        public Side Side
        {
            get { return side; }
            set { side = value; }
        }

        /// <summary>
        /// 크롤링 시간
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// 오류 메시지
        /// </summary>
        public string ErrMsg
        {
            get { return errMsg; }
            set { errMsg = value; }
        }

        /// <summary>
        /// 페이지 번호 → 페이지
        /// </summary>
        public Dictionary<int, PageRecord> PageRecordInfoDic
        {
            get { return pageRecordInfoDic; }
            set { pageRecordInfoDic = value; }
        }
    }

    /// <summary>
    /// 광고 위치: paid results on both sides, the left (top) side or the right side.
    /// </summary>
    public enum Side
    {
        SEM_BOTH,
        SEM_L,
        SEM_R
    }
}
