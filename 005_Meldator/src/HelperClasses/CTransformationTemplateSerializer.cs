/*
 * Json.NET converter, attached to CTransformationTemplate, that writes a template's grouped
 * properties as one JSON object and does not support reading. The group keyed by the empty string
 * is written as plain top-level string properties. Every other group becomes a nested object named
 * after its key, in the dictionary's enumeration order. For example, the groups "" holding
 * to_object=T and "g" holding k=v serialize as {"to_object":"T","g":{"k":"v"}}.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Meldator.HelperClasses
{
    public class CTransformationTemplateSerializer : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            CTransformationTemplate Template = value as CTransformationTemplate;
            if (Template == null)
            {
                // Any other value writes nothing at all, not even null.
                return;
            }

            writer.WriteStartObject();
            WriteProperties(writer, serializer, Template);
            writer.WriteEndObject();
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(CTransformationTemplate).IsAssignableFrom(objectType);
        }

        public override bool CanRead
        {
            // False tells Json.NET to deserialize the type by its default means instead of calling
            // ReadJson.
            get { return false; }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Not reached through Json.NET while CanRead is false; a direct call throws.
            throw new NotSupportedException();
        }

        private void WriteProperties(JsonWriter writer, JsonSerializer serializer, CTransformationTemplate Template)
        {
            foreach (var PropertyType in Template.Properties)
            {
                if (PropertyType.Key == String.Empty)
                {
                    WriteBasicProperties(writer, serializer, PropertyType.Value);
                }
                else
                {
                    WriteNestedProperties(writer, serializer, PropertyType.Key, PropertyType.Value);
                }
            }
        }

        private void WriteBasicProperties(JsonWriter writer, JsonSerializer serializer, Dictionary<string, string> Properties)
        {
            foreach (var Property in Properties)
            {
                writer.WritePropertyName(Property.Key);
                writer.WriteValue(Property.Value);
            }
        }

        private void WriteNestedProperties(JsonWriter writer, JsonSerializer serializer, string sPropertyName, Dictionary<string, string> Properties)
        {
            writer.WritePropertyName(sPropertyName);
            writer.WriteStartObject();

            foreach (var Property in Properties)
            {
                writer.WritePropertyName(Property.Key);
                writer.WriteValue(Property.Value);
            }

            writer.WriteEndObject();
        }
    }
}
