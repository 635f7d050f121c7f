using System;
using ixrinia.Objects;
using ixrinia.Fields;

namespace obderio.Web.Extensions
{
	public static class FieldExtensions
	{
		public static BorderStyle GetBorderStyle(this IField field)
		{		
			// The property value passes through Int32 and then short before the enum cast, so it
			// must convert to an integer that fits the enum's underlying type.
			return (BorderStyle) (short) Convert.ToInt32 (ObjectMetaInfo.GetProperty (field, "BorderStyle"));
		}

		public static bool UseMnemonic(this IField field)
		{
			return Convert.ToBoolean (ObjectMetaInfo.GetProperty (field, "UseMnemonic"));
		}

        /// <summary>
        /// Builds the css class name from the field type with look- in front of it,
        /// followed by the css class defined with the Field, if any.
        /// </summary>
        public static string CreateCssClassName(this IField field)
        {
            // For example, a field type of Input with CssClass "wide" gives "look-input wide".
            string cssClass = "look-" + field.Type.ToString().ToLower();
            if(!string.IsNullOrEmpty(field.CssClass))
            {
                cssClass = string.Join(" ", cssClass, field.CssClass);
            }
            return cssClass;
        }

        /// <summary>
        /// Builds the css class name of the Field and appends the given extension to it.
        /// </summary>
        public static string CreateCssClassName(this IField field, string extension)
        {
            // The extension is appended directly with no space, so it changes the last class name
            // rather than adding a new one.
            return field.CreateCssClassName() + extension;
        }
	}
}
