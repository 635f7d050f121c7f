/*
 * Creates the WebView2 environment that CWebViewManager.Init attaches; implementations choose the
 * data folder and options.
 */
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;

namespace WebViewManager
{
    public interface ICoreWebView2EnvironmentFactory
    {
        Task<CoreWebView2Environment> CreateAsync(string sInstanceName = "", string sEnvironmentOptions = "");
    }
}
