/*
 * Wraps the remote API's identifier, custom JavaScript, macro, IFS file, config and
 * change-management endpoints. Most methods fill NameValueCollection parameters, call the
 * inherited Send with a path and HTTP verb, and turn the CApiResponse into a plain result.
 * Failures come back as null, false or an UNKNOWN_ERROR status, with the server's message left in
 * the shared LastError. Some methods clear LastError first and others only on success, so read it
 * right after a failed call. Uploads convert line endings to "\n" before posting, and the panel
 * settings getters parse XML returned by GetPanelSettings.
 */
namespace Meldator.Api
{
    using System;
    using System.Collections.Specialized;
    using System.Web;
    using System.Web.Script.Serialization;

    internal partial class CPrestoApi : CApiRequest
    {
        /// <summary>
        /// Returns null on failure, with the server message in LastError. On success it returns the
        /// response data as text, or "*DONE" when the server sends no data.
        /// </summary>
        public string DeleteIdentifier(Identity Ident, string sIdentifierName)
        {
            NameValueCollection primaryParams = new NameValueCollection();

            primaryParams.Add("key", Ident.Id.sKey);
            primaryParams.Add("sequence", Ident.Id.sSequence);
            primaryParams.Add("name", sIdentifierName);

            // Reads and deletes put their values in the first parameter collection and pass null
            // for the other two. The final flag is true only for the GET calls in this class.
            CApiResponse result = Send("/identifiers", "DELETE", primaryParams, null, null, false);
            if ((result == null) || (result.Status != "success"))
            {
                // The null-conditional leaves LastError null when Send returned no response at
                // all.
                LastError = result?.Message;
                return null;
            }
           
            return (result.Status == "success" && result.Data != null) ? result.Data.ToString() : "*DONE";
        }

        /// <summary>
        /// PATCHes /customjs to link script nJsId to a panel key, screen sequence and type.
        /// LastError is set on failure but not cleared on success.
        /// </summary>
        public bool AttachJs(int nJsId, 
                             string sPanelKey, string sScreenSeq, string sType)
                                    
        {
            NameValueCollection primaryParams = new NameValueCollection();

            primaryParams.Add("id", nJsId.ToString());
            primaryParams.Add("key", sPanelKey);
            primaryParams.Add("seq", sScreenSeq);
            primaryParams.Add("type", sType);
            

            CApiResponse result = Send("/customjs", "PATCH", primaryParams, null, null, false);
            if ((result == null) || (result.Status != "success"))
            {
                LastError = result?.Message;
                return false;
            }
             
            return true;
        }

        /// <summary>
        /// Returns a CMacro holding the file name and returned text, or null. LastError then says
        /// whether the call failed or the content was missing.
        /// </summary>
        public CMacro GetMacro(string sFile)
        {
            LastError = string.Empty;

            //--- Header 
            NameValueCollection primaryParams = new NameValueCollection();

            primaryParams.Add("file", sFile);          
            CApiResponse response = Send("/macros", "GET", primaryParams, null, null, true);

            CMacro macro = null;
            if (response.Status == "success")
            {
                LastError = string.Empty;

                if (response.Data != null)
                {
                    // Only the content is read from the response, so the time passed is the fixed
                    // DateTime.MinValue.
                    macro = new CMacro(sFile, response.Data.ToString(), DateTime.MinValue);
                }
                else
                {
                    LastError = "Content is not returned";
                }
            }
            else
            {
                LastError = response.Message;
            }
 
            return macro;
        }


        public bool UpdateMacro(string sFile, string sContent, int nBackupCount = 0)
        {
            // Windows line breaks become "\n" so the uploaded text uses one form. For example,
            // "a\r\nb" becomes "a\nb", while a lone "\r" is kept.
            sContent = sContent.Replace("\r\n", "\n");

            NameValueCollection primaryParams = new NameValueCollection();

            primaryParams.Add("file", sFile);
            // nBackupCount is sent as its decimal string, "0" when the caller omits it.
            primaryParams.Add("backupCount", nBackupCount.ToString());

            NameValueCollection parameters = new NameValueCollection();
            parameters.Add("content", sContent);
            

            // POST calls pass the file fields in the second collection and the body content in the
            // third, leaving the first null.
            CApiResponse response = Send("/macros", "POST", null, primaryParams, parameters, false);

            bool bSuccess = false;
            if (response.Status == "success")
            {
                LastError = string.Empty;
                bSuccess = true;
            }
            else
            {
                LastError = response.Message;
                bSuccess = false;
            }

            return bSuccess;
        }

        /// <summary>
        /// Clears LastError, then DELETEs the named macro file. It returns true only when the
        /// response status is "success".
        /// </summary>
        public bool DeleteMacro(string sFile)
        {
            LastError = string.Empty;

            //--- Header 
            NameValueCollection primaryParams = new NameValueCollection();

            primaryParams.Add("file", sFile);
            CApiResponse response = Send("/macros", "DELETE", primaryParams, null, null, false);


            bool bSuccess = false;
            if (response.Status == "success")
            {
                bSuccess = true;
            }
            else
            { 
                LastError = response.Message;
                bSuccess = false;
            }
           
            return (bSuccess);
        }


        /// <summary>
        /// Posts the query text and deserialises the response data, read as JSON, into a
        /// ChangeManagementStatus. A failed or null response gives a new status whose eStatusCode
        /// is UNKNOWN_ERROR. A successful call leaves LastError unchanged.
        /// </summary>
        public ChangeManagementStatus ExecChgMng(string sQueryString)
        {
            ChangeManagementStatus Status = new ChangeManagementStatus();

            NameValueCollection postParams = new NameValueCollection();
            postParams.Add("query", sQueryString);

            CApiResponse result = Send("/changemanagement", "POST", null, null, postParams, false);


            if ((result != null) && (result.Status == "success"))
            {
                try
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    // If Data is null, ToString throws inside the try block, so that case also
                    // ends as UNKNOWN_ERROR with the exception message in LastError.
                    Status = serializer.Deserialize<ChangeManagementStatus>(result.Data.ToString());
                }
                catch (Exception exc)
                {
                    Status.eStatusCode = ChangeManagementStatusCode.UNKNOWN_ERROR;
                    LastError = exc.Message;
                }
            }
            else
            {
                Status.eStatusCode = ChangeManagementStatusCode.UNKNOWN_ERROR;
                LastError = result?.Message;
            }


            return Status;
        }

        /// <summary>
        /// Follows the same steps as GetMacro against /ifsfiles. The result is a CPrestoIfsFile
        /// tagged with m_sTargetName, or null when the call fails or the content is missing.
        /// </summary>
        public CPrestoIfsFile GetIfsFile(string sFile)
        {
            LastError = string.Empty;

            //--- Header 
            NameValueCollection primaryParams = new NameValueCollection();

            primaryParams.Add("file", sFile);
            CApiResponse response = Send("/ifsfiles", "GET", primaryParams, null, null, true);

            CPrestoIfsFile file = null;
            if (response.Status == "success")
            {
                LastError = string.Empty;

                if (response.Data != null)
                {
                    file = new CPrestoIfsFile(m_sTargetName, sFile)
                    {
                        Content = response.Data.ToString()
                    };
                }
                else
                {
                    LastError = "Content is not returned";
                }
            }
            else
            {
                LastError = response.Message;
            }

            return file;
        }


        /// <summary>
        /// Identical to GetIfsFile except that it reads from /configs.
        /// </summary>
        public CPrestoIfsFile GetConfig(string sFile)
        {
            LastError = string.Empty;
            
            //--- Header 
            NameValueCollection primaryParams = new NameValueCollection();

            primaryParams.Add("file", sFile);
            CApiResponse response = Send("/configs", "GET", primaryParams, null, null, true);

            CPrestoIfsFile file = null;
            if (response.Status == "success")
            {
                LastError = string.Empty;

                if (response.Data != null)
                {
                    file = new CPrestoIfsFile(m_sTargetName, sFile)
                    {
                        Content = response.Data.ToString()
                    };
                }
                else
                {
                    LastError = "Content is not returned";
                }
            }
            else
            {
                LastError = response.Message;
            } 

            return file;
        }

        /// <summary>
        /// Works like UpdateMacro, with the same line-ending conversion and parameter layout, but
        /// sends no backupCount.
        /// </summary>
        public bool UpdateConfig(string sFile, string sContent)
        {
            sContent = sContent.Replace("\r\n", "\n");

            NameValueCollection primaryParams = new NameValueCollection();

            primaryParams.Add("file", sFile);

            NameValueCollection parameters = new NameValueCollection();
            parameters.Add("content", sContent);
           
            CApiResponse response = Send("/configs", "POST", null, primaryParams, parameters, false);

            bool bSuccess = false;
            if (response.Status == "success")
            {
                LastError = string.Empty;
                bSuccess = true;
            }
            else
            {
                LastError = response.Message;
                bSuccess = false;
            }
 
            return bSuccess;
        }

        

        /// <summary>
        /// Asks GetPanelSettings for the "WINDOW" XML and parses it with
        /// CPanelWindowSettings.FromXml. It returns null when that XML is the empty string.
        /// </summary>
        public CPanelWindowSettings GetPanelWindowSettings(CPageID Page)
        {
            CPanelWindowSettings Settings = null;

            string sXml = GetPanelSettings(Page, "WINDOW");
            if (sXml != "")
            {
                Settings = CPanelWindowSettings.FromXml(sXml);
            }

            return Settings;
        }

        /// <summary>
        /// Works like GetPanelWindowSettings, but uses the "TABLE" section and
        /// CPanelTableSettings.FromXml.
        /// </summary>
        public CPanelTableSettings GetPanelTableSettings(CPageID Page)
        {
            CPanelTableSettings Settings = null;

            string sXml = GetPanelSettings(Page, "TABLE");
            if (sXml != "")
            {
                Settings = CPanelTableSettings.FromXml(sXml);
            }

            return Settings;
        }
    }
}
