using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Net.Configuration;
using System.Security.Policy;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web.UI;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using Meldator.HelperClasses;
using WebViewManager;

namespace Meldator
{
	public partial class CElementPropertiesForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Event handler to load our transformations list whenever we detect that the transformations form became visible
		/// </summary>
		async private void TransformationsListForm_VisibleChanged(object sender, EventArgs e)
		{
			// The handler unsubscribes itself on the first show, so the list loads only once.
			if (TransformationsListForm.Visible)
			{
				TransformationsListForm.VisibleChanged -= TransformationsListForm_VisibleChanged;
				await LoadTransformationList();
			}
		}

		/// <summary>
		/// Read our transformation list from the passed json string. Make sure they are valid even if we are expecting grid properties.
		/// </summary>
		/// <param name="sContents"></param>
		/// <param name="bProcessGrid"></param>
		/// <returns></returns>
		async private Task<bool> LoadTransformations(string sContents, bool bProcessGrid)
		{
			CJSONString[] JSONTrans;

			try
			{
				JSONTrans = CJSONString.ProcessSavedJSON(sContents);
			}
			catch (InvalidJSONStringException e)
			{
				// Cancel rethrows so the caller leaves the editor; OK wipes every transformation
				// and saves an empty set.
				if (await (MessageBoxAsync.Show(Handle, "An error has occured while processing saved transformations on this page. Click OK to reset all the transformations on the page and proceed to the Visual Editor. Click Cancel to return to the Active Page", "Presto Error", MessageBoxButtons.OKCancel)) == DialogResult.Cancel)
					throw e;

				// Can't really rely on anything and we already returned false since we were expecting grid properties. So go ahead and cleanup existing transformations and save the page clean.
				
				// reset the list explicitly to avoid any race condition from OnButtonResetAll/ShowPreview
				TransformationsList.Groups.Clear();
				TransformationsList.Items.Clear();

				await OnButtonResetAll();
				await SaveHelper(null);
				// A null here makes the method return false.
				JSONTrans = null;
			}

			if (JSONTrans != null)
			{
				m_SavedChanges = true;
				string sIdentifier = string.Empty;
				string sOldIdentifier = string.Empty;

				CJSONString SubTrans = null;
				for (int i = 0; i < JSONTrans.Length; i++)
				{
					SubTrans = JSONTrans[i];

					// Grid entries are found by substring and are skipped unless bProcessGrid is
					// set, so they never go into m_JSONDocStore.
					if (SubTrans.Value.Contains("GridProperties"))
					{
						if (bProcessGrid)
							await ProcessGrid(SubTrans);
					}
					else
					{
						// non grid transformation. handle both new and old id approaches.
						if (SubTrans.Row != string.Empty && SubTrans.Column != string.Empty)
						{
							sIdentifier = PageElement.MakeIdentifier(SubTrans.TagName, SubTrans.Row, SubTrans.Column, SubTrans.Id);
							sOldIdentifier = "R" + SubTrans.Row + "C" + SubTrans.Column;
						}
						else
						{
							sIdentifier = SubTrans.Id;
							sOldIdentifier = SubTrans.Id;
						}

						if (m_JSONDocStore.ContainsKey(sIdentifier))
							m_JSONDocStore[sIdentifier] = SubTrans;
						else if (m_JSONDocStore.ContainsKey(sOldIdentifier))
							m_JSONDocStore[sOldIdentifier] = SubTrans;
						else
							m_JSONDocStore.Add(sIdentifier, SubTrans);
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Loads the transformation properties from the server for the selected panel
		/// </summary>
		async private Task LoadTransformationsFromServer()
		{
			m_JSONDocStore.Clear();

			// A false value means any grid entries in the saved JSON are ignored.
			bool bProcessGrid = false; // We don't have any grid elements yet in the configuration because current mode is non-responsive.

			CTransformation Trans = CPrestoConv.Instance.GetPanelTransformations(m_Page, await GetCurrentTransformationId());
			await LoadTransformations(Trans.sJSON, bProcessGrid);
		}

		/// <summary>
		/// Depending on desktop or mobile mode, returns the TransformationId of the current panel from the server
		/// </summary>
		async private Task<int> GetCurrentTransformationId()
		{
			int nTransformationId = 0;
			var CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (CurrentPage != null)
			{
				// "D" means desktop mode; any other mode uses the mobile transformation id. A
				// result of 0 means no current page or no transformation.
				if (CMainForm.Main.PageMode == "D")
				{
					nTransformationId = CurrentPage.Options.nTransformationId;
				}
				else
				{
					nTransformationId = CurrentPage.Options.nMobileTransformationId;
				}
			}
			return nTransformationId;
		}

		/// <summary>
		/// Adds a new entry to the transformation list if the passed transformation name doesn't exist as a group. Otherwise updated the display value of an existing item under the group.
		/// </summary>
		async private Task AddOrUpdateTransformationListEntry(string sIdentifier, string sTransformationName, bool bNewItem)
		{
			// The col, row and id attributes locate the element, and they are not listed as
			// changes.
			if (sIdentifier == null || sTransformationName == null || sTransformationName == "col" || sTransformationName == "row" || sTransformationName == "id")
			{
				return;
			}

			CJSONString jsTheElement = null;
			if (m_JSONDocStore.ContainsKey(sIdentifier))
				jsTheElement = m_JSONDocStore[sIdentifier] as CJSONString;

			if (jsTheElement == null)
			{
				return;
			}

			string sType = string.Empty;
			string sValue = string.Empty;
			string sId = string.Empty;

			CJSONString jsActualElement = await GetElementAttributes(jsTheElement);

			// A transformation that matches no element on the page is listed under the "missing"
			// type, which IsInvalidTransformation is expected to flag.
			if (jsActualElement == null)
			{
				// Didn't find an element in page for this transformation. Might be an invalid transformation from responsive grid, so add a placeholder identifier.
				sType = "missing";
			}
			else
			{
				sType = jsActualElement.GetAttributeValue("elementType").ToLower();
				sValue = jsActualElement.GetAttributeValue(VALUE);
				sId = jsActualElement.GetAttributeValue("id");
			}

			string sIdentifierValue = BuildListEntryText(sType, sValue, jsTheElement, bNewItem);
			ListViewGroup NodeParent = TransformationsList.Groups[sIdentifier];

			if (NodeParent != null)
			{
				// Update the existing group entry
				TransformationsList.Groups.Remove(NodeParent);
				NodeParent.Header = sIdentifierValue;
				TransformationsList.Groups.Add(NodeParent);
			}
			else
			{
				// Add a new group entry
				NodeParent = TransformationsList.Groups.Add(sIdentifier, sIdentifierValue);
			}

			NodeParent.Tag = BuildGroupTag(sId, sValue, sIdentifier, sType, jsTheElement);

			string sValueKey = sTransformationName;
			string sPropertyValue = jsTheElement.GetAttributeValue(sTransformationName);

			// Formatting to replace raw values. e.g. currency_symbol=1 => Currency Symbol: $
			PropertySpec spec = m_PropertySpecCollection.GetPropertySpecByName(sType, sTransformationName);
			if (spec != null && spec.Name != null)
			{
				PropertySpecMapOptions specmap = spec as PropertySpecMapOptions;
				if (specmap != null)
				{
					sPropertyValue = specmap.GetDisplayValue(sPropertyValue);
				}
				sValueKey = spec.Name;
			}

			ListViewItem Node = NodeParent.Items[sValueKey];
			if (Node != null)
			{
				// Update the existing value
				Node.SubItems[1].Text = FormatListEntry(sValueKey) + sPropertyValue;
			}
			else
			{
				// Add a new value
				Node = TransformationsList.Items.Add(sValueKey);
				Node.Name = sValueKey;
				Node.SubItems.Add(FormatListEntry(sValueKey) + sPropertyValue);
				Node.Group = NodeParent;
				Node.Tag = sTransformationName;
			}

			Node.Tag = sTransformationName;

			if (m_CurrentElement != null && m_CurrentElement.Identifier == sIdentifier)
			{
				Node.Selected = true;
			}

			// New items are not marked red, even if their group is invalid.
			if (IsInvalidTransformation(NodeParent) && !bNewItem)
			{
				Node.BackColor = Color.Red;
			}

			// Removes a group that has just been created but has no items.
			if (NodeParent.Items.Count == 0)
			{
				TransformationsList.Groups.Remove(NodeParent);
			}
		}

		/// <summary>
		/// Did any transformations list changes occured on this form. Update the form accoringly
		/// </summary>
		async private Task UpdateUiAfterTransformationListChanges()
		{
			SortAndFilterTransformationList(); 
			TransformationsList.ExpandAll();
			TransformationsList.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
			await ToggleResetAllButton();
		}

		/// <summary>
		/// Stores all the identifiers used to select a particular item on the page ex: id, row, col, sessionid
		/// </summary>
		private CTransformationGroupTag BuildGroupTag(string sId, string sValue, string sIdentifier, string sType, CJSONString jsTheElement)
		{
			CTransformationGroupTag Tag = new CTransformationGroupTag();
			Tag.m_sId = sId;
			Tag.m_sIdentifier = sIdentifier;
			Tag.m_sValue = sValue;
			Tag.m_sType = sType;

			// Row and column are parsed only when both are present; a failed parse leaves 0.
			if (!string.IsNullOrEmpty(jsTheElement.Row) && !string.IsNullOrEmpty(jsTheElement.Column))
			{
				int.TryParse(jsTheElement.Row, out Tag.m_nRow);
				int.TryParse(jsTheElement.Column, out Tag.m_nCol);
			}

			return Tag;
		}

		/// <summary>
		/// Builds the entire transformation list. Used when builg list for the first time.
		/// </summary>
		async private Task RefreshTransformationListEntry(string sIdentifier, bool bNewItem)
		{
			if (sIdentifier == null)
			{
				return;
			}

			// The indexer throws when the identifier is not in the store; only a stored
			// non-CJSONString value gives null.
			CJSONString jsTheElement = m_JSONDocStore[sIdentifier] as CJSONString;
			if (jsTheElement == null)
			{
				return;
			}

			System.Collections.ArrayList sAttrList = jsTheElement.GetAttributes();
			foreach (string sAttr in sAttrList)
			{
				await AddOrUpdateTransformationListEntry(sIdentifier, sAttr, bNewItem);
			}
		}

		/// <summary>
		/// Compile the displayed string for the group/item to be displayed on the transformations list. They are re-used for displaying on the modal dialog if the item is attempted to be overwritten
		/// </summary>
		string BuildListEntryText(string sElementType, string sValue, CJSONString jsTheElement, bool bNewItem)
		{
			if (sElementType == null)
				sElementType = string.Empty;

			sElementType = sElementType.ToUpper();

			string sAppendValue = sValue;
			if (sAppendValue == null)
				sAppendValue = string.Empty;

			// Example: a new text box at row 2, col 3 with value "Hi" shows "*TEXTBOX at row: 2,
			// col: 3 (Hi)".
			string sIdentifierValue = string.Empty;
			if (bNewItem)
				sIdentifierValue = "*";

			if (sElementType != null && sElementType != string.Empty && sElementType != "undefined")
				sIdentifierValue += sElementType;
			else
				sIdentifierValue += "NOT FOUND";

			if (jsTheElement.Row != string.Empty && jsTheElement.Column != string.Empty)
				sIdentifierValue += " at row: " + jsTheElement.Row + ", col: " + jsTheElement.Column;
			else if (jsTheElement.Id != string.Empty)
				sIdentifierValue += " with ID: " + jsTheElement.Id;

			if (sAppendValue != null && sAppendValue.Trim() != string.Empty)
				sIdentifierValue += " (" + sAppendValue + ")";

			return sIdentifierValue;
		}

		/// <summary>
		/// Given the parent element of a transformation, query out from the active page in browser, the actual element being targeted
		/// </summary>
		async private Task<CJSONString> GetElementAttributes(CJSONString jsTheElement)
		{
			object objResult = await CPrestoWebBrowser.InvokePrestoScript("GetElementAttributes", jsTheElement.TagName, jsTheElement.Row, jsTheElement.Column, jsTheElement.Id);
			string jsonString = objResult as string;
			if (jsonString == null)
				return null;

			return new CJSONString(jsonString);
		}

		/// <summary>
		/// Highlights the element tagged against the selected transformation with a white border and scrolls it into view
		/// </summary>
		async private void listviewTransformations_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// SelectedItems[0] throws when nothing is selected, so the null check after it never
			// sees an empty selection.
			var CurrentNode = TransformationsList.SelectedItems[0];

			if (CurrentNode == null)
			{
				return;
			}

			if (m_CurrentElement != null)
			{
				// Prevents a loop when we are the ones who select an item on the list based on the current element
				if( (CurrentNode.Name == m_CurrentElement.Identifier) || (CurrentNode.Name == m_CurrentElement.OldIdentifier) )
				{
					return;
				}
			}

			if (m_JSONDocStore.ContainsKey(CurrentNode.Name) && m_JSONDocStore[CurrentNode.Name] is CJSONString)
			{
				var JsonString = m_JSONDocStore[CurrentNode.Name] as CJSONString;
				await CPrestoWebBrowser.InvokePrestoScript("SelectElement", JsonString.Row, JsonString.Column, JsonString.Id);
			}
		}

		public async void buttonReset_Click(object sender, System.EventArgs e)
		{
			// If we get a request to reset when an item isn't selected, do nothing.
			if (TransformationsList.SelectedItems.Count == 0) return;

			int nUndoId = GetNextUndoId();

			TransformationsList.BeginUpdate();
			var selectedItems = TransformationsList.SelectedItems;

			/* take care of the fact that we get selected items in the order of selection, not in the order the items appear */

			Dictionary<string, int> ParentLeftCount = new Dictionary<string, int>();
			// The counts have to be complete before any item is reset, because the second loop
			// removes items and changes the group sizes.
			foreach (ListViewItem SelectedItem in selectedItems)
			{
				ListViewGroup tempParent = SelectedItem.Group;

				if (!ParentLeftCount.ContainsKey(tempParent.Name))
					ParentLeftCount.Add(tempParent.Name, tempParent.Items.Count);

				// Counts how many items in each group stay after this reset. A count of zero means
				// the whole group is being removed, so the grid reset is forced, and this holds
				// whatever order the items were selected in.
				ParentLeftCount[tempParent.Name] -= 1;
			}

			foreach (ListViewItem SelectedItem in selectedItems)
			{
				ListViewGroup ParentGroup = SelectedItem.Group;

				bool bForceGridReset = false;
				// When every selected item of a group is reset, bForceGridReset is true, so the
				// required-attribute xlg guard is bypassed.
				if (ParentLeftCount.ContainsKey(ParentGroup.Name))
				{
					if (ParentLeftCount[ParentGroup.Name] <= 0)
						bForceGridReset = true;
				}

				bool bResetSuccess = false;
				if (IsInvalidTransformation(ParentGroup))
				{
					bResetSuccess = true;
					ResetInvalidTransformation(SelectedItem, nUndoId);
				}
				else if (await ResetTransformation(SelectedItem, nUndoId, bForceGridReset))
				{
					bResetSuccess = true;

					// reselect the element if we can. necessary for grid transformations.
					if (m_CurrentElement != null) // should be set to the right element in ResetTransformation
						await CPrestoWebBrowser.InvokePrestoScript("VPUI_SelectedElementsList_Add", m_CurrentElement.Row, m_CurrentElement.Column, m_CurrentElement.ID);
				}

				if (bResetSuccess)
				{
					// Remove the item from the list
					TransformationsList.Items.Remove(SelectedItem);

					// Remove the parent group from the list
					TransformationsList.Groups.Remove(ParentGroup);

					// If this parent group has entries then re-add it with a * so that the list
					// gets refreshed and adjusted
					if (ParentGroup.Items.Count > 0)
					{
						// The check keeps repeated resets from stacking up "*" prefixes.
						if (!ParentGroup.Header.StartsWith("*"))
						{
							ParentGroup.Header = "*" + ParentGroup.Header;
						}
						TransformationsList.Groups.Add(ParentGroup);
					}
					m_PropertySpecCollection.Reset();
				}
			}

			// These are all merely visual updates so do them outside the loop
			TransformationsList.EndUpdate();
			await UpdateUiAfterTransformationListChanges();
			if (m_UndoStack.Count == 0)
			{
				ShowPreviewing(false);
			}
			else
			{
				ShowPreviewing(true);
			}

			// The flag is set only around the toolbar callbacks, so those handlers can tell this
			// update comes from a reset.
			m_FieldReset = true;
			// Turn off script and preview at this point because we already did a lot of work on ResetTransformation above as such
			await SetScriptRunFlag(false);

			if (EnableRedoToolStripButton != null)
				EnableRedoToolStripButton(false);

			if (EnableUndoToolStripButton != null)
				EnableUndoToolStripButton(true);

			m_FieldReset = false;

			await ShowPreview(m_CurrentPageConfig);
		}

		public async Task RemoveGridTransformations(object[] IDs, int nUndoId)
		{
			TransformationsList.BeginUpdate();
			foreach (object ID in IDs)
			{
				string sID = ID as string;
				await ResetTransformationsOnElement(sID, nUndoId);
			}
			TransformationsList.EndUpdate();
		}

		async private Task ResetTransformationsOnElement(string sId, int nUndoId)
		{
			if (sId == null)
				return;

			// Grid elements are matched by ID alone, so the tag, row and column are left empty.
			PageElement CurrentElement = await GetPageElement("", "", "", sId); // This is from the grid list - it will always have an ID.

			foreach (ListViewGroup Group in TransformationsList.Groups)
			{
				if (Group.Name == sId)
				{
					await ResetGroup(Group, CurrentElement, nUndoId);
					return;
				}
			}
		}

		async private Task ResetGroup(ListViewGroup TransformationGroup, PageElement CurrentElement, int nUndoId)
		{
			// Always takes the first item because each pass removes it; ResetTransformation
			// overwrites m_CurrentElement, so it is set again on every pass.
			while (TransformationGroup.Items.Count > 0)
			{
				m_CurrentElement = CurrentElement;
				ListViewItem ListItem = TransformationGroup.Items[0];
				await ResetTransformation(ListItem, nUndoId, true);
				TransformationsList.Items.Remove(ListItem);
			}
			TransformationsList.Groups.Remove(TransformationGroup);
		}
		async private Task<bool> ResetTransformation(ListViewItem Item, int nUndoId, bool bForce)
		{
			if (m_CurrentElement == null || m_CurrentElement.ElementType == null || Item == null || Item.Group == null || Item.Tag == null)
				return false;

			ListViewGroup ParentGroup = Item.Group;
			CJSONString ParentJSON = m_JSONDocStore[ParentGroup.Name] as CJSONString;
			if (ParentJSON != null)
			{
				// Reloads the element from the group's stored JSON so that the spec lookup, the undo
				// entry and a later reselect target the element being reset, not the one selected before.
				PageElement GroupElement = await GetPageElement(ParentJSON.TagName, ParentJSON.Row, ParentJSON.Column, ParentJSON.Id);
				if (GroupElement != null && GroupElement.ElementType != null)
					m_CurrentElement = GroupElement;
			}
			string sElementType = m_CurrentElement.ElementType.ToLower();
			string SelectedAttribute = Item.Tag.ToString();

			// If there is no match database return a new property
			// This handles a null reference and exceptions when the new property is assigned type

			//Get the spec stored in db using elementType and displayed transformation of the item selected
			PropertySpec Property = m_PropertySpecCollection.GetPropertySpecByName(sElementType, SelectedAttribute);

			if (Property == null)
			{
				Property = new PropertySpec(Item.Text, "");
				Property.TransformationName = SelectedAttribute;
			}

			if (!bForce) // when remove is called from clicking the 'x' on a grid item.
			{
				//1. Don't reset attributes in xlg because other canvas will be affected
				//2. Don't reset any required attributes because it will break page
				if (ParentGroup.Name.StartsWith("xlg", StringComparison.Ordinal) && Property.RequiredForInsertedElement == true)
				{
					return false;
				}
			}

			// The undo entry is pushed before the JSON is changed, so every reset can be undone.
			// Resets that share nUndoId undo as a single step.
			UndoObject uo = CreateUndoObject(Property, m_CurrentElement, m_CurrentElement.Identifier, nUndoId, ETransformationAction.RESET);
			m_UndoStack.Push(uo);
			uo = m_UndoStack.Peek() as UndoObject;
			if (ParentJSON != null)
			{
				ElementPropertiesHelper.Instance.SetElementPropertyJSON(ParentJSON, Property.TypeOf, uo.ObjectType, uo.JSONAttribute, null);
			}

			return true;
		}

		private void ResetInvalidTransformation(ListViewItem Item, int nUndoId)
		{
			ListViewGroup ParentGroup = Item.Group;

			string sType = "missing";
			string sTransformation = Item.Tag.ToString();

			PropertySpec Property = m_PropertySpecCollection.GetPropertySpecByName(sType, sTransformation);
			if (Property == null)
			{
				Property = new PropertySpec(Item.Text, "");
				Property.TransformationName = sTransformation;
			}

			UndoObject uo = CreateUndoObject(Property, null, ParentGroup.Name, nUndoId, ETransformationAction.RESET);
			m_UndoStack.Push(uo);
			uo = m_UndoStack.Peek() as UndoObject;

			CJSONString ParentJSON = m_JSONDocStore[ParentGroup.Name] as CJSONString;
			if (ParentJSON != null)
			{
				ParentJSON.AddOrUpdate(uo.ObjectType, uo.JSONAttribute, null);
			}
		}

		/// <summary>
		/// Ask the visual editor a question and bring focus back after
		/// </summary>
		public async void buttonResetAll_Click(object sender, System.EventArgs e)
		{
			await OnButtonResetAll();
		}

		/// <summary>
		/// Upon reset, reset grid properties.
		/// </summary>
		public async Task OnButtonResetAll()
		{
			// With an empty list there is nothing to confirm, so only the grid structure is
			// offered for reset and the panel is refreshed.
			if (TransformationsList.Items.Count == 0)
			{
				await ResetGridProperties();
				await CMainForm.Main.SoftRefreshPanel();
				await ToggleResetAllButton();
				TransformationsListForm.ClearTransformationsListFilter();
				return;
			}

			string sQuestion = @"Are you sure you want to reset all the transformations?";
			if (await (MessageBoxAsync.Show(Handle, sQuestion, "Presto", MessageBoxButtons.YesNo)) == DialogResult.Yes)
			{
				Cursor.Current = Cursors.AppStarting;

				/* if this panel was saved, cancel will keep changes */
				if (m_SavedChanges)
				{
					ShowPreviewing(true);
				}
				else
				{
					ShowPreviewing(false);
				}

				if (EnableUndoToolStripButton != null)
					EnableUndoToolStripButton(true);

				int nUndoId = GetNextUndoId();

				await ResetAllTransformations(nUndoId);

				await ToggleResetAllButton();
				// Uses the same undo id as the transformation reset, so a single undo restores
				// both.
				await ResetGridProperties(nUndoId);

				await SetScriptRunFlag(false);
				await ShowPreview(m_CurrentPageConfig);
				Cursor.Current = Cursors.Default;

				/* The transformations list is reset to empty upon the Reset All click */
				TransformationsListForm.ClearTransformationsListFilter();
			}
		}

		/// <summary>
		/// Resets the grid structure for the panel entirely by turning off responsive mode.
		/// </summary>
		async private Task ResetGridProperties(int nUndoId = 0)
		{
			// Reset grid properties.
			string sDisplayMode = await CMainForm.Main.GetDisplayMode();
			if (sDisplayMode != "responsive") return;

			object objResult = await CPrestoWebBrowser.InvokePrestoScript("VPUI_Responsive_GetGridProperties");
			string sGridProperties = objResult as string;
			// A result of two characters or fewer is treated as empty grid properties, and the
			// prompt is skipped.
			if (sGridProperties == null || sGridProperties.Length <= 2) return;

			string sQuestion = (@"Would you like to reset responsive grid structure?");
			DialogResult res = await MessageBoxAsync.Show(Handle, sQuestion, "Presto", MessageBoxButtons.YesNo);
			if (res == DialogResult.Yes)
			{
				await SaveGridProperties(nUndoId);
				await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "ResetGridProperties", "body");
			}
		}

		async private Task ResetAllTransformations(int nUndoId = 0)
		{
			// This will reset all transformations and remove all items from all lists and dictionaries.
			// Use this method rather then individual calls for each item or list to avoid cross-threading issues

			if (nUndoId == 0)
			{
				nUndoId = GetNextUndoId();
			}

			foreach (ListViewItem TransformationItem in TransformationsList.Items)
			{
				if (TransformationItem != null && TransformationItem.Group != null && TransformationItem.Group.Name != null)
				{
					CJSONString jsPlaceHolderTransformation = null;
					if (m_JSONDocStore.ContainsKey(TransformationItem.Group.Name))
						jsPlaceHolderTransformation = m_JSONDocStore[TransformationItem.Group.Name] as CJSONString;

					if (jsPlaceHolderTransformation != null)
					{
						bool bForce = true; // Force is used to protect some properties accidentally being removed. ResetAll will force remove regardless, same with missing transformations
						if (IsInvalidTransformation(TransformationItem.Group))
						{
							ResetInvalidTransformation(TransformationItem, nUndoId);
						}
						else
						{
							m_CurrentElement = await GetPageElement(jsPlaceHolderTransformation.TagName, jsPlaceHolderTransformation.Row, jsPlaceHolderTransformation.Column, jsPlaceHolderTransformation.Id);
							if (m_CurrentElement != null)
								await ResetTransformation(TransformationItem, nUndoId, bForce);
						}
					}
				}
			}
			// Every structure is cleared in one pass after the loop, since removing items while
			// enumerating Items would break the foreach.
			m_JSONDocStore.Clear();
			TransformationsList.Groups.Clear();
			TransformationsList.Items.Clear();
		}

		async private Task SetScriptRunFlag(bool bRunScript)
		{
			await CPrestoWebBrowser.InvokePrestoScript("SetScriptRunFlag", bRunScript);
		}

		/// <summary>
		/// Advertised modified values of a given attribute property for undo/redo scenarios
		/// </summary>
		private void SetDefaultEventArgVal(PropertySpecEventArgs e)
		{
			if (e.Property.TypeOf == "point")
				e.Value = new CPrestoPoint(0, 0);
			else if (e.Property.TypeOf == SIZE)
				e.Value = new CPrestoSize();
			else if (e.Property.TypeOf == "color")
				e.Value = new CPrestoColor();
			else if (e.Property.TypeOf == "option")
				e.Value = new CStaticSelectOptions();
			else if (e.Property.TypeOf == "sql")
				e.Value = new CDynamicDataQuery();
			else if (e.Property.TypeOf == "image")
				e.Value = new CPrestoImage();
			else
				e.Value = new CPrestoString();
		}

		private void ClearElementTypeComboBox()
		{
			comboBox_ElementType.SelectedItem = null;
			comboBox_ElementType.Items.Clear();
		}

		async private void comboBox_ElementType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// Get the selected item
			CComboBoxItem selItem = (sender as ComboBox).SelectedItem as CComboBoxItem;
			if (selItem != null)
			{
				// Get the value from the tag key/value pair
				string sTargetType = selItem.Tag as string;

				// Check to see if the target type is in the array of available types
				// don't want the user to have the option of selecting a type that isn't
				// valid for this element.
				if (m_PropertySpecCollection.IsAvailableType(sTargetType))
				{
					await TransformTo(sTargetType);
				}
				else // reset the combo box value
				{
					// Restores the combo to the current element's type when the chosen type is
					// unavailable.
					string elementType = m_CurrentElement.ElementType.ToLower();
					SetElementTypeComboBox(elementType);
				}
			}
		}

		async private Task TransformTo(string sTargetType, Dictionary<string, string> Properties = null)
		{
			if (sTargetType == null)
				return;

			int nUndoId = GetNextUndoId();

			List<PageElement> PageElements = await GetPageElements();

			// Only prompt to ask for reset if there are unsupported transformations
			if( await ResetUnsupportedProperties(PageElements, sTargetType, nUndoId) == false )
			{
				// User wanted to cancel
				string elementType = PageElements[PageElements.Count - 1].ElementType.ToLower();
				SetElementTypeComboBox(elementType);
				return;
			}

			int nPageElementIdx = 0;
			while ( nPageElementIdx < PageElements.Count )
			{
				// Perform the transformation
				m_CurrentElement = PageElements[nPageElementIdx];
				// An element that already has the target type is still rewritten when extra
				// properties are supplied. VALUE is never copied.
				if (m_CurrentElement.ElementType.ToLower() != sTargetType || (Properties != null && Properties.Count > 0) )
				{
					m_CurrentElement.ElementType = sTargetType;
					await SetElementProperty(@"to_object", sTargetType, nUndoId);
					if (Properties != null)
					{
						foreach (string sProperty in Properties.Keys)
						{
							if (sProperty != VALUE)
								await SetElementProperty(sProperty, Properties[sProperty], nUndoId);
						}
					}
					await ApplyTransformation(m_CurrentElement.Identifier);
				}
				nPageElementIdx++;
			}
			// m_CurrentElement ends as the last element processed.
			ShowElementProperties(m_CurrentElement);
			await LoadTransformationList();
		}

		/// <summary>
		/// Returns json of properties that aren't supported by the passed element type for each given element
		/// </summary>
		async private Task<bool> ResetUnsupportedProperties(List<PageElement> PageElements, string sTargetType, int nUndoId)
		{
			Dictionary<int, Dictionary<string, PropertySpec>> UnsupportedPropertiesList = GetUnsupportedProperties(PageElements, sTargetType);
			if( UnsupportedPropertiesList.Count <= 0 )
			{
				return true; // nothing to reset
			}

			// A single prompt covers all elements; declining it leaves every element unchanged.
			if (await PromptToReset() == false) // prompt then
			{
				return false; // cancelled out
			}

			foreach (KeyValuePair<int, Dictionary<string, PropertySpec>> ElementProperties in UnsupportedPropertiesList)
			{
				// Will remove PropertyList from the element at given index
				await ResetProperties(PageElements[ElementProperties.Key], ElementProperties.Value, nUndoId);
			}

			return true;
		}

		private Dictionary<int, Dictionary<string, PropertySpec>> GetUnsupportedProperties(List<PageElement> PageElements, string sTargetType)
		{
			Dictionary<int, Dictionary<string, PropertySpec>> UnsupportedPropertiesList = new Dictionary<int, Dictionary<string, PropertySpec>>();

			for (int nElementIndex = 0; nElementIndex < PageElements.Count; nElementIndex++)
			{
				// This sets m_CurrentElement as a side effect, which GetElementJSON may depend on.
				m_CurrentElement = PageElements[nElementIndex];

				// If the orignal type and the target type are the same then we don't need to do any resetting.
				if (m_CurrentElement.ElementType.ToLower() != sTargetType)
				{
					CJSONString jsElement = GetElementJSON(m_CurrentElement);

					Dictionary<string, PropertySpec> UnsupportedProperties = ElementPropertiesHelper.Instance.GetUnsupportedProperties(jsElement, sTargetType);

					if (UnsupportedProperties.Count > 0)
					{
						UnsupportedPropertiesList[nElementIndex] = UnsupportedProperties;
					}
				}
			}
			return UnsupportedPropertiesList;
		}

		async private Task<bool> PromptToReset()
		{
			string sQuestion = "One or more elements have properties that aren't supported by this element type and will be removed.\n\nDo you wish to continue?";
			DialogResult res = await MessageBoxAsync.Show(Handle, sQuestion, "Presto", MessageBoxButtons.YesNo);
			if (res != DialogResult.Yes)
			{
				return false; // user canceled out
			}
			return true;
		}

		async private Task ResetProperties(PageElement Element, Dictionary<string, PropertySpec> Properties, int nUndoId)
		{
			m_CurrentElement = Element;
			foreach (PropertySpec Property in Properties.Values )
			{
				await ResetElementProperty(Element, Property, nUndoId);
			}
		}

		async private Task DiscardDesignCustomizations()
		{
			ShowPreviewing(false);
			m_bPendingPageChanges = false;
			// Suppresses list updates while the store is rebuilt from the server, and the flag is
			// cleared once the final reload is done.
			m_bDoNotUpdateListOfTransformations = true;

			m_JSONDocStore.Clear();
			/* clear undo actions */
			m_UndoStack.Clear();
			/* clear redo actions */
			m_RedoStack.Clear();
			if (EnableRedoToolStripButton != null)
				EnableRedoToolStripButton(false);
			if (EnableUndoToolStripButton != null)
				EnableUndoToolStripButton(false);

			await LoadPagePropertiesGrid();
			await LoadTransformationsFromServer();

			/* reload the actual page holders */
			/* get the session id for the current form */
			object objResult = await CPrestoWebBrowser.InvokePrestoScript("GetSession");
			string sSessionId = objResult as string;
			// The page holders are refreshed only when there is a real session, meaning one that
			// is non-null and not "0".
			if (sSessionId != null && sSessionId != "0")
			{
				m_CurrentElement = null;
				await CPrestoWebBrowser.InvokePrestoScript("VPUI_SelectedElementsList_Clear");
				await CMainForm.Main.SoftRefreshPanel();
			}

			await LoadTransformationList();
			m_bDoNotUpdateListOfTransformations = false;
		}

		async private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			if (await IsEditorMode())
			{
				bool okSoFar = false;

				okSoFar = m_CustomTableSettings != null;
				if (okSoFar)
					okSoFar = await TableChangedPromptForSave(); // note, this returns true if user doesn't want to save, or if user already specified filename

				if (okSoFar)
					await EndEditorMode();

				okSoFar = m_CustomWindowSettings != null;
				if (okSoFar)
					okSoFar = await WindowChangedPromptForSave();

				if (okSoFar)
					await EndEditorMode();
			}
			else
			{
				// The grid is restored in the browser before the local changes are thrown away and
				// reloaded from the server.
				await CPrestoWebBrowser.InvokePrestoScript("VPUI_Responsive_RestoreGridProperties");
				await DiscardDesignCustomizations();
			}
		}

		async private void buttonSave_Click(object sender, System.EventArgs e)
		{
			await SaveHelper(e);
		}

		async private Task SaveHelper(EventArgs e)
		{
			if (await IsEditorMode())
			{
				await SavePanelOptions();
				await EndEditorMode();
			}
			else
			{
				await SavePanelOptionsAndElementChanges(e);
			}
		}

		/// <summary>
		/// Save all the json transformations for the current passed in panel to the server, applying to responsive values if desired. Note that desktop/mobile versions of responsive grid pages will be saved in seprate transformations.
		/// </summary>
		public async Task<bool> SaveDesignCustomizations()
		{
			var CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (CurrentPage == null)
			{
				await MessageBoxAsync.Show(Handle, "Something went wrong getting the current panel details. The browser was not available.", "Presto", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			string sTransJson = await BuildTransformationJson();
			var PageOptions = CurrentPage.Options;
			var PageId = CurrentPage.PageID;
			bool bAttached = true;

			int nTransformation = 0;
			string sDesc = "";

			if (CMainForm.Main.PageMode == "D")
			{
				nTransformation = PageOptions.nTransformationId;
				sDesc = PageOptions.sTransformationDescription;
			}
			else
			{
				nTransformation = PageOptions.nMobileTransformationId;
				sDesc = PageOptions.sMobileTransformationDescription;
			}

			// Nothing to save and nothing stored yet, so no server call is made and the save
			// counts as successful.
			if (nTransformation == 0 && sTransJson == string.Empty)
				return true;

			if (sDesc == string.Empty)
				sDesc = PageOptions.PageDescription;

			// Retries only while the save returned no id and no communication error is pending;
			// the "EXIST" branch clears the error so a renamed description loops back and saves as
			// a new transformation.
			do
			{
				if (nTransformation == 0)
				{
					if (sDesc.Trim() == string.Empty)
					{
						CIfsRenameForm Form = new CIfsRenameForm(sDesc, @"Transformations name can't be empty");
						try
						{
							if (await DialogExt.ShowDialogAsync(Form) != DialogResult.OK)
							{
								// The assignment records the unsaved state and also supplies the
								// false return value.
								return m_SavedChanges = false;
							}
							else
							{
								sDesc = Form.FileName;
							}
						}
						finally
						{
							if (Form != null)
								((IDisposable)Form).Dispose();
						}
					}
					// A zero id creates a new transformation; it must then be attached to the page
					// and the id stored in the page options, or later loads would not find it.
					nTransformation = CPrestoConv.Instance.SaveTransformation(nTransformation, sDesc, sTransJson, CMainForm.Main.PageMode);
					if (nTransformation > 0)
					{
						bAttached = CPrestoConv.Instance.AttachTransformation(nTransformation, PageId.sKey, PageId.sSequence, CMainForm.Main.PageMode);
						if (bAttached)
						{
							if (CMainForm.Main.PageMode == "D")
							{
								CurrentPage.Options.nTransformationId = nTransformation;
								PageOptions.sTransformationDescription = sDesc;
							}
							else
							{
								CurrentPage.Options.nMobileTransformationId = nTransformation;
								PageOptions.sMobileTransformationDescription = sDesc;
							}
							// Pushes the updated options back so the browser's current page
							// carries the new transformation id.
							CPrestoWebBrowser.SetCurrentPage(CurrentPage);
						}
					}
				}
				else
				{
					nTransformation = CPrestoConv.Instance.SaveTransformation(nTransformation, sDesc, sTransJson, CMainForm.Main.PageMode);
				}

				if (nTransformation <= 0)
				{
					if (CPrestoConv.Instance.sLastCommError == @"EXIST")
					{
						CPrestoConv.Instance.sLastCommError = string.Empty;
						CIfsRenameForm Form = new CIfsRenameForm(sDesc, @"Transformation name is in use, please specify a different name");
						try
						{
							if (await DialogExt.ShowDialogAsync((Form)) == DialogResult.OK)
							{
								// Zero forces the next pass down the create-and-attach path with
								// the new description.
								nTransformation = 0;
								sDesc = Form.FileName;
							}
							else
							{
								return false;
							}
						}
						finally
						{
							if (Form != null)
								((IDisposable)Form).Dispose();
						}
					}
				}

			} while (nTransformation <= 0 && CPrestoConv.Instance.sLastCommError == string.Empty);

			// Reports failure when a non-empty change set could not be stored, or when a new
			// transformation was saved but could not be attached to the page; an empty change set
			// with no transformation id counts as success.
			if (nTransformation <= 0 && sTransJson != string.Empty || !bAttached)
			{
				m_SavedChanges = false;
				string sMsg = CPrestoConv.Instance.sLastCommError + "\n\nPlease contact technical support for further assistance.";
				await MessageBoxAsync.Show(Handle, sMsg, "Presto", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				m_SavedChanges = true;
				await CPrestoWebBrowser.InvokePrestoScript(@"VPUI_ReselectElements");
				ShowPreviewing(false);
			}

			return m_SavedChanges;
		}
	}
}
