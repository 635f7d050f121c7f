// Replaces the browser runtime's environment (Microsoft.Web.WebView2.Core, Windows only).
// Stand-in: no browser process is started, no page is rendered and no script is run; the
// environment only keeps the folders and options it was created with.
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2Environment
    {
        private CoreWebView2Environment(string browserExecutableFolder, string userDataFolder, CoreWebView2EnvironmentOptions options)
        {
            UserDataFolder = userDataFolder;
            Options = options ?? new CoreWebView2EnvironmentOptions();
        }

        public string UserDataFolder { get; }

        /// <summary>
        /// The options given at creation (the stand-in's record of them).
        /// </summary>
        public CoreWebView2EnvironmentOptions Options { get; }

        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null, CoreWebView2EnvironmentOptions options = null)
        {
            return Task.FromResult(new CoreWebView2Environment(browserExecutableFolder, userDataFolder, options));
        }
    }
}
