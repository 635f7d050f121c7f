/*
 * Lazily filters a web service's arguments to those whose Type is not "output", comparing
 * case-insensitively.
 */
using ixrinia.Repository.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace obderio.Web.Extensions
{
    public static class WebServiceExtensions
    {
        public static IEnumerable<IArgument> NonOutputArguments(this IWebService webService)
        {
            return webService.Arguments.Where(arg => !arg.Type.Equals("output", StringComparison.OrdinalIgnoreCase));
        }
    }
}
