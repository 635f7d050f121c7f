/*
 * Holds a window's key and its start and end row and column, and converts it to and from XML whose
 * root element is window. FromXml turns null or empty input into the default window. Otherwise it
 * parses the text with XmlDocument and passes its OuterXml to XmlSerializer. GetXml goes the other
 * way, without an XML declaration or namespace attributes, so its output can be fed back to
 * FromXml.
 */
namespace Meldator
{
    using System;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// XmlRoot names the root element window, so FromXml expects a window element and GetXml writes
    /// one; each public settable property becomes a child element of the same name.
    /// </summary>
    [
        Serializable,
        XmlRoot("window")
    ]
    public class CPanelWindowSettings
    {
        public string windowkey { get; set; }

        public int startrow { get; set; }
        public int startcol { get; set; }

        public int endrow { get; set; }
        public int endcol { get; set; }

        public CPanelWindowSettings()
        {
        }

        /// <summary>
        /// Parsing runs before the try block, so an XmlException from malformed text reaches the
        /// caller; a failure inside deserialization is shown in a message box and the method
        /// returns null.
        /// </summary>
        public static CPanelWindowSettings FromXml(string sXml)
        {
            // Null and the empty string both give a fresh default window (WINDOW1, rows 10 to 13,
            // columns 10 to 50) without any parsing.
            if (sXml == null || sXml == string.Empty)
            {
                return CPanelWindowSettings.GetDefault();
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(sXml);
            string sSimpleXmlInputStr = xmlDoc.OuterXml;

            CPanelWindowSettings result = null;
            try
            {
                XmlSerializer xmlSerialize = new XmlSerializer(typeof(CPanelWindowSettings));
                TextReader reader = new StringReader(sSimpleXmlInputStr); 
                result = (CPanelWindowSettings)xmlSerialize.Deserialize(reader);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Window Settings Error");
            }

           return result;
        }


        public string GetXml()
        {
            string result = string.Empty;


            try
            {
                // An empty prefix mapped to an empty namespace keeps the serializer from writing
                // xmlns:xsi and xmlns:xsd attributes on the root.
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("", "");

                XmlSerializer xmlSerialize = new XmlSerializer(this.GetType());
                StringBuilder stringData = new StringBuilder();
                XmlWriterSettings xmlWriterSettings= new XmlWriterSettings();
                xmlWriterSettings.OmitXmlDeclaration = true;
                XmlWriter writer = XmlWriter.Create(stringData, xmlWriterSettings);
                xmlSerialize.Serialize(writer, this, ns);
                result = stringData.ToString();
            }
            catch (XmlException)
            {

            }
            // An XmlException leaves the result as the empty string; other exception types
            // propagate to the caller.
            return result;
        }

        public static CPanelWindowSettings GetDefault()
        {
            CPanelWindowSettings NewWindow = new CPanelWindowSettings();
            NewWindow.windowkey = "WINDOW1";
            NewWindow.startrow = 10;
            NewWindow.startcol = 10;
            NewWindow.endrow = 13;
            NewWindow.endcol = 50;

            return NewWindow;
        }
    }
}
