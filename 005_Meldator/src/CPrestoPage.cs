/*
 * Abstract base for a page record: a page ID, description, server, customization text and content,
 * plus a static comparison for sorting pages by description. The constructors chain so every
 * string field starts empty and the ID starts null before any argument is applied. Only derived
 * classes can assign Server.
 */
using System;

namespace Meldator
{
    public abstract class CPrestoPage
    {
        //Contains all the information about the current Presto page

        #region Member variables

        private CPageID m_PageID;
        private string m_sPageDescription;
        private string m_sServer;
        private string m_sPageCustomizations;
        private string m_sContent;
        #endregion

        #region Constructor/Properties

        public CPageID PageID
        {
            get
            {
                return m_PageID;
            }
            set
            {
                m_PageID = value;
            }
        }

        public string PageDescription
        {
            get
            {
                return m_sPageDescription;
            }
            set
            {
                m_sPageDescription = value;
            }
        }

        public string Server
        {
            get
            {
                return m_sServer;
            }
            // Outside code can read the server but only subclasses can assign it, so it stays
            // empty unless one does.
            protected set
            {
                m_sServer = value;
            }
        }

        //Used to define any custom panel options for the panel
        public string PageCustomizations
        {
            get
            {
                return m_sPageCustomizations;
            }
            set
            {
                m_sPageCustomizations = value;
            }
        }

        public string Content
        {
            get
            {
                return m_sContent;
            }
            set
            {
                m_sContent = value;
            }
        }
        #endregion

        #region constructors

        public CPrestoPage()
        {
            m_PageID = null;
            m_sPageDescription = string.Empty;
            m_sServer = string.Empty;
            m_sPageCustomizations = string.Empty;
            m_sContent = string.Empty;
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the string fields are empty before the ID
        /// is stored.
        /// </summary>
        public CPrestoPage(CPageID PageId) : this()
        {
            m_PageID = PageId;
        }

        /// <summary>
        /// Chains through the ID constructor; the description goes through the property, which
        /// stores null as given.
        /// </summary>
        public CPrestoPage(CPageID PageId, string sDescription) : this(PageId)
        {
            this.PageDescription = sDescription;
        }

        #endregion

        #region Public functionality

        //This function is used as a sorting function, passed in as a list sorting delegate elsewhere in the code
        public static int ComparePagesByDescription(CPrestoPage p1, CPrestoPage p2)
        {
            // A null description on the first page sorts that page ahead. Because the first page
            // is checked first, two null descriptions also give -1. Otherwise string CompareTo
            // orders the two by the current culture.
            if (p1.PageDescription == null)
                return -1;

            if (p2.PageDescription == null)
                return 1;

            return p1.PageDescription.CompareTo(p2.PageDescription);
        }
        #endregion

       
    }
}
