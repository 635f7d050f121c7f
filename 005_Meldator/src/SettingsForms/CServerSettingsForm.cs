using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Meldator.SettingsForms
{
    /// <summary>
    /// "Server" settings tab (also opened alone from the menu): the server-side connection values
    /// of the environment configuration: port, timeouts, polling, debug and Insight. Saving sends
    /// the configuration to the server and then goes back to the home page, since the running
    /// session uses the old values.
    /// </summary>
    public partial class CServerSettingsForm : Form, ISettingsFormInterface
    {
        /// <summary>
        /// Called after a successful save to reload the home page (the main form's ShowHomeUrl).
        /// </summary>
        public Func<Task<bool>> GoToHomePage { get; set; }

        private CEnvConfiguration m_Config;
        private bool m_bLoading;
        private bool m_bChanged;

        public CServerSettingsForm()
        {
            InitializeComponent();
            RefreshContent();
        }

        public Task RefreshContent()
        {
            m_bLoading = true;
            m_Config = new CEnvConfiguration();
            SetValue(numericUpDownServerPort, m_Config.ServerPort);
            SetValue(numericUpDownTimeout, m_Config.Timeout);
            SetValue(numericUpDownWaitTime, m_Config.WaitTime);
            SetValue(numericUpDownResponseWait, m_Config.CheckServerResponseWaitTime);
            checkBoxPollServer.Checked = m_Config.PollServer;
            SetValue(numericUpDownPollInterval, m_Config.PollInterval);
            checkBoxDebug.Checked = m_Config.DebugOn;
            checkBoxInsight.Checked = m_Config.InsightOn;
            numericUpDownPollInterval.Enabled = checkBoxPollServer.Checked;
            m_bLoading = false;
            m_bChanged = false;
            buttonSave.Enabled = false;
            return Task.CompletedTask;
        }

        private static void SetValue(NumericUpDown Control, int nValue)
        {
            Control.Value = Math.Max(Control.Minimum, Math.Min(Control.Maximum, nValue));
        }

        /// <summary>
        /// Leaving the tab with unsaved changes saves them; a failed save keeps the user on it.
        /// </summary>
        public async Task<bool> ValidateSettings(bool bTabClosing)
        {
            if (!m_bChanged)
                return true;
            return await Save();
        }

        private async Task<bool> Save()
        {
            m_Config.ServerPort = (int)numericUpDownServerPort.Value;
            m_Config.Timeout = (int)numericUpDownTimeout.Value;
            m_Config.WaitTime = (int)numericUpDownWaitTime.Value;
            m_Config.CheckServerResponseWaitTime = (int)numericUpDownResponseWait.Value;
            m_Config.PollServer = checkBoxPollServer.Checked;
            m_Config.PollInterval = (int)numericUpDownPollInterval.Value;
            m_Config.DebugOn = checkBoxDebug.Checked;
            m_Config.InsightOn = checkBoxInsight.Checked;

            if (!m_Config.SaveConfiguration())
            {
                MessageBox.Show(this, "The server settings could not be saved.\r\n" + m_Config.LastError, "Presto");
                return false;
            }
            m_bChanged = false;
            buttonSave.Enabled = false;
            if (GoToHomePage != null)
                await GoToHomePage();
            return true;
        }

        private void Setting_Changed(object sender, EventArgs e)
        {
            numericUpDownPollInterval.Enabled = checkBoxPollServer.Checked;
            if (m_bLoading)
                return;
            m_bChanged = true;
            buttonSave.Enabled = true;
        }

        private async void buttonSave_Click(object sender, EventArgs e)
        {
            await Save();
        }
    }
}
