/*
 * Shows DevExpress XtraMessageBox dialogs with Chinese button captions. The constructor installs
 * the nested LocalizationCHS as the static active localizer, and Show then opens the dialog with
 * the default look and feel and an asterisk icon, returning the button the user chose. Because
 * Localizer.Active is a static setting, building any instance changes the captions of every
 * XtraMessageBox shown afterwards.
 */
using DevExpress.Utils.Localization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;

namespace CymeLix.Controls
{
    /// <summary>
    /// 消息框
    /// </summary>
    public partial class SmbMessageBox
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public SmbMessageBox()
        {
            // Runs on every construction and replaces whatever localizer was active before.
            Localizer.Active = new LocalizationCHS();
        }

        /// <summary>
        /// 弹出消息框
        /// </summary>
        /// <param name="text">信息</param>
        /// <param name="title">标题</param>
        /// <param name="buttons">按钮</param>
        /// <returns>弹出结果</returns>
        public DialogResult Show(string text, string title, MessageBoxButtons buttons)
        {
            // A null text or title becomes an empty string, so the dialog still opens with blank
            // content.
            if (text == null) text = string.Empty;
            if (title == null) title = string.Empty;

            DialogResult re = XtraMessageBox.Show(DevExpress.LookAndFeel.UserLookAndFeel.Default, text, title, buttons, MessageBoxIcon.Asterisk);
            return re;
        }

        /// <summary>
        /// 汉化
        /// </summary>
        public class LocalizationCHS : Localizer
        {
            /// <summary>
            /// 获取弹出框的本地化汉字
            /// </summary>
            /// <param name="id">数值类型</param>
            /// <returns>本地化的汉字</returns>
            public override string GetLocalizedString(StringId id)
            {
                // Only the seven message box button captions are overridden; every other id falls
                // through to the base localizer's text.
                switch (id)
                {
                    case StringId.XtraMessageBoxCancelButtonText: return "取消"; // 汉化
                    case StringId.XtraMessageBoxOkButtonText: return "确定"; // 汉化
                    case StringId.XtraMessageBoxYesButtonText: return "是"; // 汉化
                    case StringId.XtraMessageBoxNoButtonText: return "否"; // 汉化
                    case StringId.XtraMessageBoxIgnoreButtonText: return "忽略"; // 汉化
                    case StringId.XtraMessageBoxAbortButtonText: return "中止"; // 汉化
                    case StringId.XtraMessageBoxRetryButtonText: return "重试"; // 汉化
                    default: return base.GetLocalizedString(id);
                }
            }
        }
    }
}
