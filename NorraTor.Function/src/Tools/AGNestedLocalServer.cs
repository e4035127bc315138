/*
 * Serves files from a local directory over HTTP on localhost at a chosen port. The constructor
 * registers the listener prefix, Start runs the accept loop on a background thread, and Close
 * stops the listener and aborts that thread. Each request path is mapped under dataPath with
 * backslash separators. It is answered with 404 if it resolves outside dataPath or the file
 * doesn't exist. Otherwise the file is sent line by line when the client accepts text/html, and as
 * raw bytes otherwise.
 */
using NorraTor.Function;
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace NorraTor.Function.Tools
{
    public class AGNestedLocalServer
    {
        private string loopAddress = "http://localhost";
        private int port = AGNestedLocalServer.DeafaultPort;
        private HttpListener listener = null;
        private string dataPath = null;
        private string prefix = null;
        private System.Threading.Thread thread = null;

        public AGNestedLocalServer(int port, string dataPath)
        {
            listener = new HttpListener();
            this.dataPath = dataPath;
            this.port = port;
            prefix = loopAddress + ":" + port + "/";
            listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            try
            {
                // Failures inside startServer are caught there, so this catch only sees errors
                // creating or starting the thread.
                thread = new System.Threading.Thread(startServer);
                thread.IsBackground = true;
                thread.Start();
            }
            catch (Exception e)
            {
                CLLog.Error(e.Message, e);
            }
        }

        public void Close()
        {
            try
            {
                if (thread != null)
                {
                    // Closing the listener first makes the blocking GetContext in startServer
                    // throw, which ends its loop through the outer catch.
                    listener.Close();
                    thread.Abort();
                }
            }
            catch (Exception e)
            {
                CLLog.Error(e.Message, e);
            }
        }

        private void startServer()
        {
            HttpListenerContext ctx = null;
            try
            {
                listener.Start();
                while (true)
                {
                    // Blocks until a request arrives, so requests are handled one at a time on
                    // this thread.
                    ctx = listener.GetContext();
                    HttpListenerRequest request = ctx.Request;
                    HttpListenerResponse response = ctx.Response;
                    // For example, dataPath "C:\data" and URL path "/a/b.txt" give
                    // "C:\data\a\b.txt".
                    string filePath = dataPath + request.Url.LocalPath.Replace("/", "\\");


                    #region 无此资源

                    // Closing without a body sends an empty 404, and continue keeps the loop
                    // serving later requests.
                    if (!IsInsideDataPath(filePath) || !File.Exists(filePath))
                    {
                        response.StatusCode = 404;
                        response.Close();
                        continue;
                    }

                    #endregion

                    #region 设置响应码，响应头
                    string[] acceptTypes = request.AcceptTypes;
                    bool textYN = false;
                    response.StatusCode = 200;
                    if (acceptTypes != null)
                    {
                        foreach (string type in acceptTypes)
                        {
                            if (type.ToUpper() == "text/html".ToUpper())
                            {
                                textYN = true;
                            }
                        }
                    }
                    #endregion

                    #region 读取文件输出
                    StreamWriter writer = null;
                    StreamReader reader = null;
                    string line = null;

                    try
                    {
                        writer = new StreamWriter(response.OutputStream);
                        reader = new StreamReader(new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));

                        // Text mode re-reads the file as lines, so line endings become the
                        // writer's newline and the content is re-encoded.
                        if (textYN)
                        {
                            while (!reader.EndOfStream)
                            {
                                line = reader.ReadLine();
                                writer.WriteLine(line);
                            }
                        }
                        else
                        {
                            // Copies the file's bytes straight to the output stream, bypassing the
                            // writer.
                            reader.BaseStream.CopyTo(response.OutputStream);
                        }
                    }
                    catch (Exception e)
                    {
                        // An error in one transfer is logged here and the loop moves on to the
                        // next request.
                        CLLog.Error(e.Message, e);
                    }
                    finally
                    {
                        if (writer != null) writer.Close();
                        if (reader != null) reader.Close();
                        response.Close();
                        response.Abort();
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                CLLog.Error(e.Message, e);
            }
        }

        private bool IsInsideDataPath(string filePath)
        {
            try
            {
                // An empty dataPath falls back to the root of the current drive. The added
                // trailing separator keeps "C:\data" from matching a sibling such as
                // "C:\database".
                string basePath = Path.GetFullPath(string.IsNullOrEmpty(dataPath) ? "\\" : dataPath);
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    basePath += Path.DirectorySeparatorChar;
                }
                // GetFullPath resolves ".." segments, so a path that climbs out of dataPath fails
                // the prefix check. Paths it rejects as invalid return false and get a 404.
                string fullPath = Path.GetFullPath(filePath);
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Only the initial value of the port field; the constructor always replaces it.
        /// </summary>
        public static readonly int DeafaultPort = 20023;
    }
}
