/*
 * Forwards the text of a web message error to the script function console.log through the web view
 * manager's InvokeScript, passing it as the single argument.
 */
using WebViewManager;

namespace Meldator.HelperClasses
{
    public class CWebMessageErrorHandler : IWebMessageErrorHandler
    {
        private CWebViewManager m_WebViewManager;

        public CWebMessageErrorHandler(CWebViewManager webViewManager)
        {
            m_WebViewManager = webViewManager;
        }

        public void HandleError(string sMsg)
        {
            object[] parms = { sMsg };
            m_WebViewManager.InvokeScript("console.log", parms);
        }
    }
}
