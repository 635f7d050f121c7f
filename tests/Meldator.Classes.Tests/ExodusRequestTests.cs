using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using BlowfishWrapper;
using Meldator;
using Xunit;

namespace Meldator.Tests
{
    /// <summary>
    /// The socket back end (Use API off): CPrestoConv.Instance is a CExodusRequest whose login runs
    /// the CExodusConv handshake against the Exodus stand-in (stubs/ExodusServer) or a one-reply
    /// listener.
    /// </summary>
    [Collection("CPrestoConv")]
    public class ExodusRequestTests
    {
        private const string PROFILE = "DESIGNER";
        private const string PASSWORD = "Secret1";
        private const string LEVEL = "20230905_150000";   // the level CExodusRequest checks

        static ExodusRequestTests()
        {
            // The test host has no entry assembly, so CUtilityApi.sVersion fails before its fall-back
            // to "E.E", the version its comment gives a unit test; that value is set here.
            typeof(CUtilityApi).GetField("m_sVersion", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "E.E");
        }

        private static string LogPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ESDI\Presto\Comm Logs\ExodusConversation.log"; }
        }

        [Fact]
        public void LogIn_RightPassword_IsActiveAndLogsTheExchange()
        {
            if (File.Exists(LogPath))
            {
                File.Delete(LogPath);
            }
            using (StandIn pServer = new StandIn(LEVEL))
            {
                IPrestoConv pConv = Connect(pServer.nPort, PROFILE, PASSWORD, true);
                Assert.IsType<CExodusRequest>(pConv);
                Assert.Equal(EPrestoConvStatus.ACTIVE, pConv.Status);
                Assert.Equal(EPrestoConvStatus.ACTIVE, pConv.PreviousStatus);
                CPrestoConv.CloseConv();
            }
            string sLog = File.ReadAllText(LogPath);
            Assert.Contains("Send: PRESTOLIB PR_SRVC   DESIGNER  5.1", sLog);
            Assert.Contains("Receive: *ACK", sLog);
        }

        [Fact]
        public void LogIn_WrongPassword_FailsWithTheServersPasswordMessage()
        {
            using (StandIn pServer = new StandIn(LEVEL))
            {
                IPrestoConv pConv = Connect(pServer.nPort, PROFILE, "Wrong", false);
                Assert.Equal(EPrestoConvStatus.BAD_USRPASS, pConv.Status);
                Assert.StartsWith("CPF22E2", pConv.sLastCommError);
                CPrestoConv.CloseConv();
            }
        }

        [Fact]
        public void LogIn_OtherServerLevel_FailsWithTheLevelMessage()
        {
            using (StandIn pServer = new StandIn("20240101_000000"))
            {
                IPrestoConv pConv = Connect(pServer.nPort, PROFILE, PASSWORD, false);
                Assert.Equal(EPrestoConvStatus.LEVELCHECK, pConv.Status);
                Assert.StartsWith("Incompatible Version", pConv.sLastCommError);
                Assert.Contains("a newer version", pConv.sLastCommError);
                CPrestoConv.CloseConv();
            }
        }

        [Fact]
        public void Request_NotOffered_ReturnsFailureAndSaysSo()
        {
            using (StandIn pServer = new StandIn(LEVEL))
            {
                IPrestoConv pConv = Connect(pServer.nPort, PROFILE, PASSWORD, false);
                Assert.Empty(pConv.GetCustomizationList(ECustomizationType.Html));
                Assert.Equal("The socket back end (Use API off) does not offer GetCustomizationList.", pConv.sLastCommError);
                Assert.Equal(EPrestoConvStatus.ACTIVE, pConv.Status);
                CPrestoConv.CloseConv();
            }
        }

        [Fact]
        public void Start_HoldsPaddedFieldsAndA264BytePasswordBlock()
        {
            using (OneReply pServer = new OneReply("*ACK".PadRight(20) + LEVEL))
            {
                Connect(pServer.nPort, PROFILE, PASSWORD, false);
                CPrestoConv.CloseConv();
                byte[] pStart = pServer.Received;

                Assert.Equal(33 + 264, pStart.Length);
                Assert.Equal("PRESTOLIB PR_SRVC   DESIGNER  5.1", Encoding.ASCII.GetString(pStart, 0, 33));
                byte[] pBlock = new byte[264];
                Array.Copy(pStart, 33, pBlock, 0, 264);
                string sBlock = CBlowfishCryptor.BlowfishDecryptString(pBlock);
                Assert.Equal(264, sBlock.Length);
                Assert.StartsWith("  7" + PASSWORD, sBlock);
                foreach (char c in sBlock.Substring(3 + PASSWORD.Length))
                {
                    Assert.InRange(c, ' ', '}');
                }
            }
        }

        [Fact]
        public void Utf8Message_KeepsEveryByteOfTextOutsideAscii()
        {
            string sText = "Z\u00fcrich Stra\u00dfe";
            Assert.Equal(Encoding.UTF8.GetBytes(sText), new CSocketMessageUtf8(eSocketMsgType.SEND, sText).pAsBytes);
        }

        [Theory]
        [InlineData("Error: CPF2204 User profile DESIGNER not found.", EPrestoConvStatus.BAD_USRPASS, "CPF2204 User profile")]
        [InlineData("Error: CPF9801 Object not found.", EPrestoConvStatus.CONN_ERROR, "CPF9801 Object")]
        [InlineData("Evoke Dataserver", EPrestoConvStatus.CONN_ERROR, "Incorrect Exodus version.")]
        [InlineData("HELLO", EPrestoConvStatus.GEN_ERROR, "Unexpected message received.")]
        public void Reply_OtherThanAck_GivesItsStatusAndError(string sReply, EPrestoConvStatus eStatus, string sError)
        {
            using (OneReply pServer = new OneReply(sReply))
            {
                IPrestoConv pConv = Connect(pServer.nPort, PROFILE, PASSWORD, false);
                Assert.Equal(eStatus, pConv.Status);
                Assert.StartsWith(sError, pConv.sLastCommError);
                CPrestoConv.CloseConv();
            }
        }

        /// <summary>
        /// Turns "Use API" off and logs in through CPrestoConv.Instance, as the hidden settings do.
        /// </summary>
        private static IPrestoConv Connect(int nPort, string sProfile, string sPassword, bool bLog)
        {
            CIdeConfigManager.LoadedConfig.UseAPI = false;
            CPrestoConv.Instance = null;
            CPrestoConnection pTarget = new CPrestoConnection("Stand-in", "PRESTOLIB", "127.0.0.1", nPort, sProfile, sPassword, false, "");
            CPrestoConv.Instance.ConnectToTarget(pTarget, false, bLog, 5);
            return CPrestoConv.Instance;
        }

        /// <summary>
        /// The Exodus stand-in, built beside this test project in the same configuration.
        /// </summary>
        private sealed class StandIn : IDisposable
        {
            private readonly Process m_pProcess;
            public readonly int nPort = ApiStandIn.FreePort();

            public StandIn(string sLevel)
            {
                string sTestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
                string sConfig = Path.GetFileName(Path.GetDirectoryName(sTestDir));
                string sExe = Path.GetFullPath(Path.Combine(sTestDir, "../../../../../stubs/ExodusServer/bin", sConfig, "net48/ExodusServer.exe"));
                ProcessStartInfo pInfo = new ProcessStartInfo("mono", "\"" + sExe + "\" " + nPort + " " + PROFILE + " " + PASSWORD + " " + sLevel);
                pInfo.UseShellExecute = false;
                pInfo.RedirectStandardOutput = true;
                m_pProcess = Process.Start(pInfo);
                Task<string> pLine = m_pProcess.StandardOutput.ReadLineAsync();
                Assert.True(pLine.Wait(20000) && pLine.Result != null && pLine.Result.StartsWith("Listening"), "stand-in did not start: " + sExe);
            }

            public void Dispose()
            {
                m_pProcess.Kill();
                m_pProcess.WaitForExit(5000);
                m_pProcess.Dispose();
            }
        }

        /// <summary>
        /// Takes one start message, answers it with one 140-byte reply and hands on what it took
        /// once the client has closed.
        /// </summary>
        private sealed class OneReply : IDisposable
        {
            private readonly TcpListener m_pListener = new TcpListener(IPAddress.Loopback, 0);
            private readonly Task<byte[]> m_pTask;
            public readonly int nPort;

            public OneReply(string sReply)
            {
                m_pListener.Start();
                nPort = ((IPEndPoint)m_pListener.LocalEndpoint).Port;
                m_pTask = Task.Run(() =>
                {
                    using (Socket pClient = m_pListener.AcceptSocket())
                    {
                        pClient.ReceiveTimeout = 5000;
                        byte[] pStart = new byte[33 + 264];
                        for (int nRead = 0, n = 1; nRead < pStart.Length && n > 0; nRead += n)
                        {
                            n = pClient.Receive(pStart, nRead, pStart.Length - nRead, SocketFlags.None);
                        }
                        pClient.Send(Encoding.ASCII.GetBytes(sReply.PadRight(140)));
                        // Open until the client's EXIT and close, as the server is.
                        try
                        {
                            while (pClient.Receive(new byte[16]) > 0)
                            {
                            }
                        }
                        catch (SocketException)
                        {
                        }
                        return pStart;
                    }
                });
            }

            public byte[] Received
            {
                get { return m_pTask.Wait(10000) ? m_pTask.Result : null; }
            }

            public void Dispose()
            {
                m_pListener.Stop();
            }
        }
    }
}
