// Stand-in for the Qihoo 360 search ad API: the console program that starts it.
// Usage: mono QihooApi.exe [port] [account data file]; the defaults are the Port and
// AccountFile settings of QihooApi.exe.config.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace QihooApi
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"]);
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["AccountFile"]);
            using (ApiServer server = new ApiServer(port, AccountStore.Load(file)))
            {
                server.Start();
                Console.WriteLine("Qihoo 360 API stand-in on http://127.0.0.1:" + port + "/ answering from " + file);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
