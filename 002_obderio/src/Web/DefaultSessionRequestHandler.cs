/*
 * Runs display refresh, input processing, scripts and transactions through
 * StateManager.StartThreadAndWait, so each piece of base-class work executes inside a worker
 * method rather than directly on the calling thread. Every public override packs its arguments
 * into a holder object and passes a private worker method plus that holder to the state manager.
 * Where there is a result, the override reads it back from the holder once that call returns.
 * GetDisplayState starts a worker only when the display manager reports outstanding screens, and
 * returns the base result either way.
 */
using System;
using ixrinia.ApplicationContext;

namespace obderio.Web
{
    public class DefaultSessionRequestHandler : SessionRequestHandlerBase
    {
        // Constructors
        public DefaultSessionRequestHandler(ISessionRequestStateManager stateManager, IProcessInputHandler processInputHandler, IHttpDisplayManager displayManager, IApplicationRuntimeEnvironment runtimeEnvironment)
            : base(stateManager, processInputHandler, displayManager, runtimeEnvironment)
        {
        }

        public override DisplayState GetDisplayState()
        {
            if (DisplayManager.HasOutstandingScreens)
            {
                // The worker ignores its state argument, so null is passed.
                StateManager.StartThreadAndWait(GetDisplayStateWorkerThread, null);
            }

            return base.GetDisplayState();
        }

        private void GetDisplayStateWorkerThread(object c)
        {
            DisplayManager.ProcessOutstandingScreens();
        }

        /// <summary>
        /// A struct is enough here because the worker only reads it; the value is boxed when passed
        /// as object, so anything written inside the worker would not reach the caller.
        /// </summary>
        struct ProcessInputWorkerData
        {
            public ActionConversionResult Action;
        }

        public override void ProcessInput(ActionConversionResult action)
        {
            ProcessInputWorkerData c = new ProcessInputWorkerData() { Action = action };
            StateManager.StartThreadAndWait(ProcessInputWorkerThread, c);
        }

        private void ProcessInputWorkerThread(object state)
        {
            ProcessInputWorkerData c = (ProcessInputWorkerData)state;
            base.ProcessInput(c.Action);
        }

        /// <summary>
        /// A class rather than a struct: the worker writes Result into the same instance that the
        /// caller reads after StartThreadAndWait returns.
        /// </summary>
        private class ScriptWorkerData
        {
            public string ScriptName;
            public string FunctionName;
            public object[] Arguments;
            public object Result;
        }

        // Handle Script
        public override object RunScript(string scriptName, string functionName, object[] arguments)
        {
            ScriptWorkerData c = new ScriptWorkerData() { ScriptName = scriptName, FunctionName = functionName, Arguments = arguments, Result = null };
            StateManager.StartThreadAndWait(ScriptWorkerThread, c);
            // Stays null if the worker never assigned Result.
            return c.Result;
        }

        private void ScriptWorkerThread(object state)
        {
            ScriptWorkerData c = (ScriptWorkerData)state;
            c.Result = base.RunScript(c.ScriptName, c.FunctionName, c.Arguments);
        }

        /// <summary>
        /// Also a class, for the same reason as ScriptWorkerData: the transaction's output array
        /// must be visible to PlayTransaction after the worker finishes.
        /// </summary>
        private class TransactionWorkerData
        {
            public string TransactionName;
            public string[] Arguments;
            public string[] Result;
        }

        // Handle Transaction
        public override string[] PlayTransaction(string transactionName, string[] inArguments)
        {
            TransactionWorkerData c = new TransactionWorkerData() { TransactionName = transactionName, Arguments = inArguments, Result = null };
            StateManager.StartThreadAndWait(TransactionWorkerThread, c);
            return c.Result;
        }

        private void TransactionWorkerThread(object state)
        {
            TransactionWorkerData c = (TransactionWorkerData)state;
            c.Result = base.PlayTransaction(c.TransactionName, c.Arguments);
        }
    }
}
