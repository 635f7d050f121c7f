using System;

namespace Meldator
{
	/// <summary>
	/// Describes an event in the PropertyBag.
	/// </summary>
	public class PropertySpecEventArgs : EventArgs
	{
		private PropertySpec property;	// the property
		private object val;				// new property value
		/// <summary>
		/// This holds -1 when no undo operation is tied to the change.
		/// </summary>
		private int              m_nUndoId;		    // id of undo operation performed

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertySpecEventArgs"/> class.
		/// </summary>
		/// <param name="property">The property.</param>
		/// <param name="val">The value.</param>
		public PropertySpecEventArgs(PropertySpec property, object val)
		{
			this.property = property;
			this.val = val;
		    // Only the three-argument constructor replaces the -1 with a real undo id.
		    m_nUndoId = -1;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertySpecEventArgs"/> class.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="val">The value.</param>
        /// <param name="nUndoId">Undo Id.</param>
        public PropertySpecEventArgs(PropertySpec property, object val, int nUndoId)
            : this (property, val)
        {
            m_nUndoId = nUndoId;
        }
		/// <summary>
		/// Gets the property.
		/// </summary>
		/// <value>The property.</value>
		public PropertySpec Property
		{
			get { return property; }
		}

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public object Value
		{
			get { return val; }
			// Value is settable so that get-value handlers can fill it in, as
			// PropertyTable.OnGetValue does.
			set { val = value; }
		}

		public int nUndoId
		{
		    get { return m_nUndoId; }

            set { m_nUndoId = value; }

		}
	}
}
