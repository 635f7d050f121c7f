using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Moq;
using obderio.Controllers;
using obderio.Web;
using Xunit;

namespace obderio.Tests
{
    public class ErrorControllerTests
    {
        private static ErrorController Controller()
        {
            var sessionProvider = new Mock<ISessionProvider>();
            // With an empty session table, GlobalError still returns the Error view.
            sessionProvider.Setup(p => p.Sessions).Returns(new Dictionary<string, SessionInformation>());
            return new ErrorController(sessionProvider.Object);
        }

        [Fact]
        public void AnErrorShowsTheErrorPage()
        {
            var view = Assert.IsType<ViewResult>(Controller().GlobalError(500, new InvalidOperationException("engine failed")));

            Assert.Equal("Error", view.ViewName);
            // The exception passed in is exposed to the view through HandleErrorInfo.
            Assert.Equal("engine failed", ((HandleErrorInfo)view.Model).Exception.Message);
        }
    }
}
