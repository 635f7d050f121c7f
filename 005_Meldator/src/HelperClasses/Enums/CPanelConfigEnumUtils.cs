/*
 * Translates panel configuration XML elements into the project's tri-state enums, and turns a few
 * of those enums back into booleans. Each XmlNodeTo method returns the caller's default when the
 * element is absent; that default is Inherit unless the caller overrides it. When the element is
 * present, the method maps its inner text to a concrete value, so a present element never yields
 * Inherit. Text the method does not recognise falls through to a fixed fallback member rather than
 * failing.
 */
using System;
using System.Xml;

namespace Meldator.HelperClasses.Enums
{
    public class CPanelConfigEnumUtils
    {
        /// <summary>
        /// Boolean elements are read through CUtilityApi.StringToBool and then mapped to True or
        /// False, so a present element always yields an explicit setting.
        /// </summary>
        static public EToggleStatusWithInherit XmlNodeToEToggleStatusWithInherit(XmlNode Node, EToggleStatusWithInherit eDefaultValue = EToggleStatusWithInherit.Inherit)
        {
            if (Node != null) { return BoolToEToggleStatusWithInherit(CUtilityApi.StringToBool(Node.InnerText)); }

            return eDefaultValue;
        }

        static public EDisplayWindowAs XmlNodeToEDisplayWindowAs(XmlNode Node, EDisplayWindowAs eDefaultValue = EDisplayWindowAs.Inherit)
        {
            // The comparison is case-insensitive: "Panel" or "PANEL" gives Panel, and any other
            // text, including an empty element, gives Window.
            if (Node != null) { return Node.InnerText.ToLower() == "panel" ? EDisplayWindowAs.Panel : EDisplayWindowAs.Window; }

            return eDefaultValue;
        }

        static public EMenuLinksAddClass XmlNodeToEMenuLinksAddClass(XmlNode Node, EMenuLinksAddClass eDefaultValue = EMenuLinksAddClass.Inherit)
        {
            // Only the text "arrow", in any case, selects Arrow; everything else maps to None.
            if (Node != null) { return Node.InnerText.ToLower() == "arrow" ? EMenuLinksAddClass.Arrow : EMenuLinksAddClass.None; }

            return eDefaultValue;
        }

        static public EMenuLinksFormat XmlNodeToEMenuLinksFormat(XmlNode Node, EMenuLinksFormat eDefaultValue = EMenuLinksFormat.Inherit)
        {
            if (Node != null) { return Node.InnerText.ToLower() == "button" ? EMenuLinksFormat.Button : EMenuLinksFormat.Link; }

            return eDefaultValue;
        }

        static public EFunctionKeyPosition XmlNodeToEFunctionKeyPosition(XmlNode Node, EFunctionKeyPosition eDefaultValue = EFunctionKeyPosition.Inherit)
        {
            if (Node != null)
            {
                switch(Node.InnerText.ToLower())
                {
                    case "left": return EFunctionKeyPosition.Left;
                    case "right": return EFunctionKeyPosition.Right;
                    // Any text other than left or right, including an empty element, places the
                    // keys at the bottom.
                    default: return EFunctionKeyPosition.Bottom;
                }
            }

            return eDefaultValue;
        }

        static public EAutoFormatOpt XmlNodeToEAutoFormatOpt(XmlNode Node, EAutoFormatOpt eDefaultValue = EAutoFormatOpt.Inherit)
        {
            if (Node != null)
            {
                // Unlike the lowercased matches above, this switch is case-sensitive, so "auto"
                // maps to None, not Auto.
                switch (Node.InnerText)
                {
                    case "Auto": return EAutoFormatOpt.Auto;
                    case "Custom": return EAutoFormatOpt.Custom;
                    default: return EAutoFormatOpt.None;
                }
            }

            return eDefaultValue;
        }

        static public EFunctionKeyOpt XmlNodeToEFunctionKeyOpt(XmlNode Node, EFunctionKeyOpt eDefaultValue = EFunctionKeyOpt.Inherit)
        {
            if (Node != null)
            {
                // This switch is also case-sensitive, so "button" falls to the default and yields
                // Text.
                switch (Node.InnerText)
                {
                    case "Button": return EFunctionKeyOpt.Button;
                    case "Link": return EFunctionKeyOpt.Link;
                    default: return EFunctionKeyOpt.Text;
                }
            }

            return eDefaultValue;
        }

        static public ETreatLastRowAs XmlNodeToETreatLastRowAs(XmlNode Node, ETreatLastRowAs eDefaultValue = ETreatLastRowAs.Inherit)
        {
            // A true value means the last row is an ordinary row; a false one means it is treated
            // as a message subfile.
            if (Node != null) { return !CUtilityApi.StringToBool(Node.InnerText) ? ETreatLastRowAs.MessageSubfile : ETreatLastRowAs.RegularRow; }

            return eDefaultValue;
        }

        static public EToggleStatusWithInherit BoolToEToggleStatusWithInherit(bool bOn)
        {
            return !bOn ? EToggleStatusWithInherit.False : EToggleStatusWithInherit.True;
        }

        static public bool EToggleStatusWithInheritToBool(EToggleStatusWithInherit toggleState)
        {
            // Inherit and False both map to false; only an explicit True gives true.
            return toggleState == EToggleStatusWithInherit.True ? true : false;
        }

        static public bool ETreatLastRowAsToBool(ETreatLastRowAs treatLastRowAs)
        {
            // Inherit maps to false here, the same as MessageSubfile.
            return treatLastRowAs == ETreatLastRowAs.RegularRow ? true: false;
        }
    }
}
