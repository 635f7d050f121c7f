namespace Meldator.Api
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using Newtonsoft.Json;

    internal partial class CPrestoApi : CApiRequest
    {
        /// <summary>
        /// Reads the page's description, raw screen, customization ids and options. On failure the
        /// empty options of the page come back and LastError holds the server message.
        /// </summary>
        public PanelOptions GetPanelDetails(CPageID PageId)
        {
            PanelOptions Options = new PanelOptions(PageId);

            NameValueCollection Query = new NameValueCollection();
            Query.Add("key", PageId.sKey);
            Query.Add("sequence", PageId.sSequence);
            Query.Add("type", PageId.sType);
            Query.Add("target", "details");

            LastError = string.Empty;
            CApiResponse Response = Send("/screens", "GET", Query, null, null, false);
            if (Response.Status == "success")
            {
                if (Response.Data != null)
                {
                    JsonConvert.PopulateObject(Response.Data.ToString(), Options);
                }
            }
            else
            {
                LastError = Response.Message;
            }
            return Options;
        }

        /// <summary>
        /// The screen fields saved for the page, or empty text when none are stored.
        /// </summary>
        public string GetScreenFields(CPageID Panel)
        {
            return GetPanelSettings(Panel, "FIELDS");
        }

        public bool UpdateScreenFields(CPageID Panel, string sScreenFields)
        {
            NameValueCollection Query = new NameValueCollection();
            Query.Add("key", Panel.sKey);
            Query.Add("sequence", Panel.sSequence);
            Query.Add("type", Panel.sType);

            NameValueCollection Form = new NameValueCollection();
            Form.Add("fields", sScreenFields);

            LastError = string.Empty;
            CApiResponse Response = Send("/paneloptions", "PUT", null, Query, Form, false);
            if (Response.Status != "success")
            {
                LastError = Response.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Names of the files in an IFS folder; empty on failure, with the reason in LastError.
        /// </summary>
        public List<string> ListIfsDirectory(string sPath)
        {
            List<string> Files = new List<string>();

            NameValueCollection Query = new NameValueCollection();
            Query.Add("dir", sPath);

            LastError = string.Empty;
            CApiResponse Response = Send("/ifsfiles", "GET", Query, null, null, false);
            if (Response.Status == "success")
            {
                if (Response.Data != null)
                {
                    foreach (var File in Response.Data)
                    {
                        Files.Add(File.ToString());
                    }
                }
            }
            else
            {
                LastError = Response.Message;
            }
            return Files;
        }

        /// <summary>
        /// The stored macros with their change dates; empty on failure, with the reason in
        /// LastError.
        /// </summary>
        public List<MacroLink> ListMacros()
        {
            List<MacroLink> Macros = new List<MacroLink>();

            LastError = string.Empty;
            CApiResponse Response = Send("/macros", "GET", null, null, null, false);
            if (Response.Status == "success")
            {
                if (Response.Data != null)
                {
                    foreach (var Macro in Response.Data)
                    {
                        Macros.Add(new MacroLink(Macro["NAME"].ToString(), ChangeDate(Macro["CHGDATE"].ToString())));
                    }
                }
            }
            else
            {
                LastError = Response.Message;
            }
            return Macros;
        }
    }
}
