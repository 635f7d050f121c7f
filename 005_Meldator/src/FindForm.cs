using System;
using System.Windows.Forms;
using Scintilla;

namespace Meldator
{
    /// <summary>
    /// Find dialog for the editor tabs. It is kept by FormProvider and only hidden when closed, so
    /// the last search term stays for Find Next / Find Previous from the menu.
    /// </summary>
    public partial class FindForm : Form
    {
        private ScintillaControl m_Editor;

        public FindForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Points the dialog at the editor of the tab that has just become current.
        /// </summary>
        public void Initialize(ScintillaControl Editor)
        {
            m_Editor = Editor;
        }

        /// <summary>
        /// Shows the dialog for the given editor; the selected text, when there is one on a single
        /// line, becomes the search term.
        /// </summary>
        public void Show(CScintillaTextBox TextBox)
        {
            if (TextBox != null)
            {
                Initialize(TextBox.ScintillaControlObject);
                string sSelected = m_Editor.GetSelectedText();
                if (!string.IsNullOrEmpty(sSelected) && sSelected.IndexOf('\n') < 0)
                    textBoxFind.Text = sSelected;
            }
            // Owned by the editor's window, so it stays above it.
            if (Owner == null && TextBox != null && TextBox.FindForm() != null)
                Owner = TextBox.FindForm();
            if (!Visible)
                base.Show();
            Activate();
            textBoxFind.Focus();
            textBoxFind.SelectAll();
        }

        public string GetSearchTerm()
        {
            return textBoxFind.Text;
        }

        public bool FindNext()
        {
            return CTextSearch.Find(this, m_Editor, textBoxFind.Text, checkBoxMatchCase.Checked, false);
        }

        public bool FindPrevious()
        {
            return CTextSearch.Find(this, m_Editor, textBoxFind.Text, checkBoxMatchCase.Checked, true);
        }

        private void buttonFindNext_Click(object sender, EventArgs e)
        {
            FindNext();
        }

        private void buttonFindPrevious_Click(object sender, EventArgs e)
        {
            FindPrevious();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Hide();
        }

        private void FindForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }

    /// <summary>
    /// The searching shared by the find and replace dialogs. Positions are offsets into the
    /// editor's text; the search wraps around the end (or the start, going backwards).
    /// </summary>
    internal static class CTextSearch
    {
        public static int IndexOf(string sText, string sTerm, int nFrom, bool bMatchCase, bool bBackwards)
        {
            StringComparison eCompare = bMatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            if (!bBackwards)
            {
                int nFound = nFrom <= sText.Length ? sText.IndexOf(sTerm, nFrom, eCompare) : -1;
                if (nFound < 0)
                    nFound = sText.IndexOf(sTerm, 0, eCompare);
                return nFound;
            }
            int nFoundBack = -1;
            // The match must end at or before nFrom.
            if (nFrom - sTerm.Length >= 0)
                nFoundBack = sText.LastIndexOf(sTerm, nFrom - 1, nFrom, eCompare);
            if (nFoundBack < 0 && sText.Length > 0)
                nFoundBack = sText.LastIndexOf(sTerm, sText.Length - 1, sText.Length, eCompare);
            return nFoundBack;
        }

        /// <summary>
        /// Selects the next (or previous) match after (or before) the current selection. A term
        /// that is nowhere in the text gives a message and leaves the selection alone.
        /// </summary>
        public static bool Find(IWin32Window Owner, ScintillaControl Editor, string sTerm, bool bMatchCase, bool bBackwards)
        {
            if (Editor == null || string.IsNullOrEmpty(sTerm))
                return false;

            string sText = Editor.GetText();
            int nSelectionEnd = Editor.SelectionEnd;
            int nSelectionStart = nSelectionEnd - Editor.GetSelectedText().Length;
            int nFound = IndexOf(sText, sTerm, bBackwards ? nSelectionStart : nSelectionEnd, bMatchCase, bBackwards);
            if (nFound < 0)
            {
                MessageBox.Show(Owner, "Cannot find \"" + sTerm + "\".", "Find");
                return false;
            }
            Editor.GotoPos(nFound);
            Editor.SetSelection(nFound, nFound + sTerm.Length);
            return true;
        }

        /// <summary>
        /// Replaces the current selection when it is the search term, then selects the next match.
        /// </summary>
        public static bool Replace(IWin32Window Owner, ScintillaControl Editor, string sTerm, string sReplacement, bool bMatchCase)
        {
            if (Editor == null || string.IsNullOrEmpty(sTerm))
                return false;

            if (string.Compare(Editor.GetSelectedText(), sTerm, !bMatchCase) == 0)
            {
                Editor.Clear();
                Editor.AddText(sReplacement);
            }
            return Find(Owner, Editor, sTerm, bMatchCase, false);
        }

        /// <summary>
        /// Replaces every match in one pass over the text and returns how many were replaced.
        /// </summary>
        public static int ReplaceAll(ScintillaControl Editor, string sTerm, string sReplacement, bool bMatchCase)
        {
            if (Editor == null || string.IsNullOrEmpty(sTerm))
                return 0;

            StringComparison eCompare = bMatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            string sText = Editor.GetText();
            System.Text.StringBuilder Result = new System.Text.StringBuilder();
            int nCount = 0;
            int nPos = 0;
            int nFound;
            while ((nFound = sText.IndexOf(sTerm, nPos, eCompare)) >= 0)
            {
                Result.Append(sText, nPos, nFound - nPos).Append(sReplacement);
                nPos = nFound + sTerm.Length;
                nCount++;
            }
            if (nCount > 0)
            {
                Result.Append(sText, nPos, sText.Length - nPos);
                Editor.SetText(Result.ToString());
            }
            return nCount;
        }
    }
}
