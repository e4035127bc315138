/*
 * A one-row editor for a target rank and a maximum price. SetDefaultType and SetMobileType swap
 * the rank list between the PC and mobile sets and record the mode in deviceType. Bid and Ranking
 * read the two editors, returning -404 when an editor is null, and their setters write to the
 * editors. Both editors raise ValueChangedEvent through their EditValueChanged handlers. Key
 * presses in the price box pass through checkNumericFormat before they reach the editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using CymeLix.Utils.Common;
using NorraTor.Function;

namespace CymeLix.view.Controls
{
    /// <summary>
    /// Edits the target rank and the maximum price for the selected items. A null edit value shows
    /// the NullText placeholder, which the Param*Diff methods use when the selected items disagree.
    /// </summary>
    public class PosBidControl : UserControl
    {
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbRank;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.TextEdit txtPosSpecMaxprice;

        private IContainer components = null;
        /// <summary>
        /// Mobile offers ranks 1–6. PC offers 1–13, where 11–13 are right-side slots. The item
        /// values are the codes returned by Ranking.
        /// </summary>
        private ImageComboBoxItem[] MobileItems =
          {
         new ImageComboBoxItem( "第1名（顶部）", 1)
         , new ImageComboBoxItem( "前2名（顶部）", 2)
         , new ImageComboBoxItem(  "前3名（顶部）", 3)
         , new ImageComboBoxItem( "前4名（底部）", 4)
         , new ImageComboBoxItem( "前5名（底部）", 5 )
         , new ImageComboBoxItem(  "前6名（底部）", 6)
        };

        /// <summary>
        /// Same texts and values as the list InitializeComponent loads, so switching back to PC
        /// restores the starting choices.
        /// </summary>
        private ImageComboBoxItem[] PcItems =
         {
         new ImageComboBoxItem( "第1名", 1)
         , new ImageComboBoxItem( "前2名", 2)
         , new ImageComboBoxItem(  "前3名", 3)
         , new ImageComboBoxItem( "前4名", 4)
         , new ImageComboBoxItem( "前5名", 5 )
         , new ImageComboBoxItem(  "前6名", 6)
         , new ImageComboBoxItem(  "前7名", 7)
          , new ImageComboBoxItem(  "前8名", 8)
           , new ImageComboBoxItem(  "前9名", 9)
            , new ImageComboBoxItem(  "前10名", 10)
        , new ImageComboBoxItem(  "右侧第1名", 11)
         , new ImageComboBoxItem(  "右侧前2名", 12)
        , new ImageComboBoxItem(  "右侧前3名", 13)
        };



        /// <summary>
        /// The designer loads the PC list, so 0 matches the initial items. Both setters return
        /// early when already in their mode, so the list is not reloaded.
        /// </summary>
        public int deviceType = 0;//0：PC端，1：移动端

        public PosBidControl()
        {
            InitializeComponent();
        }

        //设置移动端
        public void SetMobileType()
        {
            if (this.deviceType == 1) return;
            this.deviceType = 1;
            // EditValue is not touched here. A rank such as 11 chosen from the PC list stays as
            // the value even though no mobile item has it.
            cmbRank.Properties.Items.Clear();
            cmbRank.Properties.Items.AddRange(MobileItems);
        }
        //设置PC端
        public void SetDefaultType()
        {
            if (this.deviceType == 0) return;
            this.deviceType = 0;
            cmbRank.Properties.Items.Clear();
            cmbRank.Properties.Items.AddRange(PcItems);
        }

        /// <summary>
        /// 参数不一致
        /// </summary>
        public void ParamsDiff()
        {
            // Both editors become null and show "<各异>". Bid and Ranking then read -404 until a
            // value is set again.
            this.cmbRank.EditValue = null;
            this.txtPosSpecMaxprice.EditValue = null;
        }

        /// <summary>
        /// 参数排名不一致
        /// </summary>
        public void ParamRankingDiff()
        {
            this.cmbRank.EditValue = null;
        }
        /// <summary>
        /// 参数价格不一致
        /// </summary>
        public void ParamBidDiff()
        {
            this.txtPosSpecMaxprice.EditValue = null;
        }


        #region [业务实体]
        float bid;
        /// <summary>
        /// 出价
        /// </summary>
        public float Bid
        {
            get
            {
                // -404 means the field is empty. Text that fails to parse gives 0, because
                // TryParse sets its out value to 0 on failure.
                bid = -404;
                // After ParamsDiff or ParamBidDiff, EditValue is null, so the -404 above is
                // returned unchanged.
                if (this.txtPosSpecMaxprice.EditValue != null)
                    float.TryParse(this.txtPosSpecMaxprice.EditValue.ToString(), out bid);
                return bid;
            }
            set
            {
                // This writes Text rather than EditValue, so the editor's numeric "c2" mask
                // formats the value it shows.
                bid = value;
                // Always shown with two decimals, e.g. 1.5 becomes "1.50".
                this.txtPosSpecMaxprice.Text = this.bid.ToString("f2");
            }
        }

        int ranking;
        /// <summary>
        /// 排名 
        /// </summary>
        public int Ranking
        {
            get
            {
                // -404 means no rank is selected. The cast expects a boxed int, which is what the
                // item values are.
                ranking = -404;
                // Both the designer's initial value and the setter store a boxed int, so this cast
                // succeeds for values set in this class.
                if (this.cmbRank.EditValue != null)
                    ranking = (int)this.cmbRank.EditValue;
                return ranking;
            }
            set
            {
                ranking = value;
                // Passing -404 stores -404 rather than null, so the "<各异>" placeholder does not
                // appear.
                this.cmbRank.EditValue = ranking;
            }
        }
        #endregion


        #region [events]
        /// <summary>
        /// Raised on every change, including those made by the Bid and Ranking setters and by the
        /// Param*Diff methods.
        /// </summary>
        public event ValueChangedEventHandler ValueChangedEvent;



        private void cmbRank_EditValueChanged(object sender, EventArgs e)
        {
            if (ValueChangedEvent != null)
            {
                // The delegate carries no arguments, so listeners must read Bid and Ranking again
                // to see the new values.
                ValueChangedEvent();
            }
        }

        private void txtPosSpecMaxprice_EditValueChanged(object sender, EventArgs e)
        {
            if (ValueChangedEvent != null)
            {
                ValueChangedEvent();
            }
        }

        private void txtPosSpecMaxprice_KeyPress(object sender, KeyPressEventArgs e)
        {
            checkNumericFormat(this.txtPosSpecMaxprice, e);
        }

        /// <summary>
        /// Lets through backspace, digits and '.'. A second zero is refused when the text is
        /// exactly "0". Returns true when the key is accepted.
        /// </summary>
        private bool checkNumericFormat(DevExpress.XtraEditors.TextEdit tb, KeyPressEventArgs e)
        {
            // The key starts out rejected. Only the accepting branches clear Handled, and that
            // lets the character through.
            e.Handled = true;
            //退格键
            if (e.KeyChar == 8)
            {
                e.Handled = false;//允许输入    
                return true;
            }
            else if ((e.KeyChar < 48 || e.KeyChar > 57) && e.KeyChar != 46)
            {
                // Codes 48–57 are '0'–'9' and 46 is '.'. A second '.' is not refused by this
                // check.
                return false;
            }
            else if (tb.Text == "0" && 48 == e.KeyChar)
            {
                // For example, "0" followed by 0 is refused, while "0" followed by '.' or by 5 is
                // accepted.
                return false;
            }
            else
            {
                e.Handled = false;//允许输入    
                // Handled was just cleared, so this returns true.
                return !e.Handled;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose. base.Dispose disposes the
            // child editors.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. cmbRank starts at 1 with the PC items, so Ranking reads 1 before any
        /// setter runs. Both change handlers and the KeyPress filter are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.label5 = new System.Windows.Forms.Label();
            this.cmbRank = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.txtPosSpecMaxprice = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbRank.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPosSpecMaxprice.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.label5.Location = new System.Drawing.Point(250, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(74, 19);
            this.label5.TabIndex = 121;
            this.label5.Text = "最高限价：";
            // 
            // cmbRank
            // 
            this.cmbRank.EditValue = 1;
            this.cmbRank.Location = new System.Drawing.Point(83, 4);
            this.cmbRank.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cmbRank.Name = "cmbRank";
            this.cmbRank.Properties.AllowMouseWheel = false;
            this.cmbRank.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.cmbRank.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.cmbRank.Properties.Appearance.Options.UseFont = true;
            this.cmbRank.Properties.Appearance.Options.UseForeColor = true;
            this.cmbRank.Properties.AppearanceDropDown.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(189)))), ((int)(((byte)(227)))));
            this.cmbRank.Properties.AppearanceDropDown.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.cmbRank.Properties.AppearanceDropDown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(60)))), ((int)(((byte)(60)))));
            this.cmbRank.Properties.AppearanceDropDown.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.BackwardDiagonal;
            this.cmbRank.Properties.AppearanceDropDown.Options.UseBackColor = true;
            this.cmbRank.Properties.AppearanceDropDown.Options.UseFont = true;
            this.cmbRank.Properties.AppearanceDropDown.Options.UseForeColor = true;
            this.cmbRank.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbRank.Properties.DropDownItemHeight = 20;
            this.cmbRank.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("第1名", 1, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("前2名", 2, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("前3名", 3, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("前4名", 4, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("前5名", 5, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("前6名", 6, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("前7名", 7, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("前8名", 8, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("前9名", 9, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("前10名", 10, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("右侧第1名", 11, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("右侧前2名", 12, -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("右侧前3名", 13, -1)});
            this.cmbRank.Properties.NullText = "<各异>";
            this.cmbRank.Size = new System.Drawing.Size(111, 26);
            this.cmbRank.TabIndex = 119;
            this.cmbRank.Tag = "false";
            this.cmbRank.EditValueChanged += new System.EventHandler(this.cmbRank_EditValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9.5F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.label1.Location = new System.Drawing.Point(5, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 19);
            this.label1.TabIndex = 122;
            this.label1.Text = "设置参数：";
            // 
            // txtPosSpecMaxprice
            // 
            this.txtPosSpecMaxprice.Location = new System.Drawing.Point(334, 4);
            this.txtPosSpecMaxprice.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtPosSpecMaxprice.Name = "txtPosSpecMaxprice";
            this.txtPosSpecMaxprice.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.txtPosSpecMaxprice.Properties.Appearance.Options.UseFont = true;
            this.txtPosSpecMaxprice.Properties.Appearance.Options.UseTextOptions = true;
            this.txtPosSpecMaxprice.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtPosSpecMaxprice.Properties.Mask.EditMask = "c2";
            this.txtPosSpecMaxprice.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtPosSpecMaxprice.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.txtPosSpecMaxprice.Properties.NullText = "<各异>";
            this.txtPosSpecMaxprice.Size = new System.Drawing.Size(89, 26);
            this.txtPosSpecMaxprice.TabIndex = 120;
            this.txtPosSpecMaxprice.EditValueChanged += new System.EventHandler(this.txtPosSpecMaxprice_EditValueChanged);
            this.txtPosSpecMaxprice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPosSpecMaxprice_KeyPress);
            // 
            // PosBidControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmbRank);
            this.Controls.Add(this.txtPosSpecMaxprice);
            this.Font = new System.Drawing.Font("微软雅黑", 9.5F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "PosBidControl";
            this.Size = new System.Drawing.Size(506, 35);
            ((System.ComponentModel.ISupportInitialize)(this.cmbRank.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPosSpecMaxprice.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
