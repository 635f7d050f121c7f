/*
 * Holds one docked window's saved layout, serialized to XML under the DockedWindowConfiguration
 * root, and maps window types to the short lowercase names stored in it. GetWindowTypeName and
 * GetWindowType are inverses over the ten listed window types: one turns a type into its name and
 * the other turns that name back. Instances compare equal by UniqueName alone, so two
 * configurations with different geometry but the same name count as the same window.
 */
using System;
using System.Xml.Serialization;

namespace Meldator
{
	[XmlRoot(ElementName="DockedWindowConfiguration",IsNullable = false)]
	public class CDockedWinConfig : IEquatable<CDockedWinConfig>
	{
		#region IEquatable<CDockedWinConfig>

		/// <summary>
		/// Equality ignores every layout property; only UniqueName is compared, using ordinal
		/// string equality.
		/// </summary>
		public bool Equals(CDockedWinConfig other)
		{
			return UniqueName == other.UniqueName;
		}

		#endregion

		#region Properties

		public eDockType DockType { get; set; }
		public bool Hidden { get; set; }
		public bool Maximized { get; set; }
		public bool Nested { get; set; }
		public int XCoord { get; set; }
		public int YCoord { get; set; }
		public int FloatingWidth { get; set; }
		public int FloatingHeight { get; set; }
		public int DockedWidth { get; set; }
		public int DockedHeight { get; set; }
		public int PinnedWidth { get; set; }
		public int PinnedHeight { get; set; }
		public bool Displayed { get; set; }
		public string UniqueName { get; set; }

		/// <summary>
		/// Any window type not listed falls through to an empty string rather than throwing.
		/// </summary>
		public static string GetWindowTypeName(CGlobalConstants.EWindowType eWindowType)
		{
			return eWindowType switch
			{
				CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_OPTIONS => "pageoptions",
				CGlobalConstants.EWindowType.WINDOWTYPE_IDENTITIES => "identities",
				CGlobalConstants.EWindowType.WINDOWTYPE_GREEN_SCREEN => "greenscreen",
				CGlobalConstants.EWindowType.WINDOWTYPE_PROPERTIES => "elementproperties",
				CGlobalConstants.EWindowType.WINDOWTYPE_PALETTE => "palette",
				CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_SUMMARY => "pagesummary",
				CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_HTML => "pagehtml",
				CGlobalConstants.EWindowType.WINDOWTYPE_CONSOLE => "console",
				CGlobalConstants.EWindowType.WINDOWTYPE_CODESNIPPETS => "codesnippets",
				CGlobalConstants.EWindowType.WINDOWTYPE_TRANSFORMATIONS => "transformationslist",
				_ => ""
			};
		}
		/// <summary>
		/// Matching is exact and case-sensitive, so "Palette", or the empty string returned for an
		/// unmapped type, throws ArgumentException.
		/// </summary>
		public static CGlobalConstants.EWindowType GetWindowType(string sWindowName)
		{
			return sWindowName switch {
				"pageoptions" => CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_OPTIONS,
				"identities" => CGlobalConstants.EWindowType.WINDOWTYPE_IDENTITIES,
				"greenscreen" => CGlobalConstants.EWindowType.WINDOWTYPE_GREEN_SCREEN,
				"elementproperties" => CGlobalConstants.EWindowType.WINDOWTYPE_PROPERTIES,
				"palette" => CGlobalConstants.EWindowType.WINDOWTYPE_PALETTE,
				"pagesummary" => CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_SUMMARY,
				"pagehtml" => CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_HTML,
				"console" => CGlobalConstants.EWindowType.WINDOWTYPE_CONSOLE,
				"codesnippets" => CGlobalConstants.EWindowType.WINDOWTYPE_CODESNIPPETS,
				"transformationslist" => CGlobalConstants.EWindowType.WINDOWTYPE_TRANSFORMATIONS,
				_ => throw new ArgumentException("Parameter doesn't correspond to a recognized window type", nameof(sWindowName))
			};
		}

		#endregion

		/// <summary>
        /// Class Constructor
        /// </summary>
        public CDockedWinConfig()
		{
			// Defaults describe a displayed window docked on the right, floating at (100,100) with
			// a 400x500 size, and 300x300 when docked or pinned; UniqueName starts empty, so
			// unnamed instances are equal to one another.
			Displayed = true;
			DockType = eDockType.RIGHT;
			Hidden = false;
			Maximized = false;
			Nested = false;
			XCoord = 100;
			YCoord = 100;
			FloatingWidth = 400;
			FloatingHeight = 500;
			DockedWidth = 300;
			DockedHeight = 300;
			PinnedWidth = 300;
			PinnedHeight = 300;
			UniqueName = string.Empty;
		}
	}
}
