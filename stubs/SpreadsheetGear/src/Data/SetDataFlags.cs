// Stand-in for the SpreadsheetGear spreadsheet component: how IRange.CopyFromDataTable lays out a table.
using System;

namespace SpreadsheetGear.Data
{
    [Flags]
    public enum SetDataFlags
    {
        None = 0,
        /// <summary>Only the rows are copied, without the column names above them.</summary>
        NoColumnHeaders = 1
    }
}
