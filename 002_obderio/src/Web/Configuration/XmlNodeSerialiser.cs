using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace obderio.Web.Configuration
{
    public class XmlNodeSerialiser
    {
        /// <summary>
        /// Serializes a .net object to an xml node representation.
        /// </summary>
        /// <param name="type">The type of the object to serialize</param>
        /// <param name="value">The object instance to serialize</param>
        /// <returns>An XmlNode representing corresponding to the value and type passed in</returns>
        public static XmlNode Serialize(Type type, object value)
        {
            // CloseOutput is false so the memory stream stays open after writing, for the reload
            // below.
            XmlSerializer xmlSerializer = new XmlSerializer(type);
            
            MemoryStream memoryStream = new MemoryStream();
            XmlWriterSettings settings = new XmlWriterSettings();
            
            settings.OmitXmlDeclaration = true;
            settings.ConformanceLevel = ConformanceLevel.Auto;
            settings.CloseOutput = false;
            
            XmlWriter writer = XmlWriter.Create(new XmlFragmentWriter(memoryStream, System.Text.Encoding.UTF8), settings);
            xmlSerializer.Serialize(writer, value);
            writer.Flush();
            
            XmlDocument doc = new XmlDocument();
            memoryStream.Seek(0, SeekOrigin.Begin);
            // The output is parsed back into a document, and its first child is the serialised
            // root element, since no declaration is written.
            doc.Load(memoryStream);
            
            return doc.FirstChild;
        }

        /// <summary>
        /// Writes the node's OuterXml to a stream with the default UTF-8 StreamWriter and
        /// deserialises from it. A node that does not match the type's root makes XmlSerializer
        /// throw.
        /// </summary>
        public static object Deserialize(Type type, XmlNode node)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(type);

            MemoryStream memoryStream = new MemoryStream();
            StreamWriter m_streamWriter = new StreamWriter(memoryStream);
            m_streamWriter.Write(node.OuterXml);
            m_streamWriter.Flush();
            memoryStream.Seek(0, SeekOrigin.Begin);

            return xmlSerializer.Deserialize(memoryStream);
        }
    }

}
