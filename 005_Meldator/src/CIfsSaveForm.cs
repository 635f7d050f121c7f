using System;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Asks for the name of a new file on the server; the caller checks the characters, the
    /// extension and that the name is free, and shows the dialog again when one of them fails.
    /// </summary>
    public partial class CIfsSaveForm : Form
    {
        public CIfsSaveForm(string sDefaultFileName)
        {
            InitializeComponent();
            textBoxFileName.Text = sDefaultFileName;
        }

        public string FileName
        {
            get { return textBoxFileName.Text.Trim(); }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (FileName == string.Empty)
            {
                errorProvider.SetError(textBoxFileName, "Please enter a file name.");
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void textBoxFileName_TextChanged(object sender, EventArgs e)
        {
            errorProvider.SetError(textBoxFileName, "");
        }
    }
}
