// Replaces the embeddable web server library that EmbeddedServer hosts the web app in.
// For now it only holds what EmbeddedServer hands it; serving the app comes with the hosting work.
using System;
using System.Net;

namespace CassiniDev
{
    public class Server
    {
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
            throw new NotImplementedException("Hosting the web app is not part of this stand-in yet.");
        }

        public void ShutDown()
        {
        }
    }
}
