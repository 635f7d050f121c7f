/*
 * Wires the page's input events to registered host handlers. On each DOMContentLoaded it injects a
 * script that posts mouse, drag and key events as objects carrying a Type field. Each posted
 * message comes back through the manager's WebMessageReceived event and is routed by Type through
 * the shared CJsonMessageHandlers. Parsing and handler exceptions become a text for the error
 * handler instead of propagating.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Security.Policy;
using System.Threading.Tasks;
using static System.Net.Mime.MediaTypeNames;

namespace WebViewManager
{
    public class CWebMessageHandler
    {
        private CWebViewManager m_WebViewManager;
        private IWebMessageErrorHandler m_ErrorHandler;
        private CJsonMessageHandlers m_JsonMessageHandlers;

        public CWebMessageHandler(CWebViewManager WebViewManager, CJsonMessageHandlers JsonMessageHandlers, IWebMessageErrorHandler ErrorHandler)
        {
            m_WebViewManager = WebViewManager;
            m_JsonMessageHandlers = JsonMessageHandlers;
            m_ErrorHandler = ErrorHandler;

            m_WebViewManager.WebMessageReceived += OnWebMessageReceived;
            m_WebViewManager.DOMContentLoaded += OnDOMContentLoaded;
        }

        public CJsonMessageHandlers JsonMessageHandlers
        {
            get { return m_JsonMessageHandlers; }
        }

        /// <summary>
        /// The text is the JSON of the object the page posted, e.g.
        /// {"Type":"mousemove","MouseX":10,"MouseY":20}, so handlers registered under mousemove
        /// receive that whole string.
        /// </summary>
        private void OnWebMessageReceived(object sender, string sMessage)
        {
            if (string.IsNullOrEmpty(sMessage))
                return;

            try
            {
                m_JsonMessageHandlers.Invoke(sMessage);
            }
            catch (Exception ex)
            {
                m_ErrorHandler.HandleError("Error parsing message received: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs on every DOMContentLoaded, so each newly loaded document gets its own listeners.
        /// </summary>
        private async Task OnDOMContentLoaded(object sender, CoreWebView2DOMContentLoadedEventArgs e)
        {
            await AddDOMInteropScripts();
        }

        private async Task AddDOMInteropScripts()
        {
            await m_WebViewManager.InjectScript(GetMessageHandlerJsScript());
        }

        /// <summary>
        /// Keydown is debounced: each key clears the pending timer, so from keys pressed less than
        /// 100 ms apart only the last is posted, 100 ms after it. Button carries the DOM button
        /// number, 0 for the main button.
        /// </summary>
        private string GetMessageHandlerJsScript()
        {
            return
				@"
				// Post mouse events to IDE
				document.addEventListener('mousemove', function (e) {
					window.chrome.webview.postMessage({ 'Type': 'mousemove', 'MouseX': e.clientX, 'MouseY': e.clientY });
				});

				document.addEventListener('mousedown', function(e) {
					window.chrome.webview.postMessage({ 'Type': 'mouseclick', 'MouseX': e.clientX, 'MouseY': e.clientY, 'Button': e.button });
				});

				document.addEventListener('mouseup', function(e) {
					window.chrome.webview.postMessage({ 'Type': 'mouseup', 'MouseX': e.clientX, 'MouseY': e.clientY });
				});

				// To capture the mouseenter event and get a VRow and VCol to return, we need to use an element, not the document.
				// BODY makes the most sense and seems to work well.
				let Body = document.getElementsByTagName('BODY')[0];
				if (Body != null)
				{
					// Detect when something is being dragged into the page and post the event to the IDE.
					Body.addEventListener('mouseenter', function(e) {
						// Left mouse button held down will be e.buttons == 1.
						if (e.buttons === 1)
						{
							window.chrome.webview.postMessage({ 'Type': 'dragenter', 'MouseX': e.clientX, 'MouseY': e.clientY });
						}
					});
				}

				// Post keyboard events to the IDE.
				let nKeyDownTimeout = 0;

				document.addEventListener('keydown', function(e) {
					clearTimeout(nKeyDownTimeout);

					nKeyDownTimeout = setTimeout(function() {
						window.chrome.webview.postMessage({ 'Type': 'keydown', 'Key': e.key, 'CtrlKey': e.ctrlKey, 'AltKey': e.altKey, 'Which': e.which });
					}, 100);
				});";
		}
	}
}
