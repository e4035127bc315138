// Stand-in for the Baidu advertiser console that the program's crawl browser signs in to: the console
// program that starts it.
// Usage: mono BaiduConsole.exe [port] [user file] [area file]; the defaults are the Port, UserFile and
// AreaFile settings of BaiduConsole.exe.config.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace BaiduConsole
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"]);
            string users = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["UserFile"]);
            string areas = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args.Length > 2 ? args[2] : ConfigurationManager.AppSettings["AreaFile"]);
            using (ConsoleServer server = new ConsoleServer(port, users, areas))
            {
                server.Start();
                Console.WriteLine("Baidu console stand-in on 127.0.0.1:" + port + " answering from " + users + " and " + areas);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
