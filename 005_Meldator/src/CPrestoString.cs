/*
 * Holds one string for editing in a property grid, converted by CPrestoStringConverter.
 * GetPropertyValue reads the string back out of a grid event.
 */
using System.ComponentModel;
using System.Resources;

namespace Meldator
{
	[TypeConverterAttribute(typeof(CPrestoStringConverter))]
	public class CPrestoString : IGridProperty
	{
		private string m_sValue;

		public CPrestoString()
		{
			m_sValue = string.Empty;
		}

		public CPrestoString(string sValue)
		{
			m_sValue = sValue;
		}

		public string Value
		{
			get { return m_sValue; }
			set { m_sValue = value; }
		}

		public string GetPropertyValue(PropertySpecEventArgs EventArg)
		{
			string sValue = string.Empty;

			// Returns empty unless the event value is a CPrestoString. If the property is also a
			// PropertySpecMapOptions, the stored string is passed through its GetMappedValue
			// before it is returned.
			if (EventArg.Value is CPrestoString)
			{
				sValue = ((CPrestoString)EventArg.Value).Value;

				if (EventArg.Property is PropertySpecMapOptions)
				{
					sValue = ((PropertySpecMapOptions)EventArg.Property).GetMappedValue(sValue);
				}
			}

			return sValue;
		}

		/// <summary>
		/// A null can arrive through the Value setter or the one-argument constructor, so display
		/// code gets an empty string instead.
		/// </summary>
		public override string ToString()
		{
			if (m_sValue != null)
			{
				return m_sValue;
			}
			else
			{
				return string.Empty;
			}
		}
	}
}
