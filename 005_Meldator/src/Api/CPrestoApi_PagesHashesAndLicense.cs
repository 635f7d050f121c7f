/*
 * Wraps calls to the server's /custompages, /screenhashes, /licenses, /featurepromptlevels,
 * /version, /cpaudits and /customizations endpoints. Each method fills one or more
 * NameValueCollections, hands them to the inherited Send with a path and an HTTP verb, and treats
 * the call as successful only when Response.Status is exactly "success". On failure the server's
 * Message is copied into the shared LastError property, and the method returns false, an empty
 * string, 0 or UNKNOWN. The methods are independent of each other, and none needs to be called
 * before another.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Specialized;


namespace Meldator.Api
{
    internal partial class CPrestoApi : CApiRequest
    {
        /// <summary>
        /// The id, description and isValidName go in Send's fourth argument, and the description is
        /// also sent in the fifth. IsValidName is passed through as given, unchecked.
        /// </summary>
        public bool UpdateCustomPage(int nHtmlId, string sDescription, string IsValidName)
        {
            // LastError is cleared first, so a message from an earlier call is not read after this
            // one succeeds.
            LastError = String.Empty;

            NameValueCollection Body = new NameValueCollection();
            Body.Add("id", nHtmlId.ToString());
            Body.Add("description", sDescription);
            Body.Add("isValidName", IsValidName);

            NameValueCollection UrlQueryString = new NameValueCollection();
            UrlQueryString.Add("description", sDescription);

            CApiResponse Response = Send("/custompages", "PATCH", null, Body, UrlQueryString);
            bool bReturn = false;

            if (Response.Status == "success")
            {
                bReturn = true;
            }
            else
            {
                LastError = Response.Message;
                bReturn = false;
            }


            return bReturn;
        }

        /// <summary>
        /// The flag starts as true and drops to false for any status other than "success", so the
        /// result is the same as in the methods that start from false.
        /// </summary>
        public bool DeleteHash(int nKey) {
            LastError = String.Empty;

            NameValueCollection ContentKey = new NameValueCollection();
            ContentKey.Add("key", nKey.ToString());

            CApiResponse Response = Send("/screenhashes", "DELETE", ContentKey, null, null);

            bool bReturn = true;
            if (Response.Status != "success")
            {
                LastError = Response.Message;
                bReturn = false;
            }

            return bReturn;
        }

        /// <summary>
        /// Only the path and the PATCH verb identify this request, because all three collections
        /// are null.
        /// </summary>
        public bool RebuildHash()
        {
            LastError = String.Empty;

            CApiResponse Response = Send("/screenhashes", "PATCH", null, null, null);
            bool bReturn = false;

            if (Response.Status == "success")
            {
                bReturn = true;
            }
            else
            {
                LastError = Response.Message;
                bReturn = false;
            }


            return bReturn;


        }

        /// <summary>
        /// Data is read as dynamic, so licenseKey is looked up at run time and turned into its
        /// string form. For example, a numeric 12345 becomes "12345". An empty string means
        /// failure, and LastError then says why.
        /// </summary>
        public string GetLicenseKey()
        {
            LastError = String.Empty;
            NameValueCollection UrlQueryString = new NameValueCollection();
            UrlQueryString.Add("target", "getKey");
            CApiResponse Response = Send("/licenses", "GET", UrlQueryString, null, null);
            string sReturn = "";

            if (Response.Status == "success")
            {
                dynamic licensekey = Response.Data;
                sReturn = licensekey.licenseKey.ToString();
            }
            else
            {
                LastError = Response.Message;
            }

            return sReturn;
        }

        

        /// <summary>
        /// The status is compared as text after ToString, so a numeric 2 and a string "2" both map
        /// to VALID_PERM.
        /// </summary>
        public LicenseKeyState CheckKey() {

            // UNKNOWN is the result whenever the request fails, Data or status is missing, or
            // status is anything other than "0", "1" or "2".
            LicenseKeyState lReturn = LicenseKeyState.UNKNOWN;

            NameValueCollection UrlQueryString = new NameValueCollection();
            UrlQueryString.Add("target", "checkKey");

            CApiResponse Response = Send("/licenses", "GET", UrlQueryString, null, null);
            if (Response.Status == "success")
            {
                // LastError is not cleared before the call. It is reset here on success or
                // overwritten with the message on failure.
                LastError = String.Empty;

                if ((Response.Data != null) && (Response.Data.status != null)){
                    switch(Response.Data.status.ToString())
                    {
                        case "0":
                            lReturn = LicenseKeyState.VALID_TEMP;
                            break;
                        case "1":
                            lReturn = LicenseKeyState.EXPIRED_TEMP;
                            break;
                        case "2":
                            lReturn = LicenseKeyState.VALID_PERM;
                            break;
                        default:
                            lReturn = LicenseKeyState.UNKNOWN;
                            break;

                    }
                }
            }
            else
            {
                LastError = Response.Message;
            }

            return lReturn;

        }


        /// <summary>
        /// promptlevel is converted to int at run time from the dynamic Data. A result of 0 also
        /// means failure, so a caller must check LastError to tell that apart from a real level 0.
        /// </summary>
        public int GetFeaturePromptLevel() {
            LastError = String.Empty;

            CApiResponse Response = Send("/featurepromptlevels", "GET", null, null, null);
            int nReturn = 0;
            if (Response.Status == "success")
            {
                nReturn = Response.Data.promptlevel;
            }
            else
            {
                LastError = Response.Message;
            }

            return nReturn;
        
        }

        /// <summary>
        /// The level goes as a string in Send's third argument with PUT, and it is not
        /// range-checked here.
        /// </summary>
        public bool SetFeaturePromptLevel(int nPromptlevel) {
            LastError = String.Empty;
            NameValueCollection Body = new NameValueCollection();
            Body.Add("promptLevel", nPromptlevel.ToString());

            CApiResponse Response = Send("/featurepromptlevels", "PUT", Body, null, null);

            if (Response == null || Response.Status != "success")
            {
                LastError = Response.Message;
                return false;
            }
            else
            {
                return true;
            }

        }


        /// <summary>
        /// The id goes in the fourth argument and the content in the fifth, the same split as
        /// UpdateCustomPage. LastError is only written on failure, so after a true result it can
        /// still hold an earlier message.
        /// </summary>
        public bool SaveCustomHtml(int nId, string sContent) {

            NameValueCollection Body = new NameValueCollection();
            Body.Add("id", nId.ToString());


            NameValueCollection UrlQueryString = new NameValueCollection();
            UrlQueryString.Add("content", sContent);

            CApiResponse Response = Send("/custompages", "PUT", null, Body, UrlQueryString);
            if (Response == null || Response.Status != "success")
            {
                LastError = Response.Message;
                return false;
            }
            else
            {
                return true;
            }


        
        }

        /// <summary>
        /// The id goes in the third argument with DELETE. A true result depends only on the status
        /// being "success".
        /// </summary>
        public bool DeleteCustomPagesById(int nId) {
            NameValueCollection Urlbody = new NameValueCollection();
            Urlbody.Add("id", nId.ToString());

            CApiResponse Response = Send("/custompages", "DELETE", Urlbody, null, null);
            if (Response == null || Response.Status != "success")
            {
                LastError = Response.Message;
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// Unlike the other calls, this passes a sixth argument of true to Send. LastError is
        /// overwritten with the response message on success as well, and the result is Data's
        /// string form, or "" when the call fails or Data is null.
        /// </summary>
        public string GetVersion() {
            NameValueCollection Urlbody = new NameValueCollection();
        
            CApiResponse Response = Send("/version", "GET", Urlbody, null, null,true);
            LastError = Response.Message;
            string sReturn = "";
            if (Response.Status == "success")
            {
                if (Response.Data != null)
                {
                    sReturn = Response.Data.ToString();
                }

            }

            return sReturn;

        }

        /// <summary>
        /// Nothing is returned, so a failed audit POST shows only through LastError.
        /// </summary>
        public void AddCustomHtmlAudit(int nKey, int nSequence, string action)
        {
            NameValueCollection urlbody = new NameValueCollection();
            urlbody.Add("key", nKey.ToString());
            urlbody.Add("seq", nSequence.ToString());
            urlbody.Add("action", action);

            CApiResponse Response = Send("/cpaudits","POST", null, urlbody, null);
            if (Response == null || Response.Status != "success")
            {
                LastError = Response.Message;
                return;
            }

        }

        /// <summary>
        /// The page number is sent as id, and the panel key, screen sequence and type are sent as
        /// given strings, all in Send's fourth argument with PUT.
        /// </summary>
        public bool CopyHtmlCustomization(int nPageNumber, string sPanelKey, string sScreenSeq, string sType)
        {
            NameValueCollection urlbody = new NameValueCollection();
            urlbody.Add("id", nPageNumber.ToString());
            urlbody.Add("key", sPanelKey);
            urlbody.Add("seq", sScreenSeq);
            urlbody.Add("type", sType);

            CApiResponse Response = Send("/customizations", "PUT", null, urlbody, null);
            if (Response == null || Response.Status != "success")
            {
                LastError = Response.Message;
                return false;
            }
            else
            {
                return true;
            }
         }

        


    }
}
