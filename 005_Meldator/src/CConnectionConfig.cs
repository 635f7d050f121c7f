using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Connections editor: adds, changes, deletes and sets the default of the saved connections
    /// (CConnectionList), saving the list after every change. A connection needs a name that no
    /// other connection has and a server host. There is one editor window (Instance).
    /// </summary>
    public partial class CConnectionConfig : Form
    {
        public delegate void ConnectionModifiedHandler();
        /// <summary>
        /// Raised after each saved change, so lists of connections elsewhere can be rebuilt.
        /// </summary>
        public event ConnectionModifiedHandler ConnectionModified;

        private static CConnectionConfig m_Instance;

        /// <summary>
        /// The connection being edited; null while a new one is being entered.
        /// </summary>
        private CPrestoConnection m_EditedConn;
        private string m_sSelectName;
        private bool m_bLoading;
        private bool m_bDirty;

        public static CConnectionConfig Instance
        {
            get
            {
                if (m_Instance == null || m_Instance.IsDisposed)
                    m_Instance = new CConnectionConfig();
                return m_Instance;
            }
        }

        /// <summary>
        /// The connection last added or changed while the editor was open (null when none was).
        /// </summary>
        public CPrestoConnection pLastModifiedConn { get; private set; }

        public CConnectionConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selects the named connection when the editor next opens.
        /// </summary>
        public void SetSelected(string sConnectionName)
        {
            m_sSelectName = sConnectionName;
            if (Visible)
                LoadConnections(sConnectionName);
        }

        /// <summary>
        /// The one window is shown again and again, so each opening starts here rather than in
        /// Shown, which is raised only the first time.
        /// </summary>
        private void CConnectionConfig_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
                return;
            pLastModifiedConn = null;
            LoadConnections(m_sSelectName);
            m_sSelectName = null;
        }

        private static List<CPrestoConnection> AllConnections()
        {
            return new List<CPrestoConnection>(CConnectionList.Connections.GetConnections());
        }

        private void LoadConnections(string sSelectName)
        {
            m_bLoading = true;
            listBoxConnections.Items.Clear();
            foreach (CPrestoConnection Connection in AllConnections())
            {
                listBoxConnections.Items.Add(Connection);
                if (Connection.sName == sSelectName)
                    listBoxConnections.SelectedItem = Connection;
            }
            if (listBoxConnections.SelectedItem == null && listBoxConnections.Items.Count > 0)
                listBoxConnections.SelectedIndex = 0;
            m_bLoading = false;
            ShowConnection(listBoxConnections.SelectedItem as CPrestoConnection);
        }

        private void ShowConnection(CPrestoConnection Connection)
        {
            m_bLoading = true;
            m_EditedConn = Connection;
            textBoxName.Text = Connection?.sName ?? string.Empty;
            textBoxHost.Text = Connection?.sServerLocation ?? string.Empty;
            numericUpDownPort.Value = Connection == null ? 0 : Math.Max(0, Math.Min((int)numericUpDownPort.Maximum, Connection.nServerPort));
            textBoxLibrary.Text = Connection?.sLibrary ?? string.Empty;
            textBoxContentsURL.Text = Connection?.ContentsURL ?? string.Empty;
            checkBoxDefault.Checked = Connection != null && CConnectionList.Connections.DefaultConnection == Connection.UniqueId;
            errorProvider.SetError(textBoxName, "");
            errorProvider.SetError(textBoxHost, "");
            buttonDelete.Enabled = Connection != null;
            m_bLoading = false;
            m_bDirty = false;
        }

        private void listBoxConnections_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_bLoading)
                ShowConnection(listBoxConnections.SelectedItem as CPrestoConnection);
        }

        private void listBoxConnections_Format(object sender, ListControlConvertEventArgs e)
        {
            CPrestoConnection Connection = e.ListItem as CPrestoConnection;
            if (Connection != null)
                e.Value = Connection.sName + " (" + Connection.sServerLocation + ")";
        }

        private void Field_Changed(object sender, EventArgs e)
        {
            if (!m_bLoading)
                m_bDirty = true;
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            listBoxConnections.ClearSelected();
            ShowConnection(null);
            textBoxName.Focus();
        }

        /// <summary>
        /// Refuses an empty name, a name another connection already has (case is ignored) and an
        /// empty host, marking the field at fault; otherwise adds or updates the connection and
        /// saves the list.
        /// </summary>
        private bool SaveConnection()
        {
            string sName = textBoxName.Text.Trim();
            string sHost = textBoxHost.Text.Trim();
            bool bValid = true;

            errorProvider.SetError(textBoxName, "");
            errorProvider.SetError(textBoxHost, "");
            if (sName == string.Empty)
            {
                errorProvider.SetError(textBoxName, "The connection needs a name.");
                bValid = false;
            }
            else
            {
                foreach (CPrestoConnection Other in AllConnections())
                {
                    if (!ReferenceEquals(Other, m_EditedConn) && string.Equals(Other.sName, sName, StringComparison.OrdinalIgnoreCase))
                    {
                        errorProvider.SetError(textBoxName, "A connection named '" + sName + "' already exists.");
                        bValid = false;
                        break;
                    }
                }
            }
            if (sHost == string.Empty)
            {
                errorProvider.SetError(textBoxHost, "The connection needs a server host.");
                bValid = false;
            }
            if (!bValid)
                return false;

            CPrestoConnection Connection = m_EditedConn;
            if (Connection == null)
            {
                Connection = new CPrestoConnection(sName, textBoxLibrary.Text.Trim(), sHost, (int)numericUpDownPort.Value, string.Empty, string.Empty, false, textBoxContentsURL.Text.Trim());
                CConnectionList.Connections.AddConnection(Connection);
            }
            else
            {
                Connection.sName = sName;
                Connection.sServerLocation = sHost;
                Connection.nServerPort = (int)numericUpDownPort.Value;
                Connection.sLibrary = textBoxLibrary.Text.Trim();
                Connection.ContentsURL = textBoxContentsURL.Text.Trim();
            }
            // Connections are listed by the main window only for the server version this client
            // talks to, so what the editor saves is marked with it.
            Connection.sServerVersion = CSystemConstant.serverVersionCode;
            if (checkBoxDefault.Checked || AllConnections().Count == 1)
                CConnectionList.Connections.SetDefaultConnection(Connection);

            CConnectionList.SaveConnectionList();
            pLastModifiedConn = Connection;
            LoadConnections(Connection.sName);
            ConnectionModified?.Invoke();
            return true;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            SaveConnection();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            CPrestoConnection Connection = listBoxConnections.SelectedItem as CPrestoConnection;
            if (Connection == null)
                return;
            if (MessageBox.Show(this, "Delete the connection '" + Connection.sName + "'?", "Presto", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            DeleteConnection(Connection);
        }

        private void DeleteConnection(CPrestoConnection Connection)
        {
            CConnectionList.Connections.RemoveConnection(Connection);
            CConnectionList.SaveConnectionList();
            if (ReferenceEquals(pLastModifiedConn, Connection))
                pLastModifiedConn = null;
            LoadConnections(null);
            ConnectionModified?.Invoke();
        }

        private void buttonSetDefault_Click(object sender, EventArgs e)
        {
            CPrestoConnection Connection = listBoxConnections.SelectedItem as CPrestoConnection;
            if (Connection == null)
                return;
            CConnectionList.Connections.SetDefaultConnection(Connection);
            CConnectionList.SaveConnectionList();
            pLastModifiedConn = Connection;
            ShowConnection(Connection);
            ConnectionModified?.Invoke();
        }

        /// <summary>
        /// Unsaved changes in the fields are saved first; a refused connection keeps the editor
        /// open.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (m_bDirty && !SaveConnection())
                return;
            DialogResult = DialogResult.OK;
        }
    }
}
