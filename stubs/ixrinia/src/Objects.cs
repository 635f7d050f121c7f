// Stand-in for the session engine (ixrinia.*) that obderio runs on: the object model seen by scripts (properties, methods, globals), by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ixrinia.Fields;
using ixrinia.Runtime;

namespace ixrinia.Objects
{
    /// <summary>Runs work on the session's thread.</summary>
    public interface IDispatcher
    {
    }

    /// <summary>One public property of an engine object; events (On...) carry their FieldPropertyCodes code.</summary>
    public class PropertyMetaInfo
    {
        internal PropertyMetaInfo(PropertyInfo propertyInfo, int propertyCode)
        {
            PropertyInfo = propertyInfo;
            PropertyCode = propertyCode;
        }

        public PropertyInfo PropertyInfo { get; }
        public string Name => PropertyInfo.Name;
        public int PropertyCode { get; }
        public bool CanWrite => PropertyInfo.CanWrite && PropertyInfo.GetSetMethod() != null;

        public object GetValue(object target)
        {
            return PropertyInfo.GetValue(target, null);
        }

        /// <summary>Sets the property, converting a posted text to the property's type.</summary>
        public void SetValue(object target, object value)
        {
            if (!CanWrite)
                throw new NewlookRuntimeException("Property '" + Name + "' is read-only.");
            PropertyInfo.SetValue(target, ValueConverter.ChangeType(value, PropertyInfo.PropertyType), null);
        }
    }

    public class PropertyMetaInfoCollection : List<PropertyMetaInfo>
    {
        /// <summary>The property of that name (case-insensitive), or null.</summary>
        public PropertyMetaInfo this[string name] => this.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));

        public PropertyMetaInfo Find(string name) => this[name];
    }

    public class ParameterMetaInfo
    {
        internal ParameterMetaInfo(ParameterInfo parameterInfo)
        {
            Name = parameterInfo.Name;
            Type = parameterInfo.ParameterType;
        }

        public string Name { get; }
        public Type Type { get; }
    }

    /// <summary>One public method of an engine object.</summary>
    public class MethodMetaInfo
    {
        internal MethodMetaInfo(MethodInfo methodInfo)
        {
            MethodInfo = methodInfo;
            Parameters = methodInfo.GetParameters().Select(p => new ParameterMetaInfo(p)).ToList();
        }

        public MethodInfo MethodInfo { get; }
        public string Name => MethodInfo.Name;
        public IList<ParameterMetaInfo> Parameters { get; }

        /// <summary>Calls the method; missing optional arguments take their defaults and the rest are converted.</summary>
        public object Invoke(object target, params object[] arguments)
        {
            ParameterInfo[] parameters = MethodInfo.GetParameters();
            var values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                if (arguments != null && i < arguments.Length)
                {
                    object argument = arguments[i] is Value value ? value.ToObject() : arguments[i];
                    Type type = parameters[i].ParameterType.IsByRef ? parameters[i].ParameterType.GetElementType() : parameters[i].ParameterType;
                    values[i] = ValueConverter.ChangeType(argument, type);
                }
                else if (parameters[i].IsOptional)
                    values[i] = parameters[i].DefaultValue;
                else if (parameters[i].GetCustomAttributes(typeof(ParamArrayAttribute), false).Any())
                    values[i] = Array.CreateInstance(parameters[i].ParameterType.GetElementType(), 0);
                else
                    throw new NewlookRuntimeException("Missing argument '" + parameters[i].Name + "' of " + Name + ".");
            }
            return MethodInfo.Invoke(target, values);
        }
    }

    /// <summary>The properties and methods of one engine type.</summary>
    public class ObjectMetaInfo
    {
        internal ObjectMetaInfo(Type type)
        {
            Type = type;
            Properties = new PropertyMetaInfoCollection();
            int index = 1;
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                         .Where(p => p.GetIndexParameters().Length == 0 && p.Name != "ObjectMetaInfo")
                         .GroupBy(p => p.Name).Select(g => g.First()))
            {
                int code;
                FieldPropertyCodes fieldCode;
                ScreenPropertyCodes screenCode;
                if (Enum.TryParse(property.Name, out fieldCode) && fieldCode != FieldPropertyCodes.None)
                    code = (int)fieldCode;
                else if (Enum.TryParse(property.Name, out screenCode) && screenCode != ScreenPropertyCodes.None)
                    code = (int)screenCode;
                else
                    code = 1000 + index;
                Properties.Add(new PropertyMetaInfo(property, code));
                index++;
            }
            Methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => !m.IsSpecialName && m.DeclaringType != typeof(object))
                .GroupBy(m => m.Name).Select(g => new MethodMetaInfo(g.OrderByDescending(m => m.GetParameters().Length).First())).ToList();
        }

        public Type Type { get; }
        public PropertyMetaInfoCollection Properties { get; }
        public IList<MethodMetaInfo> Methods { get; }

        public MethodMetaInfo FindMethodInfo(string name)
        {
            return Methods.FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The script name of an object: its Name property, else its type name.</summary>
        public static string GetName(object target)
        {
            if (target == null)
                return string.Empty;
            PropertyInfo name = target.GetType().GetProperty("Name", BindingFlags.Public | BindingFlags.Instance, null, typeof(string), Type.EmptyTypes, null);
            string value = name?.GetValue(target, null) as string;
            return string.IsNullOrEmpty(value) ? target.GetType().Name : value;
        }

        public static object GetProperty(object target, string propertyName)
        {
            object value;
            if (!TryGetProperty(target, propertyName, out value))
                throw new NewlookRuntimeException("Object has no property '" + propertyName + "'.");
            return value;
        }

        public static bool TryGetProperty(object target, string propertyName, out object value)
        {
            value = null;
            if (target == null)
                return false;
            PropertyMetaInfo property = ObjectMetaInfoRegistry.Get(target).Properties[propertyName];
            if (property == null)
                return false;
            value = property.GetValue(target);
            return true;
        }
    }

    /// <summary>Hands out the meta info of an object, a type or a control type, built once per type.</summary>
    public static class ObjectMetaInfoRegistry
    {
        private static readonly Dictionary<Type, ObjectMetaInfo> s_MetaInfos = new Dictionary<Type, ObjectMetaInfo>();

        /// <summary>The class that stands for each control type when only the type is known.</summary>
        public static Func<ControlType, Type> ControlTypeResolver { get; set; }

        public static ObjectMetaInfo Get(object target)
        {
            if (target == null)
                return null;
            Type type = target as Type;
            if (type == null && target is ControlType controlType)
                type = ControlTypeResolver?.Invoke(controlType);
            if (type == null)
                type = target.GetType();
            lock (s_MetaInfos)
            {
                ObjectMetaInfo metaInfo;
                if (!s_MetaInfos.TryGetValue(type, out metaInfo))
                {
                    metaInfo = new ObjectMetaInfo(type);
                    s_MetaInfos.Add(type, metaInfo);
                }
                return metaInfo;
            }
        }
    }

    /// <summary>The global objects of a runtime (App, Sys...), by name; an entry may be created on first use.</summary>
    public class GlobalObjectCollection : IEnumerable<object>
    {
        private readonly List<KeyValuePair<string, Lazy<object>>> m_Globals = new List<KeyValuePair<string, Lazy<object>>>();

        public void Add(string name, Func<object> createGlobal)
        {
            m_Globals.Add(new KeyValuePair<string, Lazy<object>>(name, new Lazy<object>(createGlobal)));
        }

        public object Find(string name)
        {
            return m_Globals.Where(g => string.Equals(g.Key, name, StringComparison.OrdinalIgnoreCase)).Select(g => g.Value.Value).FirstOrDefault();
        }

        public T Find<T>() where T : class
        {
            return this.OfType<T>().FirstOrDefault();
        }

        /// <summary>Calls the function for each global until it returns false.</summary>
        public void ForEach(Func<object, bool> function)
        {
            foreach (object global in this)
            {
                if (!function(global))
                    break;
            }
        }

        public IEnumerator<object> GetEnumerator()
        {
            return m_Globals.Select(g => g.Value.Value).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
