using System;
using System.Drawing;
using System.Windows.Forms;

namespace Meldator.ElementQuickSettings
{
    /// <summary>
    /// Quick setting asked before the visual editor's "AddGrid" action: the number of cells in each row of the new grid. On OK the page
    /// script is told to do it, the same way the other grid actions of the right-click menu do.
    /// </summary>
    public partial class CGridSettingsForm : Form
    {
        /// <summary>
        /// Where the dialog opens (the caller sets the mouse position of the right-click); empty
        /// means centred on the owner.
        /// </summary>
        public Point m_startupLocation = Point.Empty;

        public CGridSettingsForm()
        {
            InitializeComponent();
            numericUpDownValue.Minimum = 1;
            numericUpDownValue.Maximum = 12;
            numericUpDownValue.Value = 2;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (m_startupLocation != Point.Empty)
            {
                StartPosition = FormStartPosition.Manual;
                Location = m_startupLocation;
            }
        }

        private async void buttonOk_Click(object sender, EventArgs e)
        {
            buttonOk.Enabled = false;
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_TriggerEvent", "AddGrid", "", ((int)numericUpDownValue.Value).ToString());
            DialogResult = DialogResult.OK;
        }
    }
}
