using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace Meldator
{
	/// <summary>
	/// Represents a property entry in our PropertyBag.
	/// </summary>
	public class PropertySpecOptions : PropertySpec
	{
		/// <summary>
		/// Public and live: items added later also appear in the drop-down, because GetList hands
		/// out this same list.
		/// </summary>
		public List<string> ValuesList = new List<string>();

		/// <summary>
		/// Initializes a new instance of the PropertySpecOption class with the
		/// specified argument list.
		/// </summary>
		public PropertySpecOptions(string name, string category, string description, object defaultValue)
			: base(name, typeof(string), category, description)
		{
			// Stored as an assembly-qualified name so the converter type can be resolved from a
			// string.
			this.ConverterTypeName = typeof(PropertySpecPrestoStringConverter).AssemblyQualifiedName;
			string s = defaultValue as string;
			if (s != null)
			{
				// A semicolon list becomes the choices, e.g. "Low;High" gives ["Low","High"].
				// Empty parts are kept, so "A;;B" gives three entries. A non-string default leaves
				// the list empty.
				ValuesList.AddRange(s.Split(';'));
			}
		}

		public override System.Collections.ICollection GetList()
		{
			return ValuesList;
		}
	}
}
