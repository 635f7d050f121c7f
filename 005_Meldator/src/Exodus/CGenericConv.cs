/*
 * Manages one TCP conversation with a server. The constructor resolves the target endpoint (and a
 * local one if configured) from a Meldator connection, creates a blocking socket and sets up an
 * optional comm log, and Connect opens the link. Callers wrap each exchange in StartTransaction
 * and EndTransaction, which hold a shared monitor lock and reconnect first when the status is not
 * ACTIVE. SendMessage and ReceiveMessage move the bytes and turn socket failures into status
 * changes and CCommException. m_pStatus is the shared state that every path reads and writes, and
 * a reference count decides when ShutDown sends EXIT and closes the socket and log.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;


namespace Exodus
{
	public class CGenericConv
	{
        /// <summary>
        /// Text of the most recent failure. Connect clears it on success, and the one-argument
        /// LogMessage writes it as the log entry's text.
        /// </summary>
        protected string m_sLastError;
        public string sLastError { get { return m_sLastError; } }
        
        protected bool m_bLastErrorHandled;
        public bool bLastErrorHandled { get { return m_bLastErrorHandled; } }

        /// <summary>
        /// Source of the profile, password and target endpoint for QuickConnect. It must be
        /// assigned before QuickConnect reaches its default branch, which dereferences it.
        /// </summary>
        public Meldator.CPrestoConnection m_pPrestoTarget;
        protected string m_sProfile;
        protected string m_sPassword;
        protected string m_sName;
        public string sName { get { return m_sName; } set { m_sName = value; } }

        /// <summary>
        /// Conversation state. Connect, the send and receive paths, DecrementRefCount, KillConv and
        /// QuickConnect all branch on it or overwrite it.
        /// </summary>
        protected eConvStatus  m_pStatus;
        /// <summary>
        /// Timeout in seconds. CreateSocket multiplies it by 1000 for the socket timeouts, and
        /// ReceiveMessage uses it (or ten times it) as its polling deadline. The default
        /// constructor leaves it at 0, and the full constructor sets 30.
        /// </summary>
        protected Int32 m_nConversationTimeOut;
        
        public Int32 nRefCount { get { return m_nRefCount; } }
        public Int32 nConversationTimeOut { get { return m_nConversationTimeOut; } set { m_nConversationTimeOut = value;} }
        public bool bDisplayMsgs { get { return m_bDisplayMsgs; } set { m_bDisplayMsgs = value;} }

			
		/// <summary>
		/// A null target makes the constructor stop with INIT_ERROR. The local endpoint stays null
		/// unless a local IP is configured, in which case CreateSocket binds to it.
		/// </summary>
		protected IPEndPoint	m_pTargetEndPoint;
        protected IPEndPoint	m_pLocalEndPoint;
        protected Socket		m_pSocket;

        /// <summary>
        /// Optional comm log. It is null when no log name is given, and every LogMessage call then
        /// only returns true.
        /// </summary>
        protected Meldator.CCommLog  m_pLog;
        protected bool            m_bDisplayMsgs;
        protected bool            m_bLogAllMsgs;
        
        public TimeSpan pServerTimeOffset { get { return m_pServerTimeOffset; } }
        public eConvStatus pStatus { get { return m_pStatus; } set { m_pStatus = value; } }
        public string sProfile { get { return m_sProfile; } set { m_sProfile = value; } }
        public string sPassword { get { return m_sPassword; } set { m_sPassword = value; } }

        internal bool LogMessages { get { return m_bLogAllMsgs; } set { m_bLogAllMsgs = value; }}

        /// <summary>
        /// Number of holders of this conversation. Connect raises it to at least 1, and
        /// DecrementRefCount shuts down when it reaches zero or below.
        /// </summary>
        protected Int32  m_nRefCount;
        /// <summary>
        /// Lock for transactions and reference counting. Monitor is re-entrant, so a thread inside
        /// StartTransaction can still call IncrementRefCount or ForceShutdown without blocking
        /// itself.
        /// </summary>
        protected readonly Object m_pLock = new Object();

        protected DateTime m_pStartDateTime;
        /// <summary>
        /// Server time minus local time, less one minute. Only SetServerTimeOffset sets it, and it
        /// is zero until then.
        /// </summary>
        protected TimeSpan m_pServerTimeOffset;

        //---------------------------------------------------------------
		// Definition
		//---------------------------------------------------------------
		public CGenericConv()
        {
            // Puts the conversation in an idle INACTIVE state with no endpoints, no log and a zero
            // timeout. The full constructor chains here first and then overrides what it needs.
            m_sLastError = "";
            
            m_nRefCount = 0;
            m_sName = "";

            m_pStatus = eConvStatus.INACTIVE;
            m_nConversationTimeOut = 0;
            m_pTargetEndPoint = null;
            m_pLocalEndPoint = null;

            m_pLog = null;
            m_bDisplayMsgs = false;

            m_pStartDateTime = DateTime.Now;
            m_pServerTimeOffset = TimeSpan.Zero;
        }

        public CGenericConv( String   sIncName,
                                    Meldator.CGenericConnection pTarget,
                                    string sLogName,
                                    bool bDispMsgFlag,
                                    bool bLogAllMsgs ) : this()
        {
            // An empty log name leaves logging off. Otherwise the log lives in a Generic folder
            // under the server location string. sLogName must not be null.
            if (sLogName.Length > 0)
            {
                m_pLog = new Meldator.CCommLog( pTarget.sServerLocation + "\\Generic\\" + sLogName, true );
            }
            else
            {
                m_pLog = null;
            }

            m_sName = sIncName;
            // If resolution fails, construction stops with INIT_ERROR before CreateSocket runs.
            // m_pSocket then stays null, and Connect does nothing for this object.
            m_pTargetEndPoint = pTarget.CreateTargetEndPoint();

            if (m_pTargetEndPoint == null)
            {
                m_sLastError = "The target IP/Host \"" + pTarget.sServerLocation + "\" is either unknown or not valid. Re-enter and try again.";
                LogMessage( Meldator.eCommMsgType.CT_GENERALERROR, "Error: " + m_sLastError );
                m_pStatus = eConvStatus.INIT_ERROR;
                return;
            }
            else if (pTarget.sLocalIP != string.Empty)
            {
                // A local endpoint is built only when a local IP is configured. CreateSocket later
                // binds the socket to it.
                m_pLocalEndPoint = pTarget.CreateLocalEndPoint(0);
                if (m_pLocalEndPoint == null)
                {
                    m_sLastError = "The local IP \"" + pTarget.sLocalIP + "\" is either unknown or not valid. Choose a new value and try again.";
                    LogMessage(Meldator.eCommMsgType.CT_GENERALERROR, "Error: " + m_sLastError);
                    m_pStatus = eConvStatus.INIT_ERROR;
                    return;
                }
            }

            // The timeout must be set before CreateSocket, which reads it. The value 30 gives send
            // and receive timeouts of 30000 ms.
            m_nConversationTimeOut = 30;
			m_bDisplayMsgs = bDispMsgFlag;	
            m_bLogAllMsgs = bLogAllMsgs;

            CreateSocket();

            // The log is closed once setup messages are written. Connect and QuickConnect call
            // OpenLog again before use.
            if (m_pLog != null)
            {
                m_pLog.CloseLog();
            }
        }

		//---------------------------------------------------------------
		// Setup Methods  
		//---------------------------------------------------------------
        protected void CreateSocket()
        {
            // Builds a fresh IPv4 TCP socket. Reconnect and QuickConnect replace m_pSocket this
            // way after a close, because a closed Socket cannot be connected again.
            m_pSocket = new Socket(AddressFamily.InterNetwork,
                                   SocketType.Stream,
                                   ProtocolType.Tcp);

            m_pSocket.Blocking = true;
            try
            {
                m_pSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
            }
            catch (System.Net.Sockets.SocketException)
            {
                // Keep-alive stays disabled if the option cannot be set
            }

            // The bind has to happen before the socket connects, so it is done here at creation.
            if (m_pLocalEndPoint != null)
            {
                m_pSocket.Bind(m_pLocalEndPoint);
            }

            // A timeout of zero means the socket waits without limit. Objects built with the
            // default constructor get this.
            m_pSocket.ReceiveTimeout = nConversationTimeOut * 1000;
            m_pSocket.SendTimeout = nConversationTimeOut * 1000;
        }

		//---------------------------------------------------------------
		// Transaction handling methods   
		//---------------------------------------------------------------
		public virtual void Connect()
		{
			// An INIT_ERROR conversation has no usable endpoint or socket, so Connect returns
			// silently. Every other status attempts the connection.
			if (m_pStatus != eConvStatus.INIT_ERROR)
			{
				// The first Connect counts as one holder. A single later DecrementRefCount then
				// brings the count to zero and shuts down.
				if (m_nRefCount < 1)
				{
					m_nRefCount = 1;
				}

				if (m_pLog != null)
				{
					m_pLog.OpenLog();
				}
				
				try
				{
					m_pSocket.Connect( m_pTargetEndPoint );
                    m_pStatus = eConvStatus.ACTIVE;
                    m_sLastError = "";
				} 
				catch(SocketException e)
				{
                    // The failure text is kept in m_sLastError so the one-argument LogMessage
                    // records it, and it is shown in a dialog if messages are enabled. The status
                    // then becomes CONN_ERROR, and ShutDown closes the log; the socket is not
                    // connected, so it is left alone.
                    m_sLastError = e.Message;
                    LogMessage(Meldator.eCommMsgType.CT_CONNECTIONERROR);

                    if (m_bDisplayMsgs)
                    {
                        using(Meldator.CMsgBox pMsgBox = new Meldator.CMsgBox(Meldator.eMsgType.ERROR,m_sLastError,false,Meldator.eOptType.OK))
                        {
                            pMsgBox.ShowDialog();
                        }
                    }

                    m_pStatus = eConvStatus.CONN_ERROR;
                    ShutDown();
                }
			}
		}

        /// <summary>
        /// Returns true only if closing, creating a new socket and calling Connect leave the status
        /// ACTIVE. A CCommException raised during these steps yields false.
        /// </summary>
        public virtual Boolean Reconnect()
        {
            try
            {
                //close the socket
                if (m_pSocket.Connected) ShutDown();

                // Resetting the status here ensures a stale TIMEOUT or error status does not
                // survive the new socket and Connect.
                m_pStatus = eConvStatus.INACTIVE;

                //reset socket
                CreateSocket();

                //connect socket
                Connect();
            }
            catch (Meldator.CCommException)
            {
                return false;
            }

            return m_pStatus == eConvStatus.ACTIVE;
        }

        /// <summary>
        /// Takes the conversation lock and holds it until EndTransaction, so only one thread at a
        /// time runs a send and receive sequence. If the status is not ACTIVE it reconnects once.
        /// If that fails it throws CCommException with the lock still held, so EndTransaction is
        /// still needed to release it.
        /// </summary>
        public void StartTransaction()
        {
            LockConv();

            if (m_pStatus != eConvStatus.ACTIVE)
            {
                Reconnect();
                if (m_pStatus != eConvStatus.ACTIVE)
                {
                    throw new Meldator.CCommException(true);
                }
            }
        }
		
		public void EndTransaction()
		{
			Trace.WriteLine("");
			// Pairs with the Monitor.Enter taken in StartTransaction.
			UnlockConv();
		}

		protected void LockConv()
		{
            Monitor.Enter(m_pLock);
		}
		
		protected void UnlockConv()
		{
			try 
			{
				// Monitor.Exit throws SynchronizationLockException when the calling thread does
				// not hold the lock. That exception is swallowed, so an unmatched EndTransaction
				// has no effect.
				Monitor.Exit(m_pLock);
			} 
			catch (SynchronizationLockException)
			{
				// Do Nothing
			}
		}
		
		//---------------------------------------------------------------
		// Message Handling
		//---------------------------------------------------------------
		public void SendMessage(String sIncomingMsg)
		{
			// The string, byte and char overloads each wrap their input in a SEND message and
			// share the retrying send below.
			Meldator.CSocketMessage pSendMsg = new Meldator.CSocketMessage(Meldator.eSocketMsgType.SEND,sIncomingMsg);
			SendMessage(pSendMsg);
		}
		
		public void SendMessage(Byte[] pIncomingMsg)
		{
			Meldator.CSocketMessage pSendMsg = new Meldator.CSocketMessage(Meldator.eSocketMsgType.SEND,pIncomingMsg);
			SendMessage(pSendMsg);
		}
		
		public void SendMessage(char[] pIncomingMsg)
		{
			Meldator.CSocketMessage pSendMsg = new Meldator.CSocketMessage(Meldator.eSocketMsgType.SEND,pIncomingMsg);
			SendMessage(pSendMsg);
		}
		
		public virtual void SendMessage(Meldator.CSocketMessage pSendMsg)
        {
            // Passes false to mark a first attempt, so the socket-recovery path below may still
            // run once.
            SendMessage(pSendMsg, false);
        }

        /// <summary>
        /// Loops until Send accepts the whole message. A short send is turned into a local
        /// SocketException 10000, and only the unsent tail is resent. The case handled as a send
        /// timeout either waits for the user's Retry or ends in TIMEOUT and CCommException. Any
        /// other socket error sets GEN_ERROR and throws.
        /// </summary>
        private void SendMessage(Meldator.CSocketMessage pSendMsg, bool bIsRetry)
        {
            Int32 nSendLength = 0;

            if (m_bLogAllMsgs)
            {
                LogMessage(Meldator.eCommMsgType.CT_INFORMATIONAL, "Send: " + pSendMsg.sAsString);
            }

			while (true)
			{
                try
                {
                    Byte[] pByteMsg = pSendMsg.pAsBytes;
                    nSendLength = m_pSocket.Send(pByteMsg);

                    // Example: for a 100-byte message, Send returns 60. Code 10000 is thrown, the
                    // log reports 60 of 100, and the next pass sends a new 40-byte message built
                    // from offset 60.
                    if (nSendLength != pSendMsg.nLength)
                    {
                        throw new SocketException(10000);
                    }

                    break;
                }
                catch (SocketException ex)
                {
                    switch (ex.ErrorCode)
                    {
                        case 10000:

                            LogMessage(Meldator.eCommMsgType.CT_SENDERROR, "Send Message not complete: " + nSendLength.ToString() + " of " + pSendMsg.nLength.ToString() + " bytes sent successfully...Resending remaining message.");

                            pSendMsg = new Meldator.CSocketMessage(Meldator.eSocketMsgType.SEND, pSendMsg.GetSubMsgAsBytes(nSendLength, pSendMsg.nLength - nSendLength));
                            // Go through the loop again
                            break;
                        // With messages shown, Retry reaches the break and the loop resends the
                        // same message. Cancel logs, sets TIMEOUT, calls ShutDown and throws with
                        // true as its first argument. Without messages, it sets TIMEOUT and throws
                        // at once, without calling ShutDown.
                        case 10060:
                            LogMessage(Meldator.eCommMsgType.CT_SENDTIMEOUT);

                            if (m_bDisplayMsgs)
                            {
                                DialogResult pResult;
                                using (Meldator.CMsgBox pMsgBox = new Meldator.CMsgBox(Meldator.eMsgType.WARNING,
                                                                                   "Warning: A Send Time Out was encountered while trying to contact: " + m_pTargetEndPoint.Address.ToString(),
                                                                                   false,
                                                                                   Meldator.eOptType.RETRY,
                                                                                   Meldator.eOptType.CANCEL))
                                {
                                    pResult = pMsgBox.ShowDialog();
                                }

                                if (pResult != DialogResult.Retry)
                                {
                                    LogMessage(Meldator.eCommMsgType.CT_SENDERROR, "Send Message not complete: " + nSendLength.ToString() + " of " + pSendMsg.nLength.ToString() + " bytes sent successfully...");
                                    m_pStatus = eConvStatus.TIMEOUT;
                                    ShutDown();
                                    throw new Meldator.CCommException(true, "Error: A Send Time Out was encountered while trying to contact: " + m_pTargetEndPoint.Address.ToString());
                                }
                            }
                            else
                            {
                                m_pStatus = eConvStatus.TIMEOUT;
                                throw new Meldator.CCommException(false, "Error: A Send Time Out was encountered while trying to contact: " + m_pTargetEndPoint.Address.ToString());
                            }

                            break;

                        default:
                            LogMessage(Meldator.eCommMsgType.CT_SENDERROR, ex.Message);
                            m_pStatus = eConvStatus.GEN_ERROR;
                            throw new Meldator.CCommException(false, "Error: Send Message failed for an unknown reason while trying to contact: " + m_pTargetEndPoint.Address.ToString());
                    }
                }
                catch (ObjectDisposedException)
                {
                    //the socket has been destroyed somehow.
                    //try once to reset the conn
                    if (!bIsRetry && m_pSocket == null)
                    {
                        CreateSocket();
                        if (m_pSocket != null)
                        {
                            m_pSocket.Connect(m_pTargetEndPoint);
                            if (m_pSocket.Connected)
                            {
                                SendMessage(pSendMsg, true);
                                break;
                            }
                        }
                    }

                    //unable to recover the socket
                    LogMessage(Meldator.eCommMsgType.CT_CONNECTIONERROR, "The socket was destroyed before the send attempt could complete.");                    
                    throw new Meldator.CCommException(false, "Error: Send Message failed due to a socket error while trying to contact: " + m_pTargetEndPoint.Address.ToString());
                }
			}
        }
		
		/// <summary>
		/// Collects exactly nLength bytes. NO_WAIT reads at most what is already buffered, capped
		/// at nLength, and returns at once, possibly empty. The other modes poll every 50 ms and
		/// append what is available until the length is reached, the status becomes EXIT (an empty
		/// NONE message is returned) or the deadline passes.
		/// </summary>
		public virtual Meldator.CSocketMessage ReceiveMessage( Int32 nLength, ESocketDataWait eWait )
		{
			Meldator.CSocketMessage pReceivedMsg = new Meldator.CSocketMessage(Meldator.eSocketMsgType.RECEIVE);
			Byte[] pByteBuf;
			Int32 nReceiveCount;

			if (eWait == ESocketDataWait.NO_WAIT)
			{
				if (m_pSocket.Available > 0)
				{
					pByteBuf = new Byte[Math.Min(m_pSocket.Available, nLength)];
					nReceiveCount = m_pSocket.Receive( pByteBuf );
					pReceivedMsg.AppendBytes(pByteBuf,nReceiveCount);
				}

				return pReceivedMsg;
			}

			DateTime pTimeOut;
            DateTime pLastTime;
		    Meldator.CSocketMessage pTempMsg;
			try
			{
                // With a 30 s conversation timeout, WAIT_ONE allows 30 s and WAIT_EXTENDED 300 s.
                // In any other wait mode this deadline is never checked, so polling lasts until
                // the length is reached or the status is EXIT.
                if(eWait == ESocketDataWait.WAIT_EXTENDED)
				{
                    pLastTime = DateTime.Now;
				    pTimeOut = pLastTime.AddSeconds(m_nConversationTimeOut*10);
				}
				else
				{
                    pLastTime = DateTime.Now;
				    pTimeOut = pLastTime.AddSeconds(m_nConversationTimeOut);
				}

			    while(true)
			    {
                    // KillConv on another thread sets EXIT. Checking it on each pass lets a
                    // waiting receive end without data.
                    if (m_pStatus == eConvStatus.EXIT)
                    {
                        pTempMsg = new Meldator.CSocketMessage(Meldator.eSocketMsgType.NONE);
        			    break;
                    }
                    
			        if (eWait == ESocketDataWait.WAIT_ONE || eWait == ESocketDataWait.WAIT_EXTENDED)
			        {
					    // The deadline is fixed from the start and is not extended when data
					    // arrives. Only a user Retry restarts it below.
					    if (pTimeOut.CompareTo(DateTime.Now) < 0)
					    {
                            LogMessage(Meldator.eCommMsgType.CT_RECEIVETIMEOUT);

                            if (m_bDisplayMsgs)
                            {
                                DialogResult pResult;
                                using (Meldator.CMsgBox pMsgBox = new Meldator.CMsgBox(Meldator.eMsgType.WARNING,
                                                                                   "Warning: A Receive Time Out was encountered while trying to contact: " + m_pTargetEndPoint.Address.ToString(),
                                                                                   false,
                                                                                   Meldator.eOptType.RETRY,
                                                                                   Meldator.eOptType.CANCEL))
                                {
                                    pResult = pMsgBox.ShowDialog();
                                }

                                // Cancel ends in TIMEOUT, ShutDown and a CCommException. Retry
                                // falls through to the deadline reset and keeps polling.
                                if (pResult != DialogResult.Retry)
                                {
                                    LogMessage(Meldator.eCommMsgType.CT_SENDERROR, "Receive Message not complete: " + pReceivedMsg.nLength.ToString() + " of " + nLength.ToString() + " bytes received successfully...");
                                    m_pStatus = eConvStatus.TIMEOUT;
                                    ShutDown();
                                    throw new Meldator.CCommException(true, "Error: A Receive Time Out was encountered while trying to contact: " + m_pTargetEndPoint.Address.ToString());
                                }
                            }
                            else
                            {
                                m_pStatus = eConvStatus.TIMEOUT;
                                throw new Meldator.CCommException(false, "Error: A Receive Time Out was encountered while trying to contact: " + m_pTargetEndPoint.Address.ToString());
                            }

                            if (eWait == ESocketDataWait.WAIT_EXTENDED)
                            {
                                pLastTime = DateTime.Now;
                                pTimeOut = pLastTime.AddSeconds(m_nConversationTimeOut * 10);
                            }
                            else
                            {
                                pLastTime = DateTime.Now;
                                pTimeOut = pLastTime.AddSeconds(m_nConversationTimeOut);
                            }
					    }
				    }

				    if (m_pSocket.Available > 0)
				    {
					    // Each read is capped at the bytes still missing, so the message never
					    // grows past nLength. Example: with nLength 20, 12 bytes held and 30
					    // available, 8 bytes are read and the rest stays in the socket for the
					    // next call.
					    pByteBuf = new Byte[Math.Min(m_pSocket.Available, nLength - pReceivedMsg.nLength)];
					    nReceiveCount = m_pSocket.Receive( pByteBuf );
					    pReceivedMsg.AppendBytes(pByteBuf, nReceiveCount);
				    }

				    if (pReceivedMsg.nLength == nLength)
				    {
                        if(m_bLogAllMsgs)
                        {
                            LogMessage(Meldator.eCommMsgType.CT_INFORMATIONAL,"Receive: " + pReceivedMsg.sAsString);
                        }

        			    pTempMsg = pReceivedMsg;
        			    break;
				    }
                    
                    // An interrupt during the pause is ignored, and polling resumes.
                    try
                    {
                        Thread.Sleep(50);
                    }
                    catch (ThreadInterruptedException)
                    {
                        ;
                    }
                }
			}
			catch (ThreadAbortException)
			{
				pTempMsg = new Meldator.CSocketMessage(Meldator.eSocketMsgType.NONE);
			}
			catch (SocketException e)
			{
				// Socket errors become GEN_ERROR and a CCommException carrying the socket message.
				LogMessage(Meldator.eCommMsgType.CT_RECEIVEERROR,e.Message);
				m_pStatus = eConvStatus.GEN_ERROR;
				throw new Meldator.CCommException(false,"Error: Receive Message failed for while trying to contact: " + m_pTargetEndPoint.Address.ToString() + ". Message: " + e.Message);
			}
			catch (Meldator.CCommException ex)
			{
				// The timeout CCommExceptions thrown above are also logged here as receive errors,
				// then rethrown unchanged.
				LogMessage(Meldator.eCommMsgType.CT_RECEIVEERROR,ex.Message);
				throw;
			}

			return pTempMsg;
		}		

		public String GetTargetAddress()
		{
			// Returns an empty string (and the port method returns 0) when there is no target
			// endpoint, so log entries can still be built after INIT_ERROR.
			if (m_pTargetEndPoint != null)
			{
				return m_pTargetEndPoint.Address.ToString();
			}

			return string.Empty;
		}

		public Int32 GetTargetPort()
		{
			if (m_pTargetEndPoint != null)
			{
				return m_pTargetEndPoint.Port;
			}

			return 0;
		}

        public String GetLocalAddress()
        {
            if (m_pLocalEndPoint != null)
            {
                return m_pLocalEndPoint.Address.ToString();
            }

            // With no bound local endpoint, this falls back to the host's first IPv4 address and
            // returns an empty string if there is none.
            IPAddress localipaddr = GetLocalIPAddress();
            if (localipaddr != null)
            {
                return localipaddr.ToString();
            }

            return string.Empty;
        }

        public IPAddress GetLocalIPAddress()
        {
            if (m_pLocalEndPoint != null)
            {
                return m_pLocalEndPoint.Address;
            }

            // Returns the first IPv4 entry in the list Dns.GetHostAddresses returns, or null if
            // the list has none.
            IPAddress[] addrs = Dns.GetHostAddresses(string.Empty);
            foreach (IPAddress ipaddr in addrs)
            {
                if (ipaddr.AddressFamily == AddressFamily.InterNetwork)
                {
                    return ipaddr;
                }
            }
            
            return null;
        } 


		//-------------------------------------------------------
		// Logging 
		//-------------------------------------------------------
		protected Boolean LogMessage(Meldator.eCommMsgType pIncomingMsgType)
		{
			// With no log configured this reports success. The entry carries the name, target
			// address, port and the current m_sLastError as its text.
			if (m_pLog != null)
			{
				Meldator.CCommLogEntry pTempLogEntry = new Meldator.CCommLogEntry(sName,GetTargetAddress(),GetTargetPort().ToString(),pIncomingMsgType,m_sLastError);
				return m_pLog.WriteToLog(pTempLogEntry);
			}

			return true;
		}
		
		protected Boolean LogMessage(Meldator.eCommMsgType pIncomingMsgType , String sIncMsg)
		{
			if (m_pLog != null)
			{
                Meldator.CCommLogEntry pTempLogEntry = new Meldator.CCommLogEntry(sName, GetTargetAddress(), GetTargetPort().ToString(), pIncomingMsgType, sIncMsg);
				return m_pLog.WriteToLog(pTempLogEntry);
			}

			return true;
		}

		//-------------------------------------------------------
		// Reference Handling 
		//-------------------------------------------------------
		public void IncrementRefCount()
		{	
			// Uses the same lock as transactions, so counting waits for a transaction running on
			// another thread.
			LockConv();

			m_nRefCount++;

            if (m_bLogAllMsgs)
            {
                LogMessage(Meldator.eCommMsgType.CT_INFORMATIONAL, "Reference count: " + m_nRefCount.ToString());
            }
            
			UnlockConv();	
		}
		
		public void DecrementRefCount()
		{
			LockConv();
		
			m_nRefCount--;

            if (m_bLogAllMsgs)
            {
                LogMessage(Meldator.eCommMsgType.CT_INFORMATIONAL, "Reference count: " + m_nRefCount.ToString());
            }

            // Example: two holders decrement in turn. Going from 2 to 1 keeps the link; going from
            // 1 to 0 sets INACTIVE and calls ShutDown. A count below zero also shuts down.
            if (m_nRefCount <= 0)
			{
				m_pStatus = eConvStatus.INACTIVE;
				ShutDown();
			}
			
			UnlockConv();
		}

        public void KillConv()
        {
            // Set without taking the lock, so it can reach a ReceiveMessage loop that is polling
            // inside a locked transaction.
            m_pStatus = eConvStatus.EXIT;
        }

        public void ForceShutdown()
        {
            LockConv();

            // Clears the error and closes the connection whatever the reference count is, and
            // leaves the count unchanged.
            m_pStatus = eConvStatus.INACTIVE;
            m_sLastError = "";
            ShutDown();
            
            UnlockConv();                

        }
		
		//------------------------------------------------------------
        // ShutDown connnection
		//------------------------------------------------------------
        protected void ShutDown()
		{
                // Only a connected socket is sent EXIT and closed. EXIT goes through the normal
                // SendMessage path, so its timeout handling and logging apply, and any
                // CCommException it raises is logged and ignored. The log is closed afterwards.
                if (m_pSocket != null && m_pSocket.Connected)
			    {
				    try
				    {
					    SendMessage("EXIT      ");
				    }
				    catch(Meldator.CCommException e)
				    {
					    LogMessage(Meldator.eCommMsgType.CT_GENERALERROR,"Error: EXIT failed.  Message:" + e.Message);
				    }	

				    // A failed EXIT send can already have shut the socket down and closed it.
				    if (m_pSocket.Connected)
				        m_pSocket.Shutdown(SocketShutdown.Both);
				    m_pSocket.Close();
			    }

			if (m_pLog != null)
			{
				m_pLog.CloseLog();
			}
        }
//------------------------------------------------------------
// Utilities
//------------------------------------------------------------
		public String PadWithRandom(Int32 nLength)
		{
            // Random.Next's upper bound is exclusive, so each character code falls in the range 32
            // to 125. An nLength of zero or less gives an empty string.
            Random pRnd = new Random();
			StringBuilder pIncMsg = new StringBuilder();		
		
			for(Int32 i = 1; i <= nLength; i++)
			{
				pIncMsg.Append(System.Convert.ToChar(pRnd.Next(32,126)));
			}
			
			return pIncMsg.ToString();
		}	

        //determine the time offset between the server time and the client time.  Post adjusting this value
        //will represent the earliest time an email may be sent(by the client)
        public void SetServerTimeOffset(DateTime pServerTime)
        {
            // Example: if the server clock reads 10 minutes ahead of the local one, the offset is
            // server minus (now plus 1 minute), which is 9 minutes.
            m_pServerTimeOffset = pServerTime.Subtract(DateTime.Now.AddMinutes(1));  
        }

        /// <summary>
        /// ACTIVE, TIMEOUT, CONN_ERROR and GEN_ERROR go through Reconnect. Any other status
        /// rebuilds from m_pPrestoTarget, but only when sProfile is not empty. It then copies the
        /// credentials, reopens the log, re-resolves the target (setting CONN_ERROR if that fails),
        /// replaces an unconnected socket and calls Connect.
        /// </summary>
        internal void QuickConnect()
        {
            switch (m_pStatus)
            {
                case eConvStatus.ACTIVE:
                case eConvStatus.TIMEOUT:
                case eConvStatus.CONN_ERROR:
                case eConvStatus.GEN_ERROR:
                    Reconnect();
                    break;

                default:
                    if (this.sProfile != string.Empty)
				    {
                        m_sProfile = m_pPrestoTarget.sProfile;
                        m_sPassword = m_pPrestoTarget.sPassword;
				        m_sName = this.sName; 
				
				        if (m_pLog != null)
				        {
					        m_pLog.OpenLog();
				        }

                        m_pTargetEndPoint = m_pPrestoTarget.CreateTargetEndPoint();

                        if (m_pTargetEndPoint == null)
                        {
                            this.LogMessage(Meldator.eCommMsgType.CT_GENERALERROR, "Error:  Unable to resolve server address.");
                            m_sLastError = "Unable to resolve server address.";
                            this.m_pStatus = eConvStatus.CONN_ERROR;
                            return;
                        }

                        // A socket that is not connected is closed and replaced, because a closed
                        // socket cannot connect again. A connected one is kept.
                        if (m_pSocket == null || !m_pSocket.Connected)
                        {
                            if (m_pSocket != null)
                            {
                                m_pSocket.Close();
                            }
                            CreateSocket();
                        }
                        this.Connect();
                    }
                    break;
            }
        }
	}
}
