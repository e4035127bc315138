// Shared by the HTTP stand-ins in stubs/ (each stand-in's project compiles this file): an HttpListener on
// 127.0.0.1:<port> whose requests are each answered on the thread pool by the stand-in's Handle.
using System;
using System.Net;
using System.Threading;

namespace StandIns
{
    public abstract class LocalHttpServer : IDisposable
    {
        protected readonly HttpListener listener = new HttpListener();

        protected LocalHttpServer(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        protected abstract void Handle(HttpListenerContext context);
    }
}
