/*
 * Fetches the list of customized screens from the "/screens" endpoint and turns each returned row
 * into a CustomizationLink. GetCustomizedPages sends one GET with target=list, reads named fields
 * from each data row, decodes the hex-encoded description, and classifies the customization and
 * screen type before collecting the links. The outcome is recorded in LastError: it is cleared on
 * success and set to a message when the request fails or returns no data, in which cases the
 * returned list is empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using Meldator.HelperClasses;
using System.Web;
using Meldator.Api;
using System.Media;
using Meldator;
using Newtonsoft.Json;
using System.Security.Policy;
using Json = Newtonsoft.Json.JsonPropertyAttribute;

namespace Meldator.Api
{
    partial class CPrestoApi : CApiRequest
    {
        /// <summary>
        /// Returns an empty list rather than null on failure, so callers must read LastError to
        /// tell a failed request from one that had no customizations.
        /// </summary>
        public List<CustomizationLink> GetCustomizedPages()
        {
            List<CustomizationLink> colCustomizations = new List<CustomizationLink>();
            NameValueCollection nvcParameters = new NameValueCollection();
            nvcParameters.Add("target", "list");

            LastError = string.Empty;
            CApiResponse oResponse = Send("/screens", "GET", nvcParameters, null, null, false);

            if (oResponse.Status == "success")
            {
                LastError = string.Empty;
                if (oResponse.Data != null)
                {
                    for (int iIndex = 0; iIndex < oResponse.Data.Count; iIndex++ )
                    {
                        string strComponentName = oResponse.Data[iIndex]["KEY"];
                        string strComponentID = oResponse.Data[iIndex]["SEQ"];

                        int iSize = 0;
                        // A SIZE value that does not parse as an integer leaves iSize at 0.
                        int.TryParse(oResponse.Data[iIndex]["SIZE"].ToString(), out iSize);

                        string strDescription = "";
                        // Only DESCRIPTION is checked for null; when present it is hex-encoded
                        // text, decoded to UTF-8 and trimmed, otherwise the description stays
                        // empty.
                        if (oResponse.Data[iIndex]["DESCRIPTION"] != null)
                        {
                            strDescription = TextHelpers.HexToUtf8(oResponse.Data[iIndex]["DESCRIPTION"].ToString());
                            strDescription = strDescription.Trim();
                        }


                        DateTime dtChangeDate = ChangeDate(oResponse.Data[iIndex]["CHGDATE"].ToString());

                        int iCustomizationType = 0;
                        int.TryParse(oResponse.Data[iIndex]["CUSTOMHTML"].ToString(), out iCustomizationType);

                        int iOptionID = 0;
                        int.TryParse(oResponse.Data[iIndex]["OPTIONID"].ToString(), out iOptionID);

                        ECustomizationType eCustomizationID;

                        // CUSTOMHTML takes priority over OPTIONID: CUSTOMHTML "2" with OPTIONID
                        // "5" gives Html, "0" with "5" gives PageOptions, and both zero or
                        // unparseable give None.
                        if (iCustomizationType > 0)
                        {
                            eCustomizationID = ECustomizationType.Html;
                        }
                        else if (iOptionID > 0)
                        {
                            eCustomizationID = ECustomizationType.PageOptions;
                        }
                        else
                        {
                            eCustomizationID = ECustomizationType.None;
                        }

                        EScreenType eScreenType = EScreenType.Panel;

                        // The comparison is exact and case-sensitive, so any other CATAGORY value,
                        // including "window", leaves the screen as a Panel.
                        if (oResponse.Data[iIndex]["CATAGORY"].ToString() == "WINDOW")
                        {
                            eScreenType = EScreenType.Window;
                        }

                        // The page ID joins KEY, SEQ and the main form's PageMode at call time,
                        // and the raw CUSTOMHTML number is passed along with the derived enum.
                        CustomizationLink oCustomization = new CustomizationLink(
                            new CPageID(strComponentName,
                            strComponentID,
                            CMainForm.Main.PageMode),
                            eCustomizationID,
                            iCustomizationType,
                            strDescription,
                            dtChangeDate,
                            eScreenType,
                            iSize);

                        colCustomizations.Add(oCustomization);
                    }
                }
                else
                {
                    // A success status without Data is treated as an error here, and no rows are
                    // added.
                    LastError = "Content is not returned";
                }
                
            }
            else
            {
                LastError = oResponse.Message;
            }
            return colCustomizations;
        }
    }
}
