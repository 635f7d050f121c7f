/*
 * Display manager for web sessions. It enumerates its screens, owns a push-updates queue, opens a
 * dialog box filled by a callback and closes it, and processes outstanding screens.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using ixrinia.ApplicationContext;
using ixrinia.Fields;

#endregion

namespace obderio.Web
{
    public interface IHttpDisplayManager : IDisplayManager, IEnumerable<IScreen>
    {
        IPushUpdatesQueue PushUpdatesQueue { get; }
        bool HasOutstandingScreens { get; }

        void CloseDialogBox();
        IScreen OpenDialogBox(Rectangle rectangle, string title, Action<IScreen> populateScreenDelegate);

        void ProcessOutstandingScreens();

    }
}
