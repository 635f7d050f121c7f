using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Meldator
{
    /// <summary>
    /// The list of recently opened files, newest first, kept in the configuration folder across
    /// runs. Each entry remembers the server it came from.
    /// </summary>
    public class Mru
    {
        public enum EEntryType
        {
            Generic,
            CustomHtml,
            CustomJS,
            CustomTrans
        }

        private const int MAX_ENTRIES = 10;

        private static Mru m_Instance;

        private string m_sFilePath;
        private List<MRUFileInfo> m_Files;

        public static Mru GetInstance()
        {
            if (m_Instance == null)
            {
                m_Instance = new Mru(CSystemConstant.CONFIG_FILE_PATH + @"Mru.xml");
            }
            return m_Instance;
        }

        private Mru(string sFilePath)
        {
            m_sFilePath = sFilePath;
            m_Files = Load();
        }

        public List<MRUFileInfo> Files
        {
            get { return new List<MRUFileInfo>(m_Files); }
        }

        /// <summary>
        /// Puts the file at the top of the list. An entry for the same server, path and
        /// customization moves up instead of being repeated; the oldest entries beyond ten drop
        /// off.
        /// </summary>
        public void AddFile(string sServer, string sName, string sFilePath, int nCustomizationId, EEntryType eType)
        {
            m_Files.RemoveAll(delegate (MRUFileInfo File)
            {
                return File.Server == sServer && File.FilePath == sFilePath && File.CustomizationId == nCustomizationId && File.Type == eType;
            });

            MRUFileInfo NewFile = new MRUFileInfo();
            NewFile.Server = sServer;
            NewFile.Name = sName;
            NewFile.FilePath = sFilePath;
            NewFile.CustomizationId = nCustomizationId;
            NewFile.Type = eType;
            // Every file the editor opens comes from the server.
            NewFile.Location = "Remote";
            m_Files.Insert(0, NewFile);

            if (m_Files.Count > MAX_ENTRIES)
            {
                m_Files.RemoveRange(MAX_ENTRIES, m_Files.Count - MAX_ENTRIES);
            }
            Save();
        }

        public void RemoveFile(MRUFileInfo FileInfo)
        {
            m_Files.RemoveAll(delegate (MRUFileInfo File)
            {
                return File.Server == FileInfo.Server && File.FilePath == FileInfo.FilePath && File.CustomizationId == FileInfo.CustomizationId && File.Type == FileInfo.Type;
            });
            Save();
        }

        /// <summary>
        /// A missing or unreadable file gives an empty list.
        /// </summary>
        private List<MRUFileInfo> Load()
        {
            List<MRUFileInfo> Files = new List<MRUFileInfo>();
            if (!File.Exists(m_sFilePath))
            {
                return Files;
            }

            try
            {
                using (Stream pInputStream = new FileStream(m_sFilePath, FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer pDeserializer = new XmlSerializer(typeof(List<MRUFileInfo>));
                    Files = (List<MRUFileInfo>)pDeserializer.Deserialize(pInputStream) ?? Files;
                }
            }
            catch (InvalidOperationException) { }
            catch (XmlException) { }
            catch (IOException) { }

            return Files;
        }

        private void Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(m_sFilePath));
                using (Stream pFile = new FileStream(m_sFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    XmlSerializer pSerializer = new XmlSerializer(typeof(List<MRUFileInfo>));
                    pSerializer.Serialize(pFile, m_Files);
                }
            }
            // The list still works for this run when it cannot be written.
            catch (InvalidOperationException) { }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }

    /// <summary>
    /// One recently opened file.
    /// </summary>
    public class MRUFileInfo
    {
        public string Name { get; set; }
        public string FilePath { get; set; }
        public string Server { get; set; }

        /// <summary>
        /// "Remote" for a file on the server.
        /// </summary>
        public string Location { get; set; }
        public Mru.EEntryType Type { get; set; }
        public int CustomizationId { get; set; }

        public MRUFileInfo()
        {
            Name = string.Empty;
            FilePath = string.Empty;
            Server = string.Empty;
            Location = string.Empty;
        }
    }

    /// <summary>
    /// A Recent Files menu entry that carries the file it opens.
    /// </summary>
    public class MruToolStripMenuItem : ToolStripMenuItem
    {
        public MRUFileInfo FileInfo { get; set; }
    }
}
