using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Meldator;
using Meldator.Forms;
using Microsoft.Web.WebView2.Core;
using Xunit;

namespace Meldator.Tests
{
    /// <summary>
    /// The browser-driven jobs of the main window, behind the licence check: the window is the one
    /// the start tests start, the conversation is logged in against the API stand-in, and the test
    /// plays the page's part through the browser stand-in's page (its script answers and its
    /// messages to the program).
    /// </summary>
    [Collection("CConnectionList")]
    public partial class BrowserJobsTests : IClassFixture<ApiStandIn>, IDisposable
    {
        private static readonly string s_sExeDir = System.IO.Path.GetDirectoryName(new Uri(typeof(CMainForm).Assembly.CodeBase).LocalPath);
        private readonly ApiStandIn m_Api;
        private readonly CMainForm m_Main;
        private readonly CoreWebView2Page m_Page;
        private readonly BoxAnswerer m_Boxes = new BoxAnswerer();

        public BrowserJobsTests(ApiStandIn Api)
        {
            m_Api = Api;
            // The version the program reads from its own exe (the test host is no exe of it).
            typeof(CUtilityApi).GetField("m_sVersion", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, FileVersionInfo.GetVersionInfo(typeof(CMainForm).Assembly.Location).ProductVersion);
            m_Main = StartTests.Started();
            LogIn();
            m_Page = StartTests.OnUi(() => CPrestoWebBrowser.Browser.CoreWebView2.Page);
            StartTests.OnUi(() => LoadElementTypes());
            ToActivePage();
            while (m_Boxes.Shown.TryDequeue(out string sStartBox)) { }
            // The palette shipped beside the program's exe, which the test host is not: loaded as
            // the start loads it when the exe is the program's own.
            StartTests.OnUi(() => Field<CPalette>(m_Main, "m_Palette").Templates.Count > 0 || Field<CPalette>(m_Main, "m_Palette").LoadPalette(s_sExeDir + "\\Visual Editor\\palette.xml"));
        }

        public void Dispose()
        {
            // Back to the active page, then the boxes are no longer answered.
            ToActivePage();
            m_Boxes.Dispose();
        }

        /// <summary>
        /// The element types shipped beside the program's exe, which the test host is not: read
        /// into the element properties window as its constructor reads them beside the program's
        /// own exe.
        /// </summary>
        private static bool LoadElementTypes()
        {
            object Specs = StartTests.Field(FormProvider.Instance.ElementProperties, "m_PropertySpecCollection");
            if (StartTests.Field(Specs, "m_XMLElementTypes") != null)
                return true;
            object Loader = StartTests.Field(Specs, "m_XmlFileLoader");
            Loader.GetType().GetField("m_sAbsoluteBasePath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Loader, s_sExeDir + "\\Visual Editor\\");
            object Types = Loader.GetType().GetMethod("GetXmlFromFile").Invoke(Loader, new object[] { "elementTypes.xml" });
            Specs.GetType().GetField("m_XMLElementTypes", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Specs, Types);
            Specs.GetType().GetMethod("LoadPropertySpecCollection", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Specs, null);
            foreach (string sHandler in new[] { "GetAttributeValue", "OnElementPropertyUpdate" })
            {
                Delegate Handler = Delegate.CreateDelegate(typeof(PropertySpecEventHandler), FormProvider.Instance.ElementProperties, sHandler);
                Specs.GetType().GetMethod(sHandler == "GetAttributeValue" ? "AddBagGetValueHandler" : "AddBagSetValueHandler").Invoke(Specs, new object[] { Handler });
            }
            return true;
        }

        /// <summary>
        /// Behind the licence check: the program's conversation logged in to the stand-in, which is
        /// the current connection.
        /// </summary>
        private void LogIn()
        {
            IPrestoConv Conv = m_Api.LogIn();
            Conv.Target.sServerVersion = "20230905_150000";
            CConnectionList.Connections.AddConnection(Conv.Target);
            CConnectionList.Connections.SetDefaultConnection(Conv.Target);
            Assert.Equal(EPrestoConvStatus.ACTIVE, Conv.Status);
            // The server's configuration, read before any page is shown.
            Assert.True(CEnvConfigManager.ReloadDefaultConfig());
        }

        /// <summary>
        /// The active page tab, as the program goes back to it from the editor or another tab
        /// (pending changes are not saved).
        /// </summary>
        private void ToActivePage()
        {
            if (StartTests.OnUi(() => Field<TabControl>(m_Main, "tabControlMain").SelectedTab != Field<TabPage>(m_Main, "tabPageActivePage")) || !Field<bool>(m_Main, "m_bBrowseMode"))
                Run(() => Call(m_Main, "SwitchToActivePage"));
        }

        /// <summary>Runs an async job on the window's thread and waits (at most 20 s) for it.</summary>
        private void Run(Func<Task> Job)
        {
            Task Done = StartTests.OnUi(Job);
            Assert.True(Done.Wait(20000), "job did not finish");
        }

        private static bool WaitFor(Func<bool> Condition)
        {
            for (int i = 0; i < 200; i++)
            {
                if (StartTests.OnUi(Condition))
                    return true;
                Thread.Sleep(100);
            }
            return false;
        }

        private static T Field<T>(object Target, string sName)
        {
            return (T)StartTests.OnUi(() => Target.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Target));
        }

        private static Task Call(object Target, string sMethod, params object[] Args)
        {
            return (Task)Target.GetType().GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Target, Args);
        }

        private void Answer(string sScript, string sJson)
        {
            StartTests.OnUi(() => m_Page.ScriptResults[sScript] = sJson);
        }

        private static string Quote(string sText)
        {
            return Newtonsoft.Json.JsonConvert.ToString(sText);
        }

        /// <summary>
        /// The page loaded at the address, as the page's script reports it: it answers the scripts
        /// the program asks on the way and calls the window's OnDoneWebPageInit.
        /// </summary>
        private void LoadPage(string sQuery = "layout=default", string sVersion = "5.16")
        {
            Answer("CheckVersion();", Quote("<ScriptVersion>" + sVersion + "</ScriptVersion>"));
            Answer("GetPageHash();", Quote("<key>1234</key><panelseq>7</panelseq>"));
            Answer("GetRawScreen();", Quote("ORDERS".PadRight(80) + "Customer:"));
            Answer("GetScreenHTML();", Quote(" <div id=\"orders\">Orders</div> "));
            Answer("GetScreenSize();", "80");
            StartTests.OnUi(() =>
            {
                CPrestoWebBrowser.ClearPage();
                m_Page.Scripts.Clear();
                m_Page.Messages.Clear();
                return CPrestoWebBrowser.WebViewManager.Navigate(m_Api.Url + "?" + sQuery);
            });
            StartTests.OnUi(() => { m_Main.OnDoneWebPageInit(); return 0; });
            Assert.True(WaitFor(() => Field<TabControl>(m_Main, "tabControlMain").Enabled && m_Page.Scripts.Contains("SetPlatform(\"" + m_Main.PageMode + "\");")), "page init did not finish");
            Run(() => m_Main.JS_OnFirstScreenLoaded());
        }

        [Fact]
        public void PageLoadFollowsTheBrowserPage()
        {
            LoadPage("layout=mobile");

            CPrestoPanel Page = StartTests.OnUi(() => CPrestoWebBrowser.GetCurrentPageAsync()).Result;
            Assert.Equal("000001234", Page.PageID.sKey);
            Assert.Equal("00007", Page.PageID.sSequence);
            Assert.Equal(80, Page.Options.ScreenWidth);
            Assert.Equal("M", m_Main.PageMode);
            // The page HTML window shows the page's screen HTML.
            Assert.Equal("<div id=\"orders\">Orders</div>", StartTests.OnUi(() => FormProvider.Instance.PageHtml.Controls.Find("m_ScintillaTextBoxPageHTML", true).Single().Text));
            Assert.Empty(m_Boxes.Shown);

            // The browser moves to another page: the page object kept is updated to its ID too.
            Answer("GetPageHash();", Quote("<key>5678</key><panelseq>2</panelseq>"));
            Run(() => CPrestoWebBrowser.UpdatePage());
            Assert.Same(Page, StartTests.OnUi(() => CPrestoWebBrowser.GetCurrentPageAsync()).Result);
            Assert.Equal(new[] { "000005678", "00002" }, new[] { Page.PageID.sKey, Page.PageID.sSequence });
        }

        [Theory]
        [InlineData("<ScriptVersion>5.16</ScriptVersion>", null)]
        [InlineData("<ScriptVersion>5.15</ScriptVersion>", "The loaded Presto JavaScript file is version 5.15,")]
        [InlineData("no version", "The loaded Presto JavaScript file is version UNKNOWN,")]
        public void PageScriptOfAnotherVersionShowsTheVersionMessage(string sAnswer, string sMessage)
        {
            LoadPage();
            Answer("CheckVersion();", Quote(sAnswer));

            Task<bool> Check = StartTests.OnUi(() => m_Main.CheckVersion());
            if (sMessage != null)
            {
                VersionError Dialog = StartTests.WaitForForm<VersionError>();
                Assert.Contains(sMessage, StartTests.OnUi(() => Dialog.Controls.Find("WarningMessage", true).Single().Text));
                StartTests.CloseForm(Dialog);
            }
            Assert.True(Check.Wait(20000));
            Assert.Equal(sMessage == null, Check.Result);
        }

        [Fact]
        public void CtrlF12FromThePageOpensTheJavaScriptWindowThatShowsTheAnswer()
        {
            LoadPage();
            Answer("eval(\"document.title\");", Quote("Orders"));

            // The page posts its key presses; Ctrl+F12 opens the evaluation window.
            StartTests.OnUi(() => { m_Page.PostMessage("{\"Type\":\"keydown\",\"Key\":\"F12\",\"CtrlKey\":true}"); return 0; });
            Forms.EvalJavascriptForm Eval = StartTests.WaitForForm<Forms.EvalJavascriptForm>();
            StartTests.OnUi(() =>
            {
                Eval.Controls.Find("textBoxScript", true).Single().Text = "document.title";
                ((Button)Eval.Controls.Find("buttonEval", true).Single()).PerformClick();
                return 0;
            });
            Assert.True(WaitFor(() => Eval.Controls.Find("textBoxResult", true).Single().Text == "Orders"));
            Assert.Contains("eval(\"document.title\");", m_Page.Scripts);
            StartTests.CloseForm(Eval);
        }

        [Fact]
        public void PaletteDragPostsTheTemplateAndThePageInsertsTheElement()
        {
            EnterVisualEditor();
            TreeView Tree = StartTests.OnUi(() => FormProvider.Instance.Palette.Controls.Find("treeViewPalette", true).OfType<TreeView>().Single());
            TreeNode Button = StartTests.OnUi(() => Tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => (string)n.Tag == "button"));
            StartTests.OnUi(() => { m_Page.Messages.Clear(); return 0; });

            StartTests.OnUi(() => Call(FormProvider.Instance.Palette, "treeViewPalette_ItemDrag", Tree, new ItemDragEventArgs(MouseButtons.Left, Button)) ?? Task.CompletedTask);
            Newtonsoft.Json.Linq.JObject Message = Newtonsoft.Json.Linq.JObject.Parse(Assert.Single(m_Page.Messages));
            Assert.Equal("palettedrag", (string)Message["Type"]);
            Assert.NotNull(Message["Template"]);

            // The page drops it and posts the new element; the window keeps it for the page.
            StartTests.OnUi(() => { m_Page.PostMessage(Newtonsoft.Json.JsonConvert.SerializeObject(new { Type = "Insert", SerializedElement = "{\"row\":\"5\",\"col\":\"2\",\"id\":\"new1\",\"tagName\":\"BUTTON\",\"elementType\":\"button\",\"value\":\"OK\",\"class\":\"\",\"vrow\":\"5\",\"vcol\":\"2\",\"width\":\"60px\",\"height\":\"20px\"}" })); return 0; });
            Assert.True(WaitFor(() => m_Main.GetTransformationsToApply().Contains("new1")));
            Assert.Contains("\"value\": \"OK\"", StartTests.OnUi(() => m_Main.GetTransformationsToApply()));
            Assert.Equal(-1, m_Main.UndoId);
        }

        [Theory]
        [InlineData("toolStripMenuAddRow_Click", typeof(ElementQuickSettings.CRowSettingsForm), "VPUI_TriggerEvent(\"AddRow\",\"\",\"3\");")]
        [InlineData("toolStripMenuItemAppendCell_Click", typeof(ElementQuickSettings.CCellSettingsForm), "VPUI_TriggerEvent(\"AppendCell\",\"\",\"3\");")]
        public void GridQuickSettingsTellThePage(string sHandler, Type tDialog, string sScript)
        {
            EnterVisualEditor();
            object Properties = FormProvider.Instance.ElementProperties;
            MethodInfo Handler = Properties.GetType().GetMethod(sHandler, BindingFlags.Instance | BindingFlags.NonPublic);
            m_Main.BeginInvoke(new Action(() => Handler.Invoke(Properties, new object[] { null, EventArgs.Empty })));
            Form Dialog = null;
            Assert.True(WaitFor(() => (Dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == tDialog && f.Visible)) != null));
            StartTests.OnUi(() =>
            {
                ((NumericUpDown)Dialog.Controls.Find("numericUpDownValue", true).Single()).Value = 3;
                ((Button)Dialog.Controls.Find("buttonOk", true).Single()).PerformClick();
                return 0;
            });
            Assert.True(WaitFor(() => m_Page.Scripts.Contains(sScript) && !Dialog.Visible));
        }

        [Theory]
        [InlineData("toolStripButtonAddRowBefore", "VPUI_TriggerEvent(\"CloneRowBefore\");")]
        [InlineData("toolStripButtonAddRowAfter", "VPUI_TriggerEvent(\"CloneRowAfter\");")]
        [InlineData("toolStripButtonRemoveRow", "VPUI_TriggerEvent(\"RemoveRow\");")]
        public void GridRowButtonsTellThePage(string sButton, string sScript)
        {
            EnterVisualEditor();
            ToolStripButton Button = Field<ToolStripButton>(m_Main, sButton);
            StartTests.OnUi(() => { Button.PerformClick(); return 0; });
            Assert.True(WaitFor(() => m_Page.Scripts.Contains(sScript)));
        }

        [Fact]
        public void PickedDeviceSizesThePageAndRotateTurnsIt()
        {
            LoadPage();
            // A phone of the device list, as the list file gives it.
            ToolStripMenuItem Phone = StartTests.OnUi(() => new ToolStripMenuItem("Phone") { Tag = new System.Collections.Generic.List<string> { "375", "667", "M" } });
            MethodInfo Picked = typeof(CMainForm).GetMethod("toolStripDropDownButtonDevice_DropDownItemClicked", BindingFlags.Instance | BindingFlags.NonPublic);
            StartTests.OnUi(() => Picked.Invoke(m_Main, new object[] { null, new ToolStripItemClickedEventArgs(Phone) }));
            Assert.True(WaitFor(() => m_Page.Scripts.Contains("SwitchLayout(\"mobile\");") && CPrestoWebBrowser.Browser.Width == 375));
            Assert.Equal(667, StartTests.OnUi(() => CPrestoWebBrowser.Browser.Height));

            StartTests.Click("toolStripButtonRotate_Click");
            Assert.True(WaitFor(() => CPrestoWebBrowser.Browser.Width == 667 && CPrestoWebBrowser.Browser.Height == 375));
        }

        [Fact]
        public void ScreenTabShowsThePageOriginalScreen()
        {
            LoadPage();
            Run(() => m_Main.OpenScreenTab());

            Assert.Contains("DspOrgPage();", m_Page.Scripts);
            Assert.Equal("tabPageScreen", StartTests.OnUi(() => Field<TabControl>(m_Main, "tabControlMain").SelectedTab.Name));
            Assert.Same(Field<TabPage>(m_Main, "tabPageScreen"), StartTests.OnUi(() => Field<Panel>(m_Main, "panelBrowser").Parent));
            Assert.Equal("Browser", StartTests.OnUi(() => FormProvider.Instance.PageOptions.buttonViewScreen.Text));
        }

        [Fact]
        public void DisplayModeButtonSwitchesThePageLayout()
        {
            LoadPage();
            StartTests.Click("PageModeButton_Click");

            Assert.True(WaitFor(() => m_Page.Scripts.Contains("SwitchLayout(\"mobile\");")));
            Assert.Equal("M", m_Main.PageMode);
            Assert.Equal("M", StartTests.OnUi(() => CPrestoWebBrowser.GetCurrentPageAsync()).Result.PageID.sType);
        }

        /// <summary>
        /// Enters the visual editor by its tab, as a user does, on a loaded page.
        /// </summary>
        /// <summary>
        /// Enters the visual editor by its tab, as a user does, on a loaded page. The tab's checks
        /// await the page and then select the tab again; the stand-in page answers at once, so
        /// that second selection would fall inside the first: it is made here, once the checks
        /// have asked for it, as the browser's later answer makes it.
        /// </summary>
        private void EnterVisualEditor()
        {
            LoadPage();
            TabControl Tabs = Field<TabControl>(m_Main, "tabControlMain");
            TabPage Editor = Field<TabPage>(m_Main, "tabPageVE");
            StartTests.OnUi(() => Tabs.SelectedTab = Editor);
            Assert.True(Field<bool>(m_Main, "m_bProgrammaticSwitchTabs"));
            StartTests.OnUi(() => { Tabs.SelectTab(Editor); return 0; });
            Assert.True(WaitFor(() => Field<bool>(m_Main, "m_bInDesignMode") && Tabs.SelectedTab == Editor && m_Page.Scripts.Contains("SetOnVisualEditor();")));
        }

        [Fact]
        public void SelectingAnElementFillsItsPropertiesAndAChangeGoesToThePage()
        {
            EnterVisualEditor();
            // The green screen window shows the page's host screen.
            Assert.True(WaitFor(() => FormProvider.Instance.GreenScreen.TextBoxObject.Text.Contains("ORDERS")));
            // The page reports the element the user clicked.
            StartTests.OnUi(() => m_Main.InvokeMethod("OnElementFocus", "[{\"row\":\"3\",\"col\":\"10\",\"id\":\"f1\",\"tagName\":\"INPUT\",\"elementType\":\"input\",\"value\":\"ABC\",\"class\":\"\",\"vrow\":\"3\",\"vcol\":\"10\",\"width\":\"80px\",\"height\":\"20px\"}]"));
            PropertyGrid Grid = Field<PropertyGrid>(FormProvider.Instance.ElementProperties, "propertyGrid_ElementProperties");
            Assert.True(WaitFor(() => Grid.SelectedObject != null));
            PropertyDescriptor Value = StartTests.OnUi(() => TypeDescriptor.GetProperties(Grid.SelectedObject)["value"]);
            Assert.Equal("ABC", StartTests.OnUi(() => Value.GetValue(Grid.SelectedObject).ToString()));

            // A change in the grid goes to the page as the element's properties and marks the
            // page modified.
            StartTests.OnUi(() => { Value.SetValue(Grid.SelectedObject, "XYZ"); return 0; });
            Assert.True(WaitFor(() => m_Page.Scripts.Any(x => x.StartsWith("setproperties(") && x.Contains("XYZ"))));
            Assert.Equal("Visual Editor*", StartTests.OnUi(() => Field<TabPage>(m_Main, "tabPageVE").Text));

            // Undo and redo (Ctrl+Z, Ctrl+Y from the page) have the page refresh and take the
            // element's properties again from the window: without the change, then with it.
            StartTests.OnUi(() => { m_Page.PostMessage("{\"Type\":\"keydown\",\"Key\":\"z\",\"CtrlKey\":true}"); return 0; });
            Assert.True(WaitFor(() => m_Page.Scripts.Last() == "RefreshPanel();"));
            Assert.Contains("\"value\": \"\"}", StartTests.OnUi(() => m_Main.GetTransformationsToApply()));
            StartTests.OnUi(() => { m_Page.Scripts.Clear(); m_Page.PostMessage("{\"Type\":\"keydown\",\"Key\":\"y\",\"CtrlKey\":true}"); return 0; });
            Assert.True(WaitFor(() => m_Page.Scripts.LastOrDefault() == "RefreshPanel();"));
            Assert.Contains("\"XYZ\"", StartTests.OnUi(() => m_Main.GetTransformationsToApply()));
        }

        [Fact]
        public void SelectedElementsReadFromThePageKeepTheirTypeAndVisiblePosition()
        {
            EnterVisualEditor();
            // The page lists the selected elements: row, column, id, tag, visible row and column,
            // type, width, height, value, class.
            Answer("VPUI_GetSelectedTargets();", Quote("3,10,f1,INPUT,4,12,input,80,20,ABC,"));
            Task Read = null;
            Run(() => Read = Call(FormProvider.Instance.ElementProperties, "GetPageElements"));
            object Element = Assert.Single((System.Collections.IList)Read.GetType().GetProperty("Result").GetValue(Read));
            Func<string, object> Get = sName => Element.GetType().GetProperty(sName).GetValue(Element);
            Assert.Equal(new object[] { "input", "4", "12" }, new[] { Get("ElementType"), Get("VisibleRow"), Get("VisibleColumn") });
        }

        [Fact]
        public void IdentityEditorShowsTheScreenInItsOwnBrowserAndSavesANewIdentity()
        {
            LoadPage();
            StartTests.Click("pageIdentitiesToolStripMenuItem_Click");
            IdentityEditorForm Editor = null;
            Assert.True(WaitFor(() => (Editor = Application.OpenForms.OfType<IdentityEditorForm>().FirstOrDefault()) != null));
            CoreWebView2Page EditorPage = null;
            Assert.True(WaitFor(() => (EditorPage = Field<Microsoft.Web.WebView2.WinForms.WebView2>(Editor, "webViewEditIdentity").CoreWebView2?.Page) != null && EditorPage.Scripts.Any(x => x.StartsWith("SetData(\"ORDERS"))));

            // Add a global identity, then save: it goes to the server. The identity page answers
            // the text under the default identifier's area.
            Identifier Default = new Identifier { sName = "ID1", nWidth = 14, nHeight = 1, nStartRow = 2, nStartColumn = 2 };
            object Serializer = Activator.CreateInstance(Type.GetType("System.Web.Script.Serialization.JavaScriptSerializer, System.Web.Extensions, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"));
            string sDefault = (string)Serializer.GetType().GetMethod("Serialize", new[] { typeof(object) }).Invoke(Serializer, new object[] { Default });
            StartTests.OnUi(() => EditorPage.ScriptResults["Ide_GetDesignerText(" + Quote(sDefault) + ");"] = Quote("ORDERS"));
            StartTests.OnUi(() => { Editor.SetCurrentPage(CPrestoWebBrowser.GetCurrentPageAsync().Result); ((Button)Editor.Controls.Find("buttonAddGlobalIdentity", true).Single()).PerformClick(); return 0; });
            Assert.True(WaitFor(() => Editor.Controls.Find("buttonSave", true).Single().Enabled));
            StartTests.OnUi(() => { Editor.Controls.Find("textBoxIdentityDescription", true).Single().Text = "Orders"; ((Button)Editor.Controls.Find("buttonSave", true).Single()).PerformClick(); return 0; });
            Assert.True(WaitFor(() => m_Page.Scripts.Contains("ReloadIdentities();")), string.Join(";", m_Boxes.Shown));
            Assert.Contains(CPrestoConv.Instance.GetScreenIdentityList(0), Ident => Ident.Description.Trim() == "Orders");

            // A description typed over and left unsaved is saved when the user turns to the page
            // tab (which the hidden settings' Panel Identities option adds) and answers Yes.
            StartTests.OnUi(() => { Editor.AddPanelIdentities(); return 0; });
            TextBox Description = Field<TextBox>(Editor, "textBoxIdentityDescription");
            Action<string> Key = sEvent => typeof(Control).GetMethod(sEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Description, new object[] { new KeyEventArgs(Keys.O) });
            StartTests.OnUi(() => { Key("OnKeyDown"); Description.Text = "Open orders"; Key("OnKeyUp"); return 0; });
            m_Boxes.Answer = DialogResult.Yes;
            m_Main.BeginInvoke(new Action(() => Field<TabControl>(Editor, "tabControlIdentities").SelectedTab = Field<TabPage>(Editor, "tabPagePage")));
            Assert.True(WaitFor(() => CPrestoConv.Instance.GetScreenIdentityList(0).Any(Ident => Ident.Description.Trim() == "Open orders")), string.Join(";", m_Boxes.Shown));
            Assert.Contains("Warning|Identity has been changed.\n\nWould you like to save it before continuing?", m_Boxes.Shown);
            StartTests.OnUi(() => { Editor.RemovePanelIdentities(); return 0; });
        }

        [Fact]
        public void SkinEditorSavesAnEditedColourAsTheCustomTheme()
        {
            LoadPage();
            // The skin's default theme on the server; its background colour is marked for the editor.
            Assert.True(CPrestoConv.Instance.UpdateIfsFile("skins/Pacific/theme_default.css", "body {\n  background-color: #FFFFFF; /*{BGCOLOR}*/\n}"));
            string sFirstScreen = "typeof m_bFirstScreenReceived !== 'undefined' && m_bFirstScreenReceived";
            Answer("eval(" + Quote("if (typeof " + sFirstScreen + " !== 'undefined') " + sFirstScreen + ";") + ");", "true");
            Answer("VPUI_GetThemeCssUrl();", Quote(m_Api.Url + "skins/Pacific/theme_default.css"));
            Answer("VPUI_GetSkinPreviewHtml();", Quote("<head><title>Orders</title></head><body><div id=\"orders\">Orders</div></body>"));
            Answer("VPUI_GetThemeLogoUrl();", Quote(m_Api.Url + "skins/Pacific/images/logo.png"));

            // Settings, then its Skins tab: the editor asks the page to call it once the charts are loaded.
            StartTests.Click("settingsContainerToolStripMenuItem_Click");
            TabPage SettingsPage = null;
            Assert.True(WaitFor(() => (SettingsPage = Field<TabControl>(m_Main, "tabControlMain").TabPages["TabPageSettings"]) != null));
            Form Settings = StartTests.OnUi(() => ((FormWrapperUserControl)SettingsPage.Controls[0]).EmbeddedForm);
            TabControl Tabs = Field<TabControl>(Settings, "tabControl1");
            StartTests.OnUi(() => Tabs.SelectedTab = Tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "Skins"));
            Assert.True(WaitFor(() => m_Page.Scripts.Contains("WaitForSmartChartsToLoad(\"window.chrome.webview.hostObjects.SkinEditorForm.LoadScreenData()\");")));

            // The page calls back; the preview's own scripts did not ship (their error boxes are answered).
            SkinEditorForm Editor = (SkinEditorForm)StartTests.OnUi(() => m_Page.HostObjects["SkinEditorForm"]);
            Run(() => Editor.LoadScreenData());
            CoreWebView2Page Preview = Field<Microsoft.Web.WebView2.WinForms.WebView2>(Editor, "webViewPreview").CoreWebView2.Page;
            Assert.True(WaitFor(() => Preview.Scripts.Contains("OnLoaded();")));

            // A new background colour goes to the preview and makes the custom theme, which Save writes.
            PropertyGrid Grid = Field<PropertyGrid>(Editor, "propertyGridColors");
            StartTests.OnUi(() => { TypeDescriptor.GetProperties(Grid.SelectedObject)["BackgroundColor"].SetValue(Grid.SelectedObject, new CPrestoColor(System.Drawing.Color.FromArgb(0x12, 0x34, 0x56))); return 0; });
            Assert.True(WaitFor(() => Preview.Scripts.Any(x => x.StartsWith("SetSkinProperties(") && x.Contains("#123456"))));
            Assert.Equal("custom_default", StartTests.OnUi(() => Field<ComboBox>(Editor, "comboBoxPresets").Text));
            StartTests.OnUi(() => { Field<Button>(Editor, "buttonSave").PerformClick(); return 0; });
            using (System.Net.WebClient Client = new System.Net.WebClient())
                Assert.Contains("background-color:#123456;", Client.DownloadString(m_Api.Url + "skins/Pacific/theme_custom_default.css"));
            // Closed from its tab: the tab strip has the focus.
            StartTests.OnUi(() => Field<TabControl>(m_Main, "tabControlMain").Focus());
            StartTests.Click("closeToolStripMenuItem_Click");
            Assert.True(WaitFor(() => Field<TabControl>(m_Main, "tabControlMain").TabPages["TabPageSettings"] == null));
        }

        [Theory]
        [InlineData("{not json")]
        [InlineData("{\"Type\":null}")]
        public void PageMessageTheWindowCannotReadGoesToThePageConsole(string sMessage)
        {
            LoadPage();
            StartTests.OnUi(() => { m_Page.Scripts.Clear(); m_Page.PostMessage(sMessage); return 0; });
            Assert.StartsWith("console.log(\"Error parsing message received: ", Assert.Single(m_Page.Scripts));
        }

        [Fact]
        public void RefreshAsksThePageToReloadAndHomeNavigatesThroughTheLicenceCheck()
        {
            LoadPage();
            StartTests.Click("refreshToolStripMenuItem_Click");
            Assert.True(WaitFor(() => m_Page.Scripts.Contains("AdminReloadSession();")));

            StartTests.Click("homeToolStripMenuItem_Click");
            Assert.True(WaitFor(() => CPrestoWebBrowser.Browser.Source.Query.Contains("new_session=Y")));
            // The home page asks for the licence again, which the stand-in refuses.
            Assert.True(WaitFor(() => m_Boxes.Shown.Contains("License Error|Invalid License Key.")));
            Assert.True(WaitFor(() => CPrestoConv.Instance.Status != EPrestoConvStatus.ACTIVE));
        }
    }

    /// <summary>
    /// Answers the message boxes the program shows on any thread: records "caption|text" of each
    /// and presses OK (or the answer set), as a user would.
    /// </summary>
    internal sealed class BoxAnswerer : IDisposable
    {
        public readonly ConcurrentQueue<string> Shown = new ConcurrentQueue<string>();
        public volatile DialogResult Answer = DialogResult.OK;
        private readonly Thread m_Thread;
        private volatile bool m_bStop;

        public BoxAnswerer()
        {
            m_Thread = new Thread(() =>
            {
                while (!m_bStop)
                {
                    Form[] Boxes;
                    try
                    {
                        Boxes = Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible && f.IsHandleCreated).ToArray();
                    }
                    catch (InvalidOperationException)
                    {
                        Boxes = new Form[0];
                    }
                    foreach (Form Box in Boxes)
                    {
                        Box.Invoke(new MethodInvoker(() =>
                        {
                            if (Box.DialogResult != DialogResult.None)
                                return;
                            Shown.Enqueue(Box.Text + "|" + Box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Box));
                            Box.DialogResult = Answer;
                        }));
                    }
                    Thread.Sleep(50);
                }
            });
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        public void Dispose()
        {
            m_bStop = true;
            m_Thread.Join(5000);
        }
    }
}
