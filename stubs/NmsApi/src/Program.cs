// Stand-in for the Baidu NMS (display network) API: the console program that starts it.
// Usage: mono NmsApi.exe [port] [account data file] [category and region file]; the defaults are
// the Port, AccountFile and CodeFile settings of NmsApi.exe.config.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace NmsApi
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"]);
            string accounts = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["AccountFile"]);
            string codes = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args.Length > 2 ? args[2] : ConfigurationManager.AppSettings["CodeFile"]);
            using (NmsServer server = new NmsServer(port, NmsStore.Load(accounts, codes)))
            {
                server.Start();
                Console.WriteLine("Baidu NMS API stand-in on http://127.0.0.1:" + port + "/ answering from " + accounts + " and " + codes);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
