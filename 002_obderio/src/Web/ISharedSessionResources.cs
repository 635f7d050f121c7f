/*
 * Resources sessions share: a repository, the web settings, where RedirectionDelay is read, and a
 * web-services assembly.
 */
#region

using System.Reflection;
using ixrinia.Repository;
using obderio.Web.Configuration;

#endregion

namespace obderio.Web
{
    public interface ISharedSessionResources
    {
        SidRepository Repository { get; }
        IHttpSettings Settings { get; }

        Assembly WebServicesAssembly { get; }
    }
}
