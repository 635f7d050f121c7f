using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Meldator;
using Meldator.Forms;
using Xunit;

namespace Meldator.Tests
{
    /// <summary>
    /// The main window as the program starts it: one CMainForm on its own UI thread for the whole
    /// run (its constructor registers process-wide handlers), with no connection saved. The tests
    /// drive it through its own menu handlers and close the dialogs they open.
    /// </summary>
    [Collection("CConnectionList")]
    public class StartTests
    {
        private static CMainForm s_Main;
        private static string s_sClickError;
        private static readonly object s_Lock = new object();

        internal static CMainForm Main
        {
            get
            {
                lock (s_Lock)
                {
                    if (s_Main == null)
                    {
                        // The version the program reads from its own exe (the test host is no exe of it).
                        typeof(CUtilityApi).GetField("m_sVersion", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, FileVersionInfo.GetVersionInfo(typeof(CMainForm).Assembly.Location).ProductVersion);
                        CConnectionList.ConnectionFilePath = Path.Combine(Path.GetTempPath(), "h007_conn_" + Guid.NewGuid().ToString("N") + ".xml");
                        ManualResetEventSlim Ready = new ManualResetEventSlim();
                        Exception Failed = null;
                        Thread Ui = new Thread(() =>
                        {
                            try
                            {
                                s_Main = new CMainForm();
                                IntPtr hWnd = s_Main.Handle;
                            }
                            catch (Exception ex)
                            {
                                Failed = ex;
                            }
                            Ready.Set();
                            if (Failed == null)
                                Application.Run(s_Main);
                        });
                        Ui.SetApartmentState(ApartmentState.STA);
                        Ui.IsBackground = true;
                        Ui.Start();
                        // The files the program reads beside its exe are not beside the test host:
                        // the boxes that say so are answered while the window is built.
                        while (!Ready.Wait(100))
                        {
                            foreach (Form Box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible && f.IsHandleCreated).ToArray())
                                Box.BeginInvoke(new MethodInvoker(() => Box.DialogResult = DialogResult.OK));
                        }
                        if (Failed != null)
                            throw new InvalidOperationException("the main window failed to start", Failed);
                    }
                    return s_Main;
                }
            }
        }

        internal static T OnUi<T>(Func<T> Call)
        {
            return (T)Main.Invoke(Call);
        }

        internal static object Field(object Target, string sName)
        {
            return Target.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Target);
        }

        /// <summary>Runs a private handler of the main window without waiting for the dialogs it opens.</summary>
        internal static void Click(string sHandler)
        {
            Click(Main, sHandler);
        }

        internal static void Click(object Target, string sHandler)
        {
            MethodInfo Handler = Target.GetType().GetMethod(sHandler, BindingFlags.Instance | BindingFlags.NonPublic);
            Main.BeginInvoke(new Action(() =>
            {
                try
                {
                    Handler.Invoke(Target, new object[] { Target, EventArgs.Empty });
                }
                catch (TargetInvocationException ex)
                {
                    s_sClickError = ex.InnerException.ToString();
                }
            }));
        }

        /// <summary>Waits (at most 20 s) for a visible open form of type T.</summary>
        internal static T WaitForForm<T>() where T : Form
        {
            for (int i = 0; i < 200; i++)
            {
                T Found = OnUi(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible));
                if (Found != null)
                    return Found;
                Thread.Sleep(100);
            }
            throw new TimeoutException(typeof(T).Name + " did not open " + s_sClickError + " open: " + OnUi(() => string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + "/" + f.Text + "/" + f.Visible))));
        }

        /// <summary>The controls of type T inside Parent, at any depth (forms embedded in tabs included).</summary>
        internal static T[] Inside<T>(Control Parent) where T : Control
        {
            return Parent.Controls.Cast<Control>().SelectMany(c => (c is T ? new[] { (T)c } : new T[0]).Concat(Inside<T>(c))).ToArray();
        }

        internal static void CloseForm(Form Dialog)
        {
            OnUi(() => { Dialog.Close(); return 0; });
        }

        [Fact]
        public void StartOpensMenusDockedWindowsAndTheConnectionsEditor()
        {
            CMainForm Form = Started();

            // With no connection saved the start opens the connections editor.
            Assert.True(s_bConnectionsEditorOpened);

            Assert.True(OnUi(() => ((MenuStrip)Field(Form, "menuStrip1")).Visible));
            Assert.Equal(new[] { "File", "Edit", "View", "Tools", "Active Page", "Window", "Help" },
                OnUi(() => ((MenuStrip)Field(Form, "menuStrip1")).Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text.Replace("&", "")).ToArray()));
            Assert.True(OnUi(() => ((ToolStrip)Field(Form, "pMainToolStrip")).Items.Count > 0));

            // The active page shows page options and the console; an editor context shows green
            // screen, page HTML and code snippets; the visual editor its properties, transformations
            // and palette.
            FormProvider Forms = FormProvider.Instance;
            Assert.Equal(Titles(Forms.PageOptions, (Form)Field(Form, "m_ConsoleForm")), Docked(null));
            Assert.Equal(Titles(Forms.GreenScreen, Forms.PageHtml, Forms.CodeSnippetForm), Docked("m_PageEditJSContext"));
            Assert.Equal(Titles(Forms.TransformationsList, Forms.ElementProperties, Forms.Palette, Forms.GreenScreen, (Form)Field(Form, "m_ConsoleForm")), Docked("m_VisualEditorContext"));
            Assert.Equal(Titles(Forms.PageOptions, (Form)Field(Form, "m_ConsoleForm")), Docked("m_ActivePageContext"));
        }

        private static string[] Titles(params Form[] DockedForms)
        {
            return OnUi(() => DockedForms.Select(f => f.Text).OrderBy(t => t).ToArray());
        }

        /// <summary>Switches to the context (if given) and lists the titles of the docked windows shown.</summary>
        private static string[] Docked(string sContext)
        {
            return OnUi(() =>
            {
                if (sContext != null)
                    typeof(CMainForm).GetMethod("ChangeContext", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Main, new[] { Field(Main, sContext) });
                Crownwood.DotNetMagic.Docking.DockingManager Manager = (Crownwood.DotNetMagic.Docking.DockingManager)Field(Main, "m_DockingManager");
                return Manager.Contents.Where(c => c.Visible).Select(c => c.Title).OrderBy(t => t).ToArray();
            });
        }

        [Fact]
        public void AboutAndWhatsNewOpenFromTheHelpMenu()
        {
            Started();

            Click("aboutToolStripMenuItem_Click");
            CAboutDialog About = WaitForForm<CAboutDialog>();
            Assert.Contains(CUtilityApi.sVersion, OnUi(() => string.Join(" ", About.Controls.Cast<Control>().Select(c => c.Text))));
            CloseForm(About);

            Click("whatsNewToolStripMenuItem_Click");
            CloseForm(WaitForForm<NewFeaturesForm>());
        }

        [Fact]
        public void ConsoleLogsThePageMessagesAndClears()
        {
            Started();
            Form Console = (Form)OnUi(() => Field(Main, "m_ConsoleForm"));
            TextBox Text = OnUi(() => Console.Controls.Find("textBoxConsole", true).OfType<TextBox>().Single());

            OnUi(() => { Main.Log(new object[] { "first" }); Main.Log(new object[] { "second\nline" }); return 0; });
            Assert.Equal("first" + Environment.NewLine + "second" + Environment.NewLine + "line" + Environment.NewLine, OnUi(() => Text.Text));

            OnUi(() => { Console.Controls.Find("buttonClear", true).OfType<Button>().Single().PerformClick(); return 0; });
            Assert.Equal("", OnUi(() => Text.Text));
        }

        [Fact]
        public void GoToLineMovesTheEditorsCaretToTheLine()
        {
            // Editor tabs of the main window open only in a loaded session: the dialog is run on an
            // editor in a window of its own, as the Edit menu's handler runs it on the tab's.
            Started();
            CScintillaTextBox Editor = OnUi(() =>
            {
                Form Window = new Form();
                CScintillaTextBox Box = new CScintillaTextBox("js") { Dock = DockStyle.Fill };
                Window.Controls.Add(Box);
                Window.Show();
                Box.Text = "one\ntwo\nthree";
                return Box;
            });

            Main.BeginInvoke(new Action(() => GoToLineDialog.Show(Editor.ScintillaControlObject)));
            GoToLineDialog Dialog = WaitForForm<GoToLineDialog>();
            OnUi(() =>
            {
                Dialog.Controls.Find("numericUpDownLine", true).OfType<NumericUpDown>().Single().Value = 3;
                Dialog.DialogResult = DialogResult.OK;
                return 0;
            });

            for (int i = 0; i < 100 && OnUi(() => Editor.ScintillaControlObject.CurrentPos) != 8; i++)
                Thread.Sleep(100);
            Assert.Equal(8, OnUi(() => Editor.ScintillaControlObject.CurrentPos));
            OnUi(() => { Editor.FindForm().Close(); return 0; });
        }

        [Fact]
        public void CodeSnippetsAreAddedEditedAndDeletedInTheirFolder()
        {
            Started();
            // The snippets window as an editor tab shows it.
            Docked("m_PageEditJSContext");
            CCodeSnippetForm Snippets = FormProvider.Instance.CodeSnippetForm;
            string sName = "h007_" + Guid.NewGuid().ToString("N");
            string sFile = Path.Combine((string)OnUi(() => Field(Snippets, "m_sUserSnippetPath")), sName + ".js");
            ListView List = OnUi(() => Inside<ListView>(Snippets).Single());

            Click(Snippets, "newSnippetToolStripMenuItem_Click");
            Save(sName, "alert(1);");
            Assert.Equal("alert(1);", File.ReadAllText(sFile));

            Select(List, sName);
            Click(Snippets, "editSnippetToolStripMenuItem_Click");
            Save(null, "alert(2);");
            Assert.Equal("alert(2);", File.ReadAllText(sFile));

            Select(List, sName);
            Click(Snippets, "deleteSnippetToolStripMenuItem_Click");
            Form Box = null;
            for (int i = 0; i < 200 && Box == null; i++, Thread.Sleep(100))
                Box = OnUi(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible));
            OnUi(() => Box.DialogResult = DialogResult.Yes);
            for (int i = 0; i < 100 && OnUi(() => List.Items.Cast<ListViewItem>().Any(l => l.Text == sName)); i++)
                Thread.Sleep(100);
            Assert.False(File.Exists(sFile));
            Docked("m_ActivePageContext");
        }

        /// <summary>Fills the snippet editor that opened (the name only when given) and saves.</summary>
        private static void Save(string sName, string sSource)
        {
            CCodeSnippetEditorForm Editor = WaitForForm<CCodeSnippetEditorForm>();
            OnUi(() =>
            {
                if (sName != null)
                    ((TextBox)Field(Editor, "textBoxName")).Text = sName;
                ((CScintillaTextBox)Field(Editor, "scintillaTextBoxSnippet")).Text = sSource;
                ((Button)Field(Editor, "buttonSave")).PerformClick();
                return 0;
            });
            for (int i = 0; i < 100 && OnUi(() => Editor.Visible); i++)
                Thread.Sleep(100);
        }

        private static void Select(ListView List, string sName)
        {
            OnUi(() =>
            {
                ListViewItem Item = List.Items.Cast<ListViewItem>().Single(l => l.Text == sName);
                List.SelectedItems.Clear();
                Item.Selected = true;
                return 0;
            });
        }

        [Fact]
        public void RecentFilesListTheOpenedFilesNewestFirstOnTheNextStart()
        {
            string sFile = CSystemConstant.CONFIG_FILE_PATH + @"Mru.xml";
            byte[] Saved = File.Exists(sFile) ? File.ReadAllBytes(sFile) : null;
            FieldInfo Instance = typeof(Mru).GetField("m_Instance", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                // As the editor records each file it opens; opening one again moves it up.
                Mru.GetInstance().AddFile("h007", "a.js", "/a.js", 0, Mru.EEntryType.CustomJS);
                Mru.GetInstance().AddFile("h007", "b", "/b.html", 3, Mru.EEntryType.CustomHtml);
                Mru.GetInstance().AddFile("h007", "a.js", "/a.js", 0, Mru.EEntryType.CustomJS);

                Instance.SetValue(null, null);
                Assert.Equal(new[] { "/a.js", "/b.html" }, Mru.GetInstance().Files.Where(f => f.Server == "h007").Select(f => f.FilePath));
            }
            finally
            {
                if (Saved != null)
                    File.WriteAllBytes(sFile, Saved);
                else
                    File.Delete(sFile);
                Instance.SetValue(null, null);
            }
        }

        private static bool s_bStarted;
        private static bool s_bConnectionsEditorOpened;

        /// <summary>
        /// Lets the start finish: the connections editor it opens is closed, and so is the "what's
        /// new" window that follows when this version's was not shown yet.
        /// </summary>
        internal static CMainForm Started()
        {
            CMainForm Form = Main;
            lock (s_Lock)
            {
                if (!s_bStarted)
                {
                    CloseForm(WaitForForm<CConnectionConfig>());
                    s_bConnectionsEditorOpened = true;
                    for (int i = 0; i < 30 && !OnUi(() => (bool)Field(Form, "m_bNewFeaturesAlreadyShown")); i++)
                    {
                        NewFeaturesForm WhatsNew = OnUi(() => Application.OpenForms.OfType<NewFeaturesForm>().FirstOrDefault(f => f.Visible));
                        if (WhatsNew != null)
                            CloseForm(WhatsNew);
                        Thread.Sleep(100);
                    }
                    s_bStarted = true;
                }
            }
            return Form;
        }
    }
}
