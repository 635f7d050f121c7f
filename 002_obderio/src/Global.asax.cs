using System.Collections.Specialized;
using System.Web;
using System.Web.Http;
using System.Web.Http.WebHost;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.SessionState;
using Autofac;
using ixrinia.Utilities;
using obderio.Controllers;
using obderio.Models.ModelBinders;
using obderio.Models.Session;
using obderio.Web;

namespace obderio
{
    /// <summary>
    /// The web application: builds the container from HttpApplicationModule and sets it as the MVC
    /// and Web API resolver, maps the routes, registers the model binders, and joins the session
    /// and error events to the session provider and the global error page.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        private static IContainer Container { get; set; }

        private static ISessionProvider SessionProvider => Container.Resolve<ISessionProvider>();

        protected void Application_Start()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new HttpApplicationModule(Server.MapPath("~")));
            builder.RegisterAssemblyTypes(typeof(MvcApplication).Assembly)
                .Where(type => type.IsPublic && typeof(IController).IsAssignableFrom(type) && type != typeof(NewlookApiController))
                .AsSelf().ExternallyOwned();
            // Its session constructor is for callers that hold a session already.
            builder.RegisterType<NewlookApiController>().UsingConstructor(typeof(ISessionProvider));
            builder.RegisterType<SessionModelBinder>().AsSelf();
            Container = builder.Build();

            var resolver = new AutofacResolver(Container);
            DependencyResolver.SetResolver(resolver);
            GlobalConfiguration.Configure(configuration =>
            {
                configuration.DependencyResolver = resolver;
                configuration.MapHttpAttributeRoutes();
            });

            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            // Style sheets go to the CSS handler even when only their template exists.
            RouteTable.Routes.IgnoreRoute("{*css}", new { css = @".*\.css" });
            RouteTable.Routes.MapRoute("ChildSession", "Session/{action}/{child}",
                new { controller = "Session" }, new { action = "ChildSession|ChildActiveForm|CloseChildSesion" });
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}",
                new { controller = "Session", action = "ActiveSession" });

            ModelBinders.Binders.Add(typeof(SessionModel), Container.Resolve<SessionModelBinder>());
            ModelBinders.Binders.Add(typeof(LookColor), new LookColorModelBinder());
            ModelBinderProviders.BinderProviders.Add(new FieldModelBinderProvider());

            SessionMonitor.Current = Container.Resolve<ISessionMonitor>();
        }

        /// <summary>
        /// The Web API reads the session too: its handlers require session state (Mono's session
        /// module asks the handler, not SetSessionStateBehavior).
        /// </summary>
        private class SessionControllerHandler : HttpControllerHandler, IRequiresSessionState
        {
            public SessionControllerHandler(RouteData routeData) : base(routeData) { }
        }

        protected void Application_PostMapRequestHandler()
        {
            if (Context.Handler is HttpControllerHandler && !(Context.Handler is IRequiresSessionState))
                Context.Handler = new SessionControllerHandler(Request.RequestContext.RouteData);
        }

        protected void Session_Start()
        {
            // The start options (set=, form=, macro=...) of the request that opened the session.
            Session["QUERY_STRING"] = new NameValueCollection(Request.QueryString);
        }

        protected void Application_PreRequestHandlerExecute()
        {
            if (Context.Session != null)
                SessionProvider.SessionBeginRequest(Session.SessionID);
        }

        protected void Application_PostRequestHandlerExecute()
        {
            if (Context.Session != null)
                SessionProvider.SessionEndRequest(Session.SessionID);
        }

        protected void Session_End()
        {
            SessionProvider.RemoveSession(Session.SessionID);
        }

        protected void Application_Error()
        {
            ErrorController.RedirectToGlobalErrorPage(new HttpContextWrapper(Context));
        }
    }
}
