// Stand-in for the session engine (ixrinia.*) that obderio runs on: the settings objects, which hold what is set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ixrinia.Communications;
using ixrinia.Fields;
using ixrinia.Utilities;

namespace ixrinia.Configuration
{
    public interface ISettings : ICommonUserConfiguration
    {
        ICommandSettings Commands { get; }
        IDisplaySettings Display { get; }
        IGeneralSettings General { get; }
        IKeyboardSettings Keyboard { get; }
        IPreferenceSettings Preferences { get; }
    }

    /// <summary>Engine settings: each part holds what is set on it.</summary>
    public class Settings : ISettings
    {
        public ICommandSettings Commands { get; } = new CommandSettings();
        public IDisplaySettings Display { get; } = new DisplaySettings();
        public IGeneralSettings General { get; } = new GeneralSettings();
        public IKeyboardSettings Keyboard { get; } = new KeyboardSettings();
        public IPreferenceSettings Preferences { get; } = new PreferenceSettings();
        string ICommonUserConfiguration.SignonUsername { get; set; }
        string ICommonUserConfiguration.SignonPassword { get; set; }
    }

    public interface ICommandSettings
    {
        int MaxCommands { get; set; }
        int Count { get; }
        IEnumerable<string> History { get; }
        string this[int index] { get; }
        void Add(string command);
        void Clear();
    }

    /// <summary>The command history, newest last, kept to MaxCommands entries.</summary>
    public class CommandSettings : ICommandSettings
    {
        private readonly List<string> m_History = new List<string>();

        public int MaxCommands { get; set; } = 20;
        public int Count => m_History.Count;
        public IEnumerable<string> History => m_History;
        public string this[int index] => m_History[index];

        public void Add(string command)
        {
            m_History.Add(command);
            while (MaxCommands >= 0 && m_History.Count > MaxCommands)
                m_History.RemoveAt(0);
        }

        public void Clear()
        {
            m_History.Clear();
        }
    }

    public interface IDisplaySettings
    {
        PictureAlignment BgAlignment { get; set; }
        PictureColor BgColor { get; set; }
        LookColor BgMaskColor { get; set; }
        int BgOpacity { get; set; }
        string BgPicture { get; set; }
        PictureSize BgSize { get; set; }
        PictureTile BgTile { get; set; }
        bool BgUseMaskColor { get; set; }
        GraphicalAppearanceScheme CurrentDisplayScheme { get; }
        bool IsScalingFixed { get; }
        LayoutCompatibilityMode LayoutCompatibility { get; set; }
        bool Maintain24x80FontAspectRatio { get; set; }
        bool Maintain27x132FontAspectRatio { get; set; }
        string MenuDisabled { get; set; }
        string MenuDown { get; set; }
        string MenuHover { get; set; }
        string MenuNormal { get; set; }
        LookColor MenuMaskColor { get; set; }
        bool MenuUseMaskColor { get; set; }
        bool MenuUseOptionNumbers { get; set; }
        int ScalingPercentage { get; set; }
    }

    public class DisplaySettings : IDisplaySettings
    {
        public PictureAlignment BgAlignment { get; set; }
        public PictureColor BgColor { get; set; }
        public LookColor BgMaskColor { get; set; } = new LookColor();
        public int BgOpacity { get; set; }
        public string BgPicture { get; set; }
        public PictureSize BgSize { get; set; }
        public PictureTile BgTile { get; set; }
        public bool BgUseMaskColor { get; set; }
        public GraphicalAppearanceScheme CurrentDisplayScheme { get; } = new GraphicalAppearanceScheme();
        /// <summary>Scaling is fixed when a percentage other than 100 is set.</summary>
        public bool IsScalingFixed => ScalingPercentage > 0 && ScalingPercentage != 100;
        public LayoutCompatibilityMode LayoutCompatibility { get; set; }
        public bool Maintain24x80FontAspectRatio { get; set; }
        public bool Maintain27x132FontAspectRatio { get; set; }
        public string MenuDisabled { get; set; }
        public string MenuDown { get; set; }
        public string MenuHover { get; set; }
        public string MenuNormal { get; set; }
        public LookColor MenuMaskColor { get; set; } = new LookColor();
        public bool MenuUseMaskColor { get; set; }
        public bool MenuUseOptionNumbers { get; set; }
        public int ScalingPercentage { get; set; } = 100;
    }

    public interface IGeneralSettings
    {
        string GoogleMapsApiKey { get; set; }
        List<string> LocalSidHistoryItems { get; set; }
        List<string> SharedSidHistoryItems { get; set; }
        string RepositoryShared { get; }
        string RepositoryUser { get; }
        string StoredRepositoryShared { get; set; }
        string StoredRepositoryUser { get; set; }
    }

    public class GeneralSettings : IGeneralSettings
    {
        public string GoogleMapsApiKey { get; set; }
        public List<string> LocalSidHistoryItems { get; set; } = new List<string>();
        public List<string> SharedSidHistoryItems { get; set; } = new List<string>();
        /// <summary>The stored repository names, resolved against the data folder.</summary>
        public string RepositoryShared => DataPathResolver.RelativeToAbsolute(StoredRepositoryShared);
        public string RepositoryUser => DataPathResolver.RelativeToAbsolute(StoredRepositoryUser);
        public string StoredRepositoryShared { get; set; }
        public string StoredRepositoryUser { get; set; }
    }

    public interface IKeyboardSettings
    {
    }

    public class KeyboardSettings : IKeyboardSettings
    {
    }

    public interface IPreferenceSettings
    {
        int IntermediateWait { get; set; }
        TimeSpan? KeepAlive { get; set; }
        bool SuppressIntermediateScreen { get; set; }
        int TimeoutRetryLimit { get; set; }
        int WaitForScreenDelay { get; set; }
    }

    public class PreferenceSettings : IPreferenceSettings
    {
        public int IntermediateWait { get; set; }
        public TimeSpan? KeepAlive { get; set; }
        public bool SuppressIntermediateScreen { get; set; }
        public int TimeoutRetryLimit { get; set; }
        public int WaitForScreenDelay { get; set; }
    }

    public enum LayoutCompatibilityMode
    {
        None,
        obderio8
    }

    public enum DisplayCategory
    {
        Background, UnknownProtected, UnknownEntryCapable, FixedProtected,
        FixedEntryCapable, MenuHeading, MenuItem, Message, Instruction, HelpText, FieldPrompt, OutputField, Url,
        Entryfield, MultilineEntryfield, OptionField, CheckField, SubfileHeading, SubfileData,
        SubfileDataalternate, SubfileEntryfield, SubfileOption, FunctionKey, PushButton, HoverColor, FieldChoice, ScreenTitle, ScreenInfo
    }

    public static class StringResource
    {
        /// <summary>The names of the display categories, as the settings pages list them.</summary>
        public static IEnumerable<string> DisplayAttributeStrings => Enum.GetNames(typeof(DisplayCategory));
    }

    /// <summary>The look of one display category: font and one colour per host colour.</summary>
    public class DisplayAttribute
    {
        private static readonly string[] s_DefaultColors = { "#000000", "#0000FF", "#00FF00", "#00FFFF", "#FF0000", "#FF00FF", "#A52A2A", "#FFFFFF", "#000000" };

        public DisplayAttribute(DisplayCategory category)
        {
            Category = category;
            Name = category.ToString();
            CssName = "look-" + Name.ToLowerInvariant();
            HasFont = category != DisplayCategory.Background;
            HasForegroundColor = HasFont;
            HasBackgroundColor = true;
            DefaultBackground = category != DisplayCategory.Background;
            FontName = "Courier New";
            FontSize = 10;
            ForegroundColors = s_DefaultColors.Select(c => new LookColor(c)).ToArray();
            BackgroundColors = Enumerable.Range(0, s_DefaultColors.Length).Select(i => category == DisplayCategory.Background ? new LookColor("#000000") : LookColor.Transparent).ToArray();
        }

        public DisplayCategory Category { get; }
        public string Name { get; }
        public string CssName { get; }
        public bool HasFont { get; }
        public bool HasForegroundColor { get; }
        public bool HasBackgroundColor { get; }
        public bool DefaultBackground { get; }
        public string FontName { get; set; }
        public int FontSize { get; set; }
        public bool IsFontBold { get; set; }
        public bool IsFontItalic { get; set; }
        public bool IsFontUnderline { get; set; }
        /// <summary>Indexed by (int)HostColors.</summary>
        public LookColor[] ForegroundColors { get; }
        public LookColor[] BackgroundColors { get; }
        public LookColor BackgroundBlack => BackgroundColors[(int)HostColors.Black];
        public string DisplayAttributeString => ToFormattedString();

        /// <summary>font|size|bold|italic|underline|fore colours (comma separated)|back colours.</summary>
        public string ToFormattedString()
        {
            return string.Join("|", FontName, FontSize.ToString(CultureInfo.InvariantCulture), IsFontBold, IsFontItalic, IsFontUnderline,
                string.Join(",", ForegroundColors.Select(c => c.ToHtmlColorString())),
                string.Join(",", BackgroundColors.Select(c => c.ToHtmlColorString())));
        }

        public void LoadFromFormattedString(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return;
            string[] parts = text.Split('|');
            if (parts.Length != 7)
                return;
            FontName = parts[0];
            int size;
            if (int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out size))
                FontSize = size;
            bool flag;
            if (bool.TryParse(parts[2], out flag)) IsFontBold = flag;
            if (bool.TryParse(parts[3], out flag)) IsFontItalic = flag;
            if (bool.TryParse(parts[4], out flag)) IsFontUnderline = flag;
            LoadColors(ForegroundColors, parts[5]);
            LoadColors(BackgroundColors, parts[6]);
        }

        private static void LoadColors(LookColor[] colors, string text)
        {
            string[] values = text.Split(',');
            for (int i = 0; i < colors.Length && i < values.Length; i++)
            {
                LookColor color;
                if (LookColor.TryParse(values[i], out color))
                    colors[i] = color;
            }
        }
    }

    /// <summary>The display attributes of every category.</summary>
    public class GraphicalAppearanceScheme : IEnumerable<DisplayAttribute>
    {
        private readonly DisplayAttribute[] m_Attributes;

        public GraphicalAppearanceScheme()
        {
            m_Attributes = Enum.GetValues(typeof(DisplayCategory)).Cast<DisplayCategory>().Select(c => new DisplayAttribute(c)).ToArray();
        }

        public DisplayAttribute this[DisplayCategory category] => m_Attributes[(int)category];

        public DisplayAttribute this[int index] => m_Attributes[index];

        public DisplayAttribute this[string name] => m_Attributes.First(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));

        public IEnumerator<DisplayAttribute> GetEnumerator()
        {
            return ((IEnumerable<DisplayAttribute>)m_Attributes).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace ixrinia.ApplicationContext
{
    using ixrinia.Configuration;

    /// <summary>The family of a font and the generic HTML family it falls back to.</summary>
    public class FontInfo
    {
        public FontInfo(string familyName, string htmlGenericFamilyName)
        {
            FamilyName = familyName;
            HtmlGenericFamilyName = htmlGenericFamilyName;
        }

        public string FamilyName { get; }
        public string HtmlGenericFamilyName { get; }
    }

    public class FontHandle
    {
        public FontHandle(FontInfo info, int size, bool bold, bool italic, bool underline)
        {
            Info = info;
            Size = size;
            Bold = bold;
            Italic = italic;
            Underline = underline;
        }

        public FontInfo Info { get; }
        public int Size { get; }
        public bool Bold { get; }
        public bool Italic { get; }
        public bool Underline { get; }
    }

    public static class DisplayAttributeExtensions
    {
        private static readonly string[] s_FixedPitch = { "courier", "consolas", "lucida console", "monaco", "menlo", "monospace", "fixedsys", "terminal" };
        private static readonly string[] s_Serif = { "times", "georgia", "garamond", "serif" };

        /// <summary>The font of a display attribute: the plain handle and the underlined one.</summary>
        public static (FontHandle baseFont, FontHandle underlineFont) CreateFont(DisplayAttribute displayAttribute, bool scaled)
        {
            string family = string.IsNullOrWhiteSpace(displayAttribute.FontName) ? "Courier New" : displayAttribute.FontName.Trim();
            string lower = family.ToLowerInvariant();
            string generic = Array.Exists(s_FixedPitch, f => lower.Contains(f)) ? "monospace"
                : Array.Exists(s_Serif, f => lower.Contains(f) && !lower.Contains("sans")) ? "serif" : "sans-serif";
            var info = new FontInfo(family, generic);
            return (new FontHandle(info, displayAttribute.FontSize, displayAttribute.IsFontBold, displayAttribute.IsFontItalic, false),
                    new FontHandle(info, displayAttribute.FontSize, displayAttribute.IsFontBold, displayAttribute.IsFontItalic, true));
        }
    }
}
