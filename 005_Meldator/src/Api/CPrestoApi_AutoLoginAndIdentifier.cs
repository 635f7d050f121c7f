/*
 * Wraps three calls to the Presto API: reading and deleting an auto-login record, and saving a
 * screen identifier under a parent identity. Each method builds its parameters, sends them through
 * the inherited Send with an HTTP verb, and treats a response whose Status is "success" as
 * success. On any other outcome it stores the response message in LastError, or null when no
 * response came back.
 */
using System;
using System.Collections.Specialized;
using Meldator.HelperClasses;

namespace Meldator.Api
{
    partial class CPrestoApi : CApiRequest
    {

        /// <summary>
        /// Returns a new AutoLogin even when the call fails, with its fields left at their
        /// defaults, so callers must check LastError to tell a failure from an empty record.
        /// </summary>
        public AutoLogin GetAutoLogin(int nAutoLogin)
        {
            AutoLogin Auto = new AutoLogin();

            NameValueCollection Query = new NameValueCollection();
            Query.Add("autoLoginId", nAutoLogin.ToString());

            CApiResponse Response = this.Send("/autologins", "GET", Query);

            if (null != Response && Response.Status == "success")
            {
                // Only the first element of Data is read.
                Auto.Program = Response.Data[0].program;

                Auto.Menu = Response.Data[0].menu;

                Auto.Library = Response.Data[0].library;

                String sDescription = "";

                if (null != Response.Data[0].description)
                {

                    // The description arrives hex-encoded and is turned into UTF-8 text, then
                    // trimmed; when it is absent, Description is left unset.
                    sDescription = TextHelpers.HexToUtf8(Response.Data[0].description.ToString());

                    Auto.Description = sDescription.Trim();

                }

                Auto.Url = Response.Data[0].url;

            }
            else
            {
                LastError = (null != Response) ? Response.Message : null;
            }

            return Auto;

        }


        public bool DeleteAutoLogin(int nAutoLogin)
        {
            NameValueCollection Query = new NameValueCollection();
            Query.Add("autoLogin", nAutoLogin.ToString());

            CApiResponse Response = this.Send("/autologins", "DELETE", Query);

            if (null != Response && Response.Status == "success")
            {
                return true;

            }
            else
            {
                LastError = (null != Response) ? Response.Message : null;
                return false;
            }

        }

        public bool SaveIdentifier(Identity Parent, Identifier Ident)
        {
            NameValueCollection Query = new NameValueCollection();
            Query.Add("key", Parent.Id.sKey);
            Query.Add("sequence", Parent.Id.sSequence);
            Query.Add("name", Ident.sName);
            Query.Add("startRow", Ident.nStartRow.ToString());
            Query.Add("startColumn", Ident.nStartColumn.ToString());
            Query.Add("width", Ident.nWidth.ToString());
            Query.Add("height", Ident.nHeight.ToString());

            // The identifier's content travels in the form body, while its key, sequence, name,
            // position and size go in the query string.
            NameValueCollection Form = new NameValueCollection();

            Form.Add("content", Ident.sContent);

            CApiResponse Response = this.Send("/identifiers", "PUT", null, Query, Form);

            if (null != Response && Response.Status == "success")
            {
                return true;

            }
            else
            {
                LastError = (null != Response) ? Response.Message : null;
                return false;
            }

        }

    }

}
