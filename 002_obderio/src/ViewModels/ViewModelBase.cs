/*
 * Adds the request's browser capabilities, fixed at construction, to an HTML tag view model so
 * that derived view models can adjust their output to the browser.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using obderio.Web;
using obderio.Web.Extensions;
using ixrinia.Fields;
using ixrinia.Utilities;

namespace obderio.ViewModels
{
    public abstract class ViewModelBase : HtmlTagViewModel
    {
        public HttpBrowserCapabilitiesBase BrowserCapabilities { get; private set; }

        protected ViewModelBase( HttpBrowserCapabilitiesBase browserCapabilities )
        {
            BrowserCapabilities = browserCapabilities;
        }
    }
}
