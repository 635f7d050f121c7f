using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;

using System.Text.RegularExpressions;

namespace PrestoStrPcCmd
{
    public partial class MainForm : Form
    {
        private static MainForm _instance;

        private PcCmdServer m_server;
        private Thread m_serverThread;
        private string m_sConfigFilePath;
        private ILogger m_Logger;
        private bool m_bQuit;

        public MainForm(ILogger Logger)
        {
            m_Logger = Logger;

            InitializeComponent();
            
            // Load existing configuration settings
            m_sConfigFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\BRABELIA\Presto\PrestoStrPcCmd.config";
            // The roaming copy is loaded first. The UpdateSettings check below then reads the flag
            // from the file just loaded.
            LoadConfig();

            // The static Update and ServerStartError methods dereference _instance, so it must be
            // set before StartServer launches the listener thread.
            _instance = this;

            // Update settings to match new version
            if (Properties.Settings.Default.UpdateSettings)
            {
                // Upgrade pulls values from a previous version's user settings. Clearing and
                // saving the flag makes this happen only once.
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpdateSettings = false;
                Properties.Settings.Default.Save();
            }

            PopulateTabs();

            // The listener thread may report a listen error at once. With the window created
            // first, ServerStartError hands it to this thread instead of changing the controls
            // from the listener thread (under Mono the settings tab then stays empty).
            CreateHandle();

            StartServer(Properties.Settings.Default.Port);
        }

        #region Config

        private void LoadConfig()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);

            if ((config != null) && (File.Exists(m_sConfigFilePath)))
            {
                // Overwrites the local user.config. Without a roaming file, the current local
                // settings stay.
                CopyFile(m_sConfigFilePath, config.FilePath);

                // Reload settings from local file
                Properties.Settings.Default.Reload();
            }
        }

        private void SaveConfig()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            // Under Mono this names another file than the one the settings are saved to, and it
            // may not exist.
            if ((config != null) && (File.Exists(config.FilePath)))
            {
                // Called only from Quit, so the roaming copy is refreshed only on an explicit
                // quit.
                CopyFile(config.FilePath, m_sConfigFilePath);
            }
        }

        /// <summary>
        /// Copy file to given destination path.  If the destination path's intermediate directories do not exist,
        /// they will be created.  If the destination path already exists, it will be overwritten.
        /// </summary>
        /// <param name="sSourcePath">Path to source file</param>
        /// <param name="sDestinationPath">Path to destination file</param>
        private void CopyFile(string sSourcePath, string sDestinationPath)
        {
            string dir = Path.GetDirectoryName(sDestinationPath);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            File.Copy(sSourcePath, sDestinationPath, true);
        }

        #endregion

        private void Quit()
        {
            // Save configuration settings
            SaveConfig();

            // Set before Close so FormClosing lets the close go through instead of minimizing to
            // the tray.
            m_bQuit = true;

            this.Close();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;

            // Select first entry of list boxes
            this.listBoxOrigins.SelectedIndex = Math.Min(this.listBoxOrigins.Items.Count - 1, 0);
            this.listBoxPrograms.SelectedIndex = Math.Min(this.listBoxPrograms.Items.Count - 1, 0);

            ToggleRemoveButtons();

            // If this is the first time the program is run, show the settings tab
            if (Properties.Settings.Default.FirstRun)
            {
                Properties.Settings.Default.FirstRun = false;
                Properties.Settings.Default.Save();

                ShowTab("tabPageSettings");
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool bShuttingDown = false;

            if ((e.CloseReason == CloseReason.WindowsShutDown) || (e.CloseReason == CloseReason.TaskManagerClosing))
            {
                // Windows is shutting down...
                bShuttingDown = true;
            }
            
            // The form really closes only on Quit, when minimize-on-close is off, or when Windows
            // or Task Manager ends it. Every other close is cancelled and turned into a minimize,
            // so the server keeps running.
            if (m_bQuit || !Properties.Settings.Default.MinimizeOnClose || bShuttingDown)
            {
                m_server.Stop();
                // Under Mono the tray icon is otherwise left to its finalizer, which fails once the
                // window system has shut down.
                notifyIcon1.Dispose();
            }
            else
            {
                this.WindowState = FormWindowState.Minimized;
                // Cancelling keeps the form and server alive. The Resize handler then hides the
                // window from the taskbar.
                e.Cancel = true;
            }
        }

        private void MainForm_Resize(object sender, EventArgs e)
        {
            // Under Mono a change of ShowInTaskbar recreates the window; without a window manager
            // the new minimized window never maps and the program hangs, so it is left alone there.
            if (Type.GetType("Mono.Runtime") != null)
            {
                return;
            }

            if (WindowState == FormWindowState.Minimized)
            {
                // A minimized form leaves only the tray icon visible.
                this.ShowInTaskbar = false;
            }
            else
            {
                ShowInTaskbar = true;
            }
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
            // Switching TopMost on and off brings the window to the front without keeping it above
            // other windows.
            this.TopMost = true;
            this.TopMost = false;
        }

        private void buttonRemoveServer_Click(object sender, EventArgs e)
        {
            int nIndex = listBoxOrigins.SelectedIndex;

            if (nIndex < 0)
            {
                return;
            }

            // Remove selected origin from list
            string sOrigin = (string)listBoxOrigins.Items[nIndex];
            OriginManager.GetInstance().RemoveOrigin(sOrigin);

            PopulateOrigins();
        }

        private void buttonRemoveProgram_Click(object sender, EventArgs e)
        {
            int nIndex = listBoxPrograms.SelectedIndex;

            if (nIndex < 0)
            {
                return;
            }

            // Remove selected program from list
            string sProgram = (string)listBoxPrograms.Items[nIndex];
            ProgramManager.GetInstance().RemoveProgram(sProgram);

            PopulatePrograms();
        }

        private void buttonRemoveRegEx_Click(object sender, EventArgs e)
        {
            int nIndex = listBoxRegEx.SelectedIndex;

            if (nIndex < 0)
            {
                return;
            }

            // Remove selected expression from list
            string sRegEx = (string)listBoxRegEx.Items[nIndex];
            RegExManager.GetInstance().RemoveRegEx(sRegEx);

            PopulateRegEx();
        }

        private void buttonAddNewRegEx_Click(object sender, System.EventArgs e)
        {
            // Try the input RegEx
            try
            {
                // An invalid pattern makes Regex throw. The input text is arbitrary because only
                // the pattern is being tested.
                Regex.IsMatch("TEST", textBoxNewRegEx.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("Invalid regular expression", "StrPcCmd Error");
                return;
            }

            // An empty pattern is a valid regex and passes the test above, so it is rejected
            // separately.
            if (string.IsNullOrEmpty(textBoxNewRegEx.Text))
            {
                return;
            }

            // Add new expression to list
            RegExManager.GetInstance().AddRegEx(textBoxNewRegEx.Text);

            textBoxNewRegEx.Text = string.Empty;

            PopulateRegEx();
        }

        private void buttonSaveSettings_Click(object sender, EventArgs e)
        {
            // Clears any earlier listen error so that only a failure of this restart is shown.
            labelListenError.Text = "";

            SaveSettings();

            // Restarting applies a changed port right away.
            StartServer(Properties.Settings.Default.Port);
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Importing a configuration file will overwrite your existing configuration. Are you sure you wish to continue?", "Confirm Import", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                OpenFileDialog dlg = new OpenFileDialog();

                dlg.Title = "Select a config file to import";
                dlg.Filter = "Config Files|*.config";
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;
                // The handler keeps the dialog open while any chosen name lacks the .config
                // ending.
                dlg.FileOk += new System.ComponentModel.CancelEventHandler(OpenDialog_FileOk);

                // Call the ShowDialog method to show the dialog box.
                DialogResult userClickedOK = dlg.ShowDialog();

                // Process input if the user clicked OK.
                if (userClickedOK == DialogResult.OK)
                {
                    // Multiselect is left at its default, so this loop sees a single file.
                    foreach (string sFile in dlg.FileNames) 
                    {
                        FileInfo fi = new FileInfo(sFile);
                        StreamReader sr = fi.OpenText();
                        string sContents = sr.ReadToEnd();
                        sr.Close();

                        SerializableSettings sObject = null;
                        try
                        {
                            sObject = JsonConvert.DeserializeObject<SerializableSettings>(sContents);
                        }
                        catch (JsonException)
                        {
                        }

                        if (sObject == null)
                        {
                            MessageBox.Show("Invalid configuration file", "StrPcCmd Error");
                            return;
                        }

                        sObject.UpdateSettings();

                        // Reload all managers
                        OriginManager.GetInstance().ReloadOrigins();
                        ProgramManager.GetInstance().ReloadPrograms();
                        RegExManager.GetInstance().ReloadRegEx();
                    }

                    PopulateTabs();
                    // This persists to the local user.config. The roaming copy is written only on
                    // Quit.
                    Properties.Settings.Default.Save();
                }
            }
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.CheckFileExists = false;
                sfd.CheckPathExists = true;
                sfd.FileName = "user.config";
                sfd.Filter = "Config Files|*.config|All Files (*.*)|*.*";
                sfd.DefaultExt = "config";

                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // FileMode.Create truncates an existing file of the same name.
                    FileStream fs = new FileStream(sfd.FileName, FileMode.Create, FileAccess.Write, FileShare.None);
                    StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default);

                    string sSerializedData = JsonConvert.SerializeObject(new SerializableSettings(), Newtonsoft.Json.Formatting.Indented);

                    sw.Write(sSerializedData);
                    // Disposing the writer flushes its buffer and closes the underlying stream, so
                    // it must come first. The later fs.Dispose only repeats the close.
                    sw.Dispose();
                    fs.Dispose();

                    this.Cursor = Cursors.Default;
                }
            }
        }
        private void OpenDialog_FileOk(object sender, CancelEventArgs e)
        {
            OpenFileDialog dialog = sender as OpenFileDialog;
            foreach (String fileName in dialog.FileNames)
            {
                // EndsWith is case-sensitive here, so a name ending in ".CONFIG" is rejected.
                if (fileName.EndsWith(".config") != true)
                {
                    e.Cancel = true;
                    return;
                }

            }

            return;
        }

        private void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToggleRemoveButtons();
        }

        private void ToggleRemoveButtons()
        {
            if (listBoxOrigins.SelectedIndex >= 0)
            {
                this.buttonRemoveServer.Enabled = true;
            }
            else
            {
                this.buttonRemoveServer.Enabled = false;
            }

            if (listBoxPrograms.SelectedIndex >= 0)
            {
                this.buttonRemoveProgram.Enabled = true;
            }
            else
            {
                this.buttonRemoveProgram.Enabled = false;
            }

            if (listBoxRegEx.SelectedIndex >= 0)
            {
                this.buttonRemoveRegEx.Enabled = true;
            }
            else
            {
                this.buttonRemoveRegEx.Enabled = false;
            }
        }

        private void PopulateTabs()
        {
            PopulateOrigins();
            PopulatePrograms();
            PopulateRegEx();
            PopulateSettings();
        }

        private void PopulateOrigins()
        {
            // Save selected index
            int nIndex = listBoxOrigins.SelectedIndex;

            // Clearing resets SelectedIndex to -1, which is why the index is read first.
            listBoxOrigins.Items.Clear();

            List<string> lOrigins = OriginManager.GetInstance().GetOrigins();
            foreach (string sOrigin in lOrigins)
            {
                listBoxOrigins.Items.Add(sOrigin);
            }

            // Restore selected index and clamp to valid range
            listBoxOrigins.SelectedIndex = Math.Min(this.listBoxOrigins.Items.Count - 1, nIndex);

            ToggleRemoveButtons();
        }

        private void PopulatePrograms()
        {
            // Save selected index
            int nIndex = listBoxPrograms.SelectedIndex;

            listBoxPrograms.Items.Clear();

            List<string> lPrograms = ProgramManager.GetInstance().GetPrograms();
            foreach (string sProgram in lPrograms)
            {
                listBoxPrograms.Items.Add(sProgram);
            }

            // Restore selected index and clamp to valid range
            listBoxPrograms.SelectedIndex = Math.Min(this.listBoxPrograms.Items.Count - 1, nIndex);

            ToggleRemoveButtons();
        }

        private void PopulateRegEx()
        {
            // Save selected index
            int nIndex = listBoxRegEx.SelectedIndex;

            listBoxRegEx.Items.Clear();

            List<string> lRegEx = RegExManager.GetInstance().GetRegEx();
            foreach (string sRegEx in lRegEx)
            {
                listBoxRegEx.Items.Add(sRegEx);
            }

            // Restore selected index and clamp to valid range
            listBoxRegEx.SelectedIndex = Math.Min(listBoxRegEx.Items.Count - 1, nIndex);

            ToggleRemoveButtons();
        }

        private void PopulateSettings()
        {
            // NumericUpDown throws if the stored port is outside its range of 1024 to 65534.
            numericUpDownPort.Value = Properties.Settings.Default.Port;
            checkBoxMinOnClose.Checked = Properties.Settings.Default.MinimizeOnClose;
            checkBoxEnableLogging.Checked = Properties.Settings.Default.Logging;
        }

        private void SaveSettings()
        {
            // The control limits the value to 1024 to 65534, so the cast cannot overflow.
            Properties.Settings.Default.Port = (int)numericUpDownPort.Value;
            Properties.Settings.Default.MinimizeOnClose = checkBoxMinOnClose.Checked;
            Properties.Settings.Default.Logging = checkBoxEnableLogging.Checked;

            Properties.Settings.Default.Save();
        }

        private void StartServer(int nPort)
        {
            // Stop server, if already running
            if (m_server != null)
            {
                m_server.Stop();
                m_server = null;
            }

            m_server = new PcCmdServer(m_Logger);
            // Listen runs on its own thread so the UI thread stays responsive. The port value is
            // captured when the thread is created.
            m_serverThread = new Thread(new ThreadStart(() => { m_server.Listen(nPort); }));
            m_serverThread.Start();
        }

        private void ShowServerStartError(string sError)
        {
            // The tab name must match the page's Name from the designer.
            this.tabControl1.SelectTab("tabPageSettings");
            this.labelListenError.Text = sError;
        }

        public static void UpdatePrograms()
        {
            // This can be called from a non-UI thread. Invoke re-runs it on the UI thread and
            // blocks the caller until it finishes.
            if (_instance.InvokeRequired)
            {
                _instance.Invoke(new MethodInvoker(() => UpdatePrograms()));
                return;
            }

            _instance.PopulatePrograms();
        }

        public static void UpdateOrigins()
        {
            if (_instance.InvokeRequired)
            {
                _instance.Invoke(new MethodInvoker(() => UpdateOrigins()));
                return;
            }

            _instance.PopulateOrigins();
        }

        public static void ServerStartError(string sError)
        {
            if (_instance.InvokeRequired)
            {
                _instance.Invoke(new MethodInvoker(() => ServerStartError(sError)));
                return;
            }

            _instance.ShowServerStartError(sError);
        }

        #region Context Menu

        private void toolStripMenuItemQuit_Click(object sender, EventArgs e)
        {
            Quit();
        }

        private void toolStripMenuItemServers_Click(object sender, EventArgs e)
        {
            ShowTab("tabPageServers");
        }

        private void toolStripMenuItemPrograms_Click(object sender, EventArgs e)
        {
            ShowTab("tabPagePrograms");
        }

        private void toolStripMenuItemExpressions_Click(object sender, EventArgs e)
        {
            ShowTab("tabPageRegEx");
        }

        private void toolStripMenuItemSettings_Click(object sender, EventArgs e)
        {
            ShowTab("tabPageSettings");
        }

        private void ShowTab(string sTabName)
        {
            // Restoring from minimized also triggers Resize, which brings back the taskbar entry.
            this.WindowState = FormWindowState.Normal;
            this.tabControl1.SelectTab(sTabName);
        }

        #endregion
    }
}
