using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace PrestoStrPcCmd
{
    /// <summary>
    /// All settings of the program in a form that can be written to and read from JSON. A new
    /// instance holds the current settings; UpdateSettings writes the instance's values back.
    /// </summary>
    public class SerializableSettings
    {
        public int Port { get; set; }
        public bool MinimizeOnClose { get; set; }
        public bool Logging { get; set; }

        // Replace, so that reading a file does not append to the lists the constructor filled.
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<string> Origins { get; set; }
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<string> Programs { get; set; }
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<string> RegEx { get; set; }

        public SerializableSettings()
        {
            Port = Properties.Settings.Default.Port;
            MinimizeOnClose = Properties.Settings.Default.MinimizeOnClose;
            Logging = Properties.Settings.Default.Logging;
            Origins = ToList(Properties.Settings.Default.AllowedOrigins);
            Programs = ToList(Properties.Settings.Default.AllowedPrograms);
            RegEx = ToList(Properties.Settings.Default.AllowedRegEx);
        }

        /// <summary>
        /// Copies this instance's values into the settings in memory; the caller saves them.
        /// </summary>
        public void UpdateSettings()
        {
            Properties.Settings.Default.Port = Port;
            Properties.Settings.Default.MinimizeOnClose = MinimizeOnClose;
            Properties.Settings.Default.Logging = Logging;
            Properties.Settings.Default.AllowedOrigins = ToCollection(Origins);
            Properties.Settings.Default.AllowedPrograms = ToCollection(Programs);
            Properties.Settings.Default.AllowedRegEx = ToCollection(RegEx);
        }

        private static List<string> ToList(StringCollection scValues)
        {
            List<string> lValues = new List<string>();
            foreach (string sValue in scValues)
            {
                lValues.Add(sValue);
            }

            return lValues;
        }

        private static StringCollection ToCollection(List<string> lValues)
        {
            StringCollection scValues = new StringCollection();
            if (lValues != null)
            {
                scValues.AddRange(lValues.ToArray());
            }

            return scValues;
        }
    }
}
