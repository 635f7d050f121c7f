/*
 * Handles what the main form does around its embedded browser and its docked tool windows:
 * keyboard shortcuts sent from page script, reactions to config, skin and customization changes, a
 * version watermark on the form icon, and the View-menu toggles. InitializeDockableWindows builds
 * the docking manager and a set of named IDE contexts. ChangeContext stores one of them in
 * m_CurrentContext, and every window toggle and DockableWindowClosed acts on that current context.
 * Export and Import share a pattern: validate through CPrestoConv, show the counts for
 * confirmation, run the operation, then report any non-success code through
 * GetChangeManagementStatusMessage. AfterShown selects the active-page context and loads the
 * connection. OnDoneWebPageInit runs after each page load to reset state, choose desktop or mobile
 * mode and re-enable the UI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Meldator.Api;
using Meldator.HelperClasses;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Docking;
using Newtonsoft.Json;
using WebViewManager;

namespace Meldator
{
    public partial class CMainForm : Form, IMessageFilter
    {
        /// <summary>
        /// Receives a keyboard event that page script sends as JSON and maps it to IDE commands.
        /// Because it is async void, the sender gets control back at the first await and cannot
        /// observe when the command finishes or whether it failed.
        /// </summary>
        public async void WebBrowser_KeyDownMessage(object sender, string sMessage)
        {
            // A Ctrl+S press arrives with CtrlKey true and Key "s". The string comparisons below
            // are case-sensitive, so a key reported as "S" or "Y" matches no branch.
            PrestoWebView.CDOMKeyboardMessage DOMMessage = JsonConvert.DeserializeObject<PrestoWebView.CDOMKeyboardMessage>(sMessage);

            // Only Ctrl combinations go through this chain. A lone Alt press is handled in the
            // else branch, and every other key is ignored.
            if (DOMMessage.CtrlKey)
            {
                if (DOMMessage.Key == "y")
                {
                    await Redo();
                }
                else if (DOMMessage.Key == "s")
                {
                    // Ctrl+S saves whichever document tab is currently selected in the main tab
                    // control.
                    await saveDocTab(tabControlMain.SelectedTab);
                }
                else if (DOMMessage.Key == "z")
                {
                    await Undo();
                }
                else if (DOMMessage.Key == "F11")
                {
                    // Ctrl+F11 and Ctrl+F12 open the hidden settings form and the JavaScript
                    // evaluation form. Neither is reachable from the menus built in this file.
                    await HiddenSettingsForm.ShowHiddenSettingsForm();
                }
                else if (DOMMessage.Key == "F12")
                {
                    await Forms.EvalJavascriptForm.ShowEvalJavascriptForm();
                }
            }
            else if (DOMMessage.Key == "Alt")
            {
                // An Alt press inside the browser does not reach the WinForms menu. Focus is moved
                // to the menu strip and the File item is selected by hand to give the usual Alt
                // behaviour.
                menuStrip1.Select();
                fileToolStripMenuItem.Select();
                // Each handler is removed before it is added, so every Alt press leaves exactly
                // one subscription. Without the removals, repeated Alt presses would stack
                // handlers, and MenuStrip1_KeyDown and MenuStrip1_LostFocus would run several
                // times per event.
                menuStrip1.KeyDown -= MenuStrip1_KeyDown;
                menuStrip1.KeyDown += MenuStrip1_KeyDown;
                menuStrip1.LostFocus -= MenuStrip1_LostFocus;
                menuStrip1.LostFocus += MenuStrip1_LostFocus;
            }
        }

        /// <summary>
        /// Copies the two timeout settings from the loaded config into the converter and API
        /// singletons, so an edited config applies without a restart. ExodusTimeOut goes to
        /// CPrestoConv, and ApiTimeout is passed to CPrestoApi as seconds.
        /// </summary>
        private void HandleConfigChanges(object sender, EventArgs e)
        {
            CPrestoConv.Instance.UpdateTimeOut(CIdeConfigManager.LoadedConfig.ExodusTimeOut);
            Meldator.Api.CPrestoApi.Instance.SetTimeoutInSeconds(CIdeConfigManager.LoadedConfig.ApiTimeout);
        }

        /// <summary>
        /// A skin change only rebuilds the list of available skin files.
        /// </summary>
        private void HandleSkinChanges(object sender, EventArgs e)
        {
            LoadSkinFileList();
        }

        /// <summary>
        /// The panel is refreshed before the deleted customization's tab is closed. The tab is
        /// identified by the current target's name together with the customization type and number.
        /// </summary>
        private async void HandleCustomizationDeleted(ECustomizationType Type, int nCustomization)
        {
            await SoftRefreshPanel();
            CloseTab(CPrestoConv.Instance.Target.sName, Type, nCustomization, false, false, false);
        }

        /// <summary>
        /// Draws the major.minor version in the bottom-right corner of the form icon, with a black
        /// outline and a vertical blue gradient fill. It then assigns the result as the form's
        /// Icon, which is also what the taskbar shows.
        /// </summary>
        private void AddVersionToTaskbarIcon()
        {
            Icon FavIcon = this.Icon;
            // Drawing happens on a bitmap copy, so the form keeps its old icon until the new one
            // is assigned below.
            Bitmap FavIconBitmap = FavIcon.ToBitmap();
            Graphics FavIconGraphics = Graphics.FromImage(FavIconBitmap);
            Font WatermarkFont = new Font("Impact", 14, FontStyle.Bold, GraphicsUnit.Pixel);
            StringFormat WatermarkStringFormat = new StringFormat();
            // The layout rectangle covers the whole bitmap. With Far alignment on both axes, the
            // text is anchored to the bottom-right corner.
            Rectangle WatermarkRectangle = new Rectangle(0, 0, FavIconBitmap.Width, FavIconBitmap.Height);

            WatermarkStringFormat.Alignment = StringAlignment.Far;
            WatermarkStringFormat.LineAlignment = StringAlignment.Far;
            Pen WatermarkOutline = new Pen(Color.Black, 3); // Pen used to draw the shadow for the
            // The 3-pixel outline is drawn before the fill. The fill then covers the inner half of
            // the stroke, so only a thin dark edge stays visible around each glyph.
            WatermarkOutline.LineJoin = System.Drawing.Drawing2D.LineJoin.Round; // Make it round, or the text can look bad as it is too "sharp"
            // The gradient rectangle covers only the bottom band, one font height tall, because
            // that is where the bottom-aligned text lands. For a bitmap of height H and a font
            // Height h, the band starts at y = H − h. The 90-degree angle runs the gradient top to
            // bottom, from CornflowerBlue to AliceBlue.
            System.Drawing.Drawing2D.LinearGradientBrush linearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, FavIconBitmap.Height - WatermarkFont.Height, FavIconBitmap.Width, WatermarkFont.Height), Color.CornflowerBlue, Color.AliceBlue, 90.0f);
            // sVersion needs at least one dot: a value shaped "A.B.C" gives "A.B". With no dot,
            // VersionParts[1] throws IndexOutOfRangeException.
            string[] VersionParts = CUtilityApi.sVersion.Split('.');
            string  sVersionMajorMinor = VersionParts[0] + "." + VersionParts[1];
            System.Drawing.Drawing2D.GraphicsPath WatermarkPath = new System.Drawing.Drawing2D.GraphicsPath();


            // The font was created with GraphicsUnit.Pixel, so WatermarkFont.Size is 14 and the
            // glyph outlines are 14 pixels in the bitmap's coordinates.
            WatermarkPath.AddString(sVersionMajorMinor, WatermarkFont.FontFamily, (int)WatermarkFont.Style, WatermarkFont.Size, WatermarkRectangle, WatermarkStringFormat);
            // Anti-aliasing and high-quality pixel offset smooth the edges of glyphs this small.
            FavIconGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            FavIconGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            FavIconGraphics.DrawPath(WatermarkOutline, WatermarkPath);
            FavIconGraphics.FillPath(linearGradientBrush, WatermarkPath);

            // GetHicon creates a separate icon handle from the finished drawing. That is why the
            // bitmap can be disposed a few lines later without affecting the icon now on the form.
            FavIcon = Icon.FromHandle(FavIconBitmap.GetHicon());
            this.Icon = FavIcon;

            WatermarkPath.Dispose();
            WatermarkFont.Dispose();
            WatermarkStringFormat.Dispose();
            FavIconGraphics.Dispose();
            FavIconBitmap.Dispose();
        }

        /// <summary>
        /// Gives other classes a static route to the form instance held in m_Main.
        /// </summary>
        public static CMainForm Main
        {
            get
            {
                return m_Main;
            }
        }

        /// <summary>
        /// Exposes the designer's private components container to other classes.
        /// </summary>
        public System.ComponentModel.IContainer Components
        {
            get
            {
                return components;
            }
        }

        #region Form Init
        /// <summary>
        /// Sets menu captions at runtime. An ampersand marks the next letter as that item's Alt
        /// access key, so "&amp;Green Screen" opens with G once the menu is active.
        /// </summary>
        private void SetFormCGlobalConstants()
        {
            viewGreenScreenlToolStripMenuItem.Text = "&Green Screen";
            pageOptionsToolStripMenuItem.Text = "Page &Customizations";
            autoLoginToolStripMenuItem.Text = "A&uto Logins";
            pageIdentitiesToolStripMenuItem.Text = "Page &Identities";
            toolStripMenuItemManagePages.Text = "&Pages";
            propertiesToolStripMenuItem.Text = "&Element Properties";
            adminToolStripMenuItem.Text = "&Active Page";
            // Toolbar buttons show no access key, so this caption carries no ampersand.
            toolStripButton_PanelOptions.Text = "Page Customizations";
        }

        /// <summary>
        /// Creates the docking manager and builds the named contexts, each with the tool windows
        /// and menu items that belong to it. m_CurrentContext is only set later by ChangeContext,
        /// so this must run before any toggle handler or DockableWindowClosed can be used.
        /// </summary>
        private void InitializeDockableWindows()
        {
            // Docked windows are hosted inside panel1 with the IDE visual style. Floating windows
            // reuse the form's icon in the taskbar.
            m_DockingManager = new DockingManager(panel1, VisualStyle.IDE);
            m_DockingManager.FloatingTaskBarIcon = Icon;
            // When the user hides docked content through the docking UI, DockableWindowClosed
            // passes the closure on to the current context.
            m_DockingManager.ContentHiding += new Crownwood.DotNetMagic.Docking.DockingManager.ContentHidingHandler(this.DockableWindowClosed);

            //Register Events for form methods that are being called from Presto
            m_Forms.PageOptions.ShowBrowserTabInMainForm = new CPageOptionsForm.ShowBrowserTab(ShowActivePanelTab);
            m_Forms.ElementProperties.EnableUndoToolStripButton = new CElementPropertiesForm.EnableUndoIcon(EnableUndoToolStripMenuItem);
            m_Forms.ElementProperties.EnableRedoToolStripButton = new CElementPropertiesForm.EnableRedoIcon(EnableRedoToolStripMenuItem);
            // The cast turns the VisualEditorPreviewing method group into the delegate type the
            // properties form expects.
            m_Forms.ElementProperties.EnablePreviewEvent = (CElementPropertiesForm.EnabledPreview)VisualEditorPreviewing;

            // Remove VE context if Version < 1.8
            ResetVEContextIfLoadedConfigVersionLessThan18();

            //Define UIContexts
            if (m_ConsoleForm == null)
            {
                // Only one console form is created. The same instance is registered in both the
                // active-page and visual-editor contexts, and the null guard keeps that instance
                // if this method runs again.
                m_ConsoleForm = new CConsoleForm(this);
            }

            // The name string is the key that matches entries in the loaded context configs, as
            // ResetVEContextIfLoadedConfigVersionLessThan18 does with "visualeditor".
            m_ActivePageContext = new CIdeContext(m_DockingManager, "activepage");
            // AddWindow ties a form to a window-type key and to the menu item whose Checked state
            // the View-menu click handlers read.
            m_ActivePageContext.AddWindow(m_Forms.PageOptions, CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_OPTIONS, pageOptionsToolStripMenuItem);
            m_ActivePageContext.AddWindow(m_ConsoleForm, CGlobalConstants.EWindowType.WINDOWTYPE_CONSOLE, consoleToolStripMenuItem);

            m_VisualEditorContext = new CIdeContext(m_DockingManager, "visualeditor");
            m_VisualEditorContext.AddWindow(m_Forms.TransformationsList, CGlobalConstants.EWindowType.WINDOWTYPE_TRANSFORMATIONS, transformationsListToolStripMenuItem);
            m_VisualEditorContext.AddWindow(m_Forms.ElementProperties, CGlobalConstants.EWindowType.WINDOWTYPE_PROPERTIES, propertiesToolStripMenuItem);
            m_VisualEditorContext.AddWindow(m_Forms.Palette, CGlobalConstants.EWindowType.WINDOWTYPE_PALETTE, paletteToolStripMenuItem);
            m_VisualEditorContext.AddWindow(m_Forms.GreenScreen, CGlobalConstants.EWindowType.WINDOWTYPE_GREEN_SCREEN, viewGreenScreenlToolStripMenuItem);
            m_VisualEditorContext.AddWindow(m_ConsoleForm, CGlobalConstants.EWindowType.WINDOWTYPE_CONSOLE, consoleToolStripMenuItem);
            // AddMenuItem attaches a menu item to a context. The visual editor context registers
            // both save items but no download items.
            m_VisualEditorContext.AddMenuItem(saveToolStripMenuItem);
            m_VisualEditorContext.AddMenuItem(saveMenuItem);

            // The HTML customization context offers the green screen and code snippets windows
            // plus the save and download commands.
            m_PageEditHTMLContext = new CIdeContext(m_DockingManager, "customization");
            m_PageEditHTMLContext.AddWindow(m_Forms.GreenScreen, CGlobalConstants.EWindowType.WINDOWTYPE_GREEN_SCREEN, viewGreenScreenlToolStripMenuItem);
            m_PageEditHTMLContext.AddWindow(m_Forms.CodeSnippetForm, CGlobalConstants.EWindowType.WINDOWTYPE_CODESNIPPETS, toolStripMenuItemCodeSnippets);
            m_PageEditHTMLContext.AddMenuItem(saveMenuItem);
            m_PageEditHTMLContext.AddMenuItem(downloadToolStripMenuItem);
            m_PageEditHTMLContext.AddMenuItem(downloadPageToolStripMenuItem);

            // The generic IFS context registers no tool windows, only the download and save menu
            // items.
            m_PageEditGenericIfsContext = new CIdeContext(m_DockingManager, "genericifs");
            m_PageEditGenericIfsContext.AddMenuItem(downloadToolStripMenuItem);
            m_PageEditGenericIfsContext.AddMenuItem(downloadPageToolStripMenuItem);
            m_PageEditGenericIfsContext.AddMenuItem(saveMenuItem);

            // The JavaScript context is the only one here that includes the page HTML window.
            m_PageEditJSContext = new CIdeContext(m_DockingManager, "javascript");
            m_PageEditJSContext.AddWindow(m_Forms.GreenScreen, CGlobalConstants.EWindowType.WINDOWTYPE_GREEN_SCREEN, viewGreenScreenlToolStripMenuItem);
            m_PageEditJSContext.AddWindow(m_Forms.PageHtml, CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_HTML, pageHTMLToolStripMenuItem);
            m_PageEditJSContext.AddWindow(m_Forms.CodeSnippetForm, CGlobalConstants.EWindowType.WINDOWTYPE_CODESNIPPETS, toolStripMenuItemCodeSnippets);
            m_PageEditJSContext.AddMenuItem(downloadToolStripMenuItem);
            m_PageEditJSContext.AddMenuItem(downloadPageToolStripMenuItem);
            m_PageEditJSContext.AddMenuItem(saveMenuItem);

            // The settings, identities and simple contexts are created with no windows or menu
            // items registered in this method.
            m_PageSettingContext = new CIdeContext(m_DockingManager, "settings");
            m_IdentitiesContext = new CIdeContext(m_DockingManager, "identities");
            m_SimpleContext = new CIdeContext(m_DockingManager, "simple");
        }

        /// <summary>
        /// Run through the VE context and remove it from the config file if it's version is less than 1.8
        /// </summary>
        private void ResetVEContextIfLoadedConfigVersionLessThan18()
        {
            // Only configs whose Version is 1.7 or lower are changed. For those, any saved
            // "visualeditor" context entry is dropped from the in-memory list.
            if (CIdeConfigManager.LoadedConfig.Version <= 1.7)
            {
                foreach (CIdeContextConfig tConfig in CIdeConfigManager.LoadedConfig.m_ContextConfigs)
                {
                    if (tConfig.m_sName == "visualeditor")
                    {
                        // Removing an item from the list being enumerated would make the next
                        // iteration throw. The break right after the removal leaves the loop
                        // first, so at most the first matching entry is removed.
                        CIdeConfigManager.LoadedConfig.m_ContextConfigs.Remove(tConfig);
                        break;
                    }
                }
            }
        }

        #region Load Device List
        //Load device list into the toolstrip menu item
        private void LoadPreviewDevices()
        {
            
            // The device list is read from a "Visual Editor\DeviceList.txt" file next to the
            // executable. If the file is missing, the device dropdown gets no items from this
            // method.
            System.IO.FileInfo FileInfo = new System.IO.FileInfo(Application.ExecutablePath);
            string sFilePath = FileInfo.Directory.FullName + "\\Visual Editor\\DeviceList.txt";

            if (System.IO.File.Exists(sFilePath))
            {
                bool bIsFirstDevice = true;
                // ReadLines reads the file lazily, one line per loop iteration, rather than
                // loading it all first.
                IEnumerable<string> sLines = System.IO.File.ReadLines(sFilePath);

                foreach (string sLine in sLines)
                {
                    // A line must have exactly four semicolon-separated fields, and any other
                    // count is skipped. For example, "Phone;a;b;M" adds an item captioned Phone,
                    // with Tag {a, b, M} and the mobile icon.
                    string[] tokens = sLine.Split(';');

                    if (tokens.Length == 4)
                    {
                        ToolStripMenuItem tempTSMI = (toolStripDropDownButtonDevice.DropDownItems.Add(tokens[0]) as ToolStripMenuItem);
                        tempTSMI.Text = tokens[0];
                        // The Tag keeps the second, third and fourth fields, including the type
                        // flag, for code that reads the selected device later.
                        tempTSMI.Tag = new List<string> { tokens[1], tokens[2], tokens[3] };
                        tempTSMI.Padding = new Padding(0, 5, 0, 5);
                        tempTSMI.TextAlign = ContentAlignment.MiddleLeft;

                        // Flag "D" selects pc_icon and "M" selects mobile_icon. Any other flag
                        // leaves the item without an image.
                        if (tokens[3] == "D")
                        {
                            tempTSMI.Image = Meldator.Properties.Resources.pc_icon;
                        }
                        else if (tokens[3] == "M")
                        {
                            tempTSMI.Image = Meldator.Properties.Resources.mobile_icon;
                        }

                        // Only the first valid line sets the preview label, so that device is what
                        // the label shows after loading.
                        if (bIsFirstDevice)
                        {
                            SetDevicePreviewLabel(tokens[0]);
                            bIsFirstDevice = false;
                        }
                    }
                }
            }
        }
        #endregion
        #endregion

        #region UI Events
        #region Menu Events
        /// <summary>
        /// Stores the new context, then raises ContextSwitched with both the previous and the new
        /// context, so subscribers can hide one set of windows and show the other. The null check
        /// skips raising when nothing is subscribed.
        /// </summary>
        private void ChangeContext(CIdeContext NewContext)
        {
            CIdeContext OldContext = m_CurrentContext;
            m_CurrentContext = NewContext;

            if (ContextSwitched != null) ContextSwitched(new CContextSwitchEventArgs(OldContext, m_CurrentContext));
        }

        /// <summary>
        /// The docking manager identifies content by UniqueName. Forwarding that name keeps the
        /// current context's state in step when a window is closed from its own title bar rather
        /// than from the View menu. The event is not cancelled, so the window still hides.
        /// </summary>
        private void DockableWindowClosed(Crownwood.DotNetMagic.Docking.Content pContent, System.ComponentModel.CancelEventArgs e)
        {
            m_CurrentContext.CloseWindow(pContent.UniqueName);
        }

        /// <summary>
        /// The View-menu handlers only read Checked and never change it. A checked item means the
        /// window is open, so the click closes it; otherwise the click shows it through the current
        /// context.
        /// </summary>
        private void pageOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pageOptionsToolStripMenuItem.Checked) m_CurrentContext.CloseWindow(CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_OPTIONS);
            else m_CurrentContext.ShowWindow(CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_OPTIONS);
        }

        private async void pageIdentitiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await ShowIdentitiesEditor();
        }

        /// <summary>
        /// Opening goes through the public ShowElementProperties, so other code can show the
        /// properties window the same way the menu does.
        /// </summary>
        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (propertiesToolStripMenuItem.Checked) m_CurrentContext.CloseWindow(CGlobalConstants.EWindowType.WINDOWTYPE_PROPERTIES);
            else ShowElementProperties();
        }

        public void ShowElementProperties()
        {
            m_CurrentContext.ShowWindow(CGlobalConstants.EWindowType.WINDOWTYPE_PROPERTIES);
        }

        private void transformationsListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (transformationsListToolStripMenuItem.Checked) m_CurrentContext.CloseWindow(CGlobalConstants.EWindowType.WINDOWTYPE_TRANSFORMATIONS);
            else ShowTransformationsList();
        }

        /// <summary>
        /// Opens the transformations window in the current context. It is public so other code can
        /// show it without going through the menu item.
        /// </summary>
        public void ShowTransformationsList()
        {
            m_CurrentContext.ShowWindow(CGlobalConstants.EWindowType.WINDOWTYPE_TRANSFORMATIONS);
        }

        private void ViewGreenScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (viewGreenScreenlToolStripMenuItem.Checked) m_CurrentContext.CloseWindow(CGlobalConstants.EWindowType.WINDOWTYPE_GREEN_SCREEN);
            else m_CurrentContext.ShowWindow(CGlobalConstants.EWindowType.WINDOWTYPE_GREEN_SCREEN);
        }

        private void pageSummaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (pageSummaryToolStripMenuItem.Checked) m_CurrentContext.CloseWindow(CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_SUMMARY);
            else m_CurrentContext.ShowWindow(CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_SUMMARY);
        }
        #endregion
        #endregion

        #region Import/Export functions
        /// <summary>
        /// Exports in two phases: ValidateExport reports what would be exported and asks for
        /// confirmation, then Export builds the file. The result is either handed to the MDCMS
        /// request form, or read back through CPrestoConv, deleted there and saved locally as XML.
        /// sFileNamePrefix sets only the suggested file name.
        /// </summary>
        public void Export(List<CPageID> PageIds, List<string> Queries, List<string> Macros, string sFileNamePrefix = "screens")
        {
            ChangeManagementStatus OConnectStatus;
            bool bContinue = false;
            // Defaults to true. Only the checkbox dialog can change it through its ref parameter;
            // with the plain dialog, contents are always included.
            bool bIncludeContents = true;

            this.Cursor = Cursors.WaitCursor;
            bool bIsDefaultIfs = false;

            // ValidateExport sets bIsDefaultIfs through ref, and the same value is passed to
            // Export later, so both phases work on the same setting.
            OConnectStatus = CPrestoConv.Instance.ValidateExport(PageIds, Queries, Macros, ref bIsDefaultIfs);
            this.Cursor = Cursors.Default;
            if (OConnectStatus.eStatusCode == ChangeManagementStatusCode.SUCCESS)
            {
                // The confirmation lists one count per category on its own line, such as " 3
                // Pages" followed by " 0 Custom HTML files", before any not-found lists.
                string sVerificationMessageText = "The following will be exported:" +
                                              "\n " + OConnectStatus.nScreensCount +
                                              " Pages" +
                                              "\n " + OConnectStatus.nCustomPagesCount +
                                              " Custom HTML files" +
                                              "\n " + OConnectStatus.nCustomJavascriptCount +
                                              " Custom JavaScript files" +
                                              "\n " + OConnectStatus.nTransformationsCount +
                                              " Transformation files" +
                                              "\n " + OConnectStatus.nStoredQueriesCount +
                                              " SQL Queries" +
                                              "\n " + OConnectStatus.nMacrosCount +
                                              " Macros" +
                                              "\n";
                // Each not-found list is added only when it is non-empty, as one "\n - name" line
                // per missing item.
                if (OConnectStatus.NotFoundScreens.Count > 0)
                {
                    sVerificationMessageText += "\n The following Screens were not found: \n - " +
                        string.Join("\n - ", OConnectStatus.NotFoundScreens);
                }
                if (OConnectStatus.NotFoundQueries.Count > 0)
                {
                    sVerificationMessageText += "\n The following SQL queries were not found: \n - " +
                        string.Join("\n - ", OConnectStatus.NotFoundQueries);
                }
                if (OConnectStatus.NotFoundMacros.Count > 0)
                {
                    sVerificationMessageText += "\n The following Macros were not found: \n - " +
                        string.Join("\n - ", OConnectStatus.NotFoundMacros);
                }
                sVerificationMessageText += "\n\nDo you want to continue?";

                DialogResult result;
                // DisplayIncludeContents chooses between the dialog with the include-contents
                // checkbox and a plain Yes/No box. Both return Yes to continue.
                if (CIdeConfigManager.LoadedConfig.DisplayIncludeContents)
                {
                    result = HelperClasses.CMessageBoxCheckbox.Show(sVerificationMessageText, "Export",
                                                                                                      "Include contents of customization files",
                                                                                                      ref bIncludeContents);
                }
                else
                {
                    result = MessageBox.Show(sVerificationMessageText, "Export",
                                                                                                       MessageBoxButtons.YesNo);
                }
                // Any result other than Yes, including closing the dialog, leaves bContinue false,
                // and the method ends without exporting.
                if (result == DialogResult.Yes)
                {
                    bContinue = true;
                }
            }
            else if (OConnectStatus.eStatusCode != ChangeManagementStatusCode.CANCELLED)
            {
                MessageBox.Show(GetChangeManagementStatusMessage(OConnectStatus.eStatusCode), "Export Error");
            }


            if (bContinue)
            {
                string sXmlContent = string.Empty;

                //Start the exporting process
                this.Cursor = Cursors.WaitCursor;
                OConnectStatus = CPrestoConv.Instance.Export(PageIds, Queries, Macros, bIncludeContents, bIsDefaultIfs);
                this.Cursor = Cursors.Default;

                bool bExportToIfs = true;
                // In MDCMS mode, the request form receives the path of the exported file and takes
                // over from there. sXmlContent stays empty, so no save dialog appears below.
                if ((OConnectStatus.eStatusCode == ChangeManagementStatusCode.SUCCESS) && (CIdeConfigManager.LoadedConfig.ChangeManagement == "MDCMS"))
                {
                    //The MDCMS process will download the export file and let the user decide
                    //what to do - submit directly via html form or save to file system
                    bExportToIfs = false;
                    // The using block disposes the request form once its modal dialog closes.
                    using (var MDCMSAddRequestForm = new MDCMSAddRequestForm(OConnectStatus.FilePath))
                    {
                        MDCMSAddRequestForm.ShowDialog(this);
                    }
                }

                if (bExportToIfs && (OConnectStatus.eStatusCode == ChangeManagementStatusCode.SUCCESS))
                {
                    //Get the file contents from IFS
                    CPrestoIfsFile IfsFile = CPrestoConv.Instance.GetIfsFile(OConnectStatus.FilePath);

                    // A missing file or null content is turned into EXPORT_WRITE_FAILED, so the
                    // error branch below reports it.
                    if ((IfsFile != null) && (IfsFile.Content != null))
                    {
                        sXmlContent = IfsFile.Content;
                        // The exported file is deleted only after its content has been copied into
                        // sXmlContent.
                        CPrestoConv.Instance.DeleteIfsFile(OConnectStatus.FilePath);
                    }
                    else
                    {
                        OConnectStatus.eStatusCode = ChangeManagementStatusCode.EXPORT_WRITE_FAILED;
                    }
                }

                if (OConnectStatus.eStatusCode == ChangeManagementStatusCode.SUCCESS)
                {
                    // An empty result, whether from the MDCMS path or from empty file content,
                    // skips the save dialog without any message.
                    if (sXmlContent.Length > 0)
                    {
                        using (SaveFileDialog SaveFileDialog = new SaveFileDialog())
                        {
                            SaveFileDialog.CheckFileExists = false;
                            SaveFileDialog.CheckPathExists = true;
                            // The suggested name is the prefix, an underscore, today's date as
                            // eight digits in yyyyMMdd order and ".xml", for example "screens_"
                            // followed by those digits.
                            SaveFileDialog.FileName = sFileNamePrefix + "_" + DateTime.Now.ToString("yyyyMMdd") + ".xml";
                            SaveFileDialog.Filter = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
                            SaveFileDialog.DefaultExt = "xml";

                            //Save the xml to a file
                            if (SaveFileDialog.ShowDialog(this) == DialogResult.OK)
                            {
                                this.Cursor = Cursors.WaitCursor;
                                // FileMode.Create replaces an existing file of that name.
                                // FileShare.None keeps other processes out while it is written,
                                // and Encoding.Default matches the encoding Import reads with.
                                System.IO.FileStream fs = new System.IO.FileStream(SaveFileDialog.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                                System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, Encoding.Default);

                                sw.Write(sXmlContent);
                                // The writer is disposed before the stream so its buffered text is
                                // flushed into the file first.
                                sw.Dispose();
                                fs.Dispose();
                                this.Cursor = Cursors.Default;
                            }
                        }
                    }
                }
                else if (OConnectStatus.eStatusCode != ChangeManagementStatusCode.CANCELLED)
                {
                    MessageBox.Show(GetChangeManagementStatusMessage(OConnectStatus.eStatusCode), "Export Error");
                }
            }
        }

        /// <summary>
        /// Reads the chosen XML file whole, asks ValidateImport for the counts, asks the user to
        /// confirm, then calls Import. On success it raises PagesImportedEvent and shows the
        /// imported counts.
        /// </summary>
        public void Import()
        {
            using (OpenFileDialog OpenFileDialog = new OpenFileDialog())
            {
                OpenFileDialog.Filter = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
                OpenFileDialog.DefaultExt = "xml";

                if (OpenFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The file is opened read-only and without sharing, and decoded with
                    // Encoding.Default, the same encoding Export uses to write.
                    System.IO.FileStream fs = new System.IO.FileStream(OpenFileDialog.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None);
                    System.IO.StreamReader sr = new System.IO.StreamReader(fs, Encoding.Default);
                    string sXmlFileContent = sr.ReadToEnd();
                    sr.Close();
                    fs.Close();

                    ChangeManagementStatus OConnectStatus;
                    bool bContinue = false;

                    this.Cursor = Cursors.WaitCursor;
                    OConnectStatus = CPrestoConv.Instance.ValidateImport(sXmlFileContent);
                    this.Cursor = Cursors.Default;
                    // The counts shown come from validation. Answering No leaves the status at
                    // SUCCESS, so the error check at the end shows nothing.
                    if (OConnectStatus.eStatusCode == ChangeManagementStatusCode.SUCCESS)
                    {
                        if (MessageBox.Show(
                            "The following will be imported:\n " + OConnectStatus.nScreensCount + " Pages" +
                            "\n " + OConnectStatus.nCustomPagesCount + " Custom HTML files" +
                            "\n " + OConnectStatus.nCustomJavascriptCount + " Custom JavaScript files" +
                            "\n " + OConnectStatus.nTransformationsCount + " Transformation files" +
                            "\n " + OConnectStatus.nStoredQueriesCount + " SQL Queries" +
                            "\n " + OConnectStatus.nMacrosCount + " Macros" +
                            "\n\nDo you want to continue?", "Import", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            bContinue = true;
                        }
                    }

                    if (bContinue)
                    {
                        this.Cursor = Cursors.WaitCursor;
                        // The wait cursor stays on through the import and the success message, and
                        // is reset only afterwards.
                        OConnectStatus = CPrestoConv.Instance.Import(sXmlFileContent);

                        if (OConnectStatus.eStatusCode == ChangeManagementStatusCode.SUCCESS)
                        {
                            // Subscribers are told before the success box appears, so they can
                            // refresh while the user reads it.
                            if (PagesImportedEvent != null)
                            {
                                PagesImportedEvent(OConnectStatus);
                            }

                            MessageBox.Show("Successfully imported:" +
                                "\n " + OConnectStatus.nScreensCount + " Pages" +
                                "\n " + OConnectStatus.nCustomPagesCount + " Custom HTML files" +
                                "\n " + OConnectStatus.nCustomJavascriptCount + " Custom JavaScript files" +
                                "\n " + OConnectStatus.nTransformationsCount + " Transformation files" +
                                "\n " + OConnectStatus.nStoredQueriesCount + " SQL Queries" +
                                "\n " + OConnectStatus.nMacrosCount + " Macros", "Import");
                        }
                        this.Cursor = Cursors.Default;
                    }

                    // This check covers both a failed validation and a failed import. It also runs
                    // for codes absent from the message table, which show the generic fallback
                    // text.
                    if (OConnectStatus.eStatusCode != ChangeManagementStatusCode.SUCCESS)
                    {
                        MessageBox.Show(GetChangeManagementStatusMessage(OConnectStatus.eStatusCode), "Import Error");
                    }
                }
            }
        }

        /// <summary>
        /// Maps a status code to user-facing text. The table is rebuilt on every call, and each key
        /// must appear only once, because Dictionary.Add throws ArgumentException on a duplicate
        /// key.
        /// </summary>
        private string GetChangeManagementStatusMessage(ChangeManagementStatusCode eImportStatus)
        {
            Dictionary<ChangeManagementStatusCode, string> ErrorCodes = new Dictionary<ChangeManagementStatusCode, string>();
            ErrorCodes.Add(ChangeManagementStatusCode.SUCCESS, "Success.");
            ErrorCodes.Add(ChangeManagementStatusCode.UNKNOWN_ERROR, "Unknown error has occurred.");

            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_NOFILE, "Imported file has not been found.");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_READ_FAILED, "Unable to read imported file.");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_PARSE_FAILED, "Unable to parse imported file.");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_HASHSETTINGS_NOMATCH, "Panel detection settings do not match with imported file.");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_VERSION_NOMATCH, "This screen was exported in a different version of Presto, and can not be imported in this version.");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_IDENTITIES_FAILED, "Import of indenties has failed.");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_SCREEN_FAILED, "Import of screen has failed.");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_PANELOPTIONS_FAILED, "Import of panel options has failed.");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_CUSTOMPAGE_FAILED, "Import of custom page has failed.");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_CUSTOMJAVASCRIPT_FAILED, "Import of custom javascript has failed.");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_TRANSFORMATIONS_FAILED, "Import of transformations have failed.");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_OPTIONS_FAILED, "Import of screen options have failed.");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_CONFIG_FAILED, "Import of config.bws has failed.");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_UPLOAD_FAILED, "Upload of imported file to IFS has failed,\nplease check existence of tmp folder on IFS.");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_CUSTOM_FAILED, "Import of customizations have failed.");

            ErrorCodes.Add(ChangeManagementStatusCode.EXPORT_NOFILE, "File name of exported file is not provided.");
            ErrorCodes.Add(ChangeManagementStatusCode.EXPORT_RELATED_SCREENS_FOUND, "Related screens have been found.");
            ErrorCodes.Add(ChangeManagementStatusCode.EXPORT_WRITE_FAILED, "Write to exported file has failed.");
            ErrorCodes.Add(ChangeManagementStatusCode.EXPORT_MACROS_FAILED, "Unable to export macro files");
            ErrorCodes.Add(ChangeManagementStatusCode.EXPORT_DOWNLOAD_FAILED, "Unable to download exported file from IFS");
            ErrorCodes.Add(ChangeManagementStatusCode.EXPORT_TIMEOUT, "Timeout occurred during export.");

            ErrorCodes.Add(ChangeManagementStatusCode.FAILED_NOT_SUPPORTED, "Change management is not supported by the server");
            ErrorCodes.Add(ChangeManagementStatusCode.DATABASE_ERROR, "Database error");
            ErrorCodes.Add(ChangeManagementStatusCode.INITIALIZATION_ERROR, "Initialization error");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_MACROS_FAILED, "Unable to import macros");
            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_TABLE_VALIDATION_FAILED, "Unable to validate table structure");

            ErrorCodes.Add(ChangeManagementStatusCode.IMPORT_DUPLICATE_CUSTOMIZATION_NAMES, "The data contains multiple customizations with the same name.\nPlease give the customizations unique names and re-export the data.");

            string sReturnValue = string.Empty;
            // Codes not in the table, CANCELLED for example, give "Unknown error occurred". That
            // differs from the text listed for UNKNOWN_ERROR.
            if (!ErrorCodes.TryGetValue(eImportStatus, out sReturnValue))
            {
                sReturnValue = "Unknown error occurred";
            }

            return sReturnValue;
        }
        #endregion

        #region Web Page Functions

        /// <summary>
        /// Acts only when EndBrowserSession has subscribers and the browser is not busy. In design
        /// mode it leaves the visual editor and tries to return to the active page, showing the
        /// home URL if that works or ending the session if not. Pending property edits are
        /// discarded after that.
        /// </summary>
        public async Task OnEndBrowserSession()
        {
            if (EndBrowserSession != null && !CPrestoWebBrowser.IsBusy)
            {
                EndBrowserSession();

                // The mode flags are set before the first await, so code that runs while this
                // method waits already sees browse mode.
                if (m_bInDesignMode == true)
                {
                    VisualEditorPreviewing(false);
                    m_bBrowseMode = true;
                    m_bInDesignMode = false;

                    if (await SwitchToActivePage())
                    {
                        await ShowHomeUrl();
                    }
                    else
                    {
                        await EndSession();
                    }
                    
                    await m_Forms.ElementProperties.DiscardPendingChanges();
                }
                else
                {
                    await EndSession();
                }
            }
        }

        /// <summary>
        /// Raises ReloadBrowserSession only when it has subscribers.
        /// </summary>
        private void OnReloadBrowserSession()
        {
            if (ReloadBrowserSession != null) ReloadBrowserSession();
        }

        /// <summary>
        /// Raises EnvironmentChange only when it has subscribers. It is public so other classes can
        /// trigger it.
        /// </summary>
        public void OnEnvironmentChange()
        {
            if (EnvironmentChange != null) EnvironmentChange();
        }


        /// <summary>
        /// Runs after the form is first shown. It checks the CSS content type on Windows, selects
        /// the active-page context, loads the connection, and marks the session unloaded if the
        /// converter did not become active.
        /// </summary>
        protected async void AfterShown(object sender, EventArgs e)
        {

            // Check that the MIME-Type is set correctly for CSS (a Windows registry value: Mono's registry has none)
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Convert.ToString(Microsoft.Win32.Registry.GetValue(CSS_REGPATH, CSS_CONTENTTYPEKEY, "")) != "text/css")
            {
                // The startup sequence waits here until the user dismisses the error, then carries
                // on loading anyway.
                await MessageBoxAsync.Show(this.Handle, "Error: The system-wide mime type for CSS files is incorrect.\n\nPlease contact technical support for assistance.",
                    "Presto",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

            // Setting the current context first ensures the menu toggles and DockableWindowClosed
            // have a context to act on before any connection work starts.
            ChangeContext(m_ActivePageContext);
            menuStrip1.Visible = true;
            tabControlMain.Focus();

            await LoadConnection();

            if (CPrestoConv.Instance.Status != EPrestoConvStatus.ACTIVE)
            {//Cannot connect to Dataserver
                await SetSessionLoaded(false);
            }

            // The new-features dialog is shown here only when no connections are saved.
            if (CConnectionList.IsEmpty) await ShowNewFeaturesDialog(false);
        }

        /// <summary>
        /// Runs after each web page finishes initializing. It resets undo state, refreshes the
        /// palette, starts the library check, picks desktop or mobile mode, restores the selected
        /// tab's view, and finally re-enables the toolbars and hides the loading dialog.
        /// </summary>
        public async void OnDoneWebPageInit()
        {
            //Reset undo removal counter
            m_nUndoId = -1;

            await RefreshPalette();
            System.Diagnostics.Trace.Write("Done webpage init: " + System.DateTime.Now.ToString("HH:mm:ss:fff"));

            // The library check runs in the background, so the version check and page setup below
            // continue without waiting for it.
            SpawnLibraryCheckWorker();
            await CheckVersion();

            OnReloadBrowserSession();

            m_Forms.PageOptions.buttonViewScreen.Text = "Screen";

            m_bBrowseMode = true;

            //mobile screen or desktop
            if (CPrestoWebBrowser.Browser.Source.Query.IndexOf("layout=mobile") > -1)
                PageMode = "M";
            else
                PageMode = "D";

            // The page script is told the platform before the IDE's own page mode is set.
            await CPrestoWebBrowser.InvokePrestoScript("SetPlatform", PageMode);
            await SetPageMode(PageMode);

            // Only the active page tab and the visual editor tab trigger further work here. The
            // global transforms tab, and the settings tab when not in offline settings, are left
            // as they are.
            if (tabControlMain.SelectedTab == tabPageActivePage)
                ShowActivePanelTab();
            else if (tabControlMain.SelectedTab != null && tabControlMain.SelectedTab.Name == "GlobalTransforms")
            { } //Do nothing for this tab
            else if (tabControlMain.SelectedTab != null && tabControlMain.SelectedTab.Name == "TabPageSettings" && !m_bIsOfflineSettings)
            { } //Do nothing for the settings tab
            else if (tabControlMain.SelectedTab == tabPageVE)
                await ToggleEdit();


            // The page has just been reloaded, so the pending-reload flag is cleared.
            m_bActivePageReloadNeeded = false;

            SetRefreshIcon(tabControlMain.SelectedTab);

            // The current page's options decide the identities toolstrips, which are disabled when
            // Options.IsOa is true.
            CPrestoPanel TempPanel = await CPrestoWebBrowser.GetCurrentPageAsync();

            tabControlMain.Enabled = true;
            EnableToolbars();
            EnableIdentitiesToolStrips(!TempPanel.Options.IsOa);
            EnableLogToolStrip();
            HideLoadingDialog();
            m_LoadingTimeOut = false;

            // The device toolbar is enabled only when the active page tab or the visual editor tab
            // is selected.
            bool bFromVE = tabControlMain.SelectedTab == tabPageActivePage || tabControlMain.SelectedTab == tabPageVE;
            EnableDeviceToolbar(bFromVE);

            //Need to refresh the PageSettings & Identities Pages after refreshing the dataserver settings
            //they will be stale and contains incorrect data.
            if (m_bIsOfflineSettings)
            {
                this.CloseTabByName("TabPageSettings");
            }

            //Fire page loaded event for Transforms and Panel Opts
            if (WebPageLoaded != null) WebPageLoaded();

            //reset the default panel config
            PanelConfigManager.ResetDefaultConfig();

            // The global transforms form, when one exists, gets the same page-loaded notification.
            if (m_formGlobalTransforms != null)
                m_formGlobalTransforms.OnDoneWebPageInit();

            // This call runs after every page init and passes false, the same argument AfterShown
            // uses.
            await ShowNewFeaturesDialog(false);
        }

        /// <summary>
        /// Starts a fresh background worker that receives the current connection's ContentsURL as
        /// its argument. CancelAsync on a previous worker only sets its CancellationPending flag,
        /// so the old one keeps running until its DoWork checks that flag. Both workers report to
        /// the same completion handler.
        /// </summary>
        private void SpawnLibraryCheckWorker()
        {
            if (m_BackgroundGetLibraryWorker != null)
            {
                m_BackgroundGetLibraryWorker.CancelAsync();
            }
            m_BackgroundGetLibraryWorker = new BackgroundWorker();
            m_BackgroundGetLibraryWorker.WorkerSupportsCancellation = true;
            m_BackgroundGetLibraryWorker.DoWork += new DoWorkEventHandler(BackgroundGetLibraryWorker_DoWork);
            m_BackgroundGetLibraryWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundGetLibraryWorker_RunWorkerCompleted);
            m_BackgroundGetLibraryWorker.RunWorkerAsync(CConnectionList.CurrentConnection.ContentsURL);
        }
        #endregion
    }
}
