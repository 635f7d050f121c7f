/*
 * Receives the error text CWebMessageHandler builds when handling an incoming message fails.
 */
namespace WebViewManager
{
    public interface IWebMessageErrorHandler
    {
        void HandleError(string sMsg);
    }
}
