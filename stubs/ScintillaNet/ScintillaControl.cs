// Replaces Scintilla.ScintillaControl (the outside source-code editor control) with a plain stand-in
// over a multi-line WinForms TextBox: text, selection, caret, lines, undo/redo, save point and the
// Modified event as 005's editor classes use them. No syntax colouring: Colorize and the
// configuration properties are kept but draw nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Scintilla.Configuration;

namespace Scintilla
{
    public class ScintillaControl : TextBox
    {
        public new event EventHandler<ModifiedEventArgs> Modified;

        private readonly Stack<string> m_Undo = new Stack<string>();
        private readonly Stack<string> m_Redo = new Stack<string>();
        private readonly HashSet<Keys> m_IgnoredKeys = new HashSet<Keys>();
        private string m_sLastText = "";
        private string m_sSavePoint = "";
        private bool m_bUndoing = false;

        public ScintillaControl()
        {
            Multiline = true;
            AcceptsTab = true;
            AcceptsReturn = true;
            WordWrap = false;
            ScrollBars = ScrollBars.Both;
            Font = new Font(FontFamily.GenericMonospace, 9f);
        }

        public IScintillaConfig Configuration { get; set; }
        public string ConfigurationLanguage { get; set; }
        public object LegacyConfiguration { get; set; }
        public bool SmartIndentingEnabled { get; set; }
        public int CodePage { get; set; }
        public int ScrollWidth { get; set; }

        public bool IsReadOnly
        {
            get { return ReadOnly; }
            set { ReadOnly = value; }
        }

        public bool IsModify
        {
            // Equal text reads as unmodified; Scintilla stays modified after typing and deleting
            // back until undo reaches the save point.
            get { return Text != m_sSavePoint; }
        }

        public int CurrentPos
        {
            get { return SelectionStart; }
            // Collapses the selection; Scintilla's SetCurrentPos keeps the anchor and selects to
            // the new position.
            set { Select(Math.Min(Math.Max(value, 0), TextLength), 0); }
        }

        public int SelectionEnd
        {
            get { return SelectionStart + SelectionLength; }
        }

        public int LineCount
        {
            get { return Math.Max(Lines.Length, 1); }
        }

        public IList<string> Line
        {
            get { return Lines; }
        }

        public new bool CanUndo
        {
            get { return m_Undo.Count > 0; }
        }

        public bool CanRedo
        {
            get { return m_Redo.Count > 0; }
        }

        public string GetText()
        {
            return Text;
        }

        public void SetText(string sText)
        {
            Text = sText;
        }

        public string GetSelectedText()
        {
            return SelectedText;
        }

        public void AddText(string sText)
        {
            int nPos = CurrentPos;
            Text = Text.Insert(nPos, sText);
            CurrentPos = nPos + sText.Length;
        }

        public new void Clear()
        {
            if (SelectionLength > 0)
            {
                SelectedText = "";
            }
            else if (SelectionStart < TextLength)
            {
                int nPos = SelectionStart;
                Text = Text.Remove(nPos, 1);
                CurrentPos = nPos;
            }
        }

        public void GotoPos(int nPos)
        {
            CurrentPos = nPos;
            ScrollToCaret();
        }

        public void SetSelection(int nStart, int nEnd)
        {
            Select(Math.Min(nStart, nEnd), Math.Abs(nEnd - nStart));
        }

        public void Colorize(int nStart, int nEnd)
        {
        }

        public int TextWidth(int nStyle, string sText)
        {
            // Ignores nStyle; Scintilla measures in the given style's font.
            return TextRenderer.MeasureText(sText, Font).Width;
        }

        public void SetSavePoint()
        {
            m_sSavePoint = Text;
        }

        public void EmptyUndoBuffer()
        {
            m_Undo.Clear();
            m_Redo.Clear();
        }

        public new void Undo()
        {
            if (!CanUndo)
                return;
            m_Redo.Push(Text);
            Restore(m_Undo.Pop());
        }

        public void Redo()
        {
            if (!CanRedo)
                return;
            m_Undo.Push(Text);
            Restore(m_Redo.Pop());
        }

        public void AddIgnoredKey(Keys key)
        {
            m_IgnoredKeys.Add(key);
        }

        public void ClearCmdKey(Keys key)
        {
            m_IgnoredKeys.Add(key);
        }

        public void AddShortcuts(Form form)
        {
            foreach (Control c in form.Controls)
            {
                if (c is ToolStrip strip)
                    AddShortcuts(strip.Items);
            }
        }

        private void AddShortcuts(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                if (item is ToolStripMenuItem menuItem)
                {
                    if (menuItem.ShortcutKeys != Keys.None)
                        AddIgnoredKey(menuItem.ShortcutKeys);
                    AddShortcuts(menuItem.DropDownItems);
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.Z) && !m_IgnoredKeys.Contains(keyData))
            {
                Undo();
                return true;
            }
            if (keyData == (Keys.Control | Keys.Y) && !m_IgnoredKeys.Contains(keyData))
            {
                Redo();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (m_IgnoredKeys.Contains(e.KeyData))
                e.SuppressKeyPress = true;
            base.OnKeyDown(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!m_bUndoing && Text != m_sLastText)
            {
                // One undo step per change; Scintilla merges typing runs into one.
                m_Undo.Push(m_sLastText);
                m_Redo.Clear();
            }
            m_sLastText = Text;
            base.OnTextChanged(e);
            Modified?.Invoke(this, new ModifiedEventArgs());
        }

        private void Restore(string sText)
        {
            m_bUndoing = true;
            try
            {
                Text = sText;
            }
            finally
            {
                m_bUndoing = false;
            }
        }
    }
}
