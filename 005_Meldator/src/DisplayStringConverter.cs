using System.Collections.Generic;
using System.ComponentModel;

namespace Meldator
{
    /// <summary>
    /// Offers the CSS display values a skin element may take, as a closed drop-down list, like
    /// VisibilityStringConverter does for visibility.
    /// </summary>
    internal class DisplayStringConverter : StringConverter
    {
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
            return new StandardValuesCollection(new List<string> { "block", "inline", "inline-block", "none" });
        }
    }
}
