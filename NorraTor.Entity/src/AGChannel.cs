/*
 * Describes one channel of a media as plain settable fields, with no checks or links between them.
 */
using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// A channel of a media.
    /// </summary>
    public class AGChannel
    {
        /// <summary>
        /// id and channelId are separate numbers; nothing here keeps them equal or unique.
        /// </summary>
        private int id;
        private int channelId;
        /// <summary>
        /// mediaId ties the channel to its media by number only; no media object is held.
        /// </summary>
        private int mediaId;
        private string channelName;
        /// <summary>
        /// The channel type is a bare int, so any value is accepted.
        /// </summary>
        private int channelTypeId;
        /// <summary>
        /// Both times stay DateTime.MinValue until set and are not updated when other fields
        /// change.
        /// </summary>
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
        /// 渠道ID
        /// </summary>
        public int ChannelId
        {
            get { return channelId; }
            set { channelId = value; }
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
        /// 渠道名
        /// </summary>
        public string ChannelName
        {
            get { return channelName; }
            set { channelName = value; }
        }

        /// <summary>
        /// 渠道类型
        /// </summary>
        public int ChannelTypeId
        {
            get { return channelTypeId; }
            set { channelTypeId = value; }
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
