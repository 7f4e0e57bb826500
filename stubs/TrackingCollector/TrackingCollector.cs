// Stand-in for the tracking collector: the analytics server that the Alsanor tracking library sends its
// HTTP GET calls to. It listens on 127.0.0.1 at the given port, records the path and query of each request
// it receives (and writes it to the log when one is given), and answers 200 with an empty body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace TrackingStubs
{
    public class TrackingCollector : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<string> _requests = new List<string>();
        private readonly Thread _thread;
        private readonly TextWriter _log;

        public TrackingCollector(int port, TextWriter log = null)
        {
            _log = log;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true, Name = "TrackingCollector" };
            _thread.Start();
        }

        // The path and query of each request received so far, e.g. "/w/event?name=settings&...".
        public List<string> Requests
        {
            get { lock (_requests) return new List<string>(_requests); }
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }

                lock (_requests) _requests.Add(context.Request.Url.PathAndQuery);
                if (_log != null) _log.WriteLine(context.Request.Url.PathAndQuery);
                context.Response.StatusCode = 200;
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
