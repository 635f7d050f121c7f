#region

using System.Collections.Generic;
using Autofac;
using Autofac.Features.OwnedInstances;
using looksoftware.Fields;
using looksoftware.ResourceStrings;
using looksoftware.Recognition;
using looksoftware.ApplicationContext;
using obderio.Objects;
using looksoftware.Repository;
using looksoftware.Runtime;

#endregion

namespace obderio.Web
{
    public delegate Owned<IHttpSession> SessionFactoryDelegate(ILifetimeScope parentScope, string sessionID,
        List<QueryOption> queryOptionsList, ClientType clientType, ISharedSessionResources resources);
}
