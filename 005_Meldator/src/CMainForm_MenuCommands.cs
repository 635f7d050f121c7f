/*
 * Handles the main form's menu, toolbar and keyboard commands. Undo, redo and Ctrl+S go to
 * whichever editor the selected tab holds. Page descriptions are edited through a toolbar text box
 * and pushed to the current page, the conversation and the page script. IFS files are opened,
 * uploaded, created, renamed and deleted through CPrestoConv.Instance, which reports failures
 * through sLastCommError. The skin and user-resource menus are rebuilt in two steps: the fixed
 * items are re-added at once, then a background directory listing appends one item per file whose
 * extension is in m_lValidTextExtensions. Context-menu commands act on m_ContextPage, and the
 * current skin directory always comes from a fresh CEnvConfiguration.
 */
namespace Meldator
{
    #region Using Directives

    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using WebViewManager;
    using HtmlAgilityPack;
    using System.Text;
    using System.Linq;
    using System.ComponentModel;
    using Microsoft.Win32;
    using Newtonsoft.Json;
    using Microsoft.Web.WebView2.WinForms;
    using Microsoft.Web.WebView2.Core;
    using Microsoft.CSharp.RuntimeBinder;
    using Meldator.Forms;
    using Presto;

    #endregion Using Directives

    public partial class CMainForm : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
    {
        #region Private Methods
        /// <summary>
        /// Routes undo by the selected tab. A Scintilla tab undoes in its text box, the visual
        /// editor tab awaits the page-level Undo, and any other tab does nothing. The wait cursor
        /// is set before the work and set back to Default afterwards.
        /// </summary>
        private async System.Threading.Tasks.Task UndoEvent()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The type test matches every CScintillaDocTab subclass (HTML, JS and general files),
            // so all text editors share this branch.
            if (tabControlMain.SelectedTab is CScintillaDocTab)
            {
                CurrentScintillBox.Undo();
            }
            else if (tabControlMain.SelectedTab == tabPageVE)
                await Undo();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// An async void wrapper with the event signature, so the toolbar and the Ctrl+Y shortcut
        /// share RedoEvent.
        /// </summary>
        private async void RedoEventHandler(Object sender, EventArgs e)
        {
            await RedoEvent();
        }

        /// <summary>
        /// Mirrors UndoEvent: a Scintilla tab redoes in its text box, the visual editor tab awaits
        /// Redo, and other tabs are ignored.
        /// </summary>
        private async System.Threading.Tasks.Task RedoEvent()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            if (tabControlMain.SelectedTab is CScintillaDocTab)
            {
                CurrentScintillBox.Redo();
            }
            else if (tabControlMain.SelectedTab == tabPageVE)
                await Redo();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        #endregion Private Methods

        /// <summary>
        /// Gives the browser control the same shortcuts as the toolbar. Ctrl+Z and Ctrl+Y fire only
        /// while the matching toolbar button is enabled, so keyboard and toolbar follow the same
        /// gating. Ctrl+S saves the selected tab with no such check.
        /// </summary>
        private async void webBrowser1_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            // Only key presses with Control held are handled. Because the test reads KeyCode and
            // not KeyData, Ctrl+Shift+Z also undoes.
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.Z:
                        if (undoToolStripButton.Enabled == true)
                        {
                            await UndoEvent();
                        }
                        break;

                    case Keys.Y:
                        if (redoToolStripButton.Enabled == true)
                        {
                            await RedoEvent();
                        }
                        break;

                    case Keys.S:
                        await saveDocTab(tabControlMain.SelectedTab);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Adds an asterisk to the visual editor tab title while a preview is shown. Outside design
        /// mode the title is left unchanged whatever bPreviewing is.
        /// </summary>
        private void VisualEditorPreviewing(bool bPreviewing)
        {
            if (m_bInDesignMode)
            {
                if (bPreviewing == true)
                    tabPageVE.Text = "Visual Editor*";
                else
                    tabPageVE.Text = "Visual Editor";
            }
        }
        /// <summary>
        /// Switches the session to sName. All tabs are closed with the same false flag that
        /// closeAllButThisToolStripMenuItem_Click passes, the page script is told to end its
        /// session, and the current conversation is closed. Only after that is the new connection
        /// initialized.
        /// </summary>
        private async System.Threading.Tasks.Task ReconnectConversation(String sName)
        {
            bool pPreserveManual = false;
            CloseAllTabs(pPreserveManual);

            await CPrestoWebBrowser.InvokePrestoScript("EndSession");
            CPrestoConv.CloseConv();

            if (!await InitializeConnection(sName))
            {
                // If the connection fails, send a signal to the page to end session
                await CPrestoWebBrowser.InvokePrestoScript("EndSession");
            }
        }

        /// <summary>
        /// Opens a fixed external meeting page in the system default browser.
        /// </summary>
        private void gotomeetingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenInDefaultBrowser("https://meetings.ringcentral.com/join");
        }

        /// <summary>
        /// Reuses the cached form while it is alive. A new ManageSqlQueries is built only when none
        /// exists yet or the previous one was disposed, for example after its tab was closed.
        /// </summary>
        private void manageSQLQueriesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (null == m_formSqlQueries || true == m_formSqlQueries.IsDisposed)
                m_formSqlQueries = new ManageSqlQueries();

            OpenTab("SQL Queries", "SQL Queries", m_formSqlQueries);
        }

        /// <summary>
        /// Saves the design customizations held by the element properties form.
        /// </summary>
        private async void VpuiSaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await m_Forms.ElementProperties.SaveDesignCustomizations();
        }

        /// <summary>
        /// Leaves the visual editor. It is turned off only when not already in browse mode, then
        /// the form switches to browse and the context of m_ActivePageContext is applied again.
        /// </summary>
        private async void VpuiCloseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!m_bBrowseMode)
            {
                await OnTurnVisualEditorOff();
            }
            await switchToBrowse();
            ChangeContext(m_ActivePageContext);
        }

        /// <summary>
        /// Shows the auto-login window centered on this form if it is hidden, or brings the open
        /// one forward. The AppStarting cursor shows until the call returns.
        /// </summary>
        private void autoLoginToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.AppStarting;
            var frmAutoLogins = m_Forms.AutoLogins;
            if (frmAutoLogins.Visible == false)
            {
                // Center the child form
                CUtilityApi.CenterForm(frmAutoLogins, this)
                           .Show();
            }
            else
                frmAutoLogins.Focus();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Uses the same lazy-recreate pattern as the SQL queries tab. The tab key "ManagePages" is
        /// the name that renameToolStripMenuItem_Click checks to decide whether to reload
        /// customization views at once.
        /// </summary>
        private void managePagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (null == m_formPages || true == m_formPages.IsDisposed)
                m_formPages = new CManagePagesForm();

            OpenTab("ManagePages", "Manage Pages", m_formPages);
        }

        /// <summary>
        /// Opens the hidden settings form through its own static helper and waits for it to finish.
        /// </summary>
        private async void IdeSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await HiddenSettingsForm.ShowHiddenSettingsForm();
        }

        /// <summary>
        /// Builds the end-user URL from the admin base URL. Replace changes every "prestoadmin" to
        /// "presto", so ".../prestoadmin/" becomes ".../presto/". When m_sPageMode is "M",
        /// "?layout=mobile" is appended to that string.
        /// </summary>
        private void toolStripButtonLaunchBrowser_Click(object sender, EventArgs e)
        {
            string BaseUrl = CPrestoWebBrowser.BaseUrl;
            BaseUrl = BaseUrl.Replace("prestoadmin", "presto");           // Point the URL back to the server
            if (m_sPageMode == "M")
            {
                BaseUrl = BaseUrl + "?layout=mobile";
            }

            OpenInDefaultBrowser(BaseUrl);
        }

        /// <summary>
        /// Opens a fixed support home page in the default browser.
        /// </summary>
        private void supportHomeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenInDefaultBrowser(@"http://www.vendor-support.example");
        }

        /// <summary>
        /// Opens a fixed knowledge-base document in the default browser.
        /// </summary>
        private void knowledgeBaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenInDefaultBrowser(@"https://www.vendor-support.example/nexus/ui/docs?root=0&docId=590");
        }


        /// <summary>
        /// An async void event wrapper over OnPageDescriptionToolStripButton, which the Enter-key
        /// path also calls.
        /// </summary>
        private async void pageDescriptionToolStripButton_Click(object sender, EventArgs e)
        {
            await OnPageDescriptionToolStripButton();
        }

        /// <summary>
        /// Applies the typed description. The button is disabled first, which also blocks the Enter
        /// path in pageDescriptionToolStripTextBox_KeyUp, since that path checks Enabled. A blank
        /// or whitespace-only entry shows a message and refocuses the box. Otherwise the untrimmed
        /// text is written into the current page's options, saved back with SetCurrentPage,
        /// recorded in the conversation under the page key and sequence, and sent to the page
        /// script as SetPageDesc.
        /// </summary>
        private async Task OnPageDescriptionToolStripButton()
        {
            pageDescriptionToolStripButton.Enabled = false;

            if (pageDescriptionToolStripTextBox.Text.Trim() == string.Empty)
            {
                await MessageBoxAsync.Show(this.Handle, "Page description cannot be blank.", "Presto", MessageBoxButtons.OK, MessageBoxIcon.None);
                pageDescriptionToolStripTextBox.Focus();
                return;
            }

            string sNewPageDescription = pageDescriptionToolStripTextBox.Text;
            CPrestoPanel page = await CPrestoWebBrowser.GetCurrentPageAsync();
            // Without a current page there is nothing to update, so the method stops silently.
            if (page == null)
                return;
            page.Options.PageDescription = sNewPageDescription;
            CPrestoWebBrowser.SetCurrentPage(page);

            CPrestoConv.Instance.UpdatePanelDescription(page.PageID.sKey,
                                                        page.PageID.sSequence,
                                                        sNewPageDescription);

            await CPrestoWebBrowser.InvokePrestoScript("SetPageDesc", sNewPageDescription);
        }

        /// <summary>
        /// Reacts to a description changed elsewhere. It acts only when the old value equals what
        /// the text box shows, meaning the box is displaying that page. m_bProgrammaticSet brackets
        /// the text assignment so code reading the flag can tell the change is not user typing.
        /// Unlike the button path, it does not call UpdatePanelDescription on the conversation.
        /// </summary>
        public async void PageDescriptionModified(string sOldPageDescription, string sNewPageDescription)
        {
            if ((sOldPageDescription != null) && sOldPageDescription.Equals(pageDescriptionToolStripTextBox.Text))
            {
                m_bProgrammaticSet = true;
                pageDescriptionToolStripTextBox.Text = sNewPageDescription;
                m_bProgrammaticSet = false;
                CPrestoPanel page = await CPrestoWebBrowser.GetCurrentPageAsync();
                if (page == null)
                    return;
                page.Options.PageDescription = sNewPageDescription;
                CPrestoWebBrowser.SetCurrentPage(page);
                await CPrestoWebBrowser.InvokePrestoScript("SetPageDesc", sNewPageDescription);
            }
        }

        /// <summary>
        /// Enter behaves like clicking the button, but only while the button is enabled. KeyData
        /// includes modifiers, so Shift+Enter or Ctrl+Enter do not match Return.
        /// </summary>
        private async void pageDescriptionToolStripTextBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (pageDescriptionToolStripButton.Enabled == true)
            {
                if (e.KeyData == System.Windows.Forms.Keys.Return)
                {
                    await OnPageDescriptionToolStripButton();
                }
            }
        }

        /// <summary>
        /// Toggles the lock of the tool strip that was right-clicked. The context menu's
        /// SourceControl is that strip, and a hidden grip means it is locked in place.
        /// </summary>
        private void lockedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            ContextMenuStrip ctxMenu = menuItem.GetCurrentParent() as ContextMenuStrip;
            ToolStrip target = ctxMenu.SourceControl as ToolStrip;

            target.GripStyle = target.GripStyle == ToolStripGripStyle.Hidden
                                ? ToolStripGripStyle.Visible
                                : ToolStripGripStyle.Hidden;
        }

        /// <summary>
        /// Before the menu shows, checks its first item to match the strip's grip state. This
        /// relies on the lock item being at index 0 of the menu.
        /// </summary>
        private void ToolStripContextMenu_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip ctxMenu = sender as ContextMenuStrip;
            ToolStrip target = ctxMenu.SourceControl as ToolStrip;
            ToolStripMenuItem lockItem = ctxMenu.Items[0] as ToolStripMenuItem;
            lockItem.Checked = target.GripStyle == ToolStripGripStyle.Hidden;
        }

        /// <summary>
        /// Saves the context tab's editor text to a local file. The dialog starts on the tab's
        /// BaseName, and its filter and default extension follow the tab type: HTML, JavaScript, or
        /// all files.
        /// </summary>
        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var currentDoc = m_ContextPage as CScintillaDocTab;
            if (currentDoc == null)
                return;
            using (var sfd = new SaveFileDialog())
            {
                sfd.CheckFileExists = false;
                sfd.CheckPathExists = true;
                sfd.FileName = currentDoc.BaseName;
                if (currentDoc is CScintillaHTMLDocTab)
                {
                    sfd.Filter = "HTML (*.html)|*.html|All Files (*.*)|*.*";
                    sfd.DefaultExt = "html";
                }
                else if (currentDoc is CScintillaJSDocTab)
                {
                    sfd.Filter = "JavaScript (*.js)|*.js|All Files (*.*)|*.*";
                    sfd.DefaultExt = "js";
                }
                else
                {
                    sfd.Filter = "All Files (*.*)|*.*";
                }
                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    var text = currentDoc.ScintillaBox.Text;
                    // FileMode.Create overwrites an existing file, and FileShare.None keeps other
                    // processes out while writing. The text is encoded with Encoding.Default.
                    var fss = new FileStream(sfd.FileName, FileMode.Create, FileAccess.Write, FileShare.None);
                    var sw = new StreamWriter(fss, System.Text.Encoding.Default);
                    sw.Write(text);
                    sw.Dispose();
                    fss.Dispose();
                }
            }
        }

        /// <summary>
        /// Asks for an IFS path and downloads that file. A null result means the download failed
        /// and sLastCommError holds the reason; otherwise ShowPage opens the file in a tab.
        /// </summary>
        private void loadIFSFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var idForm = new CIfsFileEditingForm())
            {
                if (idForm.ShowDialog(this) == DialogResult.OK)
                {
                    CPrestoIfsFile ifsFile = CPrestoConv.Instance.GetIfsFile(idForm.Path);
                    if (ifsFile == null)
                    {
                        MessageBox.Show($"Presto encountered an error attempting to an IFS file. Reported error:\n\n{CPrestoConv.Instance.sLastCommError}", "Presto");
                        return;
                    }
                    this.ShowPage(ifsFile);
                }
            }
        }

        /// <summary>
        /// Downloads the fixed server configuration file "config.bws" and opens it in an editor
        /// tab, reporting sLastCommError on failure.
        /// </summary>
        private void advancedConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CPrestoIfsFile ifsFile = CPrestoConv.Instance.GetIfsFile("config.bws");
            if (ifsFile == null)
            {
                MessageBox.Show($"Presto encountered an error attempting to download the server configuration file. Reported error:\n\n{CPrestoConv.Instance.sLastCommError}", "Presto");
                return;
            }
            this.ShowPage(ifsFile);
        }

        /// <summary>
        /// The shared click handler for the generated skin and user-resource menu items. Each
        /// item's Tag holds the full IFS path set when the menu was built.
        /// </summary>
        private void OpenIfsFileFromMenu(object sender, EventArgs e)
        {
            string ifsPath = (sender as ToolStripMenuItem).Tag as string;
            CPrestoIfsFile ifsFile = CPrestoConv.Instance.GetIfsFile(ifsPath);
            if (ifsFile == null)
            {
                MessageBox.Show($"Presto encountered an error attempting to download an IFS file. Reported error:\n\n{CPrestoConv.Instance.sLastCommError}", "Presto");
                return;
            }
            this.ShowPage(ifsFile);
        }

        /// <summary>
        /// Rebuilds the skin menu, but only while the conversation is ACTIVE. The list is cleared
        /// and the five fixed items are put back at once. The directory listing then runs on the
        /// thread pool, and its continuation runs on the UI scheduler because it touches the menu.
        /// The scheduler is captured from the calling thread, so this must be called on the UI
        /// thread.
        /// </summary>
        public void LoadSkinFileList()
        {
            if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE)
            {
                CEnvConfiguration Config = new CEnvConfiguration();
                modifySkinToolStripMenuItem.DropDownItems.Clear();
                modifySkinToolStripMenuItem.DropDownItems.Add(createFileToolStripMenuItem);
                modifySkinToolStripMenuItem.DropDownItems.Add(importFileToolStripMenuItem);
                modifySkinToolStripMenuItem.DropDownItems.Add(uploadImageToolStripMenuItem);
                modifySkinToolStripMenuItem.DropDownItems.Add(cloneSkinToolStripMenuItem);
                modifySkinToolStripMenuItem.DropDownItems.Add(uploadImageSeperator);

                TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                Task<List<string>>
                    .Factory
                    .StartNew(() => { return CPrestoConv.Instance.ListIfsDirectory($"skins/{Config.CurrentSkin}"); })
                    .ContinueWith(a => { HandleLoadSkinFileListComplete(a.Result); }, uiScheduler);
            }
        }
        /// <summary>
        /// Sorts the names in place and keeps only those whose extension is in
        /// m_lValidTextExtensions. For skin "blue", the file "a.css" gets the Tag
        /// "skins/blue/a.css". A tab already open on the same file is reloaded. All new items are
        /// appended in one AddRange after the fixed items.
        /// </summary>
        private void HandleLoadSkinFileListComplete(List<string> SkinFiles)
        {
            var Config = new CEnvConfiguration();

            SkinFiles.Sort();
            var newMenuItems = new List<ToolStripMenuItem>();
            foreach (string sFile in SkinFiles)
            {
                // GetExtension returns the extension with its leading dot, for example ".css", so
                // it matches only list entries written in that form.
                string sExtension = System.IO.Path.GetExtension(sFile);
                if (m_lValidTextExtensions.Contains(sExtension))
                {
                    string path = $"skins/{Config.CurrentSkin}/{sFile}";
                    ToolStripMenuItem fileMenuItem = new ToolStripMenuItem(sFile);
                    fileMenuItem.Tag = path;
                    fileMenuItem.Click += this.OpenIfsFileFromMenu;
                    newMenuItems.Add(fileMenuItem);

                    CPrestoIfsFile ifsFile = new CPrestoIfsFile(CPrestoConv.Instance?.Target?.sName, path);
                    TabPage page = FindTabPage(ifsFile);
                    if (page != null)
                    {
                        ReloadTabPage(page);
                    }
                }
            }
            modifySkinToolStripMenuItem.DropDownItems.AddRange(newMenuItems.ToArray());
        }

        /// <summary>
        /// Uploads one or more local images into the current skin's images folder, one file at a
        /// time. Each name is the part after the last backslash. Successes are counted, and the
        /// last successful name is kept for the message. Failures add a line with the file name and
        /// sLastCommError. The status label shows progress and is cleared at the end.
        /// </summary>
        private void uploadImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Supported Image Types: BMP, JPG/JPEG, GIF, PNG, JPEG
            using (var ofd = new OpenFileDialog())
            {
                ofd.Multiselect = true;
                ofd.Filter = "All Images (*.bmp *.jpg *.jpeg *.gif *.png)|*.bmp*;*.jpg;*.jpeg;*.gif;*.png;|JPEG (*.jpg *.jpeg)|*.jpg;*jpeg;|All Files (*.*)|*.*";
                ofd.DefaultExt = "jpg";
                ofd.CheckFileExists = true;

                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    int nSuccess = 0;
                    int nFail = 0;
                    string sErrors = string.Empty;
                    this.Cursor = Cursors.WaitCursor;
                    var envConf = new CEnvConfiguration();
                    string sPath = $"skins/{envConf.CurrentSkin}/images/";
                    string lastName = null;
                    foreach (string sPathToFile in ofd.FileNames)
                    {
                        string sFile = sPathToFile.Substring(sPathToFile.LastIndexOf('\\') + 1);
                        this.toolStripStatusLabelXPath.Text = $"Uploading {sFile}...";
                        byte[] data;
                        using (System.IO.FileStream fsSource = new System.IO.FileStream(sPathToFile,
                                                                          System.IO.FileMode.Open,
                                                                          System.IO.FileAccess.Read,
                                                                          System.IO.FileShare.Read))
                        {
                            // The whole file is read into a byte array sized from the stream
                            // length, which is cast to int for Read.
                            data = new byte[fsSource.Length];
                            fsSource.Read(data, 0, (int)fsSource.Length);
                        }

                        string sFullPath = sPath + sFile;
                        if (CPrestoConv.Instance.UpdateIfsBinaryFile(sFullPath, data))
                        {
                            nSuccess++;
                            lastName = sFile;
                        }
                        else
                        {
                            nFail++;
                            sErrors += "\n\"" + sFile + "\" " + CPrestoConv.Instance.sLastCommError;
                        }
                    }
                    this.Cursor = Cursors.Default;
                    this.toolStripStatusLabelXPath.Text = string.Empty;
                    // Exactly one success reports its full path and URL. Two or more report a
                    // count, where the doubled braces print a literal "{filename}" placeholder.
                    // Failures get their own message after that.
                    if (nSuccess == 1)
                    {
                        MessageBox.Show($"Image uploaded to /{CPrestoConv.Instance.Target.sLibrary}/{sPath}{lastName}.\nURL: /{sPath}{lastName}", "Presto");
                    }
                    else if (nSuccess > 0)
                    {
                        MessageBox.Show($"{nSuccess} images uploaded to current skin directory /{CPrestoConv.Instance.Target.sLibrary}/{sPath}.\nURL: /{sPath}{{filename}}", "Presto");
                    }

                    if (nFail > 0)
                    {
                        MessageBox.Show($"{nFail.ToString()} image(s) failed to upload:{sErrors}", "Presto");
                    }
                }
            }
        }

        /// <summary>
        /// Copies skins/&lt;BasedOnSkin&gt; to skins/&lt;SkinName&gt; on the server, with the
        /// dialog starting on the current skin. A failed copy shows sLastCommError and stops. If
        /// UseSkin is set, CurrentSkin is changed before BuildConfigString, so the SwitchSkin
        /// script receives the new skin. The configuration is then saved and the skin menu is
        /// rebuilt.
        /// </summary>
        private async void cloneSkinToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var Configuration = new CEnvConfiguration();
            using (var CloneForm = new CCloneSkinForm(Configuration.CurrentSkin))
            {
                if (await CloneForm.ShowDialogAsync() == DialogResult.OK)
                {
                    string sSrcDir = $"skins/{CloneForm.BasedOnSkin}";
                    string sDstDir = $"skins/{CloneForm.SkinName}";
                    if (!CPrestoConv.Instance.CopyIfsDirectory(sSrcDir, sDstDir))
                    {
                        await MessageBoxAsync.Show(this.Handle, CPrestoConv.Instance.sLastCommError, "Presto", MessageBoxButtons.OK, MessageBoxIcon.None);
                        return;
                    }

                    if (CloneForm.UseSkin)
                    {
                        Configuration.CurrentSkin = CloneForm.SkinName;
                        await CPrestoWebBrowser.InvokePrestoScript("SwitchSkin", Configuration.BuildConfigString());
                        Configuration.SaveConfiguration();
                        this.LoadSkinFileList();
                    }
                }
            }
        }

        /// <summary>
        /// Imports a local file into the current skin directory, then rebuilds the skin menu.
        /// </summary>
        private void importFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var Configuration = new CEnvConfiguration();
            string sBasePath = $"skins/{Configuration.CurrentSkin}/";
            this.ImportFile(sBasePath, this.LoadSkinFileList);
        }

        private void ImportFile(string sBaseIfsPath, Action RefreshListMethod)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Multiselect = false;
                ofd.Filter = "Web Files (*.js *.htm *.html *.css)|*.js;*.htm;*html;*.css;|Text Files (*.txt *.csv *.json)|*.txt;*.csv;*.json;|All Files (*.*)|*.*;";
                ofd.CheckFileExists = false;
                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    string sFilePath = sBaseIfsPath + ofd.FileName.Substring(ofd.FileName.LastIndexOf('\\') + 1);
                    string sLibrary = CPrestoConv.Instance.Target.sName;
                    string sContent = string.Empty;
                    if (System.IO.File.Exists(ofd.FileName))
                        sContent = System.IO.File.ReadAllText(ofd.FileName);

                    if (!CPrestoConv.Instance.UpdateIfsFile(sFilePath, sContent))
                    {
                        this.Cursor = Cursors.Default;
                        MessageBox.Show("File upload failed. Error:" + CPrestoConv.Instance.sLastCommError, "Presto");
                        return;
                    }

                    this.Cursor = Cursors.Default;
                    RefreshListMethod();

                    string sExtension = System.IO.Path.GetExtension(ofd.FileName);
                    if (m_lValidTextExtensions.Contains(sExtension))
                    {
                        var ifsFile = new CPrestoIfsFile(sLibrary, sFilePath);
                        ifsFile.Content = sContent;
                        ShowPage(ifsFile);
                    }
                    MessageBox.Show($"File uploaded to /{CPrestoConv.Instance.Target.sLibrary}/{sFilePath}.\nURL: /{sFilePath}", "Presto", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Closes every tab except the one whose context menu was opened, using the same false flag
        /// as ReconnectConversation.
        /// </summary>
        private void closeAllButThisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CloseAllTabs(false, m_ContextPage);
        }

        /// <summary>
        /// Renames the context tab's document until it succeeds, is cancelled, or fails with an
        /// error other than "EXIST". HTML and JS customizations are renamed on the server by
        /// nCustomization, and the panel is then soft-refreshed. A general IFS file has its old
        /// path deleted and the tab's file name updated, then the matching skin or user-resource
        /// menu is rebuilt.
        /// </summary>
        private async void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CScintillaDocTab CurrentTab = m_ContextPage as CScintillaDocTab;
            if (CurrentTab == null)
                return;

            bool bSuccess = true;
            bool bCancelled = false;
            using (var IfsForm = new CIfsRenameForm(CurrentTab.BaseName, string.Empty))
            {
                do
                {
                    if (await IfsForm.ShowDialogAsync() == DialogResult.OK)
                    {
                        if (CurrentTab is CScintillaHTMLDocTab)
                        {
                            var DocTab = CurrentTab as CScintillaHTMLDocTab;

                            bSuccess = CPrestoConv.Instance.UpdatePageDescription(DocTab.nCustomization, IfsForm.FileName);
                            if (bSuccess)
                            {
                                DocTab.SetTabDocumentName(IfsForm.FileName);
                                await this.SoftRefreshPanel();
                            }
                        }
                        else if (CurrentTab is CScintillaJSDocTab)
                        {
                            CScintillaJSDocTab DocTab = CurrentTab as CScintillaJSDocTab;

                            bSuccess = CPrestoConv.Instance.UpdateScreenJSDesc(DocTab.nCustomization, IfsForm.FileName);
                            if (bSuccess)
                            {
                                DocTab.SetTabDocumentName(IfsForm.FileName);
                                await this.SoftRefreshPanel();
                            }
                        }
                        else if (CurrentTab is CScintillaGenDocTab)
                        {
                            CScintillaGenDocTab DocTab = CurrentTab as CScintillaGenDocTab;
                            CPrestoConv.Instance.DeleteIfsFile(DocTab.FilePath);

                            DocTab.UpdateFileName(IfsForm.FileName);

                            if (DocTab.FilePath.Contains("skins"))
                            {
                                LoadSkinFileList();
                            }
                            else if (DocTab.FilePath.Contains("userresources"))
                            {
                                LoadUserResourceFileList();
                            }
                        }

                        // A name clash shows an error in the dialog and clears sLastCommError.
                        // That makes the loop condition (failure with an empty error) true again,
                        // so the dialog reopens. Any other error ends the loop and falls through
                        // to the failure message.
                        if (!bSuccess && CPrestoConv.Instance.sLastCommError == "EXIST")
                        {
                            IfsForm.SetError("Another customization with this name already exists");
                            CPrestoConv.Instance.sLastCommError = string.Empty;
                        }
                    }
                    else
                    {
                        // Cancelling counts as success so the loop ends, while bCancelled skips
                        // the customization reload below.
                        bSuccess = true;
                        bCancelled = true;
                    }
                } while (bSuccess == false && CPrestoConv.Instance.sLastCommError == string.Empty);
            }

            if (bSuccess)
            {
                if (!bCancelled)
                {
                    // If a customization list tab is showing, it is reloaded now. Otherwise
                    // CustomizationUIsReloadNeeded marks it for later.
                    if (tabControlMain.SelectedTab.Name == "ManagePages" || tabControlMain.SelectedTab.Name == "Customizations")
                    {
                        ReloadCustomizationUIs();
                    }
                    else
                    {
                        CustomizationUIsReloadNeeded = true;
                    }
                }
            }
            else
            {
                await MessageBoxAsync.Show(this.Handle, "Something went wrong: " + CPrestoConv.Instance.sLastCommError, "Presto", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Deletes a general IFS file after a Yes answer. The tab is closed first, without forcing
        /// and without returning to the active page. The server file is deleted next, and then the
        /// menu the file belonged to is rebuilt. "skins" is tested before "userresources".
        /// </summary>
        private void deletePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CScintillaGenDocTab DocTab = m_ContextPage as CScintillaGenDocTab;
            if (DocTab == null)
            {
                return;
            }

            if (MessageBox.Show("Deleting an IFS file may have unintended consequences! \n\nAre you sure you want to delete '" + DocTab.Text + "'?", "Presto", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.CloseTab(DocTab, bResetToActive: false, bForceClose: false);
                CPrestoConv.Instance.DeleteIfsFile(DocTab.FilePath);

                if (DocTab.FilePath.Contains("skins"))
                {
                    LoadSkinFileList();
                }
                else if (DocTab.FilePath.Contains("userresources"))
                {
                    LoadUserResourceFileList();
                }
            }
        }

        /// <summary>
        /// Mirrors LoadSkinFileList for the "userresources/" directory. It runs only while the
        /// conversation is ACTIVE, re-adds its five fixed items at once, and appends the file items
        /// on the UI thread after the background listing.
        /// </summary>
        private void LoadUserResourceFileList()
        {
            if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE)
            {
                userResourcesToolStripMenuItem.DropDownItems.Clear();
                userResourcesToolStripMenuItem.DropDownItems.Add(customPaletteToolStripMenuItem);
                userResourcesToolStripMenuItem.DropDownItems.Add(customPaletteToolStripSeparator);
                userResourcesToolStripMenuItem.DropDownItems.Add(createUserResourceToolStripMenuItem);
                userResourcesToolStripMenuItem.DropDownItems.Add(importUserResourceToolStripMenuItem);
                userResourcesToolStripMenuItem.DropDownItems.Add(userResourceToolStripSeparator);

                TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                Task<List<string>>
                    .Factory
                    .StartNew(() => { return CPrestoConv.Instance.ListIfsDirectory("userresources/"); })
                    .ContinueWith(a => { HandleLoadUserResourceFileListDone(a.Result); }, uiScheduler);
            }
        }
        /// <summary>
        /// Sorts the names and adds an item for each file with a valid text extension, tagged
        /// "userresources/&lt;name&gt;". Unlike the skin version, it does not reload open tabs.
        /// </summary>
        private void HandleLoadUserResourceFileListDone(List<string> ResourceFiles)
        {
            ResourceFiles.Sort();
            var newMenuItems = new List<ToolStripMenuItem>();
            foreach (string sFile in ResourceFiles)
            {
                string sExtension = System.IO.Path.GetExtension(sFile);
                if (m_lValidTextExtensions.Contains(sExtension))
                {
                    ToolStripMenuItem fileMenuItem = new ToolStripMenuItem(sFile);
                    fileMenuItem.Tag = @"userresources/" + sFile;
                    fileMenuItem.Click += this.OpenIfsFileFromMenu;
                    newMenuItems.Add(fileMenuItem);
                }
            }
            userResourcesToolStripMenuItem.DropDownItems.AddRange(newMenuItems.ToArray());
        }

        /// <summary>
        /// One handler serves both "create" items. The sender's Name picks a user resource under
        /// "userresources/" or a skin resource under the current skin, which also adds " in
        /// layout.html" to the hint. The default name is "custom_file_" followed by today's year,
        /// month and day digits and ".js".
        /// </summary>
        private void createUserResourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StringBuilder sFileContent = new StringBuilder();
            string appendix = string.Empty;
            string sBasePath = string.Empty;
            if (((ToolStripItem)sender).Name == "createUserResourceToolStripMenuItem")
            {
                sFileContent.AppendLine(@"/* Custom User Resource */");
                sBasePath = "userresources/";
            }
            else
            {
                sFileContent.AppendLine(@"/* Custom Skin Resource */");
                appendix = " in layout.html";
                var envConf = new CEnvConfiguration();
                sBasePath = $"skins/{envConf.CurrentSkin}/";

            }
            string sDefaultFile = "custom_file_" + DateTime.Now.ToString("yyyyMMdd") + ".js";
            string sFileName = PromptForNameOfFileToCreate(sBasePath, sDefaultFile);
            if (sFileName == null)
                return;

            this.Cursor = Cursors.WaitCursor;
            // {PROFILE} and {DATE} are placeholders that are replaced after the header is built.
            sFileContent.AppendLine(@"/* Created by: {PROFILE} */");
            sFileContent.AppendLine(@"/* Created on: {DATE} */").AppendLine();

            // sFileName already includes the base path from PromptForNameOfFileToCreate, so the
            // reference hint shows the full IFS path, for example "userresources/x.js". Files
            // other than .js or .css get a plain "saved as" line instead.
            if (sFileName.EndsWith(".js"))
            {
                sFileContent.AppendLine($"/* To reference this file use the following{appendix}: */");
                sFileContent.AppendLine($"/* <script language=\"JavaScript\" type=\"text/javascript\" src=\"{sFileName}\"></script> */");
            }
            else if (sFileName.EndsWith(".css"))
            {
                sFileContent.AppendLine($"/* To reference this file use the following{appendix}: */");
                sFileContent.AppendLine("/* <link type=\"text/css\" href=\"" + sFileName + "\" rel=\"stylesheet\"> */");
            }
            else
            {
                sFileContent.AppendLine($"/* This file has been saved as {sFileName} */");
            }

            string fileContent = sFileContent.ToString();
            fileContent = fileContent.Replace("{PROFILE}", CPrestoConv.Instance.Profile);
            fileContent = fileContent.Replace("{DATE}", DateTime.Now.ToString());

            CPrestoIfsFile ifsFile = new CPrestoIfsFile(CPrestoConv.Instance.Target.sName, sFileName);
            if (!CPrestoConv.Instance.UpdateIfsFile(sFileName, fileContent))
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show("File upload failed. Error:" + CPrestoConv.Instance.sLastCommError, "Presto");
                return;
            }

            this.Cursor = Cursors.Default;
            // Both menus are rebuilt because the new file may belong to either one. The tab then
            // opens with the generated content already set.
            LoadUserResourceFileList();
            LoadSkinFileList();

            ifsFile.Content = fileContent;
            this.ShowPage(ifsFile);
        }

        /// <summary>
        /// Loops until an acceptable name is given, and returns null on Cancel. A name is rejected
        /// if it has a path separator after its first character, has no valid extension, or already
        /// exists on the server (GetIfsFile returns non-null). The result is sBasePath plus the
        /// bare name.
        /// </summary>
        private string PromptForNameOfFileToCreate(string sBasePath, string sDefaultFileName)
        {
            string sResponseFileName = string.Empty;
            using (var idForm = new CIfsSaveForm(sDefaultFileName))
            {
                bool bRevalidate;
                do
                {
                    if (idForm.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return null;
                    }

                    string newFileName = idForm.FileName;
                    bRevalidate = false;

                    // Validate Name
                    if (!IsValidFileName(newFileName))
                    {
                        MessageBox.Show("Invalid Character found. Please specify a valid file name.");
                        bRevalidate = true;
                        continue;
                    }
                    else if (!IsValidExtension(newFileName))
                    {
                        MessageBox.Show("Invalid file extension. Please specify a valid file name.");
                        bRevalidate = true;
                        continue;
                    }
                    else
                    {
                        // Only a separator at position 0 can get past IsValidFileName, and this
                        // strips it: "/a.js" becomes "a.js". With no separator, idx is -1 and the
                        // whole name is kept.
                        int idx = Math.Max(newFileName.LastIndexOf('\\'), newFileName.LastIndexOf('/'));
                        sResponseFileName = sBasePath + newFileName.Substring(idx + 1);
                        if (CPrestoConv.Instance.GetIfsFile(sResponseFileName) != null)
                        {
                            MessageBox.Show("The file name selected already exists! Please enter a unique file name.");
                            bRevalidate = true;
                            continue;
                        }
                    }
                } while (bRevalidate == true);
            }
            return sResponseFileName;
        }

        /// <summary>
        /// Fails only when a backslash or slash appears after position 0, because LastIndexOf
        /// returns 0 for a leading separator and that is not greater than 0.
        /// </summary>
        private bool IsValidFileName(string sFileName)
        {
            if (sFileName.LastIndexOf('\\') > 0)
                return false;
            if (sFileName.LastIndexOf('/') > 0)
                return false;
            return true;
        }

        /// <summary>
        /// Passes if the name ends with any entry of m_lValidTextExtensions. EndsWith here is
        /// case-sensitive, so "A.JS" fails when the list holds ".js".
        /// </summary>
        private bool IsValidExtension(string sFileName)
        {
            foreach (var extension in m_lValidTextExtensions)
            {
                if (sFileName.EndsWith(extension))
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Imports a local file into "userresources/", then rebuilds the user-resource menu.
        /// </summary>
        private void importUserResourceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ImportFile("userresources/", this.LoadUserResourceFileList);
        }

        /// <summary>
        /// Opens the server log manager as a modal dialog.
        /// </summary>
        private void serverLogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var form = new Meldator.Forms.ManageLogs();
            form.ShowDialog();
        }

        /// <summary>
        /// Opens the recordings manager as a modal dialog.
        /// </summary>
        private void insightRecordingsStripMenuItem_Click(object sender, EventArgs e)
        {
            var form = new Meldator.Forms.ManageInsights();
            form.ShowDialog();
        }

    }
}
