/*
 * Hosts the main window: it declares the form's settings keys, child forms, editing contexts,
 * events and designer controls, and decides which toolbar buttons and menu items are enabled. The
 * enable methods are small switches that call one another. DisableToolbars and EnableVEToolbars
 * fan out to the browser, device, macro and identities strips, and EnableAdminCommands combines
 * the selected tab, the page mode code ("D" or "M") and the current page's options. The
 * constructor builds the components and then wires the shared CPrestoWebBrowser to this form's
 * WebView2. It then loads docking windows and preview devices, places the toolstrips at fixed
 * positions, restores saved settings, subscribes to config and skin changes, and registers
 * handlers for browser "mouseclick" and "keydown" messages. Focus handling around the menu strip
 * and the device drop-down keeps keyboard focus returning to the browser.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Meldator.Forms;
using Meldator.Properties;
using Crownwood.DotNetMagic.Docking;
using WebViewManager;
using Microsoft.Win32;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Meldator.HelperClasses;
using System.Dynamic;

namespace Meldator
{
    [PermissionSet(SecurityAction.Demand, Name="FullTrust")]
    [ComVisibleAttribute(true)]
    public partial class CMainForm : Form, IMessageFilter
    {
        /// <summary>
        /// Full registry path in the form used by Microsoft.Win32.Registry.GetValue/SetValue, where
        /// the first segment names the hive.
        /// </summary>
        private const string VE_RESPREGPATH = @"HKEY_CURRENT_USER\Software\Esdi\Presto\VisualEditor";
        /// <summary>
        /// Relative path, so it has to be combined with a base folder before any file access.
        /// </summary>
        private const string VE_DEVICEPREVIEWPATH = @"Visual Editor\DeviceList.txt";
        private const string VE_RESPFLAGKEY = @"ResponsiveWarningFlag";
        private const string VE_RESPDLGWARNKEY = @"ResponsiveDialogWarningDisabled";
        /// <summary>
        /// Windows records the MIME type registered for the .css extension under this key, in the
        /// value named by CSS_CONTENTTYPEKEY.
        /// </summary>
        private const string CSS_REGPATH = @"HKEY_CLASSES_ROOT\.css";
        private const string CSS_CONTENTTYPEKEY = "Content Type";
        /// <summary>
        /// DEVICETAGWIDTH, DEVICETAGHEIGHT and DEVICETAGMODE are the consecutive indexes 0, 1 and
        /// 2, so together they address a three-element array or list.
        /// </summary>
        private const int DEVICETAGWIDTH = 0;
        private const int DEVICETAGHEIGHT = 1;
        private const int DEVICETAGMODE = 2;
        private const int TOOLSTRIP_CONNECTIONS_COMBO_EXTRA_WIDTH = 16;
        /// <summary>
        /// SendMessage has two overloads here, told apart by parameter types. This one takes a bool
        /// wParam, which suits on/off messages such as WM_SETREDRAW. The IntPtr overload below
        /// passes raw handles.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);
        /// <summary>
        /// Returns the handle of the window that lies under a point given in screen coordinates.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr WindowFromPoint(Point pt);
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
        private Meldator.Forms.NewFeaturesForm m_NewFeaturesForm = null;
        /// <summary>
        /// Taken from FormProvider.Instance in the constructor, not created here, so every
        /// CMainForm shares the same provider.
        /// </summary>
        private FormProvider m_Forms = null;
        /// <summary>
        /// Created eagerly with the form, unlike most other helper fields, which start null until
        /// the constructor or later code assigns them.
        /// </summary>
        private MacroManager m_MacroManager = new MacroManager();
        private CManagePagesForm m_formPages;
        private Meldator.Forms.GlobalTransforms m_formGlobalTransforms;
        private Meldator.Forms.PageOptionsGlobalRulesForm m_formPageOptionsGlobalRules;
        private ManageCustomizationsForm m_formCustomizations;
        private CManageMacros m_formMacros;
        private Meldator.Forms.ManageSqlQueries m_formSqlQueries;
        private DockingManager m_DockingManager = null;
        private TabPage m_ContextPage = null;
        /// <summary>
        /// Null until assigned. The constructor sets its Location and Size, and DisableLogToolStrip
        /// and EnableLogToolStrip call into it, so it must exist before any of these run.
        /// </summary>
        private LogsToolStrip m_LogsToolStrip = null;
        private bool m_bNewFeaturesAlreadyShown = false;
        private bool m_bInInitializeConnection = false;
        private bool m_bInDesignMode = false;
        private bool m_bInDebug = false;
        private bool m_bInsightEnabled = false;
        private bool m_bPageLandscape = false;
        private bool m_bHideResponsiveWarning = false;
        /// <summary>
        /// Page mode code. Only "M" and "D" are tested in this code: "M" enables the rotate button
        /// and switches EnableAdminCommands to the mobile HTML and transformation ids, and "D"
        /// checks the desktop enabled flag.
        /// </summary>
        private string m_sPageMode = "D";
        private int m_nPageModeWidth = 0;
        private int m_nPageModeHeight = 0;
        private bool m_bActivePageReloadNeeded = false;
        private bool m_bIsOfflineSettings = false;
        private bool m_bStartupError = false;
        private bool m_bSessionIsReloading = false;
        /// <summary>
        /// WM_MOUSEWHEEL and WM_SETREDRAW are the standard Win32 message ids for a mouse wheel turn
        /// and for turning window redraw on or off.
        /// </summary>
        private const int WM_MOUSEWHEEL = 0x20A;
        private const int WM_SETREDRAW = 0x000B;

        public System.Windows.Forms.Timer m_LoadingTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Entries are lowercase and start with a dot, the same form that Path.GetExtension
        /// returns. List.Contains compares case-sensitively, so an extension has to be lowercased
        /// before it is checked against this list.
        /// </summary>
        private List<string> m_lValidTextExtensions = new List<string>() { ".js", ".htm", ".html", ".css", ".json", ".txt", ".csv" };
        private bool m_bBrowseMode = true;
        private string m_sCurrentSessionInfo = string.Empty;

        private TabPage m_PreviousTab;
        /// <summary>
        /// Static, and set to this at the very start of the constructor, so it refers to the most
        /// recently constructed main form, even one that is still being initialised.
        /// </summary>
        private static CMainForm m_Main;
        private CConsoleForm m_ConsoleForm;

        private CIdeContext m_ActivePageContext;
        private CIdeContext m_VisualEditorContext;
        private CIdeContext m_PageEditJSContext;
        private CIdeContext m_PageEditHTMLContext;
        private CIdeContext m_PageEditGenericIfsContext;
        private CIdeContext m_CurrentContext;
        private CIdeContext m_PageSettingContext;
        private CIdeContext m_IdentitiesContext;
        private CIdeContext m_SimpleContext;

        private ToolStripMenuItem m_LastClickedWindowMenuItem;
        private CPalette m_Palette;
        private BackgroundWorker m_BackgroundGetLibraryWorker;
        private bool m_bNeedToRefreshPanel;
        private Meldator.HelperClasses.DefaultBrowserFinder m_DefaultBrowserFinder;
        /// <summary>
        /// Public delegate fields rather than events, so any caller can overwrite or invoke them
        /// directly. They are null until something assigns them.
        /// </summary>
        public PagesImportedHandler PagesImportedEvent;
        public ClosePagesHandler ClosePages;

        private CLoadingForm m_loadingDlg;
        public bool m_LoadingTimeOut;

        public bool SessionLoaded { get; set; }
        public bool CustomizationUIsReloadNeeded { get; set; }
        /// <summary>
        /// The setter calls UpdateTitle on every assignment, even when the value does not change,
        /// so the window title reflects the debug state.
        /// </summary>
        public bool InDebug
        {
            get { return m_bInDebug; }
            set { m_bInDebug = value; UpdateTitle(); } //update title
        }
        public bool InsightEnabled
        {
            get { return m_bInsightEnabled; }
            set { m_bInsightEnabled = value; }
        }
        /// <summary>
        /// Null assignments are ignored, so m_sPageMode is never null. Any other string is
        /// accepted, but only "M" and "D" change the enable logic below.
        /// </summary>
        public string PageMode
        {
            get { return m_sPageMode; }
            set { if(value!=null) m_sPageMode = value; }
        }
        public string PageKeyText { get; set; }
        /// <summary>
        /// A null assignment is ignored, so the property always returns the designer-created button
        /// or a non-null replacement.
        /// </summary>
        public ToolStripDropDownButton DropDownButtonArrange
        {
            get { return toolStripDropDownButtonArrange; }
            set { if (value != null) toolStripDropDownButtonArrange = value; }
        }

        bool m_bProgrammaticSet = false;
        bool m_bProgrammaticSwitchTabs = false;

        public delegate void EndSessionHandler();
        public delegate void ReloadSessionHandler();
        public delegate void EnvironmentChangeHandler();
        public delegate void BrowserRightClickHandler(Int32 nX, Int32 nY, String sInsertVisibleRow, String sInsertVisibleCol, String sElementType, String sElementId, String sContainerId);
        public delegate void TabChangeHandler(string sTabName);
        public delegate void ElementsFocusHandler(object Parameters);
        public delegate void UpdateFocusedElementListHandler(object Parameters);
        public delegate void UnselectAllElementsEventHandler(bool bSomeTargetsExcluded);
        public delegate void ContextSwitchHandler(CContextSwitchEventArgs Args);
        public delegate void VisualEditorOff();
        public delegate void WebPageLoadedHandler();
        public delegate void PagesImportedHandler(ChangeManagementStatus Status);
        public delegate void ClosePagesHandler();
        public event EndSessionHandler EndBrowserSession;
        public event ReloadSessionHandler ReloadBrowserSession;
        public event EnvironmentChangeHandler EnvironmentChange;
        public event BrowserRightClickHandler BrowserRightClick;
        public event TabChangeHandler TabChanged;
        public event ElementsFocusHandler ElementsFocus;
        public event UpdateFocusedElementListHandler UpdateFocusedElementList;
        public event UnselectAllElementsEventHandler UnselectAllElementsEvent;
        public event ContextSwitchHandler ContextSwitched;
        public event VisualEditorOff TurnVisualEditorOff;
        public event WebPageLoadedHandler WebPageLoaded;
        /// <summary>
        /// -1 is the starting value before any undo id has been assigned.
        /// </summary>
        int m_nUndoId = -1 ;
        public int UndoId
        {
            get { return m_nUndoId; }
            set { m_nUndoId = value; }
        }

        /// <summary>
        /// The order matters. The browser strip and refresh panel are turned off first, then the
        /// method awaits DisableMacroToolbar, which stops any macro recording before its buttons
        /// are disabled, and finally the identities menu items are turned off.
        /// </summary>
        public async Task DisableToolbars()
        {
            EnableBrowserToolStrip(false);
            EnableRefreshPanel(false);
            await DisableMacroToolbar();
            EnableIdentitiesToolStrips(false);
        }
        
        /// <summary>
        /// Only the browser strip is re-enabled here. The macro buttons and identities items stay
        /// as DisableToolbars left them, and the refresh panel comes back only if the active-page
        /// tab is selected (see EnableBrowserToolStrip).
        /// </summary>
        public void EnableToolbars()
        {
            EnableBrowserToolStrip(true);
        }

        /// <summary>
        /// Captured at the end of the constructor, after InitializeComponent and
        /// RestoreFormSetting, so it holds the combo's width as laid out at startup.
        /// </summary>
        int m_nConnectionsComboOrigWidth;

        private void EnableIdentitiesToolStrips(bool bEnabled)
        {
            pageIdentitiesToolStripMenuItem.Enabled = bEnabled;
            identitiesToolStripMenuItem.Enabled = bEnabled;
        }

        /// <summary>
        /// EnableUndo and EnableRedo keep the toolbar button and the matching Edit menu item in
        /// step, so both always share one enabled state.
        /// </summary>
        public void EnableUndo(bool bEnabled)
        {
            undoToolStripButton.Enabled = bEnabled;
            undoToolStripMenuItem.Enabled = bEnabled;
        }

        public void EnableRedo(bool bEnabled)
        {
            redoToolStripButton.Enabled = bEnabled;
            redoToolStripMenuItem.Enabled = bEnabled;
        }

        /// <summary>
        /// Sets the browser, device and visual editor strips together. The device strip still
        /// applies its own mode check to the rotate button.
        /// </summary>
        public void EnableVEToolbars(bool bEnable)
        {
            EnableBrowserToolStrip(bEnable);
            EnableDeviceToolbar(bEnable);
            EnableVisualEditorToolbar(bEnable);
        }

        public void EnableMacroToolbar()
        {
            toolStripButtonMacroToggleRecord.Enabled = true;
            toolStripButtonMacroPlay.Enabled = true;
        }

        /// <summary>
        /// The recording stop is awaited before the buttons are disabled. If StopMacroRecording
        /// throws, the two buttons keep their previous state.
        /// </summary>
        public async Task DisableMacroToolbar()
        {
            await StopMacroRecording(false);

            toolStripButtonMacroToggleRecord.Enabled = false;
            toolStripButtonMacroPlay.Enabled = false;
        }

        private void DisableLogToolStrip(bool bAll)
        {
            m_LogsToolStrip.DisableLogToolStrip(bAll);
        }

        private void EnableLogToolStrip()
        {
            m_LogsToolStrip.EnableLogToolStrip();
        }

        /// <summary>
        /// Rotate needs both bEnable and mobile mode. For example, with bEnable true and PageMode
        /// "D", the device drop-down is enabled and rotate stays disabled. With PageMode "M", both
        /// are enabled.
        /// </summary>
        public void EnableDeviceToolbar(bool bEnable)
        {
            toolStripDropDownButtonDevice.Enabled = bEnable;

            bool bRotateEnable = bEnable && PageMode == "M";

            toolStripButtonRotate.Enabled = bRotateEnable;
        }

        /// <summary>
        /// Sets every item on the visual editor strip, separators and labels included, to the same
        /// state.
        /// </summary>
        public void EnableVisualEditorToolbar(bool bEnable)
        {
            foreach (object item in toolStripVisualEditor.Items)
            {
                if(item is ToolStripItem)
                    ((ToolStripItem)item).Enabled = bEnable;
            }
        }

        public void EnableRefreshPanel(bool bEnable)
        {
            toolStripButton_RefreshPanel.Enabled = bEnable;
            refreshToolStripMenuItem.Enabled = bEnable;
        }

        /// <summary>
        /// Panel options is forced off first and turned back on only when enabling while the
        /// active-page tab is selected. On that path the refresh panel is enabled too. When
        /// disabling, the refresh panel is left untouched here, which is why DisableToolbars also
        /// calls EnableRefreshPanel(false).
        /// </summary>
        private void EnableBrowserToolStrip(bool bEnable)
        {
            toolStripButton_AutoLogin.Enabled = bEnable;
            toolStripButton_EnvironmentSetting.Enabled = bEnable;
            connectionToolStripComboBox.Enabled = bEnable;

            // Handle toolStripButton_PanelOptions & toolStripButton_RefreshPanel, based on current tab
            toolStripButton_PanelOptions.Enabled = false;
            
            if (bEnable && tabControlMain.SelectedTab == tabPageActivePage)
            {
                toolStripButton_PanelOptions.Enabled = true;
                EnableRefreshPanel(true);
            }
        }

        /// <summary>
        /// Applies bEnable to most admin items, then narrows the result using the current page.
        /// Each page check can only turn items off, never on. The page checks run only when the
        /// browser is ready and CurrentPage is not null; otherwise bEnable decides alone.
        /// </summary>
        public void EnableAdminCommands(CPrestoPanel CurrentPage, bool bEnable)
        {
            // The edit button depends on the selected tab, bEnable and the screen/transformation
            // rule below. It does not depend on the page's enabled flags, which affect only the
            // edit menu items.
            toolStripButton_Edit.Enabled = (tabControlMain.SelectedTab == tabPageActivePage) ? bEnable : false;
            toolStripButton_EnvironmentSetting.Enabled = bEnable;
            toolStripButton_AutoLogin.Enabled = bEnable;
            toolStripButton_PanelOptions.Enabled = bEnable;
            bool enableEdit = bEnable;
            bool enableIdentities = bEnable;

            if (CPrestoWebBrowser.IsReady && CurrentPage != null)
            {
                // With a mode other than "M" or "D", neither enabled flag is checked, and
                // enableEdit stays equal to bEnable.
                if (PageMode == "M")
                {
                    if (CurrentPage.Options.bMobileEnabled == false)
                        enableEdit = false;
                }
                else if (PageMode == "D")
                {
                    if (CurrentPage.Options.bEnabled == false)
                        enableEdit = false;
                }

                // Pages with IsOa set never get identities enabled, whatever bEnable is.
                if (CurrentPage.Options.IsOa)
                    enableIdentities = false;
            }

            EnableIdentitiesToolStrips(enableIdentities);

            editScreenToolStripMenuItem.Enabled = enableEdit;
            editJavascriptToolStripMenuItem.Enabled = enableEdit;
            editTransformationsToolStripMenuItem.Enabled = enableEdit;
            editPageOptionsToolStripMenuItem.Enabled = enableEdit;

            downloadPageToolStripMenuItem.Enabled = bEnable;
            exportToolStripMenuItem1.Enabled = bEnable;
            manageSQLQueriesToolStripMenuItem.Enabled = bEnable;
            viewToolStripMenuItem.Enabled = bEnable;
            autoLoginToolStripMenuItem.Enabled = bEnable;

            toolStripMenuItemManagePages.Enabled = bEnable;
            toolStripMenuItemManageMacros.Enabled = bEnable;
            toolStripMenuItemManageCustomizations.Enabled = bEnable;
            advancedConfigToolStripMenuItem.Enabled = bEnable;

            modifySkinToolStripMenuItem.Enabled = bEnable;
            userResourcesToolStripMenuItem.Enabled = bEnable;
            toolStripButtonLaunchBrowser.Enabled = bEnable;

            screenContainerToolStripMenuItem.Enabled = bEnable;

            // In mobile mode the mobile ids replace the desktop ids. For example, with PageMode
            // "M", nMobileHtmlId 0 and nMobileTransformationId 5, the first rule fires: Edit
            // Screen and the edit button are disabled, and Edit Transformations keeps its earlier
            // state. If both ids are 0 or both are non-zero, neither rule changes anything.
            if (CPrestoWebBrowser.IsReady && CurrentPage != null)
            {
                int nHtmlID = CurrentPage.Options.nHtmlId;
                int nTransformationID = CurrentPage.Options.nTransformationId;

                if (PageMode == "M")
                {
                    nHtmlID = CurrentPage.Options.nMobileHtmlId;
                    nTransformationID = CurrentPage.Options.nMobileTransformationId;
                }

                // Cannot edit page screen if there are transformations but no screen
                // and cannot edit page transformations if there is a screen but no transformations
                if (nTransformationID != 0 && nHtmlID == 0)
                {
                    editScreenToolStripMenuItem.Enabled = false;
                    toolStripButton_Edit.Enabled = false;
                }
                if (nHtmlID != 0 && nTransformationID == 0)
                {
                    editTransformationsToolStripMenuItem.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Toggles the File and Edit commands together with their toolbar buttons. Undo and redo go
        /// through their helpers, so their menu items and buttons follow as well.
        /// </summary>
        private void SetCustomizationControlsEnabled(bool enable)
        {
            saveToolStripMenuItem.Enabled = enable;                                                                     //File->Save
            closeToolStripMenuItem.Enabled = enable;                                                                    //File->Close
            saveAllToolStripMenuItem.Enabled = enable;                                                                  //File->Save All
            pasteToolStripMenuItem.Enabled = enable;                                                                    //Edit->Paste
            cutToolStripMenuItem.Enabled= enable;                                                                       //Edit->Cut
            selectAllToolStripMenuItem.Enabled = enable;                                                                //Edit->Select All
            copyToolStripMenuItem.Enabled = enable;                                                                     //Edit->Copy
            EnableUndo(enable);
            EnableRedo(enable);                                                                                         //Edit->Redo
            findToolStripMenuItem.Enabled = enable;                                                                     //Edit->Find
            findNextToolStripMenuItem.Enabled = enable;                                                                 //Edit->Find Next
            replaceToolStripMenuItem.Enabled = enable;                                                                  //Edit->Replace
            findPreviousToolStripMenuItem.Enabled = enable;                                                             //Edit->Find Previous
            goToToolStripMenuItem.Enabled = enable;                                                                     //Edit->Go To
            saveToolStripButton.Enabled = enable;
            pasteToolStripButton.Enabled = enable;
            cutToolStripButton.Enabled = enable;
            copyToolStripButton.Enabled = enable;
        }

        /// <summary>
        /// The foreach casts every top-level menu item to ToolStripMenuItem, so menuStrip1 must
        /// contain only menu items. It runs on each browser "mouseclick" message, so a click inside
        /// the page closes any open drop-down.
        /// </summary>
        public void HideMenuDropDowns()
        {
            toolStripDropDownButtonDevice.HideDropDown();

            foreach (ToolStripMenuItem deviceToolStripItem in menuStrip1.Items)
            {
                deviceToolStripItem.HideDropDown();
            }
        }

        #region Constructor and Main Form Event Handling

        /// <summary>
        /// The order matters. m_Main is set first so that code run during construction can reach
        /// the form. InitializeComponent must come before webBrowser1 is handed to
        /// CPrestoWebBrowser, because it creates that control. The docking windows and device list
        /// are loaded before the toolstrip layout and settings restore.
        /// </summary>
        public CMainForm()
        {
            m_Main = this;
            m_NewFeaturesForm = new Meldator.Forms.NewFeaturesForm();
            m_Forms = FormProvider.Instance;
            m_loadingDlg = new CLoadingForm();
            m_LoadingTimeOut = false;
            m_bNeedToRefreshPanel = false;
            m_DefaultBrowserFinder = new Meldator.HelperClasses.DefaultBrowserFinder();

            InitializeComponent();

            CPrestoWebBrowser.Browser = webBrowser1;
            CPrestoWebBrowser.CurrentPageUpdated += webBrowser1_CurrentPageUpdated;
            SetFormCGlobalConstants();
            InitializeDockableWindows();
            LoadPreviewDevices();

            // The filter is registered only on Windows versions below 10. On Windows 10 and later,
            // this form's PreFilterMessage does not take part in message dispatch at all.
            if (Environment.OSVersion.Version.Major < 10)
            {
                Application.AddMessageFilter(this); // forward mouse scroll wheel scrolling on non-focused print preview window to webbrowser.
            }

            // Wait() blocks the constructor until the session-loaded state has been applied, so
            // the code below runs only after it completes.
            SetSessionLoaded(false).Wait();

            //toolstrip rendering workaround
            pMainToolStrip.Location = new Point(3, 0);
            // The main strip takes the first row, from y 0 with height 35. The second row starts
            // at y 35 and is ordered by x: logs at 3, macros at 147, page description at 240,
            // visual editor at 600. The grid strip is hidden.
            pMainToolStrip.Size = new Size(771, 35);
            m_LogsToolStrip.Location = new Point(3, 35);
            m_LogsToolStrip.Size = new Size(157, 35);
            PageDescToolStrip.Location = new Point(240, 35);
            PageDescToolStrip.Size = new Size(387, 35);
            toolStripMacro.Location = new Point(147, 35);
            toolStripMacro.Size = new Size(121, 35);
            toolStripVisualEditor.Location = new Point(600, 35);
            toolStripVisualEditor.Size = new Size(49, 35);
            toolStripGrid.Visible = false;

            // Saved settings are restored before the title is set and before the connections combo
            // width is captured at the end.
            RestoreFormSetting();
            // The title is a fixed prefix plus the short version. Later changes to InDebug rebuild
            // it through UpdateTitle.
            m_Main.Text = "Presto " + CUtilityApi.sVersionShort;
            // The active-page tab's Windows menu entry starts checked and is remembered as the
            // last clicked item. The visual editor tab's entry is added unchecked.
            this.m_LastClickedWindowMenuItem = this.AddPageInWindowsMenuStrip(tabPageActivePage);
            this.m_LastClickedWindowMenuItem.Checked = true;
            this.AddPageInWindowsMenuStrip(tabPageVE);

            CIdeConfigManager.ConfigChanged += HandleConfigChanges;
                        
            if(CIdeConfigManager.LoadedConfig.DisableSslValidation)
            {                
                ServicePointManager.ServerCertificateValidationCallback = (o, c, ch, err) => true;
            }
            
            ServicePointManager.Expect100Continue = false; //to solve the 417 issue
            // Created after the config and skin setup above and before the taskbar icon is given
            // the version.
            m_Palette = new CPalette();
            AddVersionToTaskbarIcon();
            SkinEditorForm.SkinChanged += HandleSkinChanges;
            m_nConnectionsComboOrigWidth = connectionToolStripComboBox.Width;

            // Handlers are keyed by the message type string. Any browser message whose type is
            // "mouseclick" or "keydown" is routed to these methods.
            CPrestoWebBrowser.WebMessageHandler.JsonMessageHandlers.Add("mouseclick", WebBrowser_MouseClickMessage);
            CPrestoWebBrowser.WebMessageHandler.JsonMessageHandlers.Add("keydown", WebBrowser_KeyDownMessage);
        }

        private void MenuStrip1_Click(object sender, EventArgs e)
        {
            //move focus to menu strip to bypass issue with first press of Alt key not closing open menus.
            menuStrip1.Focus();
        }

        private void toolStripDropDownButtonDevice_Click(object sender, EventArgs e)
        {
            //move focus to toolStripDropDownButtonDevice, because toolstrip's drop down does not
            //handle focus on its own.
            toolStripDropDownButtonDevice.DropDown.Focus();
        }

        private void WebBrowser_MouseClickMessage(object sender, string sMessage)
        {
            HideMenuDropDowns();
        }

        /// <summary>
        /// MenuStrip1_LostFocus and MenuStrip1_KeyDown each detach both handlers. Whichever fires
        /// first disarms the other, so the pair acts only once per subscription.
        /// </summary>
        private void MenuStrip1_LostFocus(object sender, EventArgs e)
        {
            //take out event after firing
            menuStrip1.LostFocus -= MenuStrip1_LostFocus;
            menuStrip1.KeyDown -= MenuStrip1_KeyDown;

            //move focus back to browser window
            webBrowser1.Focus();
        }
        
        private void MenuStrip1_KeyDown(object sender, KeyEventArgs e)
        {
            //take out event after firing
            menuStrip1.KeyDown -= MenuStrip1_KeyDown;
            menuStrip1.LostFocus -= MenuStrip1_LostFocus;

            // Keys.Menu is the Alt key. Focus goes back to the browser and the key is marked
            // handled, so the menu bar is not activated.
            if (e.KeyCode == Keys.Menu)
            {
                webBrowser1.Focus();
                e.Handled = true; //suppress the alt key action
            }
        }
        #endregion

        private IContainer components;
        private BackgroundWorker backgroundWorker1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem undoToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem findToolStripMenuItem;
        private ToolStripMenuItem replaceToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem viewGreenScreenlToolStripMenuItem;
        private ToolStripContainer toolStripContainer1;
        private ToolStripMenuItem redoToolStripMenuItem;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem findNextToolStripMenuItem;
        private ToolStripMenuItem findPreviousToolStripMenuItem;
        private ToolStripMenuItem goToToolStripMenuItem;
        private ToolStripMenuItem pageOptionsToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripMenuItem adminToolStripMenuItem;
        private ToolStripMenuItem editScreenToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem homeToolStripMenuItem;
        private ContextMenuStrip contextMenuStripTabPage;
        private ToolStripMenuItem closeMenuItem;
        private ToolStripMenuItem saveMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripMenuItem saveAllToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem9;
        private ToolStripSeparator toolStripMenuItem10;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem prestoUserGuideToolStripMenuItem;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private ToolStrip pMainToolStrip;
        private ToolStripButton saveToolStripButton;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripButton cutToolStripButton;
        private ToolStripButton copyToolStripButton;
        private ToolStripButton pasteToolStripButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton undoToolStripButton;
        private ToolStripButton redoToolStripButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButton_Edit;
        private ToolStripButton toolStripButton_AutoLogin;
        private ToolStripButton toolStripButton_EnvironmentSetting;
        private ToolStripButton toolStripButton_PanelOptions;
        private ToolStripButton homeButton;
        /// <summary>
        /// Its startup width is stored in m_nConnectionsComboOrigWidth by the constructor.
        /// </summary>
        private ToolStripComboBox connectionToolStripComboBox;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem gotomeetingToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ContextMenuStrip contextMenuStripVPUI;
        private ToolStripMenuItem VpuiSaveToolStripMenuItem;
        private ToolStripMenuItem VpuiCancelToolStripMenuItem;
        private ToolStripMenuItem toolToolStripMenuItem;
        private ToolStripMenuItem configConnectionToolStripMenuItem;
        private ToolStripMenuItem manageSQLQueriesToolStripMenuItem;
        private ToolStripMenuItem autoLoginToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem windowsToolStripMenuItem;
        private ToolStripMenuItem IdeSettingsToolStripMenuItem;
        private ToolStripMenuItem advancedConfigToolStripMenuItem;
        private ToolStripButton toolStripButtonLaunchBrowser;
        private ToolStrip PageDescToolStrip;
        private ToolStripLabel pageDescriptionToolStripLabel;
        private ToolStripTextBox pageDescriptionToolStripTextBox;
        private ToolStripButton pageDescriptionToolStripButton;
        private ToolStripMenuItem lockedToolStripMenuItem;
        private ToolStripMenuItem supportHomeToolStripMenuItem;
        private ToolStripMenuItem knowledgeBaseToolStripMenuItem;
        private ToolStripMenuItem pageSummaryToolStripMenuItem;
        private ToolStripMenuItem downloadToolStripMenuItem;
        private ToolStripMenuItem downloadPageToolStripMenuItem;
        private ToolStripMenuItem loadIFSFileToolStripMenuItem;
        private ToolStripMenuItem recentFilesToolStripMenuItem;
        private ToolStripMenuItem serverLogsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem modifySkinToolStripMenuItem;
        private ToolStripMenuItem uploadImageToolStripMenuItem;
        private ToolStripMenuItem cloneSkinToolStripMenuItem;
        private ToolStripSeparator uploadImageSeperator;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem createFileToolStripMenuItem;
        private ToolStripMenuItem importFileToolStripMenuItem;
        private ToolStripMenuItem closeAllButThisToolStripMenuItem;
        private ToolStripSeparator logsToolStripSeparator;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem renameToolStripMenuItem;
        private ToolStripMenuItem deletePageToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem userResourcesToolStripMenuItem;
        private ToolStripMenuItem importUserResourceToolStripMenuItem;
        private ToolStripMenuItem createUserResourceToolStripMenuItem;
        private ToolStripSeparator userResourceToolStripSeparator;
        private ToolStripMenuItem paletteToolStripMenuItem;
        private ToolStripMenuItem pageHTMLToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemManagePages;
        private ToolStripMenuItem toolStripMenuItemManageCustomizations;
        private ToolStripButton toolStripButton_RefreshPanel;
        private ToolStripMenuItem toolStripMenuItemManageMacros;
        private TableLayoutPanel tableLayoutPanel1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabelXPath;
        private ToolStripLabel toolStripLabel1;
        private ToolStripButton toolStripButtonMacroToggleRecord;
        private ToolStripButton toolStripButtonMacroPlay;
        public ToolStrip toolStripMacro;
        /// <summary>
        /// Public, so other forms can read the selected tab. EnableBrowserToolStrip and
        /// EnableAdminCommands compare SelectedTab with tabPageActivePage.
        /// </summary>
        public TabControl tabControlMain;
        private TabPage tabPageActivePage;
        private TabPage tabPageScreen;
        private System.Windows.Forms.Panel panel1;
        private ToolStrip miniToolStrip;
        private ErrorProvider errorProvider1;
        private ToolStripMenuItem customPaletteToolStripMenuItem;
        private ToolStripSeparator customPaletteToolStripSeparator;
        private ToolStripMenuItem consoleToolStripMenuItem;
        private TableLayoutPanel tableLayoutPanel;
        private TabPage tabPageVE;
        private System.Windows.Forms.Panel panelBrowser;
        /// <summary>
        /// WebView2 control passed to CPrestoWebBrowser.Browser in the constructor. Focus handlers
        /// return focus to it after menu interaction.
        /// </summary>
        private WebView2 webBrowser1;
        private ToolStripMenuItem pageIdentitiesToolStripMenuItem;
        private ToolStripButton toolStripButton1;
        private ToolStripMenuItem editPageOptionsToolStripMenuItem;
        private ToolStripMenuItem editTransformationsToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem1;
        private ToolStripMenuItem identitiesToolStripMenuItem;
        private ToolStripMenuItem editJavascriptToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItemSwitchToMobile;
        private StatusStrip warningBar;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripDropDownButton toolStripButtonClose;
        private ToolStripPanel TopToolStripPanel;
        private ToolStripContentPanel ContentPanel;
        private ToolStripDropDownButton toolStripButtonNoDisplay;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripMenuItem prestoUpgradersGuideToolStripMenuItem;
        /// <summary>
        /// Hidden in the constructor after the other strips are positioned.
        /// </summary>
        private ToolStrip toolStripGrid;
        private ToolStripButton toolStripButtonAddRowBefore;
        private ToolStripButton toolStripButtonAddRowAfter;
        private ToolStripButton toolStripButtonRemoveRow;
        private ToolStripLabel toolStripLabelGrid;
        private ToolStripMenuItem toolStripMenuItemCodeSnippets;
        private ToolStripDropDownButton toolStripDropDownButtonDevice;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem settingsContainerToolStripMenuItem;
        private ToolStripMenuItem screenContainerToolStripMenuItem;
        private ToolStripButton toolStripButtonRotate;
        private ToolStripMenuItem insightRecordingsStripMenuItem;
        private ToolStripMenuItem javaScriptEvalToolStripMenuItem;
        private ToolStripMenuItem transformationsListToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem globalTransformationsToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem whatsNewToolStripMenuItem;
        private ToolStrip toolStripVisualEditor;
        /// <summary>
        /// Exposed through the DropDownButtonArrange property, whose setter ignores null.
        /// </summary>
        private ToolStripDropDownButton toolStripDropDownButtonArrange;
        private ToolStripMenuItem globalRulesForPageOptionsToolStripMenuItem;
    }
}
