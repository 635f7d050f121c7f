using System;
using System.Text;
using System.IO;

namespace obderio.Web.Configuration
{
    /// <summary>
    /// This class should be used to serialize code fragments that will
    /// be written as children to another document through either
    /// InnerXml or AppendChild.
    /// 
    /// Serializable types to use with this class, should specify an xml root (using the XmlRoot class)
    /// with a blank ("") namespace.
    /// 
    /// </summary>
    public class XmlFragmentWriter: System.Xml.XmlTextWriter
    {
        /// <summary>
        /// Set while an xmlns:xsd or xmlns:xsi attribute is being suppressed, so that its value and
        /// end are dropped as well.
        /// </summary>
        private bool m_skip;

        public XmlFragmentWriter(TextWriter w): base(w)
        {
            m_skip = false;
        }

        public XmlFragmentWriter(Stream w, Encoding encoding):
            base(w, encoding)
        {
            m_skip = false;
        }

        public XmlFragmentWriter(string filename, Encoding encoding):
            base(new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None), encoding)
        {
            m_skip = false;
        }

        /// <summary>
        /// XmlSerializer adds these namespace declarations by default. Dropping them keeps the
        /// fragment free of them when inserted into another document.
        /// </summary>
        public override void WriteStartAttribute(string prefix, string localName, string ns)
        {
            if (prefix == "xmlns" && (localName == "xsd" || localName == "xsi"))
            {
                m_skip = true;                
            }
            else
            {
                base.WriteStartAttribute(prefix, localName, ns);
            }
        }

        public override void WriteString(string text)
        {
            if (m_skip)
                return;
            
            base.WriteString(text);
        }

        public override void WriteEndAttribute()
        {
            if (m_skip)
                m_skip = false;
            else
                base.WriteEndAttribute();
        }

        /// <summary>
        /// Left empty so no XML declaration is written for a fragment.
        /// </summary>
        public override void WriteStartDocument()
        {
            
        }
        
    }
}
