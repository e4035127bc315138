using System.Collections.Generic;

namespace GarraVia.Entity
{
    /// <summary>
    /// 검색 결과 하나: one result on a result page (site, url, texts, natural and paid positions, side).
    /// </summary>
    public class RecordItem
    {
        private string website;
        private string url;
        private string title;
        private string idea;
        private int position;
        private int seopos;
        private int semPos;
        private int semNum;
        private bool isLeft;
        private List<string> redWords;
        private string snapshotUrl;
        private string localFilePath;

        /// <summary>
        /// 사이트
        /// </summary>
        public string Website
        {
            get { return website; }
            set { website = value; }
        }

        /// <summary>
        /// URL
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// 제목
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// 설명
        /// </summary>
        public string Idea
        {
            get { return idea; }
            set { idea = value; }
        }

        /// <summary>
        /// 순위
        /// </summary>
        public int Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// 자연 순위
        /// </summary>
        public int Seopos
        {
            get { return seopos; }
            set { seopos = value; }
        }

        /// <summary>
        /// 광고 순위
        /// </summary>
        public int SemPos
        {
            get { return semPos; }
            set { semPos = value; }
        }

        /// <summary>
        /// 광고 수
        /// </summary>
        public int SemNum
        {
            get { return semNum; }
            set { semNum = value; }
        }

        /// <summary>
        /// 왼쪽 여부
        /// </summary>
        public bool IsLeft
        {
            get { return isLeft; }
            set { isLeft = value; }
        }

        /// <summary>
        /// 강조 단어
        /// </summary>
        public List<string> RedWords
        {
            get { return redWords; }
            set { redWords = value; }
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
    }
}
