/*
 * Wraps remote calls for panel settings and IFS file operations on the partial CPrestoApi class.
 * Each method builds name/value collections, passes them to Send with an endpoint and HTTP verb,
 * and treats a response Status of "success" as success. On any other status, Response.Message is
 * copied into the shared LastError, which callers read after a false return or after GetPnlInfo.
 */
namespace Meldator.Api
{
    using System.Collections.Specialized;
    using System.Runtime.CompilerServices;
    using Microsoft.CSharp.RuntimeBinder;

    internal partial class CPrestoApi : CApiRequest
    {
        /// <summary>
        /// Each ref argument is overwritten only when its matching field in the response data is
        /// non-null, so the caller's prior values survive missing fields and failed requests.
        /// </summary>
        public void GetPnlInfo(CPageID Panel, ref CPanelWindowSettings WindowSettings, ref CPanelTableSettings TableSettings, ref string sScreenFields)
        {
            var Data = new NameValueCollection();
            Data.Add("key", Panel.sKey);
            Data.Add("sequence", Panel.sSequence);
            Data.Add("target", "GETPANELINFO");

            CApiResponse Response = Send("/paneloptions", "GET", Data, null, null, false);
            if (Response.Status == "success")
            {
                LastError = string.Empty;

                // A successful status with no data is still reported through LastError, though the
                // method returns nothing to signal it.
                if (Response.Data != null)
                {
                    if (Response.Data.tabledata != null)
                    {
                        // Response.Data is read dynamically, so a field of an unexpected type
                        // fails at this assignment at run time.
                        string sTableXml = Response.Data.tabledata;
                        TableSettings = CPanelTableSettings.FromXml(sTableXml);
                    }
                    if (Response.Data.windowdata != null)
                    {
                        string sWindowXml = Response.Data.windowdata;
                        WindowSettings = CPanelWindowSettings.FromXml(sWindowXml);
                    }
                    if (Response.Data.fielddata != null)
                    {
                        sScreenFields = Response.Data.fielddata;
                    }
                }
                else
                {
                    LastError = "Content is not returned";
                }
            }
            else
            {
                LastError = Response.Message;
            }
        }

        /// <summary>
        /// sFromDir and sToDir are sent under the same fromFile and toFile keys that RenameIfsFile
        /// uses; only the mode value differs.
        /// </summary>
        public bool CopyIfsFile(string sFromDir, string sToDir)
        {
            LastError = string.Empty;
            var Data = new NameValueCollection();
            Data.Add("mode", "copy");
            Data.Add("fromFile", sFromDir);
            Data.Add("toFile", sToDir);

            CApiResponse Response = Send("/ifsfiles", "PUT", Data, null, null, false);
            bool bSucceed = false;
            if (Response.Status == "success")
            {
                bSucceed = true;
            }
            else
            {
                LastError = Response.Message;
            }
            return bSucceed;
        }

        public bool RenameIfsFile(string sFromFile, string sToFile)
        {
            LastError = string.Empty;
            var Data = new NameValueCollection();
            Data.Add("mode", "rename");
            Data.Add("fromFile", sFromFile);
            Data.Add("toFile", sToFile);

            CApiResponse Response = Send("/ifsfiles", "PUT", Data, null, null, false);
            bool bSucceed = false;
            if (Response.Status == "success")
            {
                bSucceed = true;
            }
            else
            {
                LastError = Response.Message;
                bSucceed = false;
            }
            return bSucceed;
        }

        /// <summary>
        /// Unlike copy and rename, the request carries just the file key and relies on the DELETE
        /// verb to choose the operation.
        /// </summary>
        public bool DeleteIfsFile(string sFile)
        {
            LastError = string.Empty;
            var Data = new NameValueCollection();
            Data.Add("file", sFile);

            CApiResponse Response = Send("/ifsfiles", "DELETE", Data, null, null, false);
            bool bSucceed = false;
            if (Response.Status == "success")
            {
                bSucceed = true;
            }
            else
            {
                LastError = Response.Message;
                bSucceed = false;
            }
            return bSucceed;
        }

        /// <summary>
        /// Replace throws on a null sContent before any request is sent. CRLF pairs become LF, so
        /// "a\r\nb" is sent as "a\nb", while a lone "\r" is kept.
        /// </summary>
        public bool UpdateIfsFile(string sFile, string sContent, int nBackupCount = 0, int nCcsid = ENCODING_UTF8)
        {
            sContent = sContent.Replace("\r\n", "\n");
            var Query = new NameValueCollection();
            Query.Add("file", sFile);
            // Both numbers go as decimal strings; with the defaults, backupCount is "0" and ccsid
            // is ENCODING_UTF8 in text.
            Query.Add("backupCount", nBackupCount.ToString());
            Query.Add("ccsid", nCcsid.ToString());

            var Body = new NameValueCollection();
            Body.Add("content", sContent);

            // The request fields go in the second collection and the content in the third, while
            // the other calls pass only the first.
            CApiResponse Response = Send("/ifsfiles", "POST", null, Query, Body, false);
            bool bSucceed = false;
            if (Response.Status == "success")
            {
                LastError = string.Empty;
                bSucceed = true;
            }
            else
            {
                LastError = Response.Message;
                bSucceed = false;
            }

            return bSucceed;
        }
    }
}
