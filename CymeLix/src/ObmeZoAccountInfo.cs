/*
 * Holds one account's download record: its id, download time, a numeric status and a message.
 * Unset values stay 0, MinValue or null.
 */
using System;

namespace CymeLix
{
    public class ObmeZoAccountInfo
    {
        public Int32 Accid { get { return accid; } set { accid = value; } }
        private Int32 accid = 0;
        public DateTime DownLoadTime { get { return downLoadTime; } set { downLoadTime = value; } }
        private DateTime downLoadTime = DateTime.MinValue;
        public Int32 Status { get { return status; } set { status = value; } }
        private Int32 status = 0;
        public String Msg { get { return msg; } set { msg = value; } }
        private String msg = null;
    }
}
