/*
 * Patches a panel's description at /screens, naming the panel by key and sequence in the query,
 * and returns whether the server answered "success".
 */
using System.Collections.Specialized;

namespace Meldator.Api
{
    internal partial class CPrestoApi:CApiRequest
    {
        
        public bool UpdatePanelDescription(string sKey, string sSequence,string sDescription)
        {
            // Cleared so that a message from an earlier failed call doesn't survive a success.
            LastError = string.Empty;

            NameValueCollection query = new NameValueCollection();
            query.Add("key", sKey);
            query.Add("sequence", sSequence);
            
            NameValueCollection body = new NameValueCollection();
            body.Add("description", sDescription);



            CApiResponse response = Send("/screens", "PATCH",null, query, body,false);


            bool status = false;
            // Any other status, even one differing only in letter case, counts as failure.
            if (response.Status == "success")
                status = true;
            else{
                this.LastError = response.Message;
                status = false;
            }
           
            
            return status;
        }
    }
}
