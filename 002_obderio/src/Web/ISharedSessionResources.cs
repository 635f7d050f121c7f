#region

using System.Reflection;
using looksoftware.Repository;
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
