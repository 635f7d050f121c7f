using System;
using System.Windows.Forms;
using System.Threading.Tasks;
using HtmlAgilityPack;
using Meldator.HelperClasses;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using WebViewManager;

namespace Meldator
{
    /// <summary>
    /// Holds one shared browser and its helpers in static fields, so the whole tool works with a
    /// single embedded browser and a single current page at a time.
    /// </summary>
    public class CPrestoWebBrowser
    {
        //Create the web browser and the current page objects
        private static WebView2 m_Browser;
        private static CWebViewManager m_WebViewManager;
        private static CWebMessageHandler m_WebMessageHandler;
        private static CWebMessagePoster m_WebMessagePoster;

        private static CPrestoPanel m_CurrentPage;

        public static WebView2 Browser
        {
            get
            {
                return m_Browser;
            }
            set
            {
                // Assigning a browser rebuilds the manager, message handler and poster around it,
                // so references taken from the older accessors no longer follow the browser in
                // use.
                m_Browser = value;
                m_WebViewManager = new CWebViewManager(m_Browser);
                m_WebMessageHandler = new CWebMessageHandler(m_WebViewManager, new CJsonMessageHandlers(), new CWebMessageErrorHandler(m_WebViewManager));
                m_WebMessagePoster = new CWebMessagePoster(m_WebViewManager);
            }
        }

        public static CWebViewManager WebViewManager
        {
            get
            {
                return m_WebViewManager;
            }
        }

        public static CWebMessageHandler WebMessageHandler
        {
            get
            {
                return m_WebMessageHandler;
            }
        }

        public static CWebMessagePoster WebMessagePoster
        {
            get
            {
                return m_WebMessagePoster;
            }
        }

        public static bool IsBusy //Indicates if the browser is busy or not
        {
            get
            {
                // This reads the manager without a null check, so it can only be used after
                // Browser has been assigned; IsReady is the guarded check.
                return (m_WebViewManager.ReadyState != WebBrowserReadyState.Complete);
            }
        }

        public static bool IsReady //Indicates if the browser is ready or not
        {
            get
            {
                return m_WebViewManager != null && m_WebViewManager.Initialized;
            }
        }

        public static async Task<CPrestoPanel> GetCurrentPageAsync()
        {
            // The page is fetched lazily, once, on first request; after that the cached panel is
            // returned until ClearPage or SetCurrentPage replaces it.
            if (m_WebViewManager != null && m_WebViewManager.Initialized && m_CurrentPage == null)
                await UpdatePage();

            return m_CurrentPage;
        }

        public static void SetCurrentPage(CPrestoPanel newCurrentPage)
        {
            // A page set before any browser has been assigned is silently ignored.
            if (m_WebViewManager != null)
                m_CurrentPage = newCurrentPage;
        }

        //Returns the base Url for the HTML document
        public static string BaseUrl
        {
            get
            {
                // Query string and fragment are left out, so two addresses that differ only after
                // the path give the same base URL.
                return m_WebViewManager.Source.Scheme + "://" + m_WebViewManager.Source.Authority + m_WebViewManager.Source.AbsolutePath;
            }
        }

        //Clear the current page
        public static void ClearPage()
        {
            m_CurrentPage = null;
        }

        //Wrapper to invoke an arbitrary Presto javascript function
        public static async Task<object> InvokePrestoScript(string sFunctionName, params object[] args)
        {
            // Scripts run only once the document has fully loaded; before that, or with no
            // browser, the result is null, and every caller in UpdatePage must handle a null
            // result.
            if (m_WebViewManager != null && m_WebViewManager.ReadyState == WebBrowserReadyState.Complete)
                return (await m_WebViewManager.InvokeScript(sFunctionName, args));

            return null;
        }

        public delegate void CurrentPageEventHandler(object sender, EventArgs e);
        public static event CurrentPageEventHandler CurrentPageUpdated;

        //Updates the document, clearly
        public static async Task UpdatePage()
        {
            CPageID pageId;
            string sHtml;
            bool isOa = false;

            //Query the presto javascript code to get the curren page hash
            string sHash = (await InvokePrestoScript("GetPageHash")) as string;
            // A null hash gives null key and panel sequence here, and then the block below is
            // skipped and the current page stays as it was.
            string sPageKey = CUtilityApi.GetValueFromTag("key", sHash);
            string sPanelSeq = CUtilityApi.GetValueFromTag("panelseq", sHash);
            if (CUtilityApi.GetValueFromTag("oa", sHash) == "1")
                isOa = true;

            //If the hash and panel seq are non-null then update the page
            if (sPageKey != null && sPanelSeq != null)
            {
                //Pad the hash values with zeroes
                sPageKey = sPageKey.PadLeft(9, '0');
                // Values are left-padded to fixed widths, for example key "1234" becomes
                // "000001234" and sequence "7" becomes "00007"; values already at or above the
                // width are unchanged.
                sPanelSeq = sPanelSeq.PadLeft(5, '0');

                //Create a new page id object for this page
                pageId = new CPageID(sPageKey, sPanelSeq, CMainForm.Main.PageMode);

                //Create the CPrestoPanel object
                CPrestoPanel newPage;

                // An existing page object is reused and updated in place, so anyone holding a
                // reference to it sees the new page ID, options and content.
                if (m_CurrentPage == null)
                    newPage = new CPrestoPanel(pageId);
                else
                    newPage = m_CurrentPage;
                newPage.PageID = pageId;

                //Get the panel options for the page just opened
                newPage.Options = CPrestoConv.Instance.GetPanelOptions(pageId);
                // Options is replaced by a fresh object just above, so the flag has to be set
                // again after each fetch.
                newPage.Options.IsOa = isOa;

                //Get the raw screen
                newPage.Options.RawScreen = (await InvokePrestoScript("GetRawScreen")) as string;

                // RawScreen is never left null, so later code can read it without a check.
                if (newPage.Options.RawScreen == null)
                    newPage.Options.RawScreen = string.Empty;

                //Get the screen html
                sHtml = (await InvokePrestoScript("GetScreenHTML")) as string;

                // When the script returns no HTML, the content from the previous read is kept.
                if (sHtml != null)
                    newPage.Content = sHtml.Trim();

                object oScreenWidth = await InvokePrestoScript("GetScreenSize");
                int nScreenWidth = 0;
                // The width comes back as an untyped script result, so it is parsed from its
                // string form; when it is missing or not an integer the earlier width is kept.
                if (oScreenWidth != null && int.TryParse(oScreenWidth.ToString(), out nScreenWidth))
                    newPage.Options.ScreenWidth = nScreenWidth;

                // The field is assigned before the event fires, so handlers calling
                // GetCurrentPageAsync get the new page.
                m_CurrentPage = newPage;

                //Notify the parent form that the page has been updated
                if (CurrentPageUpdated != null)
                    CurrentPageUpdated(m_Browser, new EventArgs());
            }
        }

        internal static async Task SetJsVariable(string sVariableName, string sValue)
        {
            // The value is written as a single-quoted, escaped JavaScript string literal, so
            // quotes inside it cannot end the literal; the variable name itself is inserted as it
            // stands.
            await m_WebViewManager.InvokeScript("eval", sVariableName + "=" + JsonConvert.ToString(sValue, '\'') + ";");
        }

        internal static async Task<object> GetJsVariable(string sVariableName)
        {
            // The typeof guard lets the script run without failing when the variable is undeclared
            // and give no value.
            return (await m_WebViewManager.InvokeScript("eval", "if (typeof " + sVariableName + " !== 'undefined') " + sVariableName + ";"));
        }

        public static async Task EndSession()
        {
            await InvokePrestoScript("OnBeforeUnload");
        }
    }
}
