using System;
using System.Windows.Forms;

namespace Meldator
{
    public partial class CPageHTMLForm : System.Windows.Forms.Form
    {
        public CPageHTMLForm(Form ParentForm)
        {
            InitializeComponent();

            CUtilityApi.CenterForm(this, ParentForm);

            // Hook up static event
            CPrestoWebBrowser.CurrentPageUpdated += Browser_CurrentPageUpdated;
            FormClosed += (s, e) => CPrestoWebBrowser.CurrentPageUpdated -= Browser_CurrentPageUpdated;
        }

        /// <summary>
        /// Whenever the current page is updated in the active Presto browser then
        /// show the HTML of the new page.
        /// </summary>
        /// <param name="sender"> browser sending the event </param>
        /// <param name="e"> unused arguments</param>
        private async void Browser_CurrentPageUpdated(object sender, EventArgs e)
        {
            // The text box is unlocked only while the new page HTML is assigned and is locked
            // again afterwards, so the user cannot edit the shown HTML.
            m_ScintillaTextBoxPageHTML.IsReadOnly = false;
            // With no current page, Content is null and that null is assigned to the text.
            var currentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
            if (IsDisposed)
                return;
            m_ScintillaTextBoxPageHTML.Text = currentPage?.Content;
            m_ScintillaTextBoxPageHTML.IsReadOnly = true;
        }
    }
}
