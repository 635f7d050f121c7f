/*
 * Fetches a page's panel settings as a string from the "/paneloptions" GET endpoint, using the
 * page's key, sequence and type plus the target as query values. Failures don't throw: the result
 * is an empty string and the message goes into LastError.
 */
using System.Collections.Specialized;
using System.Runtime.Remoting.Messaging;
using System.Security.Policy;

namespace Meldator.Api
{
    internal partial class CPrestoApi : CApiRequest
    {
        // Get Presto Settings
        public string GetPanelSettings(CPageID Page, string sTarget)
        {
            dynamic Value;
            string ReturnValue;

            //Create QueryStrings
            NameValueCollection QueryStrings = new NameValueCollection();
            QueryStrings.Add("key", Page.sKey);
            QueryStrings.Add("sequence", Page.sSequence);
            QueryStrings.Add("type", Page.sType);
            QueryStrings.Add("target", sTarget);
            ReturnValue = "";
            // Clearing LastError before the request stops an earlier call's error from being
            // reported for this one.
            LastError = string.Empty;

            //Request Settings
            var response = Send("/paneloptions", "GET", QueryStrings, null, null, false);
            Value = response.Data;
            if (response.Status == "success")
            {
                LastError = string.Empty;
                if (Value != null)
                    ReturnValue = Value;
                else
                    ReturnValue = "";
            }
            else
            {
                // Here the method returns "", so callers must read LastError to tell a failed
                // request from empty settings.
                LastError = response.Message;
            }
            return ReturnValue;
        }
    }
}
