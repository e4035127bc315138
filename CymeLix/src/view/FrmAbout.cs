/*
 * About dialog. On Load it fills the license period, version and licensee labels from the
 * signed-in account and GlobalSetting; the link opens the terms page and OK closes the form.
 */
using NorraTor.Common;
using NorraTor.Entity;
using NorraTor.Function;
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;
using NorraTor.Login;

namespace CymeLix.view
{
    public partial class FrmAbout : DevExpress.XtraEditors.XtraForm
    {
        public FrmAbout()
        {
            InitializeComponent();
        }

        private void FrmAbout_Load(object sender, EventArgs e)
        {
            LicenseInfo license = UserInfoHelper.GetInstance().Account.CurUserRoleLicense.LicenseInfo;
            lblLicense.Text = string.Format("授权有效期：{0} - {1}", license.StartDatetime.ToString("yyyy/MM/dd"), license.EndDatetime.ToString("yyyy/MM/dd"));
            // Appends to the designer's "版本：" text, so this relies on Load running only once per
            // form instance. The version comes from Function.GetVersion applied to
            // GlobalSetting.CurVersion.
            lblVersion.Text += Function.GetVersion(GlobalSetting.CurVersion);
            lblUerName.Text = string.Format("本软件授权给{0}公司使用", UserInfoHelper.GetInstance().Account.UserName);
        }

        private void linkClause_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = "http://vendor.example/terms";
            GlobalSetting.ForwardToWeb(url);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
