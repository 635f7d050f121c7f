/*
 * Edits a JavaScript page in a tab set to the "js" language. Saving sends the editor text and the
 * page's customization number to the server; only a successful save sets the editor save point and
 * refreshes the title, and the base event is raised either way. Titles carry a " [js]" suffix.
 */
using Meldator;

namespace Meldator
{
    /// <summary>
    /// Summary description for CScintillaJSDocTab.
    /// </summary>
    internal class CScintillaJSDocTab : CScintillaDocTab
    {
        private const string sConfigurationLang = "js";

        public CScintillaJSDocTab( CPrestoJavascriptPage PageToShow)
            : base( PageToShow, sConfigurationLang )
        {
            SetTabDocumentName(PageToShow.Description);
        }

        public override void SaveDocument()
        {
            // The arguments here are text first, then number, the reverse of the HTML save call.
            if (CPrestoConv.Instance.SaveScreenJS(ScintillaBox.Text, (m_File as CPrestoJavascriptPage).nCustomization))
            {
                ScintillaBox.ScintillaControlObject.SetSavePoint();
                SetTabDocumentName(m_sInternalName);	
            }
            base.SaveDocument();
        }

        public int nCustomization
        {
            get { return (m_File as CPrestoJavascriptPage).nCustomization; }
        }

        public override void SetTabDocumentName(string sName)
        {
            m_sInternalName = sName;
            base.Name = "cust." + m_sInternalName;
            // Example: "Menu" gives "Menu [js]", or "Menu [js]*" when modified.
            SetTabTitle(sName + " [js]");
        }
    }
}
