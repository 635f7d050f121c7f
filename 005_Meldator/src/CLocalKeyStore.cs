using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Meldator
{
    /// <summary>
    /// Keeps one string value per server name under a per-user registry key, with the server name
    /// as the value name.
    /// </summary>
    public static class CLocalKeyStore
    {
        #region Public API methods
        /// <summary>
        /// update local key store
        /// </summary>
        /// <param name="sKey">updated key value</param>
        /// <param name="sName">updated server name</param>
        public static void UpdateLocalKeyStore( string sName, string sKey )
        {
            try
            {
                // Opened for writing so SetValue can replace a value; saving an existing server
                // name overwrites its key rather than adding a second entry.
                using ( RegistryKey lksKey = Registry.CurrentUser.OpenSubKey( @"Software\Esdi\Presto\Licenses", true ) )
                {
                    // Create key if none exists
                    if ( lksKey == null )
                    {
                        // CreateSubKey also creates any missing parent keys along the path.
                        using ( RegistryKey updatedLksKey = Registry.CurrentUser.CreateSubKey( @"Software\Esdi\Presto\Licenses", RegistryKeyPermissionCheck.ReadWriteSubTree ) )
                        {
                            if ( updatedLksKey != null )
                                updatedLksKey.SetValue( sName, sKey, RegistryValueKind.String );
                        }
                    }
                    else
                        lksKey.SetValue( sName, sKey, RegistryValueKind.String );
                }
            }
            // Don't fail if any of the security or key values errors
            catch ( ArgumentNullException ) { }
            catch ( ArgumentException ) { }
            catch ( ObjectDisposedException ) { }
            catch ( System.Security.SecurityException ) { }
        }

        /// <summary>
        /// return a list of key names
        /// </summary>
        /// <returns>Key names</returns>
        public static List<ServerLicense> RetrieveLocalKeyStore()
        {
            List<ServerLicense> keyList = new List<ServerLicense>();

            try
            {
                using ( RegistryKey lksKey = Registry.CurrentUser.OpenSubKey( @"Software\Esdi\Presto\Licenses" ) )
                {
                    if ( lksKey != null )
                    {
                        // Get all values on our subkey
                        string[] keyValues = lksKey.GetValueNames();

                        // Loop through & populate our list
                        foreach ( string value in keyValues )
                        {
                            // Value names are unique within a registry key, so the list never
                            // holds two licenses for the same server.
                            ServerLicense newKey = new ServerLicense( value, (string)lksKey.GetValue( value ) );
                            keyList.Add( newKey );
                        }
                    }
                }
            }
            // Don't fail if any of the security or key values errors
            catch ( ArgumentNullException ) { }
            catch ( ArgumentException ) { }
            catch ( ObjectDisposedException ) { }
            catch ( System.Security.SecurityException ) { }

            // An empty list, never null, is returned when the key is missing or access fails;
            // entries read before a failure are kept.
            return keyList;
        }
        #endregion Public API methods
    }

    /// <summary>
    /// server license data object
    /// </summary>
    public struct ServerLicense
    {
        public string sServerName;
        public string sLicenseKey;

        public ServerLicense( string sServerName, string sLicenseKey )
        {
            this.sServerName = sServerName;
            this.sLicenseKey = sLicenseKey;
        }
    }
}
