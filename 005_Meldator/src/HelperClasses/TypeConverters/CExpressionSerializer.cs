/*
 * Converts IExpression logic trees to and from JSON objects of the form {"type": ...,
 * "properties": {...}}. Writing emits the expression's Type, then every public property except
 * Type under "properties", leaving each value to the serializer. Reading picks a concrete class
 * from the type tag. Leaf criteria receive the raw properties token, while and, or and not
 * operators receive operand lists built by deserializing "properties.operands" through the same
 * serializer, which comes back to this converter for each nested expression when the converter is
 * registered with it.
 */
using Meldator.Forms.PageOptionsGlobalRules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Meldator.HelperClasses.TypeConverters
{
    public class CExpressionSerializer : JsonConverter
    {
        public override bool CanConvert(Type objectType) { return typeof(IExpression).IsAssignableFrom(objectType); }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Values that are not expressions produce no output at all, not even a null token.
            if (!(value is IExpression)) { return; }

            writer.WriteStartObject();

            writer.WritePropertyName("type");
            writer.WriteValue((value as IExpression).Type);

            WriteProperties(writer, value, serializer);

            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jObject = JObject.Load(reader);
            string type = (string)jObject["type"];
            JToken jProperties = jObject["properties"];

            IExpression Expression;

            // Matching is case-insensitive. A missing type tag becomes null and, like any unknown
            // tag, reaches the default branch and throws NotSupportedException.
            switch (type?.ToLower())
            {
                case "text":
                    // Leaf criteria parse their own fields from the properties token, which is
                    // null if the JSON omits it.
                    Expression = new CTextMatchingCriterion(jProperties);
                    break;

                case "window":
                    Expression = new CWindowMatchingCriterion(jProperties);
                    break;

                case "displayfile":
                    Expression = new CDisplayFileMatchingCriterion(jProperties);
                    break;

                case "field":
                    Expression = new CFieldMatchingCriterion(jProperties);
                    break;

                case "or":
                    Expression = new COrLogicOperator(RecursivelyGetOperands(serializer, jProperties));
                    break;

                case "and":
                    Expression = new CAndLogicOperator(RecursivelyGetOperands(serializer, jProperties));
                    break;

                case "not":
                    Expression = new CNotLogicOperator(RecursivelyGetOperands(serializer, jProperties));
                    break;

                default:
                    throw new NotSupportedException("Bad Expression type: " + type);
            }

            return Expression;
        }

        private void WriteProperties(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WritePropertyName("properties");
            writer.WriteStartObject();

            // Property names are lowercased unless a JsonProperty attribute supplies a name, so a
            // property called Text is written as "text".
            foreach (var property in value.GetType().GetProperties())
            {
                if (!(property.Name == "Type"))
                {
                    string sPropertyName = property.Name.ToLower();
                    object attr = (property.GetCustomAttributes(typeof(JsonPropertyAttribute), true)).FirstOrDefault();
                    if (attr != null) { sPropertyName = (attr as JsonPropertyAttribute).PropertyName; }

                    writer.WritePropertyName(sPropertyName);
                    serializer.Serialize(writer, property.GetValue(value));
                }
            }

            writer.WriteEndObject();
        }

        private List<IExpression> RecursivelyGetOperands(JsonSerializer serializer, JToken jProperties)
        {
            List<IExpression> Operands = new List<IExpression>();
            // A missing properties object or operands array yields an empty operand list instead
            // of an error.
            JToken jOperands = jProperties?["operands"];
            if (jOperands == null) { return Operands; }

            // Populate deserializes each array element as IExpression, so nested operators are
            // rebuilt recursively.
            using (var newReader = jOperands.CreateReader()) { serializer.Populate(newReader, Operands); }
            
            return Operands;
        }
    }
}
