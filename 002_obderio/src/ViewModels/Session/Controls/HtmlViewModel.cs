/*
 * Shows an HTML field at its pixel position and size with its display-category class. RawText is
 * true, so Field.Html is returned as the text without any change.
 */
using System.Web;
using System.Web.UI;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using ixrinia.Fields;

namespace obderio.ViewModels.Session.Controls
{
	public class HtmlViewModel : FieldViewModelBase<IHtmlField>
	{
		public override bool RawText => true;

		public HtmlViewModel(HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, IHtmlField field) : base(browserCapabilities, httpSettings, field)
		{
			Attributes.AppendCssClass(Field.CssDisplayCategoryName);
			Attributes.CssStyle["left"] = field.Left + "px";
			Attributes.CssStyle["top"] = field.Top + "px";
			Attributes.CssStyle["width"] = field.Width + "px";
			Attributes.CssStyle["height"] = field.Height + "px";
		}

		public override string Text
		{
			get { return Field.Html; }
		}
	}
}
