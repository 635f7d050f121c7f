/*
 * Drives an interactive screen session through MVC pages. GET actions find the screen session for
 * the ASP.NET session, or a named child. They sync its display, submit input automatically for a
 * transitional screen and honour any redirection the session asks for. Then they render the full
 * page, or a partial view for AJAX, with a SessionViewModel in ViewData. POST actions apply the
 * bound input, then redirect back to the matching GET action or return a partial for AJAX. Both
 * hold the session's push-updates queue blocked while they work. Every call into the session
 * passes through HandleExceptions, which turns a closed session into the CloseSession page.
 */
#region

using System;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using obderio.App_Code;
using obderio.Models.Session;
using obderio.ViewModels.Session;
using obderio.Web;
using ixrinia.Fields;

#endregion

namespace obderio.Controllers
{
    /// <summary>
    /// Responses are never cached. ASP.NET session state is required because the screen session is
    /// looked up by its session ID.
    /// </summary>
    [OutputCache(Duration = 0, VaryByParam = "None", NoStore = true)]
    [SessionState(SessionStateBehavior.Required)]
    public class SessionController : Controller
    {
        #region Constructor

        public SessionController(ISessionProvider sessionProvider)
        {
            SessionProvider = sessionProvider ??
                              throw new ArgumentNullException(nameof(sessionProvider));
        }

        #endregion Constructor

        #region Action-methods

        public ActionResult ActiveSession()
        {
            return GetPage("~/Views/Session/SessionPage.cshtml",
                "~/Views/Session/Session.cshtml");
        }

        /// <summary>
        /// Post/redirect/get: a non-AJAX post ends with a redirect to the GET form of this action.
        /// </summary>
        [HttpPost]
        public ActionResult ActiveSession(SessionModel session)
        {
            return PostPage(session,
                "~/Views/Session/Session.cshtml",
                nameof(ActiveSession));
        }

        // This is used as a template for running after the ActiveSession is loaded.
        public ActionResult ChildSession(string child)
        {
            return GetPage("~/Views/Session/SessionPage.cshtml",
                "~/Views/Session/Session.cshtml", child);
        }

        [HttpPost]
        public ActionResult ChildSession(SessionModel session, string child)
        {
            return PostPage(session,
                "~/Views/Session/Session.cshtml",
                nameof(ChildSession), child);
        }

        // Forms
        public ActionResult ActiveForm()
        {
            return GetPage("~/Views/Session/ActiveFormPage.cshtml",
                "~/Views/Session/ActiveForm.cshtml");
        }

        [HttpPost]
        public ActionResult ActiveForm(SessionModel sessionModel)
        {
            return PostPage(sessionModel,
                "~/Views/Session/ActiveForm.cshtml", nameof(ActiveForm));
        }

        public ActionResult ChildActiveForm(string child)
        {
            return GetPage("~/Views/Session/ActiveFormPage.cshtml",
                "~/Views/Session/ActiveForm.cshtml", child);
        }

        [HttpPost]
        public ActionResult ChildActiveForm(SessionModel sessionModel, string child)
        {
            return PostPage(sessionModel,
                "~/Views/Session/ActiveForm.cshtml",
                nameof(ChildActiveForm), child);
        }

        /// <summary>
        /// Shared body of the GET actions. viewPage is the full page, and partialViewName is the
        /// fragment sent to AJAX calls.
        /// </summary>
        private ActionResult GetPage(string viewPage, string partialViewName,
            string child = null)
        {
            // A session that cannot be found or created sends the browser to CloseSession.
            if (!TryGetSession(child, out var session))
                return RedirectToAction(nameof(CloseSession));

            // Updates stay blocked until the using block is left, and that covers every return
            // below.
            using (session.PushUpdatesQueue.BeginBlockingUpdates())
            {
                // A non-null result is a redirect or close response produced while syncing, and it
                // wins over rendering.
                var result = SyncDisplayState(session);

                if (result != null)
                    return result;

                // The active screen is read once, after syncing, to decide whether it is
                // transitional.
                var activeScreenWhenBlocked = session.ActiveScreen;

                // Fire any immediate transitional actions before displaying a transitional screen
                // and using the screen transition as a way to redirect for specific users...
                if (activeScreenWhenBlocked?.Transitional == true)
                {
                    // Server processing of any immediate transitional actions.
                    var transitionalResult = ProcessInput(session, new SessionModel(session)
                    {
                        Action = "1" // PF1
                    });

                    // If the automatic input led to a redirect or a closed session, that response
                    // replaces the page.
                    if (transitionalResult != null)
                        return transitionalResult;
                }

                var afterUpdateResult = CheckForRedirection(session);

                if (afterUpdateResult != null)
                    return afterUpdateResult;

                // Adds the auto-refresh header and the page size, and records the client's host,
                // before the view is built.
                UpdateFromSession(session);

                if (Request.IsAjaxRequest())
                {
                    // AJAX callers get only the fragment. Both results carry a SessionViewModel,
                    // built from the browser's capabilities, under the ViewModel key.
                    var partialViewResult = PartialView(partialViewName, new SessionModel(session));
                    partialViewResult.ViewData.Add("ViewModel",
                        new SessionViewModel(HttpContext.Request.Browser, session));
                    return partialViewResult;
                }

                var viewResult = View(viewPage, new SessionModel(session));
                viewResult.ViewData.Add("ViewModel",
                    new SessionViewModel(HttpContext.Request.Browser, session));
                return viewResult;
            }
        }

        /// <summary>
        /// Shared body of the POST actions. redirectAction names the GET action to return to, and
        /// child is carried along as a route value.
        /// </summary>
        private ActionResult PostPage(SessionModel sessionModel, string partialViewName,
            string redirectAction, string child = null)
        {
            // With no bound model there is no session to act on, so the client is sent to
            // CloseSession: AJAX callers through JSON holding the URL, others by redirect.
            if (sessionModel == null)
            {
                if (Request.IsAjaxRequest())
                    return Json(new ResultAction<string>(
                        Url.Action(nameof(CloseSession), "Session")));

                return RedirectToAction(nameof(CloseSession));
            }

            // The session comes from the bound model, not from TryGetSession.
            var session = sessionModel.Session;

            using (session.PushUpdatesQueue.BeginBlockingUpdates())
            {
                // Invalid input skips processing, so AJAX callers get the posted model back
                // unchanged.
                if (ModelState.IsValid)
                {
                    var result = ProcessInput(session, sessionModel);

                    if (result != null)
                        return result;

                    // After processing input, make sure we redraw the full screen to
                    // the client.
                    sessionModel = new SessionModel(session);
                    UpdateFromSession(session);
                }

                if (Request.IsAjaxRequest())
                {
                    var partialViewResult = PartialView(partialViewName, sessionModel);
                    partialViewResult.ViewData.Add("ViewModel",
                        new SessionViewModel(HttpContext.Request.Browser, session));
                    return partialViewResult;
                }

                // Non-AJAX posts always end in a redirect, so a browser refresh repeats the GET
                // rather than the post.
                return RedirectToAction(redirectAction, new { child });
            }
        }

        public ActionResult CloseSession()
        {
            // Ends both the screen session and the ASP.NET session before the destroyed page is
            // shown.
            AbandonSession();
            return View("SessionDestroyedPage");
        }

        public ActionResult CloseChildSesion(string child)
        {
            // Disposes the named child under the current ASP.NET session ID.
            SessionProvider.DisposeChildSession(HttpContext.Session.SessionID, child);
            return View("ChildSessionDestroyedPage");
        }

        [HttpPost]
        public ActionResult RestartSession()
        {
            // After abandoning, the redirect to ActiveSession asks for a session again with
            // CreateWhenMissing.
            AbandonSession();
            return RedirectToAction(nameof(ActiveSession));
        }

        [HttpPost]
        public ActionResult RefreshSession()
        {
            return RedirectToAction(nameof(ActiveSession));
        }

        [HttpPost]
        public ActionResult KillSession(string sessionID)
        {
            // The ID comes from the request, not from the current ASP.NET session. ErrorController
            // names this action for its license error page and puts a SessionID in the exception
            // data. The result of TryDisposeSession is ignored.
            SessionProvider.TryDisposeSession(sessionID);
            return RedirectToAction(nameof(ActiveSession));
        }

        #endregion Action-methods

        #region Private methods

        /// <summary>
        /// Gets a session based on the session-id and child-session-name.
        /// </summary>
        /// <param name="childSessionName">
        /// Child-Session is an option query-string attribute returned with an action-result
        /// indicating when the request should create a child-session (if a session doesn't already exist).
        /// When null or empty a parent (non-child) session is returned.
        /// </param>
        /// <param name="session">
        /// The session that was returned or the same value when the method returns false.
        /// </param>
        /// <returns>True if a session is returned otherwise false.</returns>
        private bool TryGetSession(string childSessionName, out IHttpSession session)
        {
            session = null;

            // Blank or whitespace names select the parent session, asked for with
            // CreateWhenMissing. Other names go to the child lookup, which gets no options here.
            if (string.IsNullOrWhiteSpace(childSessionName))
            {
                if (!SessionProvider.TryGetSession(HttpContext, SessionOptions.CreateWhenMissing,
                    out session))
                    return false;
            }
            else
            {
                if (!SessionProvider.TryGetChildSession(HttpContext, childSessionName,
                    out session))
                    return false;
            }

            return true;
        }

        private void AbandonSession()
        {
            // Without an ASP.NET session there is no ID to dispose, so nothing happens.
            if (HttpContext.Session != null)
            {
                SessionProvider.ForceDisposeSession(HttpContext.Session.SessionID);
                HttpContext?.Session?.Abandon();
            }
        }

        private ActionResult SyncDisplayState(IHttpSession session)
        {
            return HandleExceptions(session, () => { session.SyncDisplayState(); });
        }

        private ActionResult ProcessInput(IHttpSession session, SessionModel sessionModel)
        {
            return HandleExceptions(session, () => { session.ProcessInput(sessionModel.ActionResult); });
        }

        /// <summary>
        /// Runs one call into the session and turns its outcome into an optional response. A null
        /// result tells the caller to carry on.
        /// </summary>
        private ActionResult HandleExceptions(IHttpSession session, Action action)
        {
            try
            {
                action();
            }
            catch (SessionClosedException)
            {
                // The session should never be closed unless the HttpContext.
                if (HttpContext?.Session == null)
                    throw;

                // A closed session with a live ASP.NET session sends the client to CloseSession,
                // and AJAX callers get the URL through JSON.
                if (Request.IsAjaxRequest())
                    return Json(new ResultAction<string>(
                        Url.Action(nameof(CloseSession), "Session")));

                return RedirectToAction(nameof(CloseSession));
            }
            catch
            {
            }

            // Any other exception is caught and dropped above, so the redirection check runs
            // whether or not the call succeeded.
            return CheckForRedirection(session);
        }

        private ActionResult CheckForRedirection(IHttpSession session)
        {
            // Null means the session asked for no redirection.
            if (!session.CheckForRedirection(out var redirectionUrl))
                return null;

            // If an absolute URL is given the parser will succeed, otherwise only a
            // relative url is valid and seen as a relative uri.
            var absoluteUri = new Uri(redirectionUrl, UriKind.RelativeOrAbsolute);

            if (!absoluteUri.IsAbsoluteUri)
                absoluteUri = new UriBuilder { Host = redirectionUrl, Scheme = "http" }.Uri;

            // AJAX callers receive the absolute target as JSON, and others get an HTTP redirect.
            if (Request.IsAjaxRequest())
                return Json(new RedirectTargetAction<string>(absoluteUri.AbsoluteUri));

            return Redirect(absoluteUri.AbsoluteUri);
        }

        /// <summary>
        /// Prepares the response from the session's current screens and refreshes the provider's
        /// record of the client's host name and address.
        /// </summary>
        private void UpdateFromSession(IHttpSession httpSession)
        {
            var activeScreen = httpSession.ActiveScreen;

            if (activeScreen?.Transitional == true)
                AddTransitionalAutoRefreshHeader(httpSession);

            var outerMostScreen = httpSession.OuterMostScreen;

            // The outer-most screen's Width and Height size the page through SetDynamicSize.
            if (outerMostScreen != null)
                HttpContext.SetDynamicSize(httpSession.Resources.Settings, outerMostScreen.Width,
                    outerMostScreen.Height);

            SessionProvider.UpdateSessionInfo(HttpContext.Session.SessionID,
                HttpContext.Request.UserHostName, HttpContext.Request.UserHostAddress);
        }

        /// <summary>
        /// Displays a new screen then adds a header so the browser refreshes automatically
        /// after the appropriate delay.
        /// </summary>
        private void AddTransitionalAutoRefreshHeader(IHttpSession httpSession)
        {
            // For example, a RedirectionDelay of 5 with the application at the site root gives
            // Refresh: 5; URL=/Session, so the browser reloads the session page after five
            // seconds.
            var settings = httpSession.Resources.Settings;

            // Add a header making the screen automatically refresh after the appropriate
            // delay. This will show the screen to the user (then automatically display
            // the next display after the delay).
            HttpContext.Response.AppendHeader("Refresh",
                $"{settings.RedirectionDelay}; URL={Url.Content("~/Session")}");
        }

        #endregion Private methods

        #region Properties

        private ISessionProvider SessionProvider { get; }

        #endregion Properties
    }
}
