/*
 * Serves one accepted TCP connection as a small HTTP/1.0 exchange. Process reads the request line,
 * then the headers, then splits the URL's query, all from the same raw stream. GET and OPTIONS go
 * back to the owning HttpServer's handlers, other methods get 501, and any exception gets 400.
 * Handlers answer through the Write methods and m_outputStream, after which Process flushes and
 * closes the client.
 */
using System;
using System.Net.Sockets;
using System.Collections;
using System.IO;

namespace PrestoStrPcCmd
{ 
    public class HttpProcessor 
    {
        public TcpClient m_client;
        public HttpServer m_server;

        private Stream m_inputStream;
        public StreamWriter m_outputStream;

        public string m_sHttpMethod;
        public string m_sHttpUrl;
        public string m_sHttpProtocol;

        public Hashtable m_hRequestParms = new Hashtable();
        public Hashtable m_hRequestHeaders = new Hashtable();
        /// <summary>
        /// Every Write method follows its status line with these headers; Connection: close is
        /// preset because the client is closed after one response.
        /// </summary>
        public Hashtable m_hResponseHeaders = new Hashtable();
        private ILogger m_Logger;

        public HttpProcessor(ILogger Logger, TcpClient client, HttpServer server)
        {
            m_Logger = Logger;
            m_client = client;
            m_server = server;
            
            // Set up default reponse headers
            m_hResponseHeaders.Add("Connection", "close");
        }

        /// <summary>
        /// Reads raw bytes up to a line feed, dropping every carriage return and turning each byte
        /// into one char, so "GET / HTTP/1.1\r\n" yields "GET / HTTP/1.1". At end of stream it
        /// returns what was read, "" if nothing, never null.
        /// </summary>
        private string StreamReadLine(Stream inputStream)
        {
            int next_char;
            string data = "";
            while (true)
            {
                next_char = inputStream.ReadByte();
                if (next_char == '\n')
                {
                    break;
                }

                if (next_char == '\r')
                {
                    continue;
                }

                if (next_char == -1)
                {
                    break;
                }

                data += Convert.ToChar(next_char);
            }

            return data;
        }

        /// <summary>
        /// Main method of this server. Reads an incoming request (request line, headers, 
        /// and query params); then processes the request.
        /// </summary>
        public void Process()
        {
            // We can't use a StreamReader for input, because it buffers up extra data on us 
            // inside it's "processed" view of the world, and we want the data raw after the 
            // headers
            m_inputStream = new BufferedStream(m_client.GetStream());

            m_outputStream = new StreamWriter(new BufferedStream(m_client.GetStream()));
            try
            {
                // Order matters: each step consumes the next lines of the stream, and
                // ParseQueryString needs m_sHttpUrl from ParseRequest.
                ParseRequest();
                ParseHeaders();
                ParseQueryString();

                if (m_sHttpMethod.Equals("GET"))
                {
                    m_Logger.Log("Process GET request");
                    HandleGETRequest();
                }
                else if (m_sHttpMethod.Equals("OPTIONS"))
                {
                    m_Logger.Log("Process OPTIONS request");
                    HandleOPTIONSRequest();
                }
                else
                {
                    m_Logger.Log("Unsupported method " + m_sHttpMethod);
                    WriteNotSupported();
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a malformed line or a repeated query key, ends in a 400
                // response.
                m_Logger.Log(e.Message);
                WriteBadRequest();
            }

            try
            {
                // Bring response to client
                m_outputStream.Flush();

                // Close client connection
                m_client.Close();
            }
            catch (Exception)
            {
                // Client may have closed itself before this logic had a chance 
                // to finish, but at this point that's okay because they WERE
                // able to get a response within their timeout.
            }

            m_inputStream = null;
            m_outputStream = null;
        }


        public void ParseRequest()
        {
            string sRequestLine = StreamReadLine(m_inputStream);
            string[] tokens = sRequestLine.Split(' ');
            // Exactly three space-separated tokens are required; an empty line gives one token and
            // a double space adds an empty one, so both are rejected.
            if (tokens.Length != 3)
            {
                throw new Exception("Invalid HTTP request");
            }

            // Uppercasing lets "get" match the GET branch in Process.
            m_sHttpMethod = tokens[0].ToUpper();
            m_sHttpUrl = tokens[1];
            m_sHttpProtocol = tokens[2];
        }

        public void ParseHeaders()
        {
            string sLine;
            while ((sLine = StreamReadLine(m_inputStream)) != null)
            {
                if (sLine.Equals(""))
                    break;

                int separator = sLine.IndexOf(':');
                if (separator == -1)
                {
                    throw new Exception("Invalid HTTP header: " + sLine);
                }

                String name = sLine.Substring(0, separator);
                // Only the first colon splits name from value, so "Host: localhost:8080" stores
                // "localhost:8080" under "Host"; a repeated name overwrites the earlier value.
                String value = sLine.Substring(separator + 1);
                value = value.TrimStart(' ');   // Strip off space after ':'
                m_hRequestHeaders[name] = value;
            }
        }

        private void ParseQueryString()
        {
            // Without '?' the whole URL is split, so "/" yields one key "/" with an empty value.
            string sParms = m_sHttpUrl;

            int pos = sParms.IndexOf("?");
            if (pos > -1) {
                sParms = sParms.Substring(pos + 1);
            }

            string[] allParms = sParms.Split('&');
            foreach (string sParm in allParms)
            {
                string[] sKeyVal = sParm.Split('=');
                if (sKeyVal.Length == 0) {
                    continue; // something's wrong, but we'll let this be for now
                }

                string sKey = sKeyVal[0].Trim(new Char[] { '?', ' ' }); ;
                string sVal = "";
                if (sKeyVal.Length > 1) {
                    // Only the text between the first and second '=' is kept and URL-decoded;
                    // "/run?cmd=a%20b&x" gives cmd = "a b" and x = "".
                    sVal = System.Net.WebUtility.UrlDecode(sKeyVal[1]).Trim();
                }

                // Add throws on a repeated key, which Process turns into 400.
                m_hRequestParms.Add(sKey, sVal);
            }
        }

        public void HandleGETRequest()
        {
            m_server.handleGETRequest(this);
        }

        public void HandleOPTIONSRequest()
        {
            m_server.handleOPTIONSRequest(this);
        }

        /// <summary>
        /// A handler writes any body to m_outputStream after this, since WriteHeaders has already
        /// ended the header block.
        /// </summary>
        public void WriteSuccess(string sContentType = "text/html")
        {
            m_outputStream.WriteLine("HTTP/1.0 200 OK");
            m_outputStream.WriteLine("Content-Type: " + sContentType);
            WriteHeaders();
        }

        public void WriteFailure()
        {
            m_outputStream.WriteLine("HTTP/1.0 404 File not found");
            WriteHeaders();
        }

        public void WriteBadRequest()
        {
            m_outputStream.WriteLine("HTTP/1.0 400 Bad Request");
            WriteHeaders();
        }

        public void WriteForbidden()
        {
            m_outputStream.WriteLine("HTTP/1.0 403 Forbidden");
            WriteHeaders();
        }

        public void WriteNotSupported()
        {
            m_outputStream.WriteLine("HTTP/1.0 501 Not Implemented");
            WriteHeaders();
        }

        public void WriteHeaders()
        {
            foreach (DictionaryEntry entry in m_hResponseHeaders)
            {
                m_outputStream.WriteLine(entry.Key + ": " + entry.Value);
            }

            m_outputStream.WriteLine("");
        }
    }
}
