/*
 * Starts a pyftpdlib server as a child process on the FtpHost address, with a writable root and
 * the user u / p. It waits until the port accepts connections and then runs FTPClient through
 * upload, existence check, name lookup, rename, download and delete. The server is killed in
 * finally, even when an assertion fails.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using FennoRix.Util;
using Xunit;

namespace FennoRix.Tests
{
    /// <summary>FTPClient against Debian's python3-pyftpdlib server, started on the FtpHost setting.</summary>
    public class FtpClientTests
    {
        [Fact]
        public void FTPClient_UploadsListsRenamesDownloadsAndDeletes()
        {
            string host = ConfigurationManager.AppSettings["FtpHost"];
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ftp" + Guid.NewGuid().ToString("N"))).FullName;
            // FtpHost must have the form "host:port". The two parts become the server's -i and -p
            // arguments.
            string[] hp = host.Split(':');
            var server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m pyftpdlib -i " + hp[0] + " -p " + hp[1] + " -w -d " + root + " -u u -P p") { UseShellExecute = false, RedirectStandardError = true });
            try
            {
                WaitForPort(hp[0], int.Parse(hp[1]));
                // The local file sits in the root's parent folder, outside the directory the
                // server serves.
                string local = Path.Combine(root, "..", Guid.NewGuid().ToString("N") + ".csv");
                File.WriteAllText(local, "a,b\n");
                var ftp = new FTPClient(host, "u", "p");
                string dir = "12/2013-05-04/";

                Assert.True(ftp.fileUpload(local, dir, "IDT_63715_20130504170700.csv"));
                Assert.True(ftp.fileCheckExist(dir, "IDT_63715_20130504170700.csv"));
                // GetFileNameDic(12, date) lists "12/2013-05-04/" and is keyed by the number in
                // the file name, 63715 here.
                Assert.Equal("IDT_63715_20130504170700.csv", ftp.GetFileNameDic(12, new DateTime(2013, 5, 4))[63715]);

                Assert.True(ftp.fileRename(dir, "IDT_63715_20130504170700.csv", "KCR_63715_1.csv"));
                Assert.True(ftp.fileDownload(local + ".back", dir + "KCR_63715_1.csv"));
                Assert.Equal("a,b\n", File.ReadAllText(local + ".back"));

                Assert.True(ftp.fileDelete(dir, "KCR_63715_1.csv"));
                Assert.False(ftp.fileCheckExist(dir, "KCR_63715_1.csv"));
            }
            finally
            {
                server.Kill();
            }
        }

        static void WaitForPort(string host, int port)
        {
            // Up to 50 tries, 100 ms apart, about 5 seconds. On timeout it returns silently, so
            // the first FTP call reports the failure.
            for (int i = 0; i < 50; i++)
            {
                try { using (new TcpClient(host, port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }
    }
}
