/*
 * Keeps one entry per ASP.NET session ID in a concurrent dictionary, each wrapping an
 * Autofac-owned session built by the injected factory with shared resources from the resource
 * manager. Requests find their entry by the HTTP session ID. TryGetSession can build a missing
 * entry or replace a destroyed one through AddSession, and TryGetChildSession hangs named child
 * sessions off a live entry, seeding them with the parent's simple variables. Disposal, request
 * begin and end, and host updates are passed on to the entry, while RemoveSession forces disposal
 * and then drops the key.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Autofac;
using obderio.Web.Configuration;
using ixrinia.Recognition;
using ixrinia.Runtime;
using ixrinia.Utilities;

namespace obderio.Web
{
	public class SessionProvider : ISessionProvider, IDisposable
	{
		private IConfigurationProvider ConfigurationProvider { get; }
		private ISharedSessionResourceManager SessionResourceManager { get; }
		private ISessionMonitor SessionMonitor { get; }
		private ILifetimeScope LifetimeScope { get; }

		/// <summary>
		/// A concurrent dictionary, so GetOrAdd in AddSession settles two adds racing for one
		/// session ID: exactly one entry is stored and the other caller is handed that entry's
		/// session.
		/// </summary>
		private ConcurrentDictionary<string, SessionInformation> Sessions { get; } = new ConcurrentDictionary<string, SessionInformation>();
		/// <summary>
		/// Builds a session inside LifetimeScope from session ID, query options, client type and
		/// shared resources. The Owned wrapper lets the holder dispose the session together with
		/// its scope.
		/// </summary>
		public SessionFactoryDelegate CreateSession { get; }

		public SessionProvider
		(
			IConfigurationProvider configurationProvider
			, ISharedSessionResourceManager sessionResourceManager
			, ISessionMonitor sessionMonitor
			, ILifetimeScope lifetimeScope
			, SessionFactoryDelegate createSession
		)
		{
			ConfigurationProvider = configurationProvider ?? throw new ArgumentNullException(nameof(configurationProvider));
			SessionResourceManager = sessionResourceManager ?? throw new ArgumentNullException(nameof(sessionResourceManager));
			SessionMonitor = sessionMonitor ?? throw new ArgumentNullException(nameof(sessionMonitor));
			LifetimeScope = lifetimeScope ?? throw new ArgumentNullException(nameof(lifetimeScope));
			CreateSession = createSession ?? throw new ArgumentNullException(nameof(createSession));
		}

		~SessionProvider()
		{
			if (System.Diagnostics.Debugger.IsAttached)
			{
			}
		}

		public void Dispose()
		{
			// Each entry is disposed with force false and the results are discarded. Entries are
			// not removed from Sessions here.
			foreach (KeyValuePair<string, SessionInformation> keyValue in Sessions)
			{
				_ = keyValue.Value.Dispose(false);
			}

			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// ToArray copies the pairs at one moment, so callers get a separate dictionary they can
		/// enumerate or change without touching Sessions.
		/// </summary>
		IDictionary<string, SessionInformation> ISessionProvider.Sessions => Sessions.ToArray().ToDictionary(keyValue => keyValue.Key, keyValue => keyValue.Value);

		public bool TryGetChildSession(HttpContextBase context, string name, out IHttpSession session)
		{
			session = null;
			// A child needs a live parent: a missing or destroyed entry returns false with session
			// left null.
			if (!TryGetSessionInfo(context.Session.SessionID, out SessionInformation sessionInformation) || sessionInformation.Destroyed)
			{
				return false;
			}

			// Child options come from the current request's query string. AddSession instead reads
			// a collection stored in session state under QUERY_STRING.
			List<QueryOption> queryOptionList = QueryOption.BuildListFromQueryString(context.Request.QueryString);
			// The lambda is given to the entry by child name. When it runs, it builds the child
			// under the parent's session ID and reuses the parent's Resources, so the resource
			// manager registers nothing new.
			Autofac.Features.OwnedInstances.Owned<IHttpSession> ownedChildSession = sessionInformation.GetOrAddChildSession(name, innerName =>
			{
				Autofac.Features.OwnedInstances.Owned<IHttpSession> ownedHttpSession = CreateSession(LifetimeScope, context.Session.SessionID, queryOptionList, ClientType.Http, sessionInformation.Session.Resources);

				// Copy from the parent into the child all, non-object, non-pointer and non-system, non-hidden variability.
				IVariableManager childVariableManager = ownedHttpSession.Value.RuntimeEnvironment.VariableManager;

				foreach (Variable variable in sessionInformation.Session.RuntimeEnvironment.VariableManager)
				{
					// A name the child already defines keeps the child's value. For example, a
					// plain numeric user variable is copied, while a hidden one or one holding an
					// array or null is skipped.
					if (childVariableManager.Find(variable.Name) == null && !variable.SystemVariable && !variable.Hidden && !(variable.Value.IsObject || variable.Value.IsPointer || variable.Value.IsArray || variable.Value.IsRecord || variable.Value.IsNull))
					{
						childVariableManager.Add(variable.Name, variable.Value);
					}
				}

				return ownedHttpSession;
			});

			session = ownedChildSession.Value;
			return true;
		}

		public bool TryGetSession(HttpContextBase context, SessionOptions options, out IHttpSession session)
		{
			return TryGetSession(context, ClientType.Http, options, out session);
		}

		public bool TryGetSession(HttpContextBase context, ClientType clientType, SessionOptions options, out IHttpSession session)
		{
			session = null;
			// The flags combine: with CreateWhenMissing and RecreateWhenDestroyed both set, a
			// missing entry is built and a destroyed one is replaced. Without the matching flag,
			// false is returned.
			if (!Sessions.TryGetValue(context.Session.SessionID, out SessionInformation sessionInformation))
			{
				if (options.HasFlag(SessionOptions.CreateWhenMissing))
				{
					session = AddSession(context, clientType);
					return true;
				}
				return false;
			}
			else
			if (sessionInformation.Destroyed)
			{
				if (options.HasFlag(SessionOptions.RecreateWhenDestroyed))
				{
					// The destroyed entry's teardown is finished and that entry is removed, so the
					// new session is stored in its place.
					_ = sessionInformation.Dispose(true);
					// Removing by key and value through ICollection only succeeds while the stored
					// entry is still this destroyed one. An entry stored by another request in the
					// meantime stays, and AddSession then returns it through GetOrAdd.
					_ = ((ICollection<KeyValuePair<string, SessionInformation>>)Sessions).Remove(new KeyValuePair<string, SessionInformation>(context.Session.SessionID, sessionInformation));
					session = AddSession(context, clientType);
					return true;
				}
				return false;
			}

			session = sessionInformation.Session;
			return true;
		}

		public bool TryGetSessionInfo(string sessionID, out SessionInformation sessionInformation)
		{
			return Sessions.TryGetValue(sessionID, out sessionInformation);
		}

		public bool TryDisposeSession(string sessionID)
		{
			return DisposeSession(sessionID, false);
		}

		public void ForceDisposeSession(string sessionID)
		{
			_ = DisposeSession(sessionID, true);
		}

		/// <summary>
		/// False means either no entry exists for the ID or the entry's own Dispose returned false.
		/// </summary>
		public bool DisposeSession(string sessionID, bool force)
		{
			return TryGetSessionInfo(sessionID, out SessionInformation sessionInformation) && sessionInformation.Dispose(force);
		}

		/// <summary>
		/// Nothing happens for an unknown ID or a destroyed parent.
		/// </summary>
		public void DisposeChildSession(string sessionID, string child)
		{
			if (TryGetSessionInfo(sessionID, out SessionInformation sessionInformation) && !sessionInformation.Destroyed)
			{
				sessionInformation.DisposeChildSession(child);
			}
		}

		public bool IsSessionMarkedForDestruction(string sessionID)
		{
			return TryGetSessionInfo(sessionID, out SessionInformation sessionInformation) && sessionInformation.MarkedForDestruction;
		}

		public bool IsSessionActive(string sessionID)
		{
			// True when we have a session and it isn't destroyed
			return TryGetSessionInfo(sessionID, out SessionInformation sessionInformation) && sessionInformation.IsActive;
		}

		public void UpdateSessionInfo(string sessionID, string userHostName, string userHostAddress)
		{
			if (!TryGetSessionInfo(sessionID, out SessionInformation sessionInformation))
			{
				return;
			}

			sessionInformation.Update(userHostName, userHostAddress);
		}

		public void RemoveSession(string sessionID)
		{
			// An unknown ID makes both steps no-ops. Otherwise the entry is force-disposed before
			// its key is dropped.
			ForceDisposeSession(sessionID);
			_ = Sessions.TryRemove(sessionID, out SessionInformation _);
		}

		public void SessionBeginRequest(string sessionID)
		{
			// That is, before page execution begins for each page.

			if (!TryGetSessionInfo(sessionID, out SessionInformation sessionInformation))
			{
				return;
			}

			sessionInformation.BeginRequest();
		}

		public void SessionEndRequest(string sessionID)
		{
			// That is, after all other processing of a given HTTP request.

			if (!TryGetSessionInfo(sessionID, out SessionInformation sessionInformation))
			{
				return;
			}

			sessionInformation.EndRequest();
		}

		/// <summary>
		/// Returns the session stored for this ID, which is the new one only when this call wins
		/// the GetOrAdd.
		/// </summary>
		public IHttpSession AddSession(HttpContextBase context, ClientType clientType)
		{
			try
			{
				HttpSettings settings = ConfigurationProvider.Settings;
				// Adds this ID to the resource set's ID list. The set's repository is disposed
				// only after ReleaseResources has removed every ID it holds.
				ISharedSessionResources resources = SessionResourceManager.GetResources(settings, context.Session.SessionID);

				// When nothing is stored under QUERY_STRING, an empty collection yields an empty
				// option list.
				List<QueryOption> queryOptionList = QueryOption.BuildListFromQueryString(context.Session["QUERY_STRING"] as System.Collections.Specialized.NameValueCollection ?? new System.Collections.Specialized.NameValueCollection());
				Autofac.Features.OwnedInstances.Owned<IHttpSession> ownedSession = CreateSession(LifetimeScope, context.Session.SessionID, queryOptionList, clientType, resources);

				SessionInformation sessionInformation = new SessionInformation(SessionResourceManager, SessionMonitor, ownedSession);
				sessionInformation.Update(context.Request.UserHostName, context.Request.UserHostAddress);

				// For an existing key the stored entry is kept and this session is given up. Its
				// shared resources stay: they are registered under the stored entry's session ID.
				SessionInformation storedInformation = Sessions.GetOrAdd(context.Session.SessionID, sessionInformation);
				if (storedInformation != sessionInformation)
				{
					// When the losing session counts toward the thin-client session count, the
					// monitor is decremented before the owned scope is disposed.
					if (ownedSession.Value.IsLicenseSessionCountConsumer)
					{
						SessionMonitor.RemoveThinClientSession();
					}
					ownedSession.Dispose();
					return storedInformation.Session;
				}

				DebugSingleton.Trace("New obderio session - SessionID: " + ownedSession.Value.SessionID);

				// Only the winning session is put into ASP.NET session state, under HttpSession.
				context.Session.Add("HttpSession", ownedSession.Value);
				return ownedSession.Value;
			}
			catch (Exception ex)
			{
				// The error is logged, and then throw; rethrows it with its stack trace intact.
				System.Diagnostics.Trace.WriteLine($"AddSession: {ex}");
				throw;
			}
		}
	}
}
