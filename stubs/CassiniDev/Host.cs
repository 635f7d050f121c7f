// Replaces the embeddable web server library (see Server.cs): lives in the web app's application
// domain and hands each connection to the ASP.NET runtime.
using System;
using System.Web;
using System.Web.Hosting;

namespace CassiniDev
{
    public class Host : MarshalByRefObject, IRegisteredObject
    {
        public Host()
        {
            HostingEnvironment.RegisterObject(this);
        }

        public void ProcessRequest(Connection connection)
        {
            HttpRuntime.ProcessRequest(new Request(connection, HttpRuntime.AppDomainAppVirtualPath, HttpRuntime.AppDomainAppPath));
        }

        public void Unload()
        {
            HttpRuntime.UnloadAppDomain();
        }

        void IRegisteredObject.Stop(bool immediate)
        {
            HostingEnvironment.UnregisterObject(this);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
