/*
 * Supplies the values shown in the element property grid, and runs the drag-and-drop repair of
 * invalid transformations onto the browser page. It also handles insert requests sent by the
 * browser, page customization reset, drawing of the element-type combo, and menu commands that
 * call page scripts for rows, grids, alignment and global transformations. A drag starts in
 * listviewTransformations_ItemDrag, which records the dragged group name in
 * m_sSelectedTransformation and registers a dragenter handler. That handler creates the associate
 * element once, then swaps itself for mousemove and mouseup handlers. Mouseup ends in OnDragDrop,
 * which unregisters them, copies the stored attributes onto the element under the drop point and
 * removes the repaired list items. Shared state includes m_CurrentElement, m_JSONDocStore and the
 * programmatic-selection flag.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Threading.Tasks;
using WebViewManager;
using Meldator.PrestoWebView;

namespace Meldator
{
    public partial class CElementPropertiesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills e.Value by trying sources in a fixed order: table-settings category,
        /// window-settings category, fixed element fields, stored JSON attributes, the element's
        /// Attributes dictionary, then the schema default. Each matched branch returns, so a later
        /// source never overrides an earlier one.
        /// </summary>
        private void GetAttributeValue(object sender, PropertySpecEventArgs e)
        {
            if (e.Property.Category == TABLE_SETTINGS)
            {
                if (e.Property.Name == ALT_ROW)
                {
                    // Only the exact string "Y" gives true; any other value, or no table settings
                    // at all, gives false rather than leaving the value unset.
                    if (m_CustomTableSettings != null && m_CustomTableSettings.altrows == "Y")
                    {
                        e.Value = true;

                    }
                    else
                    {
                        e.Value = false;
                    }

                    return;
                }

                if (e.Property.Name == SUBFILE)
                {
                    if (m_CustomTableSettings != null && m_CustomTableSettings.subfile == "Y")
                    {
                        e.Value = true;
                    }
                    else
                    {
                        e.Value = false;
                    }

                    return;
                }

                // The same "Start Row" and "Start Column" names also appear under window settings,
                // so the category test above decides which settings object answers.
                if (e.Property.Name == "Start Row")
                {
                    if (m_CustomTableSettings != null)
                    {
                        e.Value = new CPrestoString(m_CustomTableSettings.startrow.ToString());
                    }
                    return;
                }

                if (e.Property.Name == "Start Column")
                {
                    // The start column is the first cell offset; when settings or offsets are null
                    // or empty, e.Value is left as it came in.
                    if ((m_CustomTableSettings != null) && (m_CustomTableSettings.CellOffsets != null) && (m_CustomTableSettings.CellOffsets.Count > 0))
                    {
                        e.Value = new CPrestoString(m_CustomTableSettings.CellOffsets[0].ToString());
                    }
                    return;
                }

                if (e.Property.Name == TABLE_COLUMN_WIDTHS)
                {
                    if ((m_CustomTableSettings != null) && (m_CustomTableSettings.CellOffsets != null) && (m_CustomTableSettings.CellOffsets.Count > 0))
                    {
                        string strWidths = String.Empty;
                        // Each width is the gap between neighbouring offsets. Example: offsets
                        // [2,10,25] with endcol 40 give 8 and 15 here, then a comma, then
                        // 40-25+1=16 below, producing "8,15,16".
                        for (int i = 1; i < m_CustomTableSettings.CellOffsets.Count; i++)
                        {
                            if (i > 1)
                            {
                                strWidths += ",";
                            }

                            int nColWidth = m_CustomTableSettings.CellOffsets[i] - m_CustomTableSettings.CellOffsets[i - 1];
                            strWidths += nColWidth.ToString();
                        }

                        // With a single offset the loop body never runs, so no separator is
                        // wanted; offsets [5] with endcol 20 yield just "16".
                        if (m_CustomTableSettings.CellOffsets.Count > 1)
                        {
                            strWidths += ",";
                        }

                        // The last column runs from the final offset to endcol inclusive, hence
                        // the +1.
                        int nColWidthEnd = m_CustomTableSettings.endcol - m_CustomTableSettings.CellOffsets[m_CustomTableSettings.CellOffsets.Count - 1] + 1;
                        strWidths += nColWidthEnd.ToString();

                        e.Value = new CPrestoString(strWidths.ToString());
                    }
                    return;
                }


                if (e.Property.Name == TABLE_HEIGHT)
                {
                    if (m_CustomTableSettings != null)
                    {
                        // Rows are inclusive at both ends: startrow 3 and endrow 7 give a height
                        // of 5.
                        int height = (m_CustomTableSettings.endrow - m_CustomTableSettings.startrow) + 1;
                        e.Value = new CPrestoString(height.ToString());
                    }

                    return;
                }

                if (e.Property.Name == TABLE_HEADER_HEIGHT)
                {
                    if (m_CustomTableSettings != null)
                    {
                        e.Value = new CPrestoString(m_CustomTableSettings.header.ToString());
                    }

                    return;
                }
            }

            if (e.Property.Category == WINDOW_SETTINGS)
            {
                if (e.Property.Name == "Start Row")
                {
                    if (m_CustomWindowSettings != null)
                    {
                        e.Value = new CPrestoString(m_CustomWindowSettings.startrow.ToString());
                    }
                    return;
                }

                if (e.Property.Name == "Start Column")
                {
                    if (m_CustomWindowSettings != null)
                    {
                        e.Value = new CPrestoString(m_CustomWindowSettings.startcol.ToString());
                    }
                    return;
                }

                if (e.Property.Name == WINDOW_WIDTH)
                {
                    if (m_CustomWindowSettings != null)
                    {
                        // Window width is an inclusive column span: startcol 10 and endcol 29 give
                        // 20.
                        int width = (m_CustomWindowSettings.endcol - m_CustomWindowSettings.startcol) + 1;
                        e.Value = new CPrestoString(width.ToString());
                    }

                    return;
                }

                if (e.Property.Name == WINDOW_HEIGHT)
                {
                    if (m_CustomWindowSettings != null)
                    {
                        int height = (m_CustomWindowSettings.endrow - m_CustomWindowSettings.startrow) + 1;
                        e.Value = new CPrestoString(height.ToString());
                    }

                    return;
                }
            }

            // Everything below reads the current element, so with no element selected the grid
            // keeps whatever value it already had.
            if (m_CurrentElement == null)
            {
                return;
            }

            if (e.Property.Name == ISERIES_ROW)
            {
                e.Value = new CPrestoString(m_CurrentElement.Row);
                return;
            }

            if (e.Property.Name == ISERIES_COL)
            {
                e.Value = new CPrestoString(m_CurrentElement.Column);
                return;
            }

            if (e.Property.Name == ELEMENT_TYPE)
            {
                e.Value = new CPrestoString(m_CurrentElement.ElementType);
                return;
            }

            if (e.Property.Name == VISIBLE_ROW)
            {
                e.Value = new CPrestoString(m_CurrentElement.VisibleRow);
                return;
            }

            if (e.Property.Name == VISIBLE_COLUMN)
            {
                e.Value = new CPrestoString(m_CurrentElement.VisibleColumn);
                return;
            }

            if (e.Property.Name == SIZE)
            {
                // Size is handed over as the element's own object, not wrapped in a CPrestoString
                // like the other fields.
                e.Value = m_CurrentElement.Size;
                return;
            }

            if (e.Property.Name == ELEMENT_ID)
            {
                e.Value = new CPrestoString(m_CurrentElement.ID);
                return;
            }

            if ((e.Property.Name == VALUE) || (e.Property.Name == TEXT))
            {
                // The element's value is used only when the grid has nothing yet (null or empty
                // text), so a value already present in the args is kept.
                if ((e.Value == null) || (e.Value.ToString().Length == 0))
                {
                    if (m_CurrentElement.Value != null)
                    {
                        e.Value = new CPrestoString(m_CurrentElement.Value);
                    }
                }
                return;
            }

            // Class name is taken from the element only for properties with an empty ObjType;
            // others fall through to the stored attribute lookup.
            if ((e.Property.Name == CLASS_NAME) && (e.Property.ObjType == ""))
            {
                if ((e.Value == null) || (e.Value.ToString().Length == 0))
                {
                    if (m_CurrentElement.ClassName != null)
                    {
                        e.Value = new CPrestoString(m_CurrentElement.ClassName);
                    }
                }
                return;
            }

            CJSONString jsElementAttributes = null;

            // Looks up attributes by the current identifier first, then by the old identifier, so
            // attributes stored before the element's identifier changed are still found.
            if (m_JSONDocStore.ContainsKey(m_CurrentElement.Identifier))
            {
                jsElementAttributes = m_JSONDocStore[m_CurrentElement.Identifier] as CJSONString;
            }
            else if (m_JSONDocStore.ContainsKey(m_CurrentElement.OldIdentifier))
            {
                jsElementAttributes = m_JSONDocStore[m_CurrentElement.OldIdentifier] as CJSONString;
            }

            if (jsElementAttributes != null)
            {
                string sAttributeName = string.Empty;

                // The attribute key is TransformationName when set, otherwise ObjType, otherwise
                // the empty string.
                if (e.Property.TransformationName != string.Empty)
                {
                    sAttributeName = e.Property.TransformationName;
                }
                else if (e.Property.ObjType != string.Empty)
                {
                    sAttributeName = e.Property.ObjType;
                }

                string sAttributeValue = jsElementAttributes.GetAttributeValue(sAttributeName);
                if (sAttributeValue != null)
                {
                    // The type check is an exact match, so a subclass of PropertySpecMapOptions
                    // takes the generic path. Map options translate the stored value to its
                    // display text even when that value is empty.
                    if (e.Property.GetType() == typeof(PropertySpecMapOptions))
                    {
                        PropertySpecMapOptions mapOptions = e.Property as PropertySpecMapOptions;
                        e.Value = mapOptions.GetDisplayValue(sAttributeValue);
                        return;
                    }
                    else if (sAttributeValue != string.Empty)
                    {
                        // TypeOf picks the wrapper: a color string goes through the standard Color
                        // converter, which accepts names such as "Red" or hex forms such as
                        // "#FF0000", while "option" and "sql" values become their editor objects.
                        if (e.Property.TypeOf == "color")
                        {
                            e.Value = new CPrestoColor((System.Drawing.Color)TypeDescriptor.GetConverter(typeof(System.Drawing.Color)).ConvertFromString(sAttributeValue));
                            return;
                        }
                        else if (e.Property.TypeOf == "option")
                        {
                            e.Value = new CStaticSelectOptions(sAttributeValue);
                            return;
                        }
                        else if (e.Property.TypeOf == "sql")
                        {
                            e.Value = new CDynamicDataQuery(sAttributeValue);
                            return;
                        }

                        e.Value = new CPrestoString(sAttributeValue);
                        return;
                    }
                    // Leave blank to display the default value O/W
                }
            }

            // Reached when no stored attribute exists or it is empty. The element's own
            // Attributes, keyed by TransformationName, come next, and only then the schema
            // default.
            if ((m_CurrentElement.Attributes != null) && m_CurrentElement.Attributes.ContainsKey(e.Property.TransformationName))
            {
                e.Value = m_CurrentElement.Attributes[e.Property.TransformationName];
            }
            else
            {
                // Default label will be set from schema
                SetDefaultEventArgVal(e);
            }
        }

        // Is it a transformation that we can fix?
        public bool IsInvalidTransformation(ListViewGroup Group)
        {
            // The header must have at least 8 characters before either prefix is tested. So
            // "MISSING" alone (7 chars) returns false, while "MISSING:" or "*MISSING x" return
            // true.
            if ((Group != null) && (Group.Header != null))
            {
                if (Group.Header.ToString().Length >= 8)
                {
                    if (((Group.Header.ToString()).Substring(0,7) == "MISSING") || ((Group.Header.ToString()).Substring(0, 8) == "*MISSING"))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Registered only after dragenter. Being async void, it lets the message handler return
        /// while OnDragDrop runs.
        /// </summary>
        private async void DragAndDropMouseHook_MouseUpMessage(object sender, string sMessage)
        {
            await OnDragDrop();
        }

        public async Task OnDragDrop()
        {
            // Unregisters the move and up handlers first, so further browser messages cannot
            // re-enter the drop logic while it awaits.
            CPrestoWebBrowser.WebMessageHandler.JsonMessageHandlers.Remove("mousemove", WebBrowser_Document_Drag_MouseMoveMessage);
            CPrestoWebBrowser.WebMessageHandler.JsonMessageHandlers.Remove("mouseup", DragAndDropMouseHook_MouseUpMessage);

            // An empty selection means no drag of an invalid transformation is in progress, so
            // nothing is applied and the cursor is left alone.
            if (m_sSelectedTransformation == string.Empty)
            {
                return;
            }

            // The page script reports, as a JSON string, the attributes of the element under the
            // dragged associate element. When that string is empty, the apply step is skipped but
            // cleanup below still runs.
            object result = await CPrestoWebBrowser.InvokePrestoScript("VPUI_GetIntersectedElementAttributes");
            string strElementInfo = result as string;

            if (strElementInfo.Length > 0)
            {
                CJSONString elementObj = new CJSONString(strElementInfo);

                string sObjType = elementObj.GetAttributeValue("tagName");
                string sRow = elementObj.GetAttributeValue("row");
                string sColumn = elementObj.GetAttributeValue("col");
                string sId = elementObj.GetAttributeValue("id");

                // The identifier is built from the same four values used to fetch the element, and
                // it keys the ApplyTransformation call at the end.
                string sIdentifier = PageElement.MakeIdentifier(sObjType, sRow, sColumn, sId);

                m_CurrentElement = await GetPageElement(sObjType, sRow, sColumn, sId);

                await CPrestoWebBrowser.InvokePrestoScript("SelectElement", sRow, 
                        sColumn, sId);

                // One undo id is shared by every property write in this drop, so undo treats the
                // repair as a single step.
                int nUndoId = GetNextUndoId();

                CJSONString jsMissing = m_JSONDocStore[m_sSelectedTransformation] as CJSONString;
                if (jsMissing != null)
                {
                    // Copies every stored attribute of the invalid transformation except row and
                    // col, so the target keeps its own position on the page.
                    foreach (string attrName in jsMissing.GetAttributes())
                    {
                        if ((attrName != "row") & (attrName != "col"))
                        {
                            await SetElementProperty(attrName, jsMissing.GetAttributeValue(attrName), nUndoId);
                        }
                    }
                }

                // The flag brackets the list removals below so that the item removals are marked
                // as programmatic; it is cleared once they finish.
                m_bProgrammaticSelection = true;

                foreach (ListViewItem listitem in TransformationsList.Items)
                {
                    if (listitem.Group.Name == m_sSelectedTransformation)
                    {
                        ListViewGroup lstGroup = listitem.Group;

                        // Each item of the dragged group is reset under the shared undo id and
                        // removed. When the group becomes empty it is removed too, so the invalid
                        // header disappears.
                        ResetInvalidTransformation(listitem, nUndoId);
                        TransformationsList.Items.Remove(listitem);

                        if (lstGroup.Items.Count == 0)
                        {
                            TransformationsList.Groups.Remove(lstGroup);
                        }
                    }
                }

                m_bProgrammaticSelection = false;

                // The transformation is applied to the new identifier before the list is reloaded,
                // so the reloaded list reflects the repair.
                await ApplyTransformation(sIdentifier);
                await LoadTransformationList();
            }

            // Cursor and selection are reset whether or not an element was found, so a failed drop
            // does not leave the form in drag mode.
            this.Cursor = Cursors.Default;
            m_sSelectedTransformation = string.Empty;

            // Destroy element sent to VP client
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_TransformDestroyAssocElement");
        }

        // When dragging an error transformation
        public void listviewTransformations_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only groups whose header marks them invalid can be dragged. The group name becomes
            // the key that OnDragDrop uses to read the stored attributes.
            ListViewGroup lstGroup = ((ListViewItem)e.Item).Group;
            if (!IsInvalidTransformation(lstGroup))
            {
                return;
            }

            m_sSelectedTransformation = lstGroup.Name.ToString();
            // Arms creation of the associate element, which happens once on the first dragenter
            // from the browser.
            m_bInsertAssociateElement = true;
            this.Cursor = Cursors.Cross;

            CPrestoWebBrowser.WebMessageHandler.JsonMessageHandlers.Add("dragenter", WebBrowser_DragEnterMessageHandler);
        }

        private async void WebBrowser_DragEnterMessageHandler(object sender, string sMessage)
        {
            // Browser messages arrive as JSON with mouse coordinates, which are used to place the
            // associate element.
            CDOMMouseMessage coordinates = Newtonsoft.Json.JsonConvert.DeserializeObject<CDOMMouseMessage>(sMessage);

            // JS script will continuously change cursor type to move, we need to change it back during drag and drop
            if (Cursor.Current != Cursors.Cross)
            {
                Cursor.Current = Cursors.Cross;
            }

            // The flag is cleared before awaiting, so a second dragenter cannot create a second
            // associate element.
            if (m_bInsertAssociateElement)
            {
                m_bInsertAssociateElement = false;
                await CPrestoWebBrowser.InvokePrestoScript("VPUI_TransformCreateAssocElement", coordinates.MouseX, coordinates.MouseY);
            }

            // Swaps the one-shot dragenter handler for move and up tracking, which OnDragDrop
            // later removes.
            CPrestoWebBrowser.WebMessageHandler.JsonMessageHandlers.Remove("dragenter", WebBrowser_DragEnterMessageHandler);
            CPrestoWebBrowser.WebMessageHandler.JsonMessageHandlers.Add("mousemove", WebBrowser_Document_Drag_MouseMoveMessage);
            CPrestoWebBrowser.WebMessageHandler.JsonMessageHandlers.Add("mouseup", DragAndDropMouseHook_MouseUpMessage);
        }

        private async void WebBrowser_Document_Drag_MouseMoveMessage(object sender, string sMessage)
        {
            CDOMMouseMessage coordinates = Newtonsoft.Json.JsonConvert.DeserializeObject<CDOMMouseMessage>(sMessage);

            // JS script will continuously change cursor type to move, we need to change it back during drag and drop
            if (Cursor.Current != Cursors.Cross)
            {
                Cursor.Current = Cursors.Cross;
            }

            // Every move sends the coordinates to the page so the associate element follows the
            // mouse.
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_TransformSyncMouseCursor", coordinates.MouseX, coordinates.MouseY);
        }

        private async void OnBrowserInsert(object sender, string sMessage)
        {
            // Handles an element insert reported by the browser. The serialized element is
            // deserialized into a dictionary, and tagName is blanked and canTransform set to "1"
            // before the page element is built from it.
            CDOMInsertElementMessage jsonInsertMessage = Newtonsoft.Json.JsonConvert.DeserializeObject<CDOMInsertElementMessage>(sMessage);

            TransformationsList.BeginUpdate();
            try
            {
                // Uses the main form's undo id so every write below joins one undo step; the
                // finally block resets it to -1 whatever happens.
                int nUndoId = CMainForm.Main.UndoId;

                System.Web.Script.Serialization.JavaScriptSerializer jSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                dynamic ElementAttributes = jSerializer.DeserializeObject(jsonInsertMessage.SerializedElement);
                ElementAttributes["tagName"] = string.Empty;
                ElementAttributes["canTransform"] = "1";

                PageElement Element = GetPageElement(ElementAttributes);
                // id and to_object are written first and explicitly, then blanked in the
                // dictionary. Because the loop skips empty strings, they and the class name are
                // not written a second time.
                await SetElementProperty(Element, "id", Element.ID, nUndoId);
                await SetElementProperty(Element, "to_object", Element.ElementType, nUndoId);

                ElementAttributes["to_object"] = string.Empty;
                ElementAttributes["id"] = string.Empty;
                ElementAttributes[CLASS_NAME] = string.Empty;

                foreach (KeyValuePair<string, object> keyValPair in ElementAttributes)
                {
                    string sAttributeName = keyValPair.Key;
                    string sAttributeValue = (keyValPair.Value as string);

                    if (sAttributeValue != string.Empty)
                    {
                        await SetElementProperty(Element, sAttributeName, sAttributeValue, nUndoId);
                    }
                }

                // After the writes, the new element gets focus in the transformation list, the UI
                // is refreshed, and the element becomes current so the property grid shows it.
                ElementFocusTransformation(Element);

                await UpdateUiAfterTransformationListChanges();

                m_CurrentElement = Element;
                UpdateElementProperties();
            }
            catch (Exception ex)
            {
                // Any failure is reported in a message box. The finally block still ends the list
                // update started by BeginUpdate and resets the undo id.
                await MessageBoxAsync.Show(this.Handle, "Exception while handling Insert request from browser: " + ex.Message,
                    "Repositioning Error", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            finally
            {
                TransformationsList.EndUpdate();
                CMainForm.Main.UndoId = -1; //!IMPORTANT - Even if user cancels we do not effect other lines;
            }
        }

        private async void buttonRemoveCustomizations_Click(object sender, EventArgs e)
        {
            // Customizations are cleared only when ResetPanelOption succeeds for the current page.
            // A PageMode of "D" clears PageCustomizations; any other mode clears
            // MobilePageCustomizations.
            CPrestoPanel panel = await CPrestoWebBrowser.GetCurrentPageAsync();
            if (panel != null)
            {
                if (CPrestoConv.Instance.ResetPanelOption(panel.PageID))
                {
                    if (CMainForm.Main.PageMode == "D")
                    {
                        panel.Options.PageCustomizations = "";
                    }
                    else
                    {
                        panel.Options.MobilePageCustomizations = "";
                    }

                    CPrestoWebBrowser.SetCurrentPage(panel);

                    // The handler is detached while the box is unchecked, so setting Checked here
                    // does not run checkBoxEnablePageCustomizations_CheckedChanged.
                    checkBoxEnablePageCustomizations.CheckedChanged -= new System.EventHandler(this.checkBoxEnablePageCustomizations_CheckedChanged);
                    checkBoxEnablePageCustomizations.Checked = false;
                    checkBoxEnablePageCustomizations.CheckedChanged += new System.EventHandler(this.checkBoxEnablePageCustomizations_CheckedChanged);

                    // The pending-change flag and both undo and redo stacks are cleared, leaving
                    // no history after the reset, before the grid and panel are reloaded.
                    m_bPendingPageChanges = false;
                    m_UndoStack.Clear();
                    m_RedoStack.Clear();
                    ShowPreviewing(false);

                    await LoadPagePropertiesGrid();

                    await CMainForm.Main.SoftRefreshPanel();
                }
            }
        }

        private void comboBox_ElementType_DrawItem(object sender, DrawItemEventArgs e)
        {
            // By using Sender, one method could handle multiple ComboBoxes
            System.Windows.Forms.ComboBox cbx = (System.Windows.Forms.ComboBox)sender;
            // A negative index marks a draw call with no item, so nothing is drawn then.
            if (e.Index < 0 || cbx == null || e.Index > cbx.Items.Count) return;

            // Get the text to be drawn
            CComboBoxItem cbiItem = (CComboBoxItem)cbx.Items[e.Index];

            string cItemType = cbiItem.Tag.ToString();
            string cItemName = cbiItem.Text;

            // Types the property spec collection does not offer are drawn as grey text on the
            // plain window background with no focus rectangle. Available ones get the normal
            // background, black text and focus rectangle.
            if (!m_PropertySpecCollection.IsAvailableType(cItemType))
            {
                e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
                e.Graphics.DrawString(cItemName, cbx.Font, SystemBrushes.GrayText, e.Bounds);
            }
            else
            {
                // Draw the background
                e.DrawBackground();

                // Draw the text
                e.Graphics.DrawString(cItemName, cbx.Font, Brushes.Black, e.Bounds);

                // If the ComboBox has focus, draw the focus rectangle
                e.DrawFocusRectangle();
            }
        }

        private async void toolStripMenuItemRemoveRow1_Click(object sender, EventArgs e)
        {
            // Row and grid removal are delegated to the page through a triggered script event; no
            // form state changes here.
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "RemoveRow");
        }
        
        private void toolStripMenuAddRow_Click(object sender, EventArgs e)
        {
            // The row settings dialog is modal, and the using block disposes it when it closes.
            using (ElementQuickSettings.CRowSettingsForm rowSettingsForm = new ElementQuickSettings.CRowSettingsForm())
            {
                rowSettingsForm.ShowDialog(this);
            }
        }
        
        private async void toolStripMenuItemRemoveGrid_Click(object sender, EventArgs e)
        {
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "RemoveGrid");
        }

        private async void createGlobalTransformationToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The menu item's Tag holds the list group, and the group's Tag holds the id,
            // identifier and type used to build the global transformation.
            ListViewGroup lstGroup = (ListViewGroup)createGlobalTransformationToolStripMenuItem1.Tag;
            CTransformationGroupTag objTag = lstGroup.Tag as CTransformationGroupTag;

            string sElementId = objTag.m_sId;
            string sIdentifier = objTag.m_sIdentifier;
            string sElementType = objTag.m_sType;

            await CreateGlobalTransformation(sElementId, sIdentifier, sElementType);
        }

        private async void createGlobalTransformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The id comes from this menu item's Tag, while identifier and type come from the
            // currently selected element.
            string sElementId = createGlobalTransformationToolStripMenuItem.Tag as string;
            string sIdentifier = m_CurrentElement.Identifier;
            string sElementType = m_CurrentElement.ElementType;
            
            await CreateGlobalTransformation(sElementId, sIdentifier, sElementType);
        }

        /// <summary>
        /// Stops if saving pending changes fails. When nothing is pending after the save, the grid
        /// properties are restored on the page and design customizations are discarded before the
        /// global transforms tab is shown.
        /// </summary>
        private async Task CreateGlobalTransformation(string sElementId, string sIdentifier, string sElementType)
        {
            // Save pending changes that cause a new object to be created
            if (!await SavePendingChanges())
            {
                return;
            }

            if (!(m_bPendingChanges || m_bPendingPageChanges))
            {
                // Restore (not pending) changes
                await CPrestoWebBrowser.InvokePrestoScript("VPUI_Responsive_RestoreGridProperties");
                await DiscardDesignCustomizations();
            }

            TabPage tpGlobalTransformation = CMainForm.Main.ShowGlobalTransforms();
            // The global transforms form is found as the first child of a wrapper control, which
            // is the first control of the tab page; if either check fails, nothing is created.
            if ((tpGlobalTransformation.Controls.Count > 0) && (tpGlobalTransformation.Controls[0] is FormWrapperUserControl))
            {
                FormWrapperUserControl fwDerived = tpGlobalTransformation.Controls[0] as FormWrapperUserControl;
                if ((fwDerived.Controls.Count > 0) && (fwDerived.Controls[0] is Meldator.Forms.GlobalTransforms))
                {
                    Meldator.Forms.GlobalTransforms frmGlobalTransform = fwDerived.Controls[0] as Meldator.Forms.GlobalTransforms;

                    CJSONString jsElementAttributes = null;

                    // Stored attributes are passed only when the identifier maps to a CJSONString;
                    // otherwise the new transformation gets null attributes.
                    if (m_JSONDocStore.ContainsKey(sIdentifier) && (m_JSONDocStore[sIdentifier] is CJSONString))
                    {
                        jsElementAttributes = m_JSONDocStore[sIdentifier] as CJSONString;
                    }

                    await frmGlobalTransform.CreateNewTransformation(sElementId, sElementType, jsElementAttributes);
                }
            }
        }

        private async void alignLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Alignment of the selected elements is done entirely by page scripts, one per edge.
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_AlignElementsLeft");
        }

        private async void alignRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_AlignElementsRight");
        }

        private async void alignTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_AlignElementsTop");
        }

        private async void alignBottomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_AlignElementsBottom");
        }
    }
}
