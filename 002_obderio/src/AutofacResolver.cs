using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;

namespace obderio
{
    /// <summary>
    /// Hands MVC's and Web API's service requests to the container; each Web API request gets its
    /// own lifetime scope.
    /// </summary>
    public class AutofacResolver : System.Web.Mvc.IDependencyResolver, System.Web.Http.Dependencies.IDependencyResolver
    {
        private readonly ILifetimeScope m_Scope;

        public AutofacResolver(ILifetimeScope scope)
        {
            m_Scope = scope;
        }

        public object GetService(Type serviceType)
        {
            return m_Scope.ResolveOptional(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return ((IEnumerable<object>)m_Scope.Resolve(typeof(IEnumerable<>).MakeGenericType(serviceType))).ToList();
        }

        public System.Web.Http.Dependencies.IDependencyScope BeginScope()
        {
            return new AutofacResolver(m_Scope.BeginLifetimeScope());
        }

        public void Dispose()
        {
            m_Scope.Dispose();
        }
    }
}
