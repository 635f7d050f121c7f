/*
 * Builds one log line for a conversation when constructed: the conversation's name, the current
 * local time, then a kind label and text chosen by the message type. CCommLog writes the result,
 * read through sCreatedMsg.
 */
using System;

namespace Catapult
{
    public class CCommLogEntry
    {
        string m_sCreatedMsg;

        /// <summary>
        /// The setter discards its value, so the text fixed by the constructor cannot be replaced.
        /// </summary>
        public string sCreatedMsg
        {
            get { return m_sCreatedMsg; }
            set { }
        }

        public CCommLogEntry(CGenericConv pIncConv, eCommMsgType pIncMsgType)
        {
            // Each case reads pIncConv.sLastMsg at this moment. For example, a conversation named
            // "Conv1" whose last message is "disk full" gives "[Conv1][<time>]Error: disk full"
            // for CT_GENERALERROR.
            switch (pIncMsgType)
            {
                case eCommMsgType.CT_GENERALWARNING:
                    // DateTime.Now.ToString() uses the current culture's format, so the timestamp
                    // layout depends on machine settings.
                    m_sCreatedMsg = "[" + pIncConv.sName + "][" + DateTime.Now.ToString() + "]" + "Warning: " + pIncConv.sLastMsg;
                    break;

                case eCommMsgType.CT_GENERALERROR:
                    m_sCreatedMsg = "[" + pIncConv.sName + "][" + DateTime.Now.ToString() + "]" + "Error: " + pIncConv.sLastMsg;
                    break;

                case eCommMsgType.CT_INFORMATIONAL:
                    m_sCreatedMsg = "[" + pIncConv.sName + "][" + DateTime.Now.ToString() + "]" + "Information: " + pIncConv.sLastMsg;
                    break;

                case eCommMsgType.CT_CONNECTIONERROR:
                    // The connection, send and receive cases also call GetAddress and GetPort,
                    // which read the conversation's target endpoint.
                    m_sCreatedMsg = "[" + pIncConv.sName + "][" + DateTime.Now.ToString() + "]"
                                 + "Error: The Socket conversation to " + pIncConv.GetAddress() + " on port " + pIncConv.GetPort().ToString()
                                 + " received a fatal connection error: "
                                 + pIncConv.sLastMsg;
                    break;

                case eCommMsgType.CT_SENDTIMEOUT:
                    // Timeout entries hold only the address and port, not sLastMsg.
                    m_sCreatedMsg = "[" + pIncConv.sName + "][" + DateTime.Now.ToString() + "]" + "Warning: The Socket conversation to " + pIncConv.GetAddress() + " timed out while trying to send a message on port " + pIncConv.GetPort().ToString() + ".";
                    break;

                case eCommMsgType.CT_SENDERROR:
                    m_sCreatedMsg = "[" + pIncConv.sName + "][" + DateTime.Now.ToString() + "]" + "Error: The Socket conversation to " + pIncConv.GetAddress()
                                            + " received a fatal error while trying to send a message on port " + pIncConv.GetPort().ToString() + ": " + pIncConv.sLastMsg;
                    break;

                case eCommMsgType.CT_RECEIVETIMEOUT:
                    m_sCreatedMsg = "[" + pIncConv.sName + "][" + DateTime.Now.ToString() + "]" + "Warning: The Socket conversation to " + pIncConv.GetAddress()
                                                                + " timed out while receiving a message on port " + pIncConv.GetPort().ToString() + ".";
                    break;

                case eCommMsgType.CT_RECEIVEERROR:
                    m_sCreatedMsg = "[" + pIncConv.sName + "][" + DateTime.Now.ToString() + "]" + "Error: The Socket conversation to " + pIncConv.GetAddress()
                        + " received a fatal error while receiving a message on port " + pIncConv.GetPort().ToString() + ": " + pIncConv.sLastMsg;
                    break;

                default:
                    // An unlisted type leaves the message null.
                    break;
            }
        }
    }
}
