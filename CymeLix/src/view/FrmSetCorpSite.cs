namespace CymeLix.view
{
    using CymeLix.Dao;
    using CymeLix.Utils.Common;
    using DevExpress.LookAndFeel;
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CymeLix.view.Forms;

    public class FrmSetCorpSite : XtraForm
    {
        private Panel panel1;
        private PanelControl panelControl1;
        private Label label1;
        private Label lblWarning;
        private Label label10;
        private TextBox ipt_ourDomain;
        private Label label4;
        private Label lblWarning_maxPrice;
        private Label label3;
        private TextBox txt_defaultMxPrice;
        private Label noticeLbl;
        private PanelControl panelControl3;
        private Label label5;
        private PanelControl panelControl2;
        private Label label2;
        private SimpleButton btnOK;
        private IContainer components = null;

        public FrmSetCorpSite()
        {
            this.InitializeComponent();
            // Prefills from the shared singleton, so reopening the form shows the last saved
            // values.
            ipt_ourDomain.Text = CustomSetting.GetInstance().Domain;
            txt_defaultMxPrice.Text = CustomSetting.GetInstance().DefaultMaxBid.ToString();
        }
        /// <summary>
        /// Replaces the introductory text set in InitializeComponent.
        /// </summary>
        public void SetNoticeMessage(string msg)
        {
            noticeLbl.Text = msg;
        }

        private void FrmSetCorpSite_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, including the one triggered by OK. After a successful OK both
            // fields are non-empty, so no prompt appears then.
            if ((string.IsNullOrEmpty(ipt_ourDomain.Text.Trim()) || string.IsNullOrEmpty(txt_defaultMxPrice.Text.Trim())))
            {
                string msg = "您确定要取消放弃此设置吗？点击“确定”将关闭软件，您可在下一次登录时继续设置";
                if ((new FrmMessageInfo(msg) { TextAglign=ContentAlignment.TopLeft }).ShowDialog() == DialogResult.OK)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    // Cancelling the closing event keeps the dialog open so the user can finish
                    // the settings.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Both fields are always checked, with no early return, so both warning labels update in
        /// one pass. A price that fails to parse leaves num at 0. For example "." or pasted "abc"
        /// is reported as "cannot equal 0" rather than as empty.
        /// </summary>
        private bool isInputNotNull()
        {
            bool flag = true;
            if (string.IsNullOrEmpty(this.ipt_ourDomain.Text.Trim()))
            {
                lblWarning.Visible = true;
                flag = false;
            }
            else
                lblWarning.Visible = false;

            if (string.IsNullOrEmpty(this.txt_defaultMxPrice.Text.Trim()))
            {
                lblWarning_maxPrice.Text = "最高出价不能为空";
                lblWarning_maxPrice.Visible = true;
                flag = false;
            }
            else
            {
                float num = 0f;
                float.TryParse(this.txt_defaultMxPrice.Text.Trim(), out num);
                if (num == 0f)
                {
                    lblWarning_maxPrice.Text = "最高出价不能等于0";
                    lblWarning_maxPrice.Visible = true;
                    flag = false;
                }
                else
                    lblWarning_maxPrice.Visible = false;
            }
            return flag;
        }
        /// <summary>
        /// If validation fails, nothing is saved and the form stays open with the warnings visible.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.isInputNotNull())
            {
                CustomSetting instance = CustomSetting.GetInstance();
                string str = this.ipt_ourDomain.Text.Trim();
                if (str.ToLower().StartsWith("https://") && str.Length > 8)
                    str = str.Substring(8); //https://
                else
                    if (str.ToLower().StartsWith("http://") && str.Length > 7)
                        str = str.Substring(7);         //http://
                if ((str.ToLower().StartsWith("www.")) && (str.Length > 4))
                    str = str.Substring(4);
                instance.Domain = str;
                // Parses straight into the singleton's DefaultMaxBid field.
                float.TryParse(this.txt_defaultMxPrice.Text.Trim(), out CustomSetting.GetInstance().DefaultMaxBid);

                if (instance.DefaultMaxBid == 0) instance.DefaultMaxBid = 30;
                // Domain and DefaultMaxBid are assigned on the singleton before this call, which
                // takes no arguments.
                Setting_Dao dao = new Setting_Dao();
                dao.UpdateCorpSite();
                this.FormClosing += new FormClosingEventHandler(FrmSetCorpSite_FormClosing);
                // Assigning DialogResult closes the modal form and raises FormClosing.
                this.DialogResult = DialogResult.OK;
            }
        }
        //控制输入
        private bool checkNumericFormat(TextBox tb, KeyPressEventArgs e)
        {
            // Rejects the key by default. Only the branches that clear Handled let it through. The
            // return value mirrors that decision, and the caller ignores it.
            e.Handled = true;//取消任何字符

            // Backspace is always allowed, so the filter never blocks deleting.
            if (e.KeyChar == (char)8)//8 回退键
            {
                e.Handled = false;
                return true;
            }
            else if ((e.KeyChar < '0' || e.KeyChar > '9')  //0 - 9
                && e.KeyChar != '.') //. 小数点
            {
                return false;
            }
            else if (tb.Text == "0" && '0' == e.KeyChar)//当原来数字为0并且输入0时
            {
                // Only blocks a second leading zero on the exact text "0". For example "0"
                // followed by "5" still gives "05".
                return false;
            }
            else if (tb.Text.Length > 0 && tb.Text.IndexOf('.') > -1  //小数点只能有一个
                && '.' == e.KeyChar)
                return false;
            else if (tb.SelectedText.Length > 0)//选中文本不需要进行以下判断
            {
                // Typing over a selection skips the two-decimal limit below. The single-point rule
                // above still applies, even if the selection contains the point.
                e.Handled = false;
                return true;
            }
            else if (tb.Text.Length > 0 && tb.Text.IndexOf('.') > -1 && tb.Text.Substring(tb.Text.IndexOf('.') + 1).Length == 2) //小数点位数
                return false;
            else
            {
                // Reached for digits, or a first ".", when fewer than two digits follow any point.
                // The caret position is not considered. For example, in "3.14" any digit is
                // refused, even one typed before the point.
                e.Handled = false;
                return !e.Handled;
            }
        }


        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only e.Handled matters here; the returned bool is discarded.
            checkNumericFormat(sender as TextBox, e);
        }

        private void FrmSetCorpSite_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the price box gets the KeyPress filter, and both boxes are capped at 63 characters.
        /// Text pasted into the price box does not pass through KeyPress and is caught later by
        /// isInputNotNull.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.panelControl1 = new PanelControl();
            this.panelControl3 = new PanelControl();
            this.label5 = new Label();
            this.panelControl2 = new PanelControl();
            this.label2 = new Label();
            this.label1 = new Label();
            this.lblWarning = new Label();
            this.label10 = new Label();
            this.ipt_ourDomain = new TextBox();
            this.label4 = new Label();
            this.lblWarning_maxPrice = new Label();
            this.label3 = new Label();
            this.txt_defaultMxPrice = new TextBox();
            this.noticeLbl = new Label();
            this.btnOK = new SimpleButton();
            this.panel1.SuspendLayout();
            this.panelControl1.BeginInit();
            this.panelControl1.SuspendLayout();
            this.panelControl3.BeginInit();
            this.panelControl3.SuspendLayout();
            this.panelControl2.BeginInit();
            this.panelControl2.SuspendLayout();
            base.SuspendLayout();
            this.panel1.BackColor = SystemColors.Control;
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x22d, 0x158);
            this.panel1.TabIndex = 0x92;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.panelControl1.Controls.Add(this.panelControl3);
            this.panelControl1.Controls.Add(this.panelControl2);
            this.panelControl1.Controls.Add(this.label1);
            this.panelControl1.Controls.Add(this.lblWarning);
            this.panelControl1.Controls.Add(this.label10);
            this.panelControl1.Controls.Add(this.ipt_ourDomain);
            this.panelControl1.Controls.Add(this.label4);
            this.panelControl1.Controls.Add(this.lblWarning_maxPrice);
            this.panelControl1.Controls.Add(this.label3);
            this.panelControl1.Controls.Add(this.txt_defaultMxPrice);
            this.panelControl1.Controls.Add(this.noticeLbl);
            this.panelControl1.Location = new Point(7, 10);
            this.panelControl1.LookAndFeel.Style = LookAndFeelStyle.Flat;
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(0x21e, 0x117);
            this.panelControl1.TabIndex = 0x93;
            this.panelControl3.Appearance.BackColor = SystemColors.Control;
            this.panelControl3.Appearance.Options.UseBackColor = true;
            this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.panelControl3.Controls.Add(this.label5);
            this.panelControl3.Location = new Point(0x11, 0xb3);
            this.panelControl3.LookAndFeel.Style = LookAndFeelStyle.Flat;
            this.panelControl3.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new Size(0x1fc, 0x19);
            this.panelControl3.TabIndex = 0xad;
            this.label5.AutoSize = true;
            this.label5.Font = new Font("微软雅黑", 10f);
            this.label5.Location = new Point(3, 3);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x5d, 20);
            this.label5.TabIndex = 170;
            this.label5.Text = "默认最高出价";
            this.panelControl2.Appearance.BackColor = SystemColors.Control;
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.panelControl2.Controls.Add(this.label2);
            this.panelControl2.Location = new Point(0x11, 0x3b);
            this.panelControl2.LookAndFeel.Style = LookAndFeelStyle.Flat;
            this.panelControl2.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new Size(0x1fc, 0x19);
            this.panelControl2.TabIndex = 0xac;
            this.label2.AutoSize = true;
            this.label2.Font = new Font("微软雅黑", 10f);
            this.label2.Location = new Point(4, 2);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x41, 20);
            this.label2.TabIndex = 170;
            this.label2.Text = "推广域名";
            this.label1.AutoSize = true;
            this.label1.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.label1.ForeColor = Color.DimGray;
            this.label1.Location = new Point(0xb7, 0x84);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x12e, 0x22);
            this.label1.TabIndex = 0xab;
            this.label1.Text = "请输入主域名（如sample.example或www.sample.example），或者\r\n二级域名（如www2.baidu.com,e.baidu.com）";
            this.lblWarning.AutoSize = true;
            this.lblWarning.Font = new Font("微软雅黑", 10f);
            this.lblWarning.ForeColor = Color.Red;
            this.lblWarning.Location = new Point(0x178, 0x67);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new Size(0x95, 20);
            this.lblWarning.TabIndex = 170;
            this.lblWarning.Text = "您的推广域名不能为空";
            this.lblWarning.Visible = false;
            this.label10.AutoSize = true;
            this.label10.Font = new Font("微软雅黑", 10f);
            this.label10.Location = new Point(0x10, 0x67);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x5d, 20);
            this.label10.TabIndex = 0xa9;
            this.label10.Text = "您的推广域名";
            this.ipt_ourDomain.Location = new Point(186, 100);
            this.ipt_ourDomain.MaxLength = 0x3f;
            this.ipt_ourDomain.Name = "ipt_ourDomain";
            this.ipt_ourDomain.Size = new Size(0xba, 0x16);
            this.ipt_ourDomain.TabIndex = 0xa8;
            this.label4.AutoSize = true;
            this.label4.Font = new Font("微软雅黑", 10f);
            this.label4.Location = new Point(0x15a, 0xe3);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x17, 20);
            this.label4.TabIndex = 0xa1;
            this.label4.Text = "元";
            this.lblWarning_maxPrice.AutoSize = true;
            this.lblWarning_maxPrice.Font = new Font("微软雅黑", 10f);
            this.lblWarning_maxPrice.ForeColor = Color.Red;
            this.lblWarning_maxPrice.Location = new Point(0x17a, 0xe3);
            this.lblWarning_maxPrice.Name = "lblWarning_maxPrice";
            this.lblWarning_maxPrice.Size = new Size(0x79, 20);
            this.lblWarning_maxPrice.TabIndex = 160;
            this.lblWarning_maxPrice.Text = "最高出价不能为空";
            this.lblWarning_maxPrice.Visible = false;
            this.label3.AutoSize = true;
            this.label3.Font = new Font("微软雅黑", 10f);
            this.label3.Location = new Point(0x10, 224);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0xa3, 20);
            this.label3.TabIndex = 0x9f;
            this.label3.Text = "自动竞价时最高出价为：";
            this.txt_defaultMxPrice.Location = new Point(186, 0xe1);
            this.txt_defaultMxPrice.MaxLength = 0x3f;
            this.txt_defaultMxPrice.Name = "txt_defaultMxPrice";
            this.txt_defaultMxPrice.Size = new Size(154, 0x16);
            this.txt_defaultMxPrice.TabIndex = 0x9e;
            this.txt_defaultMxPrice.KeyPress += new KeyPressEventHandler(this.textBox1_KeyPress);
            this.noticeLbl.AutoSize = true;
            this.noticeLbl.Font = new Font("微软雅黑", 10f);
            this.noticeLbl.Location = new Point(13, 11);
            this.noticeLbl.Name = "noticeLbl";
            this.noticeLbl.Size = new Size(0x1f3, 40);
            this.noticeLbl.TabIndex = 0x92;
            this.noticeLbl.Text = "为保证您能正常竞价，请先设置您的推广网址和关键词竞价时的默认最高限价。\r\n以后您也可以在系统“设置”中修改。";
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Appearance.Font = new Font("微软雅黑", 10f);
            this.btnOK.Appearance.Options.UseFont = true;
            this.btnOK.Location = new Point(0x1d6, 0x132);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x4b, 0x1a);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            base.Appearance.BackColor = Color.White;
            base.Appearance.Options.UseBackColor = true;
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(0x22d, 0x158);
            base.Controls.Add(this.panelControl1);
            base.Controls.Add(this.panel1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmSetCorpSite";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "初始设置";
            this.Load += new EventHandler(this.FrmSetCorpSite_Load);
            this.FormClosing += new FormClosingEventHandler(this.FrmSetCorpSite_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panelControl1.EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.panelControl3.EndInit();
            this.panelControl3.ResumeLayout(false);
            this.panelControl3.PerformLayout();
            this.panelControl2.EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
