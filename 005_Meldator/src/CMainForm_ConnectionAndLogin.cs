/*
 * Manages the main form's connection lifecycle, from the login prompt through a background connect
 * to navigation of the embedded browser to the connection's home page. InitializeConnection asks
 * for credentials, starts a loading timeout timer and hands off to ConnectToTarget, which connects
 * on a thread-pool thread and resumes on the UI thread in ConnectToTargetComplete. Depending on
 * the conversation status, that step re-prompts, reopens the connections editor, or calls
 * ShowHomeUrl. ShowHomeUrl then runs a background license key check whose continuations load skins
 * and user resources. The file also handles the ordered shutdown on form close, the connections
 * combo box, find and edit menu commands, and opening, finding and reusing editor tabs for server
 * files.
 */
using Meldator.Forms;
using Meldator.HelperClasses;
using Meldator.Properties;
using Crownwood.DotNetMagic.Docking;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using WebViewManager;

namespace Meldator
{
    public partial class CMainForm : Form, IMessageFilter
    {
        /// <summary>
        /// Returns true only after navigation to the current connection's home page has started, or
        /// when there is no usable contents URL; every branch that defers to setup or reconnection
        /// returns false.
        /// </summary>
        public async Task<bool> ShowHomeUrl()
        {
            // Logging stops and the properties control resets before any branch is taken, so even
            // the early returns below leave them in that state.
            await StopRecordingLog();
            m_Forms.ElementProperties.InitializeControl();

            // With no connections configured, the connections editor is opened instead, and the
            // caller gets false.
            if (CConnectionList.IsEmpty)
            {
                await OnConfigConnections();
                return false;
            }

            // A conversation that is not ACTIVE triggers a fresh connect, and that connect path
            // calls back into this method once it succeeds.
            if (CPrestoConv.Instance.Status != EPrestoConvStatus.ACTIVE)
            {
                await InitializeConnection();
                return false;
            }

            // Just in case celling changed
            SelectDefaultConnection();
            // If the default environment configuration cannot be reloaded, the session is ended
            // rather than navigating with stale settings.
            if (!CEnvConfigManager.ReloadDefaultConfig())
            {
                await EndSession();
                return false;
            }
            LoadPalette();
            UpdateMruMenu();
            
            // The skin and user resource menus get a single "Loading..." placeholder here;
            // LoadSkinFileList and LoadUserResourceFileList only run later, at the end of the
            // license check chain started below.
            modifySkinToolStripMenuItem.DropDownItems.Clear();
            modifySkinToolStripMenuItem.DropDownItems.Add("Loading...");
            userResourcesToolStripMenuItem.DropDownItems.Clear();
            userResourcesToolStripMenuItem.DropDownItems.Add("Loading...");       
            // Every part of the chain is checked before ContentsURL is read, so an empty or
            // missing URL skips navigation and the method still returns true.
            if (!CConnectionList.IsEmpty && CConnectionList.CurrentConnection != null && CConnectionList.CurrentConnection.ContentsURL != null && CConnectionList.CurrentConnection.ContentsURL.Length > 0)
            {
                string homePage = CConnectionList.CurrentConnection.ContentsURL;
                // The separator depends on whether the URL already has a query; for example,
                // "page?x=1" becomes "page?x=1&new_session=Y", while "page" becomes
                // "page?new_session=Y".
                if (homePage.Contains("?"))
                    homePage += "&";
                else
                    homePage += "?";
                homePage += "new_session=Y";
                // The random number gives every request a distinct URL, and the layout parameter
                // is added only for page modes "D" and "M".
                homePage += "&rnd=" + RandomGenerator.GetRandom().ToString();
                if (PageMode == "D")
                    homePage += "&layout=default";
                else if (PageMode == "M")
                    homePage += "&layout=mobile";

                // The loading dialog appears before Navigate and is hidden again only on the error
                // path here; the key check callbacks hide it on a license failure.
                if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE)
                {
                    ShowLoadingDialog();

                    try
                    {
                        Trace.Write("Navigate to page: " + DateTime.Now.ToString("HH:mm:ss:fff"));
                        CPrestoWebBrowser.WebViewManager.Navigate(homePage);
                    }
                    catch (ArgumentException)
                    {
                        HideLoadingDialog();
                        await MessageBoxAsync.Show(Handle, "An error occurred when attempting to navigate to your current main page.\n\nPlease double-check the values for this connection in the Connections editor.", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.None);
                        return false;
                    }

                    // The scheduler must be captured on the UI thread, so the continuation that
                    // handles the CheckKey result runs back on that thread while CheckKey itself
                    // runs on the thread pool.
                    TaskScheduler guiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
                    Task<LicenseKeyState>.Factory.StartNew(() =>
                    {
                        return CPrestoConv.Instance.CheckKey();
                    }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default
                    ).ContinueWith(result => HandleCheckKeyComplete(result.Result), guiScheduler);
                }
            }
            return true;
        }
        /// <summary>
        /// Runs on the UI thread with the background CheckKey result. An EXPIRED_TEMP or UNKNOWN
        /// state closes the conversation; any other state goes on to fetch the license key.
        /// </summary>
        private void HandleCheckKeyComplete(LicenseKeyState eState)
        {
            // Only these two states count as invalid here; any other LicenseKeyState continues the
            // chain.
            if (eState == LicenseKeyState.EXPIRED_TEMP || eState == LicenseKeyState.UNKNOWN)
            {
                Cursor = Cursors.Default;
                HideLoadingDialog();
                MessageBox.Show("Invalid License Key.", "License Error");
                CPrestoConv.CloseConv();
                return;
            }

            // This uses the same pattern as ShowHomeUrl: GetLicenseKey runs on the thread pool and
            // its result is handled on the UI scheduler.
            TaskScheduler guiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            Task<string>.Factory.StartNew(() =>
            {
                return CPrestoConv.Instance.GetLicenseKey();
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default
            ).ContinueWith(result => HandleGetLicenseKeyComplete(result.Result), guiScheduler);
        }
        /// <summary>
        /// Last step of the license chain. It stores a non-blank key against the target's name,
        /// then refreshes the debug and insight flags, upgrades server config and loads the skin
        /// and resource lists.
        /// </summary>
        private void HandleGetLicenseKeyComplete(string sLicenseKey)
        {
            // Blank or whitespace-only keys are not written, so any key already in the local store
            // stays.
            if (sLicenseKey.Trim() != string.Empty)
            {
                CLocalKeyStore.UpdateLocalKeyStore(CPrestoConv.Instance.Target.sName, sLicenseKey);
            }

            // Constructed with null, so InDebug and InsightEnabled come from whatever
            // configuration CEnvConfiguration loads in that case.
            CEnvConfiguration envConfig = new CEnvConfiguration(null);
            InDebug = envConfig.DebugOn;
            InsightEnabled = envConfig.InsightOn;

            // The server config upgrade runs before the skin and user resource lists are loaded,
            // which replaces the order they run in relative to each other nowhere else in this
            // file.
            CEnvConfigManager.UpgradeServerConfigIfNecessary();
            LoadSkinFileList();
            LoadUserResourceFileList();
        }

        public void OnBrowserRightClick(int nX, int nY, String sInsertVisibleRow, String sInsertVisibleCol, string sElementType, string sElementId, string sContainerId)
        {
            if (BrowserRightClick != null)
                BrowserRightClick(nX, nY, sInsertVisibleRow, sInsertVisibleCol, sElementType, sElementId, sContainerId);
        }
        public void ShowActivePanelTab()
        {
            tabControlMain.SelectedTab = tabPageActivePage;
        }
        /// <summary>
        /// Meant to be subscribed to WebPageLoaded; it unsubscribes itself, so the active page tab
        /// is selected after just the first load that follows subscription.
        /// </summary>
        public void ShowActivePanelTabOnce()
        {
            ShowActivePanelTab();
            WebPageLoaded -= ShowActivePanelTabOnce;
        }
        public void configTabChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                ShowActivePanelTab();
            }
        }
        public void configTabShown(Content sender, EventArgs e)
        {
            if (sender != null)
            {
                ShowActivePanelTab();
            }
        }

        /// <summary>
        /// Startup entry for the connection flow. The browser must be initialized and this form
        /// attached under the name "MainForm" before any page is navigated.
        /// </summary>
        private async Task LoadConnection()
        {
            await CPrestoWebBrowser.WebViewManager.Init(
                   "Presto - v" + CUtilityApi.sVersionMedium, "");
            await CPrestoWebBrowser.WebViewManager.AttachHostObject("MainForm", this);

            // Customization controls stay disabled from here; nothing in this method turns them
            // back on.
            SetCustomizationControlsEnabled(false);
            // With no connections, the singleton config dialog is shown unless it is already open.
            // The list is checked again afterwards because the user may close the dialog without
            // adding one.
            if (CConnectionList.IsEmpty)
            {
                CConnectionConfig pDialog = CConnectionConfig.Instance;
                if (!pDialog.Visible)
                {
                    await pDialog.ShowDialogAsync();
                }

                if (CConnectionList.IsEmpty)
                    return;
            }
            await ShowHomeUrl();
        }

        /// <summary>
        /// Clearing first is required, because LoadConnectionComboBox does nothing while the combo
        /// already holds items.
        /// </summary>
        public void ReloadConnectionComboBox()
        {
            connectionToolStripComboBox.Items.Clear();
            LoadConnectionComboBox();
        }

        /// <summary>
        /// Fills the combo only when it is empty. Each item shows "name (location)" and carries the
        /// CPrestoConnection in Tag, which SelectDefaultConnection and InitializeConnection read
        /// back.
        /// </summary>
        public void LoadConnectionComboBox()
        {
            if (connectionToolStripComboBox.Items.Count > 0)
                return;
            foreach (CPrestoConnection conn in CConnectionList.Connections.GetConnections())
            {
                // Connections whose sServerVersion differs from this exact string are left out of
                // the combo; they still stay in CConnectionList.
                if (conn.sServerVersion != "20230905_150000") // interop_version and connection.sServerVersion should be the same
                    continue;
                CComboBoxItem Item = new CComboBoxItem(conn.sName + " (" + conn.sServerLocation + ")");
                Item.Tag = conn;
                connectionToolStripComboBox.Items.Add(Item);
            }
            AdjustConnectionsComboWidth();
            SelectDefaultConnection();
        }

        /// <summary>
        /// Sizes the combo to fit its longest text. For example, a computed text width of 180 with
        /// padding of 2 and 2 and an extra width of 20 gives 204.
        /// </summary>
        private void AdjustConnectionsComboWidth()
        {
            // Adds the combo's left and right padding plus the extra width to the computed text width.
            int paddedWidth = connectionToolStripComboBox.Padding.Left + connectionToolStripComboBox.Padding.Right + TOOLSTRIP_CONNECTIONS_COMBO_EXTRA_WIDTH;
            connectionToolStripComboBox.Width = ComputeWidthOfConnectionToolStripComboBox(m_nConnectionsComboOrigWidth) + paddedWidth;          
        }

        /// <summary>
        /// Selects the combo item whose Tag is the same object as CurrentConnection, compared by
        /// reference. If no item matches, the selection is left unchanged.
        /// </summary>
        private void SelectDefaultConnection()
        {

            CPrestoConnection target = CConnectionList.CurrentConnection;
            foreach (CComboBoxItem item in connectionToolStripComboBox.Items)
            {
                if (item.Tag as CPrestoConnection == target)
                {
                    // The change handler is detached while SelectedItem is set, so a programmatic
                    // selection does not run connectionToolStripComboBox_SelectedIndexChanged.
                    // Removing a new delegate instance works because delegates with the same
                    // target and method compare equal.
                    EventHandler handler = new EventHandler(connectionToolStripComboBox_SelectedIndexChanged);
                    connectionToolStripComboBox.SelectedIndexChanged -= handler;
                    connectionToolStripComboBox.SelectedItem = item;
                    connectionToolStripComboBox.SelectedIndexChanged += handler;
                    return;
                }
            }
        }


        // Menu handlers
        void copyToolStripButton_Click(object sender, EventArgs e)
        {
            // Copy acts on whichever control has focus: the editor of the selected tab or the
            // GreenScreen control. Both are checked independently.
            if (CurrentScintillBox != null && CurrentScintillBox.Focused)
                CurrentScintillBox.Copy();
            if (m_Forms.GreenScreen.Focused)
                m_Forms.GreenScreen.Copy();
        }
        void pasteToolStripButton_Click(object sender, EventArgs e)
        {
            if (CurrentScintillBox != null && CurrentScintillBox.Focused)
                CurrentScintillBox.Paste();
        }
        void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            copyToolStripButton_Click(sender, e);
        }
        void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pasteToolStripButton_Click(sender, e);
        }

        void redoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentScintillBox != null)
                CurrentScintillBox.Redo();
        }
        void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentScintillBox != null)
                CurrentScintillBox.Cut();
        }


        /// <summary>
        /// Treats the first control on the selected tab as the editor. Returns null when the tab
        /// has no controls or when its first control is not a CScintillaTextBox, for example the
        /// active page tab.
        /// </summary>
        public CScintillaTextBox CurrentScintillBox
        {
            get
            {
                TabPage Page = tabControlMain.SelectedTab;
                if (Page.Controls.Count < 1)
                    return null;
                return Page.Controls[0] as CScintillaTextBox;
            }
        }
        /// <summary>
        /// The find and replace dialogs are mutually exclusive: neither one opens while either is
        /// already visible.
        /// </summary>
        void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentScintillBox != null)
            {
                FindForm find = m_Forms.FindDialog;
                ReplaceForm replace = m_Forms.ReplaceDialog;
                if (!find.Visible && !replace.Visible)
                    find.Show(CurrentScintillBox);
            }
        }
        /// <summary>
        /// Async closing handler. The close is cancelled first, because the awaits below return to
        /// the caller before the work finishes.
        /// </summary>
        protected async void OnFormClose(object sender, FormClosingEventArgs e)
        {
            // After all the awaited steps succeed, the handler unsubscribes itself and calls Close
            // again so the second close goes through. Any failed step returns early and leaves the
            // form open.
            e.Cancel = true;

            // In visual editor mode, the grid must validate and pending element property changes
            // must save before the editor is switched off; otherwise the close is abandoned.
            if (m_bInDesignMode)
            {
                // VisualEditor is getting closed - try to save .htm/Grid.
                if (!await ValidateGrid())
                    return;

                // save CustomHTML & SPG
                if (!await m_Forms.ElementProperties.SavePendingChanges())
                    return;
                await OnTurnVisualEditorOff();
            }

            // close documents;  check if can proceed
            const bool bFormCloseCall = true;
            // CloseAllTabs returning false means some tab refused to close, so the form stays
            // open.
            if (!CloseAllTabs(bFormCloseCall, null))
                return;

            // The browser session ends and the active page context is restored before the contexts
            // are torn down in PrepareForFormClosing.
            await CPrestoWebBrowser.EndSession();
            ChangeContext(m_ActivePageContext);
            PrepareForFormClosing();
            // Unhooking here stops the following Close call from entering this handler again and
            // cancelling itself.
            FormClosing -= OnFormClose;
            Close();
        }


        /// <summary>
        /// Tears down editor contexts and saves state. Skipped entirely after a startup error,
        /// because ExodusLaunchError has already called Application.Exit.
        /// </summary>
        private void PrepareForFormClosing()
        {
            if (m_bStartupError)
                return;

            // All eight contexts are disabled before any of them is destroyed, so no context is
            // destroyed while still active.
            m_ActivePageContext.DisableIfActive();
            m_VisualEditorContext.DisableIfActive();
            m_PageEditJSContext.DisableIfActive();
            m_PageEditHTMLContext.DisableIfActive();
            m_PageEditGenericIfsContext.DisableIfActive();
            m_PageSettingContext.DisableIfActive();
            m_IdentitiesContext.DisableIfActive();
            m_SimpleContext.DisableIfActive();

            m_ActivePageContext.DestroyContext();
            m_VisualEditorContext.DestroyContext();
            m_PageEditJSContext.DestroyContext();
            m_PageEditHTMLContext.DestroyContext();
            m_PageEditGenericIfsContext.DestroyContext();
            m_PageSettingContext.DestroyContext();
            m_IdentitiesContext.DestroyContext();
            m_SimpleContext.DestroyContext();

            // The IDE config is saved before the conversation closes, and form settings are saved
            // last.
            CIdeConfigManager.SaveConfig();
            CPrestoConv.CloseConv();
            SaveFormSetting();
        }

        void replaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentScintillBox != null)
            {
                FindForm find = m_Forms.FindDialog;
                ReplaceForm replace = m_Forms.ReplaceDialog;
                if (!find.Visible && !replace.Visible)
                    replace.Show(CurrentScintillBox);
            }
        }
        /// <summary>
        /// With an empty search term, the find dialog is opened instead of searching; the same rule
        /// applies to FindPrevious below.
        /// </summary>
        void findNextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_Forms.FindDialog.GetSearchTerm().Length == 0)
            {
                m_Forms.FindDialog.Show(CurrentScintillBox);
                return;
            }
            m_Forms.FindDialog.FindNext();
        }
        void findPreviousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_Forms.FindDialog.GetSearchTerm().Length == 0)
            {
                m_Forms.FindDialog.Show(CurrentScintillBox);
                return;
            }
            m_Forms.FindDialog.FindPrevious();
        }
        void goToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrentScintillBox != null)
            {
                Meldator.Forms.GoToLineDialog.Show(CurrentScintillBox.ScintillaControlObject);
            }
        }
        async void ConfigConnections(object sender, EventArgs e)
        {

            await OnConfigConnections();
        }
        /// <summary>
        /// Runs the singleton connections editor. On OK it either refreshes the current session,
        /// when only the URL of the default connection changed, or switches to the modified
        /// connection.
        /// </summary>
        private async Task OnConfigConnections()
        {
            CConnectionConfig editConnection = CConnectionConfig.Instance;
            // Returns at once if the editor is already on screen, so a second call does nothing.
            if (editConnection.Visible)
                return;

            CPrestoConnection pCurrentConnection = null;
            if (CPrestoConv.Instance.Target != null)
            {
                // The target is cloned before the dialog opens so the result can be compared with
                // a snapshot taken before any edits, not with an object the editor may change.
                pCurrentConnection = (CPrestoConnection)CPrestoConv.Instance.Target.Clone();
                editConnection.SetSelected(pCurrentConnection.sName);
            }
            // Edits made while the dialog is open rebuild the combo through
            // ReloadConnectionComboBox.
            editConnection.ConnectionModified += ReloadConnectionComboBox;
            if (await editConnection.ShowDialogAsync() == DialogResult.OK)
            {
                LoadConnectionComboBox();

                CPrestoConnection pNewConn = editConnection.pLastModifiedConn;
                if (pNewConn != null)
                {
                    // An active session either refreshes in place or reconnects. With no active
                    // session, the modified connection becomes the default and a new connection is
                    // started.
                    if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE)
                    {
                        // Refreshes in place only when the edited connection equals the pre-edit
                        // snapshot and is still the default. In that case only ContentsURL is
                        // copied onto the live target before the home page reloads.
                        if (pNewConn.Equals(pCurrentConnection) && CConnectionList.Connections.DefaultConnection == pNewConn.UniqueId)
                        {
                            // Update URL because that is the only thing changing right now
                            CPrestoConv.Instance.Target.ContentsURL = pNewConn.ContentsURL;
                            await SetDefaultMode();
                            OnEnvironmentChange();
                            await ShowHomeUrl();
                        }
                        else
                        {
                            // Any other change to the active session, such as editing a different
                            // connection, reconnects by name.
                            await ReconnectConversation(pNewConn.sName);
                        }
                    }
                    else
                    {
                        CConnectionList.Connections.SetDefaultConnection(pNewConn);
                        await InitializeConnection(pNewConn.sName);
                    }
                }
            }
        }
        /// <summary>
        /// Uses the name of the connection selected in the combo, or null when nothing is selected,
        /// and returns the result of the named overload.
        /// </summary>
        private async Task<bool> InitializeConnection()
        {
            LoadConnectionComboBox();
            string sConnection = null;
            CPrestoConnection pConn;
            if (connectionToolStripComboBox.SelectedItem != null)
            {
                pConn = (CPrestoConnection)((CComboBoxItem)connectionToolStripComboBox.SelectedItem).Tag;
                sConnection = pConn.sName;
            }
            if (!await InitializeConnection(sConnection))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Loads the built-in palette from the "Visual Editor" folder next to the executable, then
        /// layers the user's palette from the application data folder on top.
        /// </summary>
        private void LoadPalette()
        {
            Trace.Write("\r\n[" + DateTime.Now.ToString("HH:mm:ss:fff") + "]: LoadPalette Start");
            m_Palette.Clear();
            System.IO.FileInfo exeFileInfo = new System.IO.FileInfo(Application.ExecutablePath);
            // If the built-in palette fails to load, the user palette is not loaded either, and
            // the IDE continues without the palette.
            if (!m_Palette.LoadPalette(exeFileInfo.Directory.FullName + "\\Visual Editor\\palette.xml"))
            {
                MessageBox.Show("Failed to enable Palette feature, please contact Customer Support for assistance.\n\nPlease note that IDE will continue to work.", "Load Palette Error");
                return;
            }
            // The return value is ignored here, so a missing or invalid user palette is passed
            // over silently.
            m_Palette.LoadPalette(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ESDI\\Presto\\palette.xml");
            Trace.Write("\r\n[" + DateTime.Now.ToString("HH:mm:ss:fff") + "]: LoadPalette End");
        }
        /// <summary>
        /// The mode must be set from the current display mode before the palette is pushed into
        /// ElementProperties and the palette form.
        /// </summary>
        private async Task RefreshPalette()
        {
            await UpdatePaletteMode();
            await m_Forms.ElementProperties.LoadPalette(m_Palette);
            m_Forms.Palette.LoadPalette(m_Palette);
        }
        private async Task UpdatePaletteMode()
        {
            string sMode = await GetDisplayMode();
            m_Palette.SetMode(sMode);
        }
        /// <summary>
        /// Prompts for credentials and starts the connect. Returns false only when no connections
        /// exist or the login is cancelled; otherwise returns true once ConnectToTarget has
        /// finished, whether or not the connection succeeded.
        /// </summary>
        private async Task<bool> InitializeConnection(string server)
        {
            HideLoadingDialog();
            // This flag marks a connect in progress. It is cleared on the early returns here and
            // at the end of ConnectToTargetComplete.
            m_bInInitializeConnection = true;

            // A server name is reported only when one was given; a null name returns false without
            // a message.
            if (CConnectionList.IsEmpty)
            {
                if (server != null)
                    await MessageBoxAsync.Show(Handle, "Server '" + server + "' is not configured!", "Presto", MessageBoxButtons.OK, MessageBoxIcon.None);
                //validate Presto.IDE.exe.config ,when application loading ,connection.xml not in right place,This message need to show.
                m_bInInitializeConnection = false;
                return false;
            }

            CPrestoConnection pNewConn;
            // The lookup result, which is null for an unknown or null name, only decides which
            // connection the login dialog preselects.
            pNewConn = CConnectionList.GetConnectionByName(server);
            // The UI is put into its not-loaded state (admin commands, logs and properties
            // disabled) before the login prompt appears.
            await SetSessionLoaded(false);
            // A Win32Exception from the login step is reported by ExodusLaunchError, which marks a
            // startup error and exits the application.
            try
            {
                pNewConn = await PromptForLogin(pNewConn);
            }
            catch (Win32Exception ex)
            {
                ExodusLaunchError(ex);
            }            
            // A null connection means the login was cancelled or named an unknown connection.
            if (pNewConn == null)
            {
                m_bInInitializeConnection = false;
                return false;
            }
            ShowLoadingDialog();

            m_LoadingTimeOut = false;
            // IDEWaitTimeOut is in seconds and Decimal.ToInt32 truncates toward zero, so 30 gives
            // 30000 ms and 2.9 gives 2000 ms.
            m_LoadingTimer.Interval = Decimal.ToInt32(CIdeConfigManager.LoadedConfig.IDEWaitTimeOut) * 1000;
            m_LoadingTimer.Tick += new EventHandler(OnLoadingTimeOut);
            m_LoadingTimer.Start();

            await ConnectToTarget(pNewConn);


            return true;
        }

        /// <summary>
        /// Shows the exception message and sets m_bStartupError, so PrepareForFormClosing skips its
        /// teardown during the exit that follows.
        /// </summary>
        private void ExodusLaunchError(Win32Exception ex)
        {
            MessageBox.Show("There was an error launching Exodus.\nPlease reinstall Presto, or contact technical support.\n\nError: " + ex.Message);
            m_bStartupError = true;
            Application.Exit();
        }

        /// <summary>
        /// Fires once, because the timer is stopped first. It acts only if the loading dialog is
        /// still visible, re-enabling the settings menu and tabs and setting m_LoadingTimeOut.
        /// </summary>
        private void OnLoadingTimeOut(object sender, EventArgs e)
        {
            m_LoadingTimer.Stop();
            if (m_loadingDlg.Visible)
            {
                Cursor = Cursors.Default;
                MessageBox.Show("The IDE timed out loading the specified environment.\nPlease ensure the server instance is running.\nPlease contact technical support for further assistance.");
                Activate();

                settingsContainerToolStripMenuItem.Enabled = true;

                m_LoadingTimeOut = true;

                tabControlMain.Enabled = true;
                HideLoadingDialog();
            }
        }

        /// <summary>
        /// Shows the login dialog preselected on Target's name, or on an empty name when Target is
        /// null. Returns the connection named in the dialog, with profile and password stored on
        /// it, or null.
        /// </summary>
        private async Task<CPrestoConnection> PromptForLogin(CPrestoConnection Target)
        {
            CLoginForm LoginDialog = new CLoginForm();
            // Changes the user makes to the connection list inside the login dialog rebuild the
            // toolbar combo.
            LoginDialog.ConnectionsListModifiedEvent += new CLoginForm.ConnectionsListModifiedHandler(ReloadConnectionComboBox);
            string sConn;
            if (Target != null)
                sConn = Target.sName;
            else
                sConn = string.Empty;
            CLoginForm.LoginCredentials loginCredentials = await LoginDialog.PromptLogin(sConn);

            //Must printout "\r\n" before "[" so that it can tell the output log from different launch clearly.
            Trace.Write("\r\n[" + DateTime.Now.ToString("HH:mm:ss:fff") + "]: Login Started");

            // An empty connection name from the dialog is treated as cancel and leads to a null
            // result.
            if (loginCredentials.ConnectionName != string.Empty)
            {
                Target = CConnectionList.GetConnectionByName(loginCredentials.ConnectionName);
                if (Target != null)
                {

                    // The credentials are written onto the shared object from CConnectionList, not
                    // onto a copy, so ConnectToTargetComplete can clear them again after a failed
                    // login.
                    Target.sProfile = loginCredentials.Profile;
                    Target.sPassword = loginCredentials.Password;
                    return Target;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks for a .p12 file named after the connection under the user's certs folder. Returns
        /// false only when such a file exists but fails to load.
        /// </summary>
        private bool InitializeClientSslCertificate(CPrestoConnection Target)
        {
            // For a connection named "Dev", the file looked for is "Dev.p12" in that folder; it is
            // loaded with an empty password.
            String sCertFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\ESDI\Presto\certs\" + Target.sName + @".p12";
            // When no file exists the certificate is cleared, so a certificate set for an earlier
            // connection is not carried over to this one.
            if (File.Exists(sCertFile))
            {
                string sMessage = "";
                if (!HelperClasses.CPrestoWebClient.SetCertificate(sCertFile, "", ref sMessage))
                {
                    MessageBox.Show("There was an error loading the specified Client Certificate:\n" + sMessage + "\nPlease contact technical support for assistance.");
                    return false;
                }
            }
            else
                HelperClasses.CPrestoWebClient.ClearCertificate();
            return true;
        }

        /// <summary>
        /// The blocking connect runs on the thread pool. Because the await resumes on the UI
        /// context, ConnectToTargetComplete runs on the UI thread.
        /// </summary>
        private async Task ConnectToTarget(CPrestoConnection Target)
        {
            Trace.Write("\r\n[" + DateTime.Now.ToString("HH:mm:ss:fff") + "]: ConnectToTarget");
            // The wait cursor set here is reset on the certificate failure path below and in the
            // failure branches of ConnectToTargetComplete.
            Cursor = Cursors.WaitCursor;
            if (!InitializeClientSslCertificate(Target))
            {
                Cursor = Cursors.Default;
                return;
            }
            // LogCommunication and ExodusTimeOut come from the loaded IDE config. The false
            // argument is passed through as given.
            await Task.Factory.StartNew(() =>
            {
                CPrestoConv.Instance.ConnectToTarget(Target, false, CIdeConfigManager.LoadedConfig.LogCommunication, CIdeConfigManager.LoadedConfig.ExodusTimeOut);
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default
            );
            await ConnectToTargetComplete();
        }

        /// <summary>
        /// Decides what happens after a connect from CPrestoConv's Status and sLastCommError.
        /// Credential or version failures re-prompt, connection errors reopen the editor, and
        /// ACTIVE shows the home page.
        /// </summary>
        private async Task ConnectToTargetComplete()
        {
            Trace.Write("\r\n[" + DateTime.Now.ToString("HH:mm:ss:fff") + "]: ConnectToTargetComplete Start");
            // Bad credentials and LEVELCHECK share the cleanup below; only the message shown
            // differs between them.
            if (CPrestoConv.Instance.Status == EPrestoConvStatus.BAD_USRPASS || CPrestoConv.Instance.Status == EPrestoConvStatus.LEVELCHECK)
            {
                if (CPrestoConv.Instance.Status == EPrestoConvStatus.BAD_USRPASS)
                {
                    await MessageBoxAsync.Show(Handle, CPrestoConv.Instance.sLastCommError, "Invalid Credentials", MessageBoxButtons.OK, MessageBoxIcon.None);
                }
                else
                {
                    using (VersionErrorForm ErrorForm = new VersionErrorForm(CPrestoConv.Instance.sLastCommError))
                    {
                        DialogResult result = await ErrorForm.ShowDialogAsync();
                    }
                }

                // The target is removed from the stored connection map, so it is not reused on the
                // next attempt.
                CExodusMap ExodusMap = new CExodusMap();
                ExodusMap.UpdateConnections();
                ExodusMap.Remove(CPrestoConv.Instance.Target);
                ExodusMap.StoreConnections();
                ExodusMap.Dispose();

                // The stored profile and password are blanked before the login prompt is shown
                // again.
                if (CPrestoConv.Instance.Target != null)
                {
                    CPrestoConv.Instance.Target.sProfile = string.Empty;
                    CPrestoConv.Instance.Target.sPassword = string.Empty;
                }
                // The conversation is closed and InitializeConnection is called with the same
                // name. This loops back to the login prompt until a connect succeeds or the user
                // cancels.
                if (CPrestoConv.Instance.Target != null)
                {
                    string sConn2 = CPrestoConv.Instance.Target.sName;
                    CPrestoConv.CloseConv();
                    await InitializeConnection(sConn2);
                }
                Cursor = Cursors.Default;
                return;
            }
            else if (CPrestoConv.Instance.Status == EPrestoConvStatus.CONN_ERROR)
            {
                // A connection error closes the conversation and opens the connections editor so
                // the settings can be corrected.
                Cursor = Cursors.Default;
                await MessageBoxAsync.Show(Handle, "Unable to connect to selected environment", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.None);
                CPrestoConv.CloseConv();
                await OnConfigConnections();
                HideLoadingDialog();
                return;
            }
            else if (CPrestoConv.Instance.sLastCommError != "" && CPrestoConv.Instance.Status != EPrestoConvStatus.ACTIVE && CPrestoConv.Instance.Status != EPrestoConvStatus.LEVELCHECK)
            {
                // Any other status that is not ACTIVE and comes with an error text is shown to the
                // user, then handled the same way as a connection error.
                Cursor = Cursors.Default;
                HideLoadingDialog();
                await MessageBoxAsync.Show(Handle, CPrestoConv.Instance.sLastCommError, "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.None);
                CPrestoConv.CloseConv();
                await OnConfigConnections();
                HideLoadingDialog();
                Cursor = Cursors.Default;
                return;
            }
            else if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE)
            {
                // A successful connection becomes the default and is saved before the home page
                // loads, so the same connection is selected on the next start.
                CConnectionList.Connections.DefaultConnection = CPrestoConv.Instance.Target.UniqueId;
                CConnectionList.SaveConnectionList();
                await ShowHomeUrl();
            }
            else
            {
                // A status with no error text that is not ACTIVE simply closes the conversation
                // without a message.
                CPrestoConv.CloseConv();
            }
            Trace.Write("\r\n[" + DateTime.Now.ToString("HH:mm:ss:fff") + "]: ConnectToTargetComplete End");
            // Reached only by the ACTIVE and final else branches; the earlier branches return
            // before this line.
            m_bInInitializeConnection = false;
        }

        //MainForm - CurrentPageLoaded
        private async Task SetSessionLoaded(bool bLoaded)
        {
            // Switches the UI between session-loaded and unloaded states and records
            // SessionLoaded. The current page is fetched first because both paths pass it to
            // EnableAdminCommands.
            CPrestoPanel pCurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
            if (bLoaded)
            {
                tabControlMain.Enabled = true;
                // Even while loaded, admin commands stay disabled when the settings tab is the
                // selected tab.
                if ((tabControlMain.SelectedTab != null) && (tabControlMain.SelectedTab.Name == "TabPageSettings"))
                {
                    EnableAdminCommands(pCurrentPage, false);
                }
                else
                {
                    EnableAdminCommands(pCurrentPage, true);
                }
                m_LogsToolStrip.EnableLogToolStrip();
                m_Forms.PageOptions.Enabled = true;
                m_Forms.ElementProperties.Enabled = true;
                connectionToolStripComboBox.Enabled = true;
            }
            else
            {
                EnableAdminCommands(pCurrentPage, false);
                await DisableMacroToolbar();
                DisableLogToolStrip(true);
                m_Forms.PageOptions.Enabled = false;
                m_Forms.ElementProperties.Enabled = false;
                if (m_ConsoleForm != null)
                    m_ConsoleForm.Clear();
                PageKeyText = "No Current Page";
                UpdateTitle();
                this.pageDescriptionToolStripTextBox.Enabled = false;
                this.pageDescriptionToolStripTextBox.Text = string.Empty;
            }
            // A new image list is built on every call. "mobile" is at index 0 and "pc" at index 1,
            // matching the indices SetTabImage assigns.
            this.tabControlMain.ImageList = new ImageList();
            this.tabControlMain.ImageList.Images.Add("mobile", Resources.mobile_icon);
            this.tabControlMain.ImageList.Images.Add("pc", Resources.pc_icon);

            SessionLoaded = bLoaded;
        }

        /// <summary>
        /// Only generic server file tabs are reloaded: the file is fetched again from the server by
        /// its path and replaces the tab's page. Other tab types are left as they are.
        /// </summary>
        void ReloadTabPage(TabPage Page)
        {
            CScintillaDocTab DocPage = Page as CScintillaDocTab;
            if (DocPage == null)
                return;

            if (DocPage is CScintillaGenDocTab)
            {
                string sFilePath = (DocPage as CScintillaGenDocTab).FilePath;
                CPrestoIfsFile GenPage = CPrestoConv.Instance.GetIfsFile(sFilePath);
                DocPage.SetPage(GenPage);
            }
        }
        /// <summary>
        /// Tabs that are not editor documents never report changes.
        /// </summary>
        bool HasChanges(TabPage Page)
        {
            CScintillaDocTab DocPage = Page as CScintillaDocTab;
            if (DocPage == null)
                return false;
            return DocPage.HasChanges();
        }

        /// <summary>
        /// Returns the open tab already showing PageToFind, or null if there is none. Tabs that are
        /// not editor documents are skipped.
        /// </summary>
        TabPage FindTabPage(CPrestoIfsFile PageToFind)
        {
            foreach (TabPage TabPage in tabControlMain.TabPages)
            {
                // A file whose Server differs from the current target's name matches no tab, so
                // files from another server always get a new tab.
                CScintillaDocTab DocPage = TabPage as CScintillaDocTab;
                if (DocPage == null)
                    continue;

                // check server first
                if (CPrestoConv.Instance.Target.sName.Equals(PageToFind.Server) == false)
                    continue;

                // server okay, now check customization
                if (PageToFind is CPrestoCustomHtmlPage)
                {
                    // Custom HTML pages match an HTML tab by customization number, not by path;
                    // JavaScript pages below use the same rule with JS tabs.
                    if (!(DocPage is CScintillaHTMLDocTab) || (DocPage as CScintillaHTMLDocTab).nCustomization != (PageToFind as CPrestoCustomHtmlPage).nCustomization)
                        continue;
                    return TabPage;
                }
                if (PageToFind is CPrestoJavascriptPage)
                {
                    if (!(DocPage is CScintillaJSDocTab) || (DocPage as CScintillaJSDocTab).nCustomization != (PageToFind as CPrestoJavascriptPage).nCustomization)
                        continue;
                    return TabPage;
                }
                if (PageToFind != null)
                {
                    // easy way
                    if (DocPage is CScintillaGenDocTab)
                    {
                        // Other files match a generic tab by exact FilePath.
                        if ((DocPage as CScintillaGenDocTab).FilePath != PageToFind.FilePath)
                            continue;
                        return TabPage;
                    }

                    // VisualDocument is a LocalDoc so need to check CScintillaLocalDocument
                    if (DocPage is CScintillaLocalDocTab)
                    {
                        // Local document tabs, which include the visual document, also match by
                        // FilePath.
                        if ((DocPage as CScintillaLocalDocTab).FilePath == PageToFind.FilePath)
                            return TabPage;
                    }

                }
            }
            return null;
        }

        /// <summary>
        /// Selecting an existing tab here is what keeps ShowPage from opening the same file twice.
        /// </summary>
        bool TryToSelectPage(CPrestoIfsFile PageToSelect)
        {
            TabPage FoundPage = FindTabPage(PageToSelect);
            if (FoundPage == null)
                return false;

            tabControlMain.SelectedTab = FoundPage;
            return true;
        }

        /// <summary>
        /// Picks the tab icon from a marker in the tab name. IndexOf must be greater than zero, so
        /// a marker at the very start of the name is not matched.
        /// </summary>
        private void SetTabImage(CScintillaDocTab TabPage)
        {
            // For example, "Home [Mobile]" has the marker at position 5 and gets the "mobile"
            // icon; a name with neither marker keeps its current image.
            if (TabPage.Name.IndexOf("[Mobile]") > 0) 
            {
                TabPage.ImageKey = "mobile";
                TabPage.ImageIndex = 0;
            }
            else if (TabPage.Name.IndexOf("[Default]") > 0)
            {
                TabPage.ImageKey = "pc";
                TabPage.ImageIndex = 1;
            }
        }

        /// <summary>
        /// Opens PageToShow in an editor tab, or selects the tab already showing it, and records it
        /// in the MRU list. Returns false when the conversation is not ACTIVE.
        /// </summary>
        public bool ShowPage(CPrestoIfsFile PageToShow)
        {
            if (CPrestoConv.Instance.Status != EPrestoConvStatus.ACTIVE)
                return false;

            CScintillaDocTab Page = null;

            // An empty description is replaced by the file name before the tab lookup, and this
            // replacement is kept on the file object.
            if (PageToShow.Description == string.Empty)
                PageToShow.Description = PageToShow.FileName;
            // An existing tab is selected and returned without adding another MRU entry.
            if (TryToSelectPage(PageToShow))
                return true;

            // The customization number stays 0 for generic files; custom HTML and JavaScript pages
            // supply their own, and it is stored with the MRU entry.
            int nCust = 0;
            if (PageToShow is CPrestoCustomHtmlPage)
            {
                Page = new CScintillaHTMLDocTab(PageToShow as CPrestoCustomHtmlPage);
                nCust = (PageToShow as CPrestoCustomHtmlPage).nCustomization;
                SetTabImage(Page);
            }
            else if (PageToShow is CPrestoJavascriptPage)
            {
                Page = new CScintillaJSDocTab((PageToShow as CPrestoJavascriptPage));
                nCust = (PageToShow as CPrestoJavascriptPage).nCustomization;
                SetTabImage(Page);
            }
            else if (PageToShow != null)
            {
                Page = new CScintillaGenDocTab(PageToShow);
            }
            // Each new tab reports its saves to FileSaved.
            Page.DocumentSaved += new CScintillaDocTab.DocumentSavedHandler(FileSaved);
            tabControlMain.TabPages.Add(Page);
            // Form shortcuts are added to the editor only when a main menu strip exists.
            if (MainMenuStrip != null)
                Page.ScintillaBox.AddShortcuts(this);

            // Don't allow shortcut pass thru!
            // Because un-adding cuts off File->Save and Find/Replace!
            Keys key = Keys.LButton | Keys.Back | Keys.Control;
            Page.ScintillaBox.AddCommandKey(key);
            key = Keys.F4 | Keys.Alt;
            Page.ScintillaBox.AddCommandKey(key);
            Page.ScintillaBox.ClearCommandKeys();

            // brand new!
            AddPageInWindowsMenuStrip(Page);

            tabControlMain.SelectedTab = Page;

            // add to Mru
            Mru.EEntryType eType = Mru.EEntryType.Generic;
            // Transformation pages open in a generic tab but are recorded as CustomTrans in the
            // MRU list.
            if (PageToShow is CPrestoCustomHtmlPage)
                eType = Mru.EEntryType.CustomHtml;
            else if (PageToShow is CPrestoJavascriptPage)
                eType = Mru.EEntryType.CustomJS;
            else if (PageToShow is CPrestoTransformationPage)
                eType = Mru.EEntryType.CustomTrans;
            string sDescription = PageToShow.Description;
            if (sDescription == null)
                sDescription = PageToShow.FileName;
            // The MRU entry is keyed by the current target's name, so recent files are kept per
            // server.
            Mru.GetInstance().AddFile(CPrestoConv.Instance.Target.sName, sDescription, PageToShow.FilePath, nCust, eType);
            UpdateMruMenu();

            return true;
        }
    }
}
