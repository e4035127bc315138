// Stand-in for the DevExpress WinForms controls (DevExpress.XtraPrinting export options and the
// grid's xlsx export); the file is written by the DocumentFormat.OpenXml package. Written from
// the program's callers only.
using System;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace DevExpress.XtraPrinting
{
    public enum TextExportMode { Value, Text }

    public class XlsxExportOptions
    {
        public XlsxExportOptions() : this(TextExportMode.Value) { }
        public XlsxExportOptions(TextExportMode textExportMode) { TextExportMode = textExportMode; }

        public TextExportMode TextExportMode { get; set; }
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>Writes one sheet: a header row, then <c>rows</c> rows of the cell values given; progress reaches 100 also for no rows.</summary>
    internal static class XlsxWriter
    {
        public static void Write(string path, string[] headers, int rows, Func<int, int, object> cell, Action<int> progress)
        {
            using (var doc = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = doc.AddWorkbookPart();
                workbookPart.Workbook = new Workbook();
                var sheetPart = workbookPart.AddNewPart<WorksheetPart>();
                var data = new SheetData();
                sheetPart.Worksheet = new Worksheet(data);
                workbookPart.Workbook.AppendChild(new Sheets()).AppendChild(new Sheet
                {
                    Id = workbookPart.GetIdOfPart(sheetPart),
                    SheetId = 1,
                    Name = "Sheet"
                });

                var header = new Row();
                foreach (var h in headers) header.AppendChild(Cell(h));
                data.AppendChild(header);
                int lastPercent = -1;
                for (int r = 0; r < rows; r++)
                {
                    var row = new Row();
                    for (int c = 0; c < headers.Length; c++) row.AppendChild(Cell(cell(r, c)));
                    data.AppendChild(row);
                    int percent = (r + 1) * 100 / rows;
                    if (percent != lastPercent) { lastPercent = percent; progress(percent); }
                }
                if (rows == 0) progress(100);
                workbookPart.Workbook.Save();
            }
        }

        private static Cell Cell(object value)
        {
            // Only numeric types become number cells; a DateTime or a bool is written as its
            // ToString() text, unlike the DevExpress export, which writes dates as date cells.
            if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal)
            {
                return new Cell
                {
                    DataType = CellValues.Number,
                    CellValue = new CellValue(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture))
                };
            }
            return new Cell
            {
                DataType = CellValues.InlineString,
                InlineString = new InlineString(new Text(value == null ? string.Empty : value.ToString()) { Space = SpaceProcessingModeValues.Preserve })
            };
        }
    }
}
