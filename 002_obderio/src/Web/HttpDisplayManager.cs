/*
 * Extends the display manager for web sessions. Host session callbacks are turned into PushUpdate
 * notices on an internal queue that clients can observe. A disconnect exception is kept and
 * rethrown on the next ProcessOutstandingScreens call, so it surfaces on a request thread.
 * OpenDialogBox and CloseDialogBox build and remove the modal popups used by the application
 * object. Disposal completes the push queue before the base class disposes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Web;

using ixrinia.ApplicationContext;
using ixrinia.Communications;
using ixrinia.Configuration;
using ixrinia.Fields;
using ixrinia.Objects;
using ixrinia.Recognition;
using ixrinia.Repository;
using ixrinia.Utilities;

namespace obderio.Web
{
    public class HttpDisplayManager : DisplayManager, IHttpDisplayManager
    {
        private ExceptionDispatchInfo m_LastSessionException;        

        public bool HasOutstandingScreens
        {
            // Pending work counts either queued host screen data or a stored disconnect exception,
            // so the exception is treated like a screen still to process.
            get { return m_HostScreenDataQueue.Count > 0 || (m_LastSessionException != null); }
        }

        public IPushUpdatesQueue PushUpdatesQueue
        {
            get { return InternalUpdatesQueue; }
        }

        private PushUpdatesQueue InternalUpdatesQueue { get; } = new PushUpdatesQueue();

        public HttpDisplayManager(SidRepository repository, ISettings settings, IScreenFactory screenFactory, IDispatcher dispatcher,
            IEventQueue eventQueue, HostInstance hostConfiguration, Lazy<IOpenAccessDisplayHostSession> lazyDisplayHostSession)
            : base(repository, settings, screenFactory, dispatcher, eventQueue, hostConfiguration, lazyDisplayHostSession)
        {   
        }        

        /// <summary>
        /// Closes the active screen only when it is a popup. It does nothing when there is no
        /// active screen.
        /// </summary>
        public virtual void CloseDialogBox()
        {
            if (ActiveScreen?.Popup ?? false)
                CloseScreen(PopScreenOptions.CloseAllowed);
        }

        public IScreen OpenDialogBox(Rectangle rectangle, string title, Action<IScreen> populateScreenDelegate)
        {
            // The populate delegate fills the popup before the title is set and before the screen
            // is processed.
            var screen = (Screen) ScreenFactory.CreateModalPopup(rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height);
            populateScreenDelegate(screen);
            screen.Title = title;

            TriggerEventEnabled = false; // Don't send back anything from screen events
            try
            {
                // Screen events stay disabled for the whole of processing. The finally block turns
                // them back on even when ProcessScreen throws.
                ProcessScreen(screen);
                return screen;
            }
            finally
            {
                TriggerEventEnabled = true;
            }
        }

        public void ProcessOutstandingScreens()
        {
            // The field is cleared before Throw, so a disconnect exception is raised exactly once,
            // with its original stack trace kept by ExceptionDispatchInfo.
            if (m_LastSessionException != null)
            {
                var dispatchInfo = m_LastSessionException;
                m_LastSessionException = null;
                dispatchInfo.Throw();
            }

            // Without push updates, the queued screen data is drained by waiting for the screen.
            // With push updates, pending notices are taken and dropped and each queued entry is
            // processed in order.
            if (!PushUpdatesQueue.IsEnabled)
                WaitForScreen(); // clear outgoing screen data
            else
            {
                IList<HostScreenDataQueueEntry> entries;
                IList<PushUpdate> updates;
                InternalUpdatesQueue.TryReceieveAll(out updates);

                if (m_HostScreenDataQueue.TryReceiveAll(out entries))
                {
                    entries.ForEach(ProcessScreen);
                }
            }
        }


        protected override void Dispose(bool dispose)
        {
            // Completing the queue first stops new notices from being posted while the base class
            // tears the session down.
            InternalUpdatesQueue.Complete();
            base.Dispose(dispose);
        }

        protected override void OnSessionUpdated(HostScreenDataQueueEntry update)
        {
            base.OnSessionUpdated(update);
            // Only updates that carry screen data produce a push notice.
            if (update.ScreenData != null)
                InternalUpdatesQueue.Post(new PushUpdate(PushUpdateType.Session));
        }

        protected override void OnSessionDisconnected(ExceptionDispatchInfo exception)
        {
            base.OnSessionDisconnected(exception);

            // The exception is stored before the notice is posted, so a client woken by the notice
            // finds the exception when it calls ProcessOutstandingScreens.
            m_LastSessionException = exception;
            InternalUpdatesQueue.Post(new PushUpdate(PushUpdateType.Session));
        }        
    }
}
