/*
 * Edits one maximum-price parameter and shows a hidden link that opens the settings dialog.
 * ValueChangedEvent fires on every text change, and again when the dialog leaves at least one
 * rival configured.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CymeLix.Utils.Common;


namespace CymeLix.view.Controls
{
    public partial class PromoteRankingControl : XtraUserControl
    {
        public event DeleteStrategyEventHandler DeleteStrategyEvent;
        public event ValueChangedEventHandler ValueChangedEvent;
        public PromoteRankingControl()
        {
            InitializeComponent();
        }

        public void SetLinkLabelVisible(bool isVisible)
        {
            this.linkLabel1.Visible = isVisible;
        }

        public bool GetLinkLabelVisible()
        {
            return this.linkLabel1.Visible;
        }

        public void ParamsDiff()
        {
            // A null EditValue shows the NullText placeholder and makes Bid return -404.
            this.txtPosSpecMaxprice.EditValue = null;
        }

        private float bid;
        public float Bid
        {
            get
            {
                // -404 marks "no value". If the text doesn't parse, TryParse sets bid to 0.
                bid = -404;
                if (this.txtPosSpecMaxprice.EditValue != null)
                    float.TryParse(this.txtPosSpecMaxprice.EditValue.ToString(), out bid);
                return bid;
            }
            set
            {
                bid = value;
                // Formatted to two decimals, so 3.456 shows as "3.46".
                this.txtPosSpecMaxprice.Text = bid.ToString("f2");
            }
        }

        private void txtPosSpecMaxprice_TextChanged(object sender, EventArgs e)
        {
            if (ValueChangedEvent != null)
            {
                ValueChangedEvent();
            }
        }

        private bool checkNumericFormat(TextEdit tb, KeyPressEventArgs e)
        {
            // Keys are rejected unless a later check clears Handled. The caller ignores the return
            // value, so only Handled matters.
            e.Handled = true;
            // Backspace always passes.
            if (e.KeyChar == (char)8)
            {
                e.Handled = false;
                return true;
            }
            if (!((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '.'))
            {
                return false;
            }
            // Stops a second leading zero: when the text is "0", typing '0' is blocked.
            if (tb.Text == "0")
            {
                if ('0' == e.KeyChar)
                {
                    return false;
                }
            }

            e.Handled = false;
            return !e.Handled;
        }

        private void TxtPosSpecMaxpriceKeyPress(object sender, KeyPressEventArgs e)
        {
            this.checkNumericFormat(this.txtPosSpecMaxprice, e);
        }

        private void linkLabel1_Click(object sender, EventArgs e)
        {
            FrmSettings frm = new FrmSettings();
            frm.ShowDialog();
            // The link hides only if the dialog left at least one rival configured. Listeners then
            // re-read the values.
            if (CustomSetting.GetInstance().RivalList.Count > 0)
            {
                this.linkLabel1.Visible = false;
                if (ValueChangedEvent != null)
                {
                    ValueChangedEvent();
                }
            }
        }
    }
}
