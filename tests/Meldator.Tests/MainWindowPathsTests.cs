using System;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Docking;
using Meldator.SettingsForms;
using Xunit;

namespace Meldator.Tests
{
    /// <summary>
    /// Paths of the main window that a user walks from the start: a failed login against the Exodus
    /// stand-in, hiding and showing a docked window, closing the Settings tab.
    /// </summary>
    [Collection("CConnectionList")]
    public class MainWindowPathsTests
    {
        [Fact]
        public void WrongPasswordShowsTheServersErrorAndOffersTheLoginAgain()
        {
            CMainForm Main = StartTests.Started();
            int nPort = ApiStandIn.FreePort();
            string sTestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            string sExe = Path.GetFullPath(Path.Combine(sTestDir, "../../../../../stubs/ExodusServer/bin", Path.GetFileName(Path.GetDirectoryName(sTestDir)), "net48/ExodusServer.exe"));
            CPrestoConnection Target = new CPrestoConnection("Exodus " + nPort, "PRESTOLIB", "127.0.0.1", nPort, "", "", false, "");
            bool bUseApi = CIdeConfigManager.LoadedConfig.UseAPI;
            // The server configuration that the login fails to read is put back for the next tests.
            System.Reflection.FieldInfo ConfigError = typeof(CEnvConfigManager).GetField("m_sConfigLoadErrorMessage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            object sConfigError = ConfigError.GetValue(null);
            // The shared connection map that the sidecar beside the program's exe keeps (the test
            // host's exe has no sidecar beside it).
            using (MemoryMappedFile Map = MemoryMappedFile.CreateOrOpen("ExodusDotNet", 1024 * 1024))
            using (Process Server = Process.Start(new ProcessStartInfo("mono", "\"" + sExe + "\" " + nPort + " DESIGNER Secret1") { UseShellExecute = false, RedirectStandardOutput = true }))
            using (BoxAnswerer Boxes = new BoxAnswerer())
            {
                try
                {
                    Assert.StartsWith("Listening", Server.StandardOutput.ReadLine());
                    // "Use API" off, as the hidden settings turn it off for the next conversation.
                    CIdeConfigManager.LoadedConfig.UseAPI = false;
                    CPrestoConv.Instance = null;
                    CConnectionList.Connections.AddConnection(Target);
                    Main.BeginInvoke(new Func<Task>(() => (Task)typeof(CMainForm).GetMethod("InitializeConnection", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(string) }, null).Invoke(Main, new object[] { Target.sName })));

                    CLoginForm First = LogIn("Wrong");
                    for (int i = 0; i < 100 && !Boxes.Shown.Any(b => b.StartsWith("Invalid Credentials|CPF22E2 Password not correct for user profile DESIGNER.")); i++)
                        Thread.Sleep(100);
                    Assert.Contains(Boxes.Shown, b => b.StartsWith("Invalid Credentials|CPF22E2 Password not correct for user profile DESIGNER."));

                    // The login is offered again, and the right password logs in.
                    CLoginForm Second = null;
                    for (int i = 0; i < 200 && (Second == null || Second == First); i++, Thread.Sleep(100))
                        Second = StartTests.OnUi(() => Application.OpenForms.OfType<CLoginForm>().FirstOrDefault(f => f.Visible));
                    Assert.NotSame(First, Second);
                    LogIn("Secret1");
                    // Only a connection that logged in becomes the saved default; the login's work
                    // then ends (the socket back end offers no server configuration).
                    for (int i = 0; i < 200 && (CConnectionList.Connections.DefaultConnection != Target.UniqueId || (bool)StartTests.OnUi(() => StartTests.Field(Main, "m_bInInitializeConnection"))); i++)
                        Thread.Sleep(100);
                    Assert.Equal(Target.UniqueId, CConnectionList.Connections.DefaultConnection);
                    Assert.False((bool)StartTests.OnUi(() => StartTests.Field(Main, "m_bInInitializeConnection")));
                }
                finally
                {
                    CPrestoConv.CloseConv();
                    CConnectionList.Connections.RemoveConnection(Target);
                    CIdeConfigManager.LoadedConfig.UseAPI = bUseApi;
                    ConfigError.SetValue(null, sConfigError);
                    Server.Kill();
                }
            }
        }

        /// <summary>Fills the login dialog that is open with the stand-in's profile and presses Login.</summary>
        private static CLoginForm LogIn(string sPassword)
        {
            CLoginForm Login = StartTests.WaitForForm<CLoginForm>();
            StartTests.OnUi(() =>
            {
                ((TextBox)StartTests.Field(Login, "textBoxProfile")).Text = "DESIGNER";
                ((TextBox)StartTests.Field(Login, "textBoxPassword")).Text = sPassword;
                ((Button)StartTests.Field(Login, "buttonLogin")).PerformClick();
                return 0;
            });
            return Login;
        }

        [Fact]
        public void TheConsoleHiddenFromTheViewMenuIsShownAgain()
        {
            CMainForm Main = StartTests.Started();
            Form Console = (Form)StartTests.OnUi(() => StartTests.Field(Main, "m_ConsoleForm"));
            Content Pane = StartTests.OnUi(() => ((DockingManager)StartTests.Field(Main, "m_DockingManager")).Contents.Cast<Content>().Single(c => c.Title == Console.Text));

            StartTests.Click("consoleToolStripMenuItem_Click");
            Thread.Sleep(500);
            Assert.False(StartTests.OnUi(() => Pane.Visible || ((ToolStripMenuItem)StartTests.Field(Main, "consoleToolStripMenuItem")).Checked));

            StartTests.Click("consoleToolStripMenuItem_Click");
            Thread.Sleep(500);
            Assert.True(StartTests.OnUi(() => Pane.Visible && Console.Visible && ((ToolStripMenuItem)StartTests.Field(Main, "consoleToolStripMenuItem")).Checked));
        }

        [Fact]
        public void TheSettingsTabClosesAfterItsPagesWereSwitched()
        {
            CMainForm Main = StartTests.Started();
            StartTests.Click("settingsContainerToolStripMenuItem_Click");
            SettingsContainerForm Settings = null;
            for (int i = 0; i < 200 && Settings == null; i++, Thread.Sleep(100))
                Settings = StartTests.OnUi(() => StartTests.Inside<SettingsContainerForm>(Main).FirstOrDefault(f => f.Visible));
            TabControl Pages = StartTests.OnUi(() => StartTests.Inside<FlatTabControl.FlatTabControl>(Settings).Single());
            foreach (int nPage in new[] { 1, 0 })
                StartTests.OnUi(() => { Pages.Focus(); Pages.SelectedIndex = nPage; return 0; });
            // The File menu is clicked on the way to its Exit, as a user clicks it.
            MenuStrip Menu = (MenuStrip)StartTests.OnUi(() => StartTests.Field(Main, "menuStrip1"));
            System.Drawing.Rectangle File = StartTests.OnUi(() => Menu.Items[0].Bounds);
            foreach (int nMessage in new[] { 0x201, 0x202 })    // WM_LBUTTONDOWN, WM_LBUTTONUP
            {
                Message Click = Message.Create(StartTests.OnUi(() => Menu.Handle), nMessage, (IntPtr)(nMessage == 0x201 ? 1 : 0), (IntPtr)(((File.Y + File.Height / 2) << 16) | (File.X + File.Width / 2)));
                StartTests.OnUi(() => typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Menu, new object[] { Click }));
            }

            // As the window's close closes every tab, the tab's own close runs it.
            StartTests.OnUi(() => typeof(CMainForm).GetMethod("closeToolStripMenuItem_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Main, new object[] { Main, EventArgs.Empty }));
            Assert.True(StartTests.OnUi(() => Settings.IsDisposed));
            Assert.Equal(2, StartTests.OnUi(() => ((TabControl)StartTests.Field(Main, "tabControlMain")).TabCount));
            StartTests.OnUi(() => { ((ToolStripMenuItem)Menu.Items[0]).HideDropDown(); return 0; });
        }
    }
}
