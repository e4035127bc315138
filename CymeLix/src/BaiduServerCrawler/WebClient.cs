/*
 * Signs in to a remote ad console over HTTP and reports whether live results may be crawled, with
 * a small login dialog for entering the account by hand. The constructor builds the dialog and
 * forces its window handle, so the `ui` helper can marshal every control update onto the dialog's
 * thread from any thread. `Login` posts the user name and password and keeps the returned session
 * text. `status`, and through it `isServerLogined` and `isReadyForCrawler`, ask the server about
 * that session. `showPage` shows the dialog only when both `wantVisible` and `isInNewForm` are
 * set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;
using NorraTor.Function;
using CymeLix.config;

namespace BaiduServerCrawler
{
    /// <summary>
    /// 百度推广后台（www2.baidu.com）的浏览器：用账户登录后台，登录后才能抓取推广实况。
    /// 后台地址取自设置 BaiduServerUrl；登录页面是一个窗口，自动登录失败时显示出来由用户手动登录。
    /// </summary>
    public class WebClient
    {
        private string userName = null;
        private string passWord = null;
        /// <summary>
        /// Session text returned by a successful login; null means not signed in, and then `status`
        /// answers null without contacting the server.
        /// </summary>
        private string session = null;
        /// <summary>
        /// Only stored and returned through `IsBidding`; nothing in this class reads it.
        /// </summary>
        private bool isBidding = false;
        /// <summary>
        /// Set by `MoveWebBrowserToNewForm` and cleared by `BackWebBrowserParentForm`; the dialog
        /// appears only while this and `wantVisible` are both true.
        /// </summary>
        private bool isInNewForm = false;
        // the login page was asked to show (and the user has not closed it)
        private bool wantVisible = false;
        /// <summary>
        /// Cache for `GrabAreaDic`; it stays null until one read of the area list parses without an
        /// exception.
        /// </summary>
        private Dictionary<int, string> grabAreaDic = null;

        private readonly Form browserForm;
        private readonly TextBox txtUserName;
        private readonly TextBox txtPassWord;
        private readonly Label lblMsg;

        /// <summary>
        /// 须在界面线程上创建
        /// </summary>
        public WebClient()
        {
            browserForm = new Form();
            browserForm.Text = "登录百度推广后台";
            browserForm.ClientSize = new Size(320, 150);
            browserForm.FormBorderStyle = FormBorderStyle.FixedDialog;
            browserForm.StartPosition = FormStartPosition.CenterScreen;
            browserForm.ShowInTaskbar = false;
            browserForm.TopMost = true;
            browserForm.MaximizeBox = false;
            browserForm.MinimizeBox = false;
            browserForm.Controls.Add(new Label() { Text = "用户名", Location = new Point(20, 22), AutoSize = true });
            browserForm.Controls.Add(new Label() { Text = "密码", Location = new Point(20, 54), AutoSize = true });
            txtUserName = new TextBox() { Location = new Point(80, 18), Width = 210 };
            txtPassWord = new TextBox() { Location = new Point(80, 50), Width = 210, UseSystemPasswordChar = true };
            lblMsg = new Label() { Location = new Point(20, 118), Width = 290, ForeColor = Color.Red };
            Button btnLogin = new Button() { Text = "登录", Location = new Point(215, 82) };
            // The user name is trimmed but the password is taken exactly as typed; the dialog
            // hides only when the login succeeds, otherwise it stays open showing the error.
            btnLogin.Click += (s, e) =>
            {
                userName = txtUserName.Text.Trim();
                passWord = txtPassWord.Text;
                if (Login()) SetVisible(false);
            };
            browserForm.Controls.Add(txtUserName);
            browserForm.Controls.Add(txtPassWord);
            browserForm.Controls.Add(btnLogin);
            browserForm.Controls.Add(lblMsg);
            // Only closing by the user is cancelled; other close reasons, such as the application
            // exiting, let the form close.
            browserForm.FormClosing += (s, e) =>
            {
                // closing the page only hides it, the browser stays for the next crawl
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    wantVisible = false;
                    browserForm.Hide();
                }
            };
            // Reading Handle creates the window handle now; without a handle `InvokeRequired`
            // reports false and `ui` would touch the controls from a worker thread.
            IntPtr handle = browserForm.Handle;
        }

        /// <summary>
        /// 推广实况可选的地域：地域代码 → 地域名称，取自后台
        /// </summary>
        public Dictionary<int, string> GrabAreaDic
        {
            get
            {
                if (grabAreaDic == null)
                {
                    Dictionary<int, string> dic = new Dictionary<int, string>();
                    try
                    {
                        // Expects one area per line as a code and a name separated by a tab, e.g.
                        // "12\tName" gives 12 → "Name"; lines with fewer than two fields or a
                        // non-numeric code are skipped, and the first name for a repeated code
                        // wins.
                        string text = request("areas", null);
                        foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string[] parts = line.Split('\t');
                            int code;
                            if (parts.Length >= 2 && int.TryParse(parts[0], out code) && !dic.ContainsKey(code))
                                dic.Add(code, parts[1]);
                        }
                        // The cache is set only after the whole list parsed, so a failed read is
                        // retried on the next get.
                        grabAreaDic = dic;
                    }
                    catch (Exception ex)
                    {
                        CLLog.Error(ex.Message, ex);
                        // On failure the areas parsed so far are returned but not cached.
                        return dic;
                    }
                }
                return grabAreaDic;
            }
        }

        /// <summary>
        /// 是否正在竞价或获取排名
        /// </summary>
        public bool IsBidding
        {
            get { return isBidding; }
            set { isBidding = value; }
        }

        public void SetUserName(string userName)
        {
            this.userName = userName;
            // Mirrors the value into the dialog on its thread, so the dialog shows what automatic
            // login will use.
            ui(() => txtUserName.Text = userName);
        }

        public void SetPassWord(string passWord)
        {
            this.passWord = passWord;
            ui(() => txtPassWord.Text = passWord);
        }

        /// <summary>
        /// 用设置的用户名、密码登录后台，返回是否登录成功
        /// </summary>
        public bool Login()
        {
            try
            {
                // Form-encoded body; a null name or password is sent as an empty value.
                string body = "user=" + HttpUtility.UrlEncode(userName ?? "") + "&password=" + HttpUtility.UrlEncode(passWord ?? "");
                // Any successful response counts as a login and its trimmed body becomes the
                // session; an error status makes `HttpWebRequest` throw a `WebException`, handled
                // below, and any other exception propagates to the caller.
                session = request("login", body).Trim();
                ui(() => lblMsg.Text = string.Empty);
                return true;
            }
            catch (WebException ex)
            {
                // Clearing the session makes `isServerLogined` and `isReadyForCrawler` false at
                // once.
                session = null;
                string msg = ex.Message;
                // When the server answered with an error status, its body replaces the exception
                // text as the message; on a timeout or connection failure there is no response and
                // the exception message is kept.
                if (ex.Response != null)
                {
                    using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                        msg = reader.ReadToEnd();
                }
                CLLog.Error("百度后台登录失败：" + msg);
                ui(() => lblMsg.Text = msg);
                return false;
            }
        }

        /// <summary>
        /// 是否已登录后台（后台仍认得本次登录）
        /// </summary>
        public bool isServerLogined()
        {
            // Any status text counts as signed in, including "logined"; a missing session or a
            // failed request gives false.
            return status() != null;
        }

        /// <summary>
        /// 是否可以抓取推广实况
        /// </summary>
        public bool isReadyForCrawler()
        {
            // Only the exact text "ready" (after trimming) allows crawling.
            return status() == "ready";
        }

        /// <summary>
        /// 登录页面是否打开着（用户关闭页面后为 false）
        /// </summary>
        public bool IsVisible()
        {
            return wantVisible;
        }

        /// <summary>
        /// 显示或隐藏登录页面；页面在浏览器移到独立窗口后才显示出来
        /// </summary>
        public void SetVisible(bool visible)
        {
            wantVisible = visible;
            showPage();
        }

        /// <summary>
        /// 把浏览器移到独立窗口，需要时可以显示给用户登录
        /// </summary>
        public void MoveWebBrowserToNewForm()
        {
            isInNewForm = true;
            showPage();
        }

        /// <summary>
        /// 把浏览器放回原来的（不显示的）窗口
        /// </summary>
        public void BackWebBrowserParentForm()
        {
            isInNewForm = false;
            showPage();
        }

        /// <summary>
        /// Example: `SetVisible(true)` before `MoveWebBrowserToNewForm` keeps the dialog hidden
        /// until the move; `BackWebBrowserParentForm` hides it but keeps `wantVisible`, so a later
        /// move shows it again.
        /// </summary>
        private void showPage()
        {
            ui(() =>
            {
                if (wantVisible && isInNewForm)
                {
                    browserForm.Show();
                    browserForm.Activate();
                }
                else browserForm.Hide();
            });
        }

        // "ready" when signed in and the live results may be crawled, "logined" when only signed in,
        // null when not signed in or the console can't be reached
        private string status()
        {
            if (session == null) return null;
            try
            {
                // The session is URL-encoded into the query string; the trimmed response body is
                // the status.
                return request("status?session=" + HttpUtility.UrlEncode(session), null).Trim();
            }
            catch (Exception)
            {
                // Timeouts, error statuses and any other failure all read as not signed in.
                return null;
            }
        }

        private string request(string path, string postBody)
        {
            // The base address is read on every request, so a changed setting takes effect on the
            // next call; trimming its trailing slashes keeps exactly one slash before the path.
            string baseUrl = CommonConfig.GetInstance().BaiduServerUrl;
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(baseUrl.TrimEnd('/') + "/" + path);
            // Ten-second timeout.
            req.Timeout = 10000;
            // A null proxy sends the request directly rather than through the system proxy.
            req.Proxy = null;
            // A body makes this a POST; without one the request stays a GET.
            if (postBody != null)
            {
                byte[] data = Encoding.UTF8.GetBytes(postBody);
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                req.ContentLength = data.Length;
                using (Stream s = req.GetRequestStream())
                    s.Write(data, 0, data.Length);
            }
            // The response is decoded as UTF-8 regardless of the charset the server declares.
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            using (StreamReader reader = new StreamReader(resp.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// `Invoke` blocks the calling thread until the action has run on the dialog's thread.
        /// </summary>
        private void ui(MethodInvoker action)
        {
            if (browserForm.InvokeRequired) browserForm.Invoke(action);
            else action();
        }
    }
}
