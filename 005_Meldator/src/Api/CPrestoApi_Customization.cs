/*
 * Looks up one customization by type and id through a GET to "/customizations" and builds the
 * matching page object from the first data row. The type is sent as a one-letter code, and the
 * response supplies the description, file path and change date. The body is then loaded by a
 * separate per-type call: GetCustomHtmlById, GetCustomJsById or GetTransformationsById. Failures
 * are reported through LastError, and the method then returns null.
 */
using System;
using System.Collections.Specialized;
using Meldator.HelperClasses;

namespace Meldator.Api
{
    internal partial class CPrestoApi : CApiRequest
    {
        /// <summary>
        /// Returns null when the status is not "success" or when Data is null.
        /// </summary>
        public CPrestoCustomization GetCustomization(ECustomizationType eType, int nId)
        {
            CPrestoCustomization oCustomization = null;
            NameValueCollection oPageParameters = new NameValueCollection();

            // For example, Html with id 42 sends type=H, customizationId=42 and
            // target=customizationByType.
            switch (eType)
            {
                case ECustomizationType.Html:
                    oPageParameters.Add("type", "H");
                    break;
                case ECustomizationType.Javascript:
                    oPageParameters.Add("type", "J");
                    break;
                case ECustomizationType.Transformation:
                    oPageParameters.Add("type", "T");
                    break;
            }
            
            oPageParameters.Add("customizationId", nId.ToString());
            oPageParameters.Add("target", "customizationByType");

            CApiResponse oResponse = Send("/customizations", "GET", oPageParameters);
            if (oResponse.Status == "success")
            {
                // Cleared on success so an error left by an earlier request does not remain.
                LastError = string.Empty;

                if (oResponse.Data != null)
                {
                    string sDescription = "";
                    // DESC is optional; when present it is decoded with TextHelpers.HexToUtf8 and
                    // trimmed, otherwise the description stays empty.
                    if(oResponse.Data[0]["DESC"] != null)
                    {
                        sDescription = TextHelpers.HexToUtf8(oResponse.Data[0]["DESC"].ToString());
                        sDescription = sDescription.Trim();
                    }
                    string sPath = oResponse.Data[0]["path"].ToString();
                    sPath = sPath.Trim();
                        
                    // The parsed date is assigned after the switch, so it applies to whichever
                    // object is built.
                    DateTime dFecha = ChangeDate(oResponse.Data[0]["changeDate"].ToString());
                    switch (eType)
                    {
                        case ECustomizationType.Html:
                            CPrestoCustomHtmlPage oTmpCusto = new CPrestoCustomHtmlPage(nId, sDescription, m_sTargetName);
                            // RAW is optional; nSize is its character count, so a RAW of "<p>"
                            // gives 3.
                            if(oResponse.Data[0]["RAW"] != null)
                            {
                                oTmpCusto.RawScreen = oResponse.Data[0]["RAW"].ToString();
                                oTmpCusto.nSize = oTmpCusto.RawScreen.Length;
                            }
                            oCustomization = oTmpCusto;
                            oCustomization.Content = GetCustomHtmlById(nId);
                            break;

                        case ECustomizationType.Javascript:
                            oCustomization = new CPrestoJavascriptPage(nId, sDescription, m_sTargetName);
                            oCustomization.Content = GetCustomJsById(nId);
                            break;

                        case ECustomizationType.Transformation:
                            oCustomization = new CPrestoTransformationPage(nId, sDescription, m_sTargetName);
                            oCustomization.Content = GetTransformationsById(nId);
                            break;
                        default:
                            // Fallback object with empty strings and empty Content.
                            oCustomization = new CPrestoCustomization(eType, nId, "", "", "", true);
                            oCustomization.Content = string.Empty;
                            break;
                    }
                    oCustomization.LastChanged = dFecha;
                    oCustomization.FilePath = sPath;
                    // Either the "FILE_NOT_FOUND" marker or a NOT_FOUND response code marks the
                    // file as missing, and a null Content becomes an empty string.
                    if (oCustomization.Content == "FILE_NOT_FOUND" || LastResponseCode == CApiResponse.ResponseCode.NOT_FOUND)
                    {
                        oCustomization.IsFileFound = false;
                        if (oCustomization.Content == null)
                        {
                            oCustomization.Content = "";
                        }
                    }
                        
                }
                else
                {
                    // A success status with no data is still reported as an error.
                    LastError = "Error retrieving pages where customization was used.";
                }
            }
            else
            {
                LastError = oResponse.Message;
            }

            return oCustomization;
        }
    }
}
