/*
 * Flags that combine with bitwise OR. SessionController passes CreateWhenMissing to fetch the
 * parent session or have it made.
 */
#region

using System;
using Autofac.Features.OwnedInstances;
using ixrinia.ApplicationContext;
using ixrinia.Configuration;
using ixrinia.Fields.Interfaces;
using ixrinia.Runtime;
using ixrinia.Utilities;

#endregion

namespace obderio.Web
{
    [Flags]
    public enum SessionOptions
    {
        None = 0x00,
        RecreateWhenDestroyed = 0x01,
        CreateWhenMissing = 0x02
    }
}
