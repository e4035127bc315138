// Stand-in for the SpreadsheetGear spreadsheet component: a range of cells, named by its top left cell.
using System;
using System.Data;
using SpreadsheetGear.Data;

namespace SpreadsheetGear
{
    public partial interface IRange
    {
        /// <summary>The cell at row and column (from 0), counted from this range's top left cell.</summary>
        IRange this[int row, int column] { get; }

        /// <summary>Writes the table from this range's top left cell on: the column names first unless flags say NoColumnHeaders, then the rows.</summary>
        void CopyFromDataTable(DataTable dataTable, SetDataFlags flags);
    }

    internal partial class Range : IRange
    {
        private readonly Worksheet sheet;
        private readonly int row;
        private readonly int column;

        public Range(Worksheet sheet, int row, int column)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
        }

        public IRange this[int row, int column]
        {
            get { return new Range(sheet, this.row + row, this.column + column); }
        }

        public void CopyFromDataTable(DataTable dataTable, SetDataFlags flags)
        {
            int r = row;
            if ((flags & SetDataFlags.NoColumnHeaders) == 0)
            {
                for (int c = 0; c < dataTable.Columns.Count; c++)
                    sheet.SetValue(r, column + c, dataTable.Columns[c].ColumnName);
                r++;
            }
            foreach (DataRow dataRow in dataTable.Rows)
            {
                for (int c = 0; c < dataTable.Columns.Count; c++)
                    sheet.SetValue(r, column + c, dataRow[c]);
                r++;
            }
        }
    }
}
