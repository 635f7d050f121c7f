/*
 * Converts enum values to display strings using each member's Description attribute, falling back
 * to the member name, and converts such strings back. _enumType keeps the enum type so both
 * directions can reflect over its fields.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Meldator.HelperClasses.TypeConverters
{
    public class DescriptiveEnumConverter : EnumConverter
    {
        private Type _enumType;
        public DescriptiveEnumConverter(Type type) : base(type) { _enumType = type; }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) { return destType == typeof(string); }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            // The field is found by the value's name; the destination type is not consulted, since
            // CanConvertTo allows only string.
            DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(_enumType.GetField(Enum.GetName(_enumType, value)), typeof(DescriptionAttribute));

            return attr != null ? attr.Description : value.ToString();
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) { return srcType == typeof(string); }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Descriptions are compared exactly and case-sensitively, and the first field whose
            // description matches wins.
            foreach (var fi in _enumType.GetFields())
            {
                DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

                if ((attr != null) && (string)value == attr.Description)
                    return Enum.Parse(_enumType, fi.Name);
            }

            // With no matching description, the text is parsed as a member name, which throws
            // ArgumentException when it matches no member.
            return Enum.Parse(_enumType, (string)value);
        }

    }
}
