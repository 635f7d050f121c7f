/*
 * Lets the user pick a macro from the list the manager loads. Play is enabled once an item is
 * selected, and clicking it stores that macro's name, which GetSelection returns after the dialog
 * closes.
 */
using System;
using System.Windows.Forms;

namespace Meldator.Forms
{
    public partial class MacroSelectionForm : Form
    {
        /// <summary>
        /// Stays empty when the dialog is cancelled without Play being clicked.
        /// </summary>
        private string m_sSelection = string.Empty;


        public MacroSelectionForm(MacroManager Manager)
        {
            InitializeComponent();
            Manager.LoadMacroList();
            comboBoxMacros.DataSource = Manager.GetMacroList();
            comboBoxMacros.DisplayMember = "Name";

        }

        public string GetSelection()
        {
            return m_sSelection;
        }

        private void comboBoxMacros_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonPlay.Enabled = comboBoxMacros.SelectedIndex >= 0;
        }

        private void buttonPlay_Click(object sender, EventArgs e)
        {
            MacroLink macro = (MacroLink)comboBoxMacros.SelectedItem;
            m_sSelection = macro.Name;
        }
    }
}
