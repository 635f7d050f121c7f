/*
 * Route constraint that matches only for browsers that support CSS flexbox. Among those,
 * administrators, as reported by the configured role provider, always match, and other users match
 * only when a static flag allows it. The static constructor loads the flag from AppSettings, and
 * LoadStaticConfigurationProperties can reload it from any collection.
 */
using System.Configuration;
using System.Collections.Specialized;
using System.Web;
using System.Web.Security;
using System.Web.Routing;
using obderio.Web.Extensions;
using ixrinia.Utilities;

namespace obderio.Web.RouteConstraints
{
	public class UserControllerRequirementsConstraint : IRouteConstraint
	{
		public static bool EnableUserHubForGeneralUsers { get; private set; }

		static UserControllerRequirementsConstraint()
		{
			LoadStaticConfigurationProperties(ConfigurationManager.AppSettings);
		}

		public static void LoadStaticConfigurationProperties(NameValueCollection nameValueCollection)
		{
			// Reset first, so a collection with no usable value turns the feature off even if an
			// earlier load turned it on.
			EnableUserHubForGeneralUsers = false;

			bool propertyValue;
			if (nameValueCollection.TryGetBoolean("EnableUserHubForGeneralUsers", out propertyValue))
			{
				EnableUserHubForGeneralUsers = propertyValue;
			}
		}

		public bool Match(HttpContextBase httpContext, Route route, string parameterName, RouteValueDictionary values, RouteDirection routeDirection)
		{
			// The browser check comes first, so even administrators are rejected by a browser
			// without flexbox support.
			if (!httpContext.Request.Browser.SupportsCssFlexbox())
			{
				return false;
			}

			if (Roles.Provider.IsUserInRole(httpContext.User.Identity.Name, "Administrators"))
			{
				return true;
			}

			return EnableUserHubForGeneralUsers;
		}
	}
}
