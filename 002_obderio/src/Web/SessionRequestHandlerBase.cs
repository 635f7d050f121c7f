/*
 * Gives session request handlers their default behaviour: a display snapshot from the HTTP display
 * manager, input applied field by field and then pending screens rendered, and scripts and
 * transactions passed to the App object in the runtime globals. Derived handlers override these
 * members for other session phases.
 */
using Autofac;
using ixrinia.ApplicationContext;
using ixrinia.Runtime;

namespace obderio.Web
{
	public abstract class SessionRequestHandlerBase : ISessionRequestHandler
	{
		protected IHttpDisplayManager DisplayManager { get; }
		protected IApplicationRuntimeEnvironment RuntimeEnvironment { get; }
		/// <summary>
		/// The only dependency with a setter, so derived handlers can change which state manager
		/// they use.
		/// </summary>
		protected ISessionRequestStateManager StateManager { get; set; }
		public IProcessInputHandler ProcessInputHandler { get; }

		protected SessionRequestHandlerBase
		(
			ISessionRequestStateManager stateManager
			, IProcessInputHandler processInputHandler
			, IHttpDisplayManager displayManager
			, IApplicationRuntimeEnvironment runtimeEnvironment
		)
		{
			StateManager = stateManager;
			ProcessInputHandler = processInputHandler;
			DisplayManager = displayManager;
			RuntimeEnvironment = runtimeEnvironment;
		}

		public virtual DisplayState GetDisplayState()
		{
			// Display state is a snapshot of the current display information within the http display manager.
			return new DisplayState
			(
				DisplayManager.Title
				, DisplayManager.MasterScreen
				, DisplayManager.ActiveScreen
				, DisplayManager.BaseScreen
			);
		}

		public virtual void ProcessInput(ActionConversionResult action)
		{
			// Fields are applied first, so the screens rendered next already carry the new input.
			ProcessInputHandler.ProcessFields(action);

			// The default handler can start the process of generating screens that have had input applied.
			DisplayManager.ProcessOutstandingScreens();
		}

		public virtual object RunScript(string scriptName, string functionName, object[] arguments)
		{
			// The App object is fetched on each call, and its RunScript result is returned
			// unchanged.
			return RuntimeEnvironment.Globals.AppObject().RunScript(scriptName, functionName, arguments);
		}

		public virtual string[] PlayTransaction(string transactionName, string[] inArguments)
		{
			return RuntimeEnvironment.Globals.AppObject().PlayTransaction(transactionName, false, inArguments);
		}
	}
}
