using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Auto logins: the server entries that sign a user in and start a program (program, menu,
    /// library), each with the pages on which the auto login is left (exit points). Entries are
    /// added, changed and deleted on the server; exit points are added from the page on display.
    /// </summary>
    public partial class CAutoLoginsForm : Form
    {
        public delegate void AutoLoginsClosingHandler();
        /// <summary>
        /// Raised as the window closes, so the cached window is dropped and built again next time.
        /// </summary>
        public event AutoLoginsClosingHandler AutoLoginsClosingEvent;

        /// <summary>
        /// Id of the auto login shown on the right; 0 while a new one is being entered.
        /// </summary>
        private int m_nAutoLogin;

        public CAutoLoginsForm(CMainForm ParentForm)
        {
            InitializeComponent();
            LoadAutoLogins(0);
        }

        private void LoadAutoLogins(int nSelectId)
        {
            listBoxAutoLogins.Items.Clear();
            List<AutoLoginLink> Links = CPrestoConv.Instance.GetAutoLoginList();
            foreach (AutoLoginLink Link in Links)
            {
                listBoxAutoLogins.Items.Add(Link);
                if (Link.Id == nSelectId)
                    listBoxAutoLogins.SelectedItem = Link;
            }
            if (listBoxAutoLogins.SelectedItem == null)
                ShowAutoLogin(0);
        }

        private void ShowAutoLogin(int nAutoLogin)
        {
            m_nAutoLogin = nAutoLogin;
            AutoLogin Auto = nAutoLogin == 0 ? new AutoLogin() : CPrestoConv.Instance.GetAutoLogin(nAutoLogin);
            textBoxDescription.Text = Auto.Description ?? string.Empty;
            textBoxProgram.Text = Auto.Program ?? string.Empty;
            textBoxMenu.Text = Auto.Menu ?? string.Empty;
            textBoxLibrary.Text = Auto.Library ?? string.Empty;
            // The server keeps the exit path as the auto login's URL.
            textBoxExitPath.Text = Auto.Url ?? string.Empty;

            listBoxExitPoints.Items.Clear();
            if (nAutoLogin != 0)
            {
                foreach (AutoLoginExitPoint ExitPoint in CPrestoConv.Instance.GetExitList(nAutoLogin))
                    listBoxExitPoints.Items.Add(ExitPoint);
            }
            buttonDelete.Enabled = nAutoLogin != 0;
            buttonAddExitPoint.Enabled = nAutoLogin != 0;
            buttonRemoveExitPoint.Enabled = false;
        }

        private void listBoxAutoLogins_SelectedIndexChanged(object sender, EventArgs e)
        {
            AutoLoginLink Link = listBoxAutoLogins.SelectedItem as AutoLoginLink;
            if (Link != null)
                ShowAutoLogin(Link.Id);
        }

        private void listBoxExitPoints_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonRemoveExitPoint.Enabled = listBoxExitPoints.SelectedItem != null;
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            listBoxAutoLogins.ClearSelected();
            ShowAutoLogin(0);
            textBoxDescription.Focus();
        }

        /// <summary>
        /// An auto login needs a description and the program to start.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (textBoxDescription.Text.Trim() == string.Empty || textBoxProgram.Text.Trim() == string.Empty)
            {
                MessageBox.Show(this, "Please enter a description and the program to start.", "Presto");
                return;
            }
            int nSaved = CPrestoConv.Instance.AddUpdateAutoLogin(m_nAutoLogin, textBoxProgram.Text.Trim(), textBoxMenu.Text.Trim(),
                textBoxLibrary.Text.Trim(), textBoxDescription.Text.Trim(), textBoxExitPath.Text.Trim());
            // A failed edit gives back the id it was given: the call's error tells.
            if (nSaved == 0 || CPrestoConv.Instance.sLastCommError != string.Empty)
            {
                MessageBox.Show(this, "The auto login could not be saved.\r\nReason: " + CPrestoConv.Instance.sLastCommError, "Presto");
                return;
            }
            LoadAutoLogins(nSaved);
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (m_nAutoLogin == 0)
                return;
            if (MessageBox.Show(this, "Delete the auto login '" + textBoxDescription.Text + "'?", "Presto", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            if (!CPrestoConv.Instance.DeleteAutoLogin(m_nAutoLogin))
            {
                MessageBox.Show(this, "The auto login could not be deleted.\r\nReason: " + CPrestoConv.Instance.sLastCommError, "Presto");
                return;
            }
            LoadAutoLogins(0);
        }

        /// <summary>
        /// The page on display in the browser becomes an exit point, described by its page
        /// description.
        /// </summary>
        private async void buttonAddExitPoint_Click(object sender, EventArgs e)
        {
            CPrestoPanel Page = await CPrestoWebBrowser.GetCurrentPageAsync();
            if (Page == null)
            {
                MessageBox.Show(this, "There is no page on display to add as an exit point.", "Presto");
                return;
            }
            string sDescription = Page.Options?.PageDescription ?? string.Empty;
            if (CPrestoConv.Instance.AddExitPoint(m_nAutoLogin, Page.PageID, sDescription) == 0)
            {
                MessageBox.Show(this, "The exit point could not be added.\r\nReason: " + CPrestoConv.Instance.sLastCommError, "Presto");
                return;
            }
            ShowAutoLogin(m_nAutoLogin);
        }

        private void buttonRemoveExitPoint_Click(object sender, EventArgs e)
        {
            AutoLoginExitPoint ExitPoint = listBoxExitPoints.SelectedItem as AutoLoginExitPoint;
            if (ExitPoint == null)
                return;
            if (!CPrestoConv.Instance.DeleteExitPoint(m_nAutoLogin, ExitPoint.ExitPoint))
            {
                MessageBox.Show(this, "The exit point could not be removed.\r\nReason: " + CPrestoConv.Instance.sLastCommError, "Presto");
                return;
            }
            ShowAutoLogin(m_nAutoLogin);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CAutoLoginsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            AutoLoginsClosingEvent?.Invoke();
        }
    }
}
