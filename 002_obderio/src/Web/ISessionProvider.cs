/*
 * Registry of live sessions keyed by session ID. It finds or creates parent and child sessions,
 * reports their state, disposes them and records the client's host for each request.
 */
#region

using System.Collections.Generic;
using System.Web;
using ixrinia.Recognition;

#endregion

namespace obderio.Web
{
    public interface ISessionProvider
    {
        /// <summary>
        /// ErrorController scans these values, and PushUpdatesController looks one up by ID through
        /// TryGetSessionInfo.
        /// </summary>
        IDictionary<string, SessionInformation> Sessions { get; }
        bool TryGetChildSession(HttpContextBase context, string name, out IHttpSession session);
        bool TryGetSession(HttpContextBase context, SessionOptions options, out IHttpSession session);

        bool TryGetSession(HttpContextBase context, ClientType clientType, SessionOptions options,
            out IHttpSession session);

        bool TryGetSessionInfo(string sessionID, out SessionInformation sessionInformation);

        bool IsSessionMarkedForDestruction(string sessionID);
        bool IsSessionActive(string sessionID);

        bool TryDisposeSession(string sessionID);
        /// <summary>
        /// SessionController calls this before it abandons the ASP.NET session, while KillSession
        /// uses TryDisposeSession.
        /// </summary>
        void ForceDisposeSession(string sessionID);

        bool DisposeSession(string sessionID, bool force);

        void DisposeChildSession(string sessionID, string name);
        void SessionBeginRequest(string sessionID);
        void SessionEndRequest(string sessionID);
        void UpdateSessionInfo(string sessionID, string userHostName, string userHostAddress);
        void RemoveSession(string sessoinId);
    }
}
