/*
 * Coordinates a session's worker thread with incoming requests. It starts a thread and waits,
 * passes input through WaitForInput and SyncInput, and tracks the active handler and request
 * client.
 */
#region

using System;
using System.Threading;

#endregion

namespace obderio.Web
{
    public interface ISessionRequestStateManager : IDisposable
    {
        bool WaitForResult { get; set; }
        ISessionRequestHandler ActiveHandler { get; set; }
        RequestClient RequestClient { get; set; }

        bool WaitForInputAllowed { get; }

        void StartThreadAndWait(ParameterizedThreadStart threadStart, object state);

        SessionInput WaitForInput();
        void SyncInput(SessionInput input);
    }
}
