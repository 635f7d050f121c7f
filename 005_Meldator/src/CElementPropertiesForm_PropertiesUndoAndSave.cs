/*
 * Backs the element-properties form's editing session: it builds the element context menus,
 * records and replays transformations with undo and redo, turns position, size and delete reports
 * from the browser page into property changes, and handles the save prompts. Each change lives in
 * m_JSONDocStore as a CJSONString keyed by element identifier. Changes are recorded on m_UndoStack
 * as entries that share an undo id. Undo pops every entry with the top id, writes the old values
 * back into the store and pushes matching RedoObjects onto m_RedoStack, and Redo does the reverse.
 * After either one, the TransformationsList view is patched to match. GetTransformationsToApply
 * turns the store into one script string of setproperties calls for the browser.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml.Linq;

using Newtonsoft.Json;

using Meldator;
using Microsoft.Win32;
using WebViewManager;

namespace Meldator
{
    public partial class CElementPropertiesForm : Form
    {
        #region "Form Setup"
        /// <summary>
        /// Rebuilds the element actions context menu from the palette. Templates in the "transform"
        /// category go straight into the Transform To submenu. Every other visible category becomes
        /// a folder item with its own submenu. Each clickable item's Tag holds the template id for
        /// contextMenuStripTransformTo_Click, and folder items hold the category key instead.
        /// </summary>
        private void PopulateTransformToContextMenu()
        {
            // Clear the Transform To context menu
            contextMenuStripElementActions.Items.Clear();
            // Both menus are cleared before refilling, so calling this again does not duplicate
            // entries.
            transformToToolStripMenuItem.DropDownItems.Clear();

            PopulateDataSources();
            PopulateEvents();
            PopulateAssignToTabMenu();

            ToolStripMenuItem oTransformToCategory;
            foreach (KeyValuePair<string, CPaletteCategory> oKeyValuePair in m_Palette.Categories)
            {
                CPaletteCategory oCategory = oKeyValuePair.Value;
                
                // The "transform" category is matched by id whether or not it is marked Visible.
                if (oCategory.Id == "transform")
                {
                    for (int nIdx = 0; nIdx < oCategory.TemplateIds.Count; nIdx++)
                    {
                        string sKey = oCategory.TemplateIds[nIdx];
                        // Template ids that have no entry in m_Palette.Templates are skipped, not
                        // reported.
                        if (m_Palette.Templates.ContainsKey(sKey))
                        {
                            CPaletteTemplate oTemplate = m_Palette.Templates[sKey];
                            // Top-level entries get a two-space prefix, so they line up with the
                            // folder entries added below, which use the same prefix.
                            ToolStripItem menuItem = transformToToolStripMenuItem.DropDownItems.Add("  " + oTemplate.Title);
                            menuItem.Font = contextMenuStripElementActions.Font;
                            menuItem.Tag = oTemplate.Id;
                            menuItem.Click += contextMenuStripTransformTo_Click;
                            // A template with an empty ImageId is shown with no icon.
                            if (oTemplate.ImageId != string.Empty)
                            {
                                menuItem.Image = m_Palette.Images[oTemplate.ImageId];
                            }
                        }
                    }
                }
                else if (oCategory.Visible)
                {
                    // Scans for at least one template that exists in the palette, so a category
                    // whose ids all miss gets no empty folder item.
                    bool bIsEmpty = true;
                    foreach(String templateId in oCategory.TemplateIds)
                    {
                        if (m_Palette.Templates.ContainsKey(templateId))
                        {
                            bIsEmpty = false;
                            break;
                        }
                    }

                    if(!bIsEmpty)
                    {
                        // The trailing "..." marks this entry as a folder that opens a submenu,
                        // not as a template.
                        ToolStripItem menuItem = transformToToolStripMenuItem.DropDownItems.Add("  " + oCategory.Title + "...");
                        menuItem.Font = contextMenuStripElementActions.Font;
                        menuItem.Tag = oKeyValuePair.Key;
                        menuItem.Image = m_Palette.Images["folder"];

                        oTransformToCategory = menuItem as ToolStripMenuItem;
                        for (int nIdx = 0; nIdx < oCategory.TemplateIds.Count; nIdx++)
                        {
                            string sKey = oCategory.TemplateIds[nIdx];
                            if (m_Palette.Templates.ContainsKey(sKey))
                            {
                                CPaletteTemplate oTemplate = m_Palette.Templates[sKey];
                                // Submenu entries are added without the prefix and without copying
                                // the menu font, unlike the top-level entries.
                                ToolStripItem oSubMenuItem = oTransformToCategory.DropDownItems.Add(oTemplate.Title);
                                oSubMenuItem.Tag = oTemplate.Id;
                                oSubMenuItem.Click += contextMenuStripTransformTo_Click;
                                if (oTemplate.ImageId != string.Empty)
                                {
                                    oSubMenuItem.Image = m_Palette.Images[oTemplate.ImageId];
                                }
                            }
                        }
                    }
                }

            }
            // Items.Add returns the index of the new item, which is used at once to give the
            // Transform To entry its folder icon.
            int nItemAdded = contextMenuStripElementActions.Items.Add(transformToToolStripMenuItem);
            contextMenuStripElementActions.Items[nItemAdded].Image = m_Palette.Images["folder"];

            PopulateGlobalTransformMenu();

            // Copy the Arrange menu items over to the element actions context menu
            Meldator.HelperClasses.ToolStripItemsCopier oCopier = new Meldator.HelperClasses.ToolStripItemsCopier();
            // The Arrange items are copied in after Transform To has been added, so they come
            // after it in the element actions menu.
            oCopier.Copy(this.contextMenuStripArrange.Items, this.contextMenuStripElementActions.Items);
        }
        #endregion

        /// <summary>
        /// If the form is hidden, the main form is asked to show it first, then the page-properties
        /// tab is selected.
        /// </summary>
        public void ShowPageProperties()
        {
            if (!Visible)
                CMainForm.Main.ShowElementProperties();
            tabControl1.SelectedTab = tabPagePageProperties;
        }
        /// <summary>
        /// Same as ShowPageProperties, but selects the element-properties tab.
        /// </summary>
        public void ShowElementProperties()
        {
            if (!Visible)
                CMainForm.Main.ShowElementProperties();
            tabControl1.SelectedTab = tabPageElementProperties;
        }

        /// <summary>
        /// Renders a preview of the page configuration currently held in m_CurrentPageConfig.
        /// </summary>
        public async Task ApplyCurrentPagePreview()
        {                        
            await ShowPreview(m_CurrentPageConfig);
        }

        /// <summary>
        /// Makes Element the current element and loads its property bag, picked by lower-cased
        /// element type, into the grid. A null element is ignored. SelectedElementChanged fires
        /// only when a bag exists for that type. The combo box and the stored grid state are then
        /// brought in line with the new element.
        /// </summary>
        private void ShowElementProperties(PageElement Element)
        {
            if (Element == null)
                return;

            string sTag = Element.ElementType.ToLower();

            m_CurrentElement = Element;

            PropertyBag propertyBag = m_PropertySpecCollection.SelectTag(sTag);

            if (propertyBag != null && SelectedElementChanged != null)
            {
                SelectedElementChanged();
            }

            this.propertyGrid_ElementProperties.SelectedObject = propertyBag;

            // The saved label column width is read from the registry only until a positive width
            // has been applied once. A missing, non-integer or zero value leaves the flag unset,
            // so the next call tries again.
            if (!m_bLabelColumnWidthLoaded)
            {
                // Registry.GetValue returns the default 0 when the value is absent, and null when
                // the key itself is absent. The int test below rejects both null and values that
                // are not DWORDs.
                object labelColumnWidthSetting = Registry.GetValue(FORM_REGISTRY, "LabelColumnWidth", 0);
                if (labelColumnWidthSetting is int)
                {
                    int labelColumnWidth = (int)labelColumnWidthSetting;

                    if (labelColumnWidth > 0)
                    {
                        this.LabelColumnWidth = labelColumnWidth;
                        m_bLabelColumnWidthLoaded = true;
                    }
                }
            }

            sTag = m_CurrentElement.ElementType.ToLower();
            SetElementTypeComboBox(sTag);
            // Runs after the grid has its new SelectedObject, so the restored state applies to the
            // newly shown bag.
            m_PropertySpecCollection.SetGridState(propertyGrid_ElementProperties.SelectedGridItem);
        }

        public void ClearList()
        {
            this.propertyGrid_ElementProperties.SelectedObject = null;
        }

        /// <summary>
        /// Besides raising EnablePreviewEvent, this sets m_bPendingChanges to the same flag.
        /// Turning previewing off therefore also clears pending changes.
        /// </summary>
        public void ShowPreviewing(bool bPreviewing)
        {
            m_bPendingChanges = bPreviewing;
            if (EnablePreviewEvent != null) EnablePreviewEvent(bPreviewing);
        }

        #region Transformations List
        /// <summary>
        /// Enables the Reset All button when there are transformations or grid properties to reset
        /// </summary>
        private async Task ToggleResetAllButton()
        {
            // The list count can turn the Reset All button on or off. The grid-properties check
            // below can only turn it on, so either source alone enables it.
            if(TransformationsList.Items.Count > 0)
            {
                TransformationsListForm.ButtonResetAll.Enabled = true;
            }
            else {
                TransformationsListForm.ButtonResetAll.Enabled = false;
            }
            string gridProperties = await CPrestoWebBrowser.InvokePrestoScript("VPUI_Responsive_GetGridProperties") as string;
            // Only a grid-properties string longer than two characters counts as something to
            // reset.
            if(gridProperties != null && gridProperties.Length > 2)
            {
                TransformationsListForm.ButtonResetAll.Enabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Undoes the most recent action by popping every entry that shares the top undo id. For
        /// each entry it restores the old value into the JSON store, grid properties and list view,
        /// and pushes a RedoObject holding the value that was replaced. m_bProgrammaticSelection
        /// stays true for the whole call, so selection changes made here can be told apart from the
        /// user's.
        /// </summary>
        public async Task Undo()
        {
            m_bProgrammaticSelection = true;

            if (m_UndoStack.Count > 0)
            {
                Cursor.Current = Cursors.WaitCursor;
                TransformationsList.BeginUpdate();

                // Entries recorded for one action share an id. For example, if the stack holds ids
                // 7, 7 and 5 from the top down, one Undo pops both 7 entries and leaves 5 for the
                // next call.
                int nUndoId = (m_UndoStack.Peek() as UndoObject).UndoId;
                while (m_UndoStack.Count > 0 && nUndoId == (m_UndoStack.Peek() as UndoObject).UndoId)
                {
                    UndoObject uo = m_UndoStack.Pop() as UndoObject;
                    RedoObject ro = new RedoObject(uo);

                    if (uo.GridProperties != null)
                    {
                        // The live grid properties are captured into the redo entry before the old
                        // ones are applied, so Redo can put them back.
                        ro.GridProperties = await CPrestoWebBrowser.InvokePrestoScript("VPUI_Responsive_GetGridProperties") as string;
                        await CPrestoWebBrowser.InvokePrestoScript("VPUI_Responsive_SetGridProperties", new object[] { uo.GridProperties });
                    }

                    if (ro.TransformAction == ETransformationAction.RESET)
                    {
                        // A redo of a RESET has no value to reapply, so its value is emptied.
                        ro.Value = string.Empty;
                    }

                    if (uo.Element != null)
                    {
                        m_CurrentElement = uo.Element;
                        // Reselects the entry's element in the browser page before its properties
                        // are changed.
                        await CPrestoWebBrowser.InvokePrestoScript("VPUI_SelectedElementsList_Add", new object[] { m_CurrentElement.Row, m_CurrentElement.Column, m_CurrentElement.ID, m_CurrentElement.TagName });
                    }

                    if (uo.Identifier != null)
                    {
                        if (m_JSONDocStore.ContainsKey(uo.Identifier))
                        {
                            CJSONString jsonString = m_JSONDocStore[uo.Identifier] as CJSONString;
                            // Before overwriting, the current attribute value is saved into the
                            // redo entry. This swap is what lets Redo restore it.
                            ro.Value = jsonString.GetAttributeValue(uo.JSONAttribute);
                            jsonString.AddOrUpdate(uo.ObjectType, uo.JSONAttribute, uo.Value);
                        }
                        else
                        {
                            // With no stored entry, a new one is built from the undo entry alone.
                            // The null-conditional accesses let this work when the entry has no
                            // Element.
                            CJSONString jsonString = new CJSONString(uo.Element?.TagName, uo.Element?.Row, uo.Element?.Column, uo.Identifier, uo.ObjectType, uo.JSONAttribute, uo.Value);
                            m_JSONDocStore.Add(uo.Identifier, jsonString);
                        }

                        // If this JSON String doesn't have any properties, then let's
                        // get rid of it.  It will make for cleaner UNDO/REDO handling.
                        CJSONString aString = null;
                        if (m_JSONDocStore.ContainsKey(uo.Identifier))
                            aString = m_JSONDocStore[uo.Identifier] as CJSONString;
                        // An entry left with no properties after the restore is dropped, so it
                        // adds nothing to GetTransformationsToApply.
                        if (aString != null && !aString.HasProperties)
                        {
                            m_JSONDocStore.Remove(uo.Identifier);
                        }
                    }

                    m_RedoStack.Push(ro);
                    if (EnableRedoToolStripButton != null) EnableRedoToolStripButton(true);

                    if (TransformationsList.Groups.Count > 0 )
                    {
                        // Groups are looked up by key, which is the element identifier. The
                        // group's current name is stored in the redo entry, and the name saved
                        // with the undo entry is put back.
                        ListViewGroup group = TransformationsList.Groups[ro.Identifier];
                        if (group != null)
                        {
                            ro.ParentGroupName = group.Name;
                            if (uo.ParentGroupName != null && uo.ParentGroupName != string.Empty)
                                group.Name = uo.ParentGroupName;

                            ListViewItem item = group.Items[uo.ListText];
                            if (item != null)
                            {
                                // A null or empty restored value means the transformation did not
                                // exist before, so its row is removed rather than blanked.
                                if (uo.Value == string.Empty || uo.Value == null)
                                {
                                    item.Remove();
                                }
                                else
                                {
                                    item.SubItems[1].Text = FormatListEntry(uo.ListText) + uo.Value;
                                    item.Tag = uo.JSONAttribute;
                                }
                                // Removing the last row of a group also removes the group itself.
                                if (group.Items.Count == 0)
                                {
                                    TransformationsList.Groups.Remove(group);
                                }
                            }
                            else
                            {
                                // When the group exists but has no row for this entry, a row is
                                // rebuilt from the undo entry and is colored red if
                                // IsInvalidTransformation reports the group as invalid.
                                ListViewItem li = TransformationsList.Items.Add(uo.ListText);
                                li.Name = uo.ListText;
                                li.SubItems.Add(FormatListEntry(uo.ListText) + uo.Value);
                                li.Group = group;
                                li.Tag = uo.JSONAttribute;
                                if(IsInvalidTransformation(group))
                                {
                                    li.BackColor = Color.Red;
                                }
                            }
                        }
                        else
                        {
                            // Without a matching group, the list entry is rebuilt from the
                            // restored store data.
                            await AddOrUpdateTransformationListEntry(uo.Identifier, uo.JSONAttribute, true);
                        }
                    }
                    else
                    {
                        await AddOrUpdateTransformationListEntry(uo.Identifier, uo.JSONAttribute, true);
                    }

                }
                // EndUpdate pairs with the BeginUpdate above.
                // UpdateUiAfterTransformationListChanges then runs once for the whole batch.
                TransformationsList.EndUpdate();
                await UpdateUiAfterTransformationListChanges();
            }

            // When the undo history is empty, previewing and pending changes are turned off and
            // the Undo button is disabled.
            if (m_UndoStack.Count == 0)
            {
                ShowPreviewing(false);
                if (EnableUndoToolStripButton != null) EnableUndoToolStripButton(false);
            }

            // These steps run whether or not anything was popped: the script-run flag is cleared,
            // changes are marked pending again, previewing is re-enabled and the panel is
            // soft-refreshed.
            await SetScriptRunFlag(false);
            m_bPendingChanges = true;
            if(EnablePreviewEvent != null) EnablePreviewEvent(true);
            await CMainForm.Main.SoftRefreshPanel();

            // The cursor is reset outside the if, so it is restored even when the stack was empty.
            Cursor.Current = Cursors.Default;
            m_bProgrammaticSelection = false;
        }
        /// <summary>
        /// Mirror of Undo. It pops every entry sharing the top redo id, reapplies its value, and
        /// pushes an UndoObject holding the value it replaced, so the action can be undone again.
        /// </summary>
        public async Task Redo()
        {
            m_bProgrammaticSelection = true;

            if (m_RedoStack.Count > 0)
            {
                TransformationsList.BeginUpdate();

                int nRedoId = (m_RedoStack.Peek() as RedoObject).RedoId;
                while (m_RedoStack.Count > 0 && nRedoId == (m_RedoStack.Peek() as RedoObject).RedoId)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    RedoObject ro = m_RedoStack.Pop() as RedoObject;
                    UndoObject uo = new UndoObject(ro);

                    // The grid properties copied from the redo entry only mark that grid state
                    // belongs to this step. They are replaced with the live value before the redo
                    // value is applied.
                    if (uo.GridProperties != null)
                    {
                        uo.GridProperties = await CPrestoWebBrowser.InvokePrestoScript("VPUI_Responsive_GetGridProperties") as string;
                        await CPrestoWebBrowser.InvokePrestoScript("VPUI_Responsive_SetGridProperties", new object[] { ro.GridProperties });
                    }

                    if (ro.Element != null)
                    {
                        m_CurrentElement = ro.Element;
                        await CPrestoWebBrowser.InvokePrestoScript("VPUI_SelectedElementsList_Add", new object[] { m_CurrentElement.Row, m_CurrentElement.Column, m_CurrentElement.ID, m_CurrentElement.TagName });
                    }

                    if (ro.Identifier != null)
                    {
                        CJSONString jsonString;
                        if (m_JSONDocStore.ContainsKey(ro.Identifier))
                        {
                            jsonString = m_JSONDocStore[ro.Identifier] as CJSONString;
                            // The value being replaced is saved into the new undo entry before the
                            // redo value is written.
                            uo.Value = jsonString.GetAttributeValue(ro.JSONAttribute);
                            jsonString.AddOrUpdate(ro.ObjectType, ro.JSONAttribute, ro.Value);
                        }
                        else
                        {
                            // This branch builds the JSON string from the entry's own identifier,
                            // the same way Undo does, so Element need not be set.
                            jsonString = new CJSONString(ro.Element?.TagName, ro.Element?.Row, ro.Element?.Column, ro.Identifier, ro.ObjectType, ro.JSONAttribute, ro.Value);
                            m_JSONDocStore.Add(ro.Identifier, jsonString);
                            // No stored entry existed, so the undo entry gets a null value.
                            // Undoing it will remove the row and may drop the empty store entry.
                            uo.Value = null;
                        }

                        // Runs only after the store holds the entry, because AddObjectToDom reads
                        // it by identifier.
                        await AddObjectToDom(uo);
                    }

                    m_UndoStack.Push(uo);
                    if (EnableUndoToolStripButton != null) EnableUndoToolStripButton(true);
                    // ShowPreviewing(true) also sets m_bPendingChanges.
                    ShowPreviewing(true);

                    ListViewGroup group = TransformationsList.Groups[ro.Identifier];
                    if (group != null)
                    {
                        uo.ParentGroupName = group.Name;
                        ListViewItem item = group.Items[ro.ListText];
                        if (item != null)
                        {
                            // Redoing an empty value removes the row, and removes its group once
                            // the group has no rows left.
                            if (ro.Value == null || ro.Value == string.Empty)
                            {
                                this.TransformationsList.Items.Remove(item);
                                if (group.Items.Count == 0)
                                {
                                    TransformationsList.Groups.Remove(group);
                                }
                            }
                            else
                            {
                                item.SubItems[1].Text = FormatListEntry(ro.ListText) + ro.Value;
                                item.Tag = ro.JSONAttribute;
                            }
                        }
                        else
                        {
                            await AddOrUpdateTransformationListEntry(ro.Identifier, ro.JSONAttribute, true);
                        }
                    }
                    else
                    {
                        await AddOrUpdateTransformationListEntry(ro.Identifier, ro.JSONAttribute, true);
                    }
                }
                TransformationsList.EndUpdate();
            }

            // The Redo button is disabled only once the redo history is used up.
            if (m_RedoStack.Count == 0 && EnableRedoToolStripButton != null)
            {
                EnableRedoToolStripButton(false);
            }

            await SetScriptRunFlag(false);
            await UpdateUiAfterTransformationListChanges();
            m_bPendingChanges = true;
            if (EnablePreviewEvent != null) EnablePreviewEvent(true);
            await CMainForm.Main.SoftRefreshPanel();

            Cursor.Current = Cursors.Default;
            m_bProgrammaticSelection = false;
        }

        /// <summary>
        /// Pushes a newly created object to the browser page. It acts only for a "to_object"
        /// transformation whose token has empty Row and Column, and returns for any other token.
        /// The store entry is given its identifier as id, and vcol and vrow are filled in only when
        /// not already set, so existing positions are kept.
        /// </summary>
        private async Task AddObjectToDom(StateToken Token)
        {
            //Only process new objects
            if (Token.JSONAttribute != "to_object" || Token.Row != string.Empty || Token.Column != string.Empty)
                return;

            CJSONString jsonString = m_JSONDocStore[Token.Identifier] as CJSONString;
            jsonString.AddOrUpdate("", "id", Token.Identifier);
            jsonString.AddIfNotSet("", "vcol", "-1000");
            jsonString.AddIfNotSet("", "vrow", "-1000");
            string JSONRepresentation = jsonString.ToString();
            await CPrestoWebBrowser.InvokePrestoScript("setproperties", new object[] { JSONRepresentation });
        }

        #region Transformation List Helpers
        /// <summary>
        /// Sorts groups with TransformationsGroupComparer by copying them out, sorting the array
        /// and re-adding them. Items are then sorted with a CListViewColumnSorter. The sorter is
        /// cleared afterwards so later inserts are not re-sorted on their own.
        /// </summary>
        private void SortListOfTransformations()
        {
            TransformationsList.BeginUpdate();
            ListViewGroup[] a = new ListViewGroup[TransformationsList.Groups.Count];
            TransformationsList.Groups.CopyTo(a, 0);
            Array.Sort(a, new TransformationsGroupComparer());

            TransformationsList.Groups.Clear();
            TransformationsList.Groups.AddRange(a);

            TransformationsList.ListViewItemSorter = new CListViewColumnSorter();
            this.TransformationsList.Sort();
            TransformationsList.ListViewItemSorter = null;
            TransformationsList.EndUpdate();
        }

        /// <summary>
        /// Delegates to SaveHelper with a null argument.
        /// </summary>
        public Task Save()
        {
            return SaveHelper(null);
        }

        /// <summary>
        /// Builds the script that reapplies every stored transformation. It always starts with
        /// SetScriptRunFlag(true); and then adds one setproperties(...) call per entry that has
        /// properties. For example, two such entries A and B give
        /// "SetScriptRunFlag(true);setproperties(A);setproperties(B);". Entries without properties
        /// are left out.
        /// </summary>
        public string GetTransformationsToApply()
        {
            string sC = "SetScriptRunFlag(true);";
            if (m_JSONDocStore.Count > 0)
            {
                try
                {
                    foreach (string key in m_JSONDocStore.Keys)
                    {
                        CJSONString jsonString = m_JSONDocStore[key] as CJSONString;
                        if (jsonString != null && jsonString.HasProperties)
                        {
                            sC = sC + "setproperties(" + jsonString.ToString() + ");";
                        }
                    }
                }
                catch (Exception ex)
                {
                    // After a failure the user sees the stack trace, and the method returns
                    // whatever part of the script was built before the exception.
                    MessageBox.Show("Attempt to apply transformations has failed!\nIf this issue persists, please contact your System Administrator\n\nDetails:\n" + ex.StackTrace, "Presto");
                }
            }
            return sC;
        }
        #endregion

        #region Element Properties
        /// <summary>
        /// Resets the form to an empty editing session: pending changes, the JSON store, both undo
        /// and redo histories, the selected element and page, and the Undo and Redo buttons.
        /// </summary>
        public void InitializeControl()
        {
            ShowPreviewing(false);

            m_JSONDocStore.Clear();
            m_UndoStack.Clear();
            m_RedoStack.Clear();
            this.propertyGrid_ElementProperties.SelectedObject = null;
            m_CurrentElement = null;
            m_Page = null;
            if (EnableRedoToolStripButton != null) EnableRedoToolStripButton(false);
            if (EnableUndoToolStripButton != null) EnableUndoToolStripButton(false);
        }

        /// <summary>
        /// Runs the table prompt, then the window prompt, then the page prompt, and stops with
        /// false as soon as one is cancelled. The property grid state is saved before the page
        /// prompt, even if that prompt is later cancelled.
        /// </summary>
        public async Task<bool> SavePendingChanges()
        {
            if (!await TableChangedPromptForSave())
                return false;

            if (!await WindowChangedPromptForSave())
                return false;

            m_PropertySpecCollection.SaveGridState(this.propertyGrid_ElementProperties.SelectedGridItem);
            if (await PromptSavePendingChanges())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Asks about pending changes only when element or page changes are pending. Cancel returns
        /// false and leaves editor mode as it is. Yes saves design customizations first, and a
        /// failed save returns false before the panel options are saved. No discards the changes.
        /// In every case that does not return false, editor mode is ended and the window editor is
        /// closed.
        /// </summary>
        public async Task<bool> PromptSavePendingChanges()
        {
            if(m_bPendingChanges || m_bPendingPageChanges)
            {
                DialogResult result = await MessageBoxAsync.Show(this.Handle, "There are pending changes to this page. " +
                    "Would you like to save them now?", "Presto", MessageBoxButtons.YesNoCancel, MessageBoxIcon.None);
                if (result == DialogResult.Cancel)
                {
                    return false;
                }
                if (result == DialogResult.Yes)
                {
                    if(m_bPendingChanges)
                    {
                        if (!await SaveDesignCustomizations())
                        {
                            return false;
                        }
                    }
                    if(m_bPendingPageChanges)
                    {
                        await SavePanelOptions();
                    }
                }
                else
                {
                    await DiscardPendingChanges();
                }
            }
            
            await EndEditorMode();
            CloseWindowEditor();
            return true;
        }
        #endregion

        #region Custom JavaScript Handlers
        /// <summary>
        /// Opens the help URL for the selected grid property of the current element's type. The
        /// column and row labels and an empty URL are ignored. It needs m_CurrentElement to be set
        /// whenever a grid item is selected.
        /// </summary>
        public void LaunchHelpSite()
        {
            if (this.propertyGrid_ElementProperties.SelectedGridItem != null)
            {
                string sSelectedPropLabel = this.propertyGrid_ElementProperties.SelectedGridItem.Label;
                if (sSelectedPropLabel == ISERIES_COL || sSelectedPropLabel == ISERIES_ROW) return;

                string sSelectedElementType = m_CurrentElement.ElementType.ToLower();
                string sURL = m_PropertySpecCollection.GetHelpUrl(sSelectedPropLabel, sSelectedElementType);
                if (sURL != string.Empty)
                {
                    try
                    {
                        System.Diagnostics.Process.Start(sURL);
                    }
                    catch (Exception)
                    {
                        // Perhaps the URL is not valid.  No need to popup a generic message in this case.
                    }
                }
            }
        }

        /// <summary>
        /// Applies a move reported by the page. Parameters is an array of attribute dictionaries,
        /// one per element. Every property change for every element is recorded under one undo id,
        /// so a single Undo reverts the whole move. An id of -1 asks for a new id.
        /// </summary>
        public async Task UpdatePosition(object Parameters, int nUndoId)
        {
            TransformationsList.BeginUpdate();
            try
            {
                if (nUndoId == -1)
                {
                    nUndoId = GetNextUndoId();
                }
                object[] Elements = Parameters as object[];
                PageElement Element = null;
                for (int nIdx = 0; nIdx < Elements.Count<object>(); nIdx++)
                {
                    Dictionary<string, object> ElementAttributes = Elements[nIdx] as Dictionary<string, object>;
                    Element = GetPageElement(ElementAttributes);

                    // vrow and vcol are always written. The optional attributes below are written
                    // when present and cleared when absent but still set on the element, so stale
                    // values do not survive the move.
                    await SetElementProperty(Element, "vrow", ElementAttributes["vrow"] as string, nUndoId);
                    await SetElementProperty(Element, "vcol", ElementAttributes["vcol"] as string, nUndoId);

                    // grow and gcol are handled as a pair: both must be present to be set, and if
                    // either is left over on the element, both are cleared.
                    if (ElementAttributes.ContainsKey("grow") && ElementAttributes.ContainsKey("gcol"))
                    {
                        await SetElementProperty(Element, "grow", ElementAttributes["grow"] as string, nUndoId);
                        await SetElementProperty(Element, "gcol", ElementAttributes["gcol"] as string, nUndoId);
                    }
                    else if (GetElementProperty(Element, "grow") != null || GetElementProperty(Element, "gcol") != null)
                    {
                        await SetElementProperty(Element, "grow", null, nUndoId);
                        await SetElementProperty(Element, "gcol", null, nUndoId);

                    }

                    if (ElementAttributes.ContainsKey("gwidth"))
                    {
                        await SetElementProperty(Element, "gwidth", ElementAttributes["gwidth"] as string, nUndoId);
                    }
                    else if (GetElementProperty(Element, "gwidth") != null)
                    {
                        await SetElementProperty(Element, "gwidth", null, nUndoId);
                    }

                    if (ElementAttributes.ContainsKey("gorder"))
                    {
                        await SetElementProperty(Element, "gorder", ElementAttributes["gorder"] as string, nUndoId);
                    }
                    else if (GetElementProperty(Element, "gorder") != null)
                    {
                        await SetElementProperty(Element, "gorder", null, nUndoId);
                    }

                    if (ElementAttributes.ContainsKey("adjpos"))
                    {
                        await SetElementProperty(Element, "adjpos", ElementAttributes["adjpos"] as string, nUndoId);
                    }
                    else if (GetElementProperty(Element, "adjpos") != null)
                    {
                        await SetElementProperty(Element, "adjpos", null, nUndoId);
                    }
                }
                await UpdateUiAfterTransformationListChanges();
                // Element here is the last element in the array. The property view follows it only
                // when nothing is selected or it is the element already selected.
                if (m_CurrentElement == null || m_CurrentElement.Identifier == Element.Identifier)
                {
                    m_CurrentElement = Element;
                    UpdateElementProperties();
                }
            }
            catch (Exception e)
            {
                
                await MessageBoxAsync.Show(this.Handle, "UpdatePosition exception: " + e.Message, "Repositioning Error", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            finally
            {
                // EndUpdate sits in finally, so the list is released even after an exception has
                // been reported.
                TransformationsList.EndUpdate();
            }
        }


        /// <summary>
        /// The script returns the selected element's attributes as JSON. JavaScriptSerializer turns
        /// a JSON array into object[] and each JSON object into Dictionary&lt;string, object&gt;,
        /// which is the shape UpdatePosition expects.
        /// </summary>
        public async Task UpdateSelectedElementPosition(int nUndoId)
        {
            // Get updated css/position properties from the html object
            string _res_data = await CPrestoWebBrowser.InvokePrestoScript("VPUI_UpdateAndSerializeSelectedElement") as string;
            
            // Next update the css/position transformation
            JavaScriptSerializer js = new JavaScriptSerializer();
            object obj = js.Deserialize<object>(_res_data);

            await UpdatePosition(obj, nUndoId);
        }

        /// <summary>
        /// Parameters must be an array whose first item is the element's attributes and whose
        /// second is a map from property name to value. If either is not a dictionary, the call
        /// returns without changes. All properties in the map share one new undo id and are applied
        /// to the element, which becomes current.
        /// </summary>
        public async Task SetTransformations(object Parameters)
        {
            try
            {
                int nUndoId = GetNextUndoId();
                object[] inputs = Parameters as object[];
                Dictionary<string, object> ElementAttributes = inputs[0] as Dictionary<string, object>;
                Dictionary<string, object> TransformationsMap = inputs[1] as Dictionary<string, object>;
                if (ElementAttributes == null || TransformationsMap == null)
                    return;

                m_CurrentElement = GetPageElement(ElementAttributes);
                foreach (string sKey in TransformationsMap.Keys)
                {
                    await SetElementProperty(sKey, TransformationsMap[sKey] as string, nUndoId);
                }
                UpdateElementProperties();
                await LoadTransformationList();
            }
            catch (Exception e)
            {
                await MessageBoxAsync.Show(this.Handle, "SetTransformations Exception: " + e.Message, "Transformation Error", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Applies a resize in the same way as UpdatePosition, with one undo id for the whole
        /// batch. Width and height are joined with a comma into css/size, so width "120" and height
        /// "40" give "120,40". Unlike UpdatePosition, a missing gwidth or gorder is not cleared
        /// here.
        /// </summary>
        public async Task UpdateSize(object Parameters, int nUndoId)
        {
            try
            {
                if (nUndoId == -1)
                {
                    nUndoId = GetNextUndoId();
                }
                object[] Elements = Parameters as object[];

                PageElement Element = null;
                for (int nIdx = 0; nIdx < Elements.Count<object>(); nIdx++)
                {
                    Dictionary<string, object> ElementAttributes = Elements[nIdx] as Dictionary<string, object>;
                    Element = GetPageElement(ElementAttributes);
                    string cssSizeValue = (ElementAttributes["width"] as string) + "," + ElementAttributes["height"]?.ToString();

                    await SetElementProperty(Element, "css/size", cssSizeValue, nUndoId);

                    if (ElementAttributes.ContainsKey("gwidth"))
                    {
                        await SetElementProperty(Element, "gwidth", ElementAttributes["gwidth"] as string, nUndoId);
                    }

                    if (ElementAttributes.ContainsKey("gorder"))
                    {
                        await SetElementProperty(Element, "gorder", ElementAttributes["gorder"] as string, nUndoId);
                    }
                }
                // The transformation list is fully reloaded here, rather than updated through
                // UpdateUiAfterTransformationListChanges.
                await LoadTransformationList();
                if (m_CurrentElement == null || m_CurrentElement.Identifier == Element.Identifier)
                {
                    m_CurrentElement = Element;
                    UpdateElementProperties();
                }
            }
            catch (Exception e)
            {
                await MessageBoxAsync.Show(this.Handle, "UpdateSize exception: " + e.Message, "Resizing Error", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Deletes the current element through the property spec's delete action for its type. A
        /// null result means the type offers no delete, and nothing changes. A successful delete
        /// starts a new branch of history, so the redo stack is cleared.
        /// </summary>
        public async Task DeleteElement()
        {
            string sTag = m_CurrentElement.ElementType.ToLower();
            PropertySpecEventArgs EventArgs = m_PropertySpecCollection.DeleteElement(sTag);
            if (EventArgs == null)
                return;

            await SetAttributeValue(null, EventArgs, m_CurrentElement);
            ShowElementProperties(m_CurrentElement);
            ShowPreviewing(true);
            m_RedoStack.Clear();
            if (EnableRedoToolStripButton != null) EnableRedoToolStripButton(false);
        }

        /// <summary>
        /// Each element in turn becomes m_CurrentElement before DeleteElement runs, so the last one
        /// stays current afterwards. An exception stops the remaining deletions and is reported
        /// once.
        /// </summary>
        public async Task DeleteElements(object Parameters)
        {
            try
            {
                object[] Elements = Parameters as object[];
                for (int nIdx = 0; nIdx < Elements.Count<object>(); nIdx++)
                {
                    Dictionary<string, object> ElementAttributes = Elements[nIdx] as Dictionary<string, object>;
                    m_CurrentElement = GetPageElement(ElementAttributes);
                    await DeleteElement();
                }
            }
            catch (Exception e)
            {
                await MessageBoxAsync.Show(this.Handle, "DeleteElements exception: " + e.Message, "Error Deleting Element(s)", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Stores where the next new element will be inserted. Note that the row is passed first
        /// but the column is assigned first.
        /// </summary>
        public void SetNewElementInsertPoint(string vrow, string vcol)
        {
            m_sNewElementVisibleColumn = vcol;
            m_sNewElementVisibleRow = vrow;
        }

        /// <summary>
        /// Wraps the palette template together with this form's property spec collection.
        /// </summary>
        public Meldator.HelperClasses.CTransformationTemplate GetTransformationTemplate(CPaletteTemplate PaletteTemplate)
        {
            Meldator.HelperClasses.CTransformationTemplate TransformTemplate = new Meldator.HelperClasses.CTransformationTemplate(PaletteTemplate, m_PropertySpecCollection);
            return TransformTemplate;
        }

        #endregion

        #region Utility Procedures
        /// <summary>
        /// Window settings are stored under the FORM_REGISTRY key, and RestoreFormSetting reads
        /// them back from that same key.
        /// </summary>
        private void SaveFormSetting()
        {
            CUtilityApi.SaveFormSetting(this, FORM_REGISTRY);
        }

        private void RestoreFormSetting()
        {
            CUtilityApi.RestoreFormSetting(this, FORM_REGISTRY, false);
        }

        /// <summary>
        /// Sets the read-only state of a fixed set of twelve page options to the opposite of
        /// bEnable.
        /// </summary>
        private void EnablePageOptions(bool bEnable)
        {
            bool bReadOnly = !bEnable;
            m_CurrentPageConfig.SetNodeReadOnly("TreatLastRowAs", bReadOnly);
            m_CurrentPageConfig.SetNodeReadOnly("FunctionKey", bReadOnly);
            m_CurrentPageConfig.SetNodeReadOnly("FunctionKeyPosition", bReadOnly);
            m_CurrentPageConfig.SetNodeReadOnly("FunctionKeyShowText", bReadOnly);
            m_CurrentPageConfig.SetNodeReadOnly("AutoTableOpt", bReadOnly);
            m_CurrentPageConfig.SetNodeReadOnly("AutoFormatOpt", bReadOnly);
            m_CurrentPageConfig.SetNodeReadOnly("AutoWindowOpt", bReadOnly);
            m_CurrentPageConfig.SetNodeReadOnly("FindFKeysInProtectedFields", bReadOnly);
            m_CurrentPageConfig.SetNodeReadOnly("FKeysPanelRows", bReadOnly);
            m_CurrentPageConfig.SetNodeReadOnly("DisableOutputOnly", bReadOnly);
            m_CurrentPageConfig.SetNodeReadOnly("MenuLinks", bReadOnly);
            m_CurrentPageConfig.SetNodeReadOnly("DetectSubfileOptions", bReadOnly);
        }

        private void SetElementTypeComboBox(string sElementType)
        {

            // The handler is detached while the selection is set from code, so that selection does
            // not run the user-change handler. It is reattached at the end.
            comboBox_ElementType.SelectedIndexChanged -= new EventHandler(comboBox_ElementType_SelectionChangeCommitted);

            foreach (CComboBoxItem item in comboBox_ElementType.Items)
            {
                string sTag = item.Tag as string;
                // If no item's Tag matches the type, the previous selection stays.
                if (sElementType == sTag)
                {
                    comboBox_ElementType.SelectedItem = item;
                    break;
                }
            }

            // Changing the type is allowed only when the spec allows transforming this type and
            // the current element, if there is one, can be transformed.
            if (m_PropertySpecCollection.IsTransformationAllowed(sElementType)
                    && (m_CurrentElement == null || m_CurrentElement.CanTransform))
            {
                comboBox_ElementType.Enabled = true;
            }
            else
            {
                comboBox_ElementType.Enabled = false;
            }
            comboBox_ElementType.SelectedIndexChanged += new EventHandler(comboBox_ElementType_SelectionChangeCommitted);
        }
        #endregion

        #region Misc handlers
        private async void toolStripMenuItemEvents_Click(object sender, EventArgs e)
        {
            var oMenuItem = sender as ToolStripMenuItem;
            if (oMenuItem != null)
            {
               // The clicked menu item's text is passed as the event name for the current
               // element's type.
               await EditElementEvent(m_CurrentElement.ElementType.ToLower(), oMenuItem.Text);
            }
        }

        /// <summary>
        /// Leaves table or window editor mode, and returns at once when not in it. It tells the
        /// page to end the mode, re-enables the palette, clears previewing and pending changes,
        /// drops the custom table and window settings, and adds the page-properties tab back.
        /// </summary>
        private async Task EndEditorMode()
        {
            if (!await IsEditorMode())
                return;


            await CPrestoWebBrowser.InvokePrestoScript("EndEditorMode");
            FormProvider.Instance.Palette.EnablePalette();
            ShowPreviewing(false);
            await CMainForm.Main.SoftRefreshPanel();

            m_CustomTableSettings = null;
            m_CustomWindowSettings = null;
            m_bDoNotUpdateListOfTransformations = false;
            TransformationsList.Enabled = true;
            await ToggleResetAllButton();
            tabControl1.TabPages.Add(tabPagePageProperties);
        }

        private async void toolStripMenuItemTableApplyTableChanges_Click(object sender, EventArgs e)
        {
            // Apply saves the panel options without asking, then leaves editor mode.
            await SavePanelOptions();
            await EndEditorMode();
        }

        private async void toolStripMenuItemTableEndTable_Click(object sender, EventArgs e)
        {
            // Editor mode is left only if the prompt did not cancel and the table details could be
            // read.
            if(await TableChangedPromptForSave())
                await EndEditorMode();
        }

        private async void toolStripMenuItemTableApplyWindowChanges_Click(object sender, EventArgs e)
        {
            await SavePanelOptions();
            await EndEditorMode();
        }

        private async void toolStripMenuItemTableEndWindow_Click(object sender, EventArgs e)
        {
            if (await WindowChangedPromptForSave())
                await EndEditorMode();
        }

        /// <summary>
        /// Returns true when the table editor can be left. If table settings are held, their XML is
        /// compared with the current table details, and a difference or m_bTableSettingsChanged
        /// prompts the user. Cancel, or failing to read the details, returns false and keeps the
        /// settings. Yes saves, and No or no difference clears the held settings before returning
        /// true.
        /// </summary>
        private async Task<bool> TableChangedPromptForSave()
        {
            if (m_CustomTableSettings != null)
            {
                string sOldXmltableDetails = m_CustomTableSettings.GetXml();
                CPanelTableSettings oNewTableDetails = await GetTableDetails();
                if(oNewTableDetails == null)
                {
                    return false;
                }
                string sNewXmltableDetails = oNewTableDetails.GetXml();

                if (sOldXmltableDetails != sNewXmltableDetails || m_bTableSettingsChanged)
                {
                    DialogResult result = await MessageBoxAsync.Show(this.Handle, "There are pending changes to the Table. " +
                    "Would you like to save them now?", "Presto", MessageBoxButtons.YesNoCancel, MessageBoxIcon.None);
                    if (result == DialogResult.Cancel)
                    {
                        return false;
                    }else if (result == DialogResult.Yes)
                    {
                        await SavePanelOptions();
                        m_CustomTableSettings = null;
                        return true;
                    }
                }
            }
            m_CustomTableSettings = null;
            return true;
        }
        #endregion
    }
}
