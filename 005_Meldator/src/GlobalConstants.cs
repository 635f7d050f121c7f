/*
 * Shared constants and enums for the editor's windows, menus and server statuses. The strings are
 * const, so the compiler copies each value into every place that uses it, and another assembly
 * sees a changed value only after it is rebuilt. Where an enum member has no written number, it
 * counts up from zero in declaration order, so inserting a member shifts every later value.
 */
namespace Meldator
{
  public static class CGlobalConstants
  {
    /// <summary>
    /// A &amp; in a WinForms menu caption marks the next letter as the underlined access key, which
    /// is why the menu-bar labels carry one and the matching window labels repeat the text without
    /// it.
    /// </summary>
    public const string ACTIVE_PAGE_MENU_BAR_LABEL = "&Active Page";
    public const string ACTIVE_PAGE_WINDOW_LABEL = "Active Page";
    public const string PAGE_OPTIONS_MENU_BAR_LABEL = "Page &Customizations";
    public const string PAGE_OPTIONS_LABEL = "Page Customizations";
    public const string AUTOLOGIN_MENU_BAR_LABEL = "A&uto Logins";
    public const string AUTOLOGIN_LABEL = "Auto Logins";
    public const string VISUAL_EDITOR_LABEL = "Visual Editor";
    public const string PROPERTIES_TOOLTIP_LABEL = "Element Properties";
    public const string PROPERTIES_MENU_BAR_LABEL = "&Element Properties";
    public const string PROPERTIES_WINDOW_LABEL = "Properties";
    public const string GREEN_SCREEN_MENU_BAR_LABEL = "&Green Screen";
    public const string GREEN_SCREEN_WINDOW_LABEL = "Green Screen";
    public const string MANAGE_PAGES_MENU_BAR_LABEL = "&Pages";
    public const string MANAGE_PAGES_WINDOW_LABEL = "Manage Pages";
    public const string PAGE_IDENTITIES_MENU_BAR_LABEL = "Page &Identities";
    public const string PAGE_IDENTITIES_WINDOW_LABEL = "Page Identities";

    public const string MAIN_TOOLSTRIP_UNIQUE = "main";
    public const string PAGEDESCRIPTION_TOOLSTRIP_UNIQUE = "pagedescription";

    public const string ACTIVE_PAGE_CONTEXT = "activepage";
    public const string VISUAL_EDITOR_CONTEXT = "visualeditor";
    public const string GREEN_SCREEN_CONTEXT = "greenscreen";
    public const string IDENTITIES_CONTEXT = "identities";
    public const string CUSTOMIZATION_CONTEXT = "customization";
    public const string JAVASCRIPT_CONTEXT = "javascript";
    public const string GENERIC_IFS_CONTEXT = "genericifs";
    public const string SETTINGS_CONTEXT = "settings";
    public const string SIMPLE_CONTEXT = "simple";

    /// <summary>
    /// These keys mix plain lowercase words with underscore, slash and camel-cased forms
    /// (to_object, css/size, tagName), so each must be matched by its exact text.
    /// </summary>
    public const string ELEMENTPROPERTY_ROW = "row";
    public const string ELEMENTPROPERTY_COL = "col";
    public const string ELEMENTPROPERTY_ID = "id";
    public const string ELEMENTPROPERTY_VROW = "vrow";
    public const string ELEMENTPROPERTY_VCOL = "vcol";
    public const string ELEMENTPROPERTY_GROW = "grow";
    public const string ELEMENTPROPERTY_GCOL = "gcol";
    public const string ELEMENTPROPERTY_GWIDTH = "gwidth";
    public const string ELEMENTPROPERTY_GORDER = "gorder";
    public const string ELEMENTPROPERTY_TO_OBJECT = "to_object";
    public const string ELEMENTPROPERTY_SIZE = "css/size";
    public const string ELEMENTPROPERTY_WIDTH = "width";
    public const string ELEMENTPROPERTY_HEIGHT = "height";
    public const string ELEMENTPROPERTY_VISIBILITY = "visibility";
    public const string ELEMENTPROPERTY_VALUE = "value";
    public const string ELEMENTPROPERTY_ADJUSTPOSITION = "adjpos";
    public const string ELEMENTPROPERTY_TAGNAME = "tagName";
    public const string ELEMENTPROPERTY_APPLY_TO = "apply_to";
    public const string ELEMENTPROPERTY_LAYER = "layer";

    public const string PROPERTYTYPE_POINT = "point";
    public const string PROPERTYTYPE_SIZE = "size";
    public const string PROPERTYTYPE_COLOR = "color";
    public const string PROPERTYTYPE_OPTION = "option";
    public const string PROPERTYTYPE_SQL = "sql";
    public const string PROPERTYTYPE_IMAGE = "image";

    /// <summary>
    /// Nested in the static class, so it is reached as CGlobalConstants.EWindowType or through a
    /// using static directive; values run from 0 for WINDOWTYPE_PAGE_OPTIONS to 9 for
    /// WINDOWTYPE_TRANSFORMATIONS.
    /// </summary>
    public enum EWindowType
    {
      WINDOWTYPE_PAGE_OPTIONS,
      WINDOWTYPE_IDENTITIES,
      WINDOWTYPE_GREEN_SCREEN,
      WINDOWTYPE_PROPERTIES,
      WINDOWTYPE_PALETTE,
      WINDOWTYPE_PAGE_SUMMARY,
      WINDOWTYPE_PAGE_HTML,
      WINDOWTYPE_CONSOLE,
      WINDOWTYPE_CODESNIPPETS,
      WINDOWTYPE_TRANSFORMATIONS
    }
  }
  /// <summary>
  /// Every value is written out: 0 to 24 form an unbroken run, then 100 to 102, 200 and 1313.
  /// Casting an integer to this enum keeps its meaning regardless of member order, and an integer
  /// with no member still casts without error but matches no name.
  /// </summary>
  public enum ChangeManagementStatusCode
  {
    SUCCESS = 0,
    UNKNOWN_ERROR = 1,
    EXPORT_RELATED_SCREENS_FOUND = 2,
    EXPORT_NOFILE = 3,
    EXPORT_WRITE_FAILED = 4,
    IMPORT_NOFILE = 5,
    IMPORT_READ_FAILED = 6,
    IMPORT_PARSE_FAILED = 7,
    IMPORT_HASHSETTINGS_NOMATCH = 8,
    IMPORT_IDENTITIES_FAILED = 9,
    IMPORT_SCREEN_FAILED = 10,
    IMPORT_CUSTOMPAGE_FAILED = 11,
    IMPORT_CUSTOMJAVASCRIPT_FAILED = 12,
    IMPORT_TRANSFORMATIONS_FAILED = 13,
    IMPORT_OPTIONS_FAILED = 14,
    IMPORT_CONFIG_FAILED = 15,
    INITIALIZATION_ERROR = 16,
    DATABASE_ERROR = 17,
    /// <summary>
    /// Declared before IMPORT_MACROS_FAILED yet given the higher number, 19; lookups by value do
    /// not depend on this order.
    /// </summary>
    EXPORT_MACROS_FAILED = 19,
    IMPORT_MACROS_FAILED = 18,
    IMPORT_TABLE_VALIDATION_FAILED = 20,
    IMPORT_PANELOPTIONS_FAILED = 21,
    IMPORT_VERSION_NOMATCH = 22,
    IMPORT_CUSTOM_FAILED = 23,
    IMPORT_DUPLICATE_CUSTOMIZATION_NAMES = 24,
    IMPORT_UPLOAD_FAILED = 100,
    EXPORT_DOWNLOAD_FAILED = 101,
    EXPORT_TIMEOUT = 102,
    FAILED_NOT_SUPPORTED = 1313,
    CANCELLED = 200,
  }

  /// <summary>
  /// None is last, so default(ECustomizationType) is Html, not None.
  /// </summary>
  public enum ECustomizationType
  {
    Html, // 0
    Javascript, // 1
    Transformation, //2
    PageOptions, // 3
    None // 4
  }


  /// <summary>
  /// Default is first, so it is also the value of any unset field of this type.
  /// </summary>
  public enum EErrorHandling
  {
    Default,
    Dialog,
    Ignore
  }

  /// <summary>
  /// Values are character codes, as the notes on H and J show, so (char)EPageListType.HTML is 'H'.
  /// </summary>
  public enum EPageListType
  {
    SCREENS = 65,
    HTML = 72, // H
    JAVASCRIPT = 74 // J
  }

  /// <summary>
  /// Holds the same fifteen names in the same order as Exodus.eConvStatus, so each name has the
  /// same integer in both; ACTIVE is 0 and therefore the default.
  /// </summary>
  public enum EPrestoConvStatus
  {
    ACTIVE,
    INACTIVE,
    EXIT,
    LEVELCHECK,
    EXPCODE,
    BAD_USRPASS,
    TIMEOUT,
    LOCKED,
    CONN_ERROR,
    GEN_ERROR,
    INIT_ERROR,
    UNAVAILABLE,
    CANCELLED,
    DEVICE_ERROR,
    SYS_ERROR
  }

  public enum EScreenType
  {
    Panel,
    Window
  }

  public enum EVTEmulator
  {
    None,
    File,
    Webfacing
  }
}
