/*
 * Wraps calls to the server's exit point and auto-login endpoints on top of the shared Send
 * method. Each method packs its arguments into a NameValueCollection, sends it to "/exitpoints" or
 * "/autologins" and checks for a "success" status. On failure the response message is stored in
 * the shared LastError property and a fallback value is returned rather than an exception being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;


namespace Meldator.Api
{
    internal partial class CPrestoApi : CApiRequest
    {
        public int AddExitPoint(int nAutoLogin, CPageID ExitPage, string sDesc)
        {
            // Stays 0 unless the server succeeds, so a return of 0 means no exit point id was
            // obtained.
            int nExitId = 0;
            
            //Post data in the proper format

            NameValueCollection formData = new NameValueCollection
            {
                { "autoLogin", nAutoLogin.ToString() },
                { "key", ExitPage.sKey},
                { "sequence", ExitPage.sSequence},
                { "description", sDesc }
            };

            //Call server

            CApiResponse resp = Send("/exitpoints", "POST", null, formData );

            //any error?

            if (resp == null || resp.Status != "success")
            {
                // The null-conditional sets LastError to null when no response came back at all.
                LastError = resp?.Message;
                return nExitId;
            }

            nExitId = resp.Data.exitId;

            return nExitId;
        }

        public bool DeleteExitPoint(int nAutoLogin, int nExitPoint)
        {
            // Both ids travel as query parameters, since this DELETE call passes no form data.
            NameValueCollection queryParams = new NameValueCollection
            {
                { "autoLogin", nAutoLogin.ToString() },
                { "exitPoint", nExitPoint.ToString() },
            };



            //Call server

            CApiResponse resp = Send("/exitpoints", "DELETE", queryParams);

            if (resp == null || resp.Status != "success")
            {
                LastError = resp?.Message;
                return false;
            }
            return true;
        }

        public List<AutoLoginLink> GetAutoLoginList()
        {
            List<AutoLoginLink> LinkList = new List<AutoLoginLink>();
            //Post data in the proper format

            NameValueCollection formData = new NameValueCollection
            {
            };

            // Cleared first so that a message from an earlier failed call is not read as this
            // call's error.
            LastError = string.Empty;

            //Call server

            CApiResponse resp = Send("/autologins", "GET", formData);

            if (resp.Status == "success")
            {
                if (resp.Data != null)
                {
                    for (int i = 0; i < resp.Data.Count; i++)
                    {
                        int nAutoLoginID = 0;
                        // An ID that does not parse leaves nAutoLoginID at 0, and the entry is
                        // still added with that id.
                        int.TryParse(resp.Data[i]["ID"].ToString(), out nAutoLoginID);
                        string sDesc = "";
                        // A null DESC keeps the empty description instead of failing on ToString.
                        if (resp.Data[i]["DESC"] != null)
                        {
                            sDesc = resp.Data[i]["DESC"].ToString();
                            sDesc = Meldator.HelperClasses.TextHelpers.HexToUtf8(sDesc);
                            sDesc = sDesc.Trim();
                        }
                        LinkList.Add(new AutoLoginLink(nAutoLoginID, sDesc));
                    }
                }
            }
            else
            {
                LastError = resp.Message;
            }

            return LinkList;
        }

        public int AddUpdateAutoLogin(int nAutoLogin, string sProgram, string sMenu, string sLibrary, string sDescription, string sExitPath)
        {


            AutoLogin rcAutoLogin = new AutoLogin();

            //Post data in the proper format

            NameValueCollection formData = new NameValueCollection
            {
                { "autoLoginId", nAutoLogin.ToString() },
                { "program", sProgram},
                { "menu", sMenu},
                { "library", sLibrary},
                { "description", sDescription },
                { "exitPath", sExitPath }
             };

            //Call server

            CApiResponse resp = Send("/autologins", "POST", formData);

            //any error?

            if (resp == null || resp.Status != "success")
            {
                LastError = resp?.Message;
                // The caller's own id comes back on failure, so updating id 42 and failing still
                // returns 42; only LastError shows that the call failed.
                return nAutoLogin;
            }

            // On success the id returned by the server replaces the id that was passed in.
            nAutoLogin = resp.Data.autologin;

            return nAutoLogin;

        }


    }
}
