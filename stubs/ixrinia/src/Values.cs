// Stand-in for the session engine (ixrinia.*) that obderio runs on: script values, records, variables and conversions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ixrinia.Utilities;

namespace ixrinia.Runtime
{
    /// <summary>A script value: null, string, integer, double, boolean, array, record or object.</summary>
    public class Value
    {
        private readonly object m_Value;

        public Value()
        {
        }

        public Value(string value)
        {
            m_Value = value;
        }

        private Value(object value, bool raw)
        {
            m_Value = value;
        }

        public static ValueConverter Converter { get; } = new ValueConverter();

        public static Value From(object value)
        {
            return Converter.ToValue(value);
        }

        internal static Value Raw(object value)
        {
            return new Value(value, true);
        }

        public bool IsNull => m_Value == null;
        public bool IsString => m_Value is string;
        public bool IsInteger => m_Value is int || m_Value is long || m_Value is short || m_Value is byte;
        public bool IsNumber => IsInteger || m_Value is double || m_Value is float || m_Value is decimal;
        public bool IsBoolean => m_Value is bool;
        public bool IsArray => m_Value is Value[];
        public bool IsRecord => m_Value is VRecord;
        public bool IsPointer => m_Value is LValue;
        public bool IsObject => !IsNull && !IsString && !IsNumber && !IsBoolean && !IsArray && !IsRecord && !IsPointer;

        /// <summary>The plain .NET object: arrays become object[], records stay records.</summary>
        public object ToObject()
        {
            if (m_Value is Value[] array)
                return array.Select(v => v.ToObject()).ToArray();
            return m_Value;
        }

        public override string ToString()
        {
            if (m_Value == null)
                return string.Empty;
            if (m_Value is bool b)
                return b ? "True" : "False";
            if (m_Value is Value[] array)
                return string.Join(",", array.Select(v => v.ToString()));
            return Convert.ToString(m_Value, CultureInfo.InvariantCulture);
        }

        public double ToDouble()
        {
            if (m_Value == null)
                return 0;
            if (m_Value is bool b)
                return b ? -1 : 0;
            double result;
            if (m_Value is string s)
                return double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
            return Convert.ToDouble(m_Value, CultureInfo.InvariantCulture);
        }

        public bool ToBoolean()
        {
            if (m_Value is bool b)
                return b;
            if (m_Value is string s)
            {
                bool parsed;
                if (bool.TryParse(s, out parsed))
                    return parsed;
            }
            return ToDouble() != 0;
        }

        public static explicit operator string(Value value)
        {
            return value?.ToString();
        }

        public static explicit operator int(Value value)
        {
            return value == null ? 0 : (int)Math.Round(value.ToDouble());
        }

        public static explicit operator bool(Value value)
        {
            return value != null && value.ToBoolean();
        }

        public static explicit operator VRecord(Value value)
        {
            return value?.m_Value as VRecord;
        }

        public override bool Equals(object obj)
        {
            var other = obj as Value;
            return other != null && Equals(m_Value, other.m_Value);
        }

        public override int GetHashCode()
        {
            return m_Value?.GetHashCode() ?? 0;
        }
    }

    /// <summary>Turns .NET objects into values and back.</summary>
    public class ValueConverter
    {
        public Value ToValue(object value)
        {
            switch (value)
            {
                case null:
                    return new Value();
                case Value v:
                    return v;
                case LValue lValue:
                    return lValue.Get();
                case string s:
                    return new Value(s);
                case char c:
                    return new Value(c.ToString());
                case Enum e:
                    return Value.Raw(Convert.ToInt32(e, CultureInfo.InvariantCulture));
                case int _:
                case long _:
                case short _:
                case byte _:
                case double _:
                case float _:
                case decimal _:
                case bool _:
                case VRecord _:
                    return Value.Raw(value);
                case uint u:
                    return Value.Raw((long)u);
                case Newtonsoft.Json.Linq.JValue jsonValue:
                    return ToValue(jsonValue.Value);
                case IDictionary _:
                    return Value.Raw(value);
                case IEnumerable enumerable:
                    return Value.Raw(enumerable.Cast<object>().Select(ToValue).ToArray());
                default:
                    return Value.Raw(value);
            }
        }

        public object ToObject(Value value)
        {
            return value?.ToObject();
        }

        /// <summary>Converts a value (or a posted text) to the given .NET type.</summary>
        public static object ChangeType(object value, Type type)
        {
            if (value is Value scriptValue)
                value = scriptValue.ToObject();
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (target.IsInstanceOfType(value))
                return value;
            string text = value as string;
            if (target == typeof(string))
                return Value.From(value).ToString();
            if (target == typeof(bool) && text != null)
            {
                // A posted check box may carry "true,false": the first part is the box's state.
                string first = text.Split(',')[0].Trim();
                return first == "1" || string.Equals(first, "on", StringComparison.OrdinalIgnoreCase) || string.Equals(first, "true", StringComparison.OrdinalIgnoreCase);
            }
            if (target == typeof(bool))
                return Value.From(value).ToBoolean();
            if (target.IsEnum)
                return ToEnum(target, value);
            if (target == typeof(LookColor))
                return new LookColor(Convert.ToString(value, CultureInfo.InvariantCulture));
            if (target == typeof(DateTime))
                return Convert.ToDateTime(value, CultureInfo.CurrentCulture);
            if (target == typeof(object))
                return value;
            if (text != null && (target == typeof(int) || target == typeof(short) || target == typeof(long) || target == typeof(uint)))
                text = text.Trim();
            return Convert.ChangeType(text ?? value, target, CultureInfo.InvariantCulture);
        }

        public static T ToEnum<T>(object value) where T : struct
        {
            return (T)ToEnum(typeof(T), value);
        }

        private static object ToEnum(Type enumType, object value)
        {
            if (value is string text)
            {
                int number;
                if (int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                    return Enum.ToObject(enumType, number);
                return Enum.Parse(enumType, text.Trim(), true);
            }
            if (value is Enum && value.GetType() != enumType)
                return Enum.Parse(enumType, value.ToString(), true);
            return Enum.ToObject(enumType, Convert.ToInt64(value, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>A place a value can be read from and written to: a variable or an object's property.</summary>
    public class LValue
    {
        private readonly Func<object> m_Get;
        private readonly Action<Value> m_Set;

        public LValue()
        {
            Value value = new Value();
            m_Get = () => value;
            m_Set = v => value = v;
        }

        public LValue(Func<object> get, Action<Value> set)
        {
            m_Get = get;
            m_Set = set;
        }

        public Value Get()
        {
            return Value.From(m_Get());
        }

        /// <summary>The value as the object holds it (an enum stays an enum).</summary>
        public object GetRawValue()
        {
            object raw = m_Get();
            return raw is Value value ? value.ToObject() : raw;
        }

        public void Set(Value value)
        {
            if (m_Set == null)
                throw new NewlookRuntimeException("The value is read-only.");
            m_Set(value);
        }
    }

    public class RecordFieldDefinition
    {
        public RecordFieldDefinition(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>The fields of a record type.</summary>
    public class RecordDefinition : List<RecordFieldDefinition>
    {
        public RecordDefinition(string name, IEnumerable<string> fieldNames)
        {
            Name = name;
            AddRange(fieldNames.Select(f => new RecordFieldDefinition(f)));
        }

        public string Name { get; }
    }

    public class VRecordEntry
    {
        public VRecordEntry(RecordFieldDefinition definition, Value value)
        {
            Definition = definition;
            Value = value;
        }

        public RecordFieldDefinition Definition { get; }
        public Value Value { get; internal set; }
    }

    /// <summary>A record value: one value per field of its definition.</summary>
    public class VRecord
    {
        private readonly List<VRecordEntry> m_Entries;

        public VRecord(RecordDefinition definition)
        {
            Definition = definition;
            m_Entries = definition.Select(d => new VRecordEntry(d, new Value())).ToList();
        }

        public RecordDefinition Definition { get; }
        public int Count => m_Entries.Count;
        public VRecordEntry this[int index] => m_Entries[index];

        public void Set(string name, Value value)
        {
            VRecordEntry entry = m_Entries.FirstOrDefault(e => string.Equals(e.Definition.Name, name, StringComparison.OrdinalIgnoreCase));
            if (entry == null)
                throw new NewlookRuntimeException("Record has no field '" + name + "'.");
            entry.Value = value;
        }
    }

    public class Variable
    {
        public Variable(string name, Value value)
        {
            Name = name;
            Value = value ?? new Value();
        }

        public string Name { get; }
        public Value Value { get; set; }
        public bool Hidden { get; set; }
        public bool SystemVariable { get; set; }
    }

    public interface IVariableManager : IEnumerable<Variable>
    {
        Variable Add(string name, Value value);
        Variable Find(string name);
        void Remove(Variable variable);
    }

    /// <summary>The variables of a runtime, by name (case-insensitive).</summary>
    public class VariableManager : IVariableManager
    {
        private readonly List<Variable> m_Variables = new List<Variable>();

        public Variable Add(string name, Value value)
        {
            lock (m_Variables)
            {
                Variable variable = Find(name);
                if (variable != null)
                {
                    variable.Value = value;
                    return variable;
                }
                variable = new Variable(name, value);
                m_Variables.Add(variable);
                return variable;
            }
        }

        public Variable Find(string name)
        {
            lock (m_Variables)
                return m_Variables.FirstOrDefault(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public void Remove(Variable variable)
        {
            lock (m_Variables)
                m_Variables.Remove(variable);
        }

        public IEnumerator<Variable> GetEnumerator()
        {
            lock (m_Variables)
                return m_Variables.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
