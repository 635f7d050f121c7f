using System.Collections.Specialized;
using System.Globalization;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ixrinia.ApplicationContext;
using ixrinia.Fields;
using Moq;
using obderio.Models.ModelBinders;
using obderio.Models.Session;
using obderio.Web;
using obderio.Web.Helpers;
using Xunit;

namespace obderio.Tests
{
    public class BindingTests
    {
        /// <summary>
        /// A static constructor runs once, before the first test, so the global provider list gets
        /// the field binders only once.
        /// </summary>
        static BindingTests()
        {
            // What the web host registers at start: the field binders.
            ModelBinderProviders.BinderProviders.Add(new FieldModelBinderProvider());
        }

        private static ModelBindingContext Context(object model, string modelName, NameValueCollection form)
        {
            return new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(() => model, model?.GetType() ?? typeof(SessionModel)),
                ModelName = modelName,
                ValueProvider = new NameValueCollectionValueProvider(form, CultureInfo.InvariantCulture)
            };
        }

        private static ControllerContext ControllerContext()
        {
            return new ControllerContext { HttpContext = new Mock<HttpContextBase>().Object, RouteData = new RouteData() };
        }

        private static SessionModel BindSession(Screen topScreen, NameValueCollection form)
        {
            var session = new Mock<IHttpSession>();
            session.Setup(s => s.TopScreen).Returns(topScreen);
            var found = session.Object;
            var sessionProvider = new Mock<ISessionProvider>();
            // Any context asking with SessionOptions.None gets the mocked session, whose TopScreen
            // is the screen under test.
            sessionProvider.Setup(p => p.TryGetSession(It.IsAny<HttpContextBase>(), SessionOptions.None, out found)).Returns(true);

            // The empty model name makes the binder read form keys without a prefix, such as
            // "Action" and "ActiveInput".
            return (SessionModel)new SessionModelBinder(sessionProvider.Object).BindModel(ControllerContext(), Context(null, "", form));
        }

        [Fact]
        public void PostedFormValuesGoToTheScreenFields()
        {
            var screen = new Screen("MAIN", 800, 600);
            var name = (TextBoxField)screen.Controls.Add("txtName", ControlType.Textbox, "old", 10, 10, 100, 20);
            var form = new NameValueCollection
            {
                { "Action", "Enter" },
                { "ActiveInput", "{\"Screen\":2,\"FieldID\":" + name.ID + "}" },
                { "TopScreen." + BrowserToServerIDConverter.BrowserControlID(name.ID) + ".Text", "new" }
            };

            var model = BindSession(screen, form);

            Assert.Equal("new", name.Text);
            Assert.Equal("Enter", model.ActionResult.InputAction);
            Assert.Equal(name.ID, model.ActionResult.InputFieldID);
        }

        [Fact]
        public void TransitionalScreenTakesNoInputAndSendsTheFirstAction()
        {
            // On a transitional screen the posted field value is ignored and Action becomes "1".
            var screen = new Screen("WAIT", 800, 600) { Transitional = true };
            var name = (TextBoxField)screen.Controls.Add("txtName", ControlType.Textbox, "old", 10, 10, 100, 20);
            var form = new NameValueCollection { { "TopScreen." + BrowserToServerIDConverter.BrowserControlID(name.ID) + ".Text", "new" } };

            var model = BindSession(screen, form);

            Assert.Equal("old", name.Text);
            Assert.Equal("1", model.Action);
        }

        [Fact]
        public void InvalidTextIsKeptWithAModelError()
        {
            var screen = new Screen("MAIN", 800, 600);
            var name = (TextBoxField)screen.Controls.Add("txtName", ControlType.Textbox, "", 10, 10, 100, 20);
            // The seven-character text exceeds MaxLength 3, yet it is still assigned; only the
            // model state marks F.Text invalid.
            name.MaxLength = 3;
            var context = Context(name, "F", new NameValueCollection { { "F.Text", "toolong" } });

            new FieldModelBinder().BindModel(ControllerContext(), context);

            Assert.Equal("toolong", name.Text);
            Assert.False(context.ModelState.IsValidField("F.Text"));
        }
    }
}
