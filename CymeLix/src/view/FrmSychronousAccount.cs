/*
 * Confirmation dialog that lists the keys of the given dictionary as account names. Both buttons
 * close it directly through their DialogResult, and the caller acts on OK.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace CymeLix.view
{
    /// <summary>
    /// 提示账户数据需要同步：列出未同步的账户，确定后去下载账户数据
    /// </summary>
    public class FrmSychronousAccount : XtraForm
    {
        public FrmSychronousAccount(Dictionary<string, string> notSyncAccNames)
        {
            this.Text = "同步账户";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(360, 240);

            LabelControl lbl = new LabelControl() { Text = "以下账户的数据已超过3天未同步，是否现在同步？", AutoSize = true, Location = new Point(12, 12) };
            ListBox lstAccounts = new ListBox() { Location = new Point(12, 40), Size = new Size(336, 150) };
            // A null dictionary leaves the list empty instead of throwing.
            if (notSyncAccNames != null)
            {
                foreach (string accName in notSyncAccNames.Keys)
                {
                    lstAccounts.Items.Add(accName);
                }
            }
            // Both buttons carry a DialogResult, so clicking either one closes the modal dialog
            // with that result without a click handler; Enter maps to OK and Escape to Cancel.
            SimpleButton btnOK = new SimpleButton() { Text = "同步", Location = new Point(178, 202), Size = new Size(80, 26), DialogResult = DialogResult.OK };
            SimpleButton btnCancel = new SimpleButton() { Text = "取消", Location = new Point(268, 202), Size = new Size(80, 26), DialogResult = DialogResult.Cancel };
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.Controls.AddRange(new Control[] { lbl, lstAccounts, btnOK, btnCancel });
        }
    }
}
