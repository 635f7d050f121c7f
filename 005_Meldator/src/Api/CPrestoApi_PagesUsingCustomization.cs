/*
 * Queries and changes customizations through a remote API's /customizations endpoint. One method
 * lists the pages that use a given customization, and the other deletes a panel by key and
 * sequence. Both build a name/value parameter set and pass it to Send. On failure they store the
 * server's message in LastError.
 */
#region Using directives


using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Windows.Forms;

#endregion

namespace Meldator.Api
{
    internal partial class CPrestoApi : CApiRequest
    {
        //  =======================================================================================

        public List<CPageID> GetPagesUsingCustomization(ECustomizationType eType, int nId)
        {
            List<CPageID> oPages = new List<CPageID>();
            NameValueCollection reqparm = new NameValueCollection();

            // A type not listed here adds no "type" parameter, so the request carries only the id
            // and target.
            switch (eType)
            {
                case ECustomizationType.Html:          reqparm.Add("type", "H"); break;
                case ECustomizationType.Javascript:    reqparm.Add("type", "J"); break;
                case ECustomizationType.Transformation:reqparm.Add("type", "T"); break;
            }

            reqparm.Add("customizationId", nId.ToString());
            reqparm.Add("target", "usingCustomization");

            var oRet = Send("/customizations", "GET", reqparm, null, null, false);
            // A failure also returns an empty list, so callers must check LastError to tell a
            // failure from a customization with no pages.
            if (oRet.Status == "success")
            {
                LastError = string.Empty;
                if (oRet.Data != null)
                {
                    for (int i = 0; i < oRet.Data.Count; ++i)
                    {
                        // Each data row becomes one CPageID, built from its BSKEY, BSSEQ and
                        // BSTYPE values in that order.
                        CPageID pageID = new CPageID(oRet.Data[i]["BSKEY"].ToString(), oRet.Data[i]["BSSEQ"].ToString(), oRet.Data[i]["BSTYPE"].ToString());
                        oPages.Add(pageID);
                    }
                }
            }
            else
            {
                LastError = oRet.Message;
            }

            return oPages;
        }

        //  =======================================================================================

        public bool DeletePanel(string sKey, string sSeq)
        {
            NameValueCollection reqparm = new NameValueCollection();
            reqparm.Add("key", sKey);
            reqparm.Add("seq", sSeq);

            var oRet = Send("/customizations", "DELETE", reqparm, null, null, false);
            // A null reply counts as a failure and leaves LastError empty, which tells it apart
            // from a failure the server reported.
            if (oRet == null || oRet.Status != "success")
            {
                LastError = oRet != null ? oRet.Message : string.Empty;
                return false;
            }

            return true;
        }
    }
}
