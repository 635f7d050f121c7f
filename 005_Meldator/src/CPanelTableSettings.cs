namespace Meldator
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// The table region of a panel, kept as XML on the server like CPanelWindowSettings. The start
    /// column is CellOffsets[0]; each later offset starts a further column and endcol closes the
    /// last one.
    /// </summary>
    [
        Serializable,
        XmlRoot("table")
    ]
    public class CPanelTableSettings
    {
        public string tablekey { get; set; }

        public int startrow { get; set; }
        public int endrow { get; set; }
        public int endcol { get; set; }

        /// <summary>
        /// Number of header rows at the top of the table.
        /// </summary>
        public int header { get; set; }

        /// <summary>
        /// "Y" or "N".
        /// </summary>
        public string altrows { get; set; }
        public string subfile { get; set; }

        public List<int> CellOffsets { get; set; }

        public CPanelTableSettings()
        {
            CellOffsets = new List<int>();
        }

        /// <summary>
        /// Null or empty input gives the default table, as CPanelWindowSettings.FromXml does for a
        /// window. Malformed XML throws from LoadXml; a deserialize failure shows a message box and
        /// returns null.
        /// </summary>
        public static CPanelTableSettings FromXml(string sXml)
        {
            if (sXml == null || sXml == string.Empty)
            {
                return CPanelTableSettings.GetDefault();
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(sXml);
            string sSimpleXmlInputStr = xmlDoc.OuterXml;

            CPanelTableSettings result = null;
            try
            {
                XmlSerializer xmlSerialize = new XmlSerializer(typeof(CPanelTableSettings));
                TextReader reader = new StringReader(sSimpleXmlInputStr);
                result = (CPanelTableSettings)xmlSerialize.Deserialize(reader);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Table Settings Error");
            }

            return result;
        }

        /// <summary>
        /// Writes the settings as a bare table element, with no XML declaration and no namespace
        /// attributes. It returns empty if an XmlException is raised.
        /// </summary>
        public string GetXml()
        {
            string result = string.Empty;

            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");

                XmlSerializer xmlSerialize = new XmlSerializer(this.GetType());
                StringBuilder stringData = new StringBuilder();
                XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.OmitXmlDeclaration = true;
                using (XmlWriter writer = XmlWriter.Create(stringData, xmlWriterSettings))
                {
                    xmlSerialize.Serialize(writer, this, ns);
                }
                result = stringData.ToString();
            }
            catch (XmlException)
            {

            }
            return result;
        }

        /// <summary>
        /// Fallback table from row 5 to row 10, one column from column 2 to column 79, with one
        /// header row, keyed "TABLE1".
        /// </summary>
        public static CPanelTableSettings GetDefault()
        {
            CPanelTableSettings NewTable = new CPanelTableSettings();
            NewTable.tablekey = "TABLE1";
            NewTable.startrow = 5;
            NewTable.endrow = 10;
            NewTable.endcol = 79;
            NewTable.header = 1;
            NewTable.altrows = "N";
            NewTable.subfile = "N";
            NewTable.CellOffsets.Add(2);

            return NewTable;
        }
    }
}
