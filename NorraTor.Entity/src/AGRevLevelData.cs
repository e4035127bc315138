using System;
using System.Collections.Generic;

namespace NorraTor.Entity
{
    /// <summary>
    /// Revenue of a keyword (Ukey) by click level over a period.
    /// </summary>
    public class AGRevLevelData
    {
        private int cid;
        private int uid;
        private string uname;
        private string ukey;
        private DateTime startDiff;
        private DateTime endDiff;
        private List<LevelRev> levelRevList;

        /// <summary>
        /// 客户ID
        /// </summary>
        public int Cid
        {
            get { return cid; }
            set { cid = value; }
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        public int Uid
        {
            get { return uid; }
            set { uid = value; }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string Uname
        {
            get { return uname; }
            set { uname = value; }
        }

        /// <summary>
        /// 关键词Key
        /// </summary>
        public string Ukey
        {
            get { return ukey; }
            set { ukey = value; }
        }

        /// <summary>
        /// 开始
        /// </summary>
        public DateTime StartDiff
        {
            get { return startDiff; }
            set { startDiff = value; }
        }

        /// <summary>
        /// 结束
        /// </summary>
        public DateTime EndDiff
        {
            get { return endDiff; }
            set { endDiff = value; }
        }

        /// <summary>
        /// 各层级收益
        /// </summary>
        public List<LevelRev> LevelRevList
        {
            get { return levelRevList; }
            set { levelRevList = value; }
        }
    }
}
