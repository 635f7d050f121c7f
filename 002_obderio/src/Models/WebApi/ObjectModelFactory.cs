using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ixrinia.Objects;
using ixrinia.Repository.Interfaces;
using ixrinia.Runtime;
using obderio.Web.Extensions;

namespace obderio.Models.WebApi
{
    /// <summary>
    /// Builds the plain objects that the Web API hands out as JSON from script values, variables,
    /// engine objects and web services.
    /// </summary>
    public static class ObjectModelFactory
    {
        /// <summary>
        /// How deep engine objects are walked when the caller gives no depth.
        /// </summary>
        public const int DefaultDepth = 10;

        public static object Create(Variable variable)
        {
            return Create(variable.Value, DefaultDepth);
        }

        /// <summary>
        /// Null stays null, a record becomes its members by name, an array a list, an engine
        /// object the values of its properties down to the given depth, anything else its value.
        /// </summary>
        public static object Create(Value value, int depth)
        {
            if (value == null || value.IsNull)
                return null;
            if (value.IsRecord)
                return CreateRecord((VRecord)value, 0, depth, new List<object>());
            return CreateMember(value.ToObject(), 0, depth, new List<object>());
        }

        public static object Create(IEnumerable<IWebService> webServices)
        {
            return webServices.Select(webService => Create(webService)).ToList();
        }

        public static object Create(IWebService webService)
        {
            return new SortedList<string, object>
            {
                { "Name", webService.Name },
                { "Script", webService.Script },
                { "Function", webService.Function },
                { "Arguments", webService.Arguments.Select(argument => new SortedList<string, object> { { "Name", argument.Name }, { "Type", argument.Type } }).ToList() }
            };
        }

        /// <summary>
        /// The result of a web service call: output values of a transaction by the names of the
        /// service's output arguments, otherwise the model of the returned value.
        /// </summary>
        public static object Create(IWebService webService, object result)
        {
            var outputArguments = webService.Arguments.Except(webService.NonOutputArguments()).ToList();
            if (result is string[] outputValues && outputArguments.Count == outputValues.Length)
            {
                var model = new SortedList<string, object>();
                for (var i = 0; i < outputValues.Length; ++i)
                    model[outputArguments[i].Name] = outputValues[i];
                return model;
            }
            return CreateMember(result, 0, DefaultDepth, new List<object>());
        }

        /// <summary>
        /// The values of the object's properties by name; properties holding engine objects are
        /// walked until maxDepth, past which (or when it is already being walked) an object
        /// gives only its name.
        /// </summary>
        public static object EvaluateObjectMetaInfo(ObjectMetaInfo metaInfo, object target, int currentDepth, int maxDepth)
        {
            return EvaluateObjectMetaInfo(metaInfo, target, currentDepth, maxDepth, new List<object>());
        }

        private static object EvaluateObjectMetaInfo(ObjectMetaInfo metaInfo, object target, int currentDepth, int maxDepth, List<object> path)
        {
            if (metaInfo == null)
                return target;
            if (currentDepth >= maxDepth || path.Contains(target))
                return ObjectMetaInfo.GetName(target);

            var model = new SortedList<string, object>();
            path.Add(target);
            foreach (var property in metaInfo.Properties)
            {
                object propertyValue;
                if (ObjectMetaInfo.TryGetProperty(target, property.Name, out propertyValue))
                    model[property.Name] = CreateMember(propertyValue, currentDepth + 1, maxDepth, path);
            }
            path.Remove(target);
            return model;
        }

        private static object CreateRecord(VRecord record, int currentDepth, int maxDepth, List<object> path)
        {
            var model = new SortedList<string, object>();
            for (var i = 0; i < record.Count; ++i)
                model[record[i].Definition.Name] = CreateMember(record[i].Value, currentDepth, maxDepth, path);
            return model;
        }

        private static object CreateMember(object member, int currentDepth, int maxDepth, List<object> path)
        {
            switch (member)
            {
                case null:
                    return null;
                case Value value:
                    return value.IsRecord ? CreateRecord((VRecord)value, currentDepth, maxDepth, path) : CreateMember(value.ToObject(), currentDepth, maxDepth, path);
                case VRecord record:
                    return CreateRecord(record, currentDepth, maxDepth, path);
                case string _:
                    return member;
                case IEnumerable items:
                    return items.Cast<object>().Select(item => CreateMember(item, currentDepth, maxDepth, path)).ToList();
            }
            if (member.GetType().IsPrimitive || member is Enum || member is decimal || member is DateTime)
                return member;
            return EvaluateObjectMetaInfo(ObjectMetaInfoRegistry.Get(member), member, currentDepth, maxDepth, path);
        }
    }
}
