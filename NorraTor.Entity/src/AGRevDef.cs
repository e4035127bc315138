namespace NorraTor.Entity
{
    /// <summary>
    /// A custom revenue column of the customer (rev{RevIndex}).
    /// </summary>
    public class AGRevDef
    {
        private string name;
        private int revIndex;
        private string cal;
        private int eid;
        private int valType;

        /// <summary>
        /// 列名
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 收益序号 (从1开始)
        /// </summary>
        public int RevIndex
        {
            get { return revIndex; }
            set { revIndex = value; }
        }

        /// <summary>
        /// 计算公式
        /// </summary>
        public string Cal
        {
            get { return cal; }
            set { cal = value; }
        }

        /// <summary>
        /// 事件ID
        /// </summary>
        public int Eid
        {
            get { return eid; }
            set { eid = value; }
        }

        /// <summary>
        /// 值类型
        /// </summary>
        public int ValType
        {
            get { return valType; }
            set { valType = value; }
        }
    }
}
