/*
 * Hands out resources shared between sessions for given settings and a session ID, and takes them
 * back through ReleaseResources.
 */
#region

using System;
using obderio.Web.Configuration;

#endregion

namespace obderio.Web
{
    public interface ISharedSessionResourceManager : IDisposable
    {
        ISharedSessionResources GetResources(IHttpSettings settings, string sessionID);

        void ReleaseResources(ISharedSessionResources resources, string sessionID);
    }
}
