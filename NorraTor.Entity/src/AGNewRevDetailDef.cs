namespace NorraTor.Entity
{
    /// <summary>
    /// A tracking event column of the customer: event id, name and its four parameters.
    /// </summary>
    public class AGNewRevDetailDef
    {
        private int eid;
        private string ename;
        private string evtp1;
        private string evtp2;
        private string evtp3;
        private string evtp4;
        private int valType1;
        private int valType2;
        private int valType3;
        private int valType4;

        /// <summary>
        /// 事件ID
        /// </summary>
        public int Eid
        {
            get { return eid; }
            set { eid = value; }
        }

        /// <summary>
        /// 事件名
        /// </summary>
        public string Ename
        {
            get { return ename; }
            set { ename = value; }
        }

        /// <summary>
        /// 参数1
        /// </summary>
        public string Evtp1
        {
            get { return evtp1; }
            set { evtp1 = value; }
        }

        /// <summary>
        /// 参数2
        /// </summary>
        public string Evtp2
        {
            get { return evtp2; }
            set { evtp2 = value; }
        }

        /// <summary>
        /// 参数3
        /// </summary>
        public string Evtp3
        {
            get { return evtp3; }
            set { evtp3 = value; }
        }

        /// <summary>
        /// 参数4
        /// </summary>
        public string Evtp4
        {
            get { return evtp4; }
            set { evtp4 = value; }
        }

        /// <summary>
        /// 参数1值类型
        /// </summary>
        public int ValType1
        {
            get { return valType1; }
            set { valType1 = value; }
        }

        /// <summary>
        /// 参数2值类型
        /// </summary>
        public int ValType2
        {
            get { return valType2; }
            set { valType2 = value; }
        }

        /// <summary>
        /// 参数3值类型
        /// </summary>
        public int ValType3
        {
            get { return valType3; }
            set { valType3 = value; }
        }

        /// <summary>
        /// 参数4值类型
        /// </summary>
        public int ValType4
        {
            get { return valType4; }
            set { valType4 = value; }
        }
    }
}
