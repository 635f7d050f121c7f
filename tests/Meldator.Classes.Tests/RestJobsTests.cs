using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Meldator;
using Meldator.Forms;
using Meldator.HelperClasses;
using Xunit;

namespace Meldator.Tests
{
    /// <summary>
    /// The jobs that talk to the REST API server, against the stand-in (stubs/ApiServer): each test
    /// logs in through CPrestoConv.Instance with "Use API" on, past the licence check, and drives the
    /// job through the program's forms and classes.
    /// </summary>
    [Collection("CPrestoConv")]
    public class RestJobsTests : IClassFixture<ApiStandIn>, IDisposable
    {
        /// <summary>
        /// One ApiStandIn serves every test of this class, and the collection keeps tests that
        /// share CPrestoConv.Instance from running in parallel. Checks that count what the server
        /// holds (Single, Empty) rely on each test using its own page keys and names and removing
        /// its SQL queries and macros.
        /// </summary>
        private readonly ApiStandIn m_Server;
        private readonly IPrestoConv m_Conv;
        /// <summary>
        /// Captured when the test instance is built, which xUnit does for each test, and put back
        /// in Dispose.
        /// </summary>
        private readonly SynchronizationContext m_OldContext = SynchronizationContext.Current;

        public RestJobsTests(ApiStandIn Server)
        {
            m_Server = Server;
            m_Conv = Server.LogIn();
            // The forms hand server calls to a worker and take the answer back on this thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(m_OldContext);
        }

        /// <summary>
        /// Runs this thread's messages until the condition holds (at most 10 s).
        /// </summary>
        private static void Until(Func<bool> Done)
        {
            // 200 rounds of 50 ms make the 10 s. DoEvents runs the answers that were posted back
            // to this thread.
            for (int i = 0; i < 200 && !Done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // On failure, the message lists the open forms and whether each is modal, shown or on
            // another thread, to tell which dialog held things up.
            Assert.True(Done(), "open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + (f.Modal ? " modal" : "") + (f.Visible ? " shown" : "") + (f.InvokeRequired ? " elsewhere" : ""))));
        }

        private static T Find<T>(Control Parent, string sName) where T : Control
        {
            return (T)Parent.Controls.Find(sName, true).Single();
        }

        [Fact]
        public void LogIn_IsActive_AndTheKeyIsRefusedAsExpired()
        {
            // With "Use API" on, the conversation is a CRestRequest.
            Assert.IsType<CRestRequest>(m_Conv);
            Assert.Equal(EPrestoConvStatus.ACTIVE, m_Conv.Status);
            // The server holds no licence key, so the check reports an expired temporary key, an
            // empty key and this error.
            Assert.Equal(LicenseKeyState.EXPIRED_TEMP, m_Conv.CheckKey());
            Assert.Equal("", m_Conv.GetLicenseKey());
            Assert.Equal("License key not found", m_Conv.sLastCommError);
        }

        [Fact]
        public void SqlQueries_AddEditViewDelete_ThroughTheManageForm()
        {
            ApiStandIn.OnUi(() =>
            {
                using (Forms.ManageSqlQueries Manage = new Forms.ManageSqlQueries())
                {
                    Manage.Show();
                    ListView List = Find<ListView>(Manage, "QueryListView");
                    // Inside this scope, the Add dialog is answered with these name and query
                    // values and buttonOk.
                    using (Dialogs Dialogs = new Dialogs(Dialogs.Fill("buttonOk", "textBoxName", "Orders", "textBoxQuery", "SELECT * FROM ORDERS WHERE ID = ?")))
                    {
                        Find<Button>(Manage, "buttonAdd").PerformClick();
                    }
                    // The list is read again from the server before it is checked.
                    Manage.ReloadQueries();
                    Assert.Equal("SELECT * FROM ORDERS WHERE ID = ?", List.Items.Cast<ListViewItem>().Single(i => i.Text == "Orders").SubItems[1].Text);

                    // Edit works on the selected item. Item 0 is the only query, as the Single
                    // below shows.
                    List.Items[0].Selected = true;
                    using (Dialogs Dialogs = new Dialogs(Dialogs.Fill("buttonOk", "textBoxQuery", "SELECT NAME FROM ORDERS")))
                    {
                        Find<Button>(Manage, "buttonEdit").PerformClick();
                    }
                    // Checked on the server: the edit replaced the query and added none.
                    Assert.Equal("SELECT NAME FROM ORDERS", m_Conv.ListDynamicSql().Single().Query);

                    string sViewed = null;
                    // The preview dialog's handler reads the query shown, then cancels.
                    using (Dialogs Dialogs = new Dialogs(f => { sViewed = f.Controls.Find("textBoxQuery", true).Single().Text; f.DialogResult = DialogResult.Cancel; }))
                    {
                        Find<Button>(Manage, "buttonPreview").PerformClick();
                        // The preview opens only after the server answers on this thread, so
                        // messages are pumped until it has.
                        Until(() => sViewed != null);
                    }
                    Assert.Equal("SELECT NAME FROM ORDERS", sViewed);

                    // Delete asks first, and Yes goes ahead.
                    using (Dialogs Dialogs = new Dialogs(Dialogs.Answer(DialogResult.Yes)))
                    {
                        Find<Button>(Manage, "buttonDelete").PerformClick();
                        // Shown holds each message as caption|text.
                        Assert.StartsWith("Presto|Warning: You are about to delete query 'Orders'", Dialogs.Shown.Single());
                    }
                    // The query is gone both from the list and from the server.
                    Assert.Empty(List.Items);
                    Assert.Empty(m_Conv.ListDynamicSql());
                }
            });
        }

        [Fact]
        public void CustomHtmlJavaScriptAndTransformation_SavedAndReadBack()
        {
            int nSeq = 1;
            // AddHtml takes nSeq by ref, and the script below is added with the value it leaves.
            int nHtml = m_Conv.AddHtml("<p>one</p>", 7, ref nSeq, "1", "RAW", "D", "Orders");
            Assert.True(m_Conv.SaveScreen(nHtml, "<p>two</p>"));
            // The saved HTML lives in an IFS file, read back through the FilePath the server
            // reports.
            Assert.Equal("<p>two</p>", m_Conv.GetIfsFile(m_Conv.GetHtml(nHtml).FilePath).Content);

            int nJs = m_Conv.AddScreenJS(new CPageID(7, nSeq, "D"), "D", "Orders script");
            Assert.True(m_Conv.SaveScreenJS("alert(1);", nJs));
            Assert.Equal("alert(1);", m_Conv.GetIfsFile(m_Conv.GetJavascript(nJs).FilePath).Content);

            int nTrans = m_Conv.SaveTransformation(0, "Orders layout", "{\"a\":1}", "D");
            // The key and sequence go as zero-padded strings. Key 7 is "000000007" and sequence 1
            // is "00001", the same page that CPageID(7, 1, "D") reads back.
            Assert.True(m_Conv.AttachTransformation(nTrans, "000000007", "00001", "D"));
            Assert.Equal("{\"a\":1}", m_Conv.GetPanelTransformations(new CPageID(7, 1, "D"), nTrans).sJSON);
            Assert.Equal("Orders layout", m_Conv.GetTransformation(nTrans).Description);
        }

        [Fact]
        public void Customizations_AttachRenameListByPageAndDetach()
        {
            int nSeq = 1;
            int nHtml = m_Conv.AddHtml("<p/>", 8, ref nSeq, "1", "RAW", "D", "Shared");
            Assert.True(m_Conv.CopyCustomHtml(nHtml, "000000009", "00001", "D"));
            // The copy adds page 9 to the same customization id. The pages are sorted so the check
            // doesn't depend on the order returned.
            Assert.Equal(new[] { 8, 9 }, m_Conv.GetPagesUsingCustomization(ECustomizationType.Html, nHtml).Select(p => p.nKey).OrderBy(n => n));

            Assert.True(m_Conv.UpdatePageDescription(nHtml, "Renamed"));
            using (ApiStandIn.MainWindow())
            {
                Assert.Equal("Renamed", m_Conv.GetCustomizationList(ECustomizationType.Html).Single(l => l.Id == nHtml).Description);
            }

            // Removing from page 9 touches one page and leaves page 8 still using it.
            Assert.Equal(1, m_Conv.RemoveCustomization(ECustomizationType.Html, nHtml, new CPageID(9, 1, "D"), "D"));
            Assert.Equal(8, m_Conv.GetPagesUsingCustomization(ECustomizationType.Html, nHtml).Single().nKey);
        }

        [Fact]
        public void Customizations_ListedByKindInTheManageFormAndDeleted()
        {
            ApiStandIn.OnUi(() =>
            {
                int nSeq = 1;
                int nHtml = m_Conv.AddHtml("<p/>", 12, ref nSeq, "1", "RAW", "D", "Page twelve");
                m_Conv.AddScreenJS(new CPageID(12, 1, "D"), "D", "Script twelve");
                using (ApiStandIn.MainWindow())
                using (ManageCustomizationsForm Manage = new ManageCustomizationsForm())
                {
                    Manage.Show();
                    DataGridView Grid = Find<DataGridView>(Manage, "dataGridViewCustomizations");
                    Func<IEnumerable<CustomizationLink>> Links = () => Grid.Rows.Cast<DataGridViewRow>().Select(r => (CustomizationLink)r.DataBoundItem);
                    // The grid fills only after the server answers, so the test waits until the
                    // script is listed.
                    Until(() => Links().Any(l => l.Description == "Script twelve"));
                    Assert.Equal(ECustomizationType.Html, Links().Single(l => l.Description == "Page twelve").Type);


                    // The form's Delete makes this call (its grid, under Mono, then enters a removed row).
                    Assert.True(m_Conv.DeleteCustomHtml(nHtml));
                    Assert.DoesNotContain(m_Conv.GetCustomizationList(ECustomizationType.Html), l => l.Id == nHtml);
                }
            });
        }

        [Fact]
        public void Macros_SaveListReadAndDelete()
        {
            Assert.True(m_Conv.SaveMacro(new CMacro("logon", "<macro><step/></macro>", DateTime.Now)));
            MacroManager Macros = new MacroManager();
            Macros.LoadMacroList();
            // MacroManager reads the list from the server, so the macro saved above is the only
            // one.
            Assert.Equal("logon", Macros.GetMacroList().Single().Name);
            Assert.Equal("<macro><step/></macro>", m_Conv.GetMacro("logon").sContent);
            Assert.True(m_Conv.DeleteMacro("logon"));
            // No other test leaves a macro behind, so the list is empty again.
            Assert.Empty(m_Conv.GetMacroList());
        }

        [Fact]
        public void Identities_AddMatchAndEditTheIdentifiers()
        {
            Identity Ident = new Identity(5, 0, "Sign on", "D");
            using (ApiStandIn.MainWindow())
            {
                m_Conv.CreateIdentity(Ident, "1", "RAW", "", "", "");
                m_Conv.CreateIdentity(new Identity(5, 0, "Menu", "D"), "1", "RAW", "", "", "");
                // Creating fills in the sequence: the first identity of key 5 gets 1 and the
                // second gets 2.
                Assert.Equal(new CPageID(5, 1, "D"), Ident.Id);

                // The identity editor lists the key's identities and marks the one of the page.
                using (IdentityEditorForm Editor = new IdentityEditorForm(CMainForm.Main, "RAW", null, "D"))
                {
                    ListView List = new ListView();
                    bool bMatched = false;
                    // Passing page (5, 2) marks the identity with that sequence as the match and
                    // sets bMatched.
                    Assert.True(Editor.LoadList(5, true, List, new CPageID(5, 2, "D"), ref bMatched));
                    Assert.True(bMatched);
                    Assert.Equal(new[] { "Sign on", "Menu - Identity match" }, List.Items.Cast<ListViewItem>().Select(i => i.Text));
                }
            }

            Identifier Title = new Identifier { sName = "TITLE", nStartRow = 1, nStartColumn = 30, nWidth = 7, nHeight = 1, sContent = "Sign On" };
            Assert.True(m_Conv.SaveIdentifier(Ident, Title));
            Title.sContent = "Sign On Ä";
            // Saving under the same name again updates the identifier, and the Single below shows
            // no second one was added.
            Assert.True(m_Conv.SaveIdentifier(Ident, Title));
            Identifier Read = m_Conv.GetScreenIdentifierList(Ident.Id).Single();
            // The non-ASCII character comes back unchanged.
            Assert.Equal(new object[] { "TITLE", 1, 30, 7, 1, "Sign On Ä" }, new object[] { Read.sName, Read.nStartRow, Read.nStartColumn, Read.nWidth, Read.nHeight, Read.sContent });
        }

        [Fact]
        public void IfsAndSkinFiles_ListOpenSaveAndRename()
        {
            ApiStandIn.OnUi(() =>
            {
                Assert.True(m_Conv.UpdateIfsFile("skins/blue/style.css", "body{}"));
                Assert.True(m_Conv.UpdateIfsFileWithBackups("skins/blue/style.css", 2, "body{color:red}"));
                Assert.Equal("body{color:red}", m_Conv.GetIfsFile("skins/blue/style.css").Content);
                Assert.True(m_Conv.RenameIfsFile("skins/blue/style.css", "skins/blue/main.css"));
                // Renaming moves the file: the new name is listed and the old one is gone.
                Assert.Contains("main.css", m_Conv.ListIfsDirectory("skins/blue"));
                Assert.DoesNotContain("style.css", m_Conv.ListIfsDirectory("skins/blue"));
                // Each folder under skins/ is a skin, and only blue exists here.
                Assert.Equal(new[] { "blue" }, m_Conv.GetSkinList());

                Assert.True(m_Conv.UpdateIfsFile("userresources/site.js", "var a;"));
                // Listing returns bare file names, without the folder.
                Assert.Equal(new[] { "site.js" }, m_Conv.ListIfsDirectory("userresources/"));
            });
        }

        [Fact]
        public void ErrorAnswer_ShowsTheCommunicationsError()
        {
            ApiStandIn.OnUi(() =>
            {
                using (Dialogs Dialogs = new Dialogs())
                {
                    Assert.False(m_Conv.DeleteMacro("missing.xml"));
                    // The server's error text is shown under the Communications Error caption, and
                    // the macro name is looked up under macros/.
                    Assert.Equal("Communications Error|File macros/missing.xml not found", Dialogs.Shown.Single());
                }
            });
        }

        [Fact]
        public void ServerDown_LogInFailsAndACallShowsTheConnectionError()
        {
            ApiStandIn.OnUi(() =>
            {
                // Nothing listens on loopback port 1, so the login gets no connection.
                IPrestoConv Conv = m_Server.LogIn("http://127.0.0.1:1/presto/");
                Assert.Equal(EPrestoConvStatus.CONN_ERROR, Conv.Status);
                using (Dialogs Dialogs = new Dialogs())
                {
                    Assert.False(Conv.DeleteMacro("logon.xml"));
                    Assert.StartsWith("Communications Error|", Dialogs.Shown.Single());
                    // Some reason text follows the caption.
                    Assert.True(Dialogs.Shown.Single().Length > "Communications Error|".Length);
                }
            });
        }

        [Theory]
        [InlineData(401, "", EPrestoConvStatus.BAD_USRPASS, "FAILEDLOGIN")]
        [InlineData(500, "<html><body>boom</body></html>", EPrestoConvStatus.CONN_ERROR, "Internal Server Error")]
        [InlineData(404, "{\"code\":100002,\"message\":\"No route\"}", EPrestoConvStatus.CONN_ERROR, "No route")]
        [InlineData(502, "<html><body>Bad gateway</body></html>", EPrestoConvStatus.CONN_ERROR, "Bad gateway")]
        [InlineData(413, "<html>too big</html>", EPrestoConvStatus.CONN_ERROR, "Request body was larger than the server's limit.")]
        [InlineData(200, "20240101_000000", EPrestoConvStatus.CONN_ERROR, "Incompatible Version")]
        public void LogIn_AnswerStatus_GivesTheConversationStatusAndMessage(int nStatus, string sBody, EPrestoConvStatus eStatus, string sMessage)
        {
            // Each case logs in against a server that gives this fixed answer. A 401 means a bad
            // user or password, and every other failure is a connection error. A JSON body gives
            // its message, the 500 gives the status reason, and the 502 gives its body text. A 413
            // gets its own message, and a 200 with this body fails as an incompatible version.
            using (FixedServer Server = new FixedServer(null, nStatus, sBody))
            {
                IPrestoConv Conv = m_Server.LogIn(Server.Url);
                Assert.Equal(eStatus, Conv.Status);
                Assert.StartsWith(sMessage, Conv.sLastCommError);
            }
        }

        [Theory]
        [InlineData(200, "{\"data\":{\"status\":\"0\"}}", LicenseKeyState.VALID_TEMP)]
        [InlineData(200, "{\"data\":{\"status\":2}}", LicenseKeyState.VALID_PERM)]
        [InlineData(200, "{\"data\":{\"status\":\"9\"}}", LicenseKeyState.UNKNOWN)]
        [InlineData(500, "{\"code\":100010,\"message\":\"down\"}", LicenseKeyState.UNKNOWN)]
        public void CheckKey_ReadsTheKeyState(int nStatus, string sBody, LicenseKeyState eState)
        {
            using (FixedServer Server = new FixedServer("20230905_150000", nStatus, sBody))
            {
                // The status is read whether it is sent as a string or a number. An unknown status
                // or a server error gives UNKNOWN.
                Assert.Equal(eState, m_Server.LogIn(Server.Url).CheckKey());
            }
        }

        [Fact]
        public void ServerLogs_ListViewRenameAndDelete_ThroughTheCallsOfTheManageForm()
        {
            ApiStandIn.OnUi(() =>
            {
                m_Conv.UpdateIfsFile("log/session1.log", "line 1");
                m_Conv.UpdateIfsFile("log/PrestoCGI.log", "cgi");
                Assert.Contains("session1.log", m_Conv.ListIfsDirectory("log/"));

                CPrestoIfsFile Viewed = null;
                // The file comes back through the callback once the server answers on this thread.
                CUiDownloadHelper.GetRemoteFile("log/session1.log", f => Viewed = f);
                Until(() => Viewed != null);
                Assert.Equal("line 1", Viewed.Content);

                Assert.True(m_Conv.RenameIfsFile("log/session1.log", "log/monday.log"));
                Assert.Equal("line 1", m_Conv.GetIfsFile("log/monday.log").Content);
                Assert.True(m_Conv.DeleteIfsFile("log/monday.log"));
                Assert.DoesNotContain("monday.log", m_Conv.ListIfsDirectory("log/"));
                // Rename and delete leave the other log in place.
                Assert.Contains("PrestoCGI.log", m_Conv.ListIfsDirectory("log/"));
            });
        }
    }
}
