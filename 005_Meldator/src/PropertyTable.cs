using System.Collections;
using System.Windows.Forms;
using System.Drawing.Design;


namespace Meldator
{
	/// <summary>
	/// Simple property table
	/// </summary>
	/// <example>
	/// <code>
	/// PropertyTable table = new PropertyTable();
	/// table.Properties.Add(new PropertySpec("FullName", typeof(string)));
	/// table.Properties.Add(new PropertySpec("EmailAddress", typeof(string)));
	/// propertyGrid1.SelectedObject = table;
	/// </code>
	/// </example>
	public class PropertyTable : PropertyBag
	{
		/// <summary>
		/// Values are keyed by property name. A name with no stored value reads as null, because
		/// Hashtable returns null for missing keys.
		/// </summary>
		Hashtable propValues;

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyTable"/> class.
		/// </summary>
		public PropertyTable() : base()
		{
			propValues = new Hashtable();
		}

		/// <summary>
		/// Gets the value associated with a specified key.
		/// </summary>
		/// <value></value>
		public object this[string key]
		{
			get { return propValues[key]; }
			// The indexer writes straight to the table and never goes through OnSetValue.
			set { propValues[key] = value; }
		}

		/// <summary>
		/// Called when GetValue
		/// </summary>
		/// <param name="e">The <see cref="Meldator.PropertySpecEventArgs"/> instance containing the event data.</param>
		protected override void OnGetValue(PropertySpecEventArgs e)
		{
			// The stored value is placed on e before the base call, so the base sees it.
			e.Value = propValues[e.Property.Name];
			base.OnGetValue(e);
		}

		/// <summary>
		/// Called when SetValue
		/// </summary>
		/// <param name="e">The <see cref="Meldator.PropertySpecEventArgs"/> instance containing the event data.</param>
		protected override void OnSetValue(PropertySpecEventArgs e)
		{
			// The value is stored before the base call, so the table already holds it when the
			// base runs.
			propValues[e.Property.Name] = e.Value;
			base.OnSetValue(e);
		}
	}
}
