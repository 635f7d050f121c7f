/*
 * Lets the user save a string to a file chosen in a save dialog, with the default file name and
 * the filter built from FilePrefix and FileExt.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace Meldator.HelperClasses
{
    class Exporter
    {
        public string FilePrefix { get; set; }
        public string FileExt { get; set; }

        public Exporter()
        {
            FilePrefix = "file";
            FileExt = "txt";
        }

        public void Export(Form CallerForm, string sContents)
        {
            // Show a save dialog.
            if (CallerForm == null || sContents.Length == 0)
            {
                // No dialog opens when there is no owner form or when the contents are empty.
                return;
            }

            using (SaveFileDialog SaveDialog = new SaveFileDialog())
            {
                SaveDialog.CheckFileExists = false;
                SaveDialog.CheckPathExists = true;
                // With the defaults this gives file_ followed by today's date as yyyyMMdd.
                SaveDialog.FileName = FilePrefix + "_" + DateTime.Now.ToString("yyyyMMdd");
                // For FileExt txt the filter reads TXT Files (*.txt)|*.txt|All Files (*.*)|*.*.
                SaveDialog.Filter = FileExt.ToUpper() + " Files (*." + FileExt + ")|*." + FileExt + "|All Files (*.*)|*.*";
                SaveDialog.DefaultExt = FileExt;

                if (SaveDialog.ShowDialog(CallerForm) == DialogResult.OK)
                {
                    // User selected a save file and hit OK.                
                    FileStream fileStream = new FileStream(SaveDialog.FileName, FileMode.Create, FileAccess.Write, FileShare.None);
                    // FileMode.Create overwrites an existing file, and Encoding.Default is the
                    // system's default encoding.
                    StreamWriter FileWriter = new StreamWriter(fileStream, Encoding.Default);

                    // Write the file to disk.
                    FileWriter.Write(sContents);

                    // Finished.
                    FileWriter.Dispose();
                    // The writer is disposed first so its buffered text is flushed before the
                    // stream closes.
                    fileStream.Dispose();
                }
            }
        }
    }
}
