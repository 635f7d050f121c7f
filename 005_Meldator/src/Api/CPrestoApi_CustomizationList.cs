/*
 * Lists the customizations of one type from the Presto API by sending a GET to /customizations
 * with a type code and the listByType target. Each returned row becomes a CustomizationLink with
 * its description decoded, its change date converted and its in-use flag derived.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Presto;

namespace Meldator.Api
{
    internal partial class CPrestoApi : CApiRequest
    {
        #region Customizations

        #region Core machinery

        public List<CustomizationLink> ListCustomizations(ECustomizationType eType)
        {
            List<CustomizationLink> retval = new List<CustomizationLink>();

            NameValueCollection cParams = new NameValueCollection();
            // Any other enum value adds no type parameter, so the request carries only the target.
            switch (eType)
            {
                case ECustomizationType.Html: cParams.Add("type", "H"); break;
                case ECustomizationType.Javascript: cParams.Add("type", "J"); break;
                case ECustomizationType.Transformation: cParams.Add("type", "T"); break;
            }
            cParams.Add("target", "listByType");

            LastError = "";
            CApiResponse R = Send("/customizations", "GET", cParams);
            if (R.Status == "success")
            {
                LastError = "";
                if (R.Data != null)
                {
                    for (int Idx = 0; Idx < R.Data.Count; Idx++)
                    {
                        // When ID is not numeric, TryParse leaves iID at 0 and the row is still
                        // added.
                        Int32.TryParse(R.Data[Idx]["ID"].ToString(), out Int32 iID);
                        string cText = "";
                        // A missing DESC keeps the text empty; otherwise the hex-encoded text is
                        // decoded to UTF-8 and trimmed.
                        if (R.Data[Idx]["DESC"] != null) cText = Meldator.HelperClasses.TextHelpers.HexToUtf8(R.Data[Idx]["DESC"].ToString()).Trim();

                        DateTime dLastChanged = ChangeDate(R.Data[Idx]["CHGDATE"].ToString());
                        string cChangedBy = "Default";

                        // Any USED count above zero marks the customization as in use.
                        bool bInUse = R.Data[Idx]["USED"] > 0;

                        CustomizationLink co = new CustomizationLink(new CPageID("0", "0", CMainForm.Main.PageMode),
                            eType, iID, cText, dLastChanged, bInUse, cChangedBy);
                        retval.Add(co);
                    }
                }
            }
            // When the status is not "success" or Data is null, the list comes back empty.
            return retval;
        }
        #endregion
        #endregion
    }
}
