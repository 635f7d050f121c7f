using System.Windows.Forms;
using System.Xml;

namespace Meldator.Forms.PageOptionsGlobalRules.Helpers
{
    public class CGlobalRuleFactory
    {
        public static ListViewItem CreateGlobalRuleListItem(int nIndex, CGlobalRule Rule)
        {
            // Tag holds the list index, not the rule, so it goes stale when rules are moved or
            // deleted and the list must be rebuilt.
            ListViewItem Item = new ListViewItem()
            {
                Tag = nIndex,
                Checked = Rule.Enabled,
                ToolTipText = "Toggle Rule"
            };
            // Clearing also removes the first subitem, which backs the item's Text, so the
            // DisplayName added here becomes the first column.
            Item.SubItems.Clear();
            Item.SubItems.Add(Rule.DisplayName);

            return Item;
        }

        /// <summary>
        /// New rules start enabled with OR logic, so any one criterion matching is enough.
        /// </summary>
        public static CGlobalRule CreateNewGlobalRule()
        {
            return new CGlobalRule()
            {
                Enabled = true,
                FilterLogic = "OR"
            };
        }

        /// <summary>
        /// Creates a CGlobalRulesPanelConfig settings object from a given XmlDocument object
        /// and sets the config's default settings from the PageOptionsPanel.
        /// </summary>
        /// <param name="PageContents"> XmlDocument panel settings, will use the default CGlobalRulesPanelConfig instance if not provided. </param>
        /// <returns> CGlobalRulesPanelConfig </returns>
        public static CGlobalRulesPanelConfig CreateGlobalRulePanelConfig(XmlDocument PageContents = null)
        {
            CGlobalRulesPanelConfig Config;
            if (PageContents == null)
                Config = new CGlobalRulesPanelConfig();
            else
                Config = new CGlobalRulesPanelConfig(PanelConfigManager.GetConfigFromXml(PageContents));

            // Runs after the copy, so the panel defaults are applied on top of the copied values.
            Config.SetDefaultsFromConfig(PanelConfigManager.DefaultConfig);

            return Config;
        }
    }
}
