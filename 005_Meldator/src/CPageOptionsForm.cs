/*
 * Shows and edits the customizations attached to the page in the browser: custom HTML, custom
 * JavaScript, a set of transformations and page options. Each is kept separately for desktop ("D")
 * and mobile ("M"), chosen by CMainForm.Main.PageMode. A refresh fetches the page through
 * CPrestoWebBrowser.GetCurrentPageAsync. SyncUIWithState then sets the enable checkbox,
 * SetOptionsState sets attach/detach visibility and name texts, and HandleResponsive may disable
 * one branch. Names typed in the three DelayedTextBox fields reach Save after a delay and go to
 * the server through CPrestoConv.Instance; attach, detach, edit and enable actions end with a soft
 * refresh. The shared flag m_bProgrammaticNameChange marks writes made by code, so change handlers
 * skip saving.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Threading.Tasks;
using Meldator;
using Meldator.HelperClasses;
using WebViewManager;

namespace Meldator
{
	/// <summary>
	/// A close by the user only hides the form (see CPageOptionsForm_FormClosing), so one instance
	/// is kept and refreshed through InitializeContent rather than rebuilt.
	/// </summary>
	public class CPageOptionsForm : Form
	{
		public delegate void EditCurrentPage(object sender, EventArgs e);
		public delegate void SaveCurrentPage(byte[] uniqueKey, byte[] seqNumber, string title, string server);
		/// <summary>
		/// buttonDetachHtml_Click invokes ShowBrowserTabInMainForm after a successful detach, so
		/// the owner must assign it before that button can be used.
		/// </summary>
		public delegate void ShowBrowserTab();
		public ShowBrowserTab ShowBrowserTabInMainForm;
		/// <summary>
		/// True while code fills the name boxes or the checkbox; NameTextBox_TextChanged and
		/// checkBoxEnableCustomizations_CheckedChanged return at once while it is set, so a refresh
		/// does not trigger Save or a server call.
		/// </summary>
		private bool m_bProgrammaticNameChange;
		/// <summary>
		/// Trimmed names last shown or saved for each customization; Save sends a name only when
		/// the box differs from these, and SetOptionsState resets them on each refresh.
		/// </summary>
		private string m_sCurrentCustomJsName;
		private string m_sCurrentTransformationName;
		private string m_sCurrentCustomHTMLName;
		private System.ComponentModel.IContainer components;
		private ErrorProvider errorProvider1;
		private Label label2;
		private Label LabelDisplayFile;
		private Panel panel1;
		public Button buttonViewScreen;
		private Button buttonEditOptions;
		private Label label3;
		private TextBox textBoxPageOptions;
		private Label label5;
		private Button buttonAttachJavascript;
		private Label label8;
		private Button buttonEditJavascript;
		private Button buttonAttachHtml;
		public Button buttonDetachJavascript;
		private Label label9;
		private DelayedTextBox textBoxCustomJSName;
		private DelayedTextBox textBoxCustomHtmlName;
		private Button buttonEditHtml;
		private Button buttonAttachTransformation;
		public Button buttonDetachHtml;
		private Button buttonEditTransformation;
		public Button buttonDetachTransformation;
		private DelayedTextBox textBoxTransformationName;
		private Button buttonEditIdentities;
		private Button buttonExport;
		private CheckBox checkBoxEnableCustomizations;
		private Label labelEnableMobileCustomizations;
		private Label labelEnableDefaultCustomizations;
		private Panel panelDisplayFileChanged;
		private Label labelDisplayFileChanged;
		private LinkLabel linkIgnoreDisplayFileChange;
		private Label TableDetailsStartRowLabel;
		private Label WindowDetailsStartRowLabel;
		private Label label4;
		private Label label1;
		private Label TableDetailsStartColLabel;
		private Label WindowDetailsStartColLabel;
		private Label TableDetailsEndColLabel;
		private Label TableDetailsEndRowLabel;
		private Label WindowDetailsEndColLabel;
		private Label WindowDetailsEndRowLabel;
		private Label WindowDetailsStartRowValLabel;
		private Label WindowDetailsStartColValLabel;
		private Label WindowDetailsEndColValLabel;
		private Label WindowDetailsEndRowValLabel;
		private Label TableDetailsEndColValLabel;
		private Label TableDetailsStartColValLabel;
		private Label TableDetailsEndRowValLabel;
		private Label TableDetailsStartRowValLabel;

		/// <summary>
		/// Builds a new 23 by 23 size on every read; it is separate from the form's own MinimumSize
		/// of 260 by 379 set in InitializeComponent.
		/// </summary>
		public System.Drawing.Size MinimumRequestedSize { get { return new System.Drawing.Size(23, 23); } }

		public CPageOptionsForm(Form ParentForm)
		{
			this.InitializeComponent();
			this.m_sCurrentCustomJsName = string.Empty;
			this.m_sCurrentTransformationName = string.Empty;
			this.m_sCurrentCustomHTMLName = string.Empty;
			this.panelDisplayFileChanged.Visible = false;
			// Only the HTML name box gets the Ctrl key clipboard handling.
			textBoxCustomHtmlName.KeyUp += textBoxCustomHtmlName_KeyUp;
			// Subscribed through the static CMainForm.Main, so the main form must exist before
			// this form is constructed.
			CMainForm.Main.EndBrowserSession += new CMainForm.EndSessionHandler(this.EndBrowserSession);
			CMainForm.Main.ReloadBrowserSession += new CMainForm.ReloadSessionHandler(this.ReloadBrowserSession);
			CMainForm.Main.TabChanged += new CMainForm.TabChangeHandler(this.MainTabChanged);
			this.m_bProgrammaticNameChange = false;
			// Runs after InitializeComponent so the saved size and position apply to controls that
			// already exist.
			this.RestoreFormSetting();
		}

		/// <summary>
		/// Starts with every button and name box disabled; they are re-enabled only when a page is
		/// found and SyncUIWithState allows it. Layout stays suspended for the whole run and is
		/// resumed on both exits.
		/// </summary>
		public async Task InitializeContent()
		{
			this.SuspendLayout();
			this.SetTextState(false);
			this.SetButtonState(false);

			this.Enabled = true;

			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();

			// With no page, Export is disabled and any stored communication error is shown; the
			// other controls keep the disabled state set above.
			if (CurrentPage == null)
			{
				this.buttonExport.Enabled = false;
				string sLastCommErr = CPrestoConv.Instance.sLastCommError.Trim();
				if (sLastCommErr.Length > 0)
				{
					await MessageBoxAsync.Show(this.Handle, sLastCommErr, "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
				}
				this.ResumeLayout(true);
				return;
			}
			// SyncUIWithState also raises this flag and lowers it when it returns, so it is not
			// held during the display file and detail formatting below.
			m_bProgrammaticNameChange = true;

			// The customization XML for the active mode is parsed only to check that it is well
			// formed; the document is then discarded. A parse error is shown in a message box but
			// the refresh goes on.
			if ((CMainForm.Main.PageMode == "D" && CurrentPage.Options.PageCustomizations.Length > 0) ||
				(CMainForm.Main.PageMode == "M" && CurrentPage.Options.MobilePageCustomizations.Length > 0))
			{
				XmlDocument doc = new XmlDocument();

				try
				{
					if (CMainForm.Main.PageMode == "D")
						doc.LoadXml(CurrentPage.Options.PageCustomizations);
					else
						doc.LoadXml(CurrentPage.Options.MobilePageCustomizations);
				}
				catch (Exception ex)
				{
					await MessageBoxAsync.Show(this.Handle, ex.Message, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
				}
			}
			await this.SyncUIWithState();

			this.LabelDisplayFile.Text = CurrentPage.Options.DisplayFile;

			await this.FormatWindowDetails();
			await this.FormatTableDetails();

			m_bProgrammaticNameChange = false;
			this.ResumeLayout(true);
		}

		/// <summary>
		/// Resets the table labels to "None", then reads the page's TableDetails script variable.
		/// Only an empty string keeps that display; any other string is parsed with
		/// CPanelTableSettings.FromXml and its start row, end row, start column and end column are
		/// shown.
		/// </summary>
		private async Task FormatTableDetails()
		{
			CPanelTableSettings currentTableSettings = null;
			this.TableDetailsStartRowLabel.Text = "None";
			this.TableDetailsStartRowValLabel.Text = "";
			this.TableDetailsEndRowLabel.Text = "";
			this.TableDetailsEndRowValLabel.Text = "";
			this.TableDetailsStartColLabel.Text = "";
			this.TableDetailsStartColValLabel.Text = "";
			this.TableDetailsEndColLabel.Text = "";
			this.TableDetailsEndColValLabel.Text = "";
			string currentTableDetailsXml = await CPrestoWebBrowser.GetJsVariable("TableDetails") as string;
			if (currentTableDetailsXml != "")
			{
				currentTableSettings = CPanelTableSettings.FromXml(currentTableDetailsXml);
				this.TableDetailsStartRowLabel.Text = "Start Row: ";
				this.TableDetailsStartRowValLabel.Text = currentTableSettings.startrow.ToString();
				this.TableDetailsEndRowLabel.Text = "End Row: ";
				this.TableDetailsEndRowValLabel.Text = currentTableSettings.endrow.ToString();
				this.TableDetailsStartColLabel.Text = "Start Col: ";
				// The start column comes from CellOffsets[0], so the parsed settings need at least
				// one cell offset or this index throws.
				this.TableDetailsStartColValLabel.Text = currentTableSettings.CellOffsets[0].ToString();
				this.TableDetailsEndColLabel.Text = "End Col: ";
				this.TableDetailsEndColValLabel.Text = currentTableSettings.endcol.ToString();
			}
		}

		/// <summary>
		/// Works like FormatTableDetails on the WindowDetails variable, except that the start
		/// column is read from the startcol field.
		/// </summary>
		private async Task FormatWindowDetails()
		{
			CPanelWindowSettings currentWindowSettings = null;
			this.WindowDetailsStartRowLabel.Text = "None";
			this.WindowDetailsStartRowValLabel.Text = "";
			this.WindowDetailsEndRowLabel.Text = "";
			this.WindowDetailsEndRowValLabel.Text = "";
			this.WindowDetailsStartColLabel.Text = "";
			this.WindowDetailsStartColValLabel.Text = "";
			this.WindowDetailsEndColLabel.Text = "";
			this.WindowDetailsEndColValLabel.Text = "";
			string currentWindowDetailsXml = await CPrestoWebBrowser.GetJsVariable("WindowDetails") as string;
			if (currentWindowDetailsXml != "")
			{
				currentWindowSettings = CPanelWindowSettings.FromXml(currentWindowDetailsXml);
				this.WindowDetailsStartRowLabel.Text = "Start Row: ";
				this.WindowDetailsStartRowValLabel.Text = currentWindowSettings.startrow.ToString();
				this.WindowDetailsEndRowLabel.Text = "End Row: ";
				this.WindowDetailsEndRowValLabel.Text = currentWindowSettings.endrow.ToString();
				this.WindowDetailsStartColLabel.Text = "Start Col: ";
				this.WindowDetailsStartColValLabel.Text = currentWindowSettings.startcol.ToString();
				this.WindowDetailsEndColLabel.Text = "End Col: ";
				this.WindowDetailsEndColValLabel.Text = currentWindowSettings.endcol.ToString();
			}
		}

		private async Task SyncUIWithState()
		{
			// Raised first so that setting checkBoxEnableCustomizations.Checked below does not
			// send a state change to the server.
			m_bProgrammaticNameChange = true;
			this.errorProvider1.Clear();
			this.checkBoxEnableCustomizations.Enabled = true;
			bool bCustomizationsEnabled = false;
			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (CurrentPage != null)
			{
				if (this.GetScreenType() == "D")
				{
					this.labelEnableDefaultCustomizations.Visible = true;
					this.labelEnableMobileCustomizations.Visible = false;

					// A desktop page with no HTML, no JavaScript, no transformation and empty page
					// customizations counts as enabled, and the checkbox is locked so it shows
					// checked but cannot be cleared; otherwise bEnabled decides.
					if (CurrentPage.Options.nHtmlId == 0 && CurrentPage.Options.nJsId == 0 && CurrentPage.Options.nTransformationId == 0 && CurrentPage.Options.PageCustomizations == string.Empty)
					{
						bCustomizationsEnabled = true;
						this.checkBoxEnableCustomizations.Enabled = false;
					}
					else if (CurrentPage.Options.bEnabled)
					{
						bCustomizationsEnabled = true;
					}
				}
				else if (this.GetScreenType() == "M")
				{
					this.labelEnableDefaultCustomizations.Visible = false;
					this.labelEnableMobileCustomizations.Visible = true;
					bCustomizationsEnabled = CurrentPage.Options.bMobileEnabled;
				}
			}
			// When enabled, the buttons are turned on before SetOptionsState, so HandleResponsive
			// inside it can still disable one branch. When disabled, SetOptionsState runs first to
			// fill names and visibility, then buttons and name boxes are switched off. This
			// matters because SetOptionsState enables name boxes for attached items.
			if (bCustomizationsEnabled)
			{
				this.checkBoxEnableCustomizations.Checked = true;
				this.SetButtonState(true);
				await this.SetOptionsState();
			}
			else
			{
				this.checkBoxEnableCustomizations.Checked = false;
				await this.SetOptionsState();
				this.SetButtonState(false);
				this.SetTextState(false);
			}
			// Runs last because the display file banner depends on the checkbox state just set.
			await this.SyncDisplayFileState();
			m_bProgrammaticNameChange = false;
		}

		/// <summary>
		/// A customization id of 0 for the current mode means none is attached: Attach shows, the
		/// name box gets a placeholder and the edit button reads Create. A nonzero id shows Detach,
		/// loads the stored description (with an "*Unnamed" placeholder when empty) and enables the
		/// name box.
		/// </summary>
		public async Task SetOptionsState()
		{
			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (CurrentPage == null)
			{
				return;
			}
			if ((this.GetScreenType() == "D" && CurrentPage.Options.nHtmlId == 0) ||
				(this.GetScreenType() == "M" && CurrentPage.Options.nMobileHtmlId == 0))
			{
				this.buttonAttachHtml.Visible = true;
				this.buttonDetachHtml.Visible = false;
				this.textBoxCustomHtmlName.Text = "No Custom HTML";
				this.buttonEditHtml.Text = "Create";
			}
			else
			{
				this.buttonAttachHtml.Visible = false;
				this.buttonDetachHtml.Visible = true;
				this.buttonEditHtml.Text = "Edit";
				if (this.GetScreenType() == "D")
					this.textBoxCustomHtmlName.Text = CurrentPage.Options.sHtmlDescription;
				else if (this.GetScreenType() == "M")
					this.textBoxCustomHtmlName.Text = CurrentPage.Options.sMobileHtmlDescription;
				if (this.textBoxCustomHtmlName.Text == string.Empty)
					this.textBoxCustomHtmlName.Text = "*Unnamed Custom HTML";
				this.textBoxCustomHtmlName.Enabled = true;
			}
			// This test is written for a nonzero id, so its two branches are in the opposite order
			// from the HTML and transformation blocks.
			if ((this.GetScreenType() == "D" && CurrentPage.Options.nJsId != 0) ||
				(this.GetScreenType() == "M" && CurrentPage.Options.nMobileJsId != 0))
			{
				this.buttonAttachJavascript.Visible = false;
				this.buttonDetachJavascript.Visible = true;
				this.buttonEditJavascript.Text = "Edit";
				if (this.GetScreenType() == "D")
					this.textBoxCustomJSName.Text = CurrentPage.Options.sJsDescription;
				else if (this.GetScreenType() == "M")
					this.textBoxCustomJSName.Text = CurrentPage.Options.sMobileJsDescription;
				if (this.textBoxCustomJSName.Text == string.Empty)
					this.textBoxCustomJSName.Text = "*Unnamed Custom JavaScript";
				this.textBoxCustomJSName.Enabled = true;
			}
			else
			{
				this.buttonAttachJavascript.Visible = true;
				this.buttonDetachJavascript.Visible = false;
				this.textBoxCustomJSName.Text = "No Custom JavaScript";
				this.buttonEditJavascript.Text = "Create";
			}

			if ((this.GetScreenType() == "D" && CurrentPage.Options.nTransformationId == 0) ||
				(this.GetScreenType() == "M" && CurrentPage.Options.nMobileTransformationId == 0))
			{
				this.buttonAttachTransformation.Visible = true;
				this.buttonDetachTransformation.Visible = false;
				this.textBoxTransformationName.Text = "No Transformations";
				// With no transformation the button reads Open rather than Create;
				// buttonEditTransformation_Click opens the visual editor either way.
				this.buttonEditTransformation.Text = "Open";
			}
			else
			{
				this.buttonAttachTransformation.Visible = false;
				this.buttonDetachTransformation.Visible = true;
				if (this.GetScreenType() == "D")
					this.textBoxTransformationName.Text = CurrentPage.Options.sTransformationDescription;
				else if (this.GetScreenType() == "M")
					this.textBoxTransformationName.Text = CurrentPage.Options.sMobileTransformationDescription;
				if (this.textBoxTransformationName.Text == "")
					this.textBoxTransformationName.Text = "*Unnamed Transformation*";
				this.textBoxTransformationName.Enabled = true;
			}

			// Runs after the visibility and text changes so that the Enabled changes it makes are
			// applied on top of them.
			await HandleResponsive();

			// Page options count as present when the mode's customization XML is non-empty and
			// lacks the exact text <enablecustomizations>N</enablecustomizations>. For example, an
			// empty string or XML holding that element gives "No Page Options".
			bool bHasPageOptions = false;
			if (this.GetScreenType() == "D" && CurrentPage.Options.PageCustomizations != string.Empty)
				bHasPageOptions = !CurrentPage.Options.PageCustomizations.Contains("<enablecustomizations>N</enablecustomizations>");
			else if (this.GetScreenType() == "M" && CurrentPage.Options.MobilePageCustomizations != string.Empty)
				bHasPageOptions = !CurrentPage.Options.MobilePageCustomizations.Contains("<enablecustomizations>N</enablecustomizations>");
			if (bHasPageOptions)
				this.textBoxPageOptions.Text = "Has Page Options";
			else
				this.textBoxPageOptions.Text = "No Page Options";

			// The shown texts, placeholders such as "No Custom JavaScript" included, become the
			// baseline Save compares against, so a refresh on its own never counts as a rename.
			this.m_sCurrentCustomJsName = this.textBoxCustomJSName.Text.Trim();
			this.m_sCurrentTransformationName = this.textBoxTransformationName.Text.Trim();
			this.m_sCurrentCustomHTMLName = this.textBoxCustomHtmlName.Text.Trim();
		}

		/// <summary>
		/// Covers only the three name boxes; the page options box stays disabled as set in
		/// InitializeComponent.
		/// </summary>
		public void SetTextState(bool bEnabled)
		{
			this.textBoxCustomHtmlName.Enabled = bEnabled;
			this.textBoxCustomJSName.Enabled = bEnabled;
			this.textBoxTransformationName.Enabled = bEnabled;
		}

		/// <summary>
		/// Sets Enabled on all attach, detach and edit buttons plus the page options Edit button.
		/// Visibility is left to SetOptionsState, and the Export, Screen and Identities buttons are
		/// not touched.
		/// </summary>
		public void SetButtonState(bool bEnabled)
		{
			this.buttonAttachHtml.Enabled = bEnabled;
			this.buttonAttachJavascript.Enabled = bEnabled;
			this.buttonAttachTransformation.Enabled = bEnabled;

			this.buttonDetachHtml.Enabled = bEnabled;
			this.buttonDetachJavascript.Enabled = bEnabled;
			this.buttonDetachTransformation.Enabled = bEnabled;

			this.buttonEditHtml.Enabled = bEnabled;
			this.buttonEditJavascript.Enabled = bEnabled;
			this.buttonEditTransformation.Enabled = bEnabled;

			this.buttonEditOptions.Enabled = bEnabled;
		}

		public void SetConfig(string config)
		{
		}


		/// <summary>
		/// Reads PageMode from the main form on each call; the code here treats "D" as desktop and
		/// "M" as mobile.
		/// </summary>
		public string GetScreenType()
		{
			return CMainForm.Main.PageMode;
		}

		/// <summary>
		/// The banner is hidden first and stays hidden while customizations are off. Otherwise it
		/// shows only when the IsDisplayFileChanged page script returns a value whose string form
		/// is "1".
		/// </summary>
		private async Task SyncDisplayFileState()
		{
			this.panelDisplayFileChanged.Visible = false;
			if (!this.checkBoxEnableCustomizations.Checked)
			{
				return;
			}
			object val = await CPrestoWebBrowser.InvokePrestoScript("IsDisplayFileChanged");

			if (val != null && val.ToString() == "1")
				this.panelDisplayFileChanged.Visible = true;
		}

		/// <summary>
		/// Placement is saved on every close. A close started by the user is cancelled and turned
		/// into Hide, so the instance and its event subscriptions survive; other close reasons let
		/// the form close.
		/// </summary>
		private void CPageOptionsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.SaveFormSetting();
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
		}

		private void SaveFormSetting()
		{
			// SaveFormSetting and RestoreFormSetting must use the same key string, or saved
			// placement will not be found on the next start.
			string regPath = "HKEY_CURRENT_USER\\Software\\ExampleVendor\\Presto\\pageoptionsform";
			CUtilityApi.SaveFormSetting(this, regPath);
		}

		private void RestoreFormSetting()
		{
			string regPath = "HKEY_CURRENT_USER\\Software\\ExampleVendor\\Presto\\pageoptionsform";
			CUtilityApi.RestoreFormSetting(this, regPath, false);
		}

		/// <summary>
		/// Handles the main form's session events: the whole form is disabled while the browser
		/// session is ended and enabled again on reload.
		/// </summary>
		private void EndBrowserSession()
		{
			this.Enabled = false;
		}

		private void ReloadBrowserSession()
		{
			this.Enabled = true;
		}

		/// <summary>
		/// Only a tab named exactly "Active Page" enables the three edit buttons and Export.
		/// HandleResponsive may then disable the HTML or transformation edit button again.
		/// </summary>
		private async void MainTabChanged(string sTabName)
		{
			bool bIsActivePage = sTabName.Equals("Active Page");

			this.buttonEditHtml.Enabled = bIsActivePage;
			this.buttonEditJavascript.Enabled = bIsActivePage;
			this.buttonEditTransformation.Enabled = bIsActivePage;
			this.buttonExport.Enabled = bIsActivePage;
			await HandleResponsive();
		}

		/// <summary>
		/// Inserts the new element right after the root's first child, so each later call lands in
		/// second place and pushes earlier ones down. For example, root
		/// &lt;a&gt;&lt;x/&gt;&lt;/a&gt; plus b then c gives
		/// &lt;a&gt;&lt;x/&gt;&lt;c/&gt;&lt;b/&gt;&lt;/a&gt;. The document needs a root element.
		/// </summary>
		private void AddPanelOption(XmlDocument document, string configOption, string optionDefault)
		{
			XmlElement element = document.CreateElement(configOption);

			element.InnerText = optionDefault;

			document.DocumentElement.InsertAfter(element, document.DocumentElement.FirstChild);
		}

		private void checkBoxCustomize_Clicked(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Builds an environment configuration and shows its LastError when one is set.
		/// </summary>
		private void ResetCurrentConfigToEnvDefaults()
		{
			CEnvConfiguration EnvConfig = new CEnvConfiguration(null);

			if (EnvConfig.LastError != string.Empty)
			{
				MessageBox.Show(EnvConfig.LastError, "Presto");
				return;
			}
		}

		/// <summary>
		/// Removes the HTML customization for the current mode on the server. A negative result
		/// counts as failure and stops before the tab switch and refresh. On success the main form
		/// shows its browser tab, then the panel is soft refreshed.
		/// </summary>
		private async void buttonDetachHtml_Click(object sender, EventArgs e)
		{
			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (CurrentPage == null)
			{
				await MessageBoxAsync.Show(this.Handle, "Error getting page details. The browser was not available.", "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
				return;
			}
			CPageID PageID = CurrentPage.PageID;
			// A missing PageID ends the click silently, without a message.
			if (PageID == null)
			{
				return;
			}
			int nCustId = 0;
			if (this.GetScreenType() == "D")
				nCustId = CurrentPage.Options.nHtmlId;
			else
				nCustId = CurrentPage.Options.nMobileHtmlId;
			if (CPrestoConv.Instance.RemoveCustomization(ECustomizationType.Html, nCustId, PageID, this.GetScreenType()) < 0)
			{
				await MessageBoxAsync.Show(this.Handle, "The server failed to remove the custom HTML!", "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
				return;
			}

			this.ShowBrowserTabInMainForm.Invoke();
			await CMainForm.Main.SoftRefreshPanel();
		}

		/// <summary>
		/// Customizations are switched on first when they are off, so editing always happens with
		/// them enabled for this mode. If the editor reports success, Detach replaces Attach at
		/// once, before any refresh.
		/// </summary>
		private async void buttonEditJavascript_Click(object sender, EventArgs e)
		{
			await this.SetCustomizationState();
			if (await CMainForm.Main.EditPageJS(this.GetScreenType()))
			{
				this.buttonDetachJavascript.Visible = true;
				this.buttonAttachJavascript.Visible = false;
			}
		}

		/// <summary>
		/// Sends "1" for the current mode only when that mode's enabled flag is off or no page was
		/// found; with no page, a null PageID is passed. For a mode other than D or M nothing is
		/// sent.
		/// </summary>
		public async Task SetCustomizationState()
		{
			CPrestoPanel currentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			if ((this.GetScreenType() == "D" && (currentPage == null || !currentPage.Options.bEnabled)) ||
				(this.GetScreenType() == "M" && (currentPage == null || !currentPage.Options.bMobileEnabled)))
				CPrestoConv.Instance.SetCustomizationState(currentPage?.PageID, "1", this.GetScreenType());
		}

		/// <summary>
		/// Removal is handed to the main form for the current mode; no refresh is started here.
		/// </summary>
		private async void buttonDetachJavascript_Click(object sender, EventArgs e)
		{
			await CMainForm.Main.RemovePageJS(this.GetScreenType());
		}

		/// <summary>
		/// The soft refresh runs only when the reset call returns true; with no page, a null PageID
		/// is passed.
		/// </summary>
		public async Task ResetPanelOptions()
		{
			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (CPrestoConv.Instance.ResetPanelOption(CurrentPage?.PageID))
			{
				await CMainForm.Main.SoftRefreshPanel();
			}
		}

		/// <summary>
		/// Serializes the config with PanelConfigManager and passes that XML as the single argument
		/// of the PreviewPnlOptChanges page script.
		/// </summary>
		private async Task ShowPreview(CPanelConfig PreviewConfig)
		{
			object[] param = new object[] { PanelConfigManager.XmlFromConfig(PreviewConfig) };
			await CPrestoWebBrowser.InvokePrestoScript("PreviewPnlOptChanges", param);
		}

		/// <summary>
		/// Shows the script's result only when it is a non-empty string; other results show
		/// nothing.
		/// </summary>
		private async Task RunScript(string functionName)
		{
			string sResult = await CPrestoWebBrowser.InvokePrestoScript(functionName) as string;
			if (sResult != null && sResult.Length > 0)
			{
				await MessageBoxAsync.Show(this.Handle, sResult, "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
			}
		}

		private async void buttonSave_Click(object sender, EventArgs e)
		{
			await this.Save();
		}

		/// <summary>
		/// Handles the three name boxes in turn: HTML, JavaScript, then transformation. Each is
		/// sent only when its box is enabled and its trimmed text differs from the remembered name.
		/// Success stores the new description on the page for the current mode and updates the
		/// remembered name. Server codes EXIST and RENAM mark the box; any other failure is shown
		/// in a message box.
		/// </summary>
		private async Task Save()
		{
			bool bIsNameChanged = false;
			string sScreenType = this.GetScreenType();
			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();

			if (CurrentPage == null)
			{
				await MessageBoxAsync.Show(this.Handle, "Error getting panel data. Browser unavailable.", "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
				return;
			}

			if (this.textBoxCustomHtmlName.Enabled && this.textBoxCustomHtmlName.Text.Trim() != this.m_sCurrentCustomHTMLName)
			{
				// Clears earlier marks from every box, and only in the HTML block, before any of
				// the three checks.
				this.errorProvider1.Clear();

				if (this.textBoxCustomHtmlName.Text.Trim() == "")
				{
					await MessageBoxAsync.Show(this.Handle, "Please provide a description for this custom HTML", "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
					this.textBoxCustomHtmlName.Focus();
				}

				// Example: in desktop mode with the HTML name changed to " Banner ", "Banner" is
				// sent with nHtmlId; on success sHtmlDescription and m_sCurrentCustomHTMLName both
				// become "Banner".
				string htmlDescription = this.textBoxCustomHtmlName.Text.Trim();
				int nCustomizationId = 0;
				if (sScreenType == "D")
					nCustomizationId = CurrentPage.Options.nHtmlId;
				else if (sScreenType == "M")
					nCustomizationId = CurrentPage.Options.nMobileHtmlId;
				if (CPrestoConv.Instance.UpdatePageDescription(nCustomizationId, htmlDescription))
				{
					if (sScreenType == "D")
						CurrentPage.Options.sHtmlDescription = htmlDescription;
					else if (sScreenType == "M")
						CurrentPage.Options.sMobileHtmlDescription = htmlDescription;
					this.m_sCurrentCustomHTMLName = htmlDescription;
					bIsNameChanged = true;
				}
				else if (CPrestoConv.Instance.sLastCommError == "EXIST")
					this.errorProvider1.SetError(this.textBoxCustomHtmlName, "Another customization with this name already exists");
				else if (CPrestoConv.Instance.sLastCommError == "RENAM")
					this.errorProvider1.SetError(this.textBoxCustomHtmlName, "Unable to rename customization file");
				else
				{
					await MessageBoxAsync.Show(this.Handle, "Error updating custom HTML description.  Message: " + CPrestoConv.Instance.sLastCommError, "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
				}
			}

			// Same steps as the HTML block, using the JavaScript ids, UpdateScreenJSDesc and the
			// JavaScript description fields.
			if (this.textBoxCustomJSName.Enabled && this.textBoxCustomJSName.Text.Trim() != this.m_sCurrentCustomJsName)
			{
				if (this.textBoxCustomJSName.Text.Trim() == "")
				{
					await MessageBoxAsync.Show(this.Handle, "Please provide a description for this custom JavaScript", "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
					this.textBoxCustomJSName.Focus();
				}

				string jsDescription = this.textBoxCustomJSName.Text.Trim();
				int nCustomizationId = 0;
				if (sScreenType == "D")
					nCustomizationId = CurrentPage.Options.nJsId;
				else if (sScreenType == "M")
					nCustomizationId = CurrentPage.Options.nMobileJsId;
				if (CPrestoConv.Instance.UpdateScreenJSDesc(nCustomizationId, jsDescription))
				{
					if (sScreenType == "D")
						CurrentPage.Options.sJsDescription = jsDescription;
					else if (sScreenType == "M")
						CurrentPage.Options.sMobileJsDescription = jsDescription;
					this.m_sCurrentCustomJsName = jsDescription;
					bIsNameChanged = true;
				}
				else if (CPrestoConv.Instance.sLastCommError == "EXIST")
					this.errorProvider1.SetError(this.textBoxCustomJSName, "Another customization with this name already exists");
				else if (CPrestoConv.Instance.sLastCommError == "RENAM")
					this.errorProvider1.SetError(this.textBoxCustomJSName, "Unable to rename customization file");
				else
				{
					await MessageBoxAsync.Show(this.Handle, "Error updating custom JavaScript description.  Message: " + CPrestoConv.Instance.sLastCommError, "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
				}
			}

			// Same steps again for the transformation ids, using UpdateTransformationDetails.
			if (this.textBoxTransformationName.Enabled && this.textBoxTransformationName.Text.Trim() != this.m_sCurrentTransformationName)
			{
				if (this.textBoxTransformationName.Text.Trim() == "")
				{
					await MessageBoxAsync.Show(this.Handle, "Please provide a description for this set of transformations", "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
					this.textBoxTransformationName.Focus();
				}

				string TransformationDetails = this.textBoxTransformationName.Text.Trim();
				int nCustomizationId = 0;
				if (sScreenType == "D")
					nCustomizationId = CurrentPage.Options.nTransformationId;
				else if (sScreenType == "M")
					nCustomizationId = CurrentPage.Options.nMobileTransformationId;
				if (CPrestoConv.Instance.UpdateTransformationDetails(nCustomizationId, TransformationDetails))
				{
					if (sScreenType == "D")
						CurrentPage.Options.sTransformationDescription = TransformationDetails;
					else if (sScreenType == "M")
						CurrentPage.Options.sMobileTransformationDescription = TransformationDetails;
					this.m_sCurrentTransformationName = TransformationDetails;
					bIsNameChanged = true;
				}
				else if (CPrestoConv.Instance.sLastCommError == "EXIST")
					this.errorProvider1.SetError(this.textBoxTransformationName, "Another customization with this name already exists");
				else if (CPrestoConv.Instance.sLastCommError == "RENAM")
					this.errorProvider1.SetError(this.textBoxTransformationName, "Unable to rename customization file");
				else
				{
					await MessageBoxAsync.Show(this.Handle, "Error updating transformations description.  Message: " + CPrestoConv.Instance.sLastCommError, "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
				}
			}

			// The page object is stored back whether or not a rename succeeded. Tab titles are
			// refreshed and customization UIs flagged for reload only when at least one rename
			// did.
			CPrestoWebBrowser.SetCurrentPage(CurrentPage);
			if (bIsNameChanged)
			{
				await CMainForm.Main.UpdateReferencedTabTitles();
				CMainForm.Main.CustomizationUIsReloadNeeded = true;
			}
		}

		/// <summary>
		/// Runs Save and then a soft refresh, skipping both when there is no current page.
		/// </summary>
		private async void saveCurrentSetting(object sender, EventArgs e)
		{
			if (await CPrestoWebBrowser.GetCurrentPageAsync() == null)
			{
				return;
			}
			await this.Save();
			await CMainForm.Main.SoftRefreshPanel();
		}

		/// <summary>
		/// Wired to buttonEditHtml, so both Create and Edit go through CreateEditCustomHtml for the
		/// current mode; success swaps Attach for Detach at once.
		/// </summary>
		private async void buttonAddHtml_Click(object sender, EventArgs e)
		{
			await this.SetCustomizationState();
			if (await CMainForm.Main.CreateEditCustomHtml(this.GetScreenType()))
			{
				this.buttonDetachHtml.Visible = true;
				this.buttonAttachHtml.Visible = false;
			}
		}

		/// <summary>
		/// On key up with Ctrl held, V, C, A and X call the box's own paste, copy, select-all and
		/// cut; other keys are ignored.
		/// </summary>
		private void textBoxCustomHtmlName_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Control)
			{
				switch (e.KeyCode)
				{
					case Keys.V:
						textBoxCustomHtmlName.Paste();
						break;
					case Keys.C:
						textBoxCustomHtmlName.Copy();
						break;
					case Keys.A:
						textBoxCustomHtmlName.SelectAll();
						break;
					case Keys.X:
						textBoxCustomHtmlName.Cut();
						break;
				}
			}
		}

		/// <summary>
		/// Customizations are switched on if needed, then the attach dialog opens for this page,
		/// its options, the current mode and the JavaScript type; no refresh follows here.
		/// </summary>
		private async void buttonAttachJavascript_Click(object sender, EventArgs e)
		{
			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (CurrentPage == null)
				return;
			await this.SetCustomizationState();
			await DialogExt.ShowDialogAsync(new CAttachCustomizationForm(CurrentPage.PageID, CurrentPage.Options, this.GetScreenType(), ECustomizationType.Javascript));
		}

		/// <summary>
		/// Same as buttonAttachJavascript_Click with the HTML type.
		/// </summary>
		private async void buttonAttachHtml_Click(object sender, EventArgs e)
		{
			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (CurrentPage == null)
				return;
			await this.SetCustomizationState();
			await DialogExt.ShowDialogAsync(new CAttachCustomizationForm(CurrentPage.PageID, CurrentPage.Options, GetScreenType(), ECustomizationType.Html));
		}

		/// <summary>
		/// Same as buttonAttachJavascript_Click with the transformation type.
		/// </summary>
		private async void buttonAttachTransformation_Click(object sender, EventArgs e)
		{
			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (CurrentPage == null)
				return;
			await this.SetCustomizationState();
			await DialogExt.ShowDialogAsync(new CAttachCustomizationForm(CurrentPage.PageID, CurrentPage.Options, GetScreenType(),
				ECustomizationType.Transformation));
		}

		/// <summary>
		/// Switches to the visual editor and restores the form, toolbars and cursor. It then
		/// removes itself from WebPageLoaded, so each subscription fires once; a new delegate for
		/// the same method matches the one that was added.
		/// </summary>
		private async void WebPageLoaded_SwitchToVE()
		{
			await CMainForm.Main.SwitchToVisualEditor();
			FormProvider.Instance.ElementProperties.ShowElementProperties();
			this.Enabled = true;
			CMainForm.Main.EnableVEToolbars(true);
			CMainForm.Main.Cursor = Cursors.Default;
			CMainForm.Main.WebPageLoaded -= new CMainForm.WebPageLoadedHandler(WebPageLoaded_SwitchToVE);
		}

		/// <summary>
		/// Opens the visual editor with element properties; unlike buttonEditOptions_Click, it does
		/// not switch customizations on first.
		/// </summary>
		private async void buttonEditTransformation_Click(object sender, EventArgs e)
		{
			await CMainForm.Main.SwitchToVisualEditor();
			FormProvider.Instance.ElementProperties.ShowElementProperties();
		}

		/// <summary>
		/// Same flow as buttonDetachHtml_Click, using the transformation id, but with no switch to
		/// the browser tab. Here the id is read before the PageID null check.
		/// </summary>
		private async void buttonDetachTransformation_Click(object sender, EventArgs e)
		{
			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (CurrentPage == null)
			{
				await MessageBoxAsync.Show(this.Handle, "Error getting page details. The browser was unavailable.", "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
				return;
			}
			CPageID pageID = CurrentPage.PageID;
			int nCustId = 0;
			if (this.GetScreenType() == "D")
				nCustId = CurrentPage.Options.nTransformationId;
			else
				nCustId = CurrentPage.Options.nMobileTransformationId;

			if (pageID == null)
			{
				return;
			}
			if (CPrestoConv.Instance.RemoveCustomization(ECustomizationType.Transformation, nCustId, pageID, this.GetScreenType()) < 0)
			{
				await MessageBoxAsync.Show(this.Handle, "The server failed to remove the transformation from the page!", "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
				return;
			}
			await CMainForm.Main.SoftRefreshPanel();
		}

		private async void buttonReset_Click(object sender, EventArgs e)
		{
			await this.ResetPanelOptions();
		}

		/// <summary>
		/// Shared by the three DelayedTextBox controls through DelayedTextChanged, which fires
		/// after the 500 timeout set in InitializeComponent. It is ignored while the flag is set
		/// and saves only when none of the three boxes is blank.
		/// </summary>
		private async void NameTextBox_TextChanged(object sender, EventArgs e)
		{
			if (m_bProgrammaticNameChange)
				return;
			if (this.ValidateOptions())
				await this.Save();
		}

		/// <summary>
		/// Checks every box even after one fails, so each blank box is marked in one pass. TrimEnd
		/// makes a name of only spaces count as blank, while leading spaces followed by text pass.
		/// </summary>
		private bool ValidateOptions()
		{
			bool bIsDataValid = true;

			if (this.textBoxCustomHtmlName.Text.TrimEnd() == string.Empty)
			{
				UiHelpers.FlagBlankName(this.errorProvider1, this.textBoxCustomHtmlName);
				bIsDataValid = false;
			}
			else
			{
				UiHelpers.ClearError(this.errorProvider1, this.textBoxCustomHtmlName);
			}

			if (this.textBoxCustomJSName.Text.TrimEnd() == string.Empty)
			{
				UiHelpers.FlagBlankName(this.errorProvider1, this.textBoxCustomJSName);
				bIsDataValid = false;
			}
			else
			{
				UiHelpers.ClearError(this.errorProvider1, this.textBoxCustomJSName);
			}

			if (this.textBoxTransformationName.Text.TrimEnd() == string.Empty)
			{
				UiHelpers.FlagBlankName(this.errorProvider1, this.textBoxTransformationName);
				bIsDataValid = false;
			}
			else
			{
				UiHelpers.ClearError(this.errorProvider1, this.textBoxTransformationName);
			}

			return bIsDataValid;
		}

		/// <summary>
		/// Switches customizations on if needed, opens the visual editor and shows page properties
		/// rather than element properties.
		/// </summary>
		private async void buttonEditOptions_Click(object sender, EventArgs e)
		{
			await this.SetCustomizationState();
			await CMainForm.Main.SwitchToVisualEditor();
			FormProvider.Instance.ElementProperties.ShowPageProperties();
		}

		/// <summary>
		/// Refuses when the connection status is INACTIVE or no page is available. Otherwise it
		/// exports a list holding only this page's id, with empty query and macro lists and the
		/// page description.
		/// </summary>
		public async Task ExportCurrentPage()
		{
			if (CPrestoConv.Instance.Status == EPrestoConvStatus.INACTIVE)
			{
				string message = "No active connection found. Unable to export page.";
				await MessageBoxAsync.Show(this.Handle, message, "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
				return;
			}

			CPrestoPanel CurrentPanel = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (CurrentPanel == null)
			{
				await MessageBoxAsync.Show(this.Handle, "Error getting page details. The browser was unavailable.", "Presto", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
				return;
			}
			List<CPageID> currentPage = new List<CPageID>() { CurrentPanel.PageID };

			this.Cursor = Cursors.WaitCursor;

			List<string> Queries = new List<string>();
			List<string> Macros = new List<string>();

			CMainForm.Main.Export(currentPage, Queries, Macros, CurrentPanel.Options.PageDescription);

			this.Cursor = Cursors.WaitCursor;
			this.Cursor = Cursors.Default;
		}

		private async void buttonExport_Click(object sender, EventArgs e)
		{
			await this.ExportCurrentPage();
		}

		/// <summary>
		/// A user toggle sends "1" or "0" for the current mode, then soft refreshes. The box is
		/// disabled during the awaits so a second click cannot start another request, and is
		/// enabled again at the end.
		/// </summary>
		private async void checkBoxEnableCustomizations_CheckedChanged(object sender, EventArgs e)
		{
			if (m_bProgrammaticNameChange)
				return;
			this.checkBoxEnableCustomizations.Enabled = false;
			string sEnable;
			if (this.checkBoxEnableCustomizations.Checked)
				sEnable = "1";
			else
				sEnable = "0";
			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			CPrestoConv.Instance.SetCustomizationState(CurrentPage?.PageID, sEnable, this.GetScreenType());
			await CMainForm.Main.SoftRefreshPanel();
			this.checkBoxEnableCustomizations.Enabled = true;
		}

		/// <summary>
		/// Does nothing when there is no page or the page's IsOa flag is set; otherwise it opens
		/// the screen tab.
		/// </summary>
		private async void buttonViewScreen_Click(object sender, EventArgs e)
		{
			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (CurrentPage == null || CurrentPage.Options.IsOa)
			{
				return;
			}
			await CMainForm.Main.OpenScreenTab();
		}

		private async void buttonEditIdentities_Click(object sender, EventArgs e)
		{
			await CMainForm.Main.ShowIdentitiesEditor();
		}

		/// <summary>
		/// SetOnOA disables the Screen and Identities buttons and SetOffOA enables them;
		/// SetButtonState leaves these two alone.
		/// </summary>
		internal void SetOnOA()
		{
			buttonViewScreen.Enabled = false;
			buttonEditIdentities.Enabled = false;
		}

		internal void SetOffOA()
		{
			buttonViewScreen.Enabled = true;
			buttonEditIdentities.Enabled = true;
		}

		/// <summary>
		/// Acts only when the connection is ACTIVE, no loading timeout is flagged, a page exists
		/// and the display mode is "responsive". HTML attached without a transformation disables
		/// the transformation controls and the page options Edit button. A transformation without
		/// HTML disables the HTML buttons. With both or neither attached nothing changes. Because
		/// it only disables, callers must enable first.
		/// </summary>
		private async Task HandleResponsive()
		{
			if (CPrestoConv.Instance.Status != EPrestoConvStatus.ACTIVE)
				return;
			if (CMainForm.Main.m_LoadingTimeOut)
				return;
			CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
			if (CurrentPage == null)
				return;

			if (await CMainForm.Main.GetDisplayMode() != "responsive")
				return;

			int nHtmlId = CurrentPage.Options.nHtmlId;
			int nTransformId = CurrentPage.Options.nTransformationId;

			// override if we're in mobile mode
			if (CMainForm.Main.PageMode == "M")
			{
				nHtmlId = CurrentPage.Options.nMobileHtmlId;
				nTransformId = CurrentPage.Options.nMobileTransformationId;
			}

			if (nHtmlId != 0 && nTransformId == 0)
			{
				this.buttonAttachTransformation.Enabled = false;
				this.buttonDetachTransformation.Enabled = false;
				this.buttonEditTransformation.Enabled = false;
				this.textBoxTransformationName.Enabled = false;
				this.buttonEditOptions.Enabled = false;
			}
			else if (nTransformId != 0 && nHtmlId == 0)
			{
				this.buttonEditHtml.Enabled = false;
				this.buttonAttachHtml.Enabled = false;
				this.buttonDetachHtml.Enabled = false;
			}
		}

		/// <summary>
		/// After the user confirms, hides the banner and sends "0" then "1" for the current mode,
		/// switching customizations off and on again, then soft refreshes. Ending on "1" leaves
		/// them enabled.
		/// </summary>
		private async void linkIgnoreDisplayFileChange_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (await MessageBoxAsync.Show(this.Handle, "Would you like to ignore display file changes?", "Are you sure?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.None) == DialogResult.Yes)
			{
				this.panelDisplayFileChanged.Visible = false;
				CPrestoPanel currentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
				CPrestoConv.Instance.SetCustomizationState(currentPage?.PageID, "0", this.GetScreenType());
				CPrestoConv.Instance.SetCustomizationState(currentPage?.PageID, "1", this.GetScreenType());
				await CMainForm.Main.SoftRefreshPanel();
			}
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Disposes the designer container, which holds the error provider, before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Each Attach and Detach pair shares one location, so only the visibility set in
		/// SetOptionsState decides which one shows. The desktop and mobile enable labels also
		/// overlap beside the checkbox, and SyncUIWithState shows one of them. The three name boxes
		/// start disabled.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.LabelDisplayFile = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.TableDetailsStartColLabel = new System.Windows.Forms.Label();
			this.WindowDetailsStartColLabel = new System.Windows.Forms.Label();
			this.TableDetailsStartRowLabel = new System.Windows.Forms.Label();
			this.WindowDetailsStartRowLabel = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxEnableCustomizations = new System.Windows.Forms.CheckBox();
			this.buttonEditOptions = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxPageOptions = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.buttonAttachJavascript = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.buttonEditJavascript = new System.Windows.Forms.Button();
			this.buttonAttachHtml = new System.Windows.Forms.Button();
			this.buttonDetachJavascript = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.buttonEditHtml = new System.Windows.Forms.Button();
			this.buttonAttachTransformation = new System.Windows.Forms.Button();
			this.buttonDetachTransformation = new System.Windows.Forms.Button();
			this.buttonDetachHtml = new System.Windows.Forms.Button();
			this.buttonEditTransformation = new System.Windows.Forms.Button();
			this.buttonViewScreen = new System.Windows.Forms.Button();
			this.buttonEditIdentities = new System.Windows.Forms.Button();
			this.buttonExport = new System.Windows.Forms.Button();
			this.labelEnableDefaultCustomizations = new System.Windows.Forms.Label();
			this.labelEnableMobileCustomizations = new System.Windows.Forms.Label();
			this.labelDisplayFileChanged = new System.Windows.Forms.Label();
			this.linkIgnoreDisplayFileChange = new System.Windows.Forms.LinkLabel();
			this.panelDisplayFileChanged = new System.Windows.Forms.Panel();
			this.TableDetailsEndRowLabel = new System.Windows.Forms.Label();
			this.TableDetailsEndColLabel = new System.Windows.Forms.Label();
			this.WindowDetailsEndRowLabel = new System.Windows.Forms.Label();
			this.WindowDetailsEndColLabel = new System.Windows.Forms.Label();
			this.WindowDetailsStartRowValLabel = new System.Windows.Forms.Label();
			this.WindowDetailsStartColValLabel = new System.Windows.Forms.Label();
			this.WindowDetailsEndRowValLabel = new System.Windows.Forms.Label();
			this.WindowDetailsEndColValLabel = new System.Windows.Forms.Label();
			this.TableDetailsStartRowValLabel = new System.Windows.Forms.Label();
			this.TableDetailsEndRowValLabel = new System.Windows.Forms.Label();
			this.TableDetailsStartColValLabel = new System.Windows.Forms.Label();
			this.TableDetailsEndColValLabel = new System.Windows.Forms.Label();
			this.textBoxTransformationName = new Meldator.HelperClasses.DelayedTextBox();
			this.textBoxCustomHtmlName = new Meldator.HelperClasses.DelayedTextBox();
			this.textBoxCustomJSName = new Meldator.HelperClasses.DelayedTextBox();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.panel1.SuspendLayout();
			this.panelDisplayFileChanged.SuspendLayout();
			this.SuspendLayout();
			// 
			// errorProvider1
			// 
			this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.errorProvider1.ContainerControl = this;
			// 
			// LabelDisplayFile
			// 
			this.LabelDisplayFile.AutoSize = true;
			this.LabelDisplayFile.Enabled = false;
			this.LabelDisplayFile.Location = new System.Drawing.Point(78, 11);
			this.LabelDisplayFile.Name = "LabelDisplayFile";
			this.LabelDisplayFile.Size = new System.Drawing.Size(33, 13);
			this.LabelDisplayFile.TabIndex = 39;
			this.LabelDisplayFile.Text = "None";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(9, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(63, 13);
			this.label2.TabIndex = 38;
			this.label2.Text = "Display File:";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.panel1.Controls.Add(this.TableDetailsEndColValLabel);
			this.panel1.Controls.Add(this.TableDetailsStartColValLabel);
			this.panel1.Controls.Add(this.TableDetailsEndRowValLabel);
			this.panel1.Controls.Add(this.TableDetailsStartRowValLabel);
			this.panel1.Controls.Add(this.WindowDetailsEndColValLabel);
			this.panel1.Controls.Add(this.WindowDetailsEndRowValLabel);
			this.panel1.Controls.Add(this.WindowDetailsStartColValLabel);
			this.panel1.Controls.Add(this.WindowDetailsStartRowValLabel);
			this.panel1.Controls.Add(this.WindowDetailsEndColLabel);
			this.panel1.Controls.Add(this.WindowDetailsEndRowLabel);
			this.panel1.Controls.Add(this.TableDetailsEndColLabel);
			this.panel1.Controls.Add(this.TableDetailsEndRowLabel);
			this.panel1.Controls.Add(this.TableDetailsStartColLabel);
			this.panel1.Controls.Add(this.WindowDetailsStartColLabel);
			this.panel1.Controls.Add(this.TableDetailsStartRowLabel);
			this.panel1.Controls.Add(this.WindowDetailsStartRowLabel);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.LabelDisplayFile);
			this.panel1.Location = new System.Drawing.Point(0, 364);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(270, 102);
			this.panel1.TabIndex = 39;
			// 
			// TableDetailsStartColLabel
			// 
			this.TableDetailsStartColLabel.AutoSize = true;
			this.TableDetailsStartColLabel.Enabled = false;
			this.TableDetailsStartColLabel.Location = new System.Drawing.Point(78, 84);
			this.TableDetailsStartColLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.TableDetailsStartColLabel.MaximumSize = new System.Drawing.Size(60, 12);
			this.TableDetailsStartColLabel.MinimumSize = new System.Drawing.Size(60, 12);
			this.TableDetailsStartColLabel.Name = "TableDetailsStartColLabel";
			this.TableDetailsStartColLabel.Size = new System.Drawing.Size(60, 12);
			this.TableDetailsStartColLabel.TabIndex = 54;
			this.TableDetailsStartColLabel.Text = "None";
			// 
			// WindowDetailsStartColLabel
			// 
			this.WindowDetailsStartColLabel.Enabled = false;
			this.WindowDetailsStartColLabel.Location = new System.Drawing.Point(78, 48);
			this.WindowDetailsStartColLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.WindowDetailsStartColLabel.MaximumSize = new System.Drawing.Size(60, 12);
			this.WindowDetailsStartColLabel.MinimumSize = new System.Drawing.Size(60, 12);
			this.WindowDetailsStartColLabel.Name = "WindowDetailsStartColLabel";
			this.WindowDetailsStartColLabel.Size = new System.Drawing.Size(60, 12);
			this.WindowDetailsStartColLabel.TabIndex = 45;
			this.WindowDetailsStartColLabel.Text = "None";
			// 
			// TableDetailsStartRowLabel
			// 
			this.TableDetailsStartRowLabel.Enabled = false;
			this.TableDetailsStartRowLabel.Location = new System.Drawing.Point(78, 71);
			this.TableDetailsStartRowLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.TableDetailsStartRowLabel.MaximumSize = new System.Drawing.Size(60, 12);
			this.TableDetailsStartRowLabel.MinimumSize = new System.Drawing.Size(60, 12);
			this.TableDetailsStartRowLabel.Name = "TableDetailsStartRowLabel";
			this.TableDetailsStartRowLabel.Size = new System.Drawing.Size(60, 12);
			this.TableDetailsStartRowLabel.TabIndex = 50;
			this.TableDetailsStartRowLabel.Text = "None";
			// 
			// WindowDetailsStartRowLabel
			// 
			this.WindowDetailsStartRowLabel.BackColor = System.Drawing.SystemColors.Control;
			this.WindowDetailsStartRowLabel.Enabled = false;
			this.WindowDetailsStartRowLabel.Location = new System.Drawing.Point(78, 35);
			this.WindowDetailsStartRowLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.WindowDetailsStartRowLabel.MaximumSize = new System.Drawing.Size(60, 12);
			this.WindowDetailsStartRowLabel.MinimumSize = new System.Drawing.Size(60, 12);
			this.WindowDetailsStartRowLabel.Name = "WindowDetailsStartRowLabel";
			this.WindowDetailsStartRowLabel.Size = new System.Drawing.Size(60, 12);
			this.WindowDetailsStartRowLabel.TabIndex = 41;
			this.WindowDetailsStartRowLabel.Text = "None";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(9, 71);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(37, 13);
			this.label4.TabIndex = 49;
			this.label4.Text = "Table:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 35);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 13);
			this.label1.TabIndex = 40;
			this.label1.Text = "Window:";
			// 
			// checkBoxEnableCustomizations
			// 
			this.checkBoxEnableCustomizations.AutoSize = true;
			this.checkBoxEnableCustomizations.Checked = true;
			this.checkBoxEnableCustomizations.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxEnableCustomizations.Location = new System.Drawing.Point(12, 12);
			this.checkBoxEnableCustomizations.Name = "checkBoxEnableCustomizations";
			this.checkBoxEnableCustomizations.Size = new System.Drawing.Size(132, 17);
			this.checkBoxEnableCustomizations.TabIndex = 61;
			this.checkBoxEnableCustomizations.Text = "Enable Customizations";
			this.checkBoxEnableCustomizations.UseVisualStyleBackColor = true;
			this.checkBoxEnableCustomizations.CheckedChanged += new System.EventHandler(this.checkBoxEnableCustomizations_CheckedChanged);
			// 
			// buttonEditOptions
			// 
			this.buttonEditOptions.Location = new System.Drawing.Point(193, 187);
			this.buttonEditOptions.Name = "buttonEditOptions";
			this.buttonEditOptions.Size = new System.Drawing.Size(55, 23);
			this.buttonEditOptions.TabIndex = 59;
			this.buttonEditOptions.Text = "Edit";
			this.buttonEditOptions.UseVisualStyleBackColor = true;
			this.buttonEditOptions.Click += new System.EventHandler(this.buttonEditOptions_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 164);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(74, 13);
			this.label3.TabIndex = 58;
			this.label3.Text = "Page Options:";
			// 
			// textBoxPageOptions
			// 
			this.textBoxPageOptions.Enabled = false;
			this.textBoxPageOptions.Location = new System.Drawing.Point(103, 161);
			this.textBoxPageOptions.MaxLength = 250;
			this.textBoxPageOptions.Name = "textBoxPageOptions";
			this.textBoxPageOptions.Size = new System.Drawing.Size(145, 20);
			this.textBoxPageOptions.TabIndex = 57;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 54);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(60, 13);
			this.label5.TabIndex = 56;
			this.label5.Text = "JavaScript:\r\n";
			// 
			// buttonAttachJavascript
			// 
			this.buttonAttachJavascript.Location = new System.Drawing.Point(193, 77);
			this.buttonAttachJavascript.Name = "buttonAttachJavascript";
			this.buttonAttachJavascript.Size = new System.Drawing.Size(55, 23);
			this.buttonAttachJavascript.TabIndex = 49;
			this.buttonAttachJavascript.Text = "Attach";
			this.buttonAttachJavascript.UseVisualStyleBackColor = true;
			this.buttonAttachJavascript.Click += new System.EventHandler(this.buttonAttachJavascript_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(6, 216);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(78, 13);
			this.label8.TabIndex = 55;
			this.label8.Text = "Custom HTML:\r\n";
			// 
			// buttonEditJavascript
			// 
			this.buttonEditJavascript.Location = new System.Drawing.Point(134, 77);
			this.buttonEditJavascript.Name = "buttonEditJavascript";
			this.buttonEditJavascript.Size = new System.Drawing.Size(55, 23);
			this.buttonEditJavascript.TabIndex = 47;
			this.buttonEditJavascript.Text = "Create";
			this.buttonEditJavascript.UseVisualStyleBackColor = true;
			this.buttonEditJavascript.Click += new System.EventHandler(this.buttonEditJavascript_Click);
			// 
			// buttonAttachHtml
			// 
			this.buttonAttachHtml.Location = new System.Drawing.Point(193, 242);
			this.buttonAttachHtml.Name = "buttonAttachHtml";
			this.buttonAttachHtml.Size = new System.Drawing.Size(55, 23);
			this.buttonAttachHtml.TabIndex = 44;
			this.buttonAttachHtml.Text = "Attach";
			this.buttonAttachHtml.UseVisualStyleBackColor = true;
			this.buttonAttachHtml.Click += new System.EventHandler(this.buttonAttachHtml_Click);
			// 
			// buttonDetachJavascript
			// 
			this.buttonDetachJavascript.Location = new System.Drawing.Point(193, 77);
			this.buttonDetachJavascript.Name = "buttonDetachJavascript";
			this.buttonDetachJavascript.Size = new System.Drawing.Size(55, 23);
			this.buttonDetachJavascript.TabIndex = 48;
			this.buttonDetachJavascript.Text = "Detach";
			this.buttonDetachJavascript.UseVisualStyleBackColor = true;
			this.buttonDetachJavascript.Visible = false;
			this.buttonDetachJavascript.Click += new System.EventHandler(this.buttonDetachJavascript_Click);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(6, 109);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(68, 13);
			this.label9.TabIndex = 54;
			this.label9.Text = "Visual Editor:";
			// 
			// buttonEditHtml
			// 
			this.buttonEditHtml.Location = new System.Drawing.Point(134, 242);
			this.buttonEditHtml.Name = "buttonEditHtml";
			this.buttonEditHtml.Size = new System.Drawing.Size(55, 23);
			this.buttonEditHtml.TabIndex = 43;
			this.buttonEditHtml.Text = "Create";
			this.buttonEditHtml.UseVisualStyleBackColor = true;
			this.buttonEditHtml.Click += new System.EventHandler(this.buttonAddHtml_Click);
			// 
			// buttonAttachTransformation
			// 
			this.buttonAttachTransformation.Location = new System.Drawing.Point(193, 132);
			this.buttonAttachTransformation.Name = "buttonAttachTransformation";
			this.buttonAttachTransformation.Size = new System.Drawing.Size(55, 23);
			this.buttonAttachTransformation.TabIndex = 53;
			this.buttonAttachTransformation.Text = "Attach";
			this.buttonAttachTransformation.UseVisualStyleBackColor = true;
			this.buttonAttachTransformation.Click += new System.EventHandler(this.buttonAttachTransformation_Click);
			// 
			// buttonDetachTransformation
			// 
			this.buttonDetachTransformation.Location = new System.Drawing.Point(193, 132);
			this.buttonDetachTransformation.Name = "buttonDetachTransformation";
			this.buttonDetachTransformation.Size = new System.Drawing.Size(55, 23);
			this.buttonDetachTransformation.TabIndex = 52;
			this.buttonDetachTransformation.Text = "Detach";
			this.buttonDetachTransformation.UseVisualStyleBackColor = true;
			this.buttonDetachTransformation.Visible = false;
			this.buttonDetachTransformation.Click += new System.EventHandler(this.buttonDetachTransformation_Click);
			// 
			// buttonDetachHtml
			// 
			this.buttonDetachHtml.Location = new System.Drawing.Point(193, 242);
			this.buttonDetachHtml.Name = "buttonDetachHtml";
			this.buttonDetachHtml.Size = new System.Drawing.Size(55, 23);
			this.buttonDetachHtml.TabIndex = 45;
			this.buttonDetachHtml.Text = "Detach";
			this.buttonDetachHtml.UseVisualStyleBackColor = true;
			this.buttonDetachHtml.Visible = false;
			this.buttonDetachHtml.Click += new System.EventHandler(this.buttonDetachHtml_Click);
			// 
			// buttonEditTransformation
			// 
			this.buttonEditTransformation.Location = new System.Drawing.Point(134, 132);
			this.buttonEditTransformation.Name = "buttonEditTransformation";
			this.buttonEditTransformation.Size = new System.Drawing.Size(55, 23);
			this.buttonEditTransformation.TabIndex = 51;
			this.buttonEditTransformation.Text = "Open";
			this.buttonEditTransformation.UseVisualStyleBackColor = true;
			this.buttonEditTransformation.Click += new System.EventHandler(this.buttonEditTransformation_Click);
			// 
			// buttonViewScreen
			// 
			this.buttonViewScreen.Location = new System.Drawing.Point(89, 296);
			this.buttonViewScreen.Name = "buttonViewScreen";
			this.buttonViewScreen.Size = new System.Drawing.Size(75, 23);
			this.buttonViewScreen.TabIndex = 62;
			this.buttonViewScreen.Text = "Screen";
			this.buttonViewScreen.UseVisualStyleBackColor = true;
			this.buttonViewScreen.Click += new System.EventHandler(this.buttonViewScreen_Click);
			// 
			// buttonEditIdentities
			// 
			this.buttonEditIdentities.Location = new System.Drawing.Point(170, 296);
			this.buttonEditIdentities.Name = "buttonEditIdentities";
			this.buttonEditIdentities.Size = new System.Drawing.Size(78, 23);
			this.buttonEditIdentities.TabIndex = 61;
			this.buttonEditIdentities.Text = "Identities";
			this.buttonEditIdentities.UseVisualStyleBackColor = true;
			this.buttonEditIdentities.Click += new System.EventHandler(this.buttonEditIdentities_Click);
			// 
			// buttonExport
			// 
			this.buttonExport.Location = new System.Drawing.Point(28, 296);
			this.buttonExport.Name = "buttonExport";
			this.buttonExport.Size = new System.Drawing.Size(55, 23);
			this.buttonExport.TabIndex = 60;
			this.buttonExport.Text = "Export";
			this.buttonExport.UseVisualStyleBackColor = true;
			this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
			// 
			// labelEnableDefaultCustomizations
			// 
			this.labelEnableDefaultCustomizations.AutoSize = true;
			this.labelEnableDefaultCustomizations.Location = new System.Drawing.Point(28, 13);
			this.labelEnableDefaultCustomizations.Name = "labelEnableDefaultCustomizations";
			this.labelEnableDefaultCustomizations.Size = new System.Drawing.Size(150, 13);
			this.labelEnableDefaultCustomizations.TabIndex = 63;
			this.labelEnableDefaultCustomizations.Text = "Enable Default Customizations";
			// 
			// labelEnableMobileCustomizations
			// 
			this.labelEnableMobileCustomizations.AutoSize = true;
			this.labelEnableMobileCustomizations.Location = new System.Drawing.Point(31, 13);
			this.labelEnableMobileCustomizations.Name = "labelEnableMobileCustomizations";
			this.labelEnableMobileCustomizations.Size = new System.Drawing.Size(147, 13);
			this.labelEnableMobileCustomizations.TabIndex = 64;
			this.labelEnableMobileCustomizations.Text = "Enable Mobile Customizations";
			// 
			// labelDisplayFileChanged
			// 
			this.labelDisplayFileChanged.AutoSize = true;
			this.labelDisplayFileChanged.Location = new System.Drawing.Point(3, 9);
			this.labelDisplayFileChanged.Name = "labelDisplayFileChanged";
			this.labelDisplayFileChanged.Size = new System.Drawing.Size(191, 13);
			this.labelDisplayFileChanged.TabIndex = 65;
			this.labelDisplayFileChanged.Text = "Display file for this screen has changed";
			// 
			// linkIgnoreDisplayFileChange
			// 
			this.linkIgnoreDisplayFileChange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkIgnoreDisplayFileChange.AutoSize = true;
			this.linkIgnoreDisplayFileChange.Location = new System.Drawing.Point(212, 9);
			this.linkIgnoreDisplayFileChange.Name = "linkIgnoreDisplayFileChange";
			this.linkIgnoreDisplayFileChange.Size = new System.Drawing.Size(51, 13);
			this.linkIgnoreDisplayFileChange.TabIndex = 66;
			this.linkIgnoreDisplayFileChange.TabStop = true;
			this.linkIgnoreDisplayFileChange.Text = "Ignore it?";
			this.linkIgnoreDisplayFileChange.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkIgnoreDisplayFileChange_LinkClicked);
			// 
			// panelDisplayFileChanged
			// 
			this.panelDisplayFileChanged.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.panelDisplayFileChanged.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
			this.panelDisplayFileChanged.Controls.Add(this.labelDisplayFileChanged);
			this.panelDisplayFileChanged.Controls.Add(this.linkIgnoreDisplayFileChange);
			this.panelDisplayFileChanged.Location = new System.Drawing.Point(0, 332);
			this.panelDisplayFileChanged.Name = "panelDisplayFileChanged";
			this.panelDisplayFileChanged.Size = new System.Drawing.Size(270, 31);
			this.panelDisplayFileChanged.TabIndex = 67;
			// 
			// TableDetailsEndRowLabel
			// 
			this.TableDetailsEndRowLabel.AutoSize = true;
			this.TableDetailsEndRowLabel.Enabled = false;
			this.TableDetailsEndRowLabel.Location = new System.Drawing.Point(175, 71);
			this.TableDetailsEndRowLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.TableDetailsEndRowLabel.MaximumSize = new System.Drawing.Size(60, 12);
			this.TableDetailsEndRowLabel.MinimumSize = new System.Drawing.Size(60, 12);
			this.TableDetailsEndRowLabel.Name = "TableDetailsEndRowLabel";
			this.TableDetailsEndRowLabel.Size = new System.Drawing.Size(60, 12);
			this.TableDetailsEndRowLabel.TabIndex = 52;
			// 
			// TableDetailsEndColLabel
			// 
			this.TableDetailsEndColLabel.AutoSize = true;
			this.TableDetailsEndColLabel.Enabled = false;
			this.TableDetailsEndColLabel.Location = new System.Drawing.Point(175, 84);
			this.TableDetailsEndColLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.TableDetailsEndColLabel.MaximumSize = new System.Drawing.Size(60, 12);
			this.TableDetailsEndColLabel.MinimumSize = new System.Drawing.Size(60, 12);
			this.TableDetailsEndColLabel.Name = "TableDetailsEndColLabel";
			this.TableDetailsEndColLabel.Size = new System.Drawing.Size(60, 12);
			this.TableDetailsEndColLabel.TabIndex = 56;
			// 
			// WindowDetailsEndRowLabel
			// 
			this.WindowDetailsEndRowLabel.Enabled = false;
			this.WindowDetailsEndRowLabel.Location = new System.Drawing.Point(175, 35);
			this.WindowDetailsEndRowLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.WindowDetailsEndRowLabel.MaximumSize = new System.Drawing.Size(60, 12);
			this.WindowDetailsEndRowLabel.MinimumSize = new System.Drawing.Size(60, 12);
			this.WindowDetailsEndRowLabel.Name = "WindowDetailsEndRowLabel";
			this.WindowDetailsEndRowLabel.Size = new System.Drawing.Size(60, 12);
			this.WindowDetailsEndRowLabel.TabIndex = 43;
			// 
			// WindowDetailsEndColLabel
			// 
			this.WindowDetailsEndColLabel.AutoSize = true;
			this.WindowDetailsEndColLabel.Enabled = false;
			this.WindowDetailsEndColLabel.Location = new System.Drawing.Point(175, 48);
			this.WindowDetailsEndColLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.WindowDetailsEndColLabel.MaximumSize = new System.Drawing.Size(60, 12);
			this.WindowDetailsEndColLabel.MinimumSize = new System.Drawing.Size(60, 12);
			this.WindowDetailsEndColLabel.Name = "WindowDetailsEndColLabel";
			this.WindowDetailsEndColLabel.Size = new System.Drawing.Size(60, 12);
			this.WindowDetailsEndColLabel.TabIndex = 47;
			// 
			// WindowDetailsStartRowValLabel
			// 
			this.WindowDetailsStartRowValLabel.BackColor = System.Drawing.SystemColors.Control;
			this.WindowDetailsStartRowValLabel.Enabled = false;
			this.WindowDetailsStartRowValLabel.Location = new System.Drawing.Point(138, 35);
			this.WindowDetailsStartRowValLabel.Margin = new System.Windows.Forms.Padding(0);
			this.WindowDetailsStartRowValLabel.MaximumSize = new System.Drawing.Size(25, 12);
			this.WindowDetailsStartRowValLabel.MinimumSize = new System.Drawing.Size(25, 12);
			this.WindowDetailsStartRowValLabel.Name = "WindowDetailsStartRowValLabel";
			this.WindowDetailsStartRowValLabel.Size = new System.Drawing.Size(25, 12);
			this.WindowDetailsStartRowValLabel.TabIndex = 42;
			// 
			// WindowDetailsStartColValLabel
			// 
			this.WindowDetailsStartColValLabel.BackColor = System.Drawing.SystemColors.Control;
			this.WindowDetailsStartColValLabel.Enabled = false;
			this.WindowDetailsStartColValLabel.Location = new System.Drawing.Point(138, 48);
			this.WindowDetailsStartColValLabel.Margin = new System.Windows.Forms.Padding(0);
			this.WindowDetailsStartColValLabel.MaximumSize = new System.Drawing.Size(25, 12);
			this.WindowDetailsStartColValLabel.MinimumSize = new System.Drawing.Size(25, 12);
			this.WindowDetailsStartColValLabel.Name = "WindowDetailsStartColValLabel";
			this.WindowDetailsStartColValLabel.Size = new System.Drawing.Size(25, 12);
			this.WindowDetailsStartColValLabel.TabIndex = 46;
			// 
			// WindowDetailsEndRowValLabel
			// 
			this.WindowDetailsEndRowValLabel.BackColor = System.Drawing.SystemColors.Control;
			this.WindowDetailsEndRowValLabel.Enabled = false;
			this.WindowDetailsEndRowValLabel.Location = new System.Drawing.Point(235, 35);
			this.WindowDetailsEndRowValLabel.Margin = new System.Windows.Forms.Padding(0);
			this.WindowDetailsEndRowValLabel.MaximumSize = new System.Drawing.Size(25, 12);
			this.WindowDetailsEndRowValLabel.MinimumSize = new System.Drawing.Size(25, 12);
			this.WindowDetailsEndRowValLabel.Name = "WindowDetailsEndRowValLabel";
			this.WindowDetailsEndRowValLabel.Size = new System.Drawing.Size(25, 12);
			this.WindowDetailsEndRowValLabel.TabIndex = 44;
			// 
			// WindowDetailsEndColValLabel
			// 
			this.WindowDetailsEndColValLabel.BackColor = System.Drawing.SystemColors.Control;
			this.WindowDetailsEndColValLabel.Enabled = false;
			this.WindowDetailsEndColValLabel.Location = new System.Drawing.Point(235, 48);
			this.WindowDetailsEndColValLabel.Margin = new System.Windows.Forms.Padding(0);
			this.WindowDetailsEndColValLabel.MaximumSize = new System.Drawing.Size(25, 12);
			this.WindowDetailsEndColValLabel.MinimumSize = new System.Drawing.Size(25, 12);
			this.WindowDetailsEndColValLabel.Name = "WindowDetailsEndColValLabel";
			this.WindowDetailsEndColValLabel.Size = new System.Drawing.Size(25, 12);
			this.WindowDetailsEndColValLabel.TabIndex = 48;
			// 
			// TableDetailsStartRowValLabel
			// 
			this.TableDetailsStartRowValLabel.BackColor = System.Drawing.SystemColors.Control;
			this.TableDetailsStartRowValLabel.Enabled = false;
			this.TableDetailsStartRowValLabel.Location = new System.Drawing.Point(138, 71);
			this.TableDetailsStartRowValLabel.Margin = new System.Windows.Forms.Padding(0);
			this.TableDetailsStartRowValLabel.MaximumSize = new System.Drawing.Size(25, 12);
			this.TableDetailsStartRowValLabel.MinimumSize = new System.Drawing.Size(25, 12);
			this.TableDetailsStartRowValLabel.Name = "TableDetailsStartRowValLabel";
			this.TableDetailsStartRowValLabel.Size = new System.Drawing.Size(25, 12);
			this.TableDetailsStartRowValLabel.TabIndex = 51;
			// 
			// TableDetailsEndRowValLabel
			// 
			this.TableDetailsEndRowValLabel.BackColor = System.Drawing.SystemColors.Control;
			this.TableDetailsEndRowValLabel.Enabled = false;
			this.TableDetailsEndRowValLabel.Location = new System.Drawing.Point(235, 71);
			this.TableDetailsEndRowValLabel.Margin = new System.Windows.Forms.Padding(0);
			this.TableDetailsEndRowValLabel.MaximumSize = new System.Drawing.Size(25, 12);
			this.TableDetailsEndRowValLabel.MinimumSize = new System.Drawing.Size(25, 12);
			this.TableDetailsEndRowValLabel.Name = "TableDetailsEndRowValLabel";
			this.TableDetailsEndRowValLabel.Size = new System.Drawing.Size(25, 12);
			this.TableDetailsEndRowValLabel.TabIndex = 53;
			// 
			// TableDetailsStartColValLabel
			// 
			this.TableDetailsStartColValLabel.BackColor = System.Drawing.SystemColors.Control;
			this.TableDetailsStartColValLabel.Enabled = false;
			this.TableDetailsStartColValLabel.Location = new System.Drawing.Point(138, 84);
			this.TableDetailsStartColValLabel.Margin = new System.Windows.Forms.Padding(0);
			this.TableDetailsStartColValLabel.MaximumSize = new System.Drawing.Size(25, 12);
			this.TableDetailsStartColValLabel.MinimumSize = new System.Drawing.Size(25, 12);
			this.TableDetailsStartColValLabel.Name = "TableDetailsStartColValLabel";
			this.TableDetailsStartColValLabel.Size = new System.Drawing.Size(25, 12);
			this.TableDetailsStartColValLabel.TabIndex = 55;
			// 
			// TableDetailsEndColValLabel
			// 
			this.TableDetailsEndColValLabel.BackColor = System.Drawing.SystemColors.Control;
			this.TableDetailsEndColValLabel.Enabled = false;
			this.TableDetailsEndColValLabel.Location = new System.Drawing.Point(235, 84);
			this.TableDetailsEndColValLabel.Margin = new System.Windows.Forms.Padding(0);
			this.TableDetailsEndColValLabel.MaximumSize = new System.Drawing.Size(25, 12);
			this.TableDetailsEndColValLabel.MinimumSize = new System.Drawing.Size(25, 12);
			this.TableDetailsEndColValLabel.Name = "TableDetailsEndColValLabel";
			this.TableDetailsEndColValLabel.Size = new System.Drawing.Size(25, 12);
			this.TableDetailsEndColValLabel.TabIndex = 57;
			// 
			// textBoxTransformationName
			// 
			this.textBoxTransformationName.DelayedTextChangedTimeout = 500;
			this.textBoxTransformationName.Enabled = false;
			this.textBoxTransformationName.Location = new System.Drawing.Point(103, 106);
			this.textBoxTransformationName.MaxLength = 250;
			this.textBoxTransformationName.Name = "textBoxTransformationName";
			this.textBoxTransformationName.Size = new System.Drawing.Size(145, 20);
			this.textBoxTransformationName.TabIndex = 50;
			this.textBoxTransformationName.DelayedTextChanged += new System.EventHandler(this.NameTextBox_TextChanged);
			// 
			// textBoxCustomHtmlName
			// 
			this.textBoxCustomHtmlName.DelayedTextChangedTimeout = 500;
			this.textBoxCustomHtmlName.Enabled = false;
			this.textBoxCustomHtmlName.Location = new System.Drawing.Point(103, 216);
			this.textBoxCustomHtmlName.MaxLength = 250;
			this.textBoxCustomHtmlName.Name = "textBoxCustomHtmlName";
			this.textBoxCustomHtmlName.Size = new System.Drawing.Size(145, 20);
			this.textBoxCustomHtmlName.TabIndex = 42;
			this.textBoxCustomHtmlName.DelayedTextChanged += new System.EventHandler(this.NameTextBox_TextChanged);
			// 
			// textBoxCustomJSName
			// 
			this.textBoxCustomJSName.DelayedTextChangedTimeout = 500;
			this.textBoxCustomJSName.Enabled = false;
			this.textBoxCustomJSName.Location = new System.Drawing.Point(103, 51);
			this.textBoxCustomJSName.MaxLength = 250;
			this.textBoxCustomJSName.Name = "textBoxCustomJSName";
			this.textBoxCustomJSName.Size = new System.Drawing.Size(145, 20);
			this.textBoxCustomJSName.TabIndex = 46;
			this.textBoxCustomJSName.DelayedTextChanged += new System.EventHandler(this.NameTextBox_TextChanged);
			// 
			// CPageOptionsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(270, 470);
			this.Controls.Add(this.panelDisplayFileChanged);
			this.Controls.Add(this.labelEnableMobileCustomizations);
			this.Controls.Add(this.labelEnableDefaultCustomizations);
			this.Controls.Add(this.buttonDetachJavascript);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.buttonDetachTransformation);
			this.Controls.Add(this.checkBoxEnableCustomizations);
			this.Controls.Add(this.buttonDetachHtml);
			this.Controls.Add(this.buttonEditOptions);
			this.Controls.Add(this.buttonViewScreen);
			this.Controls.Add(this.textBoxPageOptions);
			this.Controls.Add(this.buttonEditIdentities);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.buttonExport);
			this.Controls.Add(this.buttonAttachJavascript);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.textBoxTransformationName);
			this.Controls.Add(this.buttonEditJavascript);
			this.Controls.Add(this.buttonEditTransformation);
			this.Controls.Add(this.buttonAttachHtml);
			this.Controls.Add(this.buttonAttachTransformation);
			this.Controls.Add(this.buttonEditHtml);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.textBoxCustomHtmlName);
			this.Controls.Add(this.textBoxCustomJSName);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(260, 379);
			this.Name = "CPageOptionsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Page Customizations";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CPageOptionsForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panelDisplayFileChanged.ResumeLayout(false);
			this.panelDisplayFileChanged.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
