/*
 * Holds one socket message as a byte array and keeps its length and ASCII text in step whenever
 * the bytes change through pMessage. CGenericConv fills it for sending, appends received chunks to
 * it, and cuts unsent tails from it with GetSubMsg.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Catapult
{
    public class CSocketMessage
        : ICloneable
    {
        #region Class Member Variables
        private int m_nLength;
        private byte[] m_pMessage;
        private string m_sMsgString;
        #endregion

        #region Class Properties
        public int nLength
        {
            get { return m_nLength; }
        }

        public byte[] pMessage
        {
            // A null message reads as an empty array, so Append and other callers never get null.
            get
            {
                if (m_pMessage != null)
                    return m_pMessage;
                else
                    return new byte[0];
            }
            set
            {
                if (value != null)
                {
                    // Stores the caller's array itself, not a copy. Later changes to that array
                    // alter the bytes but not nLength or sMsgString.
                    m_pMessage = value;
                    m_nLength = m_pMessage.Length;  //for unicode, change to length*2
                    // ASCII decoding turns each byte above 127 into '?', so sMsgString can differ
                    // from the bytes.
                    m_sMsgString = System.Text.Encoding.ASCII.GetString(m_pMessage);
                }
                else
                {
                    m_pMessage = null;
                    m_nLength = 0;
                    m_sMsgString = "";
                }
            }
        }
        public string sMsgString
        { 
            get { return m_sMsgString; }
        }
        #endregion

        #region Constructors
        public CSocketMessage()
        {
            m_nLength = 0;
            m_pMessage = null;
            m_sMsgString = "";
        }

        public CSocketMessage(Byte[] pIncMsg)
        {
            if (pIncMsg != null)
            {
                pMessage = pIncMsg;
            }
            else
            {
                this.m_nLength = 0;
                m_pMessage = null;
                m_sMsgString = "";
            }
        }
        #endregion

        #region Class Methods
        public char[] GetCharArray()
        {
            if (m_pMessage != null)
                return m_sMsgString.ToCharArray();
            else
                return null;
        }

        public byte[] GetSubMsg(int nStartPos, int nLength)
        {
            int i;
            // Returns null rather than an empty array; the pMessage setter turns null into an
            // empty message.
            if ((nLength == 0) || (nStartPos >= m_nLength))
                return null;
            else
            {
                byte[] pSubMsg = new byte[nLength];
                // Positions past the end are filled with zeros. For example, on a 5-byte message
                // GetSubMsg(3, 4) returns bytes 3 and 4 followed by two zeros.
                for (i = 0; i < nLength; i++)
                {
                    if ((i + nStartPos) < m_nLength)
                        pSubMsg[i] = this.m_pMessage[i + nStartPos];
                    else
                        pSubMsg[i] = 0;
                }
                return pSubMsg;
            }
        }

        public void SetMessage(string sIncMsg)
        {
            // A null string is ignored and leaves the message unchanged; characters outside ASCII
            // are encoded as '?'.
            if (sIncMsg != null)
            {
                this.pMessage = System.Text.Encoding.ASCII.GetBytes(sIncMsg);
            }
        }

        public void SetMessage(char[] sIncMsg)
        {
            if (sIncMsg != null)
            {
                this.pMessage = System.Text.Encoding.ASCII.GetBytes(sIncMsg);
            }
        }

        public void Append(byte[] pIncMsg)
        {
            if (pIncMsg != null)
            {
                List<byte> pTempMsg = new List<byte>();
                // Reading pMessage instead of m_pMessage gives an empty array for a null message,
                // so the first append works. Each call copies both parts into a new array.
                pTempMsg.AddRange(this.pMessage);
                pTempMsg.AddRange(pIncMsg);
                this.pMessage = pTempMsg.ToArray();
            }

        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            CSocketMessage pClonedObj = new CSocketMessage();
            // Copies the bytes into a new array so the clone and the original share no storage;
            // the setter rebuilds the length and text.
            pClonedObj.pMessage = (byte[])(this.pMessage.Clone());
            return pClonedObj;
        }

        #endregion
    }
}
