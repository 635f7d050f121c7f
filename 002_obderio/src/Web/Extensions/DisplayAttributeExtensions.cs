/*
 * Generates CSS text from display attributes. WriteCss on a scheme visits each attribute. For each
 * one it writes a single rule shared by sixteen selectors (eight host colours, normal and
 * reversed) that carries the font and cursor declarations, then one colour rule per selector, then
 * a transparent-background rule. The attribute named "Background" instead gets one class rule with
 * its background colour, plus the transparent rule. Font families come from the font that the
 * ixrinia application context creates for the attribute, with the requested name and a generic
 * family as fallbacks.
 */
using System;
using System.IO;
using ixrinia.ApplicationContext;
using ixrinia.Configuration;
using ixrinia.Communications;
using ixrinia.Utilities;

namespace obderio.Web.Extensions
{
	public static class DisplayAttributeExtensions
	{
		public static void WriteCss (this GraphicalAppearanceScheme displayAttributes, TextWriter writer)
		{
			foreach (DisplayAttribute displayAttribute in displayAttributes)
				DisplayAttributeExtensions.WriteCss (displayAttribute, writer);
		}

		/// <summary>
		/// Both parts are lowercased, so CssName "Look-Field" with Blue gives
		/// ".look-field.host-blue". The enum's name, not its number, forms the class.
		/// </summary>
		public static string CssSelector (this DisplayAttribute displayAttribute, HostColors forgroundAttributeColor)
		{
			return
			    "." +
			    displayAttribute.CssName.ToLower () +
			    ".host-" + forgroundAttributeColor.ToString ().ToLower ();
		}

		/// <summary>
		/// Same as CssSelector plus a third class, e.g. ".look-field.host-red.reversed". With three
		/// classes it outranks two-class rules in CSS specificity.
		/// </summary>
		public static string CssSelectorReversed (this DisplayAttribute displayAttribute, HostColors color)
		{
			return
			    "." +
			    displayAttribute.CssName.ToLower () + ".host-" +
			    color.ToString ().ToLower () +
				".reversed";
		}

		/// <summary>
		/// Throws when the attribute has no font, so callers must check HasFont first. If the
		/// resolved family differs from FontName (ignoring case), the list is resolved, requested,
		/// generic; otherwise it is requested, then generic. E.g. FontName "Courier New" resolving
		/// to Consolas with generic monospace gives: Consolas, "Courier New", monospace.
		/// </summary>
		public static string CssFontFamily(this DisplayAttribute displayAttribute)
		{
			if (!displayAttribute.HasFont)
				throw new InvalidOperationException ("displayAttribute");

			var fontFamily = GetFontFamily (displayAttribute);

			var cssFontFamily = fontFamily.familyName;

			var hmtlGenericFamilyName = fontFamily.htmlGenericFamilyName;

			if (0 != String.Compare (cssFontFamily, displayAttribute.FontName, StringComparison.OrdinalIgnoreCase))
			{
				cssFontFamily =
				    DisplayAttributeExtensions.QuoteMultipleWords (cssFontFamily) + ", " +
				    DisplayAttributeExtensions.QuoteMultipleWords (displayAttribute.FontName) + ", " +
				    DisplayAttributeExtensions.QuoteMultipleWords (hmtlGenericFamilyName);
			}
			else
			{
				cssFontFamily =
				    DisplayAttributeExtensions.QuoteMultipleWords (displayAttribute.FontName) + ", " +
				    DisplayAttributeExtensions.QuoteMultipleWords (hmtlGenericFamilyName);
			}

			return cssFontFamily;
		}

		private static (string familyName, string htmlGenericFamilyName) GetFontFamily (this DisplayAttribute displayAttribute)
		{
			// An underlined font uses the second font handle, otherwise the first one is used.
			var (baseFontHandle, underlineFontHandle) =
				ixrinia.ApplicationContext.DisplayAttributeExtensions.CreateFont (displayAttribute, false);

			var fontInfo = displayAttribute.IsFontUnderline
				? underlineFontHandle.Info
				: baseFontHandle.Info;

			return (fontInfo.FamilyName, fontInfo.HtmlGenericFamilyName);
		}

		public static void WriteCss (this DisplayAttribute displayAttribute, TextWriter writer)
		{
			if (displayAttribute.Name == "Background")
				writer.WriteLine (".{0}", displayAttribute.CssName);
			else
			{
				// Every selector line ends with a comma except the last one, so the sixteen lines
				// form one selector group for the block that follows.
				writer.WriteLine ("{0},", displayAttribute.CssSelector (HostColors.Black));
				writer.WriteLine ("{0},", displayAttribute.CssSelector (HostColors.Blue));
				writer.WriteLine ("{0},", displayAttribute.CssSelector (HostColors.Green));
				writer.WriteLine ("{0},", displayAttribute.CssSelector (HostColors.Cyan));
				writer.WriteLine ("{0},", displayAttribute.CssSelector (HostColors.Red));
				writer.WriteLine ("{0},", displayAttribute.CssSelector (HostColors.Magenta));
				writer.WriteLine ("{0},", displayAttribute.CssSelector (HostColors.Brown));
				writer.WriteLine ("{0},", displayAttribute.CssSelector (HostColors.White));
				writer.WriteLine ("{0},", displayAttribute.CssSelectorReversed (HostColors.Black));
				writer.WriteLine ("{0},", displayAttribute.CssSelectorReversed (HostColors.Blue));
				writer.WriteLine ("{0},", displayAttribute.CssSelectorReversed (HostColors.Green));
				writer.WriteLine ("{0},", displayAttribute.CssSelectorReversed (HostColors.Cyan));
				writer.WriteLine ("{0},", displayAttribute.CssSelectorReversed (HostColors.Red));
				writer.WriteLine ("{0},", displayAttribute.CssSelectorReversed (HostColors.Magenta));
				writer.WriteLine ("{0},", displayAttribute.CssSelectorReversed (HostColors.Brown));
				writer.WriteLine ("{0}", displayAttribute.CssSelectorReversed (HostColors.White));
			}

			writer.WriteLine ("{");

			// Guarded by HasFont because CssFontFamily throws when there is no font.
			if (displayAttribute.HasFont)
			{
				if (displayAttribute.IsFontBold)
					writer.WriteLine ("font-weight: bold;");

				if (displayAttribute.IsFontItalic)
					writer.WriteLine ("font-style: italic;");

				if (displayAttribute.IsFontUnderline)
					writer.WriteLine ("text-decoration: underline;");

				writer.WriteLine ("font-family: {0};", displayAttribute.CssFontFamily ());
			}
            // Compared against CssName exactly as stored, unlike the lowercased selectors. Both
            // cursor values are written because CSS keeps the last declaration a browser
            // understands, so browsers that reject "hand" keep "pointer".
            if (displayAttribute.CssName == "look-functionkey" || displayAttribute.CssName == "look-menuitem")
            {
                writer.WriteLine("cursor: pointer;");
                writer.WriteLine("cursor: hand;");
            }


			// Background gets only a background colour, taken from BackgroundBlack. Its per-colour
			// rules are never written.
			if (displayAttribute.Name == "Background")
			{
				string backgroundColor = displayAttribute.BackgroundBlack.ToHtmlColorString();
				writer.WriteLine("background-color: {0};", backgroundColor);
			}
			writer.WriteLine ("}");
			writer.WriteLine ();

			// The transparent rule is written after the colour rules. At equal specificity it
			// beats the two-class normal colour rules, so an element carrying look-transparent
			// loses their background. The three-class reversed rules still override it.
			if (displayAttribute.Name != "Background")
			{
				// write color attributes
				displayAttribute.WriteCssColorStyle (HostColors.Black, writer);
				displayAttribute.WriteCssColorStyle (HostColors.Blue, writer);
				displayAttribute.WriteCssColorStyle (HostColors.Green, writer);
				displayAttribute.WriteCssColorStyle (HostColors.Cyan, writer);
				displayAttribute.WriteCssColorStyle (HostColors.Red, writer);
				displayAttribute.WriteCssColorStyle (HostColors.Magenta, writer);
				displayAttribute.WriteCssColorStyle (HostColors.Brown, writer);
				displayAttribute.WriteCssColorStyle (HostColors.White, writer);
				// write reverse color attributes
				displayAttribute.WriteCssColorReversedStyle (HostColors.Black, writer);
				displayAttribute.WriteCssColorReversedStyle (HostColors.Blue, writer);
				displayAttribute.WriteCssColorReversedStyle (HostColors.Green, writer);
				displayAttribute.WriteCssColorReversedStyle (HostColors.Cyan, writer);
				displayAttribute.WriteCssColorReversedStyle (HostColors.Red, writer);
				displayAttribute.WriteCssColorReversedStyle (HostColors.Magenta, writer);
				displayAttribute.WriteCssColorReversedStyle (HostColors.Brown, writer);
				displayAttribute.WriteCssColorReversedStyle (HostColors.White, writer);
				// write transparency style
				displayAttribute.WriteCssTransparentStyle (writer);
			}
			else
				// write transparency style
				displayAttribute.WriteCssTransparentStyle (writer);
		}

		/// <summary>
		/// Produces e.g. ".look-field.look-transparent { background: transparent; }". The shorthand
		/// also resets background-color.
		/// </summary>
		public static void WriteCssTransparentStyle (this DisplayAttribute displayAttribute, TextWriter writer)
		{
			writer.WriteLine (".{0}.look-transparent", displayAttribute.CssName.ToLower ());
			writer.WriteLine ("{");
			writer.WriteLine ("background: transparent;");
			writer.WriteLine ("}");
			writer.WriteLine ();
		}

		public static void WriteCssColorStyle (this DisplayAttribute displayAttribute, HostColors color, 
			TextWriter writer)
		{
			// The foreground is ForegroundColors at the enum's integer value, and the background
			// is always entry 0 of BackgroundColors. Both entries are read before the Has flags
			// are checked, so the arrays need those indices even when a flag is false.
			int foregroundColorIndex = (int)color, backgroundColorIndex = 0;
			string foregroundHtmlColorString = displayAttribute.ForegroundColors 
				[foregroundColorIndex].ToHtmlColorString();
			string backgroundHtmlColorString = displayAttribute.BackgroundColors 
				[backgroundColorIndex].ToHtmlColorString();
			writer.WriteLine ("{0}", displayAttribute.CssSelector (color));
			writer.WriteLine ("{");

			if (displayAttribute.HasForegroundColor)
				writer.WriteLine ("color: {0};", foregroundHtmlColorString);
			if (displayAttribute.HasBackgroundColor)
				writer.WriteLine ("background-color: {0};", backgroundHtmlColorString);

			writer.WriteLine ("}");
			writer.WriteLine ();
		}

		public static void WriteCssColorReversedStyle (this DisplayAttribute displayAttribute, HostColors color,
			TextWriter writer)
		{
			// Mirror of the normal style: the foreground is fixed at entry 0 and the background is
			// indexed by the host colour, which swaps the roles of the two palettes.
			int foregroundColorIndex = 0, backgroundColorIndex = (int)color;
			string foregroundHtmlColorString = displayAttribute.ForegroundColors 
				[foregroundColorIndex].ToHtmlColorString();
			string backgroundHtmlColorString = displayAttribute.BackgroundColors
				[backgroundColorIndex].ToHtmlColorString();
			writer.WriteLine ("{0}", displayAttribute.CssSelectorReversed (color));
			writer.WriteLine ("{");

			if (displayAttribute.HasForegroundColor)
				writer.WriteLine ("color: {0};", foregroundHtmlColorString);
			if (displayAttribute.HasBackgroundColor)
				writer.WriteLine ("background-color: {0};", backgroundHtmlColorString);

			writer.WriteLine ("}");
			writer.WriteLine ();
		}

		/// <summary>
		/// Wraps a name in double quotes only when it contains a space, so a multi-word family name
		/// stays one list item. "Courier New" is quoted; Arial stays bare.
		/// </summary>
		static string QuoteMultipleWords (string text)
		{
			if (!text.Contains (" "))
				return text;

			return "\"" + text + "\"";
		}
	}
}
