using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Meldator.HelperClasses;

namespace Meldator.Forms
{
    /// <summary>
    /// Lists the Insight recordings kept on the server (the files of the "insight/" folder) and
    /// lets the user download or delete them, in the way the server logs window handles logs.
    /// </summary>
    public partial class ManageInsights : Form
    {
        /// <summary>
        /// Relative to the server root; passed as-is to the remote listing call.
        /// </summary>
        private const string INSIGHT_PATH = "insight/";

        public ManageInsights()
        {
            InitializeComponent();
            LoadRecordingList();
        }

        private void LoadRecordingList()
        {
            // Download and Delete stay off until the new list arrives, since the items they act on
            // are cleared.
            SetButtons(false);
            listViewRecordings.Items.Clear();
            CUiDownloadHelper.GetRemoteFileList(INSIGHT_PATH, HandleRecordingList);
        }

        /// <summary>
        /// The list comes back through a callback on another thread, and the window may be closed
        /// by then.
        /// </summary>
        private void HandleRecordingList(List<CRemoteFile> Recordings)
        {
            // The list can arrive after the window has closed, and BeginInvoke on a disposed form
            // would throw.
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                // Re-enters this method on the UI thread, where the disposed check runs again
                // before any control is touched.
                BeginInvoke(new Action<List<CRemoteFile>>(HandleRecordingList), Recordings);
                return;
            }
            // Cleared again so that two overlapping refreshes can't leave the list holding both
            // results.
            listViewRecordings.Items.Clear();
            foreach (CRemoteFile Recording in Recordings)
            {
                ListViewItem Item = new ListViewItem(Recording.RemoteFileName);
                Item.Tag = Recording;
                listViewRecordings.Items.Add(Item);
            }
            // Updates the buttons for the new, empty selection; the handler ignores sender and e.
            listViewRecordings_SelectedIndexChanged(null, null);
        }

        private void SetButtons(bool bSelected)
        {
            buttonDownload.Enabled = bSelected;
            buttonDelete.Enabled = bSelected;
        }

        private void listViewRecordings_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetButtons(listViewRecordings.SelectedItems.Count > 0);
            // Must follow SetButtons: Delete accepts any selection, but Download is narrowed to
            // exactly one item.
            buttonDownload.Enabled = listViewRecordings.SelectedItems.Count == 1;
        }

        private void buttonDownload_Click(object sender, EventArgs e)
        {
            // Download is enabled only when exactly one item is selected, so index 0 exists.
            CRemoteFile Recording = listViewRecordings.SelectedItems[0].Tag as CRemoteFile;
            using (SaveFileDialog Dialog = new SaveFileDialog())
            {
                Dialog.Title = "Save the Insight recording as";
                Dialog.FileName = Recording.RemoteFileName;
                if (Dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                string sLocalFile = Dialog.FileName;
                // The download finishes through a callback, and DownloadComplete puts the cursor
                // back.
                Cursor = Cursors.WaitCursor;
                CUiDownloadHelper.DownloadRemoteFile(Recording.RemoteFilePath, sLocalFile, DownloadComplete);
            }
        }

        private void DownloadComplete(string sLocalFile)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(DownloadComplete), sLocalFile);
                return;
            }
            Cursor = Cursors.Default;
            // A null path means the download failed; the reason is the last communication error.
            if (sLocalFile == null)
                MessageBox.Show(this, "Error downloading the recording.\r\nReason: " + CPrestoConv.Instance.sLastCommError, "Presto");
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "You are about to permanently remove the selected recording(s). Do you wish to continue?", "Confirm Deletion", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            bool bSuccess = true;
            foreach (ListViewItem Item in listViewRecordings.SelectedItems)
            {
                // The call comes before the && so that every selected recording is still tried
                // after an earlier failure.
                bSuccess = CPrestoConv.Instance.DeleteIfsFile((Item.Tag as CRemoteFile).RemoteFilePath) && bSuccess;
            }
            // One message covers all failures, and only the last error's reason is shown.
            if (!bSuccess)
                MessageBox.Show(this, "Not all recordings could be deleted.\r\nReason: " + CPrestoConv.Instance.sLastCommError, "Presto");
            // Reloaded even after a partial failure, so the list shows what is left on the server.
            LoadRecordingList();
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            LoadRecordingList();
        }
    }
}
