/*
 * Positions an iframe field's outer element by pixels with its display-category class.
 * IframeAttributes is a separate collection with its own new StateBag. It carries only width and
 * height, kept apart from the outer element's attributes.
 */
using System.Web;
using System.Web.UI;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using ixrinia.Fields;

namespace obderio.ViewModels.Session.Controls
{
	public class IframeViewModel : FieldViewModelBase<IIframeField>
	{
		public AttributeCollection IframeAttributes { get; private set; }

		public IframeViewModel(HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings,
			IIframeField field) : base(browserCapabilities, httpSettings, field)
		{
			Attributes.AppendCssClass(Field.CssDisplayCategoryName);
			Attributes.CssStyle["left"] = field.Left + "px";
			Attributes.CssStyle["top"] = field.Top + "px";
			Attributes.CssStyle["width"] = field.Width + "px";
			Attributes.CssStyle["height"] = field.Height + "px";

			// A new StateBag keeps these attributes independent of the outer element's Attributes.
			IframeAttributes = new AttributeCollection(new StateBag());
			IframeAttributes["width"] = field.Width + "px";
			IframeAttributes["height"] = field.Height + "px";
		}
	}
}
