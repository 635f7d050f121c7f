using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Meldator.Properties;
using WebViewManager;

namespace Meldator
{
    /// <summary>
    /// Tool strip of the server logs: a button that starts and stops recording the session's
    /// input into a log on the server, and a button that opens the list of recorded logs (to
    /// replay, rename or delete them). Recording is done by the page script; it ends when the page
    /// is left, which is why the main form stops it before any navigation.
    /// </summary>
    public class LogsToolStrip : ToolStrip
    {
        private ToolStripLabel m_labelLogs;
        private ToolStripButton m_buttonRecord;
        private ToolStripButton m_buttonManageLogs;
        private bool m_bRecording;

        public LogsToolStrip()
        {
            m_labelLogs = new ToolStripLabel();
            m_labelLogs.Name = "toolStripLabelLogs";
            m_labelLogs.Text = "Logs:";

            m_buttonRecord = new ToolStripButton();
            m_buttonRecord.Name = "toolStripButtonLogToggleRecord";
            m_buttonRecord.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_buttonRecord.ToolTipText = "Start Recording Log";
            m_buttonRecord.Click += ButtonRecord_Click;

            m_buttonManageLogs = new ToolStripButton();
            m_buttonManageLogs.Name = "toolStripButtonManageLogs";
            m_buttonManageLogs.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_buttonManageLogs.ToolTipText = "Server Logs";
            m_buttonManageLogs.Click += ButtonManageLogs_Click;

            SetButtonImages();

            Items.AddRange(new ToolStripItem[] { m_labelLogs, m_buttonRecord, m_buttonManageLogs });
        }

        public bool IsRecording
        {
            get { return m_bRecording; }
        }

        /// <summary>
        /// Asks the page to record the input from here on. Does nothing while already recording;
        /// with no page ready the user is told and nothing starts.
        /// </summary>
        public async Task StartRecordingLog()
        {
            if (m_bRecording)
            {
                return;
            }

            if (!CPrestoWebBrowser.IsReady)
            {
                await MessageBoxAsync.Show(FindForm()?.Handle, "Browser control not ready, log recording not started.", "Presto");
                return;
            }

            await CPrestoWebBrowser.InvokePrestoScript("StartInputRecording");
            m_bRecording = true;
            SetButtonImages();
        }

        /// <summary>
        /// Asks the page to end the recording, which writes the log on the server. Does nothing
        /// when not recording.
        /// </summary>
        public async Task StopRecordingLog()
        {
            if (!m_bRecording)
            {
                return;
            }

            // The flag is cleared first, so a page that went away cannot leave the strip stuck in
            // the recording state.
            m_bRecording = false;
            SetButtonImages();
            if (CPrestoWebBrowser.IsReady)
            {
                await CPrestoWebBrowser.InvokePrestoScript("StopInputRecording");
            }
        }

        public void EnableLogToolStrip()
        {
            m_buttonRecord.Enabled = true;
            m_buttonManageLogs.Enabled = true;
        }

        /// <summary>
        /// Recording needs the page, so it is always disabled; the log list stays available unless
        /// bAll is set (no session).
        /// </summary>
        public void DisableLogToolStrip(bool bAll)
        {
            m_buttonRecord.Enabled = false;
            if (bAll)
            {
                m_buttonManageLogs.Enabled = false;
            }
        }

        private void SetButtonImages()
        {
            try
            {
                m_buttonRecord.Image = m_bRecording ? Resources.stop_recording : Resources.recording;
                m_buttonManageLogs.Image = Resources.play_recorded;
            }
            catch (System.Resources.MissingManifestResourceException)
            {
                // Without the images the buttons show their text.
                m_buttonRecord.DisplayStyle = ToolStripItemDisplayStyle.Text;
                m_buttonManageLogs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            }
            m_buttonRecord.Text = m_bRecording ? "Stop" : "Record";
            m_buttonRecord.ToolTipText = m_bRecording ? "Stop Recording Log" : "Start Recording Log";
            m_buttonManageLogs.Text = "Logs";
        }

        private async void ButtonRecord_Click(object sender, EventArgs e)
        {
            if (m_bRecording)
            {
                await StopRecordingLog();
            }
            else
            {
                await StartRecordingLog();
            }
        }

        private void ButtonManageLogs_Click(object sender, EventArgs e)
        {
            using (Meldator.Forms.ManageLogs LogsForm = new Meldator.Forms.ManageLogs())
            {
                LogsForm.ShowDialog(FindForm());
            }
        }
    }
}
