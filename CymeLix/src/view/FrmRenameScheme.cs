/*
 * Rename dialog that returns OK only for a name that is non-empty after trimming and is not among
 * the other scheme names. Otherwise it shows the reason in red and stays open. The caller reads
 * SchemeName after OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace CymeLix.view
{
    /// <summary>
    /// 方案改名：新名称不能为空，也不能与其他方案重名
    /// </summary>
    public class FrmRenameScheme : XtraForm
    {
        private TextEdit txtName;
        private LabelControl lblMsg;
        private List<string> otherNames;

        public FrmRenameScheme(string curSchemeName, List<string> otherSchemeNames)
        {
            // A null list is replaced by an empty one, so every non-empty name passes the
            // duplicate check.
            otherNames = otherSchemeNames ?? new List<string>();
            this.Text = "方案改名";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(320, 120);

            LabelControl lbl = new LabelControl() { Text = "方案名称：", AutoSize = true, Location = new Point(15, 20) };
            txtName = new TextEdit() { Text = curSchemeName, Location = new Point(90, 16), Size = new Size(210, 24) };
            lblMsg = new LabelControl() { AutoSize = true, ForeColor = Color.Red, Location = new Point(90, 46) };
            SimpleButton btnOK = new SimpleButton() { Text = "确定", Location = new Point(130, 80), Size = new Size(80, 26) };
            SimpleButton btnCancel = new SimpleButton() { Text = "取消", Location = new Point(220, 80), Size = new Size(80, 26), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);
            // Enter runs btnOK_Click through AcceptButton, so validation also applies to Enter;
            // Cancel closes with DialogResult.Cancel without any check.
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.Controls.AddRange(new Control[] { lbl, txtName, lblMsg, btnOK, btnCancel });
        }

        /// <summary>
        /// 新方案名称
        /// </summary>
        public string SchemeName
        {
            // Trimmed on every read, so "  A  " is both validated and returned as "A".
            get { return txtName.Text.Trim(); }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SchemeName))
            {
                lblMsg.Text = "方案名称不能为空";
                return;
            }
            // List.Contains compares ordinally and case-sensitively, so with "Plan" taken, "plan"
            // is accepted. If the current name is itself in otherNames, keeping it unchanged is
            // rejected as a duplicate.
            if (otherNames.Contains(SchemeName))
            {
                lblMsg.Text = "已存在同名的方案";
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
