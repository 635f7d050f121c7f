/*
 * Type converter used by the property grid for string properties, which shows them as a closed
 * drop-down of allowed values and converts between plain strings and CPrestoString. The options
 * come from the property item behind the descriptor, read through IExtendedPropertySpec.GetList.
 * Strings read from the grid are wrapped in CPrestoString; on the way out a CPrestoString is
 * unwrapped to its Value.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

namespace Meldator
{
    public class PropertySpecPrestoStringConverter : StringConverter
    {
        /// <summary>
        /// Returning true makes the grid show a drop-down of standard values.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

        /// <summary>
        /// Exclusive values mean the user can only pick from the list, not type free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
           
            // A null context, descriptor or component type yields null, which means no option
            // list.
            if (context == null)
            {
                return null;
            }

            if (context.PropertyDescriptor == null)
            {
                return null;
            }

            if (context.PropertyDescriptor.ComponentType == null)
            {
                return null;
            }

            // The descriptor is cast directly, so it must be a PropertyBag.PropertySpecDescriptor
            // here.
            PropertyBag.PropertySpecDescriptor property_spec = (PropertyBag.PropertySpecDescriptor)context.PropertyDescriptor;

            if (property_spec != null && property_spec.GetItem() != null)
            {
                // The item is cast to IExtendedPropertySpec and its GetList gives the drop-down
                // entries.
                return new StandardValuesCollection(((IExtendedPropertySpec)property_spec.GetItem()).GetList());
            }
            return null;
            
        }

       
        public override bool CanConvertFrom(ITypeDescriptorContext Context, Type SourceType)
        {
            if (SourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(Context, SourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext Context, Type DestinationType)
        {
            if (DestinationType == typeof(string))
                return true;
            // InstanceDescriptor is also reported as a possible target type.
            if (DestinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(Context, DestinationType);
        }


        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture , object oValue)
        {
            // Strings become a CPrestoString; anything else goes to the base StringConverter.
            string sValue = oValue as string;

            if ( sValue == null )
            {
                return base.ConvertFrom(context, culture, oValue);
            }
            return new CPrestoString(sValue);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object oValue, Type DestinationType)
        {
            if (DestinationType == typeof(string))
            {
                // Example: a CPrestoString holding "abc" becomes "abc", and a plain string is
                // returned as it is.
                if (oValue is CPrestoString)
                {
                    return (oValue as CPrestoString).Value;
                }
                if (oValue is string)
                { 
                    return oValue; 
                }
            }

            // Converting to CPrestoString wraps a string and passes a CPrestoString through
            // unchanged.
            if ( DestinationType == typeof(CPrestoString))
            {
                if ( oValue is string )
                {
                    return new CPrestoString( oValue as string);
                }
                if ( oValue is CPrestoString )
                {
                    return oValue;
                }
            }

            // Any other value and target pair falls through to the base converter.
            return base.ConvertTo(context, culture, oValue, DestinationType);

        }
    }
}
