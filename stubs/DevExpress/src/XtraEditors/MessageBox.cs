// Stand-in for the DevExpress WinForms controls (XtraMessageBox and the Localizer that gives its
// button texts), built on a WinForms Form and written from the program's callers only.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Localization;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// This stub defines only the seven message box button texts, while the DevExpress StringId
    /// also lists the texts of its other editors.
    /// </summary>
    public enum StringId
    {
        XtraMessageBoxOkButtonText,
        XtraMessageBoxCancelButtonText,
        XtraMessageBoxYesButtonText,
        XtraMessageBoxNoButtonText,
        XtraMessageBoxAbortButtonText,
        XtraMessageBoxRetryButtonText,
        XtraMessageBoxIgnoreButtonText,
    }

    /// <summary>Gives the editors' texts; a program replaces Active to translate them.</summary>
    public class Localizer : XtraLocalizer
    {
        public static Localizer Active { get; set; } = new Localizer();

        public virtual string GetLocalizedString(StringId id)
        {
            switch (id)
            {
                case StringId.XtraMessageBoxOkButtonText: return "OK";
                case StringId.XtraMessageBoxCancelButtonText: return "Cancel";
                case StringId.XtraMessageBoxYesButtonText: return "&Yes";
                case StringId.XtraMessageBoxNoButtonText: return "&No";
                case StringId.XtraMessageBoxAbortButtonText: return "&Abort";
                case StringId.XtraMessageBoxRetryButtonText: return "&Retry";
                case StringId.XtraMessageBoxIgnoreButtonText: return "&Ignore";
                default: return id.ToString();
            }
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>A modal message box whose button texts come from Localizer.Active.</summary>
    public static class XtraMessageBox
    {
        /// <summary>
        /// The lookAndFeel argument is ignored in this stub, and the box is drawn as a plain
        /// WinForms dialog; in DevExpress it sets the skin the message box is painted with.
        /// </summary>
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var form = new XtraForm())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = form.MaximizeBox = false;
                form.ShowInTaskbar = false;

                var iconBox = new PictureBox { Location = new Point(14, 16), Size = new Size(32, 32), Image = IconOf(icon)?.ToBitmap() };
                var label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(420, 0), Location = new Point(iconBox.Image == null ? 14 : 56, 20) };
                form.Controls.Add(iconBox);
                form.Controls.Add(label);

                var results = ResultsOf(buttons);
                var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 42, Padding = new Padding(8) };
                for (int i = results.Length - 1; i >= 0; i--)
                {
                    var b = new Button { Text = Localizer.Active.GetLocalizedString(TextOf(results[i])), DialogResult = results[i], Width = 80 };
                    panel.Controls.Add(b);
                    if (i == 0) form.AcceptButton = b;
                    if (results[i] == DialogResult.Cancel || results.Length == 1) form.CancelButton = b;
                }
                form.Controls.Add(panel);
                Size textSize = label.GetPreferredSize(new Size(420, 0));
                form.ClientSize = new Size(Math.Max(label.Left + textSize.Width + 20, results.Length * 88 + 20),
                    Math.Max(textSize.Height, 32) + 40 + panel.Height);
                return form.ShowDialog();
            }
        }

        private static DialogResult[] ResultsOf(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                default: return new[] { DialogResult.OK };
            }
        }

        private static StringId TextOf(DialogResult result)
        {
            switch (result)
            {
                case DialogResult.Cancel: return StringId.XtraMessageBoxCancelButtonText;
                case DialogResult.Yes: return StringId.XtraMessageBoxYesButtonText;
                case DialogResult.No: return StringId.XtraMessageBoxNoButtonText;
                case DialogResult.Abort: return StringId.XtraMessageBoxAbortButtonText;
                case DialogResult.Retry: return StringId.XtraMessageBoxRetryButtonText;
                case DialogResult.Ignore: return StringId.XtraMessageBoxIgnoreButtonText;
                default: return StringId.XtraMessageBoxOkButtonText;
            }
        }

        private static Icon IconOf(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Asterisk: return SystemIcons.Asterisk;
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Exclamation: return SystemIcons.Exclamation;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                default: return null;
            }
        }
    }
}
