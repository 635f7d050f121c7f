using System;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Asks for a (new) name. The message passed in, or set later with SetError, is shown beside
    /// the name, for example when the name is empty or already in use; callers show the same
    /// dialog again until the server accepts the name.
    /// </summary>
    public partial class CIfsRenameForm : Form
    {
        public CIfsRenameForm(string sFileName, string sError)
        {
            InitializeComponent();
            textBoxFileName.Text = sFileName;
            SetError(sError);
        }

        public string FileName
        {
            get { return textBoxFileName.Text.Trim(); }
        }

        public void SetError(string sError)
        {
            labelError.Text = sError;
            labelError.Visible = !string.IsNullOrEmpty(sError);
        }

        /// <summary>
        /// A blank name is refused here, so callers never get an empty name with OK.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (FileName == string.Empty)
            {
                SetError("The name can't be empty");
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
