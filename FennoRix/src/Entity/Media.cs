/*
 * Holds one media record as a serialisable set of get/set properties, which MediaOperator uses to
 * carry rows of the AD_MEDIA.Media table in and out. The constructor fills every field with a
 * marker value, and UpdateMedia reads a null name or a MinValue update time as "leave that column
 * unchanged".
 */
using System;
namespace FennoRix.Entity
{
    [Serializable()]
    public class Media
    {
        /// <summary>
        /// 中控内部Id
        /// </summary>
        private int id;
        /// <summary>
        /// Id
        /// </summary>
        private int mediaid;

        /// <summary>
        /// 媒体名称
        /// </summary>
        private string medianame;

        /// <summary>
        /// 创建时间
        /// </summary>
        private DateTime createtime;
        /// <summary>
        /// 更新时间
        /// </summary>
        private DateTime updatetime;

        /// <summary>
        /// GetAllMedia and BuildMedia never fill Id, so media read back keep -1 here. MediaId is
        /// the key that MediaOperator matches on.
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public int MediaId
        {
            get { return mediaid; }
            set { mediaid = value; }
        }
        public string MediaName
        {
            get { return medianame; }
            set { medianame = value; }
        }
        public DateTime CreateTime
        {
            get { return createtime; }
            set { createtime = value; }
        }
        public DateTime UpdateTime
        {
            get { return updatetime; }
            set { updatetime = value; }
        }

        public Media()
        {
            id = -1;
            mediaid = -1;
            medianame = null;
            createtime = DateTime.MinValue;
            updatetime = DateTime.MinValue;
        }
    }
}
