// Replaces the embeddable web server library that EmbeddedServer hosts the web app in: an HTTP
// listener on the given address and port hands each request to ASP.NET, hosted in its own
// application domain over the web root (whose bin folder must hold this assembly).
using System;
using System.Net;
using System.Threading;
using System.Web.Hosting;

namespace CassiniDev
{
    public class Server
    {
        private HttpListener m_Listener;
        private Host m_Host;

        public Server(int port, string virtualPath, string physicalPath, IPAddress ipAddress, string hostName)
        {
            Port = port;
            VirtualPath = virtualPath;
            PhysicalPath = physicalPath;
            IPAddress = ipAddress;
            HostName = hostName;
        }

        public int Port { get; }

        public string VirtualPath { get; }

        public string PhysicalPath { get; }

        public IPAddress IPAddress { get; }

        public string HostName { get; }

        public void Start()
        {
            m_Host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), VirtualPath, PhysicalPath);

            var address = IPAddress.Equals(IPAddress.Any) ? "+" : IPAddress.ToString();
            m_Listener = new HttpListener();
            m_Listener.Prefixes.Add("http://" + address + ":" + Port + VirtualPath.TrimEnd('/') + "/");
            m_Listener.Start();

            var listener = m_Listener;
            var host = m_Host;
            new Thread(() => Listen(listener, host)) { IsBackground = true, Name = "Web server " + Port }.Start();
        }

        public void ShutDown()
        {
            m_Listener?.Close();
            m_Listener = null;
            m_Host?.Unload();
            m_Host = null;
        }

        private static void Listen(HttpListener listener, Host host)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    // Closed by ShutDown.
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(state => host.ProcessRequest(new Connection(context)));
            }
        }
    }
}
