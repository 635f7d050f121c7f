using System;
using System.Windows.Forms;
using Scintilla;

namespace Meldator
{
    /// <summary>
    /// Replace dialog for the editor tabs; like the find dialog it is kept by FormProvider and
    /// only hidden when closed.
    /// </summary>
    public partial class ReplaceForm : Form
    {
        private ScintillaControl m_Editor;

        public ReplaceForm()
        {
            InitializeComponent();
        }

        public void Initialize(ScintillaControl Editor)
        {
            m_Editor = Editor;
        }

        public void Show(CScintillaTextBox TextBox)
        {
            if (TextBox != null)
            {
                // With a null text box, the previously bound editor stays in use.
                Initialize(TextBox.ScintillaControlObject);
                string sSelected = m_Editor.GetSelectedText();
                // Only a non-empty single-line selection replaces the search term; otherwise the
                // previous term is kept.
                if (!string.IsNullOrEmpty(sSelected) && sSelected.IndexOf('\n') < 0)
                    textBoxFind.Text = sSelected;
            }
            // Owned by the editor's window, so it stays above it.
            if (Owner == null && TextBox != null && TextBox.FindForm() != null)
                Owner = TextBox.FindForm();
            // When already visible, the form is not shown again; Activate only brings it to the
            // front.
            if (!Visible)
                base.Show();
            Activate();
            textBoxFind.Focus();
            textBoxFind.SelectAll();
        }

        private void buttonFindNext_Click(object sender, EventArgs e)
        {
            CTextSearch.Find(this, m_Editor, textBoxFind.Text, checkBoxMatchCase.Checked, false);
        }

        private void buttonReplace_Click(object sender, EventArgs e)
        {
            CTextSearch.Replace(this, m_Editor, textBoxFind.Text, textBoxReplace.Text, checkBoxMatchCase.Checked);
        }

        private void buttonReplaceAll_Click(object sender, EventArgs e)
        {
            int nCount = CTextSearch.ReplaceAll(m_Editor, textBoxFind.Text, textBoxReplace.Text, checkBoxMatchCase.Checked);
            MessageBox.Show(this, nCount.ToString() + " occurrence(s) replaced.", "Replace");
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Hide();
        }

        private void ReplaceForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close (title bar, Alt+F4) is turned into a hide, so the same instance
            // can be shown again; closes for other reasons, such as application exit, proceed.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
