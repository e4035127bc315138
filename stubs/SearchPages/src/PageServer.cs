// Stand-in for the search engines' web servers, reached as an HTTP proxy: listens on 127.0.0.1 and
// answers every GET itself from ResultPages, whether it comes in proxy form
// ("GET http://www.baidu.com/s?wd=... HTTP/1.1") or plain form with a Host header. Nothing is
// forwarded. (A TcpListener rather than Mono's HttpListener: that one refuses a request whose host is
// not its prefix's, and its wildcard prefixes listen on every address.)
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SearchPages
{
    public class PageServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly ResultPages pages;

        public PageServer(int port, ResultData data)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            pages = new ResultPages(data);
        }

        /// <summary>The port listened on (the one asked for, or the one given for port 0).</summary>
        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                string[] head = ReadHead(stream).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                if (head.Length == 0)
                    return;
                string[] requestLine = head[0].Split(' ');
                string host = "", acceptEncoding = "";
                foreach (string line in head)
                {
                    int colon = line.IndexOf(':');
                    string name = colon > 0 ? line.Substring(0, colon).Trim().ToLowerInvariant() : "";
                    if (name == "host")
                        host = line.Substring(colon + 1).Trim();
                    else if (name == "accept-encoding")
                        acceptEncoding = line.Substring(colon + 1).ToLowerInvariant();
                }
                string target = requestLine.Length > 1 ? requestLine[1] : "/";
                Uri uri = target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ? new Uri(target) : new Uri("http://" + host + target);
                ResultPages.Page page = pages.Answer(uri.Host, uri.AbsolutePath, uri.Query);

                byte[] body = Encoding.UTF8.GetBytes(page.Html);
                bool gzip = acceptEncoding.Contains("gzip");
                if (gzip)
                {
                    MemoryStream zipped = new MemoryStream();
                    using (GZipStream zip = new GZipStream(zipped, CompressionMode.Compress))
                        zip.Write(body, 0, body.Length);
                    body = zipped.ToArray();
                }
                StringBuilder response = new StringBuilder();
                response.Append("HTTP/1.1 " + page.Status + (page.Status == 200 ? " OK" : " Not Found") + "\r\n");
                response.Append("Content-Type: text/html; charset=utf-8\r\n");
                if (gzip)
                    response.Append("Content-Encoding: gzip\r\n");
                foreach (string cookie in page.Cookies)
                    response.Append("Set-Cookie: " + cookie + "\r\n");
                response.Append("Content-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                byte[] headBytes = Encoding.UTF8.GetBytes(response.ToString());
                stream.Write(headBytes, 0, headBytes.Length);
                stream.Write(body, 0, body.Length);
            }
        }

        /// <summary>The request line and headers, up to the blank line (the GETs carry no body).</summary>
        private static string ReadHead(Stream stream)
        {
            MemoryStream head = new MemoryStream();
            int b, matched = 0;
            while (matched < 4 && (b = stream.ReadByte()) >= 0)
            {
                head.WriteByte((byte)b);
                matched = (b == (matched % 2 == 0 ? '\r' : '\n')) ? matched + 1 : (b == '\r' ? 1 : 0);
            }
            return Encoding.ASCII.GetString(head.ToArray());
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
