/*
 * Adjusts loaded settings according to the stored LastUpgrade. A config that was never upgraded
 * (0) keeps identities unpaneled, and one below 8.0 gets them paneled. LastUpgrade then becomes
 * the larger of the app's major.minor version and the stored value floored at 6.2, and the config
 * is saved.
 */
using System;
using System.Globalization;

namespace Meldator
{
    public static class Upgrader
    {
        public static void PerformUpgrade()
        {
            double dLastUpgradeVersion = CIdeConfigManager.LoadedConfig.LastUpgrade;
            if (dLastUpgradeVersion == 0)
            {
                CIdeConfigManager.LoadedConfig.PanelIdentities = false;
            }
            else if (dLastUpgradeVersion < 8.000)
            {
                CIdeConfigManager.LoadedConfig.PanelIdentities = true;
            }
            if (dLastUpgradeVersion < 6.2)
            {
                dLastUpgradeVersion = 6.2;
            }
            // Example: a stored 7.5 with version "9.1.x" sets PanelIdentities to true and
            // LastUpgrade to 9.1.
            double dMeldatorVersion = double.Parse(CUtilityApi.sVersionShort, CultureInfo.InvariantCulture);
            CIdeConfigManager.LoadedConfig.LastUpgrade = Math.Max(dMeldatorVersion, dLastUpgradeVersion);
            CIdeConfigManager.SetChanged();
            CIdeConfigManager.SaveConfig();
        }
    }
}
