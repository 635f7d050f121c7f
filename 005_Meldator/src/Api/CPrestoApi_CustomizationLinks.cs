/*
 * Fetches panel customization rows from the customizations endpoint and turns each row into
 * CustomizationLink records keyed by a CPageID built from the row's key, sequence and type
 * columns. A row can yield one link for each positive HTML, JavaScript or transformation id. It
 * can also yield a page-options link when it has an operator id but no HTML id. Otherwise, when
 * the caller asks for uncustomized pages, a row with no customization ids yields a None link.
 * Request and content failures are reported through LastError, and a list is still returned.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Newtonsoft.Json;

using Meldator.HelperClasses;

namespace Meldator.Api
{
    internal partial class CPrestoApi : CApiRequest
    {
        /// <summary>
        /// Returns a new list on every call, empty when the request fails or no data comes back;
        /// bGetUncustomized adds None links for rows without any customization id.
        /// </summary>
        public List<CustomizationLink> GetPanelsWithCustomizations(bool bGetUncustomized)
        {
            List<CustomizationLink> links = new List<CustomizationLink>();

            // submit our def
            NameValueCollection qs = new NameValueCollection();
            qs.Add("target", "panelCustomizations");

            LastError = string.Empty;
            // GET request whose only query parameter selects the panel-customization target; only
            // a Status of "success" is treated as usable data.
            CApiResponse respObj = Send("/customizations", "GET", qs, null, null, false);

            if (respObj.Status == "success")
            {
                LastError = string.Empty;
                // The queried data HAS to be exactly the same as we
                // would READ from the templatecatalog file, as
                // busprocs were not written with the API in mind 
                if (respObj.Data != null)
                {
                    for (int intRowIndex = 0; intRowIndex < respObj.Data.Count; intRowIndex++)
                    {
                        // Int32.Parse throws on a missing or non-numeric key or sequence, whereas
                        // the TryParse calls below leave the value at 0, which the code treats as
                        // "no customization".
                        int bskey = Int32.Parse(respObj.Data[intRowIndex]["BSKEY"].ToString());
                        int bsseq = Int32.Parse(respObj.Data[intRowIndex]["BSSEQ"].ToString());

                        int CSTP = 0;
                        int.TryParse((respObj.Data[intRowIndex]["BSCSTP"].ToString()), out CSTP);

                        int JSID = 0;
                        int.TryParse((respObj.Data[intRowIndex]["BSJSID"].ToString()), out JSID);

                        int TRNS = 0;
                        int.TryParse((respObj.Data[intRowIndex]["BSTRNS"].ToString()), out TRNS);

                        DateTime lastChange = ChangeDate(respObj.Data[intRowIndex]["BSOCHG"].ToString());

                        // idType resolves to 2 when an HTML id is present, else 1 when an operator
                        // id is present, else 3; for example CSTP=0 and OPID=7 gives 1.
                        int idType = 3;

                        int OPID = 0;
                        int.TryParse((respObj.Data[intRowIndex]["BSOPID"].ToString()), out OPID);

                        if (CSTP > 0)
                        {
                            idType = 2;
                        }
                        else if (OPID > 0)
                        {
                            idType = 1;
                        }

                        string description = string.Empty;
                        // The description columns arrive hex-encoded and are decoded as UTF-8 and
                        // trimmed; a null value leaves the string empty.
                        if (respObj.Data[intRowIndex]["BSPNLD"] != null)
                        {
                            description = TextHelpers.HexToUtf8(respObj.Data[intRowIndex]["BSPNLD"].ToString());
                            description = description.Trim();
                        }

                        string identityDescription = string.Empty;
                        if (respObj.Data[intRowIndex]["IDPNLD"] != null)
                        {
                            identityDescription = TextHelpers.HexToUtf8(respObj.Data[intRowIndex]["IDPNLD"].ToString());
                            identityDescription = identityDescription.Trim();
                        }

                        EScreenType targetScreenType = EScreenType.Panel;
                        // Any category other than exactly "WINDOW" is treated as a panel.
                        if (respObj.Data[intRowIndex]["BOCAT"].ToString() == "WINDOW")
                        {
                            targetScreenType = EScreenType.Window;
                        }

                        string buildstring = respObj.Data[intRowIndex]["BSTYPE"].ToString();

                        CPageID pageID = new CPageID(bskey, bsseq, buildstring);

                        // The checks are independent, so one row can produce several links sharing
                        // the same page and description; CSTP=5, JSID=9, TRNS=0 yields an Html
                        // link with 5 and a Javascript link with 9.
                        if (CSTP > 0)
                        {
                            links.Add(new CustomizationLink(pageID, ECustomizationType.Html, CSTP, description, lastChange, targetScreenType));
                        }

                        if (JSID > 0)
                        {
                            links.Add(new CustomizationLink(pageID, ECustomizationType.Javascript, JSID, description, lastChange, targetScreenType));
                        }

                        if (TRNS > 0)
                        {
                            links.Add(new CustomizationLink(pageID, ECustomizationType.Transformation, TRNS, description, lastChange, targetScreenType));
                        }

                        // idType 1 means CSTP is 0 and OPID is positive, so the options link is
                        // added with id 0, possibly alongside JavaScript or transformation links.
                        if (idType == 1)
                        {
                            CustomizationLink optionsLink = new CustomizationLink(pageID, ECustomizationType.PageOptions, 0, description, lastChange, targetScreenType);
                            optionsLink.IdentityDescription = identityDescription;
                            links.Add(optionsLink);
                        }
                        else if (CSTP == 0 && JSID == 0 && TRNS == 0)
                        {
                            if (bGetUncustomized)
                            {
                                // means this page does not have any customizations.
                                CustomizationLink nonCustLink = new CustomizationLink(pageID, ECustomizationType.None, 0, description, lastChange, targetScreenType);
                                nonCustLink.IdentityDescription = identityDescription;
                                links.Add(nonCustLink);
                            }
                        }
                    }
                }
                else LastError = "Content is not returned";
            }
            else LastError = respObj.Message;

            // On failure LastError holds the reason and the list is empty, so callers must check
            // LastError to tell failure from no rows.
            return links;
        }
    }
}
