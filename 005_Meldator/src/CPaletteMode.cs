using System.Collections.Generic;
using System.Xml;

namespace Meldator
{
    /// <summary>
    /// A palette mode with a collection of templates
    /// </summary>
    public class CPaletteMode
    {
        #region Private attributes

        private CPalette m_Palette;

        private string m_sId;

        /// <summary>
        /// This holds the display order. A template listed twice in one mode appears twice here but
        /// only once in m_Templates.
        /// </summary>
        private List<string> m_TemplateIds;

        private Dictionary<string, CPaletteTemplate> m_Templates;

        #endregion Private attributes

        #region Setters and getters

        /// <summary>
        /// Gets the mode id
        /// </summary>
        public string Id
        {
            get { return m_sId; }
        }

        /// <summary>
        /// Gets the ordered collection of template ids for this mode
        /// </summary>
        public List<string> TemplateIds
        {
            get { return m_TemplateIds; }
        }

        /// <summary>
        /// Gets the collection of templates for this mode
        /// </summary>
        public Dictionary<string, CPaletteTemplate> Templates
        {
            get { return m_Templates; }
        }

        #endregion Setters and getters

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CPaletteMode"/> class.
        /// </summary>
        /// <param name="Palette">The palette that owns this mode</param>
        public CPaletteMode(CPalette Palette)
        {
            m_sId = string.Empty;
            m_TemplateIds = new List<string>();
            m_Templates = new Dictionary<string, CPaletteTemplate>();
            m_Palette = Palette;
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Merges mode with another one
        /// </summary>
        /// <param name="PaletteMode">Palette mode to merge</param>
        public void Merge(CPaletteMode PaletteMode)
        {
            // Templates new to this mode are appended after the existing ids. Ids already present
            // keep their position but take the other mode's template.
            foreach (var keyValuePair in PaletteMode.Templates)
            {
                if (!m_Templates.ContainsKey(keyValuePair.Key))
                {
                    // Add template
                    m_TemplateIds.Add(keyValuePair.Key);
                }

                // Replace or insert template
                m_Templates[keyValuePair.Key] = keyValuePair.Value;
            }
        }

        /// <summary>
        /// Loads a Presto Palette Mode from a XML node
        /// </summary>
        /// <param name="XmlMode">XML node</param>
        /// <returns>Whether the palette mode has been successfully loaded</returns>
        public bool LoadPaletteMode(XmlNode XmlMode)
        {
            // Load palette mode properties (mandatory)
            m_sId = CXmlHelper.GetAttributeValue(XmlMode, "id");

            // A mode without an id is rejected. Its templates are not read.
            if (m_sId == null)
            {
                return false;
            }

            // Load palette mode templates
            var oXmlTemplates = XmlMode.SelectNodes("template");

            for (var i = 0; i < oXmlTemplates.Count; ++i)
            {
                // Get template id
                var sTemplateId = CXmlHelper.GetAttributeValue(oXmlTemplates[i], "id");

                // Ids not defined in the palette are dropped. This relies on Templates returning
                // the full set while the palette is loading.
                if (sTemplateId != null && m_Palette.Templates.ContainsKey(sTemplateId))
                {
                    m_Templates[sTemplateId] = m_Palette.Templates[sTemplateId];
                    m_TemplateIds.Add(sTemplateId);
                }
            }

            return true;
        }

        #endregion Public methods
    }
}
