/*
 * Tells the user no media account is set up. The message is filled in on load, and the button
 * calls GlobalSetting.ForwardToWeb, which leaves the form open.
 */
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using NorraTor.Entity;
using DevExpress.XtraEditors;

namespace CymeLix.view
{
    public partial class FrmInitAccount : XtraForm
    {

        public FrmInitAccount()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗口加载事件
        /// </summary>
        private void FrmInitAccount_Load(object sender, EventArgs e)
        {
            txtInfo.Text = "\r\n您尚未设置媒体账户，请点击“设置媒体账户”前往WEB设置媒体账户后，重新启用软件。";
        }

        /// <summary>
        /// 设置媒体账户按钮点击事件
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            GlobalSetting.ForwardToWeb();
        }
    }
}
