// Stand-in's page side for the browser runtime (Microsoft.Web.WebView2.Core, Windows only).
// No page is rendered and no script is run: the page keeps, in order, the scripts it was given
// and the messages the host posted to it, answers a script with the JSON result set for it
// (JSON null when none is set), and its PostMessage plays the page script's message to the host.
using System.Collections.Generic;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2Page
    {
        private CoreWebView2 m_CoreWebView2;

        internal CoreWebView2Page(CoreWebView2 coreWebView2)
        {
            m_CoreWebView2 = coreWebView2;
        }

        /// <summary>
        /// The text of the last NavigateToString.
        /// </summary>
        public string Html { get; internal set; }

        public List<string> Scripts { get; } = new List<string>();

        public List<string> Messages { get; } = new List<string>();

        public Dictionary<string, object> HostObjects { get; } = new Dictionary<string, object>();

        /// <summary>
        /// JSON text that a script returns, keyed by the script's exact text.
        /// </summary>
        public Dictionary<string, string> ScriptResults { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Plays the page's message to the host: WebMessageReceived is raised with the JSON as
        /// sent, unless web messages are turned off.
        /// </summary>
        public void PostMessage(string sJson)
        {
            if (m_CoreWebView2.Settings.IsWebMessageEnabled)
                m_CoreWebView2.RaiseWebMessageReceived(sJson);
        }

        internal string ExecuteScript(string sScript)
        {
            Scripts.Add(sScript);

            string sResult;
            if (ScriptResults.TryGetValue(sScript, out sResult))
                return sResult;

            return "null";
        }
    }
}
