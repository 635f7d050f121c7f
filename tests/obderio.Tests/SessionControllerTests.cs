using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Autofac;
using ixrinia.ApplicationContext;
using ixrinia.Fields;
using ixrinia.License;
using ixrinia.Recognition;
using ixrinia.Utilities;
using Moq;
using obderio.Controllers;
using obderio.Models.ModelBinders;
using obderio.Models.Session;
using obderio.ViewModels.Session;
using obderio.ViewModels.Session.Controls;
using obderio.Web;
using obderio.Web.Configuration;
using obderio.Web.Helpers;
using Xunit;

namespace obderio.Tests
{
    /// <summary>
    /// Sessions past the licence check: the web app's container with a session monitor that counts
    /// sessions without asking the licence, and a repository form that the session opens at start
    /// (form= in the query string of the first request).
    /// </summary>
    public abstract class SessionTestBase
    {
        protected const string SessionID = "S1";

        internal class AllowingSessionMonitor : ISessionMonitor
        {
            public void AddThinClientSession() { ThinClientCurrentSessions++; }
            public void RemoveThinClientSession() { ThinClientCurrentSessions--; }
            public int ThinClientTotalSessions => ThinClientCurrentSessions;
            public int ThinClientCurrentSessions { get; private set; }
            public int ThinClientPeakSessions => ThinClientCurrentSessions;
            /// <summary>
            /// Allows any number of sessions. Total and peak simply mirror the current count.
            /// </summary>
            public int ThinClientAllowedSessions => int.MaxValue;
        }

        protected readonly ISessionProvider m_Provider;
        internal readonly AllowingSessionMonitor m_Monitor = new AllowingSessionMonitor();
        protected readonly Screen m_Form = new Screen("MAIN", 640, 480) { Title = "Main form" };
        protected readonly TextBoxField m_Name;
        /// <summary>
        /// These items back the mocked session state for every controller of one test, so each
        /// NewController acts as the same browser session.
        /// </summary>
        private readonly Hashtable m_SessionItems = new Hashtable();
        protected readonly SessionController m_Controller;

        protected SessionTestBase()
        {
            m_Name = (TextBoxField)m_Form.Controls.Add("txtName", ControlType.Textbox, "old", 10, 10, 100, 20);

            var settings = new HttpSettings();
            // GetTempFileName creates an empty file, which stands as the shared repository file.
            settings.General.StoredRepositoryShared = Path.GetTempFileName();
            var configuration = new Mock<IConfigurationProvider>();
            configuration.Setup(c => c.Settings).Returns(settings);
            configuration.Setup(c => c.Stats).Returns(new Stats());
            var builder = new ContainerBuilder();
            builder.RegisterModule(new HttpApplicationModule(ProductType.Custom, Path.GetTempPath(), configuration.Object, ClientType.Web));
            // Autofac uses the last registration of a service. This one therefore replaces any
            // monitor the module registers, so sessions are counted here and the licence is not
            // asked.
            builder.RegisterInstance(m_Monitor).As<ISessionMonitor>();
            var container = builder.Build();
            // The factory always returns the same m_Form. Tests can then check m_Name and the
            // form's input keys after a post.
            container.Resolve<ISharedSessionResourceManager>().GetResources(settings, SessionID).Repository.Forms["MAIN"] = () => m_Form;
            m_Provider = container.Resolve<ISessionProvider>();

            // The session reads form=MAIN from this session item. The mocked request's query
            // string stays empty.
            m_SessionItems["QUERY_STRING"] = new NameValueCollection { { "form", "MAIN" } };
            m_Controller = NewController("ActiveSession");
        }

        /// <summary>
        /// A controller for one more request of the same browser session.
        /// </summary>
        protected SessionController NewController(string action)
        {
            var controller = new SessionController(m_Provider);
            controller.ControllerContext = new ControllerContext(HttpContext(), RouteData(action), controller);
            controller.Url = new UrlHelper(new RequestContext(controller.HttpContext, controller.RouteData), new RouteCollection());
            return controller;
        }

        private static RouteData RouteData(string action)
        {
            var routeData = new RouteData();
            routeData.Values["controller"] = "Session";
            routeData.Values["action"] = action;
            return routeData;
        }

        private HttpContextBase HttpContext()
        {
            var session = new Mock<HttpSessionStateBase>();
            session.Setup(s => s.SessionID).Returns(SessionID);
            // Reads through the indexer and writes through Add both go to m_SessionItems.
            session.Setup(s => s[It.IsAny<string>()]).Returns((string key) => m_SessionItems[key]);
            session.Setup(s => s.Add(It.IsAny<string>(), It.IsAny<object>())).Callback((string key, object value) => m_SessionItems[key] = value);
            var request = new Mock<HttpRequestBase>();
            request.Setup(r => r.Headers).Returns(new NameValueCollection());
            request.Setup(r => r.QueryString).Returns(new NameValueCollection());
            request.Setup(r => r.Browser).Returns(ViewModelTests.Browser());
            var context = new Mock<HttpContextBase>();
            context.Setup(c => c.Session).Returns(session.Object);
            context.Setup(c => c.Request).Returns(request.Object);
            context.Setup(c => c.Response).Returns(new Mock<HttpResponseBase>().Object);
            context.Setup(c => c.Application).Returns(new Mock<HttpApplicationStateBase>().Object);
            // A new Items table for each context, so nothing carries over from one request to the
            // next.
            context.Setup(c => c.Items).Returns(new Hashtable());
            return context.Object;
        }

        protected SessionModel Post(NameValueCollection form)
        {
            var bindingContext = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(SessionModel)),
                ValueProvider = new NameValueCollectionValueProvider(form, CultureInfo.InvariantCulture)
            };
            // The binder runs in the first controller's context, so it binds to that controller's
            // session.
            return (SessionModel)new SessionModelBinder(m_Provider).BindModel(m_Controller.ControllerContext, bindingContext);
        }

    }

    public class SessionControllerTests : SessionTestBase
    {
        [Fact]
        public void TheSessionPageShowsTheFormTheSessionOpened()
        {
            var view = Assert.IsType<ViewResult>(m_Controller.ActiveSession());

            Assert.Equal("~/Views/Session/SessionPage.cshtml", view.ViewName);
            var viewModel = Assert.IsType<SessionViewModel>(view.ViewData["ViewModel"]);
            Assert.Equal("MAIN", viewModel.ActiveForm.Screen.Name);
            Assert.IsType<TextBoxViewModel>(viewModel.ActiveForm.Canvas.ChildControls[m_Name.ID]);
        }

        [Fact]
        public void PostedValuesAndAFunctionKeyReachTheScreen()
        {
            // This first request creates the session and opens MAIN. A post needs that session to
            // exist.
            m_Controller.ActiveSession();
            var form = new NameValueCollection
            {
                { "Action", "{F3}" },
                { "TopScreen." + BrowserToServerIDConverter.BrowserControlID(m_Name.ID) + ".Text", "new" }
            };

            var result = Assert.IsType<RedirectToRouteResult>(m_Controller.ActiveSession(Post(form)));

            Assert.Equal("ActiveSession", result.RouteValues["action"]);
            Assert.Equal("new", m_Name.Text);
            Assert.Contains(m_Form.InputKeys, key => key.Key == VirtualKey.F3);
        }

        [Fact]
        public void KillingTheSessionEndsIt()
        {
            m_Controller.ActiveSession();
            var first = m_Provider.Sessions[SessionID].Session;

            Assert.IsType<RedirectToRouteResult>(m_Controller.KillSession(SessionID));

            Assert.True(first.Disposed);
        }

        [Fact]
        public void AKilledSessionIsRecreatedOnceForTheWebApi()
        {
            m_Controller.ActiveSession();
            m_Controller.KillSession(SessionID);
            var options = SessionOptions.CreateWhenMissing | SessionOptions.RecreateWhenDestroyed;

            // The killed session is recreated on the first call. The second call returns that same
            // session instead of creating another.
            Assert.True(m_Provider.TryGetSession(m_Controller.HttpContext, options, out var first));
            Assert.True(m_Provider.TryGetSession(m_Controller.HttpContext, options, out var second));

            Assert.Same(first, second);
            Assert.Same(first, m_Provider.Sessions[SessionID].Session);
            // The killed session was removed from the count and only one new one was added, so the
            // count is 1.
            Assert.Equal(1, m_Monitor.ThinClientCurrentSessions);
        }

        [Fact]
        public void SessionsGetResourcesWithoutASharedRepository()
        {
            // The settings have no StoredRepositoryShared, yet a repository must still be
            // returned.
            var resources = new SharedSessionResourceManager(new ixrinia.Runtime.ActionManager()).GetResources(new HttpSettings(), SessionID);

            Assert.NotNull(resources.Repository);
        }

        [Fact]
        public void ClosingTheSessionShowsTheDestroyedPage()
        {
            m_Controller.ActiveSession();
            var session = m_Provider.Sessions[SessionID].Session;

            var view = Assert.IsType<ViewResult>(m_Controller.CloseSession());

            Assert.Equal("SessionDestroyedPage", view.ViewName);
            Assert.True(session.Disposed);
        }

        [Fact]
        public void TheActiveFormPageShowsTheActiveFormOnly()
        {
            m_Controller.ActiveSession();

            var view = Assert.IsType<ViewResult>(NewController("ActiveForm").ActiveForm());

            Assert.Equal("~/Views/Session/ActiveFormPage.cshtml", view.ViewName);
            Assert.Equal("MAIN", ((SessionViewModel)view.ViewData["ViewModel"]).ActiveForm.Screen.Name);
        }

        [Fact]
        public void AChildSessionRunsBesideItsParentUntilClosed()
        {
            m_Controller.ActiveSession();
            var parent = m_Provider.Sessions[SessionID].Session;

            var view = Assert.IsType<ViewResult>(NewController("ChildSession").ChildSession("c1"));
            Assert.True(m_Provider.TryGetChildSession(m_Controller.HttpContext, "c1", out var child));
            Assert.NotSame(parent, child);
            Assert.Equal("~/Views/Session/SessionPage.cshtml", view.ViewName);

            // The action name is used exactly as the controller spells it.
            Assert.Equal("ChildSessionDestroyedPage", Assert.IsType<ViewResult>(NewController("CloseChildSesion").CloseChildSesion("c1")).ViewName);
            Assert.True(child.Disposed);
            Assert.False(parent.Disposed);
        }

        [Fact]
        public void TheSessionHandlesAnEngineErrorOnce()
        {
            m_Controller.ActiveSession();
            var environment = m_Provider.Sessions[SessionID].Session.RuntimeEnvironment;

            var type = environment.GetType();
            // The Error field is looked for up the base types because the runtime environment's
            // own class may not declare it.
            while (type.GetField("Error", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) == null)
                type = type.BaseType;
            var handlers = (System.Delegate)type.GetField("Error", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(environment);

            // Exactly one handler means the session subscribed to the error only once.
            Assert.Single(handlers.GetInvocationList());
        }

        [Fact]
        public void WithoutASessionTheChildIsRefusedAndClosed()
        {
            // No ActiveSession call here, so no parent session exists for the child.
            var result = Assert.IsType<RedirectToRouteResult>(NewController("ChildSession").ChildSession("c1"));

            Assert.Equal("CloseSession", result.RouteValues["action"]);
        }
    }
}
