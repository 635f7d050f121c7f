using System;
using Microsoft.Win32;

namespace Meldator
{
    /// <summary>
    /// Remembers, per feature, the application version that last applied the feature's first-run
    /// change. The version is kept in the current user's registry next to the licence key store.
    /// </summary>
    public class FeatureVersion
    {
        private const string FEATURE_VERSIONS_KEY = @"Software\Esdi\Presto\FeatureVersions";

        private string m_sFeature;

        public FeatureVersion(string sFeature)
        {
            m_sFeature = sFeature;
        }

        /// <summary>
        /// True when the stored version of the feature is exactly sVersion; false when none is
        /// stored or the registry cannot be read.
        /// </summary>
        public bool IsEqual(string sVersion)
        {
            try
            {
                using (RegistryKey Key = Registry.CurrentUser.OpenSubKey(FEATURE_VERSIONS_KEY))
                {
                    if (Key != null)
                    {
                        return (Key.GetValue(m_sFeature) as string) == sVersion;
                    }
                }
            }
            catch (System.Security.SecurityException) { }
            catch (UnauthorizedAccessException) { }

            return false;
        }

        public void SetVersion(string sVersion)
        {
            try
            {
                using (RegistryKey Key = Registry.CurrentUser.CreateSubKey(FEATURE_VERSIONS_KEY))
                {
                    if (Key != null)
                        Key.SetValue(m_sFeature, sVersion, RegistryValueKind.String);
                }
            }
            // Don't fail if the registry cannot be written; the check then runs again next start.
            catch (System.Security.SecurityException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
