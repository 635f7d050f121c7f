/*
 * Holds the editable settings of a skin (colors, font, logo and two hidden keys) and links each
 * one to text placeholders such as %BGCOLOR%, so other code can read, write and type-check
 * settings by placeholder name. The constructor scans the class's own attributes once to build the
 * placeholder-to-property map, and the three ByPlaceholder methods resolve names through that map
 * and reflection. A placeholder with a colon, such as %LOGOHEIGHT:NavBarHeight%, reaches into the
 * property's value through its indexer. Every property starts hidden from property grids. Writing
 * a property through SetValueByPlaceholder makes it visible by flipping its BrowsableAttribute,
 * and Reset hides it again. Most setters go through SetFieldNoNull, which lets PropertyChanging
 * handlers veto a change and raises PropertyChanged afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using Meldator.SettingsForms;


namespace Meldator
{
  /// <summary>
  /// Raises change notifications through INotifyPropertyChanged and through its own vetoable
  /// PropertyChanging event. The ByPlaceholder methods depend on the placeholder map, which the
  /// constructor fills before any of them can be called.
  /// </summary>
  internal class SkinEditorProperties : INotifyPropertyChanged
  {
    /// <summary>
    /// Maps a placeholder key in its wrapped form, "%NAME%", to the name of the property that
    /// carries it, and only the constructor fills it. One property can own several keys; for
    /// example, LogoHeight owns seven, all of the form %LOGOHEIGHT:Variant%. Lookups are
    /// case-sensitive, because the dictionary uses the default string comparer.
    /// </summary>
    public Dictionary<string, string> m_PlaceholderPropertyMap = new Dictionary<string, string>();

    /// <summary>
    /// BrowsableAttribute's private flag: "browsable" in the .NET Framework, the backing field of
    /// its Browsable property under Mono.
    /// </summary>
    private static readonly FieldInfo BrowsableField = typeof(BrowsableAttribute).GetField("browsable", BindingFlags.NonPublic | BindingFlags.Instance)
      ?? typeof(BrowsableAttribute).GetField("<Browsable>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>
    /// Every instance reads the same attributes, so each one gets an identical map.
    /// </summary>
    public SkinEditorProperties()
    {
      BuildPlaceholderMap();
    }

    #region PlaceholderAttribute

    /// <summary>
    /// Marks a property with the placeholder name, without percent signs, that it answers to.
    /// AllowMultiple lets one property answer to several names. BuildPlaceholderMap wraps each name
    /// in percent signs before adding it to the map.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    class SkinEditorPlaceholder : Attribute
    {
      private string m_sPlaceholder;

      public SkinEditorPlaceholder(string sPlaceholder)
      {
        m_sPlaceholder = sPlaceholder;
      }

      public string Placeholder
      {
        get { return m_sPlaceholder; }
        set { m_sPlaceholder = value; }
      }

    }

    #endregion
    #region -- assist members for theme/appearance logo
    /// <summary>
    /// Created up front, unlike the color fields, so LogoAlignment returns an object and variant
    /// placeholders have something to index before anything is assigned.
    /// </summary>
    CSkinEditorLogoAlignment m_LogoAlignment = new CSkinEditorLogoAlignment();

    /// <summary>
    /// Created up front for the same reason; the seven LOGOHEIGHT variant keys index into this
    /// object.
    /// </summary>
    CSkinEditorLogoHeight m_LogoHeight = new CSkinEditorLogoHeight();
    #endregion //-- eof members for theme/appearance logo

    #region -------PROPERTIES--------

    /// <summary>
    /// Backing fields start at their default value and are replaced only through SetFieldNoNull, so
    /// once set they cannot be put back to null through the property.
    /// </summary>
    private CPrestoColor m_BackgroundColor;
      private CPrestoColor m_TextColor;

      private CPrestoColor m_HeaderBackgroundColor;
      private CPrestoColor m_TitleBackgroundColor;
      private CPrestoColor m_TitleTextColor;

      private CPrestoColor m_FunctionKeyBackgroundColor;
      private CPrestoColor m_FunctionKeyButtonColor;
      private CPrestoColor m_FunctionKeyButtonHoverColor;
      private CPrestoColor m_FunctionKeyTextColor;
      private CPrestoColor m_FunctionKeyTextHoverColor;
      private CPrestoColor m_FunctionKeyBorderColor;
      private CPrestoColor m_FunctionKeyBorderHoverColor;

      private CPrestoColor m_ButtonBackgroundColor;
      private CPrestoColor m_ButtonBackgroundHoverColor;
      private CPrestoColor m_ButtonTextColor;
      private CPrestoColor m_ButtonTextHoverColor;
      private CPrestoColor m_ButtonBorderColor;
      private CPrestoColor m_ButtonBorderHoverColor;

      private CPrestoColor m_TableHeaderColor;
      private CPrestoColor m_TableAltRow1Color;
      private CPrestoColor m_TableAltRow2Color;

      private CPrestoColor m_WindowTitleTextColor;
      private CPrestoColor m_WindowTitleBackgroundColor;
      private CPrestoColor m_WindowTextColor;
      private CPrestoColor m_WindowBackgroundColor;

      private CSkinEditorImage m_Logo;
      private string m_LogoVisibility;
      private string m_LogoDisplay;

      private string m_FontFamily;




    /// <summary>
    /// Theme and Base use plain setters with no null check, no veto and no PropertyChanged, unlike
    /// the other properties. SetValueByPlaceholder ignores %theme%, and Reset leaves both of them
    /// untouched.
    /// </summary>
    [Browsable(false)]
    [SkinEditorPlaceholder("THEME")]
    public string Theme
    {
      get { return m_sTheme; }
      set { m_sTheme = value; }
    }


    [Browsable(false)]
    [SkinEditorPlaceholder("BASE")]
    public string Base
    {
      get { return m_sBase; }
      set { m_sBase = value; }
    }
    private string m_sTheme;
    private string m_sBase;

    [Category("Font")]
    [DisplayName("Font Family")]
    [Description("Font Family")]
    [TypeConverter(typeof(SkinEditorFontFamily))]
    [Browsable(false)]
    [SkinEditorPlaceholder("FONTFAMILY")]
    public string FontFamily
    {
      get { return m_FontFamily; }
      set { SetFieldNoNull<string>(ref m_FontFamily, value, "FontFamily"); }
    }



    ///////////////////////////////////////////
    // Page Colors
    ///////////////////////////////////////////
    [Category("Page Colors")]
    [DisplayName("Background")]
    [Description("The background color for all screens.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("BGCOLOR")]
    public CPrestoColor BackgroundColor
    {
      get { return m_BackgroundColor; }
      // Each color setter passes through SetFieldNoNull with its own property name. A null value
      // is ignored, an equal value raises nothing, and a PropertyChanging handler returning false
      // keeps the old color. The name string must match the property name so listeners can tell
      // which property changed.
      set { SetFieldNoNull<CPrestoColor>(ref m_BackgroundColor, value, "BackgroundColor"); }
    }
    [Category("Page Colors")]
    [DisplayName("Text")]
    [Description("The color of general text for all screens.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("COLOR")]
    public CPrestoColor TextColor
    {
      get { return m_TextColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_TextColor, value, "TextColor"); }
    }

    ///////////////////////////////////////////
    // Header Colors
    ///////////////////////////////////////////
    [Category("Header Colors")]
    [DisplayName("Header Background")]
    [Description("The background color for the header on all screens.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("HEADERBGCOLOR")]
    public CPrestoColor HeaderBackgroundColor
    {
      get { return m_HeaderBackgroundColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_HeaderBackgroundColor, value, "HeaderBackgroundColor"); }
    }
    [Category("Header Colors")]
    [DisplayName("Title Background")]
    [Description("The background color for the title on all screens.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("TITLEBGCOLOR")]
    public CPrestoColor TitleBackgroundColor
    {
      get { return m_TitleBackgroundColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_TitleBackgroundColor, value, "TitleBackgroundColor"); }
    }
    [Category("Header Colors")]
    [DisplayName("Title Text")]
    [Description("The text color for the title on all screens.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("TITLETEXTCOLOR")]
    public CPrestoColor TitleTextColor
    {
      get { return m_TitleTextColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_TitleTextColor, value, "TitleTextColor"); }
    }

    ///////////////////////////////////////////
    // FnKey Colors
    ///////////////////////////////////////////
    [Category("FnKey Colors")]
    [DisplayName("Background")]
    [Description("The background color for the function key sidebar.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("FNKEYBGCOLOR")]
    public CPrestoColor FunctionKeyBackgroundColor
    {
      get { return m_FunctionKeyBackgroundColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_FunctionKeyBackgroundColor, value, "FunctionKeyBackgroundColor"); }
    }
    [Category("FnKey Colors")]
    [DisplayName("Button")]
    [Description("The button color for the function key sidebar.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("FNKEYBTNCOLOR")]
    public CPrestoColor FunctionKeyButtonColor
    {
      get { return m_FunctionKeyButtonColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_FunctionKeyButtonColor, value, "FunctionKeyButtonColor"); }
    }
    [Category("FnKey Colors")]
    [DisplayName("Button Hover")]
    [Description("The button color for the function key sidebar when hovering.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("FNKEYBTNHCOLOR")]
    public CPrestoColor FunctionKeyButtonHoverColor
    {
      get { return m_FunctionKeyButtonHoverColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_FunctionKeyButtonHoverColor, value, "FunctionKeyButtonHoverColor"); }
    }
    [Category("FnKey Colors")]
    [DisplayName("Text")]
    [Description("The text color for the function key sidebar buttons.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("FNKEYTEXTCOLOR")]
    public CPrestoColor FunctionKeyTextColor
    {
      get { return m_FunctionKeyTextColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_FunctionKeyTextColor, value, "FunctionKeyTextColor"); }
    }
    [Category("FnKey Colors")]
    [DisplayName("Text Hover")]
    [Description("The text color for the function key sidebar buttons when hovering.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("FNKEYTEXTHCOLOR")]
    public CPrestoColor FunctionKeyTextHoverColor
    {
      get { return m_FunctionKeyTextHoverColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_FunctionKeyTextHoverColor, value, "FunctionKeyTextHoverColor"); }
    }
    [Category("FnKey Colors")]
    [DisplayName("Border")]
    [Description("The border color for the function key sidebar buttons.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("FNKEYBORDERCOLOR")]
    public CPrestoColor FunctionKeyBorderColor
    {
      get { return m_FunctionKeyBorderColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_FunctionKeyBorderColor, value, "FunctionKeyBorderColor"); }
    }
    [Category("FnKey Colors")]
    [DisplayName("Border Hover")]
    [Description("The border color for the function key sidebar buttons when hovering.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("FNKEYBORDERHCOLOR")]
    public CPrestoColor FunctionKeyBorderHoverColor
    {
      get { return m_FunctionKeyBorderHoverColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_FunctionKeyBorderHoverColor, value, "FunctionKeyBorderHoverColor"); }
    }

    ///////////////////////////////////////////
    // Button Colors
    ///////////////////////////////////////////
    [Category("Button Colors")]
    [DisplayName("Background")]
    [Description("The background color for the buttons.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("BTNBGCOLOR")]
    public CPrestoColor ButtonBackgroundColor
    {
      get { return m_ButtonBackgroundColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_ButtonBackgroundColor, value, "ButtonBackgroundColor"); }
    }
    [Category("Button Colors")]
    [DisplayName("Background Hover")]
    [Description("The background color for the buttons when hovering.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("BTNBGHCOLOR")]
    public CPrestoColor ButtonBackgroundHoverColor
    {
      get { return m_ButtonBackgroundHoverColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_ButtonBackgroundHoverColor, value, "ButtonBackgroundHoverColor"); }
    }
    [Category("Button Colors")]
    [DisplayName("Text")]
    [Description("The text color for the buttons.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("BTNTEXTCOLOR")]
    public CPrestoColor ButtonTextColor
    {
      get { return m_ButtonTextColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_ButtonTextColor, value, "ButtonTextColor"); }
    }
    [Category("Button Colors")]
    [DisplayName("Text Hover")]
    [Description("The text color for the buttons when hovering.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("BTNTEXTHCOLOR")]
    public CPrestoColor ButtonTextHoverColor
    {
      get { return m_ButtonTextHoverColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_ButtonTextHoverColor, value, "ButtonTextHoverColor"); }
    }
    [Category("Button Colors")]
    [DisplayName("Border")]
    [Description("The border color for the buttons.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("BTNBORDERCOLOR")]
    public CPrestoColor ButtonBorderColor
    {
      get { return m_ButtonBorderColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_ButtonBorderColor, value, "ButtonBorderColor"); }
    }
    [Category("Button Colors")]
    [DisplayName("Border Hover")]
    [Description("The border color for the buttons when hovering.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("BTNBORDERHCOLOR")]
    public CPrestoColor ButtonBorderHoverColor
    {
      get { return m_ButtonBorderHoverColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_ButtonBorderHoverColor, value, "ButtonBorderHoverColor"); }
    }

    ///////////////////////////////////////////
    // Table Colors
    ///////////////////////////////////////////
    [Category("Table Colors")]
    [DisplayName("Table Header")]
    [Description("The background color of table headers.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("TABLEHEADBG")]
    public CPrestoColor TableHeaderColor
    {
      get { return m_TableHeaderColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_TableHeaderColor, value, "TableHeaderColor"); }
    }
    [Category("Table Colors")]
    [DisplayName("Table Row 1")]
    [Description("The background color of the first alternating table row.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("TABLEALTROW1")]
    public CPrestoColor TableAltRow1Color
    {
      get { return m_TableAltRow1Color; }
      set { SetFieldNoNull<CPrestoColor>(ref m_TableAltRow1Color, value, "TableAltRow1Color"); }
    }
    [Category("Table Colors")]
    [DisplayName("Table Row 2")]
    [Description("The background color of the second alternating table row.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("TABLEALTROW2")]
    public CPrestoColor TableAltRow2Color
    {
      get { return m_TableAltRow2Color; }
      set { SetFieldNoNull<CPrestoColor>(ref m_TableAltRow2Color, value, "TableAltRow2Color"); }
    }

    ///////////////////////////////////////////
    // Window Colors
    ///////////////////////////////////////////
    [Category("Window Colors")]
    [DisplayName("Title Text")]
    [Description("The text color of window titles.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("WINTITLECOLOR")]
    public CPrestoColor WindowTitleTextColor
    {
      get { return m_WindowTitleTextColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_WindowTitleTextColor, value, "WindowTitleTextColor"); }
    }
    [Category("Window Colors")]
    [DisplayName("Title Background")]
    [Description("The background color of window titles.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("WINTITLEBGCOLOR")]
    public CPrestoColor WindowTitleBackgroundColor
    {
      get { return m_WindowTitleBackgroundColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_WindowTitleBackgroundColor, value, "WindowTitleBackgroundColor"); }
    }
    [Category("Window Colors")]
    [DisplayName("Text")]
    [Description("The text color of window titles.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("WINDOWCOLOR")]
    public CPrestoColor WindowTextColor
    {
      get { return m_WindowTextColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_WindowTextColor, value, "WindowTextColor"); }
    }
    [Category("Window Colors")]
    [DisplayName("Background")]
    [Description("The text color of window titles.")]
    [Editor(typeof(CustomColorEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [SkinEditorPlaceholder("WINDOWBGCOLOR")]
    public CPrestoColor WindowBackgroundColor
    {
      get { return m_WindowBackgroundColor; }
      set { SetFieldNoNull<CPrestoColor>(ref m_WindowBackgroundColor, value, "WindowBackgroundColor"); }
    }

    ///////////////////////////////////////////
    // Hidden Properties - managed manually
    ///////////////////////////////////////////



    [Category("Logo")]
    [DisplayName("Logo")]
    [Description("The logo shown in the header")]
    [Browsable(false)]
    [Editor(typeof(CSkinEditorImageEditor), typeof(UITypeEditor))]
    public CSkinEditorImage Logo
    {
      get { return m_Logo; }
      set
      {
        // A null value leaves m_Logo unchanged, so the check below then reads the previous logo.
        SetFieldNoNull<CSkinEditorImage>(ref m_Logo, value, "Logo");

        // Only a logo with a non-empty file name makes the Logo property visible; an empty one
        // leaves its visibility as it was rather than hiding it. Logo carries no placeholder
        // attribute, so this setter is the only code here that shows it.
        if (Logo.ImageFile != string.Empty)
        {
          // The attribute comes from the type's TypeDescriptor property descriptors. Its flag is
          // written by reflection because BrowsableAttribute exposes no setter, and the change is
          // stored on that attribute object, not on this instance.
          BrowsableAttribute browsable = TypeDescriptor.GetProperties(GetType())["Logo"].Attributes[typeof(BrowsableAttribute)] as BrowsableAttribute;
          if (browsable != null)
          {
            BrowsableField.SetValue(browsable, true);
          }
        }
      }
    }

    [Category("Logo")]
    [DisplayName("Logo Visibility")]
    [Description("Logo Visibility")]
    [TypeConverter(typeof(VisibilityStringConverter))]
    [Browsable(false)]
    [SkinEditorPlaceholder("LOGOVISIBILITY")]
    public string LogoVisibility
    {
      get { return m_LogoVisibility; }
      set { SetFieldNoNull<string>(ref m_LogoVisibility, value, "LogoVisibility"); }
    }

    [Category("Logo")]
    [DisplayName("Logo Display")]
    [Description("Logo Display CSS property")]
    [TypeConverter(typeof(DisplayStringConverter))]
    [Browsable(false)]
    [SkinEditorPlaceholder("LOGODISPLAY")]
    public string LogoDisplay
    {
      get { return m_LogoDisplay; }
      set { SetFieldNoNull<string>(ref m_LogoDisplay, value, "LogoDisplay"); }
    }

    // Edit image style: image margin and floating
    [Category("Logo")]
    [DisplayName("Logo Alignment")]
    [Description("Logo Alignment")]
    //  Must use generic type editor for this property to work.  If not specified then the UITypeEditor defaults to editing as an enum, which we don't want.
    [Editor(typeof(String), typeof(String))]
    [Browsable(false)]
    [SkinEditorPlaceholder("LOGOALIGNEMENT:ImgFloat")]
    [SkinEditorPlaceholder("LOGOALIGNEMENT:ImgMarginRight")]
    [SkinEditorPlaceholder("LOGOALIGNEMENT:NavBarHeaderTextAlign")]
    public CSkinEditorLogoAlignment LogoAlignment // tw 41372 and 41387
    {
      get { return m_LogoAlignment; }
      set
      {
        // A null value, or one whose ToString gives "Custom", is dropped silently and the current
        // alignment stays. Placeholder writes never reach this setter, because every
        // LOGOALIGNEMENT key carries a variant and is applied through the object's indexer.
        if ((value != null) && (value.ToString() != "Custom"))
        {
          SetFieldNoNull<CSkinEditorLogoAlignment>(ref m_LogoAlignment, value, "LogoAlignment");
        }
      }
    }

    // Logo height in px: .PgFrameNavBarHeader and #PgFrameFncKeys
    [Category("Logo")]
    [DisplayName("Logo Height in px")]
    [Description("Logo Height in px")]
    //  Must use generic type editor for this property to work.  If not specified then the UITypeEditor defaults to editing as an enum, which we don't want.
    [Editor(typeof(String), typeof(String))]
    [Browsable(false)]
    [SkinEditorPlaceholder("LOGOHEIGHT:NavBarHeight")]
    [SkinEditorPlaceholder("LOGOHEIGHT:FncKeysTop")]
    [SkinEditorPlaceholder("LOGOHEIGHT:NavBarMinHeight")]
    [SkinEditorPlaceholder("LOGOHEIGHT:ImgPaddingTop")]
    [SkinEditorPlaceholder("LOGOHEIGHT:ImgPaddingBottom")]
    [SkinEditorPlaceholder("LOGOHEIGHT:NavBarContentPaddingTop")]
    [SkinEditorPlaceholder("LOGOHEIGHT:NavBarContentPaddingBottom")]
    public CSkinEditorLogoHeight LogoHeight // tw 44692
    {
      get { return m_LogoHeight; }
      set
      {
        // Uses the same filter as LogoAlignment: null and "Custom" keep the current height object.
        // Placeholder writes also bypass this setter, since every LOGOHEIGHT key is a variant key.
        if ((value != null) && (value.ToString() != "Custom"))
        {
          SetFieldNoNull<CSkinEditorLogoHeight>(ref m_LogoHeight, value, "LogoHeight");
        }
      }
    }

    #endregion

    #region INotifyPropertyChanged Members

    /// <summary>
    /// Lets subscribers veto a change, since SetFieldNoNull stores the new value only when this
    /// event returns true. With several handlers, the multicast call returns only the last
    /// handler's result.
    /// </summary>
    public event PropertyChangingEventHandler PropertyChanging;

    /// <summary>
    /// Declared here, this delegate hides System.ComponentModel's PropertyChangingEventHandler
    /// inside the class and, unlike that one, returns bool.
    /// </summary>
    public delegate bool PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);

    /// <summary>
    /// With no subscribers there is no veto, so the change goes ahead.
    /// </summary>
    protected bool OnPropertyChanging(string sProperty)
    {
      return (PropertyChanging == null) ? true : PropertyChanging(this, new PropertyChangingEventArgs(sProperty));
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raised only after the field has been assigned, so handlers read the new value.
    /// </summary>
    protected void OnPropertyChanged(string sProperty)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(sProperty));
    }

    #endregion

    #region --- Private Methods ---

    /// <summary>
    /// Reads the SkinEditorPlaceholder attributes of every public instance property of the runtime
    /// type and wraps each name in percent signs. For example, [SkinEditorPlaceholder("BGCOLOR")]
    /// on BackgroundColor adds "%BGCOLOR%" -&gt; "BackgroundColor". Passing false means attributes
    /// declared only on an overridden base property are not picked up.
    /// </summary>
    private void BuildPlaceholderMap()
    {
      Type type = this.GetType();
      PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);

      foreach (PropertyInfo property in properties)
      {
        SkinEditorPlaceholder[]
            placeholders = (SkinEditorPlaceholder[])property.GetCustomAttributes(typeof(SkinEditorPlaceholder), false);
        foreach (SkinEditorPlaceholder placeholder in placeholders)
        {
          string placeholderKey = String.Format("%{0}%", placeholder.Placeholder);
          // Add throws ArgumentException on a duplicate key, so two properties naming the same
          // placeholder make construction fail.
          m_PlaceholderPropertyMap.Add(placeholderKey, property.Name);
        }
      }
    }

    /// <summary>
    /// Hides every public property except Theme and Base from property grids by clearing their
    /// BrowsableAttribute flag; no values change and no events are raised. A property becomes
    /// visible again when SetValueByPlaceholder writes it or, for Logo, when a logo with a file
    /// name is assigned.
    /// </summary>
    public void Reset()
    {
      Type type = this.GetType();
      PropertyInfo[] properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);

      foreach (PropertyInfo property in properties)
      {
        if (property.Name == "Theme" || property.Name == "Base")
          continue;

        BrowsableAttribute browsable = TypeDescriptor.GetProperties(GetType())[property.Name].Attributes[typeof(BrowsableAttribute)] as BrowsableAttribute;
        if (browsable != null)
        {
          BrowsableField.SetValue(browsable, false);
        }
      }
    }

    #endregion

    #region --- Assist Members for SkinEditor ---

    /// <summary>
    /// Returns the value behind a placeholder, accepting the name with or without percent signs; an
    /// unknown placeholder gives null. For a variant key the property's value is indexed with the
    /// text after the colon, so %LOGOHEIGHT:NavBarHeight% returns LogoHeight's indexer result for
    /// "NavBarHeight".
    /// </summary>
    public object GetValueByPlaceholder(string sPlaceholder)
    {
      object value = null;
      // Only the first character is checked: "BGCOLOR" becomes "%BGCOLOR%", while "%BGCOLOR" stays
      // as it is and misses the map. The argument must be non-empty, because Substring throws on
      // an empty string.
      if (sPlaceholder.Substring(0, 1) != "%")
      {
        // no % sign at the beginning, add it
        sPlaceholder = String.Format("%{0}%", sPlaceholder);
      }

      if (m_PlaceholderPropertyMap.ContainsKey(sPlaceholder))
      {
        string sProperty = m_PlaceholderPropertyMap[sPlaceholder];
        PropertyInfo property = this.GetType().GetProperty(sProperty, BindingFlags.Public | BindingFlags.Instance);
        // Handles a mapped property without a getter; a property name that reflection cannot find
        // falls through and also returns null.
        if ((property != null) && (property.CanRead == false))
        {
          return null;
        }

        if (property != null)
        {
          value = property.GetValue(this, null);
          // User requests a sub item from this property?
          string sPlaceHolderVariant = ParsePlaceholderVariant(sPlaceholder);
          // A plain key such as %BGCOLOR% has no colon, so the whole property value is returned.
          if (sPlaceHolderVariant != null)
          {
            // The property's value must be non-null here, because its runtime type is used to look
            // up the indexer.
            PropertyInfo placeHolderVariantPropertyInfo = GetPlaceHolderVariantPropertyInfo(value);
            if (placeHolderVariantPropertyInfo != null)
            {
              // The variant text is passed as the indexer's single argument, and the console line
              // logs each such lookup.
              value = placeHolderVariantPropertyInfo.GetValue(value, new object[] { sPlaceHolderVariant });
              Console.WriteLine(@"[getValue] place holder: " + sPlaceholder + ", prop idx val: " + sPlaceHolderVariant + ", value: " + (value == null ? @"null" : value.ToString()));
            }
          }
        }
      }

      return value;
    }

    /// <summary>
    /// Writes a value through a placeholder and then makes the property visible in property grids;
    /// unknown keys and read-only properties are ignored without error. A plain key goes through
    /// the property's setter, so that setter's null, equality and veto rules apply. A variant key
    /// writes into the existing object through its indexer, and this class raises no
    /// PropertyChanged for it.
    /// </summary>
    public void SetValueByPlaceholder(string sPlaceholder, object Value)
    {
      // This check runs before the percent wrapping, so it matches only an argument that already
      // has percent signs, in any letter case. A bare "THEME" is wrapped below and reaches the
      // Theme setter.
      if (sPlaceholder.ToLower() == "%theme%")
        return;

      if (sPlaceholder.Substring(0, 1) != "%")
      {
        // no % sign at the beginning, add it
        sPlaceholder = String.Format("%{0}%", sPlaceholder);
      }

      if (m_PlaceholderPropertyMap.ContainsKey(sPlaceholder) == false)
        return;

      string sProperty = m_PlaceholderPropertyMap[sPlaceholder];
      PropertyInfo property = this.GetType().GetProperty(sProperty, BindingFlags.Public | BindingFlags.Instance);
      // CanWrite is checked on the mapped property itself, even for a variant key whose write
      // actually goes through the indexer.
      if ((property != null) && (property.CanWrite == false)) // property is not writable
      {
        return;
      }

      if (property != null)
      {
        // User wants to set a sub item from this property?
        string sPlaceholderVariant = ParsePlaceholderVariant(sPlaceholder);
        if (sPlaceholderVariant != null)
        {
          // If the property holds null, or its value has no indexer, the variant write is skipped,
          // but the property is still marked visible below.
          object placeHolderValue = property.GetValue(this, null);
          if (placeHolderValue != null)
          {
            PropertyInfo placeHolderVariantPropertyInfo = GetPlaceHolderVariantPropertyInfo(placeHolderValue);
            if (placeHolderVariantPropertyInfo != null)
            {
              placeHolderVariantPropertyInfo.SetValue(placeHolderValue, Value, new object[] { sPlaceholderVariant });
              Console.WriteLine(@"[setValue] place holder: " + sPlaceholder + ", prop idx val: " + sPlaceholderVariant + ", value: " + (Value == null ? @"null" : Value.ToString()));
            }
          }
        }
        else
        {
          // The setter may ignore the value (null, equal or vetoed), but the property is marked
          // visible either way.
          property.SetValue(this, Value, null);
        }

        // Base stays hidden. This comparison comes after the wrapping, so both "BASE" and "%base%"
        // match.
        if (sPlaceholder.ToLower() == "%base%")
          return;

        // Sets the BrowsableAttribute flag so the property appears in property grids; Reset clears
        // it again.
        BrowsableAttribute browsable = TypeDescriptor.GetProperties(GetType())[sProperty].Attributes[typeof(BrowsableAttribute)] as BrowsableAttribute;
        if (browsable != null)
        {
          BrowsableField.SetValue(browsable, true);
        }
      }
    }

    // Decode: get Index from i.e. %LOGOHEIGHT:NavBarHeight%-> "NavBarHeight"
    private string ParsePlaceholderVariant(string sPlaceholder)
    {
      // Returns the text between the first colon and the final character, or null when there is no
      // colon after position 0. Trace: in "%LOGOHEIGHT:NavBarHeight%" the colon is at index 11 and
      // the length is 25, so Substring(12, 24 - 12) yields "NavBarHeight". The last character is
      // dropped whatever it is, so callers pass the wrapped form.
      int iStartIndex = sPlaceholder.IndexOf(':');

      if (iStartIndex > 0)
      {
        int iInitialStart = iStartIndex + 1;
        int iLastStart = sPlaceholder.Length - 1;
        return sPlaceholder.Substring(iInitialStart, iLastStart - iInitialStart);
      }

      return null;
    }

    /// <summary>
    /// Looks up the public indexer, which C# exposes as a property named "Item", on the runtime
    /// type of Value. It returns the indexer only if it takes index parameters, so a plain property
    /// named Item gives null.
    /// </summary>
    private PropertyInfo GetPlaceHolderVariantPropertyInfo(object Value)
    {
      PropertyInfo placeHolderVariantPropertyInfo = Value.GetType().GetProperty("Item", BindingFlags.Public | BindingFlags.Instance);
      ParameterInfo[] param = placeHolderVariantPropertyInfo.GetIndexParameters();  // only an index-based property qualifies
      if (param.Length != 0)
      {
        return placeHolderVariantPropertyInfo;
      }
      return null;
    }

    /// <summary>
    /// Reports the declared type of the property behind a placeholder. It returns typeof(void), not
    /// null, when the key is unknown or the property is missing, so callers compare against void. A
    /// variant key gives the whole property's type; for example, %LOGOHEIGHT:NavBarHeight% gives
    /// CSkinEditorLogoHeight, not the indexer's element type.
    /// </summary>
    public Type GetTypeByPlaceholder(string sPlaceholder)
    {
      if (sPlaceholder.Substring(0, 1) != "%")
      {
        // no % sign at the beginning, add it
        sPlaceholder = String.Format("%{0}%", sPlaceholder);
      }

      if (m_PlaceholderPropertyMap.ContainsKey(sPlaceholder))
      {
        string sProperty = m_PlaceholderPropertyMap[sPlaceholder];
        PropertyInfo property = this.GetType().GetProperty(sProperty, BindingFlags.Public | BindingFlags.Instance);

        if (property != null)
          return property.PropertyType;
      }

      return typeof(void);
    }

    /// <summary>
    /// Shared setter helper that returns true only when the field was replaced. Order matters: null
    /// and unchanged values are rejected before PropertyChanging runs, so handlers see only real
    /// changes, and the field is assigned before PropertyChanged fires.
    /// </summary>
    protected bool SetFieldNoNull<T>(ref T field, T value, string propertyName)
    {
      if (value == null)
        return false;

      // EqualityComparer<T>.Default uses T's IEquatable<T> or Equals override when present, and
      // otherwise reference equality for classes, so assigning the same object again changes
      // nothing.
      if (EqualityComparer<T>.Default.Equals(field, value)) return false;
      // A veto returns false, leaving the field untouched and raising no PropertyChanged event.
      if (!OnPropertyChanging(propertyName)) return false;
      field = value;
      OnPropertyChanged(propertyName);
      return true;
    }

    #endregion

  }
}
