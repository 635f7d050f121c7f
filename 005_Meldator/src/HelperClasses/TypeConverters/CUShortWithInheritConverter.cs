/*
 * Shows CUShortWithInherit values as text in a property grid and parses edited text back. An
 * inheriting value on a CPanelConfig is displayed as "Inherit: " followed by the default looked up
 * by the property's name. Parsing strips that prefix, accepts any integer and clamps it into the
 * ushort range.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Meldator.HelperClasses.Types;

namespace Meldator.HelperClasses.TypeConverters
{
    public class CUShortWithInheritConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            CUShortWithInherit nValue = value as CUShortWithInherit;
            // A null value, or one that is not a CUShortWithInherit, shows as an empty string.
            if (nValue == (CUShortWithInherit)null) { return string.Empty; }

            CPanelConfig Config = context?.Instance as CPanelConfig;
            // Without a CPanelConfig instance, an inheriting value falls through and shows its
            // stored Value.
            if (nValue.Inherit && Config != null)
            {
                return "Inherit: " + (Config.GetDefaultValue(context?.PropertyDescriptor?.Name) as CUShortWithInherit).Value.ToString();
            }

            return nValue.Value.ToString();
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // The new instance starts as an inheriting value, which is what unparsable or empty
            // text returns.
            CUShortWithInherit nValue = new CUShortWithInherit();
            string sValue = value as string;
            if (sValue != null && sValue.StartsWith("Inherit:")) { sValue = sValue.Substring("Inherit:".Length).Trim(); }
            int nVal;
            if (int.TryParse(sValue, out nVal))
            {
                nValue.Inherit = false;
                // Clamping turns 70000 into 65535 and -5 into 0 instead of failing.
                nVal = Math.Max(0, Math.Min(65535, nVal));
                nValue.Value = (ushort)nVal;
            }

            return nValue;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) { return true; }

            return base.CanConvertFrom(context, sourceType);
        }
    }
}
