using System;
using System.Windows.Forms;

namespace PrestoStrPcCmd
{
    /// <summary>
    /// This is an alert dialog box that pops up when running StrPcCmd is requested
    /// </summary>
    public partial class ConfirmDialog : Form
    {
        public bool Remember { get; set; }
        /// <summary>
        /// labelAllow has UseMnemonic off, so an '&amp;' in the command text is shown literally,
        /// not taken as an access key.
        /// </summary>
        public ConfirmDialog(string sQuestion, string sAllowText)
        {
            InitializeComponent();
            Remember = false;
            labelQuestion.Text = sQuestion;
            labelAllow.Text = sAllowText;
        }

        private void ConfirmDialog_Load(object sender, EventArgs e)
        {
            pictureBoxIcon.Image = System.Drawing.SystemIcons.Exclamation.ToBitmap();
        }

        private void ConfirmDialog_Shown(object sender, EventArgs e)
        {
            TopMost = true;
            // This causes the form window to be brought to the front in Windows
            this.Focus();
            this.BringToFront();
        }

        private void ConfirmDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Copied on closing so Remember can be read after ShowDialog returns, whether Yes, No
            // or Esc closed the form.
            Remember = checkBoxRemember.Checked;
        }
    }
}
