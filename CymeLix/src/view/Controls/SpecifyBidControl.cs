/*
 * Lets the user enter a bid in a spin editor and, in mobile mode, shows the matching PC bid,
 * computed as the bid divided by PriceRatio. SetDefaultType or SetMobileType chooses the mode by
 * setting deviceType, changing the label text and moving the editor. deviceType and PriceRatio
 * then steer the Bid setter, SetObjectPriceVisible and the value-changed handler. Editing the
 * value recomputes and clamps the PC figure, then raises ValueChangedEvent and
 * SpecifyValueChangedEvent. Key presses are filtered to digits, dot and backspace.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
namespace CymeLix.view.Controls
{
    public partial class SpecifyBidControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Only the value 1, set by SetMobileType, turns on the PC-bid computation in the Bid
        /// setter and in SetObjectPriceVisible.
        /// </summary>
        public int deviceType = 0;   //0默认，1移动

        #region  事件

        public event ValueChangedEventHandler ValueChangedEvent;
        public event DeleteStrategyEventHandler DeleteStrategyEvent;
        public event SpecifyValueChangedEventHandler SpecifyValueChangedEvent;

        #endregion

        #region 属性
        /// <summary>
        /// Starts at -1, below every 0.1 threshold used here, so no PC bid is derived until a ratio
        /// is assigned.
        /// </summary>
        private float priceRatio=-1;
        public float PriceRatio
        {
            get
            {
                return priceRatio;
            }
            set
            {
                priceRatio = value;
            }
        }
        private float bid = 0;
        public float Bid
        {
            get
            {
                // Returns -404 when the editor is empty, for example after ParamsDiff. If the text
                // does not parse, float.TryParse leaves 0 instead.
                this.bid = -404;
                if (this.spineEditPriceSpec.EditValue != null)
                    float.TryParse(this.spineEditPriceSpec.EditValue.ToString(), out bid);
                return this.bid;
            }
            set
            {
                this.bid = value;
                // Values from 0 up to but not including 0.01 snap to 0, so 0.005 becomes 0.
                // Negative values pass through unchanged.
                if (this.bid>=0&&this.bid < 0.01)
                {
                    this.bid = 0;
                }
                this.spineEditPriceSpec.Text = this.bid.ToString();
                if (this.deviceType == 1)
                {
                    // Bid is read back from the editor here, so the check uses the parsed text.
                    // For example, a bid of 1.2 with a ratio of 1.5 shows 0.80 in currency format.
                    if (this.Bid > 0 && this.PriceRatio > 0.1)
                    {
                        labObjectiveBid.Text = (this.Bid / this.PriceRatio).ToString("c2");

                        labObjectiveBid.Visible = true;
                        label3.Text = "PC端出价相应调整为";
                        labToolTip.Visible = true;
                    }
                    else
                    {
                        labObjectiveBid.Visible = false;
                        label3.Text = "移动端出价过低，请加价";
                        labToolTip.Visible = false;
                    }
                }
            }
        }

        #endregion

        public SpecifyBidControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 设置为网民计划类型的文案
        /// </summary>
        public void SetDefaultType()
        {
            this.deviceType = 0;
            this.label1.Text = "调整为：";
            this.label3.Visible = false;

            this.labObjectiveBid.Visible = false;
            this.labToolTip.Visible = false;

            // Default mode leaves a 22-pixel gap after label1, whose width follows its new text.
            // Mobile mode places the editor directly after the label.
            this.spineEditPriceSpec.Location = new System.Drawing.Point(label1.Location.X + label1.Width + 22, this.spineEditPriceSpec.Location.Y);
        }

        /// <summary>
        /// 设置为移动计划类型文案
        /// </summary>
        public void SetMobileType()
        {
            this.deviceType = 1;
            this.label1.Text = "移动出价调整为：";
            this.label3.Visible = true;

            this.labToolTip.Visible = true;
            this.labObjectiveBid.Visible = true;

            this.spineEditPriceSpec.Location = new System.Drawing.Point(label1.Location.X + label1.Width, this.spineEditPriceSpec.Location.Y);
        }

        #region 生命周期内调用

        public void ParamsDiff()
        {
            // Clearing EditValue shows the NullText placeholder and makes Bid report -404.
            this.spineEditPriceSpec.EditValue = null;
        }

        /// <summary>
        /// 设置移动端出价对应的原始的电脑端出价的Label的可视性
        /// </summary>
        /// <param name="isVisible"></param>
        public void SetObjectPriceVisible(bool isVisible)
        {
            this.label3.Visible = isVisible;
            this.labToolTip.Visible = isVisible;
            this.labObjectiveBid.Visible = isVisible;
            // In mobile mode the visibility just set is overridden. Even when isVisible is true, a
            // non-positive bid or a ratio of 0.1 or less hides the PC bid and shows the
            // raise-your-bid message.
            if (this.deviceType == 1)
            {
                if (this.Bid > 0 && this.PriceRatio > 0.1)
                {
                    labObjectiveBid.Text = (this.Bid / this.PriceRatio).ToString("c2");
                    labObjectiveBid.Visible = true;
                    label3.Text = "PC端出价相应调整为";
                    labToolTip.Visible = true;
                }
                else
                {
                    labObjectiveBid.Visible = false;
                    label3.Text = "移动端出价过低，请加价";
                    labToolTip.Visible = false;
                }
            }
        }

        /// <summary>
        /// 设置“电脑出价小于0.01”的错误提示的可见性
        /// </summary>
        /// <param name="isVisible"></param>
        public void SetLittleThanMinPriceErrorTipVisible(bool isVisible)
        {
            this.errLab.Visible = isVisible;
        }
        #endregion

        private void txtStrategy_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (DeleteStrategyEvent != null)
            {
                DeleteStrategyEvent();
            }
        }

        private void spineEditPriceSpec_EditValueChanged(object sender, EventArgs e)
        {
            // Nothing runs, not even the label update or SpecifyValueChangedEvent, unless
            // ValueChangedEvent has a subscriber.
            if (ValueChangedEvent != null)
            {
                if (this.deviceType == 1) 
                {
                    if (this.priceRatio >= 0.1)
                        this.SetObjectPriceVisible(true);
                }
                if (this.Bid > 0 && this.PriceRatio >= 0.1)
                {
                    var objectBid = this.Bid / this.PriceRatio;
                    if (objectBid > 0)
                    {
                        // Clamps the derived PC bid to the range from MinPrice to 999.99. For
                        // example, a bid of 0.05 at a ratio of 10 gives 0.005, which is raised to
                        // MinPrice.
                        if (objectBid < (float)CymeLix.Utils.Common.CustomSetting.GetInstance().MinPrice)
                            objectBid = (float)CymeLix.Utils.Common.CustomSetting.GetInstance().MinPrice;
                        else if (objectBid > 999.99f)
                            objectBid = 999.99f;
                    }
                    this.labObjectiveBid.Text = objectBid.ToString("c2");
                }
                ValueChangedEvent();
                if (SpecifyValueChangedEvent != null)
                {
                    SpecifyValueChangedEvent();
                }
            }
        }

        /// <summary>
        /// Accepts backspace, digits and '.', and rejects a '0' typed when the text is exactly "0".
        /// The caller ignores the return value and relies only on e.Handled.
        /// </summary>
        private bool checkNumericFormat(DevExpress.XtraEditors.TextEdit tb, KeyPressEventArgs e)
        {
            // Handled starts as true so every early rejection suppresses the key. It is cleared
            // only on the accepting paths.
            e.Handled = true;
            if (e.KeyChar == 8)
            {
                e.Handled = false;
                return true;
            }
            if (e.KeyChar < 48 || e.KeyChar > 57)
            {
                if (e.KeyChar != 46)//点也能被转化
                {
                    return false;
                }
            }
            if (tb.Text == "0" && 48 == (int)e.KeyChar)
            {
                return false;
            }
            e.Handled = false;
            return e.Handled == false;
        }

        private void SpineEditPriceSpecKeyPress(object sender, KeyPressEventArgs e)
        {
            checkNumericFormat(spineEditPriceSpec, e);
        }
    }
}
