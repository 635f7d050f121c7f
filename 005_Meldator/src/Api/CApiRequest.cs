/*
 * Sends HTTP requests to a server's API and turns each reply into a CApiResponse holding a status,
 * code, message and data. A caller first sets the base URL with SetPrestoUrl, and may also set
 * credentials and a timeout. Send then joins the base URL with a route and puts Parameters in the
 * query string for GET and DELETE, or in the body otherwise. It maps the HTTP status to a status
 * string and default message. Bodies are entity-decoded and parsed as JSON; when parsing fails,
 * the error is built from the HTML page text instead.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using Meldator.HelperClasses;
using Newtonsoft.Json;

namespace Meldator.Api
{
    class CApiRequest
    {
        /// <summary>
        /// Base URL ending in "api"; it is empty until SetPrestoUrl runs, so routes would otherwise
        /// be requested as bare paths.
        /// </summary>
        protected string m_sBaseUrl;
        protected string m_sTargetName;
        /// <summary>
        /// Converted to milliseconds in Send; the constructor sets it to 300.
        /// </summary>
        protected int m_nTimeoutInSeconds;
        /// <summary>
        /// Null until SetCredentials is called, and handed to every request as it stands.
        /// </summary>
        protected ICredentials m_Credentials;

        public CApiRequest()
        {
            m_sBaseUrl = string.Empty;
            m_nTimeoutInSeconds = 300;
        }

        public void SetTimeoutInSeconds(int nTimeoutInSeconds)
        {
            m_nTimeoutInSeconds = nTimeoutInSeconds;
        }

        public void SetCredentials(string sUsername, string sPassword, string sTargetName)
        {
            m_sTargetName = sTargetName;
            m_Credentials = new NetworkCredential(sUsername, sPassword);
        }

        public void SetPrestoUrl(string sPrestoUrl)
        {
            Uri Uri = new Uri(sPrestoUrl);

            m_sBaseUrl = Uri.Scheme + "://" + Uri.Host;
            if (Uri.Port.ToString().Length > 0)
            {
                m_sBaseUrl += ":" + Uri.Port.ToString();
            }
            m_sBaseUrl += Uri.LocalPath;

            int nPosition = m_sBaseUrl.LastIndexOf("presto");
            if (nPosition >= 0)
            {
                m_sBaseUrl = m_sBaseUrl.Substring(0, nPosition);
            }

            m_sBaseUrl += "api";
        }

        /// <summary>
        /// Turns named entities for braces, brackets, backslash and caret back into characters.
        /// ProcessResponse runs this before JSON parsing so that encoded JSON syntax parses. The
        /// replacements don't overlap, so their order doesn't matter.
        /// </summary>
        public static string DecodeSpecialCharacters(string sContents)
        {
            sContents = sContents.Replace("&lcub;", "{");
            sContents = sContents.Replace("&rcub;", "}");
            sContents = sContents.Replace("&lsqb;", "[");
            sContents = sContents.Replace("&rsqb;", "]");
            sContents = sContents.Replace("&bsol;", "\\");
            sContents = sContents.Replace("&Hat;", "^");
            return sContents;
        }

        public virtual CApiResponse Send(string sRoute, string sMethod, NameValueCollection Parameters = null, NameValueCollection PostParameters = null, NameValueCollection Files = null, bool bExpectFileContents = false)
        {
            CHttpRequest Request = new CHttpRequest();
            // The default of 300 seconds gives 300000 milliseconds.
            Request.SetTimeoutInMilliseconds(m_nTimeoutInSeconds * 1000);
            Request.SetMethod(sMethod);
            Request.SetUrl(GetRouteUrl(sRoute));
            Request.SetCredentials(m_Credentials);

            if (sMethod == "GET" || sMethod == "DELETE")
            {
                // GET and DELETE are the only functions that pass option parameters as get variables
                Request.AddGetParameters(Parameters);
            }
            else
            {
                Request.AddPostParameters(Parameters);
                Request.AddPostParameters(PostParameters);
                Request.AddFiles(Files);
            }

            CApiResponse ApiResponse = new CApiResponse();
            // A null response means the transport failed: the request's LastError becomes the
            // message, and Code keeps its default.
            CHttpResponse Response = Request.Send();
            if (Response != null)
            {
                if (Response.StatusCode == 200)
                {
                    ApiResponse = ProcessResponse(Response.Body, "success", "", bExpectFileContents);
                }
                else if (Response.StatusCode == 401)
                {
                    ApiResponse = ProcessResponse(Response.Body, "error", "FAILEDLOGIN", bExpectFileContents);
                }
                else if (Response.StatusCode == 413)
                {
                    // Unlike the other statuses, this skips decoding and JSON parsing and keeps
                    // the raw body as data.
                    ApiResponse = CreateApiResponse(Response.Body, "error", "Request body was larger than the server's limit. Please check your web server's configuration.", CApiResponse.ResponseCode.UPDATE_FAILED);
                }
                else if (Response.StatusCode == 500)
                {
                    ApiResponse = ProcessResponse(Response.Body, "error", "Internal Server Error", bExpectFileContents);
                }
                else
                {
                    ApiResponse = ProcessResponse(Response.Body, "error", "", bExpectFileContents);
                }
            }
            else
            {
                ApiResponse.Status = "error";
                ApiResponse.Data = "";
                ApiResponse.Message = Request.LastError;
            }

            return ApiResponse;
        }

        private CApiResponse ProcessResponse(string sBody, string sStatus, string sDefaultMessage = "", bool bExpectFileContents = false)
        {
            sBody = DecodeSpecialCharacters(sBody);

            // File downloads return the decoded body unparsed, but only on success; failed
            // downloads still go through JSON parsing.
            if (bExpectFileContents && sStatus == "success")
            {
                return CreateApiResponse(sBody, sStatus, sDefaultMessage, CApiResponse.ResponseCode.SUCCESS);
            }

            try
            {
                // An empty body gives null here, so the message falls back to the default, the
                // code to SUCCESS and the data to null, even for error statuses.
                dynamic JsonResult = JsonConvert.DeserializeObject(sBody);

                string sMessage = JsonResult?.message ?? sDefaultMessage;
                CApiResponse.ResponseCode Code = JsonResult?.code ?? CApiResponse.ResponseCode.SUCCESS;

                return CreateApiResponse(JsonResult?.data, sStatus, sMessage, Code);
            }
            catch (Exception)
            {
                // Any parse or conversion failure ends here, so even a 200 with a non-JSON body is
                // reported as an error.
                return ProcessError(sBody, sDefaultMessage);
            }
        }

        /// <summary>
        /// Message precedence is a non-empty override, then the inner text of the HTML body
        /// element, then the whole response text; the raw text is always kept as data.
        /// </summary>
        private CApiResponse ProcessError(string sReponseText, string sMessageOverride = "")
        {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(sReponseText);

            string nodeText = sReponseText;
            HtmlAgilityPack.HtmlNode node = doc.DocumentNode.SelectSingleNode("//body");
            if (!string.IsNullOrEmpty(sMessageOverride))
            {
                nodeText = sMessageOverride;
            }
            else if (node != null)
            {
                nodeText = node.InnerText;
            }

            return CreateApiResponse(sReponseText, "error", nodeText, CApiResponse.ResponseCode.UNSPECIFIED_ERROR);
        }

        private CApiResponse CreateApiResponse(object Data, string sStatus, string sMessage, CApiResponse.ResponseCode Code)
        {
            return new CApiResponse
            {
                Status = sStatus,
                Code = Code,
                Message = sMessage,
                Data = Data
            };
        }

        /// <summary>
        /// Plain concatenation, so sRoute should begin with "/" to follow "api".
        /// </summary>
        private string GetRouteUrl(string sRoute)
        {
            return m_sBaseUrl + sRoute;
        }
    }
}
