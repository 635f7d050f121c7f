/*
 * Shows the right-click menus of a form that edits elements of a page in an embedded browser, and
 * carries out the actions those menus trigger. BrowserRightClick records the insert point and
 * picks a menu from the clicked container id and element type. It then sets which items are
 * visible from JS variables such as TableDetails and WindowDetails and from m_CurrentPageConfig,
 * and registers a handler that hides the open menu on the next left click. Menu handlers either
 * call named scripts in the page, change m_CurrentPageConfig and save it, or put the page into
 * table or window editor mode. Editor mode first previews the page with no table or window, then
 * passes the saved layout, parsed from XML, to a page script. Shared state includes
 * m_CurrentPageConfig, m_CurrentElement, the custom table and window settings with their change
 * flags, and the insert row and column for new elements.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Meldator.HelperClasses;
using Meldator.HelperClasses.Enums;
using WebViewManager;
using System.Text.RegularExpressions;
using Meldator.PrestoWebView;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using System.Linq;

namespace Meldator
{
    public partial class CElementPropertiesForm : Form
    {
        /// <summary>
        /// Returns false only when the user picks Cancel, and true otherwise. It compares the XML
        /// of the settings captured by TurnWindowEditorOn with the XML of the current window
        /// details, and asks Yes/No/Cancel when they differ or when m_bWindowSettingsChanged is
        /// set. Yes saves the panel options. No saves nothing. Every path except Cancel clears
        /// m_CustomWindowSettings, so a later call outside window editing skips the prompt.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> WindowChangedPromptForSave()
        {
            if (m_CustomWindowSettings != null)
            {
                // Snapshot of the window as it was when window editor mode was turned on.
                String sOldXmlwindowDetails = m_CustomWindowSettings.GetXml();

                CPanelWindowSettings settingsNewWindow = await GetWindowDetails();
                String sNewXmlWindowDetails = settingsNewWindow.GetXml();

                // changes to custom window details or flag indicating explicit changes are detected.
                if (sOldXmlwindowDetails != sNewXmlWindowDetails || m_bWindowSettingsChanged)
                {
                    // Three choices: Yes saves, No discards, Cancel leaves the caller in its
                    // current state.
                    DialogResult dResult = await MessageBoxAsync.Show(Handle,
                       "There are pending changes to the Window. Would you like to save them now?", 
                       "Presto", MessageBoxButtons.YesNoCancel, MessageBoxIcon.None);

                    if (dResult == DialogResult.Cancel)
                    {
                        // m_CustomWindowSettings is kept here, so the prompt can appear again on
                        // the next attempt.
                        return false;
                    }
                    else if (dResult == DialogResult.Yes)
                    {
                        await SavePanelOptions();
                        m_CustomWindowSettings = null;
                        return true;
                    }
                }
            }
            // Reached on No, when nothing changed, or when no window editing session is active.
            m_CustomWindowSettings = null;
            return true;
        }

        /// <summary>
        /// Turns off the automatic table for the page. The option is changed and saved first, and
        /// then the stored custom table layout for the current page is deleted. After that the
        /// preview is turned off and the panel is refreshed so the page is rebuilt without the
        /// table.
        /// </summary>
        private async void toolStripMenuItemTableRemoveTable_Click(object sender, EventArgs e)
        {
            // go back to No auto-table option
            m_CurrentPageConfig.AutoTableOpt = EAutoFormatOpt.None;
            // Reassigning SelectedObject makes the property grid redisplay the changed option.
            propertyGridPageOptions.SelectedObject = m_CurrentPageConfig;

            // save the new value
            await SavePanelOptions();

            CPrestoPanel currentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
            // The page id is null when there is no current page. "TABLE" selects the table layout
            // rather than the window layout.
            CPrestoConv.Instance.DeleteCustomTableWindow(currentPage?.PageID, "TABLE");

            ShowPreviewing(false);
            await CMainForm.Main.SoftRefreshPanel();

        }

        /// <summary>
        /// Deletes the custom table layout first, then copies the default auto-table option into
        /// the page config, saves it and refreshes. Unlike the remove handler, the property grid is
        /// not rebound here.
        /// </summary>
        private async void toolStripMenuItemRestoreTableDefaults_Click(object sender, EventArgs e)
        {
            // go back to the default auto-table option
            CPrestoPanel currentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
            CPrestoConv.Instance.DeleteCustomTableWindow(currentPage?.PageID, "TABLE");

            // PanelConfigManager.DefaultConfig supplies the value that a page without its own
            // setting would use.
            m_CurrentPageConfig.AutoTableOpt = PanelConfigManager.DefaultConfig.AutoTableOpt;
            await SavePanelOptions();
            ShowPreviewing(false);
            await CMainForm.Main.SoftRefreshPanel();
        }

        /// <summary>
        /// Window counterpart of the remove-table handler: the option is set to None and saved
        /// before the stored "WINDOW" layout is deleted and the panel refreshed.
        /// </summary>
        private async void toolStripMenuItemTableRemoveWindow_Click(object sender, EventArgs e)
        {
            // go back to No auto-window option
            m_CurrentPageConfig.AutoWindowOpt = EAutoFormatOpt.None;
            propertyGridPageOptions.SelectedObject = m_CurrentPageConfig;

            // save the new value
            await SavePanelOptions();

            CPrestoPanel currentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
            CPrestoConv.Instance.DeleteCustomTableWindow(currentPage?.PageID, "WINDOW");

            ShowPreviewing(false);
            await CMainForm.Main.SoftRefreshPanel();

        }

        /// <summary>
        /// Window counterpart of restoring table defaults: the custom window is deleted, the
        /// default option is copied in and saved, and the panel is refreshed.
        /// </summary>
        private async void toolStripMenuItemRestoreWindowDefaults_Click(object sender, EventArgs e)
        {
            // go back to the default auto-window option
            CPrestoPanel currentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
            CPrestoConv.Instance.DeleteCustomTableWindow(currentPage?.PageID, "WINDOW");

            m_CurrentPageConfig.AutoWindowOpt = PanelConfigManager.DefaultConfig.AutoWindowOpt;
            await SavePanelOptions();
            ShowPreviewing(false);
            await CMainForm.Main.SoftRefreshPanel();
        }

        /// <summary>
        /// Each header and column handler runs one named script in the page, then calls
        /// TableChanged so the form picks up the edited table.
        /// </summary>
        private async void toolStripMenuItemTableAddHeader_Click(object sender, EventArgs e)
        {
            await CPrestoWebBrowser.InvokePrestoScript("AddNewHeader");
            await TableChanged();
        }

        private async void toolStripMenuItemTableRemoveHeader_Click(object sender, EventArgs e)
        {
            await CPrestoWebBrowser.InvokePrestoScript("RemoveHeader");
            await TableChanged();
        }

        private async void toolStripMenuItemTableAddColumn_Click(object sender, EventArgs e)
        {
            await CPrestoWebBrowser.InvokePrestoScript("AddColumn");
            await TableChanged();
        }

        private async void toolStripMenuItemTableRemoveColumn_Click(object sender, EventArgs e)
        {
            await CPrestoWebBrowser.InvokePrestoScript("RemoveColumn");
            await TableChanged();
        }

        /// <summary>
        /// The clicked item's Tag holds the palette template id. Items without a Tag are ignored.
        /// </summary>
        private async void contextMenuStripInsertNewElement_Click(object sender, EventArgs e)
        {
            ToolStripItem TSItem = sender as ToolStripItem;
            if (TSItem != null && TSItem.Tag != null)
            {
                String sPaletteId = TSItem.Tag as String;
                await InsertPaletteElement(sPaletteId);

            }
        }

        /// <summary>
        /// Inserts an element built from a palette template at the position recorded by the last
        /// right click, then moves the selection to the new element. An id that is not in
        /// m_Palette.Templates returns without doing anything.
        /// </summary>
        private async System.Threading.Tasks.Task InsertPaletteElement(String sPaletteId)
        {
            if (!m_Palette.Templates.ContainsKey(sPaletteId))
            {
                return;
            }

            CPaletteTemplate tTemplate = m_Palette.Templates[sPaletteId];

            // The template properties are copied so that writing vrow and vcol below does not
            // change the shared template. Those two keys are overwritten with the insert point
            // stored by SetNewElementInsertPoint.
            Dictionary<String, String> dProperties = new Dictionary<String, String>(tTemplate.Properties);

            // add new element properties
            dProperties["vrow"] = m_sNewElementVisibleRow;
            dProperties["vcol"] = m_sNewElementVisibleColumn;

            // insert new element
            int nNewElementId = await InsertNewElement(tTemplate.ElementType, dProperties);

            // Uses the id returned by InsertNewElement, so this must run after the insert
            // completes.
            await UpdateSelectedElementPosition(nNewElementId);
        }

        /// <summary>
        /// Same insertion as InsertPaletteElement, except that the selection is not moved to the
        /// new element afterwards.
        /// </summary>
        private async void contextMenuStripPalette_Click(object sender, EventArgs e)
        {
            ToolStripItem TSItem = sender as ToolStripItem;
            if (TSItem != null)
            {
                String sPaletteId = TSItem.Tag as String;

                if (m_Palette.Templates.ContainsKey(sPaletteId))
                {
                    CPaletteTemplate tTemplate = m_Palette.Templates[sPaletteId];

                    Dictionary<String, String> dProperties = new Dictionary<String, String>(tTemplate.Properties);

                    // add new element properties
                    dProperties["vrow"] = m_sNewElementVisibleRow;
                    dProperties["vcol"] = m_sNewElementVisibleColumn;

                    await InsertNewElement(tTemplate.ElementType, dProperties);

                }
            }
        }

        /// <summary>
        /// Turns the current element into the template's element type. The template's own
        /// Properties dictionary is passed as is, and no insert position is added.
        /// </summary>
        private async void contextMenuStripTransformTo_Click(object sender, EventArgs e)
        {
            ToolStripItem TSItem = sender as ToolStripItem;
            if (TSItem != null)
            {
                String sPaletteId = TSItem.Tag as String;

                if (m_Palette.Templates.ContainsKey(sPaletteId))
                {
                    CPaletteTemplate tTemplate = m_Palette.Templates[sPaletteId];

                    await TransformTo(tTemplate.ElementType, tTemplate.Properties);

                }
            }
        }

        /// <summary>
        /// The item's Tag is the tab class set by LoadAssignToTabMenu. Every element returned by
        /// GetPageElements is moved to that tab one at a time. Afterwards the transformation list
        /// and the property view are reloaded once.
        /// </summary>
        private async void contextMenuStripTab_Click(object sender, EventArgs e)
        {
            ToolStripItem Item = sender as ToolStripItem;

            if (Item == null)
            {
                return;
            }

            // Elements are assigned one after another with await, so each assignment finishes
            // before the next one starts.
            List<PageElement> PageElements = await GetPageElements();
            for (int nPageElementIdx = 0; nPageElementIdx < PageElements.Count; nPageElementIdx++)
            {
                await AssignElementToTab(PageElements[nPageElementIdx], Item.Tag as String);
            }

            await LoadTransformationList();
            UpdateElementProperties();
        }

        /// <summary>
        /// Sets m_CurrentElement to the given element, removes any tab class it already has, and
        /// appends the new tab class to its add_class value. For example, add_class "big" with tab
        /// class "tab3" becomes "big tab3", and add_class "tab2" becomes "tab3" because the old tab
        /// class is stripped first. The stored JSON is looked up under Identifier and then under
        /// OldIdentifier. If neither is found, add_class becomes just the new class.
        /// </summary>
        private async System.Threading.Tasks.Task AssignElementToTab(PageElement CurrentElement, String sTabClass)
        {
            m_CurrentElement = CurrentElement;
            String sTabName = String.Empty;

            CJSONString js = null;
            if (m_JSONDocStore.ContainsKey(m_CurrentElement.Identifier))
            {
                js = m_JSONDocStore[m_CurrentElement.Identifier] as CJSONString;
            }
            if (js == null && m_JSONDocStore.ContainsKey(m_CurrentElement.OldIdentifier))
            {
                js = m_JSONDocStore[m_CurrentElement.OldIdentifier] as CJSONString;
            }
            
            if (js != null)
            {
                // UnassignElementFromTab edits js in place, so the add_class read below already
                // has the old tab classes removed.
                await UnassignElementFromTab(js);
                sTabName = js.GetAttributeValue("add_class");

                if (sTabName == null)
                    sTabName = String.Empty;
                else if (sTabName.Length > 0)
                    sTabName += " ";
            }

            sTabName += sTabClass;
            
            // Each element gets its own undo id, so each tab assignment is undone separately.
            await SetElementProperty("add_class", sTabName, GetNextUndoId());
            await ApplyTransformation(m_CurrentElement.Identifier);   // update the addclass attribute.
        }

        /// <summary>
        /// Removes every match of tab followed by digits, such as "tab2" or "tab12", from the
        /// element's add_class in the stored JSON. If the element's live class attribute also
        /// contains such a match, that attribute is cleaned too and sent back to the page. A null
        /// add_class, or one with no match, leaves everything unchanged.
        /// </summary>
        private async System.Threading.Tasks.Task UnassignElementFromTab(CJSONString js)
        {
            string sAddClassValue = js.GetAttributeValue("add_class");
            if (sAddClassValue == null)
            {
                return;
            }

            // The pattern has no word boundaries, so it also matches inside longer words, for
            // example the "tab3" in "mytab3".
            Regex ClassRegex = new Regex(@"tab\d+");
            if(ClassRegex.IsMatch(sAddClassValue))
            {
                CJSONString CurrentAttribs = await GetElementAttributes(js);
                if (CurrentAttribs != null)
                {
                    string sClassValue = CurrentAttribs.GetAttributeValue(CLASS_NAME);
                    if (sClassValue != null && ClassRegex.IsMatch(sClassValue))
                    {
                        // Only the matched text is removed and the surrounding spaces stay, so
                        // "big tab2" becomes "big ".
                        sClassValue = ClassRegex.Replace(sClassValue, "");
                        CurrentAttribs.AddOrUpdate(null, CLASS_NAME, sClassValue);
                        // Sends the whole attribute set, with the cleaned class, to the page so
                        // the visible element drops its tab class.
                        await CPrestoWebBrowser.InvokePrestoScript("setproperties", CurrentAttribs.ToString());
                    }
                }

                // The stored JSON is updated after the page, and nothing is sent back for it here.
                // AssignElementToTab reads it right after this.
                sAddClassValue = ClassRegex.Replace(sAddClassValue, "");
                js.AddOrUpdate(null, "add_class", sAddClassValue);
            }
        }

        /// <summary>
        /// The item's Tag is the element type set by LoadDataSourceSubmenu. It opens the editor for
        /// that type's "option" attribute.
        /// </summary>
        private void toolStripMenuItemListValues_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                String sElementType = (sender as ToolStripMenuItem).Tag as String;
                EditElementDataSource(sElementType, "option");
            }
        }

        /// <summary>
        /// Shows the cell settings dialog modally. The using block disposes it once it closes.
        /// </summary>
        private void toolStripMenuItemAppendCell_Click(object sender, EventArgs e)
        {
            // Display the Cell Settings Form.
            using (Meldator.ElementQuickSettings.CCellSettingsForm cell = new Meldator.ElementQuickSettings.CCellSettingsForm())
            {
                cell.ShowDialog(this);
            }
        }

        /// <summary>
        /// The cell and row handlers below each pass one event name to the page's VPUI_TriggerEvent
        /// script and do no other work.
        /// </summary>
        private async void toolStripMenuItemRemoveCell_Click(object sender, EventArgs e)
        {
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "RemoveCell");
        }

        private async void toolStripMenuItemConcat_Click(object sender, EventArgs e)
        {
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "Concat");
        }

        private async void toolStripMenuItemSplitCell_Click(object sender, EventArgs e)
        {
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "SplitCell");
        }

        /// <summary>
        /// Opens the grid settings dialog at the current mouse position in screen coordinates, so
        /// it appears where the menu was used.
        /// </summary>
        private void toolStripMenuItemAddGrid_Click(object sender, EventArgs e)
        {
            // Display the Grid Settings Form.
            using (Meldator.ElementQuickSettings.CGridSettingsForm grid = new Meldator.ElementQuickSettings.CGridSettingsForm())
            {
                grid.m_startupLocation = new Point(Control.MousePosition.X, Control.MousePosition.Y);

                grid.ShowDialog(this);
            }
        }

        /// <summary>
        /// The changed flag is set after StartTableEditorMode because TurnTableEditorOn resets it
        /// to false. Setting it here marks a newly added table as needing a save even before any
        /// edit.
        /// </summary>
        private async void toolStripMenuItemAddTable_Click(object sender, EventArgs e)
        {
            await StartTableEditorMode();
            m_bTableSettingsChanged = true;
        }

        /// <summary>
        /// Same order as the add-table handler: TurnWindowEditorOn resets the flag, so it is set
        /// afterwards. WindowChangedPromptForSave then prompts even when the window details are
        /// unchanged.
        /// </summary>
        private async void toolStripMenuItemAddWindow_Click(object sender, EventArgs e)
        {
            await StartWindowEditorMode();
            m_bWindowSettingsChanged = true;
        }

        /// <summary>
        /// Modify leaves the change flags as TurnTableEditorOn reset them, so only real edits lead
        /// to a save prompt.
        /// </summary>
        private async void toolStripMenuItemModifyTable_Click(object sender, EventArgs e)
        {
            await StartTableEditorMode();
        }

        private async void toolStripMenuItemModifyWindow_Click(object sender, EventArgs e)
        {
            await StartWindowEditorMode();
        }

        /// <summary>
        /// The order matters. The saved table is loaded into the page script first. StartEditorMode
        /// then previews the page without table or window and resets m_CurrentPageConfig from the
        /// original. The Custom table option is set last, so the reset does not undo it.
        /// </summary>
        private async System.Threading.Tasks.Task StartTableEditorMode()
        {
            await TurnTableEditorOn();
            await StartEditorMode();
            await EnablePagePropertiesSetTableCustom();

        }

        /// <summary>
        /// If an automatic table is active and the page reports table details, the user is warned
        /// that a custom window disables subfile detection. Answering No returns before any state
        /// changes. Otherwise the window layout is loaded, editor mode starts, and the page is
        /// marked as having a custom window.
        /// </summary>
        private async System.Threading.Tasks.Task StartWindowEditorMode()
        {
            String sTableDetails = await CPrestoWebBrowser.GetJsVariable("TableDetails") as String;

            if (m_CurrentPageConfig.AutoTableOpt != EAutoFormatOpt.None && sTableDetails != String.Empty)
            {
                DialogResult dReply = await MessageBoxAsync.Show(Handle,
                   "Applying a custom window will disable subfile detection. You will need to specify the subfile manually.\n\nDo you want to continue?",
                   "Presto", MessageBoxButtons.YesNo, MessageBoxIcon.None);

                if (dReply == DialogResult.No)
                {
                    return;
                }
            }

            await TurnWindowEditorOn();
            await StartEditorMode();
            await EnablePagePropertiesSetWindowCustom();
        }

        /// <summary>
        /// Clears the current element and selection, shows the page without a table or window, and
        /// locks the parts of the form that would conflict with editing the layout: palette,
        /// transformation list, reset-all button and the page properties tab. The tab page is
        /// removed from the tab control, not hidden, and it is not added back here.
        /// </summary>
        private async System.Threading.Tasks.Task StartEditorMode()
        {
            m_CurrentElement = null;
            m_SelectedPageElements.Clear();

            await PreviewPageWithNoTableOrWindow();

            FormProvider.Instance.Palette.DisablePalette();

            TransformationsList.Enabled = false;
            TransformationsListForm.ButtonResetAll.Enabled = false;
            tabControl1.TabPages.Remove(tabPagePageProperties);
            EnableElementProperties(true);
         }

        /// <summary>
        /// Marks the page as customized for the current page mode and sets the window option to
        /// Custom and the table option to None. This is why StartWindowEditorMode warns about
        /// subfile detection. A placeholder element of type "windoweditor" is then shown in the
        /// properties form instead of a real one.
        /// </summary>
        private async System.Threading.Tasks.Task EnablePagePropertiesSetWindowCustom()
        {
            CPrestoPanel Panel = await CPrestoWebBrowser.GetCurrentPageAsync();
            // "1" is the customization state passed for an enabled page.
            string sCust = "1";
            CPrestoConv.Instance.SetCustomizationState(Panel?.PageID, sCust, CMainForm.Main.PageMode);

            m_CurrentPageConfig.AutoWindowOpt = EAutoFormatOpt.Custom;
            m_CurrentPageConfig.AutoTableOpt = EAutoFormatOpt.None;
            propertyGridPageOptions.SelectedObject = m_CurrentPageConfig;

            // disable VISIBLE_ROW/VISIBLE_COL from the Properties Form
            PageElement JunkElement = new PageElement(String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty,
                "windoweditor", 100, 20, string.Empty, "");
            ShowElementProperties(JunkElement);
        }

        /// <summary>
        /// Resets both change flags and parses the page's WindowDetails XML into
        /// m_CustomWindowSettings. That object is the baseline that WindowChangedPromptForSave
        /// compares against later. The same object is serialized to JSON and passed to the page's
        /// TurnOnWindowMode script.
        /// </summary>
        private async System.Threading.Tasks.Task TurnWindowEditorOn()
        {
            m_bWindowSettingsChanged = false;
            m_bTableSettingsChanged = false;

            String sWindowDetailsXml = (await CPrestoWebBrowser.GetJsVariable("WindowDetails")) as String;
            m_CustomWindowSettings = CPanelWindowSettings.FromXml(sWindowDetailsXml);

            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            String sJson = serializer.Serialize(m_CustomWindowSettings);

            await CPrestoWebBrowser.InvokePrestoScript("TurnOnWindowMode", sJson);

        }

        /// <summary>
        /// Table counterpart of EnablePagePropertiesSetWindowCustom. It sets only the table option
        /// to Custom and leaves AutoWindowOpt as it is.
        /// </summary>
        private async System.Threading.Tasks.Task EnablePagePropertiesSetTableCustom()
        {
            CPrestoPanel Panel = await CPrestoWebBrowser.GetCurrentPageAsync();

            // enable page customizations
            string sCust = "1";
            CPrestoConv.Instance.SetCustomizationState(Panel?.PageID, sCust, CMainForm.Main.PageMode);
       
            m_CurrentPageConfig.AutoTableOpt = EAutoFormatOpt.Custom;
            propertyGridPageOptions.SelectedObject = m_CurrentPageConfig;

            // disable VISIBLE_ROW/VISIBLE_COL from the Properties Form
            PageElement JunkElement = new PageElement(String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty,
                "tableeditor", 100, 20, string.Empty, "");
            ShowElementProperties(JunkElement);
        }

        /// <summary>
        /// Resets both change flags and sets m_bDoNotUpdateListOfTransformations, which is not
        /// cleared here. It then parses TableDetails into m_CustomTableSettings and passes that
        /// object as JSON to the page's TurnOnTableMode script.
        /// </summary>
        private async System.Threading.Tasks.Task TurnTableEditorOn()
        {

            m_bWindowSettingsChanged = false;
            m_bTableSettingsChanged = false;
            m_bDoNotUpdateListOfTransformations = true;

            String sTableDetailsXml = (await CPrestoWebBrowser.GetJsVariable("TableDetails")) as String;
            m_CustomTableSettings = CPanelTableSettings.FromXml(sTableDetailsXml);

            // Applies only when a table exists and the window is custom. The table is then shifted
            // into page coordinates using the window's start. For example, a window starting at
            // row 5, column 10 gives offsets 4 and 9.
            if (sTableDetailsXml != "" && m_CurrentPageConfig.AutoWindowOpt == EAutoFormatOpt.Custom)
            {
                // we move the table so we can say that it's all in instead of some in and some out
                String sWindowDetails = await CPrestoWebBrowser.GetJsVariable("WindowDetails") as String;
                CPanelWindowSettings WindowSettings = CPanelWindowSettings.FromXml(sWindowDetails);
                
                // The offsets are start minus one because the window's first row and column are
                // numbered from 1.
                MoveCustomTableBy(WindowSettings.startrow - 1, WindowSettings.startcol - 1);
            }

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            String sJson = serializer.Serialize(m_CustomTableSettings);

            // The page receives the already shifted coordinates.
            await CPrestoWebBrowser.InvokePrestoScript("TurnOnTableMode", sJson);

        }

        /// <summary>
        /// Shifts the stored table. The row offset is added to startrow and endrow. The column
        /// offset is added to endcol and to each entry of CellOffsets. For example, CellOffsets [0,
        /// 8, 20] with a column offset of 9 become [9, 17, 29]. ConvertAll builds a new list that
        /// replaces the old one.
        /// </summary>
        private void MoveCustomTableBy(int nRowOffset, int nColOffset)
        {
            m_CustomTableSettings.startrow += nRowOffset;
            m_CustomTableSettings.endrow += nRowOffset;
            m_CustomTableSettings.endcol += nColOffset;
            m_CustomTableSettings.CellOffsets =
                m_CustomTableSettings.CellOffsets.ConvertAll(nOffset => nOffset + nColOffset);
        }

        /// <summary>
        /// Shows the page with customizations on but with automatic table, window and menu links
        /// switched off. m_CurrentPageConfig is then replaced by a clone of m_OriginalPageConfig.
        /// Any change made to the current config before this call and not present in the original
        /// is lost, which is why the editor-mode callers set the Custom options afterwards.
        /// </summary>
        private async System.Threading.Tasks.Task PreviewPageWithNoTableOrWindow()
        {
            if (!checkBoxEnablePageCustomizations.Checked)
            {
                // The handler is detached while the box is ticked so that ticking it from code
                // does not run the user-facing CheckedChanged logic.
                checkBoxEnablePageCustomizations.CheckedChanged -= checkBoxEnablePageCustomizations_CheckedChanged;
                checkBoxEnablePageCustomizations.Checked = true;
                checkBoxEnablePageCustomizations.CheckedChanged += checkBoxEnablePageCustomizations_CheckedChanged;
            }

            // Turn on all the customizations, but set other flags so that
            // the page doesn't get transformations.
            m_CurrentPageConfig.EnableCustomizations = true;
            m_CurrentPageConfig.AutoTableOpt = EAutoFormatOpt.None;
            m_CurrentPageConfig.AutoWindowOpt = EAutoFormatOpt.None;
            m_CurrentPageConfig.MenuLinks = EToggleStatusWithInherit.False;

            // After the block above the box is checked, so the preview is applied here.
            if (checkBoxEnablePageCustomizations.Checked)
            {
                await ApplyCurrentPagePreview();
            }

            // restore it to original settings
            m_CurrentPageConfig = m_OriginalPageConfig.CloneConfig();
            propertyGridPageOptions.SelectedObject = m_CurrentPageConfig;
        }

        /// <summary>
        /// Returns false when the browser is not ready. Otherwise it reads m_bEditorMode from the
        /// page. Convert.ToBoolean returns false for a null result.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> IsEditorMode()
        {
            if (!CPrestoWebBrowser.IsReady)
                return false;

            object objEditorMode = await CPrestoWebBrowser.GetJsVariable("m_bEditorMode");
            if (Convert.ToBoolean(objEditorMode))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The row handlers trigger named events in the page script. The page decides which row
        /// they act on.
        /// </summary>
        private async void toolStripMenuItemCloneRowBefore_Click(object sender, EventArgs e)
        {
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "CloneRowBefore");
        }

        private async void toolStripMenuItemCloneRowAfter_Click(object sender, EventArgs e)
        {
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "CloneRowAfter");
        }

        private async void toolStripMenuItemRemoveRow_Click(object sender, EventArgs e)
        {
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "RemoveRow");
        }

        private void toolStripMenuItemSQLQuery_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                String sElementType = (sender as ToolStripMenuItem).Tag as String;
                EditElementDataSource(sElementType, "sql");
            }
        }

        /// <summary>
        /// Finds the property spec for the given element type and attribute, such as "option" or
        /// "sql", and returns if there is none. GetAttributeValue is called with pArgs before its
        /// Value is passed to the options editor. The editor gets the grid entry for the property
        /// as its context.
        /// </summary>
        private void EditElementDataSource(String sElementType, String sAttribute)
        {
            // get setting from the JS
            PropertySpecEventArgs pArgs = m_PropertySpecCollection.GetEventArgsByAttribute(sElementType, sAttribute);
            if (pArgs == null)
                return;

            GetAttributeValue(null, pArgs);
            PrestoPropertyDescriptorGridEntry pEntry = GetContext(pArgs.Property);

            COptionsEditor editor = new COptionsEditor();
            editor.EditValue(pEntry, null, pArgs.Value);

        }

        /// <summary>
        /// Opens the event editor for one event of the element type. The value is written back to
        /// m_CurrentElement only when the editor returns a different object. Afterwards the page
        /// reselects its elements.
        /// </summary>
        private async System.Threading.Tasks.Task EditElementEvent(String sElementType, String sEventName)
        {
            // get setting from the JS
            PropertySpecEventArgs pArgs = m_PropertySpecCollection.GetEventArgsByEvent(sElementType, sEventName);
            if (pArgs == null)
                return;

            GetAttributeValue(null, pArgs);

            CEventEditor editor = new CEventEditor();
            Object objNewValue = editor.EditValue(null, null, pArgs.Value);

            // Object inequality here compares references, not contents.
            if (objNewValue != pArgs.Value)
            {
                pArgs.Value = objNewValue;
                await SetAttributeValue(null, pArgs, m_CurrentElement);

                // this updates all events linked to the element, (not only the one updated)
                await CPrestoWebBrowser.InvokePrestoScript("VPUI_ReselectElements");
            }
        }

        /// <summary>
        /// Disables each control directly in the form's Controls collection. Child controls inside
        /// them become unusable with their disabled parent. ReloadBrowserSession undoes this.
        /// </summary>
        private void EndBrowserSession()
        {
            foreach (Object obj in Controls)
            {
                Control ctrl = (Control)obj;
                ctrl.Enabled = false;
            }
        }

        private void ReloadBrowserSession()
        {
            foreach (Object obj in Controls)
            {
                Control ctrl = (Control)obj;
                ctrl.Enabled = true;
            }
        }

        /// <summary>
        /// Maps element types to the data source menu item shown for them. Three types share
        /// toolStripMenuItemDataSource and four share toolStripMenuItemDataSourceItems. A new
        /// dictionary is built on each call, so Add does not meet a duplicate key.
        /// </summary>
        private void SetupMenuDataSourceCollection()
        {
            m_DataSourceMenuCollection = new Dictionary<String, ToolStripMenuItem>();

            m_DataSourceMenuCollection.Add("smartcharts_single", toolStripMenuItemDataSource);
            m_DataSourceMenuCollection.Add("autocomplete", toolStripMenuItemDataSource);
            m_DataSourceMenuCollection.Add("export", toolStripMenuItemDataSource);

            m_DataSourceMenuCollection.Add("select", toolStripMenuItemDataSourceItems);
            m_DataSourceMenuCollection.Add("checkboxes", toolStripMenuItemDataSourceItems);
            m_DataSourceMenuCollection.Add("radios", toolStripMenuItemDataSourceItems);
            m_DataSourceMenuCollection.Add("flyout", toolStripMenuItemDataSourceItems);
        }

        /// <summary>
        /// Maps the grid element types "gcell" and "grow" to their menu items, which LoadGridMenu
        /// reads.
        /// </summary>
        private void SetupGridMenuCollection()
        {
            m_GridMenuCollection = new Dictionary<String, ToolStripMenuItem>();

            m_GridMenuCollection.Add("gcell", toolStripMenuItemGCellMenu);
            m_GridMenuCollection.Add("grow", toolStripMenuItemGRowMenu);
        }

        /// <summary>
        /// Rebuilds the assign-to-tab submenu from the page's VPUI_GetTabList result. That result
        /// is parsed as a JSON array of objects, each with a "label" and a class-name entry. Each
        /// object becomes one item whose Tag is the tab class and whose Click runs
        /// contextMenuStripTab_Click. A null result returns early with the menu empty and the
        /// parent item's visibility unchanged.
        /// </summary>
        private async System.Threading.Tasks.Task LoadAssignToTabMenu()
        {
            contextMenuStripTabs.Items.Clear();

            String sTabDetailsXml = await CPrestoWebBrowser.InvokePrestoScript("VPUI_GetTabList") as String;
            if (sTabDetailsXml == null)
            {
                return;
            }

            
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Object[] deserializedArray = serializer.Deserialize<Object[]>(sTabDetailsXml);

            // The null check sits in the loop condition, so an array that fails to parse simply
            // adds no items.
            for (int nIdx = 0; deserializedArray != null && nIdx < deserializedArray.Count(); nIdx++)
            {
                Dictionary<String, Object> deserializedDictionary = deserializedArray[nIdx] as Dictionary<String, Object>;

                ToolStripItem Item = contextMenuStripTabs.Items.Add(deserializedDictionary["label"] as String);
                Item.Tag = deserializedDictionary[CLASS_NAME];
                Item.Click += contextMenuStripTab_Click;

            }

            // The Tabs entry is shown only when the page has at least one tab.
            if (contextMenuStripTabs.Items.Count > 0)
            {
                toolStripMenuItemTabs.Visible = true;
            }
            else
            {
                toolStripMenuItemTabs.Visible = false;
            }
        }

        /// <summary>
        /// Handles a right click in the browser. It records the insert point for new elements, then
        /// chooses one menu by container id or element type and shows it at the click point
        /// relative to the browser control. In editor mode the fallback branch returns without
        /// showing a menu. Otherwise a mouseclick handler is registered at the end so the menu
        /// closes on the next left click.
        /// </summary>
        private async void BrowserRightClick(Int32 nX, Int32 nY, String sInsertVisibleRow, String sInsertVisibleCol, String sElementType, String sElementId,
            String sContainerId)
        {
            SetNewElementInsertPoint(sInsertVisibleRow, sInsertVisibleCol);

            Point ClickLocation = new Point(nX, nY);

            // A prefix test on the container id, so "TABLE" followed by anything opens the table
            // menu. The length checks keep Substring from throwing on shorter ids.
            if (sContainerId != null && sContainerId.Length >= 5 && sContainerId.Substring(0, 5) == "TABLE")
            {
                ConstructAndShowTableMenu(ClickLocation, sElementType.ToLower());
            }
            else if (sContainerId != null && sContainerId.Length >= 6 && sContainerId.Substring(0, 6) == "WINDOW")
            {
                ConstructAndShowWindowMenu(ClickLocation, sElementType.ToLower());
            }
            else if (sContainerId == "fnckeys_wrapper")
            {
                ConstructAndShowFunctionKeysMenu(ClickLocation);
            }
            else if (m_PropertySpecCollection.IsTransformationAllowed(sElementType) && (m_CurrentElement == null || m_CurrentElement.CanTransform))
            {
                // Chosen when the element type allows transformation and either nothing is
                // selected or the selected element can transform.
                await ConstructAndShowElementSpecificMenu(ClickLocation, sElementType.ToLower(), sElementId);
            }
            else
            {
                // In editor mode no insert menu is offered, and no click handler is registered.
                if (await IsEditorMode())
                    return;

                // grid settings
                await LoadGridMenu(sElementType);

                // The page returns whether a grid can be added at this point. A null result hides
                // the item.
                object objResult = await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerDocumentEvent", "CanAddGrid");
                if (objResult != null && (Boolean)objResult)
                {
                    toolStripMenuItemAddGrid.Visible = true;
                }
                else
                {
                    toolStripMenuItemAddGrid.Visible = false;
                }

                // An empty string means the page has no table.
                String sTableDetails = await CPrestoWebBrowser.GetJsVariable("TableDetails") as String;

                // table settings
                toolStripMenuItemModifyTable.Visible = false;
                toolStripMenuItemDeleteTable.Visible = false;
                toolStripMenuItemRestoreTableDefaults.Visible = false;
                toolStripSeparator2.Visible = false;
                insertToolStripMenuItemTableText.Visible = false;

                // When a table exists and automatic tables are on, modify, delete, restore
                // defaults and the related separator and text item are shown, and add is hidden.
                if (sTableDetails != "" && m_CurrentPageConfig.AutoTableOpt != EAutoFormatOpt.None)
                {
                    toolStripMenuItemAddTable.Visible = false;
                    toolStripMenuItemModifyTable.Visible = true;
                    toolStripMenuItemDeleteTable.Visible = true;
                    toolStripMenuItemRestoreTableDefaults.Visible = true;
                    toolStripSeparator2.Visible = true;
                    insertToolStripMenuItemTableText.Visible = true;
                }
                else
                {
                    // should we enable the modify table menu item if we're on an element that is part of a table?
                    if (sElementType == "TABLE")
                    {
                        // This compares the type as received, not lowercased, so only "TABLE"
                        // matches.
                        toolStripMenuItemAddTable.Visible = false;
                        toolStripMenuItemModifyTable.Visible = true;
                    }
                    else
                    {
                        toolStripMenuItemAddTable.Visible = true;
                        toolStripMenuItemModifyTable.Visible = false;
                    }
                    toolStripMenuItemDeleteTable.Visible = false;
                    toolStripMenuItemRestoreTableDefaults.Visible = false;
                }

                // window settings
                String sWindowDetails = await CPrestoWebBrowser.GetJsVariable("WindowDetails") as String;

                toolStripMenuItemModifyWindow.Visible = false;
                toolStripMenuItemDeleteWindow.Visible = false;
                toolStripMenuItemRestoreWindowDefaults.Visible = false;
                toolStripSeparator3.Visible = false;
                insertToolStripMenuItemWindowText.Visible = false;

                // Same rule as for tables: the window items depend on non-empty WindowDetails and
                // an active auto-window option.
                if (sWindowDetails != "" && m_CurrentPageConfig.AutoWindowOpt != EAutoFormatOpt.None)
                {
                    toolStripMenuItemAddWindow.Visible = false;
                    toolStripMenuItemModifyWindow.Visible = true;
                    toolStripMenuItemDeleteWindow.Visible = true;
                    toolStripMenuItemRestoreWindowDefaults.Visible = true;
                    toolStripSeparator3.Visible = true;
                    insertToolStripMenuItemWindowText.Visible = true;
                }
                else
                {
                    toolStripMenuItemAddWindow.Visible = true;
                    toolStripMenuItemModifyWindow.Visible = false;
                    toolStripMenuItemDeleteWindow.Visible = false;
                    toolStripMenuItemRestoreWindowDefaults.Visible = false;
                }

                // The menu is shown relative to the browser control, and focus moves to it so
                // keyboard input reaches it.
                contextMenuStripInsertNewElement.Show(CPrestoWebBrowser.Browser, ClickLocation);
                contextMenuStripInsertNewElement.Focus();
            }

            // WebBrowser_MouseClickMessage removes this registration again after a left click.
            CPrestoWebBrowser.WebMessageHandler.JsonMessageHandlers.Add("mouseclick",
                WebBrowser_MouseClickMessage);

        }

        /// <summary>
        /// Parses the page's click message. On a left click (DOM button "0"), it hides the first
        /// visible menu in a fixed order, so only one menu is closed, and then unregisters itself.
        /// Other buttons leave the handler registered.
        /// </summary>
        private void WebBrowser_MouseClickMessage(Object sender, String sMessage)
        {
            CDOMMouseMessage msg = JsonConvert.DeserializeObject<CDOMMouseMessage>(sMessage);
            if (msg.Button == "0")
            {
                if (contextMenuStripElementActions.Visible)
                {
                    contextMenuStripElementActions.Hide();
                }
                else if (contextMenuStripTable.Visible)
                {
                    contextMenuStripTable.Hide();
                }
                else if (contextMenuStripWindow.Visible)
                {
                    contextMenuStripWindow.Hide();
                }
                else if (contextMenuStripInsertNewElement.Visible)
                {
                    contextMenuStripInsertNewElement.Hide();
                }
                else if (contextMenuStripFunctionKeys.Visible)
                {
                    contextMenuStripFunctionKeys.Hide();
                }

                
                CPrestoWebBrowser.WebMessageHandler.JsonMessageHandlers.Remove("mouseclick",
                WebBrowser_MouseClickMessage);
             }
        }

        /// <summary>
        /// Prepares the element menu before showing it: the data source entry for the type, the tab
        /// submenu and the global transform entries for the element id. Elements of type "tab" get
        /// no tab submenu.
        /// </summary>
        private async System.Threading.Tasks.Task ConstructAndShowElementSpecificMenu(Point ClickLocation, String sElementType, String sElementId)
        {

            LoadDataSourceSubmenu(sElementType);

            if (sElementType != "tab")
            {
                await LoadAssignToTabMenu();
            }

            await LoadGlobalTransformMenu(sElementId);

            contextMenuStripElementActions.Show(CPrestoWebBrowser.Browser, ClickLocation);
            contextMenuStripElementActions.Focus();
        }

        /// <summary>
        /// Shows the table menu at the click point and focuses it. The table and window menus are
        /// fixed and need no preparation.
        /// </summary>
        private void ConstructAndShowTableMenu(Point ClickLocation, String sElementType)
        {
            contextMenuStripTable.Show(CPrestoWebBrowser.Browser, ClickLocation);
            contextMenuStripTable.Focus();
        }

        /// <summary>
        /// Shows the window menu at the click point and focuses it.
        /// </summary>
        private void ConstructAndShowWindowMenu(Point ClickLocation, String sElementType)
        {
            contextMenuStripWindow.Show(CPrestoWebBrowser.Browser, ClickLocation);
            contextMenuStripWindow.Focus();
        }

        /// <summary>
        /// Shows the function-key menu, used when the click lands in the "fnckeys_wrapper"
        /// container.
        /// </summary>
        private void ConstructAndShowFunctionKeysMenu(Point ClickLocation)
        {
            contextMenuStripFunctionKeys.Show(CPrestoWebBrowser.Browser, ClickLocation);
            contextMenuStripFunctionKeys.Focus();
        }

        /// <summary>
        /// Hides every mapped data source item, then shows the one for this element type if it has
        /// one. That item and each of its sub-items get the element type as Tag, so handlers such
        /// as toolStripMenuItemListValues_Click know which type to edit.
        /// </summary>
        private void LoadDataSourceSubmenu(String sElementType)
        {
            // initialize visibility
            foreach (KeyValuePair<String, ToolStripMenuItem> kvp in m_DataSourceMenuCollection)
            {
                kvp.Value.Visible = false;
            }

            if (m_DataSourceMenuCollection.ContainsKey(sElementType))
            {
                ToolStripMenuItem MenuItem = m_DataSourceMenuCollection[sElementType];
                foreach (Object obj in MenuItem.DropDownItems)
                {
                    ToolStripMenuItem subitem = (ToolStripMenuItem)obj;
                    subitem.Tag = sElementType;
                    
                }
                MenuItem.Tag = sElementType;

                MenuItem.Visible = true;
            }
        }

        /// <summary>
        /// Asks the page how many cells fit. A null result or a value above zero means a cell can
        /// be added, while 0 keeps "Add Cell" hidden. The visible items are not the dropdown
        /// entries themselves but the items stored in their Tags: a ToolStripTextBox for the top
        /// item and a ToolStripMenuItem for each entry. All of them are hidden first, then shown
        /// only for the clicked element type.
        /// </summary>
        private async System.Threading.Tasks.Task LoadGridMenu(String sElementType)
        {
            object iWidth = await CPrestoWebBrowser.InvokePrestoScript("VPUI_Responsive_CanAddCell");
            Boolean bCanAddCell = iWidth == null || Convert.ToInt32(iWidth) > 0;

            // initialize visibility
            foreach (KeyValuePair<String, ToolStripMenuItem> kvp in m_GridMenuCollection)
            {
                ToolStripMenuItem MenuItem = kvp.Value;
                if(MenuItem.Tag != null)
                    (MenuItem.Tag as ToolStripTextBox).Visible = false;
                for (int i=0; i < MenuItem.DropDownItems.Count; i++)
                {
                    if(MenuItem.DropDownItems[i].Tag != null)
                        (MenuItem.DropDownItems[i].Tag as ToolStripMenuItem).Visible = false;
                }
            }

            if (m_GridMenuCollection.ContainsKey(sElementType))
            {
                ToolStripMenuItem MenuItem = m_GridMenuCollection[sElementType];
                if(MenuItem.Tag != null) 
                    (MenuItem.Tag as ToolStripTextBox).Visible = true;
                for (int i = 0; i < MenuItem.DropDownItems.Count; i++)
                {
                    // The entry is matched by its display text, so renaming "Add Cell" would stop
                    // this check from applying.
                    if (MenuItem.DropDownItems[i].Text == "Add Cell" && !bCanAddCell)
                    {
                        continue;
                    }
                    if (MenuItem.DropDownItems[i].Tag != null)
                        (MenuItem.DropDownItems[i].Tag as ToolStripMenuItem).Visible = true;
                }
            }
        }



    }
}
