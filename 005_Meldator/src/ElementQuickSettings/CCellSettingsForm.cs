using System;
using System.Drawing;
using System.Windows.Forms;

namespace Meldator.ElementQuickSettings
{
    /// <summary>
    /// Quick setting asked before the visual editor's "AppendCell" action: the new cell's width. On OK the page
    /// script is told to do it, the same way the other grid actions of the right-click menu do.
    /// </summary>
    public partial class CCellSettingsForm : Form
    {
        public CCellSettingsForm()
        {
            InitializeComponent();
            numericUpDownValue.Minimum = 1;
            numericUpDownValue.Maximum = 12;
            numericUpDownValue.Value = 1;
        }

        private async void buttonOk_Click(object sender, EventArgs e)
        {
            buttonOk.Enabled = false;
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "AppendCell", "", ((int)numericUpDownValue.Value).ToString());
            DialogResult = DialogResult.OK;
        }
    }
}
