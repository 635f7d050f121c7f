/*
 * Opens a TCP conversation with a remote Exodus service and runs its login handshake. The
 * constructor takes the target and local end points from a CExodusConnection, stores the request
 * settings and prepares a blocking socket bound to the local end point. Connect then connects,
 * sends a fixed-width request header, sends a Blowfish-encrypted password block split across two
 * sends, and checks the replies for an acknowledgement, a second-stage confirmation and a matching
 * server level. Each failure in Connect sets m_bStatus false, puts the text in m_sLastMsg, logs
 * it, shows a message box when m_bDisplayMsgs is set, and calls ShutDown. eCommMsgType classifies
 * the messages handed to LogMessage.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Net.Sockets;
using System.Security.Cryptography;

using System.CodeDom.Compiler;


using Microsoft.Win32;

namespace Catapult
{
    /// <summary>
    /// Conversation with Exodus: the constructor must run first to build the socket and message
    /// buffers, and Connect then performs the handshake on them.
    /// </summary>
    public class CExodusConv : CGenericConv
    {
        private String m_sProgram;                   //Program to run on IEries to service request
        private String m_sLibrary;                   //Library of service request program
        private String m_sPriority;                  //Priority of service request program
        private String m_sProfile;                   //User login profile for Exodus
        private String m_sPassword;                  //Password of login profile for Exodus
        /// <summary>
        /// Compared by exact string equality with a 24-character slice of the server's first reply,
        /// so any difference in length or padding fails the connection.
        /// </summary>
        private String m_sLvlID;                     //Level ID to check agains Exodus side
        /// <summary>
        /// Encrypts the 264-character password block that Connect splits across the first two
        /// sends.
        /// </summary>
        private CBlowfishCryptor m_pMsgCryptor;     //Pointer to Blowfish Encryption Class
        private DateTime m_pStartDateTime;            //Starting date time of connection

        public CExodusConv(CExodusConnection pTarget, String sTargetPgm, string sIncProfile, string sIncPassword,
            string sIncPriority, int nConvTimeOut, string sIncLogFileName, string sIncLvlID, bool bIncDispMsgFlag, bool bIncLogAllMsgs) : base()
        {
            #region Do some error checking on the way in

            // Logging is optional: an empty file name leaves m_pLog null, and every later log open
            // or close is guarded by a null check.
            if (sIncLogFileName.Length > 0)
            {
                m_pLog = new CCommLog(sIncLogFileName, false);
                m_pLog.OpenLog();
            }
            else
                m_pLog = null;

            m_sName = pTarget.sName; 

            //Create the remote end point of the system
            m_pTargetSystem = pTarget.CreateEndPoint();
            // On either end-point failure the constructor only logs and returns, before any
            // settings, message objects or socket are created.
            if (m_pTargetSystem == null)
                {
                    LogMessage( eCommMsgType.CT_GENERALERROR, "Error:  Creation of target end point failed.");
                    return;
                }

            m_pLocalSystem =  pTarget.GetLocalEndPoint();
            if (m_pLocalSystem == null)
            {
                LogMessage(eCommMsgType.CT_GENERALERROR, "Error:  Creation of local end point failed.");
                return;
            }

            #endregion

            //Set the base properties (global for all of project)
            m_bStatus = false;
            m_sLastMsg = "";
            m_sLvlID = sIncLvlID; 
            m_sLibrary= pTarget.sLibrary;
            m_sProgram= sTargetPgm;
            m_sProfile = sIncProfile;
            m_sPassword = sIncPassword;
            // Assigned through the property rather than the field, so the setter's normalisation
            // to two characters applies here too.
            sPriority = sIncPriority;
            m_nConversationTimeOut = nConvTimeOut;
            
            m_pMsgCryptor = new CBlowfishCryptor();             //Create encryption for password and user profile

            m_bDisplayMsgs = bIncDispMsgFlag;                   //Display error/warning msgboxes based on parm
            m_bLogAllMsgs = bIncLogAllMsgs;                     //Log all messages based on parm

            m_pStartDateTime = System.DateTime.Now;             //Store start time of connection

            #region Define Sockets

            m_pSendMsg = new CSocketMessage();                                  //Define sent message
            m_pReceiveMsg = new CSocketMessage();                               //Define received message

            // The socket uses the target's address family, so IPv4 and IPv6 targets both get a
            // matching socket.
            m_pSocket = new Socket(m_pTargetSystem.AddressFamily,  SocketType.Stream,  ProtocolType.Tcp);  //Define socket

            // Binding to the local end point fixes the outgoing address and port before Connect is
            // called.
            m_pSocket.Bind(m_pLocalSystem);                                     //Bind Socket to local end point

            // The conversation timeout is held in seconds and socket timeouts are in milliseconds,
            // so a value of 30 becomes 30000 for both directions.
            m_pSocket.ReceiveTimeout = nConversationTimeOut * 1000;             //Set Receiving Time out
            m_pSocket.SendTimeout = nConversationTimeOut * 1000;                //Set Sending Time Out
            m_pSocket.Blocking = true;
            m_pSocket.ReceiveBufferSize = 16384;                                //Set Receive buffer size
            
            try
            {
                // Keep-alive is optional: if the platform rejects it, only a warning is logged and
                // setup goes on.
                m_pSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
            }
            catch (SocketException pError)
            {
                LogMessage(eCommMsgType.CT_GENERALWARNING, "Socket Option KeepAlive is not valid and has been disabled");
            }

            #endregion

            // The log is closed once setup ends and is reopened by Connect.
            if (m_pLog != null)
                m_pLog.CloseLog();


        }


        public String sProgram
        {
            get { return (m_sProgram); }
            set { m_sProgram = value; }
        }

        public String sLibrary
        {
            get { return (m_sLibrary); }
            set { m_sLibrary = value; }
        }

        public string sPriority
        {
            get { return (m_sPriority); }
            set
            {
                // Normalises the priority to exactly two characters for the request header.
                // "*SAME" or an empty string becomes "**"; otherwise characters 1 and 2 are kept,
                // so "*20" becomes "20". Any other value shorter than three characters makes
                // Substring throw ArgumentOutOfRangeException.
                if ((value == "*SAME")||(value.Length==0))
                    m_sPriority = "**";
                else
                    m_sPriority = value.Substring(1, 2);
            }
        }

        public string sProfile
        {
            get { return (m_sProfile); }
            set { m_sProfile = value; }
        }

        public string sPassword
        {
            get { return (m_sPassword); }
            set { m_sPassword = value; }
        }

        public string sLvlID
        {
            get { return (m_sLvlID); }
            set { m_sLvlID = value; }
        }

        public int nBufferSize
        {
            // Passes straight through to the socket's receive buffer, which the constructor sets
            // to 16384 bytes.
            get { return (m_pSocket.ReceiveBufferSize); }
            set { m_pSocket.ReceiveBufferSize = value; }
        }

        public void Connect()
        {
            StringBuilder sbConnectMsg = new StringBuilder();       //First handshake message
            StringBuilder sbConnectError = new StringBuilder();     //First handshake error message
            StringBuilder sbEncryptMsg = new StringBuilder();       //Encrypt password message
            String sIseriesLvl = "";                                //Temp for ISeries server level
            m_nRefCount = 1;

            if (m_pLog != null)
                m_pLog.OpenLog();

            Byte[] baEncPW;
            int nTemp;

            #region Build and Send First Handshake Message to Exodus

            try
            {
                // A refused or timed-out connection raises SocketException, which the catch block
                // below turns into a failed status and a ShutDown.
                m_pSocket.Connect(m_pTargetSystem);                 //Connect to Exodus

                m_bStatus = true;                                   //Status is ok so far
                m_sLastMsg = "";                                    //Display nothing

                if (m_pSocket.Connected)                            //Exodus should see connected
                    {
                        //First send username/password combination before actually connecting
                        #region Build and send first handshake message
                        
                        //Build first handshake message
                        sbConnectMsg.Append(sLibrary.PadRight(10));                 //Catapult Library
                        // The header is fixed-width: library 10, program 10, job 10, priority 2,
                        // flag "A", default library 10 and profile 10, giving 53 characters.
                        // Longer values are not truncated by PadRight, which would shift every
                        // later field.
                        sbConnectMsg.Append(sProgram.PadRight(10));                 //Catapult Program
                        sbConnectMsg.Append("*NONE".PadRight(10));                  //Catapult Job
                        sbConnectMsg.Append(sPriority.PadRight(2));                 //Catapult ProgramPriority
                        sbConnectMsg.Append("A");                                   //First Messaging

                        sbConnectMsg.Append("*LIBL".PadRight(10));                  //Default Library                          
                        sbConnectMsg.Append(sProfile.PadRight(10));                 //User Profile

                        //Encrypt password length and password and random fill out
                        sbEncryptMsg.Append(System.Convert.ToString(sPassword.Length).PadLeft(3));
                        sbEncryptMsg.Append(sPassword);
                        sbEncryptMsg.Append(PadWithRandom(264 - sbEncryptMsg.Length));

                        baEncPW = m_pMsgCryptor.BlowfishEncryptString(sbEncryptMsg.ToString());

                        // The first 10 encrypted bytes plus one blank ride after the 53-character
                        // header, so the first send carries 53 characters and 11 bytes.
                        Byte[] baTempFull = new Byte[11];   //For padding out extra spaces around encrypted part
                        baTempFull[10] = 32;                //32 = Blank

                        for (nTemp = 0; nTemp < 10; nTemp++)
                            baTempFull[nTemp] = baEncPW[nTemp];

                        m_pSendMsg.SetMessage(sbConnectMsg.ToString());     //First Packed Message
                        m_pSendMsg.Append(baTempFull);                      //First portion of encrypted data

                        // The remaining 254 encrypted bytes (offsets 10 to 263) go in a separate
                        // second send, so together the two sends carry all 264 bytes of the
                        // encrypted block.
                        Byte[] baTempEnc = new Byte[254];         //Remaining portion of encrypted data

                        for (nTemp = 0; nTemp < 254; nTemp++)
                            baTempEnc[nTemp] = baEncPW[nTemp + 10];

                        SendMessage(3); //Send Security Packed Message change password
                        m_pSendMsg.pMessage = baTempEnc;
                        SendMessage(3);  //Send Security Packed Message change password
                        #endregion
                        
                        // When no reply arrives, the code drops to the "unexpectedly failed"
                        // branch below.
                        if ((ReceiveImmediateMessage(140, 3)))
                        {
                            // The first reply is read by position: characters 0-3 hold "*ACK",
                            // 9-14 "*FIRST" and 20-43 the server level. An *ACK without *FIRST
                            // ends Connect with m_bStatus still true.
                            if (m_pReceiveMsg.sMsgString.Substring(0, 4) == "*ACK")
                            {
                                sIseriesLvl = m_pReceiveMsg.sMsgString.Substring(20, 24);   //Get I-Series Level

                                if (m_pReceiveMsg.sMsgString.Substring(9, 6) == "*FIRST")
                                {
                                    #region Get Confirmation that 2nd Part of Password has been checked
                                    //Send second part of handshake and check to see if password is good in part 2
                                    m_pSendMsg.SetMessage(" ".PadLeft(140));
                                    SendMessage(3);  //Send Security Packed Message change password
                                    ReceiveImmediateMessage(140, 3);
                                    #endregion

                                    //if I-Series Lvl and Client side are ne, serious compatability error, so fail connection
                                    //else see if Exodus has expired

                                    if (m_pReceiveMsg.sMsgString.Substring(0, 8) == "EXODUSOK")
                                    {
                                        // Even when Exodus accepts the login, a differing level
                                        // string fails the connection, so client and server must
                                        // be updated together.
                                        if (sIseriesLvl != sLvlID)
                                        {
                                            m_bStatus = false;
                                            m_sLastMsg = "A Client Server level check occured.\nClient version is:" + sLvlID + 
                                                "\nServer version is:" + sIseriesLvl +
                                                "\nThe most likely cause of this problem is that a newer version of either the client or server side software has been installed.  Make sure both client and server portions of the software are current.";
                                            LogMessage(eCommMsgType.CT_GENERALERROR);
                                            if (m_bDisplayMsgs)
                                            {
                                                CMsgBox pErrorBox = new CMsgBox(eMsgType.CT_ERROR, m_sLastMsg, false,eOptType.CT_NOOPT, eOptType.CT_OK);
                                                pErrorBox.ShowDialog();
                                            }
                                            ShutDown();
                                        }
                                    }
                                    //check for expiration of an expired Exodus
                                    else
                                    {
                                        // Any second-stage reply that does not begin with
                                        // "EXODUSOK" is reported as expiry.
                                        m_sLastMsg = "Exodus has expired.  Please contact Northwind Support at (555) 010-0100.";
                                        m_bStatus = false;
                                        LogMessage(eCommMsgType.CT_GENERALERROR);
                                        if (m_bDisplayMsgs)
                                        {
                                            CMsgBox pErrorBox = new CMsgBox(eMsgType.CT_ERROR, m_sLastMsg, false,eOptType.CT_NOOPT, eOptType.CT_OK,eMsgSize.CT_MEDIUM);
                                            pErrorBox.ShowDialog();
                                        }
                                        ShutDown();
                                    }
                                }
                            }
                            else
                            {
                                // The first reply did not start with "*ACK", so the server
                                // rejected the header or credentials.
                                m_bStatus = false;
                                m_sLastMsg = sbConnectError.ToString();

                                LogMessage(eCommMsgType.CT_CONNECTIONERROR);
                                if (m_bDisplayMsgs)
                                {
                                    CMsgBox pErrorBox = new CMsgBox(eMsgType.CT_ERROR, m_sLastMsg, false, eOptType.CT_NOOPT, eOptType.CT_OK);
                                    pErrorBox.ShowDialog();
                                }

                                ShutDown();
                            }
                        }
                        else
                        {
                            m_bStatus = false;
                            m_sLastMsg = "Exodus has unexpectadly failed while the connection was being established.  Please check the iSeries for possible error messages or call Technical Support.";

                            LogMessage(eCommMsgType.CT_CONNECTIONERROR);
                            if (m_bDisplayMsgs)
                            {
                                CMsgBox pErrorBox = new CMsgBox(eMsgType.CT_ERROR,m_sLastMsg,false,eOptType.CT_NOOPT,eOptType.CT_OK);
                                pErrorBox.ShowDialog();
                            }
                            ShutDown();
                        }
                    }
                else
                {
                    m_bStatus = false;
                    m_sLastMsg = "The socket has failed to connect to Exodus.  Please check your iSeries for possible error messages or contact Technical Support.";

                    LogMessage(eCommMsgType.CT_CONNECTIONERROR);
                    if (m_bDisplayMsgs)
                    {
                        CMsgBox pErrorBox = new CMsgBox(eMsgType.CT_ERROR, m_sLastMsg, false, eOptType.CT_NOOPT, eOptType.CT_OK);
                        pErrorBox.ShowDialog();
                    }
                    ShutDown();
                }

            }
            catch (SocketException pError)
            {
                m_bStatus = false;                                  //Report socket connectivity problem
                m_sLastMsg = pError.Message;                        //Display full socket error message

                LogMessage(eCommMsgType.CT_CONNECTIONERROR);
                if (m_bDisplayMsgs)
                {
                    CMsgBox pErrorBox = new CMsgBox(eMsgType.CT_ERROR, m_sLastMsg, false, eOptType.CT_NOOPT, eOptType.CT_OK);
                    pErrorBox.ShowDialog();
                }                
                ShutDown();
            }
            #endregion
        }

        //Random padder
        public string PadWithRandom(int nLength)
        {
            StringBuilder oRandBuilder = new StringBuilder();

            // Each filler character comes from a cryptographic random byte mapped into 32 + (b %
            // 94), which gives printable ASCII from space (32) to '}' (125). For example, byte 200
            // gives 200 % 94 = 12, so 44, which is ','. A length of zero or less returns an empty
            // string.
            using (RandomNumberGenerator oRand = RandomNumberGenerator.Create())
            {
                Byte[] baRand = new Byte[1];

                for (int nTemp = 1; nTemp <= nLength; nTemp++)
                {
                    oRand.GetBytes(baRand);
                    oRandBuilder.Append(Convert.ToChar(32 + (baRand[0] % 94)));
                }
            }

            return (oRandBuilder.ToString());
        }


    } //End of Class CExodusConv



    /// <summary>
    /// Kinds of message passed to LogMessage. Connect uses CT_CONNECTIONERROR for socket and
    /// handshake failures and CT_GENERALERROR for level mismatch and expiry, while the constructor
    /// uses CT_GENERALWARNING when keep-alive is refused.
    /// </summary>
    public enum eCommMsgType
    {
        CT_GENERALWARNING = 0,
        CT_GENERALERROR,
        CT_CONNECTIONERROR,
        CT_SENDERROR,
        CT_SENDTIMEOUT,
        CT_RECEIVEERROR,
        CT_RECEIVETIMEOUT,
        CT_INFORMATIONAL
    }


} //End of Namespace
