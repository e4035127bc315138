namespace CymeLix.view
{
    partial class FrmDownloadAccountInfo
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDownloadAccountInfo));
            this.btnPageNext = new DevExpress.XtraEditors.SimpleButton();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.lblNotice = new System.Windows.Forms.Label();
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.pageFirst = new DevExpress.XtraTab.XtraTabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.progressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.checkAccount = new CymeLix.Controls.CheckAccountList();
            this.pageSecond = new DevExpress.XtraTab.XtraTabPage();
            this.progressLbl = new System.Windows.Forms.Label();
            this.pnlWarning = new System.Windows.Forms.Panel();
            this.llblSetAccount = new System.Windows.Forms.LinkLabel();
            this.lblSetAccount = new System.Windows.Forms.Label();
            this.picSetAccount = new System.Windows.Forms.PictureBox();
            this.pnlControl = new System.Windows.Forms.Panel();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.pageFirst.SuspendLayout();
            this.pageSecond.SuspendLayout();
            this.pnlWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetAccount)).BeginInit();
            this.SuspendLayout();
            // 
            // btnPageNext
            // 
            this.btnPageNext.AllowFocus = false;
            this.btnPageNext.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnPageNext.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.btnPageNext.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.btnPageNext.Appearance.Options.UseFont = true;
            this.btnPageNext.Appearance.Options.UseForeColor = true;
            this.btnPageNext.Location = new System.Drawing.Point(498, 360);
            this.btnPageNext.Name = "btnPageNext";
            this.btnPageNext.Size = new System.Drawing.Size(76, 26);
            this.btnPageNext.TabIndex = 10;
            this.btnPageNext.Text = "开始下载";
            this.btnPageNext.Click += new System.EventHandler(this.btnPageNext_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.AutoScroll = true;
            this.pnlBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.pnlBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBottom.Controls.Add(this.lblNotice);
            this.pnlBottom.Controls.Add(this.xtraTabControl);
            this.pnlBottom.Controls.Add(this.btnPageNext);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBottom.Location = new System.Drawing.Point(0, 0);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(584, 396);
            this.pnlBottom.TabIndex = 11;
            // 
            // lblNotice
            // 
            this.lblNotice.AutoSize = true;
            this.lblNotice.BackColor = System.Drawing.Color.Transparent;
            this.lblNotice.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lblNotice.ForeColor = System.Drawing.Color.Black;
            this.lblNotice.Location = new System.Drawing.Point(12, 324);
            this.lblNotice.Name = "lblNotice";
            this.lblNotice.Size = new System.Drawing.Size(485, 20);
            this.lblNotice.TabIndex = 143;
            this.lblNotice.Text = "下载账户操作将更新您所选择的账户在本地的全部内容，但已设置的策略不变";
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.xtraTabControl.Location = new System.Drawing.Point(7, 10);
            this.xtraTabControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.PaintStyleName = "Flat";
            this.xtraTabControl.SelectedTabPage = this.pageFirst;
            this.xtraTabControl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.xtraTabControl.Size = new System.Drawing.Size(568, 304);
            this.xtraTabControl.TabIndex = 14;
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageFirst,
            this.pageSecond});
            this.xtraTabControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xtraTabControl_KeyDown);
            // 
            // pageFirst
            // 
            this.pageFirst.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.pageFirst.Appearance.PageClient.Options.UseBackColor = true;
            this.pageFirst.Controls.Add(this.label1);
            this.pageFirst.Controls.Add(this.progressPanel);
            this.pageFirst.Controls.Add(this.checkAccount);
            this.pageFirst.Name = "pageFirst";
            this.pageFirst.Size = new System.Drawing.Size(566, 302);
            this.pageFirst.Text = "pageFirst";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.label1.Location = new System.Drawing.Point(10, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(191, 20);
            this.label1.TabIndex = 142;
            this.label1.Text = "请选择您需要下载的媒体账户";
            // 
            // progressPanel
            // 
            this.progressPanel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.progressPanel.Appearance.BackColor = System.Drawing.Color.White;
            this.progressPanel.Appearance.Options.UseBackColor = true;
            this.progressPanel.AppearanceCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.progressPanel.AppearanceCaption.Options.UseFont = true;
            this.progressPanel.AppearanceDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.progressPanel.AppearanceDescription.Options.UseFont = true;
            this.progressPanel.Caption = "";
            this.progressPanel.Description = "";
            this.progressPanel.Location = new System.Drawing.Point(258, 121);
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Size = new System.Drawing.Size(31, 29);
            this.progressPanel.TabIndex = 141;
            this.progressPanel.Text = "progressPanel1";
            // 
            // checkAccount
            // 
            this.checkAccount.AutoScroll = true;
            this.checkAccount.Check = false;
            this.checkAccount.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.checkAccount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.checkAccount.Location = new System.Drawing.Point(13, 34);
            this.checkAccount.Name = "checkAccount";
            this.checkAccount.Size = new System.Drawing.Size(540, 232);
            this.checkAccount.TabIndex = 140;
            // 
            // pageSecond
            // 
            this.pageSecond.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.pageSecond.Appearance.PageClient.Options.UseBackColor = true;
            this.pageSecond.Controls.Add(this.progressLbl);
            this.pageSecond.Controls.Add(this.pnlWarning);
            this.pageSecond.Controls.Add(this.pnlControl);
            this.pageSecond.Name = "pageSecond";
            this.pageSecond.Size = new System.Drawing.Size(566, 302);
            this.pageSecond.Text = "pageSecond";
            // 
            // progressLbl
            // 
            this.progressLbl.AutoSize = true;
            this.progressLbl.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.progressLbl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.progressLbl.Location = new System.Drawing.Point(10, 10);
            this.progressLbl.Name = "progressLbl";
            this.progressLbl.Size = new System.Drawing.Size(65, 20);
            this.progressLbl.TabIndex = 146;
            this.progressLbl.Text = "下载进度";
            // 
            // pnlWarning
            // 
            this.pnlWarning.BackColor = System.Drawing.Color.White;
            this.pnlWarning.Controls.Add(this.llblSetAccount);
            this.pnlWarning.Controls.Add(this.lblSetAccount);
            this.pnlWarning.Controls.Add(this.picSetAccount);
            this.pnlWarning.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlWarning.Location = new System.Drawing.Point(0, 270);
            this.pnlWarning.Name = "pnlWarning";
            this.pnlWarning.Size = new System.Drawing.Size(566, 32);
            this.pnlWarning.TabIndex = 15;
            this.pnlWarning.Visible = false;
            // 
            // llblSetAccount
            // 
            this.llblSetAccount.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(72)))), ((int)(((byte)(54)))));
            this.llblSetAccount.AutoSize = true;
            this.llblSetAccount.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.llblSetAccount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(130)))), ((int)(((byte)(184)))));
            this.llblSetAccount.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.llblSetAccount.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(130)))), ((int)(((byte)(184)))));
            this.llblSetAccount.Location = new System.Drawing.Point(198, 4);
            this.llblSetAccount.Name = "llblSetAccount";
            this.llblSetAccount.Size = new System.Drawing.Size(79, 20);
            this.llblSetAccount.TabIndex = 8;
            this.llblSetAccount.Text = "现在去设置";
            this.llblSetAccount.MouseLeave += new System.EventHandler(this.llblSetAccount_MouseLeave);
            this.llblSetAccount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblSetAccount_LinkClicked);
            this.llblSetAccount.MouseEnter += new System.EventHandler(this.llblSetAccount_MouseEnter);
            // 
            // lblSetAccount
            // 
            this.lblSetAccount.AutoSize = true;
            this.lblSetAccount.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lblSetAccount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.lblSetAccount.Location = new System.Drawing.Point(31, 4);
            this.lblSetAccount.Name = "lblSetAccount";
            this.lblSetAccount.Size = new System.Drawing.Size(167, 20);
            this.lblSetAccount.TabIndex = 7;
            this.lblSetAccount.Text = "请您修改百度账户后重试!";
            // 
            // picSetAccount
            // 
            this.picSetAccount.Image = ((System.Drawing.Image)(resources.GetObject("picSetAccount.Image")));
            this.picSetAccount.Location = new System.Drawing.Point(10, 6);
            this.picSetAccount.Name = "picSetAccount";
            this.picSetAccount.Size = new System.Drawing.Size(16, 16);
            this.picSetAccount.TabIndex = 6;
            this.picSetAccount.TabStop = false;
            // 
            // pnlControl
            // 
            this.pnlControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlControl.AutoScroll = true;
            this.pnlControl.BackColor = System.Drawing.Color.White;
            this.pnlControl.Location = new System.Drawing.Point(8, 30);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(554, 238);
            this.pnlControl.TabIndex = 9;
            // 
            // FrmDownloadAccountInfo
            // 
            this.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(584, 396);
            this.Controls.Add(this.pnlBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDownloadAccountInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "下载账户";
            this.Load += new System.EventHandler(this.FrmDownloadAccountInfo_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmDownloadAccountInfo_FormClosing);
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.pageFirst.ResumeLayout(false);
            this.pageFirst.PerformLayout();
            this.pageSecond.ResumeLayout(false);
            this.pageSecond.PerformLayout();
            this.pnlWarning.ResumeLayout(false);
            this.pnlWarning.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSetAccount)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnPageNext;
        private System.Windows.Forms.Panel pnlBottom;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraTab.XtraTabPage pageFirst;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel;
        private CymeLix.Controls.CheckAccountList checkAccount;
        private DevExpress.XtraTab.XtraTabPage pageSecond;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblNotice;
        private System.Windows.Forms.Panel pnlControl;
        private System.Windows.Forms.Label lblSetAccount;
        private System.Windows.Forms.PictureBox picSetAccount;
        private System.Windows.Forms.LinkLabel llblSetAccount;
        private System.Windows.Forms.Panel pnlWarning;
        private System.Windows.Forms.Label progressLbl;
    }
}
