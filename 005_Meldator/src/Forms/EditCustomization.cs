using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Meldator.Forms
{
    /// <summary>
    /// Right-hand pane of the customizations manager: the selected customization's description
    /// (which can be renamed), the pages that use it, and its content, which can be opened in an
    /// editor tab.
    /// </summary>
    public partial class EditCustomization : Form
    {
        public delegate void CustomizationRenamedHandler(CustomizationLink Link, string sNewName);
        public event CustomizationRenamedHandler CustomizationRenamed;

        private CustomizationLink m_Link;
        private CPrestoCustomization m_Customization;

        public EditCustomization(CustomizationLink Link)
        {
            InitializeComponent();
            m_Link = Link;
            textBoxDescription.Text = Link.Description;
            labelTypeValue.Text = Link.Type.ToString();
            // DateTime.MinValue stands for no recorded change and is shown blank.
            labelChangedValue.Text = Link.LastChanged == DateTime.MinValue ? string.Empty : Link.LastChanged.ToString();

            m_Customization = CPrestoConv.Instance.GetCustomization(Link.Type, Link.Id);
            // Same line-ending normalization as EditCustom: "x\ny" is shown as "x\r\ny"; null
            // content shows as empty.
            textBoxContent.Text = m_Customization == null ? string.Empty : (m_Customization.Content ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n");
            // Open is disabled when the customization could not be fetched; the click handler also
            // checks for null.
            buttonOpen.Enabled = m_Customization != null;

            List<CPageID> Pages = CPrestoConv.Instance.GetPagesUsingCustomization(Link.Type, Link.Id);
            // A null result leaves the pages list empty.
            if (Pages != null)
            {
                foreach (CPageID Page in Pages)
                    listBoxPages.Items.Add(Page.sKey + " / " + Page.sSequence);
            }
        }

        /// <summary>
        /// Sends the new description to the server with the call of the customization's kind.
        /// </summary>
        internal static bool RenameCustomization(ECustomizationType eType, int nId, string sNewName)
        {
            switch (eType)
            {
                case ECustomizationType.Html:
                    return CPrestoConv.Instance.UpdatePageDescription(nId, sNewName);
                case ECustomizationType.Javascript:
                    return CPrestoConv.Instance.UpdateScreenJSDesc(nId, sNewName);
                case ECustomizationType.Transformation:
                    return CPrestoConv.Instance.UpdateTransformationDetails(nId, sNewName);
                // Any other kind makes no server call and returns false, so the caller shows its
                // failure message.
                default:
                    return false;
            }
        }

        private void buttonRename_Click(object sender, EventArgs e)
        {
            string sNewName = textBoxDescription.Text.Trim();
            if (sNewName == string.Empty)
            {
                MessageBox.Show(this, "The description can't be empty.", "Presto");
                return;
            }
            if (sNewName == m_Link.Description)
                return;
            if (!RenameCustomization(m_Link.Type, m_Link.Id, sNewName))
            {
                MessageBox.Show(this, "The customization could not be renamed.\r\nReason: " + CPrestoConv.Instance.sLastCommError, "Presto");
                return;
            }
            // m_Link.Description is not updated here, so until a subscriber changes it, pressing
            // Rename again with the same text calls the server again.
            CustomizationRenamed?.Invoke(m_Link, sNewName);
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            if (m_Customization != null)
                CMainForm.Main.ShowPage(m_Customization);
        }
    }
}
