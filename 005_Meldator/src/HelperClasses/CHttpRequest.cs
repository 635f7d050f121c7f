/*
 * Builds and sends an HTTP request through HttpWebRequest and wraps the reply in a CHttpResponse.
 * Callers set the URL, method, credentials and timeout, and add query, form and file values; these
 * accumulate across sends until Clear or ClearParameters is called. Send appends the escaped query
 * string to the URL, writes a multipart/form-data body for every method except GET and DELETE, and
 * then reads the reply. A reply with an error status still yields a response object, while a
 * failure with no reply returns null and puts the reason in LastError.
 */
using System.IO;
using System.Net;
using System.Collections.Specialized;
using System;

namespace Meldator.HelperClasses
{
    class CHttpRequest
    {
        private string m_sUrl;
        private string m_sMethod;
        private ICredentials m_Credentials;
        private NameValueCollection m_GetParameters;
        private NameValueCollection m_PostParameters;
        private NameValueCollection m_Files;
        private int m_nTimeoutInMilliseconds;
        /// <summary>
        /// Reset to empty at the start of each Send; holds the failure text whenever Send returns
        /// null.
        /// </summary>
        private string m_sLastError;

        public string LastError
        {
            get { return m_sLastError; }
        }

        public CHttpRequest()
        {
            Clear();
            // Set after Clear and not touched by it, so a later Clear keeps any timeout set
            // earlier.
            m_nTimeoutInMilliseconds = 300000; // 5 minutes default
        }

        public void SetTimeoutInMilliseconds(int nTimeoutInMilliseconds)
        {
            m_nTimeoutInMilliseconds = nTimeoutInMilliseconds;
        }

        public void SetUrl(string sUrl)
        {
            m_sUrl = sUrl;
        }

        public void SetMethod(string sMethod)
        {
            m_sMethod = sMethod;
        }

        public void SetCredentials(ICredentials Credentials)
        {
            m_Credentials = Credentials;
        }

        public void Clear()
        {
            m_sUrl = string.Empty;
            m_Credentials = null;
            // GET is the default method; Send compares the method without regard to case.
            m_sMethod = "GET";

            ClearParameters();
        }

        public void ClearParameters()
        {
            m_GetParameters = new NameValueCollection();
            m_PostParameters = new NameValueCollection();
            m_Files = new NameValueCollection();
        }

        public void AddGetParameter(string sName, string sValue)
        {
            // NameValueCollection keeps several values per name, so adding the same name twice
            // sends it twice.
            m_GetParameters.Add(sName, sValue);
        }

        public void AddGetParameters(NameValueCollection NewParameters)
        {
            if (NewParameters != null)
            {
                // Values for names that are already present are appended rather than replaced.
                m_GetParameters.Add(NewParameters);
            }
        }

        public void AddPostParameter(string sName, string sValue)
        {
            m_PostParameters.Add(sName, sValue);
        }

        public void AddPostParameters(NameValueCollection NewParameters)
        {
            if (NewParameters != null)
            {
                m_PostParameters.Add(NewParameters);
            }
        }

        public void AddFile(string sName, string sValue)
        {
            // The value is either a local file path or literal content; AddDataToRequest decides
            // which when the request is sent.
            m_Files.Add(sName, sValue);
        }

        public void AddFiles(NameValueCollection NewFiles)
        {
            if (NewFiles != null)
            {
                m_Files.Add(NewFiles);
            }
        }

        private string GetRequestUrl()
        {
            string sPath = m_sUrl;
            string sParameters = string.Empty;

            foreach (string sName in m_GetParameters)
            {
                // Each value of a repeated name becomes its own pair, and both names and values
                // are percent-escaped: a=1, a=2 and b="x y" give ?a=1&a=2&b=x%20y.
                foreach (string sVal in m_GetParameters.GetValues(sName))
                {
                    if (sParameters.Length > 0)
                    {
                        sParameters += "&";
                    }

                    sParameters += Uri.EscapeDataString(sName) + "=" + Uri.EscapeDataString(sVal);
                }
            }

            if (sParameters.Length > 0)
            {
                // With no parameters no ? is added, and the URL is returned unchanged.
                sPath += "?" + sParameters;
            }

            return sPath;
        }

        public CHttpResponse Send()
        {
            m_sLastError = "";

            // Create the request based on the url.
            HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(GetRequestUrl());
            Request.ReadWriteTimeout = m_nTimeoutInMilliseconds;
            Request.Timeout = m_nTimeoutInMilliseconds;
            // The single configured value applies to the connect, read/write and 100-continue
            // waits alike.
            Request.ContinueTimeout = m_nTimeoutInMilliseconds;

            // Set the credentials/authorization.
            if (m_Credentials != null)
            {
                Request.Credentials = m_Credentials;
            }

            // Send the method type.
            Request.Method = m_sMethod;

            // Return a response object.
            if (m_sMethod.ToUpper() != "GET" && m_sMethod.ToUpper() != "DELETE")
            {
                // Only a WebException, such as a failure to open the request stream, becomes a
                // null result here; other exceptions, for example from reading a local file, reach
                // the caller.
                try
                {
                    AddDataToRequest(ref Request);
                }
                catch (WebException ex)
                {
                    m_sLastError = GetWebExceptionMessage(ex);
                    return null;
                }
            }

            return GetResponse(Request);
        }

        private void AddDataToRequest(ref HttpWebRequest Request)
        {
            // Post parameters and files for multipart form data.
            string sHeaderFormat = "Content-Disposition: form-data; name=\"{0}\";\r\n\r\n{1}";
            // A form part is its header followed by the value, while a file part declares a
            // filename and an octet-stream content type before the raw bytes.
            string sFileHeaderFormat = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n";

            // Boundaries.
            string sBoundary = "----------------------------" + DateTime.Now.Ticks.ToString("x");
            // Every part is preceded by CRLF, two dashes and the boundary, and the trailer adds
            // two more dashes to close the body; the boundary is built from the current clock
            // ticks in hex.
            byte[] BoundaryBytes = System.Text.Encoding.UTF8.GetBytes("\r\n--" + sBoundary + "\r\n");
            byte[] TrailerBytes = System.Text.Encoding.UTF8.GetBytes("\r\n--" + sBoundary + "--\r\n");

            // Request.
            Request.ContentType = "multipart/form-data; boundary=" + sBoundary;
			Request.KeepAlive = true;

			// Get the request stream.
			Stream RequestStream = Request.GetRequestStream();

            // POST parameters.
            foreach (string sName in m_PostParameters)
            {
                // All form fields are written before any file parts.
                AddPostParameterValuesToStream(RequestStream, sName, sHeaderFormat, BoundaryBytes);
            }

            // Files.
            foreach (string sName in m_Files)
            {
                foreach (string sValue in m_Files.GetValues(sName))
                {
                    // Can the provided file be found?
                    bool bIsPath = sValue.IndexOfAny("<>\"|?*".ToCharArray()) < 0 && File.Exists(sValue);

                    // Build the file header - use the file path if found, otherwise the parameter name.
                    string sHeaderTemplate;
                    // A value counts as a path only if it contains none of the characters <>"|?*
                    // and names an existing file; the character check runs before File.Exists.
                    if (bIsPath)
                    {
                        // For a found file the whole value, including its directory, goes into the
                        // filename field.
                        sHeaderTemplate = string.Format(sFileHeaderFormat, sName, sValue);
                    }
                    else
                    {
                        // Otherwise the field name doubles as the filename, and the value itself
                        // is sent as the part's content.
                        sHeaderTemplate = string.Format(sFileHeaderFormat, sName, sName);
                    }

                    // Add the file boundary.
                    int nBytesRead = 0;
                    // File contents are copied in 2048-byte chunks rather than loaded whole.
                    byte[] FileDataBuffer = new byte[2048];
                    byte[] HeaderTemplateBuffer = System.Text.Encoding.UTF8.GetBytes(sHeaderTemplate);
                    RequestStream.Write(BoundaryBytes, 0, BoundaryBytes.Length);
                    RequestStream.Write(HeaderTemplateBuffer, 0, HeaderTemplateBuffer.Length);

                    if (bIsPath)
                    {
                        // The value provided points to an existing file - copy the local file to the request stream.
                        using (FileStream FS = new FileStream(sValue, FileMode.Open, FileAccess.Read))
                        {
                            // Read returns 0 at end of file, which ends the copy.
                            while ((nBytesRead = FS.Read(FileDataBuffer, 0, FileDataBuffer.Length)) != 0)
                            {
                                RequestStream.Write(FileDataBuffer, 0, nBytesRead);
                            }

                            FS.Close();
                        }
                    }
                    else
                    {                        
                        // Could not find the file - simply add the value as is.
                        byte[] FileNameBuffer = System.Text.Encoding.UTF8.GetBytes(sValue);                        
                        RequestStream.Write(FileNameBuffer, 0, FileNameBuffer.Length);
                    }
                }
            }

            // Add the close.
            RequestStream.Write(TrailerBytes, 0, TrailerBytes.Length);
            // Closing the stream completes the body before Send goes on to request the response.
            RequestStream.Close();
        }

        private void AddPostParameterValuesToStream(Stream RequestStream, string sParameterName, string sPostParmFormat, byte[] BoundaryBytes)
        {
            // Get the post parameter values for the name given.
            string[] sValues = m_PostParameters.GetValues(sParameterName);
            // GetValues returns null for a name that has no entry.
            if (sValues == null)
            {
                return;
            }

            // Add the parameters.
            foreach (string sVal in sValues)
            {
                // Each value of a repeated name is written as a separate part under the same name.
                byte[] PostParmBuffer = System.Text.Encoding.UTF8.GetBytes(string.Format(sPostParmFormat, sParameterName, sVal));
                RequestStream.Write(BoundaryBytes, 0, BoundaryBytes.Length);
                RequestStream.Write(PostParmBuffer, 0, PostParmBuffer.Length);
            }
        }

        private CHttpResponse GetResponse(HttpWebRequest Request)
        {
            CHttpResponse Response = null;

            try
            {
                Response = BuildResponse((HttpWebResponse)Request.GetResponse());
            }
            catch (WebException ex)
            {
                // HttpWebRequest throws for error statuses such as 404 or 500 but still attaches
                // the reply, so those cases become ordinary response objects carrying that status
                // code.
                if (ex.Response != null)
                {
                    // Server returned a response - build a response object for it.
                    using (WebResponse Response2 = ex.Response)
                    {
                        Response = BuildResponse((HttpWebResponse)Response2);
                    }                                        
                }
                else
                {
                    // A web exception was raised - build up the message and bubble it up.
                    m_sLastError = GetWebExceptionMessage(ex);                    
                }
            }

            // Null only when no reply arrived, in which case LastError says why.
            return Response;
        }

        private CHttpResponse BuildResponse(HttpWebResponse WebResponse)
        {
            CHttpResponse Response = null;

            // Read the response into a string.
            using (StreamReader ResponseReader = new StreamReader(WebResponse.GetResponseStream()))
            {
                Response = new CHttpResponse();
                // The whole body is read as text, and disposing the reader closes the response
                // stream.
                Response.Body = ResponseReader.ReadToEnd();
                Response.StatusCode = (int)WebResponse.StatusCode;
            }

            return Response;
        }

        private string GetWebExceptionMessage(WebException ex)
        {
            // Prefers the inner exception's message, then the exception's own message, then a
            // fixed text; the null-conditional operators let a null argument fall through to the
            // fixed text.
            return ex?.InnerException?.Message ?? ex?.Message ?? "No response from server.";
        }
    }
}
