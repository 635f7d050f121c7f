/*
 * Extends a connection description with a library name and start and end time strings. It gives
 * the type value equality over name, server location, port and library. The == and != operators
 * handle null operands, then defer to Equals, so all three agree.
 */
using System;

namespace Catapult
{
    [Serializable]
    public class CExodusConnection
        : CGenericConnection
    {

        string m_sLibrary;
        string m_sStartTime;
        string m_sEndTime;

        public string sLibrary
        {
            get { return m_sLibrary; }
            set { m_sLibrary = value; }
        }

        public string sStartTime
        {
            get { return m_sStartTime; }
            set { m_sStartTime = value; }
        }

        public string sEndTime
        {
            get { return m_sEndTime; }
            set { m_sEndTime = value; }
        }

        /// <summary>
        /// Only the name is given; the other fields start empty or zero. The time fields stay empty
        /// with either constructor.
        /// </summary>
        public CExodusConnection(string sIncName)
        {
            m_sName = sIncName;
            m_sLibrary = "";
            m_sServerLocation = "";
            m_nServerPort = 0;
            m_sLocalIP = "";
            m_bDefaultConn = false;
            m_sStartTime = "";
            m_sEndTime = "";
        }

        public CExodusConnection(string sIncName, string sIncLib, string sIncLocation, int nIncPort, string sIncLocalIP, bool bIncDefault)
        {
            m_sName = sIncName;
            m_sLibrary = sIncLib;
            m_sServerLocation = sIncLocation;
            m_nServerPort = nIncPort;
            m_sLocalIP = sIncLocalIP;
            m_bDefaultConn = bIncDefault;
            m_sStartTime = "";
            m_sEndTime = "";
    }

        /// <summary>
        /// Local IP, default flag and the time fields play no part, so two entries differing only
        /// there are equal. A null or plain CGenericConnection argument returns false.
        /// </summary>
        public override bool Equals(Object pIncConn)
        {
            if (!(pIncConn is CExodusConnection))
                return false;

            if (this.m_sName != ((CExodusConnection)(pIncConn)).sName)
                return false;
            
            if (this.m_sServerLocation != ((CExodusConnection)(pIncConn)).sServerLocation)
                return false;
            
            if (this.m_nServerPort != ((CExodusConnection)(pIncConn)).nServerPort)
                return false;
            
            if (this.m_sLibrary != ((CExodusConnection)(pIncConn)).sLibrary)
                return false;

            return true;
        }

        public static bool operator ==(CExodusConnection pConn1, CExodusConnection pConn2)
        {
          // Casting to object makes this a reference test for null instead of calling this
          // operator again.
          if ((object) pConn1 == null)
          {
            return (object)pConn2 == null;
          }
          // With a non-null left operand, a null right operand fails the type test in Equals and
          // gives false.
          return pConn1.Equals(pConn2);
        }

        public static bool operator !=(CExodusConnection pConn1, CExodusConnection pConn2)
        {
          if ((object) pConn1 == null)
          {
            return (object) pConn2 != null;
          }
          return ! pConn1.Equals(pConn2);
        }
}
}
