using System;
using System.ComponentModel;
using System.Globalization;

namespace Meldator
{
    /// <summary>
    /// Shows a skin image in the property grid by its file name only; typed text is taken as the
    /// image path.
    /// </summary>
    class CSkinEditorImageConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext Context, Type SourceType)
        {
            // Strings are accepted so text typed into the property grid can be parsed.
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

        public override object ConvertFrom(ITypeDescriptorContext Context, CultureInfo Culture, object oValue)
        {
            string sValue = oValue as string;
            if (sValue == null)
            {
                // Non-string input goes to the base converter, which throws NotSupportedException
                // for types it cannot handle.
                return base.ConvertFrom(Context, Culture, oValue);
            }
            // Any string, empty included, becomes a new image without checking the file.
            return new CSkinEditorImage(sValue);
        }

        public override object ConvertTo(ITypeDescriptorContext Context, CultureInfo Culture, object oValue, Type DestinationType)
        {
            // Only images convert to their ImageFile text; everything else goes to the base.
            if (DestinationType == typeof(string) && oValue is CSkinEditorImage)
            {
                return (oValue as CSkinEditorImage).ImageFile;
            }
            return base.ConvertTo(Context, Culture, oValue, DestinationType);
        }
    }
}
