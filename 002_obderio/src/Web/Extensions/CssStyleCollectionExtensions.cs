/*
 * Extension methods on CssStyleCollection that turn a field's visual properties and the browser's
 * capabilities into inline CSS. The field helpers read colours, font, border, text style and
 * alignment, several of them by property name through ObjectMetaInfo, and write nothing when a
 * property is absent or holds a neutral value. The picture helpers choose between legacy IE
 * filters and standard CSS by asking the browser checks in a fixed order. They add filters through
 * Append, so effects from SetPictureOpacity and SetPictureColor on one element accumulate in a
 * single filter value instead of overwriting each other.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Web;
using System.Web.UI;

using ixrinia.Fields;
using ixrinia.Objects;
using ixrinia.Runtime;
using ixrinia.Utilities;

using obderio.Web.Helpers;

namespace obderio.Web.Extensions
{
	public static class CssStyleCollectionExtensions
	{
		/// <summary>
		/// Adds value after any existing value with a space, or sets it when the entry is blank.
		/// Example: filter "alpha(opacity=40)" then "Gray(1)" gives "alpha(opacity=40) Gray(1)".
		/// </summary>
		public static void Append(this CssStyleCollection attributes, string name, string value)
		{
			var currentValue = attributes[name];
			if (string.IsNullOrWhiteSpace(currentValue))
			{
				attributes[name] = value;
			}
			else
			{
				attributes[name] = string.Join(" ", currentValue, value);
			}
		}

		/// <summary>
		/// Writes the text colour only when the field has a ForeColor and HasPropertyValue reports
		/// a value for it.
		/// </summary>
		public static void ApplyForegroundColor<TFieldType>(this CssStyleCollection cssStyles, TFieldType field) where TFieldType : IField, IColorsFacet
		{
			if (field.ForeColor != null && field.HasPropertyValue("ForeColor"))
			{
				cssStyles[HtmlTextWriterStyle.Color] = field.ForeColor.ToHtmlColorString();
			}
		}

		/// <summary>
		/// Treats BackDithered as Transparent, so a dithered back style never counts as opaque. The
		/// background colour is written when the field has a BackColor and either HasPropertyValue
		/// reports it or the style is Opaque, so an opaque field shows its colour even without a
		/// reported value.
		/// </summary>
		public static void ApplyBackgroundColor<TFieldType>(this CssStyleCollection cssStyles, TFieldType field) where TFieldType : IField, IBackColorFacet
		{
			var backStyle = field.BackStyle;
			if (backStyle == BackStyle.BackDithered)
			{
				backStyle = BackStyle.Transparent;
			}

			if (field.BackColor != null && (field.HasPropertyValue("BackColor") || backStyle == BackStyle.Opaque))
			{
				cssStyles[HtmlTextWriterStyle.BackgroundColor] = field.BackColor.ToHtmlColorString();
			}
		}

		public static void ApplyColors<TFieldType>(this CssStyleCollection cssStyles, TFieldType field) where TFieldType : IField, IColorsFacet
		{
			cssStyles.ApplyForegroundColor(field);
			cssStyles.ApplyBackgroundColor(field);
		}
		
		/// <summary>
		/// Builds a comma-separated font stack: blank names are skipped and new names go after
		/// those already present.
		/// </summary>
		public static void AppendFontFamily(this CssStyleCollection cssStyles, string fontFamily)
		{
			if (String.IsNullOrWhiteSpace(fontFamily))
				return;

			var currentValue = cssStyles[HtmlTextWriterStyle.FontFamily];
			if (!string.IsNullOrEmpty(currentValue))
			{
				cssStyles[HtmlTextWriterStyle.FontFamily] = currentValue + ", " + fontFamily;
			}
			else
			{
				cssStyles[HtmlTextWriterStyle.FontFamily] = fontFamily;
			}
		}

		/// <summary>
		/// Font families from Layout are appended in order, and the size is written in points with
		/// invariant culture, so a fractional size keeps a dot separator on any server culture.
		/// Without a Layout, family and size are left untouched; bold, italic and underline are
		/// only ever set here, never cleared.
		/// </summary>
		public static void ApplyFont<TFieldType>(this CssStyleCollection cssStyles, TFieldType field) where TFieldType : IField, IFontFacet
		{
			if (field.Layout != null)
			{
				foreach (var fontFamily in field.Layout.FontFamilies)
				{
					cssStyles.AppendFontFamily(fontFamily);
				}

				cssStyles[HtmlTextWriterStyle.FontSize] = field.Layout.FontSize.ToString(CultureInfo.InvariantCulture) + "pt";
			}

			if (field.FontBold)
			{
				cssStyles[HtmlTextWriterStyle.FontWeight] = "bold";
			}

			if (field.FontItalic)
			{
				cssStyles[HtmlTextWriterStyle.FontStyle] = "italic";
			}

			if (field.FontUnderline)
			{
				cssStyles[HtmlTextWriterStyle.TextDecoration] = "underline";
			}
		}

		/// <summary>
		/// Does nothing unless the field exposes a BorderWidth that converts to a non-zero int. The
		/// width is written in pixels first, so None and unsupported styles keep it. Thin and
		/// semi-thick sunken or raised styles use fixed white or silver colours, while flat-thin
		/// and thick styles use the field's BorderColor, read through ObjectMetaInfo before the
		/// switch.
		/// </summary>
		public static void SetBorder(this CssStyleCollection cssStyles, IField field)
		{
			dynamic borderWidth;
			if (!ObjectMetaInfo.TryGetProperty(field, "BorderWidth", out borderWidth))
			{
				return;
			}

			int borderWidthInt = Convert.ToInt32(borderWidth);
			if (borderWidthInt == 0)
			{
				return;
			}

			cssStyles["border-width"] = borderWidthInt + "px";

			var borderColor = (LookColor)ObjectMetaInfo.GetProperty(field, "BorderColor");

			switch (field.GetBorderStyle())
			{
				case BorderStyle.None:
					cssStyles["border-style"] = "none";
					break;
				case BorderStyle.SunkenThin:
					cssStyles["border-color"] = "#FFFFFF";
					cssStyles["border-style"] = "inset";
					break;
				case BorderStyle.RaisedThin:
					cssStyles["border-color"] = "#FFFFFF";
					cssStyles["border-style"] = "outset";
					break;
				case BorderStyle.FlatThin:
					cssStyles["border-color"] = borderColor.ToHtmlColorString();
					cssStyles["border-style"] = "solid";
					break;
				case BorderStyle.RaisedSemiThick:
					cssStyles["border-color"] = "#C0C0C0";
					cssStyles["border-style"] = "outset";
					break;
				case BorderStyle.SunkenSemiThick:
					cssStyles["border-color"] = "#C0C0C0";
					cssStyles["border-style"] = "inset";
					break;
				case BorderStyle.RaisedThick:
					cssStyles["border-color"] = borderColor.ToHtmlColorString();
					cssStyles["border-style"] = "outset";
					break;
				case BorderStyle.SunkenThick:
					cssStyles["border-color"] = borderColor.ToHtmlColorString();
					cssStyles["border-style"] = "inset";
					break;
				default:
					System.Diagnostics.Trace.WriteLine("Unsupported borderstyle type.");
					break;
			}
		}

		/// <summary>
		/// Reads TextStyle by name and converts it through int and short to the enum. Raised and
		/// Sunken draw a white and a black shadow on opposite sides, in reverse order of each
		/// other; Standard writes nothing.
		/// </summary>
		public static void SetTextStyle(this CssStyleCollection cssStyles, IField field)
		{
			dynamic currentTextStyle;
			if (!ObjectMetaInfo.TryGetProperty(field, "TextStyle", out currentTextStyle))
			{
				return;
			}

			TextStyle textStyle = (TextStyle)(short)Convert.ToInt32(currentTextStyle);
			switch (textStyle)
			{
				case TextStyle.Raised:
					cssStyles["text-shadow"] = "1px 1px 1px #FFFFFF, -1px -1px 1px #000000";
					break;
				case TextStyle.Sunken:
					cssStyles["text-shadow"] = "1px 1px 1px #000000, -1px -1px 1px #FFFFFF";
					break;
				case TextStyle.DropShadow:
					// The drop shadow scales with the font: a FontSize of 12 gives 12 / 8.0 = 1.5,
					// written as "1.5px 1.5px 1.5px #000000".
					var dropShadowValue = field.Layout.FontSize / 8.0;
					cssStyles["text-shadow"] = string.Format(CultureInfo.InvariantCulture, "{0:F1}px {0:F1}px {0:F1}px #000000", dropShadowValue);
					break;
				case TextStyle.Standard:
					break;
				default:
					System.Diagnostics.Trace.WriteLine("Unsupported text type.");
					break;
			}
		}

		/// <summary>
		/// Only Right alignment writes text-align; every other value leaves the alignment as it
		/// was.
		/// </summary>
		public static void SetAlignment(this CssStyleCollection cssStyles, IField field)
		{
			dynamic currentAlignment;
			if (!ObjectMetaInfo.TryGetProperty(field, "Alignment", out currentAlignment))
			{
				return;
			}

			SimpleAlignment simpleAlignment = ValueConverter.ToEnum<SimpleAlignment>(currentAlignment);
			switch (simpleAlignment)
			{
				case SimpleAlignment.Right:
					cssStyles[HtmlTextWriterStyle.TextAlign] = "right";
					break;
			}
		}

		/// <summary>
		/// Acts only for opacity 0 to 99; 100 and out-of-range values write nothing. The IE alpha
		/// filter takes priority, otherwise CSS opacity is built from the value's two decimal
		/// digits.
		/// </summary>
		public static void SetPictureOpacity(this CssStyleCollection cssStyleCollection, HttpBrowserCapabilitiesBase browserCapabilities, int opacity)
		{
			if ((0 <= opacity && opacity < 100))
			{
				if (browserCapabilities.SupportsCssAlphaFilter())
				{
					cssStyleCollection.Append("filter", "alpha(opacity=" + opacity + ")");
				}
				else if (browserCapabilities.SupportsCssOpacity())
				{
					// The tens and ones digits become characters after "0.": 45 gives "0.45", 7
					// gives "0.07" and 0 gives "0.00".
					cssStyleCollection["opacity"] = "0." + (char)('0' + (opacity / 10) % 10) + (char)('0' + (opacity) % 10);
				}
			}
		}

		public static void SetPictureColor(this CssStyleCollection cssStyleCollection, HttpBrowserCapabilitiesBase browserCapabilities, PictureColor pictureColor)
		{
			switch (pictureColor)
			{
				case PictureColor.BlackAndWhite:
					// The IE Gray filter goes to the IE versions that have it; the standard CSS filters
					// go to the others.
					if (browserCapabilities.SupportsCssGrayFilter())
					{
						cssStyleCollection.Append("filter", "Gray(1)");
					}
					else if (browserCapabilities.SupportsCssFilter())
					{
						// Standard grayscale is written both unprefixed and under -webkit-filter.
						cssStyleCollection.Append("filter", "grayscale(1)");
						cssStyleCollection.Append("-webkit-filter", "grayscale(1)");
					}
					break;
				// Ghosting checks in the opposite order from SetPictureOpacity, CSS opacity first
				// with the alpha filter as fallback, which only IE 5 to 7 reach because they are
				// the only versions that fail the opacity check yet pass the alpha one.
				case PictureColor.Ghosted:
					if (browserCapabilities.SupportsCssOpacity())
					{
						cssStyleCollection["opacity"] = ".5";
					}
					else if (browserCapabilities.SupportsCssAlphaFilter())
					{
						cssStyleCollection.Append("filter", "alpha(opacity=50)");
					}
					break;
				// Color and Hidden need no CSS here.
				case PictureColor.Color:
					break;
				case PictureColor.Hidden:
					break;
				default:
					System.Diagnostics.Trace.WriteLine("Button - Unsupported Picture Color type.");
					break;
			}
		}
	}
}
