/*
 * One option pair of displayed text and returned value. Both getters turn a stored null into an
 * empty string, so readers never see null, while the setters store null as given.
 */
namespace Meldator
{
    class CStaticSelectOption
    {
        #region Member Variables
        private string m_sValue;
        private string m_sText;
        #endregion

        #region Constructor/Properties
        /// <summary>
        /// Starts with both parts empty.
        /// </summary>
        public CStaticSelectOption()
        {
            m_sValue = string.Empty;
            m_sText = string.Empty;
        }

        /// <summary>
        /// Arguments are text then value, the reverse of the field assignments below.
        /// </summary>
        public CStaticSelectOption(string sText, string sValue)
        {
            m_sValue = sValue;
            m_sText = sText;
        }

        public string value
        {
            get
            {
                if (m_sValue != null)
                {
                    return m_sValue;
                }

                return string.Empty;
            }
            set
            {
                m_sValue = value;
            }
        }

        public string text
        {
            get
            {
                if (m_sText != null)
                {
                    return m_sText;
                }

                return string.Empty;
            }
            set
            {
                m_sText = value;
            }
        }

        #endregion
    }


}
