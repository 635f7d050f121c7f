#region

using System;
using Autofac.Features.OwnedInstances;
using obderio.Objects;
using looksoftware.ApplicationContext;
using looksoftware.CommunicationsX;
using looksoftware.Configuration;
using looksoftware.Fields.Interfaces;
using looksoftware.Runtime;
using looksoftware.Utilities;
using looksoftware.Utilities.Fonts;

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
