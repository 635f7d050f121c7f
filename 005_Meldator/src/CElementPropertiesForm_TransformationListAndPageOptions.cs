/*
 * Connects the transformation list, the property grids and the page-options tab of the element
 * properties form to scripts running in the embedded browser. Stored transformations live in
 * m_JSONDocStore, keyed by the same names used for the list's groups. Selecting list items
 * highlights the matching elements in the browser and loads the last one into the property grid.
 * Copy, paste, import and export turn those stored entries into script text, JSON or clipboard
 * data. Page-option edits are previewed through a script, and saving sends them to the server and
 * then saves the design customizations.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Linq;
using Meldator.HelperClasses;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using WebViewManager;

namespace Meldator
{
	public partial class CElementPropertiesForm : Form
	{
		/// <summary>
		/// Builds one script statement per stored transformation, using indented JSON as the single
		/// argument. An entry that lacks a row or column attribute becomes an Insert call, and any
		/// other entry becomes a Transform call. Each statement ends with ";\n", and an empty
		/// dictionary returns "".
		/// </summary>
		public string BuildTransformationJavaScript(Dictionary<string, CJSONString> transformations)
		{
			string sTransformationsJS = "";
			foreach (CJSONString transformAttributes in transformations.Values)
			{
				string sTransformation = JsonConvert.SerializeObject(transformAttributes.Value, Newtonsoft.Json.Formatting.Indented);
				string sTransactionForTransformation = "";
				if (transformAttributes.GetAttributeValue("row") == null || transformAttributes.GetAttributeValue("col") == null)
					sTransactionForTransformation = "Presto.Insert(";
				else
					sTransactionForTransformation = "Presto.Transform(";					
				sTransactionForTransformation += sTransformation.ToString();
				sTransactionForTransformation += ");\n";
				sTransformationsJS += sTransactionForTransformation;
			}
			return sTransformationsJS;
		}

        /// <summary>
        /// Builds the export text as a JSON array of every stored transformation that has
        /// properties, with the page's grid properties placed first. Entries without properties are
        /// removed from m_JSONDocStore as a side effect. A result might look like
        /// [{"GridProperties":...},entryA,entryB]. With no entries and no grid data it returns "",
        /// which makes export stop early.
        /// </summary>
        private async Task<string> BuildTransformationJson()
        {
            StringBuilder sbJSONTrans = new StringBuilder();
            // The keys are copied to an array so that entries can be removed from the store inside
            // the loop.
            string[] arrKeys = m_JSONDocStore.Keys.ToArray();
            for (int i = 0; i < arrKeys.Length; i++)
            {
                string sKey = arrKeys[i];
                CJSONString c = (CJSONString)m_JSONDocStore[sKey];

                if (c.HasProperties == true)
                {
                    // Adds a comma only between entries, so the first kept entry has no leading
                    // separator.
                    if (sbJSONTrans.Length != 0)
                        sbJSONTrans.Append(",");

                    CJSONString.EncodeBraces(c.Value);

                    // Single quotes are replaced with the &apos; entity, so the exported text
                    // contains no literal single quotes.
                    sbJSONTrans.Append(c.ToString().Replace("'", "&apos;"));
                }
                else
                {
                    // Remove transformation if it has no values...this probably means it was inserted
                    // and the user unchecked it before saving anything or removed the contents.
                    m_JSONDocStore.Remove(arrKeys[i]);
                }
            }

            var gridProperties = await CPrestoWebBrowser.InvokePrestoScript("VPUI_Responsive_GetGridProperties") as string;
            // Grid data of two characters or fewer, such as an empty "[]", is treated as absent.
            if (gridProperties != null && gridProperties.Length > 2)
            {
                string gridPatch = "{\"GridProperties\":" + gridProperties + "}";

                // The comma is only needed when transformations follow, because the grid object is
                // inserted in front of them.
                if (sbJSONTrans.Length > 0)
                    gridPatch += ",";

                sbJSONTrans.Insert(0,gridPatch);
            }

            // Brackets are added only when there is content, so an empty export stays an empty
            // string rather than becoming "[]".
            if (sbJSONTrans.Length > 0)
            {
                sbJSONTrans.Insert(0,"[");
                sbJSONTrans.Append("]");
            }

            return sbJSONTrans.ToString();
        }

		/// <summary>
		/// Maps the selected list items to their stored transformations, keyed by group name.
		/// Several items of one group give a single entry, and groups with no stored entry are
		/// skipped.
		/// </summary>
		public Dictionary<string,CJSONString> BuildSelectedTransformations()
		{
			Dictionary<string,CJSONString> selectedTransformations = new Dictionary<string,CJSONString>();
			foreach(ListViewItem item in TransformationsList.SelectedItems)
			{
				ListViewGroup parent = item.Group;
				CJSONString attributes = m_JSONDocStore[parent.Name] as CJSONString;
				if (attributes != null)
				{
					if (!selectedTransformations.ContainsKey(parent.Name))
						selectedTransformations.Add(parent.Name, attributes);
				}
			}
			return selectedTransformations;
		}

		/// <summary>
		/// Returns the next free id, one above the larger of the top undo and redo ids. For
		/// example, an undo top of 4 and a redo top of 7 give max(5, 8) = 8. With both stacks empty
		/// it returns 1.
		/// </summary>
		public int GetNextUndoId()
		{
			int nextUndoId = 1;
			int nextRedoId = 1;

			if (m_UndoStack.Count > 0)
				nextUndoId = ((UndoObject)m_UndoStack.Peek()).UndoId + 1;

			if (m_RedoStack.Count > 0)
				nextRedoId = ((RedoObject)m_RedoStack.Peek()).RedoId + 1;

			return Math.Max(nextUndoId, nextRedoId);
		}

		/// <summary>
		/// Parses the browser's selected-target list, in which records are separated by ';' and
		/// fields by ','. A record needs at least 11 fields, in the order row, col, id, tag, vrow,
		/// vcol, type, width, height, value, class. An optional twelfth field of "1" marks the
		/// element as transformable.
		/// </summary>
		private async Task<List<PageElement>> GetPageElements()
		{
			List<PageElement> PageElements = new List<PageElement>();
			var sJSList = await CPrestoWebBrowser.InvokePrestoScript("VPUI_GetSelectedTargets") as string;
			// A null or empty reply gives an empty list rather than an error.
			if (string.IsNullOrEmpty(sJSList))
			{
				return PageElements;
			}
			string[] List = sJSList.Split(';');
			foreach (string sList in List)
			{
				string[] PageElementArgs = sList.Split(',');
				if (PageElementArgs.Length >= 11)
				{
					string row = PageElementArgs[0];
					string col = PageElementArgs[1];
					string id = PageElementArgs[2];
					string tagName = PageElementArgs[3];
					string vrow = PageElementArgs[4];
					string vcol = PageElementArgs[5];
					string elementType = PageElementArgs[6];
					int width = IntParser.Parse(PageElementArgs[7]);
					int height = IntParser.Parse(PageElementArgs[8]);
					// The value field arrives with commas and semicolons escaped, so that they
					// cannot split records or fields. Here they are restored.
					string value = PageElementArgs[9].Replace("%2C",",").Replace("%3B",";");
					string cls = PageElementArgs[10];
					try
                    {
						PageElement CurrentPageElement = new PageElement(row, col, id, tagName, vrow, vcol, elementType, width, height, value, cls);
						if(PageElementArgs.Length > 11)
							CurrentPageElement.CanTransform = PageElementArgs[11] == "1"? true: false;

                        PageElements.Add(CurrentPageElement);
					}
					catch(Exception ){}
				}
			}
			return PageElements;
		}
		/// <summary>
		/// Asks the browser for a single element's attributes and wraps them in a PageElement, with
		/// its full attribute dictionary attached. The id, row and column in the reply replace the
		/// ones passed in, but the tag name stays the one given. It returns null when no data comes
		/// back, or after showing the error message when an exception occurs.
		/// </summary>
		private async Task<PageElement> GetPageElement(string sTagName, string sRow, string sColumn, string sID)
		{
			try
			{
				CJSONString data = await GetElementAttributes(new CJSONString(sTagName, sRow, sColumn, sID, "", "", ""));

				if (data != null) {
					var elementType = data.GetAttributeValue("elementType");
					int width = IntParser.Parse(data.GetAttributeValue("width"));
					int height = IntParser.Parse(data.GetAttributeValue("height"));
					var value = data.GetAttributeValue(VALUE);
					var cls = data.GetAttributeValue(CLASS_NAME);
					var vrow = data.GetAttributeValue("vrow");
					var vcol = data.GetAttributeValue("vcol");
					sID = data.GetAttributeValue("id");
					sRow = data.GetAttributeValue("row");
					sColumn = data.GetAttributeValue("col");

					PageElement oPageElement = new PageElement(sRow, sColumn, sID, sTagName, vrow, vcol, elementType, width, height, value, cls);
					oPageElement.Attributes = data.AsDictionary;
					return oPageElement;
				}
			}
			catch (Exception e)
			{
				await MessageBoxAsync.Show(Handle, String.Format("Something went wrong while trying to get page element:\n\n{0}", e.ToString()), "Presto Error");
			}
			return null;
		}

		private void propertyGrid_ElementProperties_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Appends dropped text, wrapped in braces by FormatDropValue, to the trimmed current value
		/// of the grid row under the cursor. For example, a row value "Hello " and a drop of
		/// "&lt;%=Name%&gt;" give "Hello{Name}". The value is written only when the row is a
		/// property entry, so category rows are left unchanged. The grid is refreshed in every
		/// case.
		/// </summary>
		private void propertyGrid_ElementProperties_DragDrop(object sender, DragEventArgs e)
		{
			Point DropPoint = new Point(e.X, e.Y);
			string DropValue = FormatDropValue(e.Data.GetData(DataFormats.Text).ToString());
			GridItem DropGridItem = GetItemAtPoint(DropPoint);
			string DropGridValue = DropGridItem?.Value?.ToString();
			if (DropGridValue != null)
				DropValue = DropGridValue.Trim() + DropValue.Trim();
			if (DropGridItem != null && DropGridItem.GetType().Name == "PropertyDescriptorGridEntry")
				DropGridItem.PropertyDescriptor.SetValue(m_PropertySpecCollection.GetPropertyBag(), DropValue);
			propertyGrid_ElementProperties.Refresh();
		}

		/// <summary>
		/// Strips the listed delimiter characters from both ends only and then wraps the rest in
		/// braces. So "&lt;%=Name%&gt;" becomes "{Name}", while delimiters inside the text are
		/// kept.
		/// </summary>
		private string FormatDropValue(string sGSFormat)
		{
			string sCleanFormat = sGSFormat.Trim(new char[] { '<', '%', '=', '>', '{', '}' });
			return "{" + sCleanFormat + "}";
		}

		/// <summary>
		/// Works out which grid entry lies under a screen point, by reading the grid view's
		/// non-public entry list, row height and scroll bar through reflection. The row index is Y
		/// / (rowHeight + 1) plus the scroll offset. For example, with Y = 50, a row height of 16
		/// and a scroll of 3, that is 50 / 17 = 2, plus 3, giving 5. An index past the end returns
		/// null.
		/// </summary>
		private GridItem GetItemAtPoint(Point DropPoint)
		{
			Control PropertyGridView = GetPropertyGridView();
			if (PropertyGridView != null)
			{
				GridItemCollection allGridEntries = PropertyGridView.GetType().GetField("allGridEntries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PropertyGridView) as GridItemCollection;
				int rowHeight = (int)PropertyGridView.GetType().GetField("cachedRowHeight", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PropertyGridView);
				int scrolledDown = (PropertyGridView.GetType().GetField("scrollBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PropertyGridView) as VScrollBar).Value;
				Point MouseCoordsOnPropGrid = PropertyGridView.PointToClient(DropPoint);
				int rowIndex = MouseCoordsOnPropGrid.Y / (rowHeight + 1);
				rowIndex = rowIndex + scrolledDown;
				if (rowIndex >= allGridEntries.Count)
					return null;
				return allGridEntries[rowIndex];
			}
			return null;
		}

		/// <summary>
		/// The internal view is matched by its runtime type name, because the type is not public.
		/// </summary>
		private Control GetPropertyGridView()
		{
			//Finds the internal PropertyGridView child control of the property grid
			foreach (Control c in propertyGrid_ElementProperties.Controls)
			{
				if (c.GetType().Name == "PropertyGridView")
					return c;
			}
			return null;
		}

		/// <summary>
		/// Translates a key through m_CategoryMap and returns the key unchanged when it is
		/// unmapped. A null key returns null. A mapped value that is not a string also comes back
		/// as null, because of the "as" cast.
		/// </summary>
		private string GetCategoryMapValue(string sKey)
		{
			if (sKey != null)
			{
				if (m_CategoryMap.ContainsKey(sKey))
				{
					return m_CategoryMap[sKey] as string;
				}
			}

			return sKey;
		}

		/// <summary>
		/// Pads the label to 19 characters, adding '.' when the length is odd and ' ' when it is
		/// even, so the dots line up across entries. It then appends ": " and indents the result by
		/// five spaces. For example, "Row" (3) gets ". . . . . . . . " up to length 19. A label of
		/// 19 characters or more gets no padding.
		/// </summary>
		private static string FormatListEntry(string sFormatTarget)
		{
			// We want to pad out some dots to make formatting aesthetically more pleasing
			StringBuilder sbFormatTarget = new StringBuilder(sFormatTarget);
			while (sbFormatTarget.Length < 19)
			{
				if (sbFormatTarget.Length % 2 == 0)
					sbFormatTarget.Append(' ');
				else
					sbFormatTarget.Append('.');
			}
			sbFormatTarget.Append(": ");
			sbFormatTarget.Insert(0, "     ");

			return sbFormatTarget.ToString();
		}

		/// <summary>
		/// Sorts the collection in place by copying it out, sorting the copy with the comparer,
		/// clearing the collection and re-adding the items. Every item must be a
		/// ToolStripDropDownItem for the loop's cast to hold.
		/// </summary>
		private static void SortMenuItems(ToolStripItemCollection Items)
		{
			ArrayList SortedMenuItems = new ArrayList(Items);
			SortedMenuItems.Sort(new CToolStripItemComparer());

			Items.Clear();
			foreach (ToolStripDropDownItem AnItem in SortedMenuItems)
			{
				Items.Add(AnItem);
			}
		}

		/// <summary>
		/// Sorts the combo items in place, using the same copy, clear and re-add steps as
		/// SortMenuItems. Every item must be a CComboBoxItem for the loop's cast to hold.
		/// </summary>
		private static void SortComboItems(ComboBox.ObjectCollection Items)
		{
			ArrayList SortedMenuItems = new ArrayList(Items);
			SortedMenuItems.Sort(new CComboItemComparer());

			Items.Clear();
			foreach (CComboBoxItem AnItem in SortedMenuItems)
			{
				Items.Add(AnItem);
			}
		}

		/// <summary>
		/// Always scrolls the changed item into view. While the left mouse button is down,
		/// m_bProgrammaticSelection is set, so the browser is not updated once per item. MouseUp
		/// then updates it a single time.
		/// </summary>
		public async Task listviewTransformations_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			e.Item.EnsureVisible();

			if (m_bProgrammaticSelection)
				return;
			
			await SelectElementsInBrowser();
		}
		
		/// <summary>
		/// Clears the browser selection first, so that only the current list selection ends up
		/// highlighted. Each selected group is then selected in the browser once, and the last
		/// selected item's element fills the property grid.
		/// </summary>
		public async Task SelectElementsInBrowser()
		{
			TransformationsListForm.ButtonReset.Enabled = true;
			comboBox_ElementType.Enabled = true;

			await CPrestoWebBrowser.InvokePrestoScript("VPUI_UnselectAllElements", "", true);
			if (TransformationsList.SelectedItems.Count == 0)
				return;
				
			List<ListViewGroup>SelectedGroups = new List<ListViewGroup>();

			foreach (ListViewItem TransformationItem in TransformationsList.SelectedItems)
			{
				ListViewGroup Group = TransformationItem.Group;
				// One element can have several list items under the same group, so each group is
				// handled only once.
				if (Group != null && Group.Tag != null &&
					!SelectedGroups.Contains(Group))
				{
					SelectedGroups.Add(Group);
					CTransformationGroupTag GroupTag = (CTransformationGroupTag)Group.Tag;
					string Id = Group.Name;

					// Skip elements that have been deleted!
					if (GroupTag.m_sType != "missing" && m_JSONDocStore.ContainsKey(Id))
					{
						CJSONString data = m_JSONDocStore[Id] as CJSONString;
						if (data != null)
						{
							await CPrestoWebBrowser.InvokePrestoScript("SelectElement", data.Row, data.Column, data.Id, true);
						}
					}
				}
			}

			CJSONString transformation = null;
			if (TransformationsList.SelectedItems.Count > 0)
			{
				// Only the last selected item decides what the property grid shows, even when many
				// are selected.
				ListViewGroup last = TransformationsList.SelectedItems[TransformationsList.SelectedItems.Count - 1].Group;
				if (m_JSONDocStore.ContainsKey(last.Name))
					transformation = m_JSONDocStore[last.Name] as CJSONString; 
			}

			if (transformation != null)
			{
				PageElement CurrentPageElement = await GetPageElement(transformation.TagName, transformation.Row, transformation.Column, transformation.Id);
				// When the element can no longer be found on the page, the grid is cleared and the
				// type combo is fixed to "missing" and disabled.
				if (CurrentPageElement == null)
				{
					propertyGrid_ElementProperties.SelectedObject = null;
					string CurType = "missing";
					this.SetElementTypeComboBox(CurType);
					comboBox_ElementType.Enabled = false;
					m_PropertySpecCollection.Reset();
				}
				else
				{
					this.ShowElementProperties(CurrentPageElement);
				}
			}
		}

		/// <summary>
		/// Any page-option edit turns customizations on. Choosing "Custom" for the table or window
		/// option opens that editor mode instead of a preview. All other edits preview the current
		/// configuration and mark the page changes as pending.
		/// </summary>
		private async void propertyGridPageOptions_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			//When configuration changed, enable the customization checkbox
			checkBoxEnablePageCustomizations.Checked = true;

			if (e.ChangedItem.PropertyDescriptor.Name == "AutoTableOpt" && e.ChangedItem.Value.ToString() == "Custom")
			{
				await StartTableEditorMode();
			}
			else if (e.ChangedItem.PropertyDescriptor.Name == "AutoWindowOpt" && e.ChangedItem.Value.ToString() == "Custom")
			{
				await StartWindowEditorMode();
			}
			else
			{
				await ShowPreview(m_CurrentPageConfig);
				m_bPendingPageChanges = true;
				ShowPreviewing(true);
			}
		}


		/// <summary>
		/// Sends a panel configuration to the browser as XML for previewing. With customizations
		/// off, the default environment configuration string is sent instead, and a load error
		/// shows a message and skips the preview.
		/// </summary>
		private async Task ShowPreview(CPanelConfig PreviewConfig)
		{
			object[] parm = new object[1];
			// The confirmation appears only when Right formatting is involved on either side,
			// stored transformations exist and the setting really changes. Answering No restores
			// the original value in both the preview and the current configuration.
			if (PreviewConfig.AutoFormatOpt == HelperClasses.Enums.EAutoFormatting.Right || m_OriginalPageConfig.AutoFormatOpt == HelperClasses.Enums.EAutoFormatting.Right)
			{
				if (m_JSONDocStore.Count > 0 && PreviewConfig.AutoFormatOpt != m_OriginalPageConfig.AutoFormatOpt)
				{
					if (await MessageBoxAsync.Show(Handle, "Changing AutoFormatting may affect current transformations! \n\nAre you sure about it?", "Presto", MessageBoxButtons.YesNo) == DialogResult.No)
					{
						PreviewConfig.AutoFormatOpt = m_OriginalPageConfig.AutoFormatOpt;
						m_CurrentPageConfig.AutoFormatOpt = m_OriginalPageConfig.AutoFormatOpt;
					}
				}
			}
			String xmlString = String.Empty;
			if (!PreviewConfig.EnableCustomizations)
			{
				CEnvConfiguration pEnvConfiguration = new CEnvConfiguration(null);
				if (pEnvConfiguration.LastError != string.Empty)
				{
					await MessageBoxAsync.Show(Handle,(pEnvConfiguration.LastError),"Presto",MessageBoxButtons.OK, MessageBoxIcon.None);
					return;
				}
				xmlString = pEnvConfiguration.BuildConfigString();
			}
			else
			{
				xmlString = PanelConfigManager.XmlFromConfig(PreviewConfig);
			}
			parm[0] = xmlString;
			await CPrestoWebBrowser.InvokePrestoScript("PreviewPnlOptChanges",parm );
		}

		///<summary>
		///Handler which is called when user clicks Save from Presto
		///FormatPanel Options dialog box
		///</summary>
		private async void buttonPageSave_Click(object sender, EventArgs e)
		{
			await SavePanelOptionsAndElementChanges(e);
		}

		/// <summary>
		/// The panel options are saved first, and the pending-page flag is cleared before the
		/// design customizations are saved. The TransformationsSaved event and the grid-property
		/// save follow only if SaveDesignCustomizations returns true.
		/// </summary>
		private async Task SavePanelOptionsAndElementChanges(EventArgs e)
		{
			await SavePanelOptions();
			//Reset the flag after saving window properties
			m_bPendingPageChanges = false;
			if (await SaveDesignCustomizations())
			{
				if (TransformationsSaved != null)
					TransformationsSaved(this, e);

				await CPrestoWebBrowser.InvokePrestoScript("VPUI_Responsive_SaveGridProperties");
			}
		}

		///<summary>
		///Handler which is called when user clicks Cancel from Presto
		///FormatPanel Options dialog box
		///</summary>
		private async void buttonPageCancel_Click(object sender, EventArgs e)
		{
			await DiscardDesignCustomizations();
		}

		/// <summary>
		/// Takes the table settings from the page and marks them changed. A null reply leaves the
		/// stored settings and the flag untouched.
		/// </summary>
		public async Task TableChanged()
		{
			CPanelTableSettings TableSettings = await this.GetTableDetails();
			if (TableSettings == null) return;
			m_CustomTableSettings = TableSettings;
			m_bTableSettingsChanged = true;
			this.UpdateElementProperties();
		}

		/// <summary>
		/// Unlike TableChanged, this stores the result even when it is null.
		/// </summary>
		public async Task WindowChanged()
		{
			m_CustomWindowSettings = await this.GetWindowDetails();
			m_bWindowSettingsChanged = true;
			this.UpdateElementProperties();
		}

		/// <summary>
		/// Deserializes the page's table settings. The altrows and subfile values are copied from
		/// the previously stored custom settings, so the page reply does not replace them.
		/// </summary>
		internal async Task<CPanelTableSettings> GetTableDetails()
		{
			CPanelTableSettings TableSettings = null;
			string SettingString = await CPrestoWebBrowser.InvokePrestoScript("GetTableDetails") as string;
			if (SettingString != null)
			{
				var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
				TableSettings = serializer.Deserialize<CPanelTableSettings>(SettingString);				
			}
			if (m_CustomTableSettings != null && TableSettings != null)
			{
				TableSettings.altrows = m_CustomTableSettings.altrows;
				TableSettings.subfile = m_CustomTableSettings.subfile;
			}
			return TableSettings;
		}

		internal async Task<CPanelWindowSettings> GetWindowDetails()
		{
			CPanelWindowSettings WindowSettings = null;
			string SettingString = await CPrestoWebBrowser.InvokePrestoScript("GetWindowDetails") as string;
			if (SettingString != null)
			{
				var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
				WindowSettings = serializer.Deserialize<CPanelWindowSettings>(SettingString);
			}
			return WindowSettings;
		}

		/// <summary>
		/// Refreshes the table and window settings from the page only for kinds that were already
		/// customized. Kinds that were not customized are saved as empty strings. A window change
		/// also resets the automatic table option to None before saving.
		/// </summary>
		internal async Task SavePanelOptions()
		{
			string sXmltableDetails = "";
			if (m_CustomTableSettings != null)
			{
				m_CustomTableSettings = await this.GetTableDetails();
				if (m_CustomTableSettings != null)
					sXmltableDetails = m_CustomTableSettings.GetXml();
			}
			string sXmlwindowDetails = "";
			if (m_CustomWindowSettings != null)
			{
				m_CustomWindowSettings = await this.GetWindowDetails();
				if (m_CustomWindowSettings != null)
					sXmlwindowDetails = m_CustomWindowSettings.GetXml();
			}

			if (m_bWindowSettingsChanged)
			{	
				m_CurrentPageConfig.AutoTableOpt = HelperClasses.Enums.EAutoFormatOpt.None;
			}

			await SaveOptions(sXmltableDetails, sXmlwindowDetails);
		}

		/// <summary>
		/// Saves the panel XML, together with the given table and window XML, for the current page
		/// id, which is null when no page is available. The current configuration is cloned as the
		/// new original, so later edits are compared against what was just saved.
		/// </summary>
		private async Task SaveOptions(string sTableOptions, string sWindowOptions)
		{
			CPrestoPanel pr = await CPrestoWebBrowser.GetCurrentPageAsync();
			m_CurrentPageConfig.EnableCustomizations = checkBoxEnablePageCustomizations.Checked;
			m_OriginalPageConfig = m_CurrentPageConfig.CloneConfig();
			string sXmlPanelOptions = PanelConfigManager.XmlFromConfig(m_CurrentPageConfig);
			CPrestoConv.Instance.SavePanelOption(pr?.PageID, sXmlPanelOptions, sTableOptions, sWindowOptions);

			//Refresh the previewing state to reflect selected options save
			ShowPreviewing(false);
			if (m_CurrentPageConfig.EnableCustomizations)
			{
				tabPagePageProperties.Text = "Page Options (modified)";
			}
			else
			{
				tabPagePageProperties.Text = "Page Options";
			}

			m_bPendingPageChanges = false;
		}

		private async void TablePropertyForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			await CPrestoWebBrowser.InvokePrestoScript("EndEditorMode");
			await CPrestoWebBrowser.InvokePrestoScript("DspPresto");
		}

		/// <summary>
		/// Saves the table editor's XML together with window options read from the page, and then
		/// reapplies the page preview.
		/// </summary>
		async Task m_TableProperties_TableSaved(CPanelTableSettings Settings)
		{
			m_CustomTableSettings = Settings;
			string sXmlProtocolStr = m_CustomTableSettings.GetXml();
			var sXmlWindowOption = await CPrestoWebBrowser.InvokePrestoScript("UpdateWindowOptions") as string;
			await SaveOptions(sXmlProtocolStr, sXmlWindowOption);
			// After form is saved, apply necessary preview changes on personalizations
			await ApplyCurrentPagePreview();

		}

		private async void WindowProperties_FormClosing(object sender, FormClosingEventArgs e)
		{
			await CPrestoWebBrowser.InvokePrestoScript("VPUI_SelectedElementsList_Clear");
			await CPrestoWebBrowser.InvokePrestoScript("VPUI_UnselectAllElements");
			await CPrestoWebBrowser.InvokePrestoScript("DspPresto");
		}

		/// <summary>
		/// The first argument to SaveOptions is the table options, so the result of the
		/// UpdateTableOptions script goes first and the window XML goes second. After closing the
		/// editor, it clears the browser selection, refreshes the panel and reloads the
		/// transformations from the server before rebuilding the list.
		/// </summary>
		async Task m_WindowProperties_WindowSaved(CPanelWindowSettings Settings)
		{
			m_CustomWindowSettings = Settings;
			string sXmlProtocolStr = m_CustomWindowSettings.GetXml();
			var sWindowOptions = await CPrestoWebBrowser.InvokePrestoScript("UpdateTableOptions") as string;
			await SaveOptions(sWindowOptions, sXmlProtocolStr);
			CloseWindowEditor();
			//The selection list should be cleared since the Transform   does it when we close the WindowProperties Dialog box. 
			await CPrestoWebBrowser.InvokePrestoScript("VPUI_SelectedElementsList_Clear");
			await CPrestoWebBrowser.InvokePrestoScript("VPUI_UnselectAllElements");  //also force un-highlight
			await CMainForm.Main.SoftRefreshPanel();

			await LoadTransformationsFromServer();
			await LoadTransformationList();
		}

		public void DisableCustomModes()
		{
			if (m_WindowProperties != null)
				m_WindowProperties.Hide();
		}

		private void CloseWindowEditor()
		{
			if (m_WindowProperties != null) m_WindowProperties.Close();
		}

		/// <summary>
		/// Keeps m_bControl in step with whether the Control key is held during key events on the
		/// list.
		/// </summary>
		public void listviewTransformations_KeyDown( object sender, KeyEventArgs e)
		{
			m_bControl = e.Control;
		}
		public void listviewTransformations_KeyUp( object sender, KeyEventArgs e)
		{
			m_bControl = e.Control;
		}
		/// <summary>
		/// A right click enables Paste only when the clipboard holds data in the custom format, and
		/// Copy only when items are selected. The global-transformation entry is always disabled
		/// here. A left press sets m_bProgrammaticSelection, which stops per-item browser syncing
		/// until MouseUp.
		/// </summary>
		public void listviewTransformations_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				if (Clipboard.ContainsData("Presto"))
					toolStripMenuItemPaste.Enabled = true;
				else
					toolStripMenuItemPaste.Enabled = false;

				if (TransformationsList.SelectedItems.Count > 0)
					toolStripMenuItemCopy.Enabled = true;
				else
					toolStripMenuItemCopy.Enabled = false;

				createGlobalTransformationToolStripMenuItem1.Enabled = false;
				transformationsListMenuStrip.Show(Cursor.Position);
			}
			else if (e.Button == MouseButtons.Left)
			{
				m_bProgrammaticSelection = true;
			}
		}

		public async Task listviewTransformations_MouseUp( object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				m_bProgrammaticSelection = false;
				await SelectElementsInBrowser();
			}
		}

		private void toolStripMenuItemExpandAll_Click(object sender, EventArgs e)
		{
			TransformationsList.ExpandAll();
		}
		
		private void toolStripMenuItemCollapseAll_Click(object sender, EventArgs e)
		{
			TransformationsList.CollapseAll();
		}

		/// <summary>
		/// Writes the JSON from BuildTransformationJson to a date-stamped text file in UTF-8.
		/// Building the JSON also removes empty entries from the store. Nothing is written when the
		/// JSON is empty.
		/// </summary>
		private async void toolStripMenuItemExport_Click(object sender, EventArgs e)
		{
			string sContents = await BuildTransformationJson();
			if (sContents.Length == 0)
				return;

			using (var SaveDialog = new SaveFileDialog())
			{
				SaveDialog.CheckFileExists = false;
				SaveDialog.CheckPathExists = true;
				SaveDialog.FileName = "transformations_" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
				SaveDialog.Filter = "Text file (*.txt)|*.txt|All Files (*.*)|*.*";
				SaveDialog.DefaultExt = "txt";

				if (await SaveDialog.ShowDialogAsync() == DialogResult.OK)
				{
					Cursor = Cursors.WaitCursor;

					FileStream Stream = new FileStream(SaveDialog.FileName, FileMode.Create, FileAccess.Write, FileShare.None);
					StreamWriter Writer = new StreamWriter(Stream, Encoding.UTF8);
					Writer.Write(sContents);
					Writer.Dispose();
					Stream.Dispose();

					Cursor = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Reads the chosen file with the system default encoding and loads it with script
		/// execution enabled. The panel, the list and the preview state are refreshed only when
		/// loading succeeds.
		/// </summary>
		private async void toolStripMenuItemImport_Click(object sender, EventArgs e)
		{
			using (var OpenDialog = new OpenFileDialog())
			{
				OpenDialog.Filter = "Text files (*.txt)|*.txt|All Files (*.*)|*.*";
				OpenDialog.DefaultExt = "txt";

				if (await OpenDialog.ShowDialogAsync() == DialogResult.OK)
				{
					FileStream Stream = new FileStream( OpenDialog.FileName, FileMode.Open, FileAccess.Read, FileShare.None);
					StreamReader Reader = new StreamReader(Stream, Encoding.Default);

					string Contents = Reader.ReadToEnd();
					bool RunJavascript = true;
					if (await LoadTransformations(Contents, RunJavascript))
					{
						await CMainForm.Main.SoftRefreshPanel();
						await LoadTransformationList();
						ShowPreviewing(true);
					}

					Reader.Close();
					Stream.Close();
				}
			}
		}

		/// <summary>
		/// Places the selection on the clipboard in two forms: script text for plain-text use, and
		/// the dictionary itself under a custom format that Paste reads back. Passing true keeps
		/// the data on the clipboard after the application exits.
		/// </summary>
		private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
		{
			Clipboard.Clear();
			Dictionary<string,CJSONString> transformations = BuildSelectedTransformations();
			string jsTransformations = BuildTransformationJavaScript(transformations);
			DataObject data = new DataObject();
			data.SetData(DataFormats.Text,jsTransformations);
			data.SetData("Presto",transformations);
			Clipboard.SetDataObject(data, true);
		}

		/// <summary>
		/// Applies the clipboard transformations one by one, merging pasted attributes into
		/// existing entries and adding new entries under their identifier. List redraw is suspended
		/// and m_bApplyingTransfromations is set while the entries are applied. Afterwards the list
		/// is rebuilt and the changes are marked pending.
		/// </summary>
		private async void toolStripMenuItemPaste_Click(object sender, EventArgs e)
		{
			Dictionary<string,CJSONString> transformations = null;
			if (Clipboard.ContainsData("Presto"))
				transformations = Clipboard.GetData("Presto") as Dictionary<string,CJSONString>;

			if (transformations == null)
				return;

			m_bApplyingTransfromations = true;
			TransformationsList.BeginUpdate();
			int nLastInsertElementId = await GetLastInsertElementID();

			// apply each transformation to the page without affecting our transformation keys
			foreach(string sIdentifier in transformations.Keys)
			{
				string sElementIdentifier = sIdentifier;
				// Identifiers beginning with "xlg" get a new insert id so that pasting does not
				// clash with existing inserted elements.
				if (sIdentifier.StartsWith("xlg", StringComparison.Ordinal))
				{
					// The counter is passed and then incremented, so each pasted insert in one
					// paste gets a distinct value. The new id is also written into the pasted
					// attributes.
					sElementIdentifier = await GenerateInsertElementID(nLastInsertElementId++);
					transformations[sIdentifier].AddOrUpdate(null, "id", sElementIdentifier);
				}

				if (m_JSONDocStore.ContainsKey(sElementIdentifier))
				{
					CJSONString attributes = m_JSONDocStore[sElementIdentifier] as CJSONString;
					if (attributes != null)
					{
						CJSONString pasteAttributes = transformations[sIdentifier];
						// Pasted values overwrite matching attributes of the existing entry.
						// Attributes found only in the existing entry are kept.
						foreach (string s in pasteAttributes.GetAttributes())
						{
							attributes.AddOrUpdate(null, s, pasteAttributes.GetAttributeValue(s));							
						}
					}
				}
				else
					m_JSONDocStore.Add(sElementIdentifier, transformations[sIdentifier]);
				await ApplyTransformation(sElementIdentifier);
				await RefreshTransformationListEntry(sElementIdentifier, true);
			}

			TransformationsList.EndUpdate();
			m_bApplyingTransfromations = false;

			await LoadTransformationList();
			m_bPendingChanges = true;

			if (EnablePreviewEvent != null)
				EnablePreviewEvent(true);
		}

		/// <summary>
		/// Removes the 18-character "{\"GridProperties\":" prefix and the final brace, leaving only
		/// the array. This relies on ToString producing exactly that prefix with no whitespace.
		/// </summary>
		public async Task ProcessGrid(CJSONString GridProperties)
		{
			var dataArray = GridProperties.ToString();
			dataArray = dataArray.Substring(18, dataArray.Length - 19); //grid reference "{"GridProperties":[200,100]}" 

			await CPrestoWebBrowser.InvokePrestoScript("VPUI_Responsive_SetGridProperties", dataArray);
		}

		/// <summary>
		/// Marks page changes as pending only when the checkbox differs from the stored setting. It
		/// then enables or disables the options grid, stores the state as both current and original
		/// configuration, and previews the result.
		/// </summary>
		private async void checkBoxEnablePageCustomizations_CheckedChanged(object sender, EventArgs e)
		{
			if (m_CurrentPageConfig.EnableCustomizations != checkBoxEnablePageCustomizations.Checked)
			{
				m_bPendingPageChanges = true;
				if (EnablePreviewEvent != null)
				{
					bool Enable = true;
					EnablePreviewEvent(Enable);
				}
			}

			propertyGridPageOptions.Enabled = checkBoxEnablePageCustomizations.Checked;
			m_CurrentPageConfig.EnableCustomizations = checkBoxEnablePageCustomizations.Checked;
			m_OriginalPageConfig = m_CurrentPageConfig.CloneConfig();
			await ShowPreview(m_CurrentPageConfig);
		}

		/// <summary>
		/// Wraps a property spec in a grid-entry object bound to the shared property bag, so code
		/// can work with it as if it came from the grid itself.
		/// </summary>
		private PrestoPropertyDescriptorGridEntry GetContext(PropertySpec Property)
        {
			// Create the equivalent of the PropertyDescriptorGridEntry
			PropertyBag.PropertySpecDescriptor Descriptor = new PropertyBag.PropertySpecDescriptor(Property, m_PropertySpecCollection.GetPropertyBag(), Property.Name, null);
			return new PrestoPropertyDescriptorGridEntry(m_PropertySpecCollection.GetPropertyBag(), Descriptor);
		}
	}
}
