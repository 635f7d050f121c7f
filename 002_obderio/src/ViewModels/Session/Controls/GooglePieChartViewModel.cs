/*
 * Positions a pie chart field: the constructor adds its display-category CSS class and sets left,
 * top, width and height in pixels from the field.
 */
using System.Web;
using System.Web.UI;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using ixrinia.Fields;

namespace obderio.ViewModels.Session.Controls
{
    public class GooglePieChartViewModel : FieldViewModelBase<IGooglePieChartField>
    {
		public GooglePieChartViewModel(HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, IGooglePieChartField field) : base(browserCapabilities, httpSettings, field)
		{
			Attributes.AppendCssClass(Field.CssDisplayCategoryName);
			Attributes.CssStyle["left"] = field.Left + "px";
			Attributes.CssStyle["top"] = field.Top + "px";
			Attributes.CssStyle["width"] = field.Width + "px";
			Attributes.CssStyle["height"] = field.Height + "px";
		}
	}
}
