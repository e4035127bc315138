namespace CymeLix.view
{
    partial class FrmTrackingURL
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

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.firstTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.checkAccount = new CymeLix.Controls.CheckAccountList();
            this.secondTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.pnlControl = new System.Windows.Forms.Panel();
            this.lblProgress = new DevExpress.XtraEditors.LabelControl();
            this.pnlFill = new System.Windows.Forms.Panel();
            this.btnCheckhistory = new DevExpress.XtraEditors.SimpleButton();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraTabControl.SuspendLayout();
            this.firstTabPage.SuspendLayout();
            this.secondTabPage.SuspendLayout();
            this.pnlFill.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Appearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(130)))), ((int)(((byte)(135)))), ((int)(((byte)(144)))));
            this.xtraTabControl.Appearance.Options.UseBorderColor = true;
            this.xtraTabControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.xtraTabControl.Location = new System.Drawing.Point(7, 10);
            this.xtraTabControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.xtraTabControl.LookAndFeel.UseWindowsXPTheme = true;
            this.xtraTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.PaintStyleName = "Office2003";
            this.xtraTabControl.SelectedTabPage = this.firstTabPage;
            this.xtraTabControl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.xtraTabControl.Size = new System.Drawing.Size(798, 342);
            this.xtraTabControl.TabIndex = 12;
            this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.firstTabPage,
            this.secondTabPage});
            this.xtraTabControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xtraTabControl_KeyDown);
            // 
            // firstTabPage
            // 
            this.firstTabPage.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.firstTabPage.Appearance.PageClient.Options.UseBackColor = true;
            this.firstTabPage.Controls.Add(this.labelControl1);
            this.firstTabPage.Controls.Add(this.checkAccount);
            this.firstTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.firstTabPage.Name = "firstTabPage";
            this.firstTabPage.Size = new System.Drawing.Size(796, 340);
            this.firstTabPage.Text = "firstTabPage";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelControl1.Location = new System.Drawing.Point(10, 10);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(168, 20);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "请选择您要下载的媒体账户";
            // 
            // checkAccount
            // 
            this.checkAccount.AutoScroll = true;
            this.checkAccount.BackColor = System.Drawing.Color.White;
            this.checkAccount.Check = false;
            this.checkAccount.Location = new System.Drawing.Point(13, 34);
            this.checkAccount.Name = "checkAccount";
            this.checkAccount.Size = new System.Drawing.Size(774, 296);
            this.checkAccount.TabIndex = 0;
            // 
            // secondTabPage
            // 
            this.secondTabPage.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.secondTabPage.Appearance.PageClient.Options.UseBackColor = true;
            this.secondTabPage.Controls.Add(this.pnlControl);
            this.secondTabPage.Controls.Add(this.lblProgress);
            this.secondTabPage.Name = "secondTabPage";
            this.secondTabPage.Size = new System.Drawing.Size(796, 340);
            this.secondTabPage.Text = "secondTabPage";
            // 
            // pnlControl
            // 
            this.pnlControl.Location = new System.Drawing.Point(8, 30);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(774, 297);
            this.pnlControl.TabIndex = 0;
            // 
            // lblProgress
            // 
            this.lblProgress.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lblProgress.Location = new System.Drawing.Point(10, 10);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(56, 20);
            this.lblProgress.TabIndex = 30;
            this.lblProgress.Text = "进度状态";
            // 
            // pnlFill
            // 
            this.pnlFill.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.pnlFill.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlFill.Controls.Add(this.xtraTabControl);
            this.pnlFill.Controls.Add(this.btnCheckhistory);
            this.pnlFill.Controls.Add(this.btnNext);
            this.pnlFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFill.Location = new System.Drawing.Point(0, 0);
            this.pnlFill.Name = "pnlFill";
            this.pnlFill.Size = new System.Drawing.Size(814, 404);
            this.pnlFill.TabIndex = 13;
            // 
            // btnCheckhistory
            // 
            this.btnCheckhistory.AllowFocus = false;
            this.btnCheckhistory.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.btnCheckhistory.Appearance.Options.UseFont = true;
            this.btnCheckhistory.Location = new System.Drawing.Point(614, 368);
            this.btnCheckhistory.Name = "btnCheckhistory";
            this.btnCheckhistory.Size = new System.Drawing.Size(108, 26);
            this.btnCheckhistory.TabIndex = 11;
            this.btnCheckhistory.Text = "查看上传记录";
            this.btnCheckhistory.Visible = false;
            this.btnCheckhistory.Click += new System.EventHandler(this.btnCheckhistory_Click);
            // 
            // btnNext
            // 
            this.btnNext.AllowFocus = false;
            this.btnNext.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.btnNext.Appearance.Options.UseFont = true;
            this.btnNext.Location = new System.Drawing.Point(728, 368);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(76, 26);
            this.btnNext.TabIndex = 10;
            this.btnNext.Text = "开始";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // FrmTrackingURL
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Appearance.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(814, 404);
            this.Controls.Add(this.pnlFill);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTrackingURL";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自动添加追踪代码";
            this.Load += new System.EventHandler(this.FrmTrackingURL_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmTrackingURL_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraTabControl.ResumeLayout(false);
            this.firstTabPage.ResumeLayout(false);
            this.firstTabPage.PerformLayout();
            this.secondTabPage.ResumeLayout(false);
            this.secondTabPage.PerformLayout();
            this.pnlFill.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

       

    }
}
