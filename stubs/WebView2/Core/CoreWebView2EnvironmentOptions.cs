// Replaces the browser runtime's environment options (Microsoft.Web.WebView2.Core, Windows only).
// Stand-in: no page is rendered and no script is run; the arguments are only kept.
namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2EnvironmentOptions
    {
        public CoreWebView2EnvironmentOptions(string additionalBrowserArguments = null)
        {
            AdditionalBrowserArguments = additionalBrowserArguments;
        }

        public string AdditionalBrowserArguments { get; set; }
    }
}
