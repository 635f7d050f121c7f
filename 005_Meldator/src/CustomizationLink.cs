using System;
using System.Collections.Generic;

namespace Meldator
{
    /// <summary>
    /// One row of a customization list: a customization (HTML, JavaScript, transformation or page
    /// options) and the page it belongs to. The grids bind to its properties by name.
    /// </summary>
    public class CustomizationLink
    {
        public int Id { get; set; }
        public CPageID Page { get; set; }
        public ECustomizationType Type { get; set; }
        public string Description { get; set; }
        public string IdentityDescription { get; set; }
        public DateTime LastChanged { get; set; }
        public EScreenType ScreenType { get; set; }
        public int ScreenSize { get; set; }
        public bool Used { get; set; }
        public string ChangedBy { get; set; }
        public bool IsDDSChanged { get; set; }

        /// <summary>
        /// "D" for the desktop slot of a page and "M" for the mobile one.
        /// </summary>
        public string Mode { get; set; }

        public CustomizationLink(CPageID Page, ECustomizationType eType, int nId, string sDescription, string sMode)
        {
            this.Page = Page;
            Type = eType;
            Id = nId;
            Description = sDescription;
            IdentityDescription = string.Empty;
            Mode = sMode;
            ChangedBy = string.Empty;
        }

        public CustomizationLink(CPageID Page, ECustomizationType eType, int nId, string sDescription, DateTime dtLastChanged, EScreenType eScreenType)
            : this(Page, eType, nId, sDescription, "D")
        {
            LastChanged = dtLastChanged;
            ScreenType = eScreenType;
        }

        public CustomizationLink(CPageID Page, ECustomizationType eType, int nId, string sDescription, DateTime dtLastChanged, EScreenType eScreenType, int nScreenSize)
            : this(Page, eType, nId, sDescription, dtLastChanged, eScreenType)
        {
            ScreenSize = nScreenSize;
        }

        public CustomizationLink(CPageID Page, ECustomizationType eType, int nId, string sDescription, DateTime dtLastChanged, bool bUsed, string sChangedBy)
            : this(Page, eType, nId, sDescription, "D")
        {
            LastChanged = dtLastChanged;
            Used = bUsed;
            ChangedBy = sChangedBy;
        }

        /// <summary>
        /// Orders links by description, ignoring case, for List.Sort.
        /// </summary>
        public static int CompareByDescription(CustomizationLink Link1, CustomizationLink Link2)
        {
            return string.Compare(Link1.Description, Link2.Description, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
