using System;
using System.Collections.Generic;
using System.Xml;

namespace Meldator
{
    /// <summary>
    /// A palette category with an ordered collection of templates
    /// </summary>
    public class CPaletteCategory
    {
        #region Private attributes

        private CPalette m_Palette;

        private string m_sId;

        private string m_sTitle;

        private string m_sImageId;

        private List<string> m_TemplateIds;

        private bool m_bExpanded;

        private bool m_bVisible;

        #endregion Private attributes

        #region Setters and getters

        /// <summary>
        /// Gets the category id
        /// </summary>
        public string Id
        {
            get { return m_sId; }
        }

        /// <summary>
        /// Gets the category title
        /// </summary>
        public string Title
        {
            get { return m_sTitle; }
        }

        /// <summary>
        /// Gets the ID of the category image
        /// </summary>
        public string ImageId
        {
            get { return m_sImageId; }
        }

        /// <summary>
        /// Gets the ordered collection of template ids for this category
        /// </summary>
        public List<string> TemplateIds
        {
            get { return m_TemplateIds; }
        }

        /// <summary>
        /// Gets whether the category is expanded
        /// </summary>
        public bool Expanded
        {
            get { return m_bExpanded; }
        }

        /// <summary>
        /// Gets whether the category is visible
        /// </summary>
        public bool Visible
        {
            get { return m_bVisible; }
        }

        #endregion Setters and getters

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CPaletteCategory"/> class.
        /// </summary>
        /// <param name="Palette">The palette that owns this category</param>
        public CPaletteCategory(CPalette Palette)
        {
            m_sId = string.Empty;
            m_sImageId = string.Empty;
            m_sTitle = string.Empty;
            m_TemplateIds = new List<string>();

            m_Palette = Palette;
            m_bExpanded = false;
            // Categories start collapsed and visible unless the attributes say otherwise.
            m_bVisible = true;
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Loads a Presto Palette Category from a XML node
        /// </summary>
        /// <param name="XmlCategory">XML node</param>
        /// <returns>Whether the palette category has been successfully loaded</returns>
        public bool LoadPaletteCategory(XmlNode XmlCategory)
        {
            // Load palette category properties (mandatory)
            m_sId = CXmlHelper.GetAttributeValue(XmlCategory, "id");
            m_sTitle = CXmlHelper.GetAttributeValue(XmlCategory, "title");

            // Both id and title are mandatory. When either is missing, the optional attributes and
            // templates are not read.
            if (m_sId == null || m_sTitle == null)
            {
                return false;
            }

            // Get expanded property
            var sExpanded = CXmlHelper.GetAttributeValue(XmlCategory, "expanded");

            if (sExpanded != null)
            {
                // Boolean.Parse accepts only "true" or "false", ignoring case and surrounding
                // spaces. Any other value throws FormatException, which escapes LoadPalette.
                m_bExpanded = Boolean.Parse(sExpanded);
            }

            // Get visible property
            var sVisible = CXmlHelper.GetAttributeValue(XmlCategory, "visible");

            if (sVisible != null)
            {
                m_bVisible = Boolean.Parse(sVisible);
            }

            m_sImageId = CXmlHelper.GetAttributeValue(XmlCategory, "image_id");

            // An image id that is missing or not found among the palette images becomes empty.
            // This is why images must be loaded before categories.
            if (m_sImageId == null || !m_Palette.Images.ContainsKey(m_sImageId))
            {
                m_sImageId = string.Empty;
            }

            // Load category templates
            var oXmlTemplates = XmlCategory.SelectNodes("template");

            for (var i = 0; i < oXmlTemplates.Count; i++)
            {
                // Get template id
                var sTemplateId = CXmlHelper.GetAttributeValue(oXmlTemplates[i], "id");

                // Unknown template ids are dropped and duplicates are kept, so the list order
                // follows the XML exactly.
                if (sTemplateId != null && m_Palette.Templates.ContainsKey(sTemplateId))
                {
                    m_TemplateIds.Add(sTemplateId);
                }
            }

            return true;
        }

        #endregion Public methods
    }
}
