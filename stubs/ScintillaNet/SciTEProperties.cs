// Replaces Scintilla.Configuration.SciTE.SciTEProperties (the outside editor's reader of a
// .properties file): reads key=value lines, skips # comments, joins lines ending in a backslash.
using System.Collections.Generic;
using System.IO;

namespace Scintilla.Configuration.SciTE
{
    public class SciTEProperties
    {
        private readonly Dictionary<string, string> m_Properties = new Dictionary<string, string>();

        internal string this[string key]
        {
            get { string s; return m_Properties.TryGetValue(key, out s) ? s : null; }
        }

        public void Load(FileInfo file)
        {
            string sPending = null;
            foreach (string sRaw in File.ReadAllLines(file.FullName))
            {
                string sLine = sPending != null ? sPending + sRaw.TrimStart() : sRaw;
                sPending = null;
                if (sLine.EndsWith("\\"))
                {
                    sPending = sLine.Substring(0, sLine.Length - 1);
                    continue;
                }
                string sTrimmed = sLine.Trim();
                if (sTrimmed.Length == 0 || sTrimmed.StartsWith("#"))
                    continue;
                int nEquals = sTrimmed.IndexOf('=');
                if (nEquals > 0)
                    m_Properties[sTrimmed.Substring(0, nEquals).Trim()] = sTrimmed.Substring(nEquals + 1).Trim();
            }
        }
    }
}
