/*
 * Creates, updates and deletes stored SQL query records through the /sqlqueries endpoint, sending
 * each record's fields as name-value pairs through Send. Each method clears LastError first,
 * returns false and copies the response message into LastError when the response status is
 * "error", and otherwise returns true. Adding also writes the id returned by the server back onto
 * the query object.
 */
using System.Collections.Specialized;

namespace Meldator.Api
{
    internal partial class CPrestoApi : CApiRequest
    {
        /// <summary>
        /// Holds only the message of the most recent failed call, because every method resets it on
        /// entry.
        /// </summary>
        public string LastError = string.Empty;

        #region Sql data endpoint -------------
        public bool AddSqlQuery(CDynamicSqlQuery DynamicSqlQuery)
        {
            LastError = string.Empty;

            // Prepare name-value pair collection
            var nvparams = new NameValueCollection();
            nvparams.Add("name", DynamicSqlQuery.Name);
            nvparams.Add("qstr", DynamicSqlQuery.Query);
            nvparams.Add("catid", DynamicSqlQuery.CategoryId.ToString());

            // Send API request
            var response = Send("/sqlqueries", "POST", null, nvparams, null, false);
            // Only a status of exactly "error" counts as failure; any other status is treated as
            // success.
            if (response.Status == "error")
            {
                LastError = response.Message;
                return false;
            }

            // Read data can be parsed into JSON dynmic object 
            int id = 0;
            // If qstr_id cannot be parsed, id stays 0, so QueryId becomes 0 while the method still
            // returns true.
            int.TryParse((response.Data as dynamic)["qstr_id"].ToString(), out id);
            DynamicSqlQuery.QueryId = id;

            return true;
        }

        public bool UpdateSqlQuery(CDynamicSqlQuery DynamicSqlQuery)
        {
            LastError = string.Empty;

            // Prepare name-value pair collection
            var nvparams = new NameValueCollection();
            // The record to change is identified by qstr_id, so QueryId must already be set, for
            // example by AddSqlQuery.
            nvparams.Add("qstr_id", DynamicSqlQuery.QueryId.ToString());
            nvparams.Add("name", DynamicSqlQuery.Name);
            nvparams.Add("qstr", DynamicSqlQuery.Query);
            nvparams.Add("catid", DynamicSqlQuery.CategoryId.ToString());

            // Send API request
            var response = Send("/sqlqueries", "PATCH", null, nvparams, null, false);
            if (response.Status == "error")
            {
                LastError = response.Message;
                return false;
            }

            return true;
        }

        public bool DeleteSqlQuery(CDynamicSqlQuery DynamicSqlQuery)
        {
            LastError = string.Empty;

            // Prepare name-value pair collection
            var nvparams = new NameValueCollection();
            nvparams.Add("qstr_id", DynamicSqlQuery.QueryId.ToString());

            // Send API request with parameters in DELETE method
            var response = Send("/sqlqueries", "DELETE", nvparams, null, null, false);
            if (response.Status == "error")
            {
                LastError = response.Message;
                return false;
            }

            return true;
        }
        #endregion
    }
}
