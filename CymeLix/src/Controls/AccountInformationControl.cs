/*
 * Shows five account fields, each as a caption label with a value label beside it, laid out three
 * pairs per row. `DrawAccountInformationControl` fills the values and can be called from any
 * thread, since it re-invokes itself on the control's thread.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CymeLix.Controls
{
    /// <summary>
    /// 媒体账户信息：账户、状态、最近同步时间、同步状态、余额
    /// </summary>
    public class AccountInformationControl : UserControl
    {
        private Label[] captions;
        private Label[] values;

        public AccountInformationControl()
        {
            string[] captionTexts = { "账户：", "状态：", "最近同步时间：", "同步状态：", "账户余额：" };
            captions = new Label[captionTexts.Length];
            values = new Label[captionTexts.Length];
            for (int i = 0; i < captionTexts.Length; i++)
            {
                // Column is i % 3 and row is i / 3; e.g. i = 4 puts the caption at (330, 38) and
                // its value at (440, 38).
                captions[i] = new Label() { Text = captionTexts[i], AutoSize = true, Location = new Point(10 + (i % 3) * 320, 8 + (i / 3) * 30) };
                values[i] = new Label() { AutoSize = true, Location = new Point(120 + (i % 3) * 320, 8 + (i / 3) * 30) };
                this.Controls.Add(captions[i]);
                this.Controls.Add(values[i]);
            }
            this.Size = new Size(980, 69);
        }

        /// <summary>
        /// 显示账户信息，可在工作线程调用
        /// </summary>
        public void DrawAccountInformationControl(string accName, string status, string lastSyncTime, string lastSyncStatus, string balance)
        {
            // Re-runs the same call on the control's thread and returns; `Invoke` waits until the
            // labels are set.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => DrawAccountInformationControl(accName, status, lastSyncTime, lastSyncStatus, balance)));
                return;
            }
            // Value indices follow the order of `captionTexts`.
            values[0].Text = accName;
            values[1].Text = status;
            values[2].Text = lastSyncTime;
            values[3].Text = lastSyncStatus;
            values[4].Text = balance;
        }
    }
}
