using NorraTor.Controls;

namespace NorraTor.DataController
{
    /// <summary>
    /// Base of the jobs that report their progress. Without a progress bar the calls do nothing.
    /// </summary>
    public class ProgressbarMethod
    {
        private ProgressBar progressBar = null;

        public ProgressBar AGProgressBar
        {
            get { return progressBar; }
            set { progressBar = value; }
        }

        protected void SetProgressBarValue(int value)
        {
            if (progressBar != null)
                progressBar.SetProgressBarValue(value);
        }

        protected void AddProgressBarValue(int added)
        {
            if (progressBar != null)
                progressBar.AddProgressBarValue(added);
        }

        protected void SetProgressBarMsg(string msg)
        {
            if (progressBar != null)
                progressBar.SetProgressBarMsg(msg);
        }
    }
}
