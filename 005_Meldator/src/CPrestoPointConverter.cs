using System;
using System.ComponentModel;
using System.Globalization;

namespace Meldator
{
    /// <summary>
    /// Lets the property grid show a CPrestoPoint as "left,top", edit it as that text, and expand
    /// it into its left and top values.
    /// </summary>
    public class CPrestoPointConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext Context, Type SourceType)
        {
            if (SourceType == typeof(string))
                return true;
            return base.CanConvertFrom(Context, SourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext Context, Type DestinationType)
        {
            if (DestinationType == typeof(string))
                return true;
            return base.CanConvertTo(Context, DestinationType);
        }

        /// <summary>
        /// "10,20" gives left 10 and top 20. Text that is not two whole numbers throws, and the
        /// grid then keeps the old value and reports the error.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext Context, CultureInfo Culture, object oValue)
        {
            string sValue = oValue as string;
            if (sValue == null)
            {
                return base.ConvertFrom(Context, Culture, oValue);
            }

            string[] sParts = sValue.Split(',');
            if (sParts.Length != 2)
            {
                throw new FormatException("Enter the position as left,top.");
            }
            return new CPrestoPoint(int.Parse(sParts[0].Trim()), int.Parse(sParts[1].Trim()));
        }

        public override object ConvertTo(ITypeDescriptorContext Context, CultureInfo Culture, object oValue, Type DestinationType)
        {
            if (DestinationType == typeof(string) && oValue is CPrestoPoint)
            {
                return oValue.ToString();
            }
            return base.ConvertTo(Context, Culture, oValue, DestinationType);
        }
    }
}
