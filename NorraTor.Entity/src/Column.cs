namespace NorraTor.Entity
{
    /// <summary>
    /// A column of a report: its name, position, format and how it is summed.
    /// </summary>
    public class Column
    {
        private int columnRealIndex;
        private int columnIndex;
        private int specialIndex = -1;
        private int customColIndex;
        private int revIndex;
        private string columnName;
        private string calculateFormula;
        private string format;
        private string columnType;
        private bool defaultItem;
        private bool hidden;
        private bool isConst;
        private bool allowGroup;
        private bool revenueCol;
        private bool isCustomCol;
        private bool isEidCol;
        private double columnWidth;
        private float timesValue = 1;

        /// <summary>
        /// 在配置中的序号
        /// </summary>
        public int ColumnRealIndex
        {
            get { return columnRealIndex; }
            set { columnRealIndex = value; }
        }

        /// <summary>
        /// 显示序号
        /// </summary>
        public int ColumnIndex
        {
            get { return columnIndex; }
            set { columnIndex = value; }
        }

        /// <summary>
        /// 特殊列序号
        /// </summary>
        public int SpecialIndex
        {
            get { return specialIndex; }
            set { specialIndex = value; }
        }

        /// <summary>
        /// 自定义列序号
        /// </summary>
        public int CustomColIndex
        {
            get { return customColIndex; }
            set { customColIndex = value; }
        }

        /// <summary>
        /// 收益序号
        /// </summary>
        public int RevIndex
        {
            get { return revIndex; }
            set { revIndex = value; }
        }

        /// <summary>
        /// 列名
        /// </summary>
        public string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        /// <summary>
        /// 计算方式 (SUM, AVG, 或 列名/列名)
        /// </summary>
        public string CalculateFormula
        {
            get { return calculateFormula; }
            set { calculateFormula = value; }
        }

        /// <summary>
        /// 格式
        /// </summary>
        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public string ColumnType
        {
            get { return columnType; }
            set { columnType = value; }
        }

        /// <summary>
        /// 默认项
        /// </summary>
        public bool DefaultItem
        {
            get { return defaultItem; }
            set { defaultItem = value; }
        }

        /// <summary>
        /// 是否隐藏
        /// </summary>
        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; }
        }

        /// <summary>
        /// 是否常量列
        /// </summary>
        public bool Const
        {
            get { return isConst; }
            set { isConst = value; }
        }

        /// <summary>
        /// 允许分组
        /// </summary>
        public bool AllowGroup
        {
            get { return allowGroup; }
            set { allowGroup = value; }
        }

        /// <summary>
        /// 收益列
        /// </summary>
        public bool RevenueCol
        {
            get { return revenueCol; }
            set { revenueCol = value; }
        }

        /// <summary>
        /// 自定义列
        /// </summary>
        public bool IsCustomCol
        {
            get { return isCustomCol; }
            set { isCustomCol = value; }
        }

        /// <summary>
        /// 事件列
        /// </summary>
        public bool IsEidCol
        {
            get { return isEidCol; }
            set { isEidCol = value; }
        }

        /// <summary>
        /// 列宽
        /// </summary>
        public double ColumnWidth
        {
            get { return columnWidth; }
            set { columnWidth = value; }
        }

        /// <summary>
        /// 公式倍数
        /// </summary>
        public float TimesValue
        {
            get { return timesValue; }
            set { timesValue = value; }
        }

        /// <summary>
        /// A copy of the column with every field.
        /// </summary>
        public Column Clone()
        {
            return (Column)this.MemberwiseClone();
        }
    }
}
