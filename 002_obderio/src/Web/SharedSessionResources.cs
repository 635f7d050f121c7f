/*
 * Shares one repository per shared-repository file among sessions. GetResources finds or creates a
 * resource set under a key made of file path and last write time, and records the caller's session
 * ID. ReleaseResources removes that ID, and once none remain it disposes the repository and drops
 * the set. Each set checks its repository files, opens a SidRepository with resynchronisation and
 * write escalation off, and builds its web services assembly on first read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using obderio.Web.Configuration;
using ixrinia.Configuration;
using ixrinia.Repository;
using ixrinia.Resources;
using ixrinia.Runtime;

namespace obderio.Web
{
	public class SharedSessionResourceManager : IDisposable, ISharedSessionResourceManager
	{
		private ActionManager ActionManager { get; }

		public SharedSessionResourceManager
		(
			ActionManager actionManager
		)
		{
			ActionManager = actionManager;
		}

		private readonly Dictionary<SharedResourceKey, SharedSessionResources> m_SharedSessionResources = new Dictionary<SharedResourceKey, SharedSessionResources>();
		private readonly object m_Lock = new object();

		public ISharedSessionResources GetResources(IHttpSettings settings, string sessionID)
		{
			lock (m_Lock)
			{
				// The key includes the file's last write time. After the shared file changes on
				// disk, a new caller gets a fresh set while sessions holding the old one keep it.
				SharedResourceKey resourceKey = new SharedResourceKey(settings.General.RepositoryShared);

				if (!m_SharedSessionResources.TryGetValue(resourceKey, out SharedSessionResources sharedSessionResources))
				{
					sharedSessionResources = new SharedSessionResources(settings, ActionManager, resourceKey);
					m_SharedSessionResources.Add(resourceKey, sharedSessionResources);
				}
				// A HashSet counts a repeated ID for the same set only once, so one
				// ReleaseResources call removes it.
				_ = sharedSessionResources.SessionIds.Add(sessionID);
				return sharedSessionResources;
			}
		}

		public void ReleaseResources(ISharedSessionResources resources, string sessionID)
		{
			lock (m_Lock)
			{
				SharedSessionResources sharedSessionResources = (SharedSessionResources)resources;
				_ = sharedSessionResources.SessionIds.Remove(sessionID);

				// With two registered IDs, the first release leaves a count of 1. The second
				// release reaches 0, disposes the repository and removes the key.
				if (sharedSessionResources.SessionIds.Count == 0)
				{
					DisposeResources(resources);
					_ = m_SharedSessionResources.Remove(sharedSessionResources.ResourceKey);
				}
			}
		}

		private static void DisposeResources(ISharedSessionResources resources)
		{
			resources.Repository.Dispose();
		}

		public void Dispose()
		{
			foreach (SharedSessionResources sharedSessionResources in m_SharedSessionResources.Values)
			{
				DisposeResources(sharedSessionResources);
			}

			GC.SuppressFinalize(this);
		}

		public class SharedResourceKey
		{
			public SharedResourceKey(string sharedSidFile)
			{
				SharedSidFile = sharedSidFile;
				// A blank path gets DateTime.MinValue, so all settings with a blank shared path
				// map to one key.
				LastModified = string.IsNullOrWhiteSpace(sharedSidFile) ? DateTime.MinValue : File.GetLastWriteTime(sharedSidFile);
			}

			private string SharedSidFile { get; }
			private DateTime LastModified { get; }

			public override int GetHashCode()
			{
				return (SharedSidFile ?? string.Empty).GetHashCode() ^ LastModified.GetHashCode();
			}

			public override bool Equals(object obj)
			{
				// Only SharedResourceKey instances or derived ones can match. Paths compare
				// ignoring case, and times must be equal.
				if (!GetType().IsInstanceOfType(obj))
				{
					return false;
				}

				SharedResourceKey other = (SharedResourceKey)obj;

				return other != null
					&& string.Compare(SharedSidFile, other.SharedSidFile, StringComparison.OrdinalIgnoreCase) == 0
					&& DateTime.Equals(LastModified, other.LastModified)
					;
			}
		}

		private class SharedSessionResources : ISharedSessionResources
		{
			private Assembly m_WebServicesAssembly;

			public SharedResourceKey ResourceKey { get; }
			public HashSet<string> SessionIds { get; } = new HashSet<string>();
			public IHttpSettings Settings { get; }
			public SidRepository Repository { get; }
			public Assembly WebServicesAssembly
			{
				get
				{
					// Generation happens under the set's own lock, so concurrent first reads build
					// the assembly once and later reads return the cached one.
					lock (m_Lock)
					{
						if (m_WebServicesAssembly == null)
						{
							WebServicesGenerator generator = new WebServicesGenerator(Settings, Repository);
							m_WebServicesAssembly = generator.GenerateWebServices();
						}
						return m_WebServicesAssembly;
					}
				}
			}

			private readonly object m_Lock = new object();

			public SharedSessionResources
			(
				IHttpSettings settings
				, ActionManager actionManager
				, SharedResourceKey resourceKey
			)
			{
				// Blank paths are allowed through to SetFileNames. A nonblank path to a missing
				// file is traced and then thrown as a FileNotFoundException whose inner
				// SidException carries the error code.
				if (!string.IsNullOrWhiteSpace(settings.General.RepositoryShared) && !File.Exists(settings.General.RepositoryShared))
				{
					string message = $"Shared repository not found: {settings.General.RepositoryShared}";
					System.Diagnostics.Trace.WriteLine(message);
					throw new FileNotFoundException(message, settings.General.RepositoryShared, new SidException(Errors.OAF_CANT_FIND_SID));
				}

				if (!string.IsNullOrWhiteSpace(settings.General.RepositoryUser) && !File.Exists(settings.General.RepositoryUser))
				{
					string message = $"User repository not found: {settings.General.RepositoryUser}";
					System.Diagnostics.Trace.WriteLine(message);
					throw new FileNotFoundException(message, settings.General.RepositoryUser, new SidException(Errors.OAF_CANT_FIND_SID));
				}

				Settings = settings;
				ResourceKey = resourceKey;
				Repository = new SidRepository(actionManager, null)
				{
					ResynchronisationEnabled = false,
					WriteEscalationEnabled = false
				};

				Repository.SetFileNames(settings.General.RepositoryShared, settings.General.RepositoryUser);
			}
		}
	}
}
