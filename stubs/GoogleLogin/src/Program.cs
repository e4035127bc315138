// Stand-in for Google ClientLogin (the sign-in service of Google accounts): the console program that
// starts it.
// Usage: mono GoogleLogin.exe [port] [user file]; the defaults are the Port and UserFile settings of
// GoogleLogin.exe.config.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace GoogleLogin
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"]);
            string users = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["UserFile"]);
            using (LoginServer server = new LoginServer(port, users))
            {
                server.Start();
                Console.WriteLine("Google ClientLogin stand-in on 127.0.0.1:" + port + " answering from " + users);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
