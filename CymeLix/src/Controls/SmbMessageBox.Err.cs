/*
 * Shows a modal error box through the DevExpress message box, with the default look and feel, a
 * single OK button and the error icon. Null text or title is shown as empty, and the dialog result
 * is dropped.
 */
using System.Windows.Forms;

namespace CymeLix.Controls
{
    public partial class SmbMessageBox
    {
        /// <summary>
        /// 弹出错误提示框
        /// </summary>
        /// <param name="text">信息</param>
        /// <param name="title">标题</param>
        public static void ShowErr(string text, string title)
        {
            if (text == null) text = string.Empty;
            if (title == null) title = string.Empty;
            XtraMessageBoxShow(text, title);
        }

        private static DialogResult XtraMessageBoxShow(string text, string title)
        {
            return DevExpress.XtraEditors.XtraMessageBox.Show(DevExpress.LookAndFeel.UserLookAndFeel.Default, text, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
