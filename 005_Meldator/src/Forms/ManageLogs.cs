/*
 * Runs a dialog that lists log files stored under the server's "log/" folder and lets the user
 * open, replay, rename, download, upload, delete or clear them. Each list load goes through
 * LoadLogList, which disables most controls and asks CUiDownloadHelper for the folder listing;
 * HandleLogList then filters the result, binds it to the grid and re-enables the UI when rows
 * remain. Long transfers show a modal WaitWindow held in m_WaitForm, which the matching completion
 * handler closes. Replay, record and open hand control to CMainForm.Main and close this dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Meldator.HelperClasses;


namespace Meldator.Forms
{
    public partial class ManageLogs : Form
    {
        /// <summary>
        /// The one modal wait window in use for an upload, open or download; completion handlers
        /// close it and reset it to null so the next operation creates a fresh one.
        /// </summary>
        WaitWindow m_WaitForm = null;
        /// <summary>
        /// Target file chosen in the save dialog, kept here because DownloadComplete receives only
        /// the downloaded file and not the destination.
        /// </summary>
        string m_sDownloadPath = null;

        /// <summary>
        /// Bundles the remote path and file text so both can pass to the worker as the single
        /// RunWorkerAsync argument.
        /// </summary>
        private class UploadRequest
        {
            public String Path { get; set; }
            public String Content { get; set; }

            public UploadRequest(string sPath, string sContent)
            {
                this.Path = sPath;
                this.Content = sContent;
            }
        }

        private class DownloadRequest
        {
            public String Path { get; set; }
            public String SavePath { get; set; }

            public DownloadRequest(string sPath)
            {
                this.Path = sPath;
            }
        }

        /// <summary>
        /// The list request starts during construction, before the form is shown.
        /// </summary>
        public ManageLogs()
        {
            InitializeComponent();
            LoadLogList();
        }

        /// <summary>
        /// Controls are disabled before the request so buttons cannot act on stale rows while it is
        /// in flight; HandleLogList receives the result.
        /// </summary>
        private void LoadLogList()
        {
            DisableUI();
            CUiDownloadHelper.GetRemoteFileList("log/", HandleLogList);
        }

        private void HandleLogList(List<CRemoteFile> Logs)
        {
            // A listing that arrives while the form is not visible is dropped and the grid stays
            // unchanged.
            if (!this.Visible)
            {
                return;
            }

            var allLogs = checkBoxAllLogs.Checked;

            // Walks backwards so RemoveAt does not shift entries not yet visited: for [a.log,
            // b.txt], i=1 removes b.txt, then i=0 keeps a.log.
            for (var i = Logs.Count - 1; i >= 0; i--)
            {
                var ext = Path.GetExtension(Logs[i].RemoteFileName);

                if (!ext.Equals(".log", StringComparison.OrdinalIgnoreCase))
                {
                    Logs.RemoveAt(i);
                    continue;
                }

                // Without "Show All Logs", files whose names begin with PrestoCGI or PR_CHGMNG
                // (any case) are hidden, so later Clear and Delete actions cannot reach them.
                if (!allLogs)
                {
                    if (Logs[i].RemoteFileName.StartsWith("PrestoCGI", StringComparison.OrdinalIgnoreCase) ||
                        Logs[i].RemoteFileName.StartsWith("PR_CHGMNG", StringComparison.OrdinalIgnoreCase))
                    {
                        Logs.RemoveAt(i);
                        continue;
                    }
                }
            }

            dataGridViewLogs.DataSource = Logs;

            // With an empty list the controls stay as DisableUI left them, leaving only close,
            // upload, record and the checkbox usable.
            if (Logs.Count > 0)
            {
                EnableUI();
            }
        }

        private void DisableUI()
        {
            // Only top-level controls are visited; disabling panelLogList also disables the grid
            // inside it. The names must match the Name values set in the designer, or the exempt
            // controls would be disabled too.
            foreach (Control uiControl in Controls)
            {
                if ((uiControl.Name != "buttonClose")
                    && (uiControl.Name != "buttonUpload")
                    && (uiControl.Name != "buttonRecordNew")
                    && (uiControl.Name != "checkBoxAllLogs"))
                {
                    uiControl.Enabled = false;
                }
            }
        }

        private void EnableUI()
        {
            // Sets every top-level control to enabled, including the buttons that
            // dataGridViewLogs_SelectionChanged otherwise limits by selection count.
            foreach (Control uiControl in Controls)
            {
                uiControl.Enabled = true;
            }
        }

        private void dataGridViewLogs_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            var newValue = e.FormattedValue;
            var oldValue = dataGridViewLogs.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
        }

        private bool RenameLog(string sOriginal, string sNew)
        {
            // Identical paths count as success without contacting the server.
            if (sOriginal == sNew)
            {
                return true;
            }

            bool bSuccess = false;

            try
            {
                bSuccess = CPrestoConv.Instance.RenameIfsFile(sOriginal, sNew);
            }
            catch (CCommException)
            {
                bSuccess = false;
            }

            if (!bSuccess)
            {
                MessageBox.Show("The log file " + sOriginal + " could not be renamed.", "Rename Error");
            }

            return bSuccess;
        }

        private void buttonRename_Click(object sender, EventArgs e)
        {
            // Relies on exactly one selected row, which dataGridViewLogs_SelectionChanged enforces
            // by enabling Rename only then.
            var row = dataGridViewLogs.SelectedRows[0];
            string sOriginalName = row.Cells[0].FormattedValue as string;

            RenameFile rf = new RenameFile(sOriginalName);

            if (rf.ShowDialog() == DialogResult.OK)
            {
                var sNew = rf.GetRenameValue();
                // The grid shows names without extension, so full paths are rebuilt: "run1"
                // becomes "log/run1.log".
                var oldFile = "log/" + sOriginalName + ".log";
                var newFile = "log/" + sNew + ".log";
                if (RenameLog(oldFile, newFile))
                {
                    // Updating the cell and the bound item's path lets later actions on this row
                    // use the new name without reloading the list.
                    row.Cells[0].Value = sNew;
                    (row.DataBoundItem as CRemoteFile).RemoteFilePath = newFile;
                }
            }
        }

        private void buttonUpload_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Select a Presto log file to upload";
            dlg.Filter = "Presto Logs|*.log";
            dlg.Multiselect = true;
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            dlg.FileOk += OpenDialog_FileOk;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                foreach (var file in dlg.FileNames)
                {
                    FileInfo info = new FileInfo(file);

                    // Each selected file is read whole as text and uploaded under its local file
                    // name inside "log/".
                    var reader = info.OpenText();
                    var sText = reader.ReadToEnd();
                    reader.Close();

                    var sRemoteName = "log/" + info.Name;

                    Cursor.Current = Cursors.WaitCursor;

                    // Each file gets its own worker; ShowDialog blocks this loop until
                    // bw_Upload_RunWorkerCompleted closes the wait window, so files upload one
                    // after another.
                    BackgroundWorker bw = new BackgroundWorker();
                    bw.DoWork += new DoWorkEventHandler(bw_Upload_DoWork);
                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_Upload_RunWorkerCompleted);

                    UploadRequest ur = new UploadRequest(sRemoteName, sText);

                    bw.RunWorkerAsync(ur);
                    m_WaitForm = new WaitWindow("Uploading... Please Wait.");
                    m_WaitForm.ShowDialog();

                    Cursor.Current = Cursors.Default;
                }

                // A single reload after all files are sent refreshes the grid.
                LoadLogList();
            }
        }

        private void OpenDialog_FileOk(object sender, CancelEventArgs e)
        {
            OpenFileDialog dlg = sender as OpenFileDialog;

            foreach (var filename in dlg.FileNames)
            {
                // Keeps the dialog open if any selected name does not end in ".log"; this
                // comparison is case-sensitive.
                if (!filename.EndsWith(".log"))
                {
                    e.Cancel = true;
                    break;
                }
            }
        }

        private void bw_Upload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BackgroundWorker raises this on the UI thread it was started from, so closing the
            // form here is allowed.
            m_WaitForm.Close();
            m_WaitForm = null;
        }

        private void bw_Upload_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread, so it touches only the request and the server connection,
            // never controls.
            UploadRequest ur = e.Argument as UploadRequest;

            CPrestoConv.Instance.UpdateIfsFile(ur.Path, ur.Content);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private async void buttonRecordNew_Click(object sender, EventArgs e)
        {
            // The dialog closes only after recording has started.
            await CMainForm.Main.StartRecordingLog();
            Close();
        }

        /// <summary>
        /// Both the Replay button and the "Launch in Presto" menu item route here.
        /// </summary>
        private async void buttonReplay_Click(object sender, EventArgs e)
        {
            var row = dataGridViewLogs.SelectedRows[0];
            // The log is read from the grid before Close so the path is in hand when playback
            // starts.
            var log = row.DataBoundItem as CRemoteFile;

            Close();

            await CMainForm.Main.OnPlayLogFile(log.RemoteFilePath);
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            bool bSuccess = true;
            // Only the currently bound list is cleared, so logs hidden by the name filter are left
            // on the server.
            var Logs = dataGridViewLogs.DataSource as List<CRemoteFile>;

            if (MessageBox.Show("You are about to permanently remove all logfiles. Do you wish to continue?", "Confirm Clear Logfiles", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                foreach (var log in Logs)
                {
                    // Because of &&, once one delete fails the remaining files are not attempted.
                    bSuccess = bSuccess && CPrestoConv.Instance.DeleteIfsFile(log.RemoteFilePath);
                }

                LoadLogList();

                if (!bSuccess)
                {
                    // Reports the server's last communication error, which describes the failing
                    // delete.
                    MessageBox.Show("Not all server logs were cleared.\r\nReason: " + CPrestoConv.Instance.sLastCommError, "Presto");
                }
                else
                {
                    MessageBox.Show("Server logs cleared.", "Presto");
                }
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("You are about to permanently remove the selected logfile(s). Do you wish to continue?", "Confirm Logfile Deletion", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                bool bSuccess = true;

                foreach (DataGridViewRow row in dataGridViewLogs.SelectedRows)
                {
                    var log = row.DataBoundItem as CRemoteFile;

                    // Same short-circuit as clearing: after the first failure, later selected rows
                    // are skipped.
                    bSuccess = bSuccess && CPrestoConv.Instance.DeleteIfsFile(log.RemoteFilePath);
                }

                if (!bSuccess)
                {
                    MessageBox.Show("Log(s) could not be deleted.\r\nReason: " + CPrestoConv.Instance.sLastCommError, "Presto");
                }

                LoadLogList();
            }
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            var row = dataGridViewLogs.SelectedRows[0];
            var log = row.DataBoundItem as CRemoteFile;

            // OpenComplete runs when the download ends; the modal wait window blocks this handler
            // until that callback closes it.
            CUiDownloadHelper.GetRemoteFile(log.RemoteFilePath, OpenComplete);
            m_WaitForm = new WaitWindow("Downloading... Please Wait.");
            m_WaitForm.ShowDialog();

            Cursor.Current = Cursors.Default;
        }

        private void OpenComplete(CPrestoIfsFile IfsFile)
        {
            // A null file means the download failed; the dialog still closes below.
            if (IfsFile == null)
            {
                MessageBox.Show("Error downloading Log.", "Presto", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                CMainForm.Main.ShowPage(IfsFile);
            }

            if (m_WaitForm != null)
            {
                m_WaitForm.Close();
                m_WaitForm = null;
            }

            this.Close();
        }

        private void dataGridViewLogs_SelectionChanged(object sender, EventArgs e)
        {
            bool bSingle = false;
            if (dataGridViewLogs.SelectedRows.Count == 1)
            {
                bSingle = true;
            }

            // Delete needs one or more rows; the others need exactly one. With three rows selected
            // only Delete is enabled.
            buttonDelete.Enabled = bSingle || dataGridViewLogs.SelectedRows.Count > 1;
            buttonRename.Enabled = bSingle;
            buttonOpen.Enabled = bSingle;
            buttonReplay.Enabled = bSingle;
            buttonDownload.Enabled = bSingle;
        }

        private void buttonDownload_Click(object sender, EventArgs e)
        {
            DataGridViewRow row = dataGridViewLogs.SelectedRows[0];
            CRemoteFile log = row.DataBoundItem as CRemoteFile;

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Select a file to save the downloaded log file as";
            dlg.Filter = "Presto Logs|*.log";
            dlg.CheckPathExists = true;
            dlg.FileName = log.RemoteFileNameWithoutExt;

            // Cancelling returns before any download is requested.
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            m_sDownloadPath = dlg.FileName;

            CUiDownloadHelper.GetRemoteFile(log.RemoteFilePath, DownloadComplete);
            m_WaitForm = new WaitWindow("Downloading... Please Wait.");
            m_WaitForm.ShowDialog();

            Cursor.Current = Cursors.Default;
        }

        private void DownloadComplete(CPrestoIfsFile IfsFile)
        {
            if (IfsFile == null)
            {
                MessageBox.Show("Error downloading Log.", "Presto", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else 
            {
                if (!string.IsNullOrEmpty(m_sDownloadPath))
                {
                    try
                    {
                        // The content is written as text to the chosen path, replacing any
                        // existing file.
                        System.IO.File.WriteAllText(m_sDownloadPath, IfsFile.Content);
                    }
                    catch (IOException ex)
                    {
                        MessageBox.Show("Error saving Log: " + ex.Message, "Presto", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        MessageBox.Show("Error saving Log: " + ex.Message, "Presto", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // Cleared after each attempt so a later callback never writes to an old
                    // destination.
                    m_sDownloadPath = "";
                }
            }

            // Unlike OpenComplete, this leaves the dialog open for further actions.
            if (m_WaitForm != null)
            {
                m_WaitForm.Close();
                m_WaitForm = null;
            }
        }

        private void launchInBrowserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var row = dataGridViewLogs.SelectedRows[0];
            var log = row.DataBoundItem as CRemoteFile;

            var launch = CPrestoWebBrowser.BaseUrl;

            // Turns the admin base URL into the replay page: a base ending ".../prestoadmin/"
            // becomes ".../presto/?inputreplay=1&replay=log/a.log".
            launch = launch.Replace("prestoadmin", "presto");
            launch += "?inputreplay=1&replay=" + log.RemoteFilePath;

            try 
            { 
                // Starting a process with a URL hands it to the system's default browser handler;
                // the dialog closes only if that succeeds.
                System.Diagnostics.Process.Start(launch);
                
                Close();
            }
            catch (System.Exception e1)
            {
                // The full URL is shown so the user can open it by hand.
                MessageBox.Show("Browser failed to launch with error: " + e1.Message + "\n\nThis may be due to settings on your PC.\n\nYou can open the log manually with the following URL:\n\n" + launch, "Failed to Open Browser");
            }

        }

        private void checkBoxAllLogs_CheckedChanged(object sender, EventArgs e)
        {
            // Re-fetches from the server rather than re-filtering, because HandleLogList removes
            // hidden entries from the list it receives.
            LoadLogList();
        }
    }
}
