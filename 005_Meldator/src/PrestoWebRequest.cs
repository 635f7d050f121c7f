using System;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Xml.Linq;
using Meldator.HelperClasses;

namespace Meldator
{
    /// <summary>
    /// Sends requests to the current connection using the session of the Presto main browser.
    /// </summary>
    public class PrestoWebRequest
    {
        /// <summary>
        /// Submits a request using the Presto browser session.
        /// If the response is empty, returns an empty document.
        /// </summary>
        public static async Task<XDocument> GetXDocument(NameValueCollection nvcData, bool bPassThrough = false)
        {
            var documentString = await GetStringAsync(nvcData, bPassThrough);
            // Only an exactly empty response gives an empty document. A whitespace-only or non-XML
            // response makes XDocument.Parse throw.
            return documentString == string.Empty ? new XDocument() : XDocument.Parse(documentString);
        }

        /// <summary>
        /// Submits a request with the session headers of the Presto browser
        /// </summary>
        public static async Task<string> GetStringAsync(NameValueCollection nvcData, bool bPassThrough = false)
        {
            var nvcHeaders = new NameValueCollection();

            // Both script results are cast with "as", so a non-string result is sent as a null
            // header value.
            var sSession = await CPrestoWebBrowser.InvokePrestoScript("GetSession") as string;
            var dqName = await CPrestoWebBrowser.InvokePrestoScript("GetDqName") as string;
            nvcHeaders.Add("X-Session-Id", sSession);
            nvcHeaders.Add("X-Dq", dqName);

            return GetString(nvcData, nvcHeaders, bPassThrough);
        }

        /// <summary>
        /// Submits a request to the current connection with custom headers
        /// </summary>
        public static string GetString(NameValueCollection nvcData, NameValueCollection nvcHeaders,
            bool bPassThrough = false)
        {
            var webClient = new CPrestoWebClient();

            foreach (string key in nvcHeaders)
            {
                webClient.Headers.Add(key, nvcHeaders[key]);
            }

            var sURL = CConnectionList.CurrentConnection.CleanContentsURL;

            if (bPassThrough)
            {
                // The suffix is appended with no separator, so ".../x/" becomes ".../x/pt".
                sURL = sURL + "pt";
            }

            var response = webClient.UploadValues(sURL, nvcData);
            // The response is decoded as UTF-8.
            return System.Text.Encoding.UTF8.GetString(response);
        }
    }
}
