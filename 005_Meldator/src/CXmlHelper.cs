using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace Meldator
{
	/// <summary>
	/// Helper class to load and parse the XML file
	/// </summary>
	class CXmlHelper
	{
		/// <summary>
		/// Loads the Xml Document for a file path
		/// Throws an FileNotFound Exception if the file can't be find
		/// Throws an XmlException exception if the file doesn't compile as a valid Xml
		/// </summary>
		/// <param name="sFilePath">The File path to load</param>
		/// <returns>The XmlDocument object</returns>
		public static XmlDocument LoadDocumentFromFile(string sFilePath)
		{
			// Checked first so a missing file reports its path in a FileNotFoundException.
			if (!File.Exists(sFilePath))
			{
				throw new FileNotFoundException("Missing Xml file: " + sFilePath);
			}

			//open the file using a stream to speed up the access
			StreamReader sr = new StreamReader(sFilePath);

			//get the content in a string
			string sContents = sr.ReadToEnd();
			sr.Close();

			//create an XMlDocument object and try to load the content
			XmlDocument xmlDocument = new XmlDocument();
			try
			{
				// Parse errors surface as XmlException to the caller; the document is only
				// returned when the whole file parsed.
				xmlDocument.LoadXml(sContents);
			}
			catch (XmlException xmlExc)
			{
				throw xmlExc;
			}
			return xmlDocument;
		}

		/// <summary>
		/// Gets a value from an Xml attribute itself inside a node
		/// </summary>
		/// <param name="Node">The node containing the attribute</param>
		/// <param name="sAttributeName">The attribute name</param>
		/// <returns></returns>
		public static string GetAttributeValue(XmlNode Node, string sAttributeName)
		{
			// Attributes is null for non-element nodes such as text, so Node must be an element.
			XmlAttribute Attribute = Node.Attributes[sAttributeName];
			if (Attribute != null)
			{
				return Attribute.Value;
			}
			// Null, not empty, means the attribute is absent; an attribute that is present but
			// empty returns "".
			return null;
		}
	}
}
