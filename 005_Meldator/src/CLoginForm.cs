using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Login dialog: the user picks one of the saved connections and enters the profile and
    /// password to sign in with. The connections editor can be opened from here; the main form
    /// hears of any change through ConnectionsListModifiedEvent.
    /// </summary>
    public partial class CLoginForm : Form
    {
        public delegate void ConnectionsListModifiedHandler();
        public event ConnectionsListModifiedHandler ConnectionsListModifiedEvent;

        /// <summary>
        /// What PromptLogin hands back; an empty ConnectionName means the login was cancelled.
        /// </summary>
        public struct LoginCredentials
        {
            public string ConnectionName;
            public string Profile;
            public string Password;
        }

        public CLoginForm()
        {
            InitializeComponent();
        }

        public async Task<LoginCredentials> PromptLogin(string sConnectionName)
        {
            // The list is rebuilt on every prompt, so connections edited since the last login show
            // up.
            LoadConnections(sConnectionName);

            // Fields start empty, so a cancel, or OK with nothing selected, returns an empty
            // ConnectionName.
            LoginCredentials Credentials = new LoginCredentials();
            Credentials.ConnectionName = string.Empty;
            Credentials.Profile = string.Empty;
            Credentials.Password = string.Empty;

            if (await DialogExt.ShowDialogAsync(this) == DialogResult.OK)
            {
                CPrestoConnection Connection = comboBoxConnection.SelectedItem as CPrestoConnection;
                if (Connection != null)
                {
                    Credentials.ConnectionName = Connection.sName;
                    // Only the profile is trimmed; the password is passed exactly as typed, spaces
                    // included.
                    Credentials.Profile = textBoxProfile.Text.Trim();
                    Credentials.Password = textBoxPassword.Text;
                }
            }
            return Credentials;
        }

        private void LoadConnections(string sSelectName)
        {
            comboBoxConnection.Items.Clear();
            foreach (CPrestoConnection Connection in CConnectionList.Connections.GetConnections())
            {
                comboBoxConnection.Items.Add(Connection);
                // With duplicate names the last match stays selected.
                if (Connection.sName == sSelectName)
                    comboBoxConnection.SelectedItem = Connection;
            }
            // An unknown or null name falls back to the first connection; an empty list leaves
            // nothing selected.
            if (comboBoxConnection.SelectedItem == null && comboBoxConnection.Items.Count > 0)
                comboBoxConnection.SelectedIndex = 0;
        }

        /// <summary>
        /// The profile saved with the connection is offered again; the password never is.
        /// </summary>
        private void comboBoxConnection_SelectedIndexChanged(object sender, EventArgs e)
        {
            CPrestoConnection Connection = comboBoxConnection.SelectedItem as CPrestoConnection;
            if (Connection != null)
            {
                textBoxProfile.Text = Connection.sProfile;
                // The port is shown only when above zero: "host" with 8080 gives "host:8080", with
                // 0 just "host".
                labelServerValue.Text = Connection.sServerLocation + (Connection.nServerPort > 0 ? ":" + Connection.nServerPort.ToString() : string.Empty);
            }
            // Cleared on every selection change, even when the new item is not a connection.
            textBoxPassword.Text = string.Empty;
        }

        private void comboBoxConnection_Format(object sender, ListControlConvertEventArgs e)
        {
            CPrestoConnection Connection = e.ListItem as CPrestoConnection;
            if (Connection != null)
                e.Value = Connection.sName;
        }

        private async void buttonConnections_Click(object sender, EventArgs e)
        {
            string sSelected = (comboBoxConnection.SelectedItem as CPrestoConnection)?.sName;
            CConnectionConfig Editor = CConnectionConfig.Instance;
            // The editor is one shared instance; if it is already open, nothing is reloaded or
            // raised.
            if (Editor.Visible)
                return;
            if (sSelected != null)
                Editor.SetSelected(sSelected);
            await DialogExt.ShowDialogAsync(Editor);
            // A connection changed in the editor wins over the one selected before.
            if (Editor.pLastModifiedConn != null)
                sSelected = Editor.pLastModifiedConn.sName;
            LoadConnections(sSelected);
            // Raised after every editor session, whether or not anything changed.
            ConnectionsListModifiedEvent?.Invoke();
        }

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            // Without a selection the dialog stays open; setting DialogResult closes it.
            if (comboBoxConnection.SelectedItem == null)
            {
                MessageBox.Show(this, "Please select a connection.", "Presto");
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
