/*
 * Manages the main window's switching between server connections and refreshes toolbar and title
 * state from the page shown in the browser. It saves window and toolbar layout under a per-user
 * registry key and restores it, with toolbars stored as XML lists of ToolStripSettings. It also
 * keeps the recent-files menu and a Windows menu that mirrors the open tabs. Page script reaches
 * the form through InvokeMethod, which finds a public method by name and builds its arguments from
 * JSON text in ParseParameters. The m_bInDesignMode flag is set and cleared by the visual-editor
 * on/off methods, and ProcessCmdKey and ValidateGrid read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.Permissions;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;
using Meldator.HelperClasses;
using Meldator.Properties;
using Microsoft.Win32;
using System.IO.Ports;
using HtmlAgilityPack;
using System.Reflection;
using System.Web.Script.Serialization;
using System.Linq;
using System.Drawing;
using WebViewManager;
using Meldator.SettingsForms;


namespace Meldator
{
	public partial class CMainForm : Form, IMessageFilter
	{
		/// <summary>
		/// Runs only on a user selection; m_bInInitializeConnection filters out programmatic
		/// changes. A refused confirmation or a cancelled tab close puts the combo back through
		/// SelectDefaultConnection.
		/// </summary>
		private async void connectionToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			//we don't want this to fire if we are changing the selected item due to window initialization.
			//in other words, it only fires when a user selects a connection from the drop-down list.
			if (m_bInInitializeConnection)
			{
				return;
			}

			// Picking the current connection is ignored only while its session is active; with an
			// inactive session the same connection falls through and is connected again.
			if (CConnectionList.CurrentConnection == (connectionToolStripComboBox.SelectedItem as CComboBoxItem).Tag as CPrestoConnection
				&& CPrestoConv.Instance.PreviousStatus == EPrestoConvStatus.ACTIVE)
			{
				return;
			}

			// Confirmation is needed when a session is active or more than two tab pages exist,
			// because both would be lost by the switch.
			if (CPrestoConv.Instance.PreviousStatus == EPrestoConvStatus.ACTIVE || tabControlMain.TabPages.Count > 2)
			{
				if (await MessageBoxAsync.Show(this.Handle, "Current Session will be ended and any opened tabs will be closed before we switch to another environment."
					+ "\n\nDo you want to continue?", "Presto", MessageBoxButtons.YesNo, MessageBoxIcon.None) == DialogResult.No)
				{
					SelectDefaultConnection();
					return;
				}
			}

			// Subscribed before CloseAllTabs so a tab change raised while tabs close can finish
			// the switch; ContinueWithConnectionSwitch unsubscribes itself, so it handles at most
			// one TabChanged per subscription.
			TabChanged += ContinueWithConnectionSwitch;

			bool bIsActiveSelected = tabControlMain.SelectedTab == tabPageActivePage;
			bool bClosePreview = true;
			//Close all tabs and disconnect
			
			if (!CloseAllTabs(bClosePreview, null))
			{
				// Without this unsubscribe, a later unrelated tab change would switch connections.
				TabChanged -= ContinueWithConnectionSwitch;
				SelectDefaultConnection();
				return;
			}

			// With the active page tab selected, the switch goes on directly here; otherwise it is
			// left to the TabChanged subscription above.
			if (bIsActiveSelected)
			{
				ContinueWithConnectionSwitch();
			}
		}

		/// <summary>
		/// Ends an active session before connecting: pages are closed, the EndSession script runs,
		/// and the conversation is closed. Then it connects to the combo's selected connection by
		/// its name.
		/// </summary>
		private async void ContinueWithConnectionSwitch(string sTabName = "")
		{
			TabChanged -= ContinueWithConnectionSwitch;

			if (CPrestoConv.Instance.PreviousStatus == EPrestoConvStatus.ACTIVE)
			{
				if (ClosePages != null)
				{
					ClosePages();
				}
				await CPrestoWebBrowser.InvokePrestoScript("EndSession");
				CPrestoConv.CloseConv();
			}

			CPrestoConnection Connection = (connectionToolStripComboBox.SelectedItem as CComboBoxItem).Tag as CPrestoConnection;
			// A failed connect restores the default selection so the combo matches the actual
			// connection.
			if (!await InitializeConnection(Connection.sName))
			{
				SelectDefaultConnection();
			}
		}

		/// <summary>
		/// Without an active session this only starts a connection and returns. Otherwise OA pages
		/// turn off the macro toolbar, the screen container item and the identity strips, and
		/// non-OA pages turn them back on. The macro toolbar is enabled only while the active page
		/// tab is selected.
		/// </summary>
		public async Task LoadPanelOptions()
		{
			if(CPrestoConv.Instance.Status != EPrestoConvStatus.ACTIVE)
			{
				await InitializeConnection();
				return;
			}

			CPrestoWebBrowser.ClearPage();

			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();

			if (CurrentPage != null && CurrentPage.Options.IsOa)
			{
				await DisableMacroToolbar();
			}
			else
			{
				if (tabControlMain.SelectedTab == tabPageActivePage)
				{
					EnableMacroToolbar();
				}
			}

			await m_Forms.PageOptions.InitializeContent();
			pageDescriptionToolStripTextBox.Enabled = true;
			pageDescriptionToolStripButton.Enabled = false;
			EnableAdminCommands(CurrentPage, true);

			// For OA pages the identities and screen tabs are taken out of the tab control by
			// name.
			if (CurrentPage != null && CurrentPage.Options.IsOa == true)
			{
				m_Forms.PageOptions.SetOnOA();
				screenContainerToolStripMenuItem.Enabled = false;
				EnableIdentitiesToolStrips(false);

				foreach (TabPage t in tabControlMain.TabPages)
				{
					if (t.Name == "TabPageIdentities" || t.Name == "tabPageScreen")
					{
						tabControlMain.TabPages.Remove(t);
					}
				}
			}
			else
			{
				m_Forms.PageOptions.SetOffOA();
				screenContainerToolStripMenuItem.Enabled = true;
				EnableIdentitiesToolStrips(true);
			}
			// A nonzero nHtmlId means the page already has an HTML customization, so the button
			// offers editing; zero offers creation.
			if (CurrentPage != null && CurrentPage.Options.nHtmlId != 0)
			{
				toolStripButton_Edit.Text = "Edit HTML Customization";
			}
			else
			{
				toolStripButton_Edit.Text = "Create HTML Customization";
			}

			await UpdateMainFormTitle();

		}

		/// <summary>
		/// A page with key 12 and sequence 3 sets PageKeyText to "Key: 12, Sequence: 3". An empty
		/// description shows "*Unnamed Page", and no page shows "No Page" with an empty key text.
		/// UpdateTitle runs in every case.
		/// </summary>
		public async Task UpdateMainFormTitle()
		{
			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();

			if (CurrentPage != null)
			{
				if (CurrentPage.Options.PageDescription != string.Empty)
				{
					pageDescriptionToolStripTextBox.Text = CurrentPage.Options.PageDescription;
				}
				else
				{
					pageDescriptionToolStripTextBox.Text = "*Unnamed Page";
				}
				PageKeyText = string.Format("Key: {0}, Sequence: {1}", CurrentPage.PageID.nKey.ToString(),
								   CurrentPage.PageID.nSequence.ToString());

			}
			else
			{
				pageDescriptionToolStripTextBox.Text = "No Page";
				PageKeyText = string.Empty;
			}
			UpdateTitle();
		}

		/// <summary>
		/// Expects an object array whose first element is the text. When called through
		/// InvokeMethod with the JSON '["done"]', ParseParameters passes object[]{"done"} and
		/// "done" is logged.
		/// </summary>
		public void Log(object Parameters)
		{
			object[] oParams = Parameters as object[];
			m_ConsoleForm.Log(oParams[0] as string);
		}

		public string GetTransformationsToApply()
		{
			return m_Forms.ElementProperties.GetTransformationsToApply();
		}

		/// <summary>
		/// Focus moves only when the selected tab's first control is a CScintillaTextBox; empty
		/// tabs and other controls are left alone.
		/// </summary>
		public void FocusTabPage()
		{
			if (tabControlMain.SelectedTab.Controls.Count == 0)
			{
				return;
			}

			CScintillaTextBox Control = tabControlMain.SelectedTab.Controls[0] as CScintillaTextBox;
			if (Control != null)
				Control.SetFocus();
		}

		private void helpToolStripButton_Click(object sender, EventArgs e)
		{
			aboutToolStripMenuItem_Click(sender, e);
		}


		/// <summary>
		/// Any registry failure is reported in a message box and not rethrown, so closing the form
		/// goes on.
		/// </summary>
		private void SaveFormSetting()
		{
			string keyName = @"HKEY_CURRENT_USER\Software\Esdi\Presto";
			try
			{
				string sToolbarSettings = SerializeToolStrips();
				Registry.SetValue(keyName, "ToolbarState", sToolbarSettings);
				Registry.SetValue(keyName, "Mode", m_sPageMode);
				Registry.SetValue(keyName, "PreviewText", toolStripDropDownButtonDevice.Text);
				// A docked browser fills its area, so 0 x 0 is stored; RestoreFormSetting needs
				// both values above zero and so skips resizing.
				if (webBrowser1.Dock == DockStyle.None)
				{
					Registry.SetValue(keyName, "BrowserWidth", webBrowser1.Width);
					Registry.SetValue(keyName, "BrowserHeight", webBrowser1.Height);
				}
				else
				{
					Registry.SetValue(keyName, "BrowserWidth", 0);
					Registry.SetValue(keyName, "BrowserHeight", 0);
				}

				// Geometry is not written while minimized, so the last normal or maximized
				// position and size stay stored.
				if (WindowState != FormWindowState.Minimized)
				{
					Registry.SetValue(keyName, "WindowState", this.WindowState, RegistryValueKind.DWord);
					Registry.SetValue(keyName, "XPosition", this.DesktopLocation.X, RegistryValueKind.DWord);
					Registry.SetValue(keyName, "YPosition", this.DesktopLocation.Y, RegistryValueKind.DWord);
					Registry.SetValue(keyName, "Width", this.Size.Width, RegistryValueKind.DWord);
					Registry.SetValue(keyName, "Height", this.Size.Height, RegistryValueKind.DWord);
				}


			}
			catch (System.Exception e)
			{
				MessageBox.Show("Error writing registry: " + e.Message, "Presto");
			}

		}

		/// <summary>
		/// Rows are numbered from 1 in panel order. With A and B in the first row and C in the
		/// second, A and B get row 1 and C gets row 2, each with its location and visibility.
		/// </summary>
		private string SerializeToolStrips()
		{
			List<ToolStripSettings> ToolStripCollection = new List<ToolStripSettings>();
			int nRow = 1;
			foreach (ToolStripPanelRow TSRow in toolStripContainer1.TopToolStripPanel.Rows)
			{
				foreach (ToolStrip TS in TSRow.Controls)
				{
					ToolStripCollection.Add(new ToolStripSettings(TS.Name, nRow, TS.Location, TS.Visible));
				}
				nRow++;
			}

			XmlSerializer Serializer = new XmlSerializer(ToolStripCollection.GetType());
			StringWriter Writer = new StringWriter();
			Serializer.Serialize(Writer, ToolStripCollection);

			return Writer.ToString();
		}

		/// <summary>
		/// On an XmlException the empty list is returned and every toolstrip keeps its designer
		/// position; other exceptions reach the caller.
		/// </summary>
		private List<ToolStripSettings> DeserializeToolStrips(string sXml)
		{
			List<ToolStripSettings> ToolStripCollection = new List<ToolStripSettings>();
			try
			{
				XmlSerializer Serializer = new XmlSerializer(ToolStripCollection.GetType());
				StringReader Reader = new StringReader(sXml);
				ToolStripCollection = Serializer.Deserialize(Reader) as List<ToolStripSettings>;
			}
			catch (XmlException)
			{
				// can't do anything.  Okay, really, who cares if the settings persist
			}
			return ToolStripCollection;
		}

		/// <summary>
		/// Defaults are 90% of the primary screen, offset 5% from its top-left corner. On a 1920 x
		/// 1080 screen at the origin that is 1728 x 972 at (96, 54). The three try blocks are
		/// separate, so a failure in one group of settings does not stop the others.
		/// </summary>
		private void RestoreFormSetting()
		{
			string keyName = @"HKEY_CURRENT_USER\Software\Esdi\Presto";
			Screen PrimaryScreen = Screen.PrimaryScreen;
			int nSameScreenWidth = Convert.ToInt32(PrimaryScreen.Bounds.Width * .90);
			int nSameScreenHeight = Convert.ToInt32(PrimaryScreen.Bounds.Height * .90);
			int nSameScreenY = PrimaryScreen.Bounds.Top + Convert.ToInt32(PrimaryScreen.Bounds.Height * .05);
			int nSameScreenX = PrimaryScreen.Bounds.Left + Convert.ToInt32(PrimaryScreen.Bounds.Width * .05);

			try
			{
				this.StartPosition = FormStartPosition.Manual;
				// GetValue returns the default only for a missing value; when the key itself is
				// missing it returns null, the int cast throws, and the catch applies the
				// defaults.
				int nXPosition = (int)Registry.GetValue(keyName, "XPosition", nSameScreenX);
				int nYPosition = (int)Registry.GetValue(keyName, "YPosition", nSameScreenY);
				SetDesktopLocation(nXPosition, nYPosition);
				Location = new System.Drawing.Point(nXPosition, nYPosition);
				WindowState = (FormWindowState)(Registry.GetValue(keyName, "WindowState", FormWindowState.Normal));
				int nWidth = (int)Registry.GetValue(keyName, "Width", nSameScreenWidth);
				int nHeight = (int)Registry.GetValue(keyName, "Height", nSameScreenHeight);
				this.Size = new System.Drawing.Size(nWidth, nHeight);

			}
			catch (System.Exception)
			{
				Location = new System.Drawing.Point(nSameScreenX, nSameScreenY);
				WindowState = FormWindowState.Normal;
				this.Size = new System.Drawing.Size(nSameScreenWidth, nSameScreenHeight);
			}

			try
			{
				// A missing key gives null here; the exception that follows lands in the empty
				// catch and the designer toolbar layout stays.
				string sToolbarSettings = (string)Registry.GetValue(keyName, "ToolbarState", "");
				RestoreToolStrips(sToolbarSettings);
			}
			catch (System.Exception)
			{

			}

			try
			{
				// "M" selects the mobile icon and any other mode the PC icon. A stored preview
				// label takes priority over the default labels.
				PageMode = (string)Registry.GetValue(keyName, "Mode", "D");
				if (PageMode == null)
				{
					PageMode = "D";
				}

				string sPreviewDeviceText = (string)Registry.GetValue(keyName, "PreviewText", "");
				if (!string.IsNullOrEmpty(sPreviewDeviceText))
				{
					toolStripDropDownButtonDevice.Text = sPreviewDeviceText;
				}

				if (PageMode == "M")
				{
					toolStripDropDownButtonDevice.Image = Meldator.Properties.Resources.mobile_icon;
					if (string.IsNullOrEmpty(sPreviewDeviceText))
					{
						SetDevicePreviewLabel("Mobile");
					}
				}
				else
				{
					toolStripDropDownButtonDevice.Image = Meldator.Properties.Resources.pc_icon;
					if (string.IsNullOrEmpty(sPreviewDeviceText))
					{
						SetDevicePreviewLabel("Default");
					}

				}

				// Values that are missing or not integers count as 0, and a size is applied only
				// when both are positive. A docked save of 0 x 0 leaves the browser size
				// unchanged.
				object oValue = Registry.GetValue(keyName, "BrowserWidth", 0);
				object oValue2 = Registry.GetValue(keyName, "BrowserHeight", 0);
				int nWidth = 0;
				int nHeight = 0;
				if (oValue != null && oValue is int)
				{
					nWidth = (int)oValue;
				}
				if (oValue2 != null && oValue2 is int)
				{
					nHeight = (int)oValue2;
				}

				if (nWidth > 0 && nHeight > 0)
				{
					m_nPageModeHeight = nHeight;
					m_nPageModeWidth = nWidth;
					SetBrowserSize(nWidth, nHeight);
				}

			}
			catch (System.Exception)
			{

			}


		}

		/// <summary>
		/// Every toolstrip is taken off the panel and added back in the sorted saved order with its
		/// saved visibility and location. A saved name with no matching control throws inside the
		/// per-item try and is skipped. Control names must be unique, because Dictionary.Add throws
		/// on a duplicate.
		/// </summary>
		private void RestoreToolStrips(string sToolbarSettings)
		{
			List<ToolStripSettings> ToolStripCollection = DeserializeToolStrips(sToolbarSettings);
			ToolStripCollection.Sort();
			if (toolStripContainer1.TopToolStripPanel != null)
			{
				Dictionary<string, Control> TempControls = new Dictionary<string, Control>();
				foreach (Control Ctrl in toolStripContainer1.TopToolStripPanel.Controls)
				{
					TempControls.Add(Ctrl.Name, Ctrl);
				}

				toolStripContainer1.TopToolStripPanel.Controls.Clear();
				toolStripContainer1.SuspendLayout();
				toolStripContainer1.TopToolStripPanel.SuspendLayout();

				foreach (ToolStripSettings Se in ToolStripCollection)
				{
					try
					{
						ToolStrip ts = TempControls[Se.Name] as ToolStrip;
						if (ts == null) continue;
						ts.Visible = Se.Visible;
						ts.Location = Se.Location;
						toolStripContainer1.TopToolStripPanel.Controls.Add(ts);

					}
					catch (System.Exception)
					{
					}

				}
				// Toolstrips that appear in no saved setting are added back here so none is lost
				// from the panel.
				AddMissingToolStrips(TempControls);
				toolStripContainer1.TopToolStripPanel.ResumeLayout();
				toolStripContainer1.ResumeLayout();
			}

		}

		/// <summary>
		/// A toolstrip not yet on the panel, for example one added after the settings were saved,
		/// is appended in dictionary order.
		/// </summary>
		private void AddMissingToolStrips(Dictionary<string, Control> ToolStripCollection)
		{
			foreach (Control ToolStripControl in ToolStripCollection.Values)
			{
				if (!toolStripContainer1.TopToolStripPanel.Controls.Contains(ToolStripControl))
				{
					toolStripContainer1.TopToolStripPanel.Controls.Add(ToolStripControl);
				}
			}
		}

		/// <summary>
		/// Only entries whose server matches the current connection are listed, compared after
		/// trimming and lowercasing. Numbers count shown entries only, so the third shown entry
		/// "Orders" of type CustomJS reads "3 - Orders [js]".
		/// </summary>
		private void UpdateMruMenu()
		{
			recentFilesToolStripMenuItem.DropDownItems.Clear();


			List<MRUFileInfo> files = Mru.GetInstance().Files;
			int i = 1;
			string currentServer = CPrestoConv.Instance.Name.ToLower().Trim();
			foreach (MRUFileInfo file in files)
			{
				string server = file.Server.ToLower().Trim();
				if (currentServer != server)
				{
					continue;
				}
				string txt = string.Empty;
				switch (file.Type)
				{
					case Mru.EEntryType.CustomHtml:
						txt += " [html]";
						break;
					case Mru.EEntryType.CustomJS:
						txt += " [js]";
						break;
					default:
						txt = string.Empty;
						break;
				}
				MruToolStripMenuItem temp = new MruToolStripMenuItem();
				temp.FileInfo = file;
				temp.Text = i.ToString() + " - " + file.Name + txt;
				temp.Click += OpenFileInMru;
				i++;
				recentFilesToolStripMenuItem.DropDownItems.Add(temp);
			}
		}

		/// <summary>
		/// Requires an active session and an entry whose server name equals the current one
		/// exactly. Only entries with Location "Remote" are opened; other locations do nothing.
		/// </summary>
		private void OpenFileInMru(object sender, EventArgs e)
		{
			if (CPrestoConv.Instance.Status != EPrestoConvStatus.ACTIVE)
			{
				MessageBox.Show("You are not connected to a server.  Please connect to a configured environment and try your request again", "Presto");
				return;
			}

			MruToolStripMenuItem item = sender as MruToolStripMenuItem;
			if (item != null)
			{
				MRUFileInfo fileInfo = item.FileInfo;
				if (CPrestoConv.Instance.Name == fileInfo.Server)
				{
					if (fileInfo.Location == "Remote")
					{
						bool bTabExists = false;
						int nCustomizationId = fileInfo.CustomizationId;
						try
						{
							switch (fileInfo.Type)
							{
								case Mru.EEntryType.CustomHtml:
									CPrestoCustomHtmlPage BrowserHtml = CPrestoConv.Instance.GetHtml(nCustomizationId);
									if (BrowserHtml != null)
									{
										bTabExists = ShowPage(BrowserHtml);
									}
									break;
								case Mru.EEntryType.CustomJS:
									CPrestoJavascriptPage Javascript = CPrestoConv.Instance.GetJavascript(nCustomizationId);
									if (Javascript != null)
									{
										bTabExists = ShowPage(Javascript);
									}
									break;
								case Mru.EEntryType.Generic:
									CPrestoIfsFile Ifs = CPrestoConv.Instance.GetIfsFile(fileInfo.FilePath);
									if (Ifs != null)
									{
										bTabExists = ShowPage(Ifs);
									}
									break;
							}
						}
						catch (ArgumentException)
						{
							bTabExists = false;
						}

						if (!bTabExists)//ShowPage will tell the user whether the file was not able to be opened.
						{
							// Removing the entry also rebuilds the menu so the stale item
							// disappears at once.
							if (MessageBox.Show("The file '" + fileInfo.FilePath + "' cannot be opened. Do you want to remove the reference to it from the Recent list?", "Presto", MessageBoxButtons.YesNo) == DialogResult.Yes)
							{
								Mru.GetInstance().RemoveFile(fileInfo);
								UpdateMruMenu();
							}
						}
					}
				}
				else
				{
					MessageBox.Show(fileInfo.Name + " was created on " + fileInfo.Server + ". You are currently connected to server " + CPrestoConv.Instance.Name + ". Connect to "
						+ fileInfo.Server + " in order to view this page.", "Presto");
				}
			}
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// F1 in the visual editor opens help and consumes the key. Every other key first records
		/// the selected tab in m_ContextPage, then gets the default handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// This processes the help request inside the Visual Editor
			if (keyData == Keys.F1 && m_bInDesignMode)
			{
				m_Forms.ElementProperties.LaunchHelpSite();
				return true;
			}

			m_ContextPage = tabControlMain.SelectedTab;

			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// HTML and JS tabs whose customization id equals the current page's desktop or mobile id
		/// are renamed from that page's descriptions. Every document tab then has its Windows menu
		/// entry synced to its text.
		/// </summary>
		public async Task UpdateReferencedTabTitles()
		{
			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (CurrentPage == null) { return; }

			PanelOptions PanelProps = CurrentPage.Options;
			foreach (TabPage Tab in tabControlMain.TabPages)
			{
				CScintillaDocTab ScintillaDocument = Tab as CScintillaDocTab;
				if (ScintillaDocument != null)
				{
					if (ScintillaDocument is CScintillaHTMLDocTab)
					{
						if ((ScintillaDocument as CScintillaHTMLDocTab).nCustomization == PanelProps.nHtmlId)
						{
							ScintillaDocument.SetTabDocumentName(PanelProps.sHtmlDescription);
						}
						else if ((ScintillaDocument as CScintillaHTMLDocTab).nCustomization == PanelProps.nMobileHtmlId)
						{
							ScintillaDocument.SetTabDocumentName(PanelProps.sMobileHtmlDescription);
						}
					}
					else if (ScintillaDocument is CScintillaJSDocTab)
					{
						if ((ScintillaDocument as CScintillaJSDocTab).nCustomization == PanelProps.nJsId)
						{
							ScintillaDocument.SetTabDocumentName(PanelProps.sJsDescription);
						}
						else if ((ScintillaDocument as CScintillaJSDocTab).nCustomization == PanelProps.nMobileJsId)
						{
							ScintillaDocument.SetTabDocumentName(PanelProps.sMobileJsDescription);
						}
					}
					UpdatePageInWindowsMenuStrip(Tab);
				}
			}
		}

		/// <summary>
		/// The item's Tag holds the tab; DeletePageInWindowsMenuStrip, UpdatePageInWindowsMenuStrip
		/// and GoToView all find their tab through it.
		/// </summary>
		private ToolStripMenuItem AddPageInWindowsMenuStrip(TabPage Tab)
		{
			ToolStripMenuItem NextItem = new ToolStripMenuItem();
			NextItem.Name = Tab.Text;
			NextItem.Text = Tab.Text;
			NextItem.Tag = Tab;
			windowsToolStripMenuItem.DropDownItems.Add(NextItem);
			NextItem.Click += GoToView;
			return NextItem;
		}

		/// <summary>
		/// The loop casts every item to ToolStripMenuItem, so the menu must hold only menu items.
		/// The break stops enumeration right after the collection is changed.
		/// </summary>
		private void DeletePageInWindowsMenuStrip(TabPage Tab)
		{
			foreach (ToolStripMenuItem TabItem in windowsToolStripMenuItem.DropDownItems)
			{
				if (TabItem.Tag == Tab)
				{
					windowsToolStripMenuItem.DropDownItems.Remove(TabItem);
					break;
				}
			}
		}

		private void UpdatePageInWindowsMenuStrip(TabPage Tab)
		{
			foreach (ToolStripMenuItem TabItem in windowsToolStripMenuItem.DropDownItems)
			{
				if (TabItem.Tag == Tab)
				{
					TabItem.Name = Tab.Text;
					TabItem.Text = Tab.Text;
					break;
				}
			}
		}


		private void GoToView(object sender, EventArgs e)
		{
			ToolStripMenuItem Item = sender as ToolStripMenuItem;
			if (Item == null || Item.Tag == null) { return; }

			TabPage Tab = Item.Tag as TabPage;
			if (Tab == null) { return; }

			if (tabControlMain.SelectedTab != Tab)
			{
				tabControlMain.SelectedTab = Tab;
			}
		}

		/// <summary>
		/// Matches a tab whose text equals the title or is the title plus one character. "Page"
		/// matches "Page" and "Page*" but not "Page 2".
		/// </summary>
		private TabPage FindTabPageByTitle(string sTitle)
		{
			foreach (TabPage Tab in tabControlMain.TabPages)
			{
				if (Tab.Text.StartsWith(sTitle))
				{
					if (Tab.Text.Length == sTitle.Length || Tab.Text.Length - 1 == sTitle.Length)
					{
						return Tab;
					}
				}
			}
			return null;
		}

		public void DeleteCustomHtml(int nHtmlId)
		{
			if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE)
			{
				CPrestoConv.Instance.DeleteCustomHtml(nHtmlId);
			}
		}

		/// <summary>
		/// Key and sequence are parsed as Int16 before the status check, so text that is not
		/// numeric or lies outside -32768..32767 throws even while disconnected.
		/// </summary>
		public void DeleteIdentity(string key, string sequence)
		{
			Identity pageId = new Identity(Int16.Parse(key), Int16.Parse(sequence), string.Empty, this.PageMode);
			if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE)
			{
				CPrestoConv.Instance.DeleteIdentity(pageId);
			}
		}

		private void toolStripMenuItem_CloseCustomization_Click(object sender, EventArgs e)
		{
			tabControlMain.TabPages.Remove(tabControlMain.SelectedTab);
		}

		/// <summary>
		/// The dialog's saved placement is restored from its own subkey before it opens modally.
		/// </summary>
		private void serverConnectionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CServerSettingsForm c = new CServerSettingsForm();
			c.GoToHomePage = ShowHomeUrl;
			string keyName = @"HKEY_CURRENT_USER\Software\Esdi\Presto\ServerConnection";
			CUtilityApi.RestoreFormSetting(c, keyName, false);
			c.ShowDialog(this);
		}

		/// <summary>
		/// The whole editor text is run through HtmlFormatter and replaced with the formatted
		/// result.
		/// </summary>
		private void formatToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CScintillaDocTab Tab = tabControlMain.SelectedTab as CScintillaDocTab;
			if (Tab != null)
			{
				HtmlFormatter HtmlFormat = new HtmlFormatter();
				TextWriter Output = new StringWriter();
				HtmlFormat.Format(Tab.ScintillaBox.ScintillaControlObject.GetText(), Output);
				Tab.ScintillaBox.ScintillaControlObject.SetText(Output.ToString());
			}
		}

		/// <summary>
		/// With no subscribers, nothing happens, including the browser focus.
		/// </summary>
		public void OnElementFocus(object Parameters)
		{
			if (ElementsFocus != null)
			{
				ElementsFocus(Parameters);
				webBrowser1.Focus();
			}
		}

		public void OnUpdateFocusedElementList(object Parameters)
		{
			if (UpdateFocusedElementList != null)
			{
				UpdateFocusedElementList(Parameters);
				webBrowser1.Focus();
			}
		}

		public void UnselectAllElements(bool bSomeTargetsExcluded)
		{
			UnselectAllElementsEvent(bSomeTargetsExcluded);
		}

		public async Task UpdatePosition(object Parameters)
		{
			await m_Forms.ElementProperties.UpdatePosition(Parameters, m_nUndoId);
		}

		public async Task IDE_SetTransformations(object Parameters)
		{
			await m_Forms.ElementProperties.SetTransformations(Parameters);
		}

		public async Task DeleteElements(object Parameters)
		{
			await m_Forms.ElementProperties.DeleteElements(Parameters);
		}

		public async Task WindowChanged()
		{
			await m_Forms.ElementProperties.WindowChanged();
		}

		public async Task TableChanged()
		{
			await m_Forms.ElementProperties.TableChanged();
		}

		/// <summary>
		/// DeclaredOnly limits lookup to public instance methods declared on this form, so
		/// inherited Form members cannot be reached. A missing method or an exception gives null.
		/// An async target returns its Task without awaiting it. An exception raised inside the
		/// target arrives wrapped in TargetInvocationException, so the wrapper's message is shown.
		/// </summary>
		public object InvokeMethod(string sMethodName, string sParameters = null)
		{
			MethodInfo method = this.GetType().GetMethod(
				 sMethodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (method == null)
			{
				MessageBox.Show("InvokeMethod can not find: Meldator.CMainForm." + sMethodName + "\nPlease contact your system administrator to resolve this issue.", "JavaScript Error");
				return null;
			}
			object oReturn = null;
			try
			{
				ParameterInfo[] oParams = method.GetParameters();
				object[] oArgs = ParseParameters(sParameters, oParams.Length);
				oReturn = method.Invoke(this, oArgs);
			}
			catch (System.Exception e)
			{
				MessageBox.Show("InvokeMethod " + sMethodName + " has caught an exception: " + e.Message, "JavaScript Error");
			}
			return oReturn;
		}

		/// <summary>
		/// With zero parameters the text is ignored. With one parameter the whole JSON is a single
		/// argument, so '["a",2]' becomes one object[]{"a",2}, and text that is not valid JSON is
		/// passed as the raw string. With more parameters the text must be a JSON array mapped to
		/// parameters in order, so '["12","3"]' gives DeleteIdentity key "12" and sequence "3".
		/// </summary>
		private object[] ParseParameters(string sParameters, int nNumberOfParameters)
		{
			object[] oReturn;
			JavaScriptSerializer json = new JavaScriptSerializer();

			if (nNumberOfParameters == 0)
			{
				oReturn = new object[0];
			}
			else if (nNumberOfParameters == 1)
			{
				try
				{
					oReturn = new object[] { json.Deserialize<object>(sParameters) };
					// Mono's serializer reads a JSON array as an ArrayList, where .NET gives object[]
					if (oReturn[0] is System.Collections.ArrayList)
						oReturn[0] = ((System.Collections.ArrayList)oReturn[0]).ToArray();
				}
				catch (System.Exception)
				{
					oReturn = new object[] { sParameters };
				}
			}
			else
			{
				oReturn = json.Deserialize<object[]>(sParameters);
			}

			return oReturn;
		}

		/// <summary>
		/// Removal and the grid save share one freshly taken undo id.
		/// </summary>
		public async Task JS_RemoveGridElements(object[] Parameters)
		{
			m_nUndoId = m_Forms.ElementProperties.GetNextUndoId();
			await m_Forms.ElementProperties.RemoveGridTransformations(Parameters, m_nUndoId);
			await m_Forms.ElementProperties.SaveGridProperties(m_nUndoId);
		}

		public async Task JS_SaveGridProperties()
		{
			// A new undo id is taken for each save.
			m_nUndoId = m_Forms.ElementProperties.GetNextUndoId();
			await m_Forms.ElementProperties.SaveGridProperties(m_nUndoId);
		}

		public async Task JS_UpdateSize(object Parameters)
		{
			await m_Forms.ElementProperties.UpdateSize(Parameters, -1);
		}

		public async Task DeleteElement()
		{
			await m_Forms.ElementProperties.DeleteElement();
		}

		public void ShowParentChain(string sParents)
		{
			toolStripStatusLabelXPath.Text = sParents;
		}

		public void ClearParentChain()
		{
			toolStripStatusLabelXPath.Text = string.Empty;
		}

		public void SetWindowProperties(string properties)
		{
			m_Forms.ElementProperties.m_WindowProperties.SetWindowProperties(properties);
		}

		public async Task Undo()
		{
			await m_Forms.ElementProperties.Undo();
		}

		public async Task Redo()
		{
			await m_Forms.ElementProperties.Redo();
		}

		private void prestoUserGuideToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenFileInTheBrowser("PrestoUserGuide.pdf");
		}

		public void OpenUpgradersGuide()
		{
			OpenFileInTheBrowser("PrestoUserGuide.pdf#nameddest=UpgradeAndNewFeatures");
		}

		private void OpenFileInTheBrowser(string sFileName)
		{
			try
			{
				//This part guarantees that the URL is accessed from the executable directory
				FileInfo prestoFileInfo = new FileInfo(Application.ExecutablePath);
				string sAddress = new Uri(prestoFileInfo.Directory.FullName).AbsoluteUri + "/" + sFileName;
				OpenInDefaultBrowser(sAddress);
			}
			catch (Win32Exception)
			{
				MessageBox.Show("There was a problem opening " + sFileName + ".  Please contact technical support for help.", "Presto");
			}
		}

		/// <summary>
		/// Quotes in the URL become %22 so they cannot end a quoted argument in the command. The
		/// URL replaces %1, and the command is split at the position FindUnquotedSpace returns:
		/// text before becomes the program and text after becomes its arguments. A position of 0 or
		/// less switches to the fixed fallback command.
		/// </summary>
		private void OpenInDefaultBrowser(string sUrl)
		{
				sUrl = sUrl.Replace("\"", "%22");
				string sBrowserCommand = m_DefaultBrowserFinder.GetDefaultCommandForProtocol("http");
				sBrowserCommand = sBrowserCommand.Replace("%1", sUrl);
				int nSpacePos = TextHelpers.FindUnquotedSpace(sBrowserCommand, 0);
				if (nSpacePos <= 0)
				{
				// Many Windows versions no longer keep the default browser in the registry,
				// so fall back to Edge rather than trying to resolve it any further.
				sBrowserCommand = "msedge.exe \"" + sUrl + "\"";
				nSpacePos = TextHelpers.FindUnquotedSpace(sBrowserCommand, 0);
				}
				string sArgs = sBrowserCommand.Substring(nSpacePos + 1);
				sBrowserCommand = sBrowserCommand.Substring(0, nSpacePos);
				Process.Start(sBrowserCommand, sArgs);
		}

		private void prestoUserUpgradersGuideToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenUpgradersGuide();
		}

		public void OpenInBrowser(string sUrl)
		{
			if (!sUrl.StartsWith("http://") && !sUrl.StartsWith("https://")) { return; }
			try
			{
				OpenInDefaultBrowser(sUrl);
			}
			catch (Win32Exception)
			{
				MessageBox.Show("There was a problem opening " + sUrl + ".  Please contact technical support for help.", "Presto");
			}
		}

		/// <summary>
		/// Nothing happens until the browser is ready. When initializing, all elements are
		/// unselected and the element properties are reloaded; invalid JSON from that reload falls
		/// back to InitializeControl. The toolbars are then swapped for the visual-editor set and
		/// the palette is enabled.
		/// </summary>
		private async Task OnTurnVisualEditorOn(bool bInitialize)
		{
			if (CPrestoWebBrowser.IsReady)
			{
				m_bInDesignMode = true;

				await CPrestoWebBrowser.InvokePrestoScript("SetOnVisualEditor");

				if (bInitialize)
				{
					await CPrestoWebBrowser.InvokePrestoScript("VPUI_UnselectAllElements");

					m_Forms.ElementProperties.ReloadTransformation = true;
					try
					{
						await m_Forms.ElementProperties.InitializeContent();
					}
					catch (InvalidJSONStringException)
					{
						m_Forms.ElementProperties.InitializeControl();
					}
				}
				await DisableToolbars();
				EnableVEToolbars(true);
				m_Forms.Palette.EnablePalette();
				await m_Forms.ElementProperties.OnSetOnVisualEditor();
			}
		}

		private async Task ToggleEdit()
		{
			// Switches the page script between editing and browsing; turning editing on reloads the
			// element list.
			if (m_bInDesignMode)
			{
				await OnTurnVisualEditorOff();
			}
			else
			{
				await OnTurnVisualEditorOn(true);
			}
		}

		/// <summary>
		/// A non-null result goes through Convert.ToBoolean, so a boolean or a string such as
		/// "false" is accepted.
		/// </summary>
		private async Task<bool> IsGridValidated()
		{
			object result = await CPrestoWebBrowser.InvokePrestoScript("VPUI_ValidateGrid");
			// null means validation is not defined and, thus, true
			return result == null || Convert.ToBoolean(result);
		}

		// return false if method should be aborted
		private async Task<bool> ValidateGrid()
		{
			// The check runs only in design mode with the warning not suppressed, and the dialog
			// appears only when the grid fails validation. bDisableBox is therefore false whenever
			// the dialog shows, so its checkbox starts unchecked.
			bool bDisableBox = GetResponsiveVEWarningDialogDisabled();
			bool validate = !bDisableBox &&	m_bInDesignMode;

			if (validate)
			{				
				validate = !await IsGridValidated();
			}

			if (validate)
			{
				await CPrestoWebBrowser.InvokePrestoScript("VPUI_UnselectAllElements");
				Tuple<DialogResult, bool> result = await CMessageBoxCheckbox.ShowAsync(
					"There are still some elements that are absolutely positioned.\nThis may result in formatting issues on Mobile devices.\n\nAre you sure you want to exit the Visual Editor?",
					"Presto",
					"Do not ask again.",
					bDisableBox);

				// No aborts the caller; any other answer saves the checkbox state as the new
				// suppression setting.
				if (result.Item1 == DialogResult.No)
				{
					return false;
				}
				SetResponsiveVEWarningDialogDisabled(result.Item2);				
			}
			return true;
		}

		/// <summary>
		/// Nothing happens until the browser is ready. The design flag clears first and toolbars
		/// are restored. Identity strips stay off for OA pages and are on when no page is loaded.
		/// Then the script leaves the editor, TurnVisualEditorOff subscribers run, and the palette
		/// and visual-editor toolbars are disabled.
		/// </summary>
		private async Task OnTurnVisualEditorOff()
		{
			if (CPrestoWebBrowser.IsReady)
			{
				m_bInDesignMode = false;
				EnableToolbars();
				CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
				if (CurrentPage != null)
				{
					EnableIdentitiesToolStrips(!CurrentPage.Options.IsOa);
				}
				else
				{
					EnableIdentitiesToolStrips(true);
				}

				await CPrestoWebBrowser.InvokePrestoScript("SetOffVisualEditor");
								

				if (TurnVisualEditorOff != null)
				{
					TurnVisualEditorOff();
				}

				m_Forms.Palette.DisablePalette();
				EnableVEToolbars(false);
			}
		}

		private async void redoToolStripButton_Click(object sender, EventArgs e)
		{
			await Redo();
		}

		private void EnableUndoToolStripMenuItem(bool bEnable)
		{
			EnableUndo(bEnable);
		}

		private void EnableRedoToolStripMenuItem(bool bEnable)
		{
			EnableRedo(bEnable);
		}

		private async void UndoEventHandler(object sender, EventArgs e)
		{
			await UndoEvent();
		}

	}
}
