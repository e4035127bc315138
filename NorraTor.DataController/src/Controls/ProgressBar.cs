using System.Windows.Forms;

namespace NorraTor.Controls
{
    /// <summary>
    /// Progress of a long job: a title, a message line and a bar that moves from its minimum to
    /// its maximum. Calls from a worker thread are passed to the control's own thread.
    /// </summary>
    public class ProgressBar : UserControl
    {
        private Label lblName = new Label();
        private Label lblMsg = new Label();
        private System.Windows.Forms.ProgressBar bar = new System.Windows.Forms.ProgressBar();

        public ProgressBar()
        {
            lblName.Dock = DockStyle.Top;
            lblMsg.Dock = DockStyle.Top;
            bar.Dock = DockStyle.Top;
            Controls.Add(bar);
            Controls.Add(lblMsg);
            Controls.Add(lblName);
        }

        public void Init(string progressBarName, string msg, int minimum, int value, int maximum)
        {
            invoke(delegate
            {
                lblName.Text = progressBarName;
                lblMsg.Text = msg;
                bar.Minimum = minimum;
                bar.Maximum = maximum < minimum ? minimum : maximum;
                bar.Value = value < bar.Minimum ? bar.Minimum : (value > bar.Maximum ? bar.Maximum : value);
            });
        }

        /// <summary>
        /// Moves the bar on by added, stopping at its maximum.
        /// </summary>
        public void AddProgressBarValue(int added)
        {
            invoke(delegate { SetProgressBarValue(bar.Value + added); });
        }

        public void SetProgressBarValue(int value)
        {
            invoke(delegate
            {
                bar.Value = value > bar.Maximum ? bar.Maximum : (value < bar.Minimum ? bar.Minimum : value);
            });
        }

        public void SetProgressBarMsg(string msg)
        {
            invoke(delegate { lblMsg.Text = msg; });
        }

        private void invoke(MethodInvoker action)
        {
            if (IsHandleCreated && InvokeRequired)
                Invoke(action);
            else
                action();
        }
    }
}
