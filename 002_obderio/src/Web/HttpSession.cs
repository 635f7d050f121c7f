/*
 * Holds one web session's state, creating its display manager, runtime environment and
 * request-state manager through factory delegates on first access. Input, display-state sync,
 * script calls and transaction calls are routed through StateManager.ActiveHandler.
 * CaptureExceptions records failures from input and sync in LastPostBackException instead of
 * throwing them, except for a closed session. Screen accessors fall back to a lazily created blank
 * screen when the display state has none. Dispose releases only the components that were actually
 * created and marks the session disposed.
 */
using System;
using System.Web;
using ixrinia.ApplicationContext;
using ixrinia.Objects;
using ixrinia.Fields;
using ixrinia.Recognition;
using ixrinia.Utilities;
using obderio.Web.Configuration;

namespace obderio.Web
{
    public class HttpSession : IHttpSession
    {
        private bool m_Disposed;
        private Exception m_LastPostBackException;

        /// <summary>
        /// Each of the three components is null until its property is first read, and each is set
        /// back to null by Dispose.
        /// </summary>
        private IHttpDisplayManager m_DisplayManager;
        private readonly Func<IHttpDisplayManager> m_CreateDisplayManagerFunc;
       
        private IApplicationRuntimeEnvironment m_RuntimeEnvironment;
        private readonly Func<IApplicationRuntimeEnvironment> m_CreateRuntimeEnvironmentFunc;

        private ISessionRequestStateManager m_StateManager;
        private readonly Func<ISessionRequestStateManager> m_CreateStateManagerFunc;

        private IScreen m_BlankScreen;

        public HttpSession(HostInstance hostInstance, ISharedSessionResources resources, string sessionID, IScreenFactory screenFactory,
           Func<IHttpDisplayManager> createDisplayManagerFunc,
           Func<IApplicationRuntimeEnvironment> createRuntimeEnvironmentFunc, Func<ISessionRequestStateManager> createStateManagerFunc)
        {
            Resources = resources;
            SessionID = sessionID;

            ClientType = hostInstance.ClientType;

            Settings = resources.Settings;

            ScreenFactory = screenFactory;

            m_CreateDisplayManagerFunc = createDisplayManagerFunc;
            m_CreateRuntimeEnvironmentFunc = createRuntimeEnvironmentFunc;
            m_CreateStateManagerFunc = createStateManagerFunc;

            // Every new session counts toward the licensed session total unless a caller clears
            // this flag.
            IsLicenseSessionCountConsumer = true;
        }

        public ClientType ClientType { get; }

        public virtual bool Disposed
        {
            get { return m_Disposed; }
        }

        /// <summary>
        /// Switches the session's request client for the lifetime of a using block, then restores
        /// the earlier one on Dispose. Nested scopes unwind correctly only when they are disposed
        /// in reverse order.
        /// </summary>
        public class ScopeActiveRequestClientType : IDisposable
        {
            private RequestClient PreviousRequestClient { get; }            

            private IHttpSession Session { get; }            

            public ScopeActiveRequestClientType(IHttpSession session, RequestClient requestClient)
            {
                PreviousRequestClient = session.StateRequestClient;
                Session = session;                
                session.StateRequestClient = requestClient;
            }

            public void Dispose()
            {
                Session.StateRequestClient = PreviousRequestClient;
            }
        }

        public IHttpSettings Settings { get; }

        public bool IsLicenseSessionCountConsumer { get; set; }

        public Exception LastPostBackException
        {
            get { return m_LastPostBackException; }
            private set 
            {
                // FieldTextInvalidException and its subclasses are never stored; the earlier value
                // stays. Because CaptureExceptions clears the field first, such an error leaves it
                // null.
                if (typeof(FieldTextInvalidException).IsInstanceOfType(value))
                    return;
                m_LastPostBackException = value; 
            }
        }

        public ISharedSessionResources Resources { get; }

        public string SessionID { get; }

        public DisplayState CurrentDisplayState { get; private set; }
                
        public string Title { get { return CurrentDisplayState.Title; } }
        public IScreen MasterScreen { get { return CurrentDisplayState.MasterScreen; } }
        /// <summary>
        /// The screen accessors fall back to BlankScreen when no screen of that kind exists.
        /// TopScreen returns the same screen as ActiveScreen.
        /// </summary>
        public IScreen ActiveScreen { get { return CurrentDisplayState.ActiveScreen ?? BlankScreen; } }
        public IScreen TopScreen { get { return CurrentDisplayState.ActiveScreen ?? BlankScreen; } }
        public IScreen BaseScreen { get { return CurrentDisplayState.BaseScreen ?? BlankScreen; } }
        public IScreen OuterMostScreen { get { return CurrentDisplayState.OuterMostScreen ?? BlankScreen; } }
        public LookColor BackColor { get { return DisplayManager.BackColor; } }

        public IScreen BlankScreen
        {
            // The blank screen is created once, on first use, and reused for every later fallback.
            get { return m_BlankScreen ?? (m_BlankScreen = ScreenFactory.CreateDummyScreen()); }
        }

        private IScreenFactory ScreenFactory { get; }

        public IPushUpdatesQueue PushUpdatesQueue
        {
            get { return DisplayManager.PushUpdatesQueue; }
        }      

        private IHttpDisplayManager DisplayManager
        {
            // Created on first use, so a session that never displays anything never builds a
            // display manager.
            get { return m_DisplayManager ?? (m_DisplayManager = m_CreateDisplayManagerFunc()); }
        }

        public IApplicationRuntimeEnvironment RuntimeEnvironment
        {
            get { return m_RuntimeEnvironment ?? (m_RuntimeEnvironment = m_CreateRuntimeEnvironmentFunc()); }
        }

        private ISessionRequestStateManager StateManager
        {
            get { return m_StateManager ?? (m_StateManager = m_CreateStateManagerFunc()); }
        }


        public void SyncDisplayState()
        {
            CaptureExceptions(() =>
            {
                // Captures the active handler's display state; a failure is stored in
                // LastPostBackException instead of being thrown.
                CurrentDisplayState = StateManager.ActiveHandler.GetDisplayState();
            });
        }

        public void ProcessInput(ActionConversionResult action)
        {
            CaptureExceptions(() =>
                {
                    // Input is processed before the state is captured, so CurrentDisplayState
                    // reflects the result of this action.
                    StateManager.ActiveHandler.ProcessInput(action);
                    CurrentDisplayState = StateManager.ActiveHandler.GetDisplayState();
                });  
        }

        public object ScriptCall(string psScriptName, string psFunctionName, object[] arguments, bool bWaitForResult)
        {
            try
            {
                // WaitForResult is on only for the duration of the call. The finally block turns
                // it off even when the script throws.
                StateManager.WaitForResult = bWaitForResult;

                return StateManager.ActiveHandler.RunScript(psScriptName, psFunctionName, arguments);                
            }
            finally
            {
                StateManager.WaitForResult = false;
            }
        }

        public string[] TransactionCall(string transactionName, string[] inArguments)
        {
            try
            {
                // Transactions always wait for their result, unlike ScriptCall, where the caller
                // chooses.
                StateManager.WaitForResult = true;

                return StateManager.ActiveHandler.PlayTransaction(transactionName, inArguments);
            }
            finally
            {
                StateManager.WaitForResult = false;
            }
        }

        public RequestClient StateRequestClient
        {
            get { return StateManager.RequestClient; }
            set { StateManager.RequestClient = value; }
        }

        public bool CheckForRedirection(out string redirectionUrl)
        {
            redirectionUrl = null;

            // The globals' system object is cast to HttpSysObject, where scripts leave a
            // redirection target.
            var hostSysObject = (HttpSysObject)SystemObjectExtensions.SystemObject(RuntimeEnvironment.Globals);
            if (!String.IsNullOrEmpty(hostSysObject.RedirectionUrl))
            {
                redirectionUrl = hostSysObject.RedirectionUrl;
                // The URL is cleared once read, so each redirection is reported exactly once.
                hostSysObject.RedirectionUrl = null;
                return true;
            }

            return false;
        }

        private void CaptureExceptions(Action action)
        {
            try
            {
                LastPostBackException = null;
                action();
            }
            catch (SessionClosedException)
            {
                // A closed session propagates to the caller rather than being stored as a postback
                // error.
                throw;
            }
            catch (SessionStateException ssex)
            {
                // For session-state errors, the inner exception is stored rather than the wrapper.
                LastPostBackException = ssex.InnerException;
            }
            catch (Exception ex)
            {
                LastPostBackException = ex;
            }
        }

        #region IDisposed implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Components are disposed in the order state manager, display manager, runtime
            // environment. Only those already created are disposed.
            if (m_StateManager != null)
                m_StateManager.Dispose();

            // Nulling each field means a later property read would run its factory again and
            // create a new instance.
            m_StateManager = null;

            if (m_DisplayManager != null)
                m_DisplayManager.Dispose();

            m_DisplayManager = null;

            if (m_RuntimeEnvironment != null)
                m_RuntimeEnvironment.Dispose();

            m_RuntimeEnvironment = null;

            m_Disposed = true;
        }

        #endregion IDispose implementation
    }
}
