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
            m_Host = CreateHost();

            var address = IPAddress.Equals(IPAddress.Any) ? "+" : IPAddress.ToString();
            m_Listener = new HttpListener();
            m_Listener.Prefixes.Add("http://" + address + ":" + Port + VirtualPath.TrimEnd('/') + "/");
            // Requests name the server by its host name (the app's LocalUri says localhost).
            if (address != "+" && HostName != address)
                m_Listener.Prefixes.Add("http://" + HostName + ":" + Port + VirtualPath.TrimEnd('/') + "/");
            m_Listener.Start();

            var listener = m_Listener;
            new Thread(() => Listen(listener)) { IsBackground = true, Name = "Web server " + Port }.Start();
        }

        private Host CreateHost()
        {
            return (Host)ApplicationHost.CreateApplicationHost(typeof(Host), VirtualPath, PhysicalPath);
        }

        /// <summary>
        /// ASP.NET unloads the app's domain when its files change; the next request then starts it
        /// again in a new one.
        /// </summary>
        private void ProcessRequest(Connection connection)
        {
            var host = m_Host;
            if (host == null)
                return;
            try
            {
                host.ProcessRequest(connection);
            }
            catch (AppDomainUnloadedException)
            {
                try
                {
                    lock (this)
                    {
                        if (m_Host == host)
                            m_Host = CreateHost();
                        host = m_Host;
                    }
                    host?.ProcessRequest(connection);
                }
                catch (Exception)
                {
                    // Still unloading: this request gets no page.
                    connection.Respond(503, "Service Unavailable", new string[0][], new byte[0]);
                }
            }
        }

        public void ShutDown()
        {
            m_Listener?.Close();
            m_Listener = null;
            var host = m_Host;
            m_Host = null;
            try
            {
                host?.Unload();
            }
            catch (AppDomainUnloadedException)
            {
                // Already unloaded after a change of its files.
            }
        }

        private void Listen(HttpListener listener)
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
                ThreadPool.QueueUserWorkItem(state => ProcessRequest(new Connection(context)));
            }
        }
    }
}
