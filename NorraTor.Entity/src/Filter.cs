namespace NorraTor.Entity
{
    /// <summary>
    /// A filter on a report column: column index, operator, value and value type.
    /// </summary>
    public class Filter
    {
        private string filterCol;
        private string filterOpr;
        private string filterValue;
        private string filterColType;

        /// <summary>
        /// 列序号
        /// </summary>
        public string FilterCol
        {
            get { return filterCol; }
            set { filterCol = value; }
        }

        /// <summary>
        /// 比较符
        /// </summary>
        public string FilterOpr
        {
            get { return filterOpr; }
            set { filterOpr = value; }
        }

        /// <summary>
        /// 值
        /// </summary>
        public string FilterValue
        {
            get { return filterValue; }
            set { filterValue = value; }
        }

        /// <summary>
        /// 值类型
        /// </summary>
        public string FilterColType
        {
            get { return filterColType; }
            set { filterColType = value; }
        }
    }
}
