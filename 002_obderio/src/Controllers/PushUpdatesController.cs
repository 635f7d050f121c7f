/*
 * Pushes session updates to a browser over a WebSocket, while the Updates action answers every
 * request with HTTP 501. ProcessPushEvents runs one connection. A background loop reads client
 * frames only to notice closing. The main loop subscribes to the session's push-updates queue and
 * sends each update's Type as a text message until the client closes, the queue completes or a
 * receive fails. One cancellation token source is shared by both loops and every send.
 */
#region

using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using System.Web.WebSockets;
using obderio.Web;

#endregion

namespace obderio.Controllers
{
    /// <summary>
    /// Read-only session state keeps these requests from taking ASP.NET's exclusive session lock,
    /// so they can run beside page requests of the same session.
    /// </summary>
    [SessionState(SessionStateBehavior.ReadOnly)]
    public class PushUpdatesController : Controller
    {
        #region Constructor

        public PushUpdatesController(ISessionProvider sessionProvider)
        {
            SessionProvider = sessionProvider;
        }

        #endregion Constructor

        #region Action-methods

        public Task Updates(CancellationToken cancellationToken)
        {
            // The WebSocket protocol has been disabled until we are confident it no longer
            // breaks things.
            throw new HttpException(501, "WebSockets not supported.");
        }

        #endregion Action-methods

        #region Private methods

        private static async Task WebSocketReceiveAsync(
            WebSocket webSocket,
            CancellationToken cancellationToken)
        {
            // Incoming data is discarded. The 1024-byte buffer only takes frames until the socket
            // leaves the Open state, which ends the task.
            var receiveSegment = new ArraySegment<byte>(new byte[1024]);

            while (webSocket.State == WebSocketState.Open)
            {
                // Wait for close request.
                await webSocket.ReceiveAsync(receiveSegment, cancellationToken)
                    .ConfigureAwait(false);
            }
        }

        private static async Task ProcessPushEvents(
            AspNetWebSocketContext context,
            ISessionProvider sessionProvider,
            string sessionID)
        {
            var cancellationTokenSource = new CancellationTokenSource();
            var webSocket = context.WebSocket;

            // This task completes when the client closes the socket, which lets the loop below see
            // the disconnect.
            var receiveTask = Task.Run(async () =>
            {
                await WebSocketReceiveAsync(webSocket, cancellationTokenSource.Token)
                    .ConfigureAwait(false);
            });

            try
            {
                // A missing or destroyed session gets one text message naming the ID before the
                // method returns.
                if (!sessionProvider.TryGetSessionInfo(sessionID, out var sessionInformation) ||
                    sessionInformation.Destroyed)
                {
                    await webSocket.SendMessageAsync(
                        "data: Session not found for SessionID: " + sessionID + ".\n\n",
                        cancellationTokenSource.Token).ConfigureAwait(false);
                    return;
                }

                // The handle from BeginReceivingUpdates is disposed once the loop exits, whichever
                // way it exits.
                using (sessionInformation.Session.PushUpdatesQueue.BeginReceivingUpdates(
                    out var receiveBlock))
                {
                    do
                    {
                        var updateTask = receiveBlock.ReceiveAsync(
                            cancellationTokenSource.Token);

                        // Waits on the client closing, the next update or the queue completing.
                        // Only the first of these to finish decides this pass.
                        var firstCompletedTask = await Task.WhenAny(
                            receiveTask,
                            updateTask,
                            receiveBlock.Completion).ConfigureAwait(false);

                        if (firstCompletedTask == receiveTask)
                            break;

                        if (firstCompletedTask == receiveBlock.Completion)
                        {
                            // If the web-socket is still open (ie: a timeout happened in
                            // the session not the web-socket) then exit gracefully.
                            if (webSocket.State != WebSocketState.Open)
                                break;

                            // Send a last message to the client and gracefully close the
                            // WebSocket connection.
                            await webSocket.SendMessageAsync("Closed",
                                cancellationTokenSource.Token).ConfigureAwait(false);

                            await webSocket.CloseAsync(
                                WebSocketCloseStatus.NormalClosure,
                                "Closed",
                                cancellationTokenSource.Token).ConfigureAwait(false);

                            break;
                        }

                        // A faulted or canceled receive ends the loop, because reading Result on
                        // it would throw.
                        if (updateTask.Status != TaskStatus.RanToCompletion)
                            break;

                        var update = updateTask.Result;

                        await webSocket.SendMessageAsync(
                            $"{update.Type}",
                            cancellationTokenSource.Token).ConfigureAwait(false);
                    } while (!receiveBlock.Completion.IsCompleted);
                }

                // Cancelling stops the pending ReceiveAsync in the background receive loop.
                cancellationTokenSource.Cancel();
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
            }
        }

        #endregion Private methods

        public ISessionProvider SessionProvider { get; }
    }

    public static class WebSocketExtensions
    {
        /// <summary>
        /// Encodes the string as UTF-8 and sends it as one complete text frame. For example, Closed
        /// becomes 6 bytes.
        /// </summary>
        public static async Task SendMessageAsync(
            this WebSocket webSocket,
            string message,
            CancellationToken cancellationToken)
        {
            var encoded = Encoding.UTF8.GetBytes(message);
            var buffer = new ArraySegment<byte>(encoded);

            await webSocket.SendAsync(
                buffer,
                WebSocketMessageType.Text,
                true,
                cancellationToken).ConfigureAwait(false);
        }
    }
}
