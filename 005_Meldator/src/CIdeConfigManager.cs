using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Meldator.HelperClasses;

namespace Meldator
{
    /// <summary>
    /// Used to manage the Presto configuration
    /// </summary>
    class CIdeConfigManager
    {
        /// <summary>
        /// Handles changes made to the configuration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ConfigChangedEventHandler(object sender, EventArgs e);
        public static event ConfigChangedEventHandler ConfigChanged;

        /// <summary>
        /// Holds the configuration in memory; it stays null until LoadedConfig is first read, and
        /// the static save and change methods skip it or pass null until then.
        /// </summary>
        private static CIdeConfiguration m_LoadedConfig;

        public static CIdeConfiguration LoadedConfig
        {
            // The first read decides which file path is used: it either finds the newest versioned
            // config file or restores the backup, then marks the result as saved.
            get
            {
                if (m_LoadedConfig == null)
                {
                    m_LoadedConfig = new CIdeConfiguration();

                    // FindExistingConfigFile also sets m_sConfigFilePath, so it must run before
                    // LoadConfig or RestoreBackupConfigFile reads that path.
                    if (FindExistingConfigFile() == false)
                    {
                        RestoreBackupConfigFile();
                        if (File.Exists(m_sConfigFilePath))
                        {
                            m_LoadedConfig = LoadConfig() ?? new CIdeConfiguration();
                        }
                    }
                    else
                    {
                        m_LoadedConfig = LoadConfig();
                        if (m_LoadedConfig == null)
                        {
                            m_LoadedConfig = new CIdeConfiguration();
                            RestoreBackupConfigFile();
                            if (File.Exists(m_sConfigFilePath))
                            {
                                m_LoadedConfig = LoadConfig() ?? new CIdeConfiguration();
                            }
                        }
                    }

                    m_UpToDate = true;
                    // This runs after m_UpToDate is set because it may save to disk itself, and it
                    // needs m_LoadedConfig to be set already.
                    EnableUseApiForNewVersion();
                }

                return m_LoadedConfig;
            }
        }

        private static string m_sConfigFilePath;
        private static bool m_UpToDate;

        public static bool bUpToDate
        {
            get { return m_UpToDate; }
        }

        /// <summary>
        /// Indicates the configuration has changed and will need to be saved to disk
        /// </summary>
        public static void SetChanged()
        {
            m_UpToDate = false;
        }

        public bool RememberPassword
        {
            get { return LoadedConfig.RememberPassword; }

            set
            {
                if (LoadedConfig.RememberPassword != value)
                {
                    LoadedConfig.RememberPassword = value;
                    m_UpToDate = false;
                    if (ConfigChanged != null)
                    {
                        ConfigChanged(this, new EventArgs());
                    }
                }
            }
        }

        public CIdeConfigManager()
        {
            // Building an instance resets the shared static path to the current version's file
            // name, even when an older file was found earlier.
            m_sConfigFilePath = CSystemConstant.CONFIG_FILE_PATH + @"IdeConfig_" + CSystemConstant.CONFIG_FILE_VERSION.ToString() + ".xml";
        }

        //Propagate the PropertyWindow changes to the handlers...
        public static void PropagateConfigChange(object sender, EventArgs e)
        {
            m_UpToDate = false;

            if (ConfigChanged != null)
            {
                ConfigChanged(m_LoadedConfig, new EventArgs());
            }
        }

        /// <summary>
        /// Save the configuration if there are unsaved changes
        /// </summary>
        /// <returns></returns>
        public static bool SaveConfig()
        {
            bool bSuccess = true;

            if (m_LoadedConfig != null)
            {
                // Nothing is written when nothing changed, so the return value is true both when
                // the save worked and when it was skipped.
                if (m_UpToDate == false)
                {
                    bSuccess = SaveConfigToDisk();
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Save the configuration
        /// </summary>
        /// <returns></returns>
        private static bool SaveConfigToDisk()
        {
            bool bSuccess = true;
            FileStream pFile = null;

            try
            {
                //Make a backup of the existing configuration file
                File.Copy(m_sConfigFilePath, m_sConfigFilePath + ".bak", true);
            }
            catch (IOException)
            {
                Directory.CreateDirectory(CSystemConstant.CONFIG_FILE_PATH); //catch for directory does not exist exception
            }

            try
            {
                //Create a new configuration file (overwrite if it already exists)
                pFile = new FileStream(m_sConfigFilePath, FileMode.Create, FileAccess.Write, FileShare.None);

                //Now serialize the configuration...
                XmlSerializer pSerializer = new XmlSerializer(typeof(CIdeConfiguration));
                pSerializer.Serialize(pFile, m_LoadedConfig);

                //Yep, we're up to date now
                m_UpToDate = true;

                if (ConfigChanged != null)
                {
                    ConfigChanged(m_LoadedConfig, new EventArgs()); //they need to know this
                }
            }
            catch (InvalidOperationException)
            {
                bSuccess = false;
            }
            finally
            {
                if (pFile != null)
                {
                    pFile.Close();
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Looking for the latest config file
        /// </summary>
        /// <returns></returns>
        private static bool FindExistingConfigFile()
        {
            bool bFound = false;
            double dSearchVersion = CSystemConstant.CONFIG_FILE_VERSION;
            string sSearchConfigFile = "";

            //Find the latest config file
            while (bFound == false && dSearchVersion >= 1.4)
            {
                sSearchConfigFile = dSearchVersion == 1.4
                    ? CSystemConstant.CONFIG_FILE_PATH + @"IdeConfig.xml"
                    : CSystemConstant.CONFIG_FILE_PATH + @"IdeConfig_" + dSearchVersion + ".xml";

                if (File.Exists(sSearchConfigFile))
                {
                    bFound = true;
                    m_sConfigFilePath = sSearchConfigFile;
                }
                else
                {
                    dSearchVersion -= 0.1;
                }
            }

            if (bFound == false)
            {
                m_sConfigFilePath = CSystemConstant.CONFIG_FILE_PATH + @"IdeConfig_" + CSystemConstant.CONFIG_FILE_VERSION.ToString() + ".xml";
            }

            return bFound;
        }

        /// <summary>
        /// When the IDE is unable to load a configuration, let's go with a backup
        /// </summary>
        private static void RestoreBackupConfigFile()
        {
            bool bResetRequired = false;
            bool bConfigFileDeleted = false;

            //First, if we have a corrupted configuration, delete it...
            if (File.Exists(m_sConfigFilePath))
            {
                File.Delete(m_sConfigFilePath);
                bConfigFileDeleted = true;
            }

            if (File.Exists(m_sConfigFilePath + ".bak"))
            {
                //Backup it is!!!
                File.Move(m_sConfigFilePath + ".bak", m_sConfigFilePath);

                // Searching again re-points m_sConfigFilePath. A reset happens only if a backup
                // existed and still no file is found.
                if (FindExistingConfigFile() == false)
                {
                    bResetRequired = true;
                }
            }

            if (bResetRequired == true)
            {
                if (bConfigFileDeleted == true)
                {
                    // The warning is shown only when a broken file was actually deleted and the
                    // in-memory config is version 1.5 or later.
                    if (m_LoadedConfig.Version >= 1.5)
                    {
                        using (CMsgBox dErrorMessage = new CMsgBox(eMsgType.ERROR, "Failed to load the IDE Configuration settings. The default IDE settings will be restored.", false, eOptType.OK))
                        {
                            dErrorMessage.ShowDialog();
                        }
                    }
                }

                m_LoadedConfig.Reset();
                SaveConfigToDisk();
            }
        }

        /// <summary>
        /// No need to repeat yourself...
        /// </summary>
        /// <param name="Target"></param>
        /// <param name="Source"></param>
        private void SetDockedWinConfig(CDockedWinConfig Target, CDockedWinConfig Source)
        {
            if (Target != Source)
            {
                // Target is a parameter passed by value, so this assignment changes only the local
                // copy, but the change flag is still set and listeners are still notified.
                Target = Source;
                m_UpToDate = false;
                if (ConfigChanged != null)
                {
                    ConfigChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Loads our config file from disk if it exists
        /// </summary>
        /// <returns></returns>
        private static CIdeConfiguration LoadConfig()
        {
            CIdeConfiguration pLoadedConfig = new CIdeConfiguration();
            XmlSerializer pDeserializer = new XmlSerializer(typeof(CIdeConfiguration));
            Stream pInputStream = new FileStream(m_sConfigFilePath, FileMode.Open);
            XmlReader pReader = new XmlTextReader(pInputStream) { XmlResolver = null };

            try
            {
                // If the file is not a CIdeConfiguration, the default-constructed configuration is
                // returned; if XML, format or serializer errors are caught, null is returned instead.
                if (pDeserializer.CanDeserialize(pReader) == true)
                {
                    pLoadedConfig = (CIdeConfiguration)pDeserializer.Deserialize(pReader);
                }
            }
            catch (XmlException)
            {
                pLoadedConfig = null;
            }
            catch (InvalidOperationException)
            {
                pLoadedConfig = null;
            }
            catch (FormatException)
            {
                pLoadedConfig = null;
            }
            finally
            {
                pInputStream.Close();
            }

            return pLoadedConfig;
        }

        /// <summary>
        /// This function will check for a new version of the application 'UseApi' first time run
        /// if this is the first time it's run with a new version, set the option UseApi to true
        /// it will only set the options default value to true for a new version, the default value for previous versions will remain
        /// false.
        /// </summary>
        private static void EnableUseApiForNewVersion()
        {
            FeatureVersion featUseApi = new FeatureVersion("UseApi");

            // The flag is forced on only once per application version. The version is recorded
            // after the save, so a save that throws leaves the check to run again on the next
            // start.
            if (m_LoadedConfig != null && (!featUseApi.IsEqual(CUtilityApi.sVersionShort)))
            {
                m_LoadedConfig.UseAPI = true;
                SaveConfigToDisk();
                featUseApi.SetVersion(CUtilityApi.sVersionShort);
            }
        }
    }
}
