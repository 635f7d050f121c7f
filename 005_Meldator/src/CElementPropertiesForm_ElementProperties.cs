using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Meldator.HelperClasses;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using WebViewManager;

namespace Meldator
{
    public partial class CElementPropertiesForm : Form
    {
        /// <summary>
        /// Creates a new element on the page and returns the undo id that groups all of its
        /// property sets, so a single undo can remove the whole insertion. It generates a fresh id,
        /// builds a placeholder element 100 by 20 in size at the pending visible row and column,
        /// and sets id, to_object and each supplied property under that one undo id. It then
        /// applies the stored document, reads the element back from the page to show it, and
        /// reloads the list. m_bProgrammaticSelection stays true throughout, so selection events
        /// raised by these steps are skipped.
        /// </summary>
        public async Task<int> InsertNewElement(string sElementType, Dictionary<string, string> Properties)
        {
            m_bProgrammaticSelection = true;
            int nUndoId = GetNextUndoId();
            var sNextID = await GenerateInsertElementID(); //will always ensure it is a new number

            // The name-based SetElementProperty overload always targets m_CurrentElement, so the
            // placeholder has to be assigned here before any property is set; its element type is
            // what the property specs are looked up by.
            m_CurrentElement = new PageElement("", "", sNextID, "", m_sNewElementVisibleRow, m_sNewElementVisibleColumn, sElementType, 100, 20, "");
            await SetElementProperty("id", sNextID, nUndoId);
            await SetElementProperty("to_object", sElementType, nUndoId);

            foreach (var kvp in Properties)
            {
                await SetElementProperty(kvp.Key, kvp.Value, nUndoId);
            }

            await ApplyTransformation(m_CurrentElement.Identifier);
                
            // The element is read back from the page by its new id. Its Value is then overwritten
            // with the one held on the placeholder, and only then is it shown in the grid.
            var element = await GetPageElement("", "", "", sNextID);
            if (element != null)
            {
                element.Value = m_CurrentElement.Value;
                ShowElementProperties(element);
            }

            // Rebuilds the transformations list so the entries just created for the new element
            // appear in it.
            await LoadTransformationList();

            m_bProgrammaticSelection = false;
            return nUndoId;
        }


        /// <summary>
        /// Handler for focus events from the page. It returns at once while transformations are
        /// being applied. An empty selection still enables the grid when IsEditorMode reports true,
        /// so with zero attributes in editor mode the grid stays usable. It takes the semaphore so
        /// that it cannot interleave with UpdateFocusedElementList or a grid update that walks
        /// m_SelectedPageElements. Unlike UpdateFocusedElementList, it also highlights the
        /// transformation entries of the focused elements.
        /// </summary>
        private async void ElementsFocus(object Parameters)
        {
            if(m_bApplyingTransfromations)
            {
                return;
            }

            object[] ElementsAttributes = Parameters as object[];

            bool hasElements = ElementsAttributes.Length > 0;
            if(!hasElements)
            {
                hasElements = await IsEditorMode();
            }

            // Called before waiting on the semaphore, so the enabled state of the grid changes
            // right away even while another update holds the lock.
            EnableElementProperties(hasElements);

            await m_SelectElementsSemaphore.WaitAsync();

            await UpdateFocusedElements(ElementsAttributes);

            //Parse transformations as they may have changed
            UpdateTransformationList(ElementsAttributes);

            m_SelectElementsSemaphore.Release();
        }

        /// <summary>
        /// Same selection rebuild as ElementsFocus, but without list highlighting. It is also
        /// skipped while m_bProgrammaticSelection is set, so selection changes caused by this
        /// form's own script calls do not rebuild the selection.
        /// </summary>
        private async void UpdateFocusedElementList(object Parameters)
        {
            if (m_bApplyingTransfromations || m_bProgrammaticSelection)
            {
                return; //the event fired by the transformations application
            }

            object[] ElementsAttributes = Parameters as object[];
            await m_SelectElementsSemaphore.WaitAsync();
            await UpdateFocusedElements(ElementsAttributes);
            m_SelectElementsSemaphore.Release();
        }

        /// <summary>
        /// Rebuilds m_SelectedPageElements from the attribute dictionaries the page sent, one
        /// PageElement per dictionary in the same order. m_CurrentElement is cleared here and is
        /// not reassigned in this method.
        /// </summary>
        private async Task UpdateFocusedElements(object[] ElementsAttributes)
        {
            bool hasElements = ElementsAttributes.Length > 0;
            if (!hasElements)
            {
                hasElements = await IsEditorMode();
            }

            EnableElementProperties(hasElements);

            m_CurrentElement = null;
            m_SelectedPageElements.Clear();

            PageElement Element = null;
            for (int nIdx = 0; nIdx < ElementsAttributes.Length; nIdx++)
            {
                Dictionary<string, object> ElementAttributes = ElementsAttributes[nIdx] as Dictionary<string, object>;

                Element = GetPageElement(ElementAttributes);

                m_SelectedPageElements.Add(Element);
            }

            // With several elements selected, only the last one is shown in the grid; with none,
            // ShowElementProperties is not called at all.
            if (Element != null)
            {
                ShowElementProperties(Element);
            }
        }    
        
        /// <summary>
        /// For each focused element, selects and checks its group's entries in the transformations
        /// list. m_bProgrammaticSelection is held true so that list selection events raised by
        /// setting item.Selected are treated as programmatic. BeginUpdate and EndUpdate wrap the
        /// loop to avoid repainting for each item.
        /// </summary>
        private void UpdateTransformationList(object[] ElementsAttributes)
        {
            TransformationsList.BeginUpdate();
            m_bProgrammaticSelection = true; //gets reset
            for (int nIdx = 0; nIdx < ElementsAttributes.Length; nIdx++)
            {
                Dictionary<string, object> ElementAttributes = ElementsAttributes[nIdx] as Dictionary<string, object>;
                PageElement Element = GetPageElement(ElementAttributes);
                bool bMatch = ElementFocusTransformation(Element);
                
                if (bMatch)
                {
                    // The reset button is only ever enabled here, never disabled; one matching
                    // element is enough to enable it.
                    TransformationsListForm.ButtonReset.Enabled = true;
                }
            }
            m_bProgrammaticSelection = false;
            TransformationsList.EndUpdate();
        }

        private void EnableElementProperties(bool bEnabled)
        {
            propertyGrid_ElementProperties.Enabled = bEnabled;
            comboBox_ElementType.Enabled = bEnabled;
        }

        /// <summary>
        /// Builds a PageElement from one attribute dictionary sent by the page and attaches the raw
        /// dictionary as its Attributes. The keys row, col, id, tagName, elementType, vrow, vcol,
        /// width, height and the VALUE and CLASS_NAME keys must all be present, because the
        /// dictionary indexer throws KeyNotFoundException on a missing key. Values that are not
        /// strings become null through the "as" casts.
        /// </summary>
        private PageElement GetPageElement(Dictionary<string, object> ElementAttributes)
        {
            //HMTL grids do not have row/col attributes
            string sRow = ElementAttributes["row"] as string;
            string sCol = ElementAttributes["col"] as string;
            // The page sends the literal text "undefined" for a missing attribute. If either row
            // or column is missing, both are cleared, so an element never keeps a row without a
            // column.
            if(sRow == "undefined" || sCol == "undefined")
            {
                sRow = string.Empty;
                sCol = string.Empty;
            }
            string sID = ElementAttributes["id"] as string;
            string sTagName = ElementAttributes["tagName"] as string;

            string sElementType = ElementAttributes["elementType"] as string;
            string sValue = ElementAttributes[VALUE] as string;
            string sClassName = ElementAttributes[CLASS_NAME] as string;
            string sVisibleRow = ElementAttributes["vrow"] as string;
            string sVisibleCol = ElementAttributes["vcol"] as string;

            // this function parses the width and height of the html element which by default is in pixels(112px for example),
            // but we made a change that also allows an 'r' and an 'c' after the number to indicate that the width and height are in rows and cols.
            // So when we receive a width of 112r we should parse the '112' and store that in properly in nWidth.
            int nWidth = IntParser.Parse(ElementAttributes["width"] as string);
            int nHeight = IntParser.Parse(ElementAttributes["height"] as string);

            PageElement element = new PageElement(sRow, sCol, sID, sTagName, sVisibleRow, sVisibleCol, sElementType, nWidth, nHeight, sValue, sClassName);
            // When canTransform is absent, the constructor default is kept. When it is present and
            // is null or "0", the element is marked non-transformable. Any other value also keeps
            // the default.
            if(ElementAttributes.ContainsKey("canTransform"))
            {
                string sCanTransform = ElementAttributes["canTransform"] as string;
                if(sCanTransform == null || sCanTransform == "0")
                {
                    element.CanTransform = false;
                }
            }

            //BD74147 - get properties from the store.
            CJSONString elementJson = null;
            // Values already stored in the JSON document take precedence over the value the page
            // reports. The lookup tries the current identifier first and then the old one, so an
            // element whose identifier changed still finds its stored value. The page value is
            // replaced only when the stored attribute is non-null.
            if (m_JSONDocStore.ContainsKey(element.Identifier))
            {
                elementJson = m_JSONDocStore[element.Identifier] as CJSONString;
            }
            else if (m_JSONDocStore.ContainsKey(element.OldIdentifier))
            {
                elementJson = m_JSONDocStore[element.OldIdentifier] as CJSONString;
            }
            if (elementJson != null)
            {
                //Careful: HTML DDLB in designer should show browser, content may not be updated yet
                string sElementValue = elementJson.GetAttributeValue(VALUE);
                if (sElementValue != null)
                {
                    element.Value = sElementValue;
                }
            }
            //---

            element.Attributes = ElementAttributes;
            return element;
        }

        /// <summary>
        /// Selects and checks every entry in the element's list group that is not already selected,
        /// and returns true if at least one entry changed. Already-selected entries do not count,
        /// so refocusing an element whose entries are all selected returns false. Any exception is
        /// shown in a message box and yields false.
        /// </summary>
        private bool ElementFocusTransformation(PageElement Element)
        {
            try //BD8712 - if a user has been busy typing on properties page, m_JSONDocStore does not contain the element.Identifier (with a focus in event in middle of typing.
            {
                var grp = TransformationsList.Groups[Element.Identifier];

                bool bMatch = false;
                foreach (ListViewItem item in TransformationsList.Items)
                {
                    if (item != null && item.Group == grp && !item.Selected)
                    {
                        item.Selected = true;
                        item.Checked = true;
                        bMatch = true;
                    }
                }
                return bMatch;
            }
            catch(Exception ex)
            {
                MessageBox.Show("Something went wrong while trying to focus on an element: \n\n" + ex.ToString(), "Focus Error");
            }
            return false;
        }

        /// <summary>
        /// Asks the page script for its last generated id and converts the returned text to an
        /// integer. A null result converts to 0, and non-numeric text throws FormatException.
        /// </summary>
        private async Task<int> GetLastInsertElementID()
        {
            // Widget Grids use the same naming convention... (see main/ui.js newUILayer)
            return Convert.ToInt32(await CPrestoWebBrowser.InvokePrestoScript("GetGenId") as string);
        }

        /// <summary>
        /// Returns the id after the last one, prefixed "xlg" and zero-padded to four digits. For
        /// example, a last id of 7 gives "xlg0008", and 12345 gives "xlg12346", because PadLeft
        /// never truncates. Passing 0, the default, makes it query the page for the last id.
        /// </summary>
        private async Task<string> GenerateInsertElementID(int nLastId = 0)
        {
            int nNumber = nLastId;
            if(nNumber == 0)
            {
                nNumber = await GetLastInsertElementID();
            }

            return "xlg" + Convert.ToString(nNumber + 1).PadLeft(4, '0');
        }

        /// <summary>
        /// Stores one grid edit for a single element and then resends that element's full JSON
        /// document to the page, so the page reflects the change immediately.
        /// </summary>
        private async Task SetAttributeValue(object sender, PropertySpecEventArgs e, PageElement Element)
        {            
            await SetElementProperty(e, Element);
            
            await ApplyTransformation(Element.Identifier);
        }

        /// <summary>
        /// Applies a table-settings edit to m_CustomTableSettings and mirrors it on the page
        /// through designer scripts. The method returns without changes if the category differs,
        /// the screen size is not an integer, or the value cannot be read. Once past those checks,
        /// m_bTableSettingsChanged is set even when a branch rejects the value. The one exception
        /// is a bad column-width token, which returns before the flag is set.
        /// </summary>
        private async Task SetTableProperties(PropertySpecEventArgs e)
        {
            if(!IsTablePropertyCategory(e.Property))
            {
                return;
            }            
                                        
            object screensize = await CPrestoWebBrowser.InvokePrestoScript("GetScreenSize");
            int nScreenWidth = 0;
            if(!int.TryParse(screensize.ToString(), out nScreenWidth))
            {
                return;
            }

            string sValue = GetPropertySpecEventArgsValue(e);
            if(sValue == null)
            {
                return;
            }

            // Boolean grid properties arrive as the text "true"; any other text, including
            // "false", stores "N".
            if(e.Property.Name == ALT_ROW)
            {
                if(sValue == "true")
                {
                    m_CustomTableSettings.altrows = "Y";
                }
                else
                {
                    m_CustomTableSettings.altrows = "N";
                }
            }
            else if(e.Property.Name == SUBFILE)
            {
                if(sValue == "true")
                {
                    m_CustomTableSettings.subfile = "Y";
                }
                else
                {
                    m_CustomTableSettings.subfile = "N";
                }
            } 
            else if(e.Property.Name == "Start Row")
            {
                // Moving the start row shifts endrow by the same amount, which keeps the table
                // height. For example, startrow 5 and endrow 10 moved to 8 gives endrow 13. The
                // move is accepted when endrow stays within 24 rows, or 27 when the screen width
                // is 132. A rejected move changes nothing and sends no script.
                int nStartRow = 0;
                if(int.TryParse(sValue, out nStartRow))
                {
                    if(nStartRow > 0)
                    {
                        int nMaxScreenRows = 24;
                        if(nScreenWidth == 132)
                        {
                            nMaxScreenRows = 27;
                        }
                        if (m_CustomTableSettings != null)
                        {
                            int nEndRow = m_CustomTableSettings.endrow + (nStartRow - m_CustomTableSettings.startrow);
                            if (nEndRow <= nMaxScreenRows)
                            {
                                m_CustomTableSettings.endrow = nEndRow;
                                m_CustomTableSettings.startrow = nStartRow;
                                await CPrestoWebBrowser.InvokePrestoScript("SetDesignerStartRow", new object[] { nStartRow.ToString() });
                            }
                        }
                    }
                }
            }
            else if(e.Property.Name == "Start Column")
            {
                int nStartCol = 0;
                if(int.TryParse(sValue, out nStartCol))
                {
                    if(nStartCol > 0)
                    {
                        // The table's start column is its first cell offset, and every offset
                        // moves by the same delta. For example, offsets [3,10,20] with endcol 30
                        // moved to 5 give a delta of 2, offsets [5,12,22] and endcol 32. This is
                        // applied only if 32 fits within the screen width. With no offsets, the
                        // edit is ignored.
                        if(m_CustomTableSettings.CellOffsets != null && m_CustomTableSettings.CellOffsets.Count() > 0)
                        {
                            int nOffset = nStartCol - m_CustomTableSettings.CellOffsets[0];
                            int nEndCol = m_CustomTableSettings.endcol + nOffset;
                            if(nEndCol <= nScreenWidth)
                            {
                                for (int nIdx = 0; nIdx < m_CustomTableSettings.CellOffsets.Count(); nIdx++)
                                {
                                    m_CustomTableSettings.CellOffsets[nIdx] += nOffset;
                                }
                                m_CustomTableSettings.endcol = nEndCol;
                                await CPrestoWebBrowser.InvokePrestoScript("SetDesignerStartCol", new object[] { nStartCol.ToString() });
                            }
                        }
                    }
                }
            }
            else if (e.Property.Name == TABLE_COLUMN_WIDTHS)
            {
                //BD17177 setting column widths for tables
                var tokens = sValue.Split(new char[] { ',' });
                // Column widths come as comma-separated integers. Any non-integer or negative
                // token aborts the whole change, leaving the settings and the changed flag
                // untouched. Widths of 0 or 1 are raised to 2.
                int[] nColumnWidths = new int[tokens.Length];

                //minimum column width is 2.
                int nNewLastColumn = m_CustomTableSettings.CellOffsets[0] - 1;
                // The running total starts at start column minus one, so after adding every width
                // it holds the last column. For example, start 5 with "10,1,8" becomes widths
                // 10,2,8, and the last column is 4 + 20 = 24.
                for (int nIdx = 0; nIdx < tokens.Length; nIdx++)
                {
                    if (!int.TryParse(tokens[nIdx], out nColumnWidths[nIdx]) || nColumnWidths[nIdx] < 0)
                    {
                        return;
                    }
                    if (nColumnWidths[nIdx] < 2)
                    {
                        nColumnWidths[nIdx] = 2;
                    }

                    nNewLastColumn += nColumnWidths[nIdx];
                }

                if (nNewLastColumn <= nScreenWidth)
                {
                    // Each offset is the previous offset plus the previous width. With the example
                    // above, the offsets become [5,15,17].
                    int[] nNewCellOffsets = new int[nColumnWidths.Length];
                    nNewCellOffsets[0] = m_CustomTableSettings.CellOffsets[0];  //Start col
                    for (int nIdx = 1; nIdx < nColumnWidths.Length; nIdx++)
                    {
                        nNewCellOffsets[nIdx] = nNewCellOffsets[nIdx - 1] + nColumnWidths[nIdx - 1];
                    }

                    // Both loops count from the old offset count, so at most one of them runs.
                    // Each script call removes or adds a single column on the page until the count
                    // matches the number of widths.
                    int nIdxCol = m_CustomTableSettings.CellOffsets.Count();
                    while (nIdxCol > nColumnWidths.Length)
                    {
                        await CPrestoWebBrowser.InvokePrestoScript("RemoveColumn");
                        nIdxCol--;
                    }
                    nIdxCol = m_CustomTableSettings.CellOffsets.Count();
                    while (nIdxCol < nColumnWidths.Length)
                    {
                        await CPrestoWebBrowser.InvokePrestoScript("AddColumn");
                        nIdxCol++;
                    }
                    m_CustomTableSettings.endcol = nNewLastColumn;

                    // The offsets are rebuilt in column order, and each column's width is sent
                    // with a 1-based column index. TableChanged runs only after every column has
                    // been set.
                    m_CustomTableSettings.CellOffsets.Clear();

                    nIdxCol = 0;
                    while (nIdxCol < nColumnWidths.Length)
                    {
                        m_CustomTableSettings.CellOffsets.Add(nNewCellOffsets[nIdxCol]);
                        await CPrestoWebBrowser.InvokePrestoScript("SetCellCols", new object[] { nIdxCol + 1, nColumnWidths[nIdxCol] });
                        nIdxCol++;
                    }
                    await TableChanged();
                }
            }
            else if(e.Property.Name == TABLE_HEIGHT)
            {
                int nHeight = 0;
                if (int.TryParse(sValue, out nHeight))
                {
                    // The height must exceed the header row count. endrow is then startrow +
                    // height - 1; for example, startrow 4 with height 10 gives endrow 13. The
                    // height is not checked against the screen row limit here.
                    if (nHeight > m_CustomTableSettings.header)
                    {
                        m_CustomTableSettings.endrow = m_CustomTableSettings.startrow + nHeight - 1;
                        await CPrestoWebBrowser.InvokePrestoScript("SetCellRows", new object[] { nHeight.ToString() });
                    }
                }
            }
            else if (e.Property.Name == TABLE_HEADER_HEIGHT)
            {
                int nHeaderRows = 0;
                if (int.TryParse(sValue, out nHeaderRows))
                {
                    // Header rows may range from 0 to the current table height. With startrow 4
                    // and endrow 13, that allows 0 to 10 header rows.
                    if (nHeaderRows >= 0 && nHeaderRows <= m_CustomTableSettings.endrow - m_CustomTableSettings.startrow + 1)
                    {
                        m_CustomTableSettings.header = nHeaderRows;
                        await CPrestoWebBrowser.InvokePrestoScript("SetHeaderRows", new object[] { nHeaderRows.ToString() });
                    }
                }
            }

            // Tells later code that the table settings need saving.
            m_bTableSettingsChanged = true;
        }

        /// <summary>
        /// Window counterpart of SetTableProperties. It uses startcol and endcol directly instead
        /// of cell offsets, and it has the same early returns. m_bWindowSettingsChanged is set once
        /// the value has been read, whether or not a branch accepted it.
        /// </summary>
        private async Task SetWindowProperties(PropertySpecEventArgs e)
        {
            if(!IsWindowPropertyCategory(e.Property))
            {
                return;
            }

            object screensize = await CPrestoWebBrowser.InvokePrestoScript("GetScreenSize");
            int nScreenWidth = 0;
            if (!int.TryParse(screensize.ToString(), out nScreenWidth))
            {
                return;
            }

            string sValue = GetPropertySpecEventArgsValue(e);
            if (sValue == null)
            {
                return;
            }

            if (e.Property.Name == "Start Row")
            {
                int nStartRow = 0;
                if (int.TryParse(sValue, out nStartRow))
                {
                    if (nStartRow > 0)
                    {
                        int nMaxScreenRows = 24;
                        if (nScreenWidth == 132)
                        {
                            nMaxScreenRows = 27;
                        }

                        // Same shift as the table start row: endrow moves with startrow, and the
                        // move is rejected past 24 rows, or 27 when the screen width is 132.
                        if (m_CustomWindowSettings != null)
                        {
                            int nEndRow = m_CustomWindowSettings.endrow + (nStartRow - m_CustomWindowSettings.startrow);
                            if (nEndRow <= nMaxScreenRows)
                            {
                                m_CustomWindowSettings.endrow = nEndRow;
                                m_CustomWindowSettings.startrow = nStartRow;
                                await CPrestoWebBrowser.InvokePrestoScript("SetDesignerStartRow", new object[] { nStartRow.ToString() });
                            }
                        }
                    }
                }
            }
            else if (e.Property.Name == "Start Column")
            {
                int nStartCol = 0;
                if(int.TryParse(sValue, out nStartCol))
                {
                    if(nStartCol > 0)
                    {
                        // For example, startcol 10 and endcol 40 moved to 15 give endcol 45. This
                        // is accepted only within the screen width. m_CustomWindowSettings is not
                        // null-checked on this branch.
                        int nOffset = nStartCol - m_CustomWindowSettings.startcol;
                        int nEndCol = m_CustomWindowSettings.endcol + nOffset;

                        if(nEndCol <=nScreenWidth)
                        {
                            m_CustomWindowSettings.endcol = nEndCol;
                            m_CustomWindowSettings.startcol = nStartCol;
                            await CPrestoWebBrowser.InvokePrestoScript("SetDesignerStartCol", new object[] { nStartCol.ToString() });
                        }
                    }
                }
            }
            else if (e.Property.Name == WINDOW_WIDTH)
            {
                int nWidth = 0;
                if (int.TryParse(sValue, out nWidth))
                {
                    // Accepted when startcol + width is within the screen width; endcol becomes
                    // startcol + width - 1. For example, startcol 10 and width 70 on an 80-column
                    // screen gives 80 <= 80, so endcol is 79. The window is a single cell, so
                    // column 1 is resized.
                    if (m_CustomWindowSettings.startcol + nWidth <= nScreenWidth)
                    {
                        m_CustomWindowSettings.endcol = m_CustomWindowSettings.startcol + nWidth - 1;
                        await CPrestoWebBrowser.InvokePrestoScript("SetCellCols", new object[] { 1, nWidth.ToString() });
                    }
                }
            }
            else if(e.Property.Name == WINDOW_HEIGHT)
            {
                //BD17538 properly support setting of window height
                int nMaxScreenRows = 24;
                if(nScreenWidth == 132)
                {
                    nMaxScreenRows = 27;
                }

                int nHeight = 0;
                if (int.TryParse(sValue, out nHeight))
                {
                    // Accepted when startrow + height is within the row limit. For example,
                    // startrow 5 with height 20 on a 24-row screen gives 25 and is rejected, while
                    // height 19 gives endrow 23.
                    if (m_CustomWindowSettings.startrow + nHeight <= nMaxScreenRows)
                    {
                        m_CustomWindowSettings.endrow = m_CustomWindowSettings.startrow + nHeight - 1;
                        await CPrestoWebBrowser.InvokePrestoScript("SetCellRows", new object[] { nHeight.ToString() });
                    }

                }
            }
            m_bWindowSettingsChanged = true;
        }

        private bool IsWindowPropertyCategory(PropertySpec Property)
        {
            return Property.Category == WINDOW_SETTINGS;
        }

        private bool IsTablePropertyCategory(PropertySpec Property)
        {
            return Property.Category == TABLE_SETTINGS;
        }

        /// <summary>
        /// Entry point for a grid edit on one element. The value is converted to text first; an
        /// unsupported value type shows an error and stores nothing. An empty TransformationName is
        /// replaced by ObjType on the shared PropertySpec itself, so later calls see the filled-in
        /// name.
        /// </summary>
        private async Task SetElementProperty(PropertySpecEventArgs e, PageElement Element)
        {
            if (Element == null || Element.Identifier == null)
            {
                return;
            }

            string sValue = GetPropertySpecEventArgsValue(e);
            if (sValue == null)
            {
                string sMessage = "An error occurred attempting to set the '" + e.Property.Name;
                sMessage += "' property. Presto did not recognize the returned object type.";
                await MessageBoxAsync.Show(Handle, sMessage, "Error Setting Property");
                return;
            }

            PropertySpec Property = e.Property;
            if(Property.TransformationName == string.Empty)
            {
                Property.TransformationName = Property.ObjType;
            }

            // If the element does not have attributes, the element does not have an object type (mock-up mode)
            // The JSON object is not created until StyleManager.IsStyleChanged() == true (see ApplyTransformations())
            // We need to set the object type (that object) before we try to SetElementProperty(),
            // else data set via the GUI in e.Value will not persist over grid refreshes.
            if (Element.Attributes.Count == 0 && Element.ElementType == "datepicker")
            {
                await SetElementProperty("to_object", Element.ElementType, e.nUndoId);
            }

            await SetElementProperty(Element, Property, sValue, e.nUndoId);

        }

        /// <summary>
        /// IGridProperty values convert themselves, and string values pass through unchanged. Any
        /// other type gives null, which callers treat as a failure.
        /// </summary>
        private string GetPropertySpecEventArgsValue(PropertySpecEventArgs e)
        {
            string sValue = null;
            if (e.Value is IGridProperty)
            {
                sValue = (e.Value as IGridProperty).GetPropertyValue(e);
            }
            else if (e.Value is string)
            {
                sValue = e.Value as string;
            }

            return sValue;
        }

        /// <summary>
        /// Sets the layer on every element returned by GetPageElements, all under one new undo id.
        /// </summary>
        private async Task SetLayer(string sLayer)
        {
            await UpdateElementsProperty("layer", sLayer);
        }

        /// <summary>
        /// An undo id of -1 means a new id is allocated, so every element in the batch shares it.
        /// Each element becomes m_CurrentElement in turn because the name-based overload targets
        /// that field. After the loop, m_CurrentElement is left pointing at the last element.
        /// </summary>
        private async Task UpdateElementsProperty(string sPropertyName, string sPropertyValue, int nUndoId = -1)
        {
            if(nUndoId == -1)
            {
                nUndoId = GetNextUndoId();
            }

            var currentElements = await GetPageElements();

            TransformationsList.BeginUpdate();
            foreach(PageElement CurrentElement in currentElements)
            {
                m_CurrentElement = CurrentElement;
                await SetElementProperty(sPropertyName, sPropertyValue, nUndoId);
                await ApplyTransformation(CurrentElement.Identifier);                
            }
            TransformationsList.EndUpdate();
        }

        /// <summary>
        /// Resolves a property name to its spec for this element's type, using the type in
        /// lowercase. Names with no spec are ignored silently. Non-transformable elements refuse
        /// to_object and the position properties vrow, vcol, row and col.
        /// </summary>
        private async Task SetElementProperty(PageElement Element, string sPropertyName, string sValue, int nUndoId)
        {
            if(Element == null || sPropertyName == null)
            {
                return;
            }
            if(!Element.CanTransform)
            {
                if(sPropertyName == "to_object" ||
                    sPropertyName == "vrow" ||
                    sPropertyName == "vcol" ||
                    sPropertyName == "row" ||
                    sPropertyName == "col")
                {
                    return;
                }
            }

            string sElementType = Element.ElementType.ToLower();
            PropertySpec Spec = m_PropertySpecCollection.GetPropertySpecByName(sElementType, sPropertyName);
            if (Spec == null)
            {
                return;
            }

            await SetElementProperty(Element, Spec, sValue, nUndoId);
        }

        /// <summary>
        /// Targets m_CurrentElement, which callers must set beforehand.
        /// </summary>
        private async Task SetElementProperty(string sPropertyName, string sValue, int nUndoId)
        {
            await SetElementProperty(m_CurrentElement, sPropertyName, sValue, nUndoId);
        }

        /// <summary>
        /// Core setter. It returns at once while m_bDoNotUpdateListOfTransformations is set. Null
        /// or blank values are turned into a reset, except that VALUE may be set to blank text.
        /// Otherwise it pushes an undo object, updates the in-memory element, writes the value into
        /// the element's JSON document together with any chained include properties, clears redo
        /// and adds a list entry. Applying the document to the page is left to the caller.
        /// </summary>
        private async Task SetElementProperty(PageElement Element, PropertySpec Property, string sValue, int nUndoId)
        {            
            if (m_bDoNotUpdateListOfTransformations || Property == null || Element == null || Element.Identifier == null || Element.Identifier == string.Empty)
            {
                return;
            }
            
            // Previewing is switched on before the reset branch, so resets show it as well.
            ShowPreviewing(true);

            if (sValue == null ||                   //nothing = delete property
                ((Property.TransformationName != VALUE) && (sValue.Trim() == "")))
            {
                await ResetElementProperty(Element, Property, nUndoId);
                return;
            }

            m_bProgrammaticSelection = true;

            //---- add pop state of redo buttons because now we have a new transformation to do/undo
            EnableRedoToolStripButton?.Invoke(false);
            EnableUndoToolStripButton?.Invoke(true);

            // The undo object is created before the JSON is updated, so it captures the previous
            // stored value, or the spec default if no document exists yet.
            var uo = CreateUndoObject(Property, Element, Element.Identifier, nUndoId, ETransformationAction.SET);            
            m_UndoStack.Push(uo);            
            
            //---- persist property:value internally
            //---- Designer Exceptions
            // to_object:window can have visible row and column properties - but need to set the property when defined.
            bool bDesignerException = false;
            if (!Element.CanTransform)
            {
                if (Property.Name == VISIBLE_ROW)
                {
                    bDesignerException = true;
                }
                else if (Property.Name == VISIBLE_COLUMN)
                {
                    bDesignerException = true;
                }
            }
            // BD82116: if a DevEx window has layer or visibility properties, trigger the event...
            if (Property.NoTransformation || (bDesignerException))
            {
                // These properties are not stored in the JSON document. The page is only sent the
                // change event, aimed at the element through a "#" + ID selector, and is then
                // asked to reselect. Redo is cleared because a new undoable action was just
                // pushed.
                if (Property.ChangeEvent != string.Empty)
                {
                    await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", new object[] { Property.ChangeEvent, "#" + Element.ID, sValue });
                }
                await CPrestoWebBrowser.InvokePrestoScript("VPUI_ReselectElements");
                m_RedoStack.Clear();
                return;
            }
            //---

            if (Property.Name == VISIBLE_ROW)
            {
                Element.VisibleRow = sValue;
            }
            else if (Property.Name == VISIBLE_COLUMN)
            {
                Element.VisibleColumn = sValue;
            }
            else if (Property.Name == SIZE)
            {
                // Size arrives as "width, height" and any decimals are dropped; for example,
                // "120.5, 30.0" becomes 120 by 30. A value without a comma, or with non-numeric
                // parts, throws.
                var vTokens = sValue.Split(new char[] { ',' });
                var hWidthTokens = vTokens[0].Trim().Split(new char[] { '.' });
                var hHeightTokens = vTokens[1].Trim().Split(new char[] { '.' });
                Element.Size = new CPrestoSize(int.Parse(hWidthTokens[0]), int.Parse(hHeightTokens[0]));
            }
            else if(Property.Name == VALUE || Property.Name == TEXT)
            {
                Element.Value = sValue;
            }
            //BD61267: allow class-name to be updated (the change to layer does not change element class)
            else if(Property.Name == CLASS_NAME)
            {
                Element.ClassName = sValue;
            }
            //------------------------------------------------

            CJSONString JSON = null;
            // There are three cases. A document stored under the current identifier is updated. A
            // document stored under the old identifier is updated, records the tag name, and is
            // re-keyed under the new identifier, with its list group renamed and re-added.
            // Otherwise a new document is created for the element.
            if (m_JSONDocStore.ContainsKey(Element.Identifier) &&
                m_JSONDocStore[Element.Identifier] is CJSONString)
            {
                JSON = m_JSONDocStore[Element.Identifier] as CJSONString;
                JSON.AddOrUpdate(Property.ObjType, Property.TransformationName, sValue);
            }
            else if (m_JSONDocStore.ContainsKey(Element.OldIdentifier) &&
                m_JSONDocStore[Element.OldIdentifier] is CJSONString)
            {
                JSON = m_JSONDocStore[Element.OldIdentifier] as CJSONString;
                JSON.AddOrUpdate(Property.ObjType, Property.TransformationName, sValue);
                JSON.AddOrUpdate(string.Empty, "tagName", Element.TagName);

                var OldItem = m_JSONDocStore[Element.OldIdentifier];
                m_JSONDocStore.Remove(Element.OldIdentifier);
                m_JSONDocStore[Element.Identifier] = OldItem;

                TransformationsList.BeginUpdate();
                var grp = TransformationsList.Groups[Element.OldIdentifier];
                if(grp != null)
                {
                    grp.Name = Element.Identifier;
                    TransformationsList.Groups.Remove(grp);
                    TransformationsList.Groups.Add(grp);
                }
                TransformationsList.EndUpdate();
            }
            else
            {
                JSON = new CJSONString(Element.TagName, Element.Row, Element.Column, Element.ID, Property.ObjType, Property.TransformationName, sValue);
                m_JSONDocStore.Add(Element.Identifier, JSON);
            }

            string sElementType = Element.ElementType.ToLower();

            // Walks the chain of include properties. Each include property that is not yet in the
            // document is set to the IncludeValue of the spec before it in the chain, and gets its
            // own undo object under the same undo id. For example, if A includes "x" and the next
            // include B is absent, B is set to "x", and B's own IncludeValue then feeds C. If B is
            // already present, its value is kept but the chain still continues.
            string sIncludeValue = Property.IncludeValue;  
            var PropertySpecInclude = m_PropertySpecCollection.GetNextIncludeProperty(Property, sElementType);
            while (PropertySpecInclude != null)
            {
                if (JSON.GetAttributeValue(PropertySpecInclude.TransformationName) == null)
                {
                    uo = CreateUndoObject(PropertySpecInclude, Element, Element.Identifier, nUndoId, ETransformationAction.SET);
                    m_UndoStack.Push(uo);

                    JSON.AddOrUpdate(PropertySpecInclude.ObjType, PropertySpecInclude.TransformationName, sIncludeValue);
                }

                sIncludeValue = PropertySpecInclude.IncludeValue;
                PropertySpecInclude = m_PropertySpecCollection.GetNextIncludeProperty(PropertySpecInclude, sElementType);                
            }  
            
            m_RedoStack.Clear();

            string sListText = string.Empty;
            // The list text is "ObjType/TransformationName". The leading slash is trimmed when
            // ObjType is empty, so "" and "color" give "color".
            sListText = (Property.ObjType + "/" + Property.TransformationName).TrimStart(new char[] { '/' });

            TransformationsList.BeginUpdate();
            await AddOrUpdateTransformationListEntry(Element.Identifier, sListText, true);
            TransformationsList.EndUpdate();

            
            m_bProgrammaticSelection = false;

        }

        /// <summary>
        /// Returns null when the element has no document or the document lacks the attribute.
        /// </summary>
        private string GetElementProperty(PageElement Element, string sPropertyName)
        {
            string sValue = null;

            CJSONString JSON = GetElementJSON(Element);
            if (JSON != null)
            {
                sValue = JSON.GetAttributeValue(sPropertyName);
            }

            return sValue;
        }

        /// <summary>
        /// Looks first under the current identifier. It falls back to the old identifier when that
        /// key is missing or its entry is not a CJSONString.
        /// </summary>
        private CJSONString GetElementJSON(PageElement Element)
        {
            CJSONString JSON = null;
            if (m_JSONDocStore.ContainsKey(Element.Identifier))
            {
                JSON = m_JSONDocStore[Element.Identifier] as CJSONString;
            }
            if (JSON == null &&
                m_JSONDocStore.ContainsKey(Element.OldIdentifier))
            {
                JSON = m_JSONDocStore[Element.OldIdentifier] as CJSONString;
            }

            return JSON;
        }

        /// <summary>
        /// Removes a property from an element. A RESET undo object holding the old value is pushed
        /// first. If a document exists, the attribute is first set to an empty string and applied,
        /// so the page clears it, and is then set again with null. Finally, the list entry named
        /// after the property is removed from the element's group and redo is cleared.
        /// </summary>
        private async Task ResetElementProperty(PageElement Element, PropertySpec Property, int nUndoId)
        {
            if (Property == null || Element == null || Element.Identifier == null)
            {
                return;
            }

            var uo = CreateUndoObject(Property, Element, Element.Identifier, nUndoId, ETransformationAction.RESET);
            m_UndoStack.Push(uo);

            if (m_JSONDocStore.ContainsKey(Element.Identifier) || m_JSONDocStore.ContainsKey(Element.OldIdentifier))
            {
                // Peek returns the undo object pushed just above; its ObjectType and JSONAttribute
                // name the attribute to clear.
                uo = m_UndoStack.Peek() as UndoObject;
                
                // Each key is checked before it is read, so the old identifier is used when only
                // it is present.
                var ParentJSON = m_JSONDocStore.ContainsKey(Element.Identifier) ? m_JSONDocStore[Element.Identifier] as CJSONString : null;
                if(ParentJSON == null && m_JSONDocStore.ContainsKey(Element.OldIdentifier))
                {
                    ParentJSON = m_JSONDocStore[Element.OldIdentifier] as CJSONString; 
                }
                // m_CurrentElement is refreshed from the page using the document's tag, row,
                // column and id before the attribute is cleared, so the render update applies to
                // the live element.
                if(ParentJSON != null)
                {
                    //BD75895: This lead to grid element property not being updated, 
                    //the ApplyTransformation() not updating the element render.
                    m_CurrentElement = 
                        await GetPageElement(ParentJSON.TagName,
                                             ParentJSON.Row, 
                                             ParentJSON.Column, 
                                             ParentJSON.Id);
                    ElementPropertiesHelper.Instance.SetElementPropertyJSON(ParentJSON, 
                                                                            Property.TypeOf, 
                                                                            uo.ObjectType, 
                                                                            uo.JSONAttribute, 
                                                                            string.Empty);
                    await ApplyTransformation(Element.Identifier);
                    ElementPropertiesHelper.Instance.SetElementPropertyJSON(ParentJSON, 
                                                                            Property.TypeOf, 
                                                                            uo.ObjectType, 
                                                                            uo.JSONAttribute,
                                                                            null);
                }
            }

            TransformationsList.BeginUpdate();
            var Group = TransformationsList.Groups[Element.Identifier];
            if (Group != null)
            {
                var Item = Group.Items[Property.Name];
                if (Item != null)
                {
                    TransformationsList.Items.Remove(Item);
                }
            }
            TransformationsList.EndUpdate();

            m_RedoStack.Clear();

        }

        /// <summary>
        /// Binds the grid to the current property bag from the spec collection.
        /// </summary>
        private void UpdateElementProperties()
        {
            propertyGrid_ElementProperties.SelectedObject = m_PropertySpecCollection.GetPropertyBag();
        }

        /// <summary>
        /// Does nothing unless the identifier has a document that holds properties. It sends the
        /// whole document as text to "setproperties"; a non-empty return value is an error message
        /// and is shown to the user.
        /// </summary>
        private async Task ApplyTransformation(string sIdentifier)
        {
            if (!m_JSONDocStore.ContainsKey(sIdentifier))
            {
                return;
            }

            var Document = m_JSONDocStore[sIdentifier] as CJSONString;
            if (Document != null && Document.HasProperties)
            {
                object ret = await CPrestoWebBrowser.InvokePrestoScript("setproperties", new object[] { Document.ToString() });
                if(ret != null && ret.ToString() != string.Empty)
                {
                    string sMessage = "An error occured while executing transformations: " + ret.ToString();
                    await MessageBoxAsync.Show(Handle, sMessage, "Presto");
                }
            }
        }
        
        /// <summary>
        /// Grid change handler. The three steps each check the property category themselves, so
        /// only the element path, the table path or the window path acts on a given edit.
        /// </summary>
        private async void OnElementPropertyUpdate(object sender, PropertySpecEventArgs e)
        {
            await UpdateSelectedPageElements(sender, e);
            await SetTableProperties(e);
            await SetWindowProperties(e);
        }

        /// <summary>
        /// Applies a non-table, non-window edit to every selected element under one new undo id.
        /// The id is also published on CMainForm.Main.UndoId while the update runs. The finally
        /// block resets that id to -1 and releases the semaphore even if a step throws. The list is
        /// reloaded afterwards, and the grid is refreshed last.
        /// </summary>
        private async Task UpdateSelectedPageElements(object sender, PropertySpecEventArgs e)
        {
            if (IsTablePropertyCategory(e.Property) || IsWindowPropertyCategory(e.Property))
            {
                return;
            }
            await m_SelectElementsSemaphore.WaitAsync();

            try
            {
            e.nUndoId = CMainForm.Main.UndoId = GetNextUndoId();            
            TransformationsList.BeginUpdate();
            for (int nPageElementIdx = 0; nPageElementIdx < m_SelectedPageElements.Count; nPageElementIdx++)
            {
                await SetAttributeValue(sender, e, m_SelectedPageElements[nPageElementIdx]);
            }
            TransformationsList.EndUpdate();

            await LoadTransformationList();            

            }
            finally
            {
                CMainForm.Main.UndoId = -1;

                m_SelectElementsSemaphore.Release();
            }

            propertyGrid_ElementProperties.Refresh();
        }

        /// <summary>
        /// Marks the page as having pending changes and enables preview before reading anything. A
        /// null or "[]" result stops there without pushing an undo entry. Otherwise the raw
        /// grid-properties text is pushed as an undo snapshot, using a new undo id when 0 is
        /// passed.
        /// </summary>
        public async Task SaveGridProperties(int nUndoId = 0)
        {
            m_bPendingChanges = true;
            EnablePreviewEvent?.Invoke(true);
            
            string sGridProps = await CPrestoWebBrowser.InvokePrestoScript("VPUI_Responsive_GetGridProperties") as string;
            if (sGridProps == null || sGridProps == "[]")
            {
                return;
            }

            if (nUndoId == 0)
            {
                nUndoId = GetNextUndoId();
            }

            //--- add undo object
            var uo = new UndoObject();
            uo.UndoId = nUndoId;
            uo.GridProperties = sGridProps;
            m_UndoStack.Push(uo);

            EnableUndoToolStripButton?.Invoke(true);
            //---

            TransformationsListForm.ButtonResetAll.Enabled = true;
        }

        /// <summary>
        /// A non-positive undo id is replaced by a new one. The stored Value is the attribute's
        /// current value in the element's document, which may be null if the attribute is absent,
        /// or the spec's TransformationValue when there is no document. ParentGroupName is recorded
        /// only when the list has a group for the identifier.
        /// </summary>
        private UndoObject CreateUndoObject(PropertySpec Properties, PageElement CurrentElement, string sIdentifier, int nUndoId, ETransformationAction eAction)
        {
            if(nUndoId <= 0)
            {
                nUndoId = GetNextUndoId();
            }

            var uo = new UndoObject();
            uo.Identifier = sIdentifier;
            uo.UndoId = nUndoId;
            uo.ObjectType = Properties.ObjType;
            uo.Element = CurrentElement;
            uo.JSONAttribute = (Properties.ObjType + "/" + Properties.TransformationName).TrimStart(new char[] { '/' });
            uo.TransformAction = eAction;
            uo.ListText = Properties.Name;
            uo.Value = string.Empty;

            if (sIdentifier != null && m_JSONDocStore.ContainsKey(sIdentifier) && m_JSONDocStore[sIdentifier] is CJSONString)
            {
                var JSON = m_JSONDocStore[sIdentifier] as CJSONString;
                uo.Value = JSON.GetAttributeValue(Properties.TransformationName);                                
            }
            else
            {
                uo.Value = Properties.TransformationValue;
            }
                        
            var Groups = TransformationsList.Groups;
            if (sIdentifier != null)
            {
                var Group = Groups[sIdentifier];
                if (Group != null)
                {
                    uo.ParentGroupName = Group.Name;
                }
            }

            return uo;
        }
        
        /// <summary>
        /// When the list form is hidden, the method only hooks VisibleChanged and returns. Removing
        /// the handler before adding it keeps it from being attached twice. When the form is
        /// visible, the list is rebuilt from scratch, with one group per stored identifier and one
        /// entry per stored attribute.
        /// </summary>
        public async Task LoadTransformationList()
        {
            if (!TransformationsListForm.Visible)
            {
                //BD8781: re-fresh grid in case a tab was selected and records added before the form was instantiated for justin time loading
                TransformationsListForm.VisibleChanged -= TransformationsListForm_VisibleChanged;
                TransformationsListForm.VisibleChanged += TransformationsListForm_VisibleChanged;
                return;
            }

            m_bProgrammaticSelection = true;
            TransformationsList.BeginUpdate();

            TransformationsList.Groups.Clear();
            TransformationsList.Items.Clear();

            // Iterates over a sorted copy, so groups appear in identifier order and the loop is
            // unaffected if the store changes during the awaits inside it.
            var JsonDocStore = new SortedDictionary<string, object>(m_JSONDocStore);
                        
            bool bNewItem = false;

            foreach (var sIdentifier in JsonDocStore.Keys)
            {
                ArrayList Attributes = null;

                CJSONString JSON = JsonDocStore[sIdentifier] as CJSONString;
                if(JSON != null)
                {
                    Attributes = JSON.GetAttributes();
                }
                if (Attributes != null)
                {       
                    foreach (string sAttribute in Attributes)
                    {        
                        await AddOrUpdateTransformationListEntry(sIdentifier, sAttribute, bNewItem);
                    }
                }
            }
            TransformationsList.EndUpdate();

            await UpdateUiAfterTransformationListChanges();
            // Asks the page to reselect its elements once the list has been rebuilt.
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_ReselectElements");

            m_bProgrammaticSelection = false;
        }

        /// <summary>
        /// Uses the same deferral as LoadTransformationList while the form is hidden. Once visible,
        /// it sorts the list, then clears the filter if the list is empty or reapplies the filter
        /// otherwise.
        /// </summary>
        private void SortAndFilterTransformationList()
        {
            if (!TransformationsListForm.Visible)
            {
                //BD8781: re-fresh grid in case a tab was selected and records added before the form was instantiated for justin time loading
                TransformationsListForm.VisibleChanged -= TransformationsListForm_VisibleChanged;
                TransformationsListForm.VisibleChanged += TransformationsListForm_VisibleChanged;
                return;
            }            
            SortListOfTransformations();
            if (TransformationsList.Items.Count == 0)
            {
                // Clear filter if user deleted last transformation
                TransformationsListForm.ClearTransformationsListFilter();
                return;
            }

            TransformationsListForm.ApplyTransformationsListFilter();
        }
    }
}
