/*
 * Edits a custom HTML page in a tab set to the "html" language. Saving sends the editor text to
 * the server by customization number; on success it sets the editor save point and refreshes the
 * title, then the base raises DocumentSaved. The title carries an " [html]" suffix before any "*".
 */
using Meldator;

namespace Meldator
{
	/// <summary>
	/// Summary description for CScintillaHTMLDocTab.
	/// </summary>
	internal class CScintillaHTMLDocTab : CScintillaDocTab
	{
        private const string sConfigurationLang = "html";

		public CScintillaHTMLDocTab( CPrestoCustomHtmlPage PageToShow )
			: base( PageToShow, sConfigurationLang )
		{
			SetTabDocumentName(PageToShow.Description);
		}		
		

		public override void SaveDocument()
		{
		    int nCustomization = (m_File as CPrestoCustomHtmlPage).nCustomization;
			// On a failed save the save point stays, so the title keeps its "*" and HasChanges
			// stays true.
			if (CPrestoConv.Instance.SaveScreen(nCustomization, this.ScintillaBox.Text))
			{
				ScintillaBox.ScintillaControlObject.SetSavePoint();
                SetTabDocumentName(m_sInternalName);	
			}

			base.SaveDocument();
		}

		public int nCustomization
		{
            get { return (m_File as CPrestoCustomHtmlPage).nCustomization; }
		}

        public override void SetTabDocumentName(string sName)
        {
            m_sInternalName = sName;
            base.Name = "cust." + m_sInternalName;
            // Example: "Home" gives the title "Home [html]", or "Home [html]*" when modified.
            SetTabTitle(sName + " [html]");
        }
	}
}
