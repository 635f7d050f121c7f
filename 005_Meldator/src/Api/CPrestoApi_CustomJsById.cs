/*
 * Fetches one custom JS entry by its numeric id with a GET request to the customjs endpoint,
 * passing the id as a query value, and returns the response data as text.
 */
using System.Collections.Specialized;
using System.Web;
using System.Security.Cryptography;


namespace Meldator.Api
{
    partial class CPrestoApi : CApiRequest
    {
        /// <summary>
        /// 根据ID检索自定义JS
        /// </summary>
        /// <param name="nId"></param>
        /// <returns></returns>
        public string GetCustomJsById(int nId)
        {
            NameValueCollection collection = new NameValueCollection();
            collection.Add("id", nId.ToString());
            CApiResponse oResponse = this.Send("/customjs", "GET", collection,null,null,true);
            // A response with null Data yields an empty string, so callers never receive null from
            // this method.
            return oResponse.Data == null ? "" : oResponse.Data.ToString();
        }
    }
}
