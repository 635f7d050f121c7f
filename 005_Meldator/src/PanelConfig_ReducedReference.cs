/*
 * Holds per-screen display and detection options for a property-grid editor, where attributes give
 * each property its label, category, help text, converter or editor. Almost every option starts at
 * an Inherit value, and its ShouldSerialize<Name> method returns false while it stays there, so
 * only options set at this level are written out. Options without an Inherit state are compared
 * against a table of defaults, filled by AddDefault or copied from another config by
 * SetDefaultsFromConfig. SetNodeReadOnly locks or unlocks a property in the grid at run time.
 * PanelOptions carries a page's identity with its default and mobile customization ids and
 * descriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Design;
using Meldator.HelperClasses.Enums;
using Meldator.HelperClasses.Types;
using Meldator.HelperClasses;
using Meldator.HelperClasses.TypeConverters;
using Meldator.HelperClasses.TypeEditors;

namespace Meldator
{
    /// <summary>
    /// Each enum option uses its own Inherit member as its unset state; the constructor assigns it
    /// and the matching ShouldSerialize method tests for it.
    /// </summary>
    public class CPanelConfig
    {
        public const string INHERIT_KEYWORD = "Inherit";
        /// <summary>
        /// Keyed by property name and read by ShouldSerialize and GetDefaultValue; Dictionary.Add
        /// throws on a repeated key, so SetDefaultsFromConfig clears the table before refilling it.
        /// </summary>
        private Dictionary<string, object> m_dDefaults = new Dictionary<string, object>();

        /// <summary>
        /// Sets every enum option to Inherit so a new config defers all of them; ScreenTitle is
        /// left null and EnableCustomizations false.
        /// </summary>
        public CPanelConfig()
        {
            TreatLastRowAs = ETreatLastRowAs.Inherit;
            FunctionKey = EFunctionKeyOpt.Inherit;
            FunctionKeyPosition = EFunctionKeyPosition.Inherit;

            AutoTableOpt = EAutoFormatOpt.Inherit;
            AutoWindowOpt = EAutoFormatOpt.Inherit;

            AutoFormatOpt = EAutoFormatting.Inherit;
            
            MenuLinksFormat = EMenuLinksFormat.Inherit;
            MenuLinksAddClass = EMenuLinksAddClass.Inherit;

            UseStoredSubfileDetails = EToggleStatusWithInherit.Inherit;
            DetectSubfileOptions = EToggleStatusWithInherit.Inherit;
            HideSubfileOptions = EToggleStatusWithInherit.Inherit;
                        
            DetectFunctionKeysOnLastRow = EToggleStatusWithInherit.Inherit;
            FunctionKeyShowText = EToggleStatusWithInherit.Inherit;
            FindFKeysInProtectedFields = EToggleStatusWithInherit.Inherit;
            FunctionKeyDetectEverywhere = EToggleStatusWithInherit.Inherit;

            MenuLinks = EToggleStatusWithInherit.Inherit;

            DisableOutputOnly = EToggleStatusWithInherit.Inherit;

            DisplayWindowAs = EDisplayWindowAs.Inherit;
            
            RequireEmptySubfileInputs = EToggleStatusWithInherit.Inherit;

            ScrubData = EToggleStatusWithInherit.Inherit;
            ValidateData = EToggleStatusWithInherit.Inherit;

            SplitConstants = EToggleStatusWithInherit.Inherit;
            AdjustLastRow = EToggleStatusWithInherit.Inherit;

            RetainSpaces = EToggleStatusWithInherit.Inherit;

            // Both CUShortWithInherit values are created per instance so their ShouldSerialize
            // methods have an object whose Inherit member they can read.
            nPollInterval = new CUShortWithInherit();
            FKeysPanelRows = new CUShortWithInherit();
        }

        /// <summary>
        /// Without a Category attribute a property grid lists this option under its default group.
        /// </summary>
        [
            DisplayName("Treat Last Row As"),
            Description("The last row of the screen can be treated as a regular row or as a message subfile.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public ETreatLastRowAs TreatLastRowAs { get; set; }
        /// <summary>
        /// Serializers and designers that follow the ShouldSerialize&lt;Name&gt; pattern skip the
        /// property when this returns false, so an Inherit value is left out and the setting falls
        /// through to the inherited one.
        /// </summary>
        public bool ShouldSerializeTreatLastRowAs() { return TreatLastRowAs != ETreatLastRowAs.Inherit; }

        #region Function Keys

        [
            Category("Function Keys"),
            DisplayName("Detect Function Keys On Last Row"),
            Description("Function keys will be detected and displayed on the last row.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit DetectFunctionKeysOnLastRow { get; set; }
        public bool ShouldSerializeDetectFunctionKeysOnLastRow() { return DetectFunctionKeysOnLastRow != EToggleStatusWithInherit.Inherit; }

        [
            Category("Function Keys"),
            DisplayName("Display Type"),
            Description("The format to display Function Key options in.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EFunctionKeyOpt FunctionKey { get; set; }
        public bool ShouldSerializeFunctionKey() { return FunctionKey != EFunctionKeyOpt.Inherit; }

        [
            Category("Function Keys"),
            DisplayName("Position"),
            Description("Position of function keys on the screen.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EFunctionKeyPosition FunctionKeyPosition { get; set; }
        public bool ShouldSerializeFunctionKeyPosition() { return FunctionKeyPosition != EFunctionKeyPosition.Inherit; }

        [
            Category("Function Keys"),
            DisplayName("Show Function Key Value"),
            Description("Controls visibility of the Key Value (e.g. F=#).")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit FunctionKeyShowText { get; set; }
        public bool ShouldSerializeFunctionKeyShowText() { return FunctionKeyShowText != EToggleStatusWithInherit.Inherit; }

        #endregion

        [
            Category("Subfile"),
            DisplayName("Subfile Detection"),
            Description("Selects how subfiles are to be defined on this screen.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public virtual EAutoFormatOpt AutoTableOpt { get; set; }
        /// <summary>
        /// AutoTableOpt is virtual, so this test reads whatever an overriding getter returns.
        /// </summary>
        public bool ShouldSerializeAutoTableOpt() { return AutoTableOpt != EAutoFormatOpt.Inherit; }

        [
            Category("Subfile"),
            DisplayName("Use Stored Subfile Details"),
            Description("Defines whenever we should load subfile details from the database.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit UseStoredSubfileDetails { get; set; }
        public bool ShouldSerializeUseStoredSubfileDetails() { return UseStoredSubfileDetails != EToggleStatusWithInherit.Inherit; }

        [
            DisplayName("Auto Formatting"),
            Description("Options for automatically formatting the alignment of screen elements.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EAutoFormatting AutoFormatOpt { get; set; }
        public bool ShouldSerializeAutoFormatOpt() { return AutoFormatOpt != EAutoFormatting.Inherit; }

        /// <summary>
        /// Browsable(false) keeps this string form out of the grid; it exposes AutoFormatOpt as the
        /// codes "Y", "Right" and "N".
        /// </summary>
        [
			Browsable(false),
            ReadOnly(false)
        ]
        public string sAutoFormatOpt
        {
            get
            {
                // Left maps to "Y" and Right to "Right"; None, Inherit and any other value all
                // read as "N".
                switch (AutoFormatOpt)
                {
                    case EAutoFormatting.Left: return "Y";
                    case EAutoFormatting.Right: return "Right";
                    default: return "N";
                }
            }
            set
            {
                // Matching is exact and case-sensitive: "Y" gives Left, "Right" gives Right, and
                // anything else ("N", "y", null) gives None. Inherit read out as "N" therefore
                // comes back as None, not Inherit.
                switch (value)
                {
                    case "Y": AutoFormatOpt = EAutoFormatting.Left; break;
                    case "Right": AutoFormatOpt = EAutoFormatting.Right; break;
                    default: AutoFormatOpt = EAutoFormatting.None; break;
                }
            }
        }
        /// <summary>
        /// The method name is ShouldSerialize followed by sAutoFormatOpt, so the pattern binds it
        /// to the string property. The value is written unless it equals the default recorded under
        /// "sAutoFormatOpt".
        /// </summary>
        public bool ShouldSerializesAutoFormatOpt() { return ShouldSerialize("sAutoFormatOpt", sAutoFormatOpt); }

        [
            DisplayName("Polling Interval (sec)"),
            Description("Polling Interval (the number of seconds between polls)."),
            Editor(typeof(CUShortWithInheritUITypeEditor), typeof(UITypeEditor))
        ]
        [ReadOnly(false)]
        public CUShortWithInherit nPollInterval { get; set; }
        /// <summary>
        /// CUShortWithInherit carries its own Inherit flag, so this reads the flag instead of
        /// comparing with an enum member; a null value assigned to the property makes this throw.
        /// </summary>
        public bool ShouldSerializenPollInterval() { return !nPollInterval.Inherit; }

        #region Function Keys

        [
            Category("Function Keys"),
            DisplayName("Search In Protected Fields"),
            Description("Determines if Presto will search protected fields for function keys.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit FindFKeysInProtectedFields { get; set; }
        public bool ShouldSerializeFindFKeysInProtectedFields() { return FindFKeysInProtectedFields != EToggleStatusWithInherit.Inherit; }

        [
            Category("Function Keys"),
            DisplayName("Function Key Panel Rows (from bottom)"),
            Description("The number of rows (from bottom) that functions keys will be detected in."),
            Editor(typeof(CUShortWithInheritUITypeEditor), typeof(UITypeEditor))
        ]
        [ReadOnly(false)]
        public CUShortWithInherit FKeysPanelRows { get; set; }
        /// <summary>
        /// Same flag test as nPollInterval; it depends on FKeysPanelRows being non-null, as the
        /// constructor leaves it.
        /// </summary>
        public bool ShouldSerializeFKeysPanelRows() { return !FKeysPanelRows.Inherit; }

        [
            Category("Function Keys"),
            DisplayName("Detect Everywhere"),
            Description("Detect function either everywhere or only inside of the function keys panel.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit FunctionKeyDetectEverywhere { get; set; }
        public bool ShouldSerializeFunctionKeyDetectEverywhere() { return FunctionKeyDetectEverywhere != EToggleStatusWithInherit.Inherit; }

        #endregion

        [
            DisplayName("Bypass Output Only"),
            Description("If set on, this screen will automatically be bypassed when it is output only")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit DisableOutputOnly { get; set; }
        public bool ShouldSerializeDisableOutputOnly() { return DisableOutputOnly != EToggleStatusWithInherit.Inherit; }

        #region Menu Links

        [
            Category("Menu Links"),
            DisplayName("Detect Menu Links"),
            Description("Convert menu options to URL links automatically.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit MenuLinks { get; set; }
        public bool ShouldSerializeMenuLinks() { return MenuLinks != EToggleStatusWithInherit.Inherit; }

        [
            Category("Menu Links"),
            DisplayName("Menu Links Format"),
            Description("Defines how menu links will be displayed.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        public EMenuLinksFormat MenuLinksFormat { get; set; }
        public bool ShouldSerializeMenuLinksFormat() { return MenuLinksFormat != EMenuLinksFormat.Inherit; }

        #endregion

        #region Windows

        [
            Category("Windows"),
            DisplayName("Window Detection"),
            Description("Selects how windows are to be defined on this screen.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public virtual EAutoFormatOpt AutoWindowOpt { get; set; }
        /// <summary>
        /// AutoWindowOpt is virtual like AutoTableOpt, so an override's value is what gets tested.
        /// </summary>
        public bool ShouldSerializeAutoWindowOpt() { return AutoWindowOpt != EAutoFormatOpt.Inherit; }

        [
            Category("Windows"),
            DisplayName("Display As"),
            Description("Defines how windows is displayed.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        public EDisplayWindowAs DisplayWindowAs { get; set; }
        public bool ShouldSerializeDisplayWindowAs() { return DisplayWindowAs != EDisplayWindowAs.Inherit; }
        #endregion

        [
            Category("Menu Links"),
            DisplayName("Menu Links Style"),
            Description("Defines style of menu links.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        public EMenuLinksAddClass MenuLinksAddClass { get; set; }
        public bool ShouldSerializeMenuLinksAddClass() { return MenuLinksAddClass != EMenuLinksAddClass.Inherit; }

        [
            Category("Subfile"),
            DisplayName("Detect Subfile Options"),
            Description("Detect subfile options and display as a flyout menu.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit DetectSubfileOptions { get; set; }
        public bool ShouldSerializeDetectSubfileOptions() { return DetectSubfileOptions != EToggleStatusWithInherit.Inherit; }

        [
            Category("Subfile"),
            DisplayName("Hide Subfile Options"),
            Description("Hide subfile options.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit HideSubfileOptions { get; set; }
        public bool ShouldSerializeHideSubfileOptions() { return HideSubfileOptions != EToggleStatusWithInherit.Inherit; }

        [
            Category("Subfile"),
            DisplayName("Require Empty Subfile Inputs"),
            Description("Use the first column with an empty subfile input for the flyouts. If disabled, will always use the first column with subfile inputs.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit RequireEmptySubfileInputs { get; set; }
        public bool ShouldSerializeRequireEmptySubfileInputs() { return RequireEmptySubfileInputs != EToggleStatusWithInherit.Inherit; }

        [
            DisplayName("Scrub Data"),
            Description("Scrub input/output data to protect aginst xss attacks.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit ScrubData { get; set; }
        public bool ShouldSerializeScrubData() { return ScrubData != EToggleStatusWithInherit.Inherit; }

        [
            DisplayName("Validate Data"),
            Description("Validate input/output data to protect against corrupted data.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit ValidateData { get; set; }
        public bool ShouldSerializeValidateData() { return ValidateData != EToggleStatusWithInherit.Inherit; }

        [
            DisplayName("SplitConstants"),
            Description("Split long constants into separate elements.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit SplitConstants { get; set; }
        public bool ShouldSerializeSplitConstants() { return SplitConstants != EToggleStatusWithInherit.Inherit; }

        [
            DisplayName("Screen Title"),
            Description("Set the current screen's title.")
        ]
        [ReadOnly(false)]
        public virtual string ScreenTitle { get; set; }
        /// <summary>
        /// ScreenTitle has no Inherit state, so it is written unless a recorded default equals it;
        /// for example, default "Orders" with current "Orders" returns false and the title is
        /// omitted.
        /// </summary>
        public bool ShouldSerializeScreenTitle() { return ShouldSerialize("ScreenTitle", ScreenTitle); }

        [
            Browsable(false),
            ReadOnly(false)
        ]
        public bool EnableCustomizations { get; set; }
        /// <summary>
        /// The bool is boxed on the way in, and Object.Equals compares boxed bools by value, so a
        /// recorded false against a current false returns false.
        /// </summary>
        public bool ShouldSerializeEnableCustomizations() { return ShouldSerialize("EnableCustomizations", EnableCustomizations); }

        [
            DisplayName("Adjust Last Row"),
            Description("Adjusts row 24 (27 on 132 column screens) moving it up if the rows directly above are empty.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit AdjustLastRow { get; set; }
        public bool ShouldSerializeAdjustLastRow() { return AdjustLastRow != EToggleStatusWithInherit.Inherit; }

        [
            DisplayName("Retain Spaces in Fields"),
            Description("Retain spaces in the fields to mimic green screen behavior.")
        ]
        [TypeConverter(typeof(PanelConfigEnumConverter))]
        [ReadOnly(false)]
        public EToggleStatusWithInherit RetainSpaces { get; set; }
        public bool ShouldSerializeRetainSpaces() { return RetainSpaces != EToggleStatusWithInherit.Inherit; }

        /// <summary>
        /// MemberwiseClone is shallow: the clone shares m_dDefaults with this config, so
        /// ClearDefaults or AddDefault on either one affects both, and reference-typed property
        /// values are shared as well.
        /// </summary>
        public CPanelConfig CloneConfig()
        {
            return MemberwiseClone() as CPanelConfig;
        }
        /// <summary>
        /// sNode must be an exact property name of the runtime type, or the descriptor lookup
        /// yields null and the next line throws; bDisable true makes the property read-only in the
        /// grid.
        /// </summary>
        public void SetNodeReadOnly(string sNode, bool bDisable)
        {
            PropertyDescriptor propDesc = TypeDescriptor.GetProperties(GetType())[sNode];
            // The attribute comes from the type's descriptor rather than from this object, so the
            // change applies to that property for every instance of the type.
            ReadOnlyAttribute attrib = (ReadOnlyAttribute)propDesc.Attributes[typeof(ReadOnlyAttribute)];
            // Relies on the private field name inside the framework's ReadOnlyAttribute (Mono's
            // keeps it in the property's backing field). If that field is absent, GetField returns
            // null and SetValue throws.
            (attrib.GetType().GetField("isReadOnly", BindingFlags.NonPublic | BindingFlags.Instance)
                ?? attrib.GetType().GetField("<IsReadOnly>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance)).SetValue(attrib, bDisable);
        }

        public void ClearDefaults() { m_dDefaults.Clear(); }
        /// <summary>
        /// Throws ArgumentException if sProperty already has a default; call ClearDefaults first to
        /// replace an entry.
        /// </summary>
        public void AddDefault(string sProperty, object oDefault) { m_dDefaults.Add(sProperty, oDefault); }
        /// <summary>
        /// Records every public property value of DefaultConfig's runtime type, keyed by name,
        /// after clearing the table. Reference-typed values are stored by reference. The enum and
        /// CUShortWithInherit ShouldSerialize methods test Inherit and never consult this table.
        /// </summary>
        public void SetDefaultsFromConfig(CPanelConfig DefaultConfig)
        {
            ClearDefaults();
            foreach (PropertyInfo prop in DefaultConfig.GetType().GetProperties())
            {
                string sProp = prop.Name;
                // Looking the property up again by name returns the same property; GetValue with a
                // null index reads it as a non-indexed property.
                object oValue = DefaultConfig.GetType().GetProperty(prop.Name).GetValue(DefaultConfig, null);
                AddDefault(sProp, oValue);
            }
        }
        /// <summary>
        /// Returns true when no default was recorded for sProperty or when the current value
        /// differs by Object.Equals, and false only for a recorded value that is equal.
        /// </summary>
        private bool ShouldSerialize(string sProperty, object oCurrentValue)
        {
            if (!m_dDefaults.ContainsKey(sProperty)) { return true; }
            if (!Object.Equals(m_dDefaults[sProperty], oCurrentValue)) { return true; }
            return false;
        }
        /// <summary>
        /// Returns null both when no default was recorded and when the recorded default is itself
        /// null, so a caller cannot tell the two cases apart.
        /// </summary>
        public object GetDefaultValue(string sProperty)
        {
            if (!m_dDefaults.ContainsKey(sProperty)) { return null; }
            return m_dDefaults[sProperty];
        }
    }

	/// <summary>
	/// Groups a page's identity, description and screen data with the id and description of its
	/// HTML, JavaScript and transformation customizations, once for the default version and once
	/// for the mobile version.
	/// </summary>
	public class PanelOptions
    {
        public CPageID PageId { get; set; }
        public string PageDescription { get; set; }
        public string PageCustomizations { get; set; }
        public string MobilePageCustomizations { get; set; }
        public int ScreenWidth { get; set; }
        public string RawScreen { get; set; }

        //Default Version
        public int nHtmlId { get; set; }
        public int nJsId { get; set; }
        public int nTransformationId { get; set; }
        public bool bEnabled { get; set; }

        public string sHtmlDescription { get; set; }
        public string sJsDescription { get; set; }
        public string sTransformationDescription { get; set; }

        //MobileVersion
        public int nMobileHtmlId { get; set; }
        public int nMobileJsId { get; set; }
        public int nMobileTransformationId { get; set; }
        public bool bMobileEnabled { get; set; }

        public string sMobileHtmlDescription { get; set; }
        public string sMobileJsDescription { get; set; }
        public string sMobileTransformationDescription { get; set; }

        public bool IsOa { get; set; }
        public bool IsDefaultCustFound { get; set; }
        public bool IsMobileCustFound { get; set; }
        public string DisplayFile { get; set; }

        /// <summary>
        /// Starts every id at 0 and every string at String.Empty, so readers need no null checks on
        /// them; bEnabled and bMobileEnabled keep their default of false.
        /// </summary>
        public PanelOptions(CPageID Page)
        {
            PageId = Page;
            nHtmlId = 0;
            nJsId = 0;
            nTransformationId = 0;
            ScreenWidth = 0;
            sHtmlDescription = String.Empty;
            sJsDescription = String.Empty;
            sTransformationDescription = String.Empty;
            PageCustomizations = String.Empty;
            MobilePageCustomizations = String.Empty;
            PageDescription = String.Empty;
            RawScreen = String.Empty;
            IsOa = false;
            IsDefaultCustFound = false;
            IsMobileCustFound = false;
            DisplayFile = String.Empty;

            nMobileHtmlId = 0;
            nMobileJsId = 0;
            nMobileTransformationId = 0;

            sMobileHtmlDescription = String.Empty;
            sMobileJsDescription = String.Empty;
            sMobileTransformationDescription = String.Empty;
        }
    }
}
