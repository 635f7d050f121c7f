using System;
using System.ComponentModel;
using System.Globalization;

namespace Meldator
{
    /// <summary>
    /// Lets the property grid show a CPrestoSize as "width,height", edit it as that text, and
    /// expand it into its width and height values.
    /// </summary>
    public class CPrestoSizeConverter : ExpandableObjectConverter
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
        /// "300,200" gives width 300 and height 200. Text that is not two whole numbers throws,
        /// and the grid then keeps the old value and reports the error.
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
                throw new FormatException("Enter the size as width,height.");
            }
            return new CPrestoSize(int.Parse(sParts[0].Trim()), int.Parse(sParts[1].Trim()));
        }

        public override object ConvertTo(ITypeDescriptorContext Context, CultureInfo Culture, object oValue, Type DestinationType)
        {
            if (DestinationType == typeof(string) && oValue is CPrestoSize)
            {
                return oValue.ToString();
            }
            return base.ConvertTo(Context, Culture, oValue, DestinationType);
        }
    }
}
