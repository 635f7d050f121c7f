using System;
using System.Collections.Generic;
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
                Properties.Settings.Default.AllowedRegEx.Add(sRegEx);
                Properties.Settings.Default.Save();
            }
        }

        public void RemoveRegEx(string sRegEx)
        {
            lock (_lock)
            {
                m_lRegEx.Remove(sRegEx);
                Properties.Settings.Default.AllowedRegEx.Remove(sRegEx);
                Properties.Settings.Default.Save();
            }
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
