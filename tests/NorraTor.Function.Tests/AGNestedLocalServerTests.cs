/*
 * Starts an AGNestedLocalServer over a temporary folder that holds an HTML page and its
 * stylesheet, then makes three loopback HTTP requests to it. The saved page must come back with
 * 200 and its text. A page that was never saved must come back with 404. The stylesheet must come
 * back exactly as written. The server's port is found beforehand by binding a TcpListener to port
 * 0 and releasing it.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using NorraTor.Function.Tools;
using Xunit;

namespace NorraTor.Function.Tests
{
    public class AGNestedLocalServerTests
    {
        [Fact]
        public void ServesASavedPageFromItsDataFolder()
        {
            string dataPath = Path.Combine(Path.GetTempPath(), "agnested-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataPath);
            File.WriteAllText(Path.Combine(dataPath, "snap.html"), "<p>saved rank page</p>");
            File.WriteAllText(Path.Combine(dataPath, "snap.css"), "p { color: red }");
            // Port 0 lets the OS pick a free port. Stopping the probe frees that port for the
            // server, though another process could take it in between.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var server = new AGNestedLocalServer(port, dataPath);
            server.Start();
            try
            {
                var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + "/snap.html");
                request.Host = "localhost:" + port;
                request.Accept = "text/html";
                request.Timeout = 10000;
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                    // Trim lets the page text match even if the body has whitespace around it.
                    Assert.Equal("<p>saved rank page</p>", reader.ReadToEnd().Trim());
                }

                // a page that was never saved is answered, not left hanging
                var missing = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + "/none.html");
                missing.Host = "localhost:" + port;
                missing.Accept = "text/html";
                missing.Timeout = 10000;
                // HttpWebRequest throws a WebException for a 404. The exception's Response still
                // carries the status code, which is what shows the request was answered.
                var notFound = Assert.Throws<WebException>(() => missing.GetResponse());
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)notFound.Response).StatusCode);

                // the page's stylesheet, asked for without text/html, is served as it is
                var style = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + "/snap.css");
                style.Host = "localhost:" + port;
                style.Accept = "text/css,*/*;q=0.1";
                style.Timeout = 10000;
                using (var response = (HttpWebResponse)style.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                    Assert.Equal("p { color: red }", reader.ReadToEnd());
            }
            finally
            {
                // not Close(): it aborts the listening thread, which can bring down Mono's test host;
                // that thread is a background one and ends with the host
                Directory.Delete(dataPath, true);
            }
        }
    }
}
