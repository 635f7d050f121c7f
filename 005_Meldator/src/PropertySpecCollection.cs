/*
 * Reads an element-type XML file that names element types and the property-definition file for
 * each, builds a property spec collection per type, and serves them to a property grid through one
 * shared PropertyBag. The constructor loads saved grid expansion state first, then the type file,
 * then walks each "element" node and parses its definition file, reusing parsed results for types
 * that share a file. SelectTag swaps the bag's properties only when the chosen type uses a
 * different definition file, saving the previous file's expansion state first. SetGridState and
 * SaveGridState restore and persist which top-level grid items are expanded, keyed by that file
 * name. The remaining lookups read the per-type dictionaries filled at load time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using Meldator.HelperClasses;

namespace Meldator
{
    public class PropertySpecCollection : IPropertySpecCollection
    {
        /// <summary>
        /// A per-user grid-state file is used as-is only when its root's version attribute equals
        /// this string.
        /// </summary>
        const string GRID_STATE_VERSION = "1.0";
        /// <summary>
        /// Definition file whose specs are currently in the bag; null means nothing is selected. It
        /// also names the node that holds that file's grid state.
        /// </summary>
        private string m_XMLDocName;
        private string m_sTypeFile;
        private XmlFileLoader m_XmlFileLoader;
        private PropertyBag m_PropertyBag;
        private XmlDocument m_XMLElementTypes;
        private XmlDocument m_XMLGridState;
        /// <summary>
        /// Grid item remembered by SetGridState so SelectTag can save its expansion state before
        /// switching files.
        /// </summary>
        private GridItem m_CurrentlySelectedItem;
        /// <summary>
        /// Set once SetGridState has applied saved expansion and cleared by SaveGridState, so saved
        /// state is applied once per selection.
        /// </summary>
        private bool m_GridStateSet;
        /// <summary>
        /// Element type to its definition file name. Keys here and in the next three maps are
        /// lower-cased element names.
        /// </summary>
        private Dictionary<string, string> m_ElementLists;
        private Dictionary<string, PropertyBag.PropertySpecCollection> m_ElementTypeProperties;
        private Dictionary<string, string> m_ElementTypeFocus;
        /// <summary>
        /// Filled only by GetDisplayTypeMappings, keyed by the element name exactly as written, not
        /// lower-cased.
        /// </summary>
        private Dictionary<string, bool> m_AvailableElementTypes;
        private Dictionary<string, bool> m_ElementTransformationAllowed;

        public PropertySpecCollection(string sElementTypeFile, PropertySpecEventHandler GetHandler, PropertySpecEventHandler SetHandler)
        {
            m_XMLDocName = null;
            m_XmlFileLoader = new XmlFileLoader("Visual Editor");
            m_ElementLists = new Dictionary<string, string>();
            m_ElementTypeProperties = new Dictionary<string, PropertyBag.PropertySpecCollection>();
            m_ElementTypeFocus = new Dictionary<string, string>();
            m_AvailableElementTypes = new Dictionary<string, bool>();
            m_ElementTransformationAllowed = new Dictionary<string, bool>();
            m_PropertyBag = new PropertyBag();
            m_GridStateSet = false;

            m_sTypeFile = sElementTypeFile;
            // Grid state is read before the type file. If the type file cannot be read, the
            // constructor returns here with empty maps and no handlers attached.
            m_XMLGridState = LoadGridState();
            m_XMLElementTypes = m_XmlFileLoader.GetXmlFromFile(m_sTypeFile);

            if (m_XMLElementTypes == null)
                return; 

            XmlNode ElementsNode = m_XMLElementTypes.SelectSingleNode("/element_types");
            
            LoadPropertySpecCollection();


            // Null handlers are skipped; the others are attached to the bag's GetValue and
            // SetValue events.
            if (GetHandler != null)
                AddBagGetValueHandler(GetHandler); 

            if (SetHandler != null)
                AddBagSetValueHandler(SetHandler); 
            
            
        }

        /// <summary>
        /// Returns the specs for a base file, parsing it on first use and caching it in
        /// FileProperties. An unreadable file yields null and is not cached, so a later request
        /// tries again. This path does not read the base file's own baseFile attribute, so only one
        /// level of base is merged.
        /// </summary>
        private PropertyBag.PropertySpecCollection GetPropertiesFromXmlFile(string sXMLFile, Dictionary<string, PropertyBag.PropertySpecCollection> FileProperties)
        {
            if (FileProperties.ContainsKey(sXMLFile))
            {
                return FileProperties[sXMLFile];
            }

            PropertyBag.PropertySpecCollection ElementProperties = null;
            XmlDocument XMl = m_XmlFileLoader.GetXmlFromFile(sXMLFile);
            if ((XMl != null) && (XMl.FirstChild != null))
            {
                ElementProperties = LoadPropertiesFromXmlNode(XMl.FirstChild);
                FileProperties[sXMLFile] = ElementProperties;
            }
            return ElementProperties;
        }

        /// <summary>
        /// Fills the per-type maps for one element type. The cached path is taken only when the
        /// file is in both FileProperties and FileElementTransformationAllowed. A file first parsed
        /// as someone's base file is only in FileProperties, so it is parsed again here. On a cache
        /// hit the same collection object is shared by every type using that file, and focus and
        /// the transformation flag are copied from the per-file maps.
        /// </summary>
        private void LoadElementPropertiesFromXmlFile(string sElementType, string sXMLFile, Dictionary<string, PropertyBag.PropertySpecCollection> FileProperties, Dictionary<string, string> FileFocus, Dictionary<string, bool> FileElementTransformationAllowed)
        {
            PropertyBag.PropertySpecCollection ElementProperties = null;
            if (FileProperties.ContainsKey(sXMLFile) && FileElementTransformationAllowed.ContainsKey(sXMLFile))
            {
                ElementProperties = FileProperties[sXMLFile];
                if (FileFocus.ContainsKey(sXMLFile))
                    m_ElementTypeFocus[sElementType] = FileFocus[sXMLFile];
                if (FileElementTransformationAllowed.ContainsKey(sXMLFile))
                    m_ElementTransformationAllowed[sElementType] = FileElementTransformationAllowed[sXMLFile];
            }
            else
            {
                XmlDocument XMl = m_XmlFileLoader.GetXmlFromFile(sXMLFile);
                if ((XMl != null) && (XMl.FirstChild != null))
                {
                    ElementProperties = LoadPropertiesFromXmlNode(XMl.FirstChild);

                    // transformationAllowed defaults to true. bool.Parse accepts only "true" or
                    // "false" (any case, surrounding whitespace allowed) and throws otherwise.
                    if (XMl.FirstChild.Attributes["transformationAllowed"] != null)
                    {
                        bool result = bool.Parse(XMl.FirstChild.Attributes["transformationAllowed"].Value);
                        m_ElementTransformationAllowed[sElementType] = result;
                    }
                    else
                    {
                        m_ElementTransformationAllowed[sElementType] = true;
                    }
                    // Recorded per file so later types that reuse this file inherit the same flag.
                    FileElementTransformationAllowed[sXMLFile] = m_ElementTransformationAllowed[sElementType];

                    // Base specs are appended after the file's own. For example, a file with 3
                    // attributes whose baseFile has 2 gives 5 specs, own ones first.
                    if (XMl.FirstChild.Attributes["baseFile"] != null)
                    {
                        string baseFile = XMl.FirstChild.Attributes["baseFile"].Value;
                        PropertyBag.PropertySpecCollection BaseProps = GetPropertiesFromXmlFile(baseFile, FileProperties);
                        if (BaseProps != null)
                        {
                            ElementProperties.AddRange(BaseProps.ToArray());
                        }
                    }

                    // Cached only after the base specs are merged, so reuse picks up the merged
                    // list.
                    FileProperties[sXMLFile] = ElementProperties;

                    // Focus is stored per type and per file, so a later type reusing the file gets
                    // it through the cache branch.
                    if (sElementType != null && XMl.FirstChild.Attributes["focus"] != null)
                        FileFocus[sXMLFile] = m_ElementTypeFocus[sElementType] = XMl.FirstChild.Attributes["focus"].Value;
                }
            }

            // A type whose file could not be read gets no entry, so SelectTag returns null for it
            // and resets the selection.
            if (ElementProperties != null)
            {
                m_ElementLists[sElementType] = sXMLFile;
                m_ElementTypeProperties[sElementType] = ElementProperties;
            }
        }

        private void LoadPropertySpecCollection()
        {
            // Caches keyed by file name as written in element_list; they exist only for this load
            // pass.
            Dictionary<string, PropertyBag.PropertySpecCollection> FileProperties = new Dictionary<string, PropertyBag.PropertySpecCollection>();
            Dictionary<string, string> FileFocus = new Dictionary<string, string>();
            Dictionary<string, bool> FileElementTransformationAllowed = new Dictionary<string, bool>();

            // GetElementsByTagName finds "element" nodes at any depth. Each node must carry
            // element_list, or reading its Value throws.
            XmlNodeList ElementList = m_XMLElementTypes.GetElementsByTagName("element");
            foreach (XmlNode ElementNode in ElementList)
            {
                string sElementList = ElementNode.Attributes["element_list"].Value;
                // The type key is lower-cased, so "Button" and "button" share one entry and the
                // later node wins.
                string sEltName = ElementNode.InnerText.ToLower();
                LoadElementPropertiesFromXmlFile(sEltName, sElementList, FileProperties, FileFocus, FileElementTransformationAllowed);
            }

        }

        /// <summary>
        /// Each child of the root is treated as a category. Specs are added in document order:
        /// categories first, then their attributes.
        /// </summary>
        private PropertyBag.PropertySpecCollection LoadPropertiesFromXmlNode(XmlNode RootNode)
        {
            PropertyBag.PropertySpecCollection Properties = new PropertyBag.PropertySpecCollection();
            if (RootNode.HasChildNodes == true)
            {
                XmlNodeList CatNodeList = RootNode.ChildNodes;
                for (int iLoop = 0; iLoop < CatNodeList.Count; iLoop++)
                {
                    ProcessCatNode(CatNodeList[iLoop], Properties);
                }
            }
            return Properties;
        }

        private void ProcessCatNode(XmlNode CategoryNode, PropertyBag.PropertySpecCollection Properties)
        {
            // A child without a name attribute contributes no specs.
            if (CategoryNode.Attributes["name"] == null)
                return;

            string sCategory = CategoryNode.Attributes["name"].Value;
            string sCatObjType = string.Empty;
            string sCatHelpUrl = string.Empty;

            // The category's objtype becomes the default for attributes that lack their own. Its
            // url is stored as CategoryUrl, which GetHelpUrl uses as a prefix for relative
            // attribute URLs.
            if (CategoryNode.Attributes.Count > 0)
            {
                if (CategoryNode.Attributes["objtype"] != null)
                {
                    sCatObjType = CategoryNode.Attributes["objtype"].InnerText;
                }
                if (CategoryNode.Attributes["url"] != null)
                {
                    sCatHelpUrl = CategoryNode.Attributes["url"].InnerText;
                }
            }

            if (CategoryNode.HasChildNodes == true)
            {
                foreach (XmlNode AttrNode in CategoryNode.ChildNodes)
                {
                    PropertySpec Property = ProcessAttrNode(AttrNode, sCategory, sCatObjType, sCatHelpUrl);

                    if (Property != null)
                    {
                        Properties.Add(Property);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one spec from an attribute node. The kind is chosen in this order: alttypes, then
        /// maptypes, then typeof, otherwise a plain CPrestoString. A typeof value not in the switch
        /// leaves Property null, so ProcessCatNode drops that attribute.
        /// </summary>
        private PropertySpec ProcessAttrNode(XmlNode AttrNode, string sCategory, string sCatObjType, string sCatHelpUrl)
        {
            bool isReadOnly = false;
            bool isRequired = false;
            bool noTransform = false;
            string sChangeEvent = string.Empty;
            string sObjType = string.Empty;
            string sUrl = string.Empty;
            PropertySpec Property = null;
            string sName = string.Empty;

            if (AttrNode.Attributes["name"] != null)
            {
                sName = AttrNode.Attributes["name"].Value;
            }

            // The display name falls back to name. The raw name is kept separately as
            // TransformationName.
            string sDispName = sName;
            if (AttrNode.Attributes["disp_name"] != null)
            {
                sDispName = AttrNode.Attributes["disp_name"].Value;
            }

            string sDescription = string.Empty;
            string sInclusionAttribute = string.Empty;
            string sInclusionValue = string.Empty;

            if (AttrNode.Attributes.Count > 0)
            {
                if (AttrNode.Attributes["readonly"] != null)
                {
                    // Convert.ToBoolean on a string accepts only true/false (any case) and throws
                    // FormatException on anything else; the same holds for the next two flags.
                    isReadOnly = Convert.ToBoolean(AttrNode.Attributes["readonly"].Value);
                }

                if (AttrNode.Attributes["required_for_inserted_element"] != null)
                {
                    isRequired = Convert.ToBoolean(AttrNode.Attributes["required_for_inserted_element"].Value);
                }

                if (AttrNode.Attributes["no_transform"] != null)
                {
                    noTransform = Convert.ToBoolean(AttrNode.Attributes["no_transform"].Value);
                }

                if(AttrNode.Attributes["change_event"] != null)
                {
                    sChangeEvent = AttrNode.Attributes["change_event"].Value;
                }

                // An attribute's own objtype overrides the one inherited from its category.
                if (AttrNode.Attributes["objtype"] != null)
                {
                    sObjType = AttrNode.Attributes["objtype"].Value;
                }
                else
                {
                    sObjType = sCatObjType;
                }

                if (AttrNode.Attributes["url"] != null)
                {
                    sUrl = AttrNode.Attributes["url"].Value;
                }
                if (AttrNode.Attributes["desc"] != null)
                {
                    sDescription = AttrNode.Attributes["desc"].Value;
                }
                // The inclusion pair is set only when inc_val is present. The attribute comes from
                // inc_attr, or else the node's own name. For example, name="kind" inc_val="x" with
                // no inc_attr gives IncludeAttribute "kind" and IncludeValue "x". With neither
                // inc_attr nor name, both stay empty.
                if (AttrNode.Attributes["inc_val"] != null)
                {
                    if (AttrNode.Attributes["inc_attr"] != null)
                    {
                        sInclusionAttribute = AttrNode.Attributes["inc_attr"].Value;
                    }
                    else if (AttrNode.Attributes["name"] != null)
                    {
                        sInclusionAttribute = AttrNode.Attributes["name"].Value;
                    }

                    if (sInclusionAttribute != string.Empty)
                    {
                        sInclusionValue = AttrNode.Attributes["inc_val"].Value;
                    }
                }
            }

            if (AttrNode.Attributes.Count > 0 && AttrNode.Attributes["alttypes"] != null)
            {
                Property = new PropertySpecOptions(sDispName, sCategory, sDescription, AttrNode.Attributes["alttypes"].Value);
            }
            else if (AttrNode.Attributes.Count > 0 && AttrNode.Attributes["maptypes"] != null)
            {
                // With combobox="true", the maptypes text is passed as the spec's value argument
                // together with CPrestoComboBox as editor, instead of building a map-options spec.
                if (AttrNode.Attributes["combobox"] != null && Convert.ToBoolean(AttrNode.Attributes["combobox"].Value))
                {
                    Type ptype = typeof(string);
                    Type pEditor = typeof(CPrestoComboBox);
                    Property = new PropertySpec(sDispName, ptype, sCategory, sDescription, (object)AttrNode.Attributes["maptypes"].Value, pEditor, "");
                }
                else
                {
                    Property = new PropertySpecMapOptions(sDispName, sCategory, sDescription, AttrNode.Attributes["maptypes"].Value);
                }
            }
            else if (AttrNode.Attributes.Count > 0 && AttrNode.Attributes["typeof"] != null)
            {
                string typeValue = AttrNode.Attributes["typeof"].Value;

                Type dataType = null;
                Type pEditor = null;

                // Each recognised typeof value pairs a data type with an editor or converter.
                // "point" and "size" get only a converter, and "image" and "sql" get only an
                // editor.
                switch (typeValue)
                {
                    case "image":
                        dataType = typeof(string);
                        pEditor = typeof(CustomFileNameEditor);
                        Property = new PropertySpec(sDispName, dataType, sCategory, sDescription, null, pEditor, "");
                        Property.TypeOf = typeValue;
                        break;
                    case "color":
                        dataType = typeof(CPrestoColor);
                        pEditor = typeof(CustomColorEditor);
                        Property = new PropertySpec(sDispName, dataType, sCategory, sDescription, null, pEditor, "");
                        Property.TypeOf = typeValue;
                        break;
                    case "point":
                        dataType = typeof(CPrestoPoint);
                        Property = new PropertySpec(sDispName, dataType, sCategory, sDescription, null, string.Empty, typeof(CPrestoPointConverter));
                        Property.TypeOf = typeValue;
                        break;
                    case "size":
                        dataType = typeof(CPrestoSize);
                        Property = new PropertySpec(sDispName, dataType, sCategory, sDescription, null, string.Empty, typeof(CPrestoSizeConverter));
                        Property.TypeOf = typeValue;
                        break;
                    case "option":
                        dataType = typeof(CStaticSelectOptions);
                        pEditor = typeof(COptionsEditor);
                        Property = new PropertySpec(sDispName, dataType, sCategory, sDescription, null, pEditor, typeof(ExpandableObjectConverter));
                        Property.TypeOf = typeValue;
                        break;
                    case "event":
                        dataType = typeof(CPrestoString);
                        pEditor = typeof(CEventEditor);
                        Property = new PropertySpec(sDispName, dataType, sCategory, sDescription, null, pEditor, typeof(CPrestoReadOnlyStringConverter));
                        Property.TypeOf = typeValue;
                        break;
                    case "longtext":
                        dataType = typeof(CPrestoString);
                        pEditor = typeof(CTextEditor);
                        Property = new PropertySpec(sDispName, dataType, sCategory, sDescription, null, pEditor, typeof(CPrestoStringConverter));
                        Property.TypeOf = typeValue;
                        break;
                    case "sql":
                        dataType = typeof(CDynamicDataQuery);
                        pEditor = typeof(COptionsEditor);
                        Property = new PropertySpec(sDispName, dataType, sCategory, sDescription, null, pEditor, "");
                        Property.TypeOf = typeValue;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                Property = new PropertySpec(sDispName, typeof(CPrestoString), sCategory, sDescription, null, string.Empty, typeof(CPrestoStringConverter));
            }

            if (Property != null)
            {
                // Shared settings applied to whichever spec was built. Attributes is replaced by a
                // single ReadOnlyAttribute reflecting the readonly flag.
                Property.Attributes = new Attribute[] { new ReadOnlyAttribute(isReadOnly) };
                Property.ObjType = sObjType;
                Property.HelpUrl = sUrl;
                Property.CategoryUrl = sCatHelpUrl;
                Property.TransformationName = sName;
                Property.IncludeAttribute = sInclusionAttribute;
                Property.IncludeValue = sInclusionValue;
                Property.RequiredForInsertedElement = isRequired;
                Property.NoTransformation = noTransform;
                Property.ChangeEvent = sChangeEvent;
                
                if (AttrNode.Attributes["pattern"] != null)
                {
                    Property.Pattern = AttrNode.Attributes["pattern"].Value;
                }
            }
            return Property;
        }

        /// <summary>
        /// Re-reads the type file on each call and maps disp_name to element name for every direct
        /// child of element_types, recording availability as it goes. Every child needs a disp_name
        /// attribute. Dictionary.Add throws on a repeated key, so display names must be unique and
        /// the method can run only once per instance without throwing on m_AvailableElementTypes.
        /// </summary>
        public Dictionary<string, string> GetDisplayTypeMappings()
        {
            Dictionary<string, string> mapping = new Dictionary<string, string>();

            XmlDocument XMl = m_XmlFileLoader.GetXmlFromFile(m_sTypeFile);
            if (XMl == null)
                return mapping;

            XmlNode ElementsNode = XMl.SelectSingleNode("/element_types");
            for (int i = 0; i < ElementsNode.ChildNodes.Count; ++i)
            {
                XmlNode node = ElementsNode.ChildNodes.Item(i);

                string name = node.InnerText;
                string disp_name = node.Attributes["disp_name"].InnerText;
                bool bAvailable = true;

                // Only the exact text "false" disables a type. A missing attribute or any other
                // value leaves it available.
                if (node.Attributes["enabled"] != null && node.Attributes["enabled"].InnerText == "false")
                    bAvailable = false;

                m_AvailableElementTypes.Add(name, bAvailable);

                mapping.Add(disp_name, name);
            }

            return mapping;
        }

        /// <summary>
        /// Throws KeyNotFoundException for a name that GetDisplayTypeMappings did not record. The
        /// lookup is by exact name.
        /// </summary>
        public bool IsAvailableType(string sTagName)
        {
            return m_AvailableElementTypes[sTagName];
        }

        /// <summary>
        /// Throws KeyNotFoundException for a type whose definition file was not loaded.
        /// </summary>
        public string GetElementList(string sTagName)
        {
            return m_ElementLists[sTagName];
        }

        public string GetXMLDocName()
        {
            return m_XMLDocName;
        }

        /// <summary>
        /// Returns the shared bag, swapping its properties only when this type's file differs from
        /// the current one. For example, selecting "a" (file X) then "b" (file X) changes nothing.
        /// Selecting "c" (file Y) next saves X's expansion state and loads Y's specs. An unknown
        /// type clears the selection and returns null.
        /// </summary>
        internal PropertyBag SelectTag(string sTagName)
        {
            if(m_ElementTypeProperties.ContainsKey(sTagName) && m_ElementLists.ContainsKey(sTagName))
            {
                PropertyBag.PropertySpecCollection Properties = m_ElementTypeProperties[sTagName];
                string sXMLDocName = m_ElementLists[sTagName];

                if(Properties != null && m_XMLDocName != sXMLDocName)
                {
					// On the first selection m_XMLDocName is null, so there is no previous state
					// to save.
					if (m_XMLDocName != null)
						SaveGridState(m_CurrentlySelectedItem);
					m_XMLDocName = sXMLDocName;
					m_PropertyBag.Properties = Properties; 
				}
				return m_PropertyBag;
            }
            Reset();
            return null;
        }

        /// <summary>
        /// Applies saved expansion to the top-level grid items once per selection. It climbs to the
        /// root because gi may be any item, and remembers gi so SelectTag can save it later. If
        /// there is no saved node for the current file, nothing changes but the flag is still set.
        /// </summary>
        public void SetGridState(GridItem gi)
        {
            if (m_GridStateSet == true)
                return;
            if (gi == null)
                return;
            m_CurrentlySelectedItem = gi;
            while (gi.Parent != null)
                gi = gi.Parent;

            if (m_XMLGridState != null)
            {
                XmlNode gridstate = m_XMLGridState.SelectSingleNode("root/" + m_XMLDocName);
                if (gridstate != null)
                {
                    foreach (System.Windows.Forms.GridItem gi_iter in gi.GridItems)
                    {
                        // Labels become element names by turning spaces into underscores. A
                        // top-level item with no saved entry is collapsed.
                        if (gridstate.SelectSingleNode(gi_iter.Label.Replace(' ', '_')) != null)
                            gi_iter.Expanded = Convert.ToBoolean(gridstate.SelectSingleNode(gi_iter.Label.Replace(' ', '_')).InnerText);
                        else
                            gi_iter.Expanded = false;
                    }
                }
            }
            m_GridStateSet = true;
        }

        /// <summary>
        /// Records the Expanded value of each top-level item under a node named after the current
        /// file, creating nodes as needed. It then overwrites the per-user file with the whole
        /// document. Nothing is saved without a current file. When grid state failed to load, only
        /// the flag is cleared.
        /// </summary>
        public void SaveGridState(GridItem gi)
        {
            if (gi == null || m_XMLDocName == null || m_XMLDocName.Trim() == string.Empty)
                return;
            while (gi.Parent != null)
                gi = gi.Parent;
            if (m_XMLGridState != null)
            {
                StreamWriter sw;
                // File.Create makes the file when it is missing, but the folder must already
                // exist. Otherwise the StreamWriter overwrites the existing file from the start.
                if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ExampleVendor\\Presto\\GridState.xml") == false)
                    sw = new StreamWriter(File.Create(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ExampleVendor\\Presto\\GridState.xml"));
                else
                    sw = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ExampleVendor\\Presto\\GridState.xml");

                XmlNode gridstate = m_XMLGridState.SelectSingleNode("root/" + m_XMLDocName);
                if (gridstate != null)
                {
                    foreach (System.Windows.Forms.GridItem gi_iter in gi.GridItems)
                    {
                        if (gridstate.SelectSingleNode(gi_iter.Label.Replace(' ', '_')) == null)
                            gridstate.AppendChild(m_XMLGridState.CreateNode(XmlNodeType.Element, gi_iter.Label.Replace(' ', '_'), ""));
                        gridstate.SelectSingleNode(gi_iter.Label.Replace(' ', '_')).InnerText = Convert.ToString(gi_iter.Expanded);
                    }
                }
                else
                {
                    // First save for this file: a node named after it is added under the document
                    // root, and each item's state goes beneath it.
                    gridstate = m_XMLGridState.DocumentElement;
                    gridstate = gridstate.AppendChild(m_XMLGridState.CreateNode(XmlNodeType.Element, m_XMLDocName, ""));
                    foreach (System.Windows.Forms.GridItem gi_iter in gi.GridItems)
                    {
                        gridstate.AppendChild(m_XMLGridState.CreateNode(XmlNodeType.Element, gi_iter.Label.Replace(' ', '_'), ""));
                        gridstate.SelectSingleNode(gi_iter.Label.Replace(' ', '_')).InnerText = Convert.ToString(gi_iter.Expanded);
                    }
                }

                sw.Write(m_XMLGridState.InnerXml);
                sw.Close();
            }
            // Cleared so the next SetGridState applies saved state again.
            m_GridStateSet = false;
        }

        /// <summary>
        /// Lower-cases the argument to match the keys set at load. An unknown type gives false.
        /// </summary>
        public bool IsTransformationAllowed(string sElementType)
        {
            return m_ElementTransformationAllowed.ContainsKey(sElementType.ToLower()) && m_ElementTransformationAllowed[sElementType.ToLower()];
        }

        /// <summary>
        /// Unlike IsTransformationAllowed, this does not lower-case the argument, so the caller
        /// must pass the stored lower-case key. An unknown type gives an empty string.
        /// </summary>
        public string GetFocus(string sElementType)
        {
            if (!m_ElementTypeFocus.ContainsKey(sElementType))
            {
                return string.Empty;
            }
            return m_ElementTypeFocus[sElementType];
        }

        /// <summary>
        /// An absolute http or https URL is returned as-is. A relative one is appended to the
        /// category URL only when both are non-empty; for example, CategoryUrl "docs/" and HelpUrl
        /// "a.html" give "docs/a.html". Any other case returns an empty string.
        /// </summary>
        public string GetHelpUrl(string sPropertyName, string sElementType)
        {
            if (!m_ElementTypeProperties.ContainsKey(sElementType))
            {
                return string.Empty;
            }

            string sHelpUrl = string.Empty;

            int IndexByPropertyName = m_ElementTypeProperties[sElementType].IndexOf(sPropertyName);
            if (IndexByPropertyName >= 0)
            {
                PropertySpec AttributeProperty = m_ElementTypeProperties[sElementType][IndexByPropertyName];
                if (AttributeProperty.HelpUrl.StartsWith("http://") || AttributeProperty.HelpUrl.StartsWith("https://"))
                {
                    sHelpUrl = AttributeProperty.HelpUrl;
                }
                else if (AttributeProperty.HelpUrl != string.Empty && AttributeProperty.CategoryUrl != string.Empty)
                {
                    sHelpUrl = AttributeProperty.CategoryUrl + AttributeProperty.HelpUrl;
                }
            }
            return sHelpUrl;
        }

        /// <summary>
        /// Returns whatever the collection indexer yields for the "css/size" spec, or null for an
        /// unknown type.
        /// </summary>
        internal PropertySpec GetElementSize(string sElementType)
        {
            if (!m_ElementTypeProperties.ContainsKey(sElementType))
            {
                return null;
            }

            PropertySpec sizeProperty = m_ElementTypeProperties[sElementType]["css/size"];

            return sizeProperty;
        }

        internal PropertyBag GetPropertyBag()
        {
            return m_PropertyBag;
        }

        /// <summary>
        /// Represents deletion as a change that sets the type's "visibility" spec to "hidden", for
        /// the caller to apply.
        /// </summary>
        internal PropertySpecEventArgs DeleteElement(string sElementType)
        {
            if (!m_ElementTypeProperties.ContainsKey(sElementType))
            {
                return null;
            }

            PropertySpec invisible = m_ElementTypeProperties[sElementType]["visibility"];

            return new PropertySpecEventArgs(invisible, "hidden");
        }

        #region Grid State Functions
        /// <summary>
        /// Prefers the per-user file in the application-data folder and falls back to the relative
        /// file. A per-user file that fails the version check is replaced by the relative file's
        /// content through UpgradeGridState. Any exception yields null, which turns off both
        /// restoring and saving grid state.
        /// </summary>
        private XmlDocument LoadGridState()
        {
            if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ExampleVendor\\Presto\\GridState.xml") ||
                File.Exists(@"Visual Editor\GridState.xml"))
            {
                try
                {
                    StreamReader sr;
                    bool bHomeWorkingFile = false;
                    if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ExampleVendor\\Presto\\GridState.xml"))
                    {
                        sr = new StreamReader(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\ExampleVendor\\Presto\\GridState.xml");
                        bHomeWorkingFile = true;
                    }
                    else
                        sr = new StreamReader(@"Visual Editor\GridState.xml");

                    string xmlgridstate = sr.ReadToEnd();
                    sr.Close();

                    XmlDocument GridStateDoc = new XmlDocument();
                    GridStateDoc.LoadXml(xmlgridstate);

                    if (bHomeWorkingFile && GridStateRequiresUpgrade(GridStateDoc))
                    {
                        GridStateDoc = UpgradeGridState();
                    }

                    return GridStateDoc;
                }
                catch (Exception)
                {
                }
            }

            return null;
        }

        /// <summary>
        /// Any root without a version attribute exactly equal to GRID_STATE_VERSION counts as
        /// needing an upgrade.
        /// </summary>
        private bool GridStateRequiresUpgrade(XmlDocument xmlGridState)
        {
            XmlNode root = xmlGridState.DocumentElement;
            if (root.Attributes["version"] != null && root.Attributes["version"].Value == GRID_STATE_VERSION)
            {
                return false;
            }
            return true;
        }
        #endregion


        #region Tag Transformation Operations
        /// <summary>
        /// Throws KeyNotFoundException for an unknown type. Returns null when the type has no spec
        /// with this name.
        /// </summary>
        internal PropertySpecEventArgs GetEventArgsByEvent(string sElementType, string sEventName)
        {
            PropertyBag.PropertySpecCollection psc = m_ElementTypeProperties[sElementType];
            int iIndex = psc.IndexOf(sEventName);
            if (iIndex < 0)
            {
                return null;
            }
            return new PropertySpecEventArgs(psc[iIndex], null);
        }

        /// <summary>
        /// Same lookup as GetEventArgsByEvent, keyed by attribute name. Unknown types throw, and
        /// missing names give null.
        /// </summary>
        internal PropertySpecEventArgs GetEventArgsByAttribute(string sElementType, string sAttribute)
        {
            PropertyBag.PropertySpecCollection psc = m_ElementTypeProperties[sElementType];
            int iIndex = psc.IndexOf(sAttribute);
            if (iIndex < 0)
            {
                return null;
            }
            return new PropertySpecEventArgs(psc[iIndex], null);
        }

        /// <summary>
        /// Null for an unknown type; otherwise the result of the collection indexer for the name.
        /// </summary>
        public PropertySpec GetPropertySpecByName(string sElementType, string sPropertyName)
        {
            if (!m_ElementTypeProperties.ContainsKey(sElementType))
            {
                return null;
            }
            return m_ElementTypeProperties[sElementType][sPropertyName];
        }
        #endregion

        #region Test automation functions
        /// <summary>
        /// Returns the spec that Property's inclusion attribute names, for stepping through include
        /// chains. It returns null when the type is unknown, Property is null, the inclusion pair
        /// is empty, or the named spec is Property itself.
        /// </summary>
        internal PropertySpec GetNextIncludeProperty(PropertySpec Property, string sElementType)
        {
            PropertySpec IncludeProperty = null;

            if (m_ElementTypeProperties.ContainsKey(sElementType) && Property != null
                && Property.IncludeAttribute != string.Empty && Property.IncludeValue != string.Empty)
            {
                PropertyBag.PropertySpecCollection psc = m_ElementTypeProperties[sElementType];
                PropertySpec CurrentProperty = Property;

                IncludeProperty = psc[Property.IncludeAttribute];
                if (IncludeProperty == CurrentProperty)
                    IncludeProperty = null;
            }

            return IncludeProperty;
        }


        #endregion

        #region Possible future options
        /// <summary>
        /// Reloads the relative grid-state file. On failure it shows a message box and returns
        /// null, which leaves grid state disabled.
        /// </summary>
        private XmlDocument UpgradeGridState()
        {
            try
            {
                StreamReader sr = new StreamReader(@"Visual Editor\GridState.xml");
                string xmlgridstate = sr.ReadToEnd();
                sr.Close();

                XmlDocument GridStateDoc = new XmlDocument();
                GridStateDoc.LoadXml(xmlgridstate);

                return GridStateDoc;
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("Error reading Property Grid state file", "Presto Error");
            }

            return null;
        }
        #endregion

        // Create the event handler functions to support data bag
        public void AddBagGetValueHandler(PropertySpecEventHandler pseh)
        {
            // Register hosted control handler that want to supply data to property grid
            m_PropertyBag.GetValue += pseh;
        }
        public void AddBagSetValueHandler(PropertySpecEventHandler pseh)
        {
            // Register hosted control handler that want to supply data to property grid
            m_PropertyBag.SetValue += pseh;
        }

        /// <summary>
        /// After Reset, the next SelectTag always loads its file's specs and skips saving grid
        /// state, because m_XMLDocName is null.
        /// </summary>
        public void Reset()
        {
            m_XMLDocName = null;
			m_CurrentlySelectedItem = null;
		}
	}
}
