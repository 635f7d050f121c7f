/*
 * Extends description-based enum conversion so an Inherit choice on a CPanelConfig also shows what
 * it inherits. When the formatted text is exactly "Inherit", the default from
 * CPanelConfig.GetDefaultValue for the property's name is appended, giving text such as "Inherit:
 * Window". Parsing maps any text beginning with "Inherit" back to plain "Inherit" before the base
 * lookup.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Meldator.HelperClasses.TypeConverters
{
    public class PanelConfigEnumConverter : DescriptiveEnumConverter
    {
        public PanelConfigEnumConverter(Type type) : base(type)
        {
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return base.CanConvertTo(context, destType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            string sString = base.ConvertTo(context, culture, value, destType).ToString();

            CPanelConfig Config = context?.Instance as CPanelConfig;
            if (sString == "Inherit" && Config != null)
            {
                sString += ": " + Config.GetDefaultValue(context?.PropertyDescriptor?.Name).ToString();
            }

            return sString;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return base.CanConvertFrom(context, srcType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string sValue = (string)value;
            // Without this step, "Inherit: Window" would match no description or member name and
            // the base parse would throw.
            if (sValue.StartsWith("Inherit")) { sValue = "Inherit"; }
            return base.ConvertFrom(context, culture, sValue);
        }
    }
}
