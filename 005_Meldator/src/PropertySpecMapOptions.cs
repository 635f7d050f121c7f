/*
 * Describes a string property whose value is chosen from named options, parsed from a
 * "Name:Value;Name:Value" default string into an ordered table. Display names are the keys and
 * mapped values the values, looked up either way, and the keys in insertion order are offered as
 * the option list.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Meldator;

namespace Meldator
{
	/// <summary>
	/// Property specification for a string chosen from a list of display names mapped to values.
	/// </summary>

	public class PropertySpecMapOptions : PropertySpec
	{
		/// <summary>
		/// Keys are display names and values the mapped strings, both kept in insertion order.
		/// </summary>
		OrderedDictionary m_ValuesTable = new OrderedDictionary();
		
		public PropertySpecMapOptions(string name, string category, string description, object defaultValue)
			: base(name, typeof(String), category, description)
		{
            // The converter named here asks the property item for GetList and limits the grid
            // entry to those names.
            ConverterTypeName = typeof(PropertySpecPrestoStringConverter).AssemblyQualifiedName;

			// A non-string default leaves the table empty.
			if ( defaultValue is string )
			{
				foreach( string sEntry in ( defaultValue as string ).Split(';') )
				{
					string[] sName_Value = sEntry.Split(':');

					// Example: "Red:1;Green:2;Bad;Red:3" gives Red→1 and Green→2; "Bad" lacks a
					// colon and the second "Red" is a duplicate, so both are skipped.
					if ( sName_Value.Length == 2 && !m_ValuesTable.Contains(sName_Value[0]) )
					{
						m_ValuesTable.Add(sName_Value[0], sName_Value[1]);
					}
				}
			}
		}


		public string GetDisplayValue( string sTransformationValue )
		{
			// Reverse lookup: the first display name in insertion order whose value matches wins;
			// no match returns an empty string.
			foreach( string sDisplayName in m_ValuesTable.Keys )
			{
				if ( (string)m_ValuesTable[sDisplayName] == sTransformationValue )
				{
					return sDisplayName;
				}
			}
			return string.Empty;
		}


		/// <summary>
		/// An unknown display name gives an empty string, not null.
		/// </summary>
		public string GetMappedValue( string sDisplayName )
		{
			if ( m_ValuesTable.Contains(sDisplayName) )
			{
				return m_ValuesTable[sDisplayName] as string;
			}
			return string.Empty;
		}



		public override ICollection GetList()
		{
			return m_ValuesTable.Keys;
		}
	}
}
