/*
 * Holds one request as a keyword name, an SE_TYPE, an Agent and a page number, each read and
 * written through a plain property that does no checks.
 */
using GarraVia.Entity;

namespace NorraTor.Entity
{
    /// <summary>
    /// 检测请求
    /// </summary>
    public class KeywordRequest
    {
        private string kwName;
        private SE_TYPE seType;
        private Agent agent;
        /// <summary>
        /// PageNo is not range-checked. The default is 0.
        /// </summary>
        private int pageNo;

        /// <summary>
        /// KwName is null until set, and the setter keeps null or empty strings as given.
        /// </summary>
        public string KwName
        {
            get { return kwName; }
            set { kwName = value; }
        }

        public SE_TYPE SeType
        {
            get { return seType; }
            set { seType = value; }
        }

        public Agent Agent
        {
            get { return agent; }
            set { agent = value; }
        }

        public int PageNo
        {
            get { return pageNo; }
            set { pageNo = value; }
        }
    }
}
