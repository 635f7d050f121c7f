/*
 * Builds one formatted communication log line at construction time and exposes it read-only
 * through sCreatedMsg. One constructor describes socket conversations by address and port; the
 * other describes HTTP requests by target URL. Both prefix the text with the conversation name and
 * the current local time in brackets, then a severity label, so every line starts with
 * "[name][time]".
 */
using System;

namespace Meldator
{
    /// <summary>
    /// Used for create entries into the communication logs
    /// </summary>
    public class CCommLogEntry
    {
        private string m_sCreatedMsg;

        public string sCreatedMsg
        {
            get { return m_sCreatedMsg; }
        }

        /// <summary>
        /// Example: name "Link", address "host", port "5000", CT_SENDTIMEOUT gives
        /// "[Link][&lt;now&gt;]Warning: The Socket conversation to host timed out while trying to
        /// send a message on port 5000.". The port arrives as a string and is inserted as given.
        /// </summary>
        public CCommLogEntry(string sConvName, string sConvAddress, string sConvPort, eCommMsgType pIncomingMsgType, string sMsg)
        {
            // A message type not matched by any case leaves m_sCreatedMsg null, so the entry
            // produces no text.
            switch(pIncomingMsgType)
            {
                case eCommMsgType.CT_GENERALWARNING:
                    m_sCreatedMsg = "[" + sConvName + "][" + DateTime.Now.ToString() + "]Warning: " + sMsg;
                    break;
                case eCommMsgType.CT_GENERALERROR:
                    m_sCreatedMsg = "[" + sConvName + "][" + DateTime.Now.ToString() + "]Error: " + sMsg;
                    break;
                case eCommMsgType.CT_INFORMATIONAL:
                    m_sCreatedMsg = "[" + sConvName + "][" + DateTime.Now.ToString() + "]Information: " + sMsg;
                    break;
                case eCommMsgType.CT_CONNECTIONERROR:
                    m_sCreatedMsg = "[" + sConvName + "][" + DateTime.Now.ToString() + "]Error: The Socket conversation to " + sConvAddress + " on port " + sConvPort + " received a fatal connection error: " + sMsg;
                    break;
                // The two timeout cases ignore sMsg and build their text only from the address and
                // port.
                case eCommMsgType.CT_SENDTIMEOUT:
                    m_sCreatedMsg = "[" + sConvName + "][" + DateTime.Now.ToString() + "]Warning: The Socket conversation to " + sConvAddress + " timed out while trying to send a message on port " + sConvPort + ".";
                    break;
                case eCommMsgType.CT_SENDERROR:
                    m_sCreatedMsg = "[" + sConvName + "][" + DateTime.Now.ToString() + "]Error: The Socket conversation to " + sConvAddress + " received a fatal error while trying to send a message on port " + sConvPort + ": " + sMsg;
                    break;
                case eCommMsgType.CT_RECEIVETIMEOUT:
                    m_sCreatedMsg = "[" + sConvName + "][" + DateTime.Now.ToString() + "]Warning: The Socket conversation to " + sConvAddress + " timed out while receiving a message on port " + sConvPort + ".";
                    break;
                case eCommMsgType.CT_RECEIVEERROR:
                    m_sCreatedMsg = "[" + sConvName + "][" + DateTime.Now.ToString() + "]Error: The Socket conversation to " + sConvAddress + " received a fatal error while receiving a message on port " + sConvPort + ": " + sMsg;
                    break;
            }
        }

        /// <summary>
        /// This overload takes one URL instead of an address and port, and folds several socket
        /// message types into shared HTTP wordings.
        /// </summary>
        public CCommLogEntry(string sConvName, string sTargetUrl, eCommMsgType pIncomingMsgType, string sMsg)
        {
            switch (pIncomingMsgType)
            {
                case eCommMsgType.CT_GENERALWARNING:
                    m_sCreatedMsg = "[" + sConvName + "][" + DateTime.Now.ToString() + "]Warning: " + sMsg;
                    break;
                case eCommMsgType.CT_GENERALERROR:
                    // The label here is "General Error", while the socket overload writes plain
                    // "Error" for the same type.
                    m_sCreatedMsg = "[" + sConvName + "][" + DateTime.Now.ToString() + "]General Error: " + sMsg;
                    break;
                case eCommMsgType.CT_INFORMATIONAL:
                    m_sCreatedMsg = "[" + sConvName + "][" + DateTime.Now.ToString() + "]Information: " + sMsg;
                    break;
                // Connection, send and receive errors all produce the same "Connection Error"
                // line, so the log does not show which phase failed.
                case eCommMsgType.CT_CONNECTIONERROR:
                case eCommMsgType.CT_SENDERROR:
                case eCommMsgType.CT_RECEIVEERROR:
                    {
                        m_sCreatedMsg = "[" + sConvName + "][" + DateTime.Now.ToString() + "]Connection Error: The HTTP request to " + sTargetUrl + " failed: " + sMsg;
                        break;
                    }

                // Both timeout types share one warning, and sMsg is dropped.
                case eCommMsgType.CT_SENDTIMEOUT:
                case eCommMsgType.CT_RECEIVETIMEOUT:
                    {
                        m_sCreatedMsg = "[" + sConvName + "][" + DateTime.Now.ToString() + "]Warning: The HTTP request to " + sTargetUrl + " timed out.";
                        break;
                    }
            }
        }
    }
}
