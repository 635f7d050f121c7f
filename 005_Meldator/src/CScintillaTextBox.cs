/*
 * A WinForms user control that wraps a Scintilla editor and gives the host form text, clipboard,
 * undo/redo and shortcut handling. The constructor loads SciTE settings from
 * Configuration\global.properties beside the executable (when that file exists), then sets the
 * editor to the UTF-8 code page and the chosen language. The public edit methods and the context
 * menu call the same click handlers. Undo and redo availability is pushed to CMainForm.Main after
 * edits. The m_bInitializing flag makes the Modified handler skip edits caused by programmatic
 * text replacement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Scintilla.Configuration;
using Scintilla.Configuration.SciTE;

namespace Meldator
{
    public partial class CScintillaTextBox : UserControl
    {
        /// <summary>
        /// Set through SetCodeSnippetForm; while it is null the Create Snippet item stays hidden
        /// and the Modified handler skips the dragged-snippet check.
        /// </summary>
        CCodeSnippetForm m_CodeSnippetForm = null;

        /// <summary>
        /// Both stay null when global.properties is absent, and the editor is then given a null
        /// Configuration.
        /// </summary>
        ScintillaConfig m_scintillaConfig= null;
        SciTEProperties m_properties=null;


        /// <summary>
        /// Virtual-key codes compared with KeyEventArgs.KeyValue in the KeyDown handler; Ctrl
        /// combined with any of these keys is let through to the editor.
        /// </summary>
        const int BACKSPACE_KEY = 0x8;
        const int TAB_KEY = 0x9;
        const int END_KEY = 0x23;
        const int HOME_KEY = 0x24;
        const int LEFT_ARROW_KEY = 0x25;
        const int UP_ARROW_KEY = 0x26;
        const int RIGHT_ARROW_KEY = 0x27;
        const int DOWN_ARROW_KEY = 0x28;
        const int DELETE_KEY = 0x2E;
        const int A_KEY = 0x41;
        const int C_KEY = 0x43;
        const int V_KEY = 0x56;
        const int X_KEY = 0x58;
        const int Z_KEY = 0x5A;
        /// <summary>
        /// True while InitContent or SetContent replace the text, so the Modified handler ignores
        /// the edits they cause.
        /// </summary>
        bool m_bInitializing = false;
        /// <summary>
        /// Parameterless construction uses the "html" configuration language.
        /// </summary>
        public CScintillaTextBox():this("html") { }
        public CScintillaTextBox(string sConfigLanguage)
        {
            
            // The designer code must build scintillaControl1 first, because every later step here
            // uses it.
            InitializeComponent();

            FileInfo EXEfile = new FileInfo(Application.ExecutablePath);
            // The path is built from the executable's folder, so C:\App\app.exe gives
            // C:\App\Configuration\global.properties.
            FileInfo configPropertiesFile = new FileInfo(EXEfile.Directory.FullName + @"\Configuration\global.properties");
            if (configPropertiesFile.Exists)
            {
                m_properties = new SciTEProperties();
                m_properties.Load(configPropertiesFile);
                m_scintillaConfig = new ScintillaConfig(m_properties);
            }

            // Code page 65001 is UTF-8.
            scintillaControl1.CodePage = 65001;
            scintillaControl1.SmartIndentingEnabled = true;
            scintillaControl1.Configuration = m_scintillaConfig;
            scintillaControl1.ConfigurationLanguage = sConfigLanguage;
            scintillaControl1.KeyDown += scintillaControl1_KeyDown;

            // Syncs the main form's Undo and Redo state with the new, empty buffer; CMainForm.Main
            // must already exist or this throws.
            this.SetUndoRedo();
        }
        public int ScrollWidth
        {
            set
            {
                scintillaControl1.ScrollWidth = value;
            }
            get
            {
                return scintillaControl1.ScrollWidth;
            }
        }
        /// <summary>
        /// Hides Control.Focused so callers get the focus state of the inner editor rather than of
        /// the wrapper.
        /// </summary>
        public new Boolean Focused
        {
            get
            {
                return scintillaControl1.Focused;
            }
        }
        public Size MinimumRequestedSize
        {
            get 
            {
                return new Size(23, 23);
            }
        }
        /// <summary>
        /// Null when no global.properties was found at construction.
        /// </summary>
        public IScintillaConfig Configuration
        {
            get
            {
                return m_scintillaConfig;
            }
        }
        public string ConfigLanguage
        {
            get
            {
                return scintillaControl1.ConfigurationLanguage;
            }
            set
            {
                scintillaControl1.ConfigurationLanguage = value;
            }
        }
        public bool IsReadOnly
        {
            get
            {
                return scintillaControl1.IsReadOnly;
            }
            set
            {
                scintillaControl1.IsReadOnly = value;
            }
        }
        /// <summary>
        /// Reading goes through GetText, so line breaks come back as "\n"; writing goes through
        /// InitContent, which also clears undo history.
        /// </summary>
        public override string Text
        {
            get
            {
                return GetText();
            }
            set
            {
                InitContent(value);
            }
        }
        /// <summary>
        /// Passing null hides the Create Snippet item again.
        /// </summary>
        public void SetCodeSnippetForm(CCodeSnippetForm CodeSnippetForm)
        {
            m_CodeSnippetForm = CodeSnippetForm;
            if (m_CodeSnippetForm != null)
            {
                createSnippetToolStripMenuItem.Visible = true;
            }
            else
            {
                createSnippetToolStripMenuItem.Visible = false;
            }
        }
        public void SetFocus()
        {
            scintillaControl1.Focus();
        }
        /// <summary>
        /// Each public edit command reuses a context-menu handler with null arguments, which works
        /// because none of the handlers read sender or e.
        /// </summary>
        public void Cut()
        {
            cutToolStripMenuItem_Click(null, null);
        }
        public void Delete()
        {
            deleteToolStripMenuItem_Click(null, null);
        }
        public void SelectAll()
        {
            selectAllToolStripMenuItem_Click(null, null);
        }
        public void Copy()
        {
            copyToolStripMenuItem_Click(null, null);
        }
        public void Paste()
        {
            pasteToolStripMenuItem_Click(null, null);
        }
        public void AddText(string sText)
        {
            scintillaControl1.AddText(sText);
        }
        /// <summary>
        /// After a redo, undo becomes possible again; Redo is disabled on the main form once
        /// nothing is left to redo. With nothing to redo, no state changes.
        /// </summary>
        public void Redo()
        {
            if (scintillaControl1.CanRedo)
            {
                scintillaControl1.Redo();
                CMainForm.Main.EnableUndo(true);
                if (!scintillaControl1.CanRedo)
                    CMainForm.Main.EnableRedo(false);
            }
        }
        /// <summary>
        /// Mirrors Redo: after an undo, Redo is enabled, and Undo is disabled once the undo stack
        /// is empty.
        /// </summary>
        public void Undo()
        {
            if (scintillaControl1.CanUndo)
            {
                scintillaControl1.Undo();
                CMainForm.Main.EnableRedo(true);
                if (!scintillaControl1.CanUndo)
                    CMainForm.Main.EnableUndo(false);
            }
        }

        public string GetText()
        {
            // Converts CRLF to LF, so "a\r\nb" becomes "a\nb"; a lone "\r" is left as is.
            return scintillaControl1.GetText().Replace("\r\n", "\n");
        }
        /// <summary>
        /// Loads a new document: text must not be null, since its Length is read for colourising.
        /// </summary>
        public void InitContent(String text)
        {
            m_bInitializing = true;
            scintillaControl1.SetText(text);
            scintillaControl1.Colorize(0, text.Length);
            
            // Setting the save point and then emptying the undo buffer leaves the loaded text
            // marked unmodified and not undoable back to the previous content.
            scintillaControl1.SetSavePoint();
            scintillaControl1.EmptyUndoBuffer();
            scintillaControl1.CurrentPos = 0;
            TabIndex = 0;
            // Widens the horizontal scroll range to fit the longest loaded line.
            SetWidth();
            m_bInitializing = false;

        }
        /// <summary>
        /// Unlike InitContent, this keeps the undo history and the save point and restores the
        /// caret to its old character offset.
        /// </summary>
        private void SetContent(String sText)
        {
            m_bInitializing = true;
            int currpos = scintillaControl1.CurrentPos;
            scintillaControl1.SetText(sText);
            scintillaControl1.Colorize(0, sText.Length);
            scintillaControl1.CurrentPos = currpos;
            m_bInitializing = false;
        }       
        /// <summary>
        /// Walks the menu tree recursively; each item with a shortcut is registered through
        /// AddCommandKey so the editor ignores that key and leaves it to the menu.
        /// </summary>
        public virtual void AddShortcuts(ToolStripItemCollection m)
        {
            foreach (ToolStripItem item in m)
            {
                if (item is ToolStripMenuItem)
                {
                    ToolStripMenuItem tItem = item as ToolStripMenuItem;
                    if (tItem.ShortcutKeys != 0)
                    {
                        AddCommandKey(tItem.ShortcutKeys);
                    }
                    if (tItem.DropDownItems.Count > 0)
                    {
                        AddShortcuts(tItem.DropDownItems);
                    }

                }
            }
        }
        /// <summary>
        /// Any exception from the editor's own registration is swallowed.
        /// </summary>
        public virtual void AddShortcuts(Form form)
        {
            try
            {
                scintillaControl1.AddShortcuts(form);
            }
            catch (Exception) { }
        }
        public virtual void AddCommandKey (Keys shortcutkey)
        {
            int keyValue = (int)shortcutkey;
            // Dictionary.Add throws ArgumentException if the same key is registered twice, for
            // example when two menu items share one shortcut.
            m_acceptedCmdKeys.Add(keyValue, keyValue);
            scintillaControl1.AddIgnoredKey ( shortcutkey);
        }
        /// <summary>
        /// Removes the editor's binding for each Shortcut enum value not registered through
        /// AddCommandKey; the cast works because Shortcut values are Keys values with modifiers.
        /// </summary>
        public virtual void ClearCommandKeys()
        {
            foreach (int key in Enum.GetValues(typeof(Shortcut)))
            {
                if (!m_acceptedCmdKeys.ContainsKey(key))
                {
                   scintillaControl1.ClearCmdKey((Keys)key);
                }
            }
        }
        /// <summary>
        /// Measures each line in style 0, counting a line whose measurement throws as width 0. The
        /// scroll width is only ever increased here, never reduced.
        /// </summary>
        public void SetWidth()
        {
            int maxwidth = 0;
            int width;
            for (int i = 0; i < scintillaControl1.LineCount; i++)
            {
                try
                {
                    width = scintillaControl1.TextWidth(0, scintillaControl1.Line[i]);
                }
                catch (Exception)
                {
                    width = 0;
                }
                if (width > maxwidth)
                    maxwidth = width;
            }
            if (scintillaControl1.ScrollWidth < maxwidth)
            {
                scintillaControl1.ScrollWidth = maxwidth;
            }
        }
        /// <summary>
        /// Key and value are the same int; the dictionary acts as a set of registered shortcut
        /// keys.
        /// </summary>
        private Dictionary<Int32, Int32> m_acceptedCmdKeys = new Dictionary<int, int>();
        public override bool PreProcessMessage(ref Message m)
        {
            return base.PreProcessMessage(ref m);
        }

       
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            scintillaControl1.Clear();
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            scintillaControl1.SelectAll();
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            copyToolStripMenuItem_Click(null, null);
            // Deletes only when something was selected, after the copy has put it on the
            // clipboard.
            if (scintillaControl1.GetSelectedText() != "")
                scintillaControl1.Clear();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sSelectedText = scintillaControl1.GetSelectedText();
            // An empty selection leaves the clipboard unchanged.
            if (sSelectedText != "")
                Clipboard.SetDataObject(sSelectedText);
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            scintillaControl1.Paste();
        }
        private void scintillaControl1_Modified(object sender, Scintilla.ModifiedEventArgs e)
        {
            if (m_bInitializing)
                return;

            String sSelectedText = scintillaControl1.GetSelectedText();
            if (sSelectedText != null)
            {
                // A selection starting with "<%=screen(" moves the caret to the selection end. In
                // "js" mode the whole text is rewritten first, "<%=screen" to "{screen" and "%>"
                // to "}", which shortens one tag by 3 characters: "<%=screen(x)%>" ending at 20
                // becomes "{screen(x)}" ending at 17.
                if (sSelectedText.StartsWith("<%=screen("))
                {
                    int endpos = scintillaControl1.SelectionEnd;
                    // Runs after this handler returns, so the text and selection change outside
                    // the current Modified notification.
                    BeginInvoke((MethodInvoker)delegate
                    {
                    if (ConfigLanguage == "js")
                    {

                        String sContent = scintillaControl1.GetText();

                        sContent = sContent.Replace("<%=screen", "{screen");
                        sContent = sContent.Replace("%>", "}");

                        SetContent(sContent);
                        endpos -= 3;
                    }
                    scintillaControl1.Focus();
                    scintillaControl1.GotoPos(endpos);
                    scintillaControl1.SetSelection(endpos, endpos);
                    });
                }

                // When the selection equals the snippet just dragged from the snippet form, it is
                // collapsed to its end so the caret sits after the dropped snippet.
                if (m_CodeSnippetForm != null)
                {
                    if (sSelectedText.Equals(m_CodeSnippetForm.sDraggedSnippet))
                    {
                        int endpos = scintillaControl1.SelectionEnd;

                        scintillaControl1.Focus();
                        scintillaControl1.GotoPos(endpos);
                        scintillaControl1.SetSelection(endpos, endpos);
                    }
                }
            }
            // Undo is only ever enabled here, never disabled.
            if (scintillaControl1.CanUndo)
            {
                CMainForm.Main.EnableUndo(true);
            }

        }
        /// <summary>
        /// Ctrl without Alt plus any key not in the list (Ctrl+B, say) has its key press
        /// suppressed; Ctrl+Alt combinations pass untouched. Trace output records each decision.
        /// </summary>
        private void scintillaControl1_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.Control && !e.Alt &&
                e.KeyValue != BACKSPACE_KEY &&
                e.KeyValue != TAB_KEY &&
                e.KeyValue != END_KEY &&
                e.KeyValue != HOME_KEY &&
                e.KeyValue != LEFT_ARROW_KEY &&
                e.KeyValue != UP_ARROW_KEY &&
                e.KeyValue != RIGHT_ARROW_KEY &&
                e.KeyValue != DOWN_ARROW_KEY &&
                e.KeyValue != DELETE_KEY &&
                e.KeyValue != A_KEY &&
                e.KeyValue != C_KEY &&
                e.KeyValue != X_KEY &&
                e.KeyValue != V_KEY &&
                e.KeyValue != Z_KEY)
            {
                System.Diagnostics.Trace.WriteLine("Suppressing " + e.KeyValue.ToString());
                e.SuppressKeyPress = true;
            }
            else if (e.Control)
            {
                System.Diagnostics.Trace.WriteLine("Allowing " + e.KeyValue.ToString());
            }
        }

        /// <summary>
        /// Sets both main-form buttons directly from the editor's current state.
        /// </summary>
        public  void SetUndoRedo()
        {
            if (scintillaControl1.CanUndo)
                CMainForm.Main.EnableUndo(true);
            else
                CMainForm.Main.EnableUndo(false);
            if (scintillaControl1.CanRedo)
                CMainForm.Main.EnableRedo(true);
            else
                CMainForm.Main.EnableRedo(false);

        }

        /// <summary>
        /// The item is disabled by the Opening handler when nothing is selected.
        /// </summary>
        private void createSnippetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String sSelectedText = scintillaControl1.GetSelectedText();
            if (sSelectedText != null)
            {
                if (m_CodeSnippetForm != null)
                    m_CodeSnippetForm.ShowSnippetEditor(sSelectedText);
            }
        }

        /// <summary>
        /// Cut, Copy, Delete and Create Snippet are enabled only with a non-empty selection; Paste
        /// and Select All are left as they are.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            bool enable = false;
            if (scintillaControl1.GetSelectedText().Length > 0)
            {
                enable = true;
            }
            createSnippetToolStripMenuItem.Enabled = enable;
            cutToolStripMenuItem.Enabled = enable;
            copyToolStripMenuItem.Enabled = enable;
            deletToolStripMenuItem.Enabled = enable;
        }
    }
}
