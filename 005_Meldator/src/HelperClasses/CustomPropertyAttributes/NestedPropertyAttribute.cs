using System;

namespace Meldator.HelperClasses.CustomPropertyAttributes
{
    /// <summary>
    /// Marks a property that CGlobalRuleSerializer writes inside the named nested object (for
    /// example "properties") instead of at the top level.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class NestedPropertyAttribute : Attribute
    {
        public string NestedObjectName { get; private set; }

        public NestedPropertyAttribute(string sNestedObjectName)
        {
            NestedObjectName = sNestedObjectName;
        }
    }
}
