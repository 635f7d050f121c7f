// Replaces the embeddable web server library (see Server.cs): one request and its answer, read and
// written from the web app's application domain.
using System;
using System.IO;
using System.Linq;
using System.Net;

namespace CassiniDev
{
    public class Connection : MarshalByRefObject
    {
        private readonly HttpListenerContext m_Context;

        public Connection(HttpListenerContext context)
        {
            m_Context = context;
        }

        public string HttpMethod => m_Context.Request.HttpMethod;

        public string RawUrl => m_Context.Request.RawUrl;

        public string HttpVersion => "HTTP/" + m_Context.Request.ProtocolVersion;

        public string LocalAddress => m_Context.Request.LocalEndPoint.Address.ToString();

        public int LocalPort => m_Context.Request.LocalEndPoint.Port;

        public string RemoteAddress => m_Context.Request.RemoteEndPoint.Address.ToString();

        public int RemotePort => m_Context.Request.RemoteEndPoint.Port;

        public string[][] GetHeaders()
        {
            var headers = m_Context.Request.Headers;
            return headers.AllKeys.Select(name => new[] { name, headers[name] }).ToArray();
        }

        public byte[] ReadBody()
        {
            using (var body = new MemoryStream())
            {
                m_Context.Request.InputStream.CopyTo(body);
                return body.ToArray();
            }
        }

        /// <summary>
        /// Sends the status, the headers and the body, and ends the request.
        /// </summary>
        public void Respond(int status, string description, string[][] headers, byte[] body)
        {
            var response = m_Context.Response;
            try
            {
                response.StatusCode = status;
                response.StatusDescription = description;
                foreach (var header in headers)
                {
                    switch (header[0].ToLowerInvariant())
                    {
                        case "content-length":
                        case "transfer-encoding":
                        case "connection":
                        case "keep-alive":
                            break;
                        case "content-type":
                            response.ContentType = header[1];
                            break;
                        default:
                            response.Headers.Add(header[0], header[1]);
                            break;
                    }
                }
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            finally
            {
                response.Close();
            }
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
