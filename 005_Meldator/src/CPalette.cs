using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

namespace Meldator
{
    /// <summary>
    /// A palette that represents a XML document
    /// </summary>
    public class CPalette
    {
        #region Private attributes

        private Dictionary<string, CPaletteTemplate> m_Templates;

        private Dictionary<string, CPaletteCategory> m_Categories;

        private Dictionary<string, Image> m_Images;

        private Dictionary<string, CPaletteMode> m_Modes;

        private FileInfo m_PaletteFileInfo;

        private string m_sMode;

        private bool m_bLoading;

        #endregion Private attributes

        #region Setters and getters

        /// <summary>
        /// Gets the palette templates
        /// </summary>
        public Dictionary<string, CPaletteTemplate> Templates
        {
            // If the current mode is not among the loaded modes, the full template set is
            // returned.
            get
            {
                // Avoid getting the templates of the current mode while loading the palette
                return !m_bLoading && m_Modes.ContainsKey(m_sMode) ? m_Modes[m_sMode].Templates : m_Templates;
            }
        }

        /// <summary>
        /// Gets the palette categories
        /// </summary>
        public Dictionary<string, CPaletteCategory> Categories
        {
            get { return m_Categories; }
        }

        /// <summary>
        /// Gets the palette modes
        /// </summary>
        public Dictionary<string, CPaletteMode> Modes
        {
            get { return m_Modes; }
        }

        /// <summary>
        /// Gets the palette images
        /// </summary>
        public Dictionary<string, Image> Images
        {
            get { return m_Images; }
        }

        #endregion Setters and getters

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CPalette"/> class.
        /// </summary>
        public CPalette()
        {
            m_Templates = new Dictionary<string, CPaletteTemplate>();
            m_Categories = new Dictionary<string, CPaletteCategory>();
            m_Modes = new Dictionary<string, CPaletteMode>();
            m_Images = new Dictionary<string, Image>();
            // If no loaded palette defines a mode with this id, Templates returns all templates.
            m_sMode = "absolute";
            m_bLoading = false;
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Clears all the palette values
        /// </summary>
        public void Clear()
        {
            m_Templates.Clear();
            m_Categories.Clear();
            m_Modes.Clear();
            m_Images.Clear();
        }

        /// <summary>
        /// Sets the palette mode
        /// </summary>
        /// <param name="sMode">The mode</param>
        public void SetMode(string sMode)
        {
            // The id is not checked against Modes. An unknown id makes Templates fall back to all
            // templates.
            m_sMode = sMode;
        }

        /// <summary>
        /// Loads a Presto Palette from a XML file
        /// </summary>
        /// <param name="sFilePath">XML file path</param>
        /// <returns>Whether the palette has been successfully loaded</returns>
        public bool LoadPalette(string sFilePath)
        {
            // Get palette file info
            m_PaletteFileInfo = new FileInfo(sFilePath);

            // Load document from XML file
            XmlDocument xmlPalette;

            try
            {
                xmlPalette = CXmlHelper.LoadDocumentFromFile(sFilePath);
            }
            catch (Exception)
            {
                // On a read or parse failure nothing is loaded, but the file info has already been
                // replaced.
                return false;
            }

            // Check if the palette has been disabled
            if (xmlPalette.DocumentElement.Attributes["disabled"] != null &&
                xmlPalette.DocumentElement.Attributes["disabled"].Value != "false")
            {
                // A disabled palette still reports success with nothing loaded. Any value other
                // than exactly "false" disables it, so "False" does too.
                return true;
            }

            // Modes and categories look up template ids through Templates. Without this flag, a
            // mode kept from an earlier palette file would hide templates defined only in this
            // file.
            m_bLoading = true;

            // Load palette images (it should be executed before loading templates)
            LoadImages(xmlPalette);

            // Load palette templates (it should be executed before loading categories)
            LoadTemplates(xmlPalette);

            // Categories and modes keep only template ids found in Templates, so both must run
            // after LoadTemplates.
            LoadCategories(xmlPalette);

            LoadModes(xmlPalette);

            // If a loader throws, for example on an unparsable "expanded" value, the exception
            // propagates and this flag stays set.
            m_bLoading = false;

            return true;
        }

        #endregion Public methods

        #region Private stuff

        /// <summary>
        /// Loads all palette images
        /// </summary>
        /// <param name="XmlPalette">XML document</param>
        private void LoadImages(XmlDocument XmlPalette)
        {
            // Load all image elements
            var oXmlNodes = XmlPalette.SelectNodes("/palette/image");

            for (var i = 0; i < oXmlNodes.Count; ++i)
            {
                // Image element
                var oXmlNode = oXmlNodes[i];

                // Get mandatory attributes
                var sId = CXmlHelper.GetAttributeValue(oXmlNode, "id");
                var sSource = CXmlHelper.GetAttributeValue(oXmlNode, "src");

                // Images missing an id or a src are skipped, and so is any file that cannot be
                // loaded. A later image with the same id replaces the earlier one.
                if (sId != null && sSource != null)
                {
                    // The src is resolved against the palette file's folder: a file at C:\p\a.xml
                    // with src "img/x.png" loads C:\p/img/x.png.
                    try
                    {
                        // Source path
                        sSource = m_PaletteFileInfo.DirectoryName + "/" + sSource;

                        // Get image from file
                        Image oImage = Image.FromFile(sSource);

                        // Save image
                        m_Images[sId] = oImage;
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        continue;
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Loads all the palette templates
        /// </summary>
        /// <param name="XmlPalette">XML document</param>
        private void LoadTemplates(XmlDocument XmlPalette)
        {
            // Load all template element
            var oXmlTemplates = XmlPalette.SelectNodes("/palette/template");

            for (var i = 0; i < oXmlTemplates.Count; ++i)
            {
                // Template XML node
                var oXmlTemplate = oXmlTemplates[i];

                // Load template from this element
                var oPaletteTemplate = new CPaletteTemplate(this);

                // Templates missing a mandatory attribute are dropped. A repeated id replaces the
                // earlier template, including one from a previously loaded file.
                if (oPaletteTemplate.LoadPaletteTemplate(oXmlTemplate))
                {
                    // Save template
                    m_Templates[oPaletteTemplate.Id] = oPaletteTemplate;
                }
            }
        }

        /// <summary>
        /// The ids listed under /palette/categories give the order. Each category is defined by a
        /// top-level /palette/category with that id, and a listed id with no definition is skipped.
        /// </summary>
        private void LoadCategories(XmlDocument XmlPalette)
        {
            // Load category elements
            var oXmlCategories = XmlPalette.SelectNodes("/palette/categories/category");

            for (var i = 0; i < oXmlCategories.Count; i++)
            {
                // Category id
                var sCategoryId = CXmlHelper.GetAttributeValue(oXmlCategories[i], "id");

                // Category element
                var oXmlCategory = XmlPalette.SelectSingleNode($"/palette/category[@id='{sCategoryId}']");

                if (oXmlCategory != null)
                {
                    // Load category from this element
                    var oPaletteCategory = new CPaletteCategory(this);

                    if (oPaletteCategory.LoadPaletteCategory(oXmlCategory))
                    {
                        // Save category
                        m_Categories[oPaletteCategory.Id] = oPaletteCategory;
                    }
                }
            }
        }

        /// <summary>
        /// Loads all the palette modes
        /// </summary>
        /// <param name="XmlPalette">XML document</param>
        private void LoadModes(XmlDocument XmlPalette)
        {
            // Load all mode element
            var oXmlModes = XmlPalette.SelectNodes("/palette/mode");

            for (var i = 0; i < oXmlModes.Count; ++i)
            {
                // Mode element
                var oXmlMode = oXmlModes[i];

                // Load mode from this element
                var oPaletteMode = new CPaletteMode(this);

                if (oPaletteMode.LoadPaletteMode(oXmlMode))
                {
                    // Modes with the same id, across elements or palette files, are merged rather
                    // than replaced.
                    if (m_Modes.ContainsKey(oPaletteMode.Id))
                    {
                        // Merge mode
                        m_Modes[oPaletteMode.Id].Merge(oPaletteMode);
                    }
                    else
                    {
                        // Save mode
                        m_Modes[oPaletteMode.Id] = oPaletteMode;
                    }
                }
            }
        }

        #endregion Private stuff
    }
}
