/*
 * Fetches the exit points for one auto-login number with a GET to "/exitpoints" and turns each
 * returned row into an AutoLoginExitPoint. Each row supplies a numeric EXITPOINT, a KEY and SEQ
 * pair for the page, and an optional hex-encoded DESC. On a non-success status the response
 * message goes into LastError and the list comes back empty.
 */
using Meldator.HelperClasses;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;

namespace Meldator.Api
{
    internal partial class CPrestoApi : CApiRequest
    {
         /****************************************************************
          * GetExitList
          ***************************************************************/
        public List<AutoLoginExitPoint> GetExitList(int nAutoLogin)
        {
            List<AutoLoginExitPoint> exitPoints = new List<AutoLoginExitPoint>();

            NameValueCollection requestParams = new NameValueCollection();

            requestParams.Add("autoLogin", nAutoLogin.ToString());

            // Cleared before sending so an earlier request's error does not carry over.
            LastError = string.Empty;
            CApiResponse result = Send(
                "/exitpoints",
                "GET",
                requestParams,
                null,
                null,
                false
             );

            if (result.Status == "success")
            {
                if (result.Data != null)
                {
                    for (int i = 0; i < result.Data.Count; i++)
                    {
                        // int.Parse throws on a non-numeric or missing EXITPOINT, ending the whole
                        // call rather than skipping that row.
                        int nTarget = int.Parse(result.Data[i]["EXITPOINT"].ToString());
                        // The page mode is read from the main form at call time, so the same KEY
                        // and SEQ can give different ids.
                        CPageID id = new CPageID(
                            result.Data[i]["KEY"].ToString(),
                            result.Data[i]["SEQ"].ToString(),
                            CMainForm.Main.PageMode
                        );

                        string strTargetDescription = "";

                        // A null DESC leaves the description as an empty string.
                        if (result.Data[i]["DESC"]!=null)
                        {
                            strTargetDescription = TextHelpers.HexToUtf8(result.Data[i]["DESC"].ToString());
                            strTargetDescription = strTargetDescription.Trim();
                        }
                       
                        exitPoints.Add(new AutoLoginExitPoint(nAutoLogin, id, strTargetDescription, nTarget));
                    }
                }
            }
            else
            {
                LastError = result.Message;
            }
           

            // An empty list means either a failure or no rows, and only LastError tells the two
            // apart.
            return exitPoints;
        }
      

    }
}
