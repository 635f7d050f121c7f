/*
 * Models a server file as a directory part, a file name and an extension, all derived from one
 * path string. The FilePath setter splits the incoming path, and the getter joins the directory
 * part and FileName again, so assigning FileName alone changes what FilePath returns.
 */
using System;
using System.Linq;

namespace Meldator
{
    public class CPrestoIfsFile
    {
        private string m_sFilePath;
        public string FilePath
        {
            get
            {
                return m_sFilePath + FileName;
            }
            set
            {
                // Splits at the last '/' when any is present, else at the last backslash. For
                // example, "cust/pages/home.html" gives directory "cust/pages/" and name
                // "home.html"; the separator stays on the directory so the getter can concatenate.
                if (value.Contains("/")) { m_sFilePath = value.Substring(0, value.LastIndexOf('/') + 1); FileName = value.Substring(value.LastIndexOf('/') + 1); }
                else if (value.Contains("\\")) { m_sFilePath = value.Substring(0, value.LastIndexOf("\\") + 1); FileName = value.Substring(value.LastIndexOf("\\") + 1); }
                else { m_sFilePath = string.Empty; FileName = value; }
                // check for file type
                if (FileName.Contains(".")) { FileExt = FileName.Substring(FileName.LastIndexOf('.') + 1); }
            }
        }
        public string FileName { get; set; }
        /// <summary>
        /// Set only by the FilePath setter, from the text after the last dot ("home.html" gives
        /// "html"); a name without a dot leaves the previous value in place, which is null on a new
        /// object.
        /// </summary>
        public string FileExt { get; private set; }
        public string Description { get; set; }
        public string Server { get; set; }
        public string Content { get; set; }

        public CPrestoIfsFile(string sServer, string sFilePath)
        {
            Server = sServer;
            FilePath = sFilePath;
        }
    }
}
