// Stand-in for the SpreadsheetGear spreadsheet component: the members the data controller's SEM
// tools and filter view use (sheets by index, used range, cell value, text and fill colour,
// block ranges).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SpreadsheetGear
{
    public interface IWorksheets
    {
        IWorksheet this[int index] { get; }
    }

    public interface IInterior
    {
        Color Color { get; set; }
    }

    public partial interface IWorkbook
    {
        IWorksheets Worksheets { get; }
    }

    public partial interface IWorksheet
    {
        /// <summary>From the sheet's first cell to its last used row and column.</summary>
        IRange UsedRange { get; }
    }

    public partial interface IRange
    {
        /// <summary>The block from (row1, column1) to (row2, column2), counted from this range's top left cell.</summary>
        IRange this[int row1, int column1, int row2, int column2] { get; }

        /// <summary>Value of the top left cell; null when empty.</summary>
        object Value { get; set; }

        /// <summary>Value of the top left cell as text; "" when empty.</summary>
        string Text { get; }

        IInterior Interior { get; }

        int RowCount { get; }
    }

    internal partial class Workbook : IWorksheets
    {
        public IWorksheets Worksheets
        {
            get { return this; }
        }

        IWorksheet IWorksheets.this[int index]
        {
            get { return worksheets[index]; }
        }
    }

    internal partial class Worksheet
    {
        private readonly Dictionary<long, Color> colors = new Dictionary<long, Color>();

        public IRange UsedRange
        {
            get
            {
                int lastRow = -1, lastColumn = -1;
                foreach (KeyValuePair<int, SortedDictionary<int, object>> row in rows)
                {
                    if (row.Value.Count == 0) continue;
                    lastRow = Math.Max(lastRow, row.Key);
                    foreach (int column in row.Value.Keys)
                        lastColumn = Math.Max(lastColumn, column);
                }
                return new Range(this, 0, 0, lastRow + 1, lastColumn + 1);
            }
        }

        internal object GetValue(int row, int column)
        {
            SortedDictionary<int, object> cells;
            object value;
            if (rows.TryGetValue(row, out cells) && cells.TryGetValue(column, out value))
                return value;
            return null;
        }

        internal Color GetColor(int row, int column)
        {
            Color color;
            return colors.TryGetValue(((long)row << 32) | (uint)column, out color) ? color : Color.Empty;
        }

        internal void SetColor(int row, int column, Color color)
        {
            colors[((long)row << 32) | (uint)column] = color;
        }
    }

    internal partial class Range : IInterior
    {
        private readonly int rowCount = 1;
        private readonly int columnCount = 1;

        public Range(Worksheet sheet, int row, int column, int rowCount, int columnCount)
            : this(sheet, row, column)
        {
            this.rowCount = rowCount;
            this.columnCount = columnCount;
        }

        public IRange this[int row1, int column1, int row2, int column2]
        {
            get { return new Range(sheet, row + row1, column + column1, row2 - row1 + 1, column2 - column1 + 1); }
        }

        public object Value
        {
            get { return sheet.GetValue(row, column); }
            set { sheet.SetValue(row, column, value); }
        }

        public string Text
        {
            get
            {
                object value = Value;
                return value == null ? string.Empty : value.ToString();
            }
        }

        public IInterior Interior
        {
            get { return this; }
        }

        Color IInterior.Color
        {
            get { return sheet.GetColor(row, column); }
            set { sheet.SetColor(row, column, value); }
        }

        public int RowCount
        {
            get { return rowCount; }
        }
    }
}
