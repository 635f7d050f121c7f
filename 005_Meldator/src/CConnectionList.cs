using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Meldator
{
    /// <summary>
    /// The configured server connections, kept in Connections.xml in the configuration folder and
    /// read on first use. One of them is the default: the connection used last, offered first at
    /// the next start.
    /// </summary>
    public static class CConnectionList
    {
        /// <summary>
        /// Source of CPrestoConnection.UniqueId: each connection created takes the next number, so
        /// ids hold only for one run and the file names the default by connection name instead.
        /// </summary>
        public static int m_nConnectionUniqueId = 0;

        private static CConnections m_Connections;
        private static string m_sConnectionFilePath = CSystemConstant.CONFIG_FILE_PATH + @"Connections.xml";

        /// <summary>
        /// Where the list is kept. Setting it drops the list read so far, so the next use reads
        /// the new file.
        /// </summary>
        public static string ConnectionFilePath
        {
            get { return m_sConnectionFilePath; }
            set
            {
                m_sConnectionFilePath = value;
                m_Connections = null;
            }
        }

        public static CConnections Connections
        {
            get
            {
                if (m_Connections == null)
                {
                    m_Connections = LoadConnectionList();
                }
                return m_Connections;
            }
        }

        public static bool IsEmpty
        {
            get { return Connections.Count == 0; }
        }

        /// <summary>
        /// The default connection; the first one when no default is set; null when there are none.
        /// </summary>
        public static CPrestoConnection CurrentConnection
        {
            get
            {
                CPrestoConnection Current = Connections.GetConnectionById(Connections.DefaultConnection);
                if (Current == null)
                {
                    foreach (CPrestoConnection Connection in Connections.GetConnections())
                    {
                        return Connection;
                    }
                }
                return Current;
            }
        }

        /// <summary>
        /// Null when no connection has that name (or the name is null).
        /// </summary>
        public static CPrestoConnection GetConnectionByName(string sName)
        {
            if (sName == null)
            {
                return null;
            }

            foreach (CPrestoConnection Connection in Connections.GetConnections())
            {
                if (Connection.sName == sName)
                {
                    return Connection;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the list and its default. Returns false when the file cannot be written.
        /// </summary>
        public static bool SaveConnectionList()
        {
            try
            {
                string sFolder = Path.GetDirectoryName(m_sConnectionFilePath);
                if (!string.IsNullOrEmpty(sFolder))
                {
                    Directory.CreateDirectory(sFolder);
                }

                XmlWriterSettings Settings = new XmlWriterSettings();
                Settings.Indent = true;
                using (XmlWriter pWriter = XmlWriter.Create(m_sConnectionFilePath, Settings))
                {
                    pWriter.WriteStartElement("PrestoConnections");

                    CPrestoConnection Default = Connections.GetConnectionById(Connections.DefaultConnection);
                    if (Default != null)
                    {
                        pWriter.WriteAttributeString("DefaultConnection", Default.sName);
                    }

                    XmlSerializer pWrite = new XmlSerializer(typeof(CPrestoConnection));
                    foreach (CPrestoConnection pConn in Connections.GetConnections())
                    {
                        pWrite.Serialize(pWriter, pConn);
                    }

                    pWriter.WriteEndElement();
                }
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A missing file gives an empty list; an unreadable one gives the connections read before
        /// the fault.
        /// </summary>
        private static CConnections LoadConnectionList()
        {
            CConnections Loaded = new CConnections();
            if (!File.Exists(m_sConnectionFilePath))
            {
                return Loaded;
            }

            string sDefaultName = null;
            try
            {
                using (XmlReader pReader = XmlReader.Create(m_sConnectionFilePath, new XmlReaderSettings() { XmlResolver = null, IgnoreWhitespace = true }))
                {
                    pReader.MoveToContent();
                    sDefaultName = pReader.GetAttribute("DefaultConnection");
                    bool bEmpty = pReader.IsEmptyElement;
                    pReader.ReadStartElement("PrestoConnections");

                    if (!bEmpty)
                    {
                        XmlSerializer pRead = new XmlSerializer(typeof(CPrestoConnection));
                        while (pRead.CanDeserialize(pReader))
                        {
                            CPrestoConnection pConn = pRead.Deserialize(pReader) as CPrestoConnection;
                            if (pConn != null)
                            {
                                Loaded.AddConnection(pConn);
                            }
                        }
                    }
                }
            }
            catch (XmlException) { }
            catch (InvalidOperationException) { }
            catch (IOException) { }

            foreach (CPrestoConnection Connection in Loaded.GetConnections())
            {
                if (Connection.sName == sDefaultName)
                {
                    Loaded.SetDefaultConnection(Connection);
                    break;
                }
            }

            return Loaded;
        }
    }

    /// <summary>
    /// The connections themselves, in the order they were added, and which one is the default
    /// (by UniqueId).
    /// </summary>
    public class CConnections
    {
        private List<CPrestoConnection> m_Connections = new List<CPrestoConnection>();
        private int m_nDefaultConnection = -1;

        public int Count
        {
            get { return m_Connections.Count; }
        }

        /// <summary>
        /// UniqueId of the default connection; -1 for none.
        /// </summary>
        public int DefaultConnection
        {
            get { return m_nDefaultConnection; }
            set { m_nDefaultConnection = value; }
        }

        public IEnumerable<CPrestoConnection> GetConnections()
        {
            return m_Connections.ToArray();
        }

        public void SetDefaultConnection(CPrestoConnection Connection)
        {
            m_nDefaultConnection = Connection == null ? -1 : Connection.UniqueId;
        }

        public CPrestoConnection GetConnectionById(int nUniqueId)
        {
            return m_Connections.Find(delegate (CPrestoConnection Connection) { return Connection.UniqueId == nUniqueId; });
        }

        /// <summary>
        /// For the connections dialog: adds a new connection at the end of the list.
        /// </summary>
        public void AddConnection(CPrestoConnection Connection)
        {
            m_Connections.Add(Connection);
        }

        /// <summary>
        /// For the connections dialog: removes the connection (the same object), and the default
        /// mark with it.
        /// </summary>
        public void RemoveConnection(CPrestoConnection Connection)
        {
            m_Connections.RemoveAll(delegate (CPrestoConnection Item) { return ReferenceEquals(Item, Connection); });
            if (Connection != null && Connection.UniqueId == m_nDefaultConnection)
            {
                m_nDefaultConnection = -1;
            }
        }
    }
}
