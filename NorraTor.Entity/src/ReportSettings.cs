using System;

namespace NorraTor.Entity
{
    /// <summary>
    /// The layout of one report (source, type and grain): its columns and which of them are click, impression and rank.
    /// </summary>
    public class ReportSettings
    {
        private string reportSource;
        private string reportType;
        private string grainName;
        private int clickCol;
        private int impressCol;
        private int avgRankCol = -1;
        private ColumnCollection columns = new ColumnCollection();
        private Column customColumn;
        private Column eidColumn;
        private ColumnCollection customColumns = new ColumnCollection();

        /// <summary>
        /// 报表来源
        /// </summary>
        public string ReportSource
        {
            get { return reportSource; }
            set { reportSource = value; }
        }

        /// <summary>
        /// 报表类型
        /// </summary>
        public string ReportType
        {
            get { return reportType; }
            set { reportType = value; }
        }

        /// <summary>
        /// 粒度
        /// </summary>
        public string GrainName
        {
            get { return grainName; }
            set { grainName = value; }
        }

        /// <summary>
        /// 点击列
        /// </summary>
        public int ClickCol
        {
            get { return clickCol; }
            set { clickCol = value; }
        }

        /// <summary>
        /// 展现列
        /// </summary>
        public int ImpressCol
        {
            get { return impressCol; }
            set { impressCol = value; }
        }

        /// <summary>
        /// 平均排名列
        /// </summary>
        public int AVGRankCol
        {
            get { return avgRankCol; }
            set { avgRankCol = value; }
        }

        /// <summary>
        /// 列
        /// </summary>
        public ColumnCollection Columns
        {
            get { return columns; }
            set { columns = value; }
        }

        /// <summary>
        /// 自定义列模板
        /// </summary>
        public Column CustomColumn
        {
            get { return customColumn; }
            set { customColumn = value; }
        }

        /// <summary>
        /// 事件列模板
        /// </summary>
        public Column EidColumn
        {
            get { return eidColumn; }
            set { eidColumn = value; }
        }

        /// <summary>
        /// 自定义列
        /// </summary>
        public ColumnCollection CustomColumns
        {
            get { return customColumns; }
            set { customColumns = value; }
        }

        /// <summary>
        /// Columns shown in the report: the columns that are not hidden, then the custom columns.
        /// </summary>
        public ColumnCollection VisibleColumns
        {
            get
            {
                ColumnCollection cols = new ColumnCollection();
                foreach (Column col in this.columns)
                {
                    if (!col.Hidden) cols.Add(col);
                }
                if (this.customColumns != null) cols.AddRange(this.customColumns);
                return cols;
            }
        }

        /// <summary>
        /// Visible columns kept as they are when rows are grouped.
        /// </summary>
        public ColumnCollection ConstColumns
        {
            get { return this.selectVisible(col => col.Const); }
        }

        /// <summary>
        /// Visible columns summed when rows are grouped (formula SUM or AVG).
        /// </summary>
        public ColumnCollection SumColumns
        {
            get { return this.selectVisible(col => col.CalculateFormula == "SUM" || col.CalculateFormula == "AVG"); }
        }

        /// <summary>
        /// Visible columns averaged after grouping (formula AVG).
        /// </summary>
        public ColumnCollection AVGColumns
        {
            get { return this.selectVisible(col => col.CalculateFormula == "AVG"); }
        }

        /// <summary>
        /// Visible columns computed from two other columns (formula "name/name").
        /// </summary>
        public ColumnCollection FormulaColumns
        {
            get { return this.selectVisible(col => col.CalculateFormula != null && col.CalculateFormula.Contains("/")); }
        }

        private ColumnCollection selectVisible(Predicate<Column> match)
        {
            ColumnCollection cols = new ColumnCollection();
            foreach (Column col in this.VisibleColumns)
            {
                if (match(col)) cols.Add(col);
            }
            return cols;
        }
    }
}
