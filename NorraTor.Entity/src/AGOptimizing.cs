using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// A parameter of an optimizing group (Uid) of the customer.
    /// </summary>
    public class AGOptimizing
    {
        private int cid;
        private int uid;
        private string paramName;
        private string paramValue;
        private int type;
        private int lv;
        private int st;
        private int delFlag;
        private DateTime createTime;

        /// <summary>
        /// 客户ID
        /// </summary>
        public int Cid
        {
            get { return cid; }
            set { cid = value; }
        }

        /// <summary>
        /// 优化组ID
        /// </summary>
        public int Uid
        {
            get { return uid; }
            set { uid = value; }
        }

        /// <summary>
        /// 参数名
        /// </summary>
        public string ParamName
        {
            get { return paramName; }
            set { paramName = value; }
        }

        /// <summary>
        /// 参数值
        /// </summary>
        public string ParamValue
        {
            get { return paramValue; }
            set { paramValue = value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public int Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// 层级
        /// </summary>
        public int LV
        {
            get { return lv; }
            set { lv = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public int ST
        {
            get { return st; }
            set { st = value; }
        }

        /// <summary>
        /// 删除标志
        /// </summary>
        public int DelFlag
        {
            get { return delFlag; }
            set { delFlag = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return createTime; }
            set { createTime = value; }
        }
    }
}
