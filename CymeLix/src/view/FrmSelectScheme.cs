/*
 * Dialog listing every scheme from SchemeUtil in a combo box, showing each name and using its id
 * as the item value. OK closes the dialog only after something is selected, and callers read or
 * preset the choice through SchemeId.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using CymeLix.Entity;
using CymeLix.Utils.Common;

namespace CymeLix.view
{
    /// <summary>
    /// 选择竞价方案
    /// </summary>
    public class FrmSelectScheme : XtraForm
    {
        private ImageComboBoxEdit schemeICBE;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public FrmSelectScheme()
        {
            this.Text = "选择方案";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(300, 100);

            LabelControl lbl = new LabelControl() { Text = "方案：", AutoSize = true, Location = new Point(15, 20) };
            schemeICBE = new ImageComboBoxEdit() { Location = new Point(70, 16), Size = new Size(210, 24) };
            foreach (SchemeInfo scheme in SchemeUtil.GetInstance().SchemeList)
            {
                // Image index -1 means no image. The item value is the scheme id, which EditValue
                // holds once the item is selected.
                schemeICBE.Properties.Items.Add(new ImageComboBoxItem(scheme.SchemeName, scheme.SchemeId, -1));
            }
            btnOK = new SimpleButton() { Text = "确定", Location = new Point(110, 60), Size = new Size(80, 26) };
            btnCancel = new SimpleButton() { Text = "取消", Location = new Point(200, 60), Size = new Size(80, 26) };
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.Controls.AddRange(new Control[] { lbl, schemeICBE, btnOK, btnCancel });
        }

        /// <summary>
        /// 选中的方案ID
        /// </summary>
        public int SchemeId
        {
            // Returns -1 when nothing is selected; choosing the scheme whose id is 7 returns 7.
            get { return schemeICBE.EditValue == null ? -1 : Convert.ToInt32(schemeICBE.EditValue); }
            set { schemeICBE.EditValue = value; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Without a selection the click does nothing and the dialog stays open; Cancel or
            // Escape still close it.
            if (schemeICBE.EditValue == null) return;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
