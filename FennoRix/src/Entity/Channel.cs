/*
 * Holds one channel row as plain settable properties. The constructor fills in markers that
 * ChannelOperator reads back: -1 for the ids and a null name mean the value is not set, and both
 * timestamps start at the current local time.
 */
using System;

namespace FennoRix.Entity
{
    [Serializable]
    public class Channel
    {
        private Int32 id;
        private Int32 channelid;
        private Int32 mediaid;
        private String channelname;
        private Int32 channeltypeid;
        private DateTime createtime;
        private DateTime updatetime;

        #region 属性
        public Int32 Id
        {
            get { return id; }
            set { id = value; }
        }

        public Int32 ChannelId
        {
            get { return channelid; }
            set { channelid = value; }
        }

        public Int32 MediaId
        {
            get { return mediaid; }
            set { mediaid = value; }
        }

        public String ChannelName
        {
            get { return channelname; }
            set { channelname = value; }
        }

        public Int32 ChannelTypeId
        {
            get { return channeltypeid; }
            set { channeltypeid = value; }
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
        /// UpdateChannel leaves channelname out of its SQL when it is null, and channeltypeid out
        /// when it is -1. A freshly built Channel therefore changes only what the caller assigns,
        /// except updatetime, which starts at Now and is written unless set to DateTime.MinValue.
        /// </summary>
        public Channel()
        {
            id = -1;
            channelid = -1;
            mediaid =-1;
            channelname =null;
            channeltypeid = -1;
            createtime = System.DateTime.Now;
            updatetime = System.DateTime.Now;
        }
    }
}
