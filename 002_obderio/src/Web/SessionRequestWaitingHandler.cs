/*
 * Handles requests while the session waits for input. Input only applies focus state and hands the
 * action, field and focus IDs to the state manager, with no screen processing, and scripts and
 * transactions are refused with InvalidOperationException.
 */
using System;
using Autofac;
using ixrinia.ApplicationContext;
using ixrinia.Repository.Interfaces;
using ixrinia.Runtime;

namespace obderio.Web
{
	public class SessionRequestWaitingHandler : SessionRequestHandlerBase
	{
		public SessionRequestWaitingHandler
		(
			ISessionRequestStateManager stateManager
			, IProcessInputHandler processInputHandler
			, IHttpDisplayManager displayManager
			, IApplicationRuntimeEnvironment runtimeEnvironment
		)
		: base(stateManager, processInputHandler, displayManager, runtimeEnvironment)
		{
		}

		public override void ProcessInput(ActionConversionResult action)
		{
			// Apply client state, such as the focus, the starting cursor position etc, afterwards process the action
			ProcessInputHandler.ApplyFocusToScreen(action);

			// Only these three IDs reach the state manager. The rest of the action is used only by
			// ApplyFocusToScreen.
			SessionInput sessionInput = new SessionInput { Action = action.InputAction, FieldID = action.InputFieldID, FocusID = action.InputFocusID };
			StateManager.SyncInput(sessionInput);
		}

		public override object RunScript(string scriptName, string functionName, object[] arguments)
		{
			throw new InvalidOperationException("A script may not be run when waiting for input.");
		}

		public override string[] PlayTransaction(string transactionName, string[] inArguments)
		{
			throw new InvalidOperationException("A transaction may not be played when waiting for input.");
		}
	}
}
