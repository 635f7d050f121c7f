/*
 * Lets an MVC action run only when the configured role provider puts the current user in the
 * "Administrators" role.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

namespace obderio.Web.RoleProviders
{
	public class AuthorizeViaRoleProviderAttribute : ActionFilterAttribute
	{
		public override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			base.OnActionExecuting(filterContext);
			if (!Roles.Provider.IsUserInRole(filterContext.HttpContext.User.Identity.Name, "Administrators"))
			{
				// Setting Result stops the action from running, and the client gets a 401 status
				// instead.
				filterContext.Result = new HttpStatusCodeResult(401);
			}
		}
	}
}
