using System;
using System.IO;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Source editor tab for a file on this computer (the custom palette), named "cust." plus the
    /// file name. Saving writes the file on disk instead of on the server.
    /// </summary>
    class CScintillaLocalDocTab : CScintillaDocTab
    {
        protected CPrestoIfsFile m_Page;

        public string FilePath
        {
            get { return m_Page.FilePath; }
        }

        public CScintillaLocalDocTab(CPrestoIfsFile PageToShow) : base(PageToShow, PageToShow.FileExt)
        {
            m_Page = PageToShow;

            Text = PageToShow.FileName;
            m_sInternalName = PageToShow.FileName;
            Name = "cust." + m_sInternalName;
        }

        /// <summary>
        /// The save point and title are only reset when the file was written, so a failed write
        /// keeps the document marked as modified.
        /// </summary>
        public override void SaveDocument()
        {
            try
            {
                string sFolder = Path.GetDirectoryName(m_Page.FilePath);
                if (!string.IsNullOrEmpty(sFolder))
                {
                    Directory.CreateDirectory(sFolder);
                }
                File.WriteAllText(m_Page.FilePath, ScintillaBox.Text);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                MessageBox.Show("Unable to save: " + m_Page.FilePath + "\n\n" + ex.Message, "Presto");
                return;
            }

            m_Page.Content = ScintillaBox.Text;
            ScintillaBox.ScintillaControlObject.SetSavePoint();
            Text = m_sInternalName;

            base.SaveDocument();
        }
    }
}
