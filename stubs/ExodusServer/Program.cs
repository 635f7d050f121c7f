// Stand-in for the server-side Exodus program that 005's CExodusConv talks to.
// Usage: ExodusServer.exe <port> <profile> <password> [level]
// It listens on 127.0.0.1 only and speaks the server side of the handshake that CExodusConv.Connect
// sends and checks: it reads the start message (Library(10) Program(10) Profile(10) Version) and the
// 264-byte Blowfish-encrypted password block, checks profile and password against its command line
// and answers with one 140-byte reply: "*ACK" with its level at position 20, or "Error: " with
// CPF2204 (unknown profile) or CPF22E2 (wrong password). Then it reads until the client sends
// EXIT or closes; it serves no further requests.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using BlowfishWrapper;

namespace ExodusServer
{
	public class Program
	{
		#region Class Members

		private const int START_LENGTH = 33;		// Library(10) Program(10) Profile(10) Version(3)
		private const int PASSWORD_LENGTH = 264;	// encrypted password block
		private const int REPLY_LENGTH = 140;		// the client reads exactly this many bytes
		private const int LEVEL_POS = 20;			// the client reads the level from here

		private static string m_sProfile;
		private static string m_sPassword;
		private static string m_sLevel;

		#endregion

		public static int Main(string[] args)
		{
			int nPort;
			if (args.Length < 3 || !Int32.TryParse(args[0], out nPort))
			{
				Console.Error.WriteLine("Usage: ExodusServer.exe <port> <profile> <password> [level]");
				return 1;
			}
			m_sProfile = args[1];
			m_sPassword = args[2];
			m_sLevel = args.Length > 3 ? args[3] : "20230905_150000";

			TcpListener pListener = new TcpListener(IPAddress.Loopback, nPort);
			pListener.Start();
			Console.WriteLine("Listening on 127.0.0.1:" + nPort.ToString());

			while (true)
			{
				Socket pClient = pListener.AcceptSocket();
				Thread pThread = new Thread(() => Serve(pClient));
				pThread.IsBackground = true;
				pThread.Start();
			}
		}

		/// <summary>
		/// Runs one conversation: start message, password block, reply; then waits for EXIT.
		/// </summary>
		private static void Serve(Socket pClient)
		{
			try
			{
				byte[] pStart = Receive(pClient, START_LENGTH + PASSWORD_LENGTH);
				if (pStart == null)
				{
					return;
				}

				string sStart = Encoding.ASCII.GetString(pStart, 0, START_LENGTH);
				string sProfile = sStart.Substring(20, 10).Trim();
				byte[] pEncPass = new byte[PASSWORD_LENGTH];
				Array.Copy(pStart, START_LENGTH, pEncPass, 0, PASSWORD_LENGTH);
				string sPassword = GetPassword(pEncPass);
				Console.WriteLine("Start: " + sStart);

				string sReply;
				if (sProfile != m_sProfile)
				{
					sReply = "Error: CPF2204 User profile " + sProfile + " not found.";
				}
				else if (sPassword != m_sPassword)
				{
					sReply = "Error: CPF22E2 Password not correct for user profile " + sProfile + ".";
				}
				else
				{
					sReply = "*ACK".PadRight(LEVEL_POS) + m_sLevel;
				}
				Console.WriteLine("Reply: " + sReply);
				pClient.Send(Encoding.ASCII.GetBytes(sReply.PadRight(REPLY_LENGTH).Substring(0, REPLY_LENGTH)));

				// The conversation stays open until the client's EXIT (sent by its ShutDown) or its close.
				while (true)
				{
					byte[] pMsg = Receive(pClient, 10);
					if (pMsg == null || Encoding.ASCII.GetString(pMsg).StartsWith("EXIT"))
					{
						break;
					}
				}
			}
			catch (SocketException e)
			{
				Console.WriteLine("Socket error: " + e.Message);
			}
			finally
			{
				pClient.Close();
			}
		}

		/// <summary>
		/// Decrypts the password block: a 3-character length, the password, then random padding.
		/// </summary>
		public static string GetPassword(byte[] pEncPass)
		{
			string sBlock = CBlowfishCryptor.BlowfishDecryptString(pEncPass);
			int nLength;
			if (sBlock.Length < 3 || !Int32.TryParse(sBlock.Substring(0, 3).Trim(), out nLength) || nLength > sBlock.Length - 3)
			{
				return null;
			}
			return sBlock.Substring(3, nLength);
		}

		/// <summary>
		/// Reads exactly nLength bytes; null if the client closes first.
		/// </summary>
		private static byte[] Receive(Socket pClient, int nLength)
		{
			byte[] pBuf = new byte[nLength];
			int nRead = 0;
			while (nRead < nLength)
			{
				int n = pClient.Receive(pBuf, nRead, nLength - nRead, SocketFlags.None);
				if (n == 0)
				{
					return null;
				}
				nRead += n;
			}
			return pBuf;
		}
	}
}
