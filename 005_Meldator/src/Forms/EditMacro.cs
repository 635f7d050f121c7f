using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Meldator.Forms
{
    /// <summary>
    /// Right-hand pane of the macro manager: the selected macro's name and content. The content
    /// can be changed and saved; a rename saves the macro under the new name and deletes the old
    /// one.
    /// </summary>
    public partial class EditMacro : Form
    {
        public delegate void MacroRenamedHandler(string sNewName);
        public event MacroRenamedHandler MacroRenamed;

        private CMacro m_Macro;

        public EditMacro(CMacro Macro)
        {
            InitializeComponent();
            m_Macro = Macro;
            textBoxName.Text = Macro.sName;
            textBoxContent.Text = (Macro.sContent ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n");
            buttonSave.Enabled = false;
        }

        private void textBoxContent_TextChanged(object sender, EventArgs e)
        {
            buttonSave.Enabled = true;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            CMacro Changed = new CMacro(m_Macro.sName, textBoxContent.Text, DateTime.Now);
            if (!CPrestoConv.Instance.SaveMacro(Changed))
            {
                MessageBox.Show(this, "The macro could not be saved.\r\nReason: " + CPrestoConv.Instance.sLastCommError, "Presto");
                return;
            }
            m_Macro = Changed;
            buttonSave.Enabled = false;
        }

        /// <summary>
        /// The new name follows the rule of the save macro dialog: letters, digits, underscores
        /// and hyphens only.
        /// </summary>
        private void buttonRename_Click(object sender, EventArgs e)
        {
            string sNewName = textBoxName.Text.Trim();
            if (sNewName == m_Macro.sName)
                return;
            if (!Regex.IsMatch(sNewName, "^[a-zA-Z0-9_\\-]+$"))
            {
                MessageBox.Show(this, "Macro name can only contain English characters, digits, underscore and hyphen.", "Presto");
                return;
            }
            CMacro Renamed = new CMacro(sNewName, textBoxContent.Text, DateTime.Now);
            if (!CPrestoConv.Instance.SaveMacro(Renamed) || !CPrestoConv.Instance.DeleteMacro(m_Macro.sName))
            {
                MessageBox.Show(this, "The macro could not be renamed.\r\nReason: " + CPrestoConv.Instance.sLastCommError, "Presto");
                return;
            }
            m_Macro = Renamed;
            buttonSave.Enabled = false;
            MacroRenamed?.Invoke(sNewName);
        }
    }
}
