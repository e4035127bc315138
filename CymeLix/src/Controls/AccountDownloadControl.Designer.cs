namespace CymeLix.Controls
{
    partial class AccountDownloadControl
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountDownloadControl));
            this.lblAccName = new System.Windows.Forms.Label();
            this.prgDownAccount = new DevExpress.XtraEditors.ProgressBarControl();
            this.lblInfo = new System.Windows.Forms.Label();
            this.picDownLoadInfo = new System.Windows.Forms.PictureBox();
            this.llblCancel = new System.Windows.Forms.LinkLabel();
            this.pnlPic = new System.Windows.Forms.Panel();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.pnlWaiting = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.lblWaiting = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.prgDownAccount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDownLoadInfo)).BeginInit();
            this.pnlPic.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            this.pnlWaiting.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblAccName
            // 
            this.lblAccName.AutoSize = true;
            this.lblAccName.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblAccName.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblAccName.Location = new System.Drawing.Point(0, 1);
            this.lblAccName.Name = "lblAccName";
            this.lblAccName.Size = new System.Drawing.Size(90, 20);
            this.lblAccName.TabIndex = 0;
            this.lblAccName.Text = "lblAccName";
            // 
            // prgDownAccount
            // 
            this.prgDownAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prgDownAccount.EditValue = 5;
            this.prgDownAccount.Location = new System.Drawing.Point(0, 3);
            this.prgDownAccount.Name = "prgDownAccount";
            this.prgDownAccount.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.prgDownAccount.Properties.LookAndFeel.UseWindowsXPTheme = true;
            this.prgDownAccount.Size = new System.Drawing.Size(224, 18);
            this.prgDownAccount.TabIndex = 3;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.lblInfo.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblInfo.Location = new System.Drawing.Point(21, 1);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(219, 20);
            this.lblInfo.TabIndex = 8;
            this.lblInfo.Text = "下载失败！无法连接百度服务器。";
            // 
            // picDownLoadInfo
            // 
            this.picDownLoadInfo.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.picDownLoadInfo.Image = ((System.Drawing.Image)(resources.GetObject("picDownLoadInfo.Image")));
            this.picDownLoadInfo.Location = new System.Drawing.Point(0, 3);
            this.picDownLoadInfo.Name = "picDownLoadInfo";
            this.picDownLoadInfo.Size = new System.Drawing.Size(16, 16);
            this.picDownLoadInfo.TabIndex = 10;
            this.picDownLoadInfo.TabStop = false;
            // 
            // llblCancel
            // 
            this.llblCancel.ActiveLinkColor = System.Drawing.Color.FromArgb(209, 72, 54);
            this.llblCancel.AutoSize = true;
            this.llblCancel.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.llblCancel.ForeColor = System.Drawing.Color.FromArgb(77, 130, 184);
            this.llblCancel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.llblCancel.LinkColor = System.Drawing.Color.FromArgb(77, 130, 184);
            this.llblCancel.Location = new System.Drawing.Point(253, 1);
            this.llblCancel.Name = "llblCancel";
            this.llblCancel.Size = new System.Drawing.Size(37, 20);
            this.llblCancel.TabIndex = 11;
            this.llblCancel.Text = "取消";
            this.llblCancel.Enter += new System.EventHandler(this.llblCancel_Enter);
            // 
            // pnlPic
            // 
            this.pnlPic.Controls.Add(this.lblInfo);
            this.pnlPic.Controls.Add(this.picDownLoadInfo);
            this.pnlPic.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlPic.Location = new System.Drawing.Point(240, 0);
            this.pnlPic.Name = "pnlPic";
            this.pnlPic.Size = new System.Drawing.Size(293, 22);
            this.pnlPic.TabIndex = 12;
            // 
            // pnlProgress
            // 
            this.pnlProgress.Controls.Add(this.prgDownAccount);
            this.pnlProgress.Controls.Add(this.llblCancel);
            this.pnlProgress.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlProgress.Location = new System.Drawing.Point(240, 0);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(293, 22);
            this.pnlProgress.TabIndex = 13;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "DownLoadError.png");
            this.imageList.Images.SetKeyName(1, "DownLoadCancel.png");
            this.imageList.Images.SetKeyName(2, "DownLoadComplete.png");
            this.imageList.Images.SetKeyName(3, "Warning.png");
            // 
            // pnlWaiting
            // 
            this.pnlWaiting.Controls.Add(this.linkLabel1);
            this.pnlWaiting.Controls.Add(this.lblWaiting);
            this.pnlWaiting.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlWaiting.Location = new System.Drawing.Point(240, 0);
            this.pnlWaiting.Name = "pnlWaiting";
            this.pnlWaiting.Size = new System.Drawing.Size(293, 22);
            this.pnlWaiting.TabIndex = 14;
            // 
            // linkLabel1
            // 
            this.linkLabel1.ActiveLinkColor = System.Drawing.Color.FromArgb(209, 72, 54);
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkLabel1.ForeColor = System.Drawing.Color.FromArgb(77, 130, 184);
            this.linkLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.linkLabel1.LinkColor = System.Drawing.Color.FromArgb(77, 130, 184);
            this.linkLabel1.Location = new System.Drawing.Point(253, 1);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(37, 20);
            this.linkLabel1.TabIndex = 12;
            this.linkLabel1.Text = "取消";
            this.linkLabel1.Enter += new System.EventHandler(this.llblCancel_Enter);
            // 
            // lblWaiting
            // 
            this.lblWaiting.AutoSize = true;
            this.lblWaiting.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblWaiting.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.lblWaiting.Location = new System.Drawing.Point(4, 1);
            this.lblWaiting.Name = "lblWaiting";
            this.lblWaiting.Size = new System.Drawing.Size(60, 20);
            this.lblWaiting.TabIndex = 8;
            this.lblWaiting.Text = "排队中...";
            // 
            // AccountDownloadControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlWaiting);
            this.Controls.Add(this.pnlPic);
            this.Controls.Add(this.pnlProgress);
            this.Controls.Add(this.lblAccName);
            this.ForeColor = System.Drawing.Color.White;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AccountDownloadControl";
            this.Size = new System.Drawing.Size(537, 22);
            ((System.ComponentModel.ISupportInitialize)(this.prgDownAccount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDownLoadInfo)).EndInit();
            this.pnlPic.ResumeLayout(false);
            this.pnlPic.PerformLayout();
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgress.PerformLayout();
            this.pnlWaiting.ResumeLayout(false);
            this.pnlWaiting.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblAccName;
        private DevExpress.XtraEditors.ProgressBarControl prgDownAccount;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.PictureBox picDownLoadInfo;
        private System.Windows.Forms.LinkLabel llblCancel;
        private System.Windows.Forms.Panel pnlPic;
        private System.Windows.Forms.Panel pnlProgress;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Panel pnlWaiting;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label lblWaiting;
    }
}
