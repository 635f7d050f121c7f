using System;
using System.Collections.Generic;
using System.IO;
using Autofac;
using obderio.Web.Configuration;
using ixrinia.ApplicationContext;
using ixrinia.Communications;
using ixrinia.Objects;
using ixrinia.Repository.Interfaces;
using ixrinia.Runtime;
using ixrinia.Utilities;

namespace obderio.Web
{
	/// <summary>
	/// Handles the first request of a session: the first display, script or transaction request
	/// runs startup on a worker thread, then defers to the handler that follows.
	/// </summary>
	public class SessionStartRequestHandler : SessionRequestHandlerBase
	{
		protected IRepository Repository { get; }
		protected IHttpSettings Settings { get; }
		private List<QueryOption> QueryOptionList { get; }

		public SessionStartRequestHandler
		(
			ISessionRequestStateManager stateManager
			, IProcessInputHandler processInputHandler
			, IHttpDisplayManager displayManager
			, IApplicationRuntimeEnvironment runtimeEnvironment
			, IHttpSettings settings
			, IRepository repository
			, List<QueryOption> queryOptionList
		)
		: base(stateManager, processInputHandler, displayManager, runtimeEnvironment)
		{
			Repository = repository;
			Settings = settings;
			QueryOptionList = queryOptionList;
		}

		public override DisplayState GetDisplayState()
		{
			// Startup must finish before the snapshot is taken, so the first display shows the
			// screens it produced.
			StartWorkerThreadAndWait();
			return base.GetDisplayState();
		}

		public override void ProcessInput(ActionConversionResult action)
		{
			throw new InvalidOperationException("Cannot process input during startup.");
		}

		public override object RunScript(string scriptName, string functionName, object[] arguments)
		{
			StartWorkerThreadAndWait();
			// Dispatches through ActiveHandler because the startup step replaced this handler.
			return StateManager.ActiveHandler.RunScript(scriptName, functionName, arguments);
		}

		public override string[] PlayTransaction(string transactionName, string[] inArguments)
		{
			StartWorkerThreadAndWait();
			return StateManager.ActiveHandler.PlayTransaction(transactionName, inArguments);
		}

		private void InitWorkerThread(object state)
		{
			InitWorker();
		}

		private void InitWorker()
		{
			// Complete the job of setting up the repository.
			// Connect to the database or run a macro.
			IHttpSettings settings = Settings;

			// Startup option "1" connects to the configured connection; an unknown connection name
			// is skipped silently. Any other value runs the startup macro instead.
			if (settings.StartupOption == "1")
			{
				Connection connection = Repository.ConnectionManager.Find(settings.ConnectionName);
				if (connection != null)
				{
					object appObject = RuntimeEnvironment.Globals.AppObject();
					if (appObject == null)
					{
						throw new InvalidOperationException("Cannot find App object.");
					}

					MethodMetaInfo methodInfo = ObjectMetaInfoRegistry.Get(appObject).FindMethodInfo("Connect");
					if (methodInfo == null)
					{
						throw new InvalidOperationException("Cannot find 'App.Connect' method.");
					}

					_ = methodInfo.Invoke(appObject, settings.ConnectionName, -1);
				}
			}
			else
			{
				_ = Run(settings.StartupMacro);
			}

			ProcessNonSessionVariableOptions(QueryOptionList);

			// Immediately generate the output of any screens queued for construction.
			DisplayManager.ProcessOutstandingScreens();
		}

		private void ProcessNonSessionVariableOptions(List<QueryOption> queryOptionList)
		{
			// Set nonsession <variable> (type QueryType.Set) up in the session worker and OnInitSession events.

			foreach (QueryOption queryOption in queryOptionList)
			{
				// Set options are skipped here; every other option type is processed below.
				if (queryOption.Type != QueryType.Set)
				{
					ProcessNonSessionVariableOption(queryOption);
				}
			}
		}

		private void ProcessNonSessionVariableOption(QueryOption queryOption)
		{
			object appObject = RuntimeEnvironment.Globals.AppObject();
			if (appObject == null)
			{
				throw new InvalidOperationException("Cannot find App object.");
			}

			ObjectMetaInfo objectInfo = ObjectMetaInfoRegistry.Get(appObject);
			MethodMetaInfo connectMethodInfo = objectInfo.FindMethodInfo("Connect");

			switch (queryOption.Type)
			{
				// Auto tries, in order, a connection, then a runnable, then a file; only the file
				// step throws when nothing matches.
				case QueryType.Auto:
					{
						Connection connection = Repository.ConnectionManager.Find(queryOption.Value);
						if (connection != null)
						{
							// If the Value is a connection, connect to it.
							_ = connectMethodInfo.Invoke(appObject, queryOption.Value, -1);
						}
						else
					  if (!Run(queryOption.Value))
						{
							// Then a macro.
							ProcessFileOption(queryOption.Value);
						}
					}
					break;

				default:
					RuntimeContext context = new RuntimeContext(null);
					// The other types run inside a fresh runtime context, which is popped when the
					// using block ends, even on failure.
					using (RuntimeEnvironment.RuntimeManager.Push(context, null))
					{
						switch (queryOption.Type)
						{
							case QueryType.Connection:
								{
									Connection connection = Repository.ConnectionManager.Find(queryOption.Value);
									if (connection != null)
									{
										_ = connectMethodInfo.Invoke(appObject, queryOption.Value, -1);
									}
								}
								break;

							case QueryType.File:
								// Run it or TOKEN_READ it.
								ProcessFileOption(queryOption.Value);
								break;

							case QueryType.Form:
								objectInfo.FindMethodInfo("OpenForm").Invoke(appObject, queryOption.Value, "");
								break;

							case QueryType.Macro:
								// We just check if we can find a macro by this name and run it.
								_ = Run(queryOption.Value);
								break;
						}
					}
					break;
			}
		}
		/// <summary>
		/// Processes the file option.
		/// </summary>
		/// <param name="strFileName">Name of the string file.</param>
		/// <exception cref="InvalidOperationException">Cannot find App object.</exception>
		private void ProcessFileOption(string strFileName)
		{
			object appObject = RuntimeEnvironment.Globals.AppObject();
			if (appObject == null)
			{
				throw new InvalidOperationException("Cannot find App object.");
			}

			MethodMetaInfo methodMetaInfo = ObjectMetaInfoRegistry.Get(appObject).FindMethodInfo("OpenFile");
			// Separators are normalised first so both the folder check and File.Exists see the
			// same path.
			string filename = strFileName.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
			// The name is tried as given first, but only when it resolves inside the data base
			// path.
			if (IsWithinFolder(DataPathResolver.BasePath, filename) && File.Exists(filename))
			{
				_ = methodMetaInfo.Invoke(appObject, filename, -1);
				return;
			}

			// Try appending to DataFilePath.
			//
			//   For data files - e.g. .S files.
			string path = Path.Combine(DataPathResolver.BasePath, filename);

			// Path.Combine returns the second part unchanged when it is rooted, so an absolute
			// name outside the base path fails this check as well.
			if (IsWithinFolder(DataPathResolver.BasePath, path) && File.Exists(path))
			{
				methodMetaInfo.Invoke(appObject, path, -1);
				return;
			}

			// It's not there, report the file that wasn't found
			throw new Exception("File \"" + path + "\" does not exist");
		}

		/// <summary>
		/// The trailing separator stops a sibling from matching; for example, base C:\data does not
		/// contain C:\data2\x. The comparison ignores case, and an empty folder means the current
		/// directory.
		/// </summary>
		private static bool IsWithinFolder(string folder, string path)
		{
			string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
				.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		private bool Run(string strText)
		{
			// The text is split into a runnable name and a qualifier; the lookup uses the name,
			// and the qualifier is passed to Run.
			ixrinia.Runtime.RuntimeEnvironment.SplitRunnableName(strText, out string name, out string qualifier);
			IRunnable runnable = RuntimeEnvironment.RunnableManager.Find(name);

			if (runnable != null)
			{
				// -1 is Run's default.
				// Finally, 'False' for not a procedure - It's a script.
				// A procedure here wouldn't find any of the internal variables anyway.
				RuntimeEnvironment.Run(runnable, qualifier, -1, false);
				return true;
			}

			return false;
		}

		private void StartWorkerThreadAndWait()
		{
			// Start the worker thread and wait.


			// Switch to the default handler, so we don't do this again.
			StateManager.ActiveHandler = new DefaultSessionRequestHandler(StateManager, ProcessInputHandler, DisplayManager, RuntimeEnvironment);

			// Wait for the init worker to finish setting up.
			StateManager.StartThreadAndWait(InitWorkerThread, null);
		}
	}
}
