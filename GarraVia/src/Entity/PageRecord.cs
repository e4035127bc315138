namespace GarraVia.Entity
{
    /// <summary>
    /// 검색 결과 페이지: a crawled result page of a keyword on one engine, its state and its results. Description carries one of the error markers below when the page failed.
    /// </summary>
    public class PageRecord
    {
        private string keyword;
        private SearchEngine se;
        private int pageNo;
        private int code;
        private string description;
        private string statusInfo;
        private RecordItem[] recordItems;
        private string snapshotUrl;
        private string localFilePath;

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
        /// 페이지
        /// </summary>
        public int PageNo
        {
            get { return pageNo; }
            set { pageNo = value; }
        }

        /// <summary>
        /// 상태 코드
        /// </summary>
        public int Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// 설명
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// 상태 정보
        /// </summary>
        public string StatusInfo
        {
            get { return statusInfo; }
            set { statusInfo = value; }
        }

        /// <summary>
        /// 결과
        /// </summary>
        public RecordItem[] RecordItems
        {
            get { return recordItems; }
            set { recordItems = value; }
        }

        /// <summary>
        /// 스냅샷 URL
        /// </summary>
        public string SnapshotUrl
        {
            get { return snapshotUrl; }
            set { snapshotUrl = value; }
        }

        /// <summary>
        /// 로컬 파일 경로
        /// </summary>
        public string LocalFilePath
        {
            get { return localFilePath; }
            set { localFilePath = value; }
        }

        #region 오류 설명
        public const string ParseError = "ParseError";
        public const string SealedError = "SealedError";
        public const string downloadError = "DownloadError";
        public const string NoRemoteResultErr = "NoRemoteResult";
        public const string HtmlNullError = "HtmlNull";
        #endregion
    }
}
