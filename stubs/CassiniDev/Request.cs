// Replaces the embeddable web server library (see Server.cs): the ASP.NET worker request over one
// connection; the answer is gathered and sent when the request ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

namespace CassiniDev
{
    public class Request : HttpWorkerRequest
    {
        private readonly Connection m_Connection;
        private readonly string m_AppVirtualPath;
        private readonly string m_AppPhysicalPath;
        private readonly string m_RawUrl;
        private readonly string m_Path;
        private readonly string m_Query;
        private readonly string[][] m_Headers;
        private readonly byte[] m_Body;
        private readonly List<string[]> m_ResponseHeaders = new List<string[]>();
        private readonly MemoryStream m_ResponseBody = new MemoryStream();
        private int m_Status = 200;
        private string m_StatusDescription = "OK";
        private bool m_Ended;

        public Request(Connection connection, string appVirtualPath, string appPhysicalPath)
        {
            m_Connection = connection;
            m_AppVirtualPath = appVirtualPath;
            m_AppPhysicalPath = appPhysicalPath;
            m_RawUrl = connection.RawUrl;
            var queryStart = m_RawUrl.IndexOf('?');
            m_Path = Uri.UnescapeDataString(queryStart < 0 ? m_RawUrl : m_RawUrl.Substring(0, queryStart));
            m_Query = queryStart < 0 ? string.Empty : m_RawUrl.Substring(queryStart + 1);
            m_Headers = connection.GetHeaders();
            m_Body = connection.ReadBody();
        }

        public override string GetUriPath() => m_Path;
        public override string GetQueryString() => m_Query;
        public override string GetRawUrl() => m_RawUrl;
        public override string GetHttpVerbName() => m_Connection.HttpMethod;
        public override string GetHttpVersion() => m_Connection.HttpVersion;
        public override string GetRemoteAddress() => m_Connection.RemoteAddress;
        public override int GetRemotePort() => m_Connection.RemotePort;
        public override string GetLocalAddress() => m_Connection.LocalAddress;
        public override int GetLocalPort() => m_Connection.LocalPort;
        public override string GetServerName() => GetKnownRequestHeader(HeaderHost)?.Split(':')[0] ?? GetLocalAddress();
        public override string GetAppPath() => m_AppVirtualPath;
        public override string GetAppPathTranslated() => m_AppPhysicalPath;
        public override string GetFilePath() => m_Path;
        public override string GetFilePathTranslated() => MapPath(m_Path);
        /// <summary>
        /// Path info is always empty in this stub; the library splits any path after the file name
        /// off into path info.
        /// </summary>
        public override string GetPathInfo() => string.Empty;

        public override string MapPath(string virtualPath)
        {
            var relative = virtualPath ?? string.Empty;
            if (relative.StartsWith(m_AppVirtualPath, StringComparison.OrdinalIgnoreCase))
                relative = relative.Substring(m_AppVirtualPath.Length);
            return Path.Combine(m_AppPhysicalPath, relative.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }

        public override string GetKnownRequestHeader(int index) => GetUnknownRequestHeader(GetKnownRequestHeaderName(index));

        public override string GetUnknownRequestHeader(string name)
        {
            return m_Headers.FirstOrDefault(header => string.Equals(header[0], name, StringComparison.OrdinalIgnoreCase))?[1];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            return m_Headers.Where(header => GetKnownRequestHeaderIndex(header[0]) < 0).ToArray();
        }

        public override byte[] GetPreloadedEntityBody() => m_Body;
        public override bool IsEntireEntityBodyIsPreloaded() => true;
        public override int GetTotalEntityBodyLength() => m_Body.Length;
        public override int GetPreloadedEntityBodyLength() => m_Body.Length;
        /// <summary>
        /// Always 0 because the whole body is read up front in the constructor; the library reads
        /// the remaining body bytes from the connection here.
        /// </summary>
        public override int ReadEntityBody(byte[] buffer, int size) => 0;

        public override void SendStatus(int statusCode, string statusDescription)
        {
            m_Status = statusCode;
            m_StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            m_ResponseHeaders.Add(new[] { name, value });
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            m_ResponseBody.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename))
            {
                file.Seek(offset, SeekOrigin.Begin);
                var data = new byte[length < 0 ? file.Length - offset : length];
                var read = file.Read(data, 0, data.Length);
                m_ResponseBody.Write(data, 0, read);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            // This stub does not support handles; the library sends the file behind the handle.
            throw new NotSupportedException("Files are sent by name.");
        }

        public override void FlushResponse(bool finalFlush)
        {
            // Only the final flush sends anything; the library writes each flush to the connection
            // as it comes.
            if (finalFlush)
                EndOfRequest();
        }

        public override void CloseConnection()
        {
            // The runtime ends a request it could not start (an error page) this way.
            EndOfRequest();
        }

        public override void EndOfRequest()
        {
            if (m_Ended)
                return;
            m_Ended = true;
            m_Connection.Respond(m_Status, m_StatusDescription, m_ResponseHeaders.ToArray(), m_ResponseBody.ToArray());
        }
    }
}
