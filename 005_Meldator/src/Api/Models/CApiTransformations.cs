/*
 * Builds one transformation record from an API response, copying fields of the first data item
 * onto properties when the status is "success", or the response message into LastError otherwise.
 * LastError is empty after success, so callers can use it to tell the two cases apart.
 */
using Meldator.HelperClasses;

using System;
using System.Runtime.Remoting.Messaging;

namespace Meldator.Api.Models
{
    class CApiTransformations
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string Filename { get; set; }
        public string LastChanged { get; set; }
        public string Path { get; set; }
        public string Content { get; set; }

        private string m_sLastError;

        public string LastError => m_sLastError;

        public CApiTransformations(CApiResponse ApiResponse)
        {
            // Stays null when the response carries no data, so each field check below also tests
            // Data and leaves that property unset.
            dynamic Data = null;
            if (ApiResponse.Status == "success")
            {
                m_sLastError = string.Empty;
                if (ApiResponse.Data != null)
                {
                    Data = ApiResponse.Data[0];
                }
                if (Data != null && Data.id != null)
                {
                    // int.Parse throws if the id text is not a whole number.
                    Id = int.Parse(Data.id.ToString());
                }
                if (Data != null && Data.description_hex != null)
                {
                    Description = TextHelpers.HexToUtf8(Data.description_hex.ToString());
                }
                if (Data != null && Data.path != null)
                {
                    Path = Data.path.ToString();
                    // For "dir/sub/x.xml", iPos is 7 and Filename becomes "x.xml"; a path with no
                    // slash leaves Filename null.
                    int iPos = Path.LastIndexOf("/");
                    if (iPos >= 0)
                    {
                        Filename = Path.Substring(iPos + 1);
                    }
                }
                if (Data != null && Data.lastchanged != null)
                {
                    LastChanged = Data.lastchanged.ToString();
                }
                if (Data != null && Data.content != null)
                {
                    Content = Data.content.ToString();
                }
            }
            else
            {
                m_sLastError = ApiResponse.Message;
                // Content is empty, not null, on failure, while the other properties stay unset.
                Content = "";
            }
        }
    }
}
