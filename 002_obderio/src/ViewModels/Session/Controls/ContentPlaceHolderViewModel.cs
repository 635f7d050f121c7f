/*
 * Builds the view model for a positioned region that keeps a reference to a FormViewModel and
 * writes absolute position, size, scrolling overflow, a fixed z-index and, unless the field is
 * transparent, a background class and colour.
 */
using System.Web;
using System.Web.UI;
using ixrinia.Fields;
using obderio.Web.Extensions;
using obderio.Web.Configuration;
using obderio.Web.Helpers;

namespace obderio.ViewModels.Session.Controls
{
    public class ContentPlaceHolderViewModel : FieldViewModelBase<IContentPlaceholderField>
    {
        public FormViewModel Form { get; private set; }

        public ContentPlaceHolderViewModel(System.Web.HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, IContentPlaceholderField field, FormViewModel form): base(browserCapabilities, httpSettings, field)
        {
            Form = form;
            this.Attributes.CssStyle["top"] = field.Top + "px";
            this.Attributes.CssStyle["left"] = field.Left + "px";
            this.Attributes.CssStyle["width"] = field.Width + "px";
            this.Attributes.CssStyle["height"] = field.Height + "px";
            // overflow auto lets content larger than the region scroll inside it instead of
            // spilling out.
            this.Attributes.CssStyle["overflow"] = "auto";
            this.Attributes.CssStyle["z-index"] = 999.ToString();
            if (!Field.Transparent)
            {
                Attributes.AppendCssClass("look-background");
                // The null-conditional yields null instead of throwing when BackColor is null.
                Attributes.CssStyle["background-color"] = Field?.BackColor?.ToHtmlColorString();
            }
        }
    }
}
