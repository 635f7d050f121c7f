using System;
using System.Windows.Forms;

namespace Meldator.Forms
{
    /// <summary>
    /// Shows one customization of a page. In Pages mode (the page editor's tabs) it can be
    /// renamed, opened in an editor tab or detached from the page; in Attach mode (the attach
    /// dialog's preview) it is only shown.
    /// </summary>
    public partial class EditCustom : Form
    {
        public enum eMode
        {
            Pages,
            Attach
        }

        public delegate void DetachHandler(CPrestoCustomization Customization);
        public event DetachHandler Detach;

        public delegate void RenamedHandler(string sNewName);
        public event RenamedHandler Renamed;

        private CustomizationLink m_Link;
        private CPrestoCustomization m_Customization;

        public EditCustom(CustomizationLink Link, eMode Mode)
        {
            InitializeComponent();
            m_Link = Link;
            textBoxDescription.Text = Link.Description;

            m_Customization = CPrestoConv.Instance.GetCustomization(Link.Type, Link.Id);
            // Collapses CRLF to LF first, then expands every LF to CRLF, so both line-ending
            // styles show as line breaks: "a\r\nb\nc" becomes "a\r\nb\r\nc" with no doubled \r.
            // Null content shows as empty.
            textBoxContent.Text = m_Customization == null ? string.Empty : (m_Customization.Content ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n");

            bool bPages = Mode == eMode.Pages;
            textBoxDescription.ReadOnly = !bPages;
            buttonRename.Visible = bPages;
            buttonOpen.Visible = bPages;
            buttonDetach.Visible = bPages;
            // Without a fetched customization, Open and Detach stay disabled; their handlers pass
            // m_Customization on unchecked.
            buttonOpen.Enabled = m_Customization != null;
            buttonDetach.Enabled = m_Customization != null;
        }

        private void buttonRename_Click(object sender, EventArgs e)
        {
            string sNewName = textBoxDescription.Text.Trim();
            if (sNewName == string.Empty)
            {
                MessageBox.Show(this, "The description can't be empty.", "Presto");
                return;
            }
            // An unchanged name makes no server call.
            if (sNewName == m_Link.Description)
                return;
            if (!EditCustomization.RenameCustomization(m_Link.Type, m_Link.Id, sNewName))
            {
                MessageBox.Show(this, "The customization could not be renamed.\r\nReason: " + CPrestoConv.Instance.sLastCommError, "Presto");
                return;
            }
            // Set only after the server accepted the name, so a failed rename keeps the old text
            // as the unchanged-name baseline.
            m_Link.Description = sNewName;
            Renamed?.Invoke(sNewName);
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            CMainForm.Main.ShowPage(m_Customization);
        }

        private void buttonDetach_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Detach '" + m_Link.Description + "' from this page?", "Presto", MessageBoxButtons.YesNo) == DialogResult.Yes)
                Detach?.Invoke(m_Customization);
        }
    }
}
