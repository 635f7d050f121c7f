/*
 * Lets a user view, create, edit, save and delete screen identities and their rectangular
 * identifiers for the current page, using an embedded WebView2 page as the visual screen editor.
 * Page-level identities, loaded by the page key, and global identities, loaded with key 0, are
 * shown in two tab list views. Selecting one loads its identifiers into the grid and into the page
 * script. Edits arrive from both sides: the row, column, width and height boxes drive
 * ValidateAndUpdateIdentifier, which asks the script to validate and compute content, while the
 * script calls back JS_UpdateIdentifier and JS_SetActiveIdentifier through the host object
 * attached on load. The flags m_bIdentityChanged and m_bIsNewIdentity track unsaved work, and
 * actions such as switching tabs, selecting another identity, adding one or closing pass through a
 * save-or-discard prompt first, while loadScreen must set m_bInitialized before identifiers are
 * pushed to the page.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

using Meldator.HelperClasses;
using Microsoft.Web.WebView2.Core;
using WebViewManager;

namespace Meldator
{
    [ComVisible(true)] // For IDE JS interop.
    public partial class IdentityEditorForm : Form
    {
        #region Members

        #region Events
        /// <summary>
        /// Signature for a parameterless closing notification; IdentitiesClosingEvent below is a
        /// plain public delegate field rather than an event, so holders assign or combine handlers
        /// with = or += directly.
        /// </summary>
        public delegate void IdentitiesClosingHandler();
        public IdentitiesClosingHandler IdentitiesClosingEvent;
        #endregion

        /// <summary>
        /// Id of the identity to keep selected across list reloads; LoadList selects the item with
        /// this id, and null means the identity matching the current page is selected instead.
        /// </summary>
        private CPageID m_SelectedIdentityPageId;
        /// <summary>
        /// Identities shown in the two list views; LoadIdentityList replaces it and AddIdentity
        /// appends new ones.
        /// </summary>
        private List<Identity> m_Identities;
        /// <summary>
        /// Working copy of the selected identity's identifiers; the grid is bound to it, the page
        /// script mirrors it, and SaveIdentity writes each entry back in order.
        /// </summary>
        private List<Identifier> m_Identifiers;
        /// <summary>
        /// Identifiers already stored on the server that the user removed; they are deleted only
        /// when the identity is saved, after which this list is cleared.
        /// </summary>
        private List<Identifier> m_DeleteIdentifiers;
        /// <summary>
        /// True while LoadIdentityList rebuilds the lists, so the tab-change handler only records
        /// the index and neither prompts nor reloads.
        /// </summary>
        private bool m_bLoadingList;
        /// <summary>
        /// Set once loadScreen has loaded the screen; the JS callbacks clear it briefly so that
        /// text box changes they cause do not re-run ValidateAndUpdateIdentifier.
        /// </summary>
        private bool m_bInitialized;
        /// <summary>
        /// When true LoadIdentityList fills both tab lists; when false only the list of the
        /// currently selected tab is loaded.
        /// </summary>
        private bool m_bAllowTabSelection;
        /// <summary>
        /// Page mode handed to every Identity created by the add buttons.
        /// </summary>
        public string m_sPageMode;
        /// <summary>
        /// Identity whose identifiers are being edited; SaveIdentifier, CheckForCollision and the
        /// delete handler all need it set.
        /// </summary>
        private Identity m_SelectedIdentity;
        private Identifier m_SelectedIdentifier;
        /// <summary>
        /// Highest numeric suffix among the identifier names, e.g. 3 for ID1 and ID3; AddIdentifier
        /// increments it so the next identifier is named ID4.
        /// </summary>
        private int m_nLastIdentifierId;
        /// <summary>
        /// True from AddIdentity until the identity is saved, discarded or its description typed
        /// over; while set, selecting the identity skips the server load and identifier content is
        /// copied into the description.
        /// </summary>
        private bool m_bIsNewIdentity;
        /// <summary>
        /// Unsaved-changes flag; when set, leaving the identity triggers the Yes/No/Cancel prompt.
        /// </summary>
        private bool m_bIdentityChanged;
        /// <summary>
        /// Description text captured on key down and compared on key up, so only a real edit marks
        /// the identity changed.
        /// </summary>
        private string m_sPreviousIdentityDescription;
        /// <summary>
        /// Last accepted tab index, restored when the user cancels the save prompt during a tab
        /// switch.
        /// </summary>
        private int m_nTabControlSelectedIndex;
        /// <summary>
        /// Set after a refused selection change so the following deselect and select events put the
        /// previous identity back instead of loading another.
        /// </summary>
        private bool m_bReselectingIdentity;
        /// <summary>
        /// Last accepted state of the page checkbox; used to undo a change when the prompt is
        /// cancelled and to ignore the event that undo raises.
        /// </summary>
        private bool m_bShowAllRelatedIdentitiesChecked;
        /// <summary>
        /// Same as above for the global checkbox.
        /// </summary>
        private bool m_bShowAllRelatedGlobalIdentitiesChecked;

        /// <summary>
        /// Supplies the 80- and 132-column detection hash lists sent to the page.
        /// </summary>
        private CEnvConfiguration m_EnvConfiguration;

        /// <summary>
        /// Main form: source of session events, receiver of page key presses, and owner of the
        /// title that is refreshed after saves and deletes.
        /// </summary>
        private CMainForm m_Parent;

        /// <summary>
        /// Page being edited, set through SetCurrentPage; most actions return early while it is
        /// null.
        /// </summary>
        private CPrestoPanel m_CurrentPage;

        /// <summary>
        /// Wraps the embedded WebView2 for script calls and host settings.
        /// </summary>
        private CWebViewManager m_WebViewManager;
        /// <summary>
        /// Routes JSON messages posted by the page to handlers registered by message name.
        /// </summary>
        private CWebMessageHandler m_WebMessageHandler;

        #endregion

        #region Properties

        /// <summary>
        /// Window bounds of the screen; replaced from the browser's detected window or from saved
        /// identity details, and the source of the row and column offsets.
        /// </summary>
        public CPanelWindowSettings WindowSettings { set; get; }
        /// <summary>
        /// Screen text currently shown; loadScreen rebuilds it from the current page so a matched
        /// identity can reuse it.
        /// </summary>
        public string m_sRawScreen { set; get; }
        #endregion
        #region Constructors

        /// <summary>
        /// Wires the parent's session events, builds the web view manager and message handler, and
        /// shows the page tab only when the panel identities option is on; the global tab stays in
        /// place either way.
        /// </summary>
        public IdentityEditorForm(CMainForm ParentForm, string sScreenData, CPanelWindowSettings Window, string sPageMode)
        {
            InitializeComponent();
            m_sRawScreen = sScreenData;
            WindowSettings = Window;
            m_sPageMode = sPageMode;
            m_Parent = ParentForm;
            m_SelectedIdentityPageId = null;
            m_SelectedIdentifier = null;
            m_Identities = new List<Identity>();
            m_Identifiers = new List<Identifier>();
            m_DeleteIdentifiers = new List<Identifier>();
            // Ending the parent's browser session disables the whole form; reloading it enables
            // the form again.
            m_Parent.EndBrowserSession += new CMainForm.EndSessionHandler(EndBrowserSession);
            m_Parent.ReloadBrowserSession += new CMainForm.ReloadSessionHandler(ReloadBrowserSession);
            m_bLoadingList = false;
            m_bInitialized = false;
            m_bAllowTabSelection = false;
            m_bIsNewIdentity = false;
            m_bIdentityChanged = false;
            m_sPreviousIdentityDescription = string.Empty;
            m_nTabControlSelectedIndex = 0;
            m_bReselectingIdentity = false;
            m_bShowAllRelatedIdentitiesChecked = false;
            m_bShowAllRelatedGlobalIdentitiesChecked = false;
            m_CurrentPage = null;
            m_EnvConfiguration = new CEnvConfiguration(null);

            // Zero margin lets the browser fill its split panel edge to edge.
            webViewEditIdentity.Margin = new Padding(0);

            m_WebViewManager = new CWebViewManager(webViewEditIdentity, null);
            m_WebMessageHandler = new CWebMessageHandler(
                m_WebViewManager,
                new CJsonMessageHandlers(),
                new CWebMessageErrorHandler(m_WebViewManager));
            // keydown messages posted by the page are handed to the main form's key handler.
            m_WebMessageHandler.JsonMessageHandlers.Add("keydown", m_Parent.WebBrowser_KeyDownMessage);

            // Busy cursor stays until loadScreen sets the default cursor at its end.
            Cursor.Current = Cursors.AppStarting;

            // The loaded configuration decides whether the page-level tab is present.
            if (CIdeConfigManager.LoadedConfig.PanelIdentities)
            {
                AddPanelIdentities();
            }
            else
            {
                RemovePanelIdentities();
            }
        }

        #endregion

        /// <summary>
        /// loadScreen and LoadIdentityList read this page; without it loadScreen shows an empty
        /// screen and LoadIdentityList returns false.
        /// </summary>
        public void SetCurrentPage(CPrestoPanel CurrentPage)
        {
            m_CurrentPage = CurrentPage;
        }

        /// <summary>
        /// Adds the page tab only when absent, so repeated calls never duplicate it; Controls.Add
        /// appends it after the tabs already present.
        /// </summary>
        public void AddPanelIdentities()
        {
            if (!tabControlIdentities.Controls.Contains(tabPagePage))
            {
                tabControlIdentities.Controls.Add(tabPagePage);
            }
        }

        /// <summary>
        /// Removes the page tab if present; code that reads tab names then sees only the global
        /// tab.
        /// </summary>
        public void RemovePanelIdentities()
        {
            if (tabControlIdentities.Controls.Contains(tabPagePage))
            {
                tabControlIdentities.Controls.Remove(tabPagePage);
            }
        }

        /// <summary>
        /// Runs after the local editor page finishes loading: page mouse clicks are routed to
        /// OnDOMMouseClickMessage, then the screen is loaded into the editor.
        /// </summary>
        private async void webViewEditIdentity_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            m_WebMessageHandler.JsonMessageHandlers.Add("mouseclick", OnDOMMouseClickMessage);

            await loadScreen();
        }

        /// <summary>
        /// The page posts a mouseclick message for clicks inside the browser; the parent's open
        /// drop-down menus are closed in response.
        /// </summary>
        private void OnDOMMouseClickMessage(object sender, string sMessage)
        {
            m_Parent.HideMenuDropDowns();
        }

        /// <summary>
        /// Resets the editor, sends it the current page's screen, picks detection settings by
        /// screen width, applies window offsets and fields, then marks the form initialized and
        /// reloads the identity list. The order matters: m_bInitialized must be true before
        /// LoadBrowserIdentifiers, which otherwise does nothing.
        /// </summary>
        public async Task loadScreen()
        {
            await RunScript("ResetScreen");

            // Load the screen.
            m_sRawScreen = "";

            if (m_CurrentPage != null)
            {
                // The raw screen is formatted with the page's screen width before it is sent to
                // the script as SetData.
                m_sRawScreen = TextHelpers.AddLinesToRawScreen(m_CurrentPage.Options.ScreenWidth, m_CurrentPage.Options.RawScreen);
            }

            await RunScript("SetData", m_sRawScreen);

            // Show detected areas.
            object ScreenSize = await CPrestoWebBrowser.InvokePrestoScript("GetScreenSize");
            // The size comes back as an object; only a value whose text is "132" selects the
            // 132-column hash list, and anything else, including null, uses the 80-column list.
            if (ScreenSize != null && ScreenSize.ToString() == "132")
            {
                await RunScript("Ide_SetDetectionSettings", CJSONSerializer.ToJSON(m_EnvConfiguration.HashList132));
            }
            else
            {
                await RunScript("Ide_SetDetectionSettings", CJSONSerializer.ToJSON(m_EnvConfiguration.HashList80));
            }

            // Offsets stay 0 unless the screen is a window; they shift field positions into
            // window-relative coordinates for Ide_SetFields.
            int nRowOffset = 0;
            int nColOffset = 0;

            // Both window flags are read through CPrestoWebBrowser, separately from this form's
            // own web view manager.
            bool bIsWindow = Convert.ToBoolean(await CPrestoWebBrowser.GetJsVariable("m_bIsWindow"));

            bool bIsDetectedWindow = Convert.ToBoolean(await CPrestoWebBrowser.InvokePrestoScript("IsDetectedWindow"));

            if (bIsWindow)
            {
                String sWindowDetails = await CPrestoWebBrowser.GetJsVariable("DetectedWindow") as String;
                // FromXml may yield null, in which case both offsets stay 0 and no window
                // container is built.
                WindowSettings = CPanelWindowSettings.FromXml(sWindowDetails);

                if (WindowSettings != null)
                {
                    // Window coordinates are 1-based, so startrow 5 and startcol 10 give offsets 4
                    // and 9.
                    nRowOffset = WindowSettings.startrow - 1;
                    nColOffset = WindowSettings.startcol - 1;

                    // Only a window detected on this screen also gets a container and its own
                    // detection lines in the editor.
                    if (bIsDetectedWindow)
                    {
                        await this.SetWindowContainer();
                        await this.SetBrowserWindowDetectionValues(WindowSettings);
                    }
                }
            }

            // Detection areas are made read-only in the editor.
            await m_WebViewManager.InvokeScript("Ide_SetDetectionEditable", false);

            string sScreenFields = await CPrestoWebBrowser.GetJsVariable("sScreenFields") as string;

            // An empty field string skips Ide_SetFields; otherwise the fields are set with the
            // screen size and the offsets computed above.
            if (sScreenFields != string.Empty)
            {
                await RunScript("Ide_SetFields", sScreenFields, ScreenSize, nRowOffset, nColOffset);
            }

            // Reapplies detection-area visibility after the reset if the user had turned it on.
            await ShowPanelDetectionAreas();

            // Set before the list reload and identifier push because LoadBrowserIdentifiers and
            // ValidateAndUpdateIdentifier do nothing until it is true.
            m_bInitialized = true;

            LoadIdentityList();

            await LoadBrowserIdentifiers(m_Identifiers);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Uses the window's top and bottom rows, each spanning startcol to endcol, as the two
        /// detection lines; e.g. a window from row 3 to row 12 over columns 5 to 40 yields hashes
        /// (3,5,40) and (12,5,40). This replaces the width-based hash list sent earlier by
        /// loadScreen, then the panel description is placed on the top row and the detection areas
        /// are hidden.
        /// </summary>
        private async Task SetBrowserWindowDetectionValues(CPanelWindowSettings WindowDetail)
        {
            List<CHashIdentifier> hashlist = new List<CHashIdentifier>();
            hashlist.Add(new CHashIdentifier(WindowDetail.startrow.ToString(), WindowDetail.startcol.ToString(), WindowDetail.endcol.ToString()));
            hashlist.Add(new CHashIdentifier(WindowDetail.endrow.ToString(), WindowDetail.startcol.ToString(), WindowDetail.endcol.ToString()));

            await m_WebViewManager.InvokeScript("Ide_SetDetectionSettings", CJSONSerializer.ToJSON(hashlist));

            await m_WebViewManager.InvokeScript(
                "Ide_SetPanelDescriptionSettings",
                WindowDetail.startrow.ToString(),
                WindowDetail.startcol.ToString(),
                WindowDetail.endcol.ToString());

            await m_WebViewManager.InvokeScript("HidePanelDetectionAreas");
        }

        /// <summary>
        /// Invokes a page function and treats any non-empty string result as an error message: it
        /// is shown in a message box and false is returned. Null, non-string and empty results
        /// count as success. parms is null only when a caller passes null explicitly;
        /// RunScript(name) arrives as an empty array.
        /// </summary>
        private async Task<bool> RunScript(string functionName, params object[] parms)
        {
            object result;
            if (parms == null)
            {
                result = await m_WebViewManager.InvokeScript(functionName);
            }
            else
            {
                result = await m_WebViewManager.InvokeScript(functionName, parms);
            }
            string ret = result as string;
            if (ret != null && ret.Length > 0)
            {
                await MessageBoxAsync.Show(Handle, ret, "Presto");
                return false;
            }
            return true;
        }

        private bool ValidateIdentityInput()
        {
            return true;
        }

        /// <summary>
        /// Serializes the current WindowSettings with JavaScriptSerializer and asks the page to
        /// build the window frame, so callers set WindowSettings first.
        /// </summary>
        public async Task SetWindowContainer()
        {
            JavaScriptSerializer js = new JavaScriptSerializer();

            string sWindowSettingsJson = js.Serialize(WindowSettings);

            await RunScript("CreateWindowContainer", sWindowSettingsJson);
        }


        /// <summary>
        /// Clearing the remembered id makes the next LoadList select the identity that matches the
        /// current page.
        /// </summary>
        public void ResetSelectedIdentity()
        {
            m_SelectedIdentityPageId = null;
        }


        /// <summary>
        /// Copies the identifier's content into the grid row with the same name and its geometry
        /// into the four text boxes. Setting those boxes raises TextChanged, which re-runs
        /// ValidateAndUpdateIdentifier unless m_bInitialized is false, as the JS callbacks arrange.
        /// </summary>
        public void SetUiFromIdentifier(Identifier Ident)
        {
            // Change the grid name.
            foreach (DataGridViewRow row in dataGridViewIdentifiers.Rows)
            {
                Identifier ident = (Identifier)row.DataBoundItem;
                if (ident.sName == Ident.sName)
                {
                    ident.sContent = Ident.sContent;
                    // The bound object is edited in place, so the row is invalidated to make the
                    // grid repaint it.
                    dataGridViewIdentifiers.InvalidateRow(row.Index);
                    break;
                }
            }
            textRow.Text = Ident.nStartRow.ToString();
            textHeight.Text = Ident.nHeight.ToString();
            textColumn.Text = Ident.nStartColumn.ToString();
            textWidth.Text = Ident.nWidth.ToString();
            // The value box shows the content wrapped to the identifier's width.
            SetValueText(Ident.sContent, Ident.nWidth);
        }

        /// <summary>
        /// Selects the grid row by name; a row that is already selected is left alone, which avoids
        /// raising SelectionChanged again.
        /// </summary>
        public void SetActiveIdentifier(Identifier Ident)
        {
            // Select the correct row.
            foreach (DataGridViewRow row in dataGridViewIdentifiers.Rows)
            {
                Identifier ident = (Identifier)row.DataBoundItem;
                if (ident.sName == Ident.sName)
                {
                    if (row.Selected)
                    {
                        break;
                    }
                    dataGridViewIdentifiers.ClearSelection();
                    row.Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// The selected tab's name decides the list: the page tab gives the page list and any other
        /// tab gives the global list.
        /// </summary>
        private ListView GetIdentitiesListView()
        {
            ListView listIdentities = null;
            if (tabControlIdentities.SelectedTab.Name == "tabPagePage")
            {
                listIdentities = this.listIdentities;
            }
            else
            {
                listIdentities = this.listGlobalIdentities;
            }

            return listIdentities;
        }

        /// <summary>
        /// Returns false without saving when CPrestoConv.Instance is not ACTIVE or no identity is
        /// selected. The identifier is rebuilt from the arguments and saved against
        /// m_SelectedIdentity; after a successful save the server is asked for identity collisions.
        /// </summary>
        public async Task<bool> SaveIdentifier(string idName, int startRow, int startCol, int width, int height, string content)
        {
            // Save the identifier.
            if (CPrestoConv.Instance.Status != EPrestoConvStatus.ACTIVE || m_SelectedIdentity == null)
            {
                // There was an error logging in so just return.
                return false;
            }

            Identifier ident = new Identifier();
            ident.sName = idName;
            ident.nStartRow = startRow;
            ident.nStartColumn = startCol;
            ident.nWidth = width;
            ident.nHeight = height;
            ident.sContent = content;

            if (!CPrestoConv.Instance.SaveIdentifier(m_SelectedIdentity, ident))
            {
                return false;
            }

            await this.CheckForCollision();

            return true;
        }

        /// <summary>
        /// Sends task checkidentitycollision with the selected identity's key and sequence. The
        /// root element's text becomes the alert, so an empty reply or a document without a root
        /// clears it; a request failure is reported in a message box. m_SelectedIdentity must be
        /// set.
        /// </summary>
        public async Task CheckForCollision()
        {
            NameValueCollection parms = new NameValueCollection();
            parms.Add("task", "checkidentitycollision");
            parms.Add("key", m_SelectedIdentity.Id.sKey);
            parms.Add("sequence", m_SelectedIdentity.Id.sSequence);
            string sMessage = string.Empty;
            try
            {
                XDocument Doc = await PrestoWebRequest.GetXDocument(parms, true);

                if (Doc.Root != null)
                {
                    sMessage = Doc.Root.Value;
                }

                ShowAlert(sMessage);
            }
            catch (Exception ex)
            {
                await MessageBoxAsync.Show(Handle, "Error getting data from server: " + ex.Message, "Presto");
            }
        }

        /// <summary>
        /// The remembered id is used by the next LoadIdentityList to pick the item to select.
        /// </summary>
        public void SetSelectedIdentity(CPageID PageIdentity)
        {
            m_SelectedIdentityPageId = PageIdentity;
        }

        /// <summary>
        /// Clear the list views and reload them from the database.
        /// </summary>
        public bool LoadIdentityList()
        {
            // Keeps the tab-change handler passive while the lists are rebuilt.
            m_bLoadingList = true;

            m_SelectedIdentity = null;
            dataGridViewIdentifiers.DataSource = null;

            listIdentities.Items.Clear();
            listIdentities.Columns.Clear();
            // A single Description column sized to the list's current client width; the Layout
            // handlers widen it to fit content later.
            listIdentities.Columns.Add("Description", listIdentities.ClientRectangle.Width);

            listGlobalIdentities.Items.Clear();
            listGlobalIdentities.Columns.Clear();
            listGlobalIdentities.Columns.Add("Description", listGlobalIdentities.ClientRectangle.Width);
            
            m_Identities = new List<Identity>();
            m_Identifiers = new List<Identifier>();
            m_DeleteIdentifiers = new List<Identifier>();

            // Save stays disabled until a selection or an edit enables it again.
            buttonSave.Enabled = false;

            bool bResults = true;

            bool bAnyIdentityMatched = false;

            // Disabling also blanks every box and clears the identifiers shown in the page.
            EnableInputs(false);

            // Without a page the lists stay empty and false is returned.
            if (m_CurrentPage == null)
            {
                return false;
            }
            CPageID PageID = m_CurrentPage.PageID;

            if (bResults)
            {
                // Page-level identities exist only for a non-zero key; on a global page (key 0)
                // only the global list is loaded.
                if (PageID.nKey != 0)
                {
                    // The page list is loaded when both lists are wanted or when the page tab is
                    // current; Controls is indexed by SelectedIndex to find the current tab.
                    if (m_bAllowTabSelection || tabControlIdentities.Controls[tabControlIdentities.SelectedIndex].Name == "tabPagePage")
                    {
                        // For pages.
                        bResults = LoadList(PageID.nKey, checkBoxShowAllRelatedIdentities.Checked, listIdentities, PageID, ref bAnyIdentityMatched);
                        // Delete is enabled only when LoadList selected an item in this list, and
                        // disabled otherwise.
                        if (bResults && bAnyIdentityMatched)
                        {
                            buttonDeleteIdentity.Enabled = true;
                        }
                        if (!bAnyIdentityMatched)
                        {
                            buttonDeleteIdentity.Enabled = false;
                        }
                    }
                }
            }

            bool bGlobalIdentitySelected = false;

            // Global identities are fetched with key 0.
            if (m_bAllowTabSelection || tabControlIdentities.Controls[tabControlIdentities.SelectedIndex].Name == "tabPageGlobal")
            {
                // For global identities.
                bResults = LoadList(0, checkBoxShowAllRelatedGlobalIdentities.Checked, listGlobalIdentities, PageID, ref bGlobalIdentitySelected);
                if (bResults && bGlobalIdentitySelected)
                {
                    buttonDeleteGlobalIdentity.Enabled = true;
                    // If editing a global page(key = 0), don't allow adding page-level identities
                    if (PageID.nKey == 0)
                    {
                        // With a global identity selected on a global page, page-level add, delete
                        // and checkbox are disabled.
                        EnablePageLevelControls(false);
                    }
                }
            }
            // When no global identity was selected the page checkbox is re-enabled, undoing an
            // earlier EnablePageLevelControls(false).
            if (!bGlobalIdentitySelected)
            {
                buttonDeleteGlobalIdentity.Enabled = false;
                checkBoxShowAllRelatedIdentities.Enabled = true;
            }

            // Both add buttons are enabled only when nothing was selected in either list;
            // otherwise they keep their earlier state.
            if (!bGlobalIdentitySelected && !bAnyIdentityMatched)
            {
                buttonAddIdentity.Enabled = true;
                buttonAddGlobalIdentity.Enabled = true;
            }
            m_bLoadingList = false;

            // The result reflects the last LoadList that ran.
            return bResults;
        }

        /// <summary>
        /// Page-tab add, delete and checkbox follow one flag, used when a global page or global
        /// identity is being edited.
        /// </summary>
        private void EnablePageLevelControls(bool bEnable)
        {
            buttonAddIdentity.Enabled = bEnable;
            buttonDeleteIdentity.Enabled = bEnable;
            checkBoxShowAllRelatedIdentities.Enabled = bEnable;
        }

        /// <summary>
        /// Fetches the identities for nKey and adds the ones to show: all of them when the checkbox
        /// is on, otherwise only the one equal to the current page id or to the remembered
        /// selection. The current page's identity is tagged Match. A remembered id decides the
        /// selection; with none, the matching item is selected. bIdentitySelected reports whether a
        /// selection was made, and a fetch error shows a box and returns false.
        /// </summary>
        public bool LoadList(int nKey, bool bShowAllRelatedIdentities, ListView listIdentities, CPageID PageID, ref bool bIdentitySelected)
        {
            bIdentitySelected = false;
            List<Identity> Idents;
            try
            {
                Idents = CPrestoConv.Instance.GetScreenIdentityList(nKey);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Presto");
                return false;
            }

            foreach (Identity Ident in Idents)
            {
                // CPageID values are compared with == both against the current page and against
                // the remembered selection.
                if (bShowAllRelatedIdentities || PageID == Ident.Id || m_SelectedIdentityPageId == Ident.Id)
                {
                    // Add all idents to the list so we can get a count of the matches later.
                    m_Identities.Add(Ident);
                    ListViewItem Item = null;
                    if (PageID == Ident.Id)
                    {
                        // The screen matches the identity so make the identity point to the screen.
                        Ident.Match = true;
                        Item = new ListViewItem(Ident.Description + " - Identity match");
                        // The match counts as the selection only when no other identity is
                        // remembered.
                        if (m_SelectedIdentityPageId == null)
                        {
                            bIdentitySelected = true;
                        }
                    }

                    else
                    {
                        Item = new ListViewItem(Ident.Description);
                    }
                    // Item and identity point at each other, so handlers can go from a list item
                    // to its identity and back.
                    Item.Tag = Ident;
                    Ident.ListViewItem = Item;
                    listIdentities.Items.Add(Item);
                    if (m_SelectedIdentityPageId != null)
                    {
                        if (m_SelectedIdentityPageId == Ident.Id)
                        {
                            bIdentitySelected = true;
                            Item.EnsureVisible();
                            Item.Selected = true;
                        }
                    }
                    else if (bIdentitySelected)
                    {
                        Item.EnsureVisible();
                        Item.Selected = true;
                    }
                    // Any item that ends up selected becomes m_SelectedIdentity.
                    if (Item.Selected)
                    {
                        m_SelectedIdentityPageId = PageID;
                        m_SelectedIdentity = Ident;
                    }
                }
            }

            // Returns true even when nothing matched; bIdentitySelected carries that outcome.
            return true;
        }
        /// <summary>
        /// Shows the text in the red read-only alert box; an empty string clears it.
        /// </summary>
        public void ShowAlert(string alert)
        {
            textAlert.Text = alert;
        }

        private void SetFormCGlobalConstants()
        {
            Text = "Page Identities";
        }

        /// <summary>
        /// Raised by the parent when its browser session ends; the whole form is disabled.
        /// </summary>
        private void EndBrowserSession()
        {
            this.Enabled = false;
        }

        /// <summary>
        /// Raised by the parent when the session is reloaded; the form is enabled again.
        /// </summary>
        private void ReloadBrowserSession()
        {
            this.Enabled = true;
        }

        /// <summary>
        /// Create a new identifier from the identifier settings.
        /// </summary>
        /// <returns>Identifier instance.</returns>
        private Identifier SettingsToIdentifier()
        {
            Identifier Ident = new Identifier();
            // With no selected grid row a blank Identifier is returned.
            if (dataGridViewIdentifiers.SelectedRows.Count < 1)
            {
                return Ident;
            }

            Identifier SelectedIdent = (Identifier)dataGridViewIdentifiers.SelectedRows[0].DataBoundItem;
            
            // Ident.Name will cause a check that the name is unique, but we already know the name never changes so why check it?
            Ident.sName = SelectedIdent.sName;
            
            // Geometry is read from the four boxes through IntParser.Parse; the content comes from
            // the value box.
            Ident.nStartRow = IntParser.Parse(textRow.Text);
            Ident.nHeight = IntParser.Parse(textHeight.Text);
            Ident.nStartColumn = IntParser.Parse(textColumn.Text);
            Ident.nWidth = IntParser.Parse(textWidth.Text);

            // Strip newlines from the content string, just in case it has some.
            Ident.sContent = textBoxValue.Text.Replace("\n", "").Replace("\r", "");

            return Ident;
        }
        
        /// <summary>
        /// Gets a new suggested value from the server based on the current values
        /// and validates and updates the identifier in the list.
        /// </summary>
        /// <returns>false if invalid data</returns>
        private async Task<bool> ValidateAndUpdateIdentifier(bool bShowErrorMessageBox)
        {
            // Nothing runs before the screen is loaded, while a JS callback has cleared
            // m_bInitialized, or without a page.
            if (m_CurrentPage == null || !m_bInitialized)
            {
                return false;
            }
            // Local checks come first: inputs enabled, all four boxes non-empty and parseable.
            if (!ValidateInput(bShowErrorMessageBox))
            {
                return false;
            }

            Identifier Ident = SettingsToIdentifier();

            JavaScriptSerializer js = new JavaScriptSerializer();
            // The page validates the identifier sent as JSON; a non-empty string reply is an error
            // message.
            string sIdentJson = js.Serialize(Ident);

            string sError = await m_WebViewManager.InvokeScript("Ide_ValidateIdentifier", sIdentJson) as string;
            // With bShowErrorMessageBox false, as while typing, the error is dropped silently;
            // with it true the page first resends its identity state and then the message is
            // shown.
            if (sError != null && sError.Length > 0)
            {
                if (bShowErrorMessageBox)
                {
                    // We don't want to show the duplicate error if a user is dragging a selection around.
                    await m_WebViewManager.InvokeScript("SendIdentityUpdate");
                    await MessageBoxAsync.Show(Handle, sError, "Presto");
                }
                return false;
            }

            // Get the suggested value.
            string sValue = await m_WebViewManager.InvokeScript("Ide_UpdateIdentifier", sIdentJson) as string;

            // The page's reply becomes the identifier's content and is shown wrapped to its width.
            Ident.sContent = sValue;
            SetValueText(sValue, Ident.nWidth);

            // Update the description to reflect the first identifier.
            if (m_bIsNewIdentity && Ident.sName == "ID1")
            {
                // For a new identity, the ID1 content is appended to the description box and the
                // description is pushed into the list item.
                AppendIdentifierContentToDescription(sValue);
                SetIdentityDescription(textBoxIdentityDescription.Text);
            }

            // Update our local identifier collection.
            foreach (Identifier identifier in m_Identifiers)
            {
                if (identifier.sName == Ident.sName)
                {
                    // Update copies the new values into the stored identifier with the same name.
                    identifier.Update(Ident);
                    break;
                }
            }

            // Update the identifier view.
            foreach (DataGridViewRow row in dataGridViewIdentifiers.Rows)
            {
                Identifier identifier = (Identifier)row.DataBoundItem;
                if (identifier.sName == Ident.sName)
                {
                    // The grid row with the same name gets the new content and is repainted.
                    identifier.sContent = Ident.sContent;
                    dataGridViewIdentifiers.InvalidateRow(row.Index);
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the description into the selected identity of the current tab and into its list
        /// text, adding a suffix, e.g. Orders becomes Orders - New Identity for an unsaved
        /// identity. A change from the remembered previous description marks the identity changed.
        /// </summary>
        private void SetIdentityDescription(string sDescription)
        {
            ListView identities = GetIdentitiesListView();
            if (identities != null && identities.SelectedItems.Count > 0)
            {
                // Get the listview item.
                Identity ident = (Identity)identities.SelectedItems[0].Tag;
                ident.Description = sDescription;
                if (sDescription != m_sPreviousIdentityDescription)
                {
                    m_bIdentityChanged = true;
                    m_sPreviousIdentityDescription = sDescription;
                }

                // Update the list item.
                if (ident != null && ident.Match)
                {
                    sDescription += " - Identity match";
                }
                else if (m_bIsNewIdentity)
                {
                    sDescription += " - New Identity";
                }
                identities.SelectedItems[0].Text = sDescription;
            }
        }

        /// <summary>
        /// Fails quietly when inputs are disabled or any box is empty. Row and height are always
        /// parsed, column and width only when enabled. On a parse failure the box gets focus and
        /// the exception text is shown only when asked. Convert.ToInt32 accepts negative numbers
        /// and surrounding white space, so no range is checked here.
        /// </summary>
        private bool ValidateInput(bool bShowErrorMessageBox)
        {
            if (!textRow.Enabled)
            {
                return false;
            }

            if (textRow.TextLength == 0 || textHeight.TextLength == 0 || textColumn.TextLength == 0 || textWidth.TextLength == 0)
            {
                return false;
            }

            try
            {
                Convert.ToInt32(textRow.Text);
            }
            catch (Exception ex)
            {
                if (bShowErrorMessageBox)
                {
                    MessageBox.Show(ex.Message, "Presto");
                }
                textRow.Focus();
                return false;
            }

            try
            {
                Convert.ToInt32(textHeight.Text);
            }
            catch (Exception ex)
            {
                if (bShowErrorMessageBox)
                {
                    MessageBox.Show(ex.Message, "Presto");
                }
                textHeight.Focus();
                return false;
            }

            try
            {
                if (textColumn.Enabled)
                {
                    Convert.ToInt32(textColumn.Text);
                }
            }
            catch (Exception ex)
            {
                if (bShowErrorMessageBox)
                {
                    MessageBox.Show(ex.Message, "Presto");
                }
                textColumn.Focus();
                return false;
            }

            try
            {
                if (textWidth.Enabled)
                {
                    Convert.ToInt32(textWidth.Text);
                }
            }
            catch (Exception ex)
            {
                if (bShowErrorMessageBox)
                {
                    MessageBox.Show(ex.Message, "Presto");
                }
                textWidth.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the identifier list for the specified identity.
        /// </summary>
        /// <param name="SelectedIdentity"></param>
        /// <returns>List of identifier's; if no identifiers return an empty list.</returns>
        public async Task<List<Identifier>> LoadIdentifierList(Identity SelectedIdentity)
        {
            // The description box is filled before any await.
            textBoxIdentityDescription.Text = SelectedIdentity.Description;

            List<Identifier> Identifiers = new List<Identifier>();

            try
            {
                // The editor is reset before the identity details are fetched.
                await RunScript("ResetScreen");

                // Reads the m_SelectedIdentity field rather than the parameter, so callers set the
                // field first.
                if (m_SelectedIdentity == null || m_SelectedIdentity.Id == null)
                {
                    return Identifiers;
                }

                // Get the details of the identity.
                string sDetails = await CPrestoWebBrowser.InvokePrestoScript("GetIdentityDetails", m_SelectedIdentity.Id.sKey, m_SelectedIdentity.Id.sSequence) as string;
               
                // Details come back as XML under an IdentifierDetails root; every child is
                // optional and a default applies when it is absent.
                if (String.IsNullOrEmpty(sDetails))
                {
                    // The identity may have been created and not saved.
                    return new List<Identifier>();
                }

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(sDetails);

                string sWindowDetails = "";
                XmlNode windowNode = doc.SelectSingleNode("/IdentifierDetails/IdentifierOptions");
                if (windowNode != null)
                {
                    // InnerXml keeps the window options as markup for
                    // CPanelWindowSettings.FromXml.
                    sWindowDetails = windowNode.InnerXml;
                }

                string sScreen = "";
                XmlNode screenNode = doc.SelectSingleNode("/IdentifierDetails/IdentifierScreen");
                if (screenNode != null)
                {
                    sScreen = screenNode.InnerText;
                }

                // Width defaults to 80; non-numeric text makes Int32.Parse throw, which the catch
                // below reports.
                Int32 nScreenSize = 80;
                XmlNode screenWidthNode = doc.SelectSingleNode("/IdentifierDetails/IdentifierScreenWidth");
                if (screenWidthNode != null)
                {
                    nScreenSize = Int32.Parse(screenWidthNode.InnerText);
                }

                string sKey = "";
                XmlNode keyNode = doc.SelectSingleNode("/IdentifierDetails/key");
                if (keyNode != null)
                {
                    sKey = keyNode.InnerText;
                }

                string sIdentityseq = "";
                XmlNode identityseqNode = doc.SelectSingleNode("/IdentifierDetails/identityseq");
                if (identityseqNode != null)
                {
                    sIdentityseq = identityseqNode.InnerText;
                }

                int nRowOffset = 0;
                int nColOffset = 0;

                // Check if the identifier is a window.
                if (sWindowDetails != "")
                {
                    // A saved window gives 1-based offsets, e.g. startrow 3 gives row offset 2,
                    // and a window container is built in the page.
                    WindowSettings = CPanelWindowSettings.FromXml(sWindowDetails);

                    if (WindowSettings != null)
                    {
                        nRowOffset = WindowSettings.startrow - 1;
                        nColOffset = WindowSettings.startcol - 1;
                        await SetWindowContainer();
                    }
                }

                // Set the fields.
                CPageID PageId = new CPageID(sKey, sIdentityseq, "D");
                // Fields stored for this identity's key and sequence.
                string sFields = CPrestoConv.Instance.GetScreenFields(PageId);
                // If no fields set this identity's fields to the current page fields.
                if (sFields != string.Empty)
                {
                    await RunScript("Ide_SetFields", sFields, nScreenSize, nRowOffset, nColOffset);
                }
                else
                {
                    // Only sort out identity sepecific fields if the screen matches the identities on the page.
                    if (m_CurrentPage?.PageID?.sKey == sKey && m_CurrentPage?.PageID?.sSequence == sIdentityseq)
                    {
                        // Get the fields that were detected by Presto from the browser.
                        string sBrowserFields = await CPrestoWebBrowser.GetJsVariable("sScreenFields") as string;
                        // The fields the browser detected are stored for this identity.
                        CPrestoConv.Instance.SetScreenFields(PageId, sBrowserFields);
                    }
                }

                // Show detected areas. Use the environment sent by the server.
                if (nScreenSize == 132)
                {
                    await RunScript("Ide_SetDetectionSettings", CJSONSerializer.ToJSON(m_EnvConfiguration.HashList132));
                }
                else
                {
                    await RunScript("Ide_SetDetectionSettings", CJSONSerializer.ToJSON(m_EnvConfiguration.HashList80));
                }

                // Load the screen. If this is the identity of the current page(it was matched), use the screen data which came with the page.
                if (SelectedIdentity.Match)
                {
                    // A matched identity reuses the live screen that loadScreen prepared; other
                    // identities show the screen saved with them.
                    await RunScript("SetData", m_sRawScreen);
                }
                else
                {
                    await RunScript("SetData", TextHelpers.AddLinesToRawScreen(nScreenSize, sScreen));
                }

                // Identifiers are fetched for the parameter's id.
                Identifiers = CPrestoConv.Instance.GetScreenIdentifierList(SelectedIdentity.Id);
                // For a new identity the first identifier's content is appended to the
                // description.
                if (m_bIsNewIdentity && Identifiers.Count > 0)
                {
                    AppendIdentifierContentToDescription(Identifiers[0].sContent);
                }

                await ShowPanelDetectionAreas();
            }
            catch (Exception ex)
            {
                // Any failure shows the full exception, then the description box text is pushed
                // back into the list item; whatever list was built so far is returned.
                await MessageBoxAsync.Show(Handle, ex.ToString(), "Error");
                SetIdentityDescription(textBoxIdentityDescription.Text);
            }

            return Identifiers;
        }

        /// <summary>
        /// Replaces any trailing tag starting at the last " [" with the first 10 characters of the
        /// trimmed content, adding ... when cut. E.g. Orders [OLD] with content "  ORDER ENTRY
        /// SCREEN " becomes Orders [ORDER ENTR...]. Blank content leaves the text unchanged.
        /// </summary>
        public void AppendIdentifierContentToDescription(string sContent)
        {
            sContent = sContent.Trim();
            bool bIsTruncated = false;
            int nSize = sContent.Length;
            if (nSize > 10)
            {
                nSize = 10;
                bIsTruncated = true;
            }
            if (nSize > 0)
            {
                int nIndex = textBoxIdentityDescription.Text.LastIndexOf(" [");
                if (nIndex > -1)
                {
                    textBoxIdentityDescription.Text = textBoxIdentityDescription.Text.Substring(0, nIndex);
                }
                textBoxIdentityDescription.Text += " [" + sContent.Substring(0, nSize);
                if (bIsTruncated)
                {
                    textBoxIdentityDescription.Text += "...";
                }
                textBoxIdentityDescription.Text += "]";
            }
        }

        /// <summary>
        /// The page list's selection is used when the page tab is current and has one; otherwise
        /// the global list's selection is returned, and null when neither has one or no page is
        /// set.
        /// </summary>
        public Identity GetSelectedIdentity()
        {
            if (m_CurrentPage == null)
            {
                return null;
            }

            if (tabControlIdentities.Controls[tabControlIdentities.SelectedIndex].Name == "tabPagePage" && listIdentities.SelectedIndices.Count > 0)
            {
                return (Identity)listIdentities.SelectedItems[0].Tag;
            }

            if (listGlobalIdentities.SelectedIndices.Count > 0)
            {
                return (Identity)listGlobalIdentities.SelectedItems[0].Tag;
            }

            return null;
        }

        /// <summary>
        /// Binds the grid to a BindingList built over the given list, fixes the first column at 60
        /// pixels, recomputes m_nLastIdentifierId from the names, and selects the first row,
        /// telling the page directly which identifier is active.
        /// </summary>
        public void LoadIdentifierDataGrid(List<Identifier> Identifiers)
        {
            // SelectionChanged is detached so binding and the first-row selection do not each send
            // an active-identifier message.
            dataGridViewIdentifiers.SelectionChanged -= dataGridViewIdentifiers_SelectionChanged;
            dataGridViewIdentifiers.DataSource = new BindingList<Identifier>(Identifiers);
            dataGridViewIdentifiers.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewIdentifiers.Columns[0].Width = 60;

            // Find the last identifier id;
            List<string> sDataGridIdentifiers = Identifiers.ConvertAll<string>(delegate(Identifier i) { return i.sName.TrimEnd(); });

            m_nLastIdentifierId = 0;
            foreach (string sDataGridIdentifier in sDataGridIdentifiers)
            {
                // Names are expected as ID followed by a number; Substring(2) drops the prefix,
                // e.g. "ID12 " trims to ID12 and gives 12, and any other shape makes
                // Convert.ToInt32 throw.
                int nIdentifier = Convert.ToInt32(sDataGridIdentifier.Substring(2));
                if (nIdentifier > m_nLastIdentifierId)
                {
                    m_nLastIdentifierId = nIdentifier;
                }
            }

            // Select the first item in the grid.
            if (dataGridViewIdentifiers.Rows.Count > 0)
            {
                dataGridViewIdentifiers.Rows[0].Selected = true; // this causes a selection change event
                m_SelectedIdentifier = Identifiers[0];
                // The page is told about the first identifier here because the selection handler
                // is detached.
                RunScript("Ide_SetActiveIdentifier", m_SelectedIdentifier.sName);
            }
            else
            {
                m_SelectedIdentifier = null;
            }

            dataGridViewIdentifiers.SelectionChanged += dataGridViewIdentifiers_SelectionChanged;
        }

        /// <summary>
        /// The button caption holds the visibility state: a Hide caption means the areas are on, so
        /// they are shown again after an editor reset.
        /// </summary>
        private async Task ShowPanelDetectionAreas()
        {
            if (PanelDetectionAreasButton.Text == "Hide panel detection areas")
            {
                await RunScript("ShowPanelDetectionAreas");
            }
        }

        /// <summary>
        /// Disabling also blanks every box and clears the page's identifiers; enabling leaves
        /// contents alone. Save and both tabs' delete-identity buttons follow the flag, while the
        /// add-identity buttons do not.
        /// </summary>
        private void EnableInputs(bool enable)
        {
            textColumn.Enabled = enable;
            textRow.Enabled = enable;
            textHeight.Enabled = enable;
            textWidth.Enabled = enable;
            textBoxIdentityDescription.Enabled = enable;

            if (!enable)
            {
                textColumn.Text = "";
                textHeight.Text = "";
                textRow.Text = "";
                textWidth.Text = "";
                textBoxValue.Text = "";
                textBoxIdentityDescription.Text = "";
                RunScript("Ide_ClearIdentifiers");
            }

            buttonAddIdentifier.Enabled = enable;
            buttonDeleteIdentifier.Enabled = enable;
            buttonDeleteIdentity.Enabled = enable;
            buttonSave.Enabled = enable;
            buttonDeleteGlobalIdentity.Enabled = enable;
        }

        /// <summary>
        /// Click event handler for the Add button. Creates a new identity
        /// from the current settings and adds it to the list.
        /// </summary>
        private async void buttonAdd_Click(object sender, EventArgs e)
        {
            if (m_CurrentPage == null)
            {
                return;
            }

            // Nothing happens until the browser reports ready.
            if (CPrestoWebBrowser.IsReady)
            {
                CPageID pageID;

                // Pending edits must be saved or discarded first; Cancel aborts the add.
                if (m_bIdentityChanged)
                {
                    if (!await SaveOrDiscardChangedIdentityAsync())
                    {
                        return;
                    }
                }

                // Forgetting the remembered id lets loadScreen's list reload select the page's own
                // identity.
                m_SelectedIdentityPageId = null;
                await loadScreen();
                pageID = m_CurrentPage.PageID;

                if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE)
                {
                    PanelOptions sOptions = m_CurrentPage.Options;
                    // Built from the page key, 0, the page description and the page mode;
                    // AddIdentity gives it a default identifier when its sequence is 0.
                    Identity Ident = new Identity(pageID.nKey, 0, sOptions.PageDescription, m_sPageMode);

                    await AddIdentity(Ident, sOptions);
                }
                buttonSave.Enabled = true;
            }
        }

        /// <summary>
        /// Add a new identity to the identity list view.
        /// </summary>
        /// <param name="Ident"></param>
        private async Task AddIdentity(Identity Ident, PanelOptions Options)
        {
            // The current page is pointed at the new identity's id immediately.
            m_CurrentPage.PageID = Ident.Id;

            ListView identities = GetIdentitiesListView();
            if (identities == null)
            {
                return;
            }

            // Erase previuos identity listview and updates necessarily the identities list
            if (m_bIdentityChanged) { LoadIdentityList(); }

            // Grid unbound and counter reset so the default identifier is named ID1.
            dataGridViewIdentifiers.DataSource = null;
            m_bIsNewIdentity = true;
            m_nLastIdentifierId = 0;

            // Clear the old identifiers
            m_Identifiers.Clear();

            // Deselect the current item.
            if (identities.SelectedItems.Count > 0)
            {
                // With MultiSelect off, unselecting the old item before adding keeps only the new
                // one selected.
                identities.SelectedItems[0].Selected = false;
            }

            bool bAddDefaultIdent = false;
            // Add a default identifier.
            if (Ident.Id.nSequence == 0)
            {
                bAddDefaultIdent = true;
            }

            // The list text keeps the New Identity suffix until the identity is saved.
            m_Identities.Add(Ident);
            ListViewItem Item = new ListViewItem(Ident.Description + " - New Identity");
            Item.Tag = Ident;
            Ident.ListViewItem = Item;
            identities.Items.Add(Item);
            Item.EnsureVisible();

            // The default identifier is added before the item is selected, so SetSelectedIdentity,
            // which skips the server load for new identities, binds a grid that already holds ID1.
            if (bAddDefaultIdent)
            {
                await AddIdentifier();
            }

            Item.Selected = true;

            // The description should be updated to the identifier content.
            m_bIdentityChanged = true;

            // Set the selected identity so we can save identifers.
            m_SelectedIdentity = Ident;
        }

        /// <summary>
        /// Reads the window and table details and the screen fields from the browser, creates the
        /// identity through CPrestoConv.Instance with the page options, then points the page at the
        /// identity's id. Identifiers are saved in order, stopping at the first failure, and only
        /// afterwards are removed ones deleted. Options is read before the page check, so callers
        /// need a page.
        /// </summary>
        private async Task<bool> SaveIdentity(Identity Ident, PanelOptions Options)
        {
            // Get new screens info
            object result;
            // eval of DetectedWindow and TableDetails reads those page variables; a non-string
            // result becomes null.
            result = await CPrestoWebBrowser.InvokePrestoScript("eval", "DetectedWindow");
            string sWindowDetails = result as string;
            result = await CPrestoWebBrowser.InvokePrestoScript("eval", "TableDetails");
            string sTableDetails = result as string;
            string sScreenFields = await CPrestoWebBrowser.GetJsVariable("sScreenFields") as string;

            CPrestoConv.Instance.CreateIdentity(Ident, Options.ScreenWidth.ToString(), Options.RawScreen, sWindowDetails, sTableDetails, sScreenFields);

            if (m_CurrentPage == null)
            {
                return false;
            }

            m_CurrentPage.PageID = Ident.Id;
            CPrestoWebBrowser.SetCurrentPage(m_CurrentPage);

            // Remembered so the following list reload keeps this identity selected.
            m_SelectedIdentityPageId = Ident.Id;

            // Save the identifiers.
            for (var nIdx = 0; nIdx < m_Identifiers.Count; nIdx++)
            {
                Identifier Id = m_Identifiers[nIdx];
                // SaveIdentifier works on m_SelectedIdentity, which callers set to Ident; each
                // successful save also runs a collision check.
                if (!await SaveIdentifier(Id.sName, Id.nStartRow, Id.nStartColumn, Id.nWidth, Id.nHeight, Id.sContent))
                {
                    return false;
                }
            }

            // Delete the identifiers.
            for (var nIdx = 0; nIdx < m_DeleteIdentifiers.Count; nIdx++)
            {
                // A failed deletion shows its message but does not stop the loop.
                DeleteIdentifier(Ident, m_DeleteIdentifiers[nIdx]);
            }
            m_DeleteIdentifiers.Clear();

            // Update the title for the main form.
            await m_Parent.UpdateMainFormTitle();

            return true;
        }

        /// <summary>
        /// The default rectangle is 14 wide and 1 high at row 2, column 2; the page supplies its
        /// designer text as the content, and AddIdentifier renames it.
        /// </summary>
        private async Task<Identifier> CreateDefaultIdentifier()
        {
            Identifier Id = new Identifier();
            Id.sName = "ID1";
            Id.nWidth = 14;
            Id.nHeight = 1;
            Id.nStartRow = 2;
            Id.nStartColumn = 2;

            JavaScriptSerializer js = new JavaScriptSerializer();
            string sIdentJson = js.Serialize(Id);
            string sDesigner = await m_WebViewManager.InvokeScript("Ide_GetDesignerText", sIdentJson) as string;
            Id.sContent = sDesigner;
            return Id;
        }

        /// <summary>
        /// Adding a detector marks the identity changed, so leaving it prompts.
        /// </summary>
        private async void buttonAddProperty_Click(object sender, EventArgs e)
        {
            await AddIdentifier();
            m_bIdentityChanged = true; // new detectors are added
        }

        /// <summary>
        /// The next name comes from the counter, e.g. after ID1 and ID3 it is ID4. bNew tells
        /// buttonDelete_Click not to queue a server delete. The grid is rebound to the full list
        /// before the page is told about the new identifier.
        /// </summary>
        private async Task AddIdentifier()
        {
            Identifier Id = await CreateDefaultIdentifier();

            m_nLastIdentifierId++;

            Id.sName = "ID" + m_nLastIdentifierId;
            Id.bNew = true;
            m_Identifiers.Add(Id);
            LoadIdentifierDataGrid(m_Identifiers);

            await RunScript("Ide_AddIdentifier", CJSONSerializer.ToJSON(Id));
        }

        /// <summary>
        /// Refuses when no row is selected or only one identifier remains, and does nothing without
        /// a selected identity in the current tab. Saved identifiers are queued for deletion at
        /// save time while new ones are simply dropped. The page removes its copy, the boxes are
        /// cleared and a neighbouring row is selected.
        /// </summary>
        private async void buttonDelete_Click(object sender, EventArgs e)
        {
            if (dataGridViewIdentifiers.SelectedRows.Count < 1)
            {
                await MessageBoxAsync.Show(Handle, "You must select an identifier from the list", "Presto");
                return;
            }

            if (m_Identifiers.Count <= 1)
            {
                await MessageBoxAsync.Show(Handle, "Identity must have at least one identifier", "Presto");
                return;
            }

            Identity oCurrentIdentity = null;
            if (tabControlIdentities.Controls[tabControlIdentities.SelectedIndex].Name == "tabPagePage")
            {
                if (listIdentities.SelectedItems.Count > 0)
                {
                    oCurrentIdentity = (Identity)listIdentities.SelectedItems[0].Tag;
                }
            }
            else
            {
                if (listGlobalIdentities.SelectedItems.Count > 0)
                {
                    oCurrentIdentity = (Identity)listGlobalIdentities.SelectedItems[0].Tag;
                }
            }

            if (oCurrentIdentity == null)
            {
                return;
            }

            DataGridViewRow SelectedRow = dataGridViewIdentifiers.SelectedRows[0];
            Identifier Id = (Identifier)SelectedRow.DataBoundItem;

            // If the identifier has been saved before, remove it from the server. Otherwise forget we created it remotely.
            if (!Id.bNew)
            {
                // Queued identifiers are sent to the server by SaveIdentity.
                m_DeleteIdentifiers.Add(Id);
            }

            // Trim the spaces so we can find the id in the id list.
            await RunScript("Ide_RemoveIdentifier", Id.sName.Trim());

            // Remove it from the grid.
            int nIndex = SelectedRow.Index;
            dataGridViewIdentifiers.ClearSelection();
            textColumn.Text = "";
            textHeight.Text = "";
            textRow.Text = "";
            textWidth.Text = "";
            textAlert.Text = "";
            textBoxValue.Text = "";
            dataGridViewIdentifiers.Rows.Remove(SelectedRow);

            // Clamped to the new last row: deleting index 2 of 3 rows leaves 2, and Min(2, 1)
            // selects index 1; deleting index 0 selects the row that moved up into index 0.
            nIndex = Math.Min(nIndex, dataGridViewIdentifiers.Rows.Count - 1);
            if (nIndex >= 0)
            {
                dataGridViewIdentifiers.Rows[nIndex].Selected = true;
            }

            m_bIdentityChanged = true; // Threre is one identifier less
        }

        /// <summary>
        /// Deletes the selected identity and passes the page list for the follow-up selection.
        /// </summary>
        private async void buttonIdentityDelete_Click(object sender, EventArgs e)
        {
            await HandleDeleteIdentity(listIdentities);
        }

        /// <summary>
        /// Enables Save once the description has text; ignored while lists load or before
        /// initialization.
        /// </summary>
        private void textBoxIdentityDescription_TextChanged(object sender, EventArgs e)
        {
            if (m_bLoadingList || !m_bInitialized)
            {
                return;
            }

            if (textBoxIdentityDescription.Text.Length > 0)
            {
                buttonSave.Enabled = true;
            }
        }

        /// <summary>
        /// Works like the page add but creates the identity with key 0, and first asks for
        /// confirmation when the page has any desktop or mobile transformation, JS or HTML id set.
        /// Page-level controls are disabled afterwards.
        /// </summary>
        private async void buttonAddGlobal_Click(object sender, EventArgs e)
        {
            if (m_CurrentPage == null)
            {
                await MessageBoxAsync.Show(Handle, "Error getting page details. The browser is unavailable.", "Presto");
                return;
            }

            if (m_bIdentityChanged)
            {
                // If the save/discard routine failed, return.
                if (!await SaveOrDiscardChangedIdentityAsync())
                {
                    return;
                }
            }

            PanelOptions sOptions = m_CurrentPage.Options;

            // If some transforms, js or html have been defined let our users know that they will be lost.
            bool bCondition1 = (sOptions.nTransformationId != 0 || sOptions.nJsId != 0 || sOptions.nHtmlId != 0);
            bool bCondition2 = (sOptions.nMobileTransformationId != 0 || sOptions.nMobileJsId != 0 || sOptions.nMobileHtmlId != 0);
            if (bCondition1 || bCondition2)
            {
                string sMessage = "Warning! Adding a global identity will cause this screen (and others matching the global identity) to be detected as a new page. This will mean that current page customizations such as custom HTML, JavaScript and transformations will be detached.\n\nWould you like to continue?";
                DialogResult Results = await MessageBoxAsync.Show(Handle, sMessage, "Confirm creation of a Global Identity", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                // Only an explicit No stops the add.
                if (Results == DialogResult.No)
                {
                    return;
                }
            }

            // Deselect any selected items.
            m_SelectedIdentityPageId = null;
            await loadScreen();

            Identity Ident = new Identity(0, 0, sOptions.PageDescription, m_sPageMode);

            // Add the identity to the list view.
            await AddIdentity(Ident, sOptions);

            buttonSave.Enabled = true;

            // A new global identity or a new global page is created
            EnablePageLevelControls(false);
        }

        /// <summary>
        /// Shared by both checkboxes. Both are compared with their last accepted states, so the
        /// events raised by restoring them return at once. When the prompt is cancelled the boxes
        /// are put back; otherwise the new states are stored, the remembered identity is forgotten
        /// and only the current tab's list is reloaded.
        /// </summary>
        private async void checkBoxShowAllRelatedIdentities_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bShowAllRelatedIdentitiesChecked == checkBoxShowAllRelatedIdentities.Checked && m_bShowAllRelatedGlobalIdentitiesChecked == checkBoxShowAllRelatedGlobalIdentities.Checked)
            {
                return;
            }

            // Uses the blocking MessageBox variant of the prompt.
            if (!await SaveOrDiscardChangedIdentity())
            {
                checkBoxShowAllRelatedIdentities.Checked = m_bShowAllRelatedIdentitiesChecked;
                checkBoxShowAllRelatedGlobalIdentities.Checked = m_bShowAllRelatedGlobalIdentitiesChecked;
                return;
            }

            m_bShowAllRelatedIdentitiesChecked = checkBoxShowAllRelatedIdentities.Checked;
            m_bShowAllRelatedGlobalIdentitiesChecked = checkBoxShowAllRelatedGlobalIdentities.Checked;

            // Forget about any previously selected identity.
            ResetSelectedIdentity();

            // Reload the identity list.
            m_bAllowTabSelection = false;
            LoadIdentityList();
            m_bAllowTabSelection = true;
        }

        /// <summary>
        /// Select events load the item; deselect events only matter while a refused change is being
        /// undone.
        /// </summary>
        private async Task HandleIdentitySelection(ListViewItem Item, bool bIsSelected)
        {
            if (bIsSelected)
            {
                await SelectItem(Item);
            }
            else
            {
                ReselectItem(Item);
            }
        }

        /// <summary>
        /// Switching away from an identity prompts first when it has unsaved changes. On Cancel the
        /// new item is unselected, the old one reselected and m_bReselectingIdentity set. While
        /// that flag is set, the next attempt to select a different item is undone and the flag
        /// cleared.
        /// </summary>
        private async Task SelectItem(ListViewItem Item)
        {
            if (m_SelectedIdentity != null)
            {
                if(m_SelectedIdentity.ListViewItem != Item && m_bReselectingIdentity)
                {
                    Item.Selected = false;
                    m_bReselectingIdentity = false;
                    return;
                }

                if (m_SelectedIdentity.ListViewItem != Item)
                {
                    if(!await SaveOrDiscardChangedIdentity())
                    {
                        Item.Selected = false;
                        m_SelectedIdentity.ListViewItem.Selected = true;
                        m_bReselectingIdentity = true;
                        return;
                    }
                }
            }
            // The item's Tag holds its Identity.
            await SetSelectedIdentity((Identity)Item.Tag);
        }

        /// <summary>
        /// Deselecting the identity being held by m_bReselectingIdentity reselects it.
        /// </summary>
        private void ReselectItem(ListViewItem Item)
        {
            if (m_SelectedIdentity != null && m_SelectedIdentity.ListViewItem == Item && m_bReselectingIdentity)
            {
                Item.Selected = true;
            }
        }

        /// <summary>
        /// Enables inputs, clears any alert, and shows the description. A saved identity has its id
        /// remembered and identifiers loaded from the server, while a new identity keeps the
        /// identifiers already in memory; either way they are bound to the grid and sent to the
        /// page.
        /// </summary>
        private async Task SetSelectedIdentity(Identity NewSelectedIdentity)
        {
            // Turn on identifier settings if they are disabled.
            EnableInputs(true);

            // Clear the alert.
            if (m_SelectedIdentity != null)
            {
                textAlert.Text = "";
            }

            // Store the new selected identity.
            m_SelectedIdentity = NewSelectedIdentity;

            // Set the title to the identity description.
            textBoxIdentityDescription.Text = m_SelectedIdentity.Description;

            if (!m_bIsNewIdentity)
            {
                m_SelectedIdentityPageId = m_SelectedIdentity.Id;

                // Load the identifier list.
                m_Identifiers = await LoadIdentifierList(m_SelectedIdentity);
            }

            // Load the identifiers.
            LoadIdentifierDataGrid(m_Identifiers);
            await LoadBrowserIdentifiers(m_Identifiers);
        }

        /// <summary>
        /// Replaces the page's identifiers with the given list, one script call each; skipped
        /// before initialization.
        /// </summary>
        private async Task LoadBrowserIdentifiers(List<Identifier> Identifiers)
        {
            if (!m_bInitialized)
            {
                return;
            }
            await RunScript("Ide_ClearIdentifiers");
            foreach (Identifier identifier in Identifiers)
            {
                await RunScript("Ide_AddIdentifier", CJSONSerializer.ToJSON(identifier));
            }
        }

        /// <summary>
        /// Deletes the selected identity and passes the global list for the follow-up selection.
        /// </summary>
        private async void buttonGlobalIdentityDelete_Click(object sender, EventArgs e)
        {
            await HandleDeleteIdentity(listGlobalIdentities);
        }

        /// <summary>
        /// Needs a selected identity and a non-blank description. The current box values are
        /// validated and applied first, then the identity is saved. After a successful save, other
        /// browsers reload identities and the panel refreshes, and only then are the new and
        /// changed flags cleared.
        /// </summary>
        private async Task HandleSaveIdentity()
        {
            if (m_SelectedIdentity == null)
            {
                return;
            }

            if (textBoxIdentityDescription.Text.Trim().Length == 0)
            {
                await MessageBoxAsync.Show(Handle, "Identity description can't be empty", "Identity Error");
                return;
            }

            await ValidateAndUpdateIdentifier(true);
            
            // Null-conditional access gives null options when no page is set.
            PanelOptions sOptions = m_CurrentPage?.Options;

            // Update the description.
            m_SelectedIdentity.Description = textBoxIdentityDescription.Text;

            if (!await SaveIdentity(m_SelectedIdentity, sOptions))
            {
                await MessageBoxAsync.Show(Handle, "There was an error saving the identity. Please contact technical support.", "");
                return;
            }
            // Tell all open browsers to reload their identities.
            await CPrestoWebBrowser.InvokePrestoScript("ReloadIdentities");
            // Refresh the page even if the fields were updated. This forces a reprinting of the transform.
            await CPrestoWebBrowser.InvokePrestoScript("RefreshPanel");

            m_bIsNewIdentity = false;
            m_bIdentityChanged = false;
        }

        /// <summary>
        /// Deletes the selected identity without confirmation and drops pending edits. Afterwards
        /// the server's getscreenid reply becomes the current page id and remembered selection, and
        /// the panel refreshes only if the deleted identity was the page's own. Then the last item
        /// of the given list is selected, or, with an empty list, page controls are enabled again
        /// and the screen reloaded.
        /// </summary>
        private async Task HandleDeleteIdentity(ListView listIdentities)
        {
            bool bReloadPage = false;
            if (m_SelectedIdentity == null)
            {
                return;
            }

            if (m_CurrentPage == null)
            {
                return;
            }

            // The page's own identity is recognised by equal key and sequence numbers.
            if (m_SelectedIdentity.Id.nKey == m_CurrentPage.PageID.nKey &&
                m_SelectedIdentity.Id.nSequence == m_CurrentPage.PageID.nSequence)
            {
                bReloadPage = true;
            }

            m_bIsNewIdentity = false;
            m_bIdentityChanged = false;

            CPrestoConv.Instance.DeleteIdentity(m_SelectedIdentity);

            // Tell all open browsers to reload their identities.
            await CPrestoWebBrowser.InvokePrestoScript("ReloadIdentities");

            // Remove this identity from the identity list view.
            m_SelectedIdentity.ListViewItem.Remove();
            m_SelectedIdentity = null;

            // Clear the data grid so that no empty rows are shown after deleting.
            dataGridViewIdentifiers.DataSource = null;

            // Get the id of the page.
            NameValueCollection parms = new NameValueCollection();
            JavaScriptSerializer js = new JavaScriptSerializer();
            parms.Add("task", "getscreenid");
            try
            {
                string sResults = await PrestoWebRequest.GetStringAsync(parms, false);
                // The reply is JSON deserialized into a CPageID with JavaScriptSerializer.
                CPageID PageID = js.Deserialize<CPageID>(sResults);
                m_CurrentPage.PageID = PageID;
                CPrestoWebBrowser.SetCurrentPage(m_CurrentPage);
                m_SelectedIdentityPageId = PageID;
               
                // Update the main windows title to the new screen id.
                await m_Parent.UpdateMainFormTitle();

                // Only reload if the current page identity was deleted. 
                if (bReloadPage)
                {
                    await CPrestoWebBrowser.InvokePrestoScript("RefreshPanel");
                }
            }
            catch (Exception ex)
            {
                await MessageBoxAsync.Show(Handle, "Error getting screen id: " + ex.Message, "Presto");
            }

            // Select the last item in the identity list and make sure it's visible.
            if (listIdentities.Items.Count > 0)
            {
                // Selecting the last item raises the list's selection handler, which loads that
                // identity.
                int nLast = listIdentities.Items.Count - 1;
                listIdentities.Items[nLast].Selected = true;
                listIdentities.Items[nLast].EnsureVisible();
            }
            else
            {
                EnablePageLevelControls(true);
                await loadScreen();
            }
        }

        /// <summary>
        /// While lists load it only tracks the index. A real switch prompts, and Cancel restores
        /// the old tab, which raises this handler again and returns on the index check. Switching
        /// to the page tab reloads the screen before the list is reloaded.
        /// </summary>
        private async void tabControlIdentities_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bLoadingList)
            {
                m_nTabControlSelectedIndex = tabControlIdentities.SelectedIndex;
                return;
            }

            if (tabControlIdentities.SelectedIndex == m_nTabControlSelectedIndex)
            {
                return;
            }

            if (! await SaveOrDiscardChangedIdentity())
            {
                tabControlIdentities.SelectedIndex = m_nTabControlSelectedIndex;
                return;
            }

            // Reload the screen when switching to the page tab.
            if (tabControlIdentities.SelectedTab.Name == "tabPagePage")
            {
                // The page tab's screen is reloaded after the save prompt, so the edited
                // identity is still selected when it is saved.
                m_SelectedIdentityPageId = null;
                await loadScreen();
            }

            // Stored only after the prompt succeeded, so it always names an accepted tab.
            m_nTabControlSelectedIndex = tabControlIdentities.SelectedIndex;

            // Reload the identity list.
            m_bAllowTabSelection = false;
            LoadIdentityList();
            m_bAllowTabSelection = true;
        }

        /// <summary>
        /// Each change in a geometry box revalidates quietly while a grid row is selected.
        /// </summary>
        private async void IdentifierSetting_TextChanged(object sender, EventArgs e)
        {
            if (dataGridViewIdentifiers.SelectedRows.Count != 0)
            {
                await ValidateAndUpdateIdentifier(false);
            }
        }

        /// <summary>
        /// This is so we can validate the input when the user moves away from this control.
        /// </summary>
        private async void IdentifierSetting_Validating(object sender, CancelEventArgs e)
        {
            if (dataGridViewIdentifiers.SelectedRows.Count == 0)
            {
                return;
            }
            // Shared by the four geometry boxes; the sender tells which one is leaving.
            TextBox InputField = sender as TextBox;
            if (InputField == null)
            {
                return;
            }

            // TextChanged is detached so rewriting the text does not run a second, quiet
            // validation.
            InputField.TextChanged -= IdentifierSetting_TextChanged;

            // The box text is rewritten as the number IntParser.Parse returns.
            int value = IntParser.Parse(InputField.Text);
            InputField.Text = value.ToString();

            // On failure focus goes back to the box.
            if (!await ValidateAndUpdateIdentifier(true))
            {
                InputField.Focus();
            }
            
            InputField.TextChanged += IdentifierSetting_TextChanged;
        }

        /// <summary>
        /// The caption toggles and doubles as the state that ShowPanelDetectionAreas reads.
        /// </summary>
        private async void PanelDetectionAreasButton_Click(object sender, EventArgs e)
        {
            if (PanelDetectionAreasButton.Text == "Show panel detection areas")
            {
                PanelDetectionAreasButton.Text = "Hide panel detection areas";
                await RunScript("ShowPanelDetectionAreas");
            }
            else
            {
                PanelDetectionAreasButton.Text = "Show panel detection areas";
                await RunScript("HidePanelDetectionAreas");
            }
        }

        private async void buttonSave_Click(object sender, EventArgs e)
        {
            // The save remembers the identity's id, so the reload below keeps it selected.
            await HandleSaveIdentity();
            // The list is reloaded only when no unsaved changes remain.
            if (!m_bIdentityChanged)
            {
                LoadIdentityList();
            }
        }

        /// <summary>
        /// Skipped unless CPrestoConv.Instance is ACTIVE. The name is trimmed of trailing spaces; a
        /// null reply is reported as a server error, and any reply without *DONE is shown to the
        /// user as returned.
        /// </summary>
        private void DeleteIdentifier(Identity Ident, Identifier SelectedIdentifier)
        {
            if (CPrestoConv.Instance.Status != EPrestoConvStatus.ACTIVE)
            {
                return;
            }

            string sIdentifier = SelectedIdentifier.sName.TrimEnd();
            string sReturn = CPrestoConv.Instance.DeleteIdentifier(Ident, sIdentifier);
            if (sReturn == null)
            {
                MessageBox.Show("Error deleting Identifier on the server.", "Presto");
                return;
            }

            if (!sReturn.Contains("*DONE"))
            {
                MessageBox.Show(sReturn.Trim(), "Presto");
            }
        }

        /// <summary>
        /// Matches on the name with trailing spaces trimmed and shows the first match's values in
        /// the boxes.
        /// </summary>
        internal void SelectIdentifier(string sIdentifier)
        {
            foreach (Identifier id in m_Identifiers)
            {
                if (id.sName.TrimEnd() == sIdentifier)
                {
                    SetUiFromIdentifier(id);
                    break;
                }
            }
        }

        /// <summary>
        /// Exposed to the page, with the rest of this form, through AttachHostObject; receives the
        /// edited identifier as JSON. The list is searched from the end. Clearing m_bInitialized
        /// while grid and boxes are updated stops their change handlers from validating; then the
        /// identity is marked changed and one validation with messages runs.
        /// </summary>
        public async Task JS_UpdateIdentifier(string sIdentifierJson)
        {
            Identifier lIdent = CJSONSerializer.FromJSON(sIdentifierJson, typeof(Identifier)) as Identifier;
            m_bInitialized = false;
            for (int x = m_Identifiers.Count - 1; x >= 0; x--)
            {
                if (m_Identifiers[x].sName.TrimEnd() == lIdent.sName.TrimEnd())
                {
                    m_Identifiers[x].Update(lIdent);
                    SetActiveIdentifier(m_Identifiers[x]);
                    SetUiFromIdentifier(m_Identifiers[x]);
                    break;
                }
            }
            m_bInitialized = true;
            m_bIdentityChanged = true;
            await ValidateAndUpdateIdentifier(true);
        }

        /// <summary>
        /// Called from the page with an identifier name. The grid row at the same index as the list
        /// entry is selected, so grid rows are expected in m_Identifiers order; SelectionChanged is
        /// detached so the page is not sent the same name back.
        /// </summary>
        public void JS_SetActiveIdentifier(string sIdentifierId)
        {
            m_bInitialized = false;
            for (int x = m_Identifiers.Count - 1; x >= 0; x--)
            {
                if (m_Identifiers[x].sName.TrimEnd() == sIdentifierId.TrimEnd())
                {
                    m_SelectedIdentifier = m_Identifiers[x];
                    dataGridViewIdentifiers.SelectionChanged -= dataGridViewIdentifiers_SelectionChanged;

                    if (dataGridViewIdentifiers.Rows.Count > 0)
                    {
                        dataGridViewIdentifiers.ClearSelection(); // The identifer in editor
                        dataGridViewIdentifiers.Rows[x].Selected = true; // The identifier in grid
                    }
                    SetActiveIdentifier(m_Identifiers[x]);
                    SetUiFromIdentifier(m_SelectedIdentifier);
                    dataGridViewIdentifiers.SelectionChanged += dataGridViewIdentifiers_SelectionChanged;
                    break;
                }
            }
            m_bInitialized = true;
        }

        /// <summary>
        /// Splits the value into lines of nWidth characters, each ending in a newline; e.g.
        /// ABCDEFGH at width 3 gives ABC, DEF and GH. A null value leaves the box unchanged.
        /// </summary>
        private void SetValueText(string sValue, int nWidth)
        {
            if (sValue == null)
            {
                return;
            }

            string sFormattedValue = String.Empty;
            int nIdx = 0;
            while (nIdx < sValue.Length)
            {
                int nLen = Math.Min(nWidth, sValue.Length - nIdx);

                sFormattedValue += sValue.Substring(nIdx, nLen);
                sFormattedValue += Environment.NewLine;

                nIdx += nLen;
            }

            textBoxValue.Text = sFormattedValue;
        }

        /// <summary>
        /// Tells the page which identifier is active and enables Delete Identifier only while a row
        /// is selected.
        /// </summary>
        private async void dataGridViewIdentifiers_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridViewIdentifiers.SelectedRows.Count > 0)
            {
                Identifier id = (Identifier)dataGridViewIdentifiers.SelectedRows[0].DataBoundItem;
                await RunScript("Ide_SetActiveIdentifier", id.sName);
                buttonDeleteIdentifier.Enabled = true;
            }
            else
            {
                buttonDeleteIdentifier.Enabled = false;
            }
        }

        /// <summary>
        /// Compared with the text saved on KeyDown; any difference is a user edit, so the identity
        /// is marked changed and the new flag cleared, which stops later identifier updates from
        /// rewriting the description.
        /// </summary>
        private void textBoxIdentityDescription_KeyUp(object sender, KeyEventArgs e)
        {
            if (m_sPreviousIdentityDescription != textBoxIdentityDescription.Text)
            {
                m_bIsNewIdentity = false;
                m_bIdentityChanged = true;
            }
        }

        private void textBoxIdentityDescription_KeyDown(object sender, KeyEventArgs e)
        {
            m_sPreviousIdentityDescription = textBoxIdentityDescription.Text;
        }

        /// <summary>
        /// With pending changes, the call stack is searched for the two menu handlers to learn
        /// whether only a tab is being closed, then the prompt runs.
        /// </summary>
        private async void IdentityEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_bIdentityChanged)
            {
                bool bIconCloseOrCloseAll = new StackTrace().GetFrames().Any(x => x.GetMethod().Name == "closeMenuItem_Click" ||
                                                                                  x.GetMethod().Name == "closeAllButThisToolStripMenuItem_Click");

                await HandleIdentityChangedOnFormClosing(e, bIconCloseOrCloseAll);
            }
        }

        /// <summary>
        /// e.Cancel must be set before the first await, because the closing event has finished by
        /// the time an await resumes. Yes and Cancel hold the close; after Yes or No is handled,
        /// the panel is refreshed without awaiting and the parent is asked to repeat the close.
        /// </summary>
        private async Task HandleIdentityChangedOnFormClosing(FormClosingEventArgs e, bool bTabClosedOnly)
        {
            DialogResult bResult = MessageBox.Show
            (
                "Identity has been changed.\n\nWould you like to save it before continuing?",
                "Warning",
                MessageBoxButtons.YesNoCancel
            );

            if (bResult != DialogResult.No)
            {
                e.Cancel = true;
            }

            if (await HandleChangesPendingDialogResults(bResult))
            {
                // The main form do not refresh this panel when identity is edited
                #pragma warning disable 4014
                CPrestoWebBrowser.InvokePrestoScript("RefreshPanel");
                # pragma warning restore 4014
                // The parent repeats the close either for this tab only or for the window, as the
                // flag says.
                m_Parent.RetriggerClosingEvent(e, bTabClosedOnly, "TabPageIdentities");
            }
        }

        /// <summary>
        /// Returns true at once when nothing changed; otherwise a blocking Yes/No/Cancel box is
        /// shown and false means Cancel.
        /// </summary>
        public async Task<bool> SaveOrDiscardChangedIdentity()
        {
            if (!m_bIdentityChanged)
            {
                return true;
            }

            DialogResult Results = MessageBox.Show
            (
                "Identity has been changed.\n\nWould you like to save it before continuing?",
                "Warning",
                MessageBoxButtons.YesNoCancel
            );

            return await HandleChangesPendingDialogResults(Results);
        }

        /// <summary>
        /// Same flow as above, with the box shown through MessageBoxAsync on this window's handle.
        /// </summary>
        private async Task<bool> SaveOrDiscardChangedIdentityAsync()
        {
            if (!m_bIdentityChanged)
            {
                return true;
            }

            DialogResult Results = await MessageBoxAsync.Show(Handle, "Identity has been changed.\n\nWould you like to save it before continuing?", "Warning", MessageBoxButtons.YesNoCancel);

            return await HandleChangesPendingDialogResults(Results);
        }

        /// <summary>
        /// Clears both flags before acting: Yes saves, No discards by reloading the current tab's
        /// list from the server. Returns false only for Cancel.
        /// </summary>
        private async Task<bool> HandleChangesPendingDialogResults(DialogResult Result)
        {
            if (Result == DialogResult.Yes)
            {
                m_bIsNewIdentity = false;
                m_bIdentityChanged = false;
                await HandleSaveIdentity();
            }
            else if (Result == DialogResult.No)
            {
                m_bIsNewIdentity = false;
                m_bIdentityChanged = false;

                // Reload the identity list.
                m_bAllowTabSelection = false;
                LoadIdentityList();
                m_bAllowTabSelection = true;
            }

            return Result != DialogResult.Cancel;
        }

        /// <summary>
        /// The handler is detached for the whole async selection so selection changes made while
        /// handling it do not re-enter.
        /// </summary>
        private async void listIdentities_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            listIdentities.ItemSelectionChanged -= listIdentities_ItemSelectionChanged;
            await HandleIdentitySelection(e.Item, e.IsSelected);
            listIdentities.ItemSelectionChanged += listIdentities_ItemSelectionChanged;
        }

        /// <summary>
        /// Same as the page list handler, for the global list.
        /// </summary>
        private async void listGlobalIdentities_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            listGlobalIdentities.ItemSelectionChanged -= listGlobalIdentities_ItemSelectionChanged;
            await HandleIdentitySelection(e.Item, e.IsSelected);
            listGlobalIdentities.ItemSelectionChanged += listGlobalIdentities_ItemSelectionChanged;
        }

        /// <summary>
        /// Fits the single column to its content, but never narrower than the list's client width.
        /// </summary>
        private void listIdentities_Layout(object sender, LayoutEventArgs e)
        {
            listIdentities.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            if (listIdentities.Columns.Count > 0)
            {
                if (listIdentities.Columns[0].Width < listIdentities.ClientRectangle.Width)
                {
                    listIdentities.Columns[0].Width = listIdentities.ClientRectangle.Width;
                }
            }
        }

        /// <summary>
        /// Same sizing rule for the global list.
        /// </summary>
        private void listGlobalIdentities_Layout(object sender, LayoutEventArgs e)
        {
            listGlobalIdentities.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            if (listGlobalIdentities.Columns.Count > 0)
            {
                if (listGlobalIdentities.Columns[0].Width < listGlobalIdentities.ClientRectangle.Width)
                {
                    listGlobalIdentities.Columns[0].Width = listGlobalIdentities.ClientRectangle.Width;
                }
            }
        }

        /// <summary>
        /// Dev tools and default context menus follow the developer-mode setting on each
        /// navigation.
        /// </summary>
        private void webViewEditIdentity_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            m_WebViewManager.AreDevToolsEnabled = CIdeConfigManager.LoadedConfig.DeveloperMode;
            m_WebViewManager.AreDefaultContextMenusEnabled = CIdeConfigManager.LoadedConfig.DeveloperMode;
        }

        /// <summary>
        /// Exposes this form to page script under the name IdentityEditorForm before navigating,
        /// then loads GreenScreen.html from the Local Browser Files folder under the startup path;
        /// NavigationCompleted then loads the screen.
        /// </summary>
        private async void IdentityEditorForm_Load(object sender, EventArgs e)
        {
            await m_WebViewManager.AttachHostObject(nameof(IdentityEditorForm), this);
            string localFile = string.Format(@"file:///{0}/Local Browser Files/GreenScreen.html", Application.StartupPath);
            m_WebViewManager.Navigate(localFile);
        }
    }
}
