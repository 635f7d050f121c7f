using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Net.Sockets;

namespace Meldator
{
	[XmlRoot(ElementName="ExodusConnection", Namespace="http://www.fenriria.com", IsNullable = false)]
	public class CPrestoConnection : CExodusConnection, IXmlSerializable
	{

		string m_sContentsURL;

		string m_sCleanContentsURL;
		public string ContentsURL 
		{
			get 
			{ 
				return m_sContentsURL; 
			} 
			set 
			{ 
				// Anything after '#' is dropped from the stored URL. The clean form also drops the
				// query and trailing spaces, so "inq ?a=1#x" stores "inq ?a=1" and cleans to
				// "inq".
				m_sContentsURL = value.Split(new char[] { '#' })[0];
				m_sCleanContentsURL = m_sContentsURL.Split(new char[] { '?' })[0];
				m_sCleanContentsURL = m_sCleanContentsURL.TrimEnd(); 
			} 
		}
		
		/// <summary>
		/// Removes query string, anchors, client window name, etc (anything after ? or #).
		/// Prevents unnecessary duplicate connections from being added to the connection list
		/// when, for example, Alt+Enter is used to open multiple windows and programs that
		/// only add invisible anchors to differentiate between invocations, like FACETS,
		/// which uses inq?from and inq?cache=*new to open all inquiries.
		/// Also removes trailing spaces from URL, as Firefox thinks a trailing space is part
		/// of the URL and thus tries (and fails) to open the "same" URL twice.
		/// </summary>
		public string CleanContentsURL
		{
			get
			{
				return m_sCleanContentsURL;
			}
		}

		private int m_nUniqueId = -1;
		public int UniqueId
		{
			get { return m_nUniqueId; }
			set { m_nUniqueId = value; }
		}

		public int FeaturePromptLevel { get; set; }

		protected string m_sServerVersion;
		public string sServerVersion
		{
			get { return m_sServerVersion; }
			set { m_sServerVersion = value; }
		}
		#region Instantiators
		/// <summary>
		/// Constructor
		/// </summary>
		public CPrestoConnection()
		{
			ContentsURL = string.Empty;
			// Every construction takes the next value of the shared counter, including the
			// instance Clone creates.
			m_nUniqueId = CConnectionList.m_nConnectionUniqueId++; 
		}

		public CPrestoConnection(string sName, string sLibrary, string sServerLocation, int nPort, string sProfile, string sPassword, bool bDefaultConn, string sContentsURL)
			: base(sName, sLibrary, sServerLocation, nPort, string.Empty, sProfile, sPassword, bDefaultConn)
		{
			ContentsURL = sContentsURL;
			m_nUniqueId = CConnectionList.m_nConnectionUniqueId++;
		}

		#endregion

		#region Overloaded Operators

		public object Clone()
		{
			// The initializer runs after the constructor has taken a new id and then restores the
			// original one. The clone keeps the same UniqueId while the counter still advances.
			return new CPrestoConnection()
			{
				sName = this.m_sName,
				sLibrary = this.m_sLibrary,
				sServerLocation = this.m_sServerLocation,
				nServerPort = this.m_nServerPort,
				sLocalIP = this.m_sLocalIP,
				sProfile = this.m_sProfile,
				sPassword = this.m_sPassword,
				bDefaultConn = this.m_bDefaultConn,
				m_nUniqueId = this.m_nUniqueId,
				ContentsURL = this.m_sContentsURL
			};
		}

		public override bool Equals(object pIncomingConn)
		{
			if (pIncomingConn != null && pIncomingConn is CPrestoConnection)
			{
				CPrestoConnection pIncConn = pIncomingConn as CPrestoConnection;

				// We no longer check the URL!  It is no longer considered an essential
				// part of a connection - it may have different hash/query string, different window name,
				// different cache settings, etc, and none of those are part of the connection
				// but its all being treated as a different connection, requiring a new session
				return this.m_sName == pIncConn.sName && 
					this.m_sLibrary == pIncConn.sLibrary &&
					this.m_sLocalIP == pIncConn.sLocalIP;
			}

			return false;
		}

		public static bool operator ==(CPrestoConnection pConn1, CPrestoConnection pConn2)
		{
			// Pair of nulls = equal
			if ((object)pConn1 == null)
				return (object)pConn2 == null;
			// Delegates to Equals, which returns false for a null right-hand side.
			return pConn1.Equals(pConn2);
		}

		public static bool operator !=(CPrestoConnection pConn1, CPrestoConnection pConn2)
		{
			if ((object)pConn1 == null)
				return (object)pConn2 != null;
			return !pConn1.Equals(pConn2);
		}

		public override int GetHashCode()
		{
			// Uses the same three fields as Equals, so equal connections hash alike.
			return (m_sName ?? string.Empty).GetHashCode() ^ (m_sLibrary ?? string.Empty).GetHashCode() ^ (m_sLocalIP ?? string.Empty).GetHashCode();
		}

		#endregion

		#region Serializable methods

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader pReader)
		{
			// Start getting and interpreting the values
			pReader.ReadStartElement();

			// Elements must arrive in exactly the order WriteXml produces, and each is read by
			// name and namespace.
			m_sName = pReader.ReadElementContentAsString("Name","http://www.fenriria.com");
			m_sServerLocation = pReader.ReadElementContentAsString("ServerAddress","http://www.fenriria.com");
			pReader.ReadElementContentAsString("Program","http://www.fenriria.com");	// No longer used...
			m_sLibrary = pReader.ReadElementContentAsString("Library","http://www.fenriria.com");
			m_nServerPort = pReader.ReadElementContentAsInt("Port","http://www.fenriria.com");
			ContentsURL = pReader.ReadElementContentAsString("ContentsURL","http://www.fenriria.com").Trim();

			try
			{
				FeaturePromptLevel = pReader.ReadElementContentAsInt("FeaturePromptLevel", "http://www.fenriria.com");
			}
			catch (XmlException)
			{
				// Hoping to pick up entries that were sent by the 4.0 Connection Manager... will accommodate older Presto versions (32-bit .NET versions)
				// by allowing them to add/delete _some_ connections without messing the whole thing up.
				FeaturePromptLevel = 0;
			}
			
			try
			{
				// A missing element leaves an empty version instead of aborting the read.
				m_sServerVersion = pReader.ReadElementContentAsString("ServerVersion", "http://www.fenriria.com");
			}
			catch (XmlException)
			{
				m_sServerVersion = "";
			}

			// End what we have just read in
			pReader.ReadEndElement();
		}

		void IXmlSerializable.WriteXml(XmlWriter pWriter)
		{
			// Profile, password, local IP and the default flag are neither written here nor read
			// back. A connection passing through the shared map returns without them.
			pWriter.WriteStartElement("Name");
			pWriter.WriteString(m_sName);
			pWriter.WriteEndElement();

			pWriter.WriteStartElement("ServerAddress");
			pWriter.WriteString(m_sServerLocation);
			pWriter.WriteEndElement();

			pWriter.WriteStartElement("Program");
			// This placeholder keeps the element sequence that ReadXml reads and discards.
			pWriter.WriteString("PR_SRVC");	// No longer used...
			pWriter.WriteEndElement();

			pWriter.WriteStartElement("Library");
			pWriter.WriteString(m_sLibrary);
			pWriter.WriteEndElement();

			pWriter.WriteStartElement("Port");
			pWriter.WriteValue(m_nServerPort);
			pWriter.WriteEndElement();

			pWriter.WriteStartElement("ContentsURL");
			pWriter.WriteString(m_sContentsURL);
			pWriter.WriteEndElement();

			pWriter.WriteStartElement("FeaturePromptLevel");
			pWriter.WriteValue(FeaturePromptLevel);
			pWriter.WriteEndElement();

			pWriter.WriteStartElement("ServerVersion");
			pWriter.WriteValue(m_sServerVersion);
			pWriter.WriteEndElement();
		}
		#endregion
	}
}
