// Replaces the browser runtime's view object (Microsoft.Web.WebView2.Core, Windows only).
// Stand-in: no page is rendered and no script is run. Host objects, scripts and messages are
// handed to the stand-in page (Page), where a test or example reads them and posts back.
using System;
using Newtonsoft.Json.Linq;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2
    {
        private CoreWebView2Settings m_Settings;
        private CoreWebView2Page m_Page;

        internal CoreWebView2()
        {
            m_Settings = new CoreWebView2Settings();
            m_Page = new CoreWebView2Page(this);
        }

        public CoreWebView2Settings Settings
        {
            get { return m_Settings; }
        }

        /// <summary>
        /// The stand-in's page side: what the host sent to the page, and the page's own post.
        /// </summary>
        public CoreWebView2Page Page
        {
            get { return m_Page; }
        }

        public event EventHandler<CoreWebView2DOMContentLoadedEventArgs> DOMContentLoaded;
        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;

        public void AddHostObjectToScript(string name, object rawObject)
        {
            m_Page.HostObjects[name] = rawObject;
        }

        public void RemoveHostObjectFromScript(string name)
        {
            m_Page.HostObjects.Remove(name);
        }

        /// <summary>
        /// The text must be JSON; anything else throws ArgumentException and reaches no page.
        /// </summary>
        public void PostWebMessageAsJson(string webMessageAsJson)
        {
            try
            {
                JToken.Parse(webMessageAsJson);
            }
            catch (Exception ex)
            {
                throw new ArgumentException("The message is not valid JSON: " + ex.Message, nameof(webMessageAsJson), ex);
            }

            m_Page.Messages.Add(webMessageAsJson);
        }

        internal void RaiseDOMContentLoaded(object sender)
        {
            DOMContentLoaded?.Invoke(sender, new CoreWebView2DOMContentLoadedEventArgs());
        }

        internal void RaiseWebMessageReceived(string webMessageAsJson)
        {
            WebMessageReceived?.Invoke(this, new CoreWebView2WebMessageReceivedEventArgs(webMessageAsJson));
        }
    }
}
