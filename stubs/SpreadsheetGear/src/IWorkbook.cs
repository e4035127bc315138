// Stand-in for the SpreadsheetGear spreadsheet component: a workbook, kept in memory and written by NPOI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace SpreadsheetGear
{
    public partial interface IWorkbook
    {
        /// <summary>
        /// SaveAs is called on the workbook itself, after the sheets have been filled through
        /// ActiveWorksheet or Worksheets.
        /// </summary>
        IWorksheet ActiveWorksheet { get; }
        void SaveAs(string filename, FileFormat fileFormat);
    }

    internal partial class Workbook : IWorkbook
    {
        private readonly List<Worksheet> worksheets = new List<Worksheet>();

        public Workbook()
        {
            worksheets.Add(new Worksheet("Sheet1"));
        }

        public IWorksheet ActiveWorksheet
        {
            // The stub always answers with the first sheet, whereas SpreadsheetGear returns
            // whichever sheet is active.
            get { return worksheets[0]; }
        }

        public void SaveAs(string filename, FileFormat fileFormat)
        {
            if (fileFormat == FileFormat.UnicodeText)
            {
                File.WriteAllText(filename, worksheets[0].ToText(), Encoding.Unicode);
                return;
            }

            NPOI.SS.UserModel.IWorkbook book;
            switch (fileFormat)
            {
                case FileFormat.Excel8:
                    book = new HSSFWorkbook();
                    break;
                case FileFormat.OpenXMLWorkbookMacroEnabled:
                    book = new XSSFWorkbook(XSSFWorkbookType.XLSM);
                    break;
                default:
                    book = new XSSFWorkbook();
                    break;
            }
            ICellStyle dateStyle = book.CreateCellStyle();
            dateStyle.DataFormat = book.CreateDataFormat().GetFormat("yyyy-mm-dd hh:mm:ss");
            foreach (Worksheet sheet in worksheets)
                sheet.WriteTo(book.CreateSheet(sheet.Name), dateStyle);
            using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                book.Write(fs);
            }
        }
    }
}
