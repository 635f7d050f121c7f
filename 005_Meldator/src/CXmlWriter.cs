using System;
using System.IO;
using System.Xml;

namespace Meldator
{
	// wrapper class for XmlWriter that initializes the xml indenting options and writes standard
	// version and last modified nodes
	public class CXmlWriter : XmlWriter
	{
		private XmlWriter m_pWriter;
		private string m_sFileVersion;
		private DateTime m_pLastModified;
		private bool m_bRootOpen;

		// accessor for the internal xml writer
		protected XmlWriter Writer
		{
			get { return m_pWriter; }
			set { m_pWriter = value; }
		}

		public override XmlWriterSettings Settings
		{
			get
			{
				return m_pWriter.Settings;
			}
		}

		public override WriteState WriteState
		{
			get
			{
				return m_pWriter.WriteState;
			}
		}

		// looks into the hierarchy of the xml to find the first "xml:lang" setting
		public override string XmlLang
		{
			get
			{
				return m_pWriter.XmlLang;
			}
		}

		// looks into the hierarchy of the xmL to find the first "xml:space" setting
		public override XmlSpace XmlSpace
		{
			get
			{
				return m_pWriter.XmlSpace;
			}
		}

		// version control for the file
		public string sFileVersion
		{
			get { return m_sFileVersion; }
			set { m_sFileVersion = value; }
		}
		// last modified value of the file
		public DateTime pLastModified
		{
			get { return m_pLastModified; }
		}

		public CXmlWriter(XmlWriter pBaseWriter)
		{
			m_pWriter = pBaseWriter;
			m_sFileVersion = "Undefined";
			// The timestamp is taken when the writer is created, not when the file is closed.
			m_pLastModified = DateTime.Now;
		}

		// invalid calls will throw invalid operation exceptions (occur if you haven't finished writing
		// a tag before trying to start a new one)
		// module constructor - creates an output Xml text writer and writes the standard header info
		// - version of the file and last modified date
		// this writer has output indentation for all tags, format is relatively easy to read

		public CXmlWriter(Stream pStream, string sFileVersion)
		{
			m_sFileVersion = sFileVersion;

			// Captured once and written into the header, so it records when writing began.
			m_pLastModified = DateTime.Now;

			XmlWriterSettings xmlSettings = new XmlWriterSettings();
			// Closing this writer also closes pStream.
			xmlSettings.CloseOutput = true;
			xmlSettings.Indent = true;
			m_pWriter = XmlWriter.Create(pStream, xmlSettings);

			// PrestoXmlDoc is left open on purpose. Everything the caller writes nests inside it,
			// and Close writes its end tag.
			m_pWriter.WriteStartElement("PrestoXmlDoc");
			m_bRootOpen = true;
			// Version and LastModified must stay in this order; CXmlReader reads them in sequence.
			m_pWriter.WriteStartElement("Version");
			m_pWriter.WriteValue(m_sFileVersion);
			m_pWriter.WriteEndElement();
			m_pWriter.WriteStartElement("LastModified");
			// WriteValue(DateTime) writes XmlConvert format, which ReadElementContentAsDateTime
			// can parse back.
			m_pWriter.WriteValue(m_pLastModified);
			m_pWriter.WriteEndElement();
		}

		// close the xml output and dispose of the writer
		public override void Close()
		{
			// Closes the PrestoXmlDoc root opened by the stream constructor; this has to come
			// before Close or the document ends unterminated.
			if (m_bRootOpen)
				m_pWriter.WriteEndElement();
			m_pWriter.Close();
		}

		// call Close first
		protected override void Dispose(bool disposing)
		{
			((IDisposable)m_pWriter).Dispose();
		}

		// flush the output stream
		public override void Flush()
		{
			m_pWriter.Flush();
		}

		// namespace not used
		public override string LookupPrefix(string ns)
		{
			return m_pWriter.LookupPrefix(ns);
		}

		// write out the given byte array as the given number of base 64 encoded text
		public override void WriteBase64(byte[] buffer, int index, int count)
		{
			m_pWriter.WriteBase64(buffer, index, count);
		}

		// write an array of data out literally
		public override void WriteCData(string text)
		{
			m_pWriter.WriteCData(text);
		}

		// write out character entity for the given character (i.e. &#x26;)
		public override void WriteCharEntity(char ch)
		{
			m_pWriter.WriteCharEntity(ch);
		}

		// write given number of characters out literally (i.e. no Characters encoding)
		public override void WriteChars(char[] buffer, int index, int count)
		{
			m_pWriter.WriteChars(buffer, index, count);
		}

		// write comment tags
		public override void WriteComment(string text)
		{
			m_pWriter.WriteComment(text);
		}

		public override void WriteDocType(string name, string pubid, string sysid, string subset)
		{
			m_pWriter.WriteDocType(name, pubid, sysid, subset);
		}

		public override void WriteEndAttribute()
		{
			m_pWriter.WriteEndAttribute();
		}

		public override void WriteEndDocument()
		{
			m_pWriter.WriteEndDocument();
		}

		public override void WriteEndElement()
		{
			m_pWriter.WriteEndElement();
		}

		// writes an escape sequence out to the file
		public override void WriteEntityRef(string name)
		{
			m_pWriter.WriteEntityRef(name);
		}

		public override void WriteFullEndElement()
		{
			m_pWriter.WriteFullEndElement();
		}

		public override void WriteProcessingInstruction(string name, string text)
		{
			m_pWriter.WriteProcessingInstruction(name, text);
		}

		// write out the given string without any escaping
		public override void WriteRaw(string data)
		{
			m_pWriter.WriteRaw(data);
		}

		// write out the given number of array of chars without any escaping
		public override void WriteRaw(char[] buffer, int index, int count)
		{
			m_pWriter.WriteRaw(buffer, index, count);
		}

		public override void WriteStartAttribute(string prefix, string localName, string ns)
		{
			m_pWriter.WriteStartAttribute(prefix, localName, ns);
		}

		public override void WriteStartDocument()
		{
			m_pWriter.WriteStartDocument();
		}

		public override void WriteStartDocument(bool standalone)
		{
			m_pWriter.WriteStartDocument(standalone);
		}

		public override void WriteStartElement(string prefix, string localName, string ns)
		{
			m_pWriter.WriteStartElement(prefix, localName, ns);
		}

		// write the given string out by escaping the appopriate characters
		public override void WriteString(string text)
		{
			m_pWriter.WriteString(text);
		}

		public override void WriteSurrogateCharEntity(char lowChar, char highChar)
		{
			m_pWriter.WriteSurrogateCharEntity(lowChar, highChar);
		}

		public override void WriteValue(bool value)
		{
			m_pWriter.WriteValue(value);
		}

		// write the value escaped using standard ToString method for the value
		public override void WriteValue(DateTime value)
		{
			m_pWriter.WriteValue(value);
		}

		public override void WriteValue(decimal value)
		{
			m_pWriter.WriteValue(value);
		}

		public override void WriteValue(double value)
		{
			m_pWriter.WriteValue(value);
		}

		public override void WriteValue(int value)
		{
			m_pWriter.WriteValue(value);
		}

		public override void WriteValue(long value)
		{
			m_pWriter.WriteValue(value);
		}

		public override void WriteValue(object value)
		{
			m_pWriter.WriteValue(value);
		}

		public override void WriteValue(float value)
		{
			m_pWriter.WriteValue(value);
		}

		public override void WriteValue(string value)
		{
			m_pWriter.WriteValue(value);
		}

		public override void WriteWhitespace(string ws)
		{
			m_pWriter.WriteWhitespace(ws);
		}
	}
}
