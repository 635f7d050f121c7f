/*
 * Positions a map field with its display-category CSS class and pixel left, top, width and height
 * taken from the field.
 */
using System.Web;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using ixrinia.Fields;

namespace obderio.ViewModels.Session.Controls
{
    public class GoogleMapViewModel : FieldViewModelBase<IGoogleMapField>
    {
		public GoogleMapViewModel(HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, IGoogleMapField field) : base(browserCapabilities, httpSettings, field)
		{
			Attributes.AppendCssClass(Field.CssDisplayCategoryName);
			Attributes.CssStyle["left"] = field.Left + "px";
			Attributes.CssStyle["top"] = field.Top + "px";
			Attributes.CssStyle["width"] = field.Width + "px";
			Attributes.CssStyle["height"] = field.Height + "px";
		}
	}
}
