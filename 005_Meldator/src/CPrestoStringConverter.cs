using System;
using System.ComponentModel;
using System.Globalization;

namespace Meldator
{
    /// <summary>
    /// Lets the property grid edit a CPrestoString as plain text: typed text becomes a
    /// CPrestoString and a CPrestoString shows its Value.
    /// </summary>
    public class CPrestoStringConverter : StringConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext Context, Type DestinationType)
        {
            if (DestinationType == typeof(string))
                return true;
            return base.CanConvertTo(Context, DestinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext Context, CultureInfo Culture, object oValue)
        {
            string sValue = oValue as string;
            if (sValue == null)
            {
                return base.ConvertFrom(Context, Culture, oValue);
            }
            return new CPrestoString(sValue);
        }

        public override object ConvertTo(ITypeDescriptorContext Context, CultureInfo Culture, object oValue, Type DestinationType)
        {
            if (DestinationType == typeof(string) && oValue is CPrestoString)
            {
                return oValue.ToString();
            }
            return base.ConvertTo(Context, Culture, oValue, DestinationType);
        }
    }

    /// <summary>
    /// Shows a CPrestoString as text that cannot be typed over; the value is changed only through
    /// the property's editor (for example the event editor).
    /// </summary>
    public class CPrestoReadOnlyStringConverter : CPrestoStringConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext Context, Type SourceType)
        {
            return false;
        }
    }
}
