// Stand-in for the product's own backend web services: the console program that starts it.
// Usage: mono Backend.exe [port] [user file] [crawl proxy host:port] [report file]; the defaults are the Port,
// UserFile, CrawlProxy and ReportFile settings of Backend.exe.config.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace Backend
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"]);
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["UserFile"]);
            ReportsData.File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args.Length > 3 ? args[3] : ConfigurationManager.AppSettings["ReportFile"]);
            using (BackendServer server = new BackendServer(port, UserStore.Load(file)))
            {
                server.CrawlProxy = args.Length > 2 ? args[2] : ConfigurationManager.AppSettings["CrawlProxy"];
                server.Start();
                Console.WriteLine("Backend stand-in on http://127.0.0.1:" + port + "/ with the users of " + file);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
