using System.Collections;
using System.Collections.Generic;

namespace Meldator
{
    /// <summary>
    /// Property work shared by the element properties form and the global transformations form:
    /// writing one property into an element's transformation JSON, and finding the properties of
    /// an element that another element type does not have. The element types and their properties
    /// come from elementTypes.xml, as the forms load them.
    /// </summary>
    public class ElementPropertiesHelper
    {
        private const string PROPERTYTYPE_OPTION = "option";
        private const string PROPERTYTYPE_SQL = "sql";

        private static ElementPropertiesHelper m_Instance;

        private PropertySpecCollection m_PropertySpecCollection;
        private List<string> m_ElementTypes;

        public static ElementPropertiesHelper Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new ElementPropertiesHelper();
                }
                return m_Instance;
            }
        }

        private ElementPropertiesHelper()
        {
        }

        /// <summary>
        /// Sets the property in the JSON, or removes it when sValue is null. Option lists and data
        /// queries are held as a whole object under their object type, so removing one of those
        /// removes that object.
        /// </summary>
        public void SetElementPropertyJSON(CJSONString JSON, string sTypeOf, string sObjectType, string sAttribute, string sValue)
        {
            if (JSON == null)
            {
                return;
            }

            if (sValue == null && !string.IsNullOrEmpty(sObjectType) && (sTypeOf == PROPERTYTYPE_OPTION || sTypeOf == PROPERTYTYPE_SQL))
            {
                JSON.AddOrUpdate(null, sObjectType, null);
                return;
            }

            JSON.AddOrUpdate(sObjectType, sAttribute, sValue);
        }

        /// <summary>
        /// Returns, keyed by their JSON attribute, the properties set in the JSON that element type
        /// sTargetType does not offer. Attributes that are no property of any element type (the
        /// tag name, id, position...) are never reported; an unknown target type reports nothing.
        /// </summary>
        public Dictionary<string, PropertySpec> GetUnsupportedProperties(CJSONString JSON, string sTargetType)
        {
            Dictionary<string, PropertySpec> Unsupported = new Dictionary<string, PropertySpec>();

            ArrayList Attributes = JSON?.GetAttributes();
            if (Attributes == null || string.IsNullOrEmpty(sTargetType))
            {
                return Unsupported;
            }

            List<PropertySpec> TargetProperties = GetElementTypeProperties(sTargetType);
            if (TargetProperties.Count == 0)
            {
                return Unsupported;
            }

            foreach (string sAttribute in Attributes)
            {
                if (FindProperty(TargetProperties, sAttribute) != null)
                {
                    continue;
                }

                foreach (string sElementType in GetElementTypes())
                {
                    PropertySpec Property = FindProperty(GetElementTypeProperties(sElementType), sAttribute);
                    if (Property != null)
                    {
                        Unsupported[sAttribute] = Property;
                        break;
                    }
                }
            }

            return Unsupported;
        }

        /// <summary>
        /// A property matches the attribute written as "objtype/name" (or "name" without an object
        /// type); an option list or data query also matches its whole object type.
        /// </summary>
        private static PropertySpec FindProperty(List<PropertySpec> Properties, string sAttribute)
        {
            foreach (PropertySpec Property in Properties)
            {
                string sKey = string.IsNullOrEmpty(Property.ObjType) ? Property.TransformationName : Property.ObjType + "/" + Property.TransformationName;
                if (sKey == sAttribute || (!string.IsNullOrEmpty(Property.ObjType) && Property.ObjType == sAttribute))
                {
                    return Property;
                }
            }
            return null;
        }

        private PropertySpecCollection GetPropertySpecCollection()
        {
            if (m_PropertySpecCollection == null)
            {
                m_PropertySpecCollection = new PropertySpecCollection("elementTypes.xml", null, null);
            }
            return m_PropertySpecCollection;
        }

        private List<string> GetElementTypes()
        {
            if (m_ElementTypes == null)
            {
                // The type names are the values of the display mapping; it can be read once per
                // collection.
                m_ElementTypes = new List<string>();
                foreach (string sElementType in GetPropertySpecCollection().GetDisplayTypeMappings().Values)
                {
                    m_ElementTypes.Add(sElementType.ToLower());
                }
            }
            return m_ElementTypes;
        }

        private List<PropertySpec> GetElementTypeProperties(string sElementType)
        {
            List<PropertySpec> Properties = new List<PropertySpec>();

            // This collection is never shown in a grid, so selecting a tag only swaps its bag's
            // property list.
            PropertyBag Bag = GetPropertySpecCollection().SelectTag(sElementType.ToLower());
            if (Bag != null && Bag.Properties != null)
            {
                foreach (PropertySpec Property in Bag.Properties)
                {
                    Properties.Add(Property);
                }
            }
            return Properties;
        }
    }
}
