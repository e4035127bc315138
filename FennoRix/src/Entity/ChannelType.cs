/*
 * Serializable data holder for one channel type: its id, its name, and creation and update
 * timestamps, exposed as plain get/set properties.
 */
using System;

namespace FennoRix.Entity
{
    /// <summary>
    /// 渠道类型，对应 AD_MEDIA.ChannelType
    /// </summary>
    [Serializable]
    public class ChannelType
    {
        private Int32 channeltpyeid;
        private String channeltypename;
        private DateTime createtime;
        private DateTime updatetime;

        #region 属性
        public Int32 ChannelTpyeId
        {
            get { return channeltpyeid; }
            set { channeltpyeid = value; }
        }

        public String ChannelTypeName
        {
            get { return channeltypename; }
            set { channeltypename = value; }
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
        #endregion

        /// <summary>
        /// A new instance has id -1, no name, and both timestamps set to the local time of
        /// construction. Because Now is read twice, the two timestamps can differ slightly.
        /// </summary>
        public ChannelType()
        {
            channeltpyeid = -1;
            channeltypename = null;
            createtime = System.DateTime.Now;
            updatetime = System.DateTime.Now;
        }
    }
}
