/*
 * Shows a dialog for editing a set of flags and writes them back on Apply or OK. Most checkboxes
 * are loaded from CIdeConfigManager.LoadedConfig in the constructor. The output-only auto-return
 * flag is read through a browser script call in the async factory instead. Most checkbox handlers
 * enable the Apply button. Apply pushes every value back, saves the config, adds or removes panel
 * identities, and reconnects the conversation so the logging setting takes effect.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Meldator
{
    public partial class HiddenSettingsForm : Form
	{
		public static async Task<HiddenSettingsForm> CreateHiddenSettingsFormAsync()
		{
			// The script call starts before the form is built and is awaited afterwards. Only the
			// exact string "true" checks the box; any other result or type leaves it unchecked.
			var invokeTask = CPrestoWebBrowser.InvokePrestoScript("GetOutputOnlyAutoReturn");
			HiddenSettingsForm Instance = new HiddenSettingsForm();
			if (await invokeTask is string result && result == "true")
			{
				Instance.stopOutputOnlyAutoReturnCheckBox.Checked = true;
			}
			return Instance;
		}
		public static async Task ShowHiddenSettingsForm()
		{
			HiddenSettingsForm IdeSettingsForm = await CreateHiddenSettingsFormAsync();
			// The form is disposed here once the awaited dialog completes, so callers never get
			// the instance back.
			await DialogExt.ShowDialogAsync(IdeSettingsForm);
			IdeSettingsForm.Dispose();
		}
		public HiddenSettingsForm()
		{
			InitializeComponent();
			CancelButton = buttonCancel;
			AcceptButton = buttonOk;
			// Apply starts disabled, and the CheckedChanged handlers turn it back on after a user
			// edit.
			buttonApply.Enabled = false;
			checkBoxRefreshOnSave.Checked = CIdeConfigManager.LoadedConfig.RefreshWhenSavingCustomization;
			checkBoxDevMode.Checked = CIdeConfigManager.LoadedConfig.DeveloperMode;
			checkBoxLogCommunication.Checked = CIdeConfigManager.LoadedConfig.LogCommunication;
			checkBoxAutoLogin.Checked = CIdeConfigManager.LoadedConfig.AutoLogin;
			checkBoxPanelIdentities.Checked = CIdeConfigManager.LoadedConfig.PanelIdentities;
			checkBoxDisplayIncludeContents.Checked = CIdeConfigManager.LoadedConfig.DisplayIncludeContents;
			checkBoxUseApi.Checked = CIdeConfigManager.LoadedConfig.UseAPI;
		}
		private async void buttonApply_Click(object sender, EventArgs e)
		{
			await Apply();
			// Apply is disabled again only after the awaited Apply finishes.
			buttonApply.Enabled = false;
		}
		private async void buttonOk_Click(object sender, EventArgs e)
		{
			// If Apply throws, the exception leaves this handler before Close, so the dialog stays
			// open.
			await Apply();
			Close();
		}
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}
		private void IEVersionCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonApply.Enabled = true;
		}
		private void StopOutputOnlyAutoReturnCheckBox_Checked(object sender, EventArgs e)
		{
			buttonApply.Enabled = true;
		}
		private async Task Apply()
		{
			// The output-only flag goes to the browser by script rather than into the config file.
			await CPrestoWebBrowser.InvokePrestoScript("SetOutputOnlyAutoReturn", stopOutputOnlyAutoReturnCheckBox.Checked);
			CIdeConfigManager.LoadedConfig.RefreshWhenSavingCustomization = checkBoxRefreshOnSave.Checked;
			CIdeConfigManager.LoadedConfig.DeveloperMode = checkBoxDevMode.Checked;
			CIdeConfigManager.LoadedConfig.LogCommunication = checkBoxLogCommunication.Checked;
			CIdeConfigManager.LoadedConfig.AutoLogin = checkBoxAutoLogin.Checked;
			CIdeConfigManager.LoadedConfig.PanelIdentities = checkBoxPanelIdentities.Checked;
			CIdeConfigManager.LoadedConfig.DisplayIncludeContents = checkBoxDisplayIncludeContents.Checked;
			CIdeConfigManager.LoadedConfig.UseAPI = checkBoxUseApi.Checked;
			// The config is marked as changed before SaveConfig is called.
			CIdeConfigManager.SetChanged();
			CIdeConfigManager.SaveConfig();
			IdentityEditorForm IdentitiesForm = await FormProvider.Instance.GetIdentities();
			// When no identity editor is returned, the panel-identity change is saved but not
			// applied to any open editor.
			if (IdentitiesForm != null)
			{
				if (checkBoxPanelIdentities.Checked == true)
				{
					IdentitiesForm.AddPanelIdentities();
				}
				else
				{
					IdentitiesForm.RemovePanelIdentities();
				}
			}
			CPrestoConv.Instance.LogCommunication = checkBoxLogCommunication.Checked;
			// The current target is captured before CloseConv, so the same target can be passed to
			// ConnectToTarget with the new logging flag and the configured timeout.
			CPrestoConnection ConnectionTarget = CPrestoConv.Instance.Target;
			CPrestoConv.CloseConv();
			CPrestoConv.Instance.ConnectToTarget(ConnectionTarget, false, CIdeConfigManager.LoadedConfig.LogCommunication, CIdeConfigManager.LoadedConfig.ExodusTimeOut);
		}

		private void buttonClearCache_Click(object sender, EventArgs e)
		{
			CWebBrowserHelper.ClearCache();
			MessageBox.Show("Cache Cleared", "Notice");
		}
		private void checkBoxEnableChangeManagement_CheckedChanged(object sender, EventArgs e)
		{
			buttonApply.Enabled = true;
		}
		private void checkBoxRefreshOnSave_CheckedChanged(object sender, EventArgs e)
		{
			buttonApply.Enabled = true;
		}
		private void CIdeSettingsForm_Shown(object sender, EventArgs e)
		{

		}

		private void checkBoxDevMode_CheckedChanged(object sender, EventArgs e)
		{
			buttonApply.Enabled = true;
		}

		private void checkBoxLogComm_CheckedChanged(object sender, EventArgs e)
		{
			buttonApply.Enabled = true;
		}

		private void checkBoxAutoLogin_CheckedChanged(object sender, EventArgs e)
		{
			buttonApply.Enabled = true;
		}

		private void checkBoxPanelIdentities_CheckedChanged(object sender, EventArgs e)
		{
			buttonApply.Enabled = true;
		}

		private void comboBoxChangeManagement_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonApply.Enabled = true;
		}

		private void checkBoxUseApi_CheckedChanged(object sender, EventArgs e)
		{
			// Only unchecking prompts the user. Answering No re-checks the box, which re-enters
			// this handler with Checked true and so shows no second prompt. Unlike the other
			// checkbox handlers, this one does not enable Apply.
			if (!checkBoxUseApi.Checked)
			{
				DialogResult result = MessageBox.Show("Please note that the Exodus connection is deprecated and will be removed in an upcoming release.\r\nTo avoid possible issues, we recommend keeping the 'Use API' feature enabled.\r\n\r\nDo you want to continue?", "Presto", MessageBoxButtons.YesNo);
				if (result == DialogResult.No)
				{
					checkBoxUseApi.Checked = true;
				}
			}
		}
	}
}
