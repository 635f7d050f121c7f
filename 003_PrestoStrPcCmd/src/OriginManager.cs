using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace PrestoStrPcCmd
{
    /// <summary>
    /// The web origins allowed to run commands, kept in the saved settings.
    /// </summary>
    public class OriginManager
    {
        private static OriginManager _instance;
        private static object _lock = new object();

        private List<string> m_lOrigins;

        private OriginManager()
        {
            ReloadOrigins();
        }

        public static OriginManager GetInstance()
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = new OriginManager();
                }

                return _instance;
            }
        }

        public List<string> GetOrigins()
        {
            lock (_lock)
            {
                return new List<string>(m_lOrigins);
            }
        }

        public bool IsOriginAllowed(string sOrigin)
        {
            lock (_lock)
            {
                return m_lOrigins.Contains(sOrigin);
            }
        }

        public void AddOrigin(string sOrigin)
        {
            lock (_lock)
            {
                if (m_lOrigins.Contains(sOrigin))
                {
                    return;
                }

                m_lOrigins.Add(sOrigin);
                SaveSettings();
            }
        }

        public void RemoveOrigin(string sOrigin)
        {
            lock (_lock)
            {
                m_lOrigins.Remove(sOrigin);
                SaveSettings();
            }
        }

        private void SaveSettings()
        {
            // A new collection is set instead of changing the saved one in place, so that the
            // settings see the change and Save writes it.
            StringCollection scOrigin = new StringCollection();
            scOrigin.AddRange(m_lOrigins.ToArray());
            Properties.Settings.Default.AllowedOrigins = scOrigin;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Re-reads the list from the settings in memory, e.g. after an import.
        /// </summary>
        public void ReloadOrigins()
        {
            lock (_lock)
            {
                m_lOrigins = new List<string>();
                foreach (string sOrigin in Properties.Settings.Default.AllowedOrigins)
                {
                    m_lOrigins.Add(sOrigin);
                }
            }
        }
    }
}
