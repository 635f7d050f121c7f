/*
 * Maps an XML settings document onto an object tree through XmlSerializer, where each nested
 * struct stands for one child element of the root and each public field for one element inside it.
 * The ElementName in each attribute, not the C# member name, fixes the element name, so a field
 * can be renamed freely but changing an ElementName stops existing files from loading into that
 * field. Because every group is a struct held in a public field, callers must change settings in
 * place, for example config.Preferences.ViewMode = "x". Copying a group into a local and changing
 * the copy leaves the configuration itself unchanged.
 */
namespace obderio.Web.Configuration
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The root element of the XML must be named settings; XmlSerializer throws an
    /// InvalidOperationException when it is asked to deserialize a document with any other root.
    /// </summary>
    [XmlRoot(ElementName = "settings")]
    public class HttpConfiguration
    {
        /// <summary>
        /// Holds the preferences element: mostly plain strings, plus nullable numbers and a bool
        /// whose presence in the XML is controlled separately from their value.
        /// </summary>
        public struct PreferencesSettings
        {
            #region gridoption

            [XmlElement(ElementName = "gridoption")] public string GridOption;

            #endregion
            #region commandentry

            [XmlElement(ElementName = "commandentry")] public string CommandEntry;

            #endregion
            #region connectionname

            [XmlElement(ElementName = "connectionname")] public string ConnectionName;

            #endregion
            #region startupmacro

            [XmlElement(ElementName = "startupmacro")] public string StartupMacro;

            #endregion
            #region startupradio

            /// <summary>
            /// The element name (startupradio) differs from the field name, so searches for the XML
            /// name will not find StartupOption.
            /// </summary>
            [XmlElement(ElementName = "startupradio")] public string StartupOption;

            #endregion
            #region viewmoderadio

            [XmlElement(ElementName = "viewmoderadio")] public string ViewMode;

            #endregion
            #region showimages

            [XmlElement(ElementName = "showimages")] public string ShowImages;

            #endregion
            #region showfunctionkey

            [XmlElement(ElementName = "showfunctionkey")] public string ShowFunctionkey;

            #endregion
            #region redirectiondelay

            /// <summary>
            /// Non-nullable, so it is always written and reads as 0 when the element is absent;
            /// text that is not an integer makes deserialization throw.
            /// </summary>
            [XmlElement(ElementName = "redirectiondelay")] public int RedirectionDelay;

            #endregion
            #region waitforscreendelay

            /// <summary>
            /// Nullable, so an absent element leaves null rather than 0, which lets callers tell
            /// "not set" apart from an explicit 0.
            /// </summary>
            [XmlElement(ElementName = "waitforscreendelay")] public int? WaitForScreenDelay;

            /// <summary>
            /// XmlSerializer recognizes a bool member named after a field plus "Specified" and
            /// writes waitforscreendelay only while it returns true. A null value therefore
            /// produces no element at all, rather than an empty one.
            /// </summary>
            public bool WaitForScreenDelaySpecified => WaitForScreenDelay.HasValue;

            #endregion
            #region scalingfactor

            /// <summary>
            /// Unlike WaitForScreenDelay it has no Specified companion, so a null value is written
            /// as an empty element marked xsi:nil instead of being left out.
            /// </summary>
            [XmlElement(ElementName = "scalingfactor")] public int? ScalingFactor;

            #endregion
            #region keepalive

            /// <summary>
            /// XmlSerializer does not write a TimeSpan's value, so this typed property is excluded,
            /// and KeepAliveSeconds carries the value to and from the XML as whole seconds.
            /// </summary>
            [XmlIgnore] public TimeSpan? KeepAlive { get; set; }

            /// <summary>
            /// Serialized in place of KeepAlive, and it reads and writes that same backing value,
            /// so each of the two always reflects the other.
            /// </summary>
            [XmlElement(ElementName = "keepalive")]
            public int? KeepAliveSeconds
            {
                get
                {
                    if (!KeepAlive.HasValue)
                    {
                        return null;
                    }

                    // Truncates toward zero, so a 90.7-second KeepAlive is written as 90, and a
                    // save followed by a load drops the fraction.
                    return (int)KeepAlive.Value.TotalSeconds;
                }
                // Reading <keepalive>30</keepalive> sets KeepAlive to 00:00:30; a null value
                // clears KeepAlive back to null.
                set => KeepAlive = value != null ? TimeSpan.FromSeconds(value.Value) : (TimeSpan?)null;
            }

            #endregion
            #region intermediateWait

            [XmlElement(ElementName = "intermediateWait")] public int? IntermediateWait;

            /// <summary>
            /// Same Specified pattern as WaitForScreenDelaySpecified: a null IntermediateWait
            /// leaves the intermediateWait element out of the output.
            /// </summary>
            public bool IntermediateWaitSpecified => IntermediateWait.HasValue;

            #endregion
            #region suppressbrowsescreen

            /// <summary>
            /// Stored in the XML as suppressbrowsescreen; a null value is omitted on write through
            /// the Specified property below.
            /// </summary>
            [XmlElement(ElementName = "suppressbrowsescreen")]
            public bool? SuppressIntermediateScreen;

            public bool SuppressIntermediateScreenSpecified => SuppressIntermediateScreen.HasValue;

            #endregion
            #region timeoutretrylimit

            /// <summary>
            /// No Specified companion, so a null value is written as an xsi:nil element, as with
            /// ScalingFactor.
            /// </summary>
            [XmlElement(ElementName = "timeoutretrylimit")]
            public int? TimeoutRetryLimit;
            
            #endregion
        }

        /// <summary>
        /// Each assignment stores a zeroed struct, so every string and array starts as null, every
        /// bool as false, every int as 0 and every nullable as null. Skins and General are not
        /// listed, yet as struct fields they start in that same zeroed state.
        /// </summary>
        public HttpConfiguration()
        {
            Debug = default(DebugSettings);
            Preferences = default(PreferencesSettings);
            SignOn = default(SignOnSettings);
            Commands = default(CommandsSettings);
            Display = default(DisplaySettings);
            // Works only because Display is a field: its member can be assigned in place, whereas
            // through a property the compiler would reject assigning a member of the returned
            // copy.
            Display.Appearance = default(AppearanceSettings);
            Display.BackGround = default(BackgroundSettings);
            Display.Menus = default(MenusSettings);
            Display.Appearance.GraphicalBackgroundColours = default(GraphicalBits);
            Repository = default(RepositorySettings);
            RoleManager = default(RoleManagerSettings);
            WebServices = default(WebServicesSettings);
        }

        /// <summary>
        /// Groups the local and shared file paths together with the previous values of each.
        /// </summary>
        [XmlElement(ElementName = "repository")]
        public RepositorySettings Repository;

        #region Nested type: RepositorySettings

        public struct RepositorySettings
        {
            #region local

            [XmlElement(ElementName = "local")] public string LocalSidFile;

            /// <summary>
            /// XmlArray and XmlArrayItem give a wrapper element localhistory with one
            /// localhistoryitem child per entry; when the wrapper is missing the array stays null,
            /// so callers must handle null as well as empty.
            /// </summary>
            [XmlArray("localhistory")]
            [XmlArrayItem("localhistoryitem")]
            public string[] LocalSidFileHistory;

            #endregion
            #region shared

            [XmlElement(ElementName = "shared")] public string SharedSidFile;

            [XmlArray("sharedhistory")]
            [XmlArrayItem("sharedhistoryitem")]
            public string[] SharedSidFileHistory;

            #endregion
        }

        #endregion

        /// <summary>
        /// Holds only the active skin name; it is not listed in the constructor, but as a struct
        /// field it still starts zeroed.
        /// </summary>
        [XmlElement(ElementName = "skins")]
        public SkinsSettings Skins;

        #region Nested type: SkinsSettings

        public struct SkinsSettings
        {
            #region activeskin

            [XmlElement(ElementName = "activeskin")] public string ActiveSkin;

            #endregion
        }

        #endregion

        /// <summary>
        /// The sign-on user name and password are stored as plain element text under signon.
        /// </summary>
        [XmlElement(ElementName = "signon")]
        public SignOnSettings SignOn;

        #region Nested type: SignOnSettings

        public struct SignOnSettings
        {
            #region username

            [XmlElement(ElementName = "username")] public string SignonUsername;

            #endregion
            #region password

            [XmlElement(ElementName = "password")] public string SignonPassword;

            #endregion
        }

        #endregion

        /// <summary>
        /// Carries the Google Maps API key as a plain string under general.
        /// </summary>
        [XmlElement(ElementName = "general")]
        public GeneralSettings General;

        #region Nested type: GeneralSettings

        public struct GeneralSettings
        {
            #region googlemapsapikey

            [XmlElement(ElementName = "googlemapsapikey")]
            public string GoogleMapsApiKey;

            #endregion
        }

        #endregion

        [XmlElement(ElementName = "display")]
        public DisplaySettings Display;

        #region Nested type: DisplaySettings

        public struct DisplaySettings
        {
            #region layoutcompatibility

            [XmlElement(ElementName = "layoutcompatibility")]
            public string LayoutCompatibility;

            #endregion
            #region maintain24x80fontaspectratio

            /// <summary>
            /// Plain bool, so it is always written and reads false when the element is absent; the
            /// element text must be a valid xs:boolean such as true, false, 1 or 0.
            /// </summary>
            [XmlElement(ElementName = "maintain24x80fontaspectratio")]
            public bool Maintain24x80FontAspectRatio;

            #endregion
            #region maintain27x132fontaspectratio

            [XmlElement(ElementName = "maintain27x132fontaspectratio")]
            public bool Maintain27x132FontAspectRatio;

            #endregion
            #region appearance

            [XmlElement(ElementName = "appearance")]
            public AppearanceSettings Appearance;

            #endregion
            #region background

            [XmlElement(ElementName = "background")]
            public BackgroundSettings BackGround;

            #endregion
            #region menus

            [XmlElement(ElementName = "menus")] public MenusSettings Menus;

            #endregion
        }

        #endregion

        /// <summary>
        /// Both values are kept as raw element text; nothing here converts or checks them.
        /// </summary>
        [XmlElement(ElementName = "commands")]
        public CommandsSettings Commands;

        #region Nested type: CommandsSettings

        public struct CommandsSettings
        {
            #region commandmax

            [XmlElement(ElementName = "commandmax")]
            public string CommandMax;

            #endregion
            #region commandhistory

            [XmlElement(ElementName = "commandhistory")]
            public string CommandHistory;

            #endregion
        }

        #endregion

        [XmlElement(ElementName = "preferences")]
        public PreferencesSettings Preferences;

        #region Nested type: RoleManagerSettings

        public struct RoleManagerSettings
        {
            #region admins

            /// <summary>
            /// Read from an admins wrapper element holding one username child per administrator;
            /// with no wrapper the array is null rather than empty.
            /// </summary>
            [XmlArray("admins")]
            [XmlArrayItem("username")]
            public string[] Admins;

            #endregion
        }

        #endregion

        [XmlElement(ElementName = "rolemanager")]
        public RoleManagerSettings RoleManager;

        #region Nested type: AppearanceSettings

        public struct AppearanceSettings
        {
            #region graphical

            /// <summary>
            /// The graphical colour settings form their own nested element group, while the
            /// emulator colours are a single string.
            /// </summary>
            [XmlElement(ElementName = "graphical")]
            public GraphicalBits GraphicalBackgroundColours;

            #endregion
            #region emulator

            [XmlElement(ElementName = "emulator")] public string EmulatorForegroundColours;

            #endregion
        }

        #endregion

        #region Nested type: BackgroundSettings

        public struct BackgroundSettings
        {
            #region backgroundpicture

            /// <summary>
            /// The element names picture, usemaskcolor and maskcolor also appear in MenusSettings;
            /// they stay distinct because each sits under a different parent element (background or
            /// menus).
            /// </summary>
            [XmlElement(ElementName = "picture")] public string BackgroundPicture;

            #endregion
            #region backgroundalignment

            [XmlElement(ElementName = "alignment")]
            public string BackgroundAlign;

            #endregion
            #region backgroundcolor

            [XmlElement(ElementName = "color")] public string BackgroundColor;

            #endregion
            #region backgroundquality

            [XmlElement(ElementName = "quality")] public string BackgroundQuality;

            #endregion
            #region backgroundsize

            [XmlElement(ElementName = "size")] public string BackgroundSize;

            #endregion
            #region backgroundtile

            [XmlElement(ElementName = "tile")] public string BackgroundTile;

            #endregion
            #region backgroundopacity

            [XmlElement(ElementName = "opacity")] public string BackgroundOpacity;

            #endregion
            #region backgroundusemaskcolor

            [XmlElement(ElementName = "usemaskcolor")]
            public string BackgroundUseMaskcolor;

            #endregion
            #region backgroundmaskcolor

            [XmlElement(ElementName = "maskcolor")]
            public string BackgroundMaskcolor;

            #endregion
        }

        #endregion

        #region Nested type: GraphicalBits

        /// <summary>
        /// One string per kind of screen element, read from the graphical element. The name
        /// background here does not clash with the background element of DisplaySettings because
        /// the two have different parents.
        /// </summary>
        public struct GraphicalBits
        {
            #region background

            [XmlElement(ElementName = "background")]
            public string Background;

            #endregion

            #region unknownprotected

            [XmlElement(ElementName = "unknownprotected")]
            public string UnknownProtected;

            #endregion
            #region unknownentrycapable

            [XmlElement(ElementName = "unknownentrycapable")]
            public string UnknownEntryCapable;

            #endregion

            #region fixedprotected

            [XmlElement(ElementName = "fixedprotected")]
            public string FixedProtected;

            #endregion
            #region fixedentrycapable

            [XmlElement(ElementName = "fixedentrycapable")]
            public string FixedEntryCapable;

            #endregion

            #region menuheading

            [XmlElement(ElementName = "menuheading")]
            public string MenuHeading;

            #endregion
            #region menuitem

            [XmlElement(ElementName = "menuitem")] public string MenuItem;

            #endregion
            #region message

            [XmlElement(ElementName = "message")] public string Message;

            #endregion
            #region instruction

            [XmlElement(ElementName = "instruction")]
            public string Instruction;

            #endregion
            #region helptext

            [XmlElement(ElementName = "helptext")] public string HelpText;

            #endregion
            #region fieldprompt

            [XmlElement(ElementName = "fieldprompt")]
            public string FieldPrompt;

            #endregion
            #region outputfield

            [XmlElement(ElementName = "outputfield")]
            public string OutputField;

            #endregion
            #region url

            [XmlElement(ElementName = "url")] public string Url;

            #endregion
            #region entryfield

            [XmlElement(ElementName = "entryfield")]
            public string Entryfield;

            #endregion
            #region multilineentryfield

            [XmlElement(ElementName = "multilineentryfield")]
            public string MultilineEntryfield;

            #endregion
            #region optionfield

            [XmlElement(ElementName = "optionfield")]
            public string OptionField;

            #endregion
            #region checkfield

            [XmlElement(ElementName = "checkfield")]
            public string CheckField;

            #endregion
            #region subfileheading

            [XmlElement(ElementName = "subfileheading")]
            public string SubfileHeading;

            #endregion
            #region subfiledata

            [XmlElement(ElementName = "subfiledata")]
            public string SubfileData;

            #endregion
            #region subfiledataalternate

            [XmlElement(ElementName = "subfiledataalternate")]
            public string SubfileDataalternate;

            #endregion
            #region subfileentryfield

            [XmlElement(ElementName = "subfileentryfield")]
            public string SubfileEntryfield;

            #endregion
            #region subfileoption

            [XmlElement(ElementName = "subfileoption")]
            public string SubfileOption;

            #endregion
            #region functionkey

            [XmlElement(ElementName = "functionkey")] public string FunctionKey;

            #endregion
            #region pushbutton

            [XmlElement(ElementName = "pushbutton")] public string PushButton;

            #endregion
            #region hovercolor

            [XmlElement(ElementName = "hovercolor")] public string HoverColor;

            #endregion
            #region fieldchoice

            [XmlElement(ElementName = "fieldchoice")]
            public string FieldChoice;

            #endregion
            #region screentitle

            [XmlElement(ElementName = "screentitle")]
            public string ScreenTitle;

            #endregion
            #region screeninfo

            [XmlElement(ElementName = "screeninfo")]
            public string ScreenInfo;

            #endregion
        }

        #endregion

        #region Nested type: MenusSettings

        public struct MenusSettings
        {
            #region menuspicture

            /// <summary>
            /// Read from under the menus element, so these picture, usemaskcolor and maskcolor
            /// elements are separate from the ones in the background element.
            /// </summary>
            [XmlElement(ElementName = "picture")] public string MenusPicture;

            #endregion
            #region menushover

            [XmlElement(ElementName = "hover")] public string MenusHover;

            #endregion
            #region menusdown

            [XmlElement(ElementName = "down")] public string MenusDown;

            #endregion
            #region menusdisabled

            [XmlElement(ElementName = "disabled")] public string MenusDisabled;

            #endregion
            #region menususemaskcolor

            [XmlElement(ElementName = "usemaskcolor")]
            public string MenusUseMaskcolor;

            #endregion
            #region menusmaskcolor

            [XmlElement(ElementName = "maskcolor")]
            public string MenusMaskcolor;

            #endregion
            #region menusshownumbers

            [XmlElement(ElementName = "shownumbers")]
            public string MenusShownumbers;

            #endregion
        }

        #endregion

        #region Nested type: DebugSettings

        /// <summary>
        /// Every switch is a non-nullable bool: it is always written, reads false when absent, and
        /// causes deserialization to throw on text that is not a valid xs:boolean.
        /// </summary>
        public struct DebugSettings
        {
            #region tracing

            [XmlElement(ElementName = "tracing")] public bool Tracing;

            #endregion
            #region recognition

            [XmlElement(ElementName = "recognition")]
            public bool Recognition;

            #endregion
            #region fieldtable

            [XmlElement(ElementName = "fieldtable")]
            public bool FieldTable;

            #endregion
            #region rules

            [XmlElement(ElementName = "rules")] public bool Rules;

            #endregion
            #region layout

            [XmlElement(ElementName = "layout")] public bool Layout;

            #endregion
            #region ehllapi

            [XmlElement(ElementName = "ehllapi")] public bool Ehllapi;

            #endregion
            #region commsapi

            [XmlElement(ElementName = "commsapi")] public bool CommsApi;

            #endregion
            #region datastream

            [XmlElement(ElementName = "datastream")]
            public bool DataStream;

            #endregion
            #region printdatastream

            [XmlElement(ElementName = "printdatastream")]
            public bool PrintDataStream;

            #endregion
            #region transactionplayer

            [XmlElement(ElementName = "transactionplayer")]
            public bool TransactionPlayer;

            #endregion
            #region openaccess

            [XmlElement(ElementName = "openaccess")]
            public bool OpenAccess;

            #endregion
        }

        #endregion

        /// <summary>
        /// Debug is the first group the constructor sets, yet XmlSerializer finds elements by name,
        /// so their order in the file does not decide which field they fill.
        /// </summary>
        [XmlElement(ElementName = "debug")] public DebugSettings Debug;

        #region Nested type: WebServicesSettings

        public struct WebServicesSettings
        {
            #region namespace

            /// <summary>
            /// Read from the namespace element under webservices; its field name matches a C#
            /// keyword only in different case, so it compiles as written.
            /// </summary>
            [XmlElement(ElementName = "namespace")]
            public string Namespace;

            #endregion
        }

        #endregion

        /// <summary>
        /// Starts as a zeroed struct through the constructor, so Namespace is null until the XML
        /// supplies it.
        /// </summary>
        [XmlElement(ElementName = "webservices")]
        public WebServicesSettings WebServices;
    }
}
