// Stand-in for the Baidu advertiser console (www2.baidu.com) that the program's crawl browser signs in
// to, on http://127.0.0.1:<port>/. It answers from the users and areas it loads and keeps the sessions
// it gives out:
// - POST /login (form fields user, password): a new session id, or 403 with the reason;
// - GET /status?session=id: "ready" (signed in, may use the live results tool), "logined" (signed in
//   only), or 404 for a session it does not know;
// - GET /areas: the area list, one "code<TAB>name" a line.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using StandIns;

namespace BaiduConsole
{
    public class ConsoleServer : LocalHttpServer
    {
        // user name -> (password, may use the live results tool)
        private readonly Dictionary<string, KeyValuePair<string, bool>> users = new Dictionary<string, KeyValuePair<string, bool>>();
        private readonly List<string> areas = new List<string>();
        // session id -> user name
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();

        public ConsoleServer(int port, string userFile, string areaFile)
            : base(port)
        {
            foreach (string[] f in Lines(userFile))
                if (f.Length >= 2)
                    users[f[0]] = new KeyValuePair<string, bool>(f[1], f.Length < 3 || f[2] == "yes");
            foreach (string[] f in Lines(areaFile))
                if (f.Length >= 2)
                    areas.Add(f[0] + "\t" + f[1]);
        }

        private static IEnumerable<string[]> Lines(string file)
        {
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                yield return line.Split('\t');
            }
        }

        protected override void Handle(HttpListenerContext context)
        {
            int code = 200;
            string reply;
            try
            {
                string path = context.Request.Url.AbsolutePath.Trim('/');
                if (path == "login" && context.Request.HttpMethod == "POST")
                {
                    string body;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                        body = reader.ReadToEnd();
                    NameValueCollection form = HttpUtility.ParseQueryString(body);
                    string user = form["user"] ?? "";
                    KeyValuePair<string, bool> entry;
                    if (!users.TryGetValue(user, out entry)) { code = 403; reply = "用户名不存在"; }
                    else if (entry.Key != (form["password"] ?? "")) { code = 403; reply = "密码错误"; }
                    else
                    {
                        reply = Guid.NewGuid().ToString("N");
                        lock (sessions) sessions[reply] = user;
                    }
                }
                else if (path == "status")
                {
                    string user;
                    bool known;
                    lock (sessions) known = sessions.TryGetValue(context.Request.QueryString["session"] ?? "", out user);
                    if (!known) { code = 404; reply = "not signed in"; }
                    else reply = users[user].Value ? "ready" : "logined";
                }
                else if (path == "areas")
                {
                    reply = string.Join("\n", areas.ToArray());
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
