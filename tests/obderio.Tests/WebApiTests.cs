using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Results;
using ixrinia.ApplicationContext;
using ixrinia.Runtime;
using obderio.Controllers;
using obderio.Web;
using Xunit;

namespace obderio.Tests
{
    /// <summary>
    /// The Web API over a session past the licence check (see SessionTestBase).
    /// </summary>
    public class WebApiTests : SessionTestBase
    {
        private NewlookApiController Api(string content = null)
        {
            // The session is created only on the first call, so later Api() calls in the same test
            // reuse it.
            if (!m_Provider.Sessions.ContainsKey(SessionID))
                m_Controller.ActiveSession();
            return new NewlookApiController(m_Provider.Sessions[SessionID].Session)
            {
                Request = new HttpRequestMessage { Content = new StringContent(content ?? string.Empty) },
                Configuration = new HttpConfiguration()
            };
        }

        private static T Content<T>(IHttpActionResult result)
        {
            // If the result is a bad request, its message becomes the failure text.
            Assert.False(result is BadRequestErrorMessageResult, (result as BadRequestErrorMessageResult)?.Message);
            return Assert.IsType<OkNegotiatedContentResult<T>>(result).Content;
        }

        [Fact]
        public void TheGlobalsAndVariablesAreListed()
        {
            var model = Content<SortedList<string, object>>(Api().Index());

            Assert.Contains("App", model.Keys);
        }

        [Fact]
        public void AValueSetIsReadBack()
        {
            Assert.IsType<OkResult>(Api("\"blue\"").Put("colour").Result);

            // The value goes in as the JSON string "\"blue\"" and comes back as the plain string
            // blue.
            Assert.Equal("blue", Content<object>(Api().Get("colour").Result));
        }

        [Fact]
        public void AnExpressionIsCalculated()
        {
            // The body is a JSON array holding the arguments of the named function.
            Assert.Equal("ABC", Content<object>(Api("[\"abc\"]").Post("UCase").Result));
        }

        [Fact]
        public void TheWebServicesAreListedAndAnUnknownOneIsNotFound()
        {
            Assert.Empty((IEnumerable<object>)Content<object>(Api().GetWebServices().Result));

            var error = Assert.IsType<BadRequestErrorMessageResult>(Api().PostWebService("none").Result);
            Assert.Equal(NewlookApiController.NoWebServiceFound, error.Message);
        }

        [Fact]
        public void WebServiceCallsAreRefusedByTheLicence()
        {
            // The session monitor only counts sessions, so web service calls still go through the
            // licence.
            var app = (HttpAppObject)Api().Session.RuntimeEnvironment.Globals.AppObject();

            var error = Assert.Throws<NewlookRuntimeEnumException<RuntimeErrors>>(() => app.WebCall("GetQuote", 10));

            Assert.Equal(RuntimeErrors.WebServicesDisabledForRuntime, error.Error);
        }
    }
}
