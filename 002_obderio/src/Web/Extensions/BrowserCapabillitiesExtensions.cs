/*
 * Answers browser feature questions for rendering decisions, mostly from two facts: whether the
 * browser is Internet Explorer and its major version. IE rules are version thresholds or ranges,
 * and apart from one Firefox check, any non-IE browser is treated as supporting general features
 * and as lacking the IE-specific ones. Most checks come in two overloads: the
 * HttpBrowserCapabilitiesBase one holds the rule, and the HttpBrowserCapabilities one wraps its
 * argument in HttpBrowserCapabilitiesWrapper and delegates. Some results feed the CSS helpers,
 * which choose between IE filters and standard properties from these answers.
 */
using System;
using System.Web;

namespace obderio.Web.Extensions
{
	public static class BrowserCapabillitiesExtensions
	{
		/// <summary>
		/// Maps a cursor kind to a CSS cursor value: POINTER is "hand" on any IE version and
		/// "pointer" elsewhere, ARROW is "auto", and any other value throws.
		/// </summary>
		public static string CustomCursor(this HttpBrowserCapabilitiesBase browserCapabilities ,CustomCursorTypes type)
		{
			switch (type)
			{
				case CustomCursorTypes.POINTER:
					return browserCapabilities.IsInternetExplorer() ? "hand" : "pointer";
				case CustomCursorTypes.ARROW:
					return "auto";
				default:
					throw new Exception("You should ever get this error");
			}
		}

		/// <summary>
		/// Defined as the opposite of SupportsAttachEvent, so true for every non-IE browser and for
		/// IE 9 and later.
		/// </summary>
		public static bool SupportsAddEventListener(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return !browserCapabilities.SupportsAttachEvent();
		}

		public static bool SupportsAddEventListener(this HttpBrowserCapabilities browserCapabilities)
		{
			return SupportsAddEventListener(new HttpBrowserCapabilitiesWrapper(browserCapabilities));
		}

		/// <summary>
		/// True only for IE 8 and earlier.
		/// </summary>
		public static bool SupportsAttachEvent(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return browserCapabilities.IsInternetExplorer() &&
				browserCapabilities.MajorVersion <= 8;
		}

		public static bool SupportsAttachEvent(this HttpBrowserCapabilities browserCapabilities)
		{
			return SupportsAttachEvent(new HttpBrowserCapabilitiesWrapper(browserCapabilities));
		}

		/// <summary>
		/// True only for IE 7 and earlier; every other browser gets false.
		/// </summary>
		public static bool SupportsCssBorderBox(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return browserCapabilities.IsInternetExplorer() &&
				browserCapabilities.MajorVersion <= 7;
		}

		public static bool SupportsCssBorderBox(this HttpBrowserCapabilities browserCapabilities)
		{
			return SupportsCssBorderBox(new HttpBrowserCapabilitiesWrapper(browserCapabilities));
		}

		/// <summary>
		/// True for IE 10 and earlier; false for IE 11 and all non-IE browsers.
		/// </summary>
		public static bool SupportsEventFromElementProperty(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return browserCapabilities.IsInternetExplorer() &&
				browserCapabilities.MajorVersion < 11;
		}

		public static bool SupportsEventFromElementProperty(this HttpBrowserCapabilities browserCapabilities)
		{
			return SupportsEventFromElementProperty(new HttpBrowserCapabilitiesWrapper(browserCapabilities));
		}


		/// <summary>
		/// Shares the rule of SupportsEventFromElementProperty, so both properties are always
		/// reported together.
		/// </summary>
		public static bool SupportsEventToElementProperty(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return SupportsEventFromElementProperty(browserCapabilities);
		}

		public static bool SupportsEventToElementProperty(this HttpBrowserCapabilities browserCapabilities)
		{
			return SupportsEventToElementProperty(new HttpBrowserCapabilitiesWrapper(browserCapabilities));
		}


		/// <summary>
		/// Denies only IE below 4 and Firefox below 5; every other browser, including unrecognised
		/// ones, is reported as supporting it.
		/// </summary>
		public static bool SupportsCheckboxIndeterminateProperty(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			if (browserCapabilities.IsInternetExplorer() &&
				browserCapabilities.MajorVersion < 4)
				return false;

			if (browserCapabilities.IsBrowser("Firefox") &&
				browserCapabilities.MajorVersion < 5)
				return false;

			return true;
		}

		public static bool SupportsCheckboxIndeterminateProperty(this HttpBrowserCapabilities browserCapabilities)
		{
			return SupportsCheckboxIndeterminateProperty(new HttpBrowserCapabilitiesWrapper(browserCapabilities));
		}


		/// <summary>
		/// Non-IE browsers, or IE 9 and later; IE 8 gives false.
		/// </summary>
		public static bool SupportsCssOpacity(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return !browserCapabilities.IsInternetExplorer() ||
				(browserCapabilities.IsInternetExplorer() &&
				browserCapabilities.MajorVersion >= 9);
		}

		public static bool SupportsCssOpacity(this HttpBrowserCapabilities browserCapabilities)
		{
			return SupportsCssOpacity(new HttpBrowserCapabilitiesWrapper(browserCapabilities));
		}


		/// <summary>
		/// Non-IE browsers, or IE 8 and later.
		/// </summary>
		public static bool SupportsCssFilter(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return !browserCapabilities.IsInternetExplorer() ||
				(browserCapabilities.IsInternetExplorer() &&
				browserCapabilities.MajorVersion >= 8);
		}

		public static bool SupportsCssFilter(this HttpBrowserCapabilities browserCapabilities)
		{
			return SupportsCssFilter(new HttpBrowserCapabilitiesWrapper(browserCapabilities));
		}

		/// <summary>
		/// Non-IE browsers, or IE 10 and later.
		/// </summary>
		public static bool SupportsCssFlexbox(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return !browserCapabilities.IsInternetExplorer() ||
				(browserCapabilities.IsInternetExplorer() &&
				browserCapabilities.MajorVersion >= 10);
		}

		/// <summary>
		/// Non-IE browsers, or IE 9 and later.
		/// </summary>
		public static bool SupportsCssTransform(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return !browserCapabilities.IsInternetExplorer() ||
				(browserCapabilities.IsInternetExplorer() &&
				browserCapabilities.MajorVersion >= 9);
		}

		public static bool SupportsCssTransform(this HttpBrowserCapabilities browserCapabilities)
		{
			return SupportsCssTransform(new HttpBrowserCapabilitiesWrapper(browserCapabilities));
		}

		/// <summary>
		/// IE 5 to 7 inclusive only; SetPictureOpacity prefers the alpha filter over CSS opacity
		/// when this is true.
		/// </summary>
		public static bool SupportsCssAlphaFilter(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return browserCapabilities.IsInternetExplorer() &&
					browserCapabilities.MajorVersion >= 5 &&
					browserCapabilities.MajorVersion <= 7;
		}

		public static bool SupportsCssAlphaFilter(this HttpBrowserCapabilities browserCapabilities)
		{
			return SupportsCssAlphaFilter(new HttpBrowserCapabilitiesWrapper(browserCapabilities));
		}

		/// <summary>
		/// IE 6 to 9 inclusive only.
		/// </summary>
		public static bool SupportsCssGrayFilter(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return browserCapabilities.IsInternetExplorer() &&
					browserCapabilities.MajorVersion >= 6 &&
					browserCapabilities.MajorVersion <= 9;
		}

		public static bool SupportsCssGrayFilter(this HttpBrowserCapabilities browserCapabilities)
		{
			return SupportsCssGrayFilter(new HttpBrowserCapabilitiesWrapper(browserCapabilities));
		}

		/// <summary>
		/// False only for IE 8 and earlier.
		/// </summary>
		public static bool SupportsHTML4(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return !browserCapabilities.IsInternetExplorer() || browserCapabilities.MajorVersion > 8;
		}

		public static bool SupportsHTML4(this HttpBrowserCapabilities browserCapabilities)
		{
			return SupportsHTML4(new HttpBrowserCapabilitiesWrapper(browserCapabilities));
		}

		/// <summary>
		/// IE 5 to 9 inclusive only.
		/// </summary>
		public static bool EventCharsImmutable(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return browserCapabilities.IsInternetExplorer() &&
					(browserCapabilities.MajorVersion >= 5 &&
					browserCapabilities.MajorVersion <= 9);
		}

		public static bool EventCharsImmutable(this HttpBrowserCapabilities browserCapabilities)
		{
			return EventCharsImmutable(new HttpBrowserCapabilitiesWrapper(browserCapabilities));
		}

		/// <summary>
		/// Reported for every IE version, with no version check.
		/// </summary>
		public static bool HasIeInputWithForeignCharsBug(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return browserCapabilities.IsInternetExplorer();
		}

		/// <summary>
		/// Accepts either browser name, so IE is recognised whichever of the two the capabilities
		/// report.
		/// </summary>
		private static bool IsInternetExplorer(this HttpBrowserCapabilitiesBase browserCapabilities)
		{
			return browserCapabilities.IsBrowser("IE") ||
				browserCapabilities.IsBrowser("InternetExplorer");
		}
	}
}
