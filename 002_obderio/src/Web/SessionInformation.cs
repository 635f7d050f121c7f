/*
 * Tracks one owned HTTP session with its client's host details, access times and caption, and
 * tears it down around in-flight requests. BeginRequest and EndRequest mark the session active; a
 * non-forced Dispose during a request only marks it, and EndRequest then finishes the teardown.
 * Teardown disposes named child sessions and the owned session, then releases shared resources; a
 * session that consumes the license count is added to the session monitor on creation and removed
 * on teardown.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Autofac.Features.OwnedInstances;
using ixrinia.Recognition;

namespace obderio.Web {
    public class SessionInformation {
        private ISharedSessionResourceManager SharedResourceManager { get; }
        private ISessionMonitor SessionMonitor { get; }


        private object Lock { get; } = new object();
        private Owned<IHttpSession> OwnedSession { get; }
        private ConcurrentDictionary<string, Owned<IHttpSession>> ChildSessions { get; } = new ConcurrentDictionary<string, Owned<IHttpSession>>();

        public ClientType ClientType { get; }

        public string HostName { get; private set; }

        public string HostIpAddress { get; private set; }

        public DateTime FirstAccess { get; }

        public DateTime LastAccess { get; private set; }

        public string Caption { get; private set; }

        public IHttpSession Session { get; private set; }

        public bool IsActive { get; private set; }


        private bool m_MarkedForDestruction;
        /// <summary>
        /// The setter takes the lock; Dispose sets it while already holding that lock, which works
        /// because Monitor locks are re-entrant.
        /// </summary>
        public bool MarkedForDestruction {
            get {
                return m_MarkedForDestruction;
            }
            private set {
                lock (Lock) {
                    m_MarkedForDestruction = value;
                }
            }
        }


        public SessionInformation(ISharedSessionResourceManager sharedResourceManager, ISessionMonitor sessionMonitor, Owned<IHttpSession> ownedSession) {
            OwnedSession = ownedSession;
            Session = ownedSession.Value;
            ClientType = ownedSession.Value.ClientType;

            SharedResourceManager = sharedResourceManager;
            SessionMonitor = sessionMonitor;

            FirstAccess = DateTime.Now;

            if (Session.IsLicenseSessionCountConsumer) {
                SessionMonitor.AddThinClientSession();
            }
        }


        public void Update(string userHostName, string userHostAddress) {
            lock (Lock) {

                HostName = userHostName;
                HostIpAddress = userHostAddress;

                LastAccess = DateTime.Now;

                // Session is null after teardown, so the caption falls back to an empty string.
                Caption = Session?.Title ?? string.Empty;
            }
        }


        public void BeginRequest() {
            lock (Lock) {
                IsActive = true;
            }
        }


        public void EndRequest() {
            lock (Lock) {
                IsActive = false;
            }

            // Finishes a teardown that Dispose deferred while this request ran.
            if (MarkedForDestruction) {
                Dispose(false);
            }
        }


        public Owned<IHttpSession> GetOrAddChildSession(string name, Func<string, Owned<IHttpSession>> valueFactory) {
            // Under contention the factory can run more than once, but only one result is stored
            // and returned for the name.
            return ChildSessions.GetOrAdd(name, valueFactory);
        }


        public void DisposeChildSession(string name) {
            Owned<IHttpSession> childSession;

            if (ChildSessions.TryRemove(name, out childSession)) {
                childSession.Dispose();
            }
        }


        /// <summary>
        /// Returns false when teardown is deferred: without force it marks the session and backs
        /// off if a request is active. Nulling Session under the lock lets a single caller do the
        /// teardown; later calls see null and return true.
        /// </summary>
        public bool Dispose(bool force = false) {
            var session = default(IHttpSession);
            
            lock (Lock) {
                if (!force) {
                    MarkedForDestruction = true;
                    if (IsActive) {
                        return false;
                    }
                }

                session = Session;
                Session = null;
            }

            if (session == null) {
                return true;
            }

            // Read before the owned session is disposed so they can still be released afterwards.
            var resources = session.Resources;
            var sessionId = session.SessionID;

            try {
                if (session.IsLicenseSessionCountConsumer) {
                    SessionMonitor.RemoveThinClientSession();
                }

                var childSessions = ChildSessions.Values.ToList();

                ChildSessions.Clear();

                foreach (var childSession in childSessions) {
                    childSession.Dispose();
                }

                OwnedSession.Dispose();
            } finally {
                // Runs even if disposing a child or the owned session throws, so shared resources
                // are still released.
                SharedResourceManager.ReleaseResources(resources, sessionId);
            }

            return true;
        }

        public bool Destroyed {
            get {
                lock (Lock) {
                    // True as soon as teardown is requested, even while a request keeps the
                    // session alive.
                    return MarkedForDestruction || Session == null || Session.Disposed;
                }
            }
        }
    }
}
