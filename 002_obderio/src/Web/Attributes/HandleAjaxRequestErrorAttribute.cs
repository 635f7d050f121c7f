/*
 * For AJAX requests that carry an exception, replaces MVC's error page with a JSON body and status
 * 500; every other case goes to the standard HandleErrorAttribute.
 */
using System.Web;
using System.Web.Mvc;

namespace obderio.Web.Attributes
{
    public class HandleAjaxRequestErrorAttribute : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            if (filterContext.HttpContext.Request.IsAjaxRequest() && filterContext.Exception != null)
            {
                filterContext.HttpContext.Response.StatusCode = 500;
                // AllowGet is needed because JsonResult otherwise refuses to answer GET requests.
                // The stack trace is included only when debugging is enabled for the application.
                filterContext.Result = new JsonResult
                {
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                    Data = new
                    {
                        error = filterContext.Exception.Message,
                        stackTrace = filterContext.HttpContext.IsDebuggingEnabled ? filterContext.Exception.StackTrace : string.Empty
                    }
                };
                // Marking the exception handled stops it from propagating further.
                filterContext.ExceptionHandled = true;
            }
            else
            {
                base.OnException(filterContext);
            }
        }
    }
}
