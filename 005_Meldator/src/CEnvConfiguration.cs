/*
 * Wraps an XML environment configuration document, with root configoptions, in an object whose
 * properties are read from the document when the object is built and written back into it before
 * it is turned into text. The constructor first sets built-in defaults. It then adopts the given
 * document or deep-copies the server default and loads values from it, so settings whose nodes are
 * missing keep those defaults. BuildConfigString runs UpdateDocument, which pushes every property
 * into the document through UpdateNode overloads that create missing elements along a path, and
 * then serializes the document to indented text starting at the root tag. Equals compares two
 * objects by that text. SaveConfiguration sends the text to the server, notifies the main form and
 * reloads the default manager. Because serializing first writes into m_Document, each call to
 * BuildConfigString, Equals or SaveConfiguration also updates the document.
 */
using Meldator.HelperClasses.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.IO;

namespace Meldator
{
    /*
        This class encapsulates the XML configuration file as an object.  The constructor
        Accepts an XML document which contains the environment configuration.  In addition
        to loading the XML into the object, there is a way to convert the object back to
        an XML string.

        This way we are able to do quick comparisons between it and others, for quick comparsion
        without bombarding the server with many requests.
    */
    public class CEnvConfiguration : CPanelConfig
    {
        // variables to be publicly exposed
        private string m_sLastError = String.Empty;
        /// <summary>
        /// The working document that properties are read from and written back into. It is null
        /// when the constructor got no XML and CPrestoConv.Instance.Target is null, or when copying
        /// the server default failed; in that state SaveConfiguration returns false. When a
        /// document is passed to the constructor, this holds that same object, so later writes by
        /// UpdateDocument also appear in the caller's document.
        /// </summary>
        private XmlDocument m_Document;

        // constructor
        public CEnvConfiguration( XmlDocument ConfigXml = null )
        {
            //////////////////////////////
            // Default values
            //////////////////////////////
            this.WaitTime = 2400;
            // These defaults stay in effect for any plain setting whose node is missing from the
            // document, because LoadValuesFromXml only overwrites such values when it finds their
            // node.
            this.Timeout = 3600;
            this.ServerPort = 4004;
            this.FunctionKeyPanelRows = 2;
            // This True default lasts only while no document is loaded, because LoadValuesFromXml
            // assigns FunctionKeyDetectEverywhere on every load from the helper, passing Inherit
            // as the fallback argument.
            this.FunctionKeyDetectEverywhere = EToggleStatusWithInherit.True;
            this.CheckServerResponseWaitTime = 2;
            m_sCurrentSkin = "Pacific";
            m_bUseHashFields = false;
            // The three-string triples placed in both hash lists here are the same ones
            // LoadValuesFromXml uses as per-slot fallbacks. A document without any hash nodes
            // therefore yields the same lists as having no document at all.
            m_HashList80 = new List<CHashIdentifier>();
            m_HashList80.Add( new CHashIdentifier( "1", "15", "65" ) );
            m_HashList80.Add( new CHashIdentifier( "22", "1", "70" ) );
            m_HashList80.Add( new CHashIdentifier( "23", "1", "80" ) );
            m_HashList132 = new List<CHashIdentifier>();
            m_HashList132.Add( new CHashIdentifier( "1", "15", "120" ) );
            m_HashList132.Add( new CHashIdentifier( "25", "1", "122" ) );
            m_HashList132.Add( new CHashIdentifier( "26", "1", "132" ) );
            m_bDebugOn = false;
            m_bInsightOn = false;
            m_bTypeOver = false;
            m_VTEmulator = EVTEmulator.File;
            m_bPollServer = false;
            PollInterval = 1;
            m_sPanelDescriptionRow = "1";
            m_sPanelDescriptionStart = "1";
            m_sPanelDescriptionEnd = "80";
            m_bAutoDetectDescription = true;
            this.m_sGlobalRulesFolderPath = "/paneloptions/globalrules/";
            // Window holds only while no document is loaded, because LoadValuesFromXml replaces
            // MobileDisplayWindowAs on every load with the helper result, using Inherit as the
            // fallback.
            this.MobileDisplayWindowAs = EDisplayWindowAs.Window;
            this.m_bChangeManagementScrubExportedData = false;

            this.ErrorHandling = EErrorHandling.Default;

            // initialize the writer object
            m_Document = new XmlDocument();

            // if we have no config syntax available
            if ( ConfigXml == null )
            {
                // load the default settings
                if ( CPrestoConv.Instance.Target != null )
                    LoadDefaultConfiguration();
                else
                    m_Document = null;
            }
            else
            {
                // if we have the xml as an argument to the constructor, then set the base document
                // to it and load the values from it.
                m_Document = ConfigXml;
                // The caller's document is loaded straight away. A malformed value stops loading
                // at that node and leaves its message in LastError rather than throwing out of the
                // constructor.
                LoadValuesFromXml();
            }
        }

        /// <summary>
        /// Two configurations are equal when their serialized XML text matches exactly, so element
        /// order and nodes this class does not know about also count. Each call runs
        /// BuildConfigString on both objects, which first writes the current property values into
        /// both documents. For example, two objects whose documents differ only by an extra
        /// unrecognised element compare unequal.
        /// </summary>
        public override bool Equals( object obj )
        {
            CEnvConfiguration otherConfig = obj as CEnvConfiguration;

            // Null and objects of any other type give false before any serialization is done.
            if ( otherConfig == null )
                return false;

            string sConfiguration1 = BuildConfigString();
            string sConfiguration2 = otherConfig.BuildConfigString();

            if ( sConfiguration1 == sConfiguration2 )
                return true;
            else
                return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Starts as Default and is read from javascriptoptions/errorhandling through
        /// StringToErrorHandling. It is written back as its lower-cased enum name, which that
        /// method maps back to the same value.
        /// </summary>
        public EErrorHandling ErrorHandling { get; set; }

        /// <summary>
        /// Returns true when each entry in this object's two hash lists is found in the matching
        /// list of OtherConfig. Position in the list does not matter, and entries present only in
        /// OtherConfig are not checked. Matching goes through List.Contains and therefore through
        /// CHashIdentifier's own equality. For example, an 80-column list {A,B,C} checked against
        /// {C,B,A,D} passes.
        /// </summary>
        public bool CompareHashs( CEnvConfiguration OtherConfig )
        {
            foreach ( CHashIdentifier myHash in m_HashList80 )
            {
                if ( !OtherConfig.HashList80.Contains( myHash ) )
                {
                    // The first missing entry ends the check, so after an 80-column miss the
                    // 132-column list is not examined.
                    return false;
                }
            }
            foreach ( CHashIdentifier myHash in m_HashList132 )
            {
                if ( !OtherConfig.HashList132.Contains( myHash ) )
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Works on a deep copy of CEnvConfigManager.ServerDefaultConfig, so writes made later by
        /// UpdateDocument land in this object's copy rather than in the shared default.
        /// </summary>
        private void LoadDefaultConfiguration()
        {
            // environment config isn't available, grab the defaults.  This will only show when there is a problem.
            try
            {
                // Any exception while copying leaves m_Document null and skips loading, so the
                // constructor defaults remain.
                m_Document = (XmlDocument)CEnvConfigManager.ServerDefaultConfig.CloneNode( true );
            }
            catch ( Exception )
            {
                // the server defaults could not be copied, so just set our document to null.
                m_Document = null;
            }
           
            if ( m_Document != null )
            {
                LoadValuesFromXml();
            }
        }

        // this function parses out the XML and maps it to the object
        private void LoadValuesFromXml()
        {
            // Reads each known node under /configoptions in a fixed order. Plain values change
            // only when their node exists. Enum settings are assigned on every call through
            // CPanelConfigEnumUtils helpers, which receive the node (possibly null) and Inherit as
            // a fallback. An XmlException, or a FormatException from int.Parse, ends the whole
            // load at that point: settings read before it keep their new values, settings after it
            // keep what they held, and LastError records the message.
            try
            {
                XmlNode node;

                //  this is required for compatibility with ini file
                node = m_Document.SelectSingleNode( "/configoptions/dWaitTime" );
                // dWaitTime is parsed as an integer. Text such as abc throws FormatException here,
                // so nothing after this node is applied.
                if ( node != null )
                    this.WaitTime = int.Parse( node.InnerText );

                node = m_Document.SelectSingleNode( "/configoptions/FunctionKeyPanelRows" );
                if ( node != null )
                    this.FunctionKeyPanelRows = int.Parse( node.InnerText );

                node = this.m_Document.SelectSingleNode( "/configoptions/FunctionKeyDetectEverywhere" );
                // Assigned even when the node is missing, so the constructor's True default is
                // replaced by whatever the helper returns for a null node with Inherit as the
                // fallback.
                this.FunctionKeyDetectEverywhere = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( node, EToggleStatusWithInherit.Inherit );

                node = this.m_Document.SelectSingleNode( "/configoptions/msgsubfile" );
                // The msgsubfile node maps onto TreatLastRowAs. UpdateDocument writes it back as Y
                // only when the value is RegularRow, and as N otherwise.
                this.TreatLastRowAs = CPanelConfigEnumUtils.XmlNodeToETreatLastRowAs( node, ETreatLastRowAs.Inherit );

                node = this.m_Document.SelectSingleNode( "/configoptions/DetectFunctionKeysOnLastRow" );
                this.DetectFunctionKeysOnLastRow = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( node, EToggleStatusWithInherit.Inherit );

                node = m_Document.SelectSingleNode( "/configoptions/timeout" );
                if ( node != null )
                    this.Timeout = int.Parse( node.InnerText );

                // check if server checking wait time exists
                node = m_Document.SelectSingleNode( "/configoptions/checkserverresponsewaittime" );
                // Keeps the default of 2 when the node is absent; non-numeric text ends the load
                // like any other int.Parse failure.
                if ( node != null )
                    this.CheckServerResponseWaitTime = int.Parse( node.InnerText );

                node = this.m_Document.SelectSingleNode( "/configoptions/functionkey" );
                this.FunctionKey = CPanelConfigEnumUtils.XmlNodeToEFunctionKeyOpt( node, EFunctionKeyOpt.Inherit );

                // this is required for compatibility with ini files
                node = this.m_Document.SelectSingleNode( "/configoptions/functionkeytext" );
                this.FunctionKeyShowText = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( node, EToggleStatusWithInherit.Inherit );

                // this is required for compatibility with ini files
                node = this.m_Document.SelectSingleNode( "/configoptions/autotables" );
                this.AutoTableOpt = CPanelConfigEnumUtils.XmlNodeToEAutoFormatOpt( node, EAutoFormatOpt.Inherit );

                node = m_Document.SelectSingleNode( "/configoptions/autointell" );
                // The autointell text is copied into sAutoFormatOpt without parsing and is written
                // back unchanged by UpdateDocument.
                if ( node != null )
                    sAutoFormatOpt = node.InnerText;

                node = m_Document.SelectSingleNode( "/configoptions/port" );
                // The port keeps its default of 4004 unless this node holds a parseable integer.
                if ( node != null )
                    ServerPort = int.Parse( node.InnerText );

                node = m_Document.SelectSingleNode( "/configoptions/skin" );
                if ( node != null )
                    m_sCurrentSkin = node.InnerText;

                node = m_Document.SelectSingleNode( "/configoptions/theme" );
                if ( node != null )
                    m_sCurrentTheme = node.InnerText;

                // node for determining if we are using hash fields
                node = m_Document.SelectSingleNode( "/configoptions/nohashfields" );
                if ( node != null )
                {
                    // The nohashfields node stores the opposite sense of UseHashFields. The parsed
                    // value is negated here and negated again when UpdateDocument writes it back
                    // as Y or N, so the meaning survives a round trip.
                    m_bUseHashFields = !CUtilityApi.StringToBool( node.InnerText );
                }

                // load hashes
                m_HashList80 = new List<CHashIdentifier>();
                // Both lists are rebuilt from scratch on each load, so entries added earlier
                // through the HashList setters are discarded. Each list ends up with exactly three
                // entries, one per slot.
                m_HashList132 = new List<CHashIdentifier>();
                // For each slot: when the row node exists, an entry is built from it, and column
                // and length are taken from their nodes if present. A missing column or length
                // stays as the parameterless constructor set it. When the row node is absent, the
                // slot gets its hard-coded triple and any column or length node for that slot is
                // ignored. For example, hashrow1 present with hashcol1 missing gives an entry with
                // the loaded row and a new object's default column.
                CHashIdentifier HashItem = new CHashIdentifier();
                node = m_Document.SelectSingleNode( "/configoptions/hashrow1" );
                if ( node != null )
                {
                    HashItem.Row = node.InnerText;
                    node = m_Document.SelectSingleNode( "/configoptions/hashcol1" );
                    if ( node != null )
                    {
                        HashItem.Column = node.InnerText;
                    }
                    node = m_Document.SelectSingleNode( "/configoptions/hashlen1" );
                    if ( node != null )
                    {
                        HashItem.Length = node.InnerText;
                    }
                    m_HashList80.Add( HashItem );
                }
                else
                    m_HashList80.Add( new CHashIdentifier( "1", "15", "65" ) );
                // A fresh object for each slot keeps the list entries from being one shared
                // instance; reusing it would make all three entries show the last slot's values.
                HashItem = new CHashIdentifier();
                node = m_Document.SelectSingleNode( "/configoptions/hashrow2" );
                if ( node != null )
                {
                    HashItem.Row = node.InnerText;
                    node = m_Document.SelectSingleNode( "/configoptions/hashcol2" );
                    if ( node != null )
                    {
                        HashItem.Column = node.InnerText;
                    }
                    node = m_Document.SelectSingleNode( "/configoptions/hashlen2" );
                    if ( node != null )
                    {
                        HashItem.Length = node.InnerText;
                    }
                    m_HashList80.Add( HashItem );
                }
                else
                    m_HashList80.Add( new CHashIdentifier( "22", "1", "70" ) );
                HashItem = new CHashIdentifier();
                node = m_Document.SelectSingleNode( "/configoptions/hashrow3" );
                if ( node != null )
                {
                    HashItem.Row = node.InnerText;
                    node = m_Document.SelectSingleNode( "/configoptions/hashcol3" );
                    if ( node != null )
                    {
                        HashItem.Column = node.InnerText;
                    }
                    node = m_Document.SelectSingleNode( "/configoptions/hashlen3" );
                    if ( node != null )
                    {
                        HashItem.Length = node.InnerText;
                    }
                    m_HashList80.Add( HashItem );
                }
                else
                    m_HashList80.Add( new CHashIdentifier( "23", "1", "80" ) );
                HashItem = new CHashIdentifier();
                // The 132-column slots read hash132row, hash132col and hash132len nodes but follow
                // the same present-row rule as the 80-column slots.
                node = m_Document.SelectSingleNode( "/configoptions/hash132row1" );
                if ( node != null )
                {
                    HashItem.Row = node.InnerText;
                    node = m_Document.SelectSingleNode( "/configoptions/hash132col1" );
                    if ( node != null )
                    {
                        HashItem.Column = node.InnerText;
                    }
                    node = m_Document.SelectSingleNode( "/configoptions/hash132len1" );
                    if ( node != null )
                    {
                        HashItem.Length = node.InnerText;
                    }
                    m_HashList132.Add( HashItem );
                }
                else
                    m_HashList132.Add( new CHashIdentifier( "1", "15", "120" ) );
                HashItem = new CHashIdentifier();
                node = m_Document.SelectSingleNode( "/configoptions/hash132row2" );
                if ( node != null )
                {
                    HashItem.Row = node.InnerText;
                    node = m_Document.SelectSingleNode( "/configoptions/hash132col2" );
                    if ( node != null )
                    {
                        HashItem.Column = node.InnerText;
                    }
                    node = m_Document.SelectSingleNode( "/configoptions/hash132len2" );
                    if ( node != null )
                    {
                        HashItem.Length = node.InnerText;
                    }
                    m_HashList132.Add( HashItem );
                }
                else
                    m_HashList132.Add( new CHashIdentifier( "25", "1", "122" ) );
                HashItem = new CHashIdentifier();
                node = m_Document.SelectSingleNode( "/configoptions/hash132row3" );
                if ( node != null )
                {
                    HashItem.Row = node.InnerText;
                    node = m_Document.SelectSingleNode( "/configoptions/hash132col3" );
                    if ( node != null )
                    {
                        HashItem.Column = node.InnerText;
                    }
                    node = m_Document.SelectSingleNode( "/configoptions/hash132len3" );
                    if ( node != null )
                    {
                        HashItem.Length = node.InnerText;
                    }
                    m_HashList132.Add( HashItem );
                }
                else
                    m_HashList132.Add( new CHashIdentifier( "26", "1", "132" ) );
                // The panel description row, start and end are kept as unvalidated strings, with
                // defaults of 1, 1 and 80 from the constructor.
                node = m_Document.SelectSingleNode( "/configoptions/paneldescriptionrow" );
                if (node != null)
                    m_sPanelDescriptionRow = node.InnerText;
                node = m_Document.SelectSingleNode("/configoptions/paneldescriptionstart");
                if (node != null)
                    m_sPanelDescriptionStart = node.InnerText;
                node = m_Document.SelectSingleNode("/configoptions/paneldescriptionend");
                if (node != null)
                    m_sPanelDescriptionEnd = node.InnerText;

                node = m_Document.SelectSingleNode( "/configoptions/autodescription" );
                if (node != null)
                    m_bAutoDetectDescription = CUtilityApi.StringToBool( node.InnerText );

                // Only the text all, in any letter case, turns debugging on. Any other text, such
                // as critical, turns it off, and a missing node keeps the current value.
                node = m_Document.SelectSingleNode( "/configoptions/debuglevel" );
                if ( node != null )
                {
                    if ( node.InnerText.ToLower() == "all" )
                    {
                        m_bDebugOn = true;
                    }
                    else
                    {
                        m_bDebugOn = false;
                    }
                }

                node = m_Document.SelectSingleNode( "/configoptions/insight" );
                if ( node != null )
                {
                    m_bInsightOn = CUtilityApi.StringToBool( node.InnerText );
                }

                // Both settings are assigned on every load. The result of SelectSingleNode is
                // passed straight in, so a missing node reaches the helper as null.
                this.AutoWindowOpt = CPanelConfigEnumUtils.XmlNodeToEAutoFormatOpt( this.m_Document.SelectSingleNode( "/configoptions/autowindows" ), EAutoFormatOpt.Inherit );
                this.RetainSpaces = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( this.m_Document.SelectSingleNode( "/configoptions/retainspaces" ), EToggleStatusWithInherit.Inherit );

                node = m_Document.SelectSingleNode("/configoptions/typeover");
                if (node != null)
                    m_bTypeOver = CUtilityApi.StringToBool(node.InnerText);

                node = m_Document.SelectSingleNode("/configoptions/VTEmulator");
                if (node != null)
                {
                    // Matching is case-sensitive: File and Webfacing select their values, and
                    // anything else, including file or an empty string, selects None.
                    // UpdateDocument writes an empty string for None, so None round-trips through
                    // this default branch.
                    switch (node.InnerText)
                    {
                        case "File":
                            m_VTEmulator = EVTEmulator.File;
                            break;
                        case "Webfacing":
                            m_VTEmulator = EVTEmulator.Webfacing;
                            break;
                        default:
                            m_VTEmulator = EVTEmulator.None;
                            break;
                    }
                }

                node = m_Document.SelectSingleNode("/configoptions/pollserver");
                if (node != null)
                    m_bPollServer = CUtilityApi.StringToBool(node.InnerText);

                node = m_Document.SelectSingleNode("/configoptions/IncludeWindowDimensionsInHash");
                if (node != null)
                    m_bIncludeWindowDimensionsInHash = CUtilityApi.StringToBool(node.InnerText);

                node = m_Document.SelectSingleNode("/configoptions/pollinterval");
                // The poll interval is parsed as an integer and keeps its default of 1 when the
                // node is absent.
                if (node != null)
                    PollInterval = int.Parse(node.InnerText);

                node = m_Document.SelectSingleNode( "/configoptions/modules/module[@name='MenuLinks']" );
                // MenuLinks is set only when both the module element and its enabled attribute
                // exist. Otherwise it keeps its previous value.
                if ( node != null )
                {
                    XmlAttribute attrib = node.Attributes[ "enabled" ];
                    if ( attrib != null )
                    {
                        bool enableVar = CUtilityApi.StringToBool( attrib.Value.ToString() );
                        this.MenuLinks = CPanelConfigEnumUtils.BoolToEToggleStatusWithInherit( enableVar );
                    }
                }
                // These predicates select parameter children of the MenuLinks module by their name
                // attribute. A missing parameter reaches the helper as null.
                node = m_Document.SelectSingleNode( "/configoptions/modules/module[@name='MenuLinks']/parameter[@name='format']" );
                this.MenuLinksFormat = CPanelConfigEnumUtils.XmlNodeToEMenuLinksFormat( node, EMenuLinksFormat.Inherit );
                
                node = m_Document.SelectSingleNode( "/configoptions/modules/module[@name='MenuLinks']/parameter[@name='addclass']" );
                this.MenuLinksAddClass =  CPanelConfigEnumUtils.XmlNodeToEMenuLinksAddClass( node, EMenuLinksAddClass.Inherit );
                
                node = m_Document.SelectSingleNode( "/configoptions/javascriptoptions/functionkeyposition" );
                this.FunctionKeyPosition = CPanelConfigEnumUtils.XmlNodeToEFunctionKeyPosition( node, EFunctionKeyPosition.Inherit );

                node = m_Document.SelectSingleNode( "/configoptions/javascriptoptions/detectsubfileoptions" );
                this.DetectSubfileOptions = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( node, EToggleStatusWithInherit.Inherit );

                node = m_Document.SelectSingleNode( "/configoptions/javascriptoptions/hidesubfileoptions" );
                this.HideSubfileOptions = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( node, EToggleStatusWithInherit.Inherit );

                node = m_Document.SelectSingleNode("/configoptions/EnableDataScrubbing");
                this.ScrubData = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit(node, EToggleStatusWithInherit.Inherit);

                node = m_Document.SelectSingleNode( "/configoptions/EnableDataValidation" );
                this.ValidateData = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit( node, EToggleStatusWithInherit.Inherit );

                node = m_Document.SelectSingleNode("/configoptions/SplitConstants");
                this.SplitConstants = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit(node, EToggleStatusWithInherit.Inherit);
                
                node = m_Document.SelectSingleNode( "/configoptions/javascriptoptions/errorhandling" );
                if ( node != null )
                {
                    string s = node.InnerText;
                    // StringToErrorHandling lower-cases the text, so Dialog and DIALOG both give
                    // Dialog, and unknown text gives Default.
                    this.ErrorHandling = StringToErrorHandling( node.InnerText );
                }

                node = m_Document.SelectSingleNode("/configoptions/findfunctionkeyinprotectedfields");
                FindFKeysInProtectedFields = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit(node, EToggleStatusWithInherit.Inherit);

                node = m_Document.SelectSingleNode("/configoptions/disableoutputonly");
                DisableOutputOnly = CPanelConfigEnumUtils.XmlNodeToEToggleStatusWithInherit(node, EToggleStatusWithInherit.Inherit);

                node = m_Document.SelectSingleNode( "/configoptions/javascriptoptions/MobileConfig/DisplayWindowAs" );
                // MobileDisplayWindowAs is replaced here on every load, so its constructor default
                // of Window stays only when no document is loaded.
                this.MobileDisplayWindowAs = CPanelConfigEnumUtils.XmlNodeToEDisplayWindowAs( node, EDisplayWindowAs.Inherit );

                node = m_Document.SelectSingleNode( "/configoptions/javascriptoptions/DisplayWindowAs" );
                this.DisplayWindowAs = CPanelConfigEnumUtils.XmlNodeToEDisplayWindowAs( node, EDisplayWindowAs.Inherit );

                node = m_Document.SelectSingleNode( "/configoptions/javascriptoptions/CustomPageReplaceSpans" );
                if ( node != null )
                {
                    // CustomPageReplaceSpans changes only when the node exists and otherwise keeps
                    // the bool default of false.
                    this.CustomPageReplaceSpans = CUtilityApi.StringToBool( node.InnerText );
                }

                node = m_Document.SelectSingleNode( "/configoptions/GlobalRulesFolderPath" );
                if ( node != null )
                {
                    // AddSlashes makes the loaded path begin and end with a slash. The property
                    // setter does not do this, so values assigned directly keep the form they were
                    // given.
                    this.GlobalRulesFolderPath = this.AddSlashes( node.InnerText );
                }

                node = m_Document.SelectSingleNode( "/configoptions/changemanagementoptions/scrubdata" );
                if ( node != null )
                {
                    // Only the exact text 1 counts as true; Y, true or a 1 surrounded by spaces
                    // all read as false. UpdateDocument writes 1 or 0 for this node.
                    this.ChangeManagementScrubExportedData = node.InnerText == "1" ? true : false;
                }
            }
            catch ( XmlException ex )
            {
                // The message stays in LastError until another failed load overwrites it. A later
                // successful load does not clear it.
                m_sLastError = "Error loading the environment configuration: " + ex.Message;
            }
            catch ( FormatException ex )
            {
                m_sLastError = "Error loading the environment configuration: " + ex.Message;
            }
        }

        /// <summary>
        /// For example, rules becomes /rules/, /rules/ stays as it is, and an empty string becomes
        /// / because the added leading slash also satisfies the trailing check.
        /// </summary>
        private string AddSlashes( string sPath )
        {
            if ( !sPath.StartsWith( "/" ) )
            {
                sPath = "/" + sPath;
            }
            if ( !sPath.EndsWith( "/" ) )
            {
                sPath = sPath + "/";
            }
            return sPath;
        }

        /// <summary>
        /// Returns false without contacting the server when there is no document or it has no root
        /// element. After a successful server save, the main form is notified first and then the
        /// default manager is reloaded. The method returns the reload's result, so a configuration
        /// that was stored can still report false when reloading fails.
        /// </summary>
        public bool SaveConfiguration()
        {
            // make sure the document and root element aren't null
            if ( m_Document == null || m_Document.DocumentElement == null )
                return false;

            // get the output for the configuration
            string sConfig = BuildConfigString();

            // save the configuration string to the server.
            if ( CPrestoConv.Instance.SaveConfig( sConfig ) )
            {
                // Let the main form know that this configuration has been updated.  Any
                // remaining panels will check if their information has changed at their
                // next interval.
                CMainForm.Main.EnvConfigurationSaved();

                // reload the default manager with the latest configuration
                return CEnvConfigManager.ReloadDefaultConfig();
            }
            else
                return false;
        }

        // this method will update the XML document using current values
        private void UpdateDocument()
        {
            // Some toggle state values have a Y/N (true/false) more similar to INI files that 1/0.  Set this flag for those.
            bool outputYesNoForInherit = true;

            //////////////////////////////
            // Modify 
            //////////////////////////////
            this.UpdateNode( "dWaitTime", this.WaitTime );
            // Each property is written through UpdateNode, which creates any missing elements; new
            // elements are appended in this call order. The outputYesNoForInherit flag is passed
            // as bOutputNumbers, so nodes written with it get 1 or 0, while nodes passed false get
            // Y or N. Toggle settings holding Inherit are skipped, and their nodes keep whatever
            // text they had.
            this.UpdateNode( "FunctionKeyPanelRows", this.FunctionKeyPanelRows );
            
            // FunctionKeyDetectEverywhere is written as 1 or 0, or not written at all when it is
            // Inherit.
            this.UpdateNode( "FunctionKeyDetectEverywhere", this.FunctionKeyDetectEverywhere, outputYesNoForInherit );

            // we need to be careful about updating the msgsubfile node since regular row is the default and Inherit
            // means that this wasn't set explicitly
            this.UpdateNode( "msgsubfile", this.TreatLastRowAs == ETreatLastRowAs.RegularRow, false );
            this.UpdateNode( "DetectFunctionKeysOnLastRow", this.DetectFunctionKeysOnLastRow, false );
            this.UpdateNode( "timeout", this.Timeout );
            this.UpdateNode( "checkserverresponsewaittime", this.CheckServerResponseWaitTime );
            // FunctionKey and AutoTableOpt go out as enum names through ToString, unlike toggle
            // settings. An Inherit value is therefore written as the text Inherit rather than
            // skipped.
            this.UpdateNode( "functionkey", this.FunctionKey.ToString() );

            this.UpdateNode( "functionkeytext", this.FunctionKeyShowText, false );

            this.UpdateNode( "autotables", this.AutoTableOpt.ToString() );
            this.UpdateNode( "autointell", sAutoFormatOpt );
            this.UpdateNode( "port", ServerPort);
            this.UpdateNode( "skin", m_sCurrentSkin);
            this.UpdateNode( "theme", m_sCurrentTheme );
            // The value is negated to match the inverted meaning of nohashfields on load. For
            // example, UseHashFields true writes N.
            this.UpdateNode( "nohashfields", !m_bUseHashFields, false );
            // The hash slots are written next, numbered to match the node names LoadValuesFromXml
            // reads.
            this.UpdateHashNodes();

            this.UpdateNode( "paneldescriptionrow", m_sPanelDescriptionRow );
            this.UpdateNode( "paneldescriptionstart", m_sPanelDescriptionStart );
            this.UpdateNode( "paneldescriptionend", m_sPanelDescriptionEnd );

            // autodescription is written as 1 or 0 and is read back through StringToBool.
            if (m_bAutoDetectDescription)
                UpdateNode( "autodescription", "1" );
            else
                UpdateNode( "autodescription", "0" );

            // debuglevel is written as all or critical; on load all maps back to true and critical
            // to false.
            if ( m_bDebugOn )
            {
                this.UpdateNode( "debuglevel", "all" );
            }
            else
            {
                this.UpdateNode( "debuglevel", "critical" );
            }

            if ( this.m_bInsightOn )
            {
                this.UpdateNode( "insight", "Y" );
            }
            else
            {
                this.UpdateNode( "insight", "N" );
            }

            this.UpdateNode( "autowindows", AutoWindowOpt.ToString() );
            this.UpdateNode( "retainspaces", RetainSpaces, false );
            this.UpdateNode("typeover", this.m_bTypeOver, false );
            // None writes empty element text, which the switch in LoadValuesFromXml maps back to
            // None.
            if (this.m_VTEmulator == EVTEmulator.None)
            {
                this.UpdateNode("VTEmulator", "");
            }
            else
            {
                this.UpdateNode("VTEmulator", this.m_VTEmulator.ToString());
            }

            if (this.m_bPollServer)
            {
                UpdateNode( "pollserver", "1" );
            }
            else
            {
                UpdateNode( "pollserver", "0" );
            }

            this.UpdateNode("pollinterval", this.PollInterval);
            //  Update MenuLinks
            XmlNode node = this.m_Document.SelectSingleNode("/configoptions/modules/module[@name='MenuLinks']");
            // Only an existing enabled attribute is updated. When the module element or the
            // attribute is missing, nothing is created, so MenuLinks is not stored. Any value
            // other than True, including Inherit, writes 0.
            if ( node != null && node.Attributes[ "enabled" ] != null )
            {
                if ( MenuLinks == EToggleStatusWithInherit.True )
                    node.Attributes[ "enabled" ].Value = "1";
                else
                    node.Attributes[ "enabled" ].Value = "0";
            }

            // hidevalue becomes 1 when the format is Button or the added class is Arrow, and 0
            // otherwise; LoadValuesFromXml does not read it. For example, a Link format with Arrow
            // writes format link, addclass arrow and hidevalue 1.
            string sHideValue = "0";
           
            //  <parameter name="format">link</parameter>
            string sTemp = "link";
            if ( MenuLinksFormat == EMenuLinksFormat.Button )
            {
                sTemp = "button";
                sHideValue = "1";
            }
            // Any format other than Button, including Inherit, writes link. If the module element
            // is missing, UpdateNode creates it with a name attribute of MenuLinks but no enabled
            // attribute.
            this.UpdateNode( "modules/module[@name='MenuLinks']/parameter[@name='format']", sTemp );
            string sAddClass = "none";
            if ( MenuLinksAddClass == EMenuLinksAddClass.Arrow )
            {
                sAddClass = "arrow";
                sHideValue = "1";
            }
            this.UpdateNode( "modules/module[@name='MenuLinks']/parameter[@name='addclass']", sAddClass );
            this.UpdateNode( "modules/module[@name='MenuLinks']/parameter[@name='hidevalue']", sHideValue );

            // javascriptoptions node
            this.UpdateNode( "javascriptoptions/detectsubfileoptions", this.DetectSubfileOptions, outputYesNoForInherit );
            this.UpdateNode( "javascriptoptions/hidesubfileoptions", this.HideSubfileOptions, outputYesNoForInherit );
            this.UpdateNode( "EnableDataScrubbing", this.ScrubData, outputYesNoForInherit );
            this.UpdateNode( "EnableDataValidation", this.ValidateData, outputYesNoForInherit );

            // The name is lower-cased so that StringToErrorHandling maps it back to the same
            // value; Default is written as default.
            string sTmpVar = this.ErrorHandling.ToString().ToLower();
            this.UpdateNode( "javascriptoptions/errorhandling", sTmpVar );

            // Any value other than Left or Right, including Inherit, is written as Bottom.
            string sFkPosStr = "Bottom";
            switch ( FunctionKeyPosition )
            {
                case EFunctionKeyPosition.Left:
                    sFkPosStr = "Left";
                    break;
                case EFunctionKeyPosition.Right:
                    sFkPosStr = "Right";
                    break;
            }
            this.UpdateNode( "javascriptoptions/functionkeyposition", sFkPosStr );

            // Inherit is skipped here explicitly; True or False is written as Y or N.
            if ( FindFKeysInProtectedFields != EToggleStatusWithInherit.Inherit )
            {
                this.UpdateNode( "findfunctionkeyinprotectedfields", FindFKeysInProtectedFields == EToggleStatusWithInherit.True, false );
            }

            this.UpdateNode( "disableoutputonly", DisableOutputOnly, false );

            // add the mobile window setting
            this.UpdateNode( "javascriptoptions/MobileConfig/DisplayWindowAs", this.MobileDisplayWindowAs.ToString() );
            string sTempPanel = "0";
            if ( this.MobileDisplayWindowAs == EDisplayWindowAs.Panel )
                sTempPanel = "1";
            this.UpdateNode( "javascriptoptions/MobileConfig/ClearWindowContainer", sTempPanel );

            this.UpdateNode( "javascriptoptions/DisplayWindowAs", this.DisplayWindowAs.ToString() );
            sTempPanel = "0";
            if ( this.DisplayWindowAs == EDisplayWindowAs.Panel )
                sTempPanel = "1";
            this.UpdateNode( "javascriptoptions/ClearWindowContainer", sTempPanel );

            // Written as 1 or 0, which matches the load rule that only 1 reads as true.
            this.UpdateNode( "changemanagementoptions/scrubdata", m_bChangeManagementScrubExportedData, true );
        }

        /// <summary>
        /// Inherit writes nothing, so an existing node keeps its text. True and False are passed on
        /// to the bool overload with the same number flag.
        /// </summary>
        private void UpdateNode( string sName, EToggleStatusWithInherit ToggleState, bool bOutputNumbers = false )
        {
            if ( ToggleState != EToggleStatusWithInherit.Inherit )
            {
                this.UpdateNode( sName, CPanelConfigEnumUtils.EToggleStatusWithInheritToBool( ToggleState ), bOutputNumbers );
            }
        }

        private void UpdateNode( string sNodePath, string sValue )
        {
            // add additional path group for this
            string[] pathParts = ("configoptions/" + sNodePath).Split('/');

            // this will contain any node that we create or exists so we can set the value at the end
            XmlNode node = null;

            // the node on which we may want to create additional child nodes
            XmlNode creationNode = this.m_Document;

            // foreach node
            for ( int i = 0; i < pathParts.Length; i++ )
            {
                // Each part is used as a relative XPath from the current node, so a part with an
                // attribute predicate matches an existing child by that attribute's value.
                node = creationNode.SelectSingleNode( pathParts[i] );
                if ( node == null )
                {
                    // now check if the node has attributes @paramname='paramvalue'
                    string[] attribParts = pathParts[i].Split( '[' );

                    // The element name is the text before the first bracket. Only a single
                    // predicate of the form @name='value' becomes an attribute; a predicate that
                    // does not split into exactly two pieces on = produces an element with no
                    // attribute.
                    node = m_Document.CreateElement( attribParts[0] );

                    // this node has an attribute
                    if ( attribParts.Count() > 1 )
                    {
                        string[] attribNamePart = attribParts[ 1 ].Split( '=' );
                        if ( attribNamePart.Count() == 2 )
                        {
                            XmlAttribute attribute = m_Document.CreateAttribute( attribNamePart[ 0 ].TrimStart( '@' ) );
                            attribute.Value = attribNamePart[ 1 ].TrimEnd( ']' ).Trim( '\'' );
                            node.Attributes.Append( attribute );
                        }
                    }

                    // New elements go at the end of the parent's children, so nodes missing from a
                    // loaded document appear after the existing ones in the serialized text.
                    creationNode.AppendChild( node );
                }
                creationNode = node;
            }
            node.InnerText = sValue;
        }

        private void UpdateNode( string sName, int nValue )
        {
            this.UpdateNode( sName, nValue.ToString() );
        }

        /// <summary>
        /// With bOutputNumbers true the value goes out as 1 or 0 through the int overload;
        /// otherwise it goes out as Y or N.
        /// </summary>
        private void UpdateNode( string sName, bool bValue, bool bOutputNumbers = false )
        {
            if ( bOutputNumbers )
            {
                this.UpdateNode( sName, bValue ? 1 : 0 );
                return;
            }
            this.UpdateNode( sName, bValue ? "Y" : "N" );
        }

        /// <summary>
        /// Slots are numbered from 1 in list order, so the first 80-column entry writes hashrow1,
        /// hashcol1 and hashlen1, the names LoadValuesFromXml reads. Loading reads only slots 1 to
        /// 3, so numbered nodes written for a longer list are not picked up on load.
        /// </summary>
        private void UpdateHashNodes()
        {
            int i = 0;
            foreach ( CHashIdentifier myHash in m_HashList80 )
            {
                i++;
                this.UpdateNode( "hashrow" + i.ToString(), myHash.Row );
                this.UpdateNode( "hashcol" + i.ToString(), myHash.Column );
                this.UpdateNode( "hashlen" + i.ToString(), myHash.Length );
            }
            // Numbering restarts at 1 for the 132-column list, which uses its own hash132 prefix.
            i = 0;
            foreach ( CHashIdentifier myHash in m_HashList132 )
            {
                i++;
                this.UpdateNode( "hash132row" + i.ToString(), myHash.Row );
                this.UpdateNode( "hash132col" + i.ToString(), myHash.Column );
                this.UpdateNode( "hash132len" + i.ToString(), myHash.Length );
            }
        }

        // this function will create a string containing the whole XML layout for saving
        public string BuildConfigString()
        {
            // write out the changes to the document
            this.UpdateDocument();

            // create memory stream object to hold the output
            MemoryStream stream = new MemoryStream();

            // A formatted string
            XmlWriterSettings settings = new XmlWriterSettings();
            // Current property values are pushed into the document first, so the text reflects the
            // properties rather than what was loaded; a document must exist, which
            // SaveConfiguration checks before calling. The fixed line feed keeps the output
            // independent of the platform's default newline.
            settings.NewLineChars = "\n";
            settings.Indent = true;

            // write out to the memory stream
            XmlWriter writer = XmlWriter.Create( stream, settings );

            // The document is written as UTF-8 bytes into the memory stream, then decoded back
            // into a string and trimmed.
            this.m_Document.Save( writer );

            // convert to a .NET string
            string sOutput = Encoding.UTF8.GetString( stream.ToArray() ).Trim();

            // The result starts at the root start tag, which drops the XML declaration and
            // anything written before the root. The root must appear as the exact text
            // <configoptions>, with no attributes, or IndexOf returns -1 and Substring throws.
            return sOutput.Substring( sOutput.IndexOf( "<configoptions>" ) );
        }

        /// <summary>
        /// For example, Ignore lower-cases to ignore and returns Ignore. Empty or unrecognised text
        /// returns Default.
        /// </summary>
        public static EErrorHandling StringToErrorHandling( string sErrorHandling )
        {
            switch ( sErrorHandling.ToLower() )
            {
                case "ignore":
                    return EErrorHandling.Ignore;
                case "dialog":
                    return EErrorHandling.Dialog;
                default:
                    return EErrorHandling.Default;
            }
        }

        /// <summary>
        /// Empty until a load fails; afterwards it holds the message of the last XmlException or
        /// FormatException caught in LoadValuesFromXml.
        /// </summary>
        public string LastError
        {
            get { return m_sLastError; }
        }

        /// <summary>
        /// Read from dWaitTime and timeout, with defaults of 2400 and 3600, and written back as
        /// decimal text.
        /// </summary>
        public int WaitTime { get; set; }
        public int Timeout { get; set; }
        public int ServerPort { get; set; }
        public int CheckServerResponseWaitTime { get; set; }

        // getter / setters for SKIN information
        private string m_sCurrentSkin;
        /// <summary>
        /// The skin defaults to Pacific and is written back to the skin node unchanged.
        /// </summary>
        public string CurrentSkin
        {
            get { return m_sCurrentSkin; }
            set { m_sCurrentSkin = value; }
        }

        // getter / setters for THEME information
        private string m_sCurrentTheme;
        /// <summary>
        /// The theme has no constructor default, so it stays null unless a theme node is loaded or
        /// the setter is used.
        /// </summary>
        public string CurrentTheme
        {
            get { return m_sCurrentTheme; }
            set { m_sCurrentTheme = value; }
        }

        // getter / setter for hash fields
        private bool m_bUseHashFields;
        public bool UseHashFields
        {
            get { return m_bUseHashFields; }
            set { m_bUseHashFields = value; }
        }

        // getter / setter for Hash80 fields
        private List<CHashIdentifier> m_HashList80;
        /// <summary>
        /// The getter hands out the live list, so changes made through it are what CompareHashs
        /// compares and what UpdateHashNodes writes.
        /// </summary>
        public List<CHashIdentifier> HashList80
        {
            get { return m_HashList80; }
            set { m_HashList80 = value; }
        }

        // getter / setter for Hash132 fields
        private List<CHashIdentifier> m_HashList132;
        public List<CHashIdentifier> HashList132
        {
            get { return m_HashList132; }
            set { m_HashList132 = value; }
        }

        private bool m_bDebugOn;
        /// <summary>
        /// Stored in the debuglevel node as all when true and critical when false.
        /// </summary>
        public bool DebugOn
        {
            get { return m_bDebugOn; }
            set { m_bDebugOn = value; }
        }

        // getter / setter for Insight status
        private bool m_bInsightOn;
        /// <summary>
        /// Read through StringToBool from the insight node and written back as Y or N.
        /// </summary>
        public bool InsightOn
        {
            get { return m_bInsightOn; }
            set { m_bInsightOn = value; }
        }

        // getter / setter for overwrite status
        private bool m_bTypeOver;
        public bool TypeOver
        {
            get { return m_bTypeOver; }
            set { m_bTypeOver = value; }
        }

        // getter / setter for Virtual Terminal emulator
        private EVTEmulator m_VTEmulator;
        /// <summary>
        /// Defaults to File. Loading produces only File, Webfacing or None.
        /// </summary>
        public EVTEmulator VTEmulator
        {
            get { return m_VTEmulator; }
            set { m_VTEmulator = value; }
        }

        // getter / setter for polling
        private bool m_bPollServer;
        /// <summary>
        /// Written to the pollserver node as 1 or 0.
        /// </summary>
        public bool PollServer
        {
            get { return m_bPollServer; }
            set { m_bPollServer = value; }
        }

        //getter / setters for polling interval
        public int PollInterval { get; set; }

        // getter / setter for Panel Description Row
        private string m_sPanelDescriptionRow;
        public string PanelDescriptionRow
        {
            get { return m_sPanelDescriptionRow; }
            set { m_sPanelDescriptionRow = value; }
        }

        // getter / setter for IncludeWindowDimensionsInHash
        private bool m_bIncludeWindowDimensionsInHash;
        /// <summary>
        /// False until an IncludeWindowDimensionsInHash node is loaded, since a bool field starts
        /// as false.
        /// </summary>
        public bool IncludeWindowDimensionsInHash
        {
            get { return m_bIncludeWindowDimensionsInHash; }
            set { m_bIncludeWindowDimensionsInHash = value; }
        }

        // getter / setter for Panel Description Start
        private string m_sPanelDescriptionStart;
        public string PanelDescriptionStart
        {
            get { return m_sPanelDescriptionStart; }
            set { m_sPanelDescriptionStart = value; }
        }

        // getter / setter for Panel Description End
        private string m_sPanelDescriptionEnd;
        public string PanelDescriptionEnd
        {
            get { return m_sPanelDescriptionEnd; }
            set { m_sPanelDescriptionEnd = value; }
        }

        // getter / setter for auto detect description
        private bool m_bAutoDetectDescription;
        /// <summary>
        /// Defaults to true and is written to autodescription as 1 or 0.
        /// </summary>
        public bool AutoDetectDescription
        {
            get { return m_bAutoDetectDescription; }
            set { m_bAutoDetectDescription = value; }
        }

        /// <summary>
        /// Defaults to 2 rows and is parsed as an integer when its node exists.
        /// </summary>
        public int FunctionKeyPanelRows { get; set; }

        public bool CustomPageReplaceSpans { get; set; }

        public EDisplayWindowAs MobileDisplayWindowAs { get; set; }

        private XmlTextWriter DocWriter = new XmlTextWriter( new StringWriter() );

        private string m_sGlobalRulesFolderPath;
        /// <summary>
        /// Defaults to /paneloptions/globalrules/. The setter stores the value as given, without
        /// adding slashes.
        /// </summary>
        public string GlobalRulesFolderPath
        {
            get { return m_sGlobalRulesFolderPath; }
            set { m_sGlobalRulesFolderPath = value; }
        }

        private bool m_bChangeManagementScrubExportedData;
        /// <summary>
        /// Defaults to false. Loading sets it true only from the text 1, and it is written back as
        /// 1 or 0.
        /// </summary>
        public bool ChangeManagementScrubExportedData
        {
            get { return m_bChangeManagementScrubExportedData; }
            set { m_bChangeManagementScrubExportedData = value; }
        }
    }
}
