using System;
using System.IO;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Shown after an export under MDCMS change management: the export file stays on the server
    /// at the given path, and the user can save a copy of it to submit with the change request.
    /// </summary>
    public partial class MDCMSAddRequestForm : Form
    {
        private string m_sFilePath;

        public MDCMSAddRequestForm(string sFilePath)
        {
            InitializeComponent();
            m_sFilePath = sFilePath;
            textBoxFilePath.Text = sFilePath;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            CPrestoIfsFile IfsFile = CPrestoConv.Instance.GetIfsFile(m_sFilePath);
            if (IfsFile == null)
            {
                MessageBox.Show(this, "The export file could not be downloaded.\r\nReason: " + CPrestoConv.Instance.sLastCommError, "Presto");
                return;
            }
            using (SaveFileDialog Dialog = new SaveFileDialog())
            {
                Dialog.Title = "Save the export file as";
                int nSeparator = Math.Max(m_sFilePath.LastIndexOf('/'), m_sFilePath.LastIndexOf('\\'));
                Dialog.FileName = m_sFilePath.Substring(nSeparator + 1);
                if (Dialog.ShowDialog(this) == DialogResult.OK)
                {
                    File.WriteAllText(Dialog.FileName, IfsFile.Content);
                    DialogResult = DialogResult.OK;
                }
            }
        }
    }
}
