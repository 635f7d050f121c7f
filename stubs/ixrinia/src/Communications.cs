// Stand-in for the session engine (ixrinia.*) that obderio runs on: connections and host colours. No host is connected.
using System;

namespace ixrinia.Communications
{
    public enum HostColors { Black, Blue, Green, Cyan, Red, Magenta, Brown, White, Host }

    public enum ConnectionDevices { cNone, cMkdSession, cLkdSession, cScript, cScriptSource }

    /// <summary>A connection of the repository: its name and the kind of device it opens.</summary>
    public class Connection
    {
        public Connection(string name, ConnectionDevices deviceType)
        {
            Name = name;
            DeviceType = deviceType;
        }

        public string Name { get; }
        public ConnectionDevices DeviceType { get; }
    }

    public interface IHostSession
    {
        Connection Connection { get; }
        void Disconnect();
    }
}

namespace ixrinia.Recognition
{
    public enum ClientType { Web, Http, Eds }
}

namespace ixrinia.Tools.Web.Services
{
    public class DynamicCompilationException : Exception
    {
        public DynamicCompilationException(string message) : base(message) { }
    }

    public class InvalidWebServiceException : Exception
    {
        public InvalidWebServiceException(string message) : base(message) { }
    }
}

namespace ixrinia.Tools.Web.Services.Extensions
{
    /// <summary>The base class of generated web-service clients.</summary>
    public class SoapHttpClientProtocolExtended : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
    }
}

namespace ixrinia.Tools.Web.Services.DynamicProxy
{
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>
    /// Calls a web service through a proxy class built from its WSDL. This stand-in builds no proxy
    /// (web services are behind the licence, which refuses them), so ProxyAssembly is empty until one is given.
    /// </summary>
    public class DynamicWebServiceProxy
    {
        private readonly List<object> m_Parameters = new List<object>();
        private Assembly m_ProxyAssembly;

        public bool EnableMessageAccess { get; set; }
        public string Wsdl { get; set; }
        public string TypeName { get; set; }
        public string MethodName { get; set; }
        public Uri Url { get; set; }

        public Assembly ProxyAssembly
        {
            get
            {
                if (m_ProxyAssembly == null)
                    throw new InvalidOperationException("No web-service proxy was built for '" + Wsdl + "'.");
                return m_ProxyAssembly;
            }
            set { m_ProxyAssembly = value; }
        }

        public void AddParameter(object parameter)
        {
            m_Parameters.Add(parameter);
        }

        public object CreateObject(string typeName)
        {
            foreach (Type type in ProxyAssembly.GetTypes())
            {
                if (type.Name == typeName || type.FullName == typeName)
                    return Activator.CreateInstance(type);
            }
            throw new InvalidOperationException("Type '" + typeName + "' is not in the web-service proxy.");
        }

        public object InvokeCall()
        {
            try
            {
                object client = CreateObject(TypeName);
                if (Url != null)
                    client.GetType().GetProperty("Url")?.SetValue(client, Url.AbsoluteUri, null);
                return client.GetType().GetMethod(MethodName).Invoke(client, m_Parameters.ToArray());
            }
            finally
            {
                m_Parameters.Clear();
            }
        }
    }
}
