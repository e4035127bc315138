namespace CymeLix.view.Controls
{
    partial class SpecifyBidControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecifyBidControl));
            this.label1 = new System.Windows.Forms.Label();
            this.spineEditPriceSpec = new DevExpress.XtraEditors.SpinEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labObjectiveBid = new System.Windows.Forms.Label();
            this.labToolTip = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errLab = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.spineEditPriceSpec.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.label1.Location = new System.Drawing.Point(80, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 19);
            this.label1.TabIndex = 121;
            this.label1.Text = "调整为:";
            // 
            // spineEditPriceSpec
            // 
            this.spineEditPriceSpec.Cursor = System.Windows.Forms.Cursors.Default;
            this.spineEditPriceSpec.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spineEditPriceSpec.Location = new System.Drawing.Point(153, 4);
            this.spineEditPriceSpec.Name = "spineEditPriceSpec";
            this.spineEditPriceSpec.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.spineEditPriceSpec.Properties.Appearance.Options.UseFont = true;
            this.spineEditPriceSpec.Properties.Appearance.Options.UseTextOptions = true;
            this.spineEditPriceSpec.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.spineEditPriceSpec.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spineEditPriceSpec.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.spineEditPriceSpec.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spineEditPriceSpec.Properties.Mask.EditMask = "c2";
            this.spineEditPriceSpec.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spineEditPriceSpec.Properties.MaxValue = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.spineEditPriceSpec.Properties.NullText = "<各异>";
            this.spineEditPriceSpec.Size = new System.Drawing.Size(80, 26);
            this.spineEditPriceSpec.TabIndex = 122;
            this.spineEditPriceSpec.EditValueChanged += new System.EventHandler(this.spineEditPriceSpec_EditValueChanged);
            this.spineEditPriceSpec.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpineEditPriceSpecKeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 9.5F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(5, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 19);
            this.label2.TabIndex = 123;
            this.label2.Text = "设置参数：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.label3.Location = new System.Drawing.Point(288, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(143, 19);
            this.label3.TabIndex = 124;
            this.label3.Text = "PC端出价相应调整为：";
            this.label3.Visible = false;
            // 
            // labObjectiveBid
            // 
            this.labObjectiveBid.AutoSize = true;
            this.labObjectiveBid.BackColor = System.Drawing.Color.Transparent;
            this.labObjectiveBid.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.labObjectiveBid.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.labObjectiveBid.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labObjectiveBid.Location = new System.Drawing.Point(455, 8);
            this.labObjectiveBid.Name = "labObjectiveBid";
            this.labObjectiveBid.Size = new System.Drawing.Size(44, 19);
            this.labObjectiveBid.TabIndex = 128;
            this.labObjectiveBid.Text = "10.00";
            this.labObjectiveBid.Visible = false;
            // 
            // labToolTip
            // 
            this.labToolTip.AutoSize = true;
            this.labToolTip.Image = ((System.Drawing.Image)(resources.GetObject("labToolTip.Image")));
            this.labToolTip.Location = new System.Drawing.Point(428, 8);
            this.labToolTip.Name = "labToolTip";
            this.labToolTip.Size = new System.Drawing.Size(25, 19);
            this.labToolTip.TabIndex = 129;
            this.labToolTip.Text = "    ";
            this.toolTip1.SetToolTip(this.labToolTip, "移动端出价与PC端出价的关系\r\n移动端出价=PC端出价×移动出价比例，\r\n修改移动端出价会更改相应的PC端出价。\r\n您可以在计划层级修改移动出价比例设置。");
            this.labToolTip.Visible = false;
            // 
            // errLab
            // 
            this.errLab.AutoSize = true;
            this.errLab.Location = new System.Drawing.Point(292, 8);
            this.errLab.Name = "errLab";
            this.errLab.Size = new System.Drawing.Size(144, 19);
            this.errLab.TabIndex = 130;
            this.errLab.Text = "PC端出价不能小于0.01";
            this.errLab.Visible = false;
            // 
            // SpecifyBidControl
            // 
            this.Appearance.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.errLab);
            this.Controls.Add(this.labToolTip);
            this.Controls.Add(this.labObjectiveBid);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.spineEditPriceSpec);
            this.Controls.Add(this.label1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "SpecifyBidControl";
            this.Size = new System.Drawing.Size(538, 35);
            ((System.ComponentModel.ISupportInitialize)(this.spineEditPriceSpec.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SpinEdit spineEditPriceSpec;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labObjectiveBid;
        private System.Windows.Forms.Label labToolTip;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label errLab;
    }
}
