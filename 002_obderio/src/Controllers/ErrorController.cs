/*
 * Renders error pages for the session UI. Errors raised outside controllers reach it through
 * RedirectToGlobalErrorPage, which takes the server's last error, clears it, routes it to
 * GlobalError through the controller factory and ends the response. GlobalError sends a
 * LicenseException to a view tied to KillSession, after storing in the exception's Data the ID of
 * a session that counts against the license. Any other exception goes to the shared Error view.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ixrinia.License;
using obderio.Web;

#endregion

namespace obderio.Controllers
{
    public class ErrorController : Controller
    {
        public ErrorController(ISessionProvider sessionProvider)
        {
            SessionProvider = sessionProvider ??
                              throw new ArgumentNullException(nameof(sessionProvider));
        }

        private ISessionProvider SessionProvider { get; }
        /// <summary>
        /// Always true, so GlobalError sends every LicenseException down the embedded path.
        /// </summary>
        public bool IsEmbedded => true;

        public ActionResult Error(string info)
        {
            // A null info falls back to a fixed message, and the page is tied to
            // Session/ActiveSession.
            var error = new Exception(info ?? "An unexpected error has occurred.");
            return View(new HandleErrorInfo(error, "Session", "ActiveSession"));
        }

        public ActionResult GlobalError(int statusCode, Exception exception)
        {
            if (IsEmbedded && exception is LicenseException)
                return EmbeddedRemoteAccessError(exception);

            return View("Error", new HandleErrorInfo(exception, "Session", "ActiveSession"));
        }

        private ActionResult EmbeddedRemoteAccessError(Exception exception)
        {
            // IDictionary.Add throws on an existing key, so the exception must not already carry
            // Embedded or SessionID entries.
            IDictionary dictionary = exception.Data;
            dictionary.Add("Embedded", IsEmbedded);
            var sessionID = ReturnEmbeddedRemoteSession();
            dictionary.Add("SessionID", sessionID);
            return View("ErrorLicenseEmbedded", new HandleErrorInfo(exception, "Session", "KillSession"));
        }

        /// <summary>
        /// Returns the first session, in the dictionary's enumeration order, whose session counts
        /// against the license. Entries with no info or no session are skipped, and if none is
        /// found the result is an empty string.
        /// </summary>
        private string ReturnEmbeddedRemoteSession()
        {
            foreach (var session in SessionProvider.Sessions)
            {
                var sessionInfo = session.Value;
                if (sessionInfo?.Session != null && sessionInfo.Session.IsLicenseSessionCountConsumer)
                    return sessionInfo.Session.SessionID;
            }

            return string.Empty;
        }

        public static void RedirectToGlobalErrorPage(HttpContextBase httpContext)
        {
            RedirectToGlobalErrorPage(httpContext, ControllerBuilder.Current.GetControllerFactory());
        }

        public static void RedirectToGlobalErrorPage(HttpContextBase httpContext, IControllerFactory controllerFactory)
        {
            var lastError = httpContext.Server.GetLastError();
            // Clearing the error keeps ASP.NET's own error page from replacing the response
            // written here.
            httpContext.Server.ClearError();

            var routeData = new RouteData();
            routeData.Values.Add("controller", "Error");
            routeData.Values.Add("action", "GlobalError");
            routeData.Values.Add("exception", lastError);
            var httpException = lastError as HttpException;
            // An HttpException supplies its own code, for example 404. Any other error, or none,
            // gives 500.
            routeData.Values.Add("statusCode", httpException?.GetHttpCode() ?? 500);

             // Avoid IIS7 getting in the way.
            httpContext.Response.TrySkipIisCustomErrors = true;

            var requestContext = new RequestContext(httpContext, routeData);

            var controller = controllerFactory.CreateController(requestContext, "Error");
            try
            {
                controller.Execute(requestContext);
                // Response.End stops the request once the error view is written. The finally block
                // still releases the controller even when End aborts the thread.
                httpContext.Response.End();
            }
            finally
            {
                controllerFactory.ReleaseController(controller);
            }
        }
    }
}
