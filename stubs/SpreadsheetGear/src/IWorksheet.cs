// Stand-in for the SpreadsheetGear spreadsheet component: a worksheet, its cells kept by row and column.
using System;
using System.Collections.Generic;
using System.Text;
using NPOI.SS.UserModel;

namespace SpreadsheetGear
{
    public partial interface IWorksheet
    {
        /// <summary>All cells of the sheet; index it with [row, column] (from 0).</summary>
        IRange Cells { get; }
    }

    internal partial class Worksheet : IWorksheet
    {
        private readonly SortedDictionary<int, SortedDictionary<int, object>> rows = new SortedDictionary<int, SortedDictionary<int, object>>();

        public Worksheet(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public IRange Cells
        {
            get { return new Range(this, 0, 0); }
        }

        internal void SetValue(int row, int column, object value)
        {
            SortedDictionary<int, object> cells;
            if (!rows.TryGetValue(row, out cells))
            {
                cells = new SortedDictionary<int, object>();
                rows.Add(row, cells);
            }
            if (value == null || value is DBNull)
                cells.Remove(column);
            else
                cells[column] = value;
        }

        internal void WriteTo(ISheet sheet, ICellStyle dateStyle)
        {
            foreach (KeyValuePair<int, SortedDictionary<int, object>> row in rows)
            {
                IRow sheetRow = sheet.CreateRow(row.Key);
                foreach (KeyValuePair<int, object> cell in row.Value)
                {
                    ICell sheetCell = sheetRow.CreateCell(cell.Key);
                    object value = cell.Value;
                    if (value is bool)
                        sheetCell.SetCellValue((bool)value);
                    else if (value is DateTime)
                    {
                        sheetCell.SetCellValue((DateTime)value);
                        sheetCell.CellStyle = dateStyle;
                    }
                    else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                        || value is long || value is ulong || value is float || value is double || value is decimal)
                        sheetCell.SetCellValue(Convert.ToDouble(value));
                    else
                        sheetCell.SetCellValue(value.ToString());
                }
            }
        }

        /// <summary>The used rows as tab separated lines.</summary>
        internal string ToText()
        {
            StringBuilder text = new StringBuilder();
            foreach (SortedDictionary<int, object> cells in rows.Values)
            {
                int column = 0;
                foreach (KeyValuePair<int, object> cell in cells)
                {
                    for (; column < cell.Key; column++)
                        text.Append('\t');
                    // Each value is written through its own ToString, not as the cell's displayed
                    // text, which is what SpreadsheetGear's Unicode text export writes.
                    text.Append(cell.Value);
                }
                text.Append("\r\n");
            }
            return text.ToString();
        }
    }
}
