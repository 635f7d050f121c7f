using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace PrestoStrPcCmd
{
    /// <summary>
    /// The regular expressions a program may match to run, kept in the saved settings.
    /// </summary>
    public class RegExManager
    {
        private static RegExManager _instance;
        private static object _lock = new object();

        private List<string> m_lRegEx;

        private RegExManager()
        {
            ReloadRegEx();
        }

        public static RegExManager GetInstance()
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = new RegExManager();
                }

                return _instance;
            }
        }

        public List<string> GetRegEx()
        {
            lock (_lock)
            {
                return new List<string>(m_lRegEx);
            }
        }

        /// <summary>
        /// True when the program matches any of the expressions.
        /// </summary>
        public bool IsMatch(string sProgram)
        {
            lock (_lock)
            {
                foreach (string sRegEx in m_lRegEx)
                {
                    if (Regex.IsMatch(sProgram, sRegEx))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public void AddRegEx(string sRegEx)
        {
            lock (_lock)
            {
                if (m_lRegEx.Contains(sRegEx))
                {
                    return;
                }

                m_lRegEx.Add(sRegEx);
                SaveSettings();
            }
        }

        public void RemoveRegEx(string sRegEx)
        {
            lock (_lock)
            {
                m_lRegEx.Remove(sRegEx);
                SaveSettings();
            }
        }

        private void SaveSettings()
        {
            // A new collection is set instead of changing the saved one in place, so that the
            // settings see the change and Save writes it.
            StringCollection scRegEx = new StringCollection();
            scRegEx.AddRange(m_lRegEx.ToArray());
            Properties.Settings.Default.AllowedRegEx = scRegEx;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Re-reads the list from the settings in memory, e.g. after an import.
        /// </summary>
        public void ReloadRegEx()
        {
            lock (_lock)
            {
                m_lRegEx = new List<string>();
                foreach (string sRegEx in Properties.Settings.Default.AllowedRegEx)
                {
                    m_lRegEx.Add(sRegEx);
                }
            }
        }
    }
}
