/*
 * Fetches the stored SQL queries with a GET to "/sqlqueries" and maps each returned row to a
 * CDynamicSqlQuery. Any status other than "success" puts the response message in LastError and
 * returns an empty list.
 */
using System;
using System.Collections.Generic;

namespace Meldator.Api
{
    internal partial class CPrestoApi : CApiRequest
    {
        public List<CDynamicSqlQuery> ListSqlQueries()
        {
            List<CDynamicSqlQuery> lRetVal = new List<CDynamicSqlQuery>();
            // Cleared first so an error from an earlier call does not survive a success.
            LastError = string.Empty;
            CApiResponse lResponse = Send("/sqlqueries", "GET", null);
            if (lResponse.Status == "success")
            {
                // A null Data gives an empty list with no error.
                for (int i = 0; lResponse.Data != null && i < lResponse.Data.Count; i++)
                {
                    CDynamicSqlQuery lQuery = new CDynamicSqlQuery();
                    int lQueryId = 0;
                    int lCategoryId = 0;
                    // A failed parse leaves the id at 0, so "abc" becomes QueryId 0.
                    int.TryParse(lResponse.Data[i]["qstr_id"].ToString(), out lQueryId);
                    int.TryParse(lResponse.Data[i]["catid"].ToString(), out lCategoryId);
                    lQuery.QueryId = lQueryId;
                    lQuery.Name = lResponse.Data[i]["name"].ToString().Trim();
                    lQuery.Query = lResponse.Data[i]["qstr"].ToString().Trim();
                    lQuery.CategoryId = lCategoryId;
                    lRetVal.Add(lQuery);
                }
            }
            else
            {
                LastError = lResponse.Message;
            }
            return lRetVal;
        }
    }
}
