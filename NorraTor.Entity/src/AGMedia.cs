using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// A media (search engine) of the backend.
    /// </summary>
    public class AGMedia
    {
        private int id;
        private int mediaId;
        private string meidaName;
        private DateTime createTime;
        private DateTime updateTime;

        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 媒体ID
        /// </summary>
        public int MediaId
        {
            get { return mediaId; }
            set { mediaId = value; }
        }

        /// <summary>
        /// 媒体名
        /// </summary>
        public string MeidaName
        {
            get { return meidaName; }
            set { meidaName = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return updateTime; }
            set { updateTime = value; }
        }
    }
}
