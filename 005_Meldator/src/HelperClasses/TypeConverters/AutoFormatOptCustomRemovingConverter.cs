/*
 * Presents EAutoFormatOpt in a property grid without offering the Custom option. The standard
 * values list drops every enum name that starts with "Custom" and is exclusive, so the dropdown
 * offers only the remaining names. Display text is produced by mapping the value's text back to
 * None, Auto or Inherit before the base converter formats it.
 */
using Meldator.HelperClasses.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Meldator.HelperClasses.TypeConverters
{
    public class AutoFormatOptCustomRemovingConverter : PanelConfigEnumConverter
    {
        public AutoFormatOptCustomRemovingConverter(Type type) : base(type)
        {
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Filtering by name prefix removes Custom and any other member whose name begins with
            // Custom.
            IEnumerable<string> values = Enum.GetNames(typeof(EAutoFormatOpt))
                .Where(x => !x.StartsWith("Custom"));

            return new StandardValuesCollection(values.ToArray());
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            value = GetValueFromString(value.ToString());
            return base.ConvertTo(context, culture, value, destType).ToString();
        }

        /// <summary>
        /// Any text other than None or Auto, including Custom, is displayed as Inherit, which the
        /// base converter then extends with the inherited default.
        /// </summary>
        private EAutoFormatOpt GetValueFromString(string sValue)
        {
            if (sValue == "None") { return EAutoFormatOpt.None; }
            if (sValue == "Auto") { return EAutoFormatOpt.Auto; }
            return EAutoFormatOpt.Inherit;
            
        }

    }
}
