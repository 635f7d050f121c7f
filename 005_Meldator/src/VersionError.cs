/*
 * Dialog that shows a version warning. Setting sWarningMessage writes straight into the label, and
 * clicking the link opens a fixed knowledge-base web page through the shell.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace Meldator
{
    public partial class VersionError : Form
    {
        public string sWarningMessage
        {
            set
            {
                WarningMessage.Text = value;
            }
        }
        public VersionError()
        {
            InitializeComponent();
        }

        private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://kb.example/kb_task.pgm?task=DISPLAY&TSK=8486");
        }
    }
}
