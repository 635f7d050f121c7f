/*
 * Sends host messages into the page. On every DOMContentLoaded it injects a listener that
 * re-dispatches each received message as a CustomEvent on document, named by the message's Type
 * with the data in detail. Page script therefore subscribes with document.addEventListener on that
 * Type name. PostMessage serializes the message and posts it through the manager.
 */
using System;
using System.Threading.Tasks;

namespace WebViewManager
{
    public class CWebMessagePoster
    {
        private CWebViewManager m_WebViewManager;
        private string m_sLastError;

        public string LastError
        {
            get { return m_sLastError; }
        }

        public CWebMessagePoster(CWebViewManager WebViewManager)
        {
            m_sLastError = string.Empty;
            m_WebViewManager = WebViewManager;
            m_WebViewManager.DOMContentLoaded += OnDOMContentLoaded;
        }

        private async Task OnDOMContentLoaded(object sender, Microsoft.Web.WebView2.Core.CoreWebView2DOMContentLoadedEventArgs e)
        {
            await AddDOMInteropScripts();
        }

        /// <summary>
        /// Returns false on a serialization exception or when the manager refuses the post;
        /// LastError then holds the reason, copied from the manager.
        /// </summary>
        public bool PostMessage(IDOMPostableMessage Message)
        {
            try
            {
                string Json = Message.ToJson();
                bool bPosted = m_WebViewManager.PostMessageAsJson(Json);

                m_sLastError = m_WebViewManager.LastError;
                return bPosted;
            }
            catch (Exception ex)
            {
                m_sLastError = ex.Message;
            }

            return false;
        }

        private async Task AddDOMInteropScripts()
        {
            await m_WebViewManager.InjectScript(GetMessageHandlerJsScript());
        }

        private string GetMessageHandlerJsScript()
        {
            return 
				@"
				window.chrome.webview.addEventListener('message', HandleMessageReceived);
				function HandleMessageReceived(event)
				{
					const MessageEvent = new CustomEvent(event.data.Type, { detail: event.data });
					document.dispatchEvent(MessageEvent);
				}";
		}
	}
}
