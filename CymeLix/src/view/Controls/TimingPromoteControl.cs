/*
 * Shows an icon beside a label. Setting RunningTime writes the given time into text announcing the
 * automatic run of the quick bidding plan.
 */
using System;
using DevExpress.XtraEditors;

namespace CymeLix.view.Controls
{
    public partial class TimingPromoteControl : XtraUserControl
    {
        public TimingPromoteControl()
        {
            InitializeComponent();
        }

        public DateTime RunningTime
        {
            set
            {
                promoteLbl.Text = string.Format("{0} 自动执行快速竞价方案", value);
            }
        }
    }
}
