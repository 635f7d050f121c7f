using System.Collections.Generic;
using System.Xml;

namespace Meldator
{
    /// <summary>
    /// A palette template represents a HTML element that can be configured by the user
    /// </summary>
    public class CPaletteTemplate
    {
        #region Private attributes

        private CPalette m_Palette;

        private string m_sId;

        private string m_sTitle;

        private string m_sElementType;

        private string m_sImageId;

        private Dictionary<string, string> m_Properties;

        #endregion Private attributes

        #region Setters and getters

        /// <summary>
        /// Gets the template id
        /// </summary>
        public string Id
        {
            get { return m_sId; }
        }

        /// <summary>
        /// Gets the template title
        /// </summary>
        public string Title
        {
            get { return m_sTitle; }
        }

        /// <summary>
        /// Gets the template element type
        /// </summary>
        public string ElementType
        {
            get { return m_sElementType; }
        }

        /// <summary>
        /// Gets the ID of the template image
        /// </summary>
        public string ImageId
        {
            get { return m_sImageId; }
        }

        /// <summary>
        /// Gets the template properties
        /// </summary>
        public Dictionary<string, string> Properties
        {
            get { return m_Properties; }
        }

        #endregion Setters and getters

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CPaletteTemplate"/> class.
        /// </summary>
        /// <param name="Palette">The palette that owns this template</param>
        public CPaletteTemplate(CPalette Palette)
        {
            m_Palette = Palette;
            m_sId = string.Empty;
            m_sTitle = string.Empty;
            m_sElementType = string.Empty;
            m_sImageId = string.Empty;
            m_Properties = new Dictionary<string, string>();
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Loads a Presto Palette Template from a XML node
        /// </summary>
        /// <param name="XmlTemplate">XML node</param>
        /// <returns>Whether the palette template has been successfully loaded</returns>
        public bool LoadPaletteTemplate(XmlNode XmlTemplate)
        {
            // Load palette template properties (mandatory)
            m_sId = CXmlHelper.GetAttributeValue(XmlTemplate, "id");
            m_sTitle = CXmlHelper.GetAttributeValue(XmlTemplate, "title");
            m_sElementType = CXmlHelper.GetAttributeValue(XmlTemplate, "element_type");

            // Id, title and element type are all mandatory. When any is missing, the template is
            // rejected before its image and properties are read.
            if (m_sId == null || m_sTitle == null || m_sElementType == null)
            {
                return false;
            }

            m_sImageId = CXmlHelper.GetAttributeValue(XmlTemplate, "image_id");

            // An image id that is missing or not found among the palette images becomes empty,
            // which is the "no image" value. This is why images must be loaded first.
            if (m_sImageId == null || !m_Palette.Images.ContainsKey(m_sImageId))
            {
                m_sImageId = string.Empty;
            }

            // Load palette template properties
            var oXmlAttributes = XmlTemplate.SelectNodes("attr");

            for (var i = 0; i < oXmlAttributes.Count; ++i)
            {
                // Palette template property
                var oXmlAttribute = oXmlAttributes[i];

                // Get palette template property name and value
                string sName = CXmlHelper.GetAttributeValue(oXmlAttribute, "name");
                string sValue = CXmlHelper.GetAttributeValue(oXmlAttribute, "value");

                // Attr elements missing a name or value are skipped. A repeated name keeps the
                // last value.
                if (sName != null && sValue != null)
                {
                    m_Properties[sName] = sValue;
                }
            }

            return true;
        }

        #endregion Public methods
    }
}
