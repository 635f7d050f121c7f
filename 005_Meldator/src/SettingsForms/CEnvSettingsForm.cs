using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Meldator.SettingsForms
{
    /// <summary>
    /// "Global Settings" tab: the environment configuration with its global page defaults, in a
    /// property grid like the page options; Save sends it to the server.
    /// </summary>
    public partial class CEnvSettingsForm : Form, ISettingsFormInterface
    {
        private SettingsContainerForm m_Container;
        private CEnvConfiguration m_Config;
        private bool m_bChanged;

        public CEnvSettingsForm(SettingsContainerForm Container)
        {
            m_Container = Container;
            InitializeComponent();
            RefreshContent();
        }

        public Task RefreshContent()
        {
            // Revert drops grid edits by binding a new configuration object, and the dirty flag
            // and Save button are reset with it.
            m_Config = new CEnvConfiguration();
            propertyGridSettings.SelectedObject = m_Config;
            m_bChanged = false;
            buttonSave.Enabled = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Unchanged settings always pass. Pending edits are saved here, and a failed save returns
        /// false.
        /// </summary>
        public Task<bool> ValidateSettings(bool bTabClosing)
        {
            if (!m_bChanged)
                return Task.FromResult(true);
            return Task.FromResult(Save());
        }

        private bool Save()
        {
            // On failure the dirty flag stays set, so the next validation tries the save again.
            if (!m_Config.SaveConfiguration())
            {
                MessageBox.Show(this, "The global settings could not be saved.\r\n" + m_Config.LastError, "Presto");
                return false;
            }
            m_bChanged = false;
            buttonSave.Enabled = false;
            return true;
        }

        private void propertyGridSettings_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            m_bChanged = true;
            buttonSave.Enabled = true;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void buttonRevert_Click(object sender, EventArgs e)
        {
            RefreshContent();
        }
    }
}
