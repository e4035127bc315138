// Stand-in for Google ClientLogin (www.google.com/accounts/ClientLogin), the sign-in service that a
// Google account's API token comes from, on http://127.0.0.1:<port>/. It answers from the users it
// loads and keeps the tokens it gives out:
// - POST /accounts/ClientLogin (form fields Email, Passwd, accountType, service): "Auth=<token>" with a
//   new token for a user whose password matches, else 403 "Error=BadAuthentication".
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using StandIns;

namespace GoogleLogin
{
    public class LoginServer : LocalHttpServer
    {
        // Email -> Passwd
        private readonly Dictionary<string, string> users = new Dictionary<string, string>();
        // token -> Email
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();

        public LoginServer(int port, string userFile)
            : base(port)
        {
            foreach (string line in File.ReadAllLines(userFile, Encoding.UTF8))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                string[] f = line.Split('\t');
                if (f.Length >= 2) users[f[0]] = f[1];
            }
        }

        /// <summary>The tokens given out so far, each with the Email it was given to.</summary>
        public Dictionary<string, string> Tokens
        {
            get { lock (tokens) return new Dictionary<string, string>(tokens); }
        }

        protected override void Handle(HttpListenerContext context)
        {
            int code = 200;
            string reply;
            try
            {
                string path = context.Request.Url.AbsolutePath.Trim('/');
                if (path == "accounts/ClientLogin" && context.Request.HttpMethod == "POST")
                {
                    string body;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    NameValueCollection form = HttpUtility.ParseQueryString(body);
                    string email = form["Email"] ?? "";
                    string password;
                    if (!users.TryGetValue(email, out password) || password != (form["Passwd"] ?? ""))
                    {
                        code = 403;
                        reply = "Error=BadAuthentication";
                    }
                    else
                    {
                        string token = Guid.NewGuid().ToString("N");
                        lock (tokens) tokens[token] = email;
                        reply = "Auth=" + token;
                    }
                }
                else { code = 404; reply = "not served here: " + path; }
            }
            catch (Exception ex)
            {
                code = 500;
                reply = ex.Message;
            }
            byte[] data = Encoding.UTF8.GetBytes(reply);
            context.Response.StatusCode = code;
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }
    }
}
