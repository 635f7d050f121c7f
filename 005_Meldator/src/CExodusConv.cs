using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;

using BlowfishWrapper;

using Exodus;

namespace Meldator
{
	/// <summary>
	/// CExodusConv is a class that manages a single conversation in the Exodus
	/// system.  The methods establish the connection between the this client and
	/// the IBM i Exodus subsystem, establish the Exodus session (program/profile/...)
	/// and manages the sending and retrieving of information over the TCP channel.
	/// </summary>
	public class CExodusConv : CGenericConv
	{
		#region Class Members

		/// <summary>
		/// Sent verbatim as the last field of the Start header.
		/// </summary>
		private const string m_sExodusVersion = "5.1"; // Version of Exodus library to use


		public CExodusConnection m_pTarget;

		/// <summary>
		/// The name of the program within the IBM i Exodus subsystem to use 
		/// for the conversation.
		/// </summary>
		protected string m_sProgram;

		/// <summary>
		/// The ID of the Exodus LVL being used w/ this conv.  This is sent
		/// in the Start to the server.
		/// </summary>
		protected string m_sLvlID;

		/// <summary>
		/// Stays false until the Start acknowledgement is parsed, so the Start and its ack always
		/// travel unframed. Only the password block inside the Start is Blowfish-encrypted.
		/// </summary>
		protected bool m_bEncryptConv;
		/// <summary>
		/// Decrypted bytes left over from a frame larger than the last read asked for, or null when
		/// nothing is pending. ReceiveMessage drains it before touching the socket.
		/// </summary>
		protected Queue<Byte> m_pDecryptedBuffer;

		#endregion

		protected CExodusConnection pTarget
		{
			get { return m_pTarget; }
		}

		public string sProgram
		{
			get { return m_sProgram; }
			set { m_sProgram = value; }
		}

		public string sLvlID
		{
			get { return m_sLvlID; }
			set { m_sLvlID = value; }
		}

		public int nBufferSize
		{
			get { return m_pSocket.ReceiveBufferSize; }
			set { m_pSocket.ReceiveBufferSize = value; }
		}

		#region Instantiators

		/// <summary>
		/// Constructor
		/// </summary>
		public CExodusConv(CCommLog Log, string sLevelId, int nTimeout, string sProgram)
			: base()
		{
			m_pTarget = null;
			m_sProgram = string.Empty;
			m_sProfile = string.Empty;
			m_sPassword = string.Empty;
			m_sLvlID = string.Empty;
			m_bEncryptConv = false;
			m_pDecryptedBuffer = null;

			m_pLog = Log;
			m_sLvlID = sLevelId;			// This shouldn't be blank!!
			m_nConversationTimeOut = nTimeout;
			m_sProgram = sProgram;
			CreateSocket();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public CExodusConv(CPrestoConnection pTestConnection, CCommLog Log, string sLevelId, int nTimeout, string sProgram)
			: this(Log, sLevelId, nTimeout, sProgram)
		{
			m_pTarget = pTestConnection;
			m_sName = pTarget.sName;

			m_pTargetEndPoint = m_pTarget.CreateTargetEndPoint();
			// On the early returns below, profile and password are not copied. Connect then
			// refuses to run while the target end point is null and keeps the message set here.
			if (m_pTargetEndPoint == null)
			{
				m_sLastError = "Unable to resolve server address.";
				LogMessage(eCommMsgType.CT_GENERALERROR, "Error:  Unable to resolve server address.");
				return;
			}
			if (m_pTarget.sLocalIP != string.Empty)
			{
				m_pLocalEndPoint = m_pTarget.CreateLocalEndPoint(0);
				if (m_pLocalEndPoint == null)
				{
					LogMessage(eCommMsgType.CT_GENERALERROR, "Error:  Creation of local end point failed.");
					return;
				}
			}
			m_sProfile = m_pTarget.sProfile;
			m_sPassword = m_pTarget.sPassword;

			// Called again now that the end points are known; the call in the chained constructor
			// ran before they were set.
			CreateSocket();

			if (m_pLog != null)
			{
				// The log stays closed until Connect or SmartConnect opens it.
				m_pLog.CloseLog();
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Connects to the Exodus system.  Upon connection a validation takes place during
		/// Start() Returns when all of the data are received and authenticated OK.
		/// </summary>
		public override void Connect()
		{
			// An earlier message, such as the resolve failure from the constructor, is kept; a
			// generic one is filled in only when none exists.
			if (m_pTargetEndPoint == null)
			{
				if (m_sLastError == null || m_sLastError == string.Empty)
				{
					m_pStatus = eConvStatus.INIT_ERROR;
					m_sLastError = "m_pTargetEndPoint is not set";
				}
				return;
			}

			// Guarantees a reference count of at least 1 before any attempt, whether or not it
			// succeeds.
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
				CreateSocket();
				m_pSocket.Connect(m_pTargetEndPoint);
				// Status is ACTIVE from here on; every failure path below overwrites it before
				// calling ShutDown.
				m_pStatus = eConvStatus.ACTIVE;
				m_sLastError = "";

				if (m_pSocket.Connected)
				{
					// construct the Start for Exodus as Library(10)Program(10)Profile(10)Version(5)
					StringBuilder buildStart = new StringBuilder();
					// Fields are left-aligned in 10 characters. PadRight never truncates, so a
					// longer value widens its field and shifts the ones after it. With all three
					// within 10, the header is 30 characters plus the 3-character version, 33 in
					// all.
					buildStart.Append(m_pTarget.sLibrary.PadRight(10));
					buildStart.Append(m_sProgram.PadRight(10));
					buildStart.Append(m_sProfile.PadRight(10));
					buildStart.Append(m_sExodusVersion);

					// lets construct our password along with some random padding
					StringBuilder buildPass = new StringBuilder();
					// The block is a right-aligned 3-character length, the password, then random
					// filler up to 264 characters, which is 33 Blowfish blocks of 8. A 6-character
					// password gives "  6", 6 characters and 255 random ones.
					buildPass.Append(Convert.ToString(m_sPassword.Length).PadLeft(3));
					buildPass.Append(m_sPassword);
					buildPass.Append(PadWithRandom(264 - buildPass.Length));
					byte[] pEncPass = CBlowfishCryptor.BlowfishEncryptString(buildPass.ToString());

					CSocketMessage pStartMsg = new CSocketMessage(eSocketMsgType.SEND, buildStart.ToString());
					pStartMsg.AppendBytes(pEncPass, 264);
					SendMessage(pStartMsg);

					// Exodus is going to send either an error, acknowledgement or a totally messed up message
					CSocketMessage ack = ReceiveMessage(140, true);
					// The 140-byte ack is read while encryption is still off, so it comes through
					// the unframed path.
					if (ack.pType != eSocketMsgType.FAILED)
					{
						// Exodus has actually receieved our start so it may be kept
						// Time to check the acknowledgement
						if (ack.GetSubMsgAsString(0, 4) == "*ACK")
						{
							// Check the LVL code 
							string libcheck = ack.GetSubMsgAsString(20, m_sLvlID.Length);
							// The server's level ID starts at offset 20 and is compared over the
							// length of our own ID. With the API configuration the check is
							// skipped.
							if (!CIdeConfigManager.LoadedConfig.UseAPI && libcheck != m_sLvlID)
							{
								string sSubErrorMessage;
								// Only the first 10 characters decide whether the server is older
								// or newer; the full IDs are already known to differ.
								int nVersionDiff = libcheck.Remove(10).CompareTo(m_sLvlID.Remove(10));

								if (nVersionDiff < 0)
									sSubErrorMessage = "an older";
								else
									sSubErrorMessage = "a newer";
								
								m_sLastError = "Incompatible Version\n\nThe Presto Server you connected to is " + sSubErrorMessage + " version than this Client (" + Meldator.CUtilityApi.sVersionShort + ").\nA Presto Client can only be used to connect to a Presto Server with the same version.";
								LogMessage(eCommMsgType.CT_GENERALERROR);
								if (m_bDisplayMsgs)
								{
									using (Forms.VersionErrorForm pError = new Forms.VersionErrorForm(m_sLastError))
									{
										pError.ShowDialog();
									}

									// Since we popped up the mesaage, mark it as handled
									m_bLastErrorHandled = true;
								}
								else
								{
									m_bLastErrorHandled = false;
								}

								m_pStatus = eConvStatus.LEVELCHECK;
								ShutDown();
							}
							else
							{
								// determine if the server wants the coversation encrypted
								m_bEncryptConv = (ack.sAsString == "1");
							}
						}
						else
						{
							// handle a bad result
							// May have a expected error message back or a totally unexpected result
							if (ack.sAsString.StartsWith("Error:"))
							{
								// check the CPF for specific file related errors.... May be able to retry...
								m_sLastError = ack.sAsString.Substring(7);
								// The text after the 7-character "Error: " prefix starts with a
								// 7-character message ID, so "Error: CPF2204 ..." gives the code
								// "CPF2204".
								string sErrCode = m_sLastError.Substring(0, 7);
								if (sErrCode == "CPF2204" || 
									sErrCode == "CPF22E2")					// User Profile message or Password Message
								{
									m_pStatus = eConvStatus.BAD_USRPASS;
								}
								else
								{
									m_pStatus = eConvStatus.CONN_ERROR;
								}
							}
							else if (ack.sAsString.Trim().StartsWith("Evoke"))
							{
								// The port to the Evoke Dataserver was likely used
								m_sLastError = "Incorrect Exodus version.  Please check the port used to connect.";
								m_pStatus = eConvStatus.CONN_ERROR;
							}
							else
							{
								// All other messages
								m_sLastError = "Unexpected message received.  Please check the port used to connect.";
								m_pStatus = eConvStatus.GEN_ERROR;
							}

							LogMessage(eCommMsgType.CT_CONNECTIONERROR);
							if (m_bDisplayMsgs)
							{
								using (CMsgBox pMsgBox = new CMsgBox(eMsgType.ERROR, m_sLastError, false, eOptType.OK))
								{
									pMsgBox.ShowDialog();
								}

								// Since we popped up the message, mark it as handled
								m_bLastErrorHandled = true;
							}
							else
							{
								m_bLastErrorHandled = false;
							}

							ShutDown();
						}
					}
					else
					{
						// Exodus didn't respond to our Start; it should already have
						// discarded the conv. and sent back an error.
						m_sLastError = "Exodus has unexpectadly failed while the connection was being established.  Please check the IBM i for possible error messages or contact Technical Support.";
						LogMessage(eCommMsgType.CT_CONNECTIONERROR);
						if (m_bDisplayMsgs)
						{
							using (CMsgBox pMsgBox = new CMsgBox(eMsgType.ERROR, m_sLastError, false, eOptType.OK))
							{
								pMsgBox.ShowDialog();
							}

							// Since we popped up the message, mark it as handled
							m_bLastErrorHandled = true;
						}
						else
						{
							m_bLastErrorHandled = false;
						}

						m_pStatus = eConvStatus.GEN_ERROR;
						ShutDown();
					}
				}
				else
				{
					// The socket failed to connect.  Now, it's actually true that if you attempt
					// to connect to a server that is not there, the approximate 20-second standard
					// TCP timeout will prevent this code from ever executing
					m_sLastError = "The socket has failed to connect to Exodus.  Please check your IBM i for possible error messages or contact Technical Support.";
					LogMessage(eCommMsgType.CT_CONNECTIONERROR);

					if (m_bDisplayMsgs)
					{
						using (CMsgBox pMsgBox = new CMsgBox(eMsgType.ERROR, m_sLastError, false, eOptType.OK))
						{
							pMsgBox.ShowDialog();
						}

						// Since we popped up the message, mark it as handled
						m_bLastErrorHandled = true;
					}
					else
					{
						m_bLastErrorHandled = false;
					}

					m_pStatus = eConvStatus.GEN_ERROR;
					ShutDown();
				}
			}
			catch (Exception ex)
			{
				// Only socket and communication errors are turned into a status; any other
				// exception propagates to the caller.
				if (ex is SocketException || ex is CCommException)
				{
					// For known socket errors, give a little nicer reason about what happened
					m_sLastError = ex.Message;
					// 10061 is the Winsock connection-refused code, meaning nothing is listening
					// on that port.
					if (ex is SocketException && (ex as SocketException).ErrorCode == 10061)
					{
						m_sLastError += "\n\nPerhaps the exodus subsystem is not running? Start the subsystem (STRSBS XL_EX55/EXODUS55) and try again.";
					}
					LogMessage(eCommMsgType.CT_CONNECTIONERROR);

					if (m_bDisplayMsgs)
					{
						using (CMsgBox pMsgBox = new CMsgBox(eMsgType.ERROR, m_sLastError, false, eOptType.OK))
						{
							pMsgBox.ShowDialog();
						}

						// Since we popped up the message, mark it as handled
						m_bLastErrorHandled = true;
					}
					else
					{
						m_bLastErrorHandled = false;
					}

					m_pStatus = eConvStatus.GEN_ERROR;
					ShutDown();
				}
				else
				{
					throw ex;
				}
			}//try/catch
		}

		/// <summary>
		/// Adopts the conversation of the specified Exodus Connection.
		/// </summary>
		public void AdoptConv(CExodusConv pNewConv)
		{
			if (m_pSocket.Connected)
			{
				// this conversation is currently running.  Just shut it down this time
				ShutDown();
			}

			// Since conversation pointers may be stored in memory, we will want the 
			// conversation already created to have the correct data should then
			// future reference be to this object... if the connection becomes active
			m_pTarget = pNewConv.pTarget;
			m_sName = m_pTarget.sName;
			m_sProfile = m_pTarget.sProfile;
			m_sPassword = m_pTarget.sPassword;
			// Afterwards both conversations hold the same socket object. The encryption flag and
			// the decrypted buffer are not taken over.
			m_pSocket = pNewConv.m_pSocket;
		}

		/// <summary>
		/// Send a CSocketMessage out of the channel for this conversation.  No
		/// specifications on the formatting of this message as the transmission
		/// is independent of the data being sent.
		/// </summary>
		public override void SendMessage(CSocketMessage pSendMsg)
		{
			// Encrypted frame: a 2-byte big-endian plaintext length, then the Blowfish ciphertext.
			// The receiver uses the length to drop the block padding.
			if (m_bEncryptConv)
			{
				string sMsg = pSendMsg.sAsString;
				int nLength = pSendMsg.nLength;

				Byte[] pEncryptedBytes = CBlowfishCryptor.BlowfishEncryptString(sMsg);
				// The prefix is 16 bits, so one frame describes at most 65535 plaintext bytes.
				UInt16 nOrigLength = (UInt16)nLength;
				Byte[] bytLen = BitConverter.GetBytes(nOrigLength);
				// BitConverter yields host byte order; reversing gives big-endian on little-endian
				// hosts, so 300 is sent as 01 2C.
				Array.Reverse(bytLen);

				pSendMsg = new CSocketMessage(eSocketMsgType.SEND, bytLen);
				base.SendMessage(pSendMsg);

				pSendMsg = new CSocketMessage(eSocketMsgType.SEND, pEncryptedBytes);
				base.SendMessage(pSendMsg);				
			}
			else
			{
				base.SendMessage(pSendMsg);
			}
		}

		/// <summary>
		/// Receives a CSocketMessage from the channel.  No specifications about the
		/// formatting of the resulting message... other than to it's being the specified
		/// number of bytes.
		/// </summary>
		public CSocketMessage ReceiveMessage(int nLength, bool bImmediate)
		{
			// bImmediate selects WAIT_ONE, otherwise WAIT_FOREVER. Both encrypted reads below use
			// the same wait.
			ESocketDataWait eWaitType = bImmediate ? ESocketDataWait.WAIT_ONE : ESocketDataWait.WAIT_FOREVER;

			if (m_bEncryptConv)
			{
				CSocketMessage retMessage = null;
				int nBytesNeeded = nLength;
				int rawLength = 0;
				int remainder = 0;
				int nRoundedOffSet = 0;
				Byte[] pDecryptedBytes = null;

				// Check the internal buffer
				if (m_pDecryptedBuffer != null)
				{
					// Pending bytes are served first. If they do not exceed the request, all are
					// taken and the buffer is cleared. Otherwise exactly nBytesNeeded are dequeued
					// and the rest kept.
					if (nBytesNeeded >= m_pDecryptedBuffer.Count)
					{
						retMessage = new CSocketMessage(eSocketMsgType.RECEIVE, m_pDecryptedBuffer.ToArray());
						nBytesNeeded -= m_pDecryptedBuffer.Count;
						m_pDecryptedBuffer = null;
					}
					else
					{
						Queue<Byte> pTempBytes = new Queue<Byte>();
						for ( ; nBytesNeeded > 0; nBytesNeeded--)
						{
							pTempBytes.Enqueue(m_pDecryptedBuffer.Dequeue());
						}

						// Don't clear the buffer since there is leftover data to use on the next read
						retMessage = new CSocketMessage(eSocketMsgType.RECEIVE, pTempBytes.ToArray());
					}
				}
				else
				{
					retMessage = new CSocketMessage(eSocketMsgType.RECEIVE);
				}

				// The loop runs only once the buffer is empty, so replacing it below discards
				// nothing.
				while (nBytesNeeded > 0)
				{
					// Get the length for the next encrypted payload
					CSocketMessage pEncBytesIn = base.ReceiveMessage(2, eWaitType);
					Array.Reverse(pEncBytesIn.pAsBytes);
					// The peer sends the plaintext length big-endian; reversing restores host
					// order for BitConverter.
					rawLength = BitConverter.ToUInt16(pEncBytesIn.pAsBytes, 0);

					// Encryption is in 8 byte chunks needed by the blowfish algorithm.
					// Round up if need be to align to the encryption boundaries
					remainder = 0;
					// Ciphertext is read rounded up to a multiple of 8: a 13-byte frame reads 16
					// bytes, and the last 3 are padding.
					Math.DivRem(rawLength, 8, out remainder);
					if (remainder != 0)
						nRoundedOffSet = rawLength + 8 - remainder;
					else
						nRoundedOffSet = rawLength;

					// Get the next block of data
					// Now bImmediate on this receive should follow the desired request from the outside...
					// there may well be an inbound message: pAck for instance
					pEncBytesIn = base.ReceiveMessage(nRoundedOffSet, eWaitType);
					pDecryptedBytes = CBlowfishCryptor.BlowfishDecryptBytes(pEncBytesIn.pAsBytes);

					// Did we get all the data we need?
					if (nBytesNeeded >= rawLength)
					{
						// Only rawLength bytes are used; padding after them is never returned or
						// buffered.
						retMessage.AppendBytes(pDecryptedBytes, rawLength);
						nBytesNeeded -= rawLength;
					}
					else
					{
						// Store the excess data
						m_pDecryptedBuffer = new Queue<Byte>();

						// Destructively use the block of encrypted data to get 
						// the bytes needed to return
						Queue<Byte> pTempBytes = new Queue<Byte>();
						// Bytes past the request, up to rawLength, become the pending buffer for
						// the next call.
						for (int i = 0; i < rawLength; i++)
						{
							if (nBytesNeeded > 0)
							{
								pTempBytes.Enqueue(pDecryptedBytes[i]);
								nBytesNeeded--;
							}
							else
							{
								m_pDecryptedBuffer.Enqueue(pDecryptedBytes[i]);
							}
						}

						retMessage.AppendBytes(pTempBytes.ToArray(), pTempBytes.Count);

					}//if nBytes >= sent block
				}//while 

				return retMessage;
			}
			else
			{
				return base.ReceiveMessage(nLength, eWaitType);
			}
		}

		/// <summary>
		/// Receive data from the server without concern for the Evoke protocol.
		/// Used to get raw streams, currently CSV
		/// </summary>
		public CSocketMessage ReceiveRawData(int nLength, bool bImmediate)
		{
			// Bypasses frame decoding, so on an encrypted conversation the caller receives
			// ciphertext.
			if (bImmediate)
				return base.ReceiveMessage(nLength, ESocketDataWait.WAIT_ONE);
			else
				return base.ReceiveMessage(nLength, ESocketDataWait.WAIT_FOREVER);
		}

		/// <summary>
		/// Receive a BLOB if the length is known.  Means we took the first request for the LOB size,
		/// and then used that to get this amount back
		/// </summary>
		public CSocketMessage ReceiveBLOB(int nLength)
		{
			// The first 10 bytes will be the total length + length.
			CSocketMessage pLengthMsg = ReceiveRawData(10, true);

			// Now we are actually requesting the right amount of data
			// get the actually length and then the payload
			pLengthMsg = ReceiveRawData(pLengthMsg.GetSubMsgAsInt(0, 8), false);

			// The payload size read above comes from the first 8 characters of the 10-byte header.
			// Encrypted payloads are decrypted whole and cut to nLength, the caller's plaintext
			// size.
			if (m_bEncryptConv)
			{
				// If the stream is encrypted, it should end on a boundary
				Byte[] decBytes = CBlowfishCryptor.BlowfishDecryptBytes(pLengthMsg.pAsBytes);
				pLengthMsg = new CSocketMessage(eSocketMsgType.RECEIVE);
				pLengthMsg.AppendBytes(decBytes, nLength);
			}

			return pLengthMsg;
		}

		/// <summary>
		/// Get or set the DisplayMsgs flag independent of the log.
		/// </summary>
		internal bool DisplayMessages
		{
			get { return m_bDisplayMsgs; }
			set { m_bDisplayMsgs = value; }
		}

		/// <summary>
		/// Get or set the LogAllMsgs flag independent of the log.
		/// </summary>
		internal bool LogAllMessages
		{
			get { return m_bLogAllMsgs; }
			set { m_bLogAllMsgs = value; }
		}

		/// <summary>
		/// Try a Reconnect and then looks if the Connection is setup correctly to connect to 
		/// the Exodus-Server.  Only tries to connect when the Connection is new 
		/// (is not yet connected) and is configured correctly.
		/// </summary>
		internal void SmartConnect()
		{
			// Do not try to connect if the Connection is already connected or reconnect is the
			// right way to connect.
			if (m_pStatus == eConvStatus.ACTIVE || m_pStatus == eConvStatus.TIMEOUT || 
				m_pStatus == eConvStatus.DEVICE_ERROR || m_pStatus == eConvStatus.SYS_ERROR)
			{
				// Statuses that follow an earlier connection go through Reconnect; all others need
				// a fresh Connect.
				Reconnect();
			}
			else
			{
				// Try to connect only when a valid connection is specified
				if (m_pTarget.sProfile != string.Empty)
				{
					// A blank profile counts as unconfigured: nothing is attempted and the status
					// is left unchanged.
					m_sProfile = m_pTarget.sProfile;
					m_sPassword = m_pTarget.sPassword;
					m_sName = m_pTarget.sName;

					if (m_pLog != null)
					{
						m_pLog.OpenLog();
					}

					// Resolved again so the connection's current server location is used.
					m_pTargetEndPoint = m_pTarget.CreateTargetEndPoint();
					if (m_pTargetEndPoint == null)
					{
						LogMessage(eCommMsgType.CT_GENERALERROR, "Error:  Unable to resolve server address.");
						m_sLastError = "Unable to resolve server address.";
						m_pStatus = eConvStatus.CONN_ERROR;
						return;
					}
					Connect();
				}
			}
		}

		#endregion
	}
}
