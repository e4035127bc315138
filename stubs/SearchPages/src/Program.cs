// Stand-in for the search engines' result pages: the console program that starts it.
// Usage: mono SearchPages.exe [port] [data file]; the defaults are the Port and DataFile settings of
// SearchPages.exe.config. Point a crawler's proxy (Keyword.MyProxy, or the default proxy) at
// 127.0.0.1:<port>.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace SearchPages
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"]);
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["DataFile"]);
            using (PageServer server = new PageServer(port, ResultData.Load(file)))
            {
                server.Start();
                Console.WriteLine("Search-results page stand-in on 127.0.0.1:" + server.Port + " answering from " + file);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
