// Stand-in for the SpreadsheetGear spreadsheet component: the Windows Forms control that holds a workbook.
using System.Threading;
using System.Windows.Forms;

namespace SpreadsheetGear.Windows.Forms
{
    public class WorkbookView : UserControl
    {
        private readonly object workbookLock = new object();

        public WorkbookView()
        {
            ActiveWorkbook = new Workbook();
        }

        public IWorkbook ActiveWorkbook { get; set; }

        /// <summary>Takes the workbook's lock for the calling thread; ReleaseLock gives it back.</summary>
        public void GetLock()
        {
            Monitor.Enter(workbookLock);
        }

        public void ReleaseLock()
        {
            Monitor.Exit(workbookLock);
        }
    }
}
