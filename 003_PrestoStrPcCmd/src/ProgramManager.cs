using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace PrestoStrPcCmd
{
    /// <summary>
    /// The programs allowed to run, kept in the saved settings.
    /// </summary>
    public class ProgramManager
    {
        private static ProgramManager _instance;
        private static object _lock = new object();

        private List<string> m_lPrograms;

        private ProgramManager()
        {
            ReloadPrograms();
        }

        public static ProgramManager GetInstance()
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = new ProgramManager();
                }

                return _instance;
            }
        }

        public List<string> GetPrograms()
        {
            lock (_lock)
            {
                return new List<string>(m_lPrograms);
            }
        }

        public bool IsProgramAllowed(string sProgram)
        {
            lock (_lock)
            {
                return m_lPrograms.Contains(sProgram);
            }
        }

        public void AddProgram(string sProgram)
        {
            lock (_lock)
            {
                if (m_lPrograms.Contains(sProgram))
                {
                    return;
                }

                m_lPrograms.Add(sProgram);
                SaveSettings();
            }
        }

        public void RemoveProgram(string sProgram)
        {
            lock (_lock)
            {
                m_lPrograms.Remove(sProgram);
                SaveSettings();
            }
        }

        private void SaveSettings()
        {
            // A new collection is set instead of changing the saved one in place, so that the
            // settings see the change and Save writes it.
            StringCollection scProgram = new StringCollection();
            scProgram.AddRange(m_lPrograms.ToArray());
            Properties.Settings.Default.AllowedPrograms = scProgram;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Re-reads the list from the settings in memory, e.g. after an import.
        /// </summary>
        public void ReloadPrograms()
        {
            lock (_lock)
            {
                m_lPrograms = new List<string>();
                foreach (string sProgram in Properties.Settings.Default.AllowedPrograms)
                {
                    m_lPrograms.Add(sProgram);
                }
            }
        }
    }
}
