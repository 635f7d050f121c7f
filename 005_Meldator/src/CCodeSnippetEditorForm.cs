using System;
using System.IO;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Edits one code snippet and saves it as "&lt;name&gt;.&lt;language&gt;" in SnippetSavePath. An
    /// empty SnippetName means a new snippet.
    /// </summary>
    public partial class CCodeSnippetEditorForm : Form
    {
        private string m_sLanguage;

        public CCodeSnippetEditorForm(string sSnippetSource, string sLanguage)
        {
            m_sLanguage = sLanguage;
            InitializeComponent();
            scintillaTextBoxSnippet.ConfigLanguage = sLanguage;
            scintillaTextBoxSnippet.Text = sSnippetSource ?? string.Empty;
        }

        public string SnippetName
        {
            get { return textBoxName.Text.Trim(); }
            set { textBoxName.Text = value; m_sOriginalName = value; }
        }
        private string m_sOriginalName = string.Empty;

        public string SnippetSavePath { get; set; }

        /// <summary>
        /// A name must be given and be usable as a file name. Saving under another snippet's name
        /// asks before overwriting it.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            string sName = SnippetName;
            // Slashes are rejected on their own so a name can never point into another folder.
            if (sName == string.Empty || sName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || sName.IndexOfAny(new char[] { '\\', '/' }) >= 0)
            {
                MessageBox.Show(this, "Please enter a valid snippet name.", CSystemConstant.MSTR_APPLICATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A null or empty SnippetSavePath leaves a bare file name, resolved against the
            // current directory, e.g. "Header" with "cs" gives "Header.cs".
            string sPath = Path.Combine(SnippetSavePath ?? string.Empty, sName + "." + m_sLanguage);
            // Keeping the name it was opened with (case ignored) overwrites without asking, so
            // only a different name that hits an existing file prompts.
            if (File.Exists(sPath) && !string.Equals(sName, m_sOriginalName, StringComparison.OrdinalIgnoreCase))
            {
                if (MessageBox.Show(this, "A snippet named '" + sName + "' already exists. Replace it?", CSystemConstant.MSTR_APPLICATION_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
            }

            try
            {
                // Skipped when empty because CreateDirectory throws on an empty path.
                if (!string.IsNullOrEmpty(SnippetSavePath))
                    Directory.CreateDirectory(SnippetSavePath);
                File.WriteAllText(sPath, scintillaTextBoxSnippet.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "There was a problem saving the snippet.\n" + ex.Message, CSystemConstant.MSTR_APPLICATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Set only after a successful write, so a failed save keeps the dialog open.
            DialogResult = DialogResult.OK;
        }
    }
}
