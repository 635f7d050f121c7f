/*
 * Groups a palette template's property values by the object type that each property's spec
 * reports, for serialization by CTransformationTemplateSerializer. The empty-string group holds
 * top-level entries, starting with to_object set to the template's element type, and each template
 * property is then filed under its spec's ObjType. If either constructor argument is null,
 * Properties stays empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Meldator.HelperClasses
{
    [JsonConverter(typeof(CTransformationTemplateSerializer))]
    public class CTransformationTemplate
    {
        private Dictionary<string, Dictionary<string, string>> m_Properties;
        public Dictionary<string, Dictionary<string, string>> Properties
        {
            get { return m_Properties; }
        }

        public CTransformationTemplate(CPaletteTemplate PaletteTemplate, IPropertySpecCollection PropertySpecs)
        {
            m_Properties = new Dictionary<string, Dictionary<string, string>>();

            if (PaletteTemplate == null || PropertySpecs == null)
            {
                return;
            }

            AddPropertyToCollection("", "to_object", PaletteTemplate.ElementType);
            BuildPropertyLists(PaletteTemplate, PropertySpecs);
        }

        private void BuildPropertyLists(CPaletteTemplate PaletteTemplate, IPropertySpecCollection PropertySpecs)
        {
            foreach (KeyValuePair<string, string> Property in PaletteTemplate.Properties)
            {
                // The spec is looked up by element type and property name.
                PropertySpec Spec = PropertySpecs.GetPropertySpecByName(PaletteTemplate.ElementType, Property.Key);
                AddPropertyToCollection(Spec.ObjType, Property.Key, Property.Value);
            }
        }

        private void AddPropertyToCollection(string sPropertyType, string sKey, string sVal)
        {
            if (!m_Properties.ContainsKey(sPropertyType))
            {
                m_Properties.Add(sPropertyType, new Dictionary<string, string>());
            }

            // A key already present in the same group makes Add throw an ArgumentException.
            m_Properties[sPropertyType].Add(sKey, sVal);
        }
    }
}
