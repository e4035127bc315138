/*
 * A fixed-size modal prompt saying a scheduled bidding time was missed and asking whether to
 * continue. The caller sets MissTiming to put that time into the message, shows the form, and
 * reads the result: Yes from the run-now button, Ignore from the ignore button.
 */
namespace CymeLix.view.Forms
{
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FrmTimingMiss : XtraForm
    {
        private Panel backgroundPanel;
        private SimpleButton ignoreBtn;
        private SimpleButton runNowBtn;
        private PanelControl panelControl1;
        private Label promoteLbl;
        private IContainer components = null;

        public FrmTimingMiss()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.backgroundPanel = new Panel();
            this.panelControl1 = new PanelControl();
            this.promoteLbl = new Label();
            this.runNowBtn = new SimpleButton();
            this.ignoreBtn = new SimpleButton();
            this.backgroundPanel.SuspendLayout();
            this.panelControl1.BeginInit();
            this.panelControl1.SuspendLayout();
            base.SuspendLayout();
            this.backgroundPanel.BackColor = Color.FromArgb(240, 240, 240);
            this.backgroundPanel.Controls.Add(this.panelControl1);
            this.backgroundPanel.Controls.Add(this.runNowBtn);
            this.backgroundPanel.Controls.Add(this.ignoreBtn);
            this.backgroundPanel.Dock = DockStyle.Fill;
            this.backgroundPanel.Location = new Point(0, 0);
            this.backgroundPanel.Name = "backgroundPanel";
            this.backgroundPanel.Size = new Size(0x17e, 0xab);
            this.backgroundPanel.TabIndex = 15;
            this.panelControl1.Appearance.BackColor = Color.White;
            this.panelControl1.Appearance.BorderColor = Color.FromArgb(130, 0x87, 0x90);
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.Appearance.Options.UseBorderColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.promoteLbl);
            this.panelControl1.Location = new Point(8, 12);
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.LookAndFeel.UseWindowsXPTheme = true;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(0x16f, 0x6b);
            this.panelControl1.TabIndex = 0x11;
            this.promoteLbl.AutoSize = true;
            this.promoteLbl.Font = new Font("微软雅黑", 10f);
            this.promoteLbl.ForeColor = Color.FromArgb(0x33, 0x33, 0x33);
            this.promoteLbl.Location = new Point(10, 10);
            this.promoteLbl.Name = "promoteLbl";
            this.promoteLbl.Size = new Size(0xb9, 0x28);
            this.promoteLbl.TabIndex = 0x8f;
            this.promoteLbl.Text = "您已错过  的定时竞价设置，\r\n是否继续？";
            this.runNowBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.runNowBtn.Appearance.Font = new Font("微软雅黑", 10f);
            this.runNowBtn.Appearance.ForeColor = Color.FromArgb(0x33, 0x33, 0x33);
            this.runNowBtn.Appearance.Options.UseFont = true;
            this.runNowBtn.Appearance.Options.UseForeColor = true;
            this.runNowBtn.Location = new Point(0xd3, 0x87);
            this.runNowBtn.Name = "runNowBtn";
            this.runNowBtn.Size = new Size(0x52, 0x1a);
            this.runNowBtn.TabIndex = 0x10;
            this.runNowBtn.Text = "立即执行";
            this.runNowBtn.Click += new EventHandler(this.RunNowBtn_Click);
            this.ignoreBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ignoreBtn.Appearance.Font = new Font("微软雅黑", 10f);
            this.ignoreBtn.Appearance.ForeColor = Color.FromArgb(0x33, 0x33, 0x33);
            this.ignoreBtn.Appearance.Options.UseFont = true;
            this.ignoreBtn.Appearance.Options.UseForeColor = true;
            this.ignoreBtn.Location = new Point(0x12b, 0x87);
            this.ignoreBtn.Name = "ignoreBtn";
            this.ignoreBtn.Size = new Size(0x4c, 0x1a);
            this.ignoreBtn.TabIndex = 14;
            this.ignoreBtn.Text = "忽略";
            this.ignoreBtn.Click += new EventHandler(this.IgnoreBtn_Click);
            base.Appearance.Font = new Font("微软雅黑", 10f);
            base.Appearance.Options.UseFont = true;
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(0x17e, 0xab);
            base.Controls.Add(this.backgroundPanel);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Margin = new Padding(3, 4, 3, 4);
            base.MaximizeBox = false;
            this.MaximumSize = new Size(0x184, 0xc7);
            base.MinimizeBox = false;
            this.MinimumSize = new Size(0x184, 0xc7);
            base.Name = "FrmTimingMiss";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "定时竞价提醒";
            this.backgroundPanel.ResumeLayout(false);
            this.panelControl1.EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            base.ResumeLayout(false);
        }

        private void IgnoreBtn_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it, and ShowDialog returns this
            // value.
            base.DialogResult = DialogResult.Ignore;
        }

        /// <summary>
        /// Write-only. It replaces the designer's placeholder text with the time formatted by the
        /// current culture's default DateTime format.
        /// </summary>
        public DateTime MissTiming
        {
            set
            {
                this.promoteLbl.Text = string.Format("您已错过 {0} 的定时竞价设置，\r\n是否继续？", value);
            }
        }

        private void RunNowBtn_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Yes;
        }
    }
}
