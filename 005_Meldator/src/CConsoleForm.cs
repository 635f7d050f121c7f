using System;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Dockable console that shows the messages the page script logs through the main form. Each
    /// message goes on its own line; Clear empties it.
    /// </summary>
    public partial class CConsoleForm : Form
    {
        public CConsoleForm(Form ParentForm)
        {
            InitializeComponent();
            CUtilityApi.CenterForm(this, ParentForm);
        }

        public void Log(string sMessage)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(Log), sMessage);
                return;
            }
            // Line breaks inside a message are kept as line breaks of the text box.
            textBoxConsole.AppendText((sMessage ?? string.Empty).Replace("\r\n", "\n").Replace("\n", Environment.NewLine) + Environment.NewLine);
        }

        public void Clear()
        {
            textBoxConsole.Clear();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            Clear();
        }

        /// <summary>
        /// A user close only hides the window; the contexts show it again.
        /// </summary>
        private void CConsoleForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
