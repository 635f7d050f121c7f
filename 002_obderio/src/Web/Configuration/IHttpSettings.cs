/*
 * Settings a web session reads. On top of the shared settings it adds a skin, an admin list, a
 * connection, a startup macro and option, display flags and a web-services namespace.
 */
#region

using ixrinia.Configuration;
using ixrinia.Utilities;

#endregion

namespace obderio.Web.Configuration
{
    public interface IHttpSettings : ISettings, ICommonUserConfiguration
    {
        string ActiveSkin { get; set; }
        string[] AdminsList { get; set; }
        string ConnectionName { get; set; }

        /// <summary>
        /// SessionController writes this value as the delay of the Refresh header for transitional
        /// screens.
        /// </summary>
        int RedirectionDelay { get; set; }

        string StartupMacro { get; set; }
        string StartupOption { get; set; }
        string ShowImages { get; set; }
        string ShowFunctionkey { get; set; }

        string WebServicesNamespace { get; set; }
    }
}
