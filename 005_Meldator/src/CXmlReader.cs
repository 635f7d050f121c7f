/*
 * Reads files that begin with a PrestoXmlDoc root holding a Version element and then a
 * LastModified element. Every XmlReader member is passed straight to an inner reader. The Stream
 * constructor reads that header first and leaves the inner reader on the node after LastModified,
 * so callers start at the document body. The constructor that wraps an existing reader skips the
 * header entirely and keeps placeholder values.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;

namespace Meldator
{
	// wrapper class used to read any XML document written by a CXmlWriter with standard header info
	public class CXmlReader : XmlReader
	{
		/// <summary>
		/// Every override forwards to this reader. If it is null, the first member access throws
		/// NullReferenceException.
		/// </summary>
		private XmlReader m_pReader;
		private string m_sFileVersion;
		private DateTime m_pLastModified;

		/// <summary>
		/// A subclass can swap the inner reader here. The stored version and date are not re-read
		/// from the new reader.
		/// </summary>
		protected XmlReader Reader
		{
			get { return m_pReader; }
			set { m_pReader = value; }
		}

		public override int AttributeCount
		{
			get
			{
				return m_pReader.AttributeCount;
			}
		}

		public override string BaseURI
		{
			get
			{
				return m_pReader.BaseURI;
			}
		}

		public override bool CanResolveEntity
		{
			get
			{
				return m_pReader.CanResolveEntity;
			}
		}

		public override int Depth
		{
			get
			{
				return m_pReader.Depth;
			}
		}

		public override bool EOF
		{
			get
			{
				return m_pReader.EOF;
			}
		}

		public override bool HasAttributes
		{
			get
			{
				return m_pReader.HasAttributes;
			}
		}

		public override bool HasValue
		{
			get
			{
				return m_pReader.HasValue;
			}
		}

		public override bool IsDefault
		{
			get
			{
				return m_pReader.IsDefault;
			}
		}

		public override bool IsEmptyElement
		{
			get
			{
				return m_pReader.IsEmptyElement;
			}
		}

		public override string LocalName
		{
			get
			{
				return m_pReader.LocalName;
			}
		}

		public override string Name
		{
			get
			{
				return m_pReader.Name;
			}
		}

		public override string NamespaceURI
		{
			get
			{
				return m_pReader.NamespaceURI;
			}
		}

		public override XmlNameTable NameTable
		{
			get
			{
				return m_pReader.NameTable;
			}
		}

		public override XmlNodeType NodeType
		{
			get
			{
				return m_pReader.NodeType;
			}
		}

		public override string Prefix
		{
			get
			{
				return m_pReader.Prefix;
			}
		}

		public override char QuoteChar
		{
			get
			{
				return m_pReader.QuoteChar;
			}
		}

		public override ReadState ReadState
		{
			get
			{
				return m_pReader.ReadState;
			}
		}

		public override System.Xml.Schema.IXmlSchemaInfo SchemaInfo
		{
			get
			{
				return m_pReader.SchemaInfo;
			}
		}

		public override XmlReaderSettings Settings
		{
			get
			{
				return m_pReader.Settings;
			}
		}

		public override string Value
		{
			get
			{
				return m_pReader.Value;
			}
		}

		public override Type ValueType
		{
			get
			{
				return m_pReader.ValueType;
			}
		}

		public override string XmlLang
		{
			get
			{
				return m_pReader.XmlLang;
			}
		}

		public override XmlSpace XmlSpace
		{
			get
			{
				return m_pReader.XmlSpace;
			}
		}

		// version of the file as a double
		public double nFileVersion
		{
			get
			{
				// The version is parsed on each access with the invariant culture, so "1.5" gives
				// 1.5 even where the local decimal mark is a comma. The empty version left by the
				// XmlReader constructor throws FormatException here.
				return Convert.ToDouble(m_sFileVersion, NumberFormatInfo.InvariantInfo);
			}
		}

		// the last modified date of the file as a date/time
		public DateTime pLastModified
		{
			get
			{
				return m_pLastModified;
			}
		}

		public CXmlReader(XmlReader pReader)
		{
			m_pReader = pReader;
			// No header is read on this path, so the version stays empty and the date stays
			// DateTime.MinValue.
			m_sFileVersion = string.Empty;
			m_pLastModified = DateTime.MinValue;
		}

		// module constructor, just pass in a stream to a Presto xml file, version and last modified date
		// will be parsed for
		public CXmlReader(Stream pStream)
		{
			XmlReaderSettings cSettings = new XmlReaderSettings();

			// these settings make sure we don't read any random whitespace used for formatting
			cSettings.IgnoreWhitespace = true;

			// CloseInput keeps its default of false, so Close leaves pStream open for the caller
			// to dispose.
			m_pReader = XmlReader.Create(pStream, cSettings);

			// read up to the header element
			m_pReader.Read();
			// The first Read may stop on an XML declaration rather than the root. For example, a
			// file starting with "<?xml ...?>" lands on XmlDeclaration, so ReadToFollowing then
			// scans forward to PrestoXmlDoc.
			if ((m_pReader.NodeType == XmlNodeType.Element && m_pReader.Name == "PrestoXmlDoc") || m_pReader.ReadToFollowing("PrestoXmlDoc"))
			{
				// This consumes the root start tag and moves to the first child. Version must
				// follow directly and then LastModified. Each ReadElementContentAs call throws
				// XmlException if the current element has a different name, and LastModified must
				// also parse as an xs:dateTime.
				m_pReader.ReadStartElement();
				m_sFileVersion = m_pReader.ReadElementContentAsString("Version", "");
				m_pLastModified = m_pReader.ReadElementContentAsDateTime("LastModified", "");
			}
			else
			{
				// With no PrestoXmlDoc root, construction fails and no reader is returned.
				throw new XmlException();
			}
		}

		public override void Close()
		{
			m_pReader.Close();
		}

		/// <summary>
		/// This forwards to the inner reader whether or not disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			((IDisposable)m_pReader).Dispose();
		}

		public override string GetAttribute(int i)
		{
			return m_pReader.GetAttribute(i);
		}

		public override string GetAttribute(string name)
		{
			return m_pReader.GetAttribute(name);
		}

		public override string GetAttribute(string name, string namespaceURI)
		{
			return m_pReader.GetAttribute(name, namespaceURI);
		}

		public override string LookupNamespace(string prefix)
		{
			return m_pReader.LookupNamespace(prefix);
		}

		public override void MoveToAttribute(int i)
		{
			m_pReader.MoveToAttribute(i);
		}

		public override bool MoveToAttribute(string name)
		{
			return m_pReader.MoveToAttribute(name);
		}

		public override bool MoveToAttribute(string name, string ns)
		{
			return m_pReader.MoveToAttribute(name, ns);
		}

		public override bool MoveToElement()
		{
			return m_pReader.MoveToElement();
		}

		public override bool MoveToFirstAttribute()
		{
			return m_pReader.MoveToFirstAttribute();
		}

		public override bool MoveToNextAttribute()
		{
			return m_pReader.MoveToNextAttribute();
		}

		public override bool Read()
		{
			return m_pReader.Read();
		}

		public override bool ReadAttributeValue()
		{
			return m_pReader.ReadAttributeValue();
		}

		public override void ResolveEntity()
		{
			m_pReader.ResolveEntity();
		}

		public override void Skip()
		{
			m_pReader.Skip();
		}
	}
}
