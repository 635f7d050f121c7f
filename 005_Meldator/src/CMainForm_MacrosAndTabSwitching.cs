/*
 * Handles the main form's menu and toolbar commands for tool windows, macro recording and
 * playback, panel refresh, the palette editor, Presto library validation and tab switching. Tab
 * changes go through tabControlMain_Selecting, which first calls ValidateTabSelectionAsync to
 * cancel the change, allow it, or cancel it and select the tab again once async checks pass. The
 * per-tab routines then move the single panelBrowser to the chosen tab, change the context and set
 * toolbars. Several flags link these paths: m_bBrowseMode marks whether visual editing is off,
 * m_bNeedToRefreshPanel defers a refresh until a browser tab is shown, m_bActivePageReloadNeeded
 * drives the refresh icon, and CustomizationUIsReloadNeeded defers reloading the management forms.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.XPath;
using Meldator.Forms;
using Meldator.HelperClasses;
using Meldator.Properties;
using Meldator.SettingsForms;
using HtmlAgilityPack;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window.MaxCaption;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window.MinCaption;
using WebViewManager;

namespace Meldator
{
    public partial class CMainForm : Form, IMessageFilter
    {
        /// <summary>
        /// The menu item works as a toggle: a checked item means the palette window is open, so a
        /// click closes it, and an unchecked item opens it.
        /// </summary>
        private void paletteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (paletteToolStripMenuItem.Checked)
            {
                m_CurrentContext.CloseWindow(CGlobalConstants.EWindowType.WINDOWTYPE_PALETTE);
                return;
            }

            m_CurrentContext.ShowWindow(CGlobalConstants.EWindowType.WINDOWTYPE_PALETTE);
        }

        /// <summary>
        /// Toggles the page HTML window the same way the palette item does, using the item's
        /// Checked state to pick close or show.
        /// </summary>
        private void pageHTMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pageHTMLToolStripMenuItem.Checked)
            {
                m_CurrentContext.CloseWindow(CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_HTML);
                return;
            }

            m_CurrentContext.ShowWindow(CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_HTML);
        }

        /// <summary>
        /// Creates the customizations form only when none exists or the last one was disposed, so
        /// the deleted-event handler is attached once per form instance and not again on each
        /// click.
        /// </summary>
        private void manageCustomizationsMenuItem_Click(object sender, EventArgs e)
        {
            if (m_formCustomizations == null || m_formCustomizations.IsDisposed)
            {
                m_formCustomizations = new ManageCustomizationsForm();
                m_formCustomizations.CustomizationDeletedEvent += HandleCustomizationDeleted;
            }
            OpenTab("Customizations", "Customizations", m_formCustomizations);
            
        }

        /// <summary>
        /// Turns off the element properties form's custom modes through the shared FormProvider
        /// instance.
        /// </summary>
        private void GreenScreenUnselected()
        {
            FormProvider.Instance.ElementProperties.DisableCustomModes();
        }

        /// <summary>
        /// Uses the shared manage form instance, selects its Pages tab, centers it on this form and
        /// shows it modelessly, with a wait cursor shown while this runs.
        /// </summary>
        private void toolStripMenuItemManage_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            Meldator.Forms.CManageForm.Instance.SelectTab("Pages");
            CUtilityApi.CenterForm(Meldator.Forms.CManageForm.Instance, this).Show();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// True only when the settings tab is selected and its form reports busy. The cast chain
        /// assumes that tab hosts a FormWrapperUserControl whose first control is the
        /// SettingsContainerForm.
        /// </summary>
        private bool IsSettingsTabBusy()
        {
            if (tabControlMain.SelectedTab.Name == "TabPageSettings" && ((tabControlMain.SelectedTab.Controls[0] as FormWrapperUserControl).Controls[0] as SettingsContainerForm).IsBusy())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Event handlers must be async void; the real work is in RefreshPanel.
        /// </summary>
        private async void toolStripButton_RefreshPanel_Click(object sender, EventArgs e)
        {
            await RefreshPanel();
        }

        /// <summary>
        /// A refresh only makes sense while the browser is visible, so on any other tab the request
        /// is stored in m_bNeedToRefreshPanel, and tabControlMain_Selecting runs it when a later
        /// tab change finishes.
        /// </summary>
        public async Task SoftRefreshPanel()
        {
            if (this.tabControlMain.SelectedTab == this.tabPageActivePage || this.tabControlMain.SelectedTab == this.tabPageVE)
            {
                m_bNeedToRefreshPanel = false;
                await CPrestoWebBrowser.InvokePrestoScript("RefreshPanel");
            }
            else { 
                m_bNeedToRefreshPanel = true;
            }
        }

        /// <summary>
        /// A busy settings tab blocks the whole refresh. A failed config reload ends the session
        /// instead of refreshing. The settings tab refreshes only its own tabs, while every other
        /// tab reloads the Presto session.
        /// </summary>
        private async Task RefreshPanel()
        {
            if (IsSettingsTabBusy())
            {
                return;
            }

            if (!CEnvConfigManager.ReloadDefaultConfig())
            {
                await EndSession();
                return;
            }

            if (tabControlMain.SelectedTab.Name == "TabPageSettings")
            {
                await ((tabControlMain.SelectedTab.Controls[0] as FormWrapperUserControl).Controls[0] as SettingsContainerForm).RefreshTabs();
                
            }
            else
            {

                // Toolbars and the tab control are disabled and the loading dialog is shown before
                // the reload; while either holds, ValidateTabSelectionAsync cancels every tab
                // change. This method does not enable them again.
                await DisableToolbars();
                EnableDeviceToolbar(false);
                DisableLogToolStrip(true);
                tabControlMain.Enabled = false;
                ShowLoadingDialog();

                await CPrestoWebBrowser.InvokePrestoScript("AdminReloadSession");
                // Clearing the reload flag and then updating the icon swaps the warning refresh
                // image back to the plain one on the active page and VE tabs.
                m_bActivePageReloadNeeded = false;
                SetRefreshIcon(tabControlMain.SelectedTab);
            }
        }

        /// <summary>
        /// Creates the macros form lazily and recreates it after it has been disposed.
        /// StopMacroRecording uses the same field to reload the list.
        /// </summary>
        private void toolStripMenuItemMacros_Click(object sender, EventArgs e)
        {
            if (m_formMacros == null || m_formMacros.IsDisposed)
            {
                m_formMacros = new CManageMacros();
            }
            OpenTab("Macros", "Macros", m_formMacros);
        }

        /// <summary>
        /// The record button toggles by swapping its Click handler: this handler detaches itself
        /// and attaches StopMacroRecord_Click, so only one of the two is ever wired. Play is
        /// disabled while recording, and the UI changes before the await so the button changes at
        /// once.
        /// </summary>
        private async void StartMacroRecord_Click(object sender, EventArgs e)
        {
            toolStripButtonMacroToggleRecord.Image = Resources.stop_recording;
            toolStripButtonMacroToggleRecord.ToolTipText = "Stop Recording";
            this.toolStripButtonMacroPlay.Enabled = false;
            toolStripButtonMacroToggleRecord.Click -= StartMacroRecord_Click;
            toolStripButtonMacroToggleRecord.Click += StopMacroRecord_Click;

            await m_MacroManager.StartRecording(Handle);
        }

        private async void StopMacroRecord_Click(object sender, EventArgs e)
        {
            await StopMacroRecording();
        }

        /// <summary>
        /// Does nothing when no recording is running, so it can be called when idle. After the
        /// manager stops, the macros form is reloaded so the new macro is listed, then the button
        /// and its Click handler return to the start-recording state.
        /// </summary>
        private async Task StopMacroRecording(bool bDiscardChanges = false)
        {
            if (!m_MacroManager.IsRecordingMacro)
            {
                return;
            }

            await m_MacroManager.StopRecording(Handle, bDiscardChanges);
            if (m_formMacros != null)
            {
                m_formMacros.ReloadMacros();
            }

            toolStripButtonMacroToggleRecord.Image = Resources.recording;
            toolStripButtonMacroToggleRecord.ToolTipText = "Start Recording";
            this.toolStripButtonMacroPlay.Enabled = true;
            toolStripButtonMacroToggleRecord.Click += StartMacroRecord_Click;
            toolStripButtonMacroToggleRecord.Click -= StopMacroRecord_Click;
        }

        /// <summary>
        /// The selection dialog is awaited without blocking, and a macro plays only when the user
        /// confirms with OK. The selected string is passed unchanged to the macro manager.
        /// </summary>
        private async void toolStripButtonMacroPlay_Click(object sender, EventArgs e)
        {
            MacroSelectionForm SelectForm = new MacroSelectionForm(m_MacroManager);
            if (await DialogExt.ShowDialogAsync(SelectForm) == DialogResult.OK)
            {
                string sSelection = SelectForm.GetSelection();
                await m_MacroManager.PlayMacro(this.Handle, sSelection);
            }
        }

        internal async Task StartRecordingLog()
        {
            await m_LogsToolStrip.StartRecordingLog();
        }

        internal async Task StopRecordingLog()
        {
            await m_LogsToolStrip.StopRecordingLog();
        }

        /// <summary>
        /// Ignores changes made while m_bProgrammaticSet is true. The save button is enabled only
        /// when the text is not blank, a current page exists and the text differs from that page's
        /// description. Example: a description "Orders" with text "Orders " passes the blank check
        /// and, since the comparison is not trimmed, enables the button.
        /// </summary>
        private async void pageDescriptionToolStripTextBox_TextChanged(object sender, EventArgs e)
        {
            if (m_bProgrammaticSet)
            {
                return;
            }

            bool bValid = true;

            // TrimEnd makes whitespace-only text count as blank, so "   " is flagged with the
            // error provider.
            if (pageDescriptionToolStripTextBox.Text.TrimEnd() == string.Empty)
            {
                UiHelpers.FlagBlankName(errorProvider1, pageDescriptionToolStripTextBox.Control);
                bValid = false;
            }
            else
            {
                UiHelpers.ClearError(errorProvider1, pageDescriptionToolStripTextBox.Control);
            }

            CPrestoPanel Panel = await CPrestoWebBrowser.GetCurrentPageAsync();
            if (Panel == null || pageDescriptionToolStripTextBox.Text == Panel.Options.PageDescription)
            {
                bValid = false;
            }

            pageDescriptionToolStripButton.Enabled = bValid;
        }

        /// <summary>
        /// Opens the palette XML for the current target in an editor tab, or selects the tab if it
        /// is already open.
        /// </summary>
        private void customPaletteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Get palette path
            CPrestoIfsFile paletteFile = new CPrestoIfsFile(CPrestoConv.Instance.Target.sName, CSystemConstant.CONFIG_FILE_PATH + @"palette.xml");
            paletteFile.Description = paletteFile.FileName;

            // If this File is already opened, then switch to it
            if (TryToSelectPage(paletteFile))
            {
                return;
            }

            // Reading the file and building the tab share one try block, so a failure at either
            // step shows one error message and adds no tab.
            try
            {
                // Grab palette, if palette isn't found use placeholder content
                if (System.IO.File.Exists(paletteFile.FilePath))
                {
                    paletteFile.Content = System.IO.File.ReadAllText(paletteFile.FilePath);
                }
                else
                {
                    // A missing file does not stop the editor from opening: a comment placeholder
                    // becomes the content, so saving creates the file.
                    paletteFile.Content = "<!-- Please add palette XML here -->";
                }

                CScintillaDocTab docTab = new CScintillaLocalDocTab(paletteFile);
                // Hooks FileSaved so saving this tab goes through the form's common save handling.
                docTab.DocumentSaved += FileSaved;
                if (MainMenuStrip != null)
                {
                    docTab.ScintillaBox.AddShortcuts(this);
                }
                docTab.ScintillaBox.AddCommandKey(Keys.LButton | Keys.Back | Keys.Control);
                docTab.ScintillaBox.AddCommandKey(Keys.F4 | Keys.Alt);
                docTab.ScintillaBox.ClearCommandKeys();
                
                // Selecting the new tab raises tabControlMain_Selecting, which routes a
                // CScintillaDocTab through switchTab_DocumentTab to set its context.
                tabControlMain.TabPages.Add(docTab);
                tabControlMain.SelectedTab = docTab;
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to open: " + paletteFile.FilePath, "Open Palette Error");
                return;
            }
        }

        public void TurnOffEditor(string option)
        {
        }

        /// <summary>
        /// Runs on the BackgroundWorker thread. The argument is the Presto URL, and a blank URL
        /// gives an empty result with no download. Cancellation is checked only after the download,
        /// so a cancel request marks the finished work as cancelled.
        /// </summary>
        private void BackgroundGetLibraryWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            string sPrestoUrl = (string)e.Argument;

            sPrestoUrl = sPrestoUrl.Trim();
            if (sPrestoUrl != null && sPrestoUrl.Length > 0)
            {
                e.Result = GetPrestoLibrary(sPrestoUrl);
            }
            else
            {
                e.Result = "";
            }

            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs after DoWork finishes. An exception from DoWork arrives as e.Error and is shown to
        /// the user. A cancelled run does nothing, and a completed run passes the downloaded
        /// library name to ValidatePrestoLibrary.
        /// </summary>
        private async void BackgroundGetLibraryWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                await MessageBoxAsync.Show(Handle, e.Error.Message, "", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            else if (!e.Cancelled)
            {
                // We finished getting the library, now we need to make use of it.
                string PrestoLibrary = (string)e.Result;

                // Check the validity of the library. And if it doesn't match the library we intend on using, then break the connection.
                await ValidatePrestoLibrary(PrestoLibrary);
            }
        }

        /// <summary>
        /// Adds the task parameter with the right separator: a URL with no query gets
        /// "?task=getPrLib", and one that already contains "?" gets "&amp;task=getPrLib". The
        /// download is synchronous, which is acceptable because only the background worker calls
        /// this.
        /// </summary>
        private string GetPrestoLibrary(string sPrestoUrl)
        {
            string PageQuery = "";
            if (sPrestoUrl.Contains("?"))
            {
                sPrestoUrl += "&";
            }
            else
            {
                sPrestoUrl += "?";
            }
            sPrestoUrl += "task=getPrLib";

            using (var wc = new CPrestoWebClient())
            {
                PageQuery = wc.DownloadString(sPrestoUrl);
            }

            return PageQuery;

        }

        /// <summary>
        /// Ends the session only when the connection is active, the server returned a non-empty
        /// library and it differs from the target's library, compared case-insensitively, so
        /// "PRLIB" matches "prlib". An empty result, as from a blank URL, skips the check.
        /// </summary>
        private async Task ValidatePrestoLibrary(string sPrestoLibrary)
        {
            if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE &&
                sPrestoLibrary.Length > 0 &&
                sPrestoLibrary.ToLower() != CPrestoConv.Instance.Target.sLibrary.ToLower())
            {
                string sMessage = string.Format("Connection {0} is invalid. The Presto library specified in this connection does not match the Presto library used by the specified URL. Please check both the Library and URL (including port) values.", CPrestoConv.Instance.Target.sName);
                await MessageBoxAsync.Show(Handle,
                    sMessage,
                    "Presto Connection Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.None);

                // The browser-side session is ended with the EndSession script first, then the
                // form's own EndSession runs.
                await CPrestoWebBrowser.InvokePrestoScript("EndSession");

                await EndSession();
            }
        }

        /// <summary>
        /// Collects the current page's raw screen text, with lines inserted at the screen width,
        /// and the window settings when the browser script reports the page is a window. It pushes
        /// these into the identity editor and reloads it.
        /// </summary>
        internal async Task UpdateCurrentIdentity()
        {
            CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
            string sScreen = string.Empty;
            if (CurrentPage != null)
            {
                sScreen = TextHelpers.AddLinesToRawScreen(CurrentPage.Options.ScreenWidth, CurrentPage.Options.RawScreen);
            }

            CPanelWindowSettings CustomWindowSettings = null;
            bool bIsWindow = Convert.ToBoolean(await CPrestoWebBrowser.GetJsVariable("m_bIsWindow"));
            if (bIsWindow)
            {
                string sWindowDetails = await CPrestoWebBrowser.GetJsVariable("WindowDetails") as string;
                CustomWindowSettings = CPanelWindowSettings.FromXml(sWindowDetails);
            }

            // SetFields runs before the identities are fetched, so the data read next reflects the
            // browser's current fields.
            await CPrestoWebBrowser.InvokePrestoScript("SetFields");

            // Get new copy of data
            IdentityEditorForm identityForm = await m_Forms.GetIdentities();

            identityForm.m_sRawScreen = sScreen;
            identityForm.WindowSettings = CustomWindowSettings;
            identityForm.m_sPageMode = PageMode;
            identityForm.SetCurrentPage(CurrentPage);
            identityForm.ResetSelectedIdentity();
            await identityForm.loadScreen();

        }

        /// <summary>
        /// The tab name "TabPageIdentities" is the name tabControlMain_Selecting checks to refresh
        /// identity data and switch to the identities context.
        /// </summary>
        internal async Task ShowIdentitiesEditor()
        {
            IdentityEditorForm identityForm = await m_Forms.GetIdentities();
            OpenTab("TabPageIdentities", "Identities", identityForm);
        }

        /// <summary>
        /// Toggles the console window by the menu item's Checked state, the same way the palette
        /// item does.
        /// </summary>
        private void consoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (consoleToolStripMenuItem.Checked)
            {
                m_CurrentContext.CloseWindow(CGlobalConstants.EWindowType.WINDOWTYPE_CONSOLE);
                return;
            }

            m_CurrentContext.ShowWindow(CGlobalConstants.EWindowType.WINDOWTYPE_CONSOLE);
        }

        /// <summary>
        /// The view button's text records what the browser shows: "Screen" after this method's
        /// DspPresto and "Browser" after switchToViewScreen's DspOrgPage. The script runs again
        /// unless browse mode is already on and the text is "Screen".
        /// </summary>
        internal async Task switchToBrowse()
        {
            if (m_bBrowseMode)
            {
                if (m_Forms.PageOptions.buttonViewScreen.Text == "Screen")
                {
                    return;
                }
            }

            Cursor.Current = Cursors.WaitCursor;

            await CPrestoWebBrowser.InvokePrestoScript("DspPresto");

            m_Forms.PageOptions.buttonViewScreen.Text = "Screen";
            saveToolStripButton.Enabled = false;
            m_bBrowseMode = true;

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns false when the pending element changes are not resolved, and nothing changes in
        /// that case. Visual editing is turned off before the browser panel moves to the active
        /// page tab.
        /// </summary>
        internal async Task<bool> SwitchToActivePage()
        {
            if (!await m_Forms.ElementProperties.PromptSavePendingChanges())
            {
                return false;
            }

            if (m_bBrowseMode == false)
            {
                await OnTurnVisualEditorOff();
                m_bBrowseMode = true;
            }

            // panelBrowser is one shared panel. Each tab routine reparents it, which moves the
            // browser between the active page, screen and VE tabs.
            panelBrowser.Parent = tabPageActivePage;
            ChangeContext(m_ActivePageContext);
            SetCustomizationControlsEnabled(false);
            tabControlMain.SelectedTab = tabPageActivePage;

            // The device toolbar is enabled only while the Presto connection is active.
            if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE)
            {
                EnableDeviceToolbar(true);
            }

            return true;
        }

        /// <summary>
        /// Selects the first element only when the VE tab is being entered, not when it is already
        /// selected.
        /// </summary>
        internal async Task SwitchToVisualEditor()
        {
            if (tabControlMain.SelectedTab != tabPageVE)
            {
                tabControlMain.SelectedTab = tabPageVE;
                await CPrestoWebBrowser.InvokePrestoScript("VPUI_SelectFirstElement");
            }
        }

        /// <summary>
        /// Leaves visual editing if needed, shows the original page through switchToViewScreen,
        /// then puts the browser on the screen tab with the simple context. The refresh and device
        /// toolbars stay off here.
        /// </summary>
        internal async Task switchTab_Screen()
        {
            if (m_bBrowseMode == false)
            {
                await OnTurnVisualEditorOff();
                m_bBrowseMode = true;
            }

            await switchToViewScreen();

            panelBrowser.Parent = tabPageScreen;
            ChangeContext(m_SimpleContext);
            SetCustomizationControlsEnabled(false);

            if (CPrestoWebBrowser.IsReady)
            {
                EnableBrowserToolStrip(true);
            }
            EnableRefreshPanel(false);
            EnableDeviceToolbar(false);

            // Passes zero for both sizes, while switchTab_ActivePage passes m_nPageModeWidth and
            // m_nPageModeHeight.
            SetBrowserSize(0, 0);
        }

        /// <summary>
        /// Design mode skips every check. Otherwise it refuses, with a message, when no page can be
        /// read, when mobile mode is used on a page without mobile customizations, or when a
        /// responsive screen has custom HTML attached.
        /// </summary>
        internal async Task<bool> CanSwitchToVisualEditor()
        {
            if (m_bInDesignMode)
            {
                return true;
            }

            CPrestoPanel currentPage = await CPrestoWebBrowser.GetCurrentPageAsync();

            if (currentPage == null)
            {
                await MessageBoxAsync.Show(Handle, "Error getting page details. The browser is unavailable.", "Presto", MessageBoxButtons.OK, MessageBoxIcon.None);
                return false;
            }

            // Error if the screen is Mobile and not MobileEnabled
            if (PageMode == "M" && !currentPage.Options.bMobileEnabled)
            {
                await MessageBoxAsync.Show(Handle, "Please enable Mobile Customizations before switching into Visual Editor", "Presto", MessageBoxButtons.OK, MessageBoxIcon.None);
                return false;
            }

            // Mobile mode checks the mobile HTML id instead of the desktop one. Example: PageMode
            // "M", nMobileHtmlId 12 and display mode "responsive" is refused, while the same page
            // with nMobileHtmlId 0 is allowed.
            int nHtmlIdToUse = currentPage.Options.nHtmlId;
            if (PageMode == "M") { nHtmlIdToUse = currentPage.Options.nMobileHtmlId; }
            string sMode = await GetDisplayMode();

            if (sMode == "responsive" && nHtmlIdToUse != 0)
            {
                await MessageBoxAsync.Show(Handle, "The Visual Editor is disabled while custom HTML is attached to a responsive screen. Please detach the custom HTML if you wish to use the Visual Editor.", "Presto", MessageBoxButtons.OK, MessageBoxIcon.None);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Does nothing in design mode. The order matters: customization state is set, the browser
        /// view is restored with switchToBrowse, the VE context is set, editing is toggled and only
        /// then is the VE tab selected.
        /// </summary>
        internal async Task switchTab_VisualEditor()
        {
            if (m_bInDesignMode)
            {
                return;
            }
            SetBrowserSize(0, 0);
            this.EnableDeviceToolbar(false);

            await m_Forms.PageOptions.SetCustomizationState();
            await switchToBrowse();
            
            this.ChangeContext(m_VisualEditorContext);
            await ToggleEdit();
            await SwitchToVisualEditor();
            SetCustomizationControlsEnabled(false);
            saveMenuItem.Enabled = true;
            saveToolStripButton.Enabled = true;
            pageDescriptionToolStripTextBox.Enabled = false;
            pageDescriptionToolStripButton.Enabled = false;
            // Setting browse mode to false marks visual editing as on. Leaving this tab later then
            // goes through ValidateGrid and the pending-change save in ValidateTabSelectionAsync,
            // then OnTurnVisualEditorOff.
            m_bBrowseMode = false;
            EnableVEToolbars(true);

            panelBrowser.Parent = tabPageVE;

            this.toolStripButton_RefreshPanel.Enabled = false;
            
            // The green screen is shown only for a non-OA page that has raw screen text.
            CPrestoPanel currentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
            if (currentPage != null && !currentPage.Options.IsOa && currentPage.Options.RawScreen != null && 
                currentPage.Options.RawScreen.Length > 0)
            {
                m_Forms.GreenScreen.ShowGreenScreen(currentPage.Options);
            }
        }

        /// <summary>
        /// Shows the original page and sets the view button to "Browser", the state switchToBrowse
        /// checks for.
        /// </summary>
        public async Task switchToViewScreen()
        {

            Cursor.Current = Cursors.WaitCursor;

            await CPrestoWebBrowser.InvokePrestoScript("DspOrgPage");
            m_Forms.PageOptions.buttonViewScreen.Text = "Browser";

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reloads only the management forms that have been created, then clears the flag that the
        /// tab title updates set.
        /// </summary>
        private void ReloadCustomizationUIs()
        {
            if (m_formPages != null)
            {
                m_formPages.ReloadPages();
            }

            if (m_formCustomizations != null)
            {
                m_formCustomizations.ReloadCustomizations();
            }

            CustomizationUIsReloadNeeded = false;
        }

        /// <summary>
        /// Runs only when ValidateTabSelectionAsync allows the change, which includes the second
        /// Selecting raised by its re-selection. Redraw of the tool strip container is stopped here
        /// and restarted near the end, so toolbar changes appear in one repaint.
        /// </summary>
        private async void tabControlMain_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (!await ValidateTabSelectionAsync(e))
            {
                return;
            }

            var SelectedTab = e.TabPage;

            HideWarningMessage();
            StopToolStripContainerRedraw();

            ToolStripMenuItem WindowMenuItem = null;
            
            // Admin commands are enabled for the current page, and the description save button is
            // enabled when the box text differs from the page's description.
            CPrestoPanel currentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
            EnableAdminCommands(currentPage, true);
            toolStripButton_PanelOptions.Enabled = false;
            pageDescriptionToolStripTextBox.Enabled = true;
            if (currentPage != null && currentPage.Options.PageDescription != pageDescriptionToolStripTextBox.Text)
            {
                pageDescriptionToolStripButton.Enabled = true;
            }

            if (SelectedTab == tabPageActivePage)
            {
                // Each branch below sets the context and toolbars for its kind of tab. Any tab
                // other than the active page also disables the refresh, log and macro toolbars.
                await switchTab_ActivePage();
            }
            else
            {
                if (SelectedTab == tabPageVE)
                {
                    await switchTab_VisualEditor();
                }
                else if (SelectedTab == tabPageScreen)
                {
                    await switchTab_Screen();
                }
                else
                {
                    // Any tab other than the active page, VE and screen tabs first ends visual
                    // editing if it is on.
                    if (m_bBrowseMode == false)
                    {
                        await OnTurnVisualEditorOff();
                        m_bBrowseMode = true;
                    }

                    if (SelectedTab.Name == "TabPageSettings")
                    {
                        // The settings form's screen data is refreshed before its context is set.
                        await ((SelectedTab.Controls[0] as FormWrapperUserControl).Controls[0] as SettingsContainerForm).RefreshScreenData();
                        ChangeContext(m_PageSettingContext);

                        if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE)
                        {
                            this.toolStripButton_RefreshPanel.Enabled = false;
                        }
                        this.toolStripButton_RefreshPanel.Enabled = true;
                    }
                    else if (SelectedTab.Name == "TabPageIdentities")
                    {
                        await UpdateCurrentIdentity();
                        ChangeContext(m_IdentitiesContext);
                    }
                    else if (SelectedTab.Name == "ManagePages" || SelectedTab.Name == "Customizations" || SelectedTab.Name == "Macros" || SelectedTab.Name == "SQL Queries")
                    {
                        ChangeContext(m_SimpleContext);

                        // Management tabs reload their lists only when a tab rename set
                        // CustomizationUIsReloadNeeded.
                        if (CustomizationUIsReloadNeeded)
                        {
                            ReloadCustomizationUIs();
                        }

                        SetCustomizationControlsEnabled(false);
                    }
                    else if (SelectedTab.Name == "GlobalTransforms" || SelectedTab.Name == "GlobalRulesPageOptions")
                    {
                        ChangeContext(m_SimpleContext);
                        SetCustomizationControlsEnabled(false);
                    }
                    else
                    {
                        // Remaining tabs are checked for an editor document; other tab types get
                        // no context change here.
                        CScintillaDocTab ScintillaTab = SelectedTab as CScintillaDocTab;
                        if (ScintillaTab != null)
                        {
                            WindowMenuItem = await switchTab_DocumentTab(ScintillaTab);
                        }
                    }
                    EnableDeviceToolbar(false);
                }
                EnableRefreshPanel(false);
                DisableLogToolStrip(false);
                await DisableMacroToolbar();
            }

            // Checks the window-menu item whose Tag is the selected tab and unchecks the
            // previously checked item, so at most one item is checked.
            if (WindowMenuItem == null)
            {
                // Find tab in window menu
                foreach (ToolStripMenuItem item in windowsToolStripMenuItem.DropDownItems)
                {
                    if (item.Tag == SelectedTab)
                    {
                        WindowMenuItem = item;
                    }
                }
            }

            if (WindowMenuItem != null)
            {
                if (m_LastClickedWindowMenuItem != null)
                {
                    m_LastClickedWindowMenuItem.Checked = false;
                }
                m_LastClickedWindowMenuItem = WindowMenuItem;
                m_LastClickedWindowMenuItem.Checked = true;
            }

            UpdateTitle();

            // Subscribers receive the tab's text, not the TabPage.
            if (TabChanged != null)
            {
                // Broadcast tab changed
                TabChanged.Invoke(SelectedTab.Text);
            }

            m_PreviousTab = SelectedTab;
            RestartToolStripContainerRedraw();
            
            // Runs a refresh that SoftRefreshPanel deferred while a non-browser tab was shown.
            if (m_bNeedToRefreshPanel) 
            {
                await SoftRefreshPanel();
            }
        }

        /// <summary>
        /// Returns true only when the change may go ahead now. In an async void Selecting handler,
        /// e.Cancel is read when the handler first awaits, so every path that awaits sets e.Cancel
        /// to true before awaiting. Once the async checks pass, it selects the tab again with
        /// m_bProgrammaticSwitchTabs set, so the second Selecting skips these checks.
        /// </summary>
        private async Task<bool> ValidateTabSelectionAsync(TabControlCancelEventArgs e)
        {
            bool bCancelling = false;

            if (e.TabPage == null)
            {
                bCancelling = true;
            }

            // No tab change is allowed while the tab control is disabled or the loading dialog is
            // visible, for example during RefreshPanel.
            if (!bCancelling)
            {
                if (tabControlMain.Enabled == false || m_loadingDlg.Visible)
                {
                    bCancelling = true;
                }
            }

            var SelectedTab = e.TabPage;

            // Only the settings and active page tabs can be opened before the session loads or
            // while the browser is not ready or busy. The !bCancelling check also keeps a null tab
            // from being read here.
            if (!bCancelling && (SelectedTab.Name != "TabPageSettings" && SelectedTab != tabPageActivePage))
            {
                if (!SessionLoaded || !CPrestoWebBrowser.IsReady || CPrestoWebBrowser.IsBusy)
                {
                    bCancelling = true;
                }
            }

            SetRefreshIcon(SelectedTab);
            bool bRetriggerEvent = false;

            if (!bCancelling)
            {
                if (!m_bProgrammaticSwitchTabs)
                {
                    // Leaving the VE tab while editing needs a valid grid and saved pending
                    // changes. If either fails, the change stays cancelled.
                    if (SelectedTab != tabPageVE && m_bBrowseMode == false)
                    {
                        e.Cancel = true;
                        bool bPerformRetrigger = await ValidateGrid();

                        if (bPerformRetrigger)
                        {
                            bPerformRetrigger = await m_Forms.ElementProperties.SavePendingChanges();
                        }

                        if (!bPerformRetrigger)
                        {
                            bCancelling = true;
                        }
                        else
                        {
                            bRetriggerEvent = true;
                        }
                    }
                    else if (SelectedTab == tabPageVE)
                    {
                        // Entering the VE tab runs the same checks as CanSwitchToVisualEditor; if
                        // they fail, the change stays cancelled.
                        e.Cancel = true;
                        bool bCanSwitch = await CanSwitchToVisualEditor();
                        if (!bCanSwitch)
                        {
                            bCancelling = true;
                        }
                        else
                        {
                            bRetriggerEvent = true;
                        }
                    }
                }
            }

            if (bRetriggerEvent)
            {
                // Set before SelectTab so the Selecting raised by it skips the async checks; that
                // call resets the flag. Returning false stops this call's Selecting from doing any
                // switching.
                m_bProgrammaticSwitchTabs = true;
                tabControlMain.SelectTab(SelectedTab);
                return false;
            }

            if (bCancelling)
            {
                // On a cancelled change, ContinueWithConnectionSwitch is removed from TabChanged
                // so a later tab change does not run it, and SelectDefaultConnection is called.
                TabChanged -= ContinueWithConnectionSwitch;
                SelectDefaultConnection();
            }

            e.Cancel = bCancelling;
            m_bProgrammaticSwitchTabs = false;

            return !bCancelling; 
        }

        private void StopToolStripContainerRedraw()
        {
            Cursor.Current = Cursors.WaitCursor;

            // WM_SETREDRAW false stops the container from painting until
            // RestartToolStripContainerRedraw sends true and refreshes it (a Windows message: Mono
            // has no user32).
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SendMessage(Main.toolStripContainer1.Handle, WM_SETREDRAW, false, 0);
        }

        /// <summary>
        /// After re-enabling painting, Refresh repaints the container. On the browser tabs the
        /// browser gets focus.
        /// </summary>
        private void RestartToolStripContainerRedraw()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SendMessage(Main.toolStripContainer1.Handle, WM_SETREDRAW, true, 0);
            Refresh();

            Cursor.Current = Cursors.Default;

            if (tabControlMain.SelectedTab == tabPageVE || tabControlMain.SelectedTab == this.tabPageActivePage)
            {
                webBrowser1.Focus();
            }
        }

        /// <summary>
        /// A null tab leaves the icon alone. The warning image appears only on the active page or
        /// VE tab while m_bActivePageReloadNeeded is set, and every other case gets the plain
        /// reload image.
        /// </summary>
        private void SetRefreshIcon(TabPage SelectedTab)
        {
            if (SelectedTab == null) { return; }
            bool bHasChanges = false;

            if (SelectedTab == this.tabPageActivePage || SelectedTab == this.tabPageVE)
            {
                if (m_bActivePageReloadNeeded)
                {
                    bHasChanges = true;
                }
            }

            if (bHasChanges)
            {
                toolStripButton_RefreshPanel.Image = Resources.reload_w_warning;
            }
            else
            {
                toolStripButton_RefreshPanel.Image = Resources.reload;
            }
        }

        /// <summary>
        /// Picks the editor context from the tab's type or its extension, compared
        /// case-insensitively, so an extension of "JS" gets the JS context. Other types get the
        /// generic IFS context. Returns the window-menu item whose Tag is this tab, or null when
        /// there is none.
        /// </summary>
        private async Task<ToolStripMenuItem> switchTab_DocumentTab(CScintillaDocTab Tab)
        {
            // HTML file?
            if (Tab is CScintillaHTMLDocTab || (Tab.Extension != null && Tab.Extension.ToLower() == "html"))
            {
                ChangeContext(m_PageEditHTMLContext);
            }
            else if (Tab is CScintillaJSDocTab || (Tab.Extension != null && Tab.Extension.ToLower() == "js"))
            {
                ChangeContext(m_PageEditJSContext);

            }
            else
            {
                ChangeContext(m_PageEditGenericIfsContext);
            }

            EnableBrowserToolStrip(false);
            EnableRefreshPanel(false);
            EnableDeviceToolbar(false);
            EnableVEToolbars(false);
            pageDescriptionToolStripTextBox.Enabled = false;
            pageDescriptionToolStripButton.Enabled = false;
            toolStripButton_AutoLogin.Enabled = true;
            toolStripButton_EnvironmentSetting.Enabled = true;
            CPrestoPanel currentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
            if (currentPage != null && !currentPage.Options.IsOa && currentPage.Options.RawScreen != null && 
                currentPage.Options.RawScreen.Length > 0)
            {
                m_Forms.GreenScreen.ShowGreenScreen(currentPage.Options);
            }
            // The find and replace dialogs are pointed at the current Scintilla control so they
            // act on this document.
            if (CurrentScintillBox != null)
            {
                m_Forms.FindDialog.Initialize(CurrentScintillBox.ScintillaControlObject);
                m_Forms.ReplaceDialog.Initialize(CurrentScintillBox.ScintillaControlObject);
            }
            SetCustomizationControlsEnabled(true);
            
            foreach (ToolStripMenuItem item in windowsToolStripMenuItem.DropDownItems)
            {
                if (item.Tag == Tab)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// The page-mode size is set before the switch. Browser, refresh and device toolbars are
        /// enabled only when the browser is ready, while the log and macro toolbars are always
        /// enabled.
        /// </summary>
        private async Task switchTab_ActivePage()
        {
            SetBrowserSize(m_nPageModeWidth, m_nPageModeHeight);

            await SwitchToActivePage();
            await switchToBrowse();

            if (CPrestoWebBrowser.IsReady)
            {
                EnableBrowserToolStrip(true);
                EnableRefreshPanel(true);
                EnableDeviceToolbar(true);
            }
            EnableLogToolStrip();
            EnableMacroToolbar();
        }

        /// <summary>
        /// Renames only the first open HTML tab with this customization number, updates its
        /// window-menu entry and flags the management forms for reload on their next selection.
        /// Nothing happens when no tab matches.
        /// </summary>
        internal void UpdateHtmlTabTitle(int nHtmlCustomization, string sNewName)
        {
            foreach (TabPage Tab in Main.tabControlMain.TabPages)
            {
                CScintillaHTMLDocTab HtmlTab = Tab as CScintillaHTMLDocTab;
                if (HtmlTab != null && HtmlTab.nCustomization == nHtmlCustomization)
                {
                    HtmlTab.SetTabDocumentName(sNewName);
                    UpdatePageInWindowsMenuStrip(Tab);
                    CustomizationUIsReloadNeeded = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Does the same as UpdateHtmlTabTitle, but for JavaScript document tabs.
        /// </summary>
        internal void UpdateJavascriptTabTitle(int nJavascriptCustomization, string sNewName)
        {
            foreach (TabPage Tab in Main.tabControlMain.TabPages)
            {
                CScintillaJSDocTab JavascriptTab = Tab as CScintillaJSDocTab;
                if (JavascriptTab != null && JavascriptTab.nCustomization == nJavascriptCustomization)
                {
                    JavascriptTab.SetTabDocumentName(sNewName);
                    UpdatePageInWindowsMenuStrip(Tab);
                    CustomizationUIsReloadNeeded = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Resets the form cursor and passes true to SetSessionLoaded.
        /// </summary>
        public async Task JS_OnFirstScreenLoaded()
        {
            this.Cursor = Cursors.Default;
            await SetSessionLoaded(true);
        }

        /// <summary>
        /// A single slot: a new push overwrites any value not yet popped.
        /// </summary>
        public void PushSessionInfoIDE(string sSessionInfo)
        {
            m_sCurrentSessionInfo = sSessionInfo;
        }

        /// <summary>
        /// Returns the stored info and clears it, so a second pop with no push between returns an
        /// empty string.
        /// </summary>
        public string PopSessionInfoIDE()
        {
            string sInfo = m_sCurrentSessionInfo;
            m_sCurrentSessionInfo = string.Empty;
            return sInfo;
        }

        /// <summary>
        /// True only when the user answers Yes. This uses a blocking MessageBox, unlike the async
        /// message boxes used elsewhere here.
        /// </summary>
        internal bool PromptForReconnect()
        {
            return (System.Windows.Forms.MessageBox.Show("Your connection to the Presto Server has been lost, would you like to try to reconnect?", "Reconnect?", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes);
        }

        /// <summary>
        /// Matches only Shift+F3. Modifiers must equal Shift exactly, so Ctrl+Shift+F3 is not
        /// handled. Marking it handled stops further key processing.
        /// </summary>
        private void CMainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3 && e.Modifiers == Keys.Shift)
            {
                findPreviousToolStripMenuItem_Click(sender, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Needs a ready browser and a loaded session, passes the same checks as entering the VE
        /// tab, then switches to the visual editor and shows the page properties.
        /// </summary>
        private async void editPageOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CPrestoWebBrowser.IsReady || !SessionLoaded)
            {
                return;
            }

            if (await CanSwitchToVisualEditor())
            {
                await switchTab_VisualEditor();
                FormProvider.Instance.ElementProperties.ShowPageProperties();
            }
        }

        private async void editJavascriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await EditPageJS(PageMode);
        }

        /// <summary>
        /// Does the same as the page options handler, but ends on the element properties view.
        /// </summary>
        private async void editTransformationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CPrestoWebBrowser.IsReady || !SessionLoaded)
            {
                return;
            }

            if (await CanSwitchToVisualEditor())
            {
                await switchTab_VisualEditor();
                FormProvider.Instance.ElementProperties.ShowElementProperties();
            }
        }

        private async void exportToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            await FormProvider.Instance.PageOptions.ExportCurrentPage();
        }

        private async void identitiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await ShowIdentitiesEditor();
        }

        /// <summary>
        /// The drop-down width is computed from the combo's current width each time the list opens.
        /// </summary>
        private void connectionToolStripComboBox_DropDown(object sender, EventArgs e)
        {
            connectionToolStripComboBox.DropDownWidth = ComputeWidthOfConnectionToolStripComboBox(connectionToolStripComboBox.Width);
        }
    }



}
