using System;

namespace Meldator
{
    /// <summary>
    /// A class that encapsulates an item for the combo box form used to display the registered elements in the libaraey
    /// </summary>
    class CComboBoxItem
    {
        #region Member Variables

        private String m_sDisplayValue;
        private Object m_oObjectValue;

        #endregion        
    
        #region Constructor/Properties

        /// <summary>
        /// Used to initialize the object
        /// </summary>
        /// <param name="sDisplayName">The text displayed for this item within the combo box</param>
        public CComboBoxItem(String sDisplayName)
        {
            // The text is fixed at construction because no setter exists; only Tag can change
            // afterwards.
            m_sDisplayValue = sDisplayName;
            m_oObjectValue = null;
        }

        /// <summary>
        /// Gets/sets the element in this combo box item
        /// </summary>
        public Object Tag
        {
            get
            {
                return m_oObjectValue;

            }
            set
            {
                m_oObjectValue = value;
            }
        }

        /// <summary>
        /// Gets the displayed text of the item
        /// </summary>
        public String Text
        {
            get
            {
                return m_sDisplayValue;
            }
        }


        #endregion
        #region Public functionality
        /// <summary>
        /// Returns the displayed text of the item
        /// </summary>
        /// <returns>The displayed text of the item</returns>
        public override string ToString()
        {
            // Combo boxes call ToString to render an item, so this is what the user sees.
            return m_sDisplayValue;
        }
        #endregion
    }
}
