// Stand-in for the session engine (ixrinia.*) that obderio runs on: the session objects. The display manager holds and
// switches screens and queues input keys to them; the App and Sys objects are what scripts see. No terminal emulation,
// no host connection: host-side screens come only through DisplayManager.PostHostScreen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks.Dataflow;
using ixrinia.Communications;
using ixrinia.Configuration;
using ixrinia.Fields;
using ixrinia.License;
using ixrinia.Objects;
using ixrinia.Recognition;
using ixrinia.Repository;
using ixrinia.Repository.Interfaces;
using ixrinia.Runtime;
using ixrinia.Utilities;

namespace ixrinia.ApplicationContext
{
    public enum DisconnectOption { None = 0, Host = 1, Script = 2, Both = 3 }

    public enum PopScreenOptions { None, CloseAllowed }

    public enum TriggerResult { None, Denied, DeniedActiveX }

    /// <summary>How this session is used: the client kind.</summary>
    public class HostInstance
    {
        public ClientType ClientType { get; set; }
    }

    /// <summary>One update from the host side: the screen it sent, or null.</summary>
    public class HostScreenDataQueueEntry
    {
        public HostScreenDataQueueEntry(Screen screenData)
        {
            ScreenData = screenData;
        }

        public Screen ScreenData { get; }
    }

    public interface IScreenFactory
    {
        IScreen CreateDummyScreen();
        IScreen CreateModalPopup(int left, int top, int width, int height);
    }

    public class ScreenFactory : IScreenFactory
    {
        public IScreen CreateDummyScreen()
        {
            return new Screen("Blank", 640, 480);
        }

        public IScreen CreateModalPopup(int left, int top, int width, int height)
        {
            return new Screen("Popup", width, height) { Popup = true, ScreenLayout = { Padding = new Fields.Interfaces.Thickness(left, top, 0, 0) } };
        }
    }

    /// <summary>The host side of a display: no host is connected, so there is no connection.</summary>
    public interface IOpenAccessDisplayHostSession
    {
    }

    public class OpenAccessDisplayHostSession : IOpenAccessDisplayHostSession, IHostSession
    {
        public Connection Connection => null;

        public void Disconnect()
        {
        }
    }

    public interface IEventQueue
    {
        TriggerResult TriggerEvent(Screen screen, IField field, FieldPropertyCodes propertyCode);
        TriggerResult TriggerEvent(Screen screen, IField field, ScreenPropertyCodes propertyCode);
        TriggerResult TriggerEvent(Screen screen, IField field, int propertyCode);
    }

    /// <summary>A raised event: the screen, the field (or null) and the event code.</summary>
    public class TriggeredEvent
    {
        public TriggeredEvent(Screen screen, IField field, int propertyCode, string handler)
        {
            Screen = screen;
            Field = field;
            PropertyCode = propertyCode;
            Handler = handler;
        }

        public Screen Screen { get; }
        public IField Field { get; }
        public int PropertyCode { get; }
        public string Handler { get; }
    }

    /// <summary>Raises field and screen events: runs the macro the event property names, when the repository has it.</summary>
    public class EventQueue : IEventQueue
    {
        private readonly Lazy<IRuntimeEnvironment> m_RuntimeEnvironment;
        private readonly List<TriggeredEvent> m_Triggered = new List<TriggeredEvent>();

        public EventQueue(Lazy<IRuntimeEnvironment> runtimeEnvironment)
        {
            m_RuntimeEnvironment = runtimeEnvironment;
        }


        public TriggerResult TriggerEvent(Screen screen, IField field, FieldPropertyCodes propertyCode) => TriggerEvent(screen, field, (int)propertyCode);

        public TriggerResult TriggerEvent(Screen screen, IField field, ScreenPropertyCodes propertyCode) => TriggerEvent(screen, field, (int)propertyCode);

        public TriggerResult TriggerEvent(Screen screen, IField field, int propertyCode)
        {
            object target = (object)field ?? screen;
            PropertyMetaInfo property = target == null ? null : ObjectMetaInfoRegistry.Get(target).Properties.Find(p => p.PropertyCode == propertyCode);
            string handler = property?.GetValue(target) as string;
            lock (m_Triggered)
                m_Triggered.Add(new TriggeredEvent(screen, field, propertyCode, handler));
            if (!string.IsNullOrEmpty(handler))
            {
                IRuntimeEnvironment runtime = m_RuntimeEnvironment.Value;
                IRunnable runnable = runtime.RunnableManager?.Find(handler);
                if (runnable != null)
                    runtime.Run(runnable, string.Empty, -1, true);
            }
            return TriggerResult.None;
        }
    }

    public interface IKeyIssuer
    {
        void IssueKey(Screen screen, VirtualKey key);
    }

    public interface IKeyQueue
    {
        bool IssueKeys(string keys, int retries, bool wait);
    }

    /// <summary>Queues keys to a screen: to the one given, or to the active screen of the display.</summary>
    public class KeyIssuer : IKeyIssuer, IKeyQueue
    {
        private readonly IDisplayManager m_DisplayManager;

        public KeyIssuer(IDisplayManager displayManager)
        {
            m_DisplayManager = displayManager;
        }

        public void IssueKey(Screen screen, VirtualKey key)
        {
            screen.QueueKey(key, screen.ActiveControl);
        }

        public bool IssueKeys(string keys, int retries, bool wait)
        {
            var screen = m_DisplayManager.ActiveScreen as Screen;
            if (screen == null)
                return false;
            screen.QueueKeys(keys, screen.ActiveControl);
            return true;
        }
    }

    public interface IDisplayManager : IDisposable, IEnumerable<IScreen>
    {
        IScreen ActiveScreen { get; }
        IScreen MasterScreen { get; }
        IScreen BaseScreen { get; }
        string Title { get; }
        LookColor BackColor { get; }
        object Session { get; }
        void Update(VirtualKey key, IField field, object data);
        void WaitForScreen();
    }

    /// <summary>
    /// Holds the screens of a session: the host (base) screen and the forms and popups opened over it,
    /// the last opened being active. Host screens arrive through a queue.
    /// </summary>
    public class DisplayManager : IDisplayManager
    {
        protected readonly BufferBlock<HostScreenDataQueueEntry> m_HostScreenDataQueue = new BufferBlock<HostScreenDataQueueEntry>();
        private readonly List<IScreen> m_OpenScreens = new List<IScreen>();
        private readonly Lazy<IOpenAccessDisplayHostSession> m_LazyDisplayHostSession;
        private IScreen m_BaseScreen;

        public DisplayManager(SidRepository repository, ISettings settings, IScreenFactory screenFactory, IDispatcher dispatcher,
            IEventQueue eventQueue, HostInstance hostConfiguration, Lazy<IOpenAccessDisplayHostSession> lazyDisplayHostSession)
        {
            Repository = repository;
            Settings = settings;
            ScreenFactory = screenFactory;
            EventQueue = eventQueue;
            HostConfiguration = hostConfiguration;
            m_LazyDisplayHostSession = lazyDisplayHostSession;
        }

        protected SidRepository Repository { get; }
        protected ISettings Settings { get; }
        protected IScreenFactory ScreenFactory { get; }
        protected IEventQueue EventQueue { get; }
        protected HostInstance HostConfiguration { get; }

        public bool TriggerEventEnabled { get; set; } = true;
        public int WaitForScreenInMilliseconds { get; set; }

        public object Session => m_LazyDisplayHostSession.Value;

        public IScreen BaseScreen
        {
            get { lock (m_OpenScreens) return m_BaseScreen; }
        }

        public IScreen ActiveScreen
        {
            get { lock (m_OpenScreens) return m_OpenScreens.LastOrDefault() ?? m_BaseScreen; }
        }

        /// <summary>The last master form opened, else the host screen.</summary>
        public IScreen MasterScreen
        {
            get { lock (m_OpenScreens) return m_OpenScreens.LastOrDefault(s => s.MasterForm) ?? m_BaseScreen; }
        }

        public string Title => ActiveScreen?.Title ?? string.Empty;

        public LookColor BackColor => BaseScreen?.BackColor ?? Settings?.Display.CurrentDisplayScheme[DisplayCategory.Background].BackgroundBlack;

        /// <summary>Shows a form over the screens shown; it becomes the master and active screen.</summary>
        public void OpenForm(Screen form)
        {
            form.MasterForm = true;
            ProcessScreen(form);
        }

        /// <summary>
        /// Shows the host screens queued so far. With no host connected nothing else can arrive, so it
        /// does not wait the WaitForScreenInMilliseconds a host would be given.
        /// </summary>
        public void WaitForScreen()
        {
            IList<HostScreenDataQueueEntry> entries;
            if (m_HostScreenDataQueue.TryReceiveAll(out entries))
            {
                foreach (HostScreenDataQueueEntry entry in entries)
                    ProcessScreen(entry);
            }
        }

        public void Update(VirtualKey key, IField field, object data)
        {
            var screen = (field?.Screen ?? ActiveScreen) as Screen;
            screen?.QueueKey(key, field);
        }

        protected void ProcessScreen(HostScreenDataQueueEntry entry)
        {
            if (entry.ScreenData != null)
                ProcessScreen(entry.ScreenData);
        }

        /// <summary>Shows a screen: popups and forms open over the others, a host screen replaces the host screen.</summary>
        protected void ProcessScreen(Screen screen)
        {
            lock (m_OpenScreens)
            {
                if (screen.Popup || screen.MasterForm)
                {
                    m_OpenScreens.Remove(screen);
                    m_OpenScreens.Add(screen);
                }
                else
                    m_BaseScreen = screen;
            }
        }

        /// <summary>Closes the active form or popup.</summary>
        protected void CloseScreen(PopScreenOptions options)
        {
            lock (m_OpenScreens)
            {
                if (m_OpenScreens.Count > 0 && (options == PopScreenOptions.CloseAllowed || !m_OpenScreens[m_OpenScreens.Count - 1].Popup))
                    m_OpenScreens.RemoveAt(m_OpenScreens.Count - 1);
            }
        }

        protected virtual void OnSessionUpdated(HostScreenDataQueueEntry update)
        {
        }

        protected virtual void OnSessionDisconnected(ExceptionDispatchInfo exception)
        {
        }

        public IEnumerator<IScreen> GetEnumerator()
        {
            lock (m_OpenScreens)
                return new[] { m_BaseScreen }.Where(s => s != null).Concat(m_OpenScreens).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool dispose)
        {
            m_HostScreenDataQueue.Complete();
        }
    }

    public interface IApplicationObject
    {
        string Name { get; }
        object RunScript(string scriptName, string functionName, object[] arguments);
        string[] PlayTransaction(string transactionName, bool wait, string[] arguments);
    }

    /// <summary>A remote procedure call object that scripts create.</summary>
    public class RpcObject
    {
    }

    /// <summary>A database connection object that scripts create.</summary>
    public class DbConnectionObject
    {
        public DbConnectionObject(string connectionString, Fields.DBServerType serverType, string name)
        {
            ConnectionString = connectionString;
            ServerType = serverType;
            Name = name;
        }

        public string ConnectionString { get; }
        public Fields.DBServerType ServerType { get; }
        public string Name { get; }
    }

    /// <summary>The App object of the scripts: connections, forms, dialogs, scripts, transactions and web services.</summary>
    public class ApplicationObject : IApplicationObject
    {
        protected readonly IDisplayManager m_DisplayManager;
        protected readonly ISettings m_Settings;
        protected readonly IRepository m_Repository;
        protected readonly IEventQueue m_EventQueue;
        protected readonly IRuntimeEnvironment m_RuntimeEnvironment;
        protected readonly ILicenseProvider m_LicenseProvider;
        protected readonly Func<RpcObject> m_CreateRpcObject;
        protected readonly Func<string, Fields.DBServerType, string, DbConnectionObject> m_CreateDbObject;

        public ApplicationObject(IDisplayManager displayManager, HostInstance hostInstance, ISettings settings, IRepository repository, IEventQueue eventQueue,
            IRuntimeEnvironment runtimeEnvironment, ILicenseProvider licenseProvider, Func<RpcObject> createRpcObject, Func<string, Fields.DBServerType, string, DbConnectionObject> createDbObject)
        {
            m_DisplayManager = displayManager;
            HostInstance = hostInstance;
            m_Settings = settings;
            m_Repository = repository;
            m_EventQueue = eventQueue;
            m_RuntimeEnvironment = runtimeEnvironment;
            m_LicenseProvider = licenseProvider;
            m_CreateRpcObject = createRpcObject;
            m_CreateDbObject = createDbObject;
        }

        public string Name => "App";
        public HostInstance HostInstance { get; }
        /// <summary>Set when a script is about to change the screen context.</summary>
        public bool ContextWillChange { get; private set; }

        public virtual string RegisteredUser => Environment.UserName;
        public virtual string RegisteredCompany => string.Empty;

        /// <summary>Connects to a repository connection. The stand-in has no host connection to open.</summary>
        public virtual bool Connect(string connection, int iAlreadyConnected = 0)
        {
            Connection found = m_Repository.ConnectionManager.Find(connection);
            if (found == null)
                return false;
            throw new NewlookRuntimeException("Connection '" + connection + "' can't be opened: the stand-in engine has no host connection.");
        }

        public virtual void Disconnect(DisconnectOption disconnectOption = 0)
        {
            (m_DisplayManager.Session as IHostSession)?.Disconnect();
        }

        /// <summary>Opens a recorded session file; the stand-in engine reads none.</summary>
        public virtual bool OpenFile(string fileName, int alreadyConnected = 1)
        {
            if (!System.IO.File.Exists(fileName))
                return false;
            throw new NewlookRuntimeException("File '" + fileName + "' can't be opened: the stand-in engine reads no session files.");
        }

        /// <summary>Opens a form of the repository over the screens shown.</summary>
        public virtual void OpenForm(string formName, string arguments)
        {
            Func<Screen> createForm;
            if (!(m_Repository is SidRepository repository) || !repository.Forms.TryGetValue(formName ?? string.Empty, out createForm))
                throw new NewlookRuntimeException("Form '" + formName + "' is not in the repository.");
            if (!(m_DisplayManager is DisplayManager displayManager))
                throw new NewlookRuntimeException("Form '" + formName + "' can't be shown.");
            displayManager.OpenForm(createForm());
        }

        public virtual int MsgBox(string sPrompt, string sTitle, int iIcons = 0, int iButtons = 0)
        {
            return 2;
        }

        public virtual int InputBox(string sPrompt, string sTitle, ref string sValue, string helpFile = "", int helpContext = 0)
        {
            return 2;
        }

        public virtual object[] WebCall(string sOperation, uint dwTimeOut, params object[] args)
        {
            return WebCallEx(sOperation, dwTimeOut, args, new LValue[0]);
        }

        public virtual object[] WebCallEx(string sOperation, uint dwTimeOut, object[] args, LValue[] returnArgs)
        {
            CheckWebServiceSupport();
            throw new NewlookRuntimeException("No web-service proxy for '" + sOperation + "'.");
        }

        public virtual void WebDescription(string wsdl, string sOperation, string sAlias = "")
        {
            CheckWebServiceSupport();
        }

        /// <summary>Calls a function of a repository script for a web-service request; the licence must allow web services.</summary>
        public object RunScript(string scriptName, string functionName, object[] arguments)
        {
            CheckWebServiceSupport();
            var script = m_Repository.RunnableManager.Find(scriptName) as IScript;
            if (script == null)
                throw new NewlookRuntimeException("Script '" + scriptName + "' is not in the repository.");
            return script.CallFunction(m_RuntimeEnvironment, functionName, arguments);
        }

        /// <summary>Plays a recorded host transaction for a web-service request; the licence must allow web services.</summary>
        public string[] PlayTransaction(string transactionName, bool wait, string[] arguments)
        {
            CheckWebServiceSupport();
            throw new NewlookRuntimeException("Transaction '" + transactionName + "' can't be played: the stand-in engine has no host connection.");
        }

        protected void FlagContextWillChange()
        {
            ContextWillChange = true;
        }

        protected void UpdateFormProperties()
        {
            ContextWillChange = false;
        }

        private void CheckWebServiceSupport()
        {
            ILicense license = m_LicenseProvider.License;
            if (license == null || !license.IsWebServiceSupportAllowed)
                throw new LicenseException("Web services are not allowed by the licence.");
        }
    }

    /// <summary>The Sys object of the scripts: hyperlinks, sounds and keys.</summary>
    public class SystemObject
    {
        public SystemObject(IDisplayManager displayManager, IRepository repository, IRuntimeEnvironment runtimeEnvironment, IEventQueue eventQueue)
        {
            DisplayManager = displayManager;
            Repository = repository;
            RuntimeEnvironment = runtimeEnvironment;
            EventQueue = eventQueue;
        }

        protected IDisplayManager DisplayManager { get; }
        protected IRepository Repository { get; }
        protected IRuntimeEnvironment RuntimeEnvironment { get; }
        protected IEventQueue EventQueue { get; }

        public string Name => "Sys";

        public virtual void OpenHyperlink(string sUrl, string sBookmark = "")
        {
            throw new NewlookRuntimeException("No browser to open '" + sUrl + "'.");
        }

        public virtual void PlaySound(int iSound, string sFilename, bool bWait)
        {
        }

        /// <summary>Sends keys to this session, or to another program when one is named.</summary>
        public void SendKeys(string keys, int wait = 0, string app = "")
        {
            if (string.IsNullOrEmpty(app))
                SendKeysInternal(keys, wait);
            else
                SendKeysExternal(app, keys, wait);
        }

        protected virtual void SendKeysExternal(string app, string keys, int iWait)
        {
            throw new NewlookRuntimeEnumException<RuntimeErrors>(RuntimeErrors.SYS_Failed_to_send_keystrokes_to_another_motif_process);
        }

        protected virtual void SendKeysInternal(string keys, int iWait)
        {
            (DisplayManager.ActiveScreen as Screen)?.QueueKeys(keys, DisplayManager.ActiveScreen.ActiveControl);
        }
    }

    public static class SystemObjectExtensions
    {
        public static ApplicationContext.SystemObject SystemObject(GlobalObjectCollection globals)
        {
            return globals.Find<ApplicationContext.SystemObject>();
        }

        public static IApplicationObject AppObject(this GlobalObjectCollection globals)
        {
            return globals.Find<IApplicationObject>();
        }
    }

    public interface IApplicationRuntimeEnvironment : IRuntimeEnvironment
    {
    }

    /// <summary>The runtime of a session: its globals are the App and Sys objects.</summary>
    public class ApplicationRuntimeEnvironment : RuntimeEnvironment, IApplicationRuntimeEnvironment
    {
        public ApplicationRuntimeEnvironment(IRunnableManager runnableManager, Lazy<IApplicationObject> appObject, Lazy<SystemObject> sysObject)
            : base(runnableManager, new RuntimeManager(EmptyBreakPointCollection.Instance, NullDispatcher.Instance, RuntimeContextFactory.Empty), new Builtins(), CreateGlobals(appObject, sysObject), NullDispatcher.Instance)
        {
        }

        private static GlobalObjectCollection CreateGlobals(Lazy<IApplicationObject> appObject, Lazy<SystemObject> sysObject)
        {
            var globals = new GlobalObjectCollection();
            globals.Add("App", () => appObject.Value);
            globals.Add("Sys", () => sysObject.Value);
            return globals;
        }
    }
}
