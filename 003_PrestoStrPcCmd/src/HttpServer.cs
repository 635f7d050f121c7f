/*
 * Abstract base for a loopback-only HTTP listener whose subclasses supply the GET, OPTIONS and
 * listen-error handlers. Listen starts a TcpListener and one asynchronous accept; each accept
 * callback queues the next accept before handing its client to an HttpProcessor. Stop closes the
 * socket, so the pending accept ends with ObjectDisposedException and the chain stops.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;

namespace PrestoStrPcCmd
{
    public abstract class HttpServer
    {
        private TcpListener m_listener;
        protected ILogger m_Logger;

        public abstract void handleGETRequest(HttpProcessor p);
        public abstract void handleOPTIONSRequest(HttpProcessor p);
        public abstract void handleListenError(SocketException ex);
        private ManualResetEvent m_tcpClientConnected = new ManualResetEvent(false);

        public HttpServer(ILogger Logger)
        {
            m_Logger = Logger;
        }

        public void Listen(int nPort)
        {
            m_Logger.Log(String.Format("start listening on port {0}", nPort));

            try
            {
                // Binding to IPAddress.Loopback accepts connections from this machine only.
                m_listener = new TcpListener(IPAddress.Loopback, nPort);
                m_listener.Start();
                StartAccept();
            }
            catch (SocketException e)
            {
                // A SocketException from creating or starting the listener, such as a port already
                // in use, goes to the subclass instead of propagating.
                handleListenError(e);
            }
        }

        public void Stop()
        {
            if (m_listener != null) {
                m_Logger.Log("stop listening");
                m_listener.Server.Close();
            }
        }

        protected void StartAccept()
        {
            m_listener.BeginAcceptTcpClient(new AsyncCallback(DoBeginAcceptTcpClient), m_listener);
        }

        protected void DoBeginAcceptTcpClient(System.IAsyncResult asyncResult)
        {
            // Get the listener that handles the client request. 
            TcpListener listener = (TcpListener)asyncResult.AsyncState;

            // End the operation and keep accepting further connections.
            TcpClient client;

            try {
                client = listener.EndAcceptTcpClient(asyncResult);
                // The next accept starts before this client is processed, so a slow request does
                // not hold up new connections.
                StartAccept();
            } catch (SocketException e) {
                m_Logger.Log("Error accepting TCP connection: " + e.Message);
                try {
                    StartAccept();
                } catch (ObjectDisposedException) {
                    m_Logger.Log("Socket closed, listen cancelled");
                }
                // After a failed accept the callback returns without a client; listening continues
                // unless restarting meets a closed socket.
                return;
            } catch (ObjectDisposedException) {
                m_Logger.Log("Socket closed, listen cancelled");
                return;
            }

            // Process the connection here.
            HttpProcessor httpProc = new HttpProcessor(m_Logger, client, this);
            httpProc.Process();
        }
    }
}
