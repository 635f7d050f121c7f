using System;
using System.Windows.Forms;

namespace Meldator.Forms
{
    /// <summary>
    /// Asks for the new name of a server log file (shown without its extension).
    /// </summary>
    public partial class RenameFile : Form
    {
        public RenameFile(string sOriginalName)
        {
            InitializeComponent();
            textBoxName.Text = sOriginalName;
        }

        public string GetRenameValue()
        {
            // Trimmed, so a name of only spaces counts as empty.
            return textBoxName.Text.Trim();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (GetRenameValue() == string.Empty)
            {
                errorProvider.SetError(textBoxName, "The name can't be empty.");
                return;
            }
            // Setting DialogResult closes the modal dialog; the OK button has no DialogResult of
            // its own, so an empty name keeps it open.
            DialogResult = DialogResult.OK;
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            // An empty string clears the error mark.
            errorProvider.SetError(textBoxName, "");
        }
    }
}
