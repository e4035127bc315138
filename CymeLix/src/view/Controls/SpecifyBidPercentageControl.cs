/*
 * Shows a one-row editor for a bid adjustment percentage, next to the resulting target bid and, in
 * mobile layout, the matching PC bid. The owner pushes amounts in through ObjectiveBid and
 * PCPriceNum. Each stores the raw value and shows clamped currency text. The owner reads the
 * user's choice back through PriceRange, which re-reads the spin editor on every call. Each edit
 * raises ValueChangedEvent, and key presses pass through checkNumericFormat first. SetDefaultType
 * and SetMobileType swap captions and visibility, and ParamsDiff blanks the editor when several
 * selections disagree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace CymeLix.view.Controls
{
    /// <summary>
    /// 调价幅度
    /// </summary>
    public class SpecifyBidPercentageControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Raised from the spin editor's EditValueChanged handler with no arguments, so subscribers
        /// must query the control's properties for the new value.
        /// </summary>
        public event ValueChangedEventHandler ValueChangedEvent;
        public event DeleteStrategyEventHandler DeleteStrategyEvent;
        /// <summary>
        /// deviceType is 0 for the desktop layout and 1 for the mobile layout; SetMobileType uses
        /// it to skip work when already mobile.
        /// </summary>
        private int deviceType = 0; // 0-pc 1-mobile
        /// <summary>
        /// Holds whatever PriceRatio was last given, and -1 before any assignment.
        /// </summary>
        private float priceRatio = -1f;
        /// <summary>
        /// Overwritten by every PriceRange get, so it holds the last value read or written.
        /// </summary>
        private float priceRange;
        private float objectiveBid;
        private float pcPriceNum;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SpinEdit spineEditPriceSpec;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelobjectiveBid;
        private System.Windows.Forms.Label labObjectiveBid;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labPCPrice;
        private System.Windows.Forms.Label labPCPriceNum;
        private System.Windows.Forms.Label labToolTip;
        private System.Windows.Forms.ToolTip toolTip1;

        public SpecifyBidPercentageControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs unconditionally, unlike SetMobileType. It does not make label2 visible again, so a
        /// label hidden by SetObjectPriceVisible(false) stays hidden.
        /// </summary>
        public void SetDefaultType()
        {
            deviceType = 0;
            this.label2.Text = "目标出价：";
            this.labPCPrice.Visible = false;
            this.labPCPriceNum.Visible = false;
            this.labToolTip.Visible = false;

            // The bid label moves back to its desktop position because SetMobileType shifts it
            // right to fit the longer caption.
            this.labObjectiveBid.Location = new System.Drawing.Point(330, 8);
        }

        /// <summary>
        /// Because of the early return, a second call after SetObjectPriceVisible(false) will not
        /// re-show the mobile labels.
        /// </summary>
        public void SetMobileType()
        {
            // Repeated calls return early so the labels are not reset on every refresh.
            if (deviceType == 1)
                return;
            deviceType = 1;
            this.label2.Text = "移动出价调整为：";

            this.label2.Visible = true; 
            this.labPCPrice.Visible = true; 
            this.labPCPriceNum.Visible = true;
            this.labToolTip.Visible = true;

            this.labObjectiveBid.Location = new System.Drawing.Point(360, 8);
        }

        /// <summary>
        /// 多个调幅不一致时，清空控件设置
        /// </summary>
        public void ParamsDiff()
        {
            // A null EditValue makes the spin editor show its NullText, and PriceRange then reads
            // as -404.
            spineEditPriceSpec.EditValue = null;
        }

        public float PriceRange
        {
            get
            {
                // -404 is returned when the editor is empty or its value does not parse, so
                // callers must treat it as "no single value".
                priceRange = -404;
                // The null check must come before ToString. If TryParse fails it writes 0 into
                // priceRange, so an unparsable non-null value comes back as 0. Only a null
                // EditValue yields -404.
                if (spineEditPriceSpec.EditValue != null)
                    float.TryParse(this.spineEditPriceSpec.EditValue.ToString(), out priceRange);
                return priceRange;
            }
            set
            {
                // The text is written with current-culture formatting, which the getter's TryParse
                // later reads back.
                priceRange = value;
                // Only the editor text is set; the getter ignores the stored field and re-reads
                // the editor each time.
                this.spineEditPriceSpec.Text = this.priceRange.ToString();
            }
        }

        /// <summary>
        /// Passing true also reveals the PC price labels and tooltip icon, even in the desktop
        /// layout where SetDefaultType hid them.
        /// </summary>
        public void SetObjectPriceVisible(bool IsVisible)
        {
            this.label2.Visible = IsVisible;
            this.labObjectiveBid.Visible = IsVisible;

            this.labPCPrice.Visible = IsVisible;
            this.labPCPriceNum.Visible = IsVisible;
            this.labToolTip.Visible = IsVisible;
        }

        /// <summary>
        /// Setting this bypasses the clamping done by ObjectiveBid and leaves the objectiveBid
        /// field unchanged.
        /// </summary>
        public string ObjectiveBidText
        {
            get
            {
                return this.labObjectiveBid.Text;
            }
            set
            {
                this.labObjectiveBid.Text = value;
            }
        }

        public float ObjectiveBid
        {
            get
            {
                return this.objectiveBid;
            }
            set
            {
                // The raw value is kept in the field; only the label shows the clamped amount.
                this.objectiveBid = value;
                float myValue = value;
                // Zero and negative values are shown unclamped; positive values are held between
                // MinPrice and 999.99, so 1200 shows as 999.99 in currency format.
                if (myValue > 0)
                {
                    // MinPrice is read from the CustomSetting singleton on every set. For example,
                    // if MinPrice were 0.1, a value of 0.03 would be shown as 0.10 in currency
                    // format.
                    if (myValue < (float)Utils.Common.CustomSetting.GetInstance().MinPrice)
                        myValue = (float)Utils.Common.CustomSetting.GetInstance().MinPrice;
                    else if (myValue > 999.99f)
                        myValue = 999.99f;
                }
                // "c2" formats as currency for the current culture with two decimals.
                this.labObjectiveBid.Text = myValue.ToString("c2");
            }
        }


        public float PriceRatio
        {
            get
            {
                return this.priceRatio;
            }
            set
            {
                this.priceRatio = value;
            }
        }

        /// <summary>
        /// Getter returns the raw value assigned, not the clamped amount shown in labPCPriceNum.
        /// </summary>
        public float PCPriceNum
        {
            get
            {
                return this.pcPriceNum;
            }
            set
            {
                this.pcPriceNum = value;
                float myValue = value;
                // Same clamping as ObjectiveBid: the field keeps the raw value, the label shows a
                // value between MinPrice and 999.99.
                if (myValue > 0)
                {
                    if (myValue < (float)Utils.Common.CustomSetting.GetInstance().MinPrice)
                        myValue = (float)Utils.Common.CustomSetting.GetInstance().MinPrice;
                    else if (myValue > 999.99f)
                        myValue = 999.99f;
                }
                this.labPCPriceNum.Text = myValue.ToString("c2");
            }
        }

        private void txtStrategy_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (this.DeleteStrategyEvent != null)
            {
                DeleteStrategyEvent();
            }
        }

        private void spineEditPriceSpec_EditValueChanged(object sender, EventArgs e)
        {
            if (this.ValueChangedEvent != null)
            {
                ValueChangedEvent();
            }
        }

        /// <summary>
        /// Checks the text already in the editor before the pressed key is applied, not the text
        /// that would result. For example, with "1200%" in the editor every key except Backspace is
        /// blocked, while "50" lets the key through.
        /// </summary>
        private bool checkNumericFormat(DevExpress.XtraEditors.TextEdit tb, KeyPressEventArgs e)
        {
            // Every key is blocked unless one of the checks below lets it through.
            e.Handled = true;
            // 0x8 is Backspace, which is always allowed so the user can delete.
            if (e.KeyChar == 0x8)
            {
                e.Handled = false;
                return true;
            }
            // The text before any '%' must be an integer from -95 to 1000; text that does not
            // parse (such as an empty editor) lets the key through.
            int percent;
            // Only the part before the first '%' is parsed. AllowThousands accepts "1,000", and
            // "-96%" gives -96, below -95, so the key is refused.
            if (int.TryParse(tb.Text.Split('%')[0], NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out percent) && ((percent > 1000) || (percent < -95)))
            {
                return false;
            }
            else
            {
                e.Handled = false;
            }
            // Reached only when the key was allowed, so this returns true.
            return !e.Handled;
        }

        private void spineEditPriceSpec_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The return value is unused; only e.Handled decides whether the key reaches the
            // editor.
            this.checkNumericFormat(this.spineEditPriceSpec, e);
        }

        /// <summary>
        /// Disposing components also releases toolTip1, which was created with that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Configures the spin editor's start value, increment, min and max, and percentage mask.
        /// It sets NullText, which appears when ParamsDiff clears the value. It also wires the
        /// editor's EditValueChanged and KeyPress handlers before adding the labels.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecifyBidPercentageControl));
            this.spineEditPriceSpec = new DevExpress.XtraEditors.SpinEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.labelobjectiveBid = new System.Windows.Forms.Label();
            this.labObjectiveBid = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labPCPrice = new System.Windows.Forms.Label();
            this.labPCPriceNum = new System.Windows.Forms.Label();
            this.labToolTip = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.spineEditPriceSpec.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // spineEditPriceSpec
            // 
            this.spineEditPriceSpec.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spineEditPriceSpec.Location = new System.Drawing.Point(155, 4);
            this.spineEditPriceSpec.Name = "spineEditPriceSpec";
            this.spineEditPriceSpec.Properties.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.spineEditPriceSpec.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.spineEditPriceSpec.Properties.Appearance.Options.UseBackColor = true;
            this.spineEditPriceSpec.Properties.Appearance.Options.UseFont = true;
            this.spineEditPriceSpec.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spineEditPriceSpec.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spineEditPriceSpec.Properties.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.spineEditPriceSpec.Properties.Mask.EditMask = "p0";
            this.spineEditPriceSpec.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spineEditPriceSpec.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.spineEditPriceSpec.Properties.MinValue = new decimal(new int[] {
            95,
            0,
            0,
            -2147352576});
            this.spineEditPriceSpec.Properties.NullText = "<各异>";
            this.spineEditPriceSpec.Size = new System.Drawing.Size(80, 26);
            this.spineEditPriceSpec.TabIndex = 125;
            this.spineEditPriceSpec.EditValueChanged += new System.EventHandler(this.spineEditPriceSpec_EditValueChanged);
            this.spineEditPriceSpec.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.spineEditPriceSpec_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.label2.Location = new System.Drawing.Point(250, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 19);
            this.label2.TabIndex = 126;
            this.label2.Text = "目标出价：";
            // 
            // labelobjectiveBid
            // 
            this.labelobjectiveBid.AutoSize = true;
            this.labelobjectiveBid.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.labelobjectiveBid.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.labelobjectiveBid.Location = new System.Drawing.Point(80, 8);
            this.labelobjectiveBid.Name = "labelobjectiveBid";
            this.labelobjectiveBid.Size = new System.Drawing.Size(74, 19);
            this.labelobjectiveBid.TabIndex = 0;
            this.labelobjectiveBid.Text = "调价幅度：";
            // 
            // labObjectiveBid
            // 
            this.labObjectiveBid.AutoSize = true;
            this.labObjectiveBid.BackColor = System.Drawing.Color.Transparent;
            this.labObjectiveBid.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.labObjectiveBid.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.labObjectiveBid.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labObjectiveBid.Location = new System.Drawing.Point(330, 8);
            this.labObjectiveBid.Name = "labObjectiveBid";
            this.labObjectiveBid.Size = new System.Drawing.Size(44, 19);
            this.labObjectiveBid.TabIndex = 127;
            this.labObjectiveBid.Text = "10.00";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 9.5F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(5, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 19);
            this.label3.TabIndex = 128;
            this.label3.Text = "设置参数：";
            // 
            // labPCPrice
            // 
            this.labPCPrice.AutoSize = true;
            this.labPCPrice.ForeColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.labPCPrice.Location = new System.Drawing.Point(408, 7);
            this.labPCPrice.Name = "labPCPrice";
            this.labPCPrice.Size = new System.Drawing.Size(143, 19);
            this.labPCPrice.TabIndex = 129;
            this.labPCPrice.Text = "PC端出价相应调整为：";
            this.labPCPrice.Visible = false;
            // 
            // labPCPriceNum
            // 
            this.labPCPriceNum.AutoSize = true;
            this.labPCPriceNum.BackColor = System.Drawing.Color.Transparent;
            this.labPCPriceNum.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.labPCPriceNum.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            this.labPCPriceNum.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labPCPriceNum.Location = new System.Drawing.Point(585, 7);
            this.labPCPriceNum.Name = "labPCPriceNum";
            this.labPCPriceNum.Size = new System.Drawing.Size(44, 19);
            this.labPCPriceNum.TabIndex = 127;
            this.labPCPriceNum.Text = "10.00";
            this.labPCPriceNum.Visible = false;
            // 
            // labToolTip
            // 
            this.labToolTip.AutoSize = true;
            this.labToolTip.Image = ((System.Drawing.Image)(resources.GetObject("labToolTip.Image")));
            this.labToolTip.Location = new System.Drawing.Point(549, 8);
            this.labToolTip.Name = "labToolTip";
            this.labToolTip.Size = new System.Drawing.Size(25, 19);
            this.labToolTip.TabIndex = 130;
            this.labToolTip.Text = "    ";
            this.toolTip1.SetToolTip(this.labToolTip, "移动端出价与PC端出价的关系\r\n移动端出价=PC端出价×移动出价比例，\r\n修改移动端出价会更改相应的PC端出价。\r\n您可以在计划层级修改移动出价比例设置。");
            this.labToolTip.Visible = false;
            // 
            // SpecifyBidPercentageControl
            // 
            this.Appearance.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.labToolTip);
            this.Controls.Add(this.labPCPrice);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labPCPriceNum);
            this.Controls.Add(this.labObjectiveBid);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.spineEditPriceSpec);
            this.Controls.Add(this.labelobjectiveBid);
            this.Name = "SpecifyBidPercentageControl";
            this.Size = new System.Drawing.Size(653, 35);
            ((System.ComponentModel.ISupportInitialize)(this.spineEditPriceSpec.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
