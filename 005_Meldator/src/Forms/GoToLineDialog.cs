using System;
using System.Windows.Forms;
using Scintilla;

namespace Meldator.Forms
{
    /// <summary>
    /// Asks for a line number and moves the editor's caret to the start of that line.
    /// </summary>
    public partial class GoToLineDialog : Form
    {
        public GoToLineDialog(int nLineCount)
        {
            InitializeComponent();
            numericUpDownLine.Minimum = 1;
            numericUpDownLine.Maximum = Math.Max(nLineCount, 1);
            labelLine.Text = "Line number (1 - " + numericUpDownLine.Maximum.ToString() + "):";
        }

        public int LineNumber
        {
            get { return (int)numericUpDownLine.Value; }
        }

        public static void Show(ScintillaControl Editor)
        {
            if (Editor == null)
                return;

            string sText = Editor.GetText();
            using (GoToLineDialog Dialog = new GoToLineDialog(CountLines(sText)))
            {
                if (Dialog.ShowDialog(Editor.FindForm()) == DialogResult.OK)
                {
                    Editor.GotoPos(GetLineStart(sText, Dialog.LineNumber));
                    Editor.Focus();
                }
            }
        }

        internal static int CountLines(string sText)
        {
            int nLines = 1;
            foreach (char c in sText)
            {
                if (c == '\n')
                    nLines++;
            }
            return nLines;
        }

        /// <summary>
        /// Offset of the first character of line nLine (counted from 1); a line past the end gives
        /// the end of the text.
        /// </summary>
        internal static int GetLineStart(string sText, int nLine)
        {
            int nPos = 0;
            for (int i = 1; i < nLine; i++)
            {
                int nBreak = sText.IndexOf('\n', nPos);
                if (nBreak < 0)
                    return sText.Length;
                nPos = nBreak + 1;
            }
            return nPos;
        }
    }
}
