/*
 * A WebClient subclass that can present one client certificate and that accepts a server
 * certificate only when TLS validation reports no errors. The certificate lives in a static field,
 * so all instances share it. SetCertificate loads it from a file with a password and
 * ClearCertificate drops it, and each request built afterwards uses whatever is stored at that
 * moment.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Meldator.HelperClasses
{
    class CPrestoWebClient : WebClient
    {
        static X509Certificate2 m_Certificate = null;

        /// <summary>
        /// Returns false and puts the exception message in sError when the file or password cannot
        /// be loaded; in that case the assignment never runs, so any certificate stored earlier
        /// stays in place.
        /// </summary>
        public static bool SetCertificate(string sCertificateFile, string sPassword, ref string sError)
        {
            try
            {
                m_Certificate = new X509Certificate2(sCertificateFile, sPassword);
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                sError = ex.Message;
                return false;
            }
            return true;


        }
        public static void ClearCertificate()
        {
            m_Certificate = null;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var objWebRequest = ((HttpWebRequest)base.GetWebRequest(address));

            // Set per request, so the server is accepted only when there are no SSL policy errors.
            objWebRequest.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;

            // The stored certificate is attached only when the request's authentication level asks
            // for mutual authentication; otherwise it is not sent even when one is loaded.
            if (objWebRequest.AuthenticationLevel == System.Net.Security.AuthenticationLevel.MutualAuthRequired ||
                objWebRequest.AuthenticationLevel == System.Net.Security.AuthenticationLevel.MutualAuthRequested)
            {
                if (m_Certificate != null)
                {
                    objWebRequest.ClientCertificates.Add(m_Certificate);
                }
            }

            objWebRequest.Accept = "*/*";

            return objWebRequest;
        }

    }
}
