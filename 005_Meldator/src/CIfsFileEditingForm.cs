using System;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Asks for the path of a file on the server (IFS) to open in an editor tab.
    /// </summary>
    public partial class CIfsFileEditingForm : Form
    {
        public CIfsFileEditingForm()
        {
            InitializeComponent();
        }

        public string Path
        {
            get { return textBoxPath.Text.Trim(); }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (Path == string.Empty)
            {
                errorProvider.SetError(textBoxPath, "Please enter the path of the file to open.");
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void textBoxPath_TextChanged(object sender, EventArgs e)
        {
            errorProvider.SetError(textBoxPath, "");
        }
    }
}
