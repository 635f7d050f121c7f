/*
 * Shows one file in an editor tab and, on save, writes the editor text back through CPrestoConv,
 * keeping the tab caption, internal name and control name in step with the file name.
 */
using System.Windows.Forms;

namespace Meldator
{
    class CScintillaGenDocTab : CScintillaDocTab
    {
        protected CPrestoIfsFile m_Page;

        public string FilePath
        {
            get { return m_Page.FilePath; }
        }

        public CScintillaGenDocTab(CPrestoIfsFile PageToShow) : base(PageToShow, PageToShow.FileExt)
        {
            m_Page = PageToShow;
            
            Text = PageToShow.FileName;
            m_sInternalName = PageToShow.FileName;
            Name = "cust." + m_sInternalName;
        }

        public override void SaveDocument()
        {
            // The save point is set and the caption reset only when UpdateIfsFile reports success;
            // on failure the tab stays as it was and the base save is skipped.
            if (CPrestoConv.Instance.UpdateIfsFile(m_Page.FilePath, ScintillaBox.Text))
            {
                ScintillaBox.ScintillaControlObject.SetSavePoint();
                Text = m_sInternalName;

                base.SaveDocument();
            }
        }

        public void UpdateFileName(string sNewFileName)
        {
            m_Page.FileName = sNewFileName;
            m_sInternalName = sNewFileName;
            Name = "cust." + m_sInternalName;

            SaveDocument();
        }
    }
}
