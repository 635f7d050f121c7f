/*
 * Runs a blocking TCP conversation with one server. The constructor resolves both endpoints
 * through a CGenericConnection, binds the socket and sets its timeouts; Connect then opens the
 * link. Callers fill pSendMsg and call SendMessage, and read replies into pReceiveMsg with
 * ReceiveMessage or ReceiveImmediateMessage. Problems are logged through CCommLogEntry to an
 * optional CCommLog and can be shown in a CMsgBox; fatal errors end in ShutDown. A reference count
 * and a monitor lock let several users share one conversation.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Threading;

namespace Catapult
{
    public class CGenericConv
    {
        //MEMBER VARIABLES
        protected string m_sName;
        /// <summary>
        /// True only between a successful Connect and the next failure or ShutDown.
        /// </summary>
        protected bool m_bStatus;
        /// <summary>
        /// Holds the latest error or log text; CCommLogEntry reads it when formatting entries.
        /// </summary>
        protected string m_sLastMsg;
        protected int m_nConversationTimeOut; //in seconds
        protected CSocketMessage m_pSendMsg;
        protected CSocketMessage m_pReceiveMsg;
        protected IPEndPoint m_pTargetSystem;
        protected IPEndPoint m_pLocalSystem;
        protected Socket m_pSocket;
        protected CCommLog m_pLog;
        protected bool m_bDisplayMsgs;
        protected bool m_bLogAllMsgs;
        /// <summary>
        /// Counts current users; DecrementRefCount shuts the conversation down when it reaches
        /// zero.
        /// </summary>
        protected int m_nRefCount;
        protected readonly Object m_pLock = new Object();
        /// <summary>
        /// Set only just before a retry, so the next ReceiveImmediateMessage keeps the bytes
        /// already appended to m_pReceiveMsg.
        /// </summary>
        private bool m_bResumeReceive;

        //PROPERTIES
        public string sName
        {
            get { return m_sName; }
            set { m_sName = value;}
        }

        // Controls flag
        public bool bStatus
        {
            get { return m_bStatus; }
            // bStatus, sLastMsg and pReceiveMsg have empty setters, so outside code can only read
            // them.
            set { }
        }

        public string sLastMsg
        {
            get { return m_sLastMsg; }
            set { }
        }

        /// <summary>
        /// Socket timeouts are computed from this value once, in the constructor. Assigning it
        /// later does not change an existing socket.
        /// </summary>
        public int nConversationTimeOut
        {
            get { return m_nConversationTimeOut; }
            set { m_nConversationTimeOut = value; }

        }

        public CSocketMessage pSendMsg
        {
            get { return m_pSendMsg; }
            set { m_pSendMsg = value; }
        }

        public CSocketMessage pReceiveMsg
        {
            get { return m_pReceiveMsg; }
            set { }
        }


        //CONSTRUCTORS AND DESTRUCTORS
        public CGenericConv()
        {
            m_nRefCount = 1;
            m_sName = "";
            m_bStatus = false;
            m_sLastMsg = "";
            m_nConversationTimeOut = 0;
            m_pSendMsg = null;
            m_pReceiveMsg = null;
            m_pTargetSystem = null;
            m_pLocalSystem = null;
            // With no socket, Connect only logs an error and returns.
            m_pSocket = null;
            m_pLog = null;
            m_bDisplayMsgs = false;
        }

        //sIncName: This Convention's Name
        //pIncTarget: Conversation Information
        //   Loc: Target IP
        //   Port: Target Port
        //   LocalIP: Local IP
        //sIncLogFileName: Path to log log file
        //bIncDisplayMsgFlag: Display or log messages that have user response
        //bIncLogAllMsgs: Log All Message to log file
        public CGenericConv(string sIncName, CGenericConnection pIncTarget, string sIncLogFileName, bool bIncDisplayMsgFlag, bool bIncLogAllMsgs)
        {
            if (sIncLogFileName.Length > 0)
            {
                // The log is open only for construction messages and is closed again at the end;
                // Connect reopens it.
                m_pLog = new CCommLog(sIncLogFileName, false);    //autostart false.
                m_pLog.OpenLog();
            }
            else
                m_pLog = null;

            m_sName = sIncName;
            m_pTargetSystem = pIncTarget.CreateEndPoint();
            // Returning early leaves m_pSocket null, and Connect then reports that no socket was
            // created.
            if (m_pTargetSystem == null)
            {
                LogMessage(eCommMsgType.CT_GENERALERROR, "Error:  Creation of target end point failed.");
                return;
            }

            m_pLocalSystem = pIncTarget.GetLocalEndPoint();

            if(m_pLocalSystem == null)
            {
                LogMessage(eCommMsgType.CT_GENERALERROR, "Error:  Creation of local end point failed.");
                return;
            }

            m_bStatus = false;
            m_sLastMsg = "";
            // The default of 30 seconds becomes 30000 milliseconds for both socket timeouts below.
            m_nConversationTimeOut = 30; //default
            m_bDisplayMsgs = bIncDisplayMsgFlag;
            m_bLogAllMsgs = bIncLogAllMsgs;

            m_pSendMsg = new CSocketMessage();
            m_pReceiveMsg = new CSocketMessage();

            // Uses the target's address family, so an IPv4 or IPv6 target gets a matching socket.
            m_pSocket = new Socket(m_pTargetSystem.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

            // Binding to the resolved local address fixes the outgoing interface. Port 0 from
            // GetLocalEndPoint lets the system choose the port.
            m_pSocket.Bind(m_pLocalSystem);
            m_pSocket.ReceiveTimeout = (nConversationTimeOut * 1000);
            m_pSocket.SendTimeout = (nConversationTimeOut * 1000);
            m_pSocket.Blocking = true;
            try
            {
                m_pSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
            }
            catch (System.Net.Sockets.SocketException)
            {
                LogMessage(eCommMsgType.CT_GENERALWARNING, "Socket Option KeepAlive is not valid and has been disabled");
            }
            if (m_pLog != null)
                m_pLog.CloseLog();
        }

        //METHODS
        //Connects to the server as defined by the SocketConv Struct.
        //bStatus is true if connected, false otherwise.
        public void Connect()
        {
            // Each Connect resets the reference count to one user.
            m_nRefCount = 1;
            if (m_pLog != null)
            {
                m_pLog.OpenLog();
            }

            if (m_pSocket == null)
            {
                m_bStatus = false;
                LogMessage(eCommMsgType.CT_CONNECTIONERROR, "Error:  No socket was created for this conversation.");
                if (m_pLog != null)
                    m_pLog.CloseLog();
                return;
            }

            try
            {
                // Blocks until connected or failed. On failure, ShutDown closes the log and no
                // reconnect is attempted.
                m_pSocket.Connect(m_pTargetSystem);
                m_bStatus = true;
                m_sLastMsg = "";
            }
            catch (SocketException e)
            {
                //connect failed
                m_bStatus = false;
                // Storing the exception text lets the CT_CONNECTIONERROR entry, which reads
                // sLastMsg, include it.
                m_sLastMsg = e.Message;
                LogMessage(eCommMsgType.CT_CONNECTIONERROR);
                if (m_bDisplayMsgs)
                {
                    CMsgBox pMsgBox = new CMsgBox(eMsgType.CT_ERROR, m_sLastMsg, false);
                    pMsgBox.ShowDialog();
                }
                ShutDown();
            }
        }

        public void LockConv()
        {
            // Each LockConv must be matched by an UnlockConv on the same thread. Monitor is
            // reentrant, so nested locks need as many unlocks.
            System.Threading.Monitor.Enter(m_pLock);
        }

        public void UnlockConv()
        {
            System.Threading.Monitor.Exit(m_pLock);
        }

        //Sends a SocketMessage to the server as defined by the SocketConv Struct.
        //returns true if the message is successfully sent, false otherwise.
        public bool SendMessage(int nIncRetries)
        {

            int nMsgSentBytes = 0;
            Byte[] pMsg = m_pSendMsg.pMessage;
            if (m_bLogAllMsgs)
            {
                LogMessage(eCommMsgType.CT_INFORMATIONAL, "Send: " + m_pSendMsg.sMsgString);
            }
            try
            {
                // A short send is turned into a SocketException with code 10000 so the catch below
                // can resend the rest.
                nMsgSentBytes = m_pSocket.Send(pMsg);
                if (nMsgSentBytes != this.m_pSendMsg.nLength)
                    throw new SocketException(10000);
                else
                    return true;
            }
            catch (SocketException e)
            {
                // Code 10060 is handled as a timeout. With retries left, it logs CT_SENDTIMEOUT
                // and either asks the user or retries at once, each retry using one count. At zero
                // retries it falls through to the fatal branch. For example, SendMessage(3) allows
                // up to four sends in all.
                if (e.ErrorCode == 10060 && nIncRetries > 0)
                {
                    LogMessage(eCommMsgType.CT_SENDTIMEOUT);
                    if (m_bDisplayMsgs)
                    {
                        CMsgBox pMsgBox = new CMsgBox(eMsgType.CT_WARNING, "Warning: A Send Time Out was encountered while trying to contact: " + m_pTargetSystem.Address.ToString(), false, eOptType.CT_RETRY, eOptType.CT_CANCEL, eMsgSize.CT_NORMAL);
                        DialogResult pResult = (pMsgBox.ShowDialog());
                        if (pResult == DialogResult.Retry)
                            return SendMessage(nIncRetries - 1);
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return SendMessage(nIncRetries - 1);
                    }
                }
                else if (e.ErrorCode == 10000)
                {
                    LogMessage(eCommMsgType.CT_INFORMATIONAL, "Send Message not complete; " + nMsgSentBytes.ToString() + " of " + m_pSendMsg.nLength.ToString() + " bytes sent successfully...Resending remaining message.");
                    // Replaces pSendMsg with its unsent tail and resends with the same retry
                    // count. For example, 6 of 10 bytes sent gives GetSubMsg(6, 4), bytes 6 to 9.
                    m_pSendMsg.pMessage = m_pSendMsg.GetSubMsg(nMsgSentBytes, m_pSendMsg.nLength - nMsgSentBytes);
                    return SendMessage(nIncRetries);
                }
                else
                {
                    LogMessage(eCommMsgType.CT_SENDERROR, e.Message);
                    if (m_bDisplayMsgs)
                    {
                        CMsgBox pMsgBox = new CMsgBox(eMsgType.CT_ERROR, e.Message, false);
                        pMsgBox.ShowDialog();
                    }
                    // Any other socket error is fatal: status drops and ShutDown closes the
                    // socket.
                    m_bStatus = false;
                    ShutDown();
                    return false;
                }
            }
        }

        //Waits until nLength bytes are available on the socket and reads them from the server as defined by the SocketConv Struct.
        //returns true if the message is successfully gotten, false otherwise.
        //ONLY USE THIS IF THE MESSAGE IS IN PARTS OR THE SIZE IS VARIABLE, otherwise use ReceiveImmediateMessage so the message is pulled off the wire.
        public bool ReceiveMessage(int nLength)
        {
            byte[] pReceivedMsg = new byte[nLength];

            try
            {
                // Polls every half second until nLength bytes are buffered or the socket no longer
                // reports itself connected. This wait has no deadline of its own.
                while (m_pSocket.Available < nLength && m_pSocket.Connected)
                {
                    Thread.Sleep(500);
                }

                if (!m_pSocket.Connected)
                {
                    // A disconnect during the wait is raised with the timeout code. The catch
                    // below treats every code alike and shuts down.
                    throw new System.Net.Sockets.SocketException(10060);
                }

                m_pSocket.Receive(pReceivedMsg);
                // The buffer replaces any earlier content of pReceiveMsg.
                m_pReceiveMsg.pMessage = pReceivedMsg;
                if (m_bLogAllMsgs)
                {
                    LogMessage(eCommMsgType.CT_INFORMATIONAL, "Receive: " + m_pReceiveMsg.sMsgString);
                }
                return true;
            }
            catch (SocketException e)
            {
                LogMessage(eCommMsgType.CT_RECEIVEERROR, e.Message);
                if (m_bDisplayMsgs) 
                {
                    CMsgBox pMsgBox = new CMsgBox(eMsgType.CT_ERROR, e.Message, false);
                    pMsgBox.ShowDialog();
                }
                m_bStatus = false;
                ShutDown();
                return false;
            }
        }

        //Gets a message of length nLength immediately (independant of length uing Available property of socket) from the wire as defined by the SocketConv Struct.
        //returns true if the message is successfully gotten, false otherwise.
        public bool ReceiveImmediateMessage(int nLength, int nIncRetries)
        {
            int nRecBytes = 0;
            if (!m_bResumeReceive)
                m_pReceiveMsg.pMessage = null;
            // Cleared at once so only the call right after a retry resumes; any later call starts
            // with an empty message.
            m_bResumeReceive = false;
            
            
            
            // One deadline covers the whole message, not each chunk: ReceiveTimeout milliseconds
            // from now, 30000 with the default. Each retry starts a new deadline.
            DateTime timeout = DateTime.Now.AddMilliseconds(m_pSocket.ReceiveTimeout);

            try
            {
                while (nLength > 0)
                {

                    // Waits until the whole remainder is buffered or the buffer holds
                    // ReceiveBufferSize bytes, so long messages are read in buffer-sized chunks.
                    // Sleep(0) only yields the thread, so the loop spins until the deadline.
                    while ( (m_pSocket.Available < nLength) && (m_pSocket.Available < m_pSocket.ReceiveBufferSize) )
                    {
                        if (DateTime.Now.CompareTo(timeout) >= 0)
                        {
                            throw new System.Net.Sockets.SocketException(10060);
                        }
                        Thread.Sleep(0);
                    }
                    
                    Byte[] pReceivedMsg;
                    // The chunk is the smaller of the remainder and ReceiveBufferSize. For
                    // example, with an 8192-byte buffer, 20000 bytes are read as 8192, 8192 and
                    // 3616 when each Receive fills its buffer.
                    if(nLength < m_pSocket.ReceiveBufferSize)
                    {
                        pReceivedMsg = new byte[nLength];
                    }
                    else
                    {
                        pReceivedMsg = new byte[m_pSocket.ReceiveBufferSize];
                    }
                    
                    nRecBytes = m_pSocket.Receive(pReceivedMsg);

                    m_pReceiveMsg.Append(pReceivedMsg);
                    // At a timeout, nLength holds what is still missing. For example, 100
                    // requested with 60 read leaves 40 for the retry.
                    nLength-= nRecBytes;
                }

                if (m_bLogAllMsgs)
                {
                    LogMessage(eCommMsgType.CT_INFORMATIONAL, "Receive: " + m_pReceiveMsg.sMsgString);
                }
                return true;
            }
            catch (SocketException e)
            {
                //check for timeouts
                if (e.ErrorCode == 10060 && nIncRetries > 0)
                {
                    // Retries follow the same count rule as SendMessage. Cancel returns false
                    // without shutting the socket down.
                    LogMessage(eCommMsgType.CT_RECEIVETIMEOUT);
                    if (m_bDisplayMsgs)
                    {
                        CMsgBox pMsgBox = new CMsgBox(eMsgType.CT_WARNING, "Warning: A Receive Time Out was encountered while trying to contact: " + m_pTargetSystem.Address.ToString(), false, eOptType.CT_RETRY, eOptType.CT_CANCEL, eMsgSize.CT_NORMAL);
                        DialogResult pResult = (pMsgBox.ShowDialog());
                        if (pResult == DialogResult.Retry)
                        {
                            m_bResumeReceive = true;
                            return ReceiveImmediateMessage(nLength, nIncRetries - 1);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Each retry keeps the bytes already received and asks only for the rest.
                        m_bResumeReceive = true;
                        return ReceiveImmediateMessage(nLength, nIncRetries - 1);
                    }
                }
                else
                {
                    LogMessage(eCommMsgType.CT_RECEIVEERROR, e.Message);
                    if (m_bDisplayMsgs)
                    {
                        CMsgBox pMsgBox = new CMsgBox(eMsgType.CT_ERROR, e.Message, false);
                        pMsgBox.ShowDialog();
                    }
                    // Any non-timeout error, or a timeout with no retries left, ends the
                    // conversation.
                    m_bStatus = false;
                    ShutDown();
                    return false;
                }
            }

        }

        //GETS AND SETS
        //gets the Address of the target as specified in the SockConv Struct
        public string GetAddress()
        {
            // The target endpoint is null when construction returned early, so this needs a fully
            // constructed conversation.
            return m_pTargetSystem.Address.ToString();
        }

        //gets the Port of the target as specified in the SockConv Struct
        public int GetPort()
        {
            return m_pTargetSystem.Port;
        }

        //gets the Local Address as specified in the SockConv Struct
        public string GetLocalAddr()
        {
            return m_pLocalSystem.Address.ToString();
        }


        //LOG METHODS
        protected bool LogMessage(eCommMsgType pIncMsgType)
        {
            if (m_pLog != null)
            {
                // The entry takes this conversation's current name and sLastMsg. Without a log,
                // the method returns true and does nothing.
                CCommLogEntry pTempEntry = (new CCommLogEntry(this, pIncMsgType));
                return m_pLog.WriteToLog(pTempEntry);
            }
            else
                return true;
        }

        protected bool LogMessage(eCommMsgType pIncMsgType, string sIncMsg)
        {
            if (m_pLog != null)
            {
                // sLastMsg changes only when a log exists, so without one the passed text is
                // dropped and the old value stays.
                m_sLastMsg = sIncMsg;
                CCommLogEntry pTempEntry = (new CCommLogEntry(this, pIncMsgType));
                return m_pLog.WriteToLog(pTempEntry);
            }
            else
                return true;
        }

        public void IncrementRefCount()
        {
            m_nRefCount++;
        }

        public void DecrementRefCount()
        {
            m_nRefCount--;
            // Runs at zero or below, so a further decrement calls ShutDown again, which then only
            // closes the log and clears status.
            if (m_nRefCount <= 0)
            {
                ShutDown();
            }
        }

        //CLOSE THE CONNECTION
        //Use this method to close the connection.
        //You must call this method before shutting down a server like Citadel.
        //If the connection is dead, this just cleans up.
        protected void ShutDown()
        {
            if (m_pSocket != null && m_pSocket.Connected)
            {
                // Overwrites pSendMsg with "EXIT" padded to 10 characters and sends it with up to
                // 3 timeout retries before closing.
                m_pSendMsg.SetMessage("EXIT".PadRight(10));
                SendMessage(3);
                //will make the client exit handle cleanly
                if (m_pSocket.Connected)
                    m_pSocket.Shutdown(SocketShutdown.Both);
                m_pSocket.Close();
            }

            if (m_pLog != null)
            {
                m_pLog.CloseLog();
            }

            // Status is cleared in every case, even when there was no socket.
            m_bStatus = false;
        }
    }
}
