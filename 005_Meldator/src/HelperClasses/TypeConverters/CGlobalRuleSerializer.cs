/*
 * Serializes global rules to JSON and reads them back. Writing puts ordinary properties at the top
 * level. Properties marked with NestedPropertyAttribute are collected into a "properties" object,
 * and the rule's expression is written from its GetLogicTree result. Reading fills a CGlobalRule
 * from the top-level fields and the nested properties object. It deserializes the expression as an
 * IExpression through the serializer and keeps only its leaf matching criteria as the rule's
 * MatchingCriteria list.
 */
using Meldator.Forms.PageOptionsGlobalRules;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Meldator.HelperClasses.TypeConverters
{
    public class CGlobalRuleSerializer : JsonConverter
    {
        public override bool CanConvert(Type objectType) { return typeof(IGlobalRule).IsAssignableFrom(objectType); }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (!(value is IGlobalRule)) { return; }

            writer.WriteStartObject();
            WriteProperties(writer, serializer, (value as IGlobalRule));
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jRule = JObject.Load(reader);
            // An empty object such as {} is rejected here rather than producing a rule with every
            // field defaulted.
            if (jRule == null || !jRule.HasValues) { throw new JsonSerializationException("An empty object cannot be deserialized into a Global Rule"); }

            // Each missing field falls back to an empty string or false, so an object holding only
            // {"enabled": true} still loads.
            var Rule = new CGlobalRule
            {
                Description = (string)jRule["description"] ?? string.Empty,
                FileName = (string)jRule["file"] ?? string.Empty,
                FilterLogic = (string)jRule["filterLogic"] ?? string.Empty,
                Enabled = (bool)(jRule["enabled"] ?? false)
            };

            // The name, stopProcessing and expression values live under "properties", where
            // WriteNestedProperties writes the nested ones. A missing properties object leaves
            // them empty or false.
            JToken jProperties = jRule["properties"];
            Rule.Name = (string)jProperties?["name"] ?? string.Empty;
            Rule.StopProcessing = (bool)(jProperties?["stopProcessing"] ?? false);
            Rule.MatchingCriteria = ReadLogicTree(serializer, jProperties?["expression"]);

            return Rule;
        }

        private void WriteProperties(JsonWriter writer, JsonSerializer serializer, IGlobalRule Rule)
        {
            List<PropertyInfo> NestedProperties = new List<PropertyInfo>();

            foreach (var property in Rule.GetType().GetProperties()) 
            {
                // Nested properties are deferred so they can all be written together inside one
                // "properties" object after the top-level ones.
                if ((property.GetCustomAttributes(typeof(CustomPropertyAttributes.NestedPropertyAttribute), true)).FirstOrDefault() != null)
                {
                    // Save for later
                    NestedProperties.Add(property);
                }
                else
                {
                    WriteProperty(writer, serializer, Rule, property);
                }
            }

            WriteNestedProperties(writer, serializer, Rule, NestedProperties);
        }

        private void WriteProperty(JsonWriter writer, JsonSerializer serializer, IGlobalRule Rule, PropertyInfo property)
        {
            
            string sPropertyName = property.Name.ToLower();

            // JsonIgnore is honoured here by hand because this converter writes each property
            // itself.
            object attributeObject = (property.GetCustomAttributes(typeof(JsonIgnoreAttribute), true)).FirstOrDefault();
            if (attributeObject != null) { return; } // Property should be skipped

            attributeObject = (property.GetCustomAttributes(typeof(JsonPropertyAttribute), true)).FirstOrDefault();
            if (attributeObject != null) { sPropertyName = (attributeObject as JsonPropertyAttribute).PropertyName; }

            // The property whose resolved name is expression, after any JsonProperty renaming, is
            // written from the rule's logic tree instead of its own value.
            if (sPropertyName == "expression")
            {
                HandleExpressionSerialization(writer, serializer, Rule);
            }
            else
            {
                writer.WritePropertyName(sPropertyName);
                serializer.Serialize(writer, property.GetValue(Rule));
            }
        }

        private void WriteNestedProperties(JsonWriter writer, JsonSerializer serializer, IGlobalRule Rule, List<PropertyInfo> NestedProperties)
        {

            writer.WritePropertyName("properties");
            writer.WriteStartObject();

            foreach (var property in NestedProperties) { WriteProperty(writer, serializer, Rule, property); }

            writer.WriteEndObject();
        }

        private void HandleExpressionSerialization(JsonWriter writer, JsonSerializer serializer, IGlobalRule Rule)
        {
            IExpression LogicTree = Rule.GetLogicTree();
            // A rule without a logic tree gets no expression key at all, which ReadLogicTree later
            // reads back as an empty criteria list.
            if (LogicTree == null) { return; }

            writer.WritePropertyName("expression");
            serializer.Serialize(writer, LogicTree);
        }

        private List<IExpression> ReadLogicTree(JsonSerializer serializer, JToken jExpression) 
        {
            if (jExpression == null) { return new List<IExpression>(); }

            IExpression LogicTree;
            // Deserializing to the interface needs a converter for IExpression, such as
            // CExpressionSerializer, available to the serializer so that a concrete class can be
            // chosen.
            using (var reader = jExpression.CreateReader()) { LogicTree = serializer.Deserialize<IExpression>(reader); }

            return FlattenLogicTree(LogicTree);
        }

        /// <summary>
        /// Walks the tree depth-first and returns the leaf criteria in left-to-right order; the
        /// operator nodes themselves are not kept. For and(text, or(window, field)) the result is
        /// [text, window, field].
        /// </summary>
        private List<IExpression> FlattenLogicTree(IExpression LogicTree)
        {
            List<IExpression> Expressions = new List<IExpression>();

            if (LogicTree == null) { return Expressions; }

            if (LogicTree is IMatchingCriterion)
            {
                Expressions.Add(LogicTree);
                return Expressions;
            }

            // An expression that is neither a criterion nor an operator contributes nothing.
            if (!(LogicTree is ILogicOperator)) { return Expressions; }

            foreach (var operand in ((LogicTree) as ILogicOperator).Operands)
            {
                Expressions.AddRange(FlattenLogicTree(operand));
            }

            return Expressions;
        }
    }
}
