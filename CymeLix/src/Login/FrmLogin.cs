/*
 * Asks for a user name and password and checks them against the server, together with the client
 * version and a fixed system ID. On success it fills the shared current-user record, reloads the
 * user's accounts and closes with OK. The click handler only validates input and drives the form;
 * Login does the work and can run without the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NorraTor.Common;
using NorraTor.DDL;
using NorraTor.Entity;
using NorraTor.Function;

namespace NorraTor.Login
{
    /// <summary>
    /// 登录窗口：向服务器验证用户名和密码，成功后把登录信息和用户的账户放入 UserInfoHelper。
    /// </summary>
    public class FrmLogin : XtraForm
    {
        /// <summary>
        /// 登录时报给服务器的系统ID
        /// </summary>
        public const int SystemID = 1;

        private readonly string version;
        private Label lblUserName;
        private Label lblPassWord;
        private TextEdit txtUserName;
        private TextEdit txtPassWord;
        private SimpleButton btnLogin;
        private SimpleButton btnCancel;
        private Label lblMsg;

        /// <param name="version">客户端版本，如 V1.9.1</param>
        public FrmLogin(string version)
        {
            this.version = version;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblUserName = new Label();
            this.lblPassWord = new Label();
            this.txtUserName = new TextEdit();
            this.txtPassWord = new TextEdit();
            this.btnLogin = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.lblMsg = new Label();
            this.SuspendLayout();
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new Point(30, 34);
            this.lblUserName.Text = "用户名：";
            this.lblPassWord.AutoSize = true;
            this.lblPassWord.Location = new Point(30, 70);
            this.lblPassWord.Text = "密　码：";
            this.txtUserName.Location = new Point(100, 30);
            this.txtUserName.Size = new Size(200, 21);
            this.txtUserName.Name = "txtUserName";
            this.txtPassWord.Location = new Point(100, 66);
            this.txtPassWord.Size = new Size(200, 21);
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.UseSystemPasswordChar = true;
            this.btnLogin.Location = new Point(120, 106);
            this.btnLogin.Size = new Size(80, 26);
            this.btnLogin.Text = "登录";
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            this.btnCancel.Location = new Point(220, 106);
            this.btnCancel.Size = new Size(80, 26);
            this.btnCancel.Text = "取消";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.lblMsg.ForeColor = Color.Red;
            this.lblMsg.Location = new Point(30, 144);
            this.lblMsg.Size = new Size(290, 36);
            this.AcceptButton = this.btnLogin;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(340, 190);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.lblPassWord);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.txtPassWord);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblMsg);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            string userName = txtUserName.Text.Trim();
            string passWord = txtPassWord.Text;
            // The user name is trimmed but the password is taken as typed. If either is empty, the
            // handler stops here without a server call.
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(passWord))
            {
                lblMsg.Text = "请输入用户名和密码。";
                return;
            }
            // Disabling the button prevents a second click while the blocking server call runs.
            // The finally block undoes both changes even when Login throws.
            btnLogin.Enabled = false;
            Cursor = Cursors.WaitCursor;
            try
            {
                string msg = null;
                if (Login(userName, passWord, version, ref msg))
                {
                    // Program continues its startup only when the dialog result is OK.
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else lblMsg.Text = msg;
            }
            finally
            {
                btnLogin.Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 向服务器验证用户；成功时填好 UserInfoHelper 的当前用户（ID、企业、许可、账户），失败时 msg 为原因。
        /// </summary>
        public static bool Login(string userName, string passWord, string version, ref string msg)
        {
            LoginStatus status = new DataReader().ObmeZoUserValid(userName, passWord, SystemID, version);
            // A null status or any code other than Successful is a failure. A wrong password and
            // an unknown user get their own text; any other error appends the server's message.
            if (status == null || status.StatusCode != StatusCode.Successful)
            {
                if (status != null && status.ErrCode == ErrCode.INCORRECT_PWD) msg = "密码错误。";
                else if (status != null && status.ErrCode == ErrCode.USER_NOT_EXIST) msg = "用户不存在。";
                else msg = "登录失败：" + (status == null ? string.Empty : status.ErrMsg);
                CLLog.Error(string.Format("用户{0}登录失败：{1}", userName, msg));
                return false;
            }
            UserAccount account = UserInfoHelper.GetInstance().Account;
            account.LoginStatus = status;
            account.UserCID = status.UserId;
            account.UserName = userName;
            // Only the first role license is used. With no license, the license and the customer
            // ID are left unchanged.
            if (status.CusRoleLicensList != null && status.CusRoleLicensList.Length > 0)
            {
                account.CurUserRoleLicense = status.CusRoleLicensList[0];
                account.CustomerCID = account.CurUserRoleLicense.Cid;
            }
            // Resolves to the Function class of this namespace, which reloads the account list
            // into the same user record.
            Function.ReInitCurUserAccountInfo();
            CLLog.Info(string.Format("用户{0}登录成功", userName));
            return true;
        }
    }
}
