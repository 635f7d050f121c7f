using Newtonsoft.Json;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PrestoStrPcCmd;
using Xunit;
using Settings = PrestoStrPcCmd.Properties.Settings;

namespace PrestoStrPcCmd.Tests
{
    /// <summary>
    /// Runs the server on a free loopback port. The settings the tests change are put back when
    /// each test ends.
    /// </summary>
    public class PcCmdServerTests : IDisposable
    {
        /// <summary>
        /// The order here matches the indexes 0 to 7 that Dispose reads back.
        /// </summary>
        private readonly object[] m_aSaved;
        /// <summary>
        /// The "touch" command creates this file, so its existence proves that the program ran.
        /// </summary>
        private readonly string m_sRanFile = Path.Combine(Path.GetTempPath(), "h3ran_" + Guid.NewGuid().ToString("N"));

        private class NullLogger : ILogger
        {
            public void Log(string sMessage, string sFilePath = null, int nLineNumber = 0) { }
        }

        public PcCmdServerTests()
        {
            Settings s = Settings.Default;
            m_aSaved = new object[] { s.Port, s.FirstRun, s.MinimizeOnClose, s.Logging, s.UpdateSettings, s.AllowedOrigins, s.AllowedPrograms, s.AllowedRegEx };
            s.Port = FreePort();
            s.MinimizeOnClose = false;
            s.Logging = false;
            s.AllowedOrigins = new StringCollection();
            s.AllowedPrograms = new StringCollection();
            s.AllowedRegEx = new StringCollection();
            // Saved, so that the window's settings upgrade on its first start keeps them.
            s.Save();
            // The managers re-read their lists from the settings that were just emptied.
            ReloadManagers();
        }

        public void Dispose()
        {
            Settings s = Settings.Default;
            s.Port = (int)m_aSaved[0];
            s.FirstRun = (bool)m_aSaved[1];
            s.MinimizeOnClose = (bool)m_aSaved[2];
            s.Logging = (bool)m_aSaved[3];
            s.UpdateSettings = (bool)m_aSaved[4];
            s.AllowedOrigins = (StringCollection)m_aSaved[5];
            s.AllowedPrograms = (StringCollection)m_aSaved[6];
            s.AllowedRegEx = (StringCollection)m_aSaved[7];
            s.Save();
            ReloadManagers();
            File.Delete(m_sRanFile);
        }

        private static void ReloadManagers()
        {
            OriginManager.GetInstance().ReloadOrigins();
            ProgramManager.GetInstance().ReloadPrograms();
            RegExManager.GetInstance().ReloadRegEx();
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port. It is released at once, so the port is only
            // free at the time it is picked.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int nPort = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return nPort;
        }

        private static string Send(int nPort, string sRequest)
        {
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, nPort);
                // The timeout makes a server that never answers fail the read instead of hanging
                // it. ReadToEnd returns only when the server closes the connection.
                client.ReceiveTimeout = 20000;
                NetworkStream ns = client.GetStream();
                byte[] aBytes = Encoding.ASCII.GetBytes(sRequest);
                ns.Write(aBytes, 0, aBytes.Length);
                return new StreamReader(ns).ReadToEnd();
            }
        }

        private string RunRequest(int nPort, string sOrigin = "http://a.test")
        {
            // The file path is escaped into the query. A null origin sends no Origin header, and
            // the blank line ends the headers.
            return Send(nPort, "GET /?cmd=touch&args=" + Uri.EscapeDataString(m_sRanFile) + " HTTP/1.1\r\n"
                + (sOrigin != null ? "Origin: " + sOrigin + "\r\n" : "") + "\r\n");
        }

        private static bool WaitFor(Func<bool> fCondition)
        {
            // This polls up to 100 times at 100 ms, about 10 s.
            for (int i = 0; i < 100; i++)
            {
                if (fCondition())
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        private static T Field<T>(object o, string sName)
        {
            return (T)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static void OnUi(Control c, Action a)
        {
            // Invoke runs the action on the control's thread and blocks until it returns.
            c.Invoke(new MethodInvoker(a));
        }

        /// <summary>
        /// Waits for the form the program shows and presses the named button on it, as a user would.
        /// </summary>
        private static void Press<TForm>(string sButton, bool bRemember = false) where TForm : Form
        {
            TForm dlg = null;
            // The form needs a handle before Invoke can reach its thread.
            Assert.True(WaitFor(() => (dlg = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible && f.IsHandleCreated)) != null), "no dialog shown");
            OnUi(dlg, () =>
            {
                if (bRemember)
                {
                    // The Remember box makes the answer stick, as "always allow".
                    Field<CheckBox>(dlg, "checkBoxRemember").Checked = true;
                }
                Field<Button>(dlg, sButton).PerformClick();
            });
            // Waiting for the dialog to close keeps a following Press from finding the same dialog
            // again.
            Assert.True(WaitFor(() => dlg.IsDisposed || !dlg.Visible));
        }

        private static string Status(string sResponse)
        {
            // The status line is the response's first line.
            return sResponse.Split('\r', '\n')[0];
        }

        /// <summary>
        /// The program's window on its own thread, as Program.Main runs it.
        /// </summary>
        private sealed class Window : IDisposable
        {
            public MainForm Form;
            private Thread m_thread;

            public Window()
            {
                ManualResetEvent loaded = new ManualResetEvent(false);
                m_thread = new Thread(() =>
                {
                    // The form is built on this STA thread, so the form and its message loop
                    // belong to it.
                    Form = new MainForm(new NullLogger());
                    Form.Load += (s, e) => loaded.Set();
                    Application.Run(Form);
                });
                m_thread.SetApartmentState(ApartmentState.STA);
                m_thread.Start();
                // Waiting for Load means the window has started before any request is sent.
                Assert.True(loaded.WaitOne(20000), "window not loaded");
            }

            public T Get<T>(string sName)
            {
                return Field<T>(Form, sName);
            }

            public void Do(Action a)
            {
                OnUi(Form, a);
            }

            /// <summary>
            /// Brings the tab to the front, as the user does before pressing its buttons.
            /// </summary>
            public void Tab(string sName)
            {
                Do(() => Get<TabControl>("tabControl1").SelectTab(sName));
            }

            public void Dispose()
            {
                if (!Form.IsDisposed)
                {
                    // With MinimizeOnClose off, Close ends Application.Run instead of keeping the
                    // form, so Join can return.
                    Settings.Default.MinimizeOnClose = false;
                    Do(() => Form.Close());
                }
                m_thread.Join(20000);
            }
        }

        [Fact]
        public void AllowedOriginAndProgramRunsOnSavedPort()
        {
            OriginManager.GetInstance().AddOrigin("http://a.test");
            ProgramManager.GetInstance().AddProgram("touch");
            using (new Window())
            {
                string sResponse = RunRequest(Settings.Default.Port);

                Assert.Equal("HTTP/1.0 200 OK", Status(sResponse));
                Assert.Contains("Access-Control-Allow-Origin: http://a.test", sResponse);
                Assert.True(WaitFor(() => File.Exists(m_sRanFile)));
            }
        }

        [Fact]
        public void UnknownOriginAskedAndNoAnswers403()
        {
            PcCmdServer server = new PcCmdServer(new NullLogger());
            int nPort = FreePort();
            server.Listen(nPort);
            try
            {
                // The request blocks until the dialog is answered, so it runs on another thread.
                Task<string> response = Task.Run(() => RunRequest(nPort, "http://evil.test"));
                Press<ConfirmDialog>("buttonNo");

                Assert.Equal("HTTP/1.0 403 Forbidden", Status(response.Result));
                Assert.False(File.Exists(m_sRanFile));
                // No does not remember the origin.
                Assert.Empty(OriginManager.GetInstance().GetOrigins());
            }
            finally
            {
                server.Stop();
            }
        }

        /// <summary>
        /// "^to.ch$" matches "touch" and is allowed without asking. "^touchy$" does not match, so
        /// the user is asked and No gives 403.
        /// </summary>
        [Theory]
        [InlineData("touch", null, 0, "HTTP/1.0 200 OK")]
        [InlineData(null, "^to.ch$", 0, "HTTP/1.0 200 OK")]
        [InlineData(null, "^touchy$", 1, "HTTP/1.0 403 Forbidden")]
        public void ProgramAllowedByListOrExpressionElseAsked(string sProgram, string sRegEx, int nAsked, string sStatus)
        {
            OriginManager.GetInstance().AddOrigin("http://a.test");
            if (sProgram != null) ProgramManager.GetInstance().AddProgram(sProgram);
            if (sRegEx != null) RegExManager.GetInstance().AddRegEx(sRegEx);
            PcCmdServer server = new PcCmdServer(new NullLogger());
            int nPort = FreePort();
            server.Listen(nPort);
            try
            {
                Task<string> response = Task.Run(() => RunRequest(nPort));
                if (nAsked > 0)
                {
                    Press<ConfirmDialog>("buttonNo");
                }

                Assert.Equal(sStatus, Status(response.Result));
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void AlwaysAllowRemembersOriginAndProgramInTheTabsAndRemoveTakesThemOut()
        {
            using (Window w = new Window())
            {
                Task<string> response = Task.Run(() => RunRequest(Settings.Default.Port));
                // Two dialogs come one after the other: first the origin, then the program.
                Press<ConfirmDialog>("buttonYes", true);
                Press<ConfirmDialog>("buttonYes", true);

                Assert.Equal("HTTP/1.0 200 OK", Status(response.Result));
                Assert.Equal(new[] { "http://a.test" }, OriginManager.GetInstance().GetOrigins());
                Assert.Equal(new[] { "touch" }, ProgramManager.GetInstance().GetPrograms());
                Assert.Equal(new[] { "touch" }, Settings.Default.AllowedPrograms.Cast<string>());

                ListBox list = w.Get<ListBox>("listBoxPrograms");
                w.Tab("tabPagePrograms");
                w.Do(() => { list.SelectedIndex = 0; w.Get<Button>("buttonRemoveProgram").PerformClick(); });
                Assert.Empty(ProgramManager.GetInstance().GetPrograms());
                w.Tab("tabPageServers");
                w.Do(() => { w.Get<ListBox>("listBoxOrigins").SelectedIndex = 0; w.Get<Button>("buttonRemoveServer").PerformClick(); });
                Assert.Empty(OriginManager.GetInstance().GetOrigins());
                Assert.Equal(0, list.Items.Count);
            }
        }

        /// <summary>
        /// A repeated cmd, a request line without a version and a header without a colon give 400.
        /// POST gives 501. A request without Origin gives 403 with no dialog.
        /// </summary>
        [Theory]
        [InlineData("GET /?cmd=true&cmd=false HTTP/1.1\r\nOrigin: http://a.test\r\n\r\n", "HTTP/1.0 400 Bad Request")]
        [InlineData("GET /?cmd=true\r\n\r\n", "HTTP/1.0 400 Bad Request")]
        [InlineData("GET /?cmd=true HTTP/1.1\r\nNoColonHere\r\n\r\n", "HTTP/1.0 400 Bad Request")]
        [InlineData("POST /?cmd=true HTTP/1.1\r\n\r\n", "HTTP/1.0 501 Not Implemented")]
        [InlineData("GET /?cmd=true HTTP/1.1\r\n\r\n", "HTTP/1.0 403 Forbidden")]
        public void RequestParsing(string sRequest, string sStatus)
        {
            PcCmdServer server = new PcCmdServer(new NullLogger());
            int nPort = FreePort();
            server.Listen(nPort);
            try
            {
                Assert.Equal(sStatus, Status(Send(nPort, sRequest)));
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void OptionsAnswersPreflight()
        {
            PcCmdServer server = new PcCmdServer(new NullLogger());
            int nPort = FreePort();
            server.Listen(nPort);
            try
            {
                string sResponse = Send(nPort, "OPTIONS /?cmd=touch HTTP/1.1\r\nOrigin: http://a.test\r\nAccess-Control-Request-Method: GET\r\nAccess-Control-Request-Headers: x-h\r\n\r\n");

                Assert.Equal("HTTP/1.0 200 OK", Status(sResponse));
                Assert.Contains("Access-Control-Allow-Origin: http://a.test", sResponse);
                Assert.Contains("Access-Control-Allow-Methods: GET, OPTIONS", sResponse);
                // The requested headers are echoed back in the preflight answer.
                Assert.Contains("Access-Control-Allow-Headers: x-h", sResponse);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void PortInUseShowsListenErrorOnSettingsTab()
        {
            // Holding the saved port makes the window's listen fail, which sends it to the
            // settings tab.
            TcpListener busy = new TcpListener(IPAddress.Loopback, Settings.Default.Port);
            busy.Start();
            try
            {
                using (Window w = new Window())
                {
                    Label label = w.Get<Label>("labelListenError");
                    Assert.True(WaitFor(() => label.Text != ""));
                    Assert.Equal("tabPageSettings", w.Get<TabControl>("tabControl1").SelectedTab.Name);
                }
            }
            finally
            {
                busy.Stop();
            }
        }

        [Fact]
        public void SaveSettingsRestartsServerOnNewPort()
        {
            OriginManager.GetInstance().AddOrigin("http://a.test");
            ProgramManager.GetInstance().AddProgram("touch");
            int nOldPort = Settings.Default.Port;
            int nNewPort = FreePort();
            using (Window w = new Window())
            {
                w.Tab("tabPageSettings");
                w.Do(() => { w.Get<NumericUpDown>("numericUpDownPort").Value = nNewPort; w.Get<Button>("buttonSaveSettings").PerformClick(); });

                Assert.Equal(nNewPort, Settings.Default.Port);
                // Connections are refused until the server has restarted on the new port.
                Assert.True(WaitFor(() => { try { return Status(RunRequest(nNewPort)) == "HTTP/1.0 200 OK"; } catch (SocketException) { return false; } }));
                // The old port no longer accepts connections.
                Assert.Throws<SocketException>(() => Send(nOldPort, "GET / HTTP/1.1\r\n\r\n"));
            }
        }

        [Fact]
        public void LoggingOnWritesTimestampedLinesOffWritesNone()
        {
            // The directory does not exist yet, so the logger has to create it.
            string sLog = Path.Combine(Path.GetTempPath(), "h3log_" + Guid.NewGuid().ToString("N"), "x.log");
            FileLogger logger = new FileLogger(sLog);
            try
            {
                Settings.Default.Logging = true;
                logger.Log("first");
                Settings.Default.Logging = false;
                // Logging is read on each call, so this line is not written.
                logger.Log("second");

                string[] aLines = File.ReadAllText(sLog).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Single(aLines);
                // The line holds a millisecond timestamp and the caller's file and line.
                Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} \[PcCmdServerTests\.cs:\d+\] first$", aLines[0]);
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(sLog), true);
            }
        }

        [Fact]
        public void ExportedJsonImportsBackIntoEverySetting()
        {
            OriginManager.GetInstance().AddOrigin("http://a.test");
            ProgramManager.GetInstance().AddProgram("touch");
            RegExManager.GetInstance().AddRegEx("^x$");
            Settings.Default.Logging = true;
            // The export captures the settings before the changes below.
            string sJson = JsonConvert.SerializeObject(new SerializableSettings(), Formatting.Indented);

            Settings.Default.Logging = false;
            Settings.Default.Port = 2000;
            OriginManager.GetInstance().RemoveOrigin("http://a.test");
            // "other" is added so the test can show that the import replaces the list instead of
            // merging into it.
            ProgramManager.GetInstance().AddProgram("other");
            RegExManager.GetInstance().RemoveRegEx("^x$");

            JsonConvert.DeserializeObject<SerializableSettings>(sJson).UpdateSettings();
            // The import writes only the settings, and the managers then read them back.
            ReloadManagers();

            Assert.Contains("\"Origins\": [", sJson);
            Assert.True(Settings.Default.Logging);
            Assert.Equal((int)JsonConvert.DeserializeObject<SerializableSettings>(sJson).Port, Settings.Default.Port);
            Assert.Equal(new[] { "http://a.test" }, OriginManager.GetInstance().GetOrigins());
            Assert.Equal(new[] { "touch" }, ProgramManager.GetInstance().GetPrograms());
            Assert.Equal(new[] { "^x$" }, RegExManager.GetInstance().GetRegEx());
        }

        [Theory]
        [InlineData("^a+$", false, new[] { "^a+$" })]
        [InlineData("", false, new string[0])]
        [InlineData("[", true, new string[0])]
        public void ExpressionsTabAddsValidIgnoresEmptyRefusesInvalid(string sRegEx, bool bError, string[] aExpected)
        {
            using (Window w = new Window())
            {
                w.Tab("tabPageRegEx");
                // The error box blocks the Invoke until it is closed, so the click runs on another
                // thread.
                Task click = Task.Run(() => w.Do(() => { w.Get<TextBox>("textBoxNewRegEx").Text = sRegEx; w.Get<Button>("buttonAddNewRegEx").PerformClick(); }));
                if (bError)
                {
                    Form box = null;
                    Assert.True(WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "StrPcCmd Error" && f.Visible)) != null));
                    // The box's first button closes it.
                    OnUi(box, () => box.Controls.OfType<Button>().First().PerformClick());
                }
                Assert.True(click.Wait(20000));

                // An empty expression is ignored without a box, and an invalid one is refused
                // after its box.
                Assert.Equal(aExpected, RegExManager.GetInstance().GetRegEx());
                Assert.Equal(aExpected.Length, w.Get<ListBox>("listBoxRegEx").Items.Count);
            }
        }

        [Fact]
        public void TrayMenuShowsEachTabAndQuits()
        {
            Window w = new Window();
            using (w)
            {
                ContextMenuStrip menu = w.Get<ContextMenuStrip>("contextMenuStrip1");
                string[] aTabs = new[] { "tabPageServers", "tabPagePrograms", "tabPageRegEx", "tabPageSettings" };
                for (int i = 0; i < aTabs.Length; i++)
                {
                    // Do waits for the click, so i still holds this pass's value.
                    w.Do(() => menu.Items[i].PerformClick());
                    Assert.Equal(aTabs[i], w.Get<TabControl>("tabControl1").SelectedTab.Name);
                }

                // Items 0 to 3 show the tabs and item 5 quits.
                w.Do(() => menu.Items[5].PerformClick());
                Assert.True(WaitFor(() => w.Form.IsDisposed));
                // Once the program quits, nothing listens on the port.
                Assert.Throws<SocketException>(() => Send(Settings.Default.Port, "GET / HTTP/1.1\r\n\r\n"));
            }
        }

        [Fact]
        public void CloseWithMinimizeOnCloseKeepsRunning()
        {
            OriginManager.GetInstance().AddOrigin("http://a.test");
            ProgramManager.GetInstance().AddProgram("touch");
            Settings.Default.MinimizeOnClose = true;
            // The setting is saved so that the window's settings upgrade on start keeps it.
            Settings.Default.Save();
            using (Window w = new Window())
            {
                w.Do(() => w.Form.Close());

                // The form stays open and serving after Close. Dispose turns the setting off to
                // close it for real.
                Assert.False(w.Form.IsDisposed);
                Assert.Equal("HTTP/1.0 200 OK", Status(RunRequest(Settings.Default.Port)));
            }
        }
    }
}
