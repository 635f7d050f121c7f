/*
 * Edits IDE settings and saves them automatically after a short pause. Each control change
 * restarts a one-second timer. When the timer fires, SaveSettings copies the control values into
 * CIdeConfigManager.LoadedConfig, marks changed fields and writes the config, then shows the
 * "saved" banner. RefreshContent fills the controls from the config with m_bInitialized cleared,
 * so the change events that filling raises start no save. If the config failed to load, saving is
 * switched off and a red banner shows the error. Leaving the form saves at once instead of waiting
 * for the timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Net;
using Meldator.SettingsForms;

namespace Meldator
{
    public partial class IdeSettingsForm : Form, ISettingsFormInterface
    {
        /// <summary>
        /// Save timer; RestartSaveTimer stops and restarts it, which resets the full one-second
        /// countdown, so several quick edits lead to a single save.
        /// </summary>
        private Timer m_SaveTimer;
        /// <summary>
        /// False while the controls are being filled from the config, so their change events do not
        /// schedule a save.
        /// </summary>
        private bool m_bInitialized;
        /// <summary>
        /// Set by RefreshContent; false when the config failed to load, and every save path checks
        /// it first.
        /// </summary>
        private bool m_bSavingEnabled;

        public IdeSettingsForm()
        {
            // The timer exists before InitializeComponent, whose initial Value assignments already
            // raise ValueChanged; those calls return early because m_bInitialized is still false.
            m_SaveTimer = new Timer();
            m_SaveTimer.Tick += SaveTimerHandler;
            m_SaveTimer.Interval = 1000;
            InitializeComponent();
            // Loads the controls from the config; the returned task is already complete, so
            // nothing needs to be awaited.
            RefreshContent();
        }

        public Task RefreshContent()
        {
            m_bInitialized = false;

            RestoreSettingState();

            // Non-empty error text means the config did not load; saving stays disabled until
            // RefreshContent runs again with no error.
            if ( CEnvConfigManager.ConfigLoadErrorMessage != string.Empty )
            {
                panelSettingsNotice.Visible = true;
                panelSettingsNotice.BackColor = Color.IndianRed;
                labelSettingsNotice.Text = "Saving is disabled due to an error: " + CEnvConfigManager.ConfigLoadErrorMessage;
                labelSettingsNotice.BackColor = Color.IndianRed;
                labelSettingsNotice.ForeColor = Color.White;
                m_bSavingEnabled = false;
            }
            else
            {
                panelSettingsNotice.Visible = false;
                m_bSavingEnabled = true;
            }

            // Only from here on do control changes schedule saves.
            m_bInitialized = true;
            return Task.CompletedTask;
        }

        private void RestartSaveTimer()
        {
            // Example: an edit at 0 s and another at 0.8 s; the second call restarts the
            // countdown, so one save runs at 1.8 s. The "saved" banner is hidden while a new edit
            // is pending.
            if ( !m_bInitialized || !m_bSavingEnabled )
                return;

            panelSettingsNotice.Visible = false;
            m_SaveTimer.Stop();
            m_SaveTimer.Start();
        }

        private void SaveTimerHandler( object sender, EventArgs e )
        {
            if ( !m_bSavingEnabled )
                return;

            // Stopped before saving, so one tick gives exactly one save; the timer runs again only
            // after another edit.
            m_SaveTimer.Stop();

            // If the settings were saved successfully, show the "Settings have been saved" label. 
            if ( SaveSettings() )
            {
                // The banner shows only when SaveSettings returns true; if the main form refuses
                // to save, nothing is shown and the edits wait for the next change or for Leave.
                panelSettingsNotice.Visible = true;
            }
        }

        #region Settings Persistence

        private void RestoreSettingState()
        {
            // This is a Main Form Property
            checkBoxRspWarnDlgDisabled.Checked = CMainForm.GetResponsiveVEWarningDialogDisabled();
            checkBoxDisableSslValidation.Checked = CIdeConfigManager.LoadedConfig.DisableSslValidation;
            // NumericUpDown throws if it is given a value outside its range of 1 to 99999, so the
            // stored timeouts must lie in that range.
            numericUpDownIDEWaitTime.Value = CIdeConfigManager.LoadedConfig.IDEWaitTimeOut;
            numericUpDownExodusTimeout.Value = CIdeConfigManager.LoadedConfig.ExodusTimeOut;
            numericUpDownApiTimeout.Value = CIdeConfigManager.LoadedConfig.ApiTimeout;

            if ( CIdeConfigManager.LoadedConfig.ChangeManagement != null )
            {
                comboBoxChangeManagement.SelectedItem = CIdeConfigManager.LoadedConfig.ChangeManagement;
            }
            else
            {
                // With no stored value, "Export" is selected, and the next save stores it.
                comboBoxChangeManagement.SelectedItem = "Export";
            }
        }

        internal bool SaveSettings()
        {
            // Returns false without touching the config when saving is disabled here or the main
            // form does not allow it.
            if ( !m_bSavingEnabled || !CMainForm.Main.CanSaveSettings() )
                return false;

            // Set the VE Disable Flag property - this is in the Main Form
            CMainForm.SetResponsiveVEWarningDialogDisabled( checkBoxRspWarnDlgDisabled.Checked );

            // Each helper writes its field and calls SetChanged only when the control differs from
            // the loaded value.
            SaveSslValidation();

            SaveIDETimeOut();

            SaveExodusTimeOut();

            SaveChangeManagement();

            SaveApiTimeOut();

            // Called once, after every field has been updated.
            CIdeConfigManager.SaveConfig();
            return true;
        }

        internal void SaveChangeManagement()
        {
            // The "as string" cast gives null when nothing is selected, and null is then stored if
            // it differs from the loaded value.
            string sChangeManagement = comboBoxChangeManagement.SelectedItem as string;
            if ( CIdeConfigManager.LoadedConfig.ChangeManagement != sChangeManagement )
            {
                CIdeConfigManager.LoadedConfig.ChangeManagement = sChangeManagement;
                CIdeConfigManager.SetChanged();
                return;
            }
        }

        internal void SaveIDETimeOut()
        {
            // Decimal.ToInt32 truncates; these controls show no decimals, so the values are whole
            // numbers such as 30.
            if ( CIdeConfigManager.LoadedConfig.IDEWaitTimeOut != Decimal.ToInt32( numericUpDownIDEWaitTime.Value ) )
            {
                CIdeConfigManager.LoadedConfig.IDEWaitTimeOut = Decimal.ToInt32( numericUpDownIDEWaitTime.Value );
                CIdeConfigManager.SetChanged();
            }
        }
        internal void SaveSslValidation()
        {
            if ( CIdeConfigManager.LoadedConfig.DisableSslValidation != checkBoxDisableSslValidation.Checked )
            {
                if ( checkBoxDisableSslValidation.Checked )
                {
                    ServicePointManager.ServerCertificateValidationCallback = ( ( sender, certificate, chain, sslPolicyErrors ) => { return true; } );
                }
                else
                {
                    ServicePointManager.ServerCertificateValidationCallback = null;

                }
                CIdeConfigManager.LoadedConfig.DisableSslValidation = checkBoxDisableSslValidation.Checked;
                CIdeConfigManager.SetChanged();
            }
        }

        internal void SaveExodusTimeOut()
        {
            if ( CIdeConfigManager.LoadedConfig.ExodusTimeOut !=  Decimal.ToInt32( numericUpDownExodusTimeout.Value ) )
            {
                CIdeConfigManager.LoadedConfig.ExodusTimeOut = Decimal.ToInt32( numericUpDownExodusTimeout.Value );
                CIdeConfigManager.SetChanged();
            }
        }

        internal void SaveApiTimeOut()
        {
            if ( CIdeConfigManager.LoadedConfig.ApiTimeout != Decimal.ToInt32( numericUpDownApiTimeout.Value ) )
            {
                CIdeConfigManager.LoadedConfig.ApiTimeout = Decimal.ToInt32( numericUpDownApiTimeout.Value );
                CIdeConfigManager.SetChanged();
            }
        }
        #endregion Settings Persistence

        private void IdeSettingsForm_Load( object sender, EventArgs e )
        {
        }

        // Save settings when leaving the settings edit panel
        private void IdeSettingsForm_Leave( object sender, EventArgs e)
        {
            // Save all of the settings if saving is enabled, otherwise, just hide the ui banner
            if (m_bSavingEnabled)
            {
                // Runs the timer's save at once, which also stops any pending tick, then hides the
                // banner even when the save succeeded.
                SaveTimerHandler( sender, e );
                panelSettingsNotice.Visible = false;
            }
        }

        /// <summary>
        /// Always reports valid; bTabClosing is not used.
        /// </summary>
        public Task<bool> ValidateSettings( bool bTabClosing)
        {
            // Nothing to validate at this time...
            return Task.FromResult( true );
        }

        #region UI Event Handlers
        private void checkBoxRspWarnDlgDisabled_CheckedChanged( object sender, EventArgs e )
        {
            RestartSaveTimer();
        }
        private void checkBoxDisableSslValidation_CheckedChanged( object sender, EventArgs e )
        {
            RestartSaveTimer();
        }
        private void IDEWaitTime_ValueChanged( object sender, EventArgs e )
        {
            RestartSaveTimer();
        }
        private void ExodusTimeout_ValueChanged( object sender, EventArgs e )
        {
            RestartSaveTimer();
        }
        private void comboBoxChangeManagement_SelectedIndexChanged( object sender, EventArgs e )
        {
            RestartSaveTimer();
        }

        private void numericUpDownApiTimeout_ValueChanged( object sender, EventArgs e )
        {
            RestartSaveTimer();
        }
        #endregion UI Event Handlers
    }
}
