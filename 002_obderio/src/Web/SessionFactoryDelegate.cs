/*
 * Creates a session inside a parent Autofac scope from a session ID, query options, a client type
 * and shared resources. Owned lets the caller dispose the session together with its scope.
 */
#region

using System.Collections.Generic;
using Autofac;
using Autofac.Features.OwnedInstances;
using ixrinia.Fields;
using ixrinia.Recognition;
using ixrinia.ApplicationContext;
using ixrinia.Repository;
using ixrinia.Runtime;

#endregion

namespace obderio.Web
{
    public delegate Owned<IHttpSession> SessionFactoryDelegate(ILifetimeScope parentScope, string sessionID,
        List<QueryOption> queryOptionsList, ClientType clientType, ISharedSessionResources resources);
}
