using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TechGenieSetup.Tests
{
    /// <summary>
    /// A small HTTP server on 127.0.0.1 for the tests: answers each path it was given with its
    /// body, and 404 for any other.
    /// </summary>
    internal sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        private readonly IDictionary<string, string> m_bodies;
        private readonly Thread m_thread;

        public LoopbackServer(IDictionary<string, string> bodies)
        {
            m_bodies = bodies;
            // Binding to port 0 makes the system pick a free port; the probe is stopped so
            // HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            m_listener.Prefixes.Add(BaseUrl);
            m_listener.Start();
            m_thread = new Thread(Serve) { IsBackground = true };
            m_thread.Start();
        }

        public string BaseUrl { get; private set; }

        private void Serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    // GetContext throws once Dispose closes the listener; returning here ends the
                    // thread.
                    return;
                }

                string body;
                if (m_bodies.TryGetValue(context.Request.Url.AbsolutePath, out body))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.ContentType = "text/plain; charset=utf-8";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            m_listener.Close();
            m_thread.Join(5000);
        }
    }
}
