/*
 * Converts between the web tier's settings object and an XML configuration node, using
 * HttpConfiguration as the intermediate shape. Deserialize starts from the constructor's defaults.
 * It copies in each configuration value that is present and non-blank, parsing text into numbers,
 * booleans, enums and colours, and it also pushes the node's debug flags into static
 * DebugSingleton members. Serialize works the other way: it first reads the existing node into an
 * HttpConfiguration, overwrites the values it owns, and writes the result out as a new node. The
 * two display-attribute helpers copy 28 appearance categories in each direction. Prefix-tolerant
 * parsers turn stored text back into enum values.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ixrinia.Configuration;
using ixrinia.Fields;
using ixrinia.Utilities;

namespace obderio.Web.Configuration
{
    /// <summary>
    /// Combines the web-specific values declared here with the grouped values reached through
    /// General, Display, Commands and Preferences. Serialize and Deserialize are static, so they
    /// act on whatever instance is passed in or created.
    /// </summary>
    public class HttpSettings : Settings, IHttpSettings, ICommonUserConfiguration
    {
        /// <summary>
        /// Starts as an empty string in the constructor. Deserialize replaces it only when the
        /// configuration holds a non-blank user name.
        /// </summary>
        public string SignonUsername { get; set; }
        public string SignonPassword { get; set; }

        /// <summary>
        /// Always returns true and hands out the current values as they are, including the empty
        /// strings set by the constructor when no sign-on was configured.
        /// </summary>
        public bool GetCredentials(out string username, out string password)
        {
            username = SignonUsername;
            password = SignonPassword;
            return true;
        }

        /// <summary>
        /// Its members have the same names, in the same order, as the DisplayCategory values copied
        /// by SerializeDisplayAttributes and DeserializeDisplayAttributes.
        /// </summary>
        protected internal enum GraphicalGroup
        {
            Background, UnknownProtected, UnknownEntryCapable, FixedProtected,
            FixedEntryCapable, MenuHeading, MenuItem, Message, Instruction, HelpText, FieldPrompt, OutputField, Url,
            Entryfield, MultilineEntryfield, OptionField, CheckField, SubfileHeading, SubfileData,
            SubfileDataalternate, SubfileEntryfield, SubfileOption, FunctionKey, PushButton, HoverColor, FieldChoice, ScreenTitle, ScreenInfo
        }

        /// <summary>
        /// FromString lower-cases its input before comparing it with this value, so this value must
        /// stay entirely lower case or no stored text could ever match it.
        /// </summary>
        private static string LayoutCompatibilityServer8 = "obderio 8.0";

        /// <summary>
        /// These defaults are what Deserialize falls back to: it builds a fresh instance and
        /// overwrites a field only when the configuration supplies a usable value.
        /// </summary>
        public HttpSettings()
        {
            SignonUsername = string.Empty;
            SignonPassword = string.Empty;
            
            //Default bg settings
            Display.BgAlignment = PictureAlignment.TopCentre;
            Display.BgSize = PictureSize.Natural;
            // Opacity is kept as a plain integer; Serialize writes it as text and Deserialize
            // reads it back with int.Parse.
            Display.BgOpacity = 10;
            Display.BgMaskColor = new LookColor("&H00FF00FF");

            // Docking menu default settings
            Display.MenuUseMaskColor = true;
            Display.MenuMaskColor = new LookColor("0x00CCCCCC");
            Display.MenuUseOptionNumbers = false;
            // Serialize stores this limit as text, for example "20", and Deserialize converts it
            // back with Convert.ToInt32.
            Commands.MaxCommands = 20;

            ConnectionName = string.Empty;
            StartupMacro = "Startup";
            StartupOption = "0";
            // Held as the text "True" rather than a bool, which is the same form Convert.ToString
            // produces for a true value.
            ShowImages = "True";
            ShowFunctionkey = "True";

            RedirectionDelay = 2;
            // An empty array rather than null, so Serialize can call Clone on it without a null
            // check.
            AdminsList = new string[0];
        }

        public string ConnectionName { get; set; }

        public string StartupMacro { get; set; }

        public string StartupOption { get; set; }

        public string ShowImages { get; set; }

        public string ShowFunctionkey { get; set; }

        public int RedirectionDelay { get; set; }

        public int WaitForScreenDelay { get; set; }

        public string ActiveSkin { get; set; }

        public string WebServicesNamespace { get; set; }

        public string[] AdminsList { get; set; }

        /// <summary>
        /// The node passed in must deserialize as an HttpConfiguration. The settings are only read,
        /// and the method returns a newly built node rather than editing the one passed in.
        /// </summary>
        public static System.Xml.XmlNode Serialize(IHttpSettings settings, XmlNode xmlNode)
        {
            // Starting from the stored node means anything this method does not assign, such as
            // the Debug flags and the layout compatibility text, is written back with its existing
            // content.
            HttpConfiguration configuration = (HttpConfiguration)XmlNodeSerialiser.Deserialize(typeof(HttpConfiguration), xmlNode);

            // Persistent repository settings
            configuration.Repository.SharedSidFile = settings.General.StoredRepositoryShared;
            configuration.Repository.LocalSidFile = settings.General.StoredRepositoryUser;

            // Each array is sized to its list's Count, so CopyTo fills it exactly. An empty
            // history becomes a zero-length array, and Deserialize maps a missing array back to an
            // empty list, so an empty history reads back as empty.
            configuration.Repository.LocalSidFileHistory = new string[settings.General.LocalSidHistoryItems.Count];
            configuration.Repository.SharedSidFileHistory = new string[settings.General.SharedSidHistoryItems.Count];

            settings.General.LocalSidHistoryItems.CopyTo(configuration.Repository.LocalSidFileHistory);
            settings.General.SharedSidHistoryItems.CopyTo(configuration.Repository.SharedSidFileHistory);

            // Signon settings
            configuration.SignOn.SignonUsername = settings.SignonUsername;
            configuration.SignOn.SignonPassword = settings.SignonPassword;

            // HostMaps 
            configuration.General.GoogleMapsApiKey = settings.General.GoogleMapsApiKey;

            // Command History
            configuration.Commands.CommandMax = Convert.ToString(settings.Commands.MaxCommands);
            // Reset before appending, because the history read from the input node would otherwise
            // be kept and added to. Each command is followed by a semicolon: commands "dir" and
            // "ls" give "dir;ls;", and no commands give "".
            configuration.Commands.CommandHistory = "";
            for (int projCnt = 0; projCnt < settings.Commands.Count; projCnt++)
            {
                configuration.Commands.CommandHistory += settings.Commands[projCnt];
                configuration.Commands.CommandHistory += ";";
            }

            // Background settings
            configuration.Display.BackGround.BackgroundPicture = settings.Display.BgPicture;
            // The enum text is stored with its prefix trimmed. Each Parse helper below first
            // retries with the prefix put back, then tries the text alone, so both the trimmed and
            // the full member name read back.
            configuration.Display.BackGround.BackgroundAlign = Convert.ToString(settings.Display.BgAlignment).TrimPrefix("PicAlign");
            configuration.Display.BackGround.BackgroundColor = Convert.ToString(settings.Display.BgColor).TrimPrefix("PicColor");
            configuration.Display.BackGround.BackgroundOpacity = Convert.ToString(settings.Display.BgOpacity);
            configuration.Display.BackGround.BackgroundSize = Convert.ToString(settings.Display.BgSize).TrimPrefix("PicSize");
            configuration.Display.BackGround.BackgroundTile = Convert.ToString(settings.Display.BgTile).TrimPrefix("PicTile");
            // The mask colour goes out as ToHexString text and comes back through the LookColor
            // string constructor in Deserialize.
            configuration.Display.BackGround.BackgroundMaskcolor = settings.Display.BgMaskColor.ToHexString();
            // Convert.ToString on a bool gives "True" or "False", which bool.Parse in Deserialize
            // accepts.
            configuration.Display.BackGround.BackgroundUseMaskcolor = Convert.ToString(settings.Display.BgUseMaskColor);

            // Appearance
            SerializeDisplayAttributes(settings.Display.CurrentDisplayScheme, ref configuration.Display.Appearance.GraphicalBackgroundColours);

            //Menus settings
            configuration.Display.Menus.MenusPicture = settings.Display.MenuNormal;
            configuration.Display.Menus.MenusHover = settings.Display.MenuHover;
            configuration.Display.Menus.MenusDown = settings.Display.MenuDown;
            configuration.Display.Menus.MenusDisabled = settings.Display.MenuDisabled;
            configuration.Display.Menus.MenusMaskcolor = settings.Display.MenuMaskColor.ToHexString();
            configuration.Display.Menus.MenusUseMaskcolor = Convert.ToString(settings.Display.MenuUseMaskColor);
            configuration.Display.Menus.MenusShownumbers = Convert.ToString(settings.Display.MenuUseOptionNumbers);

            //Display settings
            configuration.Preferences.ScalingFactor = settings.Display.ScalingPercentage;

            // DynamicDisplay
            configuration.Preferences.StartupOption = settings.StartupOption;
            configuration.Preferences.StartupMacro = settings.StartupMacro;
            configuration.Preferences.ConnectionName = settings.ConnectionName;

            // Skin selection
            configuration.Skins.ActiveSkin = settings.ActiveSkin;
            configuration.WebServices.Namespace = settings.WebServicesNamespace;

            // admins
            configuration.RoleManager.Admins = (string[])settings.AdminsList.Clone();

            // Goes through XmlNodeSerialiser, which serializes the configuration to a memory
            // stream, loads it into a new XmlDocument and returns that document's first child.
            return XmlNodeSerialiser.Serialize(configuration.GetType(), configuration);
        }

        /// <summary>
        /// Reads each category from the scheme through its indexer and stores the formatted text in
        /// the field of the same name. Passing the target by ref means the writes land in the
        /// caller's own field, which matters if GraphicalBits is a value type.
        /// </summary>
        public static void SerializeDisplayAttributes(GraphicalAppearanceScheme displayAttributes, ref HttpConfiguration.GraphicalBits graphicalColors)
        {
            graphicalColors.Background = displayAttributes[DisplayCategory.Background].ToFormattedString();
            graphicalColors.UnknownProtected = displayAttributes[DisplayCategory.UnknownProtected].ToFormattedString();
            graphicalColors.UnknownEntryCapable = displayAttributes[DisplayCategory.UnknownEntryCapable].ToFormattedString();
            graphicalColors.FixedProtected = displayAttributes[DisplayCategory.FixedProtected].ToFormattedString();
            graphicalColors.FixedEntryCapable = displayAttributes[DisplayCategory.FixedEntryCapable].ToFormattedString();
            graphicalColors.MenuHeading = displayAttributes[DisplayCategory.MenuHeading].ToFormattedString();
            graphicalColors.MenuItem = displayAttributes[DisplayCategory.MenuItem].ToFormattedString();
            graphicalColors.Message = displayAttributes[DisplayCategory.Message].ToFormattedString();
            graphicalColors.Instruction = displayAttributes[DisplayCategory.Instruction].ToFormattedString();
            graphicalColors.HelpText = displayAttributes[DisplayCategory.HelpText].ToFormattedString();
            graphicalColors.FieldPrompt = displayAttributes[DisplayCategory.FieldPrompt].ToFormattedString();
            graphicalColors.OutputField = displayAttributes[DisplayCategory.OutputField].ToFormattedString();
            graphicalColors.Url = displayAttributes[DisplayCategory.Url].ToFormattedString();
            graphicalColors.Entryfield = displayAttributes[DisplayCategory.Entryfield].ToFormattedString();
            graphicalColors.MultilineEntryfield = displayAttributes[DisplayCategory.MultilineEntryfield].ToFormattedString();
            graphicalColors.OptionField = displayAttributes[DisplayCategory.OptionField].ToFormattedString();
            graphicalColors.CheckField = displayAttributes[DisplayCategory.CheckField].ToFormattedString();
            graphicalColors.SubfileHeading = displayAttributes[DisplayCategory.SubfileHeading].ToFormattedString();
            graphicalColors.SubfileData = displayAttributes[DisplayCategory.SubfileData].ToFormattedString();
            graphicalColors.SubfileDataalternate = displayAttributes[DisplayCategory.SubfileDataalternate].ToFormattedString();
            graphicalColors.SubfileEntryfield = displayAttributes[DisplayCategory.SubfileEntryfield].ToFormattedString();
            graphicalColors.SubfileOption = displayAttributes[DisplayCategory.SubfileOption].ToFormattedString();
            graphicalColors.FunctionKey = displayAttributes[DisplayCategory.FunctionKey].ToFormattedString();
            graphicalColors.PushButton = displayAttributes[DisplayCategory.PushButton].ToFormattedString();
            graphicalColors.HoverColor = displayAttributes[DisplayCategory.HoverColor].ToFormattedString();
            graphicalColors.FieldChoice = displayAttributes[DisplayCategory.FieldChoice].ToFormattedString();
            graphicalColors.ScreenTitle = displayAttributes[DisplayCategory.ScreenTitle].ToFormattedString();
            graphicalColors.ScreenInfo = displayAttributes[DisplayCategory.ScreenInfo].ToFormattedString();
        }

        /// <summary>
        /// The inverse of SerializeDisplayAttributes: each category in the scheme is loaded in
        /// place from the field of the same name. Unlike most of Deserialize, no field is checked
        /// for blank text before it is loaded.
        /// </summary>
        public static void DeserializeDisplayAttributes(GraphicalAppearanceScheme displayAttributes, HttpConfiguration.GraphicalBits graphicalColors)
        {
            displayAttributes[DisplayCategory.Background].LoadFromFormattedString(graphicalColors.Background);
            displayAttributes[DisplayCategory.UnknownProtected].LoadFromFormattedString(graphicalColors.UnknownProtected);
            displayAttributes[DisplayCategory.UnknownEntryCapable].LoadFromFormattedString(graphicalColors.UnknownEntryCapable);
            displayAttributes[DisplayCategory.FixedProtected].LoadFromFormattedString(graphicalColors.FixedProtected);
            displayAttributes[DisplayCategory.FixedEntryCapable].LoadFromFormattedString(graphicalColors.FixedEntryCapable);
            displayAttributes[DisplayCategory.MenuHeading].LoadFromFormattedString(graphicalColors.MenuHeading);
            displayAttributes[DisplayCategory.MenuItem].LoadFromFormattedString(graphicalColors.MenuItem);
            displayAttributes[DisplayCategory.Message].LoadFromFormattedString(graphicalColors.Message);
            displayAttributes[DisplayCategory.Instruction].LoadFromFormattedString(graphicalColors.Instruction);
            displayAttributes[DisplayCategory.HelpText].LoadFromFormattedString(graphicalColors.HelpText);
            displayAttributes[DisplayCategory.FieldPrompt].LoadFromFormattedString(graphicalColors.FieldPrompt);
            displayAttributes[DisplayCategory.OutputField].LoadFromFormattedString(graphicalColors.OutputField);
            displayAttributes[DisplayCategory.Url].LoadFromFormattedString(graphicalColors.Url);
            displayAttributes[DisplayCategory.Entryfield].LoadFromFormattedString(graphicalColors.Entryfield);
            displayAttributes[DisplayCategory.MultilineEntryfield].LoadFromFormattedString(graphicalColors.MultilineEntryfield);
            displayAttributes[DisplayCategory.OptionField].LoadFromFormattedString(graphicalColors.OptionField);
            displayAttributes[DisplayCategory.CheckField].LoadFromFormattedString(graphicalColors.CheckField);
            displayAttributes[DisplayCategory.SubfileHeading].LoadFromFormattedString(graphicalColors.SubfileHeading);
            displayAttributes[DisplayCategory.SubfileData].LoadFromFormattedString(graphicalColors.SubfileData);
            displayAttributes[DisplayCategory.SubfileDataalternate].LoadFromFormattedString(graphicalColors.SubfileDataalternate);
            displayAttributes[DisplayCategory.SubfileEntryfield].LoadFromFormattedString(graphicalColors.SubfileEntryfield);
            displayAttributes[DisplayCategory.SubfileOption].LoadFromFormattedString(graphicalColors.SubfileOption);
            displayAttributes[DisplayCategory.FunctionKey].LoadFromFormattedString(graphicalColors.FunctionKey);
            displayAttributes[DisplayCategory.PushButton].LoadFromFormattedString(graphicalColors.PushButton);
            displayAttributes[DisplayCategory.HoverColor].LoadFromFormattedString(graphicalColors.HoverColor);
            displayAttributes[DisplayCategory.FieldChoice].LoadFromFormattedString(graphicalColors.FieldChoice);
            displayAttributes[DisplayCategory.ScreenTitle].LoadFromFormattedString(graphicalColors.ScreenTitle);
            displayAttributes[DisplayCategory.ScreenInfo].LoadFromFormattedString(graphicalColors.ScreenInfo);
        }

        /// <summary>
        /// Replaces the command list with the entries of a semicolon-separated string, such as the
        /// one Serialize builds.
        /// </summary>
        private static void LoadCommandsFromWebConfig(ICommandSettings commandSettings, string commandHistory)
        {
            // Returns before Clear is reached, so null, empty or whitespace-only text leaves the
            // existing commands untouched.
            if (String.IsNullOrWhiteSpace(commandHistory)) return; 

            string[] entries = commandHistory.Split(';');
            // Cleared only after the text has passed the blank check, so the old list is discarded
            // only when there is something to replace it.
            commandSettings.Clear();
            foreach (string entry in entries)
            {
                commandSettings.Add(entry);
            }
        }

        /// <summary>
        /// Falls back to the default for null or empty text only. Whitespace-only text is returned
        /// unchanged, so CheckString(" ", "x") gives " ".
        /// </summary>
        public string CheckString(string strValue, string strDefault)
        {
            if (String.IsNullOrEmpty(strValue))
            {
                return strDefault;
            }
            return strValue;
        }

        /// <summary>
        /// Builds the settings from a node that must deserialize as HttpConfiguration. Malformed
        /// numbers, booleans or enum names make the parse calls below throw, and that exception
        /// leaves this method.
        /// </summary>
        public static HttpSettings Deserialize(XmlNode xmlNode)
        {
            // The constructor's defaults survive for every value the configuration leaves blank or
            // absent.
            HttpSettings settings = new HttpSettings();
            HttpConfiguration configuration = (HttpConfiguration)XmlNodeSerialiser.Deserialize(typeof(HttpConfiguration), xmlNode);

            // Null, empty and whitespace-only text all count as absent here and in the checks that
            // follow.
            if (!String.IsNullOrWhiteSpace(configuration.Preferences.ConnectionName))
            {
                settings.ConnectionName = configuration.Preferences.ConnectionName;
            }
            if (!String.IsNullOrWhiteSpace(configuration.Preferences.StartupMacro))
            {
                settings.StartupMacro = configuration.Preferences.StartupMacro;
            }
            if (!String.IsNullOrWhiteSpace(configuration.Preferences.StartupOption))
            {
                settings.StartupOption = configuration.Preferences.StartupOption;
            }

            if (!String.IsNullOrWhiteSpace(configuration.Preferences.ShowImages))
            {
                settings.ShowImages = configuration.Preferences.ShowImages;
            }
            if (!String.IsNullOrWhiteSpace(configuration.Preferences.ShowFunctionkey))
            {
                settings.ShowFunctionkey = configuration.Preferences.ShowFunctionkey;
            }
            // Only a positive delay is taken, so 0 or a negative value keeps the constructor's
            // delay of 2.
            if (configuration.Preferences.RedirectionDelay > 0)
            {
                settings.RedirectionDelay = configuration.Preferences.RedirectionDelay;
            }
            
            // Nullable values are applied whenever they are present, so an explicit 0 here is
            // kept, unlike the positive-only rule for RedirectionDelay.
            if (configuration.Preferences.WaitForScreenDelay.HasValue)
            {
                settings.Preferences.WaitForScreenDelay = configuration.Preferences.WaitForScreenDelay.Value;
            }
            if (configuration.Preferences.ScalingFactor.HasValue && configuration.Preferences.ScalingFactor.Value > 0)
            {
                settings.Display.ScalingPercentage = configuration.Preferences.ScalingFactor.Value;
            }
            if (configuration.Preferences.IntermediateWait.HasValue)
            {
                settings.Preferences.IntermediateWait = configuration.Preferences.IntermediateWait.Value;
            }
            if (configuration.Preferences.SuppressIntermediateScreen.HasValue)
            {
                settings.Preferences.SuppressIntermediateScreen = configuration.Preferences.SuppressIntermediateScreen.Value;
            }
            // Copied without any presence check, so the configuration's value always replaces the
            // current one.
            settings.Preferences.KeepAlive = configuration.Preferences.KeepAlive;
            if (configuration.Preferences.TimeoutRetryLimit.HasValue)
            {
                settings.Preferences.TimeoutRetryLimit = configuration.Preferences.TimeoutRetryLimit.Value;
            }
            // Text other than the recognised compatibility name, including blank text, gives
            // LayoutCompatibilityMode.None.
            settings.Display.LayoutCompatibility = FromString(configuration.Display.LayoutCompatibility);
            
            // Persistent repository settings
            if (!String.IsNullOrWhiteSpace(configuration.Repository.SharedSidFile))
            {
                settings.General.StoredRepositoryShared = configuration.Repository.SharedSidFile;
            }
            if (!String.IsNullOrWhiteSpace(configuration.Repository.LocalSidFile))
            {
                settings.General.StoredRepositoryUser = configuration.Repository.LocalSidFile;
            }
            // A missing history array becomes an empty list, never null. The List constructor
            // copies the array, so later edits to the list do not reach the configuration object.
            if (configuration.Repository.LocalSidFileHistory != null)
            {
                settings.General.LocalSidHistoryItems = new List<string>(configuration.Repository.LocalSidFileHistory);
            }
            else
            {
                settings.General.LocalSidHistoryItems = new List<string>();
            }
            if (configuration.Repository.SharedSidFileHistory != null)
            {
                settings.General.SharedSidHistoryItems = new List<string>(configuration.Repository.SharedSidFileHistory);
            }
            else
            {
                settings.General.SharedSidHistoryItems = new List<string>();
            }

            // Host Maps
            if (!String.IsNullOrWhiteSpace(configuration.General.GoogleMapsApiKey))
            {
                settings.General.GoogleMapsApiKey = configuration.General.GoogleMapsApiKey;
            }

            // Signon settings
            if (!String.IsNullOrWhiteSpace(configuration.SignOn.SignonUsername))
            {
                settings.SignonUsername = configuration.SignOn.SignonUsername;
            }
            if (!String.IsNullOrWhiteSpace(configuration.SignOn.SignonPassword))
            {
                settings.SignonPassword = configuration.SignOn.SignonPassword;
            }

            if (!String.IsNullOrWhiteSpace(configuration.Commands.CommandMax))
            {
                // Convert.ToInt32 throws FormatException for text such as "twenty" and
                // OverflowException for values beyond the int range; blank text never gets this
                // far.
                settings.Commands.MaxCommands = Convert.ToInt32(configuration.Commands.CommandMax);
            }
            if (!String.IsNullOrWhiteSpace(configuration.Commands.CommandHistory))
            {
                LoadCommandsFromWebConfig(settings.Commands, configuration.Commands.CommandHistory);
            }

            // Background settings
            if (!String.IsNullOrWhiteSpace(configuration.Display.BackGround.BackgroundPicture))
            {
                settings.Display.BgPicture = (configuration.Display.BackGround.BackgroundPicture);
            }
    
            if (!String.IsNullOrWhiteSpace(configuration.Display.BackGround.BackgroundAlign))
            {
                // The Parse helpers throw ArgumentException when neither the prefixed nor the bare
                // text names a member.
                settings.Display.BgAlignment = ParsePictureAlignment(configuration.Display.BackGround.BackgroundAlign);
            }

            if (!String.IsNullOrWhiteSpace(configuration.Display.BackGround.BackgroundColor))
            {
                settings.Display.BgColor = ParsePictureColor(configuration.Display.BackGround.BackgroundColor);
            }

            if (!String.IsNullOrWhiteSpace(configuration.Display.BackGround.BackgroundOpacity))
            {
                // int.Parse applies no range check, so stored text "150" becomes an opacity of
                // 150.
                settings.Display.BgOpacity = int.Parse(configuration.Display.BackGround.BackgroundOpacity);
            }

            if (!String.IsNullOrWhiteSpace(configuration.Display.BackGround.BackgroundSize))
            {
                settings.Display.BgSize = ParsePictureSize(configuration.Display.BackGround.BackgroundSize);
            }

            if (!String.IsNullOrWhiteSpace(configuration.Display.BackGround.BackgroundTile))
            {
                settings.Display.BgTile = ParsePictureTile(configuration.Display.BackGround.BackgroundTile);
            }

            if (!String.IsNullOrWhiteSpace(configuration.Display.BackGround.BackgroundMaskcolor))
            {
                settings.Display.BgMaskColor = new LookColor(configuration.Display.BackGround.BackgroundMaskcolor);
            }

            if (!String.IsNullOrWhiteSpace(configuration.Display.BackGround.BackgroundUseMaskcolor))
            {
                // bool.Parse accepts "true" or "FALSE" in any case but throws FormatException for
                // text such as "yes" or "1".
                settings.Display.BgUseMaskColor = bool.Parse(configuration.Display.BackGround.BackgroundUseMaskcolor);
            }

            // Appearance
            HttpConfiguration.GraphicalBits bits = configuration.Display.Appearance.GraphicalBackgroundColours;
            // Runs for every call, whatever the node holds, loading each category of the current
            // scheme in place.
            DeserializeDisplayAttributes(settings.Display.CurrentDisplayScheme, bits);

            //Menus settings
            if (!String.IsNullOrWhiteSpace(configuration.Display.Menus.MenusPicture))
            {
                settings.Display.MenuNormal = (configuration.Display.Menus.MenusPicture);
            }
            if (!String.IsNullOrWhiteSpace(configuration.Display.Menus.MenusHover))
            {
                settings.Display.MenuHover = (configuration.Display.Menus.MenusHover);
            }
            if (!String.IsNullOrWhiteSpace(configuration.Display.Menus.MenusDown))
            {
                settings.Display.MenuDown= (configuration.Display.Menus.MenusDown);
            }
            if (!String.IsNullOrWhiteSpace(configuration.Display.Menus.MenusDisabled))
            {
                settings.Display.MenuDisabled = (configuration.Display.Menus.MenusDisabled);
            }
            if (!String.IsNullOrWhiteSpace(configuration.Display.Menus.MenusMaskcolor))
            {
                settings.Display.MenuMaskColor = new LookColor(configuration.Display.Menus.MenusMaskcolor);
            }
            if (!String.IsNullOrWhiteSpace(configuration.Display.Menus.MenusUseMaskcolor))
            {
                settings.Display.MenuUseMaskColor = bool.Parse(configuration.Display.Menus.MenusUseMaskcolor);
            }
            if (!String.IsNullOrWhiteSpace(configuration.Display.Menus.MenusShownumbers))
            {
                settings.Display.MenuUseOptionNumbers = bool.Parse(configuration.Display.Menus.MenusShownumbers);
            }

            //Font scaling
            if (configuration.Preferences.ScalingFactor.HasValue && configuration.Preferences.ScalingFactor.Value > 0)
            {
                settings.Display.ScalingPercentage = configuration.Preferences.ScalingFactor.Value;
            }

            // Screen size
            settings.Display.Maintain24x80FontAspectRatio = configuration.Display.Maintain24x80FontAspectRatio;
            // Both aspect-ratio flags are copied without a presence check.
            settings.Display.Maintain27x132FontAspectRatio = configuration.Display.Maintain27x132FontAspectRatio;
            
            // Admin interface mode
            settings.ActiveSkin = configuration.Skins.ActiveSkin;

            // Webservices namespace
            settings.WebServicesNamespace = configuration.WebServices.Namespace;

            // admins
            if (configuration.RoleManager.Admins != null)
            {
                // Clone makes a new array, so later changes to AdminsList do not touch the
                // configuration's array and vice versa.
                settings.AdminsList = (string[])configuration.RoleManager.Admins.Clone();
            }
            else
            {
                // Keeps AdminsList non-null, so a later Serialize can clone it.
                settings.AdminsList = new string[0];
            }
            
            // These are static members, so each Deserialize call overwrites the debug switches for
            // all code that reads DebugSingleton, not just for the returned settings.
            DebugSingleton.DebugTrace = configuration.Debug.Tracing;
            DebugSingleton.DebugRecognition = configuration.Debug.Recognition;
            DebugSingleton.DebugFieldTable = configuration.Debug.FieldTable;
            DebugSingleton.DebugRules = configuration.Debug.Rules;
            DebugSingleton.DebugCommsApi = configuration.Debug.CommsApi;
            DebugSingleton.DebugDataStream = configuration.Debug.DataStream;
            DebugSingleton.DebugPrintDataStream = configuration.Debug.PrintDataStream;
            DebugSingleton.DebugTransactionPlayer = configuration.Debug.TransactionPlayer;
            DebugSingleton.DebugOpenAccess = configuration.Debug.OpenAccess;

            return settings;
        }

        /// <summary>
        /// Tries the prefixed member name first, then the bare text. For example, "Both" is tried
        /// as "PicTileBoth"; if no member has that name, Enum.Parse is tried on "Both".
        /// </summary>
        private static PictureTile ParsePictureTile(string backgroundTile)
        {
            PictureTile pictureTile;
            
            // This TryParse overload is case-sensitive. It also accepts numeric text, so "2" fails
            // only because "PicTile2" is not a number or a name, and the fallback then returns the
            // value 2.
            if (Enum.TryParse<PictureTile>("PicTile" + backgroundTile, out pictureTile))
            {
                return pictureTile;
            }
            
            // compatibility - assume no prefix
            return (PictureTile)Enum.Parse(typeof(PictureTile), backgroundTile);
        }

        /// <summary>
        /// Follows the same prefixed-then-bare order as ParsePictureTile, using the "PicSize"
        /// prefix that Serialize trims off.
        /// </summary>
        private static PictureSize ParsePictureSize(string backgroundSize)
        {
            PictureSize pictureSize;

            if (Enum.TryParse<PictureSize>("PicSize" + backgroundSize, out pictureSize))
            {
                return pictureSize;
            }

            // compatibility - assume no prefix
            return (PictureSize)Enum.Parse(typeof(PictureSize), backgroundSize);
        }

        /// <summary>
        /// Follows the same order with the "PicColor" prefix. When neither form names a member,
        /// Enum.Parse throws and the exception reaches the caller of Deserialize.
        /// </summary>
        private static PictureColor ParsePictureColor(string backgroundColor)
        {
            PictureColor pictureColor;

            if (Enum.TryParse<PictureColor>("PicColor" + backgroundColor, out pictureColor))
            {
                return pictureColor;
            }

            // compatibility - assume no prefix
            return (PictureColor)Enum.Parse(typeof(PictureColor), backgroundColor);
        }

        /// <summary>
        /// If the text is "TopCentre" and no member is named "PicAlignTopCentre", TryParse fails
        /// and the fallback returns PictureAlignment.TopCentre.
        /// </summary>
        private static PictureAlignment ParsePictureAlignment(string backgroundAlign)
        {
            PictureAlignment pictureAlignment;
            
            // The generic argument is inferred from the out variable, so this is the same
            // case-sensitive TryParse used by the other helpers.
            if (Enum.TryParse("PicAlign" + backgroundAlign, out pictureAlignment))
            {
                return pictureAlignment;
            }

            // compatibility - assume no prefix
            return (PictureAlignment)Enum.Parse(typeof(PictureAlignment), backgroundAlign);
        }

        /// <summary>
        /// Maps stored text to a layout mode. Null, empty or whitespace-only text gives None, as
        /// does any text other than the one recognised name.
        /// </summary>
        public static LayoutCompatibilityMode FromString(string layoutCompatibility)
        {
            if (String.IsNullOrWhiteSpace(layoutCompatibility))
                return LayoutCompatibilityMode.None;
            // Lower-casing the input makes the comparison ignore case, so "OBDERIO 8.0" matches.
            // Surrounding spaces are not trimmed, so " obderio 8.0" gives None.
            if (layoutCompatibility.ToLower() == LayoutCompatibilityServer8)
                return LayoutCompatibilityMode.obderio8;
            return LayoutCompatibilityMode.None;
        }
    }
}
