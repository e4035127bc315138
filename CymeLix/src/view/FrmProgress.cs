/*
 * Small modal progress window with a label naming the operation and a bar from 0 to 100. Worker
 * threads report through AddProgress, which moves the call onto the UI thread. Reaching 100 sets
 * IsDone, sets the dialog result to OK and closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace CymeLix.view
{
    /// <summary>
    /// 进度窗口：显示一个操作的百分比进度，到100%时自动关闭
    /// </summary>
    public class FrmProgress : XtraForm
    {
        private ProgressBarControl progressBar;
        private LabelControl lblTitle;
        /// <summary>
        /// Volatile, so a read of IsDone on another thread sees the write made on the UI thread.
        /// </summary>
        private volatile bool isDone = false;

        public FrmProgress(string title)
        {
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(360, 80);

            lblTitle = new LabelControl();
            lblTitle.Text = "正在" + title + "，请稍候...";
            lblTitle.AutoSize = true;
            lblTitle.Location = new Point(12, 12);

            progressBar = new ProgressBarControl();
            progressBar.Properties.Minimum = 0;
            progressBar.Properties.Maximum = 100;
            progressBar.Location = new Point(12, 40);
            progressBar.Size = new Size(336, 24);

            this.Controls.Add(lblTitle);
            this.Controls.Add(progressBar);
        }

        /// <summary>
        /// 是否已完成
        /// </summary>
        public bool IsDone
        {
            get { return isDone; }
        }

        /// <summary>
        /// 报告进度（百分比），可在工作线程调用；到100%时完成并关闭窗口
        /// </summary>
        public void AddProgress(int percent)
        {
            // Invoke blocks the worker until the UI thread has run the repeated call, so updates
            // are applied in the order they were reported.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => AddProgress(percent)));
                return;
            }
            // Out-of-range values are clamped: 130 shows as 100 and completes the dialog, and -5
            // shows as 0.
            percent = Math.Max(0, Math.Min(100, percent));
            progressBar.EditValue = percent;
            if (percent >= 100)
            {
                isDone = true;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
    }
}
