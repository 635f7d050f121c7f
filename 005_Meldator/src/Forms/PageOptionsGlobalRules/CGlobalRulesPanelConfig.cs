/*
 * Panel settings for global rules, based on CPanelConfig. They either start from defaults or copy
 * a given config's table, window, format, subfile, function-key, menu-link, data-handling and
 * polling settings. Both constructors enable customizations and clear the screen title. Attribute
 * overrides hide ScreenTitle from a property grid and show subfile and window detection in their
 * own categories through AutoFormatOptCustomRemovingConverter.
 */
using Meldator.HelperClasses.Enums;
using Meldator.HelperClasses.TypeConverters;
using System.ComponentModel;

namespace Meldator.Forms.PageOptionsGlobalRules
{
    public class CGlobalRulesPanelConfig : CPanelConfig
    {
        #region Constructors
        /// <summary>
        /// Everything other than these two settings keeps the base class defaults.
        /// </summary>
        public CGlobalRulesPanelConfig()
        {
            EnableCustomizations = true;
            ScreenTitle = null;
        }

        /// <summary>
        /// Only the properties assigned below are taken from the source config.
        /// EnableCustomizations and ScreenTitle are set to true and null whatever the source holds.
        /// </summary>
        public CGlobalRulesPanelConfig(CPanelConfig Config)
        {
            EnableCustomizations = true;
            ScreenTitle = null;

            TreatLastRowAs = Config.TreatLastRowAs;
            FunctionKey = Config.FunctionKey;
            FunctionKeyPosition = Config.FunctionKeyPosition;
            AutoTableOpt = Config.AutoTableOpt;
            AutoWindowOpt = Config.AutoWindowOpt;
            AutoFormatOpt = Config.AutoFormatOpt;
            MenuLinksFormat = Config.MenuLinksFormat;
            MenuLinksAddClass = Config.MenuLinksAddClass;

            UseStoredSubfileDetails = Config.UseStoredSubfileDetails;
            DetectSubfileOptions = Config.DetectSubfileOptions;
            HideSubfileOptions = Config.HideSubfileOptions;

            DetectFunctionKeysOnLastRow = Config.DetectFunctionKeysOnLastRow;
            FunctionKeyShowText = Config.FunctionKeyShowText;
            FindFKeysInProtectedFields = Config.FindFKeysInProtectedFields;
            FunctionKeyDetectEverywhere = Config.FunctionKeyDetectEverywhere;

            MenuLinks = Config.MenuLinks;
            DisableOutputOnly = Config.DisableOutputOnly;
            DisplayWindowAs = Config.DisplayWindowAs;

            RequireEmptySubfileInputs = Config.RequireEmptySubfileInputs;

            ScrubData = Config.ScrubData;
            ValidateData = Config.ValidateData;

            SplitConstants = Config.SplitConstants;
            AdjustLastRow = Config.AdjustLastRow;
            RetainSpaces = Config.RetainSpaces;

            // The poll interval is copied as well, so a rule panel built from page XML keeps that
            // page's interval.
            nPollInterval = Config.nPollInterval;

            FKeysPanelRows = Config.FKeysPanelRows;
        }
        #endregion
        #region Public Accessors

        /// <summary>
        /// Browsable(false) keeps the title out of a property grid, and ReadOnly(true) blocks
        /// editing where it does appear.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public override string ScreenTitle { get; set; }

        /// <summary>
        /// The converter named here controls which EAutoFormatOpt choices the grid offers for
        /// subfile detection.
        /// </summary>
        [Category("Subfile")]
        [DisplayName("Subfile Detection")]
        [Description("Selects how subfiles are to be defined on this screen.")]
        [TypeConverter(typeof(AutoFormatOptCustomRemovingConverter))]
        [ReadOnly(false)]
        public override EAutoFormatOpt AutoTableOpt { get; set; }

        [Category("Windows")]
        [DisplayName("Window Detection")]
        [Description("Selects how windows are to be defined on this screen.")]
        [TypeConverter(typeof(AutoFormatOptCustomRemovingConverter))]
        [ReadOnly(false)]
        public override EAutoFormatOpt AutoWindowOpt { get; set; }

        #endregion
    }
}
