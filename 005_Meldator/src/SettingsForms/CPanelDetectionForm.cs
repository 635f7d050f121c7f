using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Meldator.SettingsForms
{
    /// <summary>
    /// "Screen Detection" settings tab: how the server tells screens apart (hash fields, window
    /// size in the hash) and where it reads a screen's description (row, start and end column).
    /// The current screen is shown beside the settings to pick rows and columns from.
    /// </summary>
    public partial class CPanelDetectionForm : Form, ISettingsFormInterface
    {
        private CEnvConfiguration m_Config;
        private bool m_bLoading;
        private bool m_bChanged;

        public CPanelDetectionForm()
        {
            InitializeComponent();
            RefreshContent();
        }

        public Task RefreshContent()
        {
            // Setting_Changed ignores events while this is set, so filling the controls below does
            // not mark the tab changed or enable Save.
            m_bLoading = true;
            // A fresh configuration is read on every refresh and the flags are reset below, so any
            // unsaved edits on the tab are dropped.
            m_Config = new CEnvConfiguration();
            checkBoxUseHashFields.Checked = m_Config.UseHashFields;
            checkBoxIncludeWindowDimensions.Checked = m_Config.IncludeWindowDimensionsInHash;
            checkBoxAutoDetectDescription.Checked = m_Config.AutoDetectDescription;
            textBoxDescriptionRow.Text = m_Config.PanelDescriptionRow;
            textBoxDescriptionStart.Text = m_Config.PanelDescriptionStart;
            textBoxDescriptionEnd.Text = m_Config.PanelDescriptionEnd;
            // NumericUpDown.Value throws outside Minimum..Maximum, so the stored value is clamped.
            // With a Maximum of 5, a stored 9 shows as 5, and 5 is written only when another
            // change leads to a save.
            numericUpDownFunctionKeyRows.Value = Math.Max(numericUpDownFunctionKeyRows.Minimum, Math.Min(numericUpDownFunctionKeyRows.Maximum, m_Config.FunctionKeyPanelRows));
            m_bLoading = false;
            m_bChanged = false;
            buttonSave.Enabled = false;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Shows the screen of the page on display (empty when there is none).
        /// </summary>
        public async Task RefreshScreenData()
        {
            CPrestoPanel Page = await CPrestoWebBrowser.GetCurrentPageAsync();
            string sScreen = string.Empty;
            if (Page != null && Page.Options != null && !string.IsNullOrEmpty(Page.Options.RawScreen) && Page.Options.ScreenWidth > 0)
                sScreen = Meldator.HelperClasses.TextHelpers.AddLinesToRawScreen(Page.Options.ScreenWidth, Page.Options.RawScreen);
            // Collapsing CRLF first and then expanding every LF gives CRLF throughout, which the
            // multi-line box needs: "a\r\nb\nc" becomes "a\r\nb\r\nc", not "a\r\r\nb\r\nc".
            textBoxScreen.Text = sScreen.Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        public async Task<bool> ValidateSettings(bool bTabClosing)
        {
            // When nothing has changed, nothing is checked or written.
            if (!m_bChanged)
                return true;
            return await Task.FromResult(Save());
        }

        /// <summary>
        /// The description row and columns must be whole numbers.
        /// </summary>
        private bool Save()
        {
            int nNumber;
            foreach (TextBox Box in new TextBox[] { textBoxDescriptionRow, textBoxDescriptionStart, textBoxDescriptionEnd })
            {
                // All three boxes are checked before m_Config is touched, so a bad entry leaves
                // the configuration as it was; zero and negatives are refused.
                if (!int.TryParse(Box.Text.Trim(), out nNumber) || nNumber < 1)
                {
                    MessageBox.Show(this, "The description row and columns must be numbers from 1 up.", "Presto");
                    Box.Focus();
                    return false;
                }
            }
            m_Config.UseHashFields = checkBoxUseHashFields.Checked;
            m_Config.IncludeWindowDimensionsInHash = checkBoxIncludeWindowDimensions.Checked;
            m_Config.AutoDetectDescription = checkBoxAutoDetectDescription.Checked;
            m_Config.PanelDescriptionRow = textBoxDescriptionRow.Text.Trim();
            m_Config.PanelDescriptionStart = textBoxDescriptionStart.Text.Trim();
            m_Config.PanelDescriptionEnd = textBoxDescriptionEnd.Text.Trim();
            m_Config.FunctionKeyPanelRows = (int)numericUpDownFunctionKeyRows.Value;
            // On failure m_bChanged stays set, so Save stays enabled and ValidateSettings keeps
            // returning false.
            if (!m_Config.SaveConfiguration())
            {
                MessageBox.Show(this, "The screen detection settings could not be saved.\r\n" + m_Config.LastError, "Presto");
                return false;
            }
            m_bChanged = false;
            buttonSave.Enabled = false;
            return true;
        }

        private void Setting_Changed(object sender, EventArgs e)
        {
            if (m_bLoading)
                return;
            m_bChanged = true;
            buttonSave.Enabled = true;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void buttonRebuildHash_Click(object sender, EventArgs e)
        {
            if (!CPrestoConv.Instance.RebuildHash())
                MessageBox.Show(this, "The screen hashes could not be rebuilt.\r\nReason: " + CPrestoConv.Instance.sLastCommError, "Presto");
            else
                MessageBox.Show(this, "The screen hashes were rebuilt.", "Presto");
        }
    }
}
