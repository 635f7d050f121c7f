/*
 * Holds the settings of one server connection: a name, a server host or address, a port, a local
 * IP and a default flag. The two endpoint methods turn these into IPEndPoint values through DNS
 * and return null instead of throwing when resolution fails. The string methods build display
 * names.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Catapult
{
    [Serializable]
    public class CGenericConnection
    {
        //MEMBER VARIABLES
        protected string m_sName;
        protected string m_sServerLocation;
        protected int m_nServerPort;
        protected string m_sLocalIP;
        protected bool m_bDefaultConn;

        //PROPERTIES
        public string sName
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        // ServerLocation property
        public string sServerLocation
        {
            get { return m_sServerLocation; }
            set { m_sServerLocation = value; }
        }

        // ServerPort property
        public int nServerPort
        {
            get { return m_nServerPort; }
            set { m_nServerPort = value; }
        }

        // LocalIP property
        public string sLocalIP
        {
            get { return m_sLocalIP; }
            set { m_sLocalIP = value; }
        }

        public bool bDefaultConn
        {
            get { return m_bDefaultConn; }
            set { m_bDefaultConn = value;  }
        }

        //CONSTRUCTORS AND DESTRUCTORS
        public CGenericConnection()
        {
            m_sName = "";
            m_sServerLocation = "";
            m_nServerPort = 0;
            m_sLocalIP = "";
        }

        public CGenericConnection(string sIncName, string sIncLocation, int nIncPort, string sIncLocalIP)
        {
            m_sName = sIncName;
            m_sServerLocation = sIncLocation;
            m_nServerPort = nIncPort;
            m_sLocalIP = sIncLocalIP;
        }

        public IPEndPoint CreateEndPoint()
        {
            IPEndPoint pRetPoint;
            IPAddress[] pIP = null;
            try
            {
                // The lookup accepts a host name or an address literal. Only the first address
                // returned is used, so with several the choice follows the resolver's order.
                pIP = Dns.GetHostAddresses(m_sServerLocation);
                if (pIP.Length > 0)
                {
                    pRetPoint = new IPEndPoint(pIP[0], m_nServerPort);
                    
                }
                else
                {
                    return null;
                }
            }
            catch (SocketException)
            {
                return null;
            }
            return pRetPoint;
        }

        public IPEndPoint GetLocalEndPoint()
        {
            IPAddress[] pIPList = null;
            IPHostEntry pHostName = null;
            IPAddress pLocalIP = null;
            IPEndPoint pRetPoint = null;
            try
            {
                // Addresses are matched by exact text, so only a literal address in m_sLocalIP
                // finds a match. A host name resolves without error but matches nothing, and the
                // method returns null.
                pIPList = Dns.GetHostAddresses(m_sLocalIP);
                foreach (IPAddress pIP in pIPList)
                {
                    if (pIP.ToString() == m_sLocalIP)
                    {
                        pLocalIP = pIP;
                    }
                }
            }
            catch (SocketException)
            {
                // When the lookup throws, the first address of the local host is used instead.
                pHostName = Dns.GetHostEntry(string.Empty);
                if (pHostName.AddressList.Length > 0)
                {
                    pLocalIP = pHostName.AddressList[0];
                }
                else
                {
                    pLocalIP = null;
                }
            }

            if (pLocalIP != null)
            {
                // Port 0 lets the operating system pick the local port when the socket is bound.
                pRetPoint = new IPEndPoint(pLocalIP, 0);
            }
            else
            {
                return null;
            }
            return pRetPoint;
        }

        public override string ToString()
        {
            // For example, a default connection named "Main" is shown as "Main(Current)".
            if (m_bDefaultConn)
            {
                return (m_sName + "(Current)");
            }
            else
            {
                return m_sName;
            }
        }

        public string GetServerIPCombo()
        {
            // For example, name "Main" with location "host1" gives "Main(host1)".
            return (m_sName + "(" + m_sServerLocation + ")");
        }
    }
}
