// Stand-in for the SpreadsheetGear spreadsheet component: the file formats a workbook is saved in.
namespace SpreadsheetGear
{
    public enum FileFormat
    {
        /// <summary>Excel 2007 and later (.xlsx)</summary>
        OpenXMLWorkbook,
        /// <summary>Excel 97-2003 (.xls)</summary>
        Excel8,
        /// <summary>Tab separated UTF-16 text of the active worksheet (.txt)</summary>
        UnicodeText,
        /// <summary>Excel 2007 and later with macros (.xlsm)</summary>
        OpenXMLWorkbookMacroEnabled
    }
}
