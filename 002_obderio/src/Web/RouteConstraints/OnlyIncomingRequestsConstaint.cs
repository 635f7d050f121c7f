/*
 * Route constraint that matches only while routing an incoming request, so the route never matches
 * during outbound URL generation.
 */
using System.Web;
using System.Web.Routing;

namespace obderio.Web.RouteConstraints
{
	public class OnlyIncomingRequestsConstaint : IRouteConstraint
	{
		public bool Match(HttpContextBase httpContext, Route route, string parameterName, RouteValueDictionary values, RouteDirection routeDirection)
		{
			return routeDirection == RouteDirection.IncomingRequest;
		}
	}
}
