// Stand-in for the session engine (ixrinia.*) that obderio runs on: the Autofac modules that register its services.
using System;
using Autofac;
using ixrinia.ApplicationContext;
using ixrinia.Fields;
using ixrinia.License;
using ixrinia.Objects;
using ixrinia.Recognition;
using ixrinia.Runtime;

namespace ixrinia.ApplicationContext
{
    /// <summary>
    /// Registers the engine services a session resolves: licence provider, screen factory, event and
    /// key queues, display host, runtime environment, Rpc and database objects, and a default host instance.
    /// Per-session services live once per lifetime scope.
    /// </summary>
    public class ApplicationModule : Module
    {
        public ApplicationModule(ProductType productType, ClientType clientType)
        {
            ProductType = productType;
            ClientType = clientType;
        }

        protected ProductType ProductType { get; }
        protected ClientType ClientType { get; }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<LicenseProvider>().As<ILicenseProvider>().SingleInstance();
            builder.RegisterType<ScreenFactory>().As<IScreenFactory>().SingleInstance();
            builder.RegisterInstance(NullDispatcher.Instance).As<IDispatcher>();
            builder.Register(c => new HostInstance { ClientType = ClientType }).InstancePerLifetimeScope();
            builder.RegisterType<EventQueue>().As<IEventQueue>().InstancePerLifetimeScope();
            builder.RegisterType<KeyIssuer>().As<IKeyIssuer, IKeyQueue>().InstancePerLifetimeScope();
            builder.RegisterType<OpenAccessDisplayHostSession>().As<IOpenAccessDisplayHostSession>().InstancePerLifetimeScope();
            builder.RegisterType<ApplicationRuntimeEnvironment>().As<IApplicationRuntimeEnvironment, IRuntimeEnvironment>().InstancePerLifetimeScope();
            builder.RegisterType<RpcObject>().AsSelf();
            builder.Register((c, p) => new DbConnectionObject(p.Positional<string>(0), p.Positional<DBServerType>(1), p.Positional<string>(2))).AsSelf();
        }
    }
}

namespace ixrinia.Actions
{
    /// <summary>Registers the action manager shared by all sessions.</summary>
    public class ActionsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ActionManager>().AsSelf().SingleInstance();
        }
    }
}
