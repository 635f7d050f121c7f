/*
 * Runs the main window's preview and tab handling. Device menu items carry a List<string> tag
 * holding mode, width and height, and these drive both the mode switch and the size of the browser
 * control. The landscape flag and the stored width and height are kept in step by device selection
 * and rotation. Grid validation and SavePendingChanges must both pass before the visual editor
 * switches mode or a tab opens. Toolbar row commands go to the page script through
 * InvokePrestoScript. Tabs are found by Name, so each name gives at most one open tab, and each
 * tab's form sits inside a FormWrapperUserControl.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Drawing;

using Microsoft.Win32;

using Meldator.Properties;
using Meldator.Forms;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using static Meldator.CPrestoWebBrowser;

namespace Meldator
{
	public partial class CMainForm : Form, IMessageFilter
	{
		/// <summary>
		/// Calculate how wide the ComboBox dropdown part needs to be to 
		/// show whole content.
		/// </summary>
		/// <param name="minWidth">minimal width of the dropdown part</param>
		/// <returns>final width of the dropdown part</returns>
		private int ComputeWidthOfConnectionToolStripComboBox(int minWidth)
		{
			// Measures each item in the combo box's own font, so the width matches what the
			// dropdown draws.
			using (Graphics myGraphics = CreateGraphics())
			{
				int maxlength = 0;
				foreach (object obj in connectionToolStripComboBox.Items)
				{
					// MeasureString returns a float width, and the cast drops the fraction. For
					// example, 119.7 becomes 119.
					int newlength = (int)myGraphics.MeasureString(obj.ToString(), connectionToolStripComboBox.Font).Width;
					maxlength = Math.Max(newlength, maxlength);
				}
				// Items measuring 80 and 120 with minWidth 150 give 150, and with minWidth 100
				// they give 120. An empty list gives minWidth.
				if (maxlength < minWidth) { maxlength = minWidth; }
				return maxlength;
			}
		}

		private void webBrowser1_DocumentCompleted(Object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// Puts the cursor back to default once the document has loaded.
			Cursor = Cursors.Default;
		}

		private async Task SwitchToDefaultMode()
		{
			// In browse mode the switch happens at once. In edit mode a failed grid validation or
			// a false result from SavePendingChanges stops it, and the mode stays as it was.
			if (!m_bBrowseMode)
			{
				bool bValidateResult = await ValidateGrid();
				if (!bValidateResult ) return;

				bool changed = await m_Forms.ElementProperties.SavePendingChanges();
				if (!changed) return;
			}

			await SetDefaultMode();

		}

		private async Task SwitchToMobileMode()
		{
			if (!m_bBrowseMode)
			{
				bool bValidateResult = await ValidateGrid();
				if (!bValidateResult) return;

				bool changed = await m_Forms.ElementProperties.SavePendingChanges();
				if (!changed) return;

				// The page is read only after the save, so its options are current ones.
				CPrestoPanel page = await CPrestoWebBrowser.GetCurrentPageAsync();
				if ((page != null) && (!page.Options.bMobileEnabled))
				{
					// On a page without mobile enabled, ShowActivePanelTabOnce is attached to
					// WebPageLoaded, so it runs when the next page load is reported.
					WebPageLoaded += ShowActivePanelTabOnce;
				}
			}
			
			await SetMobileMode();
		}

		private void ShowWarningMessage(string sMessage)
		{
			// The checkbox image is set again here because the flag can change after the bar was
			// last shown.
			if (m_bHideResponsiveWarning)
				toolStripButtonNoDisplay.Image = Resources.checked_box;
			else
				toolStripButtonNoDisplay.Image = Resources.blank_square;

			toolStripStatusLabel1.Text = sMessage;
			warningBar.Visible = true;
		}
		private void HideWarningMessage()
		{
			toolStripStatusLabel1.Text = "";
			warningBar.Visible = false;
		}

		public async Task<string> GetDisplayMode()
		{
			string sDisplayMode = string.Empty;
			// Asks the page script for its mode, which can be null if nothing comes back.
			object sMode = await CPrestoWebBrowser.InvokePrestoScript("Presto.GetDisplayMode");

			if (sMode != null)
			{
				sDisplayMode = sMode.ToString();
			}

			// Any answer other than "responsive", null included, becomes "absolute".
			if (sDisplayMode != "responsive") sDisplayMode = "absolute";
			return sDisplayMode;
		}

		private void toolStripDropDownButton1_Click(object sender, EventArgs e)
		{
			// Closes the bar and saves the current state of the "don't show again" checkbox. A
			// registry failure is shown to the user and not thrown to the caller.
			HideWarningMessage();

			try
			{
				SaveResponsiveWarningFlagState(m_bHideResponsiveWarning);
			}
			catch (Exception x)
			{
				MessageBox.Show(this, "Error writing registry: " + x.Message, "Presto");
			}

		}

		private void toolStripDropDownButton2_Click(object sender, EventArgs e)
		{
			// Only flips the flag and its checkbox image. Nothing goes to the registry until the
			// bar is closed through toolStripDropDownButton1_Click.
			if (m_bHideResponsiveWarning)
			{
				m_bHideResponsiveWarning = false;
				toolStripButtonNoDisplay.Image = Resources.blank_square;
			}
			else
			{
				m_bHideResponsiveWarning = true;
				toolStripButtonNoDisplay.Image = Resources.checked_box;
			}

		}

		internal static void SaveResponsiveWarningFlagState(bool bIsEnabled)
		{
			// Stores the bool as a DWORD under the path in VE_RESPREGPATH.
			Registry.SetValue(VE_RESPREGPATH, VE_RESPFLAGKEY, bIsEnabled, RegistryValueKind.DWord);
		}

		internal static bool GetResponsiveWarningFlagState()
		{
			// Registry.GetValue gives null when the key or value is missing, and
			// Convert.ToBoolean(null) is false, so an unset flag reads as false. A stored number
			// reads as true when it is nonzero.
			object bWarnResp = Registry.GetValue(VE_RESPREGPATH, VE_RESPFLAGKEY, null);

			return Convert.ToBoolean(bWarnResp);
		}

		public static bool GetResponsiveVEWarningDialogDisabled()
		{
			object bWarnResp = Registry.GetValue(VE_RESPREGPATH, VE_RESPDLGWARNKEY, null);
			return Convert.ToBoolean(bWarnResp);
		}

		public static void SetResponsiveVEWarningDialogDisabled(bool bDisable)
		{
			Registry.SetValue(VE_RESPREGPATH, VE_RESPDLGWARNKEY, bDisable, RegistryValueKind.DWord);
		}

		private void UpdateResponsiveWarningFlag()
		{
			// Reloads the in-memory flag from the registry, so a later save starts from the
			// persisted value.
			m_bHideResponsiveWarning = GetResponsiveWarningFlagState();
		}

		private async void toolStripButtonAddRowBefore_Click(object sender, EventArgs e)
		{
			// Each row button sends its event name to VPUI_TriggerEvent in the page script, and
			// the page itself makes the change.
			await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "CloneRowBefore");
		}

		private async void toolStripButtonAddRowAfter_Click(object sender, EventArgs e)
		{
			await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "CloneRowAfter");
		}

		private async void toolStripButtonRemoveRow_Click(object sender, EventArgs e)
		{
			await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "RemoveRow");
		}

		private async void toolStripButtonRemoveRow_MouseEnter(object sender, EventArgs e)
		{
			// Hovering over Remove Row highlights the target row, and leaving removes the
			// highlight, so the user sees which row would go.
			await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "HighlightRow");
		}

		private async void toolStripButtonRemoveRow_MouseLeave(object sender, EventArgs e)
		{
			await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "RemoveRowHighlight");
		}

		private void toolStripMenuItemCodeSnippets_Click(object sender, EventArgs e)
		{
			// The menu item's Checked state marks whether the snippets window is open. A checked
			// item closes the window, and an unchecked one opens it.
			if (toolStripMenuItemCodeSnippets.Checked)
			{
				m_CurrentContext.CloseWindow(CGlobalConstants.EWindowType.WINDOWTYPE_CODESNIPPETS);
			}
			else
			{
				m_CurrentContext.ShowWindow(CGlobalConstants.EWindowType.WINDOWTYPE_CODESNIPPETS);
			}
		}

		private async void toolStripDropDownButtonDevice_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Nothing happens unless the active page can be shown first.
			if(!await SwitchToActivePage())
			{
				return;
			}

			// The tag list is indexed by DEVICETAGMODE, DEVICETAGWIDTH and DEVICETAGHEIGHT, where
			// mode is "D" or "M".
			List<string> lProperties = e.ClickedItem.Tag as List<string>;
			if (lProperties[DEVICETAGMODE] == "D")
			{
				if (PageMode != "D") { await SwitchToDefaultMode(); }
				// PageMode is checked again after the switch, because the switch returns early
				// when validation or saving stops it. In that case the icon, label and size stay
				// unchanged.
				if (PageMode != "D") return;
				toolStripDropDownButtonDevice.Image = Resources.pc_icon;
			}
			else if (lProperties[DEVICETAGMODE] == "M")
			{
				if (PageMode != "M") { await SwitchToMobileMode(); }
				if (PageMode != "M") return;
				toolStripDropDownButtonDevice.Image = Resources.mobile_icon;
			}

			SetDevicePreviewLabel(e.ClickedItem.Text);

			// Landscape swaps the tag's sizes. A tag of width 375 and height 667 gives a browser
			// 667 wide and 375 high.
			if (m_bPageLandscape)
			{
				m_nPageModeWidth = Convert.ToInt32(lProperties[DEVICETAGHEIGHT]);
				m_nPageModeHeight = Convert.ToInt32(lProperties[DEVICETAGWIDTH]);
			}
			else
			{
				m_nPageModeWidth = Convert.ToInt32(lProperties[DEVICETAGWIDTH]);
				m_nPageModeHeight = Convert.ToInt32(lProperties[DEVICETAGHEIGHT]);
			}
			SetBrowserSize(m_nPageModeWidth, m_nPageModeHeight);
		}

		private void SetBrowserSize(int nWidth, int nHeight)
		{
			// A width of zero or less turns off fixed sizing and docks the browser to fill its
			// area. The height is then ignored.
			if (nWidth > 0)
			{
				webBrowser1.Dock = DockStyle.None;
				webBrowser1.Width = nWidth;
				webBrowser1.Height = nHeight;
			}
			else
			{
				webBrowser1.Dock = DockStyle.Fill;
			}
		}

		private void SetDevicePreviewLabel(string sLabel)
		{
			// Builds the label from the tooltip plus the device name. A tooltip of "Preview" with
			// "Tablet" gives "Preview (Tablet)".
			toolStripDropDownButtonDevice.Text = toolStripDropDownButtonDevice.ToolTipText + " (" + sLabel + ")";
		}
		private async void screenContainerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			await OpenScreenTab();
		}

		public async Task OpenScreenTab()
		{

			//Check to see if the tab is already open
			foreach (TabPage TabPg in tabControlMain.TabPages)
			{
				// If the screen tab is already open, it is brought forward with no save check.
				if (TabPg.Name == "tabPageScreen")
				{
					tabControlMain.SelectedTab = TabPg;
					return;
				}
			}

			//Otherwise load it

			
			bool bHasPendingChanges = await m_Forms.ElementProperties.SavePendingChanges();
			// A false result from SavePendingChanges stops the tab from opening.
			if (!bHasPendingChanges) return;

			// Adds back the form's tabPageScreen field rather than building a new page, so its
			// controls and state carry over between openings.
			tabControlMain.Controls.Add(tabPageScreen);
			AddPageInWindowsMenuStrip(tabPageScreen);
			tabControlMain.SelectedTab = tabPageScreen;
			await switchTab_Screen();
		}

		private async void settingsContainerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// An open Settings tab is only selected.
			if (SelectTabByName("TabPageSettings"))
				return;

			bool bHasPendingChanges = await m_Forms.ElementProperties.SavePendingChanges();
			if (!bHasPendingChanges) return;

			// Settings are shown in browse mode, so the visual editor is turned off first when it
			// is on.
			if (!m_bBrowseMode)
			{
				await OnTurnVisualEditorOff();
				m_bBrowseMode = true;
			}

			// Any connection status other than ACTIVE opens the settings as offline.
			if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE)
				m_bIsOfflineSettings = false;
			else
				m_bIsOfflineSettings = true;

			OpenTab("TabPageSettings", "Settings", new SettingsForms.SettingsContainerForm());

		}

		private void webBrowser1_CurrentPageUpdated(object sender, EventArgs e)
		{
			// A page update reported by the browser ends the loading dialog.
			HideLoadingDialog();
		}

		private void toolStripButtonRotate_Click(object sender, EventArgs e)
		{
			// Rotation flips the landscape flag and swaps the stored sizes in one step, so they
			// stay consistent with what device selection does.
			m_bPageLandscape = !m_bPageLandscape;

			int temp = m_nPageModeWidth;
			m_nPageModeWidth = m_nPageModeHeight;
			m_nPageModeHeight = temp;

			SetBrowserSize(m_nPageModeWidth, m_nPageModeHeight);

			//This rotates the image on the dropdown menu for Mobile
			Image img;
			if (m_bPageLandscape)
				img = Resources.mobile_icon_landscape;
			else
				img = Resources.mobile_icon;

			toolStripDropDownButtonDevice.Image = img;
			// Only mobile items ("M" in the tag) get the rotated icon. Desktop items keep their
			// own.
			foreach (ToolStripDropDownItem dropdownItem in toolStripDropDownButtonDevice.DropDownItems)
			{
				List<string> lProperties = dropdownItem.Tag as List<string>;
				if (lProperties[DEVICETAGMODE] == "M")
				{
					dropdownItem.Image = img;
				}
			}
		}

		public bool PreFilterMessage(ref Message msg)
		{
			// The wheel message's LParam holds screen coordinates, x in the low 16 bits and y in
			// the high 16 bits.
			if (msg.Msg == WM_MOUSEWHEEL)
			{
				// WM_MOUSEWHEEL, find the control at screen position m.LParam
				Point pos = new Point(msg.LParam.ToInt32() & 0xffff, msg.LParam.ToInt32() >> 16);
				IntPtr hWnd = WindowFromPoint(pos);
				// The message is forwarded only when the window under the cursor differs from the
				// target and belongs to a control of this process. Returning true drops the
				// original, so the control under the mouse scrolls instead of the focused one.
				if (hWnd != IntPtr.Zero && hWnd != msg.HWnd && Control.FromHandle(hWnd) != null)
				{
					SendMessage(hWnd, msg.Msg, msg.WParam, msg.LParam);
					return true;
				}
			}
			return false;
		}

		private async void javaScriptEvalToolStripMenuItem_Click(object sender, EventArgs e)
		{
			await EvalJavascriptForm.ShowEvalJavascriptForm();
		}

		private void globalTransformationsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowGlobalTransforms();
		}

		public TabPage ShowGlobalTransforms()
		{
			Cursor.Current = Cursors.WaitCursor;

			// At most one Global Transformations tab exists. A second call only selects it.
			TabPage tabPage = GetTabByName("GlobalTransforms");
			if (tabPage != null)
			{
				tabControlMain.SelectedTab = tabPage;
				return tabPage;
			}

			FormWrapperUserControl formContainer = new FormWrapperUserControl();
			formContainer.Dock = DockStyle.Fill;

			// A new GlobalTransforms form replaces m_formGlobalTransforms, which the Deselecting
			// handler uses to prompt about unsaved changes.
			m_formGlobalTransforms = new GlobalTransforms();
			formContainer.EmbedForm(m_formGlobalTransforms);
			
			tabPage = new TabPage("Global Transformations");
			tabPage.Name = "GlobalTransforms";
			tabPage.Controls.Add(formContainer);
			tabControlMain.TabPages.Add(tabPage);

			//WindowSwitcher
			AddPageInWindowsMenuStrip(tabPage);

			tabControlMain.SelectedTab = tabPage;

			Cursor.Current = Cursors.Default;
			return tabPage;
		}

		public void CloseGlobalTransforms()
		{
			TabPage tabPage = GetTabByName("GlobalTransforms");
			if (tabPage != null)
			{
				CloseTab(tabPage, true, false);
			}
		}

		private TabPage GetTabByName(string sName)
		{
			foreach (TabPage tabPage in tabControlMain.TabPages)
			{
				if (tabPage.Name == sName)
				{
					return tabPage;
				}
			}

			return null;
		}

		public void SetTabChangedStatus(string sTabName, bool bChanged)
		{
			TabPage tabPage = GetTabByName(sTabName);
			if (tabPage == null)
				return;

			string sText = tabPage.Text;

			if (bChanged)
			{
				// The "*" is added once and removed once. "Settings" becomes "Settings*", stays so
				// on repeated true, and goes back to "Settings" on false.
				if (!sText.EndsWith("*"))
					sText = sText + "*";
			}
			else
			{
				if (sText.EndsWith("*"))
					sText = sText.Substring(0, sText.Length - 1);
			}

			tabPage.Text = sText;
		}

		private async void tabControlMain_Deselecting(object sender, TabControlCancelEventArgs e)
		{
			if (e.TabPage == null) return;

			TabPage tabPage = e.TabPage;

			if (tabPage.Name == "GlobalTransforms")
			{
				// During a session reload the save prompt is not shown.
				bool bPrompt = !m_bSessionIsReloading;

				if (m_formGlobalTransforms.PromptSavePendingChange(bPrompt, false) == DialogResult.Cancel)
				{
					e.Cancel = true;
				}

			}
			else if (tabPage.Name == "TabPageIdentities")
			{
				// GetIdentities is awaited first, and then its save-or-discard check is awaited.
				bool isSafeToLeave = await (await m_Forms.GetIdentities()).SaveOrDiscardChangedIdentity();
				if (!isSafeToLeave)
				{
					e.Cancel = true;
				}
			}
			else if (tabPage.Name == "GlobalRulesPageOptions")
			{
				// This uses the form stored by ShowGlobalRulesForPageOptions.
				bool isSafeToLeave = m_formPageOptionsGlobalRules.IsSafeToLeave();
				e.Cancel = !isSafeToLeave;
			}

		}

		private bool SelectTabByName(string sTabName)
		{
			TabPage tabPage = GetTabByName(sTabName);
			if (tabPage != null)
			{
				tabControlMain.SelectedTab = tabPage;
				return true;
			}

			return false;
		}

		private void OpenTab(string sTabName, string sTabText, Form TabForm)
		{
			Cursor.Current = Cursors.WaitCursor;

			if (SelectTabByName(sTabName))
			{
				return;
			}

			FormWrapperUserControl formContainer = new FormWrapperUserControl();
			formContainer.Dock = DockStyle.Fill;
			// The form is embedded before the page is made, so the container carries it when it
			// joins the page.
			formContainer.EmbedForm(TabForm);

			// The constructor's text is the name, and it is then replaced by the display text.
			TabPage tabPage = new TabPage(sTabName);
			tabPage.Name = sTabName;
			tabPage.Text = sTabText;
			// The page is sized by the tab control before the form joins it: under Mono a form
			// whose window is made while it has no width is never shown.
			tabControlMain.TabPages.Add(tabPage);
			tabPage.Controls.Add(formContainer);

			//WindowSwitcher
			AddPageInWindowsMenuStrip(tabPage);

			tabControlMain.SelectedTab = tabPage;

			Cursor.Current = Cursors.Default;
		}

		private bool CloseTabByName(string sTabName)
		{
			bool bResult = false;

			TabPage tabPage = GetTabByName(sTabName);
			if (tabPage == null)
				return bResult;

			// Can be closed.
			bResult = true;

			FormWrapperUserControl formContainer = null;
			if (tabPage.Controls.Count > 0)
			{
				// Only the first control is checked for the wrapper. A tab without one is removed
				// with no check.
				formContainer = tabPage.Controls[0] as FormWrapperUserControl;
			}
			if (formContainer != null)
			{
				// Allow force the embed form to close.
				formContainer.EmbeddedForm.DialogResult = DialogResult.Yes;

				// The focus leaves the embedded form first: under Mono, closing a form whose controls
				// still wait in the main form's validation chain throws.
				tabControlMain.Focus();

				// Check if embed form accepts to close.
				formContainer.EmbeddedForm.Close();

				// Cancel, or a form that stays visible after Close, means the form refused, so the
				// tab stays open.
				if (formContainer.EmbeddedForm.DialogResult == DialogResult.Cancel)
				{
					bResult = false;
				}
				else
				{
					// If the embedded form is visible after closing, the form cannot be closed. :-(
					bResult = !formContainer.EmbeddedForm.Visible;
				}
			}

			// Check if the embedded form wants to cancel.
			if (bResult == true)
			{
				//WindowSwitcher
				DeletePageInWindowsMenuStrip(tabPage);
				// The window switcher entry is removed before the page, so the two stay in step.
				tabControlMain.TabPages.Remove(tabPage);
			}

			return bResult;
		}

		private async void whatsNewToolStripMenuItem_Click(object sender, EventArgs e)
		{
			await ShowNewFeaturesDialog(true);
		}

		private void CMainForm_Activated(object sender, EventArgs e)
		{
			// While the new-features window is open, activating the main form hands focus back to
			// it.
			if (!m_NewFeaturesForm.IsDisposed && m_NewFeaturesForm.Visible)
			{
				m_NewFeaturesForm.Focus();
			}
		}


		public void RetriggerClosingEvent(FormClosingEventArgs e, bool bTabClosedOnly, string sTab)
		{
			// Acts only on a cancelled close event. It then closes either the named tab or the
			// whole form again.
			if (e.Cancel == true)
			{
				if (bTabClosedOnly)
				{
					CloseTabByName(sTab);
				}
				else
				{
					Close();
				}
			}
		}

		private void globalRulesForPageOptionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowGlobalRulesForPageOptions();
		}

		public TabPage ShowGlobalRulesForPageOptions()
		{
			Cursor.Current = Cursors.WaitCursor;

			// Works like ShowGlobalTransforms: one tab by name, and a new form stored in
			// m_formPageOptionsGlobalRules.
			TabPage tabPage = GetTabByName("GlobalRulesPageOptions");
			if (tabPage != null)
			{
				tabControlMain.SelectedTab = tabPage;
				return tabPage;
			}

			FormWrapperUserControl formContainer = new FormWrapperUserControl();
			formContainer.Dock = DockStyle.Fill;

			m_formPageOptionsGlobalRules = new PageOptionsGlobalRulesForm();
			formContainer.EmbedForm(m_formPageOptionsGlobalRules);

			tabPage = new TabPage("Global Rules for Page Options");
			tabPage.Name = "GlobalRulesPageOptions";
			tabPage.Controls.Add(formContainer);
			tabControlMain.TabPages.Add(tabPage);

			//WindowSwitcher
			AddPageInWindowsMenuStrip(tabPage);

			tabControlMain.SelectedTab = tabPage;

			Cursor.Current = Cursors.Default;
			return tabPage;
		}

		protected override void Dispose(bool disposing)
		{
			// Frees the designer's components container only on an explicit dispose, then lets the
			// base class free the window.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
