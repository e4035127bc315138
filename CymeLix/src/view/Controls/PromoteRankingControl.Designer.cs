using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CymeLix.view.Controls
{
    partial class PromoteRankingControl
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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
			this.label5 = new System.Windows.Forms.Label();
			this.txtPosSpecMaxprice = new DevExpress.XtraEditors.TextEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.txtPosSpecMaxprice.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Font = new System.Drawing.Font("微软雅黑", 9.5F);
			this.label5.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
			this.label5.Location = new System.Drawing.Point(80, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(74, 19);
			this.label5.TabIndex = 120;
			this.label5.Text = "最高限价：";
			// 
			// txtPosSpecMaxprice
			// 
			this.txtPosSpecMaxprice.Location = new System.Drawing.Point(155, 4);
			this.txtPosSpecMaxprice.Name = "txtPosSpecMaxprice";
			this.txtPosSpecMaxprice.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 9.5F);
			this.txtPosSpecMaxprice.Properties.Appearance.Options.UseFont = true;
			this.txtPosSpecMaxprice.Properties.Appearance.Options.UseTextOptions = true;
			this.txtPosSpecMaxprice.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.txtPosSpecMaxprice.Properties.Mask.EditMask = "c2";
			this.txtPosSpecMaxprice.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtPosSpecMaxprice.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtPosSpecMaxprice.Properties.NullText = "<各异>";
			this.txtPosSpecMaxprice.Size = new System.Drawing.Size(80, 26);
			this.txtPosSpecMaxprice.TabIndex = 121;
			this.txtPosSpecMaxprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtPosSpecMaxpriceKeyPress);
			this.txtPosSpecMaxprice.TextChanged += new System.EventHandler(this.txtPosSpecMaxprice_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("微软雅黑", 9.5F, System.Drawing.FontStyle.Bold);
			this.label1.Location = new System.Drawing.Point(5, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(74, 19);
			this.label1.TabIndex = 122;
			this.label1.Text = "设置参数：";
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Font = new System.Drawing.Font("微软雅黑", 9.5F);
			this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.linkLabel1.LinkColor = System.Drawing.Color.FromArgb(77, 130, 184);
			this.linkLabel1.Location = new System.Drawing.Point(283, 8);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(191, 19);
			this.linkLabel1.TabIndex = 124;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "您还没有设置竞争对手，请设置";
			this.linkLabel1.Visible = false;
			this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
			// 
			// PromoteRankingControl
			// 
			this.Appearance.BackColor = System.Drawing.Color.FromArgb(235, 236, 239);
			this.Appearance.Font = new System.Drawing.Font("微软雅黑", 9.5F);
			this.Appearance.Options.UseBackColor = true;
			this.Appearance.Options.UseFont = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtPosSpecMaxprice);
			this.Controls.Add(this.label5);
			this.Name = "PromoteRankingControl";
			this.Size = new System.Drawing.Size(503, 35);
			((System.ComponentModel.ISupportInitialize)(this.txtPosSpecMaxprice.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
        private DevExpress.XtraEditors.TextEdit txtPosSpecMaxprice;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel linkLabel1;
    }
}
