/*
 * Configures the Autofac container for the web host. Load registers the client type, configuration
 * and credentials, calls the base module, and then adds the session services, a request-state
 * manager whose handler is chosen from the session thread state, a singleton session provider and
 * a singleton session monitor. AttachToComponentRegistration hooks the activation of two services.
 * The runtime environment gets its errors routed to HttpErrorHandler and its query-string
 * variables loaded. The license provider gets a license built from command-line switches.
 * CreateSession, handed to the session provider as its factory, opens a child lifetime scope for
 * each session and returns the session wrapped in Owned, so disposing it ends that scope.
 */
using Autofac;
using Autofac.Core;
using Autofac.Core.Registration;
using Autofac.Features.OwnedInstances;
using obderio.Web.Configuration;
using obderio.Web.Helpers;
using ixrinia.Actions;
using ixrinia.ApplicationContext;
using ixrinia.Communications;
using ixrinia.Configuration;
using ixrinia.License;
using ixrinia.Objects;
using ixrinia.Recognition;
using ixrinia.Repository;
using ixrinia.Repository.Interfaces;
using ixrinia.Runtime;
using ixrinia.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace obderio.Web
{
    public class HttpApplicationModule : ApplicationModule
    {
        /// <summary>
        /// Defaults to a custom product, a new ConfigurationProvider and the web client type.
        /// </summary>
        public HttpApplicationModule(string serverPath)
            : this(ProductType.Custom, serverPath, new ConfigurationProvider(), ClientType.Web)
        {
        }

        public HttpApplicationModule(ProductType productType, string serverPath, IConfigurationProvider globalConfigurationProvider, ClientType clientType = ClientType.Web)
            : base(productType, clientType)
        {
            ServerPath = serverPath;
            GlobalConfigurationProvider = globalConfigurationProvider;
            DefaultClientType = clientType;
        }
        private string ServerPath { get; }
        private IConfigurationProvider GlobalConfigurationProvider { get; }
        private ClientType DefaultClientType { get; }

        /// <summary>
        /// Order matters here: Autofac uses the last registration of a service as its default, so
        /// anything registered after base.Load replaces a base registration for the same service.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // Client type
            builder.Register(c => DefaultClientType).As<ClientType>();

            builder.RegisterInstance(GlobalConfigurationProvider).As<IConfigurationProvider>();
            builder.RegisterType<GlobalCredentialsProvider>().As<ICredentialsProvider>();

            base.Load(builder);

            builder.RegisterModule<ActionsModule>();

            // Distributed support
            builder.RegisterType<NullLicenseRemoteHost>().As<ILicenseRemoteHost>();

            // One resource manager serves the whole container and is shared by all sessions. The
            // input handler gets one instance per lifetime scope, which means one per session
            // scope.
            builder.RegisterType<SharedSessionResourceManager>().As<ISharedSessionResourceManager>().SingleInstance();
            builder.RegisterType<ProcessInputHandler>().As<IProcessInputHandler>().InstancePerLifetimeScope();

            // This list stores the loaded options from the url for the web service
            // They are needed by the phases further below to process session variable options (for scripting)
            builder.RegisterType<List<QueryOption>>().AsSelf();
            
            // These use the default per-dependency lifetime, so every call to the Func factories
            // below builds a new handler.
            builder.RegisterType<SessionStartRequestHandler>().AsSelf();
            builder.RegisterType<DefaultSessionRequestHandler>().AsSelf();
            builder.RegisterType<SessionRequestWaitingHandler>().AsSelf();

            // Request state manager
            builder.Register(c =>
                {
                    // Resolving the factories here, rather than calling c.Resolve inside the
                    // handler selector, keeps the selector from using the registration context c
                    // after this lambda has returned.
                    Func<SessionStartRequestHandler> sessionStartHandler = c.Resolve<Func<SessionStartRequestHandler>>();
                    Func<DefaultSessionRequestHandler> defaultHandler = c.Resolve<Func<DefaultSessionRequestHandler>>();
                    Func<SessionRequestWaitingHandler> waitingHandler = c.Resolve<Func<SessionRequestWaitingHandler>>();

                    // Resolve the type registered here so we can inject it in to the state manager
                    return new HttpStateManager(c.Resolve<IRuntimeEnvironment>(), c.Resolve<IDisplayManager>(), (SessionThreadState sessionState) =>
                        {
                            // None maps to the session-start handler, Exited to
                            // DefaultSessionRequestHandler and WaitingForInput to the waiting
                            // handler. Any other state throws InvalidOperationException.
                            switch (sessionState)
                            {
                                case SessionThreadState.None:
                                    return sessionStartHandler();
                                case SessionThreadState.Exited:
                                    return defaultHandler();
                                case SessionThreadState.WaitingForInput:
                                    return waitingHandler();
                                default:
                                    throw new InvalidOperationException();
                            }
                        })
                    { };
                }).As<ISessionRequestStateManager>().InstancePerLifetimeScope();

            builder.RegisterType<HttpSession>().As<IHttpSession>().InstancePerLifetimeScope();

            // A single HttpDisplayManager per scope serves all three service types. After
            // activation its screen wait is set to 3000 ms.
            builder.RegisterType<HttpDisplayManager>().As<IHttpDisplayManager, IDisplayManager, DisplayManager>().InstancePerLifetimeScope().OnActivated(p => p.Instance.WaitForScreenInMilliseconds = 3000);
            builder.RegisterType<HttpErrorHandler>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<HttpAppObject>().As<IApplicationObject>().InstancePerLifetimeScope();
            builder.RegisterType<HttpSysObject>().As<SystemObject>().InstancePerLifetimeScope();

            // The session provider is a singleton.  
            builder.RegisterType<SessionProvider>()
                .As<ISessionProvider>()
                .WithParameter(new TypedParameter(typeof(SessionFactoryDelegate), new SessionFactoryDelegate(CreateSession)))
                .SingleInstance();

            // The monitor receives ServerPath as its string constructor argument and, like the
            // session provider, is shared container-wide.
            builder.RegisterType<SessionMonitor>()
                .WithParameter(new TypedParameter(typeof(string), ServerPath))
                .As<ISessionMonitor>()
                .SingleInstance();
        }

        protected override void AttachToComponentRegistration(IComponentRegistry componentRegistry, IComponentRegistration registration)
        {
            base.AttachToComponentRegistration(componentRegistry, registration);
            // A session scope sees the root's registrations again as copies that activate the
            // original: hook the original only, or every error is handled twice.
            if (!ReferenceEquals(registration, registration.Target))
                return;

            // When the runtime environment is built in a scope, that scope's HttpErrorHandler is
            // subscribed to its Error event and the scope's query options are applied to it as
            // variables.
            if (registration.Services.OfType<TypedService>().Any(s => s.ServiceType == typeof(IRuntimeEnvironment)))
            {
                registration.Activating += (s, e) =>
                {
                    IRuntimeEnvironment runtimeEnvironment = (IRuntimeEnvironment)e.Instance;

                    HttpErrorHandler errorHandler = e.Context.Resolve<HttpErrorHandler>();
                    runtimeEnvironment.Error += new ErrorHandler(errorHandler.OnError);

                    List<QueryOption> queryOptions = e.Context.Resolve<List<QueryOption>>();
                    ProcessSessionVariableOptions(runtimeEnvironment.VariableManager, queryOptions);
                };
            }

            if (registration.Services.OfType<TypedService>().Any(s => s.ServiceType == typeof(ILicenseProvider)))
            {
                // The license is assigned while the provider is still activating, before any
                // consumer receives the provider.
                registration.Activating += (sender, args) => OnLicenseProviderActivating((ILicenseProvider)args.Instance);
            }
        }
        private static void OnLicenseProviderActivating(ILicenseProvider licenseProvider)
        {
            string[] args = Environment.GetCommandLineArgs();

            // Defaults to Engage. The first recognised switch wins, compared case-insensitively,
            // so "-NewLook -enterprise" yields Plus.
            var productType = ProductType.Engage;
            foreach (string arg in args)
            {
                if (string.Compare(arg, "-enterprise", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    productType = ProductType.Enterprise;
                    break;
                }
                else if (string.Compare(arg, "-newlook", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    productType = ProductType.Plus;
                    break;
                }
            }

            // The last two factory delegates throw NotSupportedException whenever they are
            // invoked.
            var licenseFactory = new LicenseFactory(productType, new ixrinia.Utilities.Registry(), LicenseFactory.CreateProtectionPlusLocalLicense, (_) => throw new NotSupportedException(), (_) => throw new NotSupportedException());
            licenseProvider.License = new ObdeRioDeveloperLicense(productType, licenseFactory);            

            // The version written to trace is read from the license that was just assigned.
            new VersionInformation(licenseProvider.License).WriteVersionToTrace();
        }
        /// <summary>
        /// Only Set options whose value splits on commas into exactly two parts become variables.
        /// "color,red" adds color = "red"; "a,b,c" and "a" are skipped; "name," adds name with an
        /// empty value.
        /// </summary>
        private static void ProcessSessionVariableOptions(IVariableManager variableManager, List<QueryOption> queryOptionList)
        {
            // Variables are provided in the form name,value
            (from option in queryOptionList where option.Type == QueryType.Set select new { option, optionSplit = option.Value.Split(',') })
                .Where(c => c.optionSplit.Length == 2).Select(c => new { Name = c.optionSplit[0], Value = c.optionSplit[1] })
                .ForEach(arg =>
                {
                    variableManager.Add(arg.Name, Value.From(arg.Value));
                });
        }
        /// <summary>
        /// Each session gets its own child scope, and the registrations below exist only inside it.
        /// Per-lifetime-scope services such as HttpSession, HttpDisplayManager and
        /// ProcessInputHandler are therefore created once per session.
        /// </summary>
        private static Owned<IHttpSession> CreateSession(ILifetimeScope parentScope, string sessionID, List<QueryOption> queryOptionsList, ClientType clientType, ISharedSessionResources resources)
        {
            // Create a per-session scope for the new session            
            ILifetimeScope sessionScope = parentScope.BeginLifetimeScope(builder =>
            {
                // Resource Manager is singleton
                builder.RegisterInstance(resources).As<ISharedSessionResources>();

                // The client type for the session comes from this call's argument, not from
                // DefaultClientType.
                builder.Register(c => new HostInstance() { ClientType = clientType}).InstancePerLifetimeScope();

                // Within the session scope this registration supersedes the module's plain
                // List<QueryOption>. Resolving the list here, as the runtime environment
                // activation hook does, therefore returns this session's options rather than a new
                // empty list.
                builder.Register(c => queryOptionsList).InstancePerLifetimeScope();
                    
                // Specific to HTTP context
                builder.Register(c => new HttpSessionSettings(resources.Settings))
                    .As<ICommonUserConfiguration, IHttpSettings, ISettings>()
                    .InstancePerLifetimeScope();

                // Make Shared Resources available to dependents
                builder.Register(c => resources.Repository).AsSelf().As<IRepository>().InstancePerLifetimeScope().ExternallyOwned();
                // The repository registered above is ExternallyOwned, so ending the session scope
                // does not dispose the shared repository.
                builder.Register(c => resources.Repository.RunnableManager).As<IRunnableManager>().InstancePerLifetimeScope();
                builder.Register(c => resources.Repository.ConnectionManager).As<IConnectionManager>().InstancePerLifetimeScope();
            });

            // The session ID is supplied as the string constructor argument. The Owned wrapper
            // carries the scope, so disposing it disposes the scope and everything created in it.
            return new Owned<IHttpSession>(sessionScope.Resolve<IHttpSession>(new TypedParameter(typeof(string), sessionID)), sessionScope);
        }
    }
}
