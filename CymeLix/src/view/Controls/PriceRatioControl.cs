/*
 * Shows one text value in a label that fills the control; the control's Text property reads and
 * writes the label's text instead of its own.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CymeLix.view.Controls
{
    /// <summary>
    /// 设备溢价（移动出价比例）显示
    /// </summary>
    public class PriceRatioControl : UserControl
    {
        private Label lblRatio;

        public PriceRatioControl()
        {
            lblRatio = new Label();
            lblRatio.Dock = DockStyle.Fill;
            lblRatio.TextAlign = ContentAlignment.MiddleLeft;
            this.Controls.Add(lblRatio);
        }

        public override string Text
        {
            get { return lblRatio.Text; }
            set { lblRatio.Text = value; }
        }
    }
}
