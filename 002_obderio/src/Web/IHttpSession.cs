/*
 * Contract of one interactive screen session as the controllers use it. SyncDisplayState refreshes
 * the display, ProcessInput applies submitted actions and CheckForRedirection reports a target
 * URL. The screen properties feed the views and the page size.
 */
#region

using System;
using ixrinia.Fields;
using ixrinia.ApplicationContext;
using ixrinia.Recognition;
using ixrinia.Utilities;

#endregion

namespace obderio.Web
{
    public interface IHttpSession : IDisposed
    {
        string SessionID { get; }
        ClientType ClientType { get; }

        string Title { get; }

        IScreen MasterScreen { get; }
        IScreen ActiveScreen { get; }
        IScreen TopScreen { get; }
        IScreen BaseScreen { get; }
        /// <summary>
        /// SessionController sizes the page from this screen's Width and Height.
        /// </summary>
        IScreen OuterMostScreen { get; }
        IScreen BlankScreen { get; }

        LookColor BackColor { get; }

        IPushUpdatesQueue PushUpdatesQueue { get; }

        /// <summary>
        /// The RequestClient that created the session or whomever is currently using the session.
        /// </summary>
        RequestClient StateRequestClient { get; set; }
        ISharedSessionResources Resources { get; }

        /// <summary>
        /// ErrorController picks the first session with this flag set when it reports a license
        /// error.
        /// </summary>
        bool IsLicenseSessionCountConsumer { get; }

        Exception LastPostBackException { get; }

        void SyncDisplayState();
        void ProcessInput(ActionConversionResult action);
        bool CheckForRedirection(out string redirectionUrl);

        IApplicationRuntimeEnvironment RuntimeEnvironment { get; }
    }
}
