/*
 * Builds panel configuration objects from XML and writes them back out as XML. Server-wide
 * defaults start from hard-coded values, are overlaid by a "/configoptions" document, and are
 * cached in a static field until ResetDefaultConfig clears it. Per-panel configs read a
 * "/paneloptions" document, starting from a fresh CPanelConfig. Both readers route the elements
 * common to both roots through LoadSharedConfigFromXmlNode. XmlFromConfig goes the other way: the
 * UpdateNode overloads skip Inherit values and write the rest under a "paneloptions" root, using
 * the element names the panel reader expects.
 */
using System.Xml;
using Meldator.HelperClasses.Enums;
using Meldator.HelperClasses.Types;


namespace Meldator
{
	public class PanelConfigManager
	{
		#region Static

		/// <summary>
		/// Stays null until DefaultConfig is first read, and again after ResetDefaultConfig.
		/// </summary>
		private static CPanelConfig m_DefaultConfig = null;
		public static CPanelConfig DefaultConfig
		{
			get
			{
				// Built lazily on first access. Later reads return the same cached object, so
				// changes to the server document or the page mode are not seen until
				// ResetDefaultConfig runs.
				if ( m_DefaultConfig == null )
				{
					m_DefaultConfig = LoadDefaultConfigFromEnvDefaults( CEnvConfigManager.ServerDefaultConfig );
				}

				return m_DefaultConfig;
			}
		}

		/// <summary>
		/// Unlike the DefaultConfig getter, this leaves the cache unchanged when there is no server
		/// document.
		/// </summary>
		private void LoadDefaultConfiguration()
		{
			XmlDocument ServerCfg = CEnvConfigManager.ServerDefaultConfig;
			if ( ServerCfg != null )
			{
				m_DefaultConfig = LoadDefaultConfigFromEnvDefaults( ServerCfg );
			}
		}

		/// <summary>
		/// Reads the elements that may appear directly under either root. Each XmlNodeTo helper is
		/// handed the config's current value as its fallback, so a missing element keeps whatever
		/// the caller started with: hard-coded defaults for the server, fresh-object values for a
		/// panel. Callers assign the returned config back.
		/// </summary>
		private static CPanelConfig LoadSharedConfigFromXmlNode( XmlNode ParentNode, CPanelConfig Config )
		{
			//Panel and Application settings
			XmlNode Node = ParentNode.SelectSingleNode( "enablecustomizations" );
			// GetConfigFromXml also passes through here, so a panel document without this element
			// also ends up with customizations enabled.
			Config.EnableCustomizations = true; //When using Env Defaults customizations is 
			if ( Node != null )//always true, or when the <enablecustomizations> tag is present
			{
				Config.EnableCustomizations = CUtilityApi.StringToBool( Node.InnerText );
			}

			Node = ParentNode.SelectSingleNode( "msgsubfile" );
			Config.TreatLastRowAs = CPanelConfigEnumUtils.XmlNodeToETreatLastRowAs( Node, Config.TreatLastRowAs );

			Node = ParentNode.SelectSingleNode( "DetectFunctionKeysOnLastRow" );
			Config.DetectFunctionKeysOnLastRow = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, Config.DetectFunctionKeysOnLastRow );

			Node = ParentNode.SelectSingleNode( "functionkey" );
			Config.FunctionKey = CPanelConfigEnumUtils.XmlNodeToEFunctionKeyOpt( Node, Config.FunctionKey );

			Node = ParentNode.SelectSingleNode( "functionkeytext" );
			Config.FunctionKeyShowText = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, Config.FunctionKeyShowText );

			Node = ParentNode.SelectSingleNode( "autotables" );
			Config.AutoTableOpt = CPanelConfigEnumUtils.XmlNodeToEAutoFormatOpt( Node, Config.AutoTableOpt );

			Node = ParentNode.SelectSingleNode( "UseStoredSubfileDetails" );
			Config.UseStoredSubfileDetails = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, Config.UseStoredSubfileDetails );

			// The text is stored raw in sAutoFormatOpt without parsing. An absent element leaves
			// the previous string in place.
			Node = ParentNode.SelectSingleNode( "autointell" );
			if ( Node != null )
			{
				Config.sAutoFormatOpt = Node.InnerText;
			}

			Node = ParentNode.SelectSingleNode( "autowindows" );
			Config.AutoWindowOpt = CPanelConfigEnumUtils.XmlNodeToEAutoFormatOpt( Node, Config.AutoWindowOpt );

			Node = ParentNode.SelectSingleNode( "findfunctionkeyinprotectedfields" );
			Config.FindFKeysInProtectedFields = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, Config.FindFKeysInProtectedFields );

			// Replaced only when the element exists, so the server's hard-coded 3 rows survive
			// otherwise.
			Node = ParentNode.SelectSingleNode( "FunctionKeyPanelRows" );
			if (Node != null )
			{
				Config.FKeysPanelRows = new CUShortWithInherit( Node );
			}

			Node = ParentNode.SelectSingleNode( "FunctionKeyDetectEverywhere" );
			Config.FunctionKeyDetectEverywhere = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, Config.FunctionKeyDetectEverywhere );

			Node = ParentNode.SelectSingleNode( "disableoutputonly" );
			Config.DisableOutputOnly = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, Config.DisableOutputOnly );

			Node = ParentNode.SelectSingleNode( "EnableDataScrubbing" );
			Config.ScrubData = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, Config.ScrubData );

			Node = ParentNode.SelectSingleNode( "EnableDataValidation" );
			Config.ValidateData = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, Config.ValidateData );

			Node = ParentNode.SelectSingleNode( "SplitConstants" );
			Config.SplitConstants = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, Config.SplitConstants );

			Node = ParentNode.SelectSingleNode( "retainspaces" );
			Config.RetainSpaces = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, Config.RetainSpaces );

			return Config;
		}

		/// <summary>
		/// The order matters: hard-coded baseline first, then the shared elements, then the paths
		/// that exist only in the server document. A document without a "/configoptions" root
		/// yields the pure baseline.
		/// </summary>
		private static CPanelConfig LoadDefaultConfigFromEnvDefaults( XmlDocument Document )
		{
			//We always start with hardcoded defaults
			CPanelConfig Config = GetBaseDefaultConfig();

			XmlNode RootNode = Document.SelectSingleNode( "/configoptions" );
			if ( RootNode == null )
			{
				return Config;
			}

			Config = LoadSharedConfigFromXmlNode( RootNode, Config );

			//Javascript settings
			XmlNode Node = Document.SelectSingleNode( "/configoptions/javascriptoptions/functionkeyposition" );
			Config.FunctionKeyPosition = CPanelConfigEnumUtils.XmlNodeToEFunctionKeyPosition( Node, Config.FunctionKeyPosition );

			// MenuLinks changes only when both the module element and its "enabled" attribute
			// exist; otherwise the baseline False stays.
			Node = Document.SelectSingleNode( "/configoptions/modules/module[@name='MenuLinks']" );
			if ( Node != null )
			{
				XmlAttribute EnableAttrib = Node.Attributes[ "enabled" ];
				if ( EnableAttrib != null )
					Config.MenuLinks = CPanelConfigEnumUtils.BoolToEToggleStatusWithInherit( CUtilityApi.StringToBool( EnableAttrib.Value.ToString() ) );
			}

			// The format and addclass parameters are read whether or not the module is enabled.
			Node = Document.SelectSingleNode( "/configoptions/modules/module[@name='MenuLinks']/parameter[@name='format']" );
			Config.MenuLinksFormat = CPanelConfigEnumUtils.XmlNodeToEMenuLinksFormat( Node, Config.MenuLinksFormat );

			Node = Document.SelectSingleNode( "/configoptions/modules/module[@name='MenuLinks']/parameter[@name='addclass']" );
			Config.MenuLinksAddClass = CPanelConfigEnumUtils.XmlNodeToEMenuLinksAddClass( Node, Config.MenuLinksAddClass );

			//Which DisplayWindowAs node to search for depends on the mode of the page (traditional vs mobile)
			if ( CMainForm.Main.PageMode == "M" )
			{
				Node = Document.SelectSingleNode( "/configoptions/javascriptoptions/MobileConfig/DisplayWindowAs" );
			}
			else
			{
				Node = Document.SelectSingleNode( "/configoptions/javascriptoptions/DisplayWindowAs" );
			}
			// Page mode "M" reads the MobileConfig element, and any other mode reads the plain
			// one. If the chosen element is missing, the baseline Window stays. Because of the
			// cache, the mode at the first DefaultConfig read decides this.
			Config.DisplayWindowAs = CPanelConfigEnumUtils.XmlNodeToEDisplayWindowAs( Node, Config.DisplayWindowAs );

			Node = Document.SelectSingleNode( "/configoptions/javascriptoptions/detectsubfileoptions" );
			Config.DetectSubfileOptions = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, Config.DetectSubfileOptions );

			Node = Document.SelectSingleNode( "/configoptions/javascriptoptions/hidesubfileoptions" );
			Config.HideSubfileOptions = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, Config.HideSubfileOptions );

			Node = Document.SelectSingleNode( "/configoptions/javascriptoptions/RequireEmptySubfileInputs" );
			Config.RequireEmptySubfileInputs = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, Config.RequireEmptySubfileInputs );

			Node = Document.SelectSingleNode( "/configoptions/javascriptoptions/AdjustLastRow" );
			Config.AdjustLastRow = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, Config.AdjustLastRow );

			//Panel settings
			Node = Document.SelectSingleNode( "/configoptions/pollinterval" );
			// Replaces the baseline interval of 0 only when the element is present.
			if ( Node != null )
			{
				Config.nPollInterval = new CUShortWithInherit( Node );
			}

			return Config;
		}

		/// <summary>
		/// Gives every listed option a concrete value rather than Inherit, so server defaults
		/// always have something for panels to inherit from.
		/// </summary>
		private static CPanelConfig GetBaseDefaultConfig()
		{
			return new CPanelConfig
			{
				AdjustLastRow = EToggleStatusWithInherit.True,
				AutoFormatOpt = EAutoFormatting.None,
				AutoTableOpt = EAutoFormatOpt.Auto,
				AutoWindowOpt = EAutoFormatOpt.Auto,
				DetectFunctionKeysOnLastRow = EToggleStatusWithInherit.True,
				DetectSubfileOptions = EToggleStatusWithInherit.False,
				DisableOutputOnly = EToggleStatusWithInherit.False,
				DisplayWindowAs = EDisplayWindowAs.Window,
				FindFKeysInProtectedFields = EToggleStatusWithInherit.False,
				FunctionKey = EFunctionKeyOpt.Text,
				FunctionKeyDetectEverywhere = EToggleStatusWithInherit.True,
				FunctionKeyPosition = EFunctionKeyPosition.Bottom,
				FunctionKeyShowText = EToggleStatusWithInherit.False,
				HideSubfileOptions = EToggleStatusWithInherit.False,
				MenuLinks = EToggleStatusWithInherit.False,
				MenuLinksAddClass = EMenuLinksAddClass.None,
				MenuLinksFormat = EMenuLinksFormat.Link,
				RequireEmptySubfileInputs = EToggleStatusWithInherit.True,
				RetainSpaces = EToggleStatusWithInherit.False,
				ScrubData = EToggleStatusWithInherit.False,
				SplitConstants = EToggleStatusWithInherit.False,
				TreatLastRowAs = ETreatLastRowAs.MessageSubfile,
				UseStoredSubfileDetails = EToggleStatusWithInherit.True,
				ValidateData = EToggleStatusWithInherit.False,

				//Panel settings
				FKeysPanelRows = new CUShortWithInherit( 3 ),
				nPollInterval = new CUShortWithInherit( 0 )
			};
		}

		/// <summary>
		/// Starts from a bare CPanelConfig, not the server baseline, and returns it untouched if
		/// the "/paneloptions" root is missing. The panel-only elements carry a "panel" prefix
		/// where the server ones do not (e.g. panelpollinterval vs pollinterval), and they fall
		/// back to Inherit when absent.
		/// </summary>
		public static CPanelConfig GetConfigFromXml( XmlDocument Document )
		{
			CPanelConfig Config = new CPanelConfig();

			XmlNode RootNode = Document.SelectSingleNode( "/paneloptions" );
			if ( RootNode == null )
			{
				return Config;
			}

			//Application and Panel
			Config = LoadSharedConfigFromXmlNode( RootNode, Config );

			//Panel settings
			XmlNode Node = Document.SelectSingleNode( "/paneloptions/panelpollinterval" );
			// Unlike the server reader, this constructs the value even when the node is null,
			// leaving that case to CUShortWithInherit.
			Config.nPollInterval = new CUShortWithInherit( Node );

			Node = Document.SelectSingleNode( "/paneloptions/panelfunctionkeyposition" );
			Config.FunctionKeyPosition = CPanelConfigEnumUtils.XmlNodeToEFunctionKeyPosition( Node, EFunctionKeyPosition.Inherit );

			Node = Document.SelectSingleNode( "/paneloptions/panelmenulinks" );
			Config.MenuLinks = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, EToggleStatusWithInherit.Inherit );

			Node = Document.SelectSingleNode( "/paneloptions/panelmenulinksformat" );
			Config.MenuLinksFormat = CPanelConfigEnumUtils.XmlNodeToEMenuLinksFormat( Node, EMenuLinksFormat.Inherit );

			Node = Document.SelectSingleNode( "/paneloptions/panelmenulinksaddclass" );
			Config.MenuLinksAddClass = CPanelConfigEnumUtils.XmlNodeToEMenuLinksAddClass( Node, EMenuLinksAddClass.Inherit );

			Node = Document.SelectSingleNode( "/paneloptions/DisplayWindowAs" );
			Config.DisplayWindowAs = CPanelConfigEnumUtils.XmlNodeToEDisplayWindowAs( Node, EDisplayWindowAs.Inherit );

			Node = Document.SelectSingleNode( "/paneloptions/paneldetectsubfileoptions" );
			Config.DetectSubfileOptions = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, EToggleStatusWithInherit.Inherit );

			Node = Document.SelectSingleNode( "/paneloptions/panelhidesubfileoptions" );
			Config.HideSubfileOptions = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, EToggleStatusWithInherit.Inherit );

			Node = Document.SelectSingleNode( "/paneloptions/PanelRequireEmptySubfileInputs" );
			Config.RequireEmptySubfileInputs = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, EToggleStatusWithInherit.Inherit );

			// SplitConstants was already read by the shared pass. Reading it again with an Inherit
			// fallback means an absent element ends as Inherit rather than keeping the shared
			// pass's fallback.
			Node = Document.SelectSingleNode( "/paneloptions/SplitConstants" );
			Config.SplitConstants = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, EToggleStatusWithInherit.Inherit );

			// The title is set only when the element exists.
			Node = Document.SelectSingleNode( "/paneloptions/ScreenTitle" );
			if ( Node != null )
			{
				Config.ScreenTitle = Node.InnerText;
			}

			Node = Document.SelectSingleNode( "/paneloptions/PanelAdjustLastRow" );
			Config.AdjustLastRow = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, EToggleStatusWithInherit.Inherit );

			// Same double read as SplitConstants: an absent element ends as Inherit.
			Node = Document.SelectSingleNode( "/paneloptions/retainspaces" );
			Config.RetainSpaces = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( Node, EToggleStatusWithInherit.Inherit );

			return Config;
		}

		/// <summary>
		/// The call order here sets the child order in the output. The "panel"-prefixed names match
		/// what GetConfigFromXml reads, so a saved panel config can be loaded back.
		/// </summary>
		private static XmlDocument DocumentFromConfig( CPanelConfig Config )
		{
			XmlDocument Doc = new XmlDocument();
			bool bOutputNumbers = true; //Used to specify how bools should be display, 1/0 or Y/N

			//Main settings
			UpdateNode( Doc, "enablecustomizations", Config.EnableCustomizations, false );
			// The enum is collapsed to a bool and written as Y/N, because the bool overload's
			// number flag defaults to false.
			UpdateNode( Doc, "msgsubfile", Config.TreatLastRowAs );
			UpdateNode( Doc, "DetectFunctionKeysOnLastRow", Config.DetectFunctionKeysOnLastRow, false );
			UpdateNode( Doc, "functionkey", Config.FunctionKey );
			UpdateNode( Doc, "functionkeytext", Config.FunctionKeyShowText, false );
			UpdateNode( Doc, "autotables", Config.AutoTableOpt );
			UpdateNode( Doc, "UseStoredSubfileDetails", Config.UseStoredSubfileDetails, false );
			UpdateNode( Doc, "paneldetectsubfileoptions", Config.DetectSubfileOptions, bOutputNumbers );
			UpdateNode( Doc, "panelhidesubfileoptions", Config.HideSubfileOptions, bOutputNumbers );
			UpdateNode( Doc, "PanelRequireEmptySubfileInputs", Config.RequireEmptySubfileInputs, bOutputNumbers );
			UpdateNode( Doc, "EnableDataScrubbing", Config.ScrubData, bOutputNumbers );
			UpdateNode( Doc, "EnableDataValidation", Config.ValidateData, bOutputNumbers );
			UpdateNode( Doc, "retainspaces", Config.RetainSpaces, false );
			UpdateNode( Doc, "autowindows", Config.AutoWindowOpt );
			UpdateNode( Doc, "findfunctionkeyinprotectedfields", Config.FindFKeysInProtectedFields, false );
			UpdateNode( Doc, "FunctionKeyDetectEverywhere", Config.FunctionKeyDetectEverywhere, bOutputNumbers );
			UpdateNode( Doc, "disableoutputonly", Config.DisableOutputOnly, false );
			UpdateNode( Doc, "SplitConstants", Config.SplitConstants, bOutputNumbers );
			UpdateNode( Doc, "ScreenTitle", Config.ScreenTitle );
			UpdateNode( Doc, "PanelAdjustLastRow", Config.AdjustLastRow, bOutputNumbers );
			UpdateNode( Doc, "panelfunctionkeyposition", Config.FunctionKeyPosition );
			UpdateNode( Doc, "panelmenulinks", Config.MenuLinks, bOutputNumbers );
			UpdateMenuLinkNodes( Doc, Config );
			// Gated on the parsed AutoFormatOpt, but the text written is the raw sAutoFormatOpt
			// string.
			if ( Config.AutoFormatOpt != EAutoFormatting.Inherit )
			{
				UpdateNode( Doc, "autointell", Config.sAutoFormatOpt );
			}

			// Both values are skipped when their Inherit flag is set.
			UpdateNode( Doc, "FunctionKeyPanelRows", Config.FKeysPanelRows );
			UpdateNode( Doc, "panelpollinterval", Config.nPollInterval );
			UpdateDisplayWindowNodes( Doc, Config );

			return Doc;
		}

		/// <summary>
		/// Derives panelmenulinkshidevalue from the format and add-class settings. Traces: Link
		/// with None gives "0"; Button with None gives "1"; Arrow gives "1" whatever the format; an
		/// inherited format with None gives "0"; both inherited writes no hide element.
		/// </summary>
		private static void UpdateMenuLinkNodes( XmlDocument Document, CPanelConfig Config )
		{
			string sHideValue = string.Empty;
			if ( Config.MenuLinksFormat != EMenuLinksFormat.Inherit )
			{
				string sNodeValue = string.Empty;
				switch ( Config.MenuLinksFormat )
				{
					case EMenuLinksFormat.Link:
						sNodeValue = "link";
						sHideValue = "0";
						break;
					case EMenuLinksFormat.Button:
						sNodeValue = "button";
						sHideValue = "1";
						break;
				}
				UpdateNode( Document, "panelmenulinksformat", sNodeValue );
			}

			if ( Config.MenuLinksAddClass != EMenuLinksAddClass.Inherit )
			{
				string sNodeValue = string.Empty;
				//Always hidden if it overides the class, else if no override, display by default
				if ( Config.MenuLinksAddClass == EMenuLinksAddClass.Arrow )
				{
					sNodeValue = "arrow";
					sHideValue = "1";
				}
				else
				{
					sNodeValue = "none";
					// Keeps the hide value chosen by the format, if any; otherwise it defaults to
					// "0".
					sHideValue = string.IsNullOrEmpty( sHideValue ) ? "0" : sHideValue;
				}
				UpdateNode( Document, "panelmenulinksaddclass", sNodeValue );
			}

			// Reached with an empty value only when both settings are Inherit.
			if ( !string.IsNullOrEmpty( sHideValue ) )
			{
				UpdateNode( Document, "panelmenulinkshidevalue", sHideValue );
			}
		}

		/// <summary>
		/// Writes the two elements together. Panel gives "panel" and "1"; any other non-Inherit
		/// value gives "window" and "0"; Inherit writes neither.
		/// </summary>
		private static void UpdateDisplayWindowNodes( XmlDocument Document, CPanelConfig Config )
		{
			string sWindowContainerFlag = "0";
			string sDispayWindowValue = "window";
			if ( Config.DisplayWindowAs == EDisplayWindowAs.Panel )
			{
				sDispayWindowValue = "panel";
				sWindowContainerFlag = "1";
			}

			if ( Config.DisplayWindowAs != EDisplayWindowAs.Inherit )
			{
				UpdateNode( Document, "DisplayWindowAs", sDispayWindowValue );
				UpdateNode( Document, "ClearWindowContainer", sWindowContainerFlag );
			}
		}

		/// <summary>
		/// A non-Inherit toggle is converted to bool and formatted by the bool overload, as 1/0 or
		/// Y/N.
		/// </summary>
		private static void UpdateNode( XmlDocument Document, string sName, EToggleStatusWithInherit ToggleState, bool bOutputNumbers = false )
		{
			if ( ToggleState != EToggleStatusWithInherit.Inherit )
			{
				UpdateNode( Document, sName, CPanelConfigEnumUtils.EToggleStatusWithInheritToBool( ToggleState ), bOutputNumbers );
			}
		}

		/// <summary>
		/// The element text is the enum member name, e.g. Auto becomes "Auto".
		/// </summary>
		private static void UpdateNode( XmlDocument Document, string sName, EAutoFormatOpt AutoFormatOpt )
		{
			if ( AutoFormatOpt != EAutoFormatOpt.Inherit )
			{
				UpdateNode( Document, sName, AutoFormatOpt.ToString() );
			}
		}

		/// <summary>
		/// Written as a bool, so the text is Y or N.
		/// </summary>
		private static void UpdateNode( XmlDocument Document, string sName, ETreatLastRowAs TreatLastRowAs )
		{
			if ( TreatLastRowAs != ETreatLastRowAs.Inherit )
			{
				UpdateNode( Document, sName, CPanelConfigEnumUtils.ETreatLastRowAsToBool( TreatLastRowAs ) );
			}
		}
		
		private static void UpdateNode( XmlDocument Document, string sName, EFunctionKeyOpt FuncKeyOpt )
		{
			if ( FuncKeyOpt != EFunctionKeyOpt.Inherit )
			{
				UpdateNode( Document, sName, FuncKeyOpt.ToString() );
			}
		}

		private static void UpdateNode( XmlDocument Document, string sName, EFunctionKeyPosition FuncKeyPos )
		{
			if ( FuncKeyPos != EFunctionKeyPosition.Inherit )
			{
				UpdateNode( Document, sName, FuncKeyPos.ToString() );
			}
		}

		/// <summary>
		/// The number is written as decimal text through the int overload.
		/// </summary>
		private static void UpdateNode( XmlDocument Document, string sName, CUShortWithInherit Value )
		{
			if ( !Value.Inherit )
			{
				UpdateNode( Document, sName, Value.Value );
			}
		}

		/// <summary>
		/// Prefixes "paneloptions/" and walks each segment. It reuses an existing child or creates
		/// and appends one, so the root is made once, and writing the same name twice overwrites
		/// the text of one element. A name containing "/" produces nested elements.
		/// </summary>
		private static void UpdateNode( XmlDocument Document, string sName, string sValue )
		{
			//We always output all settings to panel xml
			string[] Nodes = ( "paneloptions/" + sName ).Split( '/' );

			XmlNode Node = null;
			XmlNode NodeParent = Document;
			for ( int i = 0; i < Nodes.Length; i++ )
			{
				// Each segment is a relative XPath, so this finds a direct child with that name
				// under the current parent.
				Node = NodeParent.SelectSingleNode( Nodes[ i ] );
				if ( Node == null )
				{
					Node = Document.CreateElement( Nodes[ i ] );
					NodeParent.AppendChild( Node );
				}
				NodeParent = Node;
			}
			// Only the last element of the path receives the text.
			Node.InnerText = sValue;
		}

		/// <summary>
		/// The document is never given an XML declaration, so the string is just the paneloptions
		/// element.
		/// </summary>
		public static string XmlFromConfig( CPanelConfig Config )
		{
			return DocumentFromConfig( Config ).OuterXml;
		}

		/// <summary>
		/// The next DefaultConfig read reloads from the current server document and page mode.
		/// </summary>
		public static void ResetDefaultConfig()
		{
			m_DefaultConfig = null;
		}

		private static void UpdateNode( XmlDocument Document, string sName, int nValue )
		{
			UpdateNode( Document, sName, nValue.ToString() );
		}

		/// <summary>
		/// Example: true gives "1" with bOutputNumbers set and "Y" without it.
		/// </summary>
		private static void UpdateNode( XmlDocument Document, string sName, bool bValue, bool bOutputNumbers = false )
		{
			if ( bOutputNumbers )
			{
				UpdateNode( Document, sName, bValue ? 1 : 0 );
				return;
			}
			UpdateNode( Document, sName, bValue ? "Y" : "N" );
		}

		#endregion

	}
}
