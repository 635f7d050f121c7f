using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Meldator;
using Meldator.Forms;
using Meldator.Forms.PageOptionsGlobalRules;
using Newtonsoft.Json;
using Xunit;

namespace Meldator.Tests
{
    /// <summary>
    /// The server's records kept through the windows that the main window opens from its menus:
    /// the calls go to the API stand-in and the page server's requests to its content URL.
    /// </summary>
    public partial class BrowserJobsTests
    {
        [Fact]
        public void ManagePagesListsThePagesWithTheirDisplayFileStateAndDeletesOne()
        {
            LoadPage();
            IPrestoConv Conv = CPrestoConv.Instance;
            int nSeq = 1;
            Conv.AddHtml("<p/>", 11, ref nSeq, "1", "RAW", "D", "Invoices");
            Conv.UpdatePanelDescription("000000011", "00001", "Invoice list");

            // No customization change of an earlier test left for the tab to reload.
            m_Main.CustomizationUIsReloadNeeded = false;
            StartTests.Click("managePagesToolStripMenuItem_Click");
            CManagePagesForm Pages = null;
            Assert.True(WaitFor(() => (Pages = StartTests.Inside<CManagePagesForm>(m_Main).FirstOrDefault()) != null));
            DataGridView Grid = Field<DataGridView>(Pages, "dataGridViewPages");
            Func<DataGridViewRow> Row = () => Grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => ((CManagePagesForm.PageRowData)r.DataBoundItem).Key == 11);
            Assert.True(WaitFor(() => Row() != null));
            // The page server answered for every page: none has a changed display file.
            CManagePagesForm.PageRowData Data = StartTests.OnUi(() => (CManagePagesForm.PageRowData)Row().DataBoundItem);
            Assert.Equal(new object[] { "Invoice list", false }, new object[] { Data.Description, Data.IsDDSChanged });
            Assert.Empty(m_Boxes.Shown);

            // Exported from the form: the count is confirmed and the file is saved where the user
            // names it.
            string sExport = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Pages." + Guid.NewGuid().ToString("N") + ".xml");
            m_Boxes.Answer = DialogResult.Yes;
            StartTests.OnUi(() => { Grid.CurrentCell = Row().Cells[0]; return 0; });
            StartTests.Click(Pages, "buttonExport_Click");
            Form SaveAs = null;
            Assert.True(WaitFor(() => (SaveAs = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible)) != null));
            StartTests.OnUi(() => { SaveAs.Controls.OfType<ComboBox>().Single(c => c.TabIndex == 1).Text = sExport; ((Button)SaveAs.AcceptButton).PerformClick(); return 0; });
            Assert.True(WaitFor(() => System.IO.File.Exists(sExport)));
            Assert.Contains("<description>Invoice list", System.IO.File.ReadAllText(sExport));
            Assert.StartsWith("Export|The following will be exported:\n 1 Pages\n 1 Custom HTML files", m_Boxes.Shown.Single());
            System.IO.File.Delete(sExport);

            // Deleted from the form, after the question is answered.
            StartTests.Click(Pages, "buttonDelete_Click");
            Assert.True(WaitFor(() => Row() == null));
            Assert.DoesNotContain(Conv.GetAllPanelCustomizations(true), l => l.Page.nKey == 11);
            Assert.StartsWith("Delete Pages|You are about to detach", m_Boxes.Shown.Last());
            StartTests.Click("closeToolStripMenuItem_Click");
        }

        [Fact]
        public void AutoLoginsAreAddedEditedWithTheirExitPointsAndDeleted()
        {
            LoadPage();
            StartTests.Click("autoLoginToolStripMenuItem_Click");
            CAutoLoginsForm Logins = StartTests.WaitForForm<CAutoLoginsForm>();
            ListBox List = Field<ListBox>(Logins, "listBoxAutoLogins");
            Action<string, string> Fill = (sBox, sText) => StartTests.OnUi(() => Field<TextBox>(Logins, sBox).Text = sText);
            Func<AutoLogin> Stored = () => CPrestoConv.Instance.GetAutoLogin(StartTests.OnUi(() => ((AutoLoginLink)List.SelectedItem).Id));

            StartTests.Click(Logins, "buttonNew_Click");
            Fill("textBoxDescription", "Orders");
            Fill("textBoxProgram", "ORDPGM");
            Fill("textBoxExitPath", "/exit");
            StartTests.Click(Logins, "buttonSave_Click");
            Assert.True(WaitFor(() => List.SelectedItem != null));

            // A second save keeps the stored exit path.
            Fill("textBoxProgram", "ORDPGM2");
            StartTests.Click(Logins, "buttonSave_Click");
            Assert.True(WaitFor(() => Stored().Program == "ORDPGM2"));
            Assert.Equal("/exit", Stored().Url);

            // The page on display becomes an exit point, and is removed again.
            ListBox ExitPoints = Field<ListBox>(Logins, "listBoxExitPoints");
            StartTests.Click(Logins, "buttonAddExitPoint_Click");
            Assert.True(WaitFor(() => ExitPoints.Items.Count == 1));
            Assert.Equal(1234, StartTests.OnUi(() => ((AutoLoginExitPoint)ExitPoints.Items[0]).Page.nKey));
            StartTests.OnUi(() => ExitPoints.SelectedIndex = 0);
            StartTests.Click(Logins, "buttonRemoveExitPoint_Click");
            Assert.True(WaitFor(() => ExitPoints.Items.Count == 0));
            Assert.Empty(m_Boxes.Shown);

            // An edit that the server does not take is reported.
            m_Api.LogIn("http://127.0.0.1:1/presto/");
            StartTests.Click(Logins, "buttonSave_Click");
            Assert.True(WaitFor(() => m_Boxes.Shown.Any(b => b.StartsWith("Presto|The auto login could not be saved."))));
            LogIn();

            m_Boxes.Answer = DialogResult.Yes;
            StartTests.Click(Logins, "buttonDelete_Click");
            Assert.True(WaitFor(() => List.Items.Count == 0));
            Assert.Empty(CPrestoConv.Instance.GetAutoLoginList());
            StartTests.CloseForm(Logins);
        }

        [Fact]
        public void ASkinClonedFromTheMenuIsCopiedOnTheServer()
        {
            IPrestoConv Conv = CPrestoConv.Instance;
            string sCopy = "Copy" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.True(Conv.UpdateIfsFile("skins/Pacific/main.css", "body{color:red}"));

            StartTests.Click("cloneSkinToolStripMenuItem_Click");
            CCloneSkinForm Clone = StartTests.WaitForForm<CCloneSkinForm>();
            Assert.Equal("Pacific", StartTests.OnUi(() => Clone.BasedOnSkin));
            StartTests.OnUi(() =>
            {
                Field<TextBox>(Clone, "textBoxSkinName").Text = sCopy;
                Field<CheckBox>(Clone, "checkBoxUseSkin").Checked = false;
                Field<Button>(Clone, "buttonOk").PerformClick();
                return 0;
            });
            Assert.True(WaitFor(() => Conv.GetSkinList().Contains(sCopy)));
            Assert.Equal("body{color:red}", Conv.GetIfsFile("skins/" + sCopy + "/main.css").Content);
        }

        [Fact]
        public void GlobalTransformationsAreListedFromTheServerAndADeletionIsSaved()
        {
            LoadPage();
            IPrestoConv Conv = CPrestoConv.Instance;
            string sFile = "global_transformations/global.json";
            Assert.True(Conv.UpdateIfsFile(sFile, JsonConvert.SerializeObject(new[]
            {
                new CGlobalTransformation { Name = "Bold titles", Enabled = true, FindText = "Title", ReplaceText = "Heading", Transformations = new List<object> { new Dictionary<string, string> { { "title", "C:\\data" }, { "apply_to", "next" } } } },
                new CGlobalTransformation { Name = "Hide F3", Enabled = false, FindText = "F3=Exit" },
            })));

            StartTests.Click("globalTransformationsToolStripMenuItem_Click");
            GlobalTransforms Form = null;
            Assert.True(WaitFor(() => (Form = StartTests.Inside<GlobalTransforms>(m_Main).FirstOrDefault()) != null));
            ListView List = Field<ListView>(Form, "listViewTransformations");
            Func<string> Listed = () => string.Join(",", List.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + ":" + i.Checked));
            Assert.True(WaitFor(() => Listed() == "Bold titles:True,Hide F3:False"));

            // A property with a backslash is set on the first; the one read from the file keeps its
            // own when its apply_to is taken out of it.
            Assert.True(WaitFor(() => Field<ComboBox>(Form, "comboBox_ElementType").Items.Count > 0));
            StartTests.OnUi(() => { List.SelectedItems.Clear(); List.Items[0].Selected = true; return 0; });
            Assert.Contains(m_Boxes.Shown, b => b.StartsWith("Presto|Please note that saving will update this transformation"));
            StartTests.OnUi(() => Call(Form, "UpdateGridProperty", null, new PropertySpecEventArgs(new PropertySpec("Tooltip", "string") { ObjType = "", TransformationName = "tooltip" }, "a\\b")) ?? Task.CompletedTask);
            StartTests.OnUi(() => { List.SelectedItems.Clear(); List.Items[1].Selected = true; return 0; });
            StartTests.Click(Form, "buttonDelete_Click");
            StartTests.Click(Form, "buttonSave_Click");
            Assert.True(WaitFor(() => JsonConvert.DeserializeObject<List<CGlobalTransformation>>(Conv.GetIfsFile(sFile).Content).Count == 1));
            CGlobalTransformation Kept = JsonConvert.DeserializeObject<List<CGlobalTransformation>>(Conv.GetIfsFile(sFile).Content).Single();
            Assert.Equal("Bold titles", Kept.Name);
            Newtonsoft.Json.Linq.JObject Data = (Newtonsoft.Json.Linq.JObject)Kept.Transformations.Single();
            Assert.Equal(new[] { "C:\\data", "a\\b", null }, new[] { (string)Data["title"], (string)Data["tooltip"], (string)Data["apply_to"] });

            // The page reloads after the save, and the window reads the file again.
            StartTests.OnUi(() => { m_Main.OnDoneWebPageInit(); return 0; });
            Assert.True(WaitFor(() => Listed() == "Bold titles:True"));
            // Its element types ship beside the program's exe, which the test host is not.
            Assert.Empty(m_Boxes.Shown.Where(b => b != "Presto Error|Error: Missing Xml file: elementTypes.xml" && !b.StartsWith("Presto|Please note")));
            StartTests.Click("closeToolStripMenuItem_Click");
        }

        [Fact]
        public void PageOptionGlobalRulesAddedEnabledAndDeletedInTheirWindowAreSaved()
        {
            IPrestoConv Conv = CPrestoConv.Instance;
            string sFile = new CEnvConfiguration(null).GlobalRulesFolderPath + "globalrules.json";
            PageOptionsGlobalRulesForm Rules = OpenGlobalRulesWith(sFile, "Order entry", "Old rule");
            ListView List = Field<ListView>(Rules, "listViewRules");
            StartTests.OnUi(() => List.Items[0].Checked = true);
            StartTests.OnUi(() => { List.SelectedItems.Clear(); List.Items[1].Selected = true; return 0; });
            StartTests.Click(Rules, "buttonDeleteRule_Click");
            StartTests.Click(Rules, "buttonSave_Click");

            Func<CGlobalRulesList> Saved = () => { CGlobalRulesList Read = new CGlobalRulesList(); Read.ReloadFromFile(Conv.GetIfsFile(sFile).Content); return Read; };
            Assert.True(WaitFor(() => Saved().Rules.Count == 1 && Field<Form>(Rules, "m_WaitForm") == null));
            CGlobalRule Rule = Saved().Rules.Single();
            Assert.Equal(new object[] { "Order entry", true, "Order_entry.xml" }, new object[] { Rule.Name, Rule.Enabled, Rule.FileName });
            Assert.Empty(m_Boxes.Shown);
            StartTests.Click("closeToolStripMenuItem_Click");
        }

        [Fact]
        public void APageOptionGlobalRuleDroppedInTheFilteredListLandsAtTheDropRow()
        {
            IPrestoConv Conv = CPrestoConv.Instance;
            string sFile = new CEnvConfiguration(null).GlobalRulesFolderPath + "globalrules.json";
            PageOptionsGlobalRulesForm Rules = OpenGlobalRulesWith(sFile, "Orders A", "Customers", "Orders B");
            ListView List = Field<ListView>(Rules, "listViewRules");
            // Filtered to the orders rules, the second is dropped on the first row.
            StartTests.OnUi(() => Field<TextBox>(Rules, "textBoxFilterRules").Text = "orders");
            Assert.True(WaitFor(() => List.Items.Count == 2));
            StartTests.OnUi(() => Call(Rules, "listViewRules_ItemDropped", List, new HelperClasses.ItemDroppedEventArgs(1, 0, List.Items[1])));
            StartTests.Click(Rules, "buttonSave_Click");

            Func<CGlobalRulesList> Saved = () => { CGlobalRulesList Read = new CGlobalRulesList(); Read.ReloadFromFile(Conv.GetIfsFile(sFile).Content); return Read; };
            Assert.True(WaitFor(() => Saved().Rules.Count == 3 && Field<Form>(Rules, "m_WaitForm") == null));
            Assert.Equal(new[] { "Orders B", "Orders A", "Customers" }, Saved().Rules.Select(r => r.Name));
            StartTests.Click("closeToolStripMenuItem_Click");
        }

        [Fact]
        public void PageOptionGlobalRulesSavedOnCloseAreLeftOnlyOnceTheSaveHasFinished()
        {
            string sFile = new CEnvConfiguration(null).GlobalRulesFolderPath + "globalrules.json";
            OpenGlobalRulesWith(sFile, "Order entry");
            Func<TabPage> Tab = () => Field<TabControl>(m_Main, "tabControlMain").TabPages["GlobalRulesPageOptions"];
            m_Boxes.Answer = DialogResult.Yes;

            // A save that the server does not take keeps the window open, and says so.
            m_Api.LogIn("http://127.0.0.1:1/presto/");
            System.Threading.ManualResetEventSlim Closed = new System.Threading.ManualResetEventSlim();
            m_Main.BeginInvoke(new Action(() => { Call(m_Main, "closeToolStripMenuItem_Click", m_Main, EventArgs.Empty); Closed.Set(); }));
            Assert.True(Closed.Wait(20000));
            Assert.Contains(m_Boxes.Shown, b => b.StartsWith("Error saving JSON file|"));
            Assert.NotNull(StartTests.OnUi(Tab));
            LogIn();

            StartTests.Click("closeToolStripMenuItem_Click");
            Assert.True(WaitFor(() => Tab() == null));
            CGlobalRulesList Saved = new CGlobalRulesList();
            Saved.ReloadFromFile(CPrestoConv.Instance.GetIfsFile(sFile).Content);
            Assert.Equal("Order entry", Saved.Rules.Single().Name);
        }

        [Fact]
        public void PageOptionGlobalRulesWindowWithNoRulesFileOnTheServerSaysSoAndClosesItsWaitWindow()
        {
            LoadPage();
            string sFile = new CEnvConfiguration(null).GlobalRulesFolderPath + "globalrules.json";
            CPrestoConv.Instance.DeleteIfsFile(sFile);

            StartTests.Click("globalRulesForPageOptionsToolStripMenuItem_Click");
            PageOptionsGlobalRulesForm Rules = null;
            Assert.True(WaitFor(() => (Rules = StartTests.Inside<PageOptionsGlobalRulesForm>(m_Main).FirstOrDefault()) != null && m_Boxes.Shown.Count == 1));
            Assert.Equal("Presto|The file '" + sFile + "' was not returned. Please check that it exists and is accessible.", m_Boxes.Shown.Single());
            Assert.True(WaitFor(() => Field<Form>(Rules, "m_WaitForm") == null), "the wait window stayed open");
            StartTests.Click("closeToolStripMenuItem_Click");
        }

        /// <summary>
        /// Loads a page, empties the rules file and opens the global rules window from the menu,
        /// then adds one rule a name through its New button.
        /// </summary>
        private PageOptionsGlobalRulesForm OpenGlobalRulesWith(string sFile, params string[] Names)
        {
            LoadPage();
            Assert.True(CPrestoConv.Instance.UpdateIfsFile(sFile, "[]"));

            StartTests.Click("globalRulesForPageOptionsToolStripMenuItem_Click");
            PageOptionsGlobalRulesForm Rules = null;
            Assert.True(WaitFor(() => (Rules = StartTests.Inside<PageOptionsGlobalRulesForm>(m_Main).FirstOrDefault()) != null && Rules.Visible && Field<Form>(Rules, "m_WaitForm") == null));
            ListView List = Field<ListView>(Rules, "listViewRules");
            foreach (string sName in Names)
            {
                StartTests.Click(Rules, "buttonNewRule_Click");
                Assert.True(WaitFor(() => List.SelectedItems.Count == 1 && List.SelectedItems[0].Index == List.Items.Count - 1));
                StartTests.OnUi(() => Field<TextBox>(Rules, "textBoxRuleName").Text = sName);
            }
            return Rules;
        }
    }
}
