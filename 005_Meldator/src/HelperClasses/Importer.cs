/*
 * Lets the user pick a file through a modal open dialog owned by the given form and returns the
 * whole file as text, read with Encoding.Default. FileExt is 'txt' unless changed, and it sets the
 * dialog's default extension and the first filter entry. Import returns an empty string when no
 * form is given or the dialog is not confirmed with OK.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;


namespace Meldator.HelperClasses
{
    class Importer
    {
        public string FileExt { get; set; }

        public Importer()
        {
            FileExt = "txt";
        }

        public string Import(Form CallerForm)
        {
            if (CallerForm == null)
            {
                return string.Empty;
            }

            string FileContent = string.Empty;

            using(OpenFileDialog ImportDialog = new OpenFileDialog())
            {
                // The dialog only accepts names of files that exist.
                ImportDialog.CheckFileExists = true;
                ImportDialog.CheckPathExists = true;
                // For example, with FileExt 'csv' the filter is 'CSV Files (*.csv)|*.csv|All Files
                // (*.*)|*.*'.
                ImportDialog.Filter = FileExt.ToUpper() + " Files (*." + FileExt + ")|*." + FileExt + "|All Files (*.*)|*.*";
                ImportDialog.DefaultExt = FileExt;

                if (ImportDialog.ShowDialog(CallerForm) == DialogResult.OK)
                {
                    // FileShare.None opens the file exclusively, so the open throws when another
                    // process already has the file open; the exception is not caught here.
                    FileStream fs = new FileStream(ImportDialog.FileName, FileMode.Open, FileAccess.Read, FileShare.None);
                    StreamReader sr = new StreamReader(fs, Encoding.Default);

                    FileContent = sr.ReadToEnd();

                    sr.Close();
                    fs.Close();
                }
            }


            return FileContent;
        }
    }
}
