using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Asks which server skin to copy and the name of the copy; the caller copies the skin folder
    /// and, when UseSkin is checked, switches to the new skin.
    /// </summary>
    public partial class CCloneSkinForm : Form
    {
        private List<string> m_Skins;

        public CCloneSkinForm(string sCurrentSkin)
        {
            InitializeComponent();
            m_Skins = CPrestoConv.Instance.GetSkinList() ?? new List<string>();
            foreach (string sSkin in m_Skins)
                comboBoxBasedOn.Items.Add(sSkin);
            if (sCurrentSkin != null && comboBoxBasedOn.Items.Contains(sCurrentSkin))
                comboBoxBasedOn.SelectedItem = sCurrentSkin;
            else if (comboBoxBasedOn.Items.Count > 0)
                comboBoxBasedOn.SelectedIndex = 0;
        }

        public string BasedOnSkin
        {
            get { return comboBoxBasedOn.SelectedItem as string; }
        }

        public string SkinName
        {
            get { return textBoxSkinName.Text.Trim(); }
        }

        public bool UseSkin
        {
            get { return checkBoxUseSkin.Checked; }
        }

        /// <summary>
        /// The new name must be given, usable as a folder name, and not the name of a skin that
        /// already exists (compared without case).
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            string sError = string.Empty;
            if (BasedOnSkin == null)
                sError = "Please select the skin to copy.";
            else if (SkinName == string.Empty)
                sError = "Please enter a name for the new skin.";
            else if (SkinName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
                sError = "The skin name contains characters that are not allowed.";
            else if (m_Skins.Exists(s => string.Equals(s, SkinName, StringComparison.OrdinalIgnoreCase)))
                sError = "A skin named '" + SkinName + "' already exists.";

            if (sError != string.Empty)
            {
                errorProvider.SetError(textBoxSkinName, sError);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void textBoxSkinName_TextChanged(object sender, EventArgs e)
        {
            errorProvider.SetError(textBoxSkinName, "");
        }
    }
}
