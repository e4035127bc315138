using System.Windows.Forms;

namespace NorraTor.DataController.TaskManager
{
    /// <summary>
    /// Tells the user something in a message box.
    /// </summary>
    public class InfoBox
    {
        public static void Show(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
