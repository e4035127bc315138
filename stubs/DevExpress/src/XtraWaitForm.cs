// Stand-in for the DevExpress WinForms controls (DevExpress.XtraWaitForm.ProgressPanel: a panel
// with a running progress bar, a caption and a description), built on WinForms and written from
// the program's callers only.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraWaitForm
{
    public class ProgressPanel : Panel
    {
        private readonly ProgressBar bar = new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new Point(8, 8), Size = new Size(24, 24) };
        private readonly Label caption = new Label { Text = "Please Wait", AutoSize = true, Location = new Point(40, 4), Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Label description = new Label { Text = "Loading ...", AutoSize = true, Location = new Point(40, 22) };

        public ProgressPanel()
        {
            Controls.Add(bar);
            Controls.Add(caption);
            Controls.Add(description);
        }

        /// <summary>
        /// These appearances, the look and feel and BorderStyle are kept but never applied in this
        /// stub, so setting them changes nothing on screen, unlike the DevExpress panel, which
        /// paints with them.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public new BorderStyles BorderStyle { get; set; }

        public string Caption
        {
            get { return caption.Text; }
            set { caption.Text = value; }
        }

        public string Description
        {
            get { return description.Text; }
            set { description.Text = value; }
        }
    }
}
