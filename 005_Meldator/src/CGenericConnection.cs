/*
 * Holds the name, server host, port and optional local IP of a connection, turns them into IPv4
 * endpoints for connecting and binding sockets, and writes them out as XML elements. The endpoint
 * methods resolve names through DNS on every call, so the sLocalIP and sTargetIP getters also
 * perform lookups.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Meldator
{
	/// <summary>
	/// Super class of a connection type.
	/// </summary>
	[XmlRoot(ElementName = "GenericConnection", IsNullable = false)]
	public class CGenericConnection : IXmlSerializable
	{
		protected string m_sName;
		protected string m_sServerLocation;
		protected int m_nServerPort;
		protected string m_sLocalIP;
		protected bool m_bDefaultConn;

		public string sName
		{
			get { return m_sName; }
			set { m_sName = value; }
		}
		public string sServerLocation
		{
			get { return m_sServerLocation; }
			set { m_sServerLocation = value; }
		}
		public int nServerPort
		{
			get { return m_nServerPort; }
			set { m_nServerPort = value; }
		}
		/// <summary>
		/// When a non-blank local IP is configured, the getter returns the address
		/// CreateLocalEndPoint actually selects, which can differ from the stored text; a blank or
		/// whitespace-only value is returned unchanged.
		/// </summary>
		public string sLocalIP
		{
			get 
			{
				if (m_sLocalIP.Trim() != string.Empty)
					return CreateLocalEndPoint(0).Address.ToString();
				else
					return m_sLocalIP;
			}
			set { m_sLocalIP = value; }
		}
		/// <summary>
		/// Empty string when the server name cannot be resolved to an IPv4 address.
		/// </summary>
		public string sTargetIP
		{
			get
			{
				IPEndPoint pEndPoint = CreateTargetEndPoint();
				return pEndPoint == null ? string.Empty : pEndPoint.Address.ToString();
			}
		}
		public bool bDefaultConn
		{
			get { return m_bDefaultConn; }
			set { m_bDefaultConn = value; }
		}

		#region Instantiators

		/// <summary>
		/// Constructor
		/// </summary>
		public CGenericConnection()
		{
			m_sName = "";
			m_sServerLocation = "";
			m_nServerPort = 0;
			m_sLocalIP = "";
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public CGenericConnection(string sIncName, string sIncLocation, int nIncludePort, string sIncLocalIP)
		{
			m_sName = sIncName;
			m_sServerLocation = sIncLocation;
			m_nServerPort = nIncludePort;
			m_sLocalIP = sIncLocalIP;
		}

		#endregion

		#region Methods		
		/// <summary>
		/// Converts strings into the IPEndPoint used by the .NET framework to
		/// connect and bind sockets
		/// </summary>
		public IPEndPoint CreateTargetEndPoint()
		{
			IPAddress pIpAddress = null;
			IPAddress[] pIpAddressList = null;
			try
			{
				pIpAddressList = Dns.GetHostAddresses(m_sServerLocation);
				if (pIpAddressList.Length > 0)
				{
					// There is no break, so with several IPv4 results the last one in DNS order
					// wins; IPv6 entries are skipped.
					foreach (IPAddress pIp in pIpAddressList)
					{
						if (pIp.AddressFamily == AddressFamily.InterNetwork)
						{
							pIpAddress = pIp;
						}
					}
				}//if
			}
			catch (SocketException)
			{
				pIpAddress = null;
			}

			// Null when the lookup throws or yields no IPv4 address; the port is used as stored,
			// including 0.
			return pIpAddress == null ? null : new IPEndPoint(pIpAddress, m_nServerPort);
		}

		/// <summary>
		/// Converts strings into the IPEndPoint used by the .NET framework to
		/// connect and bind sockets
		/// </summary>
		public IPEndPoint CreateLocalEndPoint(int nPort)
		{
			IPAddress pIpAddress = null;
			IPAddress[] pIpAddressList = null;
			try
			{
				// An empty host name asks DNS for this machine's own addresses.
				pIpAddressList = Dns.GetHostAddresses(String.Empty);
				if (pIpAddressList.Length > 0)
				{
					foreach (IPAddress pIp in pIpAddressList)
					{
						if (pIp.AddressFamily == AddressFamily.InterNetwork)
						{
							pIpAddress = pIp;
							// With no configured IP the first IPv4 address is taken; otherwise the
							// loop stops at the matching one, and if none matches, the last IPv4
							// address seen is used instead.
							if (m_sLocalIP == string.Empty || pIp.ToString() == m_sLocalIP)
							{
								break;
							}
						}
					}//foreach
				}//if
				if (pIpAddress == null)
				{
					return null;
				}
				else
				{
					return new IPEndPoint(pIpAddress, nPort);
				}
			}
			catch (SocketException)
			{
				return null;
			}
		}

		/// <summary>
		/// For example, name "Prod" at "host1" gives "Prod (host1)".
		/// </summary>
		public override string ToString()
		{
			return m_sName + " (" + m_sServerLocation + ")";
		}

		#endregion

		#region serializable methods

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader pReader)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		/// <summary>
		/// Elements are written in a fixed order, the port as decimal text and the default flag as
		/// "TRUE" or "FALSE"; the enclosing element comes from the serializer.
		/// </summary>
		void IXmlSerializable.WriteXml(XmlWriter pWriter)
		{
			pWriter.WriteStartElement("Name");
			pWriter.WriteString(m_sName);
			pWriter.WriteEndElement();

			pWriter.WriteStartElement("ServerLocation");
			pWriter.WriteString(m_sServerLocation);
			pWriter.WriteEndElement();

			pWriter.WriteStartElement("ServerPort");
			pWriter.WriteString(m_nServerPort.ToString());
			pWriter.WriteEndElement();

			pWriter.WriteStartElement("LocalIP");
			pWriter.WriteString(m_sLocalIP);
			pWriter.WriteEndElement();

			pWriter.WriteStartElement("DefaultConn");
			if (m_bDefaultConn)
			{
				pWriter.WriteString("TRUE");
			}
			else
			{
				pWriter.WriteString("FALSE");
			}
			pWriter.WriteEndElement();
		}
		#endregion

	}
}
