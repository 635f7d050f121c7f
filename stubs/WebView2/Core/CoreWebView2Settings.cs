// Replaces the browser runtime's view settings (Microsoft.Web.WebView2.Core, Windows only).
// Stand-in: no page is rendered and no script is run; the settings hold what is set, and
// IsWebMessageEnabled decides whether the stand-in page's messages reach the host.
namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2Settings
    {
        public bool AreDevToolsEnabled { get; set; } = true;

        public bool AreDefaultContextMenusEnabled { get; set; } = true;

        public bool IsWebMessageEnabled { get; set; } = true;

        public bool IsStatusBarEnabled { get; set; } = true;

        public bool IsGeneralAutofillEnabled { get; set; } = true;

        public bool IsPasswordAutosaveEnabled { get; set; } = false;
    }
}
