using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Meldator.Tests
{
    /// <summary>
    /// The REST API stand-in (stubs/ApiServer), built beside this test project in the same
    /// configuration, on a free loopback port with a fresh folder; one per test class.
    /// </summary>
    public sealed class ApiStandIn : IDisposable
    {
        private readonly Process m_pProcess;
        public readonly int nPort;
        public readonly string sFolder = Path.Combine(Path.GetTempPath(), "ApiStandIn." + Guid.NewGuid().ToString("N"));
        /// <summary>The library the stand-in's page server reports, and the one its connection names.</summary>
        public const string LIBRARY = "ORDERSLIB";

        public ApiStandIn()
        {
            nPort = FreePort();
            string sTestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            string sConfig = Path.GetFileName(Path.GetDirectoryName(sTestDir));
            string sExe = Path.GetFullPath(Path.Combine(sTestDir, "../../../../../stubs/ApiServer/bin", sConfig, "net48/ApiServer.exe"));
            ProcessStartInfo pInfo = new ProcessStartInfo("mono", "\"" + sExe + "\" " + nPort + " \"" + sFolder + "\" " + LIBRARY);
            pInfo.UseShellExecute = false;
            pInfo.RedirectStandardOutput = true;
            m_pProcess = Process.Start(pInfo);
            Task<string> pLine = m_pProcess.StandardOutput.ReadLineAsync();
            if (!pLine.Wait(20000) || pLine.Result == null || !pLine.Result.StartsWith("API stand-in listening"))
            {
                Dispose();
                Assert.Fail("stand-in did not start: " + sExe);
            }
            // Keep reading so its request log never fills the pipe.
            Task.Run(() => m_pProcess.StandardOutput.ReadToEnd());
            // The test host has no entry assembly; CUtilityApi's version falls back as for a unit test.
            typeof(CUtilityApi).GetField("m_sVersion", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "E.E");
        }

        /// <summary>A loopback port that nothing listens on.</summary>
        public static int FreePort()
        {
            TcpListener pProbe = new TcpListener(IPAddress.Loopback, 0);
            pProbe.Start();
            int nPort = ((IPEndPoint)pProbe.LocalEndpoint).Port;
            pProbe.Stop();
            return nPort;
        }

        public string Url
        {
            get { return "http://127.0.0.1:" + nPort + "/presto/"; }
        }

        /// <summary>
        /// Logs in with "Use API" on through the program's own conversation, as the login does.
        /// </summary>
        public IPrestoConv LogIn(string sUrl = null)
        {
            CIdeConfigManager.LoadedConfig.UseAPI = true;
            CIdeConfigManager.LoadedConfig.ApiTimeout = 10;
            CPrestoConv.Instance = null;
            CPrestoConnection pTarget = new CPrestoConnection("Stand-in", LIBRARY, "127.0.0.1", nPort, "DESIGNER", "Secret1", true, sUrl ?? Url);
            CPrestoConv.Instance.ConnectToTarget(pTarget, false, false, 10);
            return CPrestoConv.Instance;
        }

        /// <summary>
        /// Some API calls read the page mode off the main window. Without one started, a bare one
        /// (its constructor not run: its start waits on the browser) stands for it until disposed.
        /// </summary>
        public static IDisposable MainWindow()
        {
            CMainForm pMain = null;
            FieldInfo pField = typeof(CMainForm).GetField("m_Main", BindingFlags.NonPublic | BindingFlags.Static);
            if (CMainForm.Main == null)
            {
                pMain = (CMainForm)FormatterServices.GetUninitializedObject(typeof(CMainForm));
                GC.SuppressFinalize(pMain);
                pMain.PageMode = "D";
                pField.SetValue(null, pMain);
            }
            return new Undo(() => pField.SetValue(null, CMainForm.Main == pMain ? null : CMainForm.Main));
        }

        private sealed class Undo : IDisposable
        {
            private readonly Action m_Action;

            public Undo(Action Action)
            {
                m_Action = Action;
            }

            public void Dispose()
            {
                m_Action();
            }
        }

        /// <summary>
        /// Runs a test body that shows windows. Under Mono, two threads that both run window loops
        /// take each other's X events (a closing dialog then waits forever), so when another thread
        /// already runs a window's loop (a main window an earlier test class started), the body runs
        /// there; if that loop does not take it within 5 s, here.
        /// </summary>
        public static void OnUi(Action Body)
        {
            Form pLoop = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.InvokeRequired && f.IsHandleCreated && !f.IsDisposed);
            int nClaimed = 0;
            Exception Failed = null;
            ManualResetEventSlim Done = new ManualResetEventSlim();
            Action Run = () =>
            {
                if (Interlocked.Exchange(ref nClaimed, 1) == 0)
                {
                    try
                    {
                        Body();
                    }
                    catch (Exception ex)
                    {
                        Failed = ex;
                    }
                    Done.Set();
                }
            };
            if (pLoop != null)
            {
                pLoop.BeginInvoke(Run);
                Done.Wait(5000);
            }
            if (Volatile.Read(ref nClaimed) == 0)
            {
                Run();
            }
            Assert.True(Done.Wait(120000), "the test body did not end");
            if (Failed != null)
            {
                ExceptionDispatchInfo.Capture(Failed).Throw();
            }
        }

        public void Dispose()
        {
            m_pProcess.Kill();
            m_pProcess.WaitForExit(5000);
            m_pProcess.Dispose();
            try
            {
                Directory.Delete(sFolder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// Answers the modal dialogs that open while it runs: records each (a message box as
    /// "caption|text", another form by its type name) and hands it to the next step, or closes it
    /// with OK when no step is left. A dialog may open on another thread: under Mono the forms'
    /// posted work runs on the first thread that made a window, so the step runs on the dialog's own.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly System.Windows.Forms.Timer m_pTimer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly Queue<Action<Form>> m_Steps;
        private readonly HashSet<Form> m_Handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        public readonly List<string> Shown = new List<string>();

        public Dialogs(params Action<Form>[] Steps)
        {
            m_Steps = new Queue<Action<Form>>(Steps);
            m_pTimer.Tick += (s, e) =>
            {
                foreach (Form pForm in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!pForm.Visible)
                    {
                        m_Handled.Remove(pForm);
                    }
                    else if (pForm.Modal && m_Handled.Add(pForm))
                    {
                        FieldInfo pText = pForm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        Shown.Add(pText != null ? pForm.Text + "|" + pText.GetValue(pForm) : pForm.GetType().Name);
                        Action<Form> Step = m_Steps.Count > 0 ? m_Steps.Dequeue() : Answer(DialogResult.OK);
                        pForm.BeginInvoke(new Action(() => Step(pForm)));
                    }
                }
            };
            m_pTimer.Start();
        }

        public static Action<Form> Answer(DialogResult eResult)
        {
            return f => f.DialogResult = eResult;
        }

        /// <summary>
        /// Fills the named text boxes (name, text, name, text...) and clicks the named button.
        /// </summary>
        public static Action<Form> Fill(string sButton, params string[] Texts)
        {
            return f =>
            {
                for (int i = 0; i < Texts.Length; i += 2)
                {
                    f.Controls.Find(Texts[i], true).Single().Text = Texts[i + 1];
                }
                ((Button)f.Controls.Find(sButton, true).Single()).PerformClick();
            };
        }

        public void Dispose()
        {
            m_pTimer.Dispose();
        }
    }

    /// <summary>
    /// Answers every request with one status and body (the version route with its own body when
    /// given) until disposed.
    /// </summary>
    public sealed class FixedServer : IDisposable
    {
        private readonly HttpListener m_Listener = new HttpListener();
        public readonly string Url;

        public FixedServer(string sVersion, int nStatus, string sBody)
        {
            int nPort = ApiStandIn.FreePort();
            Url = "http://127.0.0.1:" + nPort + "/presto/";
            m_Listener.Prefixes.Add("http://127.0.0.1:" + nPort + "/");
            m_Listener.Start();
            Task.Run(() =>
            {
                while (m_Listener.IsListening)
                {
                    HttpListenerContext Context = m_Listener.GetContext();
                    bool bVersion = sVersion != null && Context.Request.Url.AbsolutePath.EndsWith("/version");
                    byte[] pBody = System.Text.Encoding.UTF8.GetBytes(bVersion ? sVersion : sBody);
                    Context.Response.StatusCode = bVersion ? 200 : nStatus;
                    Context.Response.OutputStream.Write(pBody, 0, pBody.Length);
                    Context.Response.Close();
                }
            });
        }

        public void Dispose()
        {
            m_Listener.Close();
        }
    }
}
