using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Meldator
{
    /// <summary>
    /// Holds the server's environment configuration (config.bws) as the defaults that every
    /// panel's settings start from. It is read again from the server on each connection and
    /// after the settings are saved.
    /// </summary>
    static class CEnvConfigManager
    {
        private static XmlDocument m_ServerDefaultConfig;
        private static string m_sConfigLoadErrorMessage = string.Empty;

        /// <summary>
        /// The configuration as last read; null until ReloadDefaultConfig has succeeded once.
        /// </summary>
        public static XmlDocument ServerDefaultConfig
        {
            get { return m_ServerDefaultConfig; }
        }

        /// <summary>
        /// Empty when the last reload read a usable configuration; otherwise why it could not, and
        /// the settings forms then refuse to save.
        /// </summary>
        public static string ConfigLoadErrorMessage
        {
            get { return m_sConfigLoadErrorMessage; }
        }

        /// <summary>
        /// Reads the configuration from the server. Returns false when the server gave none (the
        /// callers then end the session). A configuration that is not valid XML, or whose values
        /// cannot be read, is replaced by an empty one, so the built-in defaults apply; the reason
        /// goes to ConfigLoadErrorMessage and true is returned.
        /// </summary>
        public static bool ReloadDefaultConfig()
        {
            string sConfig = CPrestoConv.Instance.GetConfigOptions();
            if (sConfig == null)
            {
                m_sConfigLoadErrorMessage = "The environment configuration could not be read from the server. " + CPrestoConv.Instance.sLastCommError;
                return false;
            }

            m_sConfigLoadErrorMessage = string.Empty;
            XmlDocument Document = new XmlDocument();
            try
            {
                Document.LoadXml(sConfig);
            }
            catch (XmlException ex)
            {
                m_sConfigLoadErrorMessage = "Error loading the environment configuration: " + ex.Message;
                Document = new XmlDocument();
                Document.LoadXml("<configoptions/>");
            }

            if (m_sConfigLoadErrorMessage == string.Empty)
            {
                // CEnvConfiguration reports values it cannot read in LastError; it works on a copy
                // so the server document stays as read.
                CEnvConfiguration CheckConfig = new CEnvConfiguration((XmlDocument)Document.CloneNode(true));
                m_sConfigLoadErrorMessage = CheckConfig.LastError;
            }

            m_ServerDefaultConfig = Document;
            // The panel defaults are built from this document, so they are rebuilt on next use.
            PanelConfigManager.ResetDefaultConfig();
            return true;
        }

        /// <summary>
        /// A configuration written by an older version lacks the settings added since. When reading
        /// it into CEnvConfiguration and writing it back gives a different document, the completed
        /// document is saved to the server. Nothing is saved while the configuration has a load
        /// error.
        /// </summary>
        public static void UpgradeServerConfigIfNecessary()
        {
            if (m_ServerDefaultConfig == null || m_ServerDefaultConfig.DocumentElement == null || m_sConfigLoadErrorMessage != string.Empty)
            {
                return;
            }

            CEnvConfiguration Upgraded = new CEnvConfiguration((XmlDocument)m_ServerDefaultConfig.CloneNode(true));
            if (Upgraded.BuildConfigString() != GetConfigString(m_ServerDefaultConfig))
            {
                Upgraded.SaveConfiguration();
            }
        }

        /// <summary>
        /// The document written the way CEnvConfiguration.BuildConfigString writes its own, so the
        /// two strings can be compared.
        /// </summary>
        private static string GetConfigString(XmlDocument Document)
        {
            MemoryStream Stream = new MemoryStream();
            XmlWriterSettings Settings = new XmlWriterSettings();
            Settings.NewLineChars = "\n";
            Settings.Indent = true;
            using (XmlWriter Writer = XmlWriter.Create(Stream, Settings))
            {
                Document.Save(Writer);
            }

            string sOutput = Encoding.UTF8.GetString(Stream.ToArray()).Trim();
            int nRoot = sOutput.IndexOf("<configoptions");
            return nRoot >= 0 ? sOutput.Substring(nRoot) : sOutput;
        }
    }
}
