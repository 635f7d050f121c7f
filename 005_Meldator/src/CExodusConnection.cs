/*
 * Holds the settings for one Exodus connection and converts them to and from XML by hand. The
 * name, server location, port, local IP and default flag are inherited from CGenericConnection;
 * library, profile and password are added here. Equality and hashing use only name, server
 * location and library, so connections that differ in port, local IP or credentials compare equal.
 * WriteXml and ReadXml must list elements in the same order, because the reader consumes them one
 * after another.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using BlowfishWrapper;

namespace Meldator
{
    /// <summary>
    /// Used for Exodus Connections
    /// </summary>
    [XmlRoot(ElementName = "ExodusConnection", IsNullable = false), XmlInclude(typeof(CPrestoConnection))]
    public class CExodusConnection : CGenericConnection, ICloneable, IXmlSerializable
    {
        //serializable members
        protected string m_sLibrary;      //The IBM library that we'll be targetting

        protected string m_sProfile;
        protected string m_sPassword;

        public string sLibrary
        {
            get { return m_sLibrary; }
            set { m_sLibrary = value; }
        }

        public string sProfile
        {
            get { return m_sProfile; }
            set { m_sProfile = value; }
        }

        public string sPassword
        {
            get { return m_sPassword; }
            set { m_sPassword = value; }
        }

        /// <summary>
        /// Every string starts empty rather than null, and the port starts at 0. XmlSerializer also
        /// needs a parameterless constructor.
        /// </summary>
        public CExodusConnection()
        {
            m_sName = "";
            m_sLibrary = "";
            m_sServerLocation = "";
            m_nServerPort = 0;
            m_sLocalIP = "";
            m_sProfile = "";
            m_sPassword = "";
            m_bDefaultConn = false;
        }

        public CExodusConnection(string sIncName)
            : this()
        {
            m_sName = sIncName;
        }

        public CExodusConnection(string sIncName, string sServerLoc, string sLibrary)
            : this(sIncName)
        {
            m_sLibrary = sLibrary;
            m_sServerLocation = sServerLoc;
        }

        /// <summary>
        /// The library comes before the location here, while the three-argument overload takes the
        /// location first; the chained call swaps them back. Keep this in mind when adding
        /// arguments.
        /// </summary>
        public CExodusConnection(string sIncName, string sIncLib, string sIncLocation, int nIncludePort, string sIncLocalIP, string sIncProfile, string sIncPassword, bool bIncDefault)
            : this(sIncName, sIncLocation, sIncLib)
        {
            m_nServerPort = nIncludePort;
            m_sLocalIP = sIncLocalIP;
            m_sProfile = sIncProfile;
            m_sPassword = sIncPassword;
            m_bDefaultConn = bIncDefault;
        }

        /// <summary>
        /// A null or non-Exodus argument returns false. Port, local IP, profile, password and
        /// default flag are not compared.
        /// </summary>
        public override bool Equals(object pIncomingConn)
        {
            if (!(pIncomingConn is CExodusConnection))
            {
                return false;
            }
            else
            {
                if (m_sName != ((CExodusConnection)pIncomingConn).sName)
                {
                    return false;
                }

                if (m_sServerLocation != ((CExodusConnection)pIncomingConn).sServerLocation)
                {
                    return false;
                }
                if (m_sLibrary != ((CExodusConnection)pIncomingConn).sLibrary)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The casts to object avoid calling this operator again. Two nulls are equal, and a null
        /// on the left with a non-null on the right is not.
        /// </summary>
        public static bool operator ==(CExodusConnection pConn1, CExodusConnection pConn2)
        {
            if ((object)pConn1 == null)
            {
                return ((object)pConn2 == null);
            }
            return pConn1.Equals((object)pConn2);
        }

        public static bool operator !=(CExodusConnection pConn1, CExodusConnection pConn2)
        {
            if ((object)pConn1 == null)
            {
                return ((object)pConn2 != null);
            }
            return !(pConn1.Equals((object)pConn2));
        }

        public override int GetHashCode()
        {
            // The hash uses the fields compared in Equals, so equal connections hash alike.
            return (m_sName ?? string.Empty).GetHashCode() ^ (m_sServerLocation ?? string.Empty).GetHashCode() ^ (m_sLibrary ?? string.Empty).GetHashCode();
        }

        /// <summary>
        /// Copies every field, including the password, into a new instance. The one-argument
        /// constructor first sets the defaults, and the property setters then overwrite them.
        /// </summary>
        public object Clone()
        {
            CExodusConnection pClonedConn = new CExodusConnection(m_sName);
            pClonedConn.sLibrary = m_sLibrary;
            pClonedConn.sServerLocation = m_sServerLocation;
            pClonedConn.nServerPort = m_nServerPort;
            pClonedConn.sLocalIP = m_sLocalIP;
            pClonedConn.sProfile = m_sProfile;
            pClonedConn.sPassword = m_sPassword;
            pClonedConn.bDefaultConn = m_bDefaultConn;
            return pClonedConn;
        }

        //IXmlSerializable Methods
        XmlSchema IXmlSerializable.GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// ReadStartElement steps inside the wrapper element, and each read must name the next
        /// child in the exact order that WriteXml emits.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader pReader)
        {
            pReader.ReadStartElement();

            try
            {
                m_sName = pReader.ReadElementContentAsString("Name", "");
                m_sServerLocation = pReader.ReadElementContentAsString("ServerLocation", "");
                m_nServerPort = pReader.ReadElementContentAsInt("ServerPort", "");
                m_sLocalIP = pReader.ReadElementContentAsString("LocalIP", "");
                m_bDefaultConn = pReader.ReadElementContentAsBoolean("DefaultConn", "");
                m_sLibrary = pReader.ReadElementContentAsString("Library", "");
                // StartTime and EndTime are read only to move past them. Their values are
                // discarded.
                pReader.ReadElementContentAsString("StartTime", "");
                pReader.ReadElementContentAsString("EndTime", "");
                m_sProfile = pReader.ReadElementContentAsString("Profile", "");
                // The stored password text goes through CBlowfishCryptor.BDSDecryptString, which
                // pairs with BESEncryptString in WriteXml.
                m_sPassword = CBlowfishCryptor.BDSDecryptString(pReader.ReadElementContentAsString("Password", ""));

                pReader.ReadEndElement();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The serializer writes the enclosing element, so this method writes only the child
        /// elements.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter pWriter)
        {
            pWriter.WriteStartElement("Name");
            pWriter.WriteString(m_sName);
            pWriter.WriteEndElement();

            pWriter.WriteStartElement("ServerLocation");
            pWriter.WriteString(m_sServerLocation);
            pWriter.WriteEndElement();

            // WriteValue emits the int and bool in XML Schema form, which ReadElementContentAsInt
            // and ReadElementContentAsBoolean parse back.
            pWriter.WriteStartElement("ServerPort");
            pWriter.WriteValue(m_nServerPort);
            pWriter.WriteEndElement();

            pWriter.WriteStartElement("LocalIP");
            pWriter.WriteString(m_sLocalIP);
            pWriter.WriteEndElement();

            pWriter.WriteStartElement("DefaultConn");
            pWriter.WriteValue(m_bDefaultConn);
            pWriter.WriteEndElement();

            pWriter.WriteStartElement("Library");
            pWriter.WriteString(m_sLibrary);
            pWriter.WriteEndElement();

            // Empty StartTime and EndTime elements keep the layout that ReadXml expects.
            pWriter.WriteStartElement("StartTime");
            pWriter.WriteString("");
            pWriter.WriteEndElement();

            pWriter.WriteStartElement("EndTime");
            pWriter.WriteString("");
            pWriter.WriteEndElement();

            pWriter.WriteStartElement("Profile");
            pWriter.WriteString(m_sProfile);
            pWriter.WriteEndElement();

            pWriter.WriteStartElement("Password");
            pWriter.WriteString(CBlowfishCryptor.BESEncryptString(m_sPassword));
            pWriter.WriteEndElement();
        }
    }
}
