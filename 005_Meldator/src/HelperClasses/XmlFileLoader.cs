/*
 * Loads XML documents from a folder beside the running executable, shows a message box and returns
 * null when a file is missing or malformed.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace Meldator.HelperClasses
{
    class XmlFileLoader
    {
        private string m_sAbsoluteBasePath;
        public XmlFileLoader(string sRelativeBasePath)
        {
            // Backslashes are trimmed from both ends of the relative path and one is added on each
            // side, so \data\ and data both resolve to the executable's folder followed by \data\.
            m_sAbsoluteBasePath = new FileInfo(Application.ExecutablePath).Directory?.ToString() + "\\" + sRelativeBasePath.Trim(new char[] { '\\' }) + "\\";
        }

        public XmlDocument GetXmlFromFile(string sFileName)
        {
            // The file name is appended as given, so it may include subfolders.
            string sAbsolutePath = m_sAbsoluteBasePath + sFileName;

            if (!File.Exists(sAbsolutePath))
            {
                MessageBox.Show("Error: Missing Xml file: " + sFileName, "Presto Error");
                return null;
            }

            StreamReader SR = new StreamReader(sAbsolutePath);
            string sDoc = SR.ReadToEnd();
            SR.Close();

            XmlDocument Doc = new XmlDocument();
            try
            {
                // Only an XmlException is caught here, and the caller then receives null.
                Doc.LoadXml(sDoc);
            }
            catch (XmlException)
            {
                MessageBox.Show("Error: Invalid Xml format: " + sFileName, "Presto Error");
                return null;
            }

            return Doc;
        }
    }
}
