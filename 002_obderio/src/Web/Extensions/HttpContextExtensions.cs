using System.Web;
using ixrinia.Utilities;

namespace obderio.Web.Extensions
{
	public static class HttpContextExtensions
	{
		/// <summary>
		/// This trace only works with Debug builds (did not want to add the overhead for release)
		/// </summary>
		public static void TraceSessionDetails(this HttpContextBase context)
		{
            // Needs an active session; if Session is null the call throws.
            DebugSingleton.Trace("Client IP Address: " + context.Request.UserHostAddress);
			DebugSingleton.Trace("obderio SessionID: " + context.Session.SessionID);
		}
	}
}
